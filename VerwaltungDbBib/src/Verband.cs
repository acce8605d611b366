/*
 * Maps rows of the verband table, an id plus a verband text, to objects built from DBFramework
 * attribute objects. Static finders fill a parameter list and run the inherited sucheInDB query.
 * They either return the DataTable itself or wrap row 0 in a new instance through the DataTable
 * constructor, which copies values in getAttrVector order and then calls syncMitDBEinfuegenOK.
 * getNeuenVerband returns an instance only when the text is not yet stored, and loeschen is public
 * here, so callers can reach statusLoeschen.
 */
using System;

using DBFramework;
using System.Data;
using System.Data.Odbc;
using System.Collections;

namespace VerwaltungDbBib
{
	public class Verband : SQLObjekt
	{
		#region Attribute-Statics
		private static DBAttrStatic verbandIdStatic   = new DBAttrStatic(true,  "verbandid",       "Verband-ID",     5);
		private static DBAttrStatic verbandStatic = new DBAttrStatic(false,       "verband",   "Verband",     40);
		#endregion
		
		#region Instanzattribute
		private DBAttrInt				verbandIdAttr;
		private DBAttrStringMitDB		verbandAttr;
		#endregion
		
		#region Konstruktoren
		/// <summary>
		/// Sets defaults first; only if statusInitAusDB() returns true are verbandid and verband
		/// copied from row 0, which must exist.
		/// </summary>
		private Verband(DBConnect dbCon, DataTable suchErgebnis)
		{
			verbandIdAttr			= new DBAttrInt			(verbandIdStatic,		-1);
			verbandAttr				= new DBAttrStringMitDB	(verbandStatic,			"");
			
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
		} // Ende Konstruktor Verband
		
		/// <summary>
		/// Instance carrying the given text; the text attribute is created after statusInitNeu().
		/// </summary>
		private Verband(String verband)
		{
			verbandIdAttr			= new DBAttrInt			(verbandIdStatic,		-1);
			statusInitNeu();
			verbandAttr				= new DBAttrStringMitDB	(verbandStatic,			verband);
			
		} // Ende Konstruktor Verband
		
		public Verband()
		{
			verbandIdAttr			= new DBAttrInt			(verbandIdStatic,		-1);
			verbandAttr				= new DBAttrStringMitDB	(verbandStatic,			"");
			
			statusInitNeu();
		} // Ende Konstruktor Verband
		#endregion
		
		#region Methoden
		
		// von SQLObjekt gefordert (abstract):
		protected override String getTableName()
		{
			// Must agree with getThisTableName, which the static finders use.
			return "verband";
		} // Ende getTableName
		
		protected override ArrayList getAttrVector()
		{
			ArrayList attr = new ArrayList();
			attr.Add(verbandIdAttr);
			attr.Add(verbandAttr);
			return attr;
		} // Ende getAttrVector
		#endregion

		private static String getThisTableName()
		{
			return "verband";
		} // Ende getThisTableName
		
		
		#region Get-/Set-Methoden (alphabetisch)
		public DBAttrInt getVerbandIdAttr()
		{
			return verbandIdAttr;
		} // Ende getVerbandIdAttr
		
		public DBAttrStringMitDB getVerbandAttr()
		{
			return verbandAttr;
		} // Ende getVerbandAttr
		#endregion
		
		public void loeschen()
		{
			statusLoeschen();
		} // Ende löschen
		
		#region Such-Methoden
		
		/// <summary>
		/// Rows with a verbandid of 0 or below are dropped; the list is empty, not null, when
		/// nothing matches.
		/// </summary>
		public override ArrayList sucheInDB (DBConnect dbCon, ArrayList suchparameter)
		{
			ArrayList ergebnisVektor = new ArrayList();
			DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "",getTableName());
			foreach(DataRow row in suchErgebnis.Rows)
			{
				if (Convert.ToInt32(row[verbandIdStatic.getName()])>0)
				{
					ergebnisVektor.Add(new Verband(dbCon, einzelZeile(row)));
				}
			}// Ende foreach
			rsClose(suchErgebnis);
			return ergebnisVektor;
		} // Ende sucheInDB
		
