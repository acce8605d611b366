/*
 * Maps rows of the verein table, ten columns from vereinid to web, to Verein objects through
 * SQLObjekt. The private DataTable constructor copies row 0 of a search result into all ten
 * attributes listed by getAttrVector. sucheInDB, getVereinById and getVereinByName build objects
 * that way. getVereinsliste and getVereinslisteByPLZ instead return raw tables from a LIKE prefix
 * search, sorted by the searched column. getNeuenVerein yields a new object only when no row has
 * exactly that name, and getLeerenVerein skips that check.
 */
using System;
using System.Data;
using System.Collections;

using DBFramework;

namespace VerwaltungDbBib
{
    public class Verein : SQLObjekt
    {
        /// <summary>
        /// The second argument of each descriptor is the column name used to read search results.
        /// The field ansrechpartnerStatic maps to the column "ansprech". verbandid is held as an
        /// int, while the other non-id fields, plz included, are held as strings.
        /// </summary>
        private static DBAttrStatic vereinIdStatic =
            new DBAttrStatic(true, "vereinid", "Verein-ID", 5);

        private static DBAttrStatic vereinStatic =
            new DBAttrStatic(false, "verein", "Verein", 80);

        private static DBAttrStatic verbandIdStatic =
            new DBAttrStatic(false, "verbandid", "Verband-Id", 5);

        private static DBAttrStatic ansrechpartnerStatic =
            new DBAttrStatic(false, "ansprech", "Ansprechpartner", 80);

        private static DBAttrStatic strasseStatic =
            new DBAttrStatic(false, "strasse", "Straße", 80);

        private static DBAttrStatic plzStatic =
            new DBAttrStatic(false, "plz", "PLZ", 5);

        private static DBAttrStatic ortStatic =
            new DBAttrStatic(false, "ort", "Ort", 80);

        private static DBAttrStatic telefonStatic =
            new DBAttrStatic(false, "telefon", "Telefon", 15);

        private static DBAttrStatic emailStatic =
            new DBAttrStatic(false, "email", "eMail", 80);

        private static DBAttrStatic webStatic =
            new DBAttrStatic(false, "web", "WWW", 80);

        private DBAttrInt vereinIdAttr;
        private DBAttrStringMitDB vereinAttr;
        private DBAttrIntMitDB verbandIdAttr;
        private DBAttrStringMitDB ansrechpartnerAttr;
        private DBAttrStringMitDB strasseAttr;
        private DBAttrStringMitDB plzAttr;
        private DBAttrStringMitDB ortAttr;
        private DBAttrStringMitDB telefonAttr;
        private DBAttrStringMitDB emailAttr;
        private DBAttrStringMitDB webAttr;

        //Konstruktoren:

