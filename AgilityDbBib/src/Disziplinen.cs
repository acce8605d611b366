/*
 * Maps rows of the table ttdisplaydisziplinen to Disziplinen objects built on the SQLObjekt base
 * from DBFramework. Each column is held in an attribute object created from a shared static
 * DBAttrStatic descriptor, and getAttrVector gives the base class the full attribute list, which
 * the row constructor walks to fill values by column name. The static finders build a list of
 * search attributes and run the base sucheInDB with an optional ORDER BY clause. They then either
 * return the raw DataTable or turn a matching row into an object. Objects read from the database
 * start through statusInitAusDB, while objects made in code start through statusInitNeu.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace AgilityDbBib
{
    public class Disziplinen : SQLObjekt
    {
        /// <summary>
        /// disziplinIdAttr is the only attribute typed DBAttrInt rather than a MitDB variant; every
        /// constructor starts it at -1.
        /// </summary>
        private DBAttrInt disziplinIdAttr;
        private DBAttrIntMitDB disziplinNrAttr;
        private DBAttrStringMitDB kuerzelAttr;
        private DBAttrIntMitDB wkArtAttr;
        private DBAttrStringMitDB nameAttr;
        private DBAttrIntMitDB mitNoteAttr;
        private DBAttrIntMitDB punkteIdAttr;
        private DBAttrIntMitDB mitFaktorAttr;
        private DBAttrRealMitDB faktorAttr;
        private DBAttrIntMitDB punkteTypIdAttr;
        private DBAttrRealMitDB minMSecAttr;
        private DBAttrIntMitDB fixedAttr;
        private DBAttrIntMitDB dynamischAttr;
        private DBAttrIntMitDB turnierIdAttr;

        /// <summary>
        /// Static descriptors shared by all instances carry the column name and display label, and
        /// only disziplinid passes true as the first argument. The static finders build their
        /// search parameters from these same descriptors, so a column name here governs both
        /// loading a row and filtering a search.
        /// </summary>
        private static DBAttrStatic disziplinIdStatic = new DBAttrStatic(true, "disziplinid", "Disziplin-ID", 5);
        private static DBAttrStatic disziplinNrStatic = new DBAttrStatic(false, "disziplinnr", "Disziplin-Nr", 5);
        private static DBAttrStatic kuerzelStatic = new DBAttrStatic(false, "kuerzel", "Kürzel", 1);
        private static DBAttrStatic wkArtStatic = new DBAttrStatic(false, "wkart", "Agility/THS", 1);
        private static DBAttrStatic nameStatic = new DBAttrStatic(false, "name", "Disziplin", 40);
        private static DBAttrStatic mitNoteStatic = new DBAttrStatic(false, "mitnote", "mit Note", 1);
        private static DBAttrStatic punkteIdStatic = new DBAttrStatic(false, "punktelauf", "PunkteModus", 1);
        private static DBAttrStatic mitFaktorStatic = new DBAttrStatic(false, "mitfaktor", "mit Faktor", 1);
        private static DBAttrStatic faktorStatic = new DBAttrStatic(false, "faktor", "Faktor", 5);
        private static DBAttrStatic punkteTypIdStatic = new DBAttrStatic(false, "punktetypid", "Punkte-Typ", 5);
        private static DBAttrStatic minMSecStatic = new DBAttrStatic(false, "minmsec", "min. m/sec", 5);
        private static DBAttrStatic fixedStatic = new DBAttrStatic(false, "fixed", "Fixiert", 1);
        private static DBAttrStatic dynamischStatic = new DBAttrStatic(false, "dynamisch", "Dynamisch", 1);
        private static DBAttrStatic turnierIdStatic = new DBAttrStatic(false, "turnierid", "Turnier-ID", 1);

        /// <summary>
        /// Always reads Rows[0], so an empty table throws IndexOutOfRangeException. The finders
        /// only call it inside a loop over the rows, so the table is never empty when it runs.
        /// </summary>
        private Disziplinen(DBConnect dbCon, DataTable suchErgebnis)
            : this(dbCon, suchErgebnis.Rows[0])
        {
        }

        private Disziplinen(DBConnect dbCon, DataRow zeile)
        {
            // These defaults are only placeholders, because getAttrVector lists all fourteen
            // attributes and the loop below overwrites every one from the row.
            disziplinIdAttr = new DBAttrInt(disziplinIdStatic, -1);
            disziplinNrAttr = new DBAttrIntMitDB(disziplinNrStatic, 0);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            kuerzelAttr = new DBAttrStringMitDB(kuerzelStatic, " ");
            wkArtAttr = new DBAttrIntMitDB(wkArtStatic, 1);
            nameAttr = new DBAttrStringMitDB(nameStatic, "");
            mitNoteAttr = new DBAttrIntMitDB(mitNoteStatic, 0);
            punkteIdAttr = new DBAttrIntMitDB(punkteIdStatic, 0);
            punkteTypIdAttr = new DBAttrIntMitDB(punkteTypIdStatic, 0);
            mitFaktorAttr = new DBAttrIntMitDB(mitFaktorStatic, 0);
            faktorAttr = new DBAttrRealMitDB(faktorStatic, 0f);
            minMSecAttr = new DBAttrRealMitDB(minMSecStatic, 0f);
            dynamischAttr = new DBAttrIntMitDB(dynamischStatic, 0);
            fixedAttr = new DBAttrIntMitDB(fixedStatic, 0);

            // Called after every attribute exists and before the values are set.
            statusInitAusDB();

            foreach (DBAttrBasis attr in getAttrVector())
            {
                // Looks the field up by the attribute's column name, so a result set without that
                // column throws ArgumentException. A DBNull field becomes an empty string through
                // ToString before setValue receives it.
                string feldinhalt = zeile[attr.getName()].ToString();
                attr.setValue(feldinhalt);
            }
            // Runs only after all columns are copied, so the base sees the fully loaded values.
            syncMitDBEinfuegenOK(dbCon);
        }
		
        /// <summary>
        /// Ten attributes get defaults before statusInitNeu, and the four passed values are created
        /// only after it. Every field must still be assigned before getAttrVector is used, because
        /// that method adds each field to its list.
        /// </summary>
        private Disziplinen(string name, string kuerzel, int wkArt, int turnierId)
        {
            disziplinIdAttr = new DBAttrInt(disziplinIdStatic, -1);
            disziplinNrAttr = new DBAttrIntMitDB(disziplinNrStatic, 0);
            mitNoteAttr = new DBAttrIntMitDB(mitNoteStatic, 0);
            punkteIdAttr = new DBAttrIntMitDB(punkteIdStatic, 0);
            punkteTypIdAttr = new DBAttrIntMitDB(punkteTypIdStatic, 0);
            mitFaktorAttr = new DBAttrIntMitDB(mitFaktorStatic, 0);
            faktorAttr = new DBAttrRealMitDB(faktorStatic, 0f);
            minMSecAttr = new DBAttrRealMitDB(minMSecStatic, 0f);
            dynamischAttr = new DBAttrIntMitDB(dynamischStatic, 0);
            fixedAttr = new DBAttrIntMitDB(fixedStatic, 0);
            statusInitNeu();

            kuerzelAttr = new DBAttrStringMitDB(kuerzelStatic, kuerzel);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, turnierId);
            wkArtAttr = new DBAttrIntMitDB(wkArtStatic, wkArt);
            nameAttr = new DBAttrStringMitDB(nameStatic, name);
        }
		
        /// <summary>
        /// Gives an unsaved, empty object with the same defaults as the row constructor: wkArt 1,
        /// kuerzel a single space and id -1.
        /// </summary>
        public Disziplinen()
        {
            disziplinIdAttr = new DBAttrInt(disziplinIdStatic, -1);
            disziplinNrAttr = new DBAttrIntMitDB(disziplinNrStatic, 0);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            kuerzelAttr = new DBAttrStringMitDB(kuerzelStatic, " ");
            wkArtAttr = new DBAttrIntMitDB(wkArtStatic, 1);
            nameAttr = new DBAttrStringMitDB(nameStatic, "");
            mitNoteAttr = new DBAttrIntMitDB(mitNoteStatic, 0);
            punkteIdAttr = new DBAttrIntMitDB(punkteIdStatic, 0);
            punkteTypIdAttr = new DBAttrIntMitDB(punkteTypIdStatic, 0);
            mitFaktorAttr = new DBAttrIntMitDB(mitFaktorStatic, 0);
            faktorAttr = new DBAttrRealMitDB(faktorStatic, 0f);
            minMSecAttr = new DBAttrRealMitDB(minMSecStatic, 0f);
            dynamischAttr = new DBAttrIntMitDB(dynamischStatic, 0);
            fixedAttr = new DBAttrIntMitDB(fixedStatic, 0);
            statusInitNeu();
        }
        /// <summary>
        /// Returns the same literal as getThisTableName, which the static finders use, so both must
        /// be changed together.
        /// </summary>
        protected override String getTableName()
        {
            return "ttdisplaydisziplinen";
        }
        /// <summary>
        /// Builds a new list on each call. An attribute left out of this list is neither filled by
        /// the row constructor nor seen by the base class.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            ArrayList tempvec = new ArrayList();
            tempvec.Add(disziplinIdAttr);
            tempvec.Add(disziplinNrAttr);
            tempvec.Add(kuerzelAttr);
            tempvec.Add(nameAttr);
            tempvec.Add(wkArtAttr);
            tempvec.Add(mitNoteAttr);
            tempvec.Add(punkteIdAttr);
            tempvec.Add(mitFaktorAttr);
            tempvec.Add(faktorAttr);
            tempvec.Add(minMSecAttr);
            tempvec.Add(punkteTypIdAttr);

            tempvec.Add(fixedAttr);
            tempvec.Add(dynamischAttr);
            tempvec.Add(turnierIdAttr);
            return tempvec;
        }

        private static String getThisTableName()
        {
            return "ttdisplaydisziplinen";
        }

        public DBAttrInt getDisziplinIdAttr()
        {
            return disziplinIdAttr;
        }

        public DBAttrIntMitDB getDisziplinNrAttr()
        {
            return disziplinNrAttr;
        }

        public DBAttrStringMitDB getKuerzelAttr()
        {
            return kuerzelAttr;
        }

        public DBAttrIntMitDB getWkArtAttr()
        {
            return wkArtAttr;
        }

        public DBAttrStringMitDB getNameAttr()
        {
            return nameAttr;
        }

        public DBAttrIntMitDB getMitNoteAttr()
        {
            return mitNoteAttr;
        }

        public DBAttrIntMitDB getPunkteIdAttr()
        {
            return punkteIdAttr;
        }

        public DBAttrIntMitDB getMitFaktorAttr()
        {
            return mitFaktorAttr;
        }

        public DBAttrRealMitDB getFaktorAttr()
        {
            return faktorAttr;
        }

        public DBAttrIntMitDB getPunkteTypIdAttr()
        {
            return punkteTypIdAttr;
        }

        public DBAttrRealMitDB getMinMSecAttr()
        {
            return minMSecAttr;
        }

        public DBAttrIntMitDB getFixedAttr()
        {
            return fixedAttr;
        }

        public DBAttrIntMitDB getDynamischAttr()
        {
            return dynamischAttr;
        }

        public DBAttrIntMitDB getTurnierIdAttr()
        {
            return turnierIdAttr;
        }

        /// <summary>
        /// Delegates to the base statusLoeschen; no database call is made here.
        /// </summary>
        public void loeschen()
        {
            statusLoeschen();
        }
        /// <summary>
        /// Runs the base search with no ORDER BY clause and turns each row into an object. Rows
        /// whose disziplinid is 0 or negative are skipped. For example, rows with ids 0, 3 and 7
        /// yield two objects.
        /// </summary>
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            ArrayList klassen = new ArrayList();
            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getTableName());
            foreach (DataRow dr in suchErgebnis.Rows)
            {
                if (Convert.ToInt32(dr[disziplinIdStatic.getName()]) > 0)
                {
                    klassen.Add(new Disziplinen(dbCon, dr));
                }
            }
            rsClose(suchErgebnis);
            return klassen;
        }
        /// <summary>
        /// wkArt -1 and turnierId 0 both mean "no filter" here. For example, ("A", -1, 0) returns
        /// every row whose kuerzel starts with A, across all turniere.
        /// </summary>
        public static DataTable getDisziplinListeByKuerzel(DBConnect dbCon, String kuerzel, int wkArt, int turnierId)
        {
            ArrayList suchparameter = new ArrayList();
            // Appending % makes this a prefix match: "A" matches "A" and "AB". An empty or null
            // kuerzel yields just "%", which matches every kuerzel.
            DBAttrString tempAttr = new DBAttrString(kuerzelStatic, kuerzel + "%");

            tempAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            suchparameter.Add(tempAttr);
            if (turnierId > 0)
            {
                suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));
            }
            if (wkArt > -1)
            {
                suchparameter.Add(new DBAttrInt(wkArtStatic, wkArt));
            }

            // Rows with a higher fixed value come first, and within equal fixed values rows are
            // ordered by ascending id. The table is returned after rsClose.
            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, " ORDER BY fixed desc, disziplinid asc ", getThisTableName());

            rsClose(suchErgebnis);
            return suchErgebnis;
        }

        /// <summary>
        /// Same filters and ordering as getDisziplinListeByKuerzel, but the prefix match is on the
        /// name column.
        /// </summary>
        public static DataTable getDisziplinListeByName(DBConnect dbCon, String disziplinName, int wkArt, int turnierId)
        {
            ArrayList suchparameter = new ArrayList();
            DBAttrString tempAttr = new DBAttrString(nameStatic, disziplinName + "%");

            tempAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            suchparameter.Add(tempAttr);
            if (turnierId > 0)
            {
                suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));
            }
            if (wkArt > -1)
            {
                suchparameter.Add(new DBAttrInt(wkArtStatic, wkArt));
            }

            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, " ORDER BY fixed desc, disziplinid asc ", getThisTableName());

            rsClose(suchErgebnis);
            return suchErgebnis;
        }


        /// <summary>
        /// Unlike the list search, this is an exact match on kuerzel. turnierId 0 is accepted and
        /// filtered as an equality, not ignored. A null or empty kuerzel, or a negative turnierId,
        /// returns null without querying.
        /// </summary>
        public static Disziplinen getDisziplinByKuerzel(DBConnect dbCon, String kuerzel, int wkArt, int turnierId)
        {
            if ((kuerzel != null) && (!kuerzel.Equals("")) && (turnierId >= 0))
            {
                DataTable dt;
                ArrayList suchparameter;
                Disziplinen disziplin = null;

                suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrString(kuerzelStatic, kuerzel));
                suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));
                if (wkArt > -1)
                {
                    suchparameter.Add(new DBAttrInt(wkArtStatic, wkArt));
                }

                dt = sucheInDB(dbCon, suchparameter, "", getThisTableName());

                // Each pass builds the object from the table's first row, so with several matches
                // the result comes from the first row. With no rows the loop is skipped and null
                // is returned.
                foreach (DataRow dr in dt.Rows)
                {
                    disziplin = new Disziplinen(dbCon, dt);
                    rsClose(dt);
                }
                rsClose(dt);
                return disziplin;
            }
            return null;
        }

        /// <summary>
        /// Any turnierId of 0 or more filters by equality, so 0 returns only rows stored with
        /// turnierid 0. Passing -1 returns the whole table, ordered by disziplinnr.
        /// </summary>
        public static DataTable getDisziplinListeByTurnierId(DBConnect dbCon, int turnierId)
        {
            DataTable dt;
            ArrayList suchparameter = new ArrayList();
            if (turnierId > -1)
            {
                suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));
            }

            dt = sucheInDB(dbCon, suchparameter, " ORDER BY disziplinnr ", getThisTableName());

            rsClose(dt);
            return dt;
        }

        /// <summary>
        /// A negative id returns null. Id 0 is still queried, although the instance sucheInDB would
        /// skip such a row.
        /// </summary>
        public static Disziplinen getDisziplinById(DBConnect dbCon, int disziplinId)
        {
            if (disziplinId >= 0)
            {
                DataTable dt;
                ArrayList suchparameter;
                Disziplinen disziplin = null;

                suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrInt(disziplinIdStatic, disziplinId));

                dt = sucheInDB(dbCon, suchparameter, "", getThisTableName());

                // With no matching row the result is null; otherwise the object is built from the
                // first row.
                foreach (DataRow dr in dt.Rows)
                {
                    disziplin = new Disziplinen(dbCon, dt);
                    rsClose(dt);
                }
                rsClose(dt);
                return disziplin;
            }
            return null;
        }

        public static Disziplinen getDisziplinByName(DBConnect dbCon, String disziplinName, int wkArt, int turnierId)
        {
            if ((disziplinName != null) && (!disziplinName.Equals("")) && (turnierId >= 0))
            {
                DataTable dt;
                ArrayList suchparameter;
                Disziplinen disziplin = null;

                suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrString(nameStatic, disziplinName));
                suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));
                if (wkArt > -1)
                {
                    suchparameter.Add(new DBAttrInt(wkArtStatic, wkArt));
                }

                dt = sucheInDB(dbCon, suchparameter, "", getThisTableName());

                foreach (DataRow dr in dt.Rows)
                {
                    disziplin = new Disziplinen(dbCon, dt);
                    rsClose(dt);
                }
                rsClose(dt);
                return disziplin;
            }
            return null;
        }


        /// <summary>
        /// Here turnierId must be at least 1, a stricter check than the other single-row finders,
        /// which accept 0.
        /// </summary>
        public static Disziplinen getDisziplinByDisziplinNr(DBConnect dbCon, int dszNr, int turnierId)
        {
            if (turnierId < 1)
            {
                return null;
            }
            DataTable dt;
            ArrayList suchparameter;
            Disziplinen disziplin = null;

            suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(disziplinNrStatic, dszNr));
            suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));

            dt = sucheInDB(dbCon, suchparameter, "", getThisTableName());

            // Returns null when no row has this disziplinnr within the turnier.
            foreach (DataRow dr in dt.Rows)
            {
                disziplin = new Disziplinen(dbCon, dt);
                rsClose(dt);
            }
            rsClose(dt);
            return disziplin;
        }


        /// <summary>
        /// Returns an unsaved object only when no row with the same name, wkArt, turnierId and, if
        /// given, kuerzel exists yet. If such a row exists, the result is null.
        /// </summary>
        public static Disziplinen getNeueDisziplin(DBConnect dbCon, String disziplinName, String kuerzel, int wkArt, int turnierId)
        {
            ArrayList suchparameter;
            DataTable dt;

            // A negative turnierId returns null before any query.
            if (turnierId < 0)
            {
                return null;
            }
            suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrString(nameStatic, disziplinName));
            // kuerzel must not be null, since Equals is called on it. An empty kuerzel drops it
            // from the check, so any existing row with the same name, wkArt and turnierId blocks
            // creation.
            if (!kuerzel.Equals(""))
            {
                suchparameter.Add(new DBAttrString(kuerzelStatic, kuerzel));
            }
            suchparameter.Add(new DBAttrInt(wkArtStatic, wkArt));
            suchparameter.Add(new DBAttrInt(turnierIdStatic, turnierId));

            dt = sucheInDB(dbCon, suchparameter, "", getThisTableName());

            // Any existing match, even one row, means null is returned instead of a duplicate.
            if (dt.Rows.Count > 0)
            {
                rsClose(dt);
                return null;
            }
            rsClose(dt);
            // The new object keeps disziplinId -1 and is not written here; it starts in the
            // statusInitNeu state.
            return new Disziplinen(disziplinName, kuerzel, wkArt, turnierId);
        }

        /// <summary>
        /// Unlike the public constructor, this gives wkArt 0 and an empty kuerzel rather than 1 and
        /// a single space.
        /// </summary>
        public static Disziplinen getLeereDisziplin()
        {
            return new Disziplinen("", "", 0, 0);
        }

    }
}
