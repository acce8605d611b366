/*
 * Maps rows of the etiketten table to objects whose fields are DBFramework attribute objects, one
 * per column, each tied to a static descriptor that holds its column name. Static finders build a
 * list of search parameters and run the inherited sucheInDB query. They then either wrap row 0 of
 * the result in a new instance or return the DataTable itself. The DataTable constructor copies
 * each value from row 0, in getAttrVector order, and then calls syncMitDBEinfuegenOK. The string
 * constructor and the public constructor instead call statusInitNeu, and getNeuesEtikett returns
 * an object only when no row already has the requested name.
 */
using System;
using DBFramework;
using System.Collections;
using System.Data;

namespace VerwaltungDbBib
{
	/// <summary>
	/// Table-backed record with eighteen columns: id, sort, name, filename, six layout measures,
	/// six kor measures, and the column and row counts.
	/// </summary>
	public class Etiketten : SQLObjekt
	{
		#region Attribute-Statics
		/// <summary>
		/// Column descriptors shared by all instances; the second argument is the column name that
		/// the DataTable constructor reads and the search filters use, so it must match the table.
		/// Only the id descriptor passes true as its first argument.
		/// </summary>
		private static DBAttrStatic etikettenIdStatic   = new DBAttrStatic(true,  "etikettenid",       "ID",     5);
		private static DBAttrStatic sortStatic   = new DBAttrStatic(false,  "sort",       "Sort",     2);
		private static DBAttrStatic nameStatic = new DBAttrStatic(false,       "name",   "Name",     40);
		private static DBAttrStatic fileNameStatic = new DBAttrStatic(false,       "filename",   "Filename",     40);
		
		private static DBAttrStatic topStatic = new DBAttrStatic(false,       "top",   "Top",     6);
		private static DBAttrStatic leftStatic = new DBAttrStatic(false,       "left",   "Left",     6);
		private static DBAttrStatic widthStatic = new DBAttrStatic(false,       "width",   "Width",     6);
		private static DBAttrStatic heightStatic = new DBAttrStatic(false,       "height",   "Height",     6);
		private static DBAttrStatic hBetweenStatic = new DBAttrStatic(false,       "hbetween",   "H-Between",     6);
		private static DBAttrStatic vBetweenStatic = new DBAttrStatic(false,       "vbetween",   "Vbetween",     6);
		/// <summary>
		/// The kor descriptors reuse the display labels of the plain measures but map to their own
		/// kor-prefixed columns.
		/// </summary>
		private static DBAttrStatic korTopStatic = new DBAttrStatic(false,       "kortop",   "Top",     6);
		private static DBAttrStatic korLeftStatic = new DBAttrStatic(false,       "korleft",   "Left",     6);
		private static DBAttrStatic korWidthStatic = new DBAttrStatic(false,       "korwidth",   "Width",     6);
		private static DBAttrStatic korHeightStatic = new DBAttrStatic(false,       "korheight",   "Height",     6);
		private static DBAttrStatic korHBetweenStatic = new DBAttrStatic(false,       "korhbetween",   "H-Between",     6);
		private static DBAttrStatic korVBetweenStatic = new DBAttrStatic(false,       "korvbetween",   "Vbetween",     6);
		private static DBAttrStatic colsStatic = new DBAttrStatic(false,       "cols",   "Columns",     6);
		private static DBAttrStatic rowsStatic = new DBAttrStatic(false,       "rows",   "Rows",     6);
		#endregion
		
		#region Instanzattribute
		/// <summary>
		/// The id is a plain DBAttrInt while the other attributes are MitDB variants; it starts at
		/// -1, a value that getEtikettenById rejects and the id &gt; 0 filters exclude.
		/// </summary>
		private DBAttrInt				etikettenIdAttr;
		private DBAttrIntMitDB			sortAttr;
		private DBAttrStringMitDB		nameAttr;
		private DBAttrStringMitDB		fileNameAttr;
		/// <summary>
		/// Twelve real-valued measures with default 0.0; cols and rows below are integer counts
		/// with default 0.
		/// </summary>
		private DBAttrRealMitDB			topAttr, leftAttr, widthAttr, heightAttr, hBetweenAttr, vBetweenAttr
			, korTopAttr, korLeftAttr, korWidthAttr, korHeightAttr, korHBetweenAttr, korVBetweenAttr;
		private DBAttrIntMitDB           colsAttr, rowsAttr;
		#endregion
		
