/*
 * Maps rows of table hfb to Hundefuehrer objects through the DBFramework base class SQLObjekt.
 * Sixteen static DBAttrStatic descriptors name the columns, each instance wraps them in its own
 * attribute objects, and getAttrVector hands those to the base class in a fixed order. Objects
 * come from three constructors: one copies a DataTable row and registers the object with the DB
 * sync buffer, while the other two start a new object via statusInitNeu that is not yet in the
 * database. The static finders build a search vector of attributes, pass it with an optional ORDER
 * BY clause to SQLObjekt.sucheInDB, and return either one object or the raw DataTable.
 */
using System;
using System.Data;
using System.Collections;

using System.Windows;
using System.Data.SQLite;

using DBFramework;

namespace VerwaltungDbBib
{
    public class Hundefuehrer : SQLObjekt
    {
        /// <summary>
        /// Column descriptors shared by every instance and by the static finders. The second
        /// argument is the column name that the row constructor uses to index DataTable columns, so
        /// it must match table hfb exactly. hfid is the only descriptor created with true as its
        /// first argument.
        /// </summary>
        private static DBAttrStatic hfIdStatic = new DBAttrStatic(true, "hfid", "ID", 5);
        private static DBAttrStatic geburtstagStatic = new DBAttrStatic(false, "geburtstag", "Geburtstag", 10);
        private static DBAttrStatic geburtsjahrStatic = new DBAttrStatic(false, "geburtsjahr", "Geburtsjahr", 4);
        private static DBAttrStatic vornameStatic = new DBAttrStatic(false, "vorname", "Vorname", 40);
        private static DBAttrStatic nachnameStatic = new DBAttrStatic(false, "nachname", "Nachname", 40);
        private static DBAttrStatic mitgliedsnrStatic = new DBAttrStatic(false, "mitglnr", "Mtgl-Nr", 20);
        private static DBAttrStatic geschlechtStatic = new DBAttrStatic(false, "gender", "Geschlecht", 1);
        private static DBAttrStatic vereinStatic = new DBAttrStatic(false, "verein", "Verein", 40);
        private static DBAttrStatic strasseStatic = new DBAttrStatic(false, "strasse", "Straße", 40);
        private static DBAttrStatic plzStatic = new DBAttrStatic(false, "plz", "Plz", 8);
        private static DBAttrStatic ortStatic = new DBAttrStatic(false, "ort", "Ort", 40);
        private static DBAttrStatic telefonStatic = new DBAttrStatic(false, "telefon", "Telefon", 20);
        private static DBAttrStatic emailStatic = new DBAttrStatic(false, "email", "E-Mail", 40);
        private static DBAttrStatic verbandStatic = new DBAttrStatic(false, "verband", "Verband", 20);
        /// <summary>
        /// The fuehrer and besitzer columns are role flags. Every finder that takes isBesitzer
        /// searches exactly one of them for the value 1, so a record with both set to 1 is found
        /// under either role.
        /// </summary>
        private static DBAttrStatic isFuehrerStatic = new DBAttrStatic(false, "fuehrer", "Hundeführer", 1);
        private static DBAttrStatic isBesitzerStatic = new DBAttrStatic(false, "besitzer", "Hundebesitzer", 1);

        /// <summary>
        /// hfIdAttr is the only plain DBAttrInt among the instance attributes; all the others are
        /// MitDB variants.
        /// </summary>
        private DBAttrInt hfIdAttr;
        private DBAttrIntMitDB geburtsjahrAttr;
        private DBAttrStringMitDB geburtstagAttr;
        private DBAttrStringMitDB vornameAttr;
        private DBAttrStringMitDB nachnameAttr;
        private DBAttrStringMitDB mitgliedsnrAttr;
        private DBAttrStringMitDB geschlechtAttr;
        private DBAttrStringMitDB vereinAttr;
        private DBAttrStringMitDB strasseAttr;
        private DBAttrStringMitDB plzAttr;
        private DBAttrStringMitDB ortAttr;
        private DBAttrStringMitDB telefonAttr;
        private DBAttrStringMitDB emailAttr;
        private DBAttrStringMitDB verbandAttr;
        private DBAttrIntMitDB isFuehrerAttr;
        private DBAttrIntMitDB isBesitzerAttr;

