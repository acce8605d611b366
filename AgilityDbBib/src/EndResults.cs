/*
 * Maps rows of the ttdisplayendresults table to EndResults objects and offers static queries over
 * that table for counts, lists, single lookups, new entries and deletes. Each column is described
 * once by a static DBAttrStatic, and each instance wraps it in a typed attribute object;
 * getAttrVector hands these to the SQLObjekt base class, which drives loading and syncing. The
 * static finders collect only criteria above zero into a parameter list and pass it to
 * SQLObjekt.sucheInDB together with the table name and an optional trailing SQL clause.
 * Object-returning finders build instances from the resulting DataTable, while the list finders
 * return the DataTable itself.
 */
using DBFramework;
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;

namespace AgilityDbBib
{
    /// <summary>
    /// Entity for one end-result row; the three constructors choose between loaded-from-DB,
    /// new-and-unsaved and plain search-helper states of the base class.
    /// </summary>
    public class EndResults : SQLObjekt
    {
        /* **************************************** */
        /* ********** X. Static-Variables ********* */
        /* **************************************** */
        private static DBAttrStatic resultIdStatic;
        /// <summary>
        /// One shared column descriptor per table column; every instance attribute and every search
        /// parameter of the static finders is built on one of these, so a column rename only has to
        /// change the string here.
        /// </summary>
        private static DBAttrStatic turnierIdStatic;
        private static DBAttrStatic tagStatic;
        private static DBAttrStatic classIdStatic;
        private static DBAttrStatic classSortStatic;
        private static DBAttrStatic disziplinIdStatic;
        private static DBAttrStatic disziplinSortStatic;
        private static DBAttrStatic teamIdStatic;
        private static DBAttrStatic startNrStatic;
        private static DBAttrStatic startPosStatic;
        private static DBAttrStatic laufzeitStatic;
        private static DBAttrStatic fehlerStatic;
        private static DBAttrStatic verweigerungStatic;
        private static DBAttrStatic disqStatic;
        private static DBAttrStatic zeitfehlerStatic;
        private static DBAttrStatic gesamtStatic;
        private static DBAttrStatic strafpunkteStatic;
        private static DBAttrStatic noteStatic;
        private static DBAttrStatic msecStatic;
        private static DBAttrStatic rangStatic;
        private static DBAttrStatic ranggesStatic;
        private static DBAttrStatic punkteStatic;
        private static DBAttrStatic eliminiertStatic;
        private static DBAttrStatic gestartetStatic;
        private static DBAttrStatic parcoursIdStatic;
        private static DBAttrStatic mannschaftIdStatic;
        private static DBAttrStatic canivaClassStatic;

        /// <summary>
        /// Runs once before first use of the class, so every descriptor exists before any
        /// constructor or static finder needs it.
        /// </summary>
        static EndResults()
        {
            // The first argument is true only for resultid; the second string is the column name
            // that getName() returns and that the load loop and the finders use for column lookup,
            // and the third is a display label.
            resultIdStatic = new DBAttrStatic(true, "resultid", "ID", 5);
            turnierIdStatic = new DBAttrStatic(false, "turnierid", "Turnier-ID", 1);
            tagStatic = new DBAttrStatic(false, "tag", "Tag", 1);
            classIdStatic = new DBAttrStatic(false, "classid", "Klassen-ID", 5);
            classSortStatic = new DBAttrStatic(false, "classsort", "Klassen-Sort", 2);
            disziplinIdStatic = new DBAttrStatic(false, "disziplinid", "Disziplin-ID", 5);
            disziplinSortStatic = new DBAttrStatic(false, "disziplinsort", "Disz. Sort", 2);
            teamIdStatic = new DBAttrStatic(false, "teamid", "Team-ID", 5);
            startNrStatic = new DBAttrStatic(false, "startnr", "Start-Nr", 3);
            startPosStatic = new DBAttrStatic(false, "startpos", "Start-Pos", 3);
            laufzeitStatic = new DBAttrStatic(false, "laufzeit", "Laufzeit", 10);
            fehlerStatic = new DBAttrStatic(false, "fehler", "Fehler", 3);
            verweigerungStatic = new DBAttrStatic(false, "verweigerung", "Verweigerung", 3);
            disqStatic = new DBAttrStatic(false, "disq", "Disqualifiziert", 1);
            zeitfehlerStatic = new DBAttrStatic(false, "zeitfehler", "Zeitfehler", 10);
            gesamtStatic = new DBAttrStatic(false, "gesamt", "Gesamt", 10);
            strafpunkteStatic = new DBAttrStatic(false, "strafpunkte", "Strafpunkte", 10);
            noteStatic = new DBAttrStatic(false, "note", "Note", 10);
            msecStatic = new DBAttrStatic(false, "msec", "m/sec", 10);
            rangStatic = new DBAttrStatic(false, "rang", "Rang", 3);
            ranggesStatic = new DBAttrStatic(false, "ranggesamt", "Rang gesamt", 3);
            punkteStatic = new DBAttrStatic(false, "punkte", "Punkte", 3);
            eliminiertStatic = new DBAttrStatic(false, "eliminiert", "eliminiert", 1);
            gestartetStatic = new DBAttrStatic(false, "gestartet", "gestartet", 1);
            parcoursIdStatic = new DBAttrStatic(false, "parcoursid", "ParamSet-Id", 5);
            mannschaftIdStatic = new DBAttrStatic(false, "mannschaftid", "Mannsch.-Id", 5);
            canivaClassStatic = new DBAttrStatic(false, "canivaclass", "Caniva-Class", 40);
        }

