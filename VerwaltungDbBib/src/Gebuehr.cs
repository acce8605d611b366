/*
 * Maps rows of the gebuehr table to Gebuehr objects and back through the SQLObjekt base class.
 * Each instance holds six attribute objects, each built on one shared static descriptor that names
 * its column, and getAttrVector hands them in a fixed order to the base class and to the loading
 * constructor. Most static lookups build a list of search attributes, run the base-class search,
 * turn row 0 of the result into an object through the private DataTable constructor, then call
 * rsClose. getNeueGebuehr and getLeereGebuehr return objects that no row backs, with the id left
 * at -1, made by the private disziplin/turnierId constructor.
 */
using System;
using System.Data;
using System.Collections;

using DBFramework;

namespace VerwaltungDbBib
{
    public class Gebuehr : SQLObjekt
    {
        /// <summary>
        /// The second argument of each descriptor is the column name. sucheInDB reads the
        /// "gebuehrid" column by that literal, and the loading constructor indexes columns by each
        /// attribute's getName(), so these strings and the table's columns have to agree.
        /// </summary>
        private static DBAttrStatic gebuehrIdStatic =
            new DBAttrStatic(true, "gebuehrid", "Gebuehr-ID", 5);

        private static DBAttrStatic turnierIdStatic =
            new DBAttrStatic(true, "turnierid", "Turnier-ID", 5);

        private static DBAttrStatic turnierArtStatic =
            new DBAttrStatic(true, "turnierart", "Turnier-Art", 5);

        private static DBAttrStatic standardStatic =
            new DBAttrStatic(false, "standard", "Standard", 5);

        private static DBAttrStatic ermaessigtStatic =
            new DBAttrStatic(false, "ermaessigt", "Ermäßigt", 5);

        private static DBAttrStatic disziplinStatic =
            new DBAttrStatic(false, "disziplin", "Disziplin", 40);


        private DBAttrInt gebuehrIdAttr;
        private DBAttrIntMitDB turnierIdAttr;
        private DBAttrIntMitDB turnierArtAttr;
        private DBAttrStringMitDB standardAttr;
        private DBAttrStringMitDB ermaessigtAttr;
        private DBAttrStringMitDB disziplinAttr;

        //Konstruktoren:

