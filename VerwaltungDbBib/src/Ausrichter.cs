using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using DBFramework;

namespace VerwaltungDbBib
{
    /// <summary>
    /// Stellt eine Zeile aus der Tabelle "Ausrichter" dar
    /// </summary>
    public class Ausrichter : SQLObjekt
    {

        //////////////////////////////////////////////////////////////////
        //
        // Instanzvariablen (privat)
        //
        //////////////////////////////////////////////////////////////////

        private DBAttrInt                       ausrichterIdAttr                   = null ;
        private DBAttrIntMitDB                  wkIdAttr                           = null ;
        private DBAttrStringMitDB               ausrichterAttr                     = null ;
        private DBAttrIntMitDB                  lgrpIdAttr                         = null ;
        private DBAttrStringMitDB               ortAttr                            = null ;
        private DBAttrIntMitDB                  datumAttr                          = null ;
        private DBAttrStringMitDB               artAttr                            = null ;
        private DBAttrStringMitDB               nummerAttr                         = null ;
        private DBAttrStringMitDB               prfltgAttr                         = null ;
        private DBAttrStringMitDB               adrPrfltgAttr                      = null ;
        private DBAttrIntMitDB                  richter1IdAttr                     = null ;
        private DBAttrIntMitDB                  richter2IdAttr                     = null ;
        private DBAttrIntMitDB                  richter3IdAttr                     = null ;
        private DBAttrIntMitDB                  richter4IdAttr                     = null ;
        private DBAttrIntMitDB                  richter5IdAttr                     = null ;
        private DBAttrIntMitDB                  richter6IdAttr                     = null ;
        /// <summary>
        /// getName() on these descriptors is used as the DataRow column key in sucheInDB, so the
        /// name each carries must match a column of the ausrichter table.
        /// </summary>
        private static DBAttrStatic             ausrichterIdStatic                 = 
            new DBAttrStatic ( true, "ausrichterid", "ID", 5 ) ;
        private static DBAttrStatic             wkIdStatic                         = 
            new DBAttrStatic ( true, "wkid", "ID", 5 ) ;
        private static DBAttrStatic             ausrichterStatic                   = 
            new DBAttrStatic ( false, "ausrichter", "Ausrichter", 80 ) ;
        /// <summary>
        /// The column name here is lgrbid; reads and searches use exactly this spelling.
        /// </summary>
        private static DBAttrStatic             lgrpIdStatic                       = new DBAttrStatic ( false, "lgrbid", "L-Grp-ID", 5 ) ;
        private static DBAttrStatic             ortStatic                          = new DBAttrStatic ( false, "ort", "Ort", 40 ) ;
        private static DBAttrStatic             datumStatic                        = new DBAttrStatic ( false, "datum", "Datum", 10 ) ;
        private static DBAttrStatic             artStatic                          = new DBAttrStatic ( false, "art", "Turnierart", 4 ) ;
        private static DBAttrStatic             nummerStatic                       = 
            new DBAttrStatic ( false, "nummer", "Turnier-Nr.", 15 ) ;
        private static DBAttrStatic             prfltgStatic                       = 
            new DBAttrStatic ( false, "prfltg", "Prüfungsleiter", 15 ) ;
        private static DBAttrStatic             adrPrfltgStatic                    = 
            new DBAttrStatic ( false, "adrprfltg", "Adresse PrfLtg", 80 ) ;
        private static DBAttrStatic             richter1IdStatic                   = 
            new DBAttrStatic ( false, "richter1Id", "Richter 1 - ID", 5 ) ;
        private static DBAttrStatic             richter2IdStatic                   = 
            new DBAttrStatic ( false, "richter2Id", "Richter 2 - ID", 5 );
        private static DBAttrStatic             richter3IdStatic                   = 
            new DBAttrStatic ( false, "richter3Id", "Richter 3 - ID", 5 ) ;
        private static DBAttrStatic             richter4IdStatic                   = 
            new DBAttrStatic ( false, "richter4Id", "Richter 4 - ID", 5 );
        private static DBAttrStatic             richter5IdStatic                   = 
            new DBAttrStatic ( false, "richter5Id", "Richter 5 - ID", 5 );
        private static DBAttrStatic             richter6IdStatic                   = 
            new DBAttrStatic ( false, "richter6Id", "Richter 6 - ID", 5 );