        /* **************************************** */
        /* *********** 1. Object-Variables ********* */
        /* **************************************** */
        private DBAttrInt resultIdAttr;
        /// <summary>
        /// Per-instance attribute objects holding the current value of each column; only
        /// resultIdAttr uses the plain DBAttrInt type, the rest use the MitDB variants.
        /// </summary>
        private DBAttrIntMitDB turnierIdAttr;
        private DBAttrIntMitDB tagAttr;
        private DBAttrIntMitDB classIdAttr;
        private DBAttrIntMitDB classSortAttr;
        private DBAttrIntMitDB disziplinIdAttr;
        private DBAttrIntMitDB disziplinSortAttr;
        private DBAttrIntMitDB teamIdAttr;
        private DBAttrIntMitDB startNrAttr;
        private DBAttrIntMitDB startPosAttr;
        private DBAttrRealMitDB laufzeitAttr;
        private DBAttrIntMitDB fehlerAttr;
        private DBAttrIntMitDB verweigerungAttr;
        private DBAttrStringMitDB disqAttr;
        private DBAttrRealMitDB zeitfehlerAttr;
        private DBAttrRealMitDB gesamtAttr;
        private DBAttrIntMitDB strafpunkteAttr;
        private DBAttrStringMitDB noteAttr;
        private DBAttrRealMitDB msecAttr;
        private DBAttrIntMitDB rangAttr;
        private DBAttrIntMitDB ranggesAttr;
        private DBAttrIntMitDB punkteAttr;
        private DBAttrStringMitDB eliminiertAttr;
        private DBAttrIntMitDB gestartetAttr;
        private DBAttrIntMitDB parcoursIdAttr;
        private DBAttrIntMitDB mannschaftIdAttr;
        private DBAttrStringMitDB canivaClassAttr;
        /* **************************************** */
        /* ******** 2. Contructor-Functions ******* */
        /* **************************************** */
        /// <summary>
        /// Konstruktor zum einfügen von vorhandenen Entitäten
        /// </summary>
        private EndResults(DBConnect dbCon, DataTable suchErgebnis)
        {
            // Every field gets a default first because getAttrVector reads these fields, and the
            // loop below iterates that list; tag starts at 1, all other numbers at 0 and strings
            // empty.
            resultIdAttr = new DBAttrInt(resultIdStatic, 0);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            tagAttr = new DBAttrIntMitDB(tagStatic, 1);
            classIdAttr = new DBAttrIntMitDB(classIdStatic, 0);
            classSortAttr = new DBAttrIntMitDB(classSortStatic, 0);
            disziplinIdAttr = new DBAttrIntMitDB(disziplinIdStatic, 0);
            disziplinSortAttr = new DBAttrIntMitDB(disziplinSortStatic, 0);
            teamIdAttr = new DBAttrIntMitDB(teamIdStatic, 0);
            startNrAttr = new DBAttrIntMitDB(startNrStatic, 0);
            startPosAttr = new DBAttrIntMitDB(startPosStatic, 0);
            laufzeitAttr = new DBAttrRealMitDB(laufzeitStatic, 0f);
            fehlerAttr = new DBAttrIntMitDB(fehlerStatic, 0);
            verweigerungAttr = new DBAttrIntMitDB(verweigerungStatic, 0);
            disqAttr = new DBAttrStringMitDB(disqStatic, "");
            zeitfehlerAttr = new DBAttrRealMitDB(zeitfehlerStatic, 0f);
            gesamtAttr = new DBAttrRealMitDB(gesamtStatic, 0f);
            strafpunkteAttr = new DBAttrIntMitDB(strafpunkteStatic, 0);
            noteAttr = new DBAttrStringMitDB(noteStatic, "");
            msecAttr = new DBAttrRealMitDB(msecStatic, 0f);
            rangAttr = new DBAttrIntMitDB(rangStatic, 0);
            ranggesAttr = new DBAttrIntMitDB(ranggesStatic, 0);
            punkteAttr = new DBAttrIntMitDB(punkteStatic, 0);
            eliminiertAttr = new DBAttrStringMitDB(eliminiertStatic, "");
            gestartetAttr = new DBAttrIntMitDB(gestartetStatic, 0);
            parcoursIdAttr = new DBAttrIntMitDB(parcoursIdStatic, 0);
            mannschaftIdAttr = new DBAttrIntMitDB(mannschaftIdStatic, 0);
            canivaClassAttr = new DBAttrStringMitDB(canivaClassStatic, "");
            /* Status */
            //Status-Objektvariablen laden
            base.statusInitAusDB();

            //Object-Variablen aus Suchergebnis laden
            for (int i = 0; i < getAttrVector().Count; i++)
            {
                // getAttrVector builds a fresh list on each call, so the loop asks for it once for
                // the bound and again for each element; the list order decides the order the
                // columns are copied in.
                DBAttrBasis dbAttrTmp = (DBAttrBasis)getAttrVector()[i];
                DataRow dbRow = suchErgebnis.Rows[0];
                DataColumn dbCol = suchErgebnis.Columns[dbAttrTmp.getName()];
                // Each attribute is filled from the first row by its column name, so every
                // attribute in getAttrVector needs a matching column in the table or the DataRow
                // indexer throws; values pass through ToString, so a DBNull cell arrives as an
                // empty string and each attribute parses it via setValue.
                string value = suchErgebnis.Rows[0][dbAttrTmp.getName()].ToString();
                dbAttrTmp.setValue(value);
            }

            //Entität wurde aus DB gelesen folglich sync mit Db nach Speed-Attributen
            base.syncMitDBEinfuegenOK(dbCon);
        }

