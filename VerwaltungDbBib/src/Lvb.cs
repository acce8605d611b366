/*
 * Maps rows of the landesverband table, which hold an id and a name, to Lvb objects through
 * SQLObjekt, in the same pattern as Gebuehr and Verein. The private DataTable constructor copies
 * row 0 of a search result into both attributes. sucheInDB, getLvbById and getLvbByName feed that
 * constructor, while getAllLvbs returns the raw prefix-matched table sorted by name. getNeuenLvb
 * creates an object only when no row has exactly that name.
 */
using System;
using System.Data;
using System.Collections;

using DBFramework;

namespace VerwaltungDbBib
{
    public class Lvb : SQLObjekt
    {
        private static DBAttrStatic lvbIdStatic =
            new DBAttrStatic(true, "lvbid", "Verband-ID", 5);

        private static DBAttrStatic nameStatic =
            new DBAttrStatic(false, "name", "Bezeichnung", 40);

        private DBAttrInt lvbIdAttr;
        private DBAttrStringMitDB nameAttr;

        private Lvb(DBConnect dbCon, DataTable suchErgebnis)
        {
            // Both attributes get defaults first; the loop then overwrites them from the lvbid and
            // name columns of row 0. A table with no rows, or one missing either column, throws in
            // the loop.
            lvbIdAttr = new DBAttrInt(lvbIdStatic, -1);
            nameAttr = new DBAttrStringMitDB(nameStatic, "");

            statusInitAusDB();

            //Verbands-Daten lt. DB-Suchergebnis ueberschreiben:
            int i;
            DBAttrBasis attArtRef;

            ArrayList vAttarr = getAttrVector();
            for (i = 0;i < vAttarr.Count;i++)
            {
                attArtRef = (DBAttrBasis) vAttarr[i];

                suchErgebnis.Rows[0].ToString();
                suchErgebnis.Columns[attArtRef.getName()].ToString();
                string sAttrToSet = suchErgebnis.Rows[0][attArtRef.getName()].ToString();

                attArtRef.setValue(sAttrToSet);
            }

            syncMitDBEinfuegenOK(dbCon);
        }

        private Lvb(string lvb)
        {
            // lvbIdAttr is created before statusInitNeu() and nameAttr only after it. The id stays
            // -1, as for every object not built from a row.
            lvbIdAttr = new DBAttrInt(lvbIdStatic, -1);
            statusInitNeu();

            nameAttr = new DBAttrStringMitDB(nameStatic, lvb);
        }

        public Lvb()
        {
            lvbIdAttr = new DBAttrInt(lvbIdStatic, -1);
            nameAttr = new DBAttrStringMitDB(nameStatic, "");

            statusInitNeu();
        }

        // Obligatorisch: liefert Tabellennamen
        protected override string getTableName()
        {
            return Lvb.getThisTableName();
        }

        // Obligatorisch: liefert Attribute
        protected override System.Collections.ArrayList getAttrVector()
        {
            // Fixed order: id, then name. The loading constructor fills exactly the attributes
            // listed here.
            ArrayList vAttr = new ArrayList();

            vAttr.Add(lvbIdAttr);
            vAttr.Add(nameAttr);

            return vAttr;
        }

        private static string getThisTableName()
        {
            return "landesverband";
        }

        // Gibt eigenes Attribut zurueck (z.B. zum Setzen d. Vergleichsoperators):
        public DBAttrInt getLvbIdAttr()
        {
            return lvbIdAttr;
        }

        public DBAttrStringMitDB getNameAttr()
        {
            return nameAttr;
        }

        // intern verwendete Methoden --------------------------------------------

        // Loeschmarkierung fuer DB setzen
        public void loeschen()
        {
            statusLoeschen();
        }

        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            DataTable suchergebnistabelle;
            ArrayList vLvbErgebnisliste = new ArrayList();

            suchergebnistabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, suchparameter, "",
                                                                  getTableName());
            //foreach o. DataReader:
            foreach (DataRow suchErgebnis in suchergebnistabelle.Rows)
            {               
                // Only rows with lvbid above 0 become objects. Each row goes through einzelZeile
                // because the constructor reads row 0 of its table.
                if (Convert.ToInt32(suchErgebnis["lvbid"]) > 0)
                {                          
                    Lvb resLvb = new Lvb(dbCon, einzelZeile(suchErgebnis));
                    vLvbErgebnisliste.Add(resLvb);
                }
            }

