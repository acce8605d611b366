/*
 * Maps rows of the table ttdisplayetiketten to Labels objects that describe a label sheet:
 * margins, label size and spacing as comma-decimal strings, row and column as integers, and a Y/N
 * last-used flag. Static DBAttrStatic descriptors hold each column's metadata, and every instance
 * wraps them in its own attribute objects, whose order getAttrVector fixes. Static finders build a
 * list of search attributes for SQLObjekt.sucheInDB and either return the raw DataTable or build a
 * Labels object from it. getNewLabel creates an unsaved object with a given Bezeichnung only when
 * no row with that Bezeichnung exists yet.
 */
using System;
using System.Data;
using DBFramework;

namespace AgilityDbBib
{
    /// <summary>
    /// Persistent label layout; the SQLObjekt base works through getTableName and getAttrVector.
    /// </summary>
    public class Labels : SQLObjekt
    {
        // statische Attribute fuer die Metadaten
        private static DBAttrStatic labelIdStatic     = new DBAttrStatic(true,  "labelid", "ID",              5);
        /// <summary>
        /// Column metadata shared by all instances; the first argument is true only for the labelid
        /// column.
        /// </summary>
        private static DBAttrStatic bezeichnungStatic = new DBAttrStatic(false, "bezeichnung", "Bezeichnung",40);
        private static DBAttrStatic topStatic         = new DBAttrStatic(false, "top", "Top Margin", 3);
        private static DBAttrStatic leftStatic        = new DBAttrStatic(false, "left", "Left Margin", 3);
        private static DBAttrStatic heightStatic      = new DBAttrStatic(false, "height", "Höhe", 3);
        private static DBAttrStatic widthStatic       = new DBAttrStatic(false, "width", "Breite", 3);
        private static DBAttrStatic dist_hStatic      = new DBAttrStatic(false, "disth", "Abstand horizontal", 3);
        private static DBAttrStatic dist_vStatic      = new DBAttrStatic(false, "distv", "Abstand vertikal", 3);
        private static DBAttrStatic rowStatic         = new DBAttrStatic(false, "row", "Zeile", 3);
        private static DBAttrStatic columnStatic      = new DBAttrStatic(false, "column", "Spalte", 3);
        private static DBAttrStatic lastUsedStatic    = new DBAttrStatic(false, "lastused", "Zuletzt verwendet", 3);
       
        // Referenzen auf Attribute
        private DBAttrInt labelIdAttr;
        /// <summary>
        /// Per-instance values; the geometry fields are strings in comma-decimal form such as
        /// "22,1", not numbers.
        /// </summary>
        private DBAttrStringMitDB bezeichnungAttr;
        private DBAttrStringMitDB topAttr;
        private DBAttrStringMitDB leftAttr;
        private DBAttrStringMitDB heightAttr;
        private DBAttrStringMitDB widthAttr;
        private DBAttrStringMitDB dist_hAttr;
        private DBAttrStringMitDB dist_vAttr;
        private DBAttrIntMitDB rowAttr;
        private DBAttrIntMitDB columnAttr;
        private DBAttrStringMitDB lastUsedAttr;

