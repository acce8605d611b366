/*
 * Maps one row of the terminschutzset table, a turnier id plus seven pairs of TS number and date
 * string, onto an SQLObjekt built from DBFramework attribute objects. Static descriptors supply
 * the column names, and getAttrVector lists the instance attributes in a fixed order that the
 * loading constructor walks to copy a DataTable row into them. Static finders query by id, turnier
 * id, TS number or date and turn the first hit into an object through that loading constructor.
 * The other constructors create objects marked new with statusInitNeu. getNeuesTerminschutzSet
 * hands out a new set only when the tournament has none yet, and loeschen passes the object to
 * statusLoeschen.
 */
using DBFramework;
using System;
using System.Collections;
using System.Data;

namespace VerwaltungDbBib
{
    public class TsSet : SQLObjekt
    {
        // Statische Deklaration der Beschreibungsobjekte: an wen werden diese weitergegeben,
        // Datentyp, Feldlaenge, Prompts (fuer Nutzereingaben, Endnutzerausgaben,
        // Fehlermeldungen...)

        // Namen werden auch fuer den Datenbankfeldnamen verwendet

        private static DBAttrStatic tsSetIdStatic = new DBAttrStatic(true, "tssetid", "ID", 5);
        /// <summary>
        /// turnierIdStatic is also the search key in getTerminschutzSetByTurnierId and
        /// getNeuesTerminschutzSet, so changing its name string changes both lookups as well as the
        /// stored column. Of all the descriptors, only tsSetIdStatic is built with true as the
        /// first argument.
        /// </summary>
        private static DBAttrStatic turnierIdStatic = new DBAttrStatic(false, "turnierid", "Turnier-ID", 5);

        /// <summary>
        /// Slot n pairs column tsnrN with datumN for n from 1 to 7. The finders by number and by
        /// date search all seven columns of one kind, so adding a slot means extending those SQL
        /// strings too.
        /// </summary>
        private static DBAttrStatic tsNr1Static = new DBAttrStatic(false, "tsnr1", "TS-NR 1", 10);
        private static DBAttrStatic datum1Static = new DBAttrStatic(false, "datum1", "TS-Datum 1", 8);

        private static DBAttrStatic tsNr2Static = new DBAttrStatic(false, "tsnr2", "TS-NR 2", 10);
        private static DBAttrStatic datum2Static = new DBAttrStatic(false, "datum2", "TS-Datum 2", 8);

        private static DBAttrStatic tsNr3Static = new DBAttrStatic(false, "tsnr3", "TS-NR 3", 10);
        private static DBAttrStatic datum3Static = new DBAttrStatic(false, "datum3", "TS-Datum 3", 8);

        private static DBAttrStatic tsNr4Static = new DBAttrStatic(false, "tsnr4", "TS-NR 4", 10);
        private static DBAttrStatic datum4Static = new DBAttrStatic(false, "datum4", "TS-Datum 4", 8);

        private static DBAttrStatic tsNr5Static = new DBAttrStatic(false, "tsnr5", "TS-NR 5", 10);
        private static DBAttrStatic datum5Static = new DBAttrStatic(false, "datum5", "TS-Datum 5", 8);

        private static DBAttrStatic tsNr6Static = new DBAttrStatic(false, "tsnr6", "TS-NR 6", 10);
        private static DBAttrStatic datum6Static = new DBAttrStatic(false, "datum6", "TS-Datum 6", 8);

        private static DBAttrStatic tsNr7Static = new DBAttrStatic(false, "tsnr7", "TS-NR 7", 10);
        private static DBAttrStatic datum7Static = new DBAttrStatic(false, "datum7", "TS-Datum 7", 8);


        // weitere Attribute

        private DBAttrInt tsSetIdAttr; //  wird vom DBMS generiert
        private DBAttrIntMitDB turnierIdAttr;