        //Konstruktor mit DB-Suchergebnis: hoechste Prioritaet; vor allen anderen:
        private Verein(DBConnect dbCon, DataTable suchErgebnis)
        {
            // Defaults come first, and all ten are overwritten below from row 0. With two or more
            // rows only the first is used, and an empty table or a missing column throws inside
            // the loop.
            vereinIdAttr = new DBAttrInt(vereinIdStatic, -1);
            vereinAttr = new DBAttrStringMitDB(vereinStatic, "");
            verbandIdAttr = new DBAttrIntMitDB(verbandIdStatic, 0);
            ansrechpartnerAttr = new DBAttrStringMitDB(ansrechpartnerStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            plzAttr = new DBAttrStringMitDB(plzStatic, "");
            ortAttr = new DBAttrStringMitDB(ortStatic, "");
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            webAttr = new DBAttrStringMitDB(webStatic, "");

            statusInitAusDB();

            //Vereinsdaten lt. DB-Suchergebnis ueberschreiben:
            int i;
            DBAttrBasis attArtRef;

            ArrayList vAttarr = getAttrVector();
            for (i = 0; i < vAttarr.Count; i++)
            {
                attArtRef = (DBAttrBasis)vAttarr[i];

                suchErgebnis.Rows[0].ToString();
                suchErgebnis.Columns[attArtRef.getName()].ToString();
                string sAttrToSet = suchErgebnis.Rows[0][attArtRef.getName()].ToString();

                attArtRef.setValue(sAttrToSet);
            }

            syncMitDBEinfuegenOK(dbCon);
        }

        //Konstruktor bei neuem Verein
        private Verein(string verein)
        {
            // Every attribute except vereinAttr exists before statusInitNeu(); the name is
            // assigned afterwards. The id stays -1, as for every object not built from a row.
            vereinIdAttr = new DBAttrInt(vereinIdStatic, -1);
            verbandIdAttr = new DBAttrIntMitDB(verbandIdStatic, 0);
            ansrechpartnerAttr = new DBAttrStringMitDB(ansrechpartnerStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            plzAttr = new DBAttrStringMitDB(plzStatic, "");
            ortAttr = new DBAttrStringMitDB(ortStatic, "");
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            webAttr = new DBAttrStringMitDB(webStatic, "");

            statusInitNeu();

            vereinAttr = new DBAttrStringMitDB(vereinStatic, verein);
        }

        //Standard-Konstruktor mit leeren Werten:
        public Verein()
        {
            // Uses the same defaults the loading constructor sets before its copy loop: id -1,
            // verbandid 0, every string empty.
            vereinIdAttr = new DBAttrInt(vereinIdStatic, -1);
            vereinAttr = new DBAttrStringMitDB(vereinStatic, "");
            verbandIdAttr = new DBAttrIntMitDB(verbandIdStatic, 0);
            ansrechpartnerAttr = new DBAttrStringMitDB(ansrechpartnerStatic, "");
            strasseAttr = new DBAttrStringMitDB(strasseStatic, "");
            plzAttr = new DBAttrStringMitDB(plzStatic, "");
            ortAttr = new DBAttrStringMitDB(ortStatic, "");
            telefonAttr = new DBAttrStringMitDB(telefonStatic, "");
            emailAttr = new DBAttrStringMitDB(emailStatic, "");
            webAttr = new DBAttrStringMitDB(webStatic, "");

            statusInitNeu();
        }

        //Auskunftsmethoden:

        //Obligatorisch: liefert Tabellennamen
        protected override string getTableName()
        {
            return Verein.getThisTableName();
        }

        //Obligatorisch: liefert Attribute
        protected override System.Collections.ArrayList getAttrVector()
        {
            // Lists the ten attributes in fixed order. The loading constructor sets exactly these,
            // so a new field must be added here and needs a same-named column in the verein table
            // to be filled.
            ArrayList vAttr = new ArrayList();

            vAttr.Add(vereinIdAttr);
            vAttr.Add(vereinAttr);
            vAttr.Add(verbandIdAttr);
            vAttr.Add(ansrechpartnerAttr);
            vAttr.Add(strasseAttr);
            vAttr.Add(plzAttr);
            vAttr.Add(ortAttr);
            vAttr.Add(telefonAttr);
            vAttr.Add(emailAttr);
            vAttr.Add(webAttr);

            return vAttr;
        }

        private static string getThisTableName()
        {
            return "verein";
        }

        // Gibt eigenes Attribut zurueck (z.B. zum Setzen d. Vergleichsoperators):
        public DBAttrInt getVereinIdAttr()
        { return vereinIdAttr; }
        public DBAttrStringMitDB getVereinAttr()
        { return vereinAttr; }
        public DBAttrIntMitDB getVerbandIdAttr()
        { return verbandIdAttr; }
        public DBAttrStringMitDB getAnsprechpartnerAttr()
        { return ansrechpartnerAttr; }
        public DBAttrStringMitDB getStrasseAttr()
        { return strasseAttr; }
        public DBAttrStringMitDB getPlzAttr()
        { return plzAttr; }
        public DBAttrStringMitDB getOrtAttr()
        { return ortAttr; }
        public DBAttrStringMitDB getTelefonAttr()
        { return telefonAttr; }
        public DBAttrStringMitDB getEmailAttr()
        { return emailAttr; }
        public DBAttrStringMitDB getWebAttr()
        { return webAttr; }

        // intern verwendete Methoden --------------------------------------------

        // Loeschmarkierung fuer DB setzen
        public void loeschen()
        {
            statusLoeschen();
        }

        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            DataTable suchergebnistabelle;
            ArrayList vVereinErgebnisliste = new ArrayList();

            suchergebnistabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, suchparameter, "",
                                                                  getTableName());
            // foreach o. DataReader:
            foreach (DataRow suchErgebnis in suchergebnistabelle.Rows)
            {
                // Rows with vereinid 0 or less are skipped. Each kept row is passed alone through
                // einzelZeile, since the constructor reads only row 0.
                if (Convert.ToInt32(suchErgebnis["vereinid"]) > 0)
                {
                    Verein resVerein = new Verein(dbCon, einzelZeile(suchErgebnis));
                    vVereinErgebnisliste.Add(resVerein);
                }
            }

            DBFramework.SQLObjekt.rsClose(suchergebnistabelle);

            return vVereinErgebnisliste;
        }