        //////////////////////////////////////////////////////////////////
        //
        // Konstruktoren
        //
        //////////////////////////////////////////////////////////////////
        #region Constructor Ausrichter(DBConnect dbCon, DataTable suchErgebnis)
        /// <summary>
        /// privater Konstruktor, Objekt wird gesucht
        /// </summary>
        /// <param name="dbCon">
        /// Verbindung zur Datenbank
        /// </param>
        /// <param name="suchErgebnis">
        /// das aus der Datenbank geholte ergebnis als DataTable
        /// </param>
        private Ausrichter ( DBConnect dbCon, DataTable suchErgebnis )
        {
            // Variablen instanziieren
            ausrichterIdAttr = new DBAttrInt ( ausrichterIdStatic, -1 ) ;
            // Each default below is replaced by the row value in the loop that follows.
            wkIdAttr = new DBAttrIntMitDB ( wkIdStatic, 0 );
            ausrichterAttr = new DBAttrStringMitDB ( ausrichterStatic, "" ) ;
            lgrpIdAttr = new DBAttrIntMitDB ( lgrpIdStatic, 0 ) ;
            ortAttr = new DBAttrStringMitDB ( ortStatic, "" ) ;
            datumAttr = new DBAttrIntMitDB ( datumStatic, 0 ) ;
            artAttr = new DBAttrStringMitDB ( artStatic, "" ) ;
            nummerAttr = new DBAttrStringMitDB ( nummerStatic, "" ) ;
            prfltgAttr = new DBAttrStringMitDB ( prfltgStatic, "" ) ;
            adrPrfltgAttr = new DBAttrStringMitDB ( adrPrfltgStatic, "" ) ;
            richter1IdAttr = new DBAttrIntMitDB ( richter1IdStatic, 0 ) ;
            richter2IdAttr = new DBAttrIntMitDB ( richter2IdStatic, 0 ) ;
            richter3IdAttr = new DBAttrIntMitDB ( richter3IdStatic, 0 ) ;
            richter4IdAttr = new DBAttrIntMitDB ( richter4IdStatic, 0 ) ;
            richter5IdAttr = new DBAttrIntMitDB ( richter5IdStatic, 0 ) ;
            richter6IdAttr = new DBAttrIntMitDB ( richter6IdStatic, 0 ) ;

            // Zustandsvariable und common feldvariable initialisieren
            statusInitAusDB () ;

            // evtl. vorhandene Attribute abarbeiten
            foreach ( DBAttrBasis attribut in getAttrVector () )
            {
                // Only Rows[0] is read, so the table needs at least one row and a column for every
                // attribute name. A missing column or an empty table throws. DBNull arrives as an
                // empty string.
                string erg = suchErgebnis.Rows [ 0 ] [ attribut.getName () ].ToString () ;
                // Every field must be assigned before this loop, because getAttrVector reads the
                // fields directly.
                attribut.setValue ( erg ) ;
            }

            // kurz testen ob noch alles okay mit der DB ist
            syncMitDBEinfuegenOK ( dbCon ) ;
        }
        #endregion