		#region Konstruktoren
		/// <summary>
		/// Builds an object from a query result. Each attribute is first set to its default, and
		/// only if statusInitAusDB() returns true is it overwritten with the string form of its
		/// value in row 0 through setValue. The table needs at least one row and a column for every
		/// name in getAttrVector, otherwise the DataRow indexer throws; any further rows are
		/// ignored.
		/// </summary>
		private Etiketten(DBConnect dbCon, DataTable suchErgebnis)
		{
			etikettenIdAttr		= new DBAttrInt			(etikettenIdStatic,		-1);
			sortAttr            = new DBAttrIntMitDB	(sortStatic,				0);
			nameAttr			= new DBAttrStringMitDB	(nameStatic,			"");
			fileNameAttr		= new DBAttrStringMitDB	(fileNameStatic,		"");
			topAttr             = new DBAttrRealMitDB	(topStatic,		0.0);
			leftAttr            = new DBAttrRealMitDB	(leftStatic,		0.0);
			widthAttr         = new DBAttrRealMitDB	(widthStatic,		0.0);
			heightAttr         = new DBAttrRealMitDB	(heightStatic,		0.0);
			hBetweenAttr         = new DBAttrRealMitDB	(hBetweenStatic,		0.0);
			vBetweenAttr         = new DBAttrRealMitDB	(vBetweenStatic,		0.0);
			korTopAttr             = new DBAttrRealMitDB	(korTopStatic,		0.0);
			korLeftAttr            = new DBAttrRealMitDB	(korLeftStatic,		0.0);
			korWidthAttr         = new DBAttrRealMitDB	(korWidthStatic,		0.0);
			korHeightAttr         = new DBAttrRealMitDB	(korHeightStatic,		0.0);
			korHBetweenAttr         = new DBAttrRealMitDB	(korHBetweenStatic,		0.0);
			korVBetweenAttr         = new DBAttrRealMitDB	(korVBetweenStatic,		0.0);
			colsAttr         = new DBAttrIntMitDB	(colsStatic,		0);
			rowsAttr         = new DBAttrIntMitDB	(rowsStatic,		0);

			
			if (statusInitAusDB())
			{
				#region Attribut-Werte aus suchErgebnis holen
				// getAttrVector() builds a fresh list on each call, so it runs twice per pass; all
				// fields were assigned above, so no entry is null.
				for (int i=0; i<getAttrVector().Count; i++)
				{
					DBAttrBasis aktAttr = (DBAttrBasis)getAttrVector()[i];
					DataRow aktRow = suchErgebnis.Rows[0];
					DataColumn asdf = suchErgebnis.Columns[aktAttr.getName()];
					String aktWert = suchErgebnis.Rows[0][aktAttr.getName()].ToString();
					aktAttr.setValue(aktWert);
				}
				#endregion
				
				// Called only after every value has been copied, so the sync sees the loaded
				// state.
				syncMitDBEinfuegenOK(dbCon);
			}
		} // Ende Konstruktor Etiketten
		
		/// <summary>
		/// Creates an object with the given name, used by getNeuesEtikett and getLeeresEtikett; all
		/// other attributes take the same defaults as the public constructor.
		/// </summary>
		private Etiketten(String Etiketten)
		{
			etikettenIdAttr		= new DBAttrInt			(etikettenIdStatic,		-1);
			sortAttr            = new DBAttrIntMitDB	(sortStatic,				0);
			fileNameAttr		= new DBAttrStringMitDB	(fileNameStatic,		"");
			topAttr             = new DBAttrRealMitDB	(topStatic,		0.0);
			leftAttr            = new DBAttrRealMitDB	(leftStatic,		0.0);
			widthAttr         = new DBAttrRealMitDB	(widthStatic,		0.0);
			heightAttr         = new DBAttrRealMitDB	(heightStatic,		0.0);
			hBetweenAttr         = new DBAttrRealMitDB	(hBetweenStatic,		0.0);
			vBetweenAttr         = new DBAttrRealMitDB	(vBetweenStatic,		0.0);
			korTopAttr             = new DBAttrRealMitDB	(korTopStatic,		0.0);
			korLeftAttr            = new DBAttrRealMitDB	(korLeftStatic,		0.0);
			korWidthAttr         = new DBAttrRealMitDB	(korWidthStatic,		0.0);
			korHeightAttr         = new DBAttrRealMitDB	(korHeightStatic,		0.0);
			korHBetweenAttr         = new DBAttrRealMitDB	(korHBetweenStatic,		0.0);
			korVBetweenAttr         = new DBAttrRealMitDB	(korVBetweenStatic,		0.0);
			colsAttr         = new DBAttrIntMitDB	(colsStatic,		0);
			rowsAttr         = new DBAttrIntMitDB	(rowsStatic,		0);

			statusInitNeu();
			// The name attribute is created only after statusInitNeu() has run, whereas the public
			// constructor creates all attributes first.
			nameAttr = new DBAttrStringMitDB				(nameStatic,			Etiketten);
			
		} // Ende Konstruktor Etiketten

