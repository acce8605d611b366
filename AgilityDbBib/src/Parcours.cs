using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace AgilityDbBib
{
    /// <summary>
    ///     Die Spalten der Datenbanktabelle TTdisplayParcours.
    /// </summary>
    public class Parcours : SQLObjekt
    {
        /// <summary>
        /// The id column is the only one whose description is created with true as the first
        /// argument. Every other column of this table uses false.
        /// </summary>
        private static DBAttrStatic parcoursIdStatic = new DBAttrStatic(true, "parcoursid", "ID", 5);
        private DBAttrInt parcoursIdAttr;
        private static DBAttrStatic turnierIdStatic = new DBAttrStatic(false, "turnierid", "Turnier-ID", 5);
        private DBAttrIntMitDB turnierIdAttr;
        private static DBAttrStatic disziplinNrStatic = new DBAttrStatic(false, "disziplinnr", "Disziplin-Nr", 2);
        private DBAttrIntMitDB disziplinNrAttr;
        private static DBAttrStatic classNrStatic = new DBAttrStatic(false, "classnr", "Klassen-Nr", 1);
        private DBAttrIntMitDB classNrAttr;
        private static DBAttrStatic modusStatic = new DBAttrStatic(false, "modus", "Modus", 1);
        private DBAttrIntMitDB modusAttr;
        private static DBAttrStatic tagStatic = new DBAttrStatic(false, "tag", "Tag", 1);
        private DBAttrIntMitDB tagAttr;
        private static DBAttrStatic lrIdStatic = new DBAttrStatic(false, "lrid", "LR-ID", 5);
        private DBAttrIntMitDB lrIdAttr;
        private static DBAttrStatic faktorStatic = new DBAttrStatic(false, "faktor", "Faktor", 5);
        private DBAttrRealMitDB faktorAttr;
        private static DBAttrStatic maxFaktorStatic = new DBAttrStatic(false, "maxfaktor", "max. Faktor", 5);
        private DBAttrRealMitDB maxFaktorAttr;
        private static DBAttrStatic msecStatic = new DBAttrStatic(false, "msec", "msek/m", 5);
        private DBAttrRealMitDB msecAttr;
        private static DBAttrStatic minmsecStatic = new DBAttrStatic(false, "minmsec", "min msek/m", 5);
        private DBAttrRealMitDB minmsecAttr;
        private static DBAttrStatic laengeStatic = new DBAttrStatic(false, "laenge", "Länge", 5);
        private DBAttrIntMitDB laengeAttr;
        private static DBAttrStatic stdZeitStatic = new DBAttrStatic(false, "stdzeit", "Laufzeit", 5);
        private DBAttrIntMitDB stdZeitAttr;
        private static DBAttrStatic maxZeitStatic = new DBAttrStatic(false, "maxzeit", "MaxZeit", 5);
        private DBAttrIntMitDB maxZeitAttr;
        private static DBAttrStatic bestZeitStatic = new DBAttrStatic(false, "bestzeit", "Bestzeit", 5);
        private DBAttrRealMitDB bestZeitAttr;

        private static DBAttrStatic canivaClassStatic = new DBAttrStatic(false, "canivaclass", "Caniva-Class", 40);
        private DBAttrStringMitDB canivaClassAttr;


        //--------------------------- Konstruktoren --------------------
        private Parcours(DBConnect dbCon, DataTable suchErgebnis)
        {
            // The id starts at -1. That is below 1, the lowest id that getParamSetById and
            // sucheInDB accept for a stored row.
            parcoursIdAttr = new DBAttrInt(parcoursIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            disziplinNrAttr = new DBAttrIntMitDB(disziplinNrStatic, 0);
            classNrAttr = new DBAttrIntMitDB(classNrStatic, 0);
            modusAttr = new DBAttrIntMitDB(modusStatic, 0);
            // Tag defaults to 1 here and in the public constructor. getLeeresParamSet passes 0
            // instead.
            tagAttr = new DBAttrIntMitDB(tagStatic, 1);
            lrIdAttr = new DBAttrIntMitDB(lrIdStatic, 0);
            faktorAttr = new DBAttrRealMitDB(faktorStatic, 0);
            maxFaktorAttr = new DBAttrRealMitDB(maxFaktorStatic, 0);
            msecAttr = new DBAttrRealMitDB(msecStatic, 0);
            minmsecAttr = new DBAttrRealMitDB(minmsecStatic, 0);
            laengeAttr = new DBAttrIntMitDB(laengeStatic, 0);
            stdZeitAttr = new DBAttrIntMitDB(stdZeitStatic, 0);
            maxZeitAttr = new DBAttrIntMitDB(maxZeitStatic, 0);
            bestZeitAttr = new DBAttrRealMitDB(bestZeitStatic, 0);
            canivaClassAttr = new DBAttrStringMitDB(canivaClassStatic, "");
            // The status is set to "from database" before any value is copied.
            // syncMitDBEinfuegenOK runs only after all attributes hold the loaded values.
            statusInitAusDB();

            // Werte aus Datenbank abholen
            for (int i = 0; i < getAttrVector().Count; i++)
            {
                DBAttrBasis attribut = (DBAttrBasis) getAttrVector()[i];
                // Only Rows[0] is read, so an empty table throws IndexOutOfRangeException. Every
                // attribute name must be a column of the result, or the row indexer throws
                // ArgumentException. A database NULL arrives as DBNull, whose ToString() is the
                // empty string.
                string ergString = suchErgebnis.Rows[0][attribut.getName()].ToString();
                attribut.setValue(ergString);
            }
            syncMitDBEinfuegenOK(dbCon);
        } //privater Konstruktor

        /// <summary>
        /// For parameter sets not yet in the database. The four keys come from the caller, all
        /// other values are defaults, and the status is set to new.
        /// </summary>
        private Parcours(int disziplinNr, int classNr, int tag, int turnierId)
        {
            parcoursIdAttr = new DBAttrInt(parcoursIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, turnierId);
            disziplinNrAttr = new DBAttrIntMitDB(disziplinNrStatic, disziplinNr);
            classNrAttr = new DBAttrIntMitDB(classNrStatic, classNr);
            modusAttr = new DBAttrIntMitDB(modusStatic, 0);
            tagAttr = new DBAttrIntMitDB(tagStatic, tag);
            lrIdAttr = new DBAttrIntMitDB(lrIdStatic, 0);
            faktorAttr = new DBAttrRealMitDB(faktorStatic, 0);
            maxFaktorAttr = new DBAttrRealMitDB(maxFaktorStatic, 0);
            msecAttr = new DBAttrRealMitDB(msecStatic, 0);
            minmsecAttr = new DBAttrRealMitDB(minmsecStatic, 0);
            laengeAttr = new DBAttrIntMitDB(laengeStatic, 0);
            stdZeitAttr = new DBAttrIntMitDB(stdZeitStatic, 0);
            maxZeitAttr = new DBAttrIntMitDB(maxZeitStatic, 0);
            bestZeitAttr = new DBAttrRealMitDB(bestZeitStatic, 0);
            canivaClassAttr = new DBAttrStringMitDB(canivaClassStatic, "");
            statusInitNeu();
        } // privater Konstruktor

        /// <summary>
        /// Only assigns defaults. Unlike the two private constructors, it calls neither
        /// statusInitNeu nor statusInitAusDB.
        /// </summary>
        public Parcours()
        {
            parcoursIdAttr = new DBAttrInt(parcoursIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            disziplinNrAttr = new DBAttrIntMitDB(disziplinNrStatic, 0);
            classNrAttr = new DBAttrIntMitDB(classNrStatic, 0);
            modusAttr = new DBAttrIntMitDB(modusStatic, 0);
            tagAttr = new DBAttrIntMitDB(tagStatic, 1);
            lrIdAttr = new DBAttrIntMitDB(lrIdStatic, 0);
            faktorAttr = new DBAttrRealMitDB(faktorStatic, 0);
            maxFaktorAttr = new DBAttrRealMitDB(maxFaktorStatic, 0);
            msecAttr = new DBAttrRealMitDB(msecStatic, 0);
            minmsecAttr = new DBAttrRealMitDB(minmsecStatic, 0);
            laengeAttr = new DBAttrIntMitDB(laengeStatic, 0);
            stdZeitAttr = new DBAttrIntMitDB(stdZeitStatic, 0);
            maxZeitAttr = new DBAttrIntMitDB(maxZeitStatic, 0);
            bestZeitAttr = new DBAttrRealMitDB(bestZeitStatic, 0);
            canivaClassAttr = new DBAttrStringMitDB(canivaClassStatic, "");
        }

        /// <summary>
        ///     Eine öffentliche Methode, die es erlaubt, dass
        ///     ein Parameter-Objekt leer initialisiert wird.
        ///     Das ist z.B. nützlich, wenn ein DB-Objekt für
        ///     einen Dialog benötigt wird, in welchem erst die
        ///     Daten eingegeben werden sollen.
        /// </summary>
        /// <returns>Das Parameter-Objekt</returns>
        public static Parcours getLeeresParamSet()
        {
            // All keys are 0, so tag is 0 here rather than the default 1. There is no database
            // access.
            return new Parcours(0, 0, 0, 0);
        }

        /// <summary>
        ///     Die Methode sorgt dafür dass man ein Parcours-Objekt mit
        ///     bekannter Disziplin-, Klassen-, Tag- und Turnier-Nr. aus der
        ///     Datenbank holen kann.
        /// </summary>
        /// <param name="dbCon">Die Datenbank in welcher gesucht wird.</param>
        /// <param name="disziplinNr">Die Disziplin-Nr des Parcours-Objekts</param>
        /// <param name="tag">Der Tag des Parcours-Objekts</param>
        /// <param name="classNr">Die Klassen-Nr des Parcours-Objekts</param>
        /// <param name="turnierId">Die Turnier-Nr des Parcours-Objekts</param>
        /// <returns>Das Parcours-Objekt oder null falls nicht gefunden.</returns>
        public static Parcours getParamSetByIds(DBConnect dbCon, int disziplinNr, int classNr, int tag, int turnierId)
        {
            // Every key must be at least 1. If any is 0 or negative, null is returned without a
            // query.
            if (disziplinNr >= 1 && classNr >= 1 && tag >= 1 && turnierId >= 1)
            {
                ArrayList suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrInt(disziplinNrStatic, disziplinNr));
                suchparameter.Add(new DBAttrInt(classNrStatic, classNr));
                suchparameter.Add(new DBAttrInt(tagStatic, tag));
                suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));
                DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getThisTableName());
                Parcours parcours = null;
                // The constructor always reads Rows[0] of the whole table, so with several matches
                // the object is built from the first row each time. The loop only decides between
                // an object and null.
                foreach (DataRow row in suchErgebnis.Rows)
                {
                    parcours = new Parcours(dbCon, suchErgebnis);
                    rsClose(suchErgebnis);
                }
                rsClose(suchErgebnis);
                return parcours;
            }
            else return null;

        }

        /// <summary>
        ///     Ausgehend von der Datenbanktabellenzeilen-Nr("parcoursid")
        ///     wird die komplette Zeile aus der Datenbanktabelle gesucht.
        ///     Falls die Datenbanktabelle mehrere Zeilen mit der Zahl enthält wird erstbeste genommen.
        ///     Zurückgegeben wird das Parcours-Objekt.
        /// </summary>
        public static Parcours getParamSetById(DBConnect dbCon, int id)
        {
            // Ids below 1 return null without a query.
            if (id < 1) return null;

            ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(parcoursIdStatic, id));
            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getThisTableName());

            Parcours parcours = null;
            foreach (DataRow row in suchErgebnis.Rows)
            {
                // Built from Rows[0], as in getParamSetByIds, so with several matching rows the
                // first one wins.
                parcours = new Parcours(dbCon, suchErgebnis);
                rsClose(suchErgebnis);
            }
            rsClose(suchErgebnis);
            return parcours;
        }

        /// <summary>
        ///     Falls das Parcours-Objekt noch nicht existiert kann man es mit dem unten
        ///     angegebenen Konstruktur anlegen.
        /// </summary>
        /// <param name="dbCon">Die Datenbank</param>
        /// <param name="disziplinNr">die Disziplin-Nr</param>
        /// <param name="classNr">die Klassen-Nr</param>
        /// <param name="tag">der Lauftag</param>
        /// <param name="turnierId">die Turnier-Id</param>
        /// <returns>Das Parcours-Objekt oder null, falls es bereits existiert.</returns>
        public static Parcours getNeuesParamSet(DBConnect dbCon, int disziplinNr, int classNr, int tag, int turnierId)
        {
            // All four keys must be at least 1, otherwise null is returned without a query.
            if (tag >= 1 && classNr >= 1 && disziplinNr >= 1 && turnierId >= 1)
            {
                ArrayList suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrInt(tagStatic, tag));
                suchparameter.Add(new DBAttrInt(classNrStatic, classNr));
                suchparameter.Add(new DBAttrInt(disziplinNrStatic, disziplinNr));
                suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));

                DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getThisTableName());
                // A matching row means the parameter set already exists. Null is then returned, so
                // null from this method means either invalid keys or an existing entry.
                if (suchErgebnis.Rows.Count > 0)
                {
                    rsClose(suchErgebnis);
                    return null;
                }
                rsClose(suchErgebnis);
                // Nothing is written to the database here. The object only carries the status new.
                return new Parcours(disziplinNr, classNr, tag, turnierId);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        ///     Die Methode getParamListById() holt anhand der übergebenen Schlüssel alle Tabelleneinträge zu diesen
        ///     Schlüsseln. Zurückgegeben wird ein DataTable, welches die Spalten der Tabelle enthält.
        ///     Schlüssel mit dem Wert 0 werden bei der Suche nicht berücksichtigt.
        /// </summary>
        /// <param name="dbCon">Die Datenbank</param>
        /// <param name="disziplinNr">Die Disziplinnr oder auch 0</param>
        /// <param name="classNr">Die Klassennr oder auch 0</param>
        /// <param name="tag">Der Tag oder auch 0</param>
        /// <param name="turnierId">Die turnierId oder auch 0</param>
        /// <returns>DataTable mit den gesuchten Spalten.</returns>
        public static DataTable getParamListById(DBConnect dbCon, int disziplinNr, int classNr, int tag,
            int turnierId)
        {
            // Keys of 0 or below are not added to the search. For example, disziplinNr 3, classNr
            // 0, tag 2 and turnierId 7 filter on disziplinnr, tag and turnierid only. With all
            // four at 0 or below the list stays empty.
            ArrayList suchparameter = new ArrayList();
            if (classNr > 0) suchparameter.Add(new DBAttrInt(classNrStatic, classNr));
            if (disziplinNr > 0) suchparameter.Add(new DBAttrInt(disziplinNrStatic, disziplinNr));
            if (tag > 0) suchparameter.Add(new DBAttrInt(tagStatic, tag));
            if (turnierId > 0) suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));

            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, " ", getThisTableName());
            rsClose(suchErgebnis);
            return suchErgebnis;
        }

        /// <summary>
        ///     Die Methode gibt die Bezeichnung der Datenbanktabelle zurück.
        /// </summary>
        protected override string getTableName()
        {
            // Must stay equal to getThisTableName. Instance methods use this name, while the
            // static search methods use the other.
            return "ttdisplayparcours";
        }

        //-------------- alle Getter-Methoden ------------------------------
        protected override ArrayList getAttrVector()
        {
            // The constructor from a database row fills the attributes in this order, and each
            // entry's name must exist as a column of the queried table.
            ArrayList attrVector = new ArrayList();
            attrVector.Add(parcoursIdAttr);
            attrVector.Add(turnierIdAttr);
            attrVector.Add(disziplinNrAttr);
            attrVector.Add(classNrAttr);
            attrVector.Add(modusAttr);
            attrVector.Add(tagAttr);
            attrVector.Add(lrIdAttr);
            attrVector.Add(faktorAttr);
            attrVector.Add(maxFaktorAttr);
            attrVector.Add(msecAttr);
            attrVector.Add(minmsecAttr);
            attrVector.Add(laengeAttr);
            attrVector.Add(stdZeitAttr);
            attrVector.Add(maxZeitAttr);
            attrVector.Add(bestZeitAttr);
            attrVector.Add(canivaClassAttr);
            return attrVector;
        }

        /// <summary>
        ///     Die Methode gibt die Bezeichnung der Datenbanktabelle
        ///     für die statischen Suchmethoden zurück.
        /// </summary>
        /// <returns>Die Bezeichnung der DB-Tabelle</returns>
        private static string getThisTableName()
        {
            return "ttdisplayparcours";
        }

        public DBAttrInt getParcoursIdAttr()
        {
            return parcoursIdAttr;
        }

        public DBAttrIntMitDB getTurnierIdAttr()
        {
            return turnierIdAttr;
        }

        public DBAttrIntMitDB getDisziplinNrAttr()
        {
            return disziplinNrAttr;
        }

        public DBAttrIntMitDB getClassNrAttr()
        {
            return classNrAttr;
        }

        public DBAttrIntMitDB getModusAttr()
        {
            return modusAttr;
        }

        public DBAttrIntMitDB getTagAttr()
        {
            return tagAttr;
        }

        public DBAttrIntMitDB getLrIdAttr()
        {
            return lrIdAttr;
        }

        public DBAttrRealMitDB getFaktorAttr()
        {
            return faktorAttr;
        }

        public DBAttrRealMitDB getMaxFaktorAttr()
        {
            return maxFaktorAttr;
        }

        public DBAttrRealMitDB getMsecAttr()
        {
            return msecAttr;
        }

        public DBAttrRealMitDB getMinMsecAttr()
        {
            return minmsecAttr;
        }

        public DBAttrIntMitDB getLaengeAttr()
        {
            return laengeAttr;
        }

        public DBAttrIntMitDB getStdZeitAttr()
        {
            return stdZeitAttr;
        }

        public DBAttrIntMitDB getMaxZeitAttr()
        {
            return maxZeitAttr;
        }

        public DBAttrRealMitDB getBestZeitAttr()
        {
            return bestZeitAttr;
        }

        public DBAttrStringMitDB getCanivaClassAttr()
        {
            return canivaClassAttr;
        }

        //-------------------- zusätzliche Befehle ------------------------
        /// <summary>
        ///     Die Methode setzt den Statuseintrag auf gelöscht.
        /// </summary>
        public void loeschen()
        {
            statusLoeschen();
        }

        /// <summary>
        ///     Die Methode sucht die in der Datenbank bereits existierenden
        ///     Parcours-Objekte, die den übergebenen Suchparametern entsprechen.
        ///     Zurückgegeben wird eine ArrayList mit den gefundenen Parcours-Objekten.
        /// </summary>
        /// <returns>Die Liste der Parcours-Objekte, leer falls nichts gefunden.</returns>
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            ArrayList ergebnis = new ArrayList();
            DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", getTableName());
            foreach (DataRow row in suchErgebnis.Rows)
            {
                // Rows with an id of 0 or below are skipped. A NULL id arrives as DBNull, which
                // Convert.ToInt32 rejects with InvalidCastException.
                if (Convert.ToInt32(row[parcoursIdStatic.getName()]) > 0)
                {
                    // The constructor reads only Rows[0] of the table it gets, so what it receives
                    // here must start with this row.
                    ergebnis.Add(new Parcours(dbCon, einzelZeile(row)));
                }
            } //foreach
            rsClose(suchErgebnis);
            return ergebnis;
        }
    }
}
