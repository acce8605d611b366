using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using DBFramework;

namespace VerwaltungDbBib{
	
	/// <summary>
	/// Klasse repräsentiert die Disziplin mit DB-Zugriff (SQLObjekt).
	/// </summary>
	public class Disziplin: SQLObjekt{
		// Aufbau der private statischen DBAttrStatic = technische Merkmale des Attributes
		//		constructor(istPrimKey, name, labelText, sollSize)
		private static DBAttrStatic disziplinIdStatic	= new DBAttrStatic(true, "disziplinid", "Rasse-ID", 5);
		/// <summary>
		/// Several columns share the label "mit Faktor", so labels cannot tell these columns apart.
		/// Lookups in this class go by the column name.
		/// </summary>
		private static DBAttrStatic kuerzelStatic 		= new DBAttrStatic(false, "kuerzel", "Kürzel", 1);
		private static DBAttrStatic wkArtStatic			= new DBAttrStatic(false, "wkart", "Agility/THS", 1);
		private static DBAttrStatic nameStatic			= new DBAttrStatic(false, "name", "Disziplin", 40);
		private static DBAttrStatic mitNoteStatic		= new DBAttrStatic(false, "mitnote", "mit Note", 1);
		private static DBAttrStatic mitFaktorStatic		= new DBAttrStatic(false, "mitfaktor", "mit Faktor", 1);
		/// <summary>
		/// faktor and minmsec are held as strings with sollSize 5, not as numbers.
		/// </summary>
		private static DBAttrStatic faktorStatic		= new DBAttrStatic(false, "faktor", "Faktor", 5);
		private static DBAttrStatic punkteIdStatic		= new DBAttrStatic(false, "punktelauf", "PunkteModus", 1);
		private static DBAttrStatic punkteTypIdStatic	= new DBAttrStatic(false, "punktetypid", "mit Faktor", 5);
		private static DBAttrStatic minMSecStatic		= new DBAttrStatic(false, "minmsec", "mit Faktor", 5);
		private static DBAttrStatic fixedStatic			= new DBAttrStatic(false, "fixed", "Fixiert", 1);
		
		// Aufbau der Datenbankspalten der Tabelle (in richtiger Reihenfolge, DBPK kommt immer zuerst)
		private DBAttrInt disziplinIdAttr; //PK, automatisch
		private DBAttrStringMitDB kuerzelAttr;
		private DBAttrIntMitDB wkArtAttr;
		private DBAttrStringMitDB nameAttr;
		private DBAttrIntMitDB mitNoteAttr;
		private DBAttrIntMitDB mitFaktorAttr;
		private DBAttrStringMitDB faktorAttr;
		private DBAttrIntMitDB punkteIdAttr;
		private DBAttrIntMitDB punkteTypIdAttr;
		private DBAttrStringMitDB minMSecAttr;
		private DBAttrIntMitDB fixedAttr;
		
		//DB-Bezug
		/// <summary>
		/// Konstruktor der Klasse Disziplin (Eigenschaft DB-Bezug) für vorhandenen (in DB bekannten) Datensatz
		/// </summary>
		/// <param name="dbCon">Datenbankverbindung</param>
		/// <param name="suchErgebnis">Struktur des Suchergebnisses (DataTable-Objekt)</param>
		private Disziplin(DBConnect dbCon, DataTable suchErgebnis){
			// primary key in static einsetzen
			this.disziplinIdAttr = new DBAttrInt(disziplinIdStatic, -1);
			// These are defaults only, and the loop below overwrites each of them from row 0.
			// wkArt starts at 1 here, as in the public constructor.
			this.kuerzelAttr = new DBAttrStringMitDB(kuerzelStatic, " ");
			this.wkArtAttr = new DBAttrIntMitDB(wkArtStatic, 1);
			this.nameAttr = new DBAttrStringMitDB(nameStatic,"");
			this.mitNoteAttr = new DBAttrIntMitDB(mitNoteStatic, 0);
			this.punkteIdAttr = new DBAttrIntMitDB(punkteIdStatic, 0);
			this.punkteTypIdAttr = new DBAttrIntMitDB(punkteTypIdStatic, 0);
			this.mitFaktorAttr = new DBAttrIntMitDB(mitFaktorStatic, 0);
			this.faktorAttr = new DBAttrStringMitDB(faktorStatic, "");
			this.minMSecAttr = new DBAttrStringMitDB(minMSecStatic, "");
			this.fixedAttr = new DBAttrIntMitDB(fixedStatic, 0);
			
			//Werte nachladen
			this.statusInitAusDB();
			
			// Only row 0 of suchErgebnis is read, and each column is found by the attribute's
			// name, so column order in the result does not matter. A DBNull cell reaches setValue
			// as an empty string.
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
		}//Disziplin()
		