		/// <summary>
		/// Public way to get an object with all defaults; unlike getNeuesEtikett it does no
		/// database lookup.
		/// </summary>
		public Etiketten()
		{
			etikettenIdAttr		= new DBAttrInt			(etikettenIdStatic,		-1);
			sortAttr            = new DBAttrIntMitDB	(sortStatic,				0);
			nameAttr			= new DBAttrStringMitDB	(nameStatic,			"");
			fileNameAttr		= new DBAttrStringMitDB	(fileNameStatic,		"");
			topAttr             = new DBAttrRealMitDB	(topStatic,		0.0);
			leftAttr            = new DBAttrRealMitDB	(leftStatic,		0.0);
			widthAttr         = new DBAttrRealMitDB	(widthStatic,		0.0);
			heightAttr         = new DBAttrRealMitDB	(heightStatic,		0.0);
			hBetweenAttr         = new DBAttrRealMitDB	(hBetweenStatic,		0.0);
			vBetweenAttr         = new DBAttrRealMitDB	(vBetweenStatic,		0.0);
			korTopAttr             = new DBAttrRealMitDB	(korTopStatic,		0.0);
			korLeftAttr            = new DBAttrRealMitDB	(korLeftStatic,		0.0);
			korWidthAttr         = new DBAttrRealMitDB	(korWidthStatic,		0.0);
			korHeightAttr         = new DBAttrRealMitDB	(korHeightStatic,		0.0);
			korHBetweenAttr         = new DBAttrRealMitDB	(korHBetweenStatic,		0.0);
			korVBetweenAttr         = new DBAttrRealMitDB	(korVBetweenStatic,		0.0);
			colsAttr         = new DBAttrIntMitDB	(colsStatic,		0);
			rowsAttr         = new DBAttrIntMitDB	(rowsStatic,		0);

			statusInitNeu();
		} // Ende Konstruktor Etiketten

		#endregion
		
		#region Methoden
		
		// von SQLObjekt gefordert (abstract):
		protected override String getTableName()
		{
			// Must match getThisTableName, which the static finders use because this instance
			// method cannot be called from static code.
			return "etiketten";
		} // Ende getTableName
		
		/// <summary>
		/// Decides which attributes the DataTable constructor fills and in what order; an attribute
		/// left out here is never loaded from a row. A new ArrayList is built on every call, so
		/// changing the returned list does not change the object's set.
		/// </summary>
		protected override ArrayList getAttrVector()
		{
			ArrayList attr = new ArrayList();
			attr.Add(etikettenIdAttr);
			attr.Add(sortAttr);
			attr.Add(nameAttr);
			attr.Add(fileNameAttr);
			attr.Add(topAttr);
			attr.Add(leftAttr);
			attr.Add(widthAttr);
			attr.Add(heightAttr);
			attr.Add(hBetweenAttr);
			attr.Add(vBetweenAttr);
			attr.Add(korTopAttr);
			attr.Add(korLeftAttr);
			attr.Add(korWidthAttr);
			attr.Add(korHeightAttr);
			attr.Add(korHBetweenAttr);
			attr.Add(korVBetweenAttr);
			attr.Add(colsAttr);
			attr.Add(rowsAttr);


			return attr;
		} // Ende getAttrVector
		#endregion
		