    // Konstruktor
    private Labels(DBConnect dbCon, DataTable suchErgebnis)
        {
            // Defaults are set first so every attribute exists before the loop below overwrites it
            // from the row.
            this.labelIdAttr = new DBAttrInt(labelIdStatic, 0);
            this.bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
            this.topAttr = new DBAttrStringMitDB(topStatic, "10,0");
            this.leftAttr = new DBAttrStringMitDB(leftStatic, "10,0");
            this.heightAttr = new DBAttrStringMitDB(heightStatic, "22,1");
            this.widthAttr = new DBAttrStringMitDB(widthStatic, "35,0");
            this.dist_hAttr = new DBAttrStringMitDB(dist_hStatic, "0,2");
            this.dist_vAttr = new DBAttrStringMitDB(dist_vStatic, "0,2");
            this.rowAttr = new DBAttrIntMitDB(rowStatic, 1);
            this.columnAttr = new DBAttrIntMitDB(columnStatic, 1);
            this.lastUsedAttr = new DBAttrStringMitDB(lastUsedStatic, "N");
            
            // Marks the object as coming from the database before its values are loaded.
            base.statusInitAusDB();

            // The attribute order in getAttrVector decides the load order here; an attribute
            // missing from that list keeps its default.
            System.Collections.ArrayList attrVector = this.getAttrVector();
            for (int i = 0; i < attrVector.Count; i++)
            {
                DBAttrBasis attrBasis = (DBAttrBasis)attrVector[i];
                var dt = suchErgebnis.Rows[0];
                var dc = suchErgebnis.Columns[attrBasis.getName()];
                // Only Rows[0] is read, by column name; an empty table or a missing column throws,
                // and a DBNull value turns into an empty string via ToString.
                string val = suchErgebnis.Rows[0][attrBasis.getName()].ToString();
                attrBasis.setValue(val);
            }

            // Runs only after all values are set, so the base class sees the loaded state.
            base.syncMitDBEinfuegenOK(dbCon);
        }

        // Konstruktor
        private Labels(string bez)
        {
            // Unlike the other constructors, the ID starts at -1 and the status is set to new;
            // used by getNewLabel and getLeeresLabel.
            this.labelIdAttr = new DBAttrInt(labelIdStatic, -1);
            this.bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, bez);
            this.topAttr = new DBAttrStringMitDB(topStatic, "10,0");
            this.leftAttr = new DBAttrStringMitDB(leftStatic, "10,0");
            this.heightAttr = new DBAttrStringMitDB(heightStatic, "22,1");
            this.widthAttr = new DBAttrStringMitDB(widthStatic, "35,0");
            this.dist_hAttr = new DBAttrStringMitDB(dist_hStatic, "0,2");
            this.dist_vAttr = new DBAttrStringMitDB(dist_vStatic, "0,2");
            this.rowAttr = new DBAttrIntMitDB(rowStatic, 1);
            this.columnAttr = new DBAttrIntMitDB(columnStatic, 1);
            this.lastUsedAttr = new DBAttrStringMitDB(lastUsedStatic, "N");
            
            // Marks the object as new, unlike the row constructor, which marks it as loaded.
            base.statusInitNeu();
        }

        // Konstruktor neues Objekt
        public Labels()
        {
            // The public constructor sets only defaults with ID 0 and calls no status method.
            this.labelIdAttr = new DBAttrInt(labelIdStatic, 0);
            this.bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
            this.topAttr = new DBAttrStringMitDB(topStatic, "10,0");
            this.leftAttr = new DBAttrStringMitDB(leftStatic, "10,0");
            this.heightAttr = new DBAttrStringMitDB(heightStatic, "22,1");
            this.widthAttr = new DBAttrStringMitDB(widthStatic, "35,0");
            this.dist_hAttr = new DBAttrStringMitDB(dist_hStatic, "0,2");
            this.dist_vAttr = new DBAttrStringMitDB(dist_vStatic, "0,2");
            this.rowAttr = new DBAttrIntMitDB(rowStatic, 1);
            this.columnAttr = new DBAttrIntMitDB(columnStatic, 1);
            this.lastUsedAttr = new DBAttrStringMitDB(lastUsedStatic, "N");
        }

        // gibt den TabellenNamen zurueck
        protected override string getTableName()
        {
            // Must stay equal to getThisTableName, which the static finders use.
            return "ttdisplayetiketten";
        }