        #region Constructor Ausrichter(string name, int wkId)
        /// <summary>
        /// privater Konstruktor, Objekt wird neu angelegt.
        /// </summary>
        /// <param name="name">
        /// der in der GUI eingegebene neue Ausrichter
        /// </param>
        /// <param name="wkId">
        /// wenn ein neuer Wettkampf angelegt wird wird der entsprechende Wk-Id an
        /// den Konstruktor übertragen
        /// </param>
        private Ausrichter ( string name, int wkId )
        {
            // Variablen instanziieren
            ausrichterIdAttr = new DBAttrInt ( ausrichterIdStatic, -1 ) ;
            // wkIdAttr and ausrichterAttr are left unset here. They are assigned from the
            // arguments only after statusInitNeu, so until then getAttrVector holds null for both.
            ortAttr = new DBAttrStringMitDB ( ortStatic, "" ) ;
            lgrpIdAttr = new DBAttrIntMitDB ( lgrpIdStatic, 0 ) ;
            ortAttr = new DBAttrStringMitDB ( ortStatic, "" ) ;
            datumAttr = new DBAttrIntMitDB ( datumStatic, 0 ) ;
            artAttr = new DBAttrStringMitDB ( artStatic, "" ) ;
            nummerAttr = new DBAttrStringMitDB ( nummerStatic, "" ) ;
            prfltgAttr = new DBAttrStringMitDB ( prfltgStatic, "" ) ;
            adrPrfltgAttr = new DBAttrStringMitDB ( adrPrfltgStatic, "" ) ;
            richter1IdAttr = new DBAttrIntMitDB ( richter1IdStatic, 0 ) ;
            richter2IdAttr = new DBAttrIntMitDB ( richter2IdStatic, 0 ) ;
            richter3IdAttr = new DBAttrIntMitDB ( richter3IdStatic, 0 ) ;
            richter4IdAttr = new DBAttrIntMitDB ( richter4IdStatic, 0 ) ;
            richter5IdAttr = new DBAttrIntMitDB ( richter5IdStatic, 0 ) ;
            richter6IdAttr = new DBAttrIntMitDB ( richter6IdStatic, 0 ) ;

            // Zustandsvariable und common feldvariable initialisieren
            statusInitNeu () ;

            // Öffentliche Attribute ohne SQLObjekt initialisieren
            wkIdAttr = new DBAttrIntMitDB ( wkIdStatic, wkId ) ;
            ausrichterAttr = new DBAttrStringMitDB ( ausrichterStatic, name ) ;
        }
        #endregion

        #region Constructor Ausrichter()
        /// <summary>
        /// Konstruktor eines neuen Ausrichters, wird benötigt um das Sucheergebnis im Formular anzuzeigen.<br />
        /// <strong>Erzeugt ein ausrichter.neu !!!</strong>
        /// </summary>
        public Ausrichter ()
        {
            // Variablen instanziieren
            ausrichterIdAttr = new DBAttrInt ( ausrichterIdStatic, -1 ) ;
            // All attributes keep their defaults and the id stays -1. Nothing is read from the
            // database.
            wkIdAttr = new DBAttrIntMitDB ( wkIdStatic, 0 ) ;
            ausrichterAttr = new DBAttrStringMitDB ( ausrichterStatic, "" ) ;
            ortAttr = new DBAttrStringMitDB ( ortStatic, "" ) ;
            lgrpIdAttr = new DBAttrIntMitDB ( lgrpIdStatic, 0 ) ;
            ortAttr = new DBAttrStringMitDB ( ortStatic, "" ) ;
            datumAttr = new DBAttrIntMitDB ( datumStatic, 0 ) ;
            artAttr = new DBAttrStringMitDB ( artStatic, "" ) ;
            nummerAttr = new DBAttrStringMitDB ( nummerStatic, "" ) ;
            prfltgAttr = new DBAttrStringMitDB ( prfltgStatic, "" ) ;
            adrPrfltgAttr = new DBAttrStringMitDB ( adrPrfltgStatic, "" ) ;
            richter1IdAttr = new DBAttrIntMitDB ( richter1IdStatic, 0 ) ;
            richter2IdAttr = new DBAttrIntMitDB ( richter2IdStatic, 0 ) ;
            richter3IdAttr = new DBAttrIntMitDB ( richter3IdStatic, 0 ) ;
            richter4IdAttr = new DBAttrIntMitDB ( richter4IdStatic, 0 ) ;
            richter5IdAttr = new DBAttrIntMitDB ( richter5IdStatic, 0 ) ;
            richter6IdAttr = new DBAttrIntMitDB ( richter6IdStatic, 0 ) ;

            // Zustandsvariable und common feldvariable initialisieren
            statusInitNeu () ;

        }
        #endregion


