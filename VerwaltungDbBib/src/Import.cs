/*
 * Maps rows of the importfields table to Import objects with five attributes, and offers static
 * lookups over that table. Each lookup builds a list of attribute objects as search parameters and
 * passes it with the table name to the inherited SQLObjekt.sucheInDB. The result is either
 * returned as a DataTable or turned into an Import by the DataTable constructor, which reads the
 * first row. That constructor fills the attributes in getAttrVector order between statusInitAusDB
 * and syncMitDBEinfuegenOK, while the other two constructors call statusInitNeu.
 * getNeuesImportField checks the field, database and table combination before it hands out a new
 * object.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace VerwaltungDbBib
{
	/// <summary>
	/// Each instance owns its five attribute objects. The static descriptors below are shared by
	/// all instances and by the static query methods, which build their search parameters from
	/// them.
	/// </summary>
	public class Import : SQLObjekt
	{
        private DBAttrInt fieldIdAttr;
        private DBAttrStringMitDB fieldNameAttr;
        private DBAttrStringMitDB extFieldNameAttr;
        private DBAttrStringMitDB dbNameAttr;
        private DBAttrStringMitDB tabelleAttr;

        /// <summary>
        /// Of the five descriptors only this one is created with true as its first argument. Its
        /// getName() value is also the column the sucheInDB override reads to drop rows whose id is
        /// not above zero.
        /// </summary>
        private static DBAttrStatic fieldIdStatic = new DBAttrStatic(true, "id", "Field-ID",   5);
        private static DBAttrStatic fieldNameStatic = new DBAttrStatic(false,"fieldname", "FeldName", 40);
        private static DBAttrStatic extFieldNameStatic = new DBAttrStatic(false, "extfieldname", "Extern FeldName", 40);
        private static DBAttrStatic dbNameStatic = new DBAttrStatic(false, "db", "DB-Name", 30);
        private static DBAttrStatic tabelleStatic = new DBAttrStatic(false, "tablename", "Tabellenname", 30);

        public Import(DBConnect dbCon, DataTable suchErgebnis)
        {
            // Defaults come first, id -1 and empty strings, so every field is non-null before the
            // loop below calls setValue on it.
            fieldIdAttr = new DBAttrInt(fieldIdStatic, -1);
            fieldNameAttr = new DBAttrStringMitDB(fieldNameStatic, "");
            extFieldNameAttr = new DBAttrStringMitDB(extFieldNameStatic, "");
            dbNameAttr = new DBAttrStringMitDB(dbNameStatic, "");
            tabelleAttr = new DBAttrStringMitDB(tabelleStatic, "");

            // statusInitAusDB runs before the values are copied, and syncMitDBEinfuegenOK runs
            // after the loop; keep that order when adding steps.
            statusInitAusDB();
            // getAttrVector builds a new list on each call, but its elements are the fields
            // themselves, so setValue here updates fieldIdAttr and the rest. Only Rows[0] is read:
            // a table with no rows makes the indexer throw, and so does a column missing for an
            // attribute name.
            for (int i = 0; i < getAttrVector().Count; i++)
            {
                DBAttrBasis attr = (DBAttrBasis)getAttrVector()[i];
                DataColumn col = suchErgebnis.Columns[attr.getName()];
                // A NULL column yields DBNull, whose ToString() is the empty string, so setValue
                // receives "" for it.
                string wert = suchErgebnis.Rows[0][attr.getName()].ToString();
                attr.setValue(wert);
            }

            syncMitDBEinfuegenOK(dbCon);
        }
        public Import(string fieldName, string db, string tabelle)
        {
            fieldIdAttr = new DBAttrInt(fieldIdStatic, -1);
            fieldNameAttr = new DBAttrStringMitDB(fieldNameStatic, "");
            extFieldNameAttr = new DBAttrStringMitDB(extFieldNameStatic, "");
            dbNameAttr = new DBAttrStringMitDB(dbNameStatic, "");
            tabelleAttr = new DBAttrStringMitDB(tabelleStatic, "");

            statusInitNeu();
            // After statusInitNeu the three given values replace the attributes with new objects.
            // extFieldNameAttr keeps "" and fieldIdAttr keeps -1.
            fieldNameAttr = new DBAttrStringMitDB(fieldNameStatic, fieldName);
            dbNameAttr = new DBAttrStringMitDB(dbNameStatic, db);
            tabelleAttr = new DBAttrStringMitDB(tabelleStatic, tabelle);
        }
        public Import()
        {
            fieldIdAttr = new DBAttrInt(fieldIdStatic, -1);
            fieldNameAttr = new DBAttrStringMitDB(fieldNameStatic, "");
            extFieldNameAttr = new DBAttrStringMitDB(extFieldNameStatic, "");
            dbNameAttr = new DBAttrStringMitDB(dbNameStatic, "");
            tabelleAttr = new DBAttrStringMitDB(tabelleStatic, "");

            statusInitNeu();
        }

        /// <summary>
        /// Must return the same name as getThisTableName, which the static methods use because they
        /// have no instance to call this override on.
        /// </summary>
        protected override string getTableName()
        {
            return "importfields";
        }

        /// <summary>
        /// This order is the order in which the DataTable constructor copies columns. An attribute
        /// left out of this list is never read from a row.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            ArrayList attrVec = new ArrayList();
            attrVec.Add(fieldIdAttr);
            attrVec.Add(fieldNameAttr);
            attrVec.Add(extFieldNameAttr);
            attrVec.Add(dbNameAttr);
            attrVec.Add(tabelleAttr);
            return attrVec;
        }

        private static string getThisTableName()
        {
            return "importfields";
        }

        public DBAttrInt getFieldIdAttr()
        {
            return this.fieldIdAttr;
        }
        public DBAttrStringMitDB getFieldNameAttr()
        {
            return this.fieldNameAttr;
        }
        public DBAttrStringMitDB getExtFieldNameAttr()
        {
            return this.extFieldNameAttr;
        }
        public DBAttrStringMitDB getDbNameAttr()
        {
            return this.dbNameAttr;
        }
        public DBAttrStringMitDB getTabelleAttr()
        {
            return this.tabelleAttr;
        }

        public void loeschen()
        {
            statusLoeschen();
        }


        // Statische Methoden für DB-Abfragen

        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            // An empty string adds no ORDER BY. Rows whose id converts to 0 or less are skipped,
            // and a NULL id makes Convert.ToInt32 throw. The constructor reads only Rows[0] of the
            // table it gets, so each row is passed on through einzelZeile(row) rather than as rs.
            DataTable rs = SQLObjekt.sucheInDB(dbCon, suchparameter, "", this.getTableName());
            ArrayList result = new ArrayList();
            foreach (DataRow row in rs.Rows)
            {
                if (Convert.ToInt32(row[fieldIdStatic.getName()]) > 0)
                {
                    result.Add(new Import(dbCon, einzelZeile(row)));
                }
            }
            rsClose(rs);
            return result;
        }
        /// <summary>
        /// Returns the raw table of rows whose field name starts with fieldName. For example "Pre"
        /// becomes the LIKE pattern "Pre%", and an empty fieldName gives "%". A null orderStr
        /// throws on Equals.
        /// </summary>
        public static DataTable getAllImportFieldsByName(DBConnect dbCon, string fieldName, string orderStr)
        {
            string order = "";
            // Only an order string accepted by istGueltigeSortierung reaches the ORDER BY text. An
            // empty or rejected one falls back to "id asc".
            if (orderStr.Equals("") || !istGueltigeSortierung(orderStr))
            {
                order = "id asc";
            }
            else
            {
                order = orderStr;
            }
            ArrayList paras = new ArrayList();
            DBAttrString fnAttr = new DBAttrString(fieldNameStatic, fieldName + "%");
            fnAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            paras.Add(fnAttr);
            DataTable rs = SQLObjekt.sucheInDB(dbCon, paras, " ORDER BY " + order + " ", getThisTableName());

            rsClose(rs);
            return rs;
        }
        /// <summary>
        /// Accepts a comma-separated list of items. Each item is one of the five descriptor names,
        /// compared ignoring case, optionally followed by asc or desc. "x desc, y" passes when x
        /// and y are such names. "x up" fails on the direction, "x asc y" fails with three words,
        /// and "x,,y" fails because the empty middle item has no words.
        /// </summary>
        private static bool istGueltigeSortierung(string orderStr)
        {
            string[] spalten = { fieldIdStatic.getName(), fieldNameStatic.getName(), extFieldNameStatic.getName(), dbNameStatic.getName(), tabelleStatic.getName() };
            foreach (string teil in orderStr.Split(','))
            {
                string[] worte = teil.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (worte.Length < 1 || worte.Length > 2)
                    return false;
                if (!Array.Exists(spalten, s => string.Equals(s, worte[0], StringComparison.OrdinalIgnoreCase)))
                    return false;
                if (worte.Length == 2
                    && !string.Equals(worte[1], "asc", StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(worte[1], "desc", StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }
        public static Import getImportFieldById(DBConnect dbCon, int fieldId)
        {
            // A negative id returns null without a query; 0 is still searched.
            if (fieldId < 0)
                return null;
            Import imp = null;
            ArrayList paras = new ArrayList();
            paras.Add(new DBAttrInt(fieldIdStatic, fieldId));
            DataTable rs = SQLObjekt.sucheInDB(dbCon, paras, "", getThisTableName());

            // imp stays null when nothing matches. Otherwise it is built from Rows[0] of rs, so
            // with several matches the first row wins.
            foreach (DataRow row in rs.Rows)
            {
                imp = new Import(dbCon, rs);
                rsClose(rs);
            }

            rsClose(rs);
            return imp;
        }
        public static Import getImportFieldByName(DBConnect dbCon, string fieldName)
        {
            // An empty name returns null without a query, and a null name throws on Equals. Unlike
            // getAllImportFieldsByName, no LIKE operator is set and no % is appended.
            if (!fieldName.Equals(""))
            {
                Import imp = null;
                ArrayList paras = new ArrayList();
                paras.Add(new DBAttrString(fieldNameStatic, fieldName));
                DataTable rs = SQLObjekt.sucheInDB(dbCon, paras, "", getThisTableName());

                foreach (DataRow row in rs.Rows)
                {
                    imp = new Import(dbCon, rs);
                    rsClose(rs);
                }
                rsClose(rs);
                return imp;
            }
            return null;
        }
        public static Import getImportFieldByExtName(DBConnect dbCon, string fieldName)
        {
            // Works like getImportFieldByName, but the condition uses the external field name
            // descriptor.
            if (!fieldName.Equals(""))
            {
                Import imp = null;
                ArrayList paras = new ArrayList();
                paras.Add(new DBAttrString(extFieldNameStatic, fieldName));
                DataTable rs = SQLObjekt.sucheInDB(dbCon, paras, "", getThisTableName());

                foreach (DataRow row in rs.Rows)
                {
                    imp = new Import(dbCon, rs);
                    rsClose(rs);
                }
                rsClose(rs);
                return imp;
            }
            return null;
        }
        public static Import getNeuesImportField(DBConnect dbCon, string fieldName, string dbName, string tabelle)
        {
            // All three values form the search, so the same field name under another database or
            // table does not count as existing. ("f","d1","t") is refused while that triple is
            // stored, but ("f","d2","t") still yields a new object.
            if (!fieldName.Equals(""))
            {
                ArrayList paras = new ArrayList();
                paras.Add(new DBAttrString(fieldNameStatic, fieldName));
                paras.Add(new DBAttrString(dbNameStatic, dbName));
                paras.Add(new DBAttrString(tabelleStatic, tabelle));
                DataTable rs = SQLObjekt.sucheInDB(dbCon, paras, "", getThisTableName());
                if (rs.Rows.Count > 0)
                {
                    // wenn der Datensatz schon vorhanden ist wird null übergeben, somit wird er nicht neu angelegt
                    // der Datensatz könnte hier Gelöscht werden aber Absicherung für vorhandene Nachmeldungen
                    rsClose(rs);
                    return null;
                }
                rsClose(rs);
                // Only builds the object through the three-string constructor; nothing in this
                // method writes it to the table.
                return new Import(fieldName, dbName, tabelle);
            }
            return null;
        }

        /// <summary>
        /// Builds an Import with empty field, database and table names without any query, unlike
        /// getNeuesImportField, which returns null for an empty name.
        /// </summary>
        public static Import getLeeresImportField()
        {
            string emp = "";
            return new Import(emp, emp, emp);
        }
	}
}