        /// <summary>
        /// The seven number and date pairs appear in getAttrVector as number then date. That is
        /// also the order in which the loading constructor fills them.
        /// </summary>
        private DBAttrStringMitDB tsNr1Attr;
        private DBAttrStringMitDB datum1Attr;

        private DBAttrStringMitDB tsNr2Attr;
        private DBAttrStringMitDB datum2Attr;

        private DBAttrStringMitDB tsNr3Attr;
        private DBAttrStringMitDB datum3Attr;

        private DBAttrStringMitDB tsNr4Attr;
        private DBAttrStringMitDB datum4Attr;

        private DBAttrStringMitDB tsNr5Attr;
        private DBAttrStringMitDB datum5Attr;

        private DBAttrStringMitDB tsNr6Attr;
        private DBAttrStringMitDB datum6Attr;

        private DBAttrStringMitDB tsNr7Attr;
        private DBAttrStringMitDB datum7Attr;



        // Konstruktor illegal - nur mittels DB bzw. suche in DB
        public TsSet(DBConnect dbCon, DataTable suchErgebnis)
        {
            // Every attribute first gets a placeholder value (-1, 0 or an empty string), so
            // getAttrVector returns no null entries. The loop below calls getName and setValue on
            // each entry and overwrites all of them from the row.
            tsSetIdAttr = new DBAttrInt(tsSetIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            // wenn id=-1 ist, generiert das DBMS den eindeutigen ID -Wert

            tsNr1Attr = new DBAttrStringMitDB(tsNr1Static, "");
            datum1Attr = new DBAttrStringMitDB(datum1Static, "");

            tsNr2Attr = new DBAttrStringMitDB(tsNr2Static, "");
            datum2Attr = new DBAttrStringMitDB(datum2Static, "");

            tsNr3Attr = new DBAttrStringMitDB(tsNr3Static, "");
            datum3Attr = new DBAttrStringMitDB(datum3Static, "");

            tsNr4Attr = new DBAttrStringMitDB(tsNr4Static, "");
            datum4Attr = new DBAttrStringMitDB(datum4Static, "");

            tsNr5Attr = new DBAttrStringMitDB(tsNr5Static, "");
            datum5Attr = new DBAttrStringMitDB(datum5Static, "");

            tsNr6Attr = new DBAttrStringMitDB(tsNr6Static, "");
            datum6Attr = new DBAttrStringMitDB(datum6Static, "");

            tsNr7Attr = new DBAttrStringMitDB(tsNr7Static, "");
            datum7Attr = new DBAttrStringMitDB(datum7Static, "");


            statusInitAusDB();  // kein COMMIT auf der DB ausfuehren!

            // interne Datenstruktur (Liste) fuettern...
            int i;
            DBAttrBasis attr;
            ArrayList liste;

            liste = getAttrVector();
            // Each attribute looks up its own column by name in the first row of suchErgebnis, and
            // the cell is turned into a string before setValue. An int id of 42 arrives as "42",
            // and a database NULL arrives as an empty string through DBNull.ToString. A table with
            // no rows makes Rows[0] throw IndexOutOfRangeException. A column name missing from the
            // table makes the indexer throw ArgumentException.
            for (i = 0; i < liste.Count; i++)
            {
                attr = (DBAttrBasis)liste[i];
                DataRow einTupel = suchErgebnis.Rows[0];
                DataColumn spalte = suchErgebnis.Columns[attr.getName()];
                string temp = suchErgebnis.Rows[0][attr.getName()].ToString();
                attr.setValue(temp);

            } // for 

            // Runs last, after every attribute holds the row's values, with the same connection
            // the data was read from.
            syncMitDBEinfuegenOK(dbCon);
        }

        // zum Ablegen eines neuen Objekts auf der DB, (id = -1 soll die DB hochzaehlen!) und
        public TsSet(string tsNr1, string datum1, string tsNr2, string datum2, string tsNr3, string datum3, string tsNr4,
                     string datum4, string tsNr5, string datum5, string tsNr6, string datum6, string tsNr7, string datum7, int turnierId)
        {
            // Id -1 marks an object that has no database key yet. Here statusInitNeu runs before
            // the remaining attributes are created, while the other constructors call it later.
            tsSetIdAttr = new DBAttrInt(tsSetIdStatic, -1);
            statusInitNeu();
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, turnierId);

            tsNr1Attr = new DBAttrStringMitDB(tsNr1Static, tsNr1);
            datum1Attr = new DBAttrStringMitDB(datum1Static, datum1);

            tsNr2Attr = new DBAttrStringMitDB(tsNr2Static, tsNr2);
            datum2Attr = new DBAttrStringMitDB(datum2Static, datum2);

            tsNr3Attr = new DBAttrStringMitDB(tsNr3Static, tsNr3);
            datum3Attr = new DBAttrStringMitDB(datum3Static, datum3);

            tsNr4Attr = new DBAttrStringMitDB(tsNr4Static, tsNr4);
            datum4Attr = new DBAttrStringMitDB(datum4Static, datum4);

            tsNr5Attr = new DBAttrStringMitDB(tsNr5Static, tsNr5);
            datum5Attr = new DBAttrStringMitDB(datum5Static, datum5);

            tsNr6Attr = new DBAttrStringMitDB(tsNr6Static, tsNr6);
            datum6Attr = new DBAttrStringMitDB(datum6Static, datum6);

            tsNr7Attr = new DBAttrStringMitDB(tsNr7Static, tsNr7);
            datum7Attr = new DBAttrStringMitDB(datum7Static, datum7);
        }


