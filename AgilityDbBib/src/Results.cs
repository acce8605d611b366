/*
 * Maps rows of the ttdisplayresults table to Results objects and runs static queries over that
 * table. The static constructor sets up one DBAttrStatic descriptor per column, and each instance
 * wraps every descriptor in its own typed attribute object. getAttrVector hands these attributes
 * to the SQLObjekt base class in a fixed order. A Results comes from one of three constructors:
 * one loads the first row of a query result, one builds a new record from class, discipline, team,
 * day and tournament, and one public constructor sets only defaults. Most static finders add a
 * filter only for arguments above 0, pass the list and an optional SQL suffix to the base search,
 * and return either the DataTable or a Results built from it.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using DBFramework;

namespace AgilityDbBib
{
    /// <summary>
    /// Getters hand out the attribute objects themselves, not copies of their values, so setting a
    /// value on a returned attribute changes this object's state.
    /// </summary>
    public class Results : SQLObjekt
    {
        /// <summary>
        /// Shared by all instances; in the static constructor this is the only descriptor created
        /// with true as its first argument.
        /// </summary>
        private static DBAttrStatic resultIdStatic;

        private static DBAttrStatic turnierIdStatic;

        private static DBAttrStatic tagStatic;

        private static DBAttrStatic classIdStatic;

        private static DBAttrStatic classSortStatic;

        private static DBAttrStatic disziplinIdStatic;

        private static DBAttrStatic disziplinSortStatic;

        private static DBAttrStatic teamIdStatic;

        private static DBAttrStatic startNrStatic;

        private static DBAttrStatic startPosStatic;

        /// <summary>
        /// Backed by the column geburtstag and held as an integer attribute, although its
        /// descriptor width of 40 matches the name columns.
        /// </summary>
        private static DBAttrStatic hfGeburtstagStatic;

        private static DBAttrStatic hfNameStatic;

        private static DBAttrStatic hundNameStatic;

        private static DBAttrStatic laufzeitStatic;

        private static DBAttrStatic fehlerStatic;

        private static DBAttrStatic verweigerungStatic;

        /// <summary>
        /// The disq column is read into a string attribute, while getResultsByDisOrEliminiert
        /// filters on it with an integer attribute.
        /// </summary>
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

        private static DBAttrStatic spruengeStatic;

        private static DBAttrStatic tunnelStatic;

        private static DBAttrStatic kontaktStatic;

        private static DBAttrStatic jokerStatic;

        private static DBAttrStatic slalomStatic;

        private static DBAttrStatic gestartetStatic;

        private static DBAttrStatic parcoursIdStatic;

        private static DBAttrStatic mannschaftIdStatic;

        private static DBAttrStatic canivaClassStatic;

        private static DBAttrStatic editStatic;

        /// <summary>
        /// Backed by the column hf.
        /// </summary>
        private static DBAttrStatic hfIdStatic;

        /// <summary>
        /// Backed by the column hund.
        /// </summary>
        private static DBAttrStatic hdIdStatic;

        /// <summary>
        /// The only attribute of plain DBAttrInt type rather than a MitDB variant; every
        /// constructor starts it at -1, and sucheInDB skips rows whose resultid is below 1.
        /// </summary>
        private DBAttrInt resultIdAttr;

        private DBAttrIntMitDB turnierIdAttr;

        private DBAttrIntMitDB tagAttr;

        private DBAttrIntMitDB classIdAttr;

        /// <summary>
        /// getResultByStartNrForDisziplin matches its classNr argument against this classsort
        /// column, not against classid.
        /// </summary>
        private DBAttrIntMitDB classSortAttr;

        private DBAttrIntMitDB disziplinIdAttr;

        private DBAttrIntMitDB disziplinSortAttr;

        private DBAttrIntMitDB teamIdAttr;

        private DBAttrIntMitDB startNrAttr;

        private DBAttrIntMitDB startPosAttr;

        private DBAttrIntMitDB hfGeburtstagAttr;

        private DBAttrStringMitDB hfNameAttr;

        private DBAttrStringMitDB hundNameAttr;

        private DBAttrRealMitDB laufzeitAttr;

        private DBAttrIntMitDB fehlerAttr;

        private DBAttrIntMitDB verweigerungAttr;

        private DBAttrStringMitDB disqAttr;

        private DBAttrRealMitDB zeitfehlerAttr;

        /// <summary>
        /// Returned by getGesamtfehlerAttr; backed by the column gesamt.
        /// </summary>
        private DBAttrRealMitDB gesamtAttr;

        private DBAttrIntMitDB strafpunkteAttr;

        private DBAttrStringMitDB noteAttr;

        private DBAttrRealMitDB msecAttr;

        private DBAttrIntMitDB rangAttr;

        private DBAttrIntMitDB ranggesAttr;

        private DBAttrIntMitDB punkteAttr;

        private DBAttrStringMitDB eliminiertAttr;

        private DBAttrIntMitDB spruengeAttr;

        private DBAttrIntMitDB tunnelAttr;

        private DBAttrIntMitDB kontaktAttr;

        private DBAttrIntMitDB jokerAttr;

        private DBAttrIntMitDB slalomAttr;

        private DBAttrIntMitDB gestartetAttr;

        private DBAttrIntMitDB parcoursIdAttr;

        private DBAttrIntMitDB mannschaftIdAttr;

        private DBAttrStringMitDB canivaClassAttr;

        private DBAttrIntMitDB editAttr;

        private DBAttrIntMitDB hfIdAttr;

        private DBAttrIntMitDB hdIdAttr;

        /// <summary>
        /// Fills every attribute with defaults (resultId -1, tag 1, numbers 0, strings empty),
        /// calls statusInitAusDB, and then copies in values from row 0 of suchErgebnis. Finally it
        /// passes dbCon to syncMitDBEinfuegenOK. An attribute whose column is missing from the
        /// table keeps its default. The table must have at least one row, because Rows[0] is read
        /// for every matched column.
        /// </summary>
        private Results(DBConnect dbCon, DataTable suchErgebnis)
        {
            this.resultIdAttr = new DBAttrInt(Results.resultIdStatic, -1);
            this.turnierIdAttr = new DBAttrIntMitDB(Results.turnierIdStatic, 0);
            this.tagAttr = new DBAttrIntMitDB(Results.tagStatic, 1);
            this.classIdAttr = new DBAttrIntMitDB(Results.classIdStatic, 0);
            this.classSortAttr = new DBAttrIntMitDB(Results.classSortStatic, 0);
            this.disziplinIdAttr = new DBAttrIntMitDB(Results.disziplinIdStatic, 0);
            this.disziplinSortAttr = new DBAttrIntMitDB(Results.disziplinSortStatic, 0);
            this.teamIdAttr = new DBAttrIntMitDB(Results.teamIdStatic, 0);
            this.startNrAttr = new DBAttrIntMitDB(Results.startNrStatic, 0);
            this.startPosAttr = new DBAttrIntMitDB(Results.startPosStatic, 0);
            this.hfGeburtstagAttr = new DBAttrIntMitDB(Results.hfGeburtstagStatic, 0);
            this.hfNameAttr = new DBAttrStringMitDB(Results.hfNameStatic, "");
            this.hundNameAttr = new DBAttrStringMitDB(Results.hundNameStatic, "");
            this.laufzeitAttr = new DBAttrRealMitDB(Results.laufzeitStatic, 0f);
            this.fehlerAttr = new DBAttrIntMitDB(Results.fehlerStatic, 0);
            this.verweigerungAttr = new DBAttrIntMitDB(Results.verweigerungStatic, 0);
            this.disqAttr = new DBAttrStringMitDB(Results.disqStatic, "");
            this.zeitfehlerAttr = new DBAttrRealMitDB(Results.zeitfehlerStatic, 0f);
            this.gesamtAttr = new DBAttrRealMitDB(Results.gesamtStatic, 0f);
            this.strafpunkteAttr = new DBAttrIntMitDB(Results.strafpunkteStatic, 0);
            this.noteAttr = new DBAttrStringMitDB(Results.noteStatic, "");
            this.msecAttr = new DBAttrRealMitDB(Results.msecStatic, 0f);
            this.rangAttr = new DBAttrIntMitDB(Results.rangStatic, 0);
            this.ranggesAttr = new DBAttrIntMitDB(Results.ranggesStatic, 0);
            this.punkteAttr = new DBAttrIntMitDB(Results.punkteStatic, 0);
            this.eliminiertAttr = new DBAttrStringMitDB(Results.eliminiertStatic, "");
            this.spruengeAttr = new DBAttrIntMitDB(Results.spruengeStatic, 0);
            this.tunnelAttr = new DBAttrIntMitDB(Results.tunnelStatic, 0);
            this.kontaktAttr = new DBAttrIntMitDB(Results.kontaktStatic, 0);
            this.jokerAttr = new DBAttrIntMitDB(Results.jokerStatic, 0);
            this.slalomAttr = new DBAttrIntMitDB(Results.slalomStatic, 0);
            this.gestartetAttr = new DBAttrIntMitDB(Results.gestartetStatic, 0);
            this.parcoursIdAttr = new DBAttrIntMitDB(Results.parcoursIdStatic, 0);
            this.mannschaftIdAttr = new DBAttrIntMitDB(Results.mannschaftIdStatic, 0);
            this.canivaClassAttr = new DBAttrStringMitDB(Results.canivaClassStatic, "");
            this.editAttr = new DBAttrIntMitDB(Results.editStatic, 0);
            this.hfIdAttr = new DBAttrIntMitDB(Results.hfIdStatic, 0);
            this.hdIdAttr = new DBAttrIntMitDB(Results.hdIdStatic, 0);
            base.statusInitAusDB();
            // getAttrVector builds a new list on each call, so the count and the indexed element
            // here come from separate but identically ordered lists.
            for (int i = 0; i < this.getAttrVector().Count; i++)
            {
                DBAttrBasis aTtr = (DBAttrBasis)this.getAttrVector()[i];
                // Only columns the query returned are copied; a DBNull value turns into an empty
                // string through ToString before setValue receives it.
                if (suchErgebnis.Columns[aTtr.getName()] != null)
                {
                    string text = suchErgebnis.Rows[0][aTtr.getName()].ToString();
                    aTtr.setValue(text);
                }
            }
            base.syncMitDBEinfuegenOK(dbCon);
        }

        /// <summary>
        /// Builds a record that is not yet stored. The other attributes get their defaults first
        /// and statusInitNeu is called next. Only then are the five key attributes created, holding
        /// the passed turnierId, tag, classId, disziplinId and teamId instead of the defaults.
        /// getNeuesResult and getLeeresResult call this constructor.
        /// </summary>
        private Results(int classId, int disziplinId, int teamId, int tag, int turnierId)
        {
            this.resultIdAttr = new DBAttrInt(Results.resultIdStatic, -1);
            this.classSortAttr = new DBAttrIntMitDB(Results.classSortStatic, 0);
            this.disziplinSortAttr = new DBAttrIntMitDB(Results.disziplinSortStatic, 0);
            this.startNrAttr = new DBAttrIntMitDB(Results.startNrStatic, 0);
            this.startPosAttr = new DBAttrIntMitDB(Results.startPosStatic, 0);
            this.hfGeburtstagAttr = new DBAttrIntMitDB(Results.hfGeburtstagStatic, 0);
            this.hfNameAttr = new DBAttrStringMitDB(Results.hfNameStatic, "");
            this.hundNameAttr = new DBAttrStringMitDB(Results.hundNameStatic, "");
            this.laufzeitAttr = new DBAttrRealMitDB(Results.laufzeitStatic, 0f);
            this.fehlerAttr = new DBAttrIntMitDB(Results.fehlerStatic, 0);
            this.verweigerungAttr = new DBAttrIntMitDB(Results.verweigerungStatic, 0);
            this.disqAttr = new DBAttrStringMitDB(Results.disqStatic, "");
            this.zeitfehlerAttr = new DBAttrRealMitDB(Results.zeitfehlerStatic, 0f);
            this.gesamtAttr = new DBAttrRealMitDB(Results.gesamtStatic, 0f);
            this.strafpunkteAttr = new DBAttrIntMitDB(Results.strafpunkteStatic, 0);
            this.noteAttr = new DBAttrStringMitDB(Results.noteStatic, "");
            this.msecAttr = new DBAttrRealMitDB(Results.msecStatic, 0f);
            this.rangAttr = new DBAttrIntMitDB(Results.rangStatic, 0);
            this.ranggesAttr = new DBAttrIntMitDB(Results.ranggesStatic, 0);
            this.punkteAttr = new DBAttrIntMitDB(Results.punkteStatic, 0);
            this.eliminiertAttr = new DBAttrStringMitDB(Results.eliminiertStatic, "");
            this.spruengeAttr = new DBAttrIntMitDB(Results.spruengeStatic, 0);
            this.tunnelAttr = new DBAttrIntMitDB(Results.tunnelStatic, 0);
            this.kontaktAttr = new DBAttrIntMitDB(Results.kontaktStatic, 0);
            this.jokerAttr = new DBAttrIntMitDB(Results.jokerStatic, 0);
            this.slalomAttr = new DBAttrIntMitDB(Results.slalomStatic, 0);
            this.gestartetAttr = new DBAttrIntMitDB(Results.gestartetStatic, 0);
            this.parcoursIdAttr = new DBAttrIntMitDB(Results.parcoursIdStatic, 0);
            this.mannschaftIdAttr = new DBAttrIntMitDB(Results.mannschaftIdStatic, 0);
            this.canivaClassAttr = new DBAttrStringMitDB(Results.canivaClassStatic, "");
            this.editAttr = new DBAttrIntMitDB(Results.editStatic, 0);
            this.hfIdAttr = new DBAttrIntMitDB(Results.hfIdStatic, 0);
            this.hdIdAttr = new DBAttrIntMitDB(Results.hdIdStatic, 0);
            base.statusInitNeu();
            this.turnierIdAttr = new DBAttrIntMitDB(Results.turnierIdStatic, turnierId);
            this.tagAttr = new DBAttrIntMitDB(Results.tagStatic, tag);
            this.classIdAttr = new DBAttrIntMitDB(Results.classIdStatic, classId);
            this.disziplinIdAttr = new DBAttrIntMitDB(Results.disziplinIdStatic, disziplinId);
            this.teamIdAttr = new DBAttrIntMitDB(Results.teamIdStatic, teamId);
        }

        /// <summary>
        /// The only public constructor; it sets the same defaults as the loading constructor
        /// (resultId -1, tag 1), calls no statusInit method and does not touch the database.
        /// </summary>
        public Results()
        {
            this.resultIdAttr = new DBAttrInt(Results.resultIdStatic, -1);
            this.turnierIdAttr = new DBAttrIntMitDB(Results.turnierIdStatic, 0);
            this.tagAttr = new DBAttrIntMitDB(Results.tagStatic, 1);
            this.classIdAttr = new DBAttrIntMitDB(Results.classIdStatic, 0);
            this.classSortAttr = new DBAttrIntMitDB(Results.classSortStatic, 0);
            this.disziplinIdAttr = new DBAttrIntMitDB(Results.disziplinIdStatic, 0);
            this.disziplinSortAttr = new DBAttrIntMitDB(Results.disziplinSortStatic, 0);
            this.teamIdAttr = new DBAttrIntMitDB(Results.teamIdStatic, 0);
            this.startNrAttr = new DBAttrIntMitDB(Results.startNrStatic, 0);
            this.startPosAttr = new DBAttrIntMitDB(Results.startPosStatic, 0);
            this.hfGeburtstagAttr = new DBAttrIntMitDB(Results.hfGeburtstagStatic, 0);
            this.hfNameAttr = new DBAttrStringMitDB(Results.hfNameStatic, "");
            this.hundNameAttr = new DBAttrStringMitDB(Results.hundNameStatic, "");
            this.laufzeitAttr = new DBAttrRealMitDB(Results.laufzeitStatic, 0f);
            this.fehlerAttr = new DBAttrIntMitDB(Results.fehlerStatic, 0);
            this.verweigerungAttr = new DBAttrIntMitDB(Results.verweigerungStatic, 0);
            this.disqAttr = new DBAttrStringMitDB(Results.disqStatic, "");
            this.zeitfehlerAttr = new DBAttrRealMitDB(Results.zeitfehlerStatic, 0f);
            this.gesamtAttr = new DBAttrRealMitDB(Results.gesamtStatic, 0f);
            this.strafpunkteAttr = new DBAttrIntMitDB(Results.strafpunkteStatic, 0);
            this.noteAttr = new DBAttrStringMitDB(Results.noteStatic, "");
            this.msecAttr = new DBAttrRealMitDB(Results.msecStatic, 0f);
            this.rangAttr = new DBAttrIntMitDB(Results.rangStatic, 0);
            this.ranggesAttr = new DBAttrIntMitDB(Results.ranggesStatic, 0);
            this.punkteAttr = new DBAttrIntMitDB(Results.punkteStatic, 0);
            this.eliminiertAttr = new DBAttrStringMitDB(Results.eliminiertStatic, "");
            this.spruengeAttr = new DBAttrIntMitDB(Results.spruengeStatic, 0);
            this.tunnelAttr = new DBAttrIntMitDB(Results.tunnelStatic, 0);
            this.kontaktAttr = new DBAttrIntMitDB(Results.kontaktStatic, 0);
            this.jokerAttr = new DBAttrIntMitDB(Results.jokerStatic, 0);
            this.slalomAttr = new DBAttrIntMitDB(Results.slalomStatic, 0);
            this.gestartetAttr = new DBAttrIntMitDB(Results.gestartetStatic, 0);
            this.parcoursIdAttr = new DBAttrIntMitDB(Results.parcoursIdStatic, 0);
            this.mannschaftIdAttr = new DBAttrIntMitDB(Results.mannschaftIdStatic, 0);
            this.canivaClassAttr = new DBAttrStringMitDB(Results.canivaClassStatic, "");
            this.editAttr = new DBAttrIntMitDB(Results.editStatic, 0);
            this.hfIdAttr = new DBAttrIntMitDB(Results.hfIdStatic, 0);
            this.hdIdAttr = new DBAttrIntMitDB(Results.hdIdStatic, 0);
        }

        /// <summary>
        /// Must stay equal to getThisTableName and to the table name written into
        /// deleteAllResultsByTurnierId; the instance sucheInDB passes this value to the base
        /// search.
        /// </summary>
        protected override string getTableName()
        {
            return "ttdisplayresults";
        }

        /// <summary>
        /// Returns a new list on each call. The loading constructor walks it to copy columns.
        /// Adding a column means adding a static descriptor, a field, a line in each constructor, a
        /// line in the static constructor and an entry here.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            return new ArrayList
            {
                this.resultIdAttr,
                this.turnierIdAttr,
                this.tagAttr,
                this.classIdAttr,
                this.classSortAttr,
                this.disziplinIdAttr,
                this.disziplinSortAttr,
                this.teamIdAttr,
                this.startNrAttr,
                this.startPosAttr,
                this.hfGeburtstagAttr,
                this.hfNameAttr,
                this.hundNameAttr,
                this.laufzeitAttr,
                this.fehlerAttr,
                this.verweigerungAttr,
                this.disqAttr,
                this.zeitfehlerAttr,
                this.gesamtAttr,
                this.strafpunkteAttr,
                this.noteAttr,
                this.msecAttr,
                this.rangAttr,
                this.ranggesAttr,
                this.punkteAttr,
                this.eliminiertAttr,
                this.spruengeAttr,
                this.tunnelAttr,
                this.kontaktAttr,
                this.jokerAttr,
                this.slalomAttr,
                this.gestartetAttr,
                this.parcoursIdAttr,
                this.mannschaftIdAttr,
                this.canivaClassAttr,
                this.editAttr,
                this.hfIdAttr,
                this.hdIdAttr
            };
        }

        /// <summary>
        /// Static counterpart of getTableName for the static finders, which have no instance to
        /// call the override on.
        /// </summary>
        private static string getThisTableName()
        {
            return "ttdisplayresults";
        }

        public DBAttrInt getResultIdAttr()
        {
            return this.resultIdAttr;
        }

        public DBAttrIntMitDB getTurnierIdAttr()
        {
            return this.turnierIdAttr;
        }

        public DBAttrIntMitDB getClassIdAttr()
        {
            return this.classIdAttr;
        }

        public DBAttrIntMitDB getClassSortAttr()
        {
            return this.classSortAttr;
        }

        public DBAttrIntMitDB getDisziplinIdAttr()
        {
            return this.disziplinIdAttr;
        }

        public DBAttrIntMitDB getDisziplinSortAttr()
        {
            return this.disziplinSortAttr;
        }

        public DBAttrIntMitDB getTeamIdAttr()
        {
            return this.teamIdAttr;
        }

        public DBAttrIntMitDB getTagAttr()
        {
            return this.tagAttr;
        }

        public DBAttrIntMitDB getStartNrAttr()
        {
            return this.startNrAttr;
        }

        public DBAttrIntMitDB getStartPosAttr()
        {
            return this.startPosAttr;
        }

        public DBAttrIntMitDB getHfGeburtstagAttr()
        {
            return this.hfGeburtstagAttr;
        }

        public DBAttrStringMitDB getHfNameAttr()
        {
            return this.hfNameAttr;
        }

        public DBAttrStringMitDB getHundNameAttr()
        {
            return this.hundNameAttr;
        }

        public DBAttrRealMitDB getLaufzeitAttr()
        {
            return this.laufzeitAttr;
        }

        public DBAttrIntMitDB getFehlerAttr()
        {
            return this.fehlerAttr;
        }

        public DBAttrIntMitDB getVerweigerungAttr()
        {
            return this.verweigerungAttr;
        }

        public DBAttrStringMitDB getDisqAttr()
        {
            return this.disqAttr;
        }

        public DBAttrRealMitDB getZeitfehlerAttr()
        {
            return this.zeitfehlerAttr;
        }

        /// <summary>
        /// Returns gesamtAttr (column gesamt), whatever the getter name suggests.
        /// </summary>
        public DBAttrRealMitDB getGesamtfehlerAttr()
        {
            return this.gesamtAttr;
        }

        public DBAttrIntMitDB getStrafpunkteAttr()
        {
            return this.strafpunkteAttr;
        }

        public DBAttrStringMitDB getNoteAttr()
        {
            return this.noteAttr;
        }

        public DBAttrRealMitDB getMSecAttr()
        {
            return this.msecAttr;
        }

        public DBAttrIntMitDB getRangAttr()
        {
            return this.rangAttr;
        }

        /// <summary>
        /// Returns the attribute for the column ranggesamt.
        /// </summary>
        public DBAttrIntMitDB getRangGesamtAttr()
        {
            return this.ranggesAttr;
        }

        public DBAttrIntMitDB getPunkteAttr()
        {
            return this.punkteAttr;
        }

        public DBAttrStringMitDB getEliminiertAttr()
        {
            return this.eliminiertAttr;
        }

        public DBAttrIntMitDB getSpruengeAttr()
        {
            return this.spruengeAttr;
        }

        public DBAttrIntMitDB getTunnelAttr()
        {
            return this.tunnelAttr;
        }

        public DBAttrIntMitDB getKontaktAttr()
        {
            return this.kontaktAttr;
        }

        public DBAttrIntMitDB getJokerAttr()
        {
            return this.jokerAttr;
        }

        public DBAttrIntMitDB getSlalomAttr()
        {
            return this.slalomAttr;
        }

        public DBAttrIntMitDB getGestartetAttr()
        {
            return this.gestartetAttr;
        }

        public DBAttrIntMitDB getParcoursIdAttr()
        {
            return this.parcoursIdAttr;
        }

        public DBAttrIntMitDB getMannschaftIdAttr()
        {
            return this.mannschaftIdAttr;
        }

        public DBAttrStringMitDB getCanivaClassAttr()
        {
            return this.canivaClassAttr;
        }

        public DBAttrIntMitDB getEditAttr()
        {
            return this.editAttr;
        }

        /// <summary>
        /// Returns the attribute for the column hf.
        /// </summary>
        public DBAttrIntMitDB getHfIdAttr()
        {
            return this.hfIdAttr;
        }

        /// <summary>
        /// Returns the attribute for the column hund.
        /// </summary>
        public DBAttrIntMitDB getHdIdAttr()
        {
            return this.hdIdAttr;
        }

        /// <summary>
        /// Only changes the object's status through statusLoeschen; no SQL statement is built or
        /// run in this method.
        /// </summary>
        public void loeschen()
        {
            base.statusLoeschen();
        }

        /// <summary>
        /// Runs the base search with the given filter attributes and an empty suffix. Each row with
        /// a resultid of 1 or more becomes its own Results, built by the loading constructor from
        /// the table that einzelZeile(dataRow) returns. Rows with resultid 0 or below are left out,
        /// and no match gives an empty list.
        /// </summary>
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            ArrayList arrayList = new ArrayList();
            DataTable dataTable = SQLObjekt.sucheInDB(dbCon, suchparameter, "", this.getTableName());
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (Convert.ToInt32(dataRow[Results.resultIdStatic.getName()]) >= 1)
                {
                    arrayList.Add(new Results(dbCon, einzelZeile(dataRow)));
                }
            }
            SQLObjekt.rsClose(dataTable);
            return arrayList;
        }

        /// <summary>
        /// Counts the matching rows; each filter is added only when its argument is above 0. For
        /// example, disziplinId 3, classId 0, tag 2 and turnierId 7 filter on disziplinid, tag and
        /// turnierid only. Passing 0 for all four counts every row of the table.
        /// </summary>
        public static int getCountByDisziplinAndKlasse(DBConnect dbCon, int disziplinId, int classId, int tag, int turnierId)
        {
            ArrayList arrayList = new ArrayList();
            if (disziplinId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.disziplinIdStatic, disziplinId));
            }
            if (classId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.classIdStatic, classId));
            }
            if (tag > 0)
            {
                arrayList.Add(new DBAttrInt(Results.tagStatic, tag));
            }
            if (turnierId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.turnierIdStatic, turnierId));
            }
            DataTable dataTable = Results.sucheInDB(dbCon, arrayList, " ", Results.getThisTableName());
            SQLObjekt.rsClose(dataTable);
            return dataTable.Rows.Count;
        }

        /// <summary>
        /// Removes all rows of one tournament in a single statement. turnierId is an int, so its
        /// decimal form is appended; 12 gives "delete from ttdisplayresults where turnierid=12".
        /// </summary>
        public static void deleteAllResultsByTurnierId(DBConnect dbCon, int turnierId)
        {
            string sql = "delete from ttdisplayresults where turnierid=" + turnierId;
            Results.executeDelete(dbCon, sql);
        }

        /// <summary>
        /// Returns the raw DataTable of matching rows, with a filter for each of the five ids only
        /// when that id is above 0.
        /// </summary>
        public static DataTable getResultList(DBConnect dbCon, string sort, int classId, int disziplinId, int teamId, int tag, int turnierId)
        {
            ArrayList arrayList = new ArrayList();
            if (classId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.classIdStatic, classId));
            }
            if (disziplinId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.disziplinIdStatic, disziplinId));
            }
            if (teamId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.teamIdStatic, teamId));
            }
            if (tag > 0)
            {
                arrayList.Add(new DBAttrInt(Results.tagStatic, tag));
            }
            if (turnierId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.turnierIdStatic, turnierId));
            }
            string sqlErgaenzung;
            // sort must not be null, since Equals is called on it. It is pasted into the SQL text
            // only when it is non-empty and consists solely of letters, digits, underscore, dot,
            // comma and space. "rang, startnr" becomes " ORDER BY rang, startnr ", while "rang;"
            // gives no ORDER BY at all and leaves the row order to the database.
            if (sort.Equals("") || !Regex.IsMatch(sort, "^[A-Za-z0-9_., ]+$"))
            {
                sqlErgaenzung = "";
            }
            else
            {
                sqlErgaenzung = " ORDER BY " + sort + " ";
            }
            DataTable dataTable = Results.sucheInDB(dbCon, arrayList, sqlErgaenzung, Results.getThisTableName());
            SQLObjekt.rsClose(dataTable);
            return dataTable;
        }

        /// <summary>
        /// Filters on disq, eliminiert, turnierid and tag, each only when its argument is above 0;
        /// disq and eliminiert are passed as integer attributes.
        /// </summary>
        public static DataTable getResultsByDisOrEliminiert(DBConnect dbCon, string sort, int tag, int disq, int eliminiert, int turnierId)
        {
            ArrayList arrayList = new ArrayList();
            if (disq > 0)
            {
                arrayList.Add(new DBAttrInt(Results.disqStatic, disq));
            }
            if (eliminiert > 0)
            {
                arrayList.Add(new DBAttrInt(Results.eliminiertStatic, eliminiert));
            }
            if (turnierId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.turnierIdStatic, turnierId));
            }
            if (tag > 0)
            {
                arrayList.Add(new DBAttrInt(Results.tagStatic, tag));
            }
            DataTable dataTable = Results.sucheInDB(dbCon, arrayList, " ", Results.getThisTableName());
            SQLObjekt.rsClose(dataTable);
            return dataTable;
        }

        /// <summary>
        /// The GROUP BY teamid suffix yields one row per teamid, ordered by startnr. A
        /// mannschaftId, tag or turnierId of 0 leaves that filter out.
        /// </summary>
        public static DataTable getResultlistByMannschaftsId(DBConnect dbCon, int mannschaftId, int tag, int turnierId)
        {
            ArrayList arrayList = new ArrayList();
            if (mannschaftId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.mannschaftIdStatic, mannschaftId));
            }
            if (tag > 0)
            {
                arrayList.Add(new DBAttrInt(Results.tagStatic, tag));
            }
            if (turnierId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.turnierIdStatic, turnierId));
            }
            DataTable dataTable = Results.sucheInDB(dbCon, arrayList, " GROUP BY teamid ORDER BY startnr ", Results.getThisTableName());
            SQLObjekt.rsClose(dataTable);
            return dataTable;
        }

        /// <summary>
        /// A null or empty canivaClass returns null without any query. Otherwise the search filters
        /// on canivaclass, teamid and turnierid, and adds both ids even when they are 0. The result
        /// is built from the first matching row, or is null when nothing matches.
        /// </summary>
        public static Results getResultByCanivaClass(DBConnect dbCon, string canivaClass, int teamId, int turnierId)
        {
            if (canivaClass != null && !canivaClass.Equals(""))
            {
                Results result = null;
                ArrayList arrayList = new ArrayList();
                arrayList.Add(new DBAttrString(Results.canivaClassStatic, canivaClass));
                arrayList.Add(new DBAttrInt(Results.teamIdStatic, teamId));
                arrayList.Add(new DBAttrInt(Results.turnierIdStatic, turnierId));
                DataTable dataTable = Results.sucheInDB(dbCon, arrayList, "", Results.getThisTableName());
                // Each pass builds from the whole table, and the constructor reads Rows[0], so
                // with several matches the result still holds the first row.
                foreach (DataRow row in dataTable.Rows)
                {
                    result = new Results(dbCon, dataTable);
                    SQLObjekt.rsClose(dataTable);
                }
                SQLObjekt.rsClose(dataTable);
                return result;
            }
            return null;
        }

        /// <summary>
        /// Ids of 0 or below return null without a query; an id with no matching row also returns
        /// null.
        /// </summary>
        public static Results getResultById(DBConnect dbCon, int id)
        {
            if (id <= 0)
            {
                return null;
            }
            Results result = null;
            ArrayList arrayList = new ArrayList();
            arrayList.Add(new DBAttrInt(Results.resultIdStatic, id));
            DataTable dataTable = Results.sucheInDB(dbCon, arrayList, "", Results.getThisTableName());
            // The constructor reads row 0 of the table, so the result reflects the first returned
            // row whatever the loop count.
            foreach (DataRow row in dataTable.Rows)
            {
                result = new Results(dbCon, dataTable);
                SQLObjekt.rsClose(dataTable);
            }
            SQLObjekt.rsClose(dataTable);
            return result;
        }

        /// <summary>
        /// Keyed on day, team, class and discipline ids plus tournament, each used only when above
        /// 0. With all zeros, the first row the table returns comes back, and null comes back only
        /// when the table is empty.
        /// </summary>
        public static Results getResultByTeamIdForDisziplin(DBConnect dbCon, int day, int teamId, int classId, int disziplinId, int turnierId)
        {
            Results result = null;
            ArrayList arrayList = new ArrayList();
            if (day > 0)
            {
                arrayList.Add(new DBAttrInt(Results.tagStatic, day));
            }
            if (teamId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.teamIdStatic, teamId));
            }
            if (classId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.classIdStatic, classId));
            }
            if (disziplinId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.disziplinIdStatic, disziplinId));
            }
            if (turnierId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.turnierIdStatic, turnierId));
            }
            DataTable dataTable = Results.sucheInDB(dbCon, arrayList, "", Results.getThisTableName());
            foreach (DataRow row in dataTable.Rows)
            {
                result = new Results(dbCon, dataTable);
                SQLObjekt.rsClose(dataTable);
            }
            SQLObjekt.rsClose(dataTable);
            return result;
        }

        /// <summary>
        /// Finds a record by start number; classNr and disziplinNr are compared with the classsort
        /// and disziplinsort columns, not the id columns, and arguments of 0 or below are left out
        /// of the filter.
        /// </summary>
        public static Results getResultByStartNrForDisziplin(DBConnect dbCon, int day, int startNr, int classNr, int disziplinNr, int turnierId)
        {
            Results result = null;
            ArrayList arrayList = new ArrayList();
            if (day > 0)
            {
                arrayList.Add(new DBAttrInt(Results.tagStatic, day));
            }
            if (startNr > 0)
            {
                arrayList.Add(new DBAttrInt(Results.startNrStatic, startNr));
            }
            if (classNr > 0)
            {
                arrayList.Add(new DBAttrInt(Results.classSortStatic, classNr));
            }
            if (disziplinNr > 0)
            {
                arrayList.Add(new DBAttrInt(Results.disziplinSortStatic, disziplinNr));
            }
            if (turnierId > 0)
            {
                arrayList.Add(new DBAttrInt(Results.turnierIdStatic, turnierId));
            }
            DataTable dataTable = Results.sucheInDB(dbCon, arrayList, "", Results.getThisTableName());
            foreach (DataRow row in dataTable.Rows)
            {
                result = new Results(dbCon, dataTable);
                SQLObjekt.rsClose(dataTable);
            }
            SQLObjekt.rsClose(dataTable);
            return result;
        }

        /// <summary>
        /// Returns a new, unsaved Results only when all five keys are at least 1 and no stored row
        /// has the same tag, classid, disziplinid, teamid and turnierid. Otherwise it returns null,
        /// so the caller gets null both for a key of 0 and for a duplicate combination.
        /// </summary>
        public static Results getNeuesResult(DBConnect dbCon, int classId, int disziplinId, int teamId, int tag, int turnierId)
        {
            if (tag >= 1 && classId >= 1 && disziplinId >= 1 && teamId >= 1 && turnierId >= 1)
            {
                ArrayList arrayList = new ArrayList();
                arrayList.Add(new DBAttrInt(Results.tagStatic, tag));
                arrayList.Add(new DBAttrInt(Results.classIdStatic, classId));
                arrayList.Add(new DBAttrInt(Results.disziplinIdStatic, disziplinId));
                arrayList.Add(new DBAttrInt(Results.teamIdStatic, teamId));
                arrayList.Add(new DBAttrInt(Results.turnierIdStatic, turnierId));
                DataTable dataTable = Results.sucheInDB(dbCon, arrayList, "", Results.getThisTableName());
                // A stored row with the same five keys already exists, so null is returned instead
                // of a second object.
                if (dataTable.Rows.Count > 0)
                {
                    SQLObjekt.rsClose(dataTable);
                    return null;
                }
                SQLObjekt.rsClose(dataTable);
                return new Results(classId, disziplinId, teamId, tag, turnierId);
            }
            return null;
        }

        /// <summary>
        /// All five keys are 0 here, so tag is 0 rather than the 1 set by the public constructor,
        /// and the object is in the new state set by statusInitNeu.
        /// </summary>
        public static Results getLeeresResult()
        {
            return new Results(0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Runs once, before Results is first used, and fills every descriptor. The first string
        /// must match a ttdisplayresults column, because getName() results are used to look up
        /// DataTable columns in the loading constructor and in sucheInDB. The same names are what
        /// the sort text of getResultList refers to.
        /// </summary>
        static Results()
        {
            Results.resultIdStatic = new DBAttrStatic(true, "resultid", "ID", 5);
            Results.turnierIdStatic = new DBAttrStatic(false, "turnierid", "Turnier-ID", 1);
            Results.tagStatic = new DBAttrStatic(false, "tag", "Tag", 1);
            Results.classIdStatic = new DBAttrStatic(false, "classid", "Klassen-ID", 5);
            Results.classSortStatic = new DBAttrStatic(false, "classsort", "Klassen-Sort", 2);
            Results.disziplinIdStatic = new DBAttrStatic(false, "disziplinid", "Disziplin-ID", 5);
            Results.disziplinSortStatic = new DBAttrStatic(false, "disziplinsort", "Disz. Sort", 2);
            Results.teamIdStatic = new DBAttrStatic(false, "teamid", "Team-ID", 5);
            Results.startNrStatic = new DBAttrStatic(false, "startnr", "Start-Nr", 3);
            Results.startPosStatic = new DBAttrStatic(false, "startpos", "Start-Pos", 3);
            Results.hfGeburtstagStatic = new DBAttrStatic(false, "geburtstag", "Geburtstag", 40);
            Results.hfNameStatic = new DBAttrStatic(false, "hfname", "Hundeführer/in", 40);
            Results.hundNameStatic = new DBAttrStatic(false, "hundname", "Hund", 40);
            Results.laufzeitStatic = new DBAttrStatic(false, "laufzeit", "Laufzeit", 10);
            Results.fehlerStatic = new DBAttrStatic(false, "fehler", "Fehler", 3);
            Results.verweigerungStatic = new DBAttrStatic(false, "verweigerung", "Verweigerung", 3);
            Results.disqStatic = new DBAttrStatic(false, "disq", "Disqualifiziert", 1);
            Results.zeitfehlerStatic = new DBAttrStatic(false, "zeitfehler", "Zeitfehler", 10);
            Results.gesamtStatic = new DBAttrStatic(false, "gesamt", "Gesamt", 10);
            Results.strafpunkteStatic = new DBAttrStatic(false, "strafpunkte", "Strafpunkte", 10);
            Results.noteStatic = new DBAttrStatic(false, "note", "Note", 10);
            Results.msecStatic = new DBAttrStatic(false, "msec", "m/sec", 10);
            Results.rangStatic = new DBAttrStatic(false, "rang", "Rang", 3);
            Results.ranggesStatic = new DBAttrStatic(false, "ranggesamt", "Rang gesamt", 3);
            Results.punkteStatic = new DBAttrStatic(false, "punkte", "Punkte", 3);
            // eliminiert and gestartet pass the same string for both text arguments.
            string text = "eliminiert";
            Results.eliminiertStatic = new DBAttrStatic(false, text, text, 1);
            Results.spruengeStatic = new DBAttrStatic(false, "spruenge", "Sprünge", 2);
            Results.tunnelStatic = new DBAttrStatic(false, "tunnel", "Tunnel", 2);
            Results.kontaktStatic = new DBAttrStatic(false, "kontakt", "Kontakt", 2);
            Results.jokerStatic = new DBAttrStatic(false, "joker", "Joker", 2);
            Results.slalomStatic = new DBAttrStatic(false, "slalom", "Slalom", 2);
            text = "gestartet";
            Results.gestartetStatic = new DBAttrStatic(false, text, text, 1);
            Results.parcoursIdStatic = new DBAttrStatic(false, "parcoursid", "ParamSet-Id", 5);
            Results.mannschaftIdStatic = new DBAttrStatic(false, "mannschaftid", "Mannsch.-Id", 5);
            // The second text argument for canivaclass begins with a tab character.
            Results.canivaClassStatic = new DBAttrStatic(false, "canivaclass", "\tCaniva-Class", 40);
            Results.editStatic = new DBAttrStatic(false, "edit", "Editiert", 1);
            Results.hfIdStatic = new DBAttrStatic(false, "hf", "HF-ID", 5);
            Results.hdIdStatic = new DBAttrStatic(false, "hund", "Hunde-ID", 5);
        }
    }
}