        #region protected override String getTableName ()
        /// <summary>
        /// gibt den Tabellennamen zurück
        /// </summary>
        /// <returns>
        /// Tabellenname
        /// </returns>
        protected override String getTableName ()
        {
            // Must stay equal to getThisTableName, which the static lookups use for the same
            // table.
            return "ausrichter" ;
        }
        #endregion

        #region protected override ArrayList getAttrVector ()
        /// <summary>
        /// gibt alle in dieser Klasse existierenden Felder zurück.
        /// </summary>
        /// <returns>
        /// ArryList mit sämtlichen Attributen
        /// </returns>
        protected override ArrayList getAttrVector ()
        {
            // A new list is built on each call. The id attribute comes first, and the DB
            // constructor fills the attributes in this order.
            ArrayList attrVector = new ArrayList () ;
            attrVector.Add ( ausrichterIdAttr ) ;
            attrVector.Add ( wkIdAttr ) ;
            attrVector.Add ( ausrichterAttr ) ;
            attrVector.Add ( lgrpIdAttr ) ;
            attrVector.Add ( ortAttr ) ;
            attrVector.Add ( datumAttr ) ;
            attrVector.Add ( artAttr ) ;
            attrVector.Add ( nummerAttr ) ;
            attrVector.Add ( prfltgAttr ) ;
            attrVector.Add ( adrPrfltgAttr ) ;
            attrVector.Add ( richter1IdAttr ) ;
            attrVector.Add ( richter2IdAttr ) ;
            attrVector.Add ( richter3IdAttr ) ;
            attrVector.Add ( richter4IdAttr ) ;
            attrVector.Add ( richter5IdAttr ) ;
            attrVector.Add ( richter6IdAttr ) ;

            return attrVector ;
        }
        #endregion

        #region private static String getThisTableName ()
        /// <summary>
        /// gibt den Tabellennamen für statische Methoden zurück
        /// </summary>
        /// <returns>
        /// der Name der Tabelle
        /// </returns>
        private static String getThisTableName ()
        {
            // Must stay equal to getTableName.
            return "ausrichter" ;
        }
        #endregion


        #region public DBAttrInt getAusrichterIdAttr ()
        /// <summary>
        /// gibt die in Attribut gespeicherte ID des Ausrichters zurück
        /// </summary>
        /// <returns>
        /// die AusrichterID
        /// </returns>
        public DBAttrInt getAusrichterIdAttr ()
        {
            return ausrichterIdAttr ;
        }
        #endregion

        #region public DBFramework.DBAttrIntMitDB getWkIdAttr ()
        /// <summary>
        /// gibt die ID des Wettkampfs zurück
        /// </summary>
        /// <returns>
        /// die wkId
        /// </returns>
        public DBAttrIntMitDB getWkIdAttr ()
        {
            return wkIdAttr ;
        }
        #endregion

        #region public DBAttrStringMitDB getAusrichterAttr ()
        /// <summary>
        /// gibt den Namen des Ausrichters zurück.
        /// </summary>
        /// <returns>
        /// den Namen des Ausrichters.
        /// </returns>
        public DBAttrStringMitDB getAusrichterAttr ()
        {
            return ausrichterAttr ;
        }
        #endregion

        #region public DBAttrIntMitDB getLandesgruppeIdAttr ()
        /// <summary>
        /// gibt die Id der Landesgruppe, in de Ausrichter liegt zurück.
        /// </summary>
        /// <returns>
        /// die LGRP-ID
        /// </returns>
        public DBAttrIntMitDB getLandesgruppeIdAttr ()
        {
            return lgrpIdAttr ;
        }
        #endregion

