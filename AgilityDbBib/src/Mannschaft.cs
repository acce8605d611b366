/*
 * Maps rows of the ttdisplaymannschaft table onto Mannschaft objects. Each object holds typed
 * attribute wrappers, and each wrapper is tied to a static column descriptor shared by all
 * instances. Static finders collect optional filter attributes and pass them to the base class's
 * table search. The loading constructor turns the resulting rows into objects by copying every
 * column named in getAttrVector into its attribute. getNeueMannschaft and getLeereMannschaft
 * instead return objects built in memory and marked new through statusInitNeu, while loeschen
 * passes the object to statusLoeschen.
 */
using DBFramework;
using System;
using System.Collections;
using System.Data;

namespace AgilityDbBib
{
    public class Mannschaft : SQLObjekt
    {
        /// <summary>
        /// Per-instance attribute holders. Every constructor creates all thirteen, so a new field
        /// must be set in each constructor and listed in getAttrVector before the loading
        /// constructor will fill it from a row.
        /// </summary>
        private DBAttrInt mannschaftIdAttr;
        private DBAttrIntMitDB tagAttr;
        private DBAttrIntMitDB turnierIdAttr;
        private DBAttrStringMitDB bezeichnungAttr;
        private DBAttrStringMitDB ansprPartnerAttr;
        private DBAttrStringMitDB strasseAttr;
        private DBAttrStringMitDB plzOrtAttr;
        private DBAttrStringMitDB telefonAttr;
        private DBAttrStringMitDB rangDoppelAttr;
        private DBAttrStringMitDB disqDoppelAttr;
        private DBAttrIntMitDB nationAttr;
        private DBAttrStringMitDB bestOfAttr;
        private DBAttrStringMitDB emailAttr;

        /// <summary>
        /// These descriptors are shared by the instances and by the static finders, which build
        /// short-lived filter attributes from them. The second argument is the column name used
        /// both to read result rows and to build filters. Only the id descriptor passes true as the
        /// first argument.
        /// </summary>
        private static DBAttrStatic mannschaftIdStatic = new DBAttrStatic(true, "mannschaftid", "ID", 5);
        private static DBAttrStatic tagStatic = new DBAttrStatic(false, "tag", "Tag", 1);
        private static DBAttrStatic turnierIdStatic = new DBAttrStatic(false, "turnierid", "Turnier", 5);
        private static DBAttrStatic ansprPartnerStatic = new DBAttrStatic(false, "partner", "Anspr.Partner", 40);
        private static DBAttrStatic strasseStatic = new DBAttrStatic(false, "strasse", "Straße", 40);
        private static DBAttrStatic plzOrtStatic = new DBAttrStatic(false, "plzort", "PLZ Ort", 40);
        private static DBAttrStatic telefonStatic = new DBAttrStatic(false, "telefon", "Telefon", 20);
        private static DBAttrStatic nationStatic = new DBAttrStatic(false, "nation", "National", 1);
        private static DBAttrStatic rangDoppelStatic = new DBAttrStatic(false, "rangdoppel", "Rang Doppel", 5);
        private static DBAttrStatic disqDoppelStatic = new DBAttrStatic(false, "disqdoppel", "Disq. Doppel", 5);
        private static DBAttrStatic emailStatic = new DBAttrStatic(false, "email", "E-Mail", 40);
        private static DBAttrStatic bezeichnungStatic = new DBAttrStatic(false, "bezeichnung", "Bezeichnung", 40);
        private static DBAttrStatic bestOfStatic = new DBAttrStatic(false, "bestof", "Best of Modus", 3);


        /// <summary>
        /// Loads the first row of a search result, so every single-object finder below ends up with
        /// row 0.
        /// </summary>
        private Mannschaft(DBConnect dbCon, DataTable suchErgebnis)
            : this(dbCon, suchErgebnis, 0)
        {
        }

