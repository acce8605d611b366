/*
 * Maps rows of the ttdisplaysettings table onto Settings objects built from DBFramework attribute
 * wrappers. Static DBAttrStatic descriptors are set up once in the static constructor and give
 * each column its name, a label and a number. Every instance wraps each descriptor in a typed
 * attribute that holds the current value. Objects are built in one of two ways: a search loads a
 * row through the DataTable constructor, which marks the object as read from the database, or the
 * value constructor builds one marked as new. The loading loop walks getAttrVector, so a column
 * must be listed there to be read.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace AgilityDbBib {

	/// <summary>
	/// Supplies SQLObjekt with its table name and attribute list through the two overrides. The
	/// getters hand out the attribute objects themselves, so callers change values through those
	/// objects, not through setters on this class.
	/// </summary>
	public class Settings : SQLObjekt {

		/// <summary>
		/// There is one descriptor per column, shared by all instances; only wkIdStatic is created
		/// with true as its first argument.
		/// </summary>
		private static DBAttrStatic wkIdStatic;
		private static DBAttrStatic autoloadStatic;
		private static DBAttrStatic disziplinStatic;
		private static DBAttrStatic gruppeStatic;
		private static DBAttrStatic startNoStatic;
		private static DBAttrStatic durchgangStatic;
		private static DBAttrStatic stnoLaeufigStatic;
		private static DBAttrStatic stnoFirstStatic;
		private static DBAttrStatic stnoAbstandStatic;
		private static DBAttrStatic stnoModusStatic;
		private static DBAttrStatic stnoGroupingStatic;
		private static DBAttrStatic stnoSortingStatic;
		private static DBAttrStatic stnoQueryStatic;
		private static DBAttrStatic remoteDB1Static;
		private static DBAttrStatic remoteDB2Static;
		private static DBAttrStatic remoteDB3Static;
		private static DBAttrStatic selRemoteDB1Static;
		private static DBAttrStatic selRemoteDB2Static;
		private static DBAttrStatic selRemoteDB3Static;
		private static DBAttrStatic syncFromActivStatic;
		private static DBAttrStatic syncToActiveStatic;

		/// <summary>
		/// wkIdAttr is a plain DBAttrInt, while every other field uses a MitDB variant.
		/// </summary>
		private DBAttrInt wkIdAttr;
		private DBAttrIntMitDB autoloadAttr;
		private DBAttrStringMitDB disziplinAttr;
		private DBAttrStringMitDB gruppeAttr;
		private DBAttrIntMitDB startNoAttr;
		private DBAttrIntMitDB durchgangAttr;
		private DBAttrIntMitDB stnoLaeufigAttr;
		private DBAttrIntMitDB stnoFirstAttr;
		private DBAttrIntMitDB stnoAbstandAttr;
		private DBAttrStringMitDB stnoModusAttr;
		private DBAttrStringMitDB stnoGroupingAttr;
		private DBAttrStringMitDB stnoSortingAttr;
		private DBAttrStringMitDB stnoQueryAttr;
		private DBAttrStringMitDB remoteDB1Attr;
		private DBAttrStringMitDB remoteDB2Attr;
		private DBAttrStringMitDB remoteDB3Attr;
		private DBAttrIntMitDB selRemoteDB1Attr;
		private DBAttrIntMitDB selRemoteDB2Attr;
		private DBAttrIntMitDB selRemoteDB3Attr;
		private DBAttrStringMitDB syncFromActiveAttr;
		private DBAttrStringMitDB syncToActiveAttr;

		/// <summary>
		/// Loads an object from row 0 of suchErgebnis. Defaults are set first, then the status is
		/// set to read-from-database. Each attribute, in getAttrVector order, is then overwritten
		/// by the column named after its descriptor, and syncMitDBEinfuegenOK is called with dbCon
		/// last. Other rows of the table are ignored.
		/// </summary>
		private Settings( DBConnect dbCon, DataTable suchErgebnis ) {
			wkIdAttr = new DBAttrInt( wkIdStatic, 1 );
			autoloadAttr = new DBAttrIntMitDB( autoloadStatic, 0 );
			disziplinAttr = new DBAttrStringMitDB( disziplinStatic, "" );
			gruppeAttr = new DBAttrStringMitDB( gruppeStatic, "" );
			startNoAttr = new DBAttrIntMitDB( startNoStatic, 1 );
			durchgangAttr = new DBAttrIntMitDB( durchgangStatic, 1 );
			stnoLaeufigAttr = new DBAttrIntMitDB( stnoLaeufigStatic, 1 );
			stnoFirstAttr = new DBAttrIntMitDB( stnoFirstStatic, 1 );
			// These defaults are repeated in both other constructors, so a changed default must be
			// edited in all three.
			stnoAbstandAttr = new DBAttrIntMitDB( stnoAbstandStatic, 3 );
			stnoModusAttr = new DBAttrStringMitDB( stnoModusStatic, "10ner, min. frei" );
			stnoGroupingAttr = new DBAttrStringMitDB( stnoGroupingStatic, "Disziplin / Klasse" );
			stnoSortingAttr = new DBAttrStringMitDB( stnoSortingStatic, "Zufällig" );
			stnoQueryAttr = new DBAttrStringMitDB( stnoQueryStatic, "" );
			remoteDB1Attr = new DBAttrStringMitDB( remoteDB1Static, "" );
			remoteDB2Attr = new DBAttrStringMitDB( remoteDB2Static, "" );
			remoteDB3Attr = new DBAttrStringMitDB( remoteDB3Static, "" );
			selRemoteDB1Attr = new DBAttrIntMitDB( selRemoteDB1Static, 0 );
			selRemoteDB2Attr = new DBAttrIntMitDB( selRemoteDB2Static, 0 );
			selRemoteDB3Attr = new DBAttrIntMitDB( selRemoteDB3Static, 0 );
			syncFromActiveAttr = new DBAttrStringMitDB( syncFromActivStatic, "" );
			syncToActiveAttr = new DBAttrStringMitDB( syncToActiveStatic, "" );

			statusInitAusDB();

			int i;
			DBAttrBasis ba;
			ArrayList attrVec;
			String valStr;

			attrVec = getAttrVector();
			for ( i = 0; i < attrVec.Count; i++ ) {
				ba = (DBAttrBasis)attrVec[i];
				// The value is passed as text, so a database NULL arrives as an empty string
				// through DBNull.ToString. A column missing from the table makes the DataRow
				// indexer throw ArgumentException.
				valStr = suchErgebnis.Rows[0][ba.getName()].ToString();
				ba.setValue( valStr );
			}
			syncMitDBEinfuegenOK( dbCon );
		}

		/// <summary>
		/// Builds an object that is not yet in the database. The first six values come from the
		/// arguments, the start-number and remote fields take the same defaults as the other
		/// constructors, and statusInitNeu marks the object as new. Only getNeueSettings and
		/// getLeereSettings reach this constructor.
		/// </summary>
		private Settings( int wkId, int autoload, String disziplin, String gruppe, int startNo, int durchgang ) {
			wkIdAttr = new DBAttrInt( wkIdStatic, wkId );
			autoloadAttr = new DBAttrIntMitDB( autoloadStatic, autoload );
			disziplinAttr = new DBAttrStringMitDB( disziplinStatic, disziplin );
			gruppeAttr = new DBAttrStringMitDB( gruppeStatic, gruppe );
			startNoAttr = new DBAttrIntMitDB( startNoStatic, startNo );
			durchgangAttr = new DBAttrIntMitDB( durchgangStatic, durchgang );
			stnoLaeufigAttr = new DBAttrIntMitDB( stnoLaeufigStatic, 1 );
			stnoFirstAttr = new DBAttrIntMitDB( stnoFirstStatic, 1 );
			stnoAbstandAttr = new DBAttrIntMitDB( stnoAbstandStatic, 3 );
			stnoModusAttr = new DBAttrStringMitDB( stnoModusStatic, "10ner, min. frei" );
			stnoGroupingAttr = new DBAttrStringMitDB( stnoGroupingStatic, "Disziplin / Klasse" );
			stnoSortingAttr = new DBAttrStringMitDB( stnoSortingStatic, "Zufällig" );
			stnoQueryAttr = new DBAttrStringMitDB( stnoQueryStatic, "" );
			remoteDB1Attr = new DBAttrStringMitDB( remoteDB1Static, "" );
			remoteDB2Attr = new DBAttrStringMitDB( remoteDB2Static, "" );
			remoteDB3Attr = new DBAttrStringMitDB( remoteDB3Static, "" );
			selRemoteDB1Attr = new DBAttrIntMitDB( selRemoteDB1Static, 0 );
			selRemoteDB2Attr = new DBAttrIntMitDB( selRemoteDB2Static, 0 );
			selRemoteDB3Attr = new DBAttrIntMitDB( selRemoteDB3Static, 0 );
			syncFromActiveAttr = new DBAttrStringMitDB( syncFromActivStatic, "" );
			syncToActiveAttr = new DBAttrStringMitDB( syncToActiveStatic, "" );


			statusInitNeu();
		}

		/// <summary>
		/// Sets only the defaults and, unlike the two private constructors, calls neither status
		/// method.
		/// </summary>
		public Settings() {
			wkIdAttr = new DBAttrInt( wkIdStatic, 1 );
			autoloadAttr = new DBAttrIntMitDB( autoloadStatic, 0 );
			disziplinAttr = new DBAttrStringMitDB( disziplinStatic, "" );
			gruppeAttr = new DBAttrStringMitDB( gruppeStatic, "" );
			startNoAttr = new DBAttrIntMitDB( startNoStatic, 1 );
			durchgangAttr = new DBAttrIntMitDB( durchgangStatic, 1 );
			stnoLaeufigAttr = new DBAttrIntMitDB( stnoLaeufigStatic, 1 );
			stnoFirstAttr = new DBAttrIntMitDB( stnoFirstStatic, 1 );
			stnoAbstandAttr = new DBAttrIntMitDB( stnoAbstandStatic, 3 );
			stnoModusAttr = new DBAttrStringMitDB( stnoModusStatic, "10ner, min. frei" );
			stnoGroupingAttr = new DBAttrStringMitDB( stnoGroupingStatic, "Disziplin / Klasse" );
			stnoSortingAttr = new DBAttrStringMitDB( stnoSortingStatic, "Zufällig" );
			stnoQueryAttr = new DBAttrStringMitDB( stnoQueryStatic, "" );
			remoteDB1Attr = new DBAttrStringMitDB( remoteDB1Static, "" );
			remoteDB2Attr = new DBAttrStringMitDB( remoteDB2Static, "" );
			remoteDB3Attr = new DBAttrStringMitDB( remoteDB3Static, "" );
			selRemoteDB1Attr = new DBAttrIntMitDB( selRemoteDB1Static, 0 );
			selRemoteDB2Attr = new DBAttrIntMitDB( selRemoteDB2Static, 0 );
			selRemoteDB3Attr = new DBAttrIntMitDB( selRemoteDB3Static, 0 );
			syncFromActiveAttr = new DBAttrStringMitDB( syncFromActivStatic, "" );
			syncToActiveAttr = new DBAttrStringMitDB( syncToActiveStatic, "" );
		}

		/// <summary>
		/// Must return the same name as getThisTableName: instance code uses this override, while
		/// the static factories use the other.
		/// </summary>
		protected override String getTableName() {
			String str = "ttdisplaysettings";
			return str;
		}

		/// <summary>
		/// Builds a fresh list on each call, holding all 21 attribute fields in a fixed order. The
		/// DataTable constructor fills fields from this list, so an attribute left out keeps its
		/// default when loaded.
		/// </summary>
		protected override ArrayList getAttrVector() {
			ArrayList vec;

			vec = new ArrayList();

			vec.Add( wkIdAttr );
			vec.Add( autoloadAttr );
			vec.Add( disziplinAttr );
			vec.Add( gruppeAttr );
			vec.Add( startNoAttr );
			vec.Add( durchgangAttr );
			vec.Add( stnoLaeufigAttr );
			vec.Add( stnoFirstAttr );
			vec.Add( stnoAbstandAttr );
			vec.Add( stnoModusAttr );
			vec.Add( stnoGroupingAttr );
			vec.Add( stnoSortingAttr );
			vec.Add( stnoQueryAttr );
			vec.Add( remoteDB1Attr );
			vec.Add( remoteDB2Attr );
			vec.Add( remoteDB3Attr );
			vec.Add( selRemoteDB1Attr );
			vec.Add( selRemoteDB2Attr );
			vec.Add( selRemoteDB3Attr );
			vec.Add( syncFromActiveAttr );
			vec.Add( syncToActiveAttr );
			return vec;
		}
		/// <summary>
		/// Static twin of getTableName for the static factories, which have no instance on which to
		/// call the override.
		/// </summary>
		private static String getThisTableName() {
			String str = "ttdisplaysettings";
			return str;
		}

		public DBAttrInt getWkIdAttr() {
			return wkIdAttr;
		}

		public DBAttrIntMitDB getAutoloadAttr() {
			return autoloadAttr;
		}

		public DBAttrStringMitDB getDisziplinAttr() {
			return disziplinAttr;
		}

		public DBAttrStringMitDB getGruppeAttr() {
			return gruppeAttr;
		}

		public DBAttrIntMitDB getStartNoAttr() {
			return startNoAttr;
		}

		public DBAttrIntMitDB getDurchgangAttr() {
			return durchgangAttr;
		}

		public DBAttrIntMitDB getStartNoLaeufigAttr() {
			return stnoLaeufigAttr;
		}

		public DBAttrIntMitDB getStartNoFirstAttr() {
			return stnoFirstAttr;
		}

		public DBAttrIntMitDB getStartNoAbstandAttr() {
			return stnoAbstandAttr;
		}

		public DBAttrStringMitDB getStartNoModusAttr() {
			return stnoModusAttr;
		}

		public DBAttrStringMitDB getStartNoGroupingAttr() {
			return stnoGroupingAttr;
		}

		public DBAttrStringMitDB getStartNoSortingAttr() {
			return stnoSortingAttr;
		}

		public DBAttrStringMitDB getStartNoQueryAttr() {
			return stnoQueryAttr;
		}

		public DBAttrStringMitDB getRemoteDB1Attr() {
			return remoteDB1Attr;
		}

		public DBAttrStringMitDB getRemoteDB2Attr() {
			return remoteDB2Attr;
		}

		public DBAttrStringMitDB getRemoteDB3Attr() {
			return remoteDB3Attr;
		}

		public DBAttrIntMitDB getSelRemoteDB1Attr() {
			return selRemoteDB1Attr;
		}

		public DBAttrIntMitDB getSelRemoteDB2Attr() {
			return selRemoteDB2Attr;
		}

		public DBAttrIntMitDB getSelRemoteDB3Attr() {
			return selRemoteDB3Attr;
		}

		public DBAttrStringMitDB getSyncFromActiveAttr() {
			return syncFromActiveAttr;
		}

		public DBAttrStringMitDB getSyncToActiveAttr() {
			return syncToActiveAttr;
		}

		/// <summary>
		/// Hands deletion over to statusLoeschen in SQLObjekt.
		/// </summary>
		public void loeschen() {
			statusLoeschen();
		}

		/// <summary>
		/// Runs the base search on this table with the caller's parameters. Each qualifying row is
		/// wrapped in its own Settings, built from einzelZeile for that row, and the list is
		/// returned, empty if no row qualifies.
		/// </summary>
		public override ArrayList sucheInDB( DBConnect dbCon, ArrayList suchparameter ) {
			DataTable dbTable;
			Settings one;
			ArrayList res;

			res = new ArrayList();
			dbTable = sucheInDB( dbCon, suchparameter, "", getTableName() );
			foreach ( DataRow c in dbTable.Rows ) {
				// Rows with wkid 0 or less, such as one built by getLeereSettings, are left out of
				// the result.
				if ( ( Convert.ToInt32( c[wkIdStatic.getName()] ) ) > 0 ) {
					one = new Settings( dbCon, einzelZeile( c ) );
					res.Add( one );
				}
			}
			rsClose( dbTable );
			return res;
		}

		/// <summary>
		/// Runs an unfiltered search and returns null when the table has no rows.
		/// </summary>
		public static Settings getSettings( DBConnect dbCon ) {

			Settings res = null;
			ArrayList suchParams = new ArrayList();
			DataTable dbTable = sucheInDB( dbCon, suchParams, "", getThisTableName() );
			foreach ( DataRow c in dbTable.Rows ) {
				// Each pass builds from the whole table, and the constructor reads only row 0, so
				// with several rows the returned object reflects the first row.
				res = new Settings( dbCon, dbTable );
				rsClose( dbTable );
			}
			rsClose( dbTable );
			return res;
		}

		/// <summary>
		/// Returns the raw result of an unfiltered search rather than objects; rsClose is called on
		/// the table before it is returned.
		/// </summary>
		public static DataTable getSettingsTable( DBConnect dbCon ) {

			ArrayList suchParams = new ArrayList();
			DataTable dbTable = sucheInDB( dbCon, suchParams, " ", getThisTableName() );
			rsClose( dbTable );
			return dbTable;
		}

		/// <summary>
		/// Follows the same pattern as getSettings but filters on wkid. For example,
		/// getSettingsByWkId(dbCon, 7) returns null when no row has wkid 7.
		/// </summary>
		public static Settings getSettingsByWkId( DBConnect dbCon, int wkId ) {

			Settings res = null;
			ArrayList suchParams;

			suchParams = new ArrayList();
			suchParams.Add( new DBAttrInt( wkIdStatic, wkId ) );
			DataTable dbTable = sucheInDB( dbCon, suchParams, "", getThisTableName() );
			foreach ( DataRow c in dbTable.Rows ) {
				res = new Settings( dbCon, dbTable );
				rsClose( dbTable );
			}
			rsClose( dbTable );
			return res;
		}

		/// <summary>
		/// Searches with all six given values as parameters and returns null if that search finds
		/// any row. Otherwise it returns a fresh object that the value constructor marks as new.
		/// </summary>
		public static Settings getNeueSettings( DBConnect dbCon, int wkId, int autoload, String disziplin, String gruppe, int startNo, int durchgang ) {

			ArrayList suchParams;

			suchParams = new ArrayList();
			suchParams.Add( new DBAttrInt( wkIdStatic, wkId ) );
			suchParams.Add( new DBAttrInt( autoloadStatic, autoload ) );
			suchParams.Add( new DBAttrString( disziplinStatic, disziplin ) );
			suchParams.Add( new DBAttrString( gruppeStatic, gruppe ) );
			suchParams.Add( new DBAttrInt( startNoStatic, startNo ) );
			suchParams.Add( new DBAttrInt( durchgangStatic, durchgang ) );
			DataTable dbTable = sucheInDB( dbCon, suchParams, "", getThisTableName() );
			// Any matching row makes the result null, so callers must check for null before use.
			if ( dbTable.Rows.Count > 0 ) {
				rsClose( dbTable );
				return null;
			}
			rsClose( dbTable );
			return new Settings( wkId, autoload, disziplin, gruppe, startNo, durchgang );
		}

		/// <summary>
		/// Builds an object marked as new, with wkid 0, autoload 0, empty disziplin and gruppe,
		/// startNo and durchgang 0, and every other field at its default.
		/// </summary>
		public static Settings getLeereSettings() {

			String str;

			str = "";
			return new Settings( 0, 0, str, str, 0, 0 );
		}

		/// <summary>
		/// Runs once, before the class is first used, so the descriptors exist before any
		/// constructor wraps them. Each one carries the column name that the loading loop looks up.
		/// </summary>
		static Settings() {
			wkIdStatic = new DBAttrStatic( true, "wkid", "ID", 5 );
			autoloadStatic = new DBAttrStatic( false, "autoload", "Autoload", 1 );
			disziplinStatic = new DBAttrStatic( false, "disziplin", "Disziplin", 15 );
			gruppeStatic = new DBAttrStatic( false, "gruppe", "gruppe", 10 );
			startNoStatic = new DBAttrStatic( false, "startno", "Startnr.", 3 );
			durchgangStatic = new DBAttrStatic( false, "durchgang", "durchgang", 2 );
			stnoLaeufigStatic = new DBAttrStatic( false, "stnolaeufig", "Läufig", 1 );
			stnoFirstStatic = new DBAttrStatic( false, "stnofirst", "1. Start-Nr", 4 );
			stnoAbstandStatic = new DBAttrStatic( false, "stnoabstand", "Abstand", 3 );
			stnoModusStatic = new DBAttrStatic( false, "stnomodus", "Modus", 20 );
			stnoGroupingStatic = new DBAttrStatic( false, "stnogrouping", "Gruppierung", 20 );
			stnoSortingStatic = new DBAttrStatic( false, "stnosorting", "Sortierung", 20 );
			stnoQueryStatic = new DBAttrStatic( false, "stnoquery", "Query", 20 );
			remoteDB1Static = new DBAttrStatic( false, "remotedb1", "Pfad zu DB1", 40 );
			remoteDB2Static = new DBAttrStatic( false, "remotedb2", "Pfad zu DB2", 40 );
			remoteDB3Static = new DBAttrStatic( false, "remotedb3", "Pfad zu DB3", 40 );
			selRemoteDB1Static = new DBAttrStatic( false, "selremotedb1", "DB1 sel", 1 );
			selRemoteDB2Static = new DBAttrStatic( false, "selremotedb2", "DB2 sel", 1 );
			selRemoteDB3Static = new DBAttrStatic( false, "selremotedb3", "DB1 sel", 1 );
			syncFromActivStatic = new DBAttrStatic( false, "remotefrom", "Sync from", 40 );
			syncToActiveStatic = new DBAttrStatic( false, "remoteto", "Sync to", 40 );
		}
	}
}