		//DB-Fremd
		/// <summary>
		/// Konstruktor der Klasse Disziplin (Eigenschaft DB-Fremd) für neuen (in DB unbekannten) Datensatz
		/// </summary>
		/// <param name="name"></param>
		/// <param name="wkArt"></param>
		private Disziplin(string name, int wkArt){
			// primary key in static einsetzen
			this.disziplinIdAttr = new DBAttrInt(disziplinIdStatic, -1);
			// andere daten in static einsetzen
			this.kuerzelAttr = new DBAttrStringMitDB(kuerzelStatic," ");
			this.mitNoteAttr = new DBAttrIntMitDB(mitNoteStatic, 0);
			this.punkteIdAttr = new DBAttrIntMitDB(punkteIdStatic, 0);
			this.punkteTypIdAttr = new DBAttrIntMitDB(punkteTypIdStatic, 0);
			this.mitFaktorAttr = new DBAttrIntMitDB(mitFaktorStatic, 0);
			this.faktorAttr = new DBAttrStringMitDB(faktorStatic, "");
			this.minMSecAttr = new DBAttrStringMitDB(minMSecStatic, "");
			this.fixedAttr = new DBAttrIntMitDB(fixedStatic, 0);
			// DB-Status initialisieren
			this.statusInitNeu();
			
			// andere daten in static einsetzen
			this.wkArtAttr = new DBAttrIntMitDB(wkArtStatic, wkArt);
			// Together with the line above, these are the only attributes assigned after
			// statusInitNeu. While that call runs, wkArtAttr and nameAttr are still null.
			this.nameAttr = new DBAttrStringMitDB(nameStatic, name);
		}//Disziplin(name, wkArt)
		
		/// <summary>
		/// Konstruktor = initialisierung
		/// </summary>
		public Disziplin(){
			// primary key in static einsetzen
			this.disziplinIdAttr = new DBAttrInt(disziplinIdStatic, -1);
			// andere daten in static einsetzen
			this.kuerzelAttr = new DBAttrStringMitDB(kuerzelStatic," ");
			this.wkArtAttr = new DBAttrIntMitDB(wkArtStatic, 1);
			this.nameAttr = new DBAttrStringMitDB(nameStatic,"");
			this.mitNoteAttr = new DBAttrIntMitDB(mitNoteStatic, 0);
			this.punkteIdAttr = new DBAttrIntMitDB(punkteIdStatic, 0);
			this.punkteTypIdAttr = new DBAttrIntMitDB(punkteTypIdStatic, 0);
			this.mitFaktorAttr = new DBAttrIntMitDB(mitFaktorStatic, 0);
			this.faktorAttr = new DBAttrStringMitDB(faktorStatic, "");
			this.minMSecAttr = new DBAttrStringMitDB(minMSecStatic, "");
			this.fixedAttr = new DBAttrIntMitDB(fixedStatic, 0);
			
			// DB-Status initialisieren
			this.statusInitNeu();
		}//Disziplin()
		
		/// <summary>
		/// liefert einen Vektor DBAttrBase; alle DB-spezifischen Attribute mit ihren Werten sortiert!
		/// </summary>
		/// <returns></returns>
		protected override ArrayList getAttrVector(){
			// The loading loop in the constructor walks this order, not the declaration order of
			// the fields. Here name comes before wkArt.
			ArrayList myAttrVector = new ArrayList();
			myAttrVector.Add(this.disziplinIdAttr);
			myAttrVector.Add(this.kuerzelAttr);
			myAttrVector.Add(this.nameAttr);
			myAttrVector.Add(this.wkArtAttr);
			myAttrVector.Add(this.mitNoteAttr);
			myAttrVector.Add(this.punkteIdAttr);
			myAttrVector.Add(this.punkteTypIdAttr);
			myAttrVector.Add(this.mitFaktorAttr);
			myAttrVector.Add(this.faktorAttr);
			myAttrVector.Add(this.minMSecAttr);
			myAttrVector.Add(this.fixedAttr);
			return myAttrVector;
		}//getAttrVector()
		
