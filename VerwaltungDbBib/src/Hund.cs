/*
 * Maps rows of the hund table to Hund objects on top of SQLObjekt, and offers static lookups, list
 * queries and factories for new unsaved records. Twenty static DBAttrStatic descriptors hold each
 * column's name, label and length. Every instance wraps these descriptors in attribute objects,
 * which getAttrVector hands out in a fixed order. Loaded objects come from the private DataTable
 * constructor, which copies the first row of a result into every attribute and then syncs with the
 * connection; new objects come from getNeuenHund or getLeerenHund and start in the new state. The
 * list queries return raw DataTables; the single-record lookups do not filter on deleted, while
 * getHundeListe and getHundeListeByMinMax return only rows with deleted = 0.
 */
using System;
using System.Data;
using System.Collections;


using DBFramework;


namespace VerwaltungDbBib
{
   /// <summary>
   /// Subclass of SQLObjekt that supplies its table name and attribute list through the two
   /// overrides. A new column needs a descriptor, a field, an initialisation in all three
   /// constructors and an entry in getAttrVector, because the loading constructor fills only the
   /// attributes that list returns.
   /// </summary>
   public class Hund :SQLObjekt
   {

      #region static Felder

      /// <summary>
      /// Each descriptor holds the column name, the display label and a length. hundeid is the only
      /// one built with true as its first argument, and its name is also used in sucheInDB to read
      /// the id out of raw rows.
      /// </summary>
      private static DBAttrStatic hundeIdStatic = new DBAttrStatic(true, "hundeid", "ID", 5);
      private static DBAttrStatic nameStatic = new DBAttrStatic(false, "name", "Name", 40);
      private static DBAttrStatic zusatzStatic= new DBAttrStatic(false, "zusatz", "Namenszusatz", 40);
      private static DBAttrStatic rasseStatic = new DBAttrStatic(false, "rasse", "Rasse", 40);
      private static DBAttrStatic wurftagStatic = new DBAttrStatic(false, "wurftag", "Wurftag", 10);
      private static DBAttrStatic chipNrStatic = new DBAttrStatic(false, "chipnr", "Chip-Nr", 20);
      private static DBAttrStatic taetoNrStatic= new DBAttrStatic(false, "taetonr", "Täto-Nr", 20);
      private static DBAttrStatic lbNrStatic = new DBAttrStatic(false, "lbnr", "LB-Nr", 20);
      private static DBAttrStatic zbNrStatic = new DBAttrStatic(false, "zbnr", "ZB-Nr", 20);
      private static DBAttrStatic regNrStatic = new DBAttrStatic(false, "regnr", "Reg-Nr", 20);
      private static DBAttrStatic katalogNrStatic= new DBAttrStatic(false, "katalognr", "Katalog-Nr", 20);
      private static DBAttrStatic farbeStatic = new DBAttrStatic(false, "farbe", "Farbe", 30);
      private static DBAttrStatic biPrfgStatic = new DBAttrStatic(false, "biprfg", "Prüfungen", 20);
      /// <summary>
      /// minmax holds the size code that getGroesseAttr and getHundeListeByMinMax interpret;
      /// instances keep it in an int attribute, not a string one.
      /// </summary>
      private static DBAttrStatic minmaxStatic = new DBAttrStatic(false, "minmax", "Min/Max", 1);
      private static DBAttrStatic geschlechtStatic = new DBAttrStatic(false, "geschlecht", "Geschlecht", 1);
      private static DBAttrStatic impfdatumStatic = new DBAttrStatic(false, "impfdatum", "Impfdatum", 10);
      private static DBAttrStatic tierarztStatic = new DBAttrStatic(false, "tierarzt", "Tierarzt", 40);
      private static DBAttrStatic besitzerStatic= new DBAttrStatic(false, "besitzer", "Besitzer", 20);
      private static DBAttrStatic besitzerIdStatic = new DBAttrStatic(false, "besitzerid", "Besitzer-ID", 5);
      /// <summary>
      /// deleted is 0 on every newly built object; getDeletedHundeListe lists the rows where it is
      /// 1.
      /// </summary>
      private static DBAttrStatic deletedStatic = new DBAttrStatic(false, "deleted" ,"Gelöscht", 1);

      #endregion static Felder

