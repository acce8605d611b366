/*
 * Maps rows of the namen table (id, name and geschlecht) to objects built from DBFramework
 * attribute objects. Static finders fill a parameter list, run the inherited sucheInDB query and
 * wrap row 0 of the result in a new instance. They do this through the DataTable constructor,
 * which copies values in getAttrVector order and then calls syncMitDBEinfuegenOK. getNeuenNamen
 * returns an instance only when no row carries the name yet, and getNamensliste returns the
 * DataTable of a prefix search.
 */
using System;
using DBFramework;
using System.Data;
using System.Collections;

namespace VerwaltungDbBib
{
	public class Namen : SQLObjekt
	{
		
		#region Attribute-Statics
		private static DBAttrStatic namenIdStatic   = new DBAttrStatic(true,  "nameid",       "Name-ID",     5);
		private static DBAttrStatic nameStatic = new DBAttrStatic(false,       "name",   "Name",     20);
		private static DBAttrStatic geschlechtStatic = new DBAttrStatic(false,       "geschlecht",   "Geschlecht",     1);
		
		#endregion
		
		#region Instanzattribute
		private DBAttrInt				namenIdAttr;
		private DBAttrStringMitDB		nameAttr;
		private DBAttrStringMitDB		geschlechtAttr;
		
		#endregion
		
		#region Konstruktoren
		/// <summary>
		/// Sets defaults, then, only when statusInitAusDB() returns true, overwrites all three
		/// attributes with strings from row 0. suchErgebnis needs at least one row and the columns
		/// nameid, name and geschlecht.
		/// </summary>
		private Namen(DBConnect dbCon, DataTable suchErgebnis)
		{
			namenIdAttr		= new DBAttrInt			(namenIdStatic,		-1);
			nameAttr        = new DBAttrStringMitDB		(nameStatic, ""); 
			geschlechtAttr = new DBAttrStringMitDB		(geschlechtStatic, "");
			
			if (statusInitAusDB())
			{
				#region Attribut-Werte aus suchErgebnis holen
				for (int i=0; i<getAttrVector().Count; i++)
				{
					DBAttrBasis aktAttr = (DBAttrBasis)getAttrVector()[i];
					DataRow aktRow = suchErgebnis.Rows[0];
					DataColumn asdf = suchErgebnis.Columns[aktAttr.getName()];
					String aktWert = suchErgebnis.Rows[0][aktAttr.getName()].ToString();
					aktAttr.setValue(aktWert);
				}
				#endregion
				
				syncMitDBEinfuegenOK(dbCon);
			}
		} // Ende Konstruktor Namen
		
		/// <summary>
		/// Object with the given name and an empty geschlecht; the name attribute is created after
		/// statusInitNeu() runs.
		/// </summary>
		private Namen(String name)
		{
			namenIdAttr		= new DBAttrInt			(namenIdStatic,		-1);
			geschlechtAttr = new DBAttrStringMitDB		(geschlechtStatic, "");
			statusInitNeu();
			nameAttr = new DBAttrStringMitDB		(nameStatic, name);
			
		} // Ende Konstruktor Namen

		
		public Namen()
		{
			namenIdAttr		= new DBAttrInt			(namenIdStatic,		-1);
			nameAttr = new DBAttrStringMitDB		(nameStatic, "");
			geschlechtAttr = new DBAttrStringMitDB		(geschlechtStatic, "");
			
			statusInitNeu();
		} // Ende Konstruktor Namen

		#endregion
		
		#region Methoden
		
		// von SQLObjekt gefordert (abstract):
		protected override String getTableName()
		{
			return "namen";
		} // Ende getTableName
		
		/// <summary>
		/// Its order and content decide which columns the DataTable constructor loads; a new list
		/// is built on each call.
		/// </summary>
		protected override ArrayList getAttrVector()
		{
			ArrayList attr = new ArrayList();
			attr.Add(namenIdAttr);
			attr.Add(nameAttr);
			attr.Add(geschlechtAttr);
			return attr;
		} // Ende getAttrVector
		#endregion
		
		#region Statische Methoden
		
		
		private static String getThisTableName()
		{
			return "namen";
		} // Ende getThisTableName
		
		#endregion
		
		#region Sonstige Methoden
		private void loeschen()
		{
			statusLoeschen();
		} // Ende loeschen
		#endregion
		
		#region Get-/Set-Methoden (alphabetisch)
		public DBAttrInt getNamenIdAttr()
		{
			return namenIdAttr;
		} // Ende getNamenIdAttr
		