        // Konstruktor fuer ein neues TsSet Objekt, damit auch die  nutzerSichtbaren
        // Namn der Attribttabellements gesetzt sind.
        public TsSet(int turnierId)
        {
            // getNeuesTerminschutzSet uses this constructor once it has checked that the
            // tournament has no set yet. All slots start empty, and only the tournament id is
            // taken from the caller.
            tsSetIdAttr = new DBAttrInt(tsSetIdStatic, -1);

            tsNr1Attr = new DBAttrStringMitDB(tsNr1Static, "");
            datum1Attr = new DBAttrStringMitDB(datum1Static, "");

            tsNr2Attr = new DBAttrStringMitDB(tsNr2Static, "");
            datum2Attr = new DBAttrStringMitDB(datum2Static, "");

            tsNr3Attr = new DBAttrStringMitDB(tsNr3Static, "");
            datum3Attr = new DBAttrStringMitDB(datum3Static, "");

            tsNr4Attr = new DBAttrStringMitDB(tsNr4Static, "");
            datum4Attr = new DBAttrStringMitDB(datum4Static, "");

            tsNr5Attr = new DBAttrStringMitDB(tsNr5Static, "");
            datum5Attr = new DBAttrStringMitDB(datum5Static, "");

            tsNr6Attr = new DBAttrStringMitDB(tsNr6Static, "");
            datum6Attr = new DBAttrStringMitDB(datum6Static, "");

            tsNr7Attr = new DBAttrStringMitDB(tsNr7Static, "");
            datum7Attr = new DBAttrStringMitDB(datum7Static, "");


            statusInitNeu();
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, turnierId);

        }