      #region Attribute
      /// <summary>
      /// hundeIdAttr is a plain DBAttrInt while the other fields use the MitDB variants; it starts
      /// at -1 in every constructor, and sucheInDB skips rows whose id is 0 or below.
      /// </summary>
      private DBAttrInt hundeIdAttr;
      private DBAttrStringMitDB nameAttr;
      private DBAttrStringMitDB zusatzAttr;
      private DBAttrStringMitDB rasseAttr;
      private DBAttrStringMitDB wurftagAttr;
      private DBAttrStringMitDB chipNrAttr;
      private DBAttrStringMitDB taetoNrAttr;
      private DBAttrStringMitDB lbNrAttr;
      private DBAttrStringMitDB zbNrAttr;
      private DBAttrStringMitDB regNrAttr;
      private DBAttrStringMitDB katalogNrAttr;
      private DBAttrStringMitDB farbeAttr;
      private DBAttrStringMitDB biPrfgAttr;
      private DBAttrStringMitDB geschlechtAttr;
      private DBAttrStringMitDB impfdatumAttr;
      private DBAttrStringMitDB tierarztAttr;
      private DBAttrStringMitDB besitzerAttr;
      /// <summary>
      /// besitzerIdAttr starts at -1 and minmaxAttr at 0 in every constructor.
      /// </summary>
      private DBAttrIntMitDB besitzerIdAttr;
      private DBAttrIntMitDB minmaxAttr;

      private DBAttrIntMitDB deletedAttr;
      #endregion Attribute

      #region Konstruktoren
      /// <summary>
      /// Builds a loaded object from a query result: it sets the defaults, sets the status, writes
      /// each attribute's column from the first row in getAttrVector order, and finally lets the
      /// base class sync with dbCon. Only Rows[0] is read, so other rows are ignored. An empty
      /// table makes Rows[0] throw IndexOutOfRangeException, and a column missing from the result
      /// makes the name indexer throw ArgumentException.
      /// </summary>
      private Hund(DBConnect dbCon, DataTable suchErgebnis)
      {
         this.hundeIdAttr = new DBAttrInt(hundeIdStatic, -1);
         this.nameAttr = new DBAttrStringMitDB(nameStatic, "");
         this.zusatzAttr = new DBAttrStringMitDB(zusatzStatic, "");
         this.rasseAttr = new DBAttrStringMitDB(rasseStatic, "");
         this.wurftagAttr = new DBAttrStringMitDB(wurftagStatic, "");
         this.chipNrAttr = new DBAttrStringMitDB(chipNrStatic, "");
         this.taetoNrAttr = new DBAttrStringMitDB(taetoNrStatic, "");
         this.lbNrAttr = new DBAttrStringMitDB(lbNrStatic, "");
         this.zbNrAttr = new DBAttrStringMitDB(zbNrStatic, "");
         this.regNrAttr = new DBAttrStringMitDB(regNrStatic, "");
         this.katalogNrAttr = new DBAttrStringMitDB(katalogNrStatic, "");
         this.farbeAttr = new DBAttrStringMitDB(farbeStatic, "");
         this.geschlechtAttr = new DBAttrStringMitDB(geschlechtStatic, "");
         this.biPrfgAttr = new DBAttrStringMitDB(biPrfgStatic, "");
         this.impfdatumAttr = new DBAttrStringMitDB(impfdatumStatic, "");
         this.tierarztAttr = new DBAttrStringMitDB(tierarztStatic, "");
         this.besitzerAttr = new DBAttrStringMitDB(besitzerStatic, "");
         this.besitzerIdAttr = new DBAttrIntMitDB(besitzerIdStatic, -1);
         this.minmaxAttr = new DBAttrIntMitDB(minmaxStatic, 0);
         this.deletedAttr = new DBAttrIntMitDB(deletedStatic, 0);

         // Sets the status before any value is written, at the same point where the other
         // constructors call statusInitNeu.
         statusInitAusDB();

         ArrayList vA = getAttrVector();
         for (int i = 0; i < vA.Count; i++)
         {
            DBAttrBasis dbAttrBas = (DBAttrBasis)vA[i];
            DataRow dR = suchErgebnis.Rows[0];
            DataColumn dataColumn = suchErgebnis.Columns[dbAttrBas.getName()];
            // Every column is read as text: a DBNull becomes an empty string and an int such as 42
            // becomes "42", which is passed to setValue for the int attributes as well.
            String toSet = suchErgebnis.Rows[0][dbAttrBas.getName()].ToString();

            dbAttrBas.setValue(toSet);
         }

         // Runs last, after all values are in place, with the same connection the caller used for
         // the query.
         base.syncMitDBEinfuegenOK(dbCon);
      }