		public DBAttrStringMitDB getNameAttr()
		{
			return nameAttr;
		} // Ende getNameAttr
		
		public DBAttrStringMitDB getGeschlechtAttr()
		{
			return geschlechtAttr;
		} // Ende getGeschlechtAttr
		#endregion
		
		/// <summary>
		/// Only rows with nameid above 0 become objects; no match gives an empty list.
		/// </summary>
		public override ArrayList sucheInDB (DBConnect dbCon, ArrayList suchparameter)
		{
			ArrayList ergebnisVektor = new ArrayList();
			DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "",getTableName());
			foreach(DataRow row in suchErgebnis.Rows)
			{
				if (Convert.ToInt32(row[namenIdStatic.getName()])>0)
				{
					ergebnisVektor.Add(new Namen(dbCon, einzelZeile(row)));
				}
			}// Ende foreach
			rsClose(suchErgebnis);
			return ergebnisVektor;
		} // Ende sucheInDB
		
		/// <summary>
		/// A negative id returns null without a query, and a query with no matching row also gives
		/// null.
		/// </summary>
		public static Namen getNameById (DBConnect dbCon, int namenId)
		{
			if (namenId < 0)
			{
				return null;
			}
			DataTable suchErgebnis;
			Namen vergleichsobjekt	= null;
			
			ArrayList suchparameter	= new ArrayList();
			suchparameter.Add(new DBAttrInt(namenIdStatic, namenId));
			suchErgebnis = sucheInDB(dbCon, suchparameter,"", getThisTableName());
			
			foreach(DataRow row in suchErgebnis.Rows)
			{
				vergleichsobjekt	= new Namen(dbCon, suchErgebnis);
				rsClose(suchErgebnis);
			}// Ende foreach
			rsClose(suchErgebnis);
			return vergleichsobjekt;
		} // Ende getNameById
		
		/// <summary>
		/// Exact match on name with no id filter, unlike the id &gt; 0 check in sucheInDB; empty
		/// input returns null.
		/// </summary>
		public static Namen getNameByName (DBConnect dbCon, String name)
		{
			if (name.Equals(""))
			{
				return null;
			}
			DataTable suchErgebnis;
			Namen vergleichsobjekt	= null;
			
			ArrayList suchparameter	= new ArrayList();
			suchparameter.Add(new DBAttrString(nameStatic, name));
			suchErgebnis = sucheInDB(dbCon, suchparameter,"", getThisTableName());
			
			foreach(DataRow row in suchErgebnis.Rows)
			{
				vergleichsobjekt	= new Namen(dbCon, suchErgebnis);
				rsClose(suchErgebnis);
			}// Ende foreach
			rsClose(suchErgebnis);
			return vergleichsobjekt;
		} // Ende getNameByName
		
		/// <summary>
		/// Prefix search with LIKE on name+"%", ordered by name: "Ma" matches Max and Maria. There
		/// is no id filter, so rows with id 0 or below are included.
		/// </summary>
		public static DataTable getNamensliste(DBConnect dbCon, String name)
		{
			DataTable suchErgebnis;
			
			ArrayList suchparameter = new ArrayList();
			DBAttrString vgl = new DBAttrString(nameStatic, name+"%");
			vgl.setVergleichsOperator(DBAttrBasis.LIKE);
			suchparameter.Add(vgl);
			
			suchErgebnis = sucheInDB(dbCon, suchparameter," ORDER BY name ",getThisTableName());
			rsClose(suchErgebnis);
			return suchErgebnis;
		} // Ende getNamensliste
		
		
		/// <summary>
		/// Null when the name is empty or already present in any row; otherwise a new object from
		/// the string constructor.
		/// </summary>
		public static Namen getNeuenNamen(DBConnect dbCon, String name)
		{
			if (name.Equals(""))
			{
				return null;
			}
			
			DataTable suchErgebnis;
			ArrayList suchparameter	= new ArrayList();
			suchparameter.Add(new DBAttrString(nameStatic, name));

			suchErgebnis = sucheInDB(dbCon, suchparameter,"", getThisTableName());
			if (suchErgebnis.Rows.Count>0)
			{
				rsClose(suchErgebnis);
				return null;
			}
			
			rsClose(suchErgebnis);
			return new Namen(name);
			
		} // Ende getNeuenNamen
		
		/// <summary>
		/// Object with an empty name, created without the duplicate check.
		/// </summary>
		public static Namen getLeerenNamen ()
		{			
			return new Namen("");
		} // Ende getLeerenNamen  
		
	} // Ende CLASS
} // Ende NAMESPACE