        /// <summary>
        /// Builds an object from row zeile of a search result. zeile defaults to 0, so callers that
        /// omit it always get the first row. The attribute fields are assigned before the loop
        /// because getAttrVector puts the fields themselves into its list and the loop calls
        /// methods on each entry.
        /// </summary>
        private Hundefuehrer(DBConnect dbCon, DataTable suchErgebnis, int zeile = 0)
        {
            hfIdAttr = new DBAttrInt(hfIdStatic, -1);
            geburtsjahrAttr = new DBAttrIntMitDB(geburtsjahrStatic, 0);
            geburtstagAttr = new DBAttrStringMitDB(geburtstagStatic, "");
            vornameAttr = new DBAttrStringMitDB(vornameStatic, "");
            nachnameAttr = new DBAttrStringMitDB(nachnameStatic, "");
            mitgliedsnrAttr = new DBAttrStringMitDB(mitgliedsnrStatic, "");
            geschlechtAttr = new DBAttrStringMitDB(geschlechtStatic, "");
            vereinAttr = new DBAttrStringMitDB(vereinStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            plzAttr = new DBAttrStringMitDB(plzStatic, "");
            ortAttr = new DBAttrStringMitDB(ortStatic, "");
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            verbandAttr = new DBAttrStringMitDB(verbandStatic, "");
            isFuehrerAttr = new DBAttrIntMitDB(isFuehrerStatic, 0);
            isBesitzerAttr = new DBAttrIntMitDB(isBesitzerStatic, 0);
            // Status is set to the from-database state before the values are copied in, unlike the
            // two other constructors, which use statusInitNeu.
            statusInitAusDB();

            // Check up auf Doubletten
            // hier nicht nötig, da der Hundeführer per getById holt!

            for (int i = 0; i < getAttrVector().Count; i++)
            {
                // getAttrVector builds a new ArrayList on every call, but its entries are the same
                // field objects, so setValue changes this object's attributes.
                DBAttrBasis tempAttr = (DBAttrBasis)getAttrVector()[i];
                DataRow tmpRow = suchErgebnis.Rows[zeile];
                DataColumn tmpCol = suchErgebnis.Columns[tempAttr.getName()];

                // Each value is looked up by column name and converted with ToString, so a DBNull
                // cell becomes an empty string, and a number such as 1975 in geburtsjahr arrives
                // as "1975" for setValue. A column missing from the result makes the DataRow
                // indexer throw.
                string tempStrVal = suchErgebnis.Rows[zeile][tempAttr.getName()].ToString();
                tempAttr.setValue(tempStrVal);
            }

            syncMitDBEinfuegenOK(dbCon); // Objekt in den DB-Syncro-Puffer legen
        }

        /// <summary>
        /// Creates a new, not yet stored object with the given names and member number. Every other
        /// attribute is set explicitly to an empty string or 0. hfIdAttr is never assigned here, so
        /// it keeps its initial -1.
        /// </summary>
        private Hundefuehrer(string sVorname, string sNachname, string sMitgliedsnr)
        {
            hfIdAttr = new DBAttrInt(hfIdStatic, -1);
            geburtsjahrAttr = new DBAttrIntMitDB(geburtsjahrStatic, 0);
            geburtstagAttr = new DBAttrStringMitDB(geburtstagStatic, "");
            vornameAttr = new DBAttrStringMitDB(vornameStatic, "");
            nachnameAttr = new DBAttrStringMitDB(nachnameStatic, "");
            mitgliedsnrAttr = new DBAttrStringMitDB(mitgliedsnrStatic, "");
            geschlechtAttr = new DBAttrStringMitDB(geschlechtStatic, "");
            vereinAttr = new DBAttrStringMitDB(vereinStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            plzAttr = new DBAttrStringMitDB(plzStatic, "");
            ortAttr = new DBAttrStringMitDB(ortStatic, "");
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            verbandAttr = new DBAttrStringMitDB(verbandStatic, "");
            isFuehrerAttr = new DBAttrIntMitDB(isFuehrerStatic, 0);
            isBesitzerAttr = new DBAttrIntMitDB(isBesitzerStatic, 0);
            statusInitNeu();

            vornameAttr.setValue(sVorname);
            nachnameAttr.setValue(sNachname);
            mitgliedsnrAttr.setValue(sMitgliedsnr);
            geschlechtAttr.setValue("");
            vereinAttr.setValue("");
            geburtsjahrAttr.setValue(0);
            geburtstagAttr.setValue("");
            strasseAttr.setValue("");
            plzAttr.setValue("");
            ortAttr.setValue("");
            telefonAttr.setValue("");
            emailAttr.setValue("");
            verbandAttr.setValue("");
            isFuehrerAttr.setValue(0);
            isBesitzerAttr.setValue(0);
        }

        /// <summary>
        /// Creates an empty new object: all attributes keep their constructor defaults (id -1,
        /// numbers 0, strings empty), and no values are set after statusInitNeu.
        /// </summary>
        public Hundefuehrer()
        {
            hfIdAttr = new DBAttrInt(hfIdStatic, -1);
            geburtsjahrAttr = new DBAttrIntMitDB(geburtsjahrStatic, 0);
            geburtstagAttr = new DBAttrStringMitDB(geburtstagStatic, "");
            vornameAttr = new DBAttrStringMitDB(vornameStatic, "");
            nachnameAttr = new DBAttrStringMitDB(nachnameStatic, "");
            mitgliedsnrAttr = new DBAttrStringMitDB(mitgliedsnrStatic, "");
            geschlechtAttr = new DBAttrStringMitDB(geschlechtStatic, "");
            vereinAttr = new DBAttrStringMitDB(vereinStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            plzAttr = new DBAttrStringMitDB(plzStatic, "");
            ortAttr = new DBAttrStringMitDB(ortStatic, "");
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            verbandAttr = new DBAttrStringMitDB(verbandStatic, "");
            isFuehrerAttr = new DBAttrIntMitDB(isFuehrerStatic, 0);
            isBesitzerAttr = new DBAttrIntMitDB(isBesitzerStatic, 0);
            statusInitNeu();
        }

        /// <summary>
        /// Must return the same name as getThisTableName, because instance code uses this override
        /// and the static finders use the other method.
        /// </summary>
        protected override string getTableName()
        {
            return "hfb";
        }

        /// <summary>
        /// The list order follows the field order: id first, then geburtsjahr, geburtstag and so
        /// on, ending with the two role flags. A new column needs a static descriptor, a field, an
        /// assignment in all three constructors and an entry here, or the row constructor will not
        /// fill it.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            ArrayList tempAttrVector = new ArrayList();
            tempAttrVector.Add(hfIdAttr);
            tempAttrVector.Add(geburtsjahrAttr);
            tempAttrVector.Add(geburtstagAttr);
            tempAttrVector.Add(vornameAttr);
            tempAttrVector.Add(nachnameAttr);
            tempAttrVector.Add(mitgliedsnrAttr);
            tempAttrVector.Add(geschlechtAttr);
            tempAttrVector.Add(vereinAttr);
            tempAttrVector.Add(strasseAttr);
            tempAttrVector.Add(plzAttr);
            tempAttrVector.Add(ortAttr);
            tempAttrVector.Add(telefonAttr);
            tempAttrVector.Add(emailAttr);
            tempAttrVector.Add(verbandAttr);
            tempAttrVector.Add(isFuehrerAttr);
            tempAttrVector.Add(isBesitzerAttr);
            return tempAttrVector;
        }

        /// <summary>
        /// Static twin of getTableName, needed because the static finders have no instance on which
        /// to call the override.
        /// </summary>
        private static string getThisTableName()
        {
            return "hfb";
        }

        public DBAttrInt getHundefuehrerIdAttr()
        {
            return hfIdAttr;
        }

        public DBAttrIntMitDB getGeburtsjahrAttr()
        {
            return geburtsjahrAttr;
        }

        public DBAttrStringMitDB getGeburtstagAttr()
        {
            return geburtstagAttr;
        }

        public DBAttrStringMitDB getVornameAttr()
        {
            return vornameAttr;
        }

        public DBAttrStringMitDB getNachnameAttr()
        {
            return nachnameAttr;
        }

        public DBAttrStringMitDB getMitgliedsnrAttr()
        {
            return mitgliedsnrAttr;
        }

        public DBAttrStringMitDB getGeschlechtAttr()
        {
            return geschlechtAttr;
        }

        public DBAttrStringMitDB getVereinAttr()
        {
            return vereinAttr;
        }

        public DBAttrStringMitDB getStrasseAttr()
        {
            return strasseAttr;
        }

        public DBAttrStringMitDB getPlzAttr()
        {
            return plzAttr;
        }

        public DBAttrStringMitDB getOrtAttr()
        {
            return ortAttr;
        }

        public DBAttrStringMitDB getTelefonAttr()
        {
            return telefonAttr;
        }

        public DBAttrStringMitDB getEmailAttr()
        {
            return emailAttr;
        }

        public DBAttrStringMitDB getVerbandAttr()
        {
            return verbandAttr;
        }

        public DBAttrIntMitDB getIsFuehrerAttr()
        {
            return isFuehrerAttr;
        }

        public DBAttrIntMitDB getIsBesitzerAttr()
        {
            return isBesitzerAttr;
        }

        // hier nur den F-Status setzen, da die DB-Synch nur beim Programmende
        // bzw. einem Menu-"Speichern" stattfindet
        public void loeschen()
        {
            statusLoeschen(); // muss extra angestossen werden
        }

        /// <summary>
        /// Runs the base-class search on table hfb with no ORDER BY clause and wraps each
        /// qualifying row. Rows whose hfid is 0 or negative are skipped. IndexOf gives the row's
        /// position, which is passed as zeile so each object copies its own row. Every object built
        /// here is also registered for sync by the row constructor.
        /// </summary>
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            ArrayList ergArrayList = new ArrayList();
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchparameter, "", getTableName());

            foreach (DataRow rsChaInfo in tableRes.Rows)
            {
                if (Convert.ToInt32(rsChaInfo[hfIdStatic.getName()]) > 0)
                {
                    ergArrayList.Add(new Hundefuehrer(dbCon, tableRes, tableRes.Rows.IndexOf(rsChaInfo)));
                }
            }

            rsClose(tableRes);
            return ergArrayList;
        }