        //Konstruktor mit DB-Suchergebnis: hoechste Prioritaet; vor allen anderen:
        private Gebuehr(DBConnect dbCon, DataTable suchErgebnis)
        {
            // Defaults come first so every attribute exists before statusInitAusDB and the copy
            // loop. The loop then overwrites each of them, so the -1 id becomes the row's
            // gebuehrid.
            gebuehrIdAttr = new DBAttrInt(gebuehrIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            turnierArtAttr = new DBAttrIntMitDB(turnierArtStatic, 1);
            standardAttr = new DBAttrStringMitDB(standardStatic, "");
            ermaessigtAttr = new DBAttrStringMitDB(ermaessigtStatic, "");
            disziplinAttr = new DBAttrStringMitDB(disziplinStatic, "");

            statusInitAusDB();

            //Satz-Daten lt. DB-Suchergebnis ueberschreiben:
            int i;
            DBAttrBasis attArtRef;

            ArrayList vAttarr = getAttrVector();
            // Copies row 0 only. Each attribute from getAttrVector is set from the column with its
            // own name, as a string that setValue has to take. Further rows are ignored. A table
            // without rows, or without one of the six columns, throws inside this loop.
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

        //Konstruktor bei neuem Datensatz:
        //mit Disziplin und TurnierId:
        private Gebuehr(string disziplin, int turnierId)
        {
            // Builds a record that no row backs. Id -1 and turnier art 1 are the defaults, and
            // both fee strings start empty.
            gebuehrIdAttr = new DBAttrInt(gebuehrIdStatic, -1);
            turnierArtAttr = new DBAttrIntMitDB(turnierArtStatic, 1);
            standardAttr = new DBAttrStringMitDB(standardStatic, "");
            ermaessigtAttr = new DBAttrStringMitDB(ermaessigtStatic, "");

            statusInitNeu();

            // turnierIdAttr and disziplinAttr are assigned only after statusInitNeu(). In the
            // other two constructors all six attributes exist before the status call.
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, turnierId);
            disziplinAttr = new DBAttrStringMitDB(disziplinStatic, disziplin);
        }

        //Weitere Konstruktoren:
        public Gebuehr()
        {
            // Empty record with the same defaults the loading constructor sets before its copy
            // loop: id -1, turnier id 0, turnier art 1 and empty strings.
            gebuehrIdAttr = new DBAttrInt(gebuehrIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            turnierArtAttr = new DBAttrIntMitDB(turnierArtStatic, 1);
            standardAttr = new DBAttrStringMitDB(standardStatic, "");
            ermaessigtAttr = new DBAttrStringMitDB(ermaessigtStatic, "");
            disziplinAttr = new DBAttrStringMitDB(disziplinStatic, "");

            statusInitNeu();
        }

        //Auskunftsmethoden:
        /*
         * liefert Namen der zum Objekt gehoerenden DB-Tabelle
         */
        protected override string getTableName()
        {
            return Gebuehr.getThisTableName();
        }

        protected override System.Collections.ArrayList getAttrVector()
        {
            // Returns a new list on each call, in the order id, turnier id, turnier art, standard,
            // ermaessigt, disziplin. The loading constructor fills only attributes listed here, so
            // a new field must be added here and needs a same-named column.
            ArrayList vAttr = new ArrayList();

            vAttr.Add(gebuehrIdAttr);
            vAttr.Add(turnierIdAttr);
            vAttr.Add(turnierArtAttr);
            vAttr.Add(standardAttr);
            vAttr.Add(ermaessigtAttr);
            vAttr.Add(disziplinAttr);

            return vAttr;
        }

        private static string getThisTableName()
        {
            return "gebuehr";
        }

        // Gibt eigenes Attribut zurueck (z.B. zum Setzen d. Vergleichsoperators):
        public DBAttrInt getGebuehrIdAttr() { return gebuehrIdAttr; }
        public DBAttrIntMitDB getTurnierIdAttr() { return turnierIdAttr; }
        public DBAttrIntMitDB getTurnierArtAttr() { return turnierArtAttr; }
        public DBAttrStringMitDB getStandardAttr() { return standardAttr; }
        public DBAttrStringMitDB getErmaessigtAttr() { return ermaessigtAttr; }
        public DBAttrStringMitDB getDisziplinAttr() { return disziplinAttr; }


        // intern verwendete Methoden --------------------------------------------

        // Loeschmarkierung fuer DB setzen
        public void loeschen()
        {
            statusLoeschen();
        }

        /// <summary>
        /// Runs the base-class search with the given parameters and turns each row whose gebuehrid
        /// is above 0 into a Gebuehr. For example, rows with ids 3, 0 and 7 yield two objects.
        /// </summary>
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            DataTable suchergebnistabelle;
            ArrayList vGebuehrErgebnisliste = new ArrayList();

            suchergebnistabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, suchparameter, "",
                                                                  getTableName());
            foreach (DataRow loeschErg in suchergebnistabelle.Rows)
            {
                // Convert.ToInt32 throws InvalidCastException if the column holds DBNull.
                if (Convert.ToInt32(loeschErg["gebuehrid"]) > 0)
                {
                    // The constructor reads row 0 of whatever table it gets, so each row is passed
                    // on its own through einzelZeile instead of the whole result table.
                    Gebuehr resGeb = new Gebuehr(dbCon, einzelZeile(loeschErg));
                    vGebuehrErgebnisliste.Add(resGeb);
                }

            }

            DBFramework.SQLObjekt.rsClose(suchergebnistabelle);

            return vGebuehrErgebnisliste;
        }

        // spezielle Suche; gibt entsprechend gesuchtes Gebuehr-Objekt zurueck
        public static Gebuehr getGebuehrById(DBConnect dbCon, int gebuehrId)
        {
            Gebuehr s = null;
            ArrayList al_suchparam_loeschen = new ArrayList();

            DataTable suchergebnisTabelle;

            // Negative ids return null without a query. Id 0 is still searched, and unlike
            // sucheInDB this lookup drops no row for an id of 0 or less.
            if (gebuehrId < 0)
            {
                return null;
            }

            DBAttrInt pGebuehrId = new DBAttrInt(gebuehrIdStatic, gebuehrId);
            al_suchparam_loeschen.Add(pGebuehrId);

            suchergebnisTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, al_suchparam_loeschen,
                                                                  "", getThisTableName());

            // Each pass rebuilds the object from row 0 of the full table. With three matches,
            // three objects are built and the last one, equal to the first row, is kept. With no
            // match, s stays null.
            foreach (DataRow loesch_zeile in suchergebnisTabelle.Rows)
            {
                s = new Gebuehr(dbCon, suchergebnisTabelle);
                DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);
            }

            DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);

            return s;
        }

        //liefert ein Gebuehr-Objekt, welches den Eintrag zur
        //angegebenen Turnier-Id und Turnierart enthaelt:
        public static Gebuehr getGebuehrByTurnierId(DBConnect dbCon, int turnierArt, int turnierId)
        {
            // A negative turnier id or turnier art returns null without a query.
            if (turnierId < 0 || turnierArt < 0)
            {
                return null;
            }

            Gebuehr s = null;
            ArrayList vuchparam_loeschen = new ArrayList();
            DataTable suchergebnisTabelle;

            // The criteria are plain DBAttrInt values on the shared descriptors, so they name the
            // same columns as the instance attributes.
            DBAttrInt pTurnierId = new DBAttrInt(turnierIdStatic, turnierId);
            vuchparam_loeschen.Add(pTurnierId);
            DBAttrInt pTurnierArt = new DBAttrInt(turnierArtStatic, turnierArt);
            vuchparam_loeschen.Add(pTurnierArt);

            suchergebnisTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, vuchparam_loeschen,
                                                                  "", getThisTableName());

            foreach (DataRow loesch_zeile in suchergebnisTabelle.Rows)
            {
                s = new Gebuehr(dbCon, suchergebnisTabelle);
                DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);
            }

            DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);

            return s;
        }

        //Methode getGebuehrenTabelle
        //liefert die Tabelle mit den Gebuehreneintraegen zur
        //angegebenen TurnierArt und TurnierId:
        public static DataTable getGebuehrenTabelle(DBConnect dbCon, int turnierArt, int turnierId)
        {
            // Uses the same two criteria as getGebuehrByTurnierId, but negative values are not
            // refused. The result is handed back as a table after rsClose and is not turned into
            // objects.
            ArrayList vuchparam_loeschen = new ArrayList();

            DBAttrInt pTurnierId = new DBAttrInt(turnierIdStatic, turnierId);
            vuchparam_loeschen.Add(pTurnierId);
            DBAttrInt pTurnierArt = new DBAttrInt(turnierArtStatic, turnierArt);
            vuchparam_loeschen.Add(pTurnierArt);

            DataTable suchergebnisTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon,
                                                        vuchparam_loeschen, "", getThisTableName());
            DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);

            return suchergebnisTabelle;
        }

        //Methode getGebuehr:
        //liefert ein Gebuehr-Objekt, welches zur angegebenen Disziplin und
        //Turnier-Id einen Eintrag enthaelt; falls nicht vorhanden,
        //wird null zurueck geliefert:
        public static Gebuehr getGebuehr(DBConnect dbCon, string disziplin, int turnierId)
        {
            // A null or "" disziplin returns null without a query. Otherwise the search uses
            // disziplin and turnier id only; turnier art is not part of it.
            if (!(null == disziplin || disziplin.Equals("")))
            {
                Gebuehr s = null;
                ArrayList vuchparam_loeschen = new ArrayList();

                DataTable suchergebnisTabelle;

                DBAttrString pQuerName = new DBAttrString(disziplinStatic, disziplin);
                vuchparam_loeschen.Add(pQuerName);
                DBAttrInt pTurnierId = new DBAttrInt(turnierIdStatic, turnierId);
                vuchparam_loeschen.Add(pTurnierId);

                suchergebnisTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, vuchparam_loeschen,
                                                                      "", getThisTableName());

                // As in getGebuehrById, the result is built from row 0 and stays null if nothing
                // matches.
                foreach (DataRow loesch_zeile in suchergebnisTabelle.Rows)
                {
                    s = new Gebuehr(dbCon, suchergebnisTabelle);
                    DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);
                }

                DBFramework.SQLObjekt.rsClose(suchergebnisTabelle);

                return s;
            }
            else
            {
                return null;
            }
        }

        //Methode getNeueGebuehr:
        //Wenn der Gebuehr-Eintrag zu den entsprechenden Parametern (disziplin, turnierid)
        //die Anzahl 0 ergibt, wird ein neues Gebuehr-Objekt mit den angegebenen
        //Parametern angelegt;
        //Existiert ein entsprechender Eintrag schon, wird null zurueck geliefert:
        public static Gebuehr getNeueGebuehr(DBConnect dbCon, string disziplin, int turnierId)
        {
            // disziplin is not checked for null here, so a null argument throws
            // NullReferenceException from Equals. An empty disziplin or a negative turnierId
            // returns null.
            if (!disziplin.Equals("") && turnierId >= 0)
            {
                DataTable dt;
                ArrayList arrList = new ArrayList();

                arrList.Add(new DBAttrInt(Gebuehr.turnierIdStatic, turnierId));
                arrList.Add(new DBAttrString(Gebuehr.disziplinStatic, disziplin));

                // Any existing row with the same turnier id and disziplin makes the result null,
                // whatever its turnier art. For example, a row for turnier 4 and disziplin "X"
                // blocks getNeueGebuehr(dbCon, "X", 4).
                dt = SQLObjekt.sucheInDB(dbCon, arrList, "", getThisTableName());
                if (dt.Rows.Count > 0)
                {
                    DBFramework.SQLObjekt.rsClose(dt);
                    return null;
                }
                else
                {
                    DBFramework.SQLObjekt.rsClose(dt);
                    // The returned object is not read from a row: id -1, turnier art 1, empty
                    // standard and ermaessigt.
                    return new Gebuehr(disziplin, turnierId);
                }
            }
            else
            {
                return null;
            }
        }

        public static Gebuehr getLeereGebuehr()
        {
            // Same as a new record with empty disziplin and turnier id 0, but made without the
            // duplicate check that getNeueGebuehr runs.
            return new Gebuehr("", 0);
        }
    }
}
