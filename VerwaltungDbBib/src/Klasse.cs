using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace VerwaltungDbBib
{
    /// <summary>
    /// Stellt eine Zeile aus der Tabelle "Klassen" dar
    /// </summary>
    public class Klasse : SQLObjekt
    {

        // //////////////////////////////////////////////////////////////
        //
        // Instanzvariablen (privat)
        //
        // //////////////////////////////////////////////////////////////

        private DBAttrInt                       klassenIdAttr                      = null ;
        private DBAttrIntMitDB                  wkArtAttr                          = null ;
        private DBAttrStringMitDB               nameAttr                           = null ;
        private DBAttrStringMitDB               schulterAttr                       = null ;
        private DBAttrStringMitDB               huerdeAttr                         = null ;
        /// <summary>
        /// The column name "klassenid" is also written literally in the ORDER BY of
        /// getKlassenListeByName, so both must change together.
        /// </summary>
        private static DBAttrStatic             klassenIdStatic                    = 
            new DBAttrStatic ( true, "klassenid", "Klassen-ID", 5 ) ;
        private static DBAttrStatic             wkArtStatic                        = new DBAttrStatic ( false, "wkart", "Wk-Art", 1 ) ;
        private static DBAttrStatic             nameStatic                         = 
            new DBAttrStatic ( false, "name", "Name", 40 ) ;
        private static DBAttrStatic             schulterStatic                     = new DBAttrStatic ( false, "schulterhoehe", "Schulterhöhe", 10 ) ;
        private static DBAttrStatic             huerdeStatic                       = new DBAttrStatic ( false, "huerdenhoehe", "Hürdenhöhe", 10 ) ;

        // /////////////////////////
        //
        // Konstruktor
        //
        // /////////////////////////
        #region Constructor Klasse(DBConnect dbCon, DataTable suchErgebnis)
        /// <summary>
        /// privater Konstruktor, Objekt wird gesucht
        /// </summary>
        /// <param name="dbCon">
        /// Verbindung zur Datenbank
        /// </param>
        /// <param name="suchErgebnis">
        /// das aus der Datenbank geholte ergebnis als DataTable
        /// </param>
        private Klasse ( DBConnect dbCon, DataTable suchErgebnis)
        {
            // Variablen instanziieren
            klassenIdAttr = new DBAttrInt ( klassenIdStatic, -1 ) ;
            // The default wkart here and in the empty constructor is 1, while getLeereKlasse uses
            // 0.
            wkArtAttr = new DBAttrIntMitDB ( wkArtStatic, 1 ) ;
            nameAttr = new DBAttrStringMitDB ( nameStatic, "" ) ;
            schulterAttr = new DBAttrStringMitDB ( schulterStatic, "" ) ;
            huerdeAttr = new DBAttrStringMitDB ( huerdeStatic, "" ) ;

            // Zustandsvariable und common feldvariable initialisieren
            statusInitAusDB () ;

            // evtl. vorhandene Attribute abarbeiten
            foreach ( DBAttrBasis attribut in getAttrVector () )
            {
                // Only row 0 is read. A missing column or an empty table throws, and a DBNull
                // value turns into "".
                string erg = suchErgebnis.Rows [ 0 ] [ attribut.getName () ].ToString () ;
                attribut.setValue ( erg ) ;
            }

            // kurz testen ob noch alles okay mit der DB ist
            syncMitDBEinfuegenOK ( dbCon ) ;

        }
        #endregion

        #region Constructor Klasse(String bezeichnung, int artId)
        /// <summary>
        /// privater Konstruktor, Objekt wird neu angelegt.
        /// </summary>
        /// <param name="bezeichnung">
        /// die in der GUI eingegeben Bezeichnung der neuen Klasse
        /// </param>
        /// <param name="artId">
        /// wkart-ID der Wkar: 1=Pf.Gd,7=Sp.Gd,20=S.Gd,40=S.Sp.,61=P.A.H.,70=Freistil
        /// </param>
        private Klasse ( string bezeichnung, int artId )
        {
            // Variablen instanziieren
            klassenIdAttr = new DBAttrInt ( klassenIdStatic, -1 ) ;
            // klassenid stays -1 in this object.
            schulterAttr = new DBAttrStringMitDB ( schulterStatic, "" ) ;
            huerdeAttr = new DBAttrStringMitDB ( huerdeStatic, "" ) ;

            // Zustandsvariable und common feldvariable initialisieren
            statusInitNeu () ;

            // Öffentliche Attribute ohne SQLObjekt initialisieren
            wkArtAttr = new DBAttrIntMitDB ( wkArtStatic, artId ) ;
            // artId is stored as given. Within this class, callers only pass values of 0 or more:
            // getNeueKlasse rejects negatives and getLeereKlasse passes 0.
            nameAttr = new DBAttrStringMitDB ( nameStatic, bezeichnung ) ;
        }
        #endregion

        #region Constructor Klasse()
        /// <summary>
        /// Konstruktor einer leeren Klasse, wird benötigt um das Sucheergebnis im Formular anzuzeigen.<br />
        /// <strong>Erzeugt ein Objekt im Status neu !!!</strong>
        /// </summary>
        public Klasse ()
        {
            // Variablen instanziieren
            klassenIdAttr = new DBAttrInt ( klassenIdStatic, -1 ) ;
            wkArtAttr = new DBAttrIntMitDB ( wkArtStatic, 1 ) ;
            nameAttr = new DBAttrStringMitDB ( nameStatic, "" ) ;
            schulterAttr = new DBAttrStringMitDB ( schulterStatic, "" ) ;
            huerdeAttr = new DBAttrStringMitDB ( huerdeStatic, "" ) ;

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
            // Must name the same table as getThisTableName.
            return "klassen" ;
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
            // Every constructor must set each attribute listed here. One left null would fail in
            // the loading loop when getName is called on it.
            ArrayList attrVector = new ArrayList () ;
            attrVector.Add ( klassenIdAttr ) ;
            attrVector.Add ( wkArtAttr ) ;
            attrVector.Add ( nameAttr ) ;
            attrVector.Add ( schulterAttr ) ;
            attrVector.Add ( huerdeAttr );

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
            // Static twin of getTableName, used because the static lookups have no instance.
            return "klassen" ;
        }
        #endregion


        #region public DBAttrInt getKlassenIdAttr ()
        /// <summary>
        /// gibt das Attribut der Klassen-ID zurück.
        /// </summary>
        /// <returns>
        /// Klassen-ID
        /// </returns>
        public DBAttrInt getKlassenIdAttr ()
        {
            return klassenIdAttr ;
        }
        #endregion

        #region public DBAttrIntMitDB getWkArtAttr ()
        /// <summary>
        /// gibt das Attribut für die Wettkampfart (Pf.Gd., Sp.Gd, S.Gd., S.Sp., P.A.H., Hw.)
        /// </summary>
        /// <returns>
        /// Wettkampfart
        /// </returns>
        public DBAttrIntMitDB getWkArtAttr ()
        {
            return wkArtAttr ;
        }
        #endregion

        #region public DBAttrStringMitDB getBezeichnungAttr ()
        /// <summary>
        /// gibt das Attribut für den Namen der Klasse zurück.
        /// </summary>
        /// <returns>
        /// Der Name der Klasse
        /// </returns>
        public DBAttrStringMitDB getBezeichnungAttr ()
        {
            return nameAttr ;
        }
        #endregion

        #region public DBAttrStringMitDB getSchulterhoeheAttr ()
        /// <summary>
        /// gibt das Attribut mit der Schulterhöhe zum Start-Steigen zurück.
        /// </summary>
        /// <returns>
        /// Die Schulterhöhe als String
        /// </returns>
        public DBAttrStringMitDB getSchulterhoeheAttr ()
        {
            return schulterAttr ;
        }
        #endregion

        #region public DBAttrStringMitDB getHuerdenhoeheAttr ()
        /// <summary>
        /// gibt das Attribut mit der Hürdenhöhe in der Prf.Kl. Seniorengeländereiten zurück.
        /// </summary>
        /// <returns>
        /// Die Hürdenhöhe als String
        /// </returns>
        public DBAttrStringMitDB getHuerdenhoeheAttr ()
        {
            return huerdeAttr ;
        }
        #endregion


        #region public void loeschen ()
        /// <summary>
        /// diese Methode löscht die Klasse aus der Datenbank.
        /// </summary>
        public void loeschen ()
        {
            statusLoeschen () ;
        }
        #endregion

        #region public override ArrayList sucheInDB ( DBConnect dbCon, ArrayList suchparameter )
        /// <summary>
        /// Implementierung der Such-Methode
        /// </summary>
        /// <param name="suchparameter">
        /// der zu suchende Attributswert
        /// </param>
        /// <param name="dbCon">
        /// die Verbindung zur DB (offene Verbindung)
        /// </param>
        /// <returns>
        /// eine ArrayList, die alle Klassen-Objekte enthält, auf welche die 
        /// Suche passt.
        /// </returns>
        public override ArrayList sucheInDB ( DBConnect dbCon, ArrayList suchparameter )
        {
            ArrayList erg = new ArrayList ();
            DataTable ergTable = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter,
                                                                         "", getTableName ()) ;
            foreach ( DataRow tmp in ergTable.Rows )
            {
                // Rows with klassenid 0 or below are skipped. einzelZeile gives each match its own
                // one-row table for the constructor.
                if ( Convert.ToInt32 ( tmp [ klassenIdStatic.getName () ] ) > 0 )
                {
                    erg.Add ( new Klasse ( dbCon, einzelZeile ( tmp ) ) ) ;
                }
            }
            DBFramework.SQLObjekt.rsClose ( ergTable ) ;
            return erg ;
        }
        #endregion


        #region public static Klasse getKlasseById ( DBConnect dbCon, int klassenId)
        /// <summary>
        /// gibt den Datensatz einer angegebenen Klassen-ID zurück
        /// </summary>
        /// <param name="dbCon">
        /// eine Verbindung zur DB
        /// </param>
        /// <param name="klassenId">
        /// Klassen-ID, zu der die Klasse geholt werden soll.
        /// </param>
        /// <returns>
        /// die Klasse als Klasse im Erfolgsfall. Im Fehlerfall wird null zurückgegeben.
        /// </returns>
        public static Klasse getKlasseById ( DBConnect dbCon, int klassenId)
        {
            // prüfe, ob gültige Parameter geliefert wurden
            if ( klassenId < 0 )
                return null;

            DataTable rs;
            ArrayList suchparameter = new ArrayList () ;
            Klasse erg = null;
            suchparameter.Add ( new DBAttrInt ( klassenIdStatic, klassenId ) ) ;

            rs = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter, "", getThisTableName () );
            // Each pass builds from row 0 of rs, so with several matches the first row wins. With
            // no match, erg stays null.
            foreach ( DataRow tmp in rs.Rows )
            {
                erg = new Klasse ( dbCon,  rs);
                DBFramework.SQLObjekt.rsClose ( rs ) ;
            }

            DBFramework.SQLObjekt.rsClose ( rs ) ;
            return erg;
        }
        #endregion

        #region public static Klasse getKlasseByName ( DBConnect dbCon, string className, int wkArt)
        /// <summary>
        /// gibt den Datensatz einer angegebenen Klasse zurück
        /// </summary>
        /// <param name="dbCon">
        /// eine Verbindung zur DB
        /// </param>
        /// <param name="className">
        /// Name der Klasse, zu der der Datensatz aufgefunden werden soll
        /// </param>
        /// <param name="wkArt">
        /// Wk-Art-ID zu der die Klasse geholt werden soll
        /// </param>
        /// <returns>
        /// die Klasse zu der der Name angegeben wurde. 
        /// Im Fehlerfall oder wenn nichts gefunden wird null
        /// </returns>
        public static Klasse getKlasseByName ( DBConnect dbCon, string className, int wkArt)
        {
            // prüfe, ob gültige Parameter geliefert wurden
            if ( className == null || className.Equals ( "" ) )
                return null;

            DataTable rs;
            ArrayList suchparameter = new ArrayList () ;
            Klasse erg = null;
            // Name and wkart must both match exactly, so the same name under another wkart does
            // not count as a match.
            suchparameter.Add ( new DBAttrString ( nameStatic, className) ) ;
            suchparameter.Add ( new DBAttrInt ( wkArtStatic, wkArt) ) ;

            rs = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter, "", getThisTableName () );
            // As in getKlasseById, the object is always built from row 0 of rs.
            foreach ( DataRow tmp in rs.Rows )
            {
                erg = new Klasse ( dbCon,  rs);
                DBFramework.SQLObjekt.rsClose ( rs ) ;
            }

            DBFramework.SQLObjekt.rsClose ( rs ) ;
            return erg;


        }
        #endregion

        #region public static DataTable getKlassenListeByName (DBConnect dbCon, string className, int wkArt)
        /// <summary>
        /// gibt die Klassen zurück, deren Name mit dem angegebenen Text beginnt.
        /// </summary>
        /// <param name="dbCon">
        /// Verbindung zur DB
        /// </param>
        /// <param name="className">
        /// der (Teil-)Name, nach dem gesucht werden soll
        /// </param>
        /// <param name="wkArt">
        /// Wk-Art-ID, bei einem Wert kleiner 0 wird nicht danach gefiltert
        /// </param>
        /// <returns>
        /// eine DataTable mit den gefundenen Klassen, sortiert nach der Klassen-ID
        /// </returns>
        public static DataTable getKlassenListeByName (DBConnect dbCon, string className, int wkArt)
        {

            // Query übergeben
            ArrayList suchparameter = new ArrayList () ;
            DataTable erg = null;
            // A null or empty className gives the pattern "%". wkArt 0 still filters; only
            // negative values drop that condition.
            DBAttrString nameAttr = new DBAttrString ( nameStatic, className + "%" );
            nameAttr.setVergleichsOperator ( DBAttrBasis.LIKE ) ;
            suchparameter.Add ( nameAttr );
            if ( wkArt > -1)
                suchparameter.Add ( new DBAttrInt ( wkArtStatic, wkArt ) ) ;

            // The sort is fixed and not taken from the caller, so nothing external reaches the SQL
            // text here.
            erg = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter,
                    " ORDER BY klassenid asc ", getThisTableName () );


            DBFramework.SQLObjekt.rsClose ( erg ) ;
            return erg;
        }
        #endregion

        #region public static Klasse getNeueKlasse (DBConnect dbCon, string className, int wkArt)
        /// <summary>
        /// gibt eine neu angelegte Klasse zurück
        /// </summary>
        /// <param name="dbCon">
        /// Verbindung zur DB
        /// </param>
        /// <param name="className">
        /// Name der Klasse, die angelegt werden soll
        /// </param>
        /// <param name="wkArt">
        /// Wettkampfart-ID wkart-ID der Wkar: 1=Pf.Gd, 7=Sp.Gd, 20=S.Gd beim JaTu, 40=S.Sp., 61=P.A.H., 70=Freistil
        /// </param>
        /// <returns>
        /// die neu angelegte Klasse als Klasse, im Fehlerfall wird null zurückgegeben. 
        /// Dies ist der Fall wenn der Klassenname schon existiert, der Name  leer 
        /// ist oder wkart keinen zulässigen Wert hat.
        /// </returns>
        public static Klasse getNeueKlasse (DBConnect dbCon, string className, int wkArt)
        {
            // Parameter prüfen.
            if ( className == null || className.Equals ( "" ) || wkArt < 0 )
                return null ;

            // prüfen, ob ein Klasse mit dem Namen schon existiert
            DataTable erg ;
            // Name and wkart are compared together, so a name already used under another wkart is
            // accepted as new. wkArt is only checked for being negative, not against the listed
            // ids.
            ArrayList suchparameter =  new ArrayList () ;
            suchparameter.Add ( new DBAttrString ( nameStatic, className ) ) ;
            suchparameter.Add ( new DBAttrInt ( wkArtStatic, wkArt)) ;

            erg = DBFramework.SQLObjekt.sucheInDB ( dbCon, suchparameter, "", getThisTableName () )
                ;
            if ( erg.Rows.Count > 0)
            {
                DBFramework.SQLObjekt.rsClose ( erg ) ;
                return null ;
            }

            // Klasse ist noch nicht vorhanden => Klasse anlegen
            DBFramework.SQLObjekt.rsClose ( erg ) ;
            // This method itself only runs the lookup query. The returned object is in status new
            // and keeps klassenid -1.
            return new Klasse ( className, wkArt );
        }
        #endregion

        #region public static Klasse getLeereKlasse ()
        /// <summary>
        /// gibt eine Klasse mit dem Namen "" und der Wk-Art "0" zurück.
        /// </summary>
        /// <returns>
        /// die leere Klasse als Objekt
        /// </returns>
        public static Klasse getLeereKlasse ()
        {
            // Uses wkart 0, which getNeueKlasse would also accept, unlike the default of 1 in the
            // other constructors.
            return new Klasse ( "", 0 );
        }
        #endregion


    }
}