        /**
         * Ruft einen Hundebesitzer anhand von seiner ID ab.
         * @param dbCon     Die jeweilige Datenbankverbindung.
         * @param hfId      Die eindeutige ID des Hundeführers
         * @return  erfolgreich:    der entsprechenede Hundeführer
         *          nicht gefunden: null
         */
        public static Hundefuehrer getHundefuehrerById(DBConnect dbCon, int hfId)
        {
            if (hfId < 0)
                return null;

            Hundefuehrer result = null;

            ArrayList suchVector = new ArrayList();
            suchVector.Add(new DBAttrInt(hfIdStatic, hfId));
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchVector, "", getThisTableName());

            foreach (DataRow rsPild in tableRes.Rows)
            {
                result = new Hundefuehrer(dbCon, tableRes);
                rsClose(tableRes);
            }
            rsClose(tableRes);
            return result;
        }

        /**
         * Ruft einen Hundebesitzer anhand seines Vor- und Zunamens ab.
         * @param dbCon     Die jeweilige Datenbankverbindung.
         * @param vorname   Der Vorname des Hundeführers.
         * @param nachname  Der Nachname des Hundeführers.
         * @return  erfolgreich:    der entsprechenede Hundeführer
         *          nicht gefunden: null
         */
        public static Hundefuehrer getHundefuehrerByName(DBConnect dbCon, String vorname, String nachname, Boolean isBesitzer)
        {
            if (vorname.Equals("") || nachname.Equals(""))
                return null;

            Hundefuehrer result = null;

            ArrayList suchVector = new ArrayList();
            suchVector.Add(new DBAttrString(vornameStatic, vorname));
            suchVector.Add(new DBAttrString(nachnameStatic, nachname));
            DBAttrStatic tempIsFuehr;
            if (isBesitzer)
                tempIsFuehr = isBesitzerStatic;
            else
                tempIsFuehr = isFuehrerStatic;
            suchVector.Add(new DBAttrInt(tempIsFuehr, 1));
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchVector, "", getThisTableName());