        #region public DBAttrStringMitDB getOrtAttr ()
        /// <summary>
        /// gibt den Ort des Veranstalters zurück
        /// </summary>
        /// <returns>
        /// den Ort
        /// </returns>
        public DBAttrStringMitDB getOrtAttr ()
        {
            return ortAttr ;
        }
        #endregion

        #region public DBAttrIntMitDB getDatumAttr ()
        /// <summary>
        /// gibt das Datum in der Datenbankkonformen Form als Int (YYYYMMDD) zurück
        /// </summary>
        /// <returns>
        /// das Datum in der Datenbankkonformen Form als Int (YYYYMMDD) zurück
        /// </returns>
        public DBAttrIntMitDB getDatumAttr ()
        {
            return datumAttr ;
        }
        #endregion

        #region public DBAttrStringMitDB getTurnierArtAttr ()
        /// <summary>
        /// gibt den Wk-Art-Formatierenden Wert (DF, 'D', 'T', '') des Turniers zurück.
        /// </summary>
        /// <returns>
        /// den Wert im Format DF, 'D', 'T', ''
        /// </returns>
        public DBAttrStringMitDB getTurnierArtAttr ()
        {
            return artAttr ;
        }
        #endregion

        #region public DBAttrStringMitDB getTurnierNrAttr ()
        /// <summary>
        /// gibt die Turnier-Nr. der Veranstaltung zurück.
        /// </summary>
        /// <returns>
        /// die Turnier-Nr
        /// </returns>
        public DBAttrStringMitDB getTurnierNrAttr ()
        {
            return nummerAttr ;
        }
        #endregion

        #region public DBAttrStringMitDB getPrfLtgAttr ()
        /// <summary>
        /// gibt den Wert für den Prüfungsleiter
        /// </summary>
        /// <returns>
        /// den Wert für den PrfLtg
        /// </returns>
        public DBAttrStringMitDB getPrfLtgAttr ()
        {
            return prfltgAttr ;
        }
        #endregion

        #region public DBAttrStringMitDB getAdrPrfltgAttr ()
        /// <summary>
        /// Adresse des Prüfungsleiters
        /// </summary>
        /// <returns>
        /// die Adresse des Prüfungsleiters
        /// </returns>
        public DBAttrStringMitDB getAdrPrfltgAttr ()
        {
            return adrPrfltgAttr ;
        }
        #endregion

        #region public DBAttrIntMitDB getRichter1Attr ()
        /// <summary>
        /// gibt die ID des Richters 1 (normal der Prüfungsleiter) als Attribut zurück
        /// </summary>
        /// <returns>
        /// ID des Richters.
        /// </returns>
        public DBAttrIntMitDB getRichter1Attr ()
        {
            return richter1IdAttr ;
        }
        #endregion

        #region public DBAttrIntMitDB getRichter2Attr ()
        /// <summary>
        /// gibt die ID des Richters 2 als Attribut zurück
        /// </summary>
        /// <returns>
        /// ID des Richters.
        /// </returns>
        public DBAttrIntMitDB getRichter2Attr ()
        {
            return richter2IdAttr ;
        }
        #endregion

        #region public DBAttrIntMitDB getRichter3Attr ()
        /// <summary>
        /// gibt die ID des Richters 3 als Attribut zurück
        /// </summary>
        /// <returns>
        /// ID des Richters.
        /// </returns>
        public DBAttrIntMitDB getRichter3Attr ()
        {
            return richter3IdAttr ;
        }
        #endregion

        #region public DBAttrIntMitDB getRichter4Attr ()
        /// <summary>
        /// gibt die ID des Richters 4 als Attribut zurück
        /// </summary>
        /// <returns>
        /// ID des Richters.
        /// </returns>
        public DBAttrIntMitDB getRichter4Attr ()
        {
            return richter4IdAttr ;
        }
        #endregion

        #region public DBAttrIntMitDB getRichter5Attr ()
        /// <summary>
        /// gibt die ID des Richters 5 als Attribut zurück
        /// </summary>
        /// <returns>
        /// ID des Richters.
        /// </returns>
        public DBAttrIntMitDB getRichter5Attr ()
        {
            return richter5IdAttr ;
        }
        #endregion

