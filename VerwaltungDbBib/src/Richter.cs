/*
 * Maps rows of the richter table to Richter objects with fourteen attributes and provides static
 * searches over that table. A search gathers attribute objects as parameters and runs them through
 * SQLObjekt.sucheInDB with the table name. It then either returns the DataTable or builds a
 * Richter from its first row. The DataTable constructor copies every attribute in getAttrVector
 * order between statusInitAusDB and syncMitDBEinfuegenOK, and the other two constructors call
 * statusInitNeu. Four static searches add deleted = 0 as a condition, while getDeletedRichter asks
 * for deleted = 1.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace VerwaltungDbBib
{
	/// <summary>
	/// Instances own their fourteen attribute objects. The static descriptors are shared with the
	/// static searches, which build their parameters from them.
	/// </summary>
	public class Richter : SQLObjekt
	{
        private DBAttrInt richterIdAttr;
        private DBAttrStringMitDB vornameAttr;
        private DBAttrStringMitDB nachnameAttr;
        private DBAttrStringMitDB strasseAttr;
        private DBAttrStringMitDB plzAttr;
        private DBAttrStringMitDB ortAttr;
        private DBAttrStringMitDB landAttr;
        /// <summary>
        /// international, deleted and lr are integer attributes. deleted and lr also serve as
        /// search conditions in the static methods below.
        /// </summary>
        private DBAttrIntMitDB internationalAttr;
        private DBAttrStringMitDB telefonAttr;
        private DBAttrStringMitDB faxAttr;
        private DBAttrStringMitDB emailAttr;
        private DBAttrStringMitDB mtglNrAttr;
        private DBAttrIntMitDB deletedAttr;
        private DBAttrIntMitDB lrAttr;

        /// <summary>
        /// Only the id descriptor is created with true as its first argument. Its getName() value
        /// is the column the sucheInDB override checks for ids above zero.
        /// </summary>
        private static DBAttrStatic richterIdStatic = new DBAttrStatic(true, "richterid", "ID", 5);
        private static DBAttrStatic vornameStatic = new DBAttrStatic(false, "vorname", "Vorname", 30);
        private static DBAttrStatic nachnameStatic = new DBAttrStatic(false, "nachname", "Nachname", 30);
        private static DBAttrStatic plzStatic = new DBAttrStatic(false, "plz", "PLZ", 5);
        private static DBAttrStatic ortStatic = new DBAttrStatic(false, "ort", "Ort", 40);
        private static DBAttrStatic strasseStatic = new DBAttrStatic(false, "strasse", "Straße", 40);
        private static DBAttrStatic landStatic = new DBAttrStatic(false, "land", "Land/Verband", 4);
        private static DBAttrStatic internationalStatic = new DBAttrStatic(false, "international", "International", 15);
        private static DBAttrStatic telefonStatic = new DBAttrStatic(false, "telefon", "Telefon", 15);
        private static DBAttrStatic faxStatic = new DBAttrStatic(false, "fax", "FAx", 15);
        private static DBAttrStatic emailStatic = new DBAttrStatic(false, "email", "Email", 40);
        private static DBAttrStatic mtglNrStatic = new DBAttrStatic(false, "nummer", "Mtgl.-Nr", 40);
        private static DBAttrStatic deletedStatic = new DBAttrStatic(false, "deleted", "Gelöscht", 1);
        private static DBAttrStatic lrStatic = new DBAttrStatic(false, "lr", "Leistungsrichter", 1);

        public Richter(DBConnect dbCon, DataTable suchErgebnis)
        {
            richterIdAttr = new DBAttrInt(richterIdStatic, -1);
            vornameAttr = new DBAttrStringMitDB(vornameStatic, "");
            nachnameAttr = new DBAttrStringMitDB(nachnameStatic, "");
            plzAttr = new DBAttrStringMitDB(plzStatic, "");
            ortAttr = new DBAttrStringMitDB(ortStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            landAttr = new DBAttrStringMitDB(landStatic, "");
            internationalAttr = new DBAttrIntMitDB(internationalStatic, 0);
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            faxAttr = new DBAttrStringMitDB(faxStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            mtglNrAttr = new DBAttrStringMitDB(mtglNrStatic, "");
            // deleted defaults to 0 and lr to 1 in all three constructors. A new object therefore
            // matches the deleted = 0 searches, and lr is 1 until set otherwise.
            deletedAttr = new DBAttrIntMitDB(deletedStatic, 0);
            lrAttr = new DBAttrIntMitDB(lrStatic, 1);

            // statusInitAusDB runs before the copy loop, and syncMitDBEinfuegenOK runs after it.
            statusInitAusDB();
            // Each call to getAttrVector returns a fresh list of the same field objects, so
            // setValue updates the fields. Only Rows[0] is read: an empty table or a missing
            // column name makes the indexer throw.
            for (int i = 0; i < getAttrVector().Count; i++)
            {
                DBAttrBasis attr = (DBAttrBasis)getAttrVector()[i];
                DataColumn col = suchErgebnis.Columns[attr.getName()];
                // A NULL column yields DBNull, whose ToString() is "", and that empty string is
                // what setValue receives.
                string wert = suchErgebnis.Rows[0][attr.getName()].ToString();
                attr.setValue(wert);
            }

            syncMitDBEinfuegenOK(dbCon);
        }
        public Richter(string vorname, string nachname)
        {
            richterIdAttr = new DBAttrInt(richterIdStatic, -1);
            vornameAttr = new DBAttrStringMitDB(vornameStatic, "");
            nachnameAttr = new DBAttrStringMitDB(nachnameStatic, "");
            plzAttr = new DBAttrStringMitDB(plzStatic, "");
            ortAttr = new DBAttrStringMitDB(ortStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            landAttr = new DBAttrStringMitDB(landStatic, "");
            internationalAttr = new DBAttrIntMitDB(internationalStatic, 0);
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            faxAttr = new DBAttrStringMitDB(faxStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            mtglNrAttr = new DBAttrStringMitDB(mtglNrStatic, "");
            deletedAttr = new DBAttrIntMitDB(deletedStatic, 0);
            lrAttr = new DBAttrIntMitDB(lrStatic, 1);

            // After statusInitNeu only the two names are set, through setValue on the existing
            // attribute objects. Every other attribute keeps its default, including id -1.
            statusInitNeu();
            ((DBAttrString)vornameAttr).setValue(vorname);
            ((DBAttrString)nachnameAttr).setValue(nachname);
        }
        public Richter()
        {
            richterIdAttr = new DBAttrInt(richterIdStatic, -1);
            vornameAttr = new DBAttrStringMitDB(vornameStatic, "");
            nachnameAttr = new DBAttrStringMitDB(nachnameStatic, "");
            plzAttr = new DBAttrStringMitDB(plzStatic, "");
            ortAttr = new DBAttrStringMitDB(ortStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            landAttr = new DBAttrStringMitDB(landStatic, "");
            internationalAttr = new DBAttrIntMitDB(internationalStatic, 0);
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            faxAttr = new DBAttrStringMitDB(faxStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            mtglNrAttr = new DBAttrStringMitDB(mtglNrStatic, "");
            deletedAttr = new DBAttrIntMitDB(deletedStatic, 0);
            lrAttr = new DBAttrIntMitDB(lrStatic, 1);

            statusInitNeu();
        }

        /// <summary>
        /// Must return the same name as getThisTableName, which the static searches use in place of
        /// this override.
        /// </summary>
        protected override string getTableName()
        {
            return "richter";
        }

        /// <summary>
        /// This order is the order in which the DataTable constructor copies columns. An attribute
        /// missing here is never filled from a row.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            ArrayList attrVec = new ArrayList();
            attrVec.Add(richterIdAttr);
            attrVec.Add(vornameAttr);
            attrVec.Add(nachnameAttr);
            attrVec.Add(plzAttr);
            attrVec.Add(ortAttr);
            attrVec.Add(strasseAttr);
            attrVec.Add(landAttr);
            attrVec.Add(internationalAttr);
            attrVec.Add(telefonAttr);
            attrVec.Add(faxAttr);
            attrVec.Add(emailAttr);
            attrVec.Add(mtglNrAttr);
            attrVec.Add(deletedAttr);
            attrVec.Add(lrAttr);
            return attrVec;
        }

        private static string getThisTableName()
        {
            return "richter";
        }

        public DBAttrInt getRichterIdAttr()
        {
            return this.richterIdAttr;
        }
        public DBAttrStringMitDB getNachnameAttr()
        {
            return this.nachnameAttr;
        }
        public DBAttrStringMitDB getVornameAttr()
        {
            return this.vornameAttr;
        }
        public DBAttrStringMitDB getPlzAttr()
        {
            return this.plzAttr;
        }
        public DBAttrStringMitDB getOrtAttr()
        {
            return this.ortAttr;
        }
        public DBAttrStringMitDB getStrasseAttr()
        {
            return this.strasseAttr;
        }
        public DBAttrStringMitDB getLandVerbandAttr()
        {
            return this.landAttr;
        }
        public DBAttrIntMitDB getInternationalAttr()
        {
            return this.internationalAttr;
        }
        public DBAttrStringMitDB getTelefonAttr()
        {
            return this.telefonAttr;
        }
        public DBAttrStringMitDB getFaxAttr()
        {
            return this.faxAttr;
        }
        public DBAttrStringMitDB getEmailAttr()
        {
            return this.emailAttr;
        }
        public DBAttrStringMitDB getMtglNrAttr()
        {
            return this.mtglNrAttr;
        }
        public DBAttrIntMitDB getDeletedAttr()
        {
            return this.deletedAttr;
        }
        public DBAttrIntMitDB getLrAttr()
        {
            return this.lrAttr;
        }
        public void loeschen()
        {
            statusLoeschen();
        }


        // Statische Methoden für DB-Abfragen


        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            // An empty string adds no ORDER BY. Rows with an id of 0 or less are skipped. Each
            // kept row is passed through einzelZeile(row), because the constructor reads only
            // Rows[0] of the table it gets.
            DataTable rs = SQLObjekt.sucheInDB(dbCon, suchparameter, "", this.getTableName());
            ArrayList result = new ArrayList();
            foreach (DataRow row in rs.Rows)
            {
                if (Convert.ToInt32(row[richterIdStatic.getName()]) > 0)
                {
                    result.Add(new Richter(dbCon, einzelZeile(row)));
                }
            }
            rsClose(rs);
            return result;
        }
        /// <summary>
        /// lr of 0 or less adds no lr condition; a positive lr must match exactly. For example, lr
        /// 0, vorname "" and nachname "Mü" give the patterns "%" and "Mü%". The result is the rows
        /// with deleted 0 whose nachname starts with Mü.
        /// </summary>
        public static DataTable getAllRichterByName(DBConnect dbCon, int lr, string vorname, string nachname)
        {
            ArrayList paras = new ArrayList();
            DBAttrString vnAttr = new DBAttrString(vornameStatic, vorname + "%");
            vnAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            paras.Add(vnAttr);
            DBAttrString nnAttr = new DBAttrString(nachnameStatic, nachname + "%");
            nnAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            paras.Add(nnAttr);
            paras.Add(new DBAttrInt(deletedStatic, 0));
            if (lr > 0)
                paras.Add(new DBAttrInt(lrStatic, lr));
            // The sort is fixed to nachname ascending; no caller-supplied order reaches the query
            // text.
            DataTable rs =  SQLObjekt.sucheInDB(dbCon, paras, " ORDER BY nachname asc ", getThisTableName());

            rsClose(rs);
            return rs;
        }
        public static DataTable getDeletedRichter(DBConnect dbCon)
        {
            ArrayList paras = new ArrayList();
            // Only deleted = 1 is searched, with no name filter and no ORDER BY clause.
            paras.Add(new DBAttrInt(deletedStatic, 1));
			DataTable rs =  SQLObjekt.sucheInDB(dbCon, paras, "", getThisTableName());

			rsClose(rs);
			return rs;
		}
        public static Richter getRichterById(DBConnect dbCon, int richterId)
        {
            // A negative id returns null without a query; 0 is still searched.
            if (richterId < 0)
                return null;
            Richter rich = null;
            ArrayList paras = new ArrayList();
            paras.Add(new DBAttrInt(richterIdStatic, richterId));
			DataTable rs =  SQLObjekt.sucheInDB(dbCon, paras, "", getThisTableName());
		
			// No deleted condition is used here, so a row marked deleted is still found by its id.
			// The result is null with no match; otherwise it is built from Rows[0] of rs.
			foreach (DataRow row in rs.Rows)
			{
				rich = new Richter(dbCon, rs);
				rsClose(rs);
			}

			rsClose(rs);
			return rich;
		}
		public static Richter getRichterByName(DBConnect dbCon, string vorname, string nachname)
		{
			// Both names must be non-empty, and a null name throws on Equals. Names are compared
			// without LIKE, and only rows with deleted = 0 count. With several matches the first
			// row is used.
			if (!vorname.Equals("") && !nachname.Equals(""))
			{
				Richter rich = null;
				ArrayList paras = new ArrayList();
				paras.Add(new DBAttrString(vornameStatic, vorname));
				paras.Add(new DBAttrString(nachnameStatic, nachname));
				paras.Add(new DBAttrInt(deletedStatic, 0));
				DataTable rs =  SQLObjekt.sucheInDB(dbCon, paras, "", getThisTableName());
		
				foreach (DataRow row in rs.Rows)
				{
					rich = new Richter(dbCon, rs);
					rsClose(rs);
				}
				rsClose(rs);
				return rich;
			}
			return null;
		}
		public static Richter getRichterByEmail(DBConnect dbCon, string email)
		{
			// An empty email returns null without a query. Otherwise the lookup takes an exact
			// email among rows with deleted = 0, and the first row wins when several share it.
			if (!email.Equals(""))
			{
				Richter rich = null;
				ArrayList paras = new ArrayList();
				paras.Add(new DBAttrString(emailStatic, email));
				paras.Add(new DBAttrInt(deletedStatic, 0));
				DataTable rs =  SQLObjekt.sucheInDB(dbCon, paras, "", getThisTableName());
		
				foreach (DataRow row in rs.Rows)
				{
					rich = new Richter(dbCon, rs);
					rsClose(rs);
				}
				rsClose(rs);
				return rich;
			}
		return null;
		}
        public static Richter getNeuenRichter(DBConnect dbCon, string vorname, string nachname)
        {
            // The duplicate check counts only rows with deleted = 0. If the only stored row for
            // vorname "X" and nachname "Y" has deleted = 1, no row is found and a new object is
            // returned.
            if (!vorname.Equals("") && !nachname.Equals(""))
            {
                ArrayList paras = new ArrayList();
                paras.Add(new DBAttrString(vornameStatic, vorname));
                paras.Add(new DBAttrString(nachnameStatic, nachname));
                paras.Add(new DBAttrInt(deletedStatic, 0));
                DataTable rs = SQLObjekt.sucheInDB(dbCon, paras, "", getThisTableName());
                if (rs.Rows.Count > 0)
                {
                    // wenn der Datensatz schon vorhanden ist wird null übergeben, somit wird er nicht neu angelegt
                    // der Datensatz könnte hier Gelöscht werden aber Absicherung für vorhandene Nachmeldungen
                    rsClose(rs);
                    return null;
                }
                rsClose(rs);
                // Only builds an unsaved object through the two-name constructor, with all other
                // attributes at their defaults; nothing here writes to the table.
                return new Richter(vorname, nachname);
            }
            return null;
        }

		/// <summary>
		/// Runs no query and returns an object with empty names, whereas getNeuenRichter returns
		/// null for empty names.
		/// </summary>
		public static Richter getLeerenRichter()
		{
			return new Richter("", "");
		}
}
}
