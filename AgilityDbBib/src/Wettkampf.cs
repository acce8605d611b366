/*
 * Maps rows of the ttdisplaywettkampf table onto Wettkampf objects, following the same pattern
 * Mannschaft uses for teams. Each instance holds typed attribute wrappers linked to shared static
 * column descriptors. A loading constructor fills those attributes from one result row, and static
 * finders build filter attributes and hand them to the base class search. Single-object finders
 * return the first matching row as an object, or null. getAllWettkaempfe returns the raw table,
 * and getNeuenWettkampf returns null for a name and date pair that is already stored.
 */
using DBFramework;
using System;
using System.Collections;
using System.Data;

namespace AgilityDbBib
{
    public class Wettkampf : SQLObjekt
    {
        /// <summary>
        /// Every constructor creates all seven holders, but only six of them appear in
        /// getAttrVector.
        /// </summary>
        private DBAttrInt wkIdAttr;
        private DBAttrIntMitDB turnierIdAttr;
        private DBAttrIntMitDB ausrichterIdAttr;
        private DBAttrStringMitDB bezeichnungAttr;
        private DBAttrStringMitDB datumAttr;
        private DBAttrIntMitDB teamsCntAttr;
        private DBAttrIntMitDB uebertragAttr;

        /// <summary>
        /// The second argument is the column name read from result rows and used in filters. Only
        /// wkid passes true as the first argument.
        /// </summary>
        private static DBAttrStatic wkIdStatic = new DBAttrStatic(true, "wkid", "ID", 5);
        private static DBAttrStatic turnierIdStatic = new DBAttrStatic(false, "turnierid", "Turnier", 5);
        private static DBAttrStatic ausrichterIdStatic = new DBAttrStatic(false, "ausrichterid", "Ausrichter-ID", 5);
        private static DBAttrStatic bezeichnungStatic = new DBAttrStatic(false, "bezeichnung", "Bezeichnung", 40);
        private static DBAttrStatic datumStatic = new DBAttrStatic(false, "datum", "Datum", 10);
        private static DBAttrStatic teamsCntStatic = new DBAttrStatic(false, "teams", "Anz. Teams", 3);
        private static DBAttrStatic uebertragStatic = new DBAttrStatic(false, "uebertrag", "Übertrag", 3);

        /// <summary>
        /// Loads row 0, which is the row every single-object finder below ends up with.
        /// </summary>
        private Wettkampf(DBConnect dbCon, DataTable suchErgebnis)
            : this(dbCon, suchErgebnis, 0)
        {
        }