        /// <summary>
        /// A new list is built on each call, in a fixed order that the row constructor walks; every
        /// attribute must be added here to be loaded.
        /// </summary>
        protected override System.Collections.ArrayList getAttrVector()
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            arrayList.Add(labelIdAttr);
            arrayList.Add(bezeichnungAttr);
            arrayList.Add(topAttr);
            arrayList.Add(leftAttr);
            arrayList.Add(heightAttr);
            arrayList.Add(widthAttr);
            arrayList.Add(dist_hAttr);
            arrayList.Add(dist_vAttr);
            arrayList.Add(rowAttr);
            arrayList.Add(columnAttr);
            arrayList.Add(lastUsedAttr);
            return arrayList;
        }
        
        /// <summary>
        /// Static copy of the table name, because the static methods cannot call the instance
        /// override getTableName.
        /// </summary>
        private static string getThisTableName()
        {
            return "ttdisplayetiketten";
        }

        public DBAttrInt getLabelIdAttr()
        {
            return labelIdAttr;
        }
 
        public DBAttrStringMitDB getBezeichnungAttr()
        {
            return bezeichnungAttr;
        }

        public DBAttrStringMitDB getTopAttr()
        {
            return topAttr;
        }

        public DBAttrStringMitDB getLeftAttr()
        {
            return leftAttr;
        }

        public DBAttrStringMitDB getWidthAttr()
        {
            return widthAttr;
        }

        public DBAttrStringMitDB getHeightAttr()
        {
            return heightAttr;
        }

        public DBAttrStringMitDB getDist_H_Attr()
        {
            return dist_hAttr;
        }
        
        public DBAttrStringMitDB getDist_V_Attr()
        {
            return dist_vAttr;
        }

        public DBAttrIntMitDB getRowAttr()
        {
            return rowAttr;
        }

        public DBAttrIntMitDB getColumnAttr()
        {
            return columnAttr;
        }

        public DBAttrStringMitDB getLastUsedAttr()
        {
            return lastUsedAttr;
        }

        /// <summary>
        /// Deletion is only delegated to the base status handling.
        /// </summary>
        public void loeschen()
        {
            base.statusLoeschen();
        }

        /// <summary>
        /// Rows whose labelid is not above 0 are skipped; a DBNull ID makes Convert.ToInt32 throw.
        /// </summary>
        public override System.Collections.ArrayList sucheInDB(DBConnect dbCon, System.Collections.ArrayList suchparameter)
        {
            DataTable suchErgebnis;
            System.Collections.ArrayList suchObjektVector = new System.Collections.ArrayList();
            suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "",
                "" + this.getTableName());
            foreach (DataRow dr in suchErgebnis.Rows)
            {
                if (Convert.ToInt32(dr[Labels.labelIdStatic.getName()]) > 0)
                {
                    // The constructor reads only Rows[0] of the table that einzelZeile returns for
                    // this row.
                    suchObjektVector.Add(new Labels(dbCon, einzelZeile(dr)));
                }
            }
            // Closed only after all rows are turned into objects.
            SQLObjekt.rsClose(suchErgebnis);
            return suchObjektVector;
        }

        public static DataTable getLabels(DBConnect dbCon)
        {
            DataTable dataTable;
            System.Collections.ArrayList suchparameter = new System.Collections.ArrayList();
            // Empty parameter list and no ORDER BY suffix, so no filter is passed to the search.
            dataTable = SQLObjekt.sucheInDB(dbCon, suchparameter, "", "" + getThisTableName());
            SQLObjekt.rsClose(dataTable);
            return dataTable;
        }

        public static Labels getLabelById(DBConnect dbCon, int labelId)
        {
            Labels labelObject = null;
            DataTable datatable;
            System.Collections.ArrayList suchparameter = new System.Collections.ArrayList();
            suchparameter.Add(new DBAttrInt(labelIdStatic, labelId));
            datatable = SQLObjekt.sucheInDB(dbCon, suchparameter, "", "" + getThisTableName());
            // The constructor always reads Rows[0] of the whole table, so with several matches the
            // result still reflects the first row; with none, null is returned.
            foreach (DataRow dr in datatable.Rows)
            {
                // The full search result is passed here, not a single row.
                labelObject = new Labels(dbCon, datatable);
                SQLObjekt.rsClose(datatable);
            }
            SQLObjekt.rsClose(datatable);
            return labelObject;
        }

        public static Labels getLabelByBezeichnung(DBConnect dbCon, string bezeichnung)
        {
            Labels labelObject = null;
            DataTable datatable;
            System.Collections.ArrayList suchparameter = new System.Collections.ArrayList();
            // Exact match on Bezeichnung; only the first matching row is used.
            suchparameter.Add(new DBAttrString(bezeichnungStatic, bezeichnung));
            datatable = SQLObjekt.sucheInDB(dbCon, suchparameter, "", "" + getThisTableName());
            foreach (DataRow dr in datatable.Rows)
            {
                labelObject = new Labels(dbCon, datatable);
                SQLObjekt.rsClose(datatable);
            }
            SQLObjekt.rsClose(datatable);
            return labelObject;
        }

        public static Labels getLastUsedLabel(DBConnect dbCon)
        {
            Labels labelObject = null;
            DataTable datatable;
            System.Collections.ArrayList suchparameter = new System.Collections.ArrayList();
            // Looks for the flag value "Y", while new objects default to "N".
            suchparameter.Add(new DBAttrString(lastUsedStatic, "Y"));
            datatable = SQLObjekt.sucheInDB(dbCon, suchparameter, "", "" + getThisTableName());
            foreach (DataRow dr in datatable.Rows)
            {
                labelObject = new Labels(dbCon, datatable);
                SQLObjekt.rsClose(datatable);
            }
            SQLObjekt.rsClose(datatable);
            return labelObject;
        }

        public static DataTable getLabelsByHeight(DBConnect dbCon, string height)
        {
            DataTable dataTable;
            DBAttrString dbAttrString;
            // Wrapping in % with LIKE turns the search into a substring match: height "22" becomes
            // "%22%", which matches "22,1" and also "122,0".
            string jockerPrefix = "%";
            string jockerPostfix = "%";
            System.Collections.ArrayList suchparameter = new System.Collections.ArrayList();
            dbAttrString = new DBAttrString(heightStatic, jockerPrefix + height + jockerPostfix);
            dbAttrString.setVergleichsOperator(DBAttrBasis.LIKE);
            suchparameter.Add(dbAttrString);
            // The suffix is added to the query as given, with its leading space.
            dataTable = SQLObjekt.sucheInDB(dbCon, suchparameter, " ORDER BY height", "" + getThisTableName());
            SQLObjekt.rsClose(dataTable);
            return dataTable;
        }

        public static DataTable getLabelsByWidth(DBConnect dbCon, string width)
        {
            DataTable dataTable;
            DBAttrString dbAttrString;
            string jockerPrefix = "%";
            string jockerPostfix = "%";
            System.Collections.ArrayList suchparameter = new System.Collections.ArrayList();
            // Same substring matching as getLabelsByHeight: width "35" becomes "%35%".
            dbAttrString = new DBAttrString(widthStatic, jockerPrefix + width + jockerPostfix);
            dbAttrString.setVergleichsOperator(DBAttrBasis.LIKE);
            suchparameter.Add(dbAttrString);
            dataTable = SQLObjekt.sucheInDB(dbCon, suchparameter, " ORDER BY width", "" + getThisTableName());
            SQLObjekt.rsClose(dataTable);
            return dataTable;
        }

        /// <summary>
        /// Returns null when the Bezeichnung already exists; for example, if "Standard" is in the
        /// table, getNewLabel(dbCon, "Standard") gives null and "Neu" gives an unsaved object with
        /// ID -1.
        /// </summary>
        public static Labels getNewLabel(DBConnect dbCon, string bezeichnung)
        {
            DataTable dataTable;
            System.Collections.ArrayList suchparameter = new System.Collections.ArrayList();
            suchparameter.Add(new DBAttrString(bezeichnungStatic, bezeichnung));
            dataTable = SQLObjekt.sucheInDB(dbCon, suchparameter, "", "" + getThisTableName());
            // Any count above zero counts as taken, so duplicate rows give the same result.
            if (dataTable.Rows.Count > 0)
            {
                SQLObjekt.rsClose(dataTable);
                return null;
            }
            SQLObjekt.rsClose(dataTable);
            return new Labels(bezeichnung);
        }

        /// <summary>
        /// Skips the uniqueness check and gives a new object with an empty Bezeichnung.
        /// </summary>
        public static Labels getLeeresLabel()
        {
            return new Labels("");
        }
    }
}