        #region public DBAttrIntMitDB getRichter6Attr ()
        /// <summary>
        /// gibt die ID des Richters 6 als Attribut zurück
        /// </summary>
        /// <returns>
        /// ID des Richters.
        /// </returns>
        public DBAttrIntMitDB getRichter6Attr ()
        {
            return richter6IdAttr ;
        }
        #endregion

        #region public string getDatumAsStringAttr ()
        /// <summary>
        /// gibt das Datum des Ausrichters in der Form TT.MM.YYYY als String zurück.
        /// </summary>
        /// <returns>
        /// das Datum eines Ausrichters als String.
        /// </returns>
        public string getDatumAsStringAttr ()
        {
            // An eight-digit YYYYMMDD value becomes DD.MM.YYYY. The default 0, or any value with
            // fewer than eight digits, does not match the pattern and is returned unchanged.
            string datumDb = ((DBAttrInt) datumAttr).toString () ;
            string datumStr = Regex.Replace ( datumDb, @"(\d{4})(\d{2})(\d{2})", @"$3.$2.$1" ) ;
            return datumStr ;
        }
        #endregion


        #region public void loeschen ()
        /// <summary>
        /// löscht den Ausrichter aus der Datenbank.
        /// </summary>
        public void loeschen ()
        {
            statusLoeschen () ;
        }
        #endregion

        #region public override ArrayList sucheInDB (DBConnect dbCon, ArrayList suchparameter)
        /// <summary>
        /// Implementierung der Such-Methode
        /// </summary>
        /// <param name="dbCon">
        /// Verbindung zur DB
        /// </param>
        /// <param name="suchparameter">
        /// Suchparameter/Suchbedingungen/etc.
        /// </param>
        /// <returns>
        /// die gefundenen Ausrichter-Objekte in einer ArrayList
        /// </returns>
        public override ArrayList sucheInDB ( DBConnect dbCon, ArrayList suchparameter )
        {
            ArrayList erg = new ArrayList ();
            // The third argument carries trailing SQL such as the ORDER BY in
            // getAusrichterlisteByName; here nothing is appended.
            DataTable ergTable = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter,
                                                                         "", getTableName ()) ;
            foreach ( DataRow tmp in ergTable.Rows )
            {
                // Rows whose id is 0 or less are left out of the result.
                if ( Convert.ToInt32 ( tmp [ ausrichterIdStatic.getName () ] ) > 0 )
                {
                    // The constructor reads only Rows[0], so each row is handed over on its own
                    // through einzelZeile.
                    erg.Add ( new Ausrichter ( dbCon, einzelZeile ( tmp ) ) ) ;
                }
            }
            DBFramework.SQLObjekt.rsClose ( ergTable ) ;
            return erg ;
        }
        #endregion


        #region public static Ausrichter getAusrichterById ( DBConnect dbCon, int ausrichterId )
        /// <summary>
        /// gibt den Datensatz des zur angegebenen ID gehörenden Ausrichters zurück.
        /// </summary>
        /// <param name="dbCon">
        /// eine Verbindung zur DB
        /// </param>
        /// <param name="ausrichterId">
        /// Ausrichter-ID, zu der die Informationen geholt werden sollen. Die ID darf nicht negativ sein.
        /// </param>
        /// <returns>
        /// ein Objekt des Typs "Ausrichter", wenn ein Ergebnis gefunden wurde. Im Fehlerfall oder wenn nichts gefunden wird null.
        /// </returns>
        public static Ausrichter getAusrichterById ( DBConnect dbCon, int ausrichterId )
        {
            // prüfe, ob gültige Parameter geliefert wurden
            if ( ausrichterId < 0 )
                return null ;

            DataTable rs ;
            ArrayList suchparameter =  new ArrayList () ;
            Ausrichter erg = null ;
            // An id of 0 passes the check above and is searched like any other value.
            suchparameter.Add ( new DBAttrInt ( ausrichterIdStatic, ausrichterId)) ;

            rs = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter, "", getThisTableName () );
            foreach ( DataRow tmp in rs.Rows )
            {
                // The constructor reads Rows[0] of the whole result, so with several matches the
                // object holds the first row. With no match, null is returned.
                erg = new Ausrichter ( dbCon, rs);
                DBFramework.SQLObjekt.rsClose ( rs ) ;
            }