        /// <summary>
        /// Konstruktor zum erstellen von neuen Entitäten
        /// </summary>
        private EndResults(int resultId, int classId, int disziplinId, int teamId, int tag, int turnierId)
        {
            // New-entity path: non-key fields get the same defaults as in the load constructor,
            // but statusInitNeu marks the object as new instead of loaded, and nothing is read
            // from the database.
            classSortAttr = new DBAttrIntMitDB(classSortStatic, 0);
            disziplinSortAttr = new DBAttrIntMitDB(disziplinSortStatic, 0);
            startNrAttr = new DBAttrIntMitDB(startNrStatic, 0);
            startPosAttr = new DBAttrIntMitDB(startPosStatic, 0);
            laufzeitAttr = new DBAttrRealMitDB(laufzeitStatic, 0f);
            fehlerAttr = new DBAttrIntMitDB(fehlerStatic, 0);
            verweigerungAttr = new DBAttrIntMitDB(verweigerungStatic, 0);
            disqAttr = new DBAttrStringMitDB(disqStatic, "");
            zeitfehlerAttr = new DBAttrRealMitDB(zeitfehlerStatic, 0f);
            gesamtAttr = new DBAttrRealMitDB(gesamtStatic, 0f);
            strafpunkteAttr = new DBAttrIntMitDB(strafpunkteStatic, 0);
            noteAttr = new DBAttrStringMitDB(noteStatic, "");
            msecAttr = new DBAttrRealMitDB(msecStatic, 0f);
            rangAttr = new DBAttrIntMitDB(rangStatic, 0);
            ranggesAttr = new DBAttrIntMitDB(ranggesStatic, 0);
            punkteAttr = new DBAttrIntMitDB(punkteStatic, 0);
            eliminiertAttr = new DBAttrStringMitDB(eliminiertStatic, "");
            gestartetAttr = new DBAttrIntMitDB(gestartetStatic, 0);
            parcoursIdAttr = new DBAttrIntMitDB(parcoursIdStatic, 0);
            mannschaftIdAttr = new DBAttrIntMitDB(mannschaftIdStatic, 0);
            canivaClassAttr = new DBAttrStringMitDB(canivaClassStatic, "");
            /* Status */
            //Status-Objektvariablen setzen
            base.statusInitNeu();
            // The six identifying fields are set from the arguments only after the status is
            // initialised; getNeuesResult and getLeeresResult are the only callers shown.
            resultIdAttr = new DBAttrInt(resultIdStatic, resultId);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, turnierId);
            tagAttr = new DBAttrIntMitDB(tagStatic, tag);
            classIdAttr = new DBAttrIntMitDB(classIdStatic, classId);
            disziplinIdAttr = new DBAttrIntMitDB(disziplinIdStatic, disziplinId);
            teamIdAttr = new DBAttrIntMitDB(teamIdStatic, teamId);
        }

