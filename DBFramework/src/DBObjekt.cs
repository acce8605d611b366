using System;
using System.Collections;

namespace DBFramework {
	/// <summary>
	/// Tracks whether an object is new, loaded, to be deleted or deleted. syncMitDB picks INSERT,
	/// UPDATE or DELETE from this.
	/// </summary>
	public abstract class DBObjekt {
		
		public const int STATUS_INDB = 1;
		public const int STATUS_GEAENDERT = 2;
		public const int STATUS_NEU = 5;
		public const int STATUS_GELOESCHT = 6;
		public const int STATUS_LOESCHEN = 9;
		
		/// <summary>
		/// Static and shared by all objects, separate from the per-object objektStatus. getStatus
		/// does not read it.
		/// </summary>
		public static int status;
		
		private int objektStatus;
		
		protected abstract ArrayList getAttrVector();
		
		public abstract ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter);
		
		protected abstract void syncMitDBEinfuegen(DBConnect dbCon);
		protected abstract void syncMitDBAendern(DBConnect dbCon);
		protected abstract void syncMitDBLoeschen(DBConnect dbCon);
		
		public abstract void syncMitDB(DBConnect dbCon);
		
		//ein aus der DB gelesenes Objekt gilt als geaendert, sobald eines seiner MitDB-Attribute geaendert wurde
		public int getStatus() {
			// STATUS_GEAENDERT is never stored. It is derived from the MitDB attributes, and only
			// while the object is loaded from the database.
			if(objektStatus == STATUS_INDB) {
				foreach(object attr in getAttrVector()) {
					if(attr is DBAttrBasisMitDB && ((DBAttrBasisMitDB)attr).geaendert()) {return STATUS_GEAENDERT;}
				}
			}
			return objektStatus;
		}
		
		public void statusInitNeu() {
			objektStatus = STATUS_NEU;
		}
		
		public bool statusInitAusDB() {
			objektStatus = STATUS_INDB;
			return true;
		}
		
		public void statusLoeschen() {
			objektStatus = STATUS_LOESCHEN;
		}
		
		private void dbUpdated() {
			foreach(object attr in getAttrVector()) {
				if(attr is DBAttrBasisMitDB) {((DBAttrBasisMitDB)attr).dbUpdated();}
			}
		}
		
		/// <summary>
		/// After a successful write, current values become the database values, so geaendert
		/// returns false until the next edit.
		/// </summary>
		protected void syncMitDBEinfuegenOK(DBConnect dbCon) {
			objektStatus = STATUS_INDB;
			dbUpdated();
		}
		
		protected void syncMitDBAendernOK(DBConnect dbCon) {
			objektStatus = STATUS_INDB;
			dbUpdated();
		}
		
		protected void syncMitDBLoeschenOK(DBConnect dbCon) {
			objektStatus = STATUS_GELOESCHT;
		}
	}
}
