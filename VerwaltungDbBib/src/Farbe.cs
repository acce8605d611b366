/*
 * Maps rows of the "farbe" table onto Farbe objects built on SQLObjekt, each holding an integer id
 * attribute and a name attribute. Static finders build a list of search attributes, pass it with
 * the table name to the inherited sucheInDB, and turn the first matching row into an object
 * through the private row constructor. getNeueFarbe and getLeereFarbe instead return unsaved
 * objects whose id stays -1. getAllFarben skips object creation and hands back the raw DataTable
 * for prefix searches.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace VerwaltungDbBib
{

    public class Farbe : SQLObjekt
    {

        private DBAttrInt farbIdAttr;
        private DBAttrStringMitDB farbeAttr;

        /// <summary>
        /// Shared column descriptions; their names ("farbid", "farbe") are used both as search
        /// columns and to look up values in result tables.
        /// </summary>
        private static DBAttrStatic farbIdStatic = new DBAttrStatic(true, "farbid", "Farbe-ID", 5);
        private static DBAttrStatic farbeStatic = new DBAttrStatic(false, "farbe", "Farbe", 40);

        /// <summary>
        /// Builds an object from row zeilenNr of a search result. The attributes must be created
        /// before getAttrVector runs, because that list holds these fields. Columns absent from the
        /// table, or a row index past the end, leave the defaults -1 and "".
        /// </summary>
        private Farbe(DBConnect dbCon, DataTable suchErgebnis, int zeilenNr = 0) : base()
        {
            farbIdAttr = new DBAttrInt(farbIdStatic, -1);
            farbeAttr = new DBAttrStringMitDB(farbeStatic, "");

            statusInitAusDB();

            ArrayList dAttrList = getAttrVector();
            for (int i = 0; i < dAttrList.Count; i++) 
            {
                DBAttrBasis attr = (DBAttrBasis)(dAttrList[i]);
                if ((suchErgebnis.Rows.Count > zeilenNr) && (suchErgebnis.Columns[attr.getName()] != null))
                {
                    String zeile = suchErgebnis.Rows[zeilenNr][attr.getName()].ToString();
                    attr.setValue(zeile);
                }
            }

            // Runs only after all attributes hold the row's values, so the base class sees the
            // loaded state.
            syncMitDBEinfuegenOK(dbCon);
        }

        private Farbe(String farbName) : base()
        {
            farbIdAttr = new DBAttrInt(farbIdStatic, -1);
            statusInitNeu();
            farbeAttr = new DBAttrStringMitDB(farbeStatic, farbName);
        }

        public Farbe() : base()
        {
            farbIdAttr = new DBAttrInt(farbIdStatic, -1);
            farbeAttr = new DBAttrStringMitDB(farbeStatic, "");
            statusInitNeu();
        }

        protected override String getTableName()
        {
            return "farbe";
        }
        /// <summary>
        /// Order is id then name; the row constructor fills attributes in this order, so a new
        /// column must be added here to be loaded.
        /// </summary>
        protected override ArrayList getAttrVector()
        {

            ArrayList v = new ArrayList();

            v.Add(farbIdAttr);
            v.Add(farbeAttr);

            return v;
        }

        /// <summary>
        /// Static twin of getTableName for the static finders, which have no instance; both must
        /// return the same table name.
        /// </summary>
        private static String getThisTableName()
        {
            return "farbe";
        }

        public DBAttrInt getFarbIdAttr()
        {
            return farbIdAttr;
        }

        public DBAttrStringMitDB getFarbeAttr()
        {
            return farbeAttr;
        }

        public void loeschen()
        {
            statusLoeschen();
        }

        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            ArrayList ergebnis = new ArrayList();
            DataTable datenListe = sucheInDB(dbCon, suchparameter, "", getTableName());
            foreach (DataRow zeile in datenListe.Rows)
            {
                // Rows with an id of 0 or less are skipped, so they never become objects.
                if (Convert.ToInt32(zeile[farbIdStatic.getName()]) > 0)
                {
                    ergebnis.Add(new Farbe(dbCon, datenListe, datenListe.Rows.IndexOf(zeile)));
                }
            }

            rsClose(datenListe);
            return ergebnis;
        }

        /// <summary>
        /// Negative ids return null without a query; 0 is still searched. Each loop pass builds
        /// from row 0 (the default zeilenNr), so with several matches the result reflects the first
        /// row.
        /// </summary>
        public static Farbe getFarbeById(DBConnect dbCon, int farbId)
        {
            if (farbId < 0)
            {
                return null;
            }
            DataTable datenListe;
            Farbe farbe = null;

            ArrayList suchtabelle = new ArrayList();
            suchtabelle.Add(new DBAttrInt(farbIdStatic, farbId));

            datenListe = sucheInDB(dbCon, suchtabelle, "", getThisTableName());
            foreach (DataRow zeile in datenListe.Rows)
            {
                farbe = new Farbe(dbCon, datenListe);
                rsClose(datenListe);
            }

            rsClose(datenListe);
            return farbe;
        }

        /// <summary>
        /// Null or empty names return null without querying; otherwise behaves like getFarbeById,
        /// returning the first matching row or null.
        /// </summary>
        public static Farbe getFarbeByName(DBConnect dbCon, string farbName)
        {
            if ((farbName != null) && (!farbName.Equals("")))
            {
                DataTable datenListe;
                Farbe farbe = null;

                ArrayList suchtabelle = new ArrayList();
                suchtabelle.Add(new DBAttrString(farbeStatic, farbName));

                datenListe = sucheInDB(dbCon, suchtabelle, "", getThisTableName());
                foreach (DataRow zeile in datenListe.Rows)
                {
                    farbe = new Farbe(dbCon, datenListe);
                    rsClose(datenListe);
                }

                rsClose(datenListe);
                return farbe;
            }

            return null;
        }

        /// <summary>
        /// Prefix search: "Ro" becomes "Ro%" with LIKE and finds for example "Rot" and "Rosa",
        /// sorted by name; an empty name gives "%" and so lists every non-null name.
        /// </summary>
        public static DataTable getAllFarben(DBConnect dbCon, string farbName)
        {
            DataTable ergebnis;
            DBAttrString suchparFarbe;

            ArrayList suchtabelle = new ArrayList();

            suchparFarbe = new DBAttrString(farbeStatic, farbName + "%");
            suchparFarbe.setVergleichsOperator(DBAttrBasis.LIKE);
            suchtabelle.Add(suchparFarbe);

            ergebnis = sucheInDB(dbCon, suchtabelle, " ORDER BY farbe ", getThisTableName());
            rsClose(ergebnis);
            return ergebnis;
        }

        /// <summary>
        /// Returns null for an empty name or when a row with that name already exists; otherwise an
        /// unsaved object with id -1 and the given name, which keeps new names unique.
        /// </summary>
        public static Farbe getNeueFarbe(DBConnect dbCon, String farbName)
        {
            if (farbName.Equals(""))
            {
                return null;
            }
            DataTable datenListe;

            ArrayList suchtabelle = new ArrayList();
            suchtabelle.Add(new DBAttrString(farbeStatic, farbName));

            datenListe = sucheInDB(dbCon, suchtabelle, "", getThisTableName());
            if (datenListe.Rows.Count > 0)
            {
                rsClose(datenListe);
                return null;
            }

            rsClose(datenListe);
            return new Farbe(farbName);
        }

        /// <summary>
        /// Unsaved placeholder with an empty name and id -1, skipping the duplicate check of
        /// getNeueFarbe.
        /// </summary>
        public static Farbe getLeereFarbe()
        {
            return new Farbe("");
        }

    }

}