        // damit wir die nutzerSichtbaren Namen zur Verfuegung haben
        public TsSet()
        {
            // Every attribute holds its placeholder value, including turnier id 0, so the object
            // mainly carries the descriptors. getLeeresTerminschutzSet returns exactly this.
            tsSetIdAttr = new DBAttrInt(tsSetIdStatic, -1);
            turnierIdAttr = new DBAttrIntMitDB(turnierIdStatic, 0);
            // wenn id=-1 ist, generiert das DBMS den eindeutigen ID -Wert

            tsNr1Attr = new DBAttrStringMitDB(tsNr1Static, "");
            datum1Attr = new DBAttrStringMitDB(datum1Static, "");

            tsNr2Attr = new DBAttrStringMitDB(tsNr2Static, "");
            datum2Attr = new DBAttrStringMitDB(datum2Static, "");

            tsNr3Attr = new DBAttrStringMitDB(tsNr3Static, "");
            datum3Attr = new DBAttrStringMitDB(datum3Static, "");

            tsNr4Attr = new DBAttrStringMitDB(tsNr4Static, "");
            datum4Attr = new DBAttrStringMitDB(datum4Static, "");

            tsNr5Attr = new DBAttrStringMitDB(tsNr5Static, "");
            datum5Attr = new DBAttrStringMitDB(datum5Static, "");

            tsNr6Attr = new DBAttrStringMitDB(tsNr6Static, "");
            datum6Attr = new DBAttrStringMitDB(datum6Static, "");

            tsNr7Attr = new DBAttrStringMitDB(tsNr7Static, "");
            datum7Attr = new DBAttrStringMitDB(datum7Static, "");

            statusInitNeu();
        }

        // wird irgendwelchen Tipp bzw. Loeschvorgaengen benoetigt
        protected override string getTableName()
        {
            // Must stay equal to the literal in getThisTableName. The static finders use that
            // method because they have no instance on which to call this override.
            return "terminschutzset";
        }