      /// <summary>
      /// Builds a new, unsaved dog from the five identifying values. After statusInitNeu, every
      /// field is set once: the five arguments as given, the other strings to empty, besitzerId to
      /// -1, and minmax and deleted to 0. Only getNeuenHund and getLeerenHund call it.
      /// </summary>
      private Hund(String name, String chipNr, String taetoNr, String lbNr, String zbNr)
      {
         this.hundeIdAttr = new DBAttrInt(hundeIdStatic, -1);
         this.nameAttr = new DBAttrStringMitDB(nameStatic, "");
         this.zusatzAttr = new DBAttrStringMitDB(zusatzStatic, "");
         this.rasseAttr = new DBAttrStringMitDB(rasseStatic, "");
         this.wurftagAttr = new DBAttrStringMitDB(wurftagStatic, "");
         this.chipNrAttr = new DBAttrStringMitDB(chipNrStatic, "");
         this.taetoNrAttr = new DBAttrStringMitDB(taetoNrStatic, "");
         this.lbNrAttr = new DBAttrStringMitDB(lbNrStatic, "");
         this.zbNrAttr = new DBAttrStringMitDB(zbNrStatic, "");
         this.regNrAttr = new DBAttrStringMitDB(regNrStatic, "");
         this.katalogNrAttr = new DBAttrStringMitDB(katalogNrStatic, "");
         this.farbeAttr = new DBAttrStringMitDB(farbeStatic, "");
         this.geschlechtAttr = new DBAttrStringMitDB(geschlechtStatic, "");
         this.biPrfgAttr = new DBAttrStringMitDB(biPrfgStatic, "");
         this.impfdatumAttr = new DBAttrStringMitDB(impfdatumStatic, "");
         this.tierarztAttr = new DBAttrStringMitDB(tierarztStatic, "");
         this.besitzerAttr = new DBAttrStringMitDB(besitzerStatic, "");
         this.besitzerIdAttr = new DBAttrIntMitDB(besitzerIdStatic, -1);
         this.minmaxAttr = new DBAttrIntMitDB(minmaxStatic, 0);

         this.deletedAttr = new DBAttrIntMitDB(deletedStatic, 0);

         this.statusInitNeu();


         ((DBAttrString)this.nameAttr).setValue(name);
         ((DBAttrString)this.chipNrAttr).setValue(chipNr);
         ((DBAttrString)this.taetoNrAttr).setValue(taetoNr);
         ((DBAttrString)this.lbNrAttr).setValue(lbNr);
         ((DBAttrString)this.zbNrAttr).setValue(zbNr);

         ((DBAttrString)this.zusatzAttr).setValue("");
         ((DBAttrString)this.rasseAttr).setValue("");
         ((DBAttrString)this.wurftagAttr).setValue("");
         ((DBAttrString)this.regNrAttr).setValue("");
         ((DBAttrString)this.katalogNrAttr).setValue("");
         ((DBAttrString)this.farbeAttr).setValue("");
         ((DBAttrString)this.geschlechtAttr).setValue("");
         ((DBAttrString)this.biPrfgAttr).setValue("");
         ((DBAttrString)this.impfdatumAttr).setValue("");
         ((DBAttrString)this.tierarztAttr).setValue("");
         ((DBAttrString)this.besitzerAttr).setValue("");
         ((DBAttrInt)this.besitzerIdAttr).setValue(-1);
         ((DBAttrInt)this.minmaxAttr).setValue(0);
         ((DBAttrInt)this.deletedAttr).setValue(0);

      
      }

