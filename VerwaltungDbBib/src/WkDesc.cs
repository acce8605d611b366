using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using DBFramework;

namespace VerwaltungDbBib{
	
	/// <summary>
	/// Klasse repräsentiert die Beschreibung einer Wertungsklasse mit DB-Zugriff (SQLObjekt).
	/// </summary>
	public class WkDesc: SQLObjekt{
		// Aufbau der private statischen DBAttrStatic = technische Merkmale des Attributes
		//		constructor(istPrimKey, name, labelText, sollSize)
		private static DBAttrStatic wkDescIdStatic 	= new DBAttrStatic(true, "id", "ID", 5);
		private static DBAttrStatic shortNameStatic = new DBAttrStatic(false, "shortname", "Kurzname", 40);
		private static DBAttrStatic longNameStatic	= new DBAttrStatic(false, "longname", "Bezeichnung", 40);
		private static DBAttrStatic partOfStatic	= new DBAttrStatic(false, "partof", "gehört zu..", 5);
		
		// Aufbau der Datenbankspalten der Tabelle (in richtiger Reihenfolge, DBPK kommt immer zuerst)
		private DBAttrInt wkDescIdAttr; //PK, automatisch
		private DBAttrStringMitDB shortNameAttr;
		private DBAttrStringMitDB longNameAttr;
		private DBAttrIntMitDB partOfAttr;
		
		//DB-Bezug
		/// <summary>
		/// Konstruktor der Klasse WkDesc (Eigenschaft DB-Bezug) für vorhandenen (in DB bekannten) Datensatz
		/// </summary>
		/// <param name="dbCon">Datenbankverbindung</param>
		/// <param name="suchErgebnis">Struktur des Suchergebnisses (DataTable-Objekt)</param>
		private WkDesc(DBConnect dbCon, DataTable suchErgebnis){
			// primary key in static einsetzen
			this.wkDescIdAttr = new DBAttrInt(wkDescIdStatic, -1); //-1 ist der Defaultwert
			// andere daten in static einsetzen
			this.shortNameAttr = new DBAttrStringMitDB(shortNameStatic, ""); //"" ist der Defaultwert
			this.longNameAttr = new DBAttrStringMitDB(longNameStatic, ""); //"" ist der Defaultwert
			this.partOfAttr = new DBAttrIntMitDB(partOfStatic, 0); //0 ist der Defaultwert
			
			//Werte nachladen
			this.statusInitAusDB();
			
			int i=0;
			DBAttrBasis dbTmp;
			ArrayList dbAttrVector= this.getAttrVector();
			if(0<dbAttrVector.Count) do{
				dbTmp = (DBAttrBasis)dbAttrVector[i];
				DataRow drTmp = suchErgebnis.Rows[0];
				DataColumn dcTmp = suchErgebnis.Columns[dbTmp.getName()];
				string strTmp = suchErgebnis.Rows[0][dbTmp.getName()].ToString();
				dbTmp.setValue(strTmp);
				i++;
			}while(i<dbAttrVector.Count);
			
			//fertig, speichern
			this.syncMitDBEinfuegenOK(dbCon);
		}//WkDesc(dbCon, suchErgebnis)
		
		//DB-Fremd
		/// <summary>
		/// Konstruktor der Klasse WkDesc (Eigenschaft DB-Fremd) für neuen (in DB unbekannten) Datensatz
		/// </summary>
		private WkDesc(string shortName, string longName){
			// primary key in static einsetzen
			this.wkDescIdAttr = new DBAttrInt(wkDescIdStatic, -1);
			// andere daten in static einsetzen
			this.shortNameAttr = new DBAttrStringMitDB(shortNameStatic, "");
			this.longNameAttr = new DBAttrStringMitDB(longNameStatic, "");
			this.partOfAttr = new DBAttrIntMitDB(partOfStatic, 0);
			
			// DB-Status initialisieren
			this.statusInitNeu();
			
			//eigenen Werte
			((DBAttrString)this.shortNameAttr).setValue(shortName);
			((DBAttrString)this.longNameAttr).setValue(longName);
			((DBAttrInt)this.partOfAttr).setValue(0);
		}//WkDesc(shortName, longName)
		
		/// <summary>
		/// Konstruktor = initialisierung
		/// </summary>
		public WkDesc(){
			// primary key in static einsetzen
			this.wkDescIdAttr = new DBAttrInt(wkDescIdStatic, -1);
			// andere daten in static einsetzen
			this.shortNameAttr = new DBAttrStringMitDB(shortNameStatic, "");
			this.longNameAttr = new DBAttrStringMitDB(longNameStatic, "");
			this.partOfAttr = new DBAttrIntMitDB(partOfStatic, 0);
			
			// DB-Status initialisieren
			this.statusInitNeu();
		}//WkDesc()
		
		/// <summary>
		/// liefert einen Vektor DBAttrBase; alle DB-spezifischen Attribute mit ihren Werten sortiert!
		/// </summary>
		/// <returns></returns>
		protected override ArrayList getAttrVector(){
			ArrayList myAttrVector = new ArrayList();
			myAttrVector.Add(this.wkDescIdAttr);
			myAttrVector.Add(this.shortNameAttr);
			myAttrVector.Add(this.longNameAttr);
			myAttrVector.Add(this.partOfAttr);
			return myAttrVector;
		}//getAttrVector()
		
		protected override String getTableName(){ 
			return "wk_desc";
		}//getTableName();
		