		#region Statische Methoden
		
		
		private static String getThisTableName()
		{
			return "etiketten";
		} // Ende getThisTableName
		
		#endregion
		
		#region Sonstige Methoden
		/// <summary>
		/// Private, so only code inside this class can reach statusLoeschen through it.
		/// </summary>
		private void loeschen()
		{
			statusLoeschen();
		} // Ende loeschen
		#endregion
		
		#region Get-/Set-Methoden (alphabetisch)
		/// <summary>
		/// Each getter returns the attribute object held in the field, and callers read and set
		/// values through it.
		/// </summary>
		public DBAttrInt getEtikettenIdAttr()
		{
			return etikettenIdAttr;
		} // Ende getEtikettenIdAttr
		
		public DBAttrIntMitDB getSortAttr()
		{
			return sortAttr;
		} // Ende getSortAttr
		
		public DBAttrStringMitDB getNameAttr()
		{
			return nameAttr;
		} // Ende getNameAttr
		
		public DBAttrStringMitDB getFileNameAttr()
		{
			return fileNameAttr;
		} // Ende getFileNameAttr
		
		public DBAttrRealMitDB getTopAttr()
		{
			return topAttr;
		} // Ende getTopAttr
		public DBAttrRealMitDB getLeftAttr()
		{
			return leftAttr;
		} // Ende getLeftAttr
		public DBAttrRealMitDB getWidthAttr()
		{
			return widthAttr;
		} // Ende getWidthAttr
		public DBAttrRealMitDB getHeightAttr()
		{
			return heightAttr;
		} // Ende getHeightAttr
		public DBAttrRealMitDB getHBetweenAttr()
		{
			return hBetweenAttr;
		} // Ende getHBetweenAttr
		public DBAttrRealMitDB getVBetweenAttr()
		{
			return vBetweenAttr;
		} // Ende getVBetweenAttr
		public DBAttrRealMitDB getKorTopAttr()
		{
			return korTopAttr;
		} // Ende getKorTopAttr
		public DBAttrRealMitDB getKorLeftAttr()
		{
			return korLeftAttr;
		} // Ende getKorLeftAttr
		public DBAttrRealMitDB getKorWidthAttr()
		{
			return korWidthAttr;
		} // Ende getKorWidthAttr
		public DBAttrRealMitDB getKorHeightAttr()
		{
			return korHeightAttr;
		} // Ende getKorHeightAttr
		public DBAttrRealMitDB getKorHBetweenAttr()
		{
			return korHBetweenAttr;
		} // Ende getKorHBetweenAttr
		public DBAttrRealMitDB getKorVBetweenAttr()
		{
			return korVBetweenAttr;
		} // Ende getKorVBetweenAttr
		public DBAttrIntMitDB getColsAttr()
		{
			return colsAttr;
		} // Ende getColsAttr
		public DBAttrIntMitDB getRowsAttr()
		{
			return rowsAttr;
		} // Ende getRowsAttr

		#endregion
		
		/// <summary>
		/// Runs the query for the caller's parameters and turns each row whose id is above 0 into
		/// an object. Each row passes through einzelZeile before reaching the DataTable
		/// constructor, which reads only row 0. Example: rows with ids 3, 0 and 7 give a list of
		/// two objects, for 3 and 7. When nothing matches, the result is an empty list, never null.
		/// </summary>
		public override ArrayList sucheInDB (DBConnect dbCon, ArrayList suchparameter)
		{
			ArrayList ergebnisVektor = new ArrayList();
			DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "",getTableName());
			foreach(DataRow row in suchErgebnis.Rows)
			{
				if (Convert.ToInt32(row[etikettenIdStatic.getName()])>0)
				{
					ergebnisVektor.Add(new Etiketten(dbCon, einzelZeile(row)));
				}
			}// Ende foreach
			rsClose(suchErgebnis);
			return ergebnisVektor;
		} // Ende sucheInDB
		