      /// <summary>
      /// Public constructor for an empty new object, with the same defaults as the others;
      /// statusInitNeu is its last step and no setValue calls follow.
      /// </summary>
      public Hund()
      {
         this.hundeIdAttr = new DBAttrInt(hundeIdStatic, -1);
         this.nameAttr = new DBAttrStringMitDB(nameStatic, "");
         this.zusatzAttr = new DBAttrStringMitDB(zusatzStatic, "");
         this.rasseAttr = new DBAttrStringMitDB(rasseStatic, "");
         this.wurftagAttr = new DBAttrStringMitDB(wurftagStatic, "");
         this.chipNrAttr = new DBAttrStringMitDB(chipNrStatic, "");
         this.taetoNrAttr = new DBAttrStringMitDB(taetoNrStatic, "");
         this.lbNrAttr = new DBAttrStringMitDB(lbNrStatic, "");
         this.zbNrAttr = new DBAttrStringMitDB(zbNrStatic, "");
         this.regNrAttr = new DBAttrStringMitDB(regNrStatic, "");
         this.katalogNrAttr = new DBAttrStringMitDB(katalogNrStatic, "");
         this.farbeAttr = new DBAttrStringMitDB(farbeStatic, "");
         this.geschlechtAttr = new DBAttrStringMitDB(geschlechtStatic, "");
         this.biPrfgAttr = new DBAttrStringMitDB(biPrfgStatic, "");
         this.impfdatumAttr = new DBAttrStringMitDB(impfdatumStatic, "");
         this.tierarztAttr = new DBAttrStringMitDB(tierarztStatic, "");
         this.besitzerAttr = new DBAttrStringMitDB(besitzerStatic, "");
         this.besitzerIdAttr = new DBAttrIntMitDB(besitzerIdStatic, -1);
         this.minmaxAttr = new DBAttrIntMitDB(minmaxStatic, 0);
         this.deletedAttr = new DBAttrIntMitDB(deletedStatic, 0);

         this.statusInitNeu();
      }


      #endregion Konstruktoren

      #region Implementatione abstrakte Methoden
      /// <summary>
      /// Must return the same name as getThisTableName, which the static queries use because they
      /// have no instance.
      /// </summary>
      protected override String getTableName()
      {
         return "hund";
      }

      /// <summary>
      /// Builds a fresh list on each call holding all twenty attributes; the loading constructor
      /// walks it in this order, so each entry needs a matching column in the query result.
      /// </summary>
      protected override ArrayList getAttrVector()
      {
         ArrayList dbAttrList = new ArrayList();
         dbAttrList.Add(this.hundeIdAttr);
         dbAttrList.Add(this.nameAttr);
         dbAttrList.Add(this.zusatzAttr);
         dbAttrList.Add(this.rasseAttr);
         dbAttrList.Add(this.wurftagAttr);
         dbAttrList.Add(this.chipNrAttr);
         dbAttrList.Add(this.taetoNrAttr);
         dbAttrList.Add(this.lbNrAttr);
         dbAttrList.Add(this.zbNrAttr);
         dbAttrList.Add(this.regNrAttr);
         dbAttrList.Add(this.katalogNrAttr);
         dbAttrList.Add(this.farbeAttr);
         dbAttrList.Add(this.geschlechtAttr);
         dbAttrList.Add(this.biPrfgAttr);
         dbAttrList.Add(this.impfdatumAttr);
         dbAttrList.Add(this.tierarztAttr);
         dbAttrList.Add(this.besitzerAttr);
         dbAttrList.Add(this.besitzerIdAttr);
         dbAttrList.Add(this.minmaxAttr);
         dbAttrList.Add(this.deletedAttr);

         return dbAttrList;
      }

      #endregion Implementatione abstrakte Methoden

      #region Allgemeine Methoden

      /// <summary>
      /// Static twin of getTableName for the static lookups; both must stay in step.
      /// </summary>
      private static String getThisTableName()
      {
         return "hund";
      }
      //******************************************************
      #region get Attribute
      //******************************************************

      public DBAttrInt getHundeIdAttr()
      {
         return this.hundeIdAttr;
      }

      public DBAttrStringMitDB getNameAttr()
      {
         return this.nameAttr;
      }

      public DBAttrStringMitDB getZusatzAttr()
      {
         return this.zusatzAttr;
      }

      public DBAttrStringMitDB getRasseAttr()
      {
         return this.rasseAttr;
      }

      public DBAttrStringMitDB getWurftagAttr()
      {
         return this.wurftagAttr;
      }

      public DBAttrStringMitDB getChipNrAttr()
      {
         return this.chipNrAttr;
      }