            foreach (DataRow rsPild in tableRes.Rows)
            {
                result = new Hundefuehrer(dbCon, tableRes);
                rsClose(tableRes);
            }
            rsClose(tableRes);
            return result;
        }

        /**
         * Ruft einen Hundebesitzer anhand seiner Mitgliedsnummer ab.
         * @param dbCon     Die jeweilige Datenbankverbindung.
         * @param mitgliedsnr   Ein (eindeutiger) Identifizierungsstring eines Hundesports-Mitglieds.
         * @return  erfolgreich:    der entsprechenede Hundeführer
         *          nicht gefunden: null
         */
        public static Hundefuehrer getHundefuehrerByMitgliedsnr(DBConnect dbCon, String mitgliedsnr)
        {
            if (mitgliedsnr.Equals(""))
                return null;

            Hundefuehrer result = null;

            ArrayList suchVector = new ArrayList();
            suchVector.Add(new DBAttrString(mitgliedsnrStatic, mitgliedsnr));
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchVector, "", getThisTableName());

            foreach (DataRow rsPild in tableRes.Rows)
            {
                result = new Hundefuehrer(dbCon, tableRes);
                rsClose(tableRes);
            }
            rsClose(tableRes);
            return result;
        }

        /**
         * Ruft einen Hundebesitzer anhand seiner Mitgliedsnummer ab.
         * @param dbCon     Die jeweilige Datenbankverbindung.
         * @param mitgliedsnr   Ein (eindeutiger) Identifizierungsstring eines Hundesports-Mitglieds.
         * @return  erfolgreich:    der entsprechenede Hundeführer
         *          nicht gefunden: null
         */
        public static Hundefuehrer getHundefuehrerByMitgliedsnr(DBConnect dbCon, String mitgliedsnr, Boolean isBesitzer)
        {
            if (mitgliedsnr.Equals(""))
                return null;

            Hundefuehrer result = null;

            ArrayList suchVector = new ArrayList();
            suchVector.Add(new DBAttrString(mitgliedsnrStatic, mitgliedsnr));
            DBAttrStatic tempIsFuehr;
            if (isBesitzer)
                tempIsFuehr = isBesitzerStatic;
            else
                tempIsFuehr = isFuehrerStatic;
            suchVector.Add(new DBAttrInt(tempIsFuehr, 1));
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchVector, "", getThisTableName());

            foreach (DataRow rsPild in tableRes.Rows)
            {
                result = new Hundefuehrer(dbCon, tableRes);
                rsClose(tableRes);
            }
            rsClose(tableRes);
            return result;
        }

        /**
         * Gibt eine Liste aller Hundeführer wieder.
         * @param dbCon     Die jeweilige Datenbankverbindung.
         * @return          Liste aller Hundeführer
         */
        public static DataTable getHundefuehrerFullListe(DBConnect dbCon, Boolean isBesitzer)
        {
            ArrayList suchVector = new ArrayList();
            DBAttrStatic tempIsFuehr;
            if (isBesitzer)
                tempIsFuehr = isBesitzerStatic;
            else
                tempIsFuehr = isFuehrerStatic;
            suchVector.Add(new DBAttrInt(tempIsFuehr, 1));
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchVector, " ORDER BY nachname asc, vorname asc ", getThisTableName());
            rsClose(tableRes);
            return tableRes;
        }

        /**
         * Holt eine Liste von Hundeführern.
         * Vorname, Nachname und Mitgliedsnummer dürfen als Wildcard dabei verwendet werden.
         * @param dbCon     Die jeweilige Datenbankverbindung.
         */
        public static DataTable getHundefuehrerListe(DBConnect dbCon, String vorname, String nachname, String mtglNr, Boolean isBesitzer)
        {
            if (vorname.Equals("") && nachname.Equals("") && mtglNr.Equals(""))
                return null;

            string order;
            if (!mtglNr.Equals(""))
                order = "mitglnr asc ";
            else
                order = "nachname asc, vorname asc ";

            ArrayList suchVector = new ArrayList();
            // The member-number condition is added even when mtglNr is empty; in that case it is
            // just "%".
            DBAttrString tempMtgl = new DBAttrString(mitgliedsnrStatic, mtglNr + "%");
            tempMtgl.setVergleichsOperator(DBAttrBasis.LIKE);
            suchVector.Add(tempMtgl);
            DBAttrString tempVorname = new DBAttrString(vornameStatic, vorname + "%");
            tempVorname.setVergleichsOperator(DBAttrBasis.LIKE);
            suchVector.Add(tempVorname);
            DBAttrString tempNachname = new DBAttrString(nachnameStatic, nachname + "%");
            tempNachname.setVergleichsOperator(DBAttrBasis.LIKE);
            suchVector.Add(tempNachname);
            DBAttrStatic tempIsFuehr;
            if (isBesitzer)
                tempIsFuehr = isBesitzerStatic;
            else
                tempIsFuehr = isFuehrerStatic;
            suchVector.Add(new DBAttrInt(tempIsFuehr, 1));
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchVector, " ORDER BY " + order, getThisTableName());
            rsClose(tableRes);
            return tableRes;
        }

        /**
         * Holt eine Liste von Hundeführern anhand von Geburtsjahren.
         * @param dbCon     Die jeweilige Datenbankverbindung.
         */
        public static DataTable getHundefuehrerListeByJahrgang(DBConnect dbCon, int vonJahrgang, int bisJahrgang, Boolean isBesitzer)
        {
            if (vonJahrgang <= 0 || bisJahrgang <= 0)
                return null;

            ArrayList suchVector = new ArrayList();
            DBAttrInt temp1Jah = new DBAttrInt(geburtsjahrStatic, vonJahrgang);
            temp1Jah.setVergleichsOperator(DBAttrBasis.GROESSERGLEICH);
            DBAttrInt temp2Jah = new DBAttrInt(geburtsjahrStatic, bisJahrgang);
            temp2Jah.setVergleichsOperator(DBAttrBasis.KLEINERGLEICH);
            suchVector.Add(temp1Jah);
            suchVector.Add(temp2Jah);
            DBAttrStatic tempIsFuehr;
            if (isBesitzer)
                tempIsFuehr = isBesitzerStatic;
            else
                tempIsFuehr = isFuehrerStatic;
            suchVector.Add(new DBAttrInt(tempIsFuehr, 1));
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchVector, " ORDER BY nachname asc, vorname asc ", getThisTableName());
            rsClose(tableRes);
            return tableRes;
        }

        /**
         * Holt eine Liste von Hundeführern anhand der Geschlechtsbezeichnung.
         * @param dbCon     Die jeweilige Datenbankverbindung.
         */
        public static DataTable getHundefuehrerListeByGeschlecht(DBConnect dbCon, String gender, Boolean isBesitzer)
        {
            if (gender.Equals(""))
                return null;

            ArrayList suchVector = new ArrayList();
            suchVector.Add(new DBAttrString(geschlechtStatic, gender));
            DBAttrStatic tempIsFuehr;
            if (isBesitzer)
                tempIsFuehr = isBesitzerStatic;
            else
                tempIsFuehr = isFuehrerStatic;
            suchVector.Add(new DBAttrInt(tempIsFuehr, 1));
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchVector, "", getThisTableName());
            rsClose(tableRes);
            return tableRes;
        }


        /**
         * Erzeugt einen neuen Hundeführer (ohne nennenswerten Inhalt außer Vor-,
         * Nachnamen und Mitlgiedsnummer) anhand des vorgegebenen Parameters.
         * Hinweis: wenn der Hundeführer noch nicht in der DB eingetragen ist, ist er nach der
         *          Erstellung auch noch nicht in der DB vorhanden. Diese muss dann explizit im
         *          GUI-Programm mit einem syncMitDBEinfuegenOK-Aufruf herbeigeführt werden.
         * @param dbCon         Die jeweilige Datenbankverbindung.
         * @param mitgliedsnr   Ein (eindeutiger) Identifizierungsstring eines Hundesports-Mitglieds.
         * @return      erfolgreich:    der soeben neu angelegte Hundeführer
         *              Fehler:         null, da ein Hundeführer mit den gleichen Daten bereits
         *                              existiert. Die bestehenden Daten müssen zurückgeschrieben
         *                              werden, um Inkonsistenzen zu vermeiden.
         */
        public static Hundefuehrer getNeuenHundefuehrer(DBConnect dbCon, String vorname, String nachname, String mitgliedsnr)
        {
            if (vorname.Equals("") || nachname.Equals("") || mitgliedsnr.Equals(""))
                return null;

            // Prüfen, ob Hundeführer mit dieser Mitgliedsnummer schon vorhanden:
            ArrayList suchVector = new ArrayList();
            suchVector.Add(new DBAttrString(vornameStatic, vorname));
            suchVector.Add(new DBAttrString(nachnameStatic, nachname));
            suchVector.Add(new DBAttrString(mitgliedsnrStatic, mitgliedsnr));
            DataTable tableRes = SQLObjekt.sucheInDB(dbCon, suchVector, "", getThisTableName());
            if (tableRes.Rows.Count > 0)
            {
                rsClose(tableRes);
                return null;
            }
            rsClose(tableRes);

            // Hundeführer anlegen...
            return new Hundefuehrer(vorname, nachname, mitgliedsnr);
        }

        /**
         * Erzeugt einen neuen komplett leeren Hundeführer.
         * @return      der soeben neu angelegte Hundeführer
         */
        public static Hundefuehrer getLeerenHundefuehrer()
        {
            String defaultString = "";
            return new Hundefuehrer(defaultString, defaultString, defaultString);
        }

    }
}