		protected override String getTableName(){ 
			return "disziplinen";
		}//getTableName();
		
		private static String getThisTableName(){ 
			return "disziplinen";
		}//getThisTableName();

		public DBAttrInt getDisziplinIdAttr(){ 
			return this.disziplinIdAttr;
		}//getDisziplinIdAttr()
		public DBAttrStringMitDB getKuerzelAttr(){ 
			return this.kuerzelAttr;
		}//getKuerzelAttr()
		public DBAttrIntMitDB getWkArtAttr(){ 
			return this.wkArtAttr;
		}//getWkArtAttr()
		public DBAttrStringMitDB getNameAttr(){ 
			return this.nameAttr;
		}//getNameAttr()
		public DBAttrIntMitDB getMitNoteAttr(){ 
			return this.mitNoteAttr;
		}//getMitNoteAttr()
		
		public DBAttrIntMitDB getMitFaktorAttr(){ 
			return this.mitFaktorAttr;
		}//getMitFaktorAttr()
		
		public DBAttrStringMitDB getFaktorAttr(){ 
			return this.faktorAttr;
		}//getFaktorAttr()
		
		public DBAttrIntMitDB getPunkteIdAttr(){ 
			return this.punkteIdAttr;
		}//getPunkteIdAttr()
		
		public DBAttrIntMitDB getPunkteTypIdAttr(){ 
			return this.punkteTypIdAttr;
		}//getPunkteTypIdAttr()
		
		public DBAttrStringMitDB getMinMSecAttr(){ 
			return this.minMSecAttr;
		}//getMinMSecAttr()
		