      public DBAttrStringMitDB getTaetoNrAttr()
      {
         return this.taetoNrAttr;
      }

      public DBAttrStringMitDB getLbNrAttr()
      {
         return this.lbNrAttr;
      }

      public DBAttrStringMitDB getZbNrAttr()
      {
         return this.zbNrAttr;
      }

      public DBAttrStringMitDB getRegNrAttr()
      {
         return this.regNrAttr;
      }

      public DBAttrStringMitDB getKatalogNrAttr()
      {
         return this.katalogNrAttr;
      }

      public DBAttrStringMitDB getFarbeAttr()
      {
         return this.farbeAttr;
      }

      public DBAttrStringMitDB getGeschlechtAttr()
      {
         return this.geschlechtAttr;
      }

      public DBAttrStringMitDB getBiPrfgAttr()
      {
         return this.biPrfgAttr;
      }

      public DBAttrStringMitDB getImpfdatumAttr()
      {
         return this.impfdatumAttr;
      }

      public DBAttrStringMitDB getTierarztAttr()
      {
         return this.tierarztAttr;
      }

      public DBAttrStringMitDB getBesitzerAttr()
      {
         return this.besitzerAttr;
      }

      public DBAttrIntMitDB getBesitzerIdAttr()
      {
         return this.besitzerIdAttr;
      }

      public DBAttrIntMitDB getMinMaxAttr()
      {
         return this.minmaxAttr;
      }

      public DBAttrIntMitDB getDeletedAttr()
		{
			return this.deletedAttr;
		}

      /// <summary>
      /// Größe des Hundes als "S", "M" oder "L", abgeleitet aus minmax (2/3/4, +10 wenn einzumessen).
      /// </summary>
      public DBAttrBasis getGroesseAttr()
      {
         // Only the last decimal digit counts: 13 % 10 = 3 gives "M", 12 gives "S", 4 gives "L".
         // The values 0, 1 and 5 to 9 give an empty string, and so do negative values such as -2,
         // whose remainder is -2. The result is a new object built on each call, not minmaxAttr
         // itself.
         int klasse = this.minmaxAttr.intValue() % 10;
         return new DBAttrString(minmaxStatic, klasse == 2 ? "S" : klasse == 3 ? "M" : klasse == 4 ? "L" : "");
      }

		#endregion get Attribute


		/// <summary>
		/// Only changes the object's status through the base class; its attribute values stay as
		/// they are.
		/// </summary>
		public void loeschen()
      {
         this.statusLoeschen();
      }
      #endregion Allgemeine Methoden


      /// <summary>
      /// Runs the base-class search with the given parameters and an empty extra clause, then turns
      /// each row with an id above 0 into a Hund built from einzelZeile(row). Rows with id 0 or
      /// below are skipped, and no match yields an empty list. A DBNull id makes Convert.ToInt32
      /// throw InvalidCastException.
      /// </summary>
      public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
      {
         ArrayList liste = new ArrayList();
         
         String parameter = "";

         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, parameter, this.getTableName()); ;
         DataRow dR;
         foreach (DataRow row in suchErgebnis.Rows)
         {
            dR = row;
            int hundeId = Convert.ToInt32(dR[hundeIdStatic.getName()]);

            if (hundeId > 0)
            {
               Hund hund = new Hund(dbCon, einzelZeile(row));

               liste.Add(hund);
            }
         }

         // Closed only after the loop, once every object has been built from its row.
         SQLObjekt.rsClose(suchErgebnis);
         return liste;
      }
      
      /// <summary>
      /// Looks up one record by exact id, deleted ones included. A negative id returns null without
      /// a query, while 0 still runs the search, and no matching row returns null.
      /// </summary>
      public static Hund getHundById(DBConnect dbCon, int hundeId)
      {
         if (hundeId < 0)
         {
            return null;
         }
         Hund hund = null;

         ArrayList suchparameter = new ArrayList();
         suchparameter.Add(new DBAttrInt(Hund.hundeIdStatic, hundeId));

         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", Hund.getThisTableName());

         foreach (DataRow row in suchErgebnis.Rows)
         {
            // Passes the whole table, so the constructor reads its first row; with several matches
            // each pass rebuilds from that same first row.
            hund = new Hund(dbCon, suchErgebnis);
            SQLObjekt.rsClose(suchErgebnis); // nur eins davon 
         }

         SQLObjekt.rsClose(suchErgebnis);
         return hund;
      }


