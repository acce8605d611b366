using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using DBFramework;
namespace VerwaltungDbBib{
	/// <summary>
	/// Klasse repräsentiert eine Rasse mit DB-Zugriff (SQLObjekt).
	/// </summary>
	public class Rasse : SQLObjekt{
		// Aufbau der private statischen DBAttrStatic = technische Merkmale des Attributes
		//		constructor(istPrimKey, name, labelText, sollSize)
		private static DBAttrStatic rasseIdStatic 	= new DBAttrStatic(true,  "rasseid", "Rasse-ID", 5);
		private static DBAttrStatic rasseStatic 	= new DBAttrStatic(false, "rasse", "Rasse", 40);
		private static DBAttrStatic rasseArtStatic 	= new DBAttrStatic(false, "art", "Rassenart", 40);
		
		// Aufbau der Datenbankspalten der Tabelle (in richtiger Reihenfolge, DBPK kommt immer zuerst)
		private DBAttrInt rasseIdAttr; //PK, automatisch
		private DBAttrStringMitDB rasseAttr;
		private DBAttrStringMitDB rasseArtAttr;
		
		//DB-Bezug
		/// <summary>
		/// Konstruktor der Klasse Rasse (Eigenschaft DB-Bezug) für vorhandenen (in DB bekannten) Datensatz
		/// </summary>
		/// <param name="dbCon">Datenbankverbindung</param>
		/// <param name="suchErgebnis">Struktur des Suchergebnisses (DataTable-Objekt)</param>
		private Rasse(DBConnect dbCon, DataTable suchErgebnis){
			// primary key in static einsetzen
			this.rasseIdAttr = new DBAttrInt(rasseIdStatic, -1); //-1 ist der Defaultwert
			// andere daten in static einsetzen
			this.rasseAttr = new DBAttrStringMitDB(rasseStatic, ""); //"" ist der Defaultwert
			this.rasseArtAttr = new DBAttrStringMitDB(rasseArtStatic, ""); //"" ist der Defaultwert
			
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
		}//Rasse()
		
		//DB-Fremd
		/// <summary>
		/// Konstruktor der Klasse Rasse (Eigenschaft DB-Fremd) für neuen (in DB unbekannten) Datensatz
		/// </summary>
		private Rasse(string rasse){
			// primary key in static einsetzen
			this.rasseIdAttr = new DBAttrInt(rasseIdStatic, -1);
			// DB-Status initialisieren
			this.statusInitNeu();
			
			// andere daten in static einsetzen
			this.rasseAttr = new DBAttrStringMitDB(rasseStatic, rasse);
			this.rasseArtAttr = new DBAttrStringMitDB(rasseArtStatic, ""); //"" ist der Defaultwert
		}//Rasse(string rasse)
		
		/// <summary>
		/// Konstruktor = initialisierung
		/// </summary>
		public Rasse(){
			// primary key in static einsetzen
			this.rasseIdAttr = new DBAttrInt(rasseIdStatic, -1);
			// andere daten in static einsetzen
			this.rasseAttr = new DBAttrStringMitDB(rasseStatic, ""); //"" ist der Defaultwert
			this.rasseArtAttr = new DBAttrStringMitDB(rasseArtStatic, ""); //"" ist der Defaultwert
			// DB-Status initialisieren
			this.statusInitNeu();
		}//Rasse()
		
		/// <summary>
		/// liefert einen Vektor DBAttrBase; alle DB-spezifischen Attribute mit ihren Werten sortiert!
		/// </summary>
		/// <returns></returns>
		protected override ArrayList getAttrVector(){
			ArrayList myAttrVector = new ArrayList();
			myAttrVector.Add(this.rasseIdAttr);
			myAttrVector.Add(this.rasseAttr);
			myAttrVector.Add(this.rasseArtAttr);
			return myAttrVector;
		}//getAttrVector()
		
		protected override String getTableName(){ 
			return "rasse";
		}//getTableName();
		
		private static String getThisTableName(){ 
			return "rasse";
		}//getThisTableName();
		
		public DBAttrInt getRasseIdAttr(){
			return this.rasseIdAttr;
		}//getRasseIdAttr()
		public DBAttrStringMitDB getRasseAttr(){
			return this.rasseAttr;
		}//getRasseAttr()
		public DBAttrStringMitDB getRassenArtAttr(){
			return this.rasseArtAttr;
		}//getRassenArtAttr()
		
		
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
			DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", getTableName());
			foreach (DataRow dataTmp in suchErgebnis.Rows) {
				if( Convert.ToInt32( dataTmp[Rasse.rasseIdStatic.getName()]) > 0 ){
					Rasse dbTmp = new Rasse(dbCon, einzelZeile(dataTmp));
					arrObj.Add(dbTmp);
				}//if
			}//foreach
			rsClose(suchErgebnis);
			return arrObj;
		}//sucheInDB(dbCon,suchparameter)
		