        /// <summary>
        /// Konstruktor zum direkten aufrufen der SQLObjekt-Suche
        /// </summary>
        public EndResults()
        {
            // Search-helper instance: all fields get defaults so getAttrVector works, but no
            // status is initialised and no values are loaded; the instance method sucheInDB is
            // then called on it to produce loaded objects.
            resultIdAttr = new DBAttrInt(resultIdStatic, 0);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            tagAttr = new DBAttrIntMitDB(tagStatic, 1);
            classIdAttr = new DBAttrIntMitDB(classIdStatic, 0);
            classSortAttr = new DBAttrIntMitDB(classSortStatic, 0);
            disziplinIdAttr = new DBAttrIntMitDB(disziplinIdStatic, 0);
            disziplinSortAttr = new DBAttrIntMitDB(disziplinSortStatic, 0);
            teamIdAttr = new DBAttrIntMitDB(teamIdStatic, 0);
            startNrAttr = new DBAttrIntMitDB(startNrStatic, 0);
            startPosAttr = new DBAttrIntMitDB(startPosStatic, 0);
            laufzeitAttr = new DBAttrRealMitDB(laufzeitStatic, 0f);
            fehlerAttr = new DBAttrIntMitDB(fehlerStatic, 0);
            verweigerungAttr = new DBAttrIntMitDB(verweigerungStatic, 0);
            disqAttr = new DBAttrStringMitDB(disqStatic, "");
            zeitfehlerAttr = new DBAttrRealMitDB(zeitfehlerStatic, 0f);
            gesamtAttr = new DBAttrRealMitDB(gesamtStatic, 0f);
            strafpunkteAttr = new DBAttrIntMitDB(strafpunkteStatic, 0);
            noteAttr = new DBAttrStringMitDB(noteStatic, "");
            msecAttr = new DBAttrRealMitDB(msecStatic, 0f);
            rangAttr = new DBAttrIntMitDB(rangStatic, 0);
            ranggesAttr = new DBAttrIntMitDB(ranggesStatic, 0);
            punkteAttr = new DBAttrIntMitDB(punkteStatic, 0);
            eliminiertAttr = new DBAttrStringMitDB(eliminiertStatic, "");
            gestartetAttr = new DBAttrIntMitDB(gestartetStatic, 0);
            parcoursIdAttr = new DBAttrIntMitDB(parcoursIdStatic, 0);
            mannschaftIdAttr = new DBAttrIntMitDB(mannschaftIdStatic, 0);
            canivaClassAttr = new DBAttrStringMitDB(canivaClassStatic, "");
        }

        /// <summary>
        /// Liefert den aktuellen Tabelllennamen in der Db
        /// </summary>
        /// <returns>Tablename</returns>
        protected override string getTableName()
        {
            // Must stay identical to getThisTableName, which the static finders use because they
            // cannot call this instance override.
            return "ttdisplayendresults";
        }

        /// <summary>
        /// returns ArrayList aller Objektvariablen
        /// </summary>
        /// <returns></returns>
        protected override System.Collections.ArrayList getAttrVector()
        {
            // Returns a new list on every call, in column order with resultid first, so adding a
            // column means adding a field, a static descriptor, defaults in all three constructors
            // and an entry here.
            System.Collections.ArrayList attrVec = new ArrayList();
            //Add ID!!-> Tabellen mit autoinkrement m&uuml;ssen mit ID-Vector arbeiten.
            attrVec.Add(resultIdAttr);
            // After the ID, the entries follow the order of the field declarations; the load
            // constructor copies values in exactly this order.
            attrVec.Add(turnierIdAttr);
            attrVec.Add(tagAttr);
            attrVec.Add(classIdAttr);
            attrVec.Add(classSortAttr);
            attrVec.Add(disziplinIdAttr);
            attrVec.Add(disziplinSortAttr);
            attrVec.Add(teamIdAttr);
            attrVec.Add(startNrAttr);
            attrVec.Add(startPosAttr);
            attrVec.Add(laufzeitAttr);
            attrVec.Add(fehlerAttr);
            attrVec.Add(verweigerungAttr);
            attrVec.Add(disqAttr);
            attrVec.Add(zeitfehlerAttr);
            attrVec.Add(gesamtAttr);
            attrVec.Add(strafpunkteAttr);
            attrVec.Add(noteAttr);
            attrVec.Add(msecAttr);
            attrVec.Add(rangAttr);
            attrVec.Add(ranggesAttr);
            attrVec.Add(punkteAttr);
            attrVec.Add(eliminiertAttr);
            attrVec.Add(gestartetAttr);
            attrVec.Add(parcoursIdAttr);
            attrVec.Add(mannschaftIdAttr);
            attrVec.Add(canivaClassAttr);
            return attrVec;
        }