      /// <summary>
      /// Searches by exact equality on whichever of name, chipNr and taetoNr are non-empty,
      /// combined in one query; if all three are empty it returns null without a query. A null
      /// argument throws NullReferenceException at Equals, and with several matches the first row
      /// wins.
      /// </summary>
      public static Hund getHund(DBConnect dbCon, String name, String chipNr, String taetoNr)
      {
         if (name.Equals("") && chipNr.Equals("") && taetoNr.Equals(""))
         {
            return null;
         }
         Hund hund = null;

         ArrayList suchparameter = new ArrayList();
         if(!name.Equals(""))
         {
            suchparameter.Add(new DBAttrString(Hund.nameStatic, name));
         }
         if(!chipNr.Equals(""))
         {
            suchparameter.Add(new DBAttrString(Hund.chipNrStatic, chipNr));
         }
         if(!taetoNr.Equals( ""))
         {
            suchparameter.Add(new DBAttrString(Hund.taetoNrStatic, taetoNr));       
         }

         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", Hund.getThisTableName());

         foreach (DataRow row in suchErgebnis.Rows)
         {
            hund = new Hund(dbCon, suchErgebnis);
            SQLObjekt.rsClose(suchErgebnis); // nur eins davon 
         }

         SQLObjekt.rsClose(suchErgebnis);
         return hund;
      }



      /// <summary>
      /// Finds a dog whose chipnr, taetonr, zbnr or lbnr equals identNr, using one hand-built SQL
      /// statement instead of search parameters; deleted records are included.
      /// </summary>
      public static Hund getHundByIdentNr(DBConnect dbCon, String identNr)
      {

         if (identNr.Equals(""))
         {
            return null;
         }
         Hund hund = null;

         // Doubles each single quote so the value stays inside its SQL string literal: ab'c
         // becomes ab''c.
         String identNrSql = identNr.Replace("'", "''");

         String statementStr = "select * from hund where chipnr='" + identNrSql
                               + "' OR taetonr='" + identNrSql
                               + "' OR zbnr='" + identNrSql
                               + "' OR lbnr='" + identNrSql
                               + "' ";

         // The result is checked both for null and for zero rows; either case leaves hund null.
         DataTable suchErgebnis = SQLObjekt.executeQuery(dbCon, statementStr, 1);
         if (suchErgebnis != null)
         {
            if (suchErgebnis.Rows.Count > 0)
            {
               hund = new Hund(dbCon, suchErgebnis);
            }
         }

         SQLObjekt.rsClose(suchErgebnis);

         return hund;
      }

      /// <summary>
      /// Exact match on chipnr, deleted records included. Empty input returns null without a query,
      /// and a null argument throws at Equals.
      /// </summary>
      public static Hund getHundByChipNr(DBConnect dbCon, String chipNr)
      {
         if (chipNr.Equals(""))
         {
            return null;
         }
         Hund hund = null;

         ArrayList suchparameter = new ArrayList();
         suchparameter.Add(new DBAttrString(Hund.chipNrStatic, chipNr));

         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", Hund.getThisTableName());

         foreach (DataRow row in suchErgebnis.Rows)
         {
            hund = new Hund(dbCon, suchErgebnis);
            SQLObjekt.rsClose(suchErgebnis); // nur eins davon 
         }

         SQLObjekt.rsClose(suchErgebnis);
         return hund;
      }

      /// <summary>
      /// Same pattern as getHundByChipNr, matching taetonr exactly; with several matches the first
      /// row wins.
      /// </summary>
      public static Hund getHundByTaetoNr(DBConnect dbCon, String taetoNr)
      {
         if (taetoNr.Equals(""))
         {
            return null;
         }
         Hund hund = null;

         ArrayList suchparameter = new ArrayList();
         suchparameter.Add(new DBAttrString(Hund.taetoNrStatic, taetoNr));

         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", Hund.getThisTableName());

         foreach (DataRow row in suchErgebnis.Rows)
         {
            hund = new Hund(dbCon, suchErgebnis);
            SQLObjekt.rsClose(suchErgebnis); // nur eins davon 
         }

         SQLObjekt.rsClose(suchErgebnis);
         return hund;
      }

