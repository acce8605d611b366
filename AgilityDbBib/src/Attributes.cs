/*
 * Maps one row of the ttdisplayAttributes table onto an object with a wkid key and eight blocks of
 * four settings each: a multiplier kept as text plus three integers. It builds on the SQLObjekt
 * base from DBFramework. Static DBAttrStatic descriptors hold each column's name and label. Each
 * instance wraps them in value attributes, and getAttrVector lists those attributes in one fixed
 * order that the row reader walks. Objects are made in three ways: search rows are read in and
 * marked as loaded, getNewAttributes and getLeereAttributes create objects marked new, and the
 * public constructor makes a default object with no status call.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

//***************************************************
namespace AgilityDbBib
{
    /// <summary>
    /// Each instance stands for one ttdisplayAttributes row keyed by wkid. The three constructors
    /// differ only in the wkid value they start with and in which base status call, if any, they
    /// make after building the attribute objects.
    /// </summary>
    public class Attributes : SQLObjekt
    {
        //statische Variable fuer die Klasse       //
        private static DBAttrStatic wkIdStatic = new DBAttrStatic(true,  "wkid",     "ID", 5);
        /// <summary>
        /// The remaining descriptors come in eight blocks of four (a1, a2, a3, j1, j2, j3, open,
        /// osen), each naming its _mul, _strecke, _std and _max columns. Renaming a column here
        /// changes the DataRow column that the reading constructor looks up.
        /// </summary>
        private static DBAttrStatic a1MulStatic
                                          = new DBAttrStatic(false, "a1_mul", "A1 Multipl.", 3);
        private static DBAttrStatic a1StreckeStatic
                                          = new DBAttrStatic(false, "a1_strecke", "A1 Strecke", 3);
        private static DBAttrStatic a1StdStatic
                                          = new DBAttrStatic(false, "a1_std", "Standardzeit", 3);
        private static DBAttrStatic a1MaxStatic
                                          = new DBAttrStatic(false, "a1_max", "Max. Zeit", 3);

        private static DBAttrStatic a2MulStatic
                                          = new DBAttrStatic(false, "a2_mul", "A2 Multipl.", 3);
        private static DBAttrStatic a2StreckeStatic
                                          = new DBAttrStatic(false, "a2_strecke", "Strecke", 3);
        private static DBAttrStatic a2StdStatic
                                          = new DBAttrStatic(false, "a2_std", "Standardzeit", 3);
        private static DBAttrStatic a2MaxStatic
                                          = new DBAttrStatic(false, "a2_max", "Max. Zeit", 3);

        private static DBAttrStatic a3MulStatic
                                          = new DBAttrStatic(false, "a3_mul", "A3 Multipl.", 3);
        private static DBAttrStatic a3StreckeStatic
                                          = new DBAttrStatic(false, "a3_strecke", "Strecke", 3);
        private static DBAttrStatic a3StdStatic
                                          = new DBAttrStatic(false, "a3_std", "Standardzeit", 3);
        private static DBAttrStatic a3MaxStatic
                                          = new DBAttrStatic(false, "a3_max", "Max. Zeit", 3);

        private static DBAttrStatic j1MulStatic
                                          = new DBAttrStatic(false, "j1_mul", "J1 Multipl.", 3);
        private static DBAttrStatic j1StreckeStatic
                                          = new DBAttrStatic(false, "j1_strecke", "A1 Strecke", 3);
        private static DBAttrStatic j1StdStatic
                                          = new DBAttrStatic(false, "j1_std", "Standardzeit", 3);
        private static DBAttrStatic j1MaxStatic
                                          = new DBAttrStatic(false, "j1_max", "Max. Zeit", 3);

        private static DBAttrStatic j2MulStatic
                                          = new DBAttrStatic(false, "j2_mul", "J2 Multipl.", 3);
        private static DBAttrStatic j2StreckeStatic
                                          = new DBAttrStatic(false, "j2_strecke", "Strecke", 3);
        private static DBAttrStatic j2StdStatic
                                          = new DBAttrStatic(false, "j2_std", "Standardzeit", 3);
        private static DBAttrStatic j2MaxStatic
                                          = new DBAttrStatic(false, "j2_max", "Max. Zeit", 3);

        private static DBAttrStatic j3MulStatic
                                          = new DBAttrStatic(false, "j3_mul", "J3 Multipl.", 3);
        private static DBAttrStatic j3StreckeStatic
                                          = new DBAttrStatic(false, "j3_strecke", "Strecke", 3);
        private static DBAttrStatic j3StdStatic
                                          = new DBAttrStatic(false, "j3_std", "Standardzeit", 3);
        private static DBAttrStatic j3MaxStatic
                                          = new DBAttrStatic(false, "j3_max", "Max. Zeit", 3);

        private static DBAttrStatic openMulStatic
                                          = new DBAttrStatic(false, "open_mul", "Open Multipl.", 3);
        private static DBAttrStatic openStreckeStatic
                                          = new DBAttrStatic(false, "open_strecke", "Strecke", 3);
        private static DBAttrStatic openStdStatic
                                          = new DBAttrStatic(false, "open_std", "Standardzeit", 3);
        private static DBAttrStatic openMaxStatic
                                          = new DBAttrStatic(false, "open_max", "Max. Zeit", 3);

        private static DBAttrStatic openSenMulStatic
                                          = new DBAttrStatic(false, "osen_mul", "Open Sen. Multipl.", 3);
        private static DBAttrStatic openSenStreckeStatic
                                          = new DBAttrStatic(false, "osen_strecke", "Strecke", 3);
        private static DBAttrStatic openSenStdStatic
                                          = new DBAttrStatic(false, "osen_std", "Standardzeit", 3);
        private static DBAttrStatic openSenMaxStatic
                                          = new DBAttrStatic(false, "osen_max", "Max. Zeit", 3);

        // Instanzen-Attribute
        private DBAttrInt      wkIdAttr;
        /// <summary>
        /// Per-instance values wrap the descriptors above. Every _mul column is held as a string
        /// attribute and the other three per block as integer attributes, so this class never
        /// parses a multiplier into a number.
        /// </summary>
        private DBAttrStringMitDB a1MulAttr;
        private DBAttrIntMitDB a1StreckeAttr;
        private DBAttrIntMitDB a1StdAttr;
        private DBAttrIntMitDB a1MaxAttr;

        private DBAttrStringMitDB a2MulAttr;
        private DBAttrIntMitDB a2StreckeAttr;
        private DBAttrIntMitDB a2StdAttr;
        private DBAttrIntMitDB a2MaxAttr;

        private DBAttrStringMitDB a3MulAttr;
        private DBAttrIntMitDB a3StreckeAttr;
        private DBAttrIntMitDB a3StdAttr;
        private DBAttrIntMitDB a3MaxAttr;

        private DBAttrStringMitDB j1MulAttr;
        private DBAttrIntMitDB j1StreckeAttr;
        private DBAttrIntMitDB j1StdAttr;
        private DBAttrIntMitDB j1MaxAttr;

        private DBAttrStringMitDB j2MulAttr;
        private DBAttrIntMitDB j2StreckeAttr;
        private DBAttrIntMitDB j2StdAttr;
        private DBAttrIntMitDB j2MaxAttr;

        private DBAttrStringMitDB j3MulAttr;
        private DBAttrIntMitDB j3StreckeAttr;
        private DBAttrIntMitDB j3StdAttr;
        private DBAttrIntMitDB j3MaxAttr;

        private DBAttrStringMitDB openMulAttr;
        private DBAttrIntMitDB openStreckeAttr;
        private DBAttrIntMitDB openStdAttr;
        private DBAttrIntMitDB openMaxAttr;

        private DBAttrStringMitDB openSenMulAttr;
        private DBAttrIntMitDB openSenStreckeAttr;
        private DBAttrIntMitDB openSenStdAttr;
        private DBAttrIntMitDB openSenMaxAttr;

        // In DB vorhandene Attribute einlesen
        private Attributes(DBConnect dbCon, DataRow zeile)
        {
            // The defaults set here (wkid 1, multiplier "1,5", integers 0) only make sure every
            // attribute object exists before the row loop; the loop below then overwrites each one
            // from the row.
            wkIdAttr      = new DBAttrInt(wkIdStatic, 1);
            a1MulAttr     = new DBAttrStringMitDB(a1MulStatic, "1,5");
            a1StreckeAttr = new DBAttrIntMitDB(a1StreckeStatic, 0);
            a1StdAttr     = new DBAttrIntMitDB(a1StdStatic, 0);
            a1MaxAttr     = new DBAttrIntMitDB(a1MaxStatic, 0);

            a2MulAttr     = new DBAttrStringMitDB(a2MulStatic, "1,5");
            a2StreckeAttr = new DBAttrIntMitDB(a2StreckeStatic, 0);
            a2StdAttr     = new DBAttrIntMitDB(a2StdStatic, 0);
            a2MaxAttr     = new DBAttrIntMitDB(a2MaxStatic, 0);

            a3MulAttr     = new DBAttrStringMitDB(a3MulStatic, "1,5");
            a3StreckeAttr = new DBAttrIntMitDB(a3StreckeStatic, 0);
            a3StdAttr     = new DBAttrIntMitDB(a3StdStatic, 0);
            a3MaxAttr     = new DBAttrIntMitDB(a3MaxStatic, 0);

            j1MulAttr     = new DBAttrStringMitDB(j1MulStatic, "1,5");
            j1StreckeAttr = new DBAttrIntMitDB(j1StreckeStatic, 0);
            j1StdAttr     = new DBAttrIntMitDB(j1StdStatic, 0);
            j1MaxAttr     = new DBAttrIntMitDB(j1MaxStatic, 0);

            j2MulAttr     = new DBAttrStringMitDB(j2MulStatic, "1,5");
            j2StreckeAttr = new DBAttrIntMitDB(j2StreckeStatic, 0);
            j2StdAttr     = new DBAttrIntMitDB(j2StdStatic, 0);
            j2MaxAttr     = new DBAttrIntMitDB(j2MaxStatic, 0);

            j3MulAttr     = new DBAttrStringMitDB(j3MulStatic, "1,5");
            j3StreckeAttr = new DBAttrIntMitDB(j3StreckeStatic, 0);
            j3StdAttr     = new DBAttrIntMitDB(j3StdStatic, 0);
            j3MaxAttr     = new DBAttrIntMitDB(j3MaxStatic, 0);

            openMulAttr     = new DBAttrStringMitDB(openMulStatic, "1,5");
            openStreckeAttr = new DBAttrIntMitDB(openStreckeStatic, 0);
            openStdAttr     = new DBAttrIntMitDB(openStdStatic, 0);
            openMaxAttr     = new DBAttrIntMitDB(openMaxStatic, 0);

            openSenMulAttr     = new DBAttrStringMitDB(openSenMulStatic, "1,5");
            openSenStreckeAttr = new DBAttrIntMitDB(openSenStreckeStatic, 0);
            openSenStdAttr     = new DBAttrIntMitDB(openSenStdStatic, 0);
            openSenMaxAttr     = new DBAttrIntMitDB(openSenMaxStatic, 0);


            // The base status call comes first, then the values are copied, and
            // syncMitDBEinfuegenOK runs last; the object is therefore fully filled before the
            // final sync.
            statusInitAusDB();

            // getAttrVector builds a fresh 33-entry list on every call, and here it is called for
            // the Count check and again for the indexer on each pass. The order stays stable
            // because the list is rebuilt the same way each time.
            for (int i = 0;
                     i < getAttrVector().Count;
                     i++)
            {
                DBAttrBasis attr
                            = (DBAttrBasis) getAttrVector()[i];

                // Each attribute's column name is the DataRow key, so the row must carry a column
                // for all 33 names or the indexer throws ArgumentException. A database NULL
                // arrives as DBNull and becomes an empty string through ToString().
                String sErgebnis = zeile[attr.getName()].ToString();

                // Values are handed over as text whatever the attribute type, so turning a string
                // such as "120" into the integer 120 is left to each attribute's setValue.
                attr.setValue(sErgebnis);
            }
            // This runs once, after every column has been copied, so the base call sees the
            // complete row.
            syncMitDBEinfuegenOK(dbCon);
        }

        // Neue Attribute anlegen
        private Attributes(int wkId)
        {
            // These are the same defaults as in the reading constructor, except that wkid takes
            // the caller's value. getLeereAttributes passes 0 and getNewAttributes passes the id
            // it has just checked.
            wkIdAttr      = new DBAttrInt(wkIdStatic, wkId);
            a1MulAttr     = new DBAttrStringMitDB(a1MulStatic, "1,5");
            a1StreckeAttr = new DBAttrIntMitDB(a1StreckeStatic, 0);
            a1StdAttr     = new DBAttrIntMitDB(a1StdStatic, 0);
            a1MaxAttr     = new DBAttrIntMitDB(a1MaxStatic, 0);

            a2MulAttr     = new DBAttrStringMitDB(a2MulStatic, "1,5");
            a2StreckeAttr = new DBAttrIntMitDB(a2StreckeStatic, 0);
            a2StdAttr     = new DBAttrIntMitDB(a2StdStatic, 0);
            a2MaxAttr     = new DBAttrIntMitDB(a2MaxStatic, 0);

            a3MulAttr     = new DBAttrStringMitDB(a3MulStatic, "1,5");
            a3StreckeAttr = new DBAttrIntMitDB(a3StreckeStatic, 0);
            a3StdAttr     = new DBAttrIntMitDB(a3StdStatic, 0);
            a3MaxAttr     = new DBAttrIntMitDB(a3MaxStatic, 0);

            j1MulAttr     = new DBAttrStringMitDB(j1MulStatic, "1,5");
            j1StreckeAttr = new DBAttrIntMitDB(j1StreckeStatic, 0);
            j1StdAttr     = new DBAttrIntMitDB(j1StdStatic, 0);
            j1MaxAttr     = new DBAttrIntMitDB(j1MaxStatic, 0);

            j2MulAttr     = new DBAttrStringMitDB(j2MulStatic, "1,5");
            j2StreckeAttr = new DBAttrIntMitDB(j2StreckeStatic, 0);
            j2StdAttr     = new DBAttrIntMitDB(j2StdStatic, 0);
            j2MaxAttr     = new DBAttrIntMitDB(j2MaxStatic, 0);

            j3MulAttr     = new DBAttrStringMitDB(j3MulStatic, "1,5");
            j3StreckeAttr = new DBAttrIntMitDB(j3StreckeStatic, 0);
            j3StdAttr     = new DBAttrIntMitDB(j3StdStatic, 0);
            j3MaxAttr     = new DBAttrIntMitDB(j3MaxStatic, 0);

            openMulAttr     = new DBAttrStringMitDB(openMulStatic, "1,5");
            openStreckeAttr = new DBAttrIntMitDB(openStreckeStatic, 0);
            openStdAttr     = new DBAttrIntMitDB(openStdStatic, 0);
            openMaxAttr     = new DBAttrIntMitDB(openMaxStatic, 0);

            openSenMulAttr     = new DBAttrStringMitDB(openSenMulStatic, "1,5");
            openSenStreckeAttr = new DBAttrIntMitDB(openSenStreckeStatic, 0);
            openSenStdAttr     = new DBAttrIntMitDB(openSenStdStatic, 0);
            openSenMaxAttr     = new DBAttrIntMitDB(openSenMaxStatic, 0);

            // Marks the object as new through the base class, whereas the reading constructor uses
            // statusInitAusDB.
            statusInitNeu();
        }

        public Attributes()
        {
            // This public constructor sets wkid to 0 and makes no status call, so the object is
            // marked neither new nor loaded. The instance sucheInDB reads no field values, only
            // getTableName, so an object from this constructor is enough to call it.
            wkIdAttr      = new DBAttrInt(wkIdStatic, 0);
            a1MulAttr     = new DBAttrStringMitDB(a1MulStatic, "1,5");
            a1StreckeAttr = new DBAttrIntMitDB(a1StreckeStatic, 0);
            a1StdAttr     = new DBAttrIntMitDB(a1StdStatic, 0);
            a1MaxAttr     = new DBAttrIntMitDB(a1MaxStatic, 0);

            a2MulAttr     = new DBAttrStringMitDB(a2MulStatic, "1,5");
            a2StreckeAttr = new DBAttrIntMitDB(a2StreckeStatic, 0);
            a2StdAttr     = new DBAttrIntMitDB(a2StdStatic, 0);
            a2MaxAttr     = new DBAttrIntMitDB(a2MaxStatic, 0);

            a3MulAttr     = new DBAttrStringMitDB(a3MulStatic, "1,5");
            a3StreckeAttr = new DBAttrIntMitDB(a3StreckeStatic, 0);
            a3StdAttr     = new DBAttrIntMitDB(a3StdStatic, 0);
            a3MaxAttr     = new DBAttrIntMitDB(a3MaxStatic, 0);

            j1MulAttr     = new DBAttrStringMitDB(j1MulStatic, "1,5");
            j1StreckeAttr = new DBAttrIntMitDB(j1StreckeStatic, 0);
            j1StdAttr     = new DBAttrIntMitDB(j1StdStatic, 0);
            j1MaxAttr     = new DBAttrIntMitDB(j1MaxStatic, 0);

            j2MulAttr     = new DBAttrStringMitDB(j2MulStatic, "1,5");
            j2StreckeAttr = new DBAttrIntMitDB(j2StreckeStatic, 0);
            j2StdAttr     = new DBAttrIntMitDB(j2StdStatic, 0);
            j2MaxAttr     = new DBAttrIntMitDB(j2MaxStatic, 0);

            j3MulAttr     = new DBAttrStringMitDB(j3MulStatic, "1,5");
            j3StreckeAttr = new DBAttrIntMitDB(j3StreckeStatic, 0);
            j3StdAttr     = new DBAttrIntMitDB(j3StdStatic, 0);
            j3MaxAttr     = new DBAttrIntMitDB(j3MaxStatic, 0);

            openMulAttr     = new DBAttrStringMitDB(openMulStatic, "1,5");
            openStreckeAttr = new DBAttrIntMitDB(openStreckeStatic, 0);
            openStdAttr     = new DBAttrIntMitDB(openStdStatic, 0);
            openMaxAttr     = new DBAttrIntMitDB(openMaxStatic, 0);

            openSenMulAttr     = new DBAttrStringMitDB(openSenMulStatic, "1,5");
            openSenStreckeAttr = new DBAttrIntMitDB(openSenStreckeStatic, 0);
            openSenStdAttr     = new DBAttrIntMitDB(openSenStdStatic, 0);
            openSenMaxAttr     = new DBAttrIntMitDB(openSenMaxStatic, 0);
        }

        /// <summary>
        /// Must return the same literal as getThisTableName. The instance search uses this method
        /// and the static helpers use the other, so changing only one makes them query different
        /// tables.
        /// </summary>
        protected override String getTableName()
        {
            return "ttdisplayAttributes";
        }

        protected override ArrayList getAttrVector()
        {
            // This list sets the column order for reading a row. Adding a column needs a
            // descriptor, a field, initialisation in all three constructors and an entry here,
            // otherwise the loop in the reading constructor never fills it.
            ArrayList attrVector = new ArrayList();

            // wkid stays first, followed by the eight blocks in the same a1 to osen order as the
            // fields, 33 entries in total.
            attrVector.Add(wkIdAttr);
            attrVector.Add(a1MulAttr);
            attrVector.Add(a1StreckeAttr);
            attrVector.Add(a1StdAttr);
            attrVector.Add(a1MaxAttr);

            attrVector.Add(a2MulAttr);
            attrVector.Add(a2StreckeAttr);
            attrVector.Add(a2StdAttr);
            attrVector.Add(a2MaxAttr);

            attrVector.Add(a3MulAttr);
            attrVector.Add(a3StreckeAttr);
            attrVector.Add(a3StdAttr);
            attrVector.Add(a3MaxAttr);

            attrVector.Add(j1MulAttr);
            attrVector.Add(j1StreckeAttr);
            attrVector.Add(j1StdAttr);
            attrVector.Add(j1MaxAttr);

            attrVector.Add(j2MulAttr);
            attrVector.Add(j2StreckeAttr);
            attrVector.Add(j2StdAttr);
            attrVector.Add(j2MaxAttr);

            attrVector.Add(j3MulAttr);
            attrVector.Add(j3StreckeAttr);
            attrVector.Add(j3StdAttr);
            attrVector.Add(j3MaxAttr);

            attrVector.Add(openMulAttr);
            attrVector.Add(openStreckeAttr);
            attrVector.Add(openStdAttr);
            attrVector.Add(openMaxAttr);

            attrVector.Add(openSenMulAttr);
            attrVector.Add(openSenStreckeAttr);
            attrVector.Add(openSenStdAttr);
            attrVector.Add(openSenMaxAttr);

            return attrVector;
        }

        /// <summary>
        /// A static copy of the table name is needed because the static methods below have no
        /// instance on which to call getTableName.
        /// </summary>
        private static String getThisTableName()
        {
            return "ttdisplayAttributes";
        }

        /// <summary>
        /// The getters return the live attribute objects rather than copies of their values, so
        /// changes made through them change this instance.
        /// </summary>
        public DBAttrInt getWkIdAttr()
        {
            return wkIdAttr;
        }

        public DBAttrStringMitDB getA1MulAttr()
        {
            return a1MulAttr;
        }
        public DBAttrIntMitDB getA1StreckeAttr()
        {
            return a1StreckeAttr;
        }
        public DBAttrIntMitDB getA1StdZeitAttr()
        {
            return a1StdAttr;
        }
        public DBAttrIntMitDB getA1MaxZeitAttr()
        {
            return a1MaxAttr;
        }

        public DBAttrStringMitDB getA2MulAttr()
        {
            return a2MulAttr;
        }
        public DBAttrIntMitDB getA2StreckeAttr()
        {
            return a2StreckeAttr;
        }
        public DBAttrIntMitDB getA2StdZeitAttr()
        {
            return a2StdAttr;
        }
        public DBAttrIntMitDB getA2MaxZeitAttr()
        {
            return a2MaxAttr;
        }

        public DBAttrStringMitDB getA3MulAttr()
        {
            return a3MulAttr;
        }
        public DBAttrIntMitDB  getA3StreckeAttr()
        {
            return a3StreckeAttr;
        }
        public DBAttrIntMitDB  getA3StdZeitAttr()
        {
            return a3StdAttr;
        }
        public DBAttrIntMitDB getA3MaxZeitAttr()
        {
            return a3MaxAttr;
        }

        public DBAttrStringMitDB getJ1MulAttr()
        {
            return j1MulAttr;
        }
        public DBAttrIntMitDB getJ1StreckeAttr()
        {
            return j1StreckeAttr;
        }
        public DBAttrIntMitDB   getJ1StdZeitAttr()
        {
            return j1StdAttr;
        }
        public DBAttrIntMitDB   getJ1MaxZeitAttr()
        {
            return j1MaxAttr;
        }

        public DBAttrStringMitDB getJ2MulAttr()
        {
            return j2MulAttr;
        }
        public DBAttrIntMitDB getJ2StreckeAttr()
        {
            return j2StreckeAttr;
        }
        public DBAttrIntMitDB getJ2StdZeitAttr()
        {
            return j2StdAttr;
        }
        public DBAttrIntMitDB getJ2MaxZeitAttr()
        {
            return j2MaxAttr;
        }

        public DBAttrStringMitDB getJ3MulAttr()
        {
            return j3MulAttr;
        }
        public DBAttrIntMitDB getJ3StreckeAttr()
        {
            return j3StreckeAttr;

        }
        public DBAttrIntMitDB getJ3StdZeitAttr()
        {
         return j3StdAttr;
        }
        public DBAttrIntMitDB getJ3MaxZeitAttr()
        {
            return j3MaxAttr;
        }
        public DBAttrStringMitDB getOpenMulAttr()
        {
            return openMulAttr;
        }
        public DBAttrIntMitDB getOpenStreckeAttr()
        {
            return openStreckeAttr;
        }
        public DBAttrIntMitDB getOpenStdZeitAttr()
        {
            return openStdAttr;
        }
        public DBAttrIntMitDB getOpenMaxZeitAttr()
        {
            return openMaxAttr;
        }
        public DBAttrStringMitDB getOpenSenMulAttr()
        {
            return openSenMulAttr;
        }
        public DBAttrIntMitDB getOpenSenStreckeAttr()
        {
            return openSenStreckeAttr;
        }
        public DBAttrIntMitDB getOpenSenStdZeitAttr()
        {
            return openSenStdAttr;
        }
        public DBAttrIntMitDB getOpenSenMaxZeitAttr()
        {
            return openSenMaxAttr;
        }


        public void loeschen()
        {
            // This only forwards to the base statusLoeschen; the method issues no database
            // statement itself.
            statusLoeschen();
        }

        // mehrere Exemplare des Objektes holen
        public override ArrayList sucheInDB(DBConnect
                                            dbCon, ArrayList suchparameter)
        {
            // Rueckgabe
            ArrayList ergebnis = new ArrayList();

            // lokale
            DataTable suchErgebnis;

            // Runs the base four-argument search against this class's own table, with an empty
            // third argument, filtered by whatever attributes the caller put into suchparameter.
            suchErgebnis  = sucheInDB(dbCon, suchparameter,
                                                  "", getTableName());
            // Every accepted row becomes a separate Attributes object. If no row is accepted the
            // method returns an empty list, never null.
            foreach (DataRow dr in suchErgebnis.Rows)
              {
                // Rows with a wkid of 0 or below are left out, so a saved object from
                // getLeereAttributes (wkid 0) never comes back from this search. A NULL wkid makes
                // Convert.ToInt32 throw InvalidCastException.
                if (Convert.ToInt32(dr[wkIdStatic.getName()]) > 0)
                  {
                    // The reading constructor copies the whole row and marks the object as loaded
                    // from the database.
                    Attributes attr = new Attributes(dbCon, dr);
                    ergebnis.Add(attr);
                  }
              }
            // The table is closed only after the loop, because the loop reads every row from it.
            rsClose(suchErgebnis);

            return ergebnis;
        }
        // Oeffentliche spezifische Methoden
        public static DataTable getAttributes(DBConnect dbCon)
        {
            DataTable rs;

            // No search attributes are added, so the search is not narrowed by wkid or any other
            // column.
            ArrayList suchparameter = new ArrayList ();

            // The DataTable itself is returned to the caller after rsClose; it is not converted to
            // Attributes objects.
            rs = sucheInDB(dbCon, suchparameter, "", getThisTableName());
            rsClose(rs);
            return rs;
        }

        public static Attributes getAttributesByWkId(DBConnect dbCon, int wkId)
        {

            DataTable rs;
            // Stays null when no row matches the given wkid.
            Attributes attr = null;

            ArrayList pSuchparameter = new ArrayList ();

            // The filter is a temporary integer attribute built on the wkid descriptor, so the
            // search uses the same column name as the stored rows.
            pSuchparameter.Add((SQLAttr) new DBAttrInt(wkIdStatic, wkId));
            rs         = sucheInDB(dbCon, pSuchparameter,
                                                  "", getThisTableName());
            // The loop assigns attr for each row it reaches, so the last object assigned is
            // returned. With exactly one matching row, the result is that row's object.
            foreach (DataRow dr in rs.Rows)
              {
                attr = new Attributes(dbCon, dr);
                rsClose(rs);
              }
            rsClose(rs);
            // A returned object is already marked as loaded by the reading constructor; null means
            // no row matched.
            return attr;
        }

        public static Attributes getNewAttributes(DBConnect dbCon, int wkId)
        {

            DataTable rs;

            ArrayList pSuchparameter = new ArrayList ();

            // Uses the same wkid filter as getAttributesByWkId, but here only to test whether a
            // row already exists.
            pSuchparameter.Add((SQLAttr) new DBAttrInt(wkIdStatic, wkId));
            rs         = sucheInDB(dbCon, pSuchparameter,
                                                  "", getThisTableName());
            // Any existing row for this wkid gives null instead of a second object. For example,
            // if wkId 7 is already stored, the method returns null and creates nothing.
            if (rs.Rows.Count > 0)
              {
                rsClose(rs);
                return null;
              }
            rsClose(rs);
            // The new object is built only after the check. It carries the requested wkid and is
            // marked new through statusInitNeu.
            Attributes attr = new Attributes(wkId);
            return attr;
        }


        public static Attributes getLeereAttributes()
        {

            // Unlike getNewAttributes, this method does no database check. The object gets wkid 0
            // and the default values, and is marked new.
            Attributes attr = new Attributes(0);

            return attr;
        }
    }
}