        /// <summary>
        /// Builds a new list on each call, so adding to or removing from the list does not change
        /// the object, though the entries are the live attributes. The order is id, turnier id,
        /// then number and date for slots 1 to 7. Any attribute left out here is never filled by
        /// the loading constructor.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            ArrayList attrListe;
            attrListe = new ArrayList();
            attrListe.Add(tsSetIdAttr);
            attrListe.Add(turnierIdAttr);
            attrListe.Add(tsNr1Attr);
            attrListe.Add(datum1Attr);
            attrListe.Add(tsNr2Attr);
            attrListe.Add(datum2Attr);
            attrListe.Add(tsNr3Attr);
            attrListe.Add(datum3Attr);
            attrListe.Add(tsNr4Attr);
            attrListe.Add(datum4Attr);
            attrListe.Add(tsNr5Attr);
            attrListe.Add(datum5Attr);
            attrListe.Add(tsNr6Attr);
            attrListe.Add(datum6Attr);
            attrListe.Add(tsNr7Attr);
            attrListe.Add(datum7Attr);
            return (attrListe);
        } // getAttrVector

        private static String getThisTableName()
        {
            return "terminschutzset";
        }


        // Methoden
        // Zugriff auf die Attrivute
        public DBAttrInt getTsSetIdAttr()
        {
            return tsSetIdAttr;
        }

        public DBAttrIntMitDB getTurnierIdAttr()
        {
            return turnierIdAttr;
        }

        public DBAttrStringMitDB getTerminschutzNr1Attr()
        {
            return tsNr1Attr;
        }

        public DBAttrStringMitDB getDatumForTsNr1Attr()
        {
            return datum1Attr;
        }

        public DBAttrStringMitDB getTerminschutzNr2Attr()
        {
            return tsNr2Attr;
        }

        public DBAttrStringMitDB getDatumForTsNr2Attr()
        {
            return datum2Attr;
        }

        public DBAttrStringMitDB getTerminschutzNr3Attr()
        {
            return tsNr3Attr;
        }

        public DBAttrStringMitDB getDatumForTsNr3Attr()
        {
            return datum3Attr;
        }

        public DBAttrStringMitDB getTerminschutzNr4Attr()
        {
            return tsNr4Attr;
        }

        public DBAttrStringMitDB getDatumForTsNr4Attr()
        {
            return datum4Attr;
        }

        public DBAttrStringMitDB getTerminschutzNr5Attr()
        {
            return tsNr5Attr;
        }

        public DBAttrStringMitDB getDatumForTsNr5Attr()
        {
            return datum5Attr;
        }

        public DBAttrStringMitDB getTerminschutzNr6Attr()
        {
            return tsNr6Attr;
        }

        public DBAttrStringMitDB getDatumForTsNr6Attr()
        {
            return datum6Attr;
        }

        public DBAttrStringMitDB getTerminschutzNr7Attr()
        {
            return tsNr7Attr;
        }

        public DBAttrStringMitDB getDatumForTsNr7Attr()
        {
            return datum7Attr;
        }


        /// <summary>
        /// Only passes the object to statusLoeschen and takes no connection, so this method sends
        /// nothing to the database itself.
        /// </summary>
        public void loeschen()
        {
            statusLoeschen();
        }

        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            // Rueckgabe ist eine Sammlung von Objektpointern, jedoch nicht zwingend
            // zulaessig weitere, abhaengigen Objekte oder Objektsammlungen muessen ebenfalls hier 
            // instanziiert/bereitgestellt werden, damit ist das System auch von etlichen Aufrufen
            // entlastet...
            ArrayList gefundeneTsSetObjektIdListe; // Rueckgabestruktur der Objektpointer
            DataTable erg;         // Resultset bzw. Tabelle in .NET
            IEnumerator enu;

            gefundeneTsSetObjektIdListe = new ArrayList(); // Rueckgabestruktur der Objektpointer
            // Runs the four-argument base search on this object's table name with the caller's
            // parameters.
            erg = sucheInDB(dbCon, suchparameter, "", getTableName());

            // DB-Trefferliste in Objektstrukturen wandeln und diese zurueckliefern
            enu = erg.Rows.GetEnumerator();
            while (enu.MoveNext())
            {
                // Rows whose tssetid is 0 or less are skipped. Each remaining row goes through
                // einzelZeile before reaching the loading constructor, which reads row 0 of
                // whatever table it gets.
                if (Convert.ToInt32(((DataRow)enu.Current)[tsSetIdStatic.getName()])
                    > 0)
                {
                    gefundeneTsSetObjektIdListe.Add(new TsSet(dbCon, einzelZeile((DataRow)enu.Current)));
                }
            } // while

            // The result table is closed only after the loop, once no row is read any more.
            rsClose(erg);
            return (gefundeneTsSetObjektIdListe);
        }


        // -----------------------------------------------------

        public static TsSet getTerminschutzSetById(DBConnect dbCon, int tsSetId)
        {
            // A negative id returns null without querying; 0 is still searched.
            if(tsSetId < 0)
            {
                return null;
            }

            DataTable erg;
            IEnumerator enu;
            ArrayList suchParameter;

            TsSet tsSetTmp = null;
            suchParameter = new ArrayList();
            // The search key is a DBAttrInt built from the id descriptor, so the base search
            // matches it against the tssetid column.
            suchParameter.Add(new DBAttrInt(tsSetIdStatic, tsSetId));
            erg = sucheInDB(dbCon, suchParameter, "", getThisTableName());

            // Each pass builds the object from the whole table, and the loading constructor reads
            // row 0, so the returned set holds the first row's values. With no rows the loop body
            // never runs and null is returned.
            enu = erg.Rows.GetEnumerator();
            while (enu.MoveNext())
            {
                DataRow einTupel = (DataRow)enu.Current;
                tsSetTmp = new TsSet(dbCon, erg);
            } // while
            rsClose(erg);
            return tsSetTmp;
        }

        public static TsSet getTerminschutzSetByTsNr(DBConnect dbCon,string tsNr)
        {
            // An empty string returns null without a query. A null string throws
            // NullReferenceException at Equals.
            if(tsNr.Equals(""))
            {
                return null;
            }
            DataTable erg;

            TsSet tsSetTmp = null;
            // Single quotes are doubled so that a number such as A'1 becomes A''1 and stays inside
            // the SQL string literal.
            string tsNrSql = tsNr.Replace("'", "''");
            // The same value is compared against all seven tsnr columns, so a number stored in any
            // slot finds its set.
            string sql = "select * from " + getThisTableName() + " where tsnr1='" + tsNrSql + "' OR tsnr2='" + tsNrSql + "' OR tsnr3='" + tsNrSql + "' OR tsnr4='" + tsNrSql + "' OR tsnr5='" + tsNrSql + "' OR tsnr6='" + tsNrSql + "' OR tsnr7='" + tsNrSql + "'";
            erg = executeQuery(dbCon, sql, 1);

            if (erg != null)
            {
                // Only the first matching row becomes an object, because the loading constructor
                // reads row 0.
                if (erg.Rows.Count > 0)
                {
                    tsSetTmp = new TsSet(dbCon, erg);
                }
            }
            rsClose(erg);
            
            return tsSetTmp;
        }

        public static TsSet getTerminschutzSetByDate(DBConnect dbCon, string datum)
        {
            // An empty date returns null without a query, and a null string throws at Equals.
            if (datum.Equals(""))
            {
                return null;
            }
            DataTable erg;

            TsSet tsSetTmp = null;
            string datumSql = datum.Replace("'", "''");
            // The date is compared as exact text against datum1 to datum7. A value stored in any
            // other text form therefore does not match.
            string sql = "select * from " + getThisTableName() + " where datum1='" + datumSql + "' OR datum2='" + datumSql + "' OR datum3='" + datumSql + "' OR datum4='" + datumSql + "' OR datum5='" + datumSql + "' OR datum6='" + datumSql + "' OR datum7='" + datumSql + "'";
            erg = executeQuery(dbCon, sql, 1);

            if (erg != null)
            {
                if (erg.Rows.Count > 0)
                {
                    // As in the number lookup, only the first matching row is turned into an
                    // object.
                    tsSetTmp = new TsSet(dbCon, erg);
                }
            }
            
            rsClose(erg);

            return tsSetTmp;
        }


        public static TsSet getTerminschutzSetByTurnierId(DBConnect dbCon, int turnierId)
        {
            // Works like getTerminschutzSetById but is keyed on turnierid. A negative id returns
            // null, while 0 is still searched.
            if(turnierId < 0)
            {
                return null;
            }
            DataTable erg;
            IEnumerator enu;
            ArrayList suchParameter;
            TsSet tsSetTmp = null;
            suchParameter = new ArrayList();
            suchParameter.Add(new DBAttrInt(turnierIdStatic, turnierId));
            erg = sucheInDB(dbCon, suchParameter, "", getThisTableName());

            enu = erg.Rows.GetEnumerator();
            while (enu.MoveNext())
            {
                DataRow einTupel = (DataRow)enu.Current;
                // The returned set reflects row 0 of the result, and null comes back when the
                // tournament has no row.
                tsSetTmp = new TsSet(dbCon, erg);
            } // while
            rsClose(erg);
            return tsSetTmp;
        }


        public static TsSet getNeuesTerminschutzSet(DBConnect dbCon, int turnierId)
        {
            // Ids below 1 return null, which is stricter than getTerminschutzSetByTurnierId, where
            // 0 is still searched.
            if (turnierId < 1)
            {
                return null;
            }

            DataTable erg;
            ArrayList suchParameter;

            suchParameter = new ArrayList();
            suchParameter.Add(new DBAttrInt(turnierIdStatic, turnierId));
            erg = sucheInDB(dbCon, suchParameter, "", getThisTableName());

            // An existing row for this tournament means it already has a set, so null is returned
            // instead of a second one. Otherwise an unsaved set with empty slots comes back, and
            // nothing is written to the database here.
            if (erg.Rows.Count > 0)
            {
                rsClose(erg);
                return null;
            }
            else
            {
                rsClose(erg);
                return new TsSet(turnierId);
            }   
        }

        /// <summary>
        /// Returns an unsaved set with turnier id 0 and all fourteen string attributes empty.
        /// </summary>
        public static TsSet getLeeresTerminschutzSet()
        {
            return new TsSet();
        }

    }
}