        /// <summary>
        /// zeile must index an existing row, and each name in getAttrVector must be a column of the
        /// table, or the DataRow indexer throws. uebertragAttr is not in that list, so it stays at
        /// 0 after loading.
        /// </summary>
        private Wettkampf(DBConnect dbCon, DataTable suchErgebnis, int zeile)
        {

            wkIdAttr = new DBAttrInt(wkIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            ausrichterIdAttr = new DBAttrIntMitDB(ausrichterIdStatic, 0);
            bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
            datumAttr = new DBAttrStringMitDB(datumStatic, "");
            teamsCntAttr = new DBAttrIntMitDB(teamsCntStatic, 0);
            uebertragAttr = new DBAttrIntMitDB(uebertragStatic, 0);

            // The status is set before the row values are written, and syncMitDBEinfuegenOK
            // follows only once every listed attribute is filled.
            statusInitAusDB();

            int index;
            DBAttrBasis attrTmp;
            ArrayList attrVec = getAttrVector();

            //beschreibe alle Attribute über ein einheitliches Verfahren
            for (index = 0; index < attrVec.Count; index++)
            {
                attrTmp = (DBAttrBasis)attrVec[index];
                DataRow row = suchErgebnis.Rows[zeile];
                DataColumn spalte = suchErgebnis.Columns[attrTmp.getName()];
                // A database null becomes an empty string here through ToString.
                String tmpStr = suchErgebnis.Rows[zeile][attrTmp.getName()].ToString();
                attrTmp.setValue(tmpStr);
            }

            syncMitDBEinfuegenOK(dbCon);
        }

        /// <summary>
        /// Builds a new competition in memory: tournament and organiser ids start at 0, and the
        /// object is marked new.
        /// </summary>
        private Wettkampf(String bezeichnung, String datum)
        {
            wkIdAttr = new DBAttrInt(wkIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            ausrichterIdAttr = new DBAttrIntMitDB(ausrichterIdStatic, 0);
            bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, bezeichnung);
            datumAttr = new DBAttrStringMitDB(datumStatic, datum);
            teamsCntAttr = new DBAttrIntMitDB(teamsCntStatic, 0);
            uebertragAttr = new DBAttrIntMitDB(uebertragStatic, 0);
            statusInitNeu();
        }

        /// <summary>
        /// Unlike the other constructors, this one makes no status call.
        /// </summary>
        public Wettkampf()
        {
            wkIdAttr = new DBAttrInt(wkIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            ausrichterIdAttr = new DBAttrIntMitDB(ausrichterIdStatic, 0);
            bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
            datumAttr = new DBAttrStringMitDB(datumStatic, "");
            teamsCntAttr = new DBAttrIntMitDB(teamsCntStatic, 0);
            uebertragAttr = new DBAttrIntMitDB(uebertragStatic, 0);
        }

        /// <summary>
        /// Must match getThisTableName, which the static methods use because they cannot reach this
        /// override.
        /// </summary>
        protected override String getTableName()
        {
            return "ttdisplaywettkampf";
        }

        /// <summary>
        /// The loading constructor fills exactly these attributes in this order, looking each value
        /// up by column name.
        /// </summary>
        override protected ArrayList getAttrVector()
        {
            ArrayList t = new ArrayList();
            t.Add(wkIdAttr);
            t.Add(turnierIdAttr);
            t.Add(ausrichterIdAttr);
            t.Add(bezeichnungAttr);
            t.Add(datumAttr);
            t.Add(teamsCntAttr);
            return t;
        }

        private static String getThisTableName()
        {
            return "ttdisplaywettkampf";
        }

        public DBAttrInt getWkIdAttr()
        {
            return wkIdAttr;
        }

        public DBAttrIntMitDB getTurnierIdAttr()
        {
            return turnierIdAttr;
        }

        public DBAttrIntMitDB getAusrichterIdAttr()
        {
            return ausrichterIdAttr;
        }

        public DBAttrStringMitDB getBezeichnungAttr()
        {
            return bezeichnungAttr;
        }

        public DBAttrStringMitDB getDatumAttr()
        {
            return datumAttr;
        }

        public DBAttrIntMitDB getTeamsCntAttr()
        {
            return teamsCntAttr;
        }
        public DBAttrIntMitDB getUebertragAttr()
        {
            return uebertragAttr;
        }

        public void loeschen()
        {
            statusLoeschen();
        }

        /// <summary>
        /// Applies the given filters and keeps only rows whose wkid is above 0. rsClose runs after
        /// all the objects have been built.
        /// </summary>
        public override ArrayList sucheInDB(DBConnect dbCon, System.Collections.ArrayList suchparameter)
        {
            ArrayList rueck = new ArrayList();

            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getTableName());

            foreach (DataRow row in suchErgebnis.Rows)
            {                
                if (Convert.ToInt32(row[wkIdStatic.getName()]) > 0) 
                {
                    // IndexOf gives the loading constructor the position of the row the loop is
                    // on.
                    rueck.Add(new Wettkampf(dbCon, suchErgebnis, suchErgebnis.Rows.IndexOf(row)));
                }
            }

            rsClose(suchErgebnis);

            return rueck;
        }

        /// <summary>
        /// With no filters, the ORDER BY text puts the highest wkid first, so ids 3, 7 and 5 come
        /// back as 7, 5, 3. The table is returned after rsClose.
        /// </summary>
        public static DataTable getAllWettkaempfe(DBConnect dbCon)
        {
            DataTable t;
            ArrayList attrVec = new ArrayList();

            t = SQLObjekt.sucheInDB(dbCon, attrVec, " ORDER BY wkid desc ", getThisTableName());
            rsClose(t);

            return t;
        }

        /// <summary>
        /// Negative ids return null, but an id of 0 still runs a query, unlike Mannschaft's check,
        /// which rejects ids below 1. Each loop pass builds from row 0, so the first row wins.
        /// </summary>
        public static Wettkampf getWettkampfById(DBConnect dbCon, int wkId)
        {
            if (wkId < 0) { return null; }

            DataTable suchErgebnis;
            Wettkampf rueck = null;

            ArrayList attrVec = new ArrayList();
            attrVec.Add(new DBAttrInt(wkIdStatic, wkId));
            suchErgebnis = sucheInDB(dbCon, attrVec, "", getThisTableName());
            foreach (DataRow row in suchErgebnis.Rows)
            {
                rueck = new Wettkampf(dbCon, suchErgebnis);
                rsClose(suchErgebnis);
            }
            rsClose(suchErgebnis);

            return rueck;
        }

        /// <summary>
        /// Returns the competition in the first row with this turnierid, or null for a negative id
        /// or no match. When a tournament has several rows, only the first one is used.
        /// </summary>
        public static Wettkampf getWettkampfByTurnierId(DBConnect dbCon, int turnierId)
        {
            if (turnierId < 0) { return null; }

            DataTable suchErgebnis;
            Wettkampf rueck = null;

            ArrayList attrVec = new ArrayList();
            attrVec.Add(new DBAttrInt(turnierIdStatic, turnierId));
            suchErgebnis = sucheInDB(dbCon, attrVec, "", getThisTableName());
            foreach (DataRow row in suchErgebnis.Rows)
            {
                rueck = new Wettkampf(dbCon, suchErgebnis);
                rsClose(suchErgebnis);
            }
            rsClose(suchErgebnis);

            return rueck;
        }

        /// <summary>
        /// An empty name returns null without a query, and a null name throws at Equals.
        /// </summary>
        public static Wettkampf getWettkampfByName(DBConnect dbCon, String bezeichnung)
        {
            if (bezeichnung.Equals("")) { return null; }

            DataTable suchErgebnis;
            Wettkampf rueck = null;

            ArrayList attrVec = new ArrayList();
            attrVec.Add(new DBAttrString(bezeichnungStatic, bezeichnung));
            suchErgebnis = sucheInDB(dbCon, attrVec, "", getThisTableName());
            foreach (DataRow row in suchErgebnis.Rows)
            {
                rueck = new Wettkampf(dbCon, suchErgebnis);
                rsClose(suchErgebnis);
            }
            rsClose(suchErgebnis);

            return rueck;
        }

        /// <summary>
        /// Unlike the other finders, this one runs the query without checking datum first, and the
        /// match is exact on the stored text.
        /// </summary>
        public static Wettkampf getWettkampfByDatum(DBConnect dbCon, String datum)
        {
            DataTable suchErgebnis;
            Wettkampf rueck = null;

            ArrayList attrVec = new ArrayList();
            attrVec.Add(new DBAttrString(datumStatic, datum));
            suchErgebnis = sucheInDB(dbCon, attrVec, "", getThisTableName());
            foreach (DataRow row in suchErgebnis.Rows)
            {
                rueck = new Wettkampf(dbCon, suchErgebnis);
                rsClose(suchErgebnis);
            }
            rsClose(suchErgebnis);

            return rueck;
        }

        /// <summary>
        /// Returns null when a row with this exact name and date already exists. Unlike
        /// getNeueMannschaft, it checks neither argument beforehand.
        /// </summary>
        public static Wettkampf getNeuenWettkampf(DBConnect dbCon, String bezeichnung, String datum)
        {
            DataTable suchErgebnis;
            ArrayList attrVec = new ArrayList();

            attrVec.Add(new DBAttrString(bezeichnungStatic, bezeichnung));
            attrVec.Add(new DBAttrString(datumStatic, datum));

            suchErgebnis = sucheInDB(dbCon, attrVec, "", getThisTableName());
            if (suchErgebnis.Rows.Count > 0)
            {
                rsClose(suchErgebnis);
                return null;
            }
            rsClose(suchErgebnis);


            return new Wettkampf(bezeichnung, datum);
        }

        /// <summary>
        /// Returns an object with an empty name and date, marked new, built without any query or
        /// duplicate check.
        /// </summary>
        public static Wettkampf getLeerenWettkampf()
        {
            return new Wettkampf("", "");
        }

    }
}