        /// <summary>
        /// Wird benötigt da die public getTableName - Methode private Felder nicht nutzen kann.
        /// </summary>
        /// <returns>Name der Tabelle</returns>
        private static string getThisTableName()
        {
            // Static twin of getTableName for the static finders; both literals have to be changed
            // together.
            return "ttdisplayendresults";
        } 

        /* **************************************** */
        /* ************ 3. Attribute-Get ********** */
        /* **************************************** */
        public DBAttrInt getResultIdAttr()
        {
            // The getters return the live attribute objects, not copies of values, so a caller who
            // changes a returned attribute changes this entity's state directly.
            return resultIdAttr;
        }

        public DBAttrIntMitDB getTurnierIdAttr()
        {
            return turnierIdAttr;
        }

        public DBAttrIntMitDB getClassIdAttr()
        {
            return classIdAttr;
        }

        public DBAttrIntMitDB getClassSortAttr()
        {
            return classSortAttr;
        }

        public DBAttrIntMitDB getDisziplinIdAttr()
        {
            return disziplinIdAttr;
        }

        public DBAttrIntMitDB getDisziplinSortAttr()
        {
            return disziplinSortAttr;
        }

        public DBAttrIntMitDB getTeamIdAttr()
        {
            return teamIdAttr;
        }

        public DBAttrIntMitDB getTagAttr()
        {
            return tagAttr;
        }

        public DBAttrIntMitDB getStartNrAttr()
        {
            return startNrAttr;
        }

        public DBAttrIntMitDB getStartPosAttr()
        {
            return startPosAttr;
        }

        public DBAttrRealMitDB getLaufzeitAttr()
        {
            return laufzeitAttr;
        }

        public DBAttrIntMitDB getFehlerAttr()
        {
            return fehlerAttr;
        }

        public DBAttrIntMitDB getVerweigerungAttr()
        {
            return verweigerungAttr;
        }

        public DBAttrStringMitDB getDisqAttr()
        {
            return disqAttr;
        }

        public DBAttrRealMitDB getZeitfehlerAttr()
        {
            return zeitfehlerAttr;
        }

        /// <summary>
        /// Returns the attribute of the gesamt column, despite the different getter name.
        /// </summary>
        public DBAttrRealMitDB getGesamtfehlerAttr()
        {
            return gesamtAttr;
        }

        public DBAttrIntMitDB getStrafpunkteAttr()
        {
            return strafpunkteAttr;
        }

        public DBAttrStringMitDB getNoteAttr()
        {
            return noteAttr;
        }

        public DBAttrRealMitDB getMSecAttr()
        {
            return msecAttr;
        }

        public DBAttrIntMitDB getRangAttr()
        {
            return rangAttr;
        }

        public DBAttrIntMitDB getRangGesamtAttr()
        {
            return ranggesAttr;
        }

        public DBAttrIntMitDB getPunkteAttr()
        {
            return punkteAttr;
        }

        public DBAttrStringMitDB getEliminiertAttr()
        {
            return eliminiertAttr;
        }

        public DBAttrIntMitDB getGestartetAttr()
        {
            return gestartetAttr;
        }

        public DBAttrIntMitDB getParcoursIdAttr()
        {
            return parcoursIdAttr;
        }

        public DBAttrIntMitDB getMannschaftIdAttr()
        {
            return mannschaftIdAttr;
        }

        public DBAttrStringMitDB getCanivaClassAttr()
        {
            return canivaClassAttr;
        }

        /* **************************************** */
        /* ************ 4. Methoden-Bib *********** */
        /* **************************************** */