		public DBAttrIntMitDB getFixedAttr(){ 
			return this.fixedAttr;
		}//getFixedAttr()
		
		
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
				// Rows whose id is 0 or below are skipped. A DBNull id makes Convert.ToInt32
				// throw. The constructor reads only row 0 of the table it receives, so each row is
				// passed on through einzelZeile.
				if( Convert.ToInt32( dataTmp[Disziplin.disziplinIdStatic.getName()]) > 0 ){
					Disziplin dbTmp = new Disziplin(dbCon, einzelZeile(dataTmp));
					arrObj.Add(dbTmp);
				}//if
			}//foreach
			rsClose(suchErgebnis);
			return arrObj;
		}//sucheInDB(dbCon,suchparameter)
		
		//Klassenmethoden zur Suche aus DB-Tabelle	This->
		/// <summary>
		/// sucht nach einer Disziplin der übergebenen Id
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="disziplinId"></param> 
		/// <returns>Disziplin</returns>
		public static Disziplin getDisziplinById(DBConnect dbCon, int disziplinId){
			// Negative ids return null without a query. An id of 0 is still looked up.
			if(disziplinId<0){ return null;}
			ArrayList disVector;
			DataTable suchResultat;
			Disziplin disTmp = null;
			disVector = new ArrayList();
			disVector.Add(new DBAttrInt(Disziplin.disziplinIdStatic, disziplinId));
			// Ausführung
			suchResultat = sucheInDB(dbCon, disVector, "", getThisTableName());
			foreach (DataRow dataTmp in suchResultat.Rows) {
				// The whole result table is passed in, and the constructor reads only row 0. With
				// several matching rows, every pass rebuilds the same first row, so the last
				// assignment still holds that row.
				disTmp = new Disziplin(dbCon, suchResultat);
				rsClose(suchResultat);
			}//foreach
			rsClose(suchResultat);
			return disTmp;
		}//getDisziplinById(dbCon, disziplinId)
		
		/// <summary>
		/// Suche Disziplin über Kuerzel
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="kuerzel"></param>
		/// <param name="wkArt"></param>
		/// <returns></returns>
		public static DataTable getDisziplinListeByKuerzel(DBConnect dbCon, string kuerzel, int wkArt){
			
			ArrayList disVector = new ArrayList();
			DataTable resultTable;
			// Ausführung
			DBAttrString abfrageAttr = new DBAttrString(Disziplin.kuerzelStatic, kuerzel+"%");
			abfrageAttr.setVergleichsOperator(DBAttrBasis.LIKE);
			disVector.Add(abfrageAttr);
			// Any wkArt below 0, for example -1, drops the wkArt filter, so the search covers all
			// wkArt values.
			if(wkArt > -1){
				disVector.Add(new DBAttrInt(wkArtStatic, wkArt));
			}//if
			
			// Rows with a higher fixed value come first, and ties are ordered by ascending id.
			resultTable = sucheInDB(dbCon, disVector, " ORDER BY fixed desc, disziplinid asc ", getThisTableName());
			rsClose(resultTable);
			return resultTable;
		}//getDisziplinListeByKuerzel(dbCon, kuerzel, wkArt)
		
		/// <summary>
		/// sucht nach einer Disziplin mit dem übergebenen Namen
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="disziplinName"></param>
		/// <param name="wkArt"></param>
		/// <returns></returns>
		public static Disziplin getDisziplinByName(DBConnect dbCon, string disziplinName, int wkArt){
			// Null or empty names return null without querying. The name is matched exactly, not
			// as a prefix.
			if(disziplinName != null && !disziplinName.Equals("")){
				ArrayList disVector;
				DataTable resultTable;
				Disziplin disTmp = null;
				disVector = new ArrayList();
				disVector.Add(new DBAttrString(Disziplin.nameStatic, disziplinName));
				if(wkArt > -1){
					disVector.Add(new DBAttrInt(wkArtStatic, wkArt));
				}//if
				// Ausführung
				resultTable = sucheInDB(dbCon, disVector, "", getThisTableName());
				foreach (DataRow dataTmp in resultTable.Rows) {
					disTmp = new Disziplin(dbCon, resultTable);
					rsClose(resultTable);
				}//foreach
				rsClose(resultTable);
				return disTmp;
			}else
				return null;
		}//getDisziplinByName(dbCon, disziplinName, wkArt)
		
		/// <summary>
		/// Suche Disziplin (diese beginnt mit Name) über den Namen
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="disziplinName"></param>
		/// <param name="wkArt"></param>
		/// <returns></returns>
		public static DataTable getDisziplinListeByName(DBConnect dbCon, string disziplinName, int wkArt){
			
			ArrayList disVector = new ArrayList();
			DataTable resultTable;
			// Ausführung
			DBAttrString abfrageAttr = new DBAttrString(Disziplin.nameStatic, disziplinName+"%");
			abfrageAttr.setVergleichsOperator(DBAttrBasis.LIKE);
			disVector.Add(abfrageAttr);
			if(wkArt > -1){
				disVector.Add(new DBAttrInt(wkArtStatic, wkArt));
			}//if
			
			resultTable = sucheInDB(dbCon, disVector, " ORDER BY fixed desc, disziplinid asc ", getThisTableName());
			rsClose(resultTable);
			return resultTable;
		}//getDisziplinListeByName(dbCon, disziplinName, wkArt)
		
		
		/// <summary>
		/// Baut eine neue Disziplin mit Name und Wk-Art auf (nur wenn noch nicht vorhanden)
		/// </summary>
		/// <param name="dbCon"></param>
		/// <param name="disziplinName"></param>
		/// <param name="wkArt"></param>
		/// <returns></returns>
		public static Disziplin getNeueDisziplin(DBConnect dbCon, string disziplinName, int wkArt){
			// A null name throws here before the other checks. The method returns null for an
			// empty name, for a negative wkArt, or when the same name and wkArt together already
			// exist. The duplicate check needs both to match, so the same name under another wkArt
			// is accepted.
			if(!disziplinName.Equals("") && wkArt >= 0){
				ArrayList disVector;
				DataTable resultTable;
				disVector = new ArrayList();
				disVector.Add(new DBAttrString(Disziplin.nameStatic, disziplinName));
				disVector.Add(new DBAttrInt(wkArtStatic, wkArt));
				// Ausführung
				resultTable = sucheInDB(dbCon, disVector, "", getThisTableName());
				if(resultTable.Rows.Count>0){
					rsClose(resultTable);
					return null;
				}//if
				else{
					rsClose(resultTable);
					// The new object exists only in memory, and nothing is written to the table in
					// this method.
					return new Disziplin(disziplinName, wkArt);
				}//else   
			}else
				return null;
		}//getNeueDisziplin(dbCon, disziplinName, wkArt)
		
		/// <summary>
		/// Baut Disziplin leer auf
		/// </summary>
		/// <returns></returns>
		public static Disziplin getLeereDisziplin(){
			// This gives an empty name with wkArt 0, whereas the public constructor starts with
			// wkArt 1.
			return new Disziplin("", 0);
		}//getLeereDisziplin()
		//Klassenmethoden zur Suche aus DB-Tabelle	<-This
	}//class Disziplin
	
}//namespace VerwaltungDbBib