        //Methode getVereinById():
        //liefert zur angegebenen Verein-ID das entsprechende Verein-Objekt
        public static Verein getVereinById(DBConnect dbCon, int vereinId)
        {
            Verein s = null;
            ArrayList suchparam = new ArrayList();

            DataTable suchergebnisTabelle;

            // Negative ids return null, but 0 is searched. A row with id 0 would be returned here,
            // although sucheInDB drops it.
            if (vereinId < 0)
            {
                return null;
            }

            DBAttrInt pVereinId = new DBAttrInt(vereinIdStatic, vereinId);
            suchparam.Add(pVereinId);

            suchergebnisTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, suchparam, "",
                                                                  getThisTableName());

            // foreach o. DataReader:
            foreach (DataRow loesch_zeile in suchergebnisTabelle.Rows)
            {
                s = new Verein(dbCon, suchergebnisTabelle);
                DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);
            }

            DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);

            return s;
        }

        //liefert ein Verein-Objekt zum angegebenen Vereinsnamen;
        //eine Verein-ID muss nicht angegeben werden:
        public static Verein getVereinByName(DBConnect dbCon, string vereinName)
        {
            // A null or "" name returns null. The name criterion has no LIKE operator set, so this
            // is not the prefix search of getVereinsliste.
            if (!(null == vereinName || vereinName.Equals("")))
            {
                Verein verein = null;
                ArrayList suchparam = new ArrayList();

                DataTable suchergebnisTabelle;

                DBAttrString pVereinName = new DBAttrString(vereinStatic, vereinName);
                suchparam.Add(pVereinName);

                suchergebnisTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, suchparam,
                                                                      "", getThisTableName());

                // foreach o. DataReader:
                foreach (DataRow loesch_zeile in suchergebnisTabelle.Rows)
                {
                    verein = new Verein(dbCon, suchergebnisTabelle);
                    DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);
                }

                DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);

                return verein;
            }
            else
            {
                return null;
            }
        }

        // liefert die Vereine, deren Name mit dem angegebenen Text beginnt
        public static DataTable getVereinsliste(DBConnect dbCon, string vereinName)
        {
            DataTable suchErg;

            ArrayList al = new ArrayList();

            // Prefix search: "Sport" becomes "Sport%" with LIKE. An empty or null vereinName
            // yields "%", which matches every row whose verein column is not null. The result is
            // sorted by verein and returned after rsClose.
            DBAttrString VereinAttr = new DBAttrString(vereinStatic, vereinName + "%");
            VereinAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            al.Add(VereinAttr);

            suchErg = SQLObjekt.sucheInDB(dbCon, al, " ORDER BY verein ",
                                          getThisTableName());

            DBFramework.SQLObjekt.rsClose(suchErg);
            return suchErg;

        }

        //liefert die Vereinsliste zur angegebenen (Anfang der) Postleitzahl;
        public static DataTable getVereinslisteByPLZ(DBConnect dbCon, string plz)
        {
            DataTable suchErg;

            ArrayList al = new ArrayList();

            // Uses the same prefix scheme on plz: "80" becomes "80%" and matches every plz that
            // starts with 80, sorted by plz. plz is a string attribute, so the pattern is compared
            // as text.
            DBAttrString VereinAttr = new DBAttrString(plzStatic, plz + "%");
            VereinAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            al.Add(VereinAttr);

            suchErg = SQLObjekt.sucheInDB(dbCon, al, " ORDER BY plz ", getThisTableName());

            DBFramework.SQLObjekt.rsClose(suchErg);
            return suchErg;
        }

        //Methode getNeuenVerein:
        //Pruefung, ob der angebene Name schon vorhanden ist;
        //wenn ja --> null: else neues Objekt
        public static Verein getNeuenVerein(DBConnect dbCon, string vereinName)
        {
            // Only "" is refused; a null vereinName throws NullReferenceException from Equals.
            if (vereinName.Equals(""))
            {
                return null;
            }

            DataTable dt;
            ArrayList arrList = new ArrayList();

            // Checks for the exact name only: any existing row with this verein name returns null,
            // whatever its verbandid. Otherwise the result has only the name set and every other
            // field at its default.
            arrList.Add(new DBAttrString(Verein.vereinStatic, vereinName));

            dt = SQLObjekt.sucheInDB(dbCon, arrList, "", getThisTableName());
            if (dt.Rows.Count > 0)
            {
                DBFramework.SQLObjekt.rsClose(dt);
                return null;
            }
            else
            {
                DBFramework.SQLObjekt.rsClose(dt);
                return new Verein(vereinName);
            }
        }

        //Methode getLeerenVerein:
        //gibt ein leeres Verein-Objekt zurueck:
        public static Verein getLeerenVerein()
        {
            // Returns a Verein with an empty name, made without any database check.
            return new Verein("");
        }
    }
}