        /* -------------------------------------------------- */
        /* -------------------- 4.3. loeschen --------------- */
        /* -------------------------------------------------- */
        public void loeschen()
        {
            // Delegates to the base class delete status instead of running SQL here, unlike
            // deleteAllResultsByTurnierId, which sends a delete statement itself.
            base.statusLoeschen();
        }

        /* **************************************** */
        /* ************ 5. Datenbank ************** */
        /* **************************************** */

        /* -------------------------------------------------- */
        /* -------------------- 5.1. sucheInDB -------------- */
        /* -------------------------------------------------- */
        /// <summary>
        /// Suche in der Db mit AttributSuchparametern
        /// </summary>
        /// <param name="suchparameter">Vector mit Suchattribbasen</param>
        public override System.Collections.ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            // Collects one loaded EndResults per usable row of the search; an empty search yields
            // an empty list, never null.
            ArrayList ergArray = new ArrayList();
            // Empty trailing clause, so no ordering is passed; the search table name comes from
            // the instance override.
            DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", getTableName());
            foreach (DataRow row in suchErgebnis.Rows)
            {
                // A row with resultid of 0 or below is skipped and produces no object.
                if (System.Convert.ToInt32(row[resultIdStatic.getName()]) > 0)
                {
                    // mind. ein Datensatz zur Klasse gefunden, dann ein neues Objekt erzeugen
                    EndResults dummy = new EndResults(dbCon, einzelZeile(row));
                    ergArray.Add(dummy);
                }
            }
            // The table is closed only after all rows have been turned into objects.
            rsClose(suchErgebnis);
            return ergArray;
        }

        /// <summary>
        /// Liefert die Anzahl von Ergebnissen anhand von Kriterien zurück
        /// </summary>
        public static int getCountByDisziplinAndKlasse(DBConnect dbCon, int disziplinId, int classId, int tag, int turnierId)
        {
            // Each criterion is added only when above zero, so passing 0 leaves that column out of
            // the search list; with all four at 0 no criterion is given.
            ArrayList paraList = new ArrayList();

            if (disziplinId > 0)
                paraList.Add(new DBAttrInt(disziplinIdStatic, disziplinId));

            if (classId > 0)
                paraList.Add(new DBAttrInt(classIdStatic, classId));

            if (tag > 0)
                paraList.Add(new DBAttrInt(tagStatic, tag));

            if (turnierId > 0)
                paraList.Add(new DBAttrInt(turnierIdStatic, turnierId));

            // A single space is passed as the trailing clause, so no ordering or grouping is
            // added.
            DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, paraList, " ", getThisTableName());
            rsClose(suchErgebnis);
            // The count is the number of rows in the returned table, for example three matching
            // entries for disziplin 2 and class 5 on tag 1 give 3.
            return suchErgebnis.Rows.Count;
        }

        /// <summary>
        /// Löscht alle Ergebnisse zu einem Turnier
        /// </summary>
        /// <param name="dbCon">connectString</param>
        /// <param name="turnierId">Id des Turniers</param>
        public static void deleteAllResultsByTurnierId(DBConnect dbCon, int turnierId)
        {
            // turnierId is an int, so the statement text holds only a number; turnierId 7 gives
            // "delete from ttdisplayendresults where turnierid=7". No check for values below 1 is
            // made here.
            string sql = "delete from " + getThisTableName() + " where turnierid=" + turnierId;
            executeDelete(dbCon, sql);
        }

        /// <summary>
        /// Liefert eine Ergebnisliste anhand von Suchkriterien zurück
        /// </summary>
        /// <param name="dbCon">Connectstring</param>
        /// <param name="sort">Sortierfeld</param>
        /// <param name="classId">Klasse ID oder 0</param>
        /// <param name="disziplinId">Diziplin ID oder 0</param>
        /// <param name="teamId">Team ID</param>
        /// <param name="tag">Tag 1=Laufzeit 2=Lziel (innerhalb gleicher Klasse und Disziplin)</param>
        /// <returns>Liste der Ergebnisse in der Tabelle mir dieser Instanz spezifiziert durch Klasse + Disziplin + Tag</returns>
        public static DataTable getResultList(DBConnect dbCon, string sort, int classId, int disziplinId, int teamId, int tag, int turnierId)
        {
            // As in the other finders, only arguments above zero become search attributes; class,
            // disziplin, team, tag and turnier can be combined freely.
            ArrayList paraList = new ArrayList();

            if (classId > 0)
                paraList.Add(new DBAttrInt(classIdStatic, classId));

            if (disziplinId > 0)
                paraList.Add(new DBAttrInt(disziplinIdStatic, disziplinId));

            if (teamId > 0)
                paraList.Add(new DBAttrInt(teamIdStatic, teamId));

            if (tag > 0)
                paraList.Add(new DBAttrInt(tagStatic, tag));

            if (turnierId > 0)
                paraList.Add(new DBAttrInt(turnierIdStatic, turnierId));

            string strOrderBy;
            // The sort text goes into the SQL as typed, so it is accepted only when it consists
            // solely of letters, digits, underscore, dot, comma and whitespace; "rang, laufzeit"
            // passes, while "rang(1)" or an empty string gives no ORDER BY at all.
            if (sort.Equals("") || !Regex.IsMatch(sort, @"^[A-Za-z0-9_.,\s]+$"))
            {
                strOrderBy = "";
            }
            else
            {
                // Surrounding spaces keep the clause separated from whatever the base class puts
                // before and after it.
                strOrderBy = " ORDER BY " + sort + " ";
            }
            // The returned DataTable is the raw search result, so callers read columns by the
            // names defined in the static constructor.
            DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, paraList, strOrderBy, getThisTableName());
            rsClose(suchErgebnis);
            return suchErgebnis;
        }

        /// <summary>
        /// Liefert Ergebnisse anhadn von Suchkriterien zurück
        /// </summary>
        /// <param name="dbCon">Connectstring</param>
        /// <param name="sort">Sortierfeld</param>
        /// <param name="tag">Tag 1=Laufzeit 2=Lziel (innerhalb gleicher Klasse und Disziplin)</param>
        /// <param name="disq">ja/nein</param>
        /// <param name="eliminiert">ja/nein</param>
        /// <returns>Liste der Ergebnisse in der Tabelle mir dieser Instanz spezifiziert durch Klasse + Disziplin + Tag</returns>
        public static DataTable getResultsByDisOrEliminiert(DBConnect dbCon, string sort, int tag, int disq, int eliminiert, int turnierId)
        {
            // disq and eliminiert are searched with integer attributes built on their descriptors,
            // with the same above-zero rule as the other criteria.
            ArrayList paraList = new ArrayList();

            // A disq argument of 0 or less removes that column from the criteria, so 0 cannot be
            // used to search for entries without disqualification.
            if (disq > 0)
                paraList.Add(new DBAttrInt(disqStatic, disq));

            if (eliminiert > 0)
                paraList.Add(new DBAttrInt(eliminiertStatic, eliminiert));

            if (turnierId > 0)
                paraList.Add(new DBAttrInt(turnierIdStatic, turnierId));

            if (tag > 0)
                paraList.Add(new DBAttrInt(tagStatic, tag));

            // No ordering clause is passed, and the sort parameter is not used in this method.
            DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, paraList, " ", getThisTableName());
            rsClose(suchErgebnis);
            return suchErgebnis;
        }

        /// <summary>
        /// Liefert die Ergebnislist einer Mannschaft an anhand vondn Suchkriterien zurück (selbst bestimmte Mannschaft Klassen- oder Disziplinübergreifend)
        /// </summary>
        /// <param name="dbCon">Connectstring</param>
        /// <param name="mannschaftId">Mannschaftsid</param>
        /// <param name="tag">Tag 1=Laufzeit 2=Lziel (innerhalb gleicher Klasse und Disziplin)</param>
        /// <returns>Liste der Ergebnisse in der Tabelle mir dieser Instanz spezifiziert durch Mannschftsid + Tag</returns>
        public static DataTable getResultlistByMannschaftsId(DBConnect dbCon, int mannschaftId, int tag, int turnierId)
        {
            // With mannschaftId 0 the search is not limited to one Mannschaft and covers all
            // entries matching tag and turnier.
            ArrayList paraList = new ArrayList();

            if (mannschaftId > 0)
                paraList.Add(new DBAttrInt(mannschaftIdStatic, mannschaftId));

            if (tag > 0)
                paraList.Add(new DBAttrInt(tagStatic, tag));

            if (turnierId > 0)
                paraList.Add(new DBAttrInt(turnierIdStatic, turnierId));

            // The fixed tail groups the rows by teamid and orders them by startnr, giving one row
            // per team sorted by start number.
            DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, paraList, " GROUP BY teamid ORDER BY startnr ", getThisTableName());
            rsClose(suchErgebnis);
            return suchErgebnis;
        }

        /// <summary>
        /// Liefert ein Ergbnis anhand einer Id
        /// </summary>
        /// <param name="dbCon">Connectstring</param>
        /// <param name="id">Ergebnis ID</param>
        /// <returns>EndResults Instance</returns>
        public static EndResults getResultById(DBConnect dbCon, int id)
        {
            // IDs below 1 return null at once without querying the database.
            if (id < 1) return null;
            ArrayList paraList = new ArrayList();
            EndResults erg = null;
            paraList.Add(new DBAttrInt(resultIdStatic, id));
            // Searches by the resultid column only, with no ordering clause.
            DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, paraList, "", getThisTableName());

            foreach (DataRow row in suchErgebnis.Rows)
            {
                // The load constructor reads Rows[0], so when rows exist the returned object holds
                // the first row's values regardless of how many rows matched.
                erg = new EndResults(dbCon, suchErgebnis);
                rsClose(suchErgebnis);
            }
                // With no matching row the loop body never runs, and the method returns null after
                // closing the table.
                rsClose(suchErgebnis);
            return erg;
        }

        /// <summary>
        /// Liefert ein Ergebnis anhand von den vier Suchkriterien
        /// </summary>
        /// <returns>EndResults instance</returns>
        public static EndResults getResultByTeamIdForDisziplin(DBConnect dbCon, int day, int teamId, int classId, int disziplinId, int turnierId)
        {
            // Every criterion of 0 or below is skipped; if all five are 0 the search has no
            // criteria and the first row of the whole table would be returned.
            ArrayList paraList = new ArrayList();
            EndResults erg = null;

            if (day > 0)
                paraList.Add(new DBAttrInt(tagStatic, day));

            if (teamId > 0)
                paraList.Add(new DBAttrInt(teamIdStatic, teamId));

            if (classId > 0)
                paraList.Add(new DBAttrInt(classIdStatic, classId));

            if (disziplinId > 0)
                paraList.Add(new DBAttrInt(disziplinIdStatic, disziplinId));

            if (turnierId > 0)
                paraList.Add(new DBAttrInt(turnierIdStatic, turnierId));

            // No ordering is requested, so which row counts as first when several match is left to
            // the database.
            DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, paraList, "", getThisTableName());

            foreach (DataRow row in suchErgebnis.Rows)
            {
                // Builds from Rows[0] of the table, the same as getResultById; an empty result
                // leaves erg null.
                erg = new EndResults(dbCon, suchErgebnis);
                rsClose(suchErgebnis);
            }
            rsClose(suchErgebnis);
            return erg;
        }

        public static EndResults getNeuesResult(DBConnect dbCon, int resultId, int classId, int disziplinId, int teamId, int tag, int turnierId)
        {
            // Any of tag, class, disziplin, team or turnier below 1 gives null; resultId is not
            // checked here and may be 0.
            if (tag < 1 || classId < 1 || disziplinId < 1 || teamId < 1 || turnierId < 1)
            {
                return null;
            }

            ArrayList paraList = new ArrayList();

            // resultId is part of the duplicate check too, so an existing row only blocks creation
            // when all six values, including resultId, match it.
            paraList.Add(new DBAttrInt(resultIdStatic, resultId));
            paraList.Add(new DBAttrInt(tagStatic, tag));
            paraList.Add(new DBAttrInt(classIdStatic, classId));
            paraList.Add(new DBAttrInt(disziplinIdStatic, disziplinId));
            paraList.Add(new DBAttrInt(teamIdStatic, teamId));
            paraList.Add(new DBAttrInt(turnierIdStatic, turnierId));

            // Used only to detect an existing entry; no object is built from the rows found.
            DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, paraList, "", getThisTableName());

            // A match means the entry already exists and null is returned; callers must treat null
            // both as invalid input and as duplicate.
            if (suchErgebnis.Rows.Count > 0)
            {
                // es gibt das Result schon
                rsClose(suchErgebnis);
                return null;
            }
            else
            {
                rsClose(suchErgebnis);
                // No match: returns an unsaved object marked new through statusInitNeu, carrying
                // the six given values and defaults for all other columns.
                return new EndResults(resultId, classId, disziplinId, teamId, tag, turnierId);
            }
        }

        /// <summary>
        /// Liefert ein Ergbnis mit leeren Standard-Werten.
        /// </summary>
        /// <returns></returns>
        public static EndResults getLeeresResult()
        {
            // All six identifying values are 0, so unlike the search-helper constructor the tag
            // here is 0 rather than 1; getNeuesResult would reject these same values.
            return new EndResults(0, 0, 0, 0, 0, 0);
        }
    }
}