      /// <summary>
      /// Same pattern as getHundByChipNr, matching lbnr exactly.
      /// </summary>
      public static Hund getHundByLbNr(DBConnect dbCon, String lbNr)
      {
         if (lbNr.Equals(""))
         {
            return null;
         }
         Hund hund = null;

         ArrayList suchparameter = new ArrayList();
         suchparameter.Add(new DBAttrString(Hund.lbNrStatic, lbNr));

         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", Hund.getThisTableName());

         foreach (DataRow row in suchErgebnis.Rows)
         {
            hund = new Hund(dbCon, suchErgebnis);
            SQLObjekt.rsClose(suchErgebnis); // nur eins davon 
         }

         SQLObjekt.rsClose(suchErgebnis);
         return hund;
      }

      /// <summary>
      /// Same pattern as getHundByChipNr, matching zbnr exactly.
      /// </summary>
      public static Hund getHundByZbNr(DBConnect dbCon, String zbNr)
      {
         if (zbNr.Equals(""))
         {
            return null;
         }
         Hund hund = null;

         ArrayList suchparameter = new ArrayList();
         suchparameter.Add(new DBAttrString(Hund.zbNrStatic, zbNr));

         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", Hund.getThisTableName());

         foreach (DataRow row in suchErgebnis.Rows)
         {
            hund = new Hund(dbCon, suchErgebnis);
            SQLObjekt.rsClose(suchErgebnis); // nur eins davon 
         }

         SQLObjekt.rsClose(suchErgebnis);
         return hund;
      }


      /// <summary>
      /// Returns the raw result table of active dogs whose name and four number columns start with
      /// the given prefixes, sorted by the columns that were filled in. A null argument throws
      /// NullReferenceException at Equals.
      /// </summary>
      public static DataTable getHundeListe(DBConnect dbCon, String name, String chipNr, String taetoNr, String zbNr, String lbNr)
      {
         String sortierung = "";

         ArrayList suchparameter = new ArrayList();

         // A sort key is appended for each non-empty filter, in the fixed order name, chipnr,
         // taetonr, zbnr, lbnr, separated by commas: chipNr and lbNr given yields "chipnr asc,
         // lbnr asc".
         if (!name.Equals(""))
         {
            sortierung = sortierung + "name asc";
         }

         if (!chipNr.Equals(""))
         {
            if (sortierung.Equals(""))
            {
               sortierung = sortierung + "chipnr asc";
            }
            else
            {
               sortierung = sortierung + ", chipnr asc";
            }
         }

         if (!taetoNr.Equals(""))
         {
            if (sortierung.Equals(""))
            {
               sortierung = sortierung + "taetonr asc";
            }
            else
            {
               sortierung = sortierung + ", taetonr asc";
            }
         }

         if (!zbNr.Equals(""))
         {
            if (sortierung.Equals(""))
            {
               sortierung = sortierung + "zbnr asc";
            }
            else
            {
               sortierung = sortierung + ", zbnr asc";
            }
         }

         if (!lbNr.Equals(""))
         {
            if (sortierung.Equals(""))
            {
               sortierung = sortierung + "lbnr asc";
            }
            else
            {
               sortierung = sortierung + ", lbnr asc";
            }
         }

         // With no filter filled in, the list is sorted by name.
         if (sortierung.Equals(""))
         {
            sortierung = sortierung + "name asc";
         }
         else
         {
            sortierung = sortierung + "";
         }

         // All five filters are always added as LIKE prefix matches: "Re" becomes "Re%", and an
         // empty filter becomes just "%".
         DBAttrString nameAttr = new DBAttrString(Hund.nameStatic, name + "%");
         nameAttr.setVergleichsOperator(DBAttrBasis.LIKE);
         suchparameter.Add(nameAttr);

         DBAttrString chipNrAttr = new DBAttrString(Hund.chipNrStatic, chipNr + "%");
         chipNrAttr.setVergleichsOperator(DBAttrBasis.LIKE);
         suchparameter.Add(chipNrAttr);

         DBAttrString taetoNrAttr = new DBAttrString(Hund.taetoNrStatic, taetoNr + "%");
         taetoNrAttr.setVergleichsOperator(DBAttrBasis.LIKE);
         suchparameter.Add(taetoNrAttr);

         DBAttrString zbNrAttr = new DBAttrString(Hund.zbNrStatic, zbNr + "%");
         zbNrAttr.setVergleichsOperator(DBAttrBasis.LIKE);
         suchparameter.Add(zbNrAttr);

         DBAttrString lbNrAttr = new DBAttrString(Hund.lbNrStatic, lbNr + "%");
         lbNrAttr.setVergleichsOperator(DBAttrBasis.LIKE);
         suchparameter.Add(lbNrAttr);

         // Restricts the list to active records.
         suchparameter.Add(new DBAttrInt(Hund.deletedStatic, 0));

         // The ORDER BY clause is passed as the extra text that follows the search conditions.
         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, " ORDER BY " + sortierung, getThisTableName());