        /// <summary>
        /// zeile must index an existing row, and the table must contain a column for every name in
        /// getAttrVector, because the DataRow indexer throws on an unknown column name.
        /// </summary>
        private Mannschaft(DBConnect dbCon, DataTable suchErgebnis, int zeile)
        {
            mannschaftIdAttr = new DBAttrInt(mannschaftIdStatic, -1);
            tagAttr = new DBAttrIntMitDB(tagStatic, 0);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            ansprPartnerAttr = new DBAttrStringMitDB(ansprPartnerStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            plzOrtAttr = new DBAttrStringMitDB(plzOrtStatic, "");
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            nationAttr = new DBAttrIntMitDB(nationStatic, 0);
            rangDoppelAttr = new DBAttrStringMitDB(rangDoppelStatic, "");
            disqDoppelAttr = new DBAttrStringMitDB(disqDoppelStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
            bestOfAttr = new DBAttrStringMitDB(bestOfStatic, "");

            // The status call comes before any value is written, and syncMitDBEinfuegenOK runs
            // only after the loop has filled every attribute from the row.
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
                // Values pass through ToString, so a database null arrives as an empty string, and
                // int attributes also receive text, for example "3" for tag.
                String tmpStr = suchErgebnis.Rows[zeile][attrTmp.getName()].ToString();
                attrTmp.setValue(tmpStr);
            }

            syncMitDBEinfuegenOK(dbCon);
        }

        /// <summary>
        /// Builds an object in memory with only name, tag and tournament set, and marks it new.
        /// getNeueMannschaft and getLeereMannschaft both use this constructor.
        /// </summary>
        private Mannschaft(String bezeichnung, int tag, int turnierId)
        {
            mannschaftIdAttr = new DBAttrInt(mannschaftIdStatic, -1);
            tagAttr = new DBAttrIntMitDB(tagStatic, tag);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, turnierId);
            ansprPartnerAttr = new DBAttrStringMitDB(ansprPartnerStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            plzOrtAttr = new DBAttrStringMitDB(plzOrtStatic, "");
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            nationAttr = new DBAttrIntMitDB(nationStatic, 0);
            rangDoppelAttr = new DBAttrStringMitDB(rangDoppelStatic, "");
            disqDoppelAttr = new DBAttrStringMitDB(disqDoppelStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, bezeichnung);
            bestOfAttr = new DBAttrStringMitDB(bestOfStatic, "");
            statusInitNeu();
        }

        /// <summary>
        /// Unlike the other constructors, this one calls no status method, so the object keeps
        /// whatever initial status SQLObjekt gives it; the id starts at -1.
        /// </summary>
        public Mannschaft()
        {
            mannschaftIdAttr = new DBAttrInt(mannschaftIdStatic, -1);
            tagAttr = new DBAttrIntMitDB(tagStatic, 0);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            ansprPartnerAttr = new DBAttrStringMitDB(ansprPartnerStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            plzOrtAttr = new DBAttrStringMitDB(plzOrtStatic, "");
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            nationAttr = new DBAttrIntMitDB(nationStatic, 0);
            rangDoppelAttr = new DBAttrStringMitDB(rangDoppelStatic, "");
            disqDoppelAttr = new DBAttrStringMitDB(disqDoppelStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
            bestOfAttr = new DBAttrStringMitDB(bestOfStatic, "");
        }

        /// <summary>
        /// Must return the same name as getThisTableName. The static finders use that one because
        /// they cannot reach this instance override.
        /// </summary>
        protected override String getTableName()
        {
            return "ttdisplaymannschaft";
        }

        /// <summary>
        /// The loading constructor fills attributes in this order, but it looks each value up by
        /// column name, so reordering the list does not change which value lands where.
        /// </summary>
        override protected ArrayList getAttrVector()
        {
            ArrayList t = new ArrayList();
            t.Add(mannschaftIdAttr);
            t.Add(tagAttr);
            t.Add(turnierIdAttr);
            t.Add(ansprPartnerAttr);
            t.Add(strasseAttr);
            t.Add(plzOrtAttr);
            t.Add(telefonAttr);
            t.Add(emailAttr);
            t.Add(nationAttr);
            t.Add(rangDoppelAttr);
            t.Add(disqDoppelAttr);
            t.Add(bezeichnungAttr);
            t.Add(bestOfAttr);
            return t;
        }

        private static String getThisTableName()
        {
            return "ttdisplaymannschaft";
        }

        public DBAttrInt getMannschaftIdAttr()
        {
            return mannschaftIdAttr;
        }

        public DBAttrIntMitDB getTagAttr()
        {
            return tagAttr;
        }

        public DBAttrIntMitDB getTurnierIdAttr()
        {
            return turnierIdAttr;
        }

        public DBAttrStringMitDB getAnsprechPartnerAttr()
        {
            return ansprPartnerAttr;
        }

        public DBAttrStringMitDB getStrasseAttr()
        {
            return strasseAttr;
        }

        public DBAttrStringMitDB getPlzOrtAttr()
        {
            return plzOrtAttr;
        }

        public DBAttrStringMitDB getTelefonAttr()
        {
            return telefonAttr;
        }

        public DBAttrStringMitDB getRangDoppelAttr()
        {
            return rangDoppelAttr;
        }

        public DBAttrStringMitDB getDisqDoppelAttr()
        {
            return disqDoppelAttr;
        }

        public DBAttrIntMitDB getNationAttr()
        {
            return nationAttr;
        }

        public DBAttrStringMitDB getBezeichnungAttr()
        {
            return bezeichnungAttr;
        }

        public DBAttrStringMitDB getBestOfAttr()
        {
            return bestOfAttr;
        }

        public DBAttrStringMitDB getEmailAttr()
        {
            return emailAttr;
        }

        public void loeschen()
        {
            statusLoeschen();
        }

        /// <summary>
        /// Runs the given filters against the table, with no ORDER BY text, through the static
        /// four-argument overload. Rows whose mannschaftid is 0 or negative are skipped, and every
        /// other row becomes an object.
        /// </summary>
        public override ArrayList sucheInDB(DBConnect dbCon, System.Collections.ArrayList suchparameter)
        {
            ArrayList rueck = new ArrayList();

            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getTableName());

            foreach (DataRow row in suchErgebnis.Rows)
            {
                if (Convert.ToInt32(row[mannschaftIdStatic.getName()]) > 0)
                {
                    // IndexOf recovers the current row's position so the loading constructor reads
                    // the same row the loop is on.
                    rueck.Add(new Mannschaft(dbCon, suchErgebnis, suchErgebnis.Rows.IndexOf(row)));                    
                }
            }

            // rsClose runs only after every object has been built from the table.
            rsClose(suchErgebnis);

            return rueck;
        }

        /// <summary>
        /// Each filter is optional: an empty name, a tag of 0 or below, or a tournament id of 0 or
        /// below adds no condition. For example, ("Ha", 0, 7) searches bezeichnung LIKE "Ha%"
        /// together with turnierid 7 and sorts by bezeichnung. A null name throws at the Equals
        /// check. The table is returned after rsClose has been called on it.
        /// </summary>
        public static DataTable getMannschaftenByTurnierId(DBConnect dbCon, String bezeichnung, int tag, int turnierId)
        {
            ArrayList attrVec = new ArrayList();
            DataTable rueck;

            // The appended percent sign turns this into a prefix match. The attribute is built
            // even when the name is empty and it is then left out.
            DBAttrString bezeichnungAttr = new DBAttrString(bezeichnungStatic, bezeichnung + "%");
            bezeichnungAttr.setVergleichsOperator(DBAttrBasis.LIKE);

            if (!bezeichnung.Equals("")) { attrVec.Add(bezeichnungAttr); }
            if (turnierId > 0) { attrVec.Add(new DBAttrInt(turnierIdStatic, turnierId)); }
            if (tag > 0) { attrVec.Add(new DBAttrInt(tagStatic, tag)); }

            rueck = sucheInDB(dbCon, attrVec," ORDER BY bezeichnung ", getThisTableName());
            rsClose(rueck);
            return rueck;
        }
        /// <summary>
        /// Requires a non-empty name and a tournament id of 0 or more. The tag is always matched
        /// exactly, including 0. Each loop pass builds from row 0, so with several matches the
        /// result reflects the first row, and with none it stays null.
        /// </summary>
        public static Mannschaft getMannschaftByNameTagAndTurnierId(DBConnect dbCon, String bezeichnung, int tag, int turnierId)
        {
            if (turnierId >= 0 && !bezeichnung.Equals(""))
            {
                DataTable suchErgebnis;
                Mannschaft rueck = null;

                ArrayList attrVec = new ArrayList();
                attrVec.Add(new DBAttrString(bezeichnungStatic, bezeichnung));
                attrVec.Add(new DBAttrInt(tagStatic, tag));
                attrVec.Add(new DBAttrInt(turnierIdStatic, turnierId));
                suchErgebnis = sucheInDB(dbCon, attrVec, "", getThisTableName());
                foreach (DataRow row in suchErgebnis.Rows)
                {
                    rueck = new Mannschaft(dbCon, suchErgebnis);
                    rsClose(suchErgebnis);
                }
                rsClose(suchErgebnis);

                return rueck;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Ids below 1 return null without running a query. Otherwise the first matching row is
        /// loaded, in the same way as getMannschaftByNameTagAndTurnierId.
        /// </summary>
        public static Mannschaft getMannschaftById(DBConnect dbCon, int mannschaftId)
        {
            if (mannschaftId < 1) { return null; }

            DataTable suchErgebnis;
            Mannschaft rueck = null;

            ArrayList attrVec = new ArrayList();
            attrVec.Add(new DBAttrInt(mannschaftIdStatic, mannschaftId));
            suchErgebnis = sucheInDB(dbCon, attrVec, "", getThisTableName());
            foreach (DataRow row in suchErgebnis.Rows)
            {
                rueck = new Mannschaft(dbCon, suchErgebnis);
                rsClose(suchErgebnis);
            }
            rsClose(suchErgebnis);

            return rueck;
        }

        /// <summary>
        /// Returns null when the name is empty, when turnierId is negative, or when a row with the
        /// same name, tag and tournament already exists. Otherwise it returns an object from the
        /// constructor that takes no connection.
        /// </summary>
        public static Mannschaft getNeueMannschaft(DBConnect dbCon, String bezeichnung, int tag, int turnierId)
        {
            if (turnierId >= 0 && !bezeichnung.Equals(""))
            {
                DataTable suchErgebnis;
                ArrayList attrVec = new ArrayList();

                attrVec.Add(new DBAttrString(bezeichnungStatic, bezeichnung));
                attrVec.Add(new DBAttrInt(tagStatic, tag));
                attrVec.Add(new DBAttrInt(turnierIdStatic, turnierId));

                suchErgebnis = sucheInDB(dbCon, attrVec, "", getThisTableName());
                if (suchErgebnis.Rows.Count > 0)
                {
                    rsClose(suchErgebnis);
                    return null;
                }
                rsClose(suchErgebnis);


                return new Mannschaft(bezeichnung, tag, turnierId);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an object with an empty name and tag and tournament 0, marked new like
        /// getNeueMannschaft's result, but built without a query or duplicate check.
        /// </summary>
        public static Mannschaft getLeereMannschaft()
        {
            return new Mannschaft("", 0, 0);
        }

    }
}
