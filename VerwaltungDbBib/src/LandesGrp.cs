/*
 * Maps rows of the "landesgruppe" table onto Landesgrp objects built on SQLObjekt, each holding an
 * integer id and a description attribute named "bezeichnung". Static finders collect search
 * attributes, run the inherited sucheInDB against the table, and build objects from result rows
 * through the private row constructor, which copies column values by name. getNeueLandesGrp checks
 * the description for duplicates before returning an unsaved object with id -1. getLandesGrpListe
 * returns the raw DataTable of a prefix search sorted by description.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace VerwaltungDbBib
{

    public class Landesgrp : SQLObjekt
    {

        private DBAttrInt landesGrpIdAttr;
        private DBAttrStringMitDB bezeichnungAttr;

        /// <summary>
        /// Column descriptions shared by all instances; "landesgrpid" and "bezeichnung" serve as
        /// search columns and as keys into result tables.
        /// </summary>
        private static DBAttrStatic landesGrpIdStatic = new DBAttrStatic(true, "landesgrpid", "Farbe-ID", 5);
        private static DBAttrStatic bezeichnungStatic = new DBAttrStatic(false, "bezeichnung", "Bezeichnung", 40);

        /// <summary>
        /// Loads row zeilenNr of a search result into the attributes returned by getAttrVector, so
        /// the fields must exist first. Each value passes through ToString before setValue. Missing
        /// columns or an out-of-range row keep the defaults -1 and "".
        /// </summary>
        private Landesgrp(DBConnect dbCon, DataTable suchErgebnis, int zeilenNr = 0) : base()
        {
            landesGrpIdAttr = new DBAttrInt(landesGrpIdStatic, -1);
            bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");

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

            // Called last, once every attribute has its loaded value.
            syncMitDBEinfuegenOK(dbCon);
        }

        /// <summary>
        /// Creates an unsaved object with the given description; the id stays -1 until the base
        /// class stores it.
        /// </summary>
        private Landesgrp(String name) : base()
        {
            landesGrpIdAttr = new DBAttrInt(landesGrpIdStatic, -1);
            statusInitNeu();
            bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, name);
        }

        public Landesgrp() : base()
        {
            landesGrpIdAttr = new DBAttrInt(landesGrpIdStatic, -1);
            bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
            statusInitNeu();
        }

        protected override String getTableName()
        {
            return "landesgruppe";
        }

        /// <summary>
        /// Id first, then description; only attributes listed here are filled from result rows by
        /// the row constructor.
        /// </summary>
        protected override ArrayList getAttrVector()
        {

            ArrayList v = new ArrayList
            {
                landesGrpIdAttr,
                bezeichnungAttr
            };
            return v;
        }

        /// <summary>
        /// Static copy of getTableName so the static finders can name the table; the two strings
        /// have to stay equal.
        /// </summary>
        private static String getThisTableName()
        {
            return "landesgruppe";
        }

        public DBAttrInt getLandesGrpIdAttr()
        {
            return landesGrpIdAttr;
        }

        public DBAttrStringMitDB getBezeichnungAttr()
        {
            return bezeichnungAttr;
        }

        public void loeschen()
        {
            statusLoeschen();
        }

        /// <summary>
        /// Builds one object per result row whose id is greater than 0, passing the row's index so
        /// each object reads its own row.
        /// </summary>
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            ArrayList ergebnis = new ArrayList();
            DataTable datenListe = sucheInDB(dbCon, suchparameter, "", getTableName());
            foreach (DataRow zeile in datenListe.Rows)
            {
                if (Convert.ToInt32(zeile[landesGrpIdStatic.getName()]) > 0)
                {
                    ergebnis.Add(new Landesgrp(dbCon, datenListe, datenListe.Rows.IndexOf(zeile)));
                }
            }

            rsClose(datenListe);
            return ergebnis;
        }

        /// <summary>
        /// A negative id returns null at once. The row constructor is called without a row index,
        /// so it reads row 0 on every pass and the returned object is built from the first match;
        /// no match gives null.
        /// </summary>
        public static Landesgrp getLandesGrpById(DBConnect dbCon, int landesGrpId)
        {
            if (landesGrpId < 0)
            {
                return null;
            }
            DataTable datenListe;
            Landesgrp landesGrp = null;

            ArrayList suchtabelle = new ArrayList();
            suchtabelle.Add(new DBAttrInt(landesGrpIdStatic, landesGrpId));

            datenListe = sucheInDB(dbCon, suchtabelle, "", getThisTableName());
            foreach (DataRow zeile in datenListe.Rows)
            {
                landesGrp = new Landesgrp(dbCon, datenListe);
                rsClose(datenListe);
            }

            rsClose(datenListe);
            return landesGrp;
        }

        /// <summary>
        /// Null or an empty description returns null without a query; otherwise the first matching
        /// row becomes the result, or null if none matches.
        /// </summary>
        public static Landesgrp getLandesGrpByName(DBConnect dbCon, string bezeichnung)
        {
            if ((bezeichnung != null) && (!bezeichnung.Equals("")))
            {
                DataTable datenListe;
                Landesgrp landesGrp = null;

                ArrayList suchtabelle = new ArrayList();
                suchtabelle.Add(new DBAttrString(bezeichnungStatic, bezeichnung));

                datenListe = sucheInDB(dbCon, suchtabelle, "", getThisTableName());
                foreach (DataRow zeile in datenListe.Rows)
                {
                    landesGrp = new Landesgrp(dbCon, datenListe);
                    rsClose(datenListe);
                }

                rsClose(datenListe);
                return landesGrp;
            }

            return null;
        }

        /// <summary>
        /// Appends "%" and switches the comparison to LIKE, so "Eu" finds for example "Europa"; an
        /// empty description yields "%" and lists every non-null entry, ordered by bezeichnung.
        /// </summary>
        public static DataTable getLandesGrpListe(DBConnect dbCon, string bezeichnung)
        {
            DataTable ergebnis;
            DBAttrString suchparBezeichnung;

            ArrayList suchtabelle = new ArrayList();

            suchparBezeichnung = new DBAttrString(bezeichnungStatic, bezeichnung + "%");
            suchparBezeichnung.setVergleichsOperator(DBAttrBasis.LIKE);
            suchtabelle.Add(suchparBezeichnung);

            ergebnis = sucheInDB(dbCon, suchtabelle, " ORDER BY bezeichnung ", getThisTableName());
            rsClose(ergebnis);
            return ergebnis;
        }

        /// <summary>
        /// Searches for the description first; an empty description or an existing match returns
        /// null, otherwise a new unsaved object with id -1 is returned.
        /// </summary>
        public static Landesgrp getNeueLandesGrp(DBConnect dbCon, String bezeichnung)
        {
            if (bezeichnung.Equals(""))
            {
                return null;
            }
            DataTable datenListe;

            ArrayList suchtabelle = new ArrayList();
            suchtabelle.Add(new DBAttrString(bezeichnungStatic, bezeichnung));

            datenListe = sucheInDB(dbCon, suchtabelle, "", getThisTableName());
            if (datenListe.Rows.Count > 0)
            {
                rsClose(datenListe);
                return null;
            }

            rsClose(datenListe);
            return new Landesgrp(bezeichnung);
        }

        /// <summary>
        /// Empty, unsaved object for the caller to fill in; no database lookup and no duplicate
        /// check happen here.
        /// </summary>
        public static Landesgrp getLeereLandesGrp()
        {
            return new Landesgrp("");
        }

    }

}