		/// <summary>
		/// Returns null for a negative id without querying, while 0 is still queried. When no row
		/// matches, the loop body never runs and null is returned; otherwise the object is built
		/// from row 0 of the result.
		/// </summary>
		public static Etiketten getEtikettenById (DBConnect dbCon, int etikettenId)
		{
			if (etikettenId < 0)
			{
				return null;
			}
			DataTable suchErgebnis;
			Etiketten vergleichsobjekt	= null;
			
			ArrayList suchparameter	= new ArrayList();
			suchparameter.Add(new DBAttrInt(etikettenIdStatic, etikettenId));
			suchErgebnis = sucheInDB(dbCon, suchparameter,"", getThisTableName());
			
			foreach(DataRow row in suchErgebnis.Rows)
			{
				vergleichsobjekt	= new Etiketten(dbCon, suchErgebnis);
				rsClose(suchErgebnis);
			}// Ende foreach
			rsClose(suchErgebnis);
			return vergleichsobjekt;
		} // Ende getEtikettenById
		
		/// <summary>
		/// Compares the argument with the name column for equality, limited to ids above 0; an
		/// empty argument returns null without a query.
		/// </summary>
		public static Etiketten getEtikettenByName (DBConnect dbCon, String fileName)
		{
			if (fileName.Equals(""))
			{
				return null;
			}
			DataTable suchErgebnis;
			Etiketten vergleichsobjekt	= null;
			
			ArrayList suchparameter	= new ArrayList();
			suchparameter.Add(new DBAttrInt(etikettenIdStatic, 0, DBAttrBasis.GROESSER));
			suchparameter.Add(new DBAttrString(nameStatic, fileName));
			suchErgebnis = sucheInDB(dbCon, suchparameter,"", getThisTableName());
			
			foreach(DataRow row in suchErgebnis.Rows)
			{
				vergleichsobjekt	= new Etiketten(dbCon, suchErgebnis);
				rsClose(suchErgebnis);
			}// Ende foreach
			rsClose(suchErgebnis);
			return vergleichsobjekt;
		} // Ende getEtikettenByName
		
		/// <summary>
		/// Returns the DataTable of rows with id above 0 whose name starts with the argument,
		/// ordered by sort. The argument gets % appended and is compared with LIKE, so "Ad" becomes
		/// "Ad%" and matches any name starting with Ad. A null argument becomes just "%" and
		/// matches every name, and % or _ inside the argument act as wildcards.
		/// </summary>
		public static DataTable getEtikettenliste(DBConnect dbCon, String name)
		{
			DataTable suchErgebnis;
			
			ArrayList suchparameter = new ArrayList();
			suchparameter.Add(new DBAttrInt(etikettenIdStatic, 0, DBAttrBasis.GROESSER));
			DBAttrString vgl = new DBAttrString(nameStatic, name+"%");
			vgl.setVergleichsOperator(DBAttrBasis.LIKE);
			suchparameter.Add(vgl);
			
			suchErgebnis = sucheInDB(dbCon, suchparameter," ORDER BY sort ",getThisTableName());
			rsClose(suchErgebnis);
			return suchErgebnis;
		} // Ende getEtikettenliste
		
		/// <summary>
		/// Same query as getEtikettenliste without the name filter: every row with id above 0,
		/// ordered by sort.
		/// </summary>
		public static DataTable getAllEtiketten(DBConnect dbCon)
		{
			DataTable suchErgebnis;
			
			ArrayList suchparameter = new ArrayList();
			suchparameter.Add(new DBAttrInt(etikettenIdStatic, 0, DBAttrBasis.GROESSER));
			
			suchErgebnis = sucheInDB(dbCon, suchparameter," ORDER BY sort ",getThisTableName());
			rsClose(suchErgebnis);
			return suchErgebnis;
		} // Ende getAllEtiketten
		
		
		/// <summary>
		/// Returns a new object only if the name is non-empty and no row at all has exactly that
		/// name. This lookup has no id filter, so rows with id 0 or below also block a name.
		/// Example: with a row named A4 stored, getNeuesEtikett(dbCon, "A4") returns null.
		/// </summary>
		public static Etiketten getNeuesEtikett(DBConnect dbCon, String name)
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
			return new Etiketten(name);
			
		} // Ende getNeuesEtikett
		
		/// <summary>
		/// Creates an object with an empty name and skips the duplicate check that getNeuesEtikett
		/// does.
		/// </summary>
		public static Etiketten getLeeresEtikett ()
		{			
			return new Etiketten("");
		} // Ende getLeeresEtikett  
		
	} // Ende CLASS
} // Ende NAMESPACE