            DBFramework.SQLObjekt.rsClose(suchergebnistabelle);
            
            return vLvbErgebnisliste;
        }

        // spezielle Suche; gibt entsprechend gesuchtes LvB zurueck
        public static Lvb getLvbById(DBConnect dbCon, int lvbId)
        {
            Lvb lvb = null;
            ArrayList al_suchparam_loeschen = new ArrayList();

            DataTable suchergebnisTabelle;

            // Negative ids return null. The loop rebuilds from row 0 on each pass, so with several
            // matches the first row decides the result, and with none the result stays null.
            if (lvbId < 0)
            {
                return null;
            }

            DBAttrInt pLvbId = new DBAttrInt(lvbIdStatic, lvbId);
            al_suchparam_loeschen.Add(pLvbId);

            suchergebnisTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, al_suchparam_loeschen,
                                                                  "", getThisTableName());

            // foreach o. DataReader:
            foreach (DataRow loesch_zeile in suchergebnisTabelle.Rows)
            {
                lvb = new Lvb(dbCon, suchergebnisTabelle);
                DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);
            }

            DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);

            return lvb;
        }

        public static Lvb getLvbByName(DBConnect dbCon, string lvbName)
        {
            // A null or "" name returns null. The criterion has no comparison operator set, unlike
            // the LIKE prefix search in getAllLvbs.
            if (!(null == lvbName || lvbName.Equals("")))
            {
                Lvb lvb = null;
                ArrayList al_suchparam_loeschen = new ArrayList();

                DataTable suchergebnisTabelle;

                DBAttrString pLvbName = new DBAttrString(nameStatic, lvbName);
                al_suchparam_loeschen.Add(pLvbName);

                suchergebnisTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, al_suchparam_loeschen,
                                                                      "", getThisTableName());

                // foreach o. DataReader:
                foreach (DataRow loesch_zeile in suchergebnisTabelle.Rows)
                {
                    lvb = new Lvb(dbCon, suchergebnisTabelle);
                    DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);
                }

                DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);

                return lvb;
            }
            else
            {
                return null;
            }
        }

        public static DataTable getAllLvbs(DBConnect dbCon, string lvbName)
        {
            DataTable suchErg;
            ArrayList al = new ArrayList();

            // This is a prefix search: "%" is appended and LIKE is set, so "Nord" becomes "Nord%".
            // An empty or null lvbName becomes "%" alone, which matches every non-null name.
            DBAttrString nameAttr = new DBAttrString(nameStatic, lvbName + "%");
            nameAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            al.Add(nameAttr);

            // Results are sorted by name, and the table is returned after rsClose.
            suchErg = SQLObjekt.sucheInDB(dbCon, al, " ORDER BY name ", getThisTableName());

            DBFramework.SQLObjekt.rsClose(suchErg);

            return suchErg;
        }

        public static Lvb getNeuenLvb(DBConnect dbCon, string bezeichnung)
        {
            // Only "" is refused; a null bezeichnung throws NullReferenceException from Equals.
            if (bezeichnung.Equals(""))
            {
                return null;
            }

            DataTable dt;
            ArrayList arrList = new ArrayList();

            arrList.Add(new DBAttrString(Lvb.nameStatic, bezeichnung));

            dt = SQLObjekt.sucheInDB(dbCon, arrList, "", getThisTableName());
            // An existing row with the same name returns null. Otherwise the result is a new Lvb
            // with id -1 and only the name set.
            if (dt.Rows.Count > 0)
            {
                DBFramework.SQLObjekt.rsClose(dt);
                return null;
            }
            else
            {
                DBFramework.SQLObjekt.rsClose(dt);
                return new Lvb(bezeichnung);
            }
        }

        public static Lvb getLeerenLvb()
        {
            // Returns an Lvb with an empty name, built without any database check.
            return new Lvb("");
        }
    }
}