		/// <summary>
		/// A negative id gives null without a query, while 0 is queried; null also comes back when
		/// no row matches.
		/// </summary>
		public static Verband getVerbandById (DBConnect dbCon, int verbandId)
		{
			if (verbandId < 0)
			{
				return null;
			}
			DataTable suchErgebnis;
			Verband vergleichsobjekt	= null;
			
			ArrayList suchparameter	= new ArrayList();
			suchparameter.Add(new DBAttrInt(verbandIdStatic, verbandId));
			suchErgebnis = sucheInDB(dbCon, suchparameter,"", getThisTableName());
			
			foreach(DataRow row in suchErgebnis.Rows)
			{
				vergleichsobjekt	= new Verband(dbCon, suchErgebnis);
				rsClose(suchErgebnis);
			}// Ende foreach
			rsClose(suchErgebnis);
			return vergleichsobjekt;
		} // Ende getVerbandById
		
		/// <summary>
		/// Both null and empty input return null without a query; otherwise an exact match on
		/// verband with no id filter.
		/// </summary>
		public static Verband getVerbandByName (DBConnect dbCon, String verbandName)
		{
			if (verbandName==null || verbandName.Equals(""))
			{
					return null;
			}
			
			DataTable suchErgebnis;
			Verband vergleichsobjekt	= null;
			
			ArrayList suchparameter	= new ArrayList();
			suchparameter.Add(new DBAttrString(verbandStatic, verbandName));
			suchErgebnis = sucheInDB(dbCon, suchparameter,"", getThisTableName());
			
			foreach(DataRow row in suchErgebnis.Rows)
			{
				vergleichsobjekt	= new Verband(dbCon, suchErgebnis);
				rsClose(suchErgebnis);
			}// Ende foreach
			rsClose(suchErgebnis);
			return vergleichsobjekt;
		} // Ende getVerbandByName
		
		/// <summary>
		/// LIKE on verbandName+"%", ordered by verband: "Lan" matches any text starting with Lan,
		/// and null becomes "%", which matches all rows.
		/// </summary>
		public static DataTable getVerbandsliste(DBConnect dbCon, String verbandName)
		{
			DataTable suchErgebnis;
			
			ArrayList suchparameter = new ArrayList();
			DBAttrString vgl = new DBAttrString(verbandStatic, verbandName+"%");
			vgl.setVergleichsOperator(DBAttrBasis.LIKE);
			suchparameter.Add(vgl);
			
			suchErgebnis = sucheInDB(dbCon, suchparameter," ORDER BY verband ",getThisTableName());
			rsClose(suchErgebnis);
			return suchErgebnis;
		} // Ende getVerbandsliste

		
		/// <summary>
		/// Null for empty text or when any row already has exactly this text; otherwise a new
		/// instance from the string constructor.
		/// </summary>
		public static Verband getNeuenVerband(DBConnect dbCon, String bezeichnung)
		{
			if (bezeichnung.Equals(""))
			{
				return null;
			}
			
			DataTable suchErgebnis;
			ArrayList suchparameter	= new ArrayList();
			suchparameter.Add(new DBAttrString(verbandStatic, bezeichnung));

			suchErgebnis = sucheInDB(dbCon, suchparameter,"", getThisTableName());
			if (suchErgebnis.Rows.Count>0)
			{
				rsClose(suchErgebnis);
				return null;
			}
			
			rsClose(suchErgebnis);
			return new Verband(bezeichnung);
			
		} // Ende getNeuenVerband
		
		/// <summary>
		/// Instance with empty text, created without the duplicate lookup.
		/// </summary>
		public static Verband getLeerenVerband ()
		{			
			return new Verband("");
		} // Ende getLeerenVerband

		#endregion
		
	}// ENDE Class
}// ENDE Namespace