         SQLObjekt.rsClose(suchErgebnis);
         return suchErgebnis;
      }

      /// <summary>
      /// Exact match on the stored minmax code, so 3 and 13 give separate lists even though
      /// getGroesseAttr maps both to "M"; deleted records are excluded.
      /// </summary>
      public static DataTable getHundeListeByMinMax(DBConnect dbCon, int minmax)
      {
         ArrayList suchparameter = new ArrayList();
         suchparameter.Add(new DBAttrInt(Hund.minmaxStatic, minmax));
         suchparameter.Add(new DBAttrInt(Hund.deletedStatic, 0));
         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", getThisTableName());

         SQLObjekt.rsClose(suchErgebnis);
         return suchErgebnis;
      }

      /// <summary>
      /// Lists only records with deleted = 1, passing a blank extra clause and therefore no
      /// sorting.
      /// </summary>
      public static DataTable getDeletedHundeListe(DBConnect dbCon)
      {
         ArrayList suchparameter = new ArrayList();
         suchparameter.Add(new DBAttrInt(Hund.deletedStatic, 1));

         DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, " ", getThisTableName());

         SQLObjekt.rsClose(suchErgebnis);
         return suchErgebnis;

      }

      /// <summary>
      /// Creates an unsaved dog only when name is non-empty and at least one of chipNr, lbNr,
      /// taetoNr or zbNr is non-empty; otherwise it returns null.
      /// </summary>
      public static Hund getNeuenHund(DBConnect dbCon, String name, String chipNr, String taetoNr, String lbNr, String zbNr)
      {
         if (!name.Equals(""))
         {
            if (!chipNr.Equals("") || !lbNr.Equals("") || !taetoNr.Equals("") || !zbNr.Equals(""))
            {
               /// neuen Hund anlegen 
               Hund neuerHund;

               // The duplicate check compares name, chipnr and lbnr by exact equality among active
               // records, empty values included. Name "Rex", chipNr "123" and lbNr "" conflict
               // only with an active row having exactly those three values; taetoNr and zbNr play
               // no part.
               ArrayList suchparameter = new ArrayList();
               suchparameter.Add(new DBAttrString(Hund.nameStatic, name));
               suchparameter.Add(new DBAttrString(Hund.chipNrStatic, chipNr));
               suchparameter.Add(new DBAttrString(Hund.lbNrStatic, lbNr));
               suchparameter.Add(new DBAttrInt(Hund.deletedStatic, 0));

               DataTable suchErgebnis = SQLObjekt.sucheInDB(dbCon, suchparameter, "", getThisTableName());

               // Any existing match returns null instead of a new object.
               if (suchErgebnis.Rows.Count > 0)
               {
                  SQLObjekt.rsClose(suchErgebnis);
                  return null;
               }
               SQLObjekt.rsClose(suchErgebnis);

               // The constructor takes no connection, so nothing is written to the database here;
               // the object carries only the values and the new status.
               neuerHund = new Hund(name, chipNr, taetoNr, lbNr, zbNr);

               return neuerHund;
            }
         }
         return null;
      }

      /// <summary>
      /// Skips every check of getNeuenHund and returns a new dog whose identifying fields are all
      /// empty, with besitzerId -1 and minmax and deleted 0.
      /// </summary>
      public static Hund getLeerenHund()
      {
         String leer = "";
         Hund leererHund = new Hund(leer, leer, leer, leer, leer);

         return leererHund;
      }
   }
}
