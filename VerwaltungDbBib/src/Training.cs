/*
 * Maps rows of the "training" table to Training objects built on the SQLObjekt base class, with
 * one attribute object per column. Static descriptors define each column once. Each constructor
 * wraps them in instance attributes with defaults, then sets the base-class status, and
 * getAttrVector hands those attributes to the base class in a fixed order. The static lookups
 * build a list of filter attributes, run the base-class sucheInDB against the table, call rsClose,
 * and return either Training objects or the raw DataTable. getNeuesTeam creates a new Training
 * only when no matching row exists yet.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace VerwaltungDbBib
{
    //**************** Attribute ************
    public class Training : SQLObjekt
    {
        //---------------- Statische TableSchema-Eigenschaften
        private static DBAttrStatic trainingIdStatic = new DBAttrStatic(true, "trainingId", "ID", 5);
        /// <summary>
        /// These descriptors are shared by all instances and by the static searches, which wrap
        /// them in filter attributes. Rows are read by indexing the DataRow with getName(), so
        /// these names must match the table's columns. trainingIdStatic is the only descriptor
        /// built with true as its first argument.
        /// </summary>
        private static DBAttrStatic modusIdStatic = new DBAttrStatic(false, "modusid", "Modus", 1);
        private static DBAttrStatic teamNrStatic = new DBAttrStatic(false, "teamnr", "Team-Nr", 2);
        private static DBAttrStatic teamIdStatic = new DBAttrStatic(false, "teamId", "Team-Id", 5);
        private static DBAttrStatic hfNameStatic = new DBAttrStatic(false, "hfname", "HF-Name", 40);
        private static DBAttrStatic hundeNameStatic = new DBAttrStatic(false, "hundename", "Hundename", 40);
        private static DBAttrStatic datumStatic = new DBAttrStatic(false, "datum", "Datum", 8);
        private static DBAttrStatic laufzeitStatic = new DBAttrStatic(false, "laufzeit", "Laufzeit", 8);
        private static DBAttrStatic abbruchStatic = new DBAttrStatic(false, "abbruch", "Abbruch", 1);

        // Instanzattribute
        private DBAttrInt trainingIdAttr;
        /// <summary>
        /// These fields are declared as DBAttrInt but hold DBAttrIntMitDB instances; only
        /// trainingIdAttr is a plain DBAttrInt.
        /// </summary>
        private DBAttrInt modusIdAttr;
        private DBAttrInt teamNrAttr;
        private DBAttrInt teamIdAttr;
        private DBAttrInt abbruchAttr;

        private DBAttrStringMitDB datumAttr;
        private DBAttrStringMitDB hfNameAttr;
        private DBAttrStringMitDB hundeNameAttr;
        private DBAttrStringMitDB laufzeitAttr;

        /// <summary>
        /// Builds an object from a row that was already fetched. This constructor is used only by
        /// the search methods below.
        /// </summary>
        private Training(DBConnect dbCon, DataRow zeile)
            : base()
        {
            // Every attribute must exist before getAttrVector is called further down, otherwise
            // the list would contain null entries.
            trainingIdAttr = new DBAttrInt(trainingIdStatic, -1);
            modusIdAttr = new DBAttrIntMitDB(modusIdStatic, 1);
            teamNrAttr = new DBAttrIntMitDB(teamNrStatic, 0);
            teamIdAttr = new DBAttrIntMitDB(teamIdStatic, 0);
            hfNameAttr = new DBAttrStringMitDB(hfNameStatic, "");
            hundeNameAttr = new DBAttrStringMitDB(hundeNameStatic, "");
            datumAttr = new DBAttrStringMitDB(datumStatic, "01.01.1970");
            laufzeitAttr = new DBAttrStringMitDB(laufzeitStatic, "00:00:00");
            abbruchAttr = new DBAttrIntMitDB(abbruchStatic, 0);
			
			// The status is set before the row values are copied in, and the object is
			// synchronized with dbCon only after all nine values are set.
			statusInitAusDB();
			// getAttrVector builds a new list on every call, always in the same order, so each
			// index reaches the same attribute. A column missing from the row makes the DataRow
			// indexer throw, and a DBNull value becomes an empty string through ToString.
			for (int i = 0 ; i < getAttrVector().Count ; i++)
			{
                DBAttrBasis a = (DBAttrBasis) getAttrVector()[i];
                String wert1 = zeile[a.getName()].ToString();
                a.setValue(wert1);
            }
			syncMitDBEinfuegenOK(dbCon);
        }

        /// <summary>
        /// Builds an unsaved record. teamId, laufzeit and abbruch keep their defaults of 0,
        /// "00:00:00" and 0. The modusId default here is 0, whereas it is 1 in the other two
        /// constructors.
        /// </summary>
        private Training(int modusId, int teamNr, String datum, String hfName, String hundeName)
            : base()
        {
            trainingIdAttr = new DBAttrInt(trainingIdStatic, -1);
            modusIdAttr = new DBAttrIntMitDB(modusIdStatic, 0);
            teamNrAttr = new DBAttrIntMitDB(teamNrStatic, 0);
            teamIdAttr = new DBAttrIntMitDB(teamIdStatic, 0);
            hfNameAttr = new DBAttrStringMitDB(hfNameStatic, "");
            hundeNameAttr = new DBAttrStringMitDB(hundeNameStatic, "");
            datumAttr = new DBAttrStringMitDB(datumStatic, "01.01.1970");
            laufzeitAttr = new DBAttrStringMitDB(laufzeitStatic, "00:00:00");
            abbruchAttr = new DBAttrIntMitDB(abbruchStatic, 0);
			
			statusInitNeu();
			modusIdAttr.setValue(modusId);
			teamNrAttr.setValue(teamNr);
			datumAttr.setValue(datum);
			hfNameAttr.setValue(hfName);
			hundeNameAttr.setValue(hundeName);
        }

        /// <summary>
        /// Gives an empty new object with default values. An instance is needed to call the
        /// instance method sucheInDB.
        /// </summary>
        public Training()
            : base()
        {
            trainingIdAttr = new DBAttrInt(trainingIdStatic, -1);
            modusIdAttr = new DBAttrIntMitDB(modusIdStatic, 1);
            teamNrAttr = new DBAttrIntMitDB(teamNrStatic, 0);
            teamIdAttr = new DBAttrIntMitDB(teamIdStatic, 0);
            hfNameAttr = new DBAttrStringMitDB(hfNameStatic, "");
            hundeNameAttr = new DBAttrStringMitDB(hundeNameStatic, "");
            datumAttr = new DBAttrStringMitDB(datumStatic, "01.01.1970");
            laufzeitAttr = new DBAttrStringMitDB(laufzeitStatic, "00:00:00");
            abbruchAttr = new DBAttrIntMitDB(abbruchStatic, 0);
			
			statusInitNeu();
        }

        /// <summary>
        /// This must return the same name as getThisTableName, which the static methods use because
        /// they cannot call this override.
        /// </summary>
        protected override String getTableName()
        {
            return "training";
        }

        /// <summary>
        /// The base class receives the attributes in this order, and the row constructor copies
        /// values in the same order.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            // Alle Attribute in einen ArrayList füllen
            ArrayList attrVector = new ArrayList();
            attrVector.Add(trainingIdAttr);
            attrVector.Add(modusIdAttr);
            attrVector.Add(teamNrAttr);
            attrVector.Add(teamIdAttr);
            attrVector.Add(hfNameAttr);
            attrVector.Add(hundeNameAttr);
            attrVector.Add(datumAttr);
            attrVector.Add(laufzeitAttr);
            attrVector.Add(abbruchAttr);

            return attrVector;
        }

        private static String getThisTableName()
        {
            return "training";
        }

        public DBAttrInt getTrainingIdAttr()
        {
            return trainingIdAttr;
        }

        public DBAttrInt getModusIdAttr()
        {
            return modusIdAttr;
        }

        public DBAttrInt getTeamNrAttr()
        {
            return teamNrAttr;
        }

        public DBAttrInt getTeamIdAttr()
        {
            return teamIdAttr;
        }

        public DBAttrInt getAbbruchAttr()
        {
            return abbruchAttr;
        }
		
		public DBAttrStringMitDB getDatumAttr(){
			return datumAttr;
		}
		
		public DBAttrStringMitDB getHfNameAttr(){
			return hfNameAttr;
		}
		
		public DBAttrStringMitDB getHundeNameAttr(){
			return hundeNameAttr;
		}
		
		public DBAttrStringMitDB getLaufzeitAttr(){
			return laufzeitAttr;
		}

        /// <summary>
        /// Only changes the object's status through the base class; no database call is made here.
        /// </summary>
        public void loeschen()
        {
            statusLoeschen();
        }
		
		//####################### Such- und Factory-Methoden ################
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            // Runs the base-class search with no extra clause and wraps only rows whose trainingId
            // is greater than 0. For example, rows with ids 0 and 7 give one Training.
            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getTableName());
            ArrayList result = new ArrayList();

            foreach (DataRow zeile in suchErgebnis.Rows)
            {
                if (Convert.ToInt32(zeile[trainingIdStatic.getName()]) > 0)
                {
                    result.Add(new Training(dbCon, zeile));
                }
            }
			rsClose(suchErgebnis);
            return result;
        }		
		
		/// <summary>
		/// A negative id returns null without a search, while 0 is still searched. With no matching
		/// row the result stays null, and if several rows match, the last one is returned.
		/// </summary>
		public static Training getTrainingById(DBConnect dbCon, int trainingId){
			if( trainingId < 0 ){
				return null;
			}
			
			ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(trainingIdStatic, trainingId));

            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getThisTableName());
            Training gefunden = null;
            
            // Suchergebnis muss aber auch eine Zeile beinhalten
            foreach (DataRow zeile in suchErgebnis.Rows)
            {
                gefunden = new Training(dbCon, zeile);
                rsClose(suchErgebnis);
            }
			rsClose(suchErgebnis);
			return gefunden;
		}
		
		//--------------------------------------Results------------------------------//
		
		public static DataTable getResultsByTeamId(DBConnect dbCon, int teamId, int modusId){
			// Only teamId is checked, so a negative modusId goes into the filter as it is. The
			// DataTable is returned after it has been passed to rsClose.
			if( teamId < 0 ){
				return null;
			}
			
			ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(teamIdStatic, teamId));
            suchparameter.Add(new DBAttrInt(modusIdStatic, modusId));

            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getThisTableName());
			rsClose(suchErgebnis);
			return suchErgebnis;
		}
		
		public static DataTable getResultsByTeamIdDateAndModusId(DBConnect dbCon, int teamId, int modusId, String date){
			// A negative teamId, a modusId below 1 or an empty date returns null; a null date
			// throws at Equals instead.
			if( teamId < 0 || modusId < 1 || date.Equals("") ){
				return null;
			}
			
			ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(teamIdStatic, teamId));
            suchparameter.Add(new DBAttrInt(modusIdStatic, modusId));
            suchparameter.Add(new DBAttrString(datumStatic, date));

            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getThisTableName());
			rsClose(suchErgebnis);
			return suchErgebnis;
		}
		
		/// <summary>
		/// Filters on date and modusId only. The extra clause handed to the search orders the rows
		/// by trainingId.
		/// </summary>
		public static DataTable getAllResultsByDateAndModusId(DBConnect dbCon, String date, int modusId){
			
			if( date.Equals("") ){
				return null;
			}
			
			ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrString(datumStatic, date));
            suchparameter.Add(new DBAttrInt(modusIdStatic, modusId));
			string zusatz = " ORDER BY trainingId ";
			
			DataTable suchErgebnis = sucheInDB( dbCon, suchparameter, zusatz, getThisTableName() );
			rsClose(suchErgebnis);
			return suchErgebnis;
		}
		
		/// <summary>
		/// Works like the previous method with teamNr as a third filter. Neither teamNr nor modusId
		/// is range-checked.
		/// </summary>
		public static DataTable getAllResultsByDateTeamNrAndModusId(DBConnect dbCon, String date, int teamNr, int modusId){
			if( date.Equals("") ){
				return null;
			}
			
			ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrString(datumStatic, date));
            suchparameter.Add(new DBAttrInt(teamNrStatic, teamNr));
            suchparameter.Add(new DBAttrInt(modusIdStatic, modusId));
			string zusatz = " ORDER BY trainingId ";
			
			DataTable suchErgebnis = sucheInDB( dbCon, suchparameter, zusatz, getThisTableName() );
			rsClose(suchErgebnis);
			return suchErgebnis;
		}
		
		/// <summary>
		/// Returns a new, unsaved Training only if no row has the same modusId, teamNr and datum,
		/// plus hfName and hundeName when those are non-empty; otherwise it returns null. Example:
		/// hfName "" with hundeName "Rex" is blocked by any row for that mode, team number and date
		/// with dog name Rex, whatever its handler name. Nothing is written to the database here.
		/// </summary>
		public static Training getNeuesTeam(DBConnect dbCon, int modusId, int teamNr, String datum, String hfName, String hundeName){
			if( modusId < 0 || teamNr < 0 ){
				return null;
			}
			
			ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(modusIdStatic, modusId));
            suchparameter.Add(new DBAttrInt(teamNrStatic, teamNr));
            suchparameter.Add(new DBAttrString(datumStatic, datum));
            // An empty name is left out of the filter rather than matched against empty column
            // values.
            if(!hfName.Equals("")){
				suchparameter.Add(new DBAttrString(hfNameStatic, hfName));
			}
			if(!hundeName.Equals("")){
				suchparameter.Add(new DBAttrString(hundeNameStatic, hundeName));
			}
			String zusatz = " ORDER BY trainingId ";
			
			DataTable suchErgebnis = sucheInDB( dbCon, suchparameter, zusatz, getThisTableName());
			
			// Any matching row counts as a duplicate, so the caller gets null instead of a second
			// record.
			if (suchErgebnis.Rows.Count > 0){
				rsClose(suchErgebnis);
				return null;
			}
			rsClose(suchErgebnis);
			return new Training(modusId, teamNr, datum, hfName, hundeName);

		}
		
		/// <summary>
		/// Builds an unsaved Training with modusId and teamNr 0 and empty strings for date and both
		/// names. Its datum ends up as empty text instead of the "01.01.1970" default.
		/// </summary>
		public static Training getLeeresTraining(){
			String leererString = "";
			Training leeresTraining = new Training(0 , 0, leererString, leererString, leererString);
			return leeresTraining;
		}

    }
}