            DBFramework.SQLObjekt.rsClose ( rs ) ;
            return erg;
        }
        #endregion

        #region public static DataTable getAusrichterlisteByName ( DBConnect dbCon, string ausrichterName )
        /// <summary>
        /// gibt den Datensatz des über den angegebenen Namen gesuchten Ausrichters zurück. 
        /// Es wird dabei das LIKE-Statement verwendet.
        /// </summary>
        /// <param name="dbCon">
        /// Verbindung zur DB
        /// </param>
        /// <param name="ausrichterName">
        /// der (Teil-)Name nach dem gesucht werden soll.
        /// </param>
        /// <returns>
        /// eine DataTable mit den gefundenen Ausrichtern-Datensätzen zurück
        /// </returns>
        public static DataTable getAusrichterlisteByName ( DBConnect dbCon, string ausrichterName )
        {

            // Query übergeben
            ArrayList suchparameter = new ArrayList () ;
            DataTable erg = null ;
            // The trailing % makes this a prefix match: Mü finds every name starting with Mü. An
            // empty or null name leaves only % and matches every row.
            DBAttrString posAttr = new DBAttrString ( ausrichterStatic, ausrichterName + "%" ) ;
            posAttr.setVergleichsOperator ( DBAttrBasis.LIKE ) ;
            suchparameter.Add ( posAttr ) ;

            // Results are sorted by the ausrichter column.
            erg = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter, " ORDER BY ausrichter ",
                                                    getThisTableName () );
            DBFramework.SQLObjekt.rsClose ( erg ) ;
            return erg ;
        }
        #endregion

        #region public static Ausrichter getAusrichterByNameAndWkId ( DBConnect dbCon, string ausrichterName, int wkId )
        /// <summary>
        /// gibt den Ausrichter zum angegebenen Namen und der angegebenen Wettkampf-Id zurück.
        /// </summary>
        /// <param name="dbCon">
        /// aktuelle DB-Verbindung
        /// </param>
        /// <param name="ausrichterName">
        /// Name des gesuchten Ausrichters
        /// </param>
        /// <param name="wkId">
        /// Id des Wettkampfs (1=Pferdestamm, 7=Sportpferdestamm,
        /// 40=Sportpferdezucht, 61=P.A.H., 70=Freistil, 20=Seniorengelaende
        /// ab 11 JT)
        /// </param>
        /// <returns>
        /// der gefundene Ausrichter. Im Fehlerfall oder wenn nichts gefunden wird null
        /// </returns>
        public static Ausrichter getAusrichterByNameAndWkId ( DBConnect dbCon, string ausrichterName, int wkId )
        {
            // prüfe, ob gültige Parameter geliefert wurden
            if ( ausrichterName == null || ausrichterName.Equals ( "" ) || wkId < 1 )
                return null ;

            DataTable rs ;
            ArrayList suchparameter =  new ArrayList () ;
            Ausrichter erg = null ;
            // Unlike getAusrichterlisteByName, no % is appended and no LIKE operator is set. Both
            // the name and the wkId go in as conditions.
            suchparameter.Add ( new DBAttrString ( ausrichterStatic, ausrichterName ) ) ;
            suchparameter.Add ( new DBAttrInt ( wkIdStatic, wkId)) ;

            rs = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter, "", getThisTableName () );
            foreach ( DataRow tmp in rs.Rows )
            {
                // As in getAusrichterById, the object holds Rows[0] of the result, or the method
                // returns null when nothing matches.
                erg = new Ausrichter ( dbCon,  rs);
                DBFramework.SQLObjekt.rsClose ( rs ) ;
            }

            DBFramework.SQLObjekt.rsClose ( rs ) ;
            return erg;
        }
        #endregion

        #region public static Ausrichter getAusrichterByTurnierNr ( DBConnect dbCon, string turniernr )
        /// <summary>
        /// gibt den Datensatz eines angegebenen Ausrichter zurück
        /// </summary>
        /// <param name="dbCon">
        /// eine Verbindung zur DB
        /// </param>
        /// <param name="turniernr">
        /// Turnier-Nr des Ausrichters, zu dem der Datensatz aufgefunden werden soll
        /// </param>
        /// <returns>
        /// der Ausrichter zu dem die Nr angegeben wurde. 
        /// Im Fehlerfall oder wenn nichts gefunden wird null
        /// </returns>
        public static Ausrichter getAusrichterByTurnierNr ( DBConnect dbCon, string turniernr)
        {
            // prüfe, ob gültige Parameter geliefert wurden
            if ( turniernr == null || turniernr.Equals ( "" ) )
                return null;

            DataTable rs;
            ArrayList suchparameter = new ArrayList () ;
            Ausrichter erg = null;
            // The search is on the nummer column. With several matches the returned object holds
            // Rows[0].
            suchparameter.Add ( new DBAttrString ( nummerStatic, turniernr) ) ;

            rs = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter, "", getThisTableName () );
            foreach ( DataRow tmp in rs.Rows )
            {
                erg = new Ausrichter ( dbCon,  rs);
                DBFramework.SQLObjekt.rsClose ( rs ) ;
            }

            DBFramework.SQLObjekt.rsClose ( rs ) ;
            return erg;
        }
        #endregion


        #region public static Ausrichter getNeuenAusrichter ( DBConnect dbCon, string name, int wkId )
        /// <summary>
        /// gibt einen neue angelegten Ausrichter zurück. Wenn schon ein Ausrichter mit dem selben Namen existiert,
        /// wird null zurückgegeben.
        /// </summary>
        /// <param name="dbCon">
        /// Verbindung zur DB
        /// </param>
        /// <param name="name">
        /// Name des neuen Ausrichters
        /// </param>
        /// <param name="wkId">
        /// die Wettkampf-ID des Ausrichters
        /// </param>
        /// <returns>
        /// den angelegten Datensatz, im Fehlerfall wird null zurückgegeben.
        /// </returns>
        public static Ausrichter getNeuenAusrichter ( DBConnect dbCon, string name, int wkId )
        {
            // Prüfen, ob ein Name angegeben wurde.
            if ( name.Equals ( "" ) )
                return null ;

            // DB-Abfrage vorbereiten und abschicken
            DataTable erg;
            // name must not be null, because the Equals call above throws on null.
            ArrayList suchparameter = new ArrayList () ;
            suchparameter.Add ( new DBAttrString ( ausrichterStatic, name ) ) ;
            // The existence check uses the name alone, so a name already stored under another wkId
            // also yields null.
            erg = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter, "", getThisTableName () );
            if ( erg.Rows.Count > 0)
            {
                DBFramework.SQLObjekt.rsClose ( erg ) ;
                return null;
            }

            // The returned object carries id -1 and the status set by statusInitNeu.
            DBFramework.SQLObjekt.rsClose ( erg ) ;
            // Ausrichter ist noch nicht vorhanden => Erzeuge neuen Ausrichter
            return new Ausrichter ( name, wkId ) ;

        }
        #endregion

        #region public static Ausrichter getLeerenAusrichter ()
        /// <summary>
        /// gibt einen leeren Ausrichter zurück.
        /// </summary>
        /// <returns>
        /// leerer Ausrichter
        /// </returns>
        public static Ausrichter getLeerenAusrichter ()
        {
            // This skips the name check of getNeuenAusrichter, so any number of these can be
            // created. Its wkId of 0 would be rejected by getAusrichterByNameAndWkId.
            return new Ausrichter ( "", 0 );
        }
        #endregion
    }
}
