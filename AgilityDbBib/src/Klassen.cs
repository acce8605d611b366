/*
 * Maps rows of the table ttdisplayklassen to Klassen objects on top of SQLObjekt. Each column is
 * held as an attribute object that pairs a shared static description with a value for one
 * instance. New, unsaved objects come from the public constructor, getLeereKlasse and
 * getNeueKlasse; loaded objects come from the DataTable constructor, which copies the first row of
 * a search result. The static lookups build a list of search attributes and pass it, together with
 * the table name, to the base sucheInDB, which returns a DataTable.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace AgilityDbBib
{
    public class Klassen : SQLObjekt
    {
        /// <summary>
        /// These static column descriptions are shared by every instance and by the static search
        /// methods. Of the seven, only klassenid is created with true as its first argument.
        /// </summary>
        private static DBAttrStatic klassenIdStatic = new DBAttrStatic(true, "klassenid", "Klassen-ID", 5);
        private static DBAttrStatic klassenNrStatic = new DBAttrStatic(false, "klassennr", "Klassen-Nr", 1);
        private static DBAttrStatic wkArtStatic = new DBAttrStatic(false, "wkart", "Wk-Art", 1);
        private static DBAttrStatic nameStatic = new DBAttrStatic(false, "name", "Name", 40);
        private static DBAttrStatic schulterStatic = new DBAttrStatic(false, "schulterhoehe", "Schulterhöhe", 10);
        private static DBAttrStatic huerdeStatic = new DBAttrStatic(false, "huerdenhoehe", "Hürdenhöhe", 10);
        private static DBAttrStatic turnierIdStatic = new DBAttrStatic(false, "turnierid", "TurnierId", 10);
        /// <summary>
        /// These hold the values for one instance. Only the id uses plain DBAttrInt; the other six
        /// use the MitDB variants.
        /// </summary>
        private DBAttrInt klassenIdAttr;
        private DBAttrIntMitDB klassenNrAttr;
        private DBAttrIntMitDB wkArtAttr;
        private DBAttrStringMitDB nameAttr;
        private DBAttrStringMitDB schulterAttr;
        private DBAttrStringMitDB huerdeAttr;
        private DBAttrIntMitDB turnierIdAttr;

        public Klassen()
        {
            // Defaults for a new record are id -1, Nr 0, Wk-Art 1, empty strings and tournament 0.
            // statusInitNeu then marks the object as new.
            this.klassenIdAttr = new DBAttrInt(Klassen.klassenIdStatic, -1);
            this.klassenNrAttr = new DBAttrIntMitDB(Klassen.klassenNrStatic, 0);
            this.wkArtAttr = new DBAttrIntMitDB(Klassen.wkArtStatic, 1);
            this.nameAttr = new DBAttrStringMitDB(Klassen.nameStatic, "");
            this.schulterAttr = new DBAttrStringMitDB(Klassen.schulterStatic, "");
            this.huerdeAttr = new DBAttrStringMitDB(Klassen.huerdeStatic, "");
            this.turnierIdAttr = new DBAttrIntMitDB(Klassen.turnierIdStatic, 0);
            statusInitNeu();
        }

        /// <summary>
        /// Loading constructor that reads only Rows[0]. Each attribute takes the column named by
        /// its getName as a string, so the table must have every column and at least one row, or
        /// the row index throws. syncMitDBEinfuegenOK runs only after all values have been set.
        /// </summary>
        private Klassen(DBConnect dbCon, DataTable suchErgebnis)
        {
            this.klassenIdAttr = new DBAttrInt(Klassen.klassenIdStatic, -1);
            this.klassenNrAttr = new DBAttrIntMitDB(Klassen.klassenNrStatic, 0);
            this.wkArtAttr = new DBAttrIntMitDB(Klassen.wkArtStatic, 1);
            this.nameAttr = new DBAttrStringMitDB(Klassen.nameStatic, "");
            this.schulterAttr = new DBAttrStringMitDB(Klassen.schulterStatic, "");
            this.huerdeAttr = new DBAttrStringMitDB(Klassen.huerdeStatic, "");
            this.turnierIdAttr = new DBAttrIntMitDB(Klassen.turnierIdStatic, 0);
            // The status is set to loaded before the values are copied in.
            statusInitAusDB();

            foreach (DBAttrBasis currDBAttr in this.getAttrVector())
            {
                String suchErgebnisStr = suchErgebnis.Rows[0][currDBAttr.getName()].ToString();
                currDBAttr.setValue(suchErgebnisStr);
            }
            syncMitDBEinfuegenOK(dbCon);
        }

        /// <summary>
        /// Unlike the public constructor, this one creates Wk-Art, name and tournament id after
        /// statusInitNeu, taking their values from the arguments. Nr, shoulder height and hurdle
        /// height keep their defaults.
        /// </summary>
        private Klassen(String bezeichnung, int artId, int turnierId)
        {
            this.klassenIdAttr = new DBAttrInt(Klassen.klassenIdStatic, -1);
            this.klassenNrAttr = new DBAttrIntMitDB(Klassen.klassenNrStatic, 0);
            this.schulterAttr = new DBAttrStringMitDB(Klassen.schulterStatic, "");
            this.huerdeAttr = new DBAttrStringMitDB(Klassen.huerdeStatic, "");
            statusInitNeu();
            this.wkArtAttr = new DBAttrIntMitDB(Klassen.wkArtStatic, artId);
            this.nameAttr = new DBAttrStringMitDB(Klassen.nameStatic, bezeichnung);
            this.turnierIdAttr = new DBAttrIntMitDB(Klassen.turnierIdStatic, turnierId);
        }

        protected override String getTableName()
        {
            return "ttdisplayklassen";
        }

        /// <summary>
        /// Builds a fresh list on each call, in column order; the loading constructor walks this
        /// list to fill every attribute.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            ArrayList retVec = new ArrayList();
            retVec.Add(this.klassenIdAttr);
            retVec.Add(this.klassenNrAttr);
            retVec.Add(this.wkArtAttr);
            retVec.Add(this.nameAttr);
            retVec.Add(this.schulterAttr);
            retVec.Add(this.huerdeAttr);
            retVec.Add(this.turnierIdAttr);
            return retVec;
        }

        /// <summary>
        /// A static copy of the table name, because the static lookups cannot call the instance
        /// method getTableName.
        /// </summary>
        private static String getThisTableName()
        {
            return "ttdisplayklassen";
        }

        public DBAttrInt getKlassenIdAttr()
        {
            return this.klassenIdAttr;
        }

        public DBAttrIntMitDB getKlassenNrAttr()
        {
            return this.klassenNrAttr;
        }

        public DBAttrIntMitDB getWkArtAttr()
        {
            return this.wkArtAttr;
        }

        public DBAttrStringMitDB getBezeichnungAttr()
        {
            return this.nameAttr;
        }

        public DBAttrStringMitDB getSchulterhoeheAttr()
        {
            return this.schulterAttr;
        }

        public DBAttrStringMitDB getHuerdenhoeheAttr()
        {
            return this.huerdeAttr;
        }

        /// <summary>
        /// Despite its name, this returns the tournament id attribute.
        /// </summary>
        public DBAttrIntMitDB turnierIdArtAttr()
        {
            return this.turnierIdAttr;
        }

        /// <summary>
        /// Deletion is only a status change passed to the base class.
        /// </summary>
        public void loeschen()
        {
            statusLoeschen();
        }

        /// <summary>
        /// Each result row whose klassenid is above 0 becomes one Klassen. einzelZeile(row) is
        /// handed to the loading constructor, which reads its first row. Rows with an id of 0 or
        /// less are skipped.
        /// </summary>
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            ArrayList retVec = new ArrayList();
            DataTable rs;
            rs = sucheInDB(dbCon, suchparameter, "", this.getTableName());

            foreach (DataRow row in rs.Rows)
            {
                if (Convert.ToInt32(row[Klassen.klassenIdStatic.getName()]) > 0)
                {
                    retVec.Add(new Klassen(dbCon, einzelZeile(row)));
                }
            }
            rsClose(rs);
            return retVec;
        }

        /// <summary>
        /// Appending % and using LIKE matches names that begin with className, so "A" matches "A1"
        /// and "Agility".
        /// </summary>
        public static DataTable getKlassenListeByName(DBConnect dbCon, String className, int wkArt, int turnierId)
        {
            ArrayList suchVec = new ArrayList();
            DataTable retVec;
            DBAttrString nameAttr = new DBAttrString(nameStatic, className + "%");
            nameAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            // The name filter is added only when turnierId > 0, and the Wk-Art filter only when
            // wkArt > -1. The tournament filter is always added. For ("Jump", -1, 0) the only
            // criterion is turnierid = 0.
            if (turnierId > 0)
            {
                suchVec.Add(nameAttr);
            }
            if (wkArt > -1)
            {
                suchVec.Add(new DBAttrInt(wkArtStatic, wkArt));
            }
            suchVec.Add(new DBAttrInt(Klassen.turnierIdStatic, turnierId));
            retVec = sucheInDB(dbCon, suchVec, " ORDER BY klassennr asc ", getThisTableName());
            rsClose(retVec);
            return retVec;
        }

        /// <summary>
        /// Returns every class of one tournament, sorted by klassennr in ascending order.
        /// </summary>
        public static DataTable getKlassenListeByTurnierId(DBConnect dbCon, int turnierId)
        {
            ArrayList suchVec = new ArrayList();
            DataTable retVec;
            suchVec.Add(new DBAttrInt(Klassen.turnierIdStatic, turnierId));
            retVec = sucheInDB(dbCon, suchVec, " ORDER BY klassennr asc ", getThisTableName());
            rsClose(retVec);
            return retVec;
        }

        public static Klassen getKlasseById(DBConnect dbCon, int klassenId)
        {
            // A negative id returns null without a query. An id of 0 is still searched.
            if (klassenId < 0)
            {
                return null;
            }
            DataTable rs;
            Klassen retVec = null;
            ArrayList suchVector = new ArrayList();
            suchVector.Add(new DBAttrInt(Klassen.klassenIdStatic, klassenId));
            rs = sucheInDB(dbCon, suchVector, "", getThisTableName());

            // When rows are found, the object is built from the whole table, so the first row
            // wins. With no rows the result stays null.
            foreach (DataRow row in rs.Rows)
            {
                retVec = new Klassen(dbCon, rs);
                rsClose(rs);
            }
            rsClose(rs);
            return retVec;
        }

        /// <summary>
        /// Uses an exact name match, not LIKE. Both a non-empty name and turnierId &gt;= 0 are
        /// required, while wkArt is used as given, even when negative.
        /// </summary>
        public static Klassen getKlasseByName(DBConnect dbCon, String className, int wkArt, int turnierId)
        {
            if ((!(className == null)) && (!className.Equals(""))
                 && turnierId >= 0)
            {
                Klassen retVec = null;
                ArrayList suchVector = new ArrayList();
                suchVector.Add(new DBAttrString(Klassen.nameStatic, className));
                suchVector.Add(new DBAttrInt(Klassen.wkArtStatic, wkArt));
                suchVector.Add(new DBAttrInt(Klassen.turnierIdStatic, turnierId));

                DataTable rs = sucheInDB(dbCon, suchVector, "", getThisTableName());

                foreach (DataRow row in rs.Rows)
                {
                    retVec = new Klassen(dbCon, rs);
                    rsClose(rs);
                }
                rsClose(rs);
                return retVec;
            }
            return null;
        }

        public static Klassen getKlasseByKlassenNr(DBConnect dbCon, int classNr, int wkArt, int turnierId)
        {
            // A zero argument drops its criterion: classNr 0, wkArt <= 0 and turnierId 0 each add
            // nothing. For (3, 0, 7) the search is klassennr = 3 and turnierid = 7 with any
            // Wk-Art.
            if (classNr >= 0 && turnierId >= 0)
            {
                Klassen retVec = null;
                ArrayList suchVector = new ArrayList();
                if (classNr > 0)
                {
                    suchVector.Add(new DBAttrInt(Klassen.klassenNrStatic, classNr));
                }
                if (wkArt > 0)
                {
                    suchVector.Add(new DBAttrInt(Klassen.wkArtStatic, wkArt));
                }
                if (turnierId > 0)
                {
                    suchVector.Add(new DBAttrInt(Klassen.turnierIdStatic, turnierId));
                }
                DataTable rs = sucheInDB(dbCon, suchVector, "", getThisTableName());

                // As in the other single lookups, the object comes from the first matching row.
                foreach (DataRow row in rs.Rows)
                {
                    retVec = new Klassen(dbCon, rs);
                    rsClose(rs);
                }
                rsClose(rs);
                return retVec;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the name is null or empty, when wkArt is negative, or when a row with
        /// the same name, Wk-Art and tournament already exists.
        /// </summary>
        public static Klassen getNeueKlasse(DBConnect dbCon, String className, int wkArt, int turnierId)
        {
            if ((!(className == null)) && !className.Equals("") && wkArt >= 0)
            {
                ArrayList suchVector = new ArrayList();
                suchVector.Add(new DBAttrString(Klassen.nameStatic, className));
                suchVector.Add(new DBAttrInt(Klassen.wkArtStatic, wkArt));
                suchVector.Add(new DBAttrInt(Klassen.turnierIdStatic, turnierId));

                DataTable rs = sucheInDB(dbCon, suchVector, "", getThisTableName());
                if (rs.Rows.Count > 0)
                {
                    rsClose(rs);
                    return null;
                }
                rsClose(rs);
                // The returned object is only marked as new; nothing is written to the table here.
                return new Klassen(className, wkArt, turnierId);
            }
            return null;
        }

        public static Klassen getLeereKlasse()
        {
            // Gives an empty name, Wk-Art 0 and tournament 0. This differs from the public
            // constructor, whose Wk-Art default is 1.
            return new Klassen("", 0, 0);
        }
    }
}