		//Klassenmethoden zur Suche aus DB-Tabelle	This->
		/// <summary>
		/// sucht nach einer Rasse der übergebenen Id
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="rasseId"></param>
		/// <returns>Rasse</returns>
		public static Rasse getRasseById(DBConnect dbCon, int rasseId){
			if(rasseId<0){ return null;}
			ArrayList rasseVector;
			DataTable suchResultat;
			Rasse rasseTmp = null;
			rasseVector = new ArrayList();
			rasseVector.Add(new DBAttrInt(Rasse.rasseIdStatic, rasseId));
			// Ausführung
			suchResultat = sucheInDB(dbCon, rasseVector, "", getThisTableName());
			foreach (DataRow dataTmp in suchResultat.Rows) {
				rasseTmp = new Rasse(dbCon, suchResultat);
				rsClose(suchResultat);
			}//foreach
			rsClose(suchResultat);
			return rasseTmp;
		}//getRasseById(dbCon, rasseId)
		
		/// <summary>
		/// sucht nach einer Rasse mit dem übergebenen Namen
		/// </summary>
		/// <param name="dbCon"></param>		
		/// <param name="rasseName"></param>
		/// <returns>Rasse</returns>
		public static Rasse getRasseByName(DBConnect dbCon, string rasseName){
			if(rasseName != null && !rasseName.Equals("")){
				ArrayList rasseVector;
				DataTable suchResultat;
				Rasse rasse = null;
				rasseVector = new ArrayList();
				rasseVector.Add(new DBAttrString(Rasse.rasseStatic, rasseName));
				// Ausführung
				suchResultat = sucheInDB(dbCon, rasseVector, "", getThisTableName());
				foreach (DataRow dataTmp in suchResultat.Rows) {
					rasse = new Rasse(dbCon, suchResultat);
					rsClose(suchResultat);
				}//foreach
				rsClose(suchResultat);
				return rasse;
			}else
				return null;
		}//getRasseByName(dbCon, rasseName)
		
		/// <summary>
		/// Suche aller Rassen, die mit dem übergebenen Namen beginnen
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="rasseName"></param>
		/// <returns></returns>
		public static DataTable getAllRassen(DBConnect dbCon, string rasseName){
			
			ArrayList rasseVector = new ArrayList();
			DataTable resultTable;
			// Ausführung
			DBAttrString abfrageAttr = new DBAttrString(Rasse.rasseStatic, rasseName+"%");
			abfrageAttr.setVergleichsOperator(DBAttrBasis.LIKE);
			rasseVector.Add(abfrageAttr);
			
			resultTable = sucheInDB(dbCon, rasseVector, " ORDER BY rasse ", getThisTableName());
			
			rsClose(resultTable);
			return resultTable;
		}//getAllRassen(dbCon, rasseName)
		//Klassenmethoden zur Suche aus DB-Tabelle	<-This
		
		
		
		//Klassenmethoden zum Erstellen	This->
		/// <summary>
		/// Baut eine neue Rasse mit der Bezeichnung auf (nur wenn noch nicht vorhanden)
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="bezeichnung"></param>
		/// <returns></returns>
		public static Rasse getNeueRasse(DBConnect dbCon, string bezeichnung){
			if(!bezeichnung.Equals("")){
				ArrayList rasseVector;
				DataTable resultTable;
				rasseVector = new ArrayList();
				rasseVector.Add(new DBAttrString(Rasse.rasseStatic, bezeichnung));
				// Ausführung
				resultTable = sucheInDB(dbCon, rasseVector, "", getThisTableName());
				if(resultTable.Rows.Count>0){
					rsClose(resultTable);
					return null;
				}//if
				else{
					rsClose(resultTable);
					return new Rasse(bezeichnung);
				}//else   
			}else
				return null;
		}//getNeueRasse(dbCon, bezeichnung)
		
		/// <summary>
		/// Baut Rasse leer auf
		/// </summary>
		/// <returns></returns>
		public static Rasse getLeereRasse(){
			return new Rasse("");
		}//getLeereRasse()
		//Klassenmethoden zum Erstellen	<-This
	}//class Rasse
	
}//namespace VerwaltungDbBib