		private static String getThisTableName(){ 
			return "wk_desc";
		}//getThisTableName();
		
		public DBAttrInt getWkDescIdAttr(){
			return this.wkDescIdAttr;
		}//getWkDescIdAttr()
		public DBAttrStringMitDB getShortNameAttr(){
			return this.shortNameAttr;
		}//getShortNameAttr()
		public DBAttrStringMitDB getLongNameAttr(){
			return this.longNameAttr;
		}//getLongNameAttr()
		public DBAttrIntMitDB getPartOfAttr(){
			return this.partOfAttr;
		}//getPartOfAttr()
		
		
		/// <summary>
		/// bereitet das Objekt zum Löschen vor.
		/// </summary>
		public void loeschen(){
			this.statusLoeschen();
		}//loeschen()
		
		/// <summary>
		/// sucht mit den übergebenen Suchwerten und liefert einen Vektor mit den gefundenen Objekten.
		/// </summary>
		/// <param name="dbCon">Datenbank-Verbindung</param>
		/// <param name="suchparameter">Vektor mit DB-typischen Suchparametern</param>
		/// <returns>Vektor aller gefunden Objekte</returns>
		public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter){
			ArrayList arrObj = new ArrayList();
			DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", this.getTableName());
			foreach (DataRow dataTmp in suchErgebnis.Rows) {
				if( Convert.ToInt32( dataTmp[WkDesc.wkDescIdStatic.getName()]) > 0 ){
					WkDesc dbTmp = new WkDesc(dbCon, einzelZeile(dataTmp));
					arrObj.Add(dbTmp);
				}//if
			}//foreach
			rsClose(suchErgebnis);
			return arrObj;
		}//sucheInDB(dbCon,suchparameter)
		
		//Klassenmethoden zum Erstellen	This->
		
		/// <summary>
		/// Suche aus DB und liefert DataTable(Resultset)
		/// </summary>
		/// <param name="dbCon"></param>
		/// <returns>DataTable</returns>
		public static DataTable getFullWkList(DBConnect dbCon){
			
			ArrayList wkVector = new ArrayList();
			DataTable resultTable;
			DBAttrInt abfrageAttr = new DBAttrInt(WkDesc.partOfStatic, 0);
			abfrageAttr.setVergleichsOperator(DBAttrBasis.GROESSER);
			wkVector.Add(abfrageAttr);
			// Ausführung
			resultTable = WkDesc.sucheInDB(dbCon, wkVector, " ORDER BY id ", getThisTableName());
			rsClose(resultTable);
			return resultTable;
		}//getFullWkList(dbCon)
		
		/// <summary>
		/// sucht nach einer Wertungsklasse der übergebenen Id
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="wkDescId"></param> 
		/// <returns>Wertungsklasse</returns>
		public static WkDesc getDescriptionById(DBConnect dbCon, int wkDescId){
			if(wkDescId<0){ return null;}
			ArrayList wkDescVector;
			DataTable suchResultat;
			WkDesc desc = null;
			wkDescVector = new ArrayList();
			wkDescVector.Add(new DBAttrInt(WkDesc.wkDescIdStatic, wkDescId));
			// Ausführung
			suchResultat = sucheInDB(dbCon, wkDescVector, "", getThisTableName());
			foreach (DataRow dataTmp in suchResultat.Rows) {
				desc = new WkDesc(dbCon, suchResultat);
				rsClose(suchResultat);
			}//foreach
			rsClose(suchResultat);
			return desc;
		}//getDescriptionById(dbCon, wkDescId)
		
		/// <summary>
		/// Suche WK-Description über Shortname
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="shortName"></param>
		/// <returns></returns>
		public static DataTable getWkListByShortName(DBConnect dbCon, string shortName){
			ArrayList wkDescVector;
			DataTable resultTable;
			wkDescVector = new ArrayList();
			wkDescVector.Add(new DBAttrString(WkDesc.shortNameStatic, shortName));
			// Ausführung
			resultTable = sucheInDB(dbCon, wkDescVector, "", getThisTableName());
			
			rsClose(resultTable);
			return resultTable;
		}//getWkListByShortName(dbCon, shortName)
		
		/// <summary>
		/// Baut WK Description Kurzname und Beschreibung neu auf (nur Wk)
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="shortName"></param>
		/// <param name="longName"></param>
		/// <returns></returns>
		public static WkDesc getNeueDescription(DBConnect dbCon, string shortName, string longName){
			if(!shortName.Equals("") && !longName.Equals("")){
				ArrayList wkDescVector;
				DataTable resultTable;
				wkDescVector = new ArrayList();
				wkDescVector.Add(new DBAttrString(WkDesc.shortNameStatic, shortName));
				wkDescVector.Add(new DBAttrString(WkDesc.longNameStatic, longName));
				// Ausführung
				resultTable = sucheInDB(dbCon, wkDescVector, "", getThisTableName());
				if(resultTable.Rows.Count>0){
					rsClose(resultTable);
					return null;
				}//if
				else{
					rsClose(resultTable);
					return new WkDesc(shortName, longName);
				}//else   
			}else
				return null;
		}//getNeueDescription(dbCon, shortName, longName)
		
		/// <summary>
		/// Baut WK Description leer auf
		/// </summary>
		/// <returns></returns>
		public static WkDesc getLeereDescription(){
			return new WkDesc("", "");
		}//getLeereDescription()
		
	}//class WkDesc
	
}//namespace VerwaltungDbBib
