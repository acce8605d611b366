/*
 * Maps rows of the teilnehmer table to objects that hold one typed attribute per column, built on
 * the SQLObjekt base class and the DBFramework attribute types. Shared static descriptors give
 * each column its name, label and length, and every instance wraps them in its own value
 * attributes with defaults. Objects arise in three ways: the DataTable constructor copies row 0 of
 * a query result, the start-number constructors create objects with statusInitNeu, and the static
 * finders build search parameter lists from the descriptors and query through SQLObjekt.sucheInDB.
 * Several finders return the raw DataTable rather than objects, optionally ordered by a filtered
 * ORDER BY clause.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using DBFramework;

namespace AgilityDbBib
{
    /// <summary>
    /// Each instance owns nineteen attribute objects, and getAttrVector lists all of them; a column
    /// added here needs a descriptor, an attribute field, a line in every constructor and an entry
    /// in getAttrVector.
    /// </summary>
    public class Teilnehmer : SQLObjekt
    {
        /// <summary>
        /// Column descriptors shared by all instances and created once in the static constructor;
        /// the static finders use them to build search parameters without needing an instance.
        /// </summary>
        private static DBFramework.DBAttrStatic runIdStatic;
        private static DBFramework.DBAttrStatic wkIdStatic;
        private static DBFramework.DBAttrStatic startNrStatic;
        private static DBFramework.DBAttrStatic startPosStatic;
        private static DBFramework.DBAttrStatic teamIdStatic;
        private static DBFramework.DBAttrStatic hfIdStatic;
        private static DBFramework.DBAttrStatic hfVornameStatic;
        private static DBFramework.DBAttrStatic hfNachnameStatic;
        private static DBFramework.DBAttrStatic hundIdStatic;
        private static DBFramework.DBAttrStatic hundNameStatic;
        private static DBFramework.DBAttrStatic aLaufStatic;
        private static DBFramework.DBAttrStatic jumpingStatic;
        private static DBFramework.DBAttrStatic openStatic;
        private static DBFramework.DBAttrStatic gruppeStatic;
        private static DBFramework.DBAttrStatic fehlerStatic;
        private static DBFramework.DBAttrStatic verweigerungStatic;
        private static DBFramework.DBAttrStatic laufzeitStatic;
        private static DBFramework.DBAttrStatic disStatic;
        private static DBFramework.DBAttrStatic datumStatic;

        /// <summary>
        /// Per-instance value holders; runId and wkId use DBAttrInt, while every other column uses
        /// a MitDB variant.
        /// </summary>
        private DBFramework.DBAttrInt runIdAttr;
        private DBFramework.DBAttrInt wkIdAttr;
        private DBFramework.DBAttrIntMitDB startNrAttr;
        private DBFramework.DBAttrIntMitDB startPosAttr;
        private DBFramework.DBAttrIntMitDB teamIdAttr;
        private DBFramework.DBAttrIntMitDB hfIdAttr;
        private DBFramework.DBAttrStringMitDB hfVornameAttr;
        private DBFramework.DBAttrStringMitDB hfNachnameAttr;
        private DBFramework.DBAttrIntMitDB hundIdAttr;
        private DBFramework.DBAttrStringMitDB hundNameAttr;
        private DBFramework.DBAttrStringMitDB aLaufAttr;
        private DBFramework.DBAttrStringMitDB jumpingAttr;
        private DBFramework.DBAttrStringMitDB openAttr;
        private DBFramework.DBAttrStringMitDB gruppeAttr;
        private DBFramework.DBAttrIntMitDB fehlerAttr;
        private DBFramework.DBAttrIntMitDB verweigerungAttr;
        private DBFramework.DBAttrStringMitDB laufzeitAttr;
        private DBFramework.DBAttrIntMitDB disAttr;
        private DBFramework.DBAttrStringMitDB datumAttr;

        static Teilnehmer()
        {
            // Arguments are a flag, the column name, a display label and a length; the flag is
            // true only for id and wkid. The column names must match the table exactly, because
            // the DataTable constructor reads each value by getName().
            runIdStatic = new DBFramework.DBAttrStatic(true, "id", "ID", 5);
            wkIdStatic = new DBFramework.DBAttrStatic(true, "wkid", "ID", 5);
            startNrStatic = new DBFramework.DBAttrStatic(false, "StartNr", "Start-Nr.", 5);
            startPosStatic = new DBFramework.DBAttrStatic(false, "StartPos", "Startposition", 5);
            teamIdStatic = new DBFramework.DBAttrStatic(false, "teamid", "Team-ID", 5);
            hfIdStatic = new DBFramework.DBAttrStatic(false, "hfid", "HF-ID", 5);
            hfVornameStatic = new DBFramework.DBAttrStatic(false, "HfVorname", "HF Vorname", 40);
            hfNachnameStatic = new DBFramework.DBAttrStatic(false, "HfNachname", "HF Nachname", 40);
            hundIdStatic = new DBFramework.DBAttrStatic(false, "hundid", "Hund-ID", 5);
            hundNameStatic = new DBFramework.DBAttrStatic(false, "HundName", "Name des Hundes", 40);
            aLaufStatic = new DBFramework.DBAttrStatic(false, "A_Lauf", "Disziplin", 10);
            jumpingStatic = new DBFramework.DBAttrStatic(false, "Jumping", "Disziplin", 10);
            openStatic = new DBFramework.DBAttrStatic(false, "Open", "Disziplin", 10);
            gruppeStatic = new DBFramework.DBAttrStatic(false, "Gruppe", "Gruppe", 20);
            fehlerStatic = new DBFramework.DBAttrStatic(false, "Fehler", "Fehler", 2);
            verweigerungStatic = new DBFramework.DBAttrStatic(false, "Verweigerungen", "Verweigerungen", 2);
            laufzeitStatic = new DBFramework.DBAttrStatic(false, "Laufzeit", "Laufzeit", 8);
            disStatic = new DBFramework.DBAttrStatic(false, "Dis", "Dis", 1);
            datumStatic = new DBFramework.DBAttrStatic(false, "Datum", "Datum", 1);
        }

        /// <summary>
        /// Loads an object from a query result; only row 0 of suchErgebnis is read, so callers that
        /// pass a multi-row table always get the first row.
        /// </summary>
        Teilnehmer(DBConnect dbCon, DataTable suchErgebnis)
        {
            // Defaults are created first so every attribute exists before the copy loop overwrites
            // it with the row's values.
            this.runIdAttr = new DBFramework.DBAttrInt(runIdStatic, -1);
            this.wkIdAttr = new DBFramework.DBAttrInt(wkIdStatic, 0);
            this.startNrAttr = new DBFramework.DBAttrIntMitDB(startNrStatic, 0);
            this.startPosAttr = new DBFramework.DBAttrIntMitDB(startPosStatic, 0);
            this.teamIdAttr = new DBFramework.DBAttrIntMitDB(teamIdStatic, 0);
            this.hfIdAttr = new DBFramework.DBAttrIntMitDB(hfIdStatic, 0);
            this.hfVornameAttr = new DBFramework.DBAttrStringMitDB(hfVornameStatic, "");
            this.hfNachnameAttr = new DBFramework.DBAttrStringMitDB(hfNachnameStatic, "");
            this.hundIdAttr = new DBFramework.DBAttrIntMitDB(hundIdStatic, 0);
            this.hundNameAttr = new DBFramework.DBAttrStringMitDB(hundNameStatic, "");
            this.aLaufAttr = new DBFramework.DBAttrStringMitDB(aLaufStatic, "");
            this.jumpingAttr = new DBFramework.DBAttrStringMitDB(jumpingStatic, "");
            this.openAttr = new DBFramework.DBAttrStringMitDB(openStatic, "");
            this.gruppeAttr = new DBFramework.DBAttrStringMitDB(gruppeStatic, "");
            this.fehlerAttr = new DBFramework.DBAttrIntMitDB(fehlerStatic, 0);
            this.verweigerungAttr = new DBFramework.DBAttrIntMitDB(verweigerungStatic, 0);
            // The run time is kept as text with a comma as decimal separator, so the default reads
            // "0,00" rather than a number.
            this.laufzeitAttr = new DBFramework.DBAttrStringMitDB(laufzeitStatic, "0,00");
            this.disAttr = new DBFramework.DBAttrIntMitDB(disStatic, 0);
            this.datumAttr = new DBFramework.DBAttrStringMitDB(datumStatic, "");

            // The status is set to the from-database state before any value is copied, and
            // syncMitDBEinfuegenOK is called only after all values are set.
            base.statusInitAusDB();

            // Walks the attributes in getAttrVector order and copies each from row 0, matched by
            // column name. Values go through ToString, so a DBNull cell becomes an empty string
            // and a number such as 7 becomes "7", which setValue receives as text. An empty table
            // makes Rows[0] throw, and a column absent from the result makes the row indexer
            // throw.
            for (int i = 0; i < this.getAttrVector().Count; i++)
            {
                DBAttrBasis dbAttrDest = (DBAttrBasis)(this.getAttrVector())[i];
                DataRow r = suchErgebnis.Rows[0];
                DataColumn c = suchErgebnis.Columns[dbAttrDest.getName()];
		String atr_value = suchErgebnis.Rows[0][dbAttrDest.getName()].ToString();
                dbAttrDest.setValue(atr_value);
            } // for

            base.syncMitDBEinfuegenOK(dbCon);
        }

        /// <summary>
        /// Creates an object for competition wkid whose start number and start position both begin
        /// as startNo; for example startNo 12 gives StartNr 12 and StartPos 12. getNeuenTeilnehmer
        /// and getLeerenTeilnehmer both create objects through this constructor.
        /// </summary>
        Teilnehmer(int startNo, String hfVorname, String hfNachname, String hundName, int wkid)
        {
            this.runIdAttr = new DBFramework.DBAttrInt(runIdStatic, -1);
            this.wkIdAttr = new DBFramework.DBAttrInt(wkIdStatic, wkid);
            this.startNrAttr = new DBFramework.DBAttrIntMitDB(startNrStatic, startNo);
            this.startPosAttr = new DBFramework.DBAttrIntMitDB(startPosStatic, startNo);
            this.teamIdAttr = new DBFramework.DBAttrIntMitDB(teamIdStatic, 0);
            this.hfIdAttr = new DBFramework.DBAttrIntMitDB(hfIdStatic, 0);
            this.hfVornameAttr = new DBFramework.DBAttrStringMitDB(hfVornameStatic, hfVorname);
            this.hfNachnameAttr = new DBFramework.DBAttrStringMitDB(hfNachnameStatic, hfNachname);
            this.hundIdAttr = new DBFramework.DBAttrIntMitDB(hundIdStatic, 0);
            this.hundNameAttr = new DBFramework.DBAttrStringMitDB(hundNameStatic, hundName);
            this.aLaufAttr = new DBFramework.DBAttrStringMitDB(aLaufStatic, "");
            this.jumpingAttr = new DBFramework.DBAttrStringMitDB(jumpingStatic, "");
            this.openAttr = new DBFramework.DBAttrStringMitDB(openStatic, "");
            this.gruppeAttr = new DBFramework.DBAttrStringMitDB(gruppeStatic, "");
            this.fehlerAttr = new DBFramework.DBAttrIntMitDB(fehlerStatic, 0);
            this.verweigerungAttr = new DBFramework.DBAttrIntMitDB(verweigerungStatic, 0);
            this.laufzeitAttr = new DBFramework.DBAttrStringMitDB(laufzeitStatic, "0,00");
            this.disAttr = new DBFramework.DBAttrIntMitDB(disStatic, 0);
            this.datumAttr = new DBFramework.DBAttrStringMitDB(datumStatic, "");

            // Calls statusInitNeu, where the DataTable constructor calls statusInitAusDB.
            base.statusInitNeu();
        }

        /// <summary>
        /// Same as the five-argument constructor, but the handler and dog names stay empty.
        /// </summary>
        Teilnehmer(int startnr, int wkid)
        {
            this.runIdAttr = new DBFramework.DBAttrInt(runIdStatic, -1);
            this.wkIdAttr = new DBFramework.DBAttrInt(wkIdStatic, wkid);
            this.startNrAttr = new DBFramework.DBAttrIntMitDB(startNrStatic, startnr);
            this.startPosAttr = new DBFramework.DBAttrIntMitDB(startPosStatic, startnr);
            this.teamIdAttr = new DBFramework.DBAttrIntMitDB(teamIdStatic, 0);
            this.hfIdAttr = new DBFramework.DBAttrIntMitDB(hfIdStatic, 0);
            this.hfVornameAttr = new DBFramework.DBAttrStringMitDB(hfVornameStatic, "");
            this.hfNachnameAttr = new DBFramework.DBAttrStringMitDB(hfNachnameStatic, "");
            this.hundIdAttr = new DBFramework.DBAttrIntMitDB(hundIdStatic, 0);
            this.hundNameAttr = new DBFramework.DBAttrStringMitDB(hundNameStatic, "");
            this.aLaufAttr = new DBFramework.DBAttrStringMitDB(aLaufStatic, "");
            this.jumpingAttr = new DBFramework.DBAttrStringMitDB(jumpingStatic, "");
            this.openAttr = new DBFramework.DBAttrStringMitDB(openStatic, "");
            this.gruppeAttr = new DBFramework.DBAttrStringMitDB(gruppeStatic, "");
            this.fehlerAttr = new DBFramework.DBAttrIntMitDB(fehlerStatic, 0);
            this.verweigerungAttr = new DBFramework.DBAttrIntMitDB(verweigerungStatic, 0);
            this.laufzeitAttr = new DBFramework.DBAttrStringMitDB(laufzeitStatic, "0,00");
            this.disAttr = new DBFramework.DBAttrIntMitDB(disStatic, 0);
            this.datumAttr = new DBFramework.DBAttrStringMitDB(datumStatic, "");

            base.statusInitNeu();
        }

        /// <summary>
        /// Unlike the other constructors, this one calls neither statusInitNeu nor statusInitAusDB,
        /// so the object only carries default values; because sucheInDB is an instance method, an
        /// object from here can be used to call it.
        /// </summary>
        public Teilnehmer()
        {
            this.runIdAttr = new DBFramework.DBAttrInt(runIdStatic, -1);
            this.wkIdAttr = new DBFramework.DBAttrInt(wkIdStatic, 0);
            this.startNrAttr = new DBFramework.DBAttrIntMitDB(startNrStatic, 0);
            this.startPosAttr = new DBFramework.DBAttrIntMitDB(startPosStatic, 0);
            this.teamIdAttr = new DBFramework.DBAttrIntMitDB(teamIdStatic, 0);
            this.hfIdAttr = new DBFramework.DBAttrIntMitDB(hfIdStatic, 0);
            this.hfVornameAttr = new DBFramework.DBAttrStringMitDB(hfVornameStatic, "");
            this.hfNachnameAttr = new DBFramework.DBAttrStringMitDB(hfNachnameStatic, "");
            this.hundIdAttr = new DBFramework.DBAttrIntMitDB(hundIdStatic, 0);
            this.hundNameAttr = new DBFramework.DBAttrStringMitDB(hundNameStatic, "");
            this.aLaufAttr = new DBFramework.DBAttrStringMitDB(aLaufStatic, "");
            this.jumpingAttr = new DBFramework.DBAttrStringMitDB(jumpingStatic, "");
            this.openAttr = new DBFramework.DBAttrStringMitDB(openStatic, "");
            this.gruppeAttr = new DBFramework.DBAttrStringMitDB(gruppeStatic, "");
            this.fehlerAttr = new DBFramework.DBAttrIntMitDB(fehlerStatic, 0);
            this.verweigerungAttr = new DBFramework.DBAttrIntMitDB(verweigerungStatic, 0);
            this.laufzeitAttr = new DBFramework.DBAttrStringMitDB(laufzeitStatic, "0,00");
            this.disAttr = new DBFramework.DBAttrIntMitDB(disStatic, 0);
            this.datumAttr = new DBFramework.DBAttrStringMitDB(datumStatic, "");
        }

        /// <summary>
        /// Must return the same name as getThisTableName: instance queries use this method, the
        /// static finders use the static one.
        /// </summary>
        protected override String getTableName()
        {
            return "teilnehmer";
        }

        /// <summary>
        /// Builds a new list on each call. The DataTable constructor fills exactly the attributes
        /// listed here, so an attribute left out keeps its default when loaded.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            ArrayList r = new ArrayList();

            r.Add(this.runIdAttr);
            r.Add(this.wkIdAttr);
            r.Add(this.startNrAttr);
            r.Add(this.startPosAttr);
            r.Add(this.teamIdAttr);
            r.Add(this.hfIdAttr);
            r.Add(this.hfVornameAttr);
            r.Add(this.hfNachnameAttr);
            r.Add(this.hundIdAttr);
            r.Add(this.hundNameAttr);
            r.Add(this.aLaufAttr);
            r.Add(this.jumpingAttr);
            r.Add(this.openAttr);
            r.Add(this.gruppeAttr);
            r.Add(this.fehlerAttr);
            r.Add(this.verweigerungAttr);
            r.Add(this.laufzeitAttr);
            r.Add(this.disAttr);
            r.Add(this.datumAttr);

            return r;
        }

        /// <summary>
        /// Static twin of getTableName, needed because the static finders have no instance to call
        /// the override on.
        /// </summary>
        private static String getThisTableName()
        {
            return "teilnehmer";
        }

        /// <summary>
        /// Returns a single space when orderBy is null or contains any character outside letters,
        /// digits, underscore, whitespace, comma, period, parentheses, plus and minus. For example
        /// "StartNr, Laufzeit" gives " ORDER BY StartNr, Laufzeit ", while "StartNr;x" contains ';'
        /// and gives " ".
        /// </summary>
        private static String getOrderClause(String orderBy)
        {
            if (orderBy == null || !Regex.IsMatch(orderBy, @"^[\w\s,.()+\-]*$"))
                return " ";
            return " ORDER BY " + orderBy + " ";
        }

        // default getter ab hier
        public DBFramework.DBAttrInt getRunIdAttr()
        {
            return this.runIdAttr;
        }

        public DBFramework.DBAttrInt getWkIdAttr()
        {
            return this.wkIdAttr;
        }

        public DBFramework.DBAttrIntMitDB getStartNrAttr()
        {
            return this.startNrAttr;
        }

        public DBFramework.DBAttrIntMitDB getStartPosAttr()
        {
            return this.startPosAttr;
        }

        public DBFramework.DBAttrIntMitDB getTeamId()
        {
            return this.teamIdAttr;
        }

        public DBFramework.DBAttrIntMitDB getHfIdAttr()
        {
            return this.hfIdAttr;
        }

        public DBFramework.DBAttrStringMitDB getHfVornameAttr()
        {
            return this.hfVornameAttr;
        }

        public DBFramework.DBAttrStringMitDB getHfNachnameAttr()
        {
            return this.hfNachnameAttr;
        }

        public DBFramework.DBAttrIntMitDB getHundeIdAttr()
        {
            return this.hundIdAttr;
        }

        public DBFramework.DBAttrStringMitDB getHundNameAttr()
        {
            return this.hundNameAttr;
        }

        public DBFramework.DBAttrStringMitDB getALaufAttr()
        {
            return this.aLaufAttr;
        }

        public DBFramework.DBAttrStringMitDB getJumpingAttr()
        {
            return this.jumpingAttr;
        }

        public DBFramework.DBAttrStringMitDB getOpenAttr()
        {
            return this.openAttr;
        }

        public DBFramework.DBAttrStringMitDB getGruppeAttr()
        {
            return this.gruppeAttr;
        }

        public DBFramework.DBAttrIntMitDB getFehlerAttr()
        {
            return this.fehlerAttr;
        }

        public DBFramework.DBAttrIntMitDB getVerweigerungAttr()
        {
            return this.verweigerungAttr;
        }

        public DBFramework.DBAttrStringMitDB getLaufzeitAttr()
        {
            return this.laufzeitAttr;
        }

        public DBFramework.DBAttrIntMitDB getDisAttr()
        {
            return this.disAttr;
        }

        public DBFramework.DBAttrStringMitDB getDatumAttr()
        {
            return this.datumAttr;
        }

        /// <summary>
        /// Löscht die Zeile mit runIdAttr.getValue aus der DB.
        /// </summary>
        public void loeschen()
        {
            // Delegates entirely to the base class; no query is built or run here.
            base.statusLoeschen();
        }

        /// <summary>
        /// Runs the search with the caller's parameters against this instance's table and turns
        /// every row with an id above 0 into a loaded object.
        /// </summary>
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            // Empty order string, so no ORDER BY is added and rows come back in the database's
            // order.
            String addOrder = "";

            DataTable rs = SQLObjekt.sucheInDB(dbCon,suchparameter, addOrder, getTableName());
            try
            {
                ArrayList teilnehmerList = new ArrayList();

                foreach (DataRow datenTeilnehmer in rs.Rows)
                {
                    // Teilnehmer instanzieren
                    if (Convert.ToInt32(datenTeilnehmer[runIdStatic.getName()]) > 0) // Suche
                    {
                        // einzelZeile's result goes to the DataTable constructor, which reads only
                        // its row 0.
                        teilnehmerList.Add(new Teilnehmer(dbCon, einzelZeile(datenTeilnehmer)));
                    }
                } // foreach

                // rsClose is reached only when the loop finishes; the finally block does nothing.
                SQLObjekt.rsClose(rs);
                return teilnehmerList;
            }
            finally 
            {
            } // try
        }

        /// <summary>
        /// Each filter is optional: wkId is used only when above 0, disziplin is matched against
        /// the A_Lauf column and gruppe against Gruppe, each only when non-empty. With wkId 0 and
        /// both strings empty the parameter list stays empty. disziplin and gruppe must not be
        /// null, because Equals is called on them.
        /// </summary>
        public static DataTable getAllALaufTeilnehmerByGruppe(DBConnect dbCon, String disziplin, String gruppe, String orderBy, int wkId)
        {
            ArrayList suchParameter = new ArrayList();
            if (wkId > 0)            
                suchParameter.Add( new DBFramework.DBAttrInt( wkIdStatic, wkId ) );
            if (!disziplin.Equals(""))
                suchParameter.Add( new DBFramework.DBAttrString( aLaufStatic, disziplin ) );
            if (!gruppe.Equals(""))
                suchParameter.Add( new DBFramework.DBAttrString( gruppeStatic, gruppe ) );

            // getOrderClause turns a rejected or null orderBy into " ", so the query then runs
            // unordered.
            DataTable rs = SQLObjekt.sucheInDB(dbCon, suchParameter, getOrderClause(orderBy), getThisTableName());

            // The return value is taken before the finally block runs, so the caller receives the
            // same table object that rsClose was given.
            try
            {
                return rs;
            }
            finally
            {
                SQLObjekt.rsClose(rs);
            }
        }

        /// <summary>
        /// Same as the A_Lauf variant, except that disziplin is matched against the Jumping column.
        /// </summary>
        public static DataTable getAllJumpingTeilnehmerByGruppe(DBConnect dbCon, String disziplin, String gruppe, String orderBy, int wkId)
        {
            ArrayList suchParameter = new ArrayList();
            if (wkId > 0)
                suchParameter.Add( new DBFramework.DBAttrInt( wkIdStatic, wkId ) );
            if (!disziplin.Equals(""))
                suchParameter.Add(new DBFramework.DBAttrString(jumpingStatic, disziplin));
            if (!gruppe.Equals(""))
                suchParameter.Add(new DBFramework.DBAttrString(gruppeStatic, gruppe));

            DataTable rs = SQLObjekt.sucheInDB(dbCon, suchParameter, getOrderClause(orderBy), getThisTableName());

            try
            {
                return rs;
            }
            finally
            {
                SQLObjekt.rsClose(rs);
            }
        }

        /// <summary>
        /// Same as the A_Lauf variant, except that disziplin is matched against the Open column.
        /// </summary>
        public static DataTable getAllOpenTeilnehmerByGruppe(DBConnect dbCon, String disziplin, String gruppe, String orderBy, int wkId)
        {
            ArrayList suchParameter = new ArrayList();
            if (wkId > 0)
                suchParameter.Add(new DBFramework.DBAttrInt(wkIdStatic, wkId));
            if (!disziplin.Equals(""))
                suchParameter.Add(new DBFramework.DBAttrString(openStatic, disziplin));
            if (!gruppe.Equals(""))
                suchParameter.Add(new DBFramework.DBAttrString(gruppeStatic, gruppe));

            DataTable rs = SQLObjekt.sucheInDB(dbCon, suchParameter, getOrderClause(orderBy), getThisTableName());

            try
            {
                return rs;
            }
            finally
            {
                SQLObjekt.rsClose(rs);
            }
        }
        
        /// <summary>
        /// Unlike the group finders, the wkId filter is always added, so wkId 0 searches for rows
        /// whose wkid is 0 rather than dropping the filter.
        /// </summary>
        public static DataTable getAllTeilnehmerByWkId(DBConnect dbCon, String orderBy, int wkId)
        {
            ArrayList suchParameter = new ArrayList();
            suchParameter.Add(new DBFramework.DBAttrInt(wkIdStatic, wkId));

            DataTable rs = SQLObjekt.sucheInDB(dbCon, suchParameter, getOrderClause(orderBy), getThisTableName());

            // rsClose is called before the table is returned; the caller gets that same table
            // object.
            SQLObjekt.rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Looks up by start number within one competition and returns a loaded object, or null
        /// when no row matches.
        /// </summary>
        public static Teilnehmer getTeilnehmerByStartnummer(DBConnect dbCon, int startNo, int wkId)
        {
            DataTable rs;
            Teilnehmer th = null;

            ArrayList suchParameter = new ArrayList();
            suchParameter.Add( new DBFramework.DBAttrInt( startNrStatic, startNo ) );
            suchParameter.Add(new DBFramework.DBAttrInt(wkIdStatic, wkId));

            rs = SQLObjekt.sucheInDB(dbCon, suchParameter, "", getThisTableName());

            // The whole result table is passed to the constructor, which reads row 0; with several
            // matching rows each pass builds the same first-row object again, and that object is
            // returned.
            foreach (DataRow datenTeilnehmer in rs.Rows)
            {
                th = new Teilnehmer(dbCon, rs);
                SQLObjekt.rsClose(rs);
            } // foreach

            SQLObjekt.rsClose(rs);
            return th;
        }

        /// <summary>
        /// Same as the start-number lookup, but matched on StartPos together with wkid.
        /// </summary>
        public static Teilnehmer getTeilnehmerByStartposition(DBConnect dbCon, int startPos, int wkId)
        {
            DataTable rs;
            Teilnehmer th = null;

            ArrayList suchParameter = new ArrayList();
            suchParameter.Add(new DBFramework.DBAttrInt(startPosStatic, startPos));
            suchParameter.Add(new DBFramework.DBAttrInt(wkIdStatic, wkId));

            rs = SQLObjekt.sucheInDB(dbCon, suchParameter, "", getThisTableName());

            // As in the start-number lookup, every pass builds the object from row 0 of the full
            // result.
            foreach (DataRow datenTeilnehmer in rs.Rows)
            {
                th = new Teilnehmer(dbCon, rs);
                SQLObjekt.rsClose(rs);
            } // foreach

            SQLObjekt.rsClose(rs);
            return th;
        }

        /// <summary>
        /// Looks up one participant by handler first name, last name and dog name within
        /// competition wkId.
        /// </summary>
        public static Teilnehmer getTeilnehmerByNames(DBConnect dbCon, String hfVorname, String hfNachname, String hundName, int wkId)
        {
            // All three names must be non-empty; if any is empty the method returns null without
            // querying. A null name throws, because Equals is called on it.
            if ( !hfVorname.Equals("") && !hfNachname.Equals("") && !hundName.Equals("") )
            {
                DataTable rs;
                Teilnehmer th = null;

                ArrayList suchParameter = new ArrayList();
                suchParameter.Add( new DBFramework.DBAttrString( hfVornameStatic, hfVorname ) );
                suchParameter.Add( new DBFramework.DBAttrString( hfNachnameStatic, hfNachname ) );
                suchParameter.Add( new DBFramework.DBAttrString( hundNameStatic, hundName ) );
                suchParameter.Add(new DBFramework.DBAttrInt(wkIdStatic, wkId));

                rs = SQLObjekt.sucheInDB(dbCon, suchParameter, "", getThisTableName());

                foreach (DataRow datenTeilnehmer in rs.Rows)
                {
                    // The object is built from row 0 of the whole result, as in the other
                    // single-object finders.
                    th = new Teilnehmer(dbCon, rs);
                    SQLObjekt.rsClose(rs);
                } // foreach

                SQLObjekt.rsClose(rs);
                return th;
            } // if Params OK

            return null;
        }

        /// <summary>
        /// Konstruktor für einen neuen Teilnehmer mit den Pflichtfeldern, Suche in DB nach entsprechendem startNo, wenn vorhanden, dann
        /// null zurückliefern, da schon in der DB vorhanden
        /// </summary>
        public static Teilnehmer getNeuenTeilnehmer( DBConnect dbCon, int startNo, String hfVorname, String hfNachname, String hundName, int wkId )
        {
            // Start number 0 is accepted, a negative one is not, and all three names must be
            // non-empty; otherwise null is returned without querying.
            if (startNo >= 0 && !hfVorname.Equals("") && !hfNachname.Equals("") && !hundName.Equals(""))
            {
                // The duplicate check matches on all five values together, so an existing row with
                // the same start number but another name does not count as a match.
                ArrayList suchParameter = new ArrayList();
                suchParameter.Add( new DBFramework.DBAttrInt( startNrStatic, startNo ) );
                suchParameter.Add( new DBFramework.DBAttrString( hfVornameStatic, hfVorname ) );
                suchParameter.Add( new DBFramework.DBAttrString( hfNachnameStatic, hfNachname ) );
                suchParameter.Add( new DBFramework.DBAttrString( hundNameStatic, hundName ) );
                suchParameter.Add(new DBFramework.DBAttrInt(wkIdStatic, wkId));

                DataTable rs = SQLObjekt.sucheInDB(dbCon, suchParameter, "", getThisTableName());

                // Any match means the participant already exists, and null is returned so the
                // caller can tell a duplicate from a new object.
                if (rs.Rows.Count > 0)
                {
                    SQLObjekt.rsClose(rs);
                    return null;
                }

                SQLObjekt.rsClose(rs);
 
                // Nothing is written here; the returned object has only the status set by
                // statusInitNeu.
                return new Teilnehmer(startNo, hfVorname, hfNachname, hundName, wkId);
            }
            else
                return null;
        }

        /// <summary>
        /// Builds an object with start number 0, empty names and competition 0 without querying the
        /// database, so no duplicate check takes place.
        /// </summary>
        public static Teilnehmer getLeerenTeilnehmer()
        {
            String lS = "";
            return new Teilnehmer( 0, lS, lS, lS, 0 );
        }
    }
}
