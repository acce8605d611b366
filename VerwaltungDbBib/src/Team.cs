/*
 * Maps a row of the team table to an object that holds its 32 columns as attribute objects, each
 * built from a static descriptor that carries the column name and label, and provides static
 * lookups over a tournament's teams. Instances come from three constructors: one fills every
 * attribute from the first row of a search result and then calls syncMitDBEinfuegenOK with the
 * connection, while the other two start a new record with default values. getAttrVector returns
 * the attributes in column order, and the row constructor loops over that list to fill them. The
 * static finders either build a list of attribute conditions for the inherited sucheInDB or
 * assemble SQL text for executeQuery. They return a DataTable, a list of strings, or a Team built
 * from the first matching row, and most of them return null at once when an id argument is
 * negative.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;

namespace VerwaltungDbBib
{
	public class Team : DBFramework.SQLObjekt
	{
		/// <summary>
		/// Column descriptors shared by every instance and by the static finders. The first
		/// argument is true only for teamid. The second is the column name: getName returns it, and
		/// it is looked up in result rows. The third is a display label, which is empty for the
		/// last four descriptors.
		/// </summary>
		private static DBFramework.DBAttrStatic teamIdStatic         = new DBFramework.DBAttrStatic(true,  "teamid",           "ID",                  5);
		private static DBFramework.DBAttrStatic turnierIdStatic      = new DBFramework.DBAttrStatic(false, "turnierid",        "Turnier-ID",          5);
		private static DBFramework.DBAttrStatic hfIdStatic           = new DBFramework.DBAttrStatic(false, "hundefuehrerid",   "Hundeführer-ID",      5);
		private static DBFramework.DBAttrStatic hundeIdStatic        = new DBFramework.DBAttrStatic(false, "hundeid",          "Hunde-ID",            5);
		private static DBFramework.DBAttrStatic startnrStatic        = new DBFramework.DBAttrStatic(false, "startnummer",      "Startnummer",         5);
		private static DBFramework.DBAttrStatic startPosStatic       = new DBFramework.DBAttrStatic(false, "startposition",    "Startposition",       5);
		private static DBFramework.DBAttrStatic gl1Static            = new DBFramework.DBAttrStatic(false, "gl1",              "Geländelauf 1km",     1);
		private static DBFramework.DBAttrStatic gl2Static            = new DBFramework.DBAttrStatic(false, "gl2",              "Geländelauf 2km",     1);
		private static DBFramework.DBAttrStatic gl5Static            = new DBFramework.DBAttrStatic(false, "gl5",              "Geländelauf 5km",     1);
		private static DBFramework.DBAttrStatic vk1Static            = new DBFramework.DBAttrStatic(false, "vk1",              "Vierkampf 1",         1);
		private static DBFramework.DBAttrStatic vk2Static            = new DBFramework.DBAttrStatic(false, "vk2",              "Vierkampf 2",         1);
		private static DBFramework.DBAttrStatic vk3Static            = new DBFramework.DBAttrStatic(false, "vk3",              "Vierkampf 3",         1);
		private static DBFramework.DBAttrStatic dkStatic             = new DBFramework.DBAttrStatic(false, "dk",               "Dreikampf",           1);
		private static DBFramework.DBAttrStatic cscStatic            = new DBFramework.DBAttrStatic(false, "csc",              "CSC",                 1);
		private static DBFramework.DBAttrStatic qscStatic            = new DBFramework.DBAttrStatic(false, "qsc",              "QSC",                 1);
		private static DBFramework.DBAttrStatic shyStatic            = new DBFramework.DBAttrStatic(false, "shy",              "Shorty",              1);
		private static DBFramework.DBAttrStatic hlStatic             = new DBFramework.DBAttrStatic(false, "hl",               "Hindernislauf",       1);
		private static DBFramework.DBAttrStatic startNrMannschaftStatic= new DBFramework.DBAttrStatic(false, "startnr_mannschaft",  "Mannschafts Startnr.",40);
		private static DBFramework.DBAttrStatic cscMannschaftStatic  = new DBFramework.DBAttrStatic(false, "cscmannschaft",    "CSC-Mannschaft",      40);
		private static DBFramework.DBAttrStatic shyMannschaftStatic  = new DBFramework.DBAttrStatic(false, "shymannschaft",    "SHY-Mannschaft",      40);
		private static DBFramework.DBAttrStatic cscSectionStatic     = new DBFramework.DBAttrStatic(false, "cscsection",       "CSC-Section",         1);
		private static DBFramework.DBAttrStatic shySectionStatic     = new DBFramework.DBAttrStatic(false, "shysection",       "SHY-Section",         1);
		private static DBFramework.DBAttrStatic agilityStatic        = new DBFramework.DBAttrStatic(false, "agility",          "Agility",             1);
        /// <summary>
        /// The descriptors for alauf, jumping and open match the other run flags here, but all
        /// three constructors give these three attributes a start value of -1 instead of 0.
        /// </summary>
        private static DBFramework.DBAttrStatic aLaufStatic          = new DBFramework.DBAttrStatic(false, "alauf",            "A-Läufe",             1);
        private static DBFramework.DBAttrStatic jumpingStatic        = new DBFramework.DBAttrStatic(false, "jumping",          "Jumping",             1);
        private static DBFramework.DBAttrStatic openStatic           = new DBFramework.DBAttrStatic(false, "open",             "Open",                1);
		private static DBFramework.DBAttrStatic gruppeStatic         = new DBFramework.DBAttrStatic(false, "gruppe",           "Größe", 1);
		private static DBFramework.DBAttrStatic bemerkungStatic      = new DBFramework.DBAttrStatic(false, "bemerkung",        "Bemerkung", 1);
		private static DBFramework.DBAttrStatic countStatic          = new DBFramework.DBAttrStatic(false, "count",            "",         5);
		private static DBFramework.DBAttrStatic gebuehrStatic        = new DBFramework.DBAttrStatic(false, "gebuehr",          "",         5);
		private static DBFramework.DBAttrStatic ermaessigtStatic     = new DBFramework.DBAttrStatic(false, "ermaessigt",       "",         1);
		private static DBFramework.DBAttrStatic bezahltStatic        = new DBFramework.DBAttrStatic(false, "bezahlt",          "",         5);
		/// <summary>
		/// One attribute object per column. Every constructor must create all 32, because
		/// getAttrVector adds each field without a null check and the row constructor calls getName
		/// and setValue on every entry.
		/// </summary>
		private DBFramework.DBAttrInt       teamIdAttr;
		private DBFramework.DBAttrIntMitDB  turnierIdAttr;
		private DBFramework.DBAttrIntMitDB  hfIdAttr;
		private DBFramework.DBAttrIntMitDB  hundeIdAttr;
		private DBFramework.DBAttrIntMitDB  startnrAttr;
		private DBFramework.DBAttrIntMitDB  startPosAttr;
		private DBFramework.DBAttrIntMitDB  gl1Attr;
		private DBFramework.DBAttrIntMitDB  gl2Attr;
		private DBFramework.DBAttrIntMitDB  gl5Attr;
		private DBFramework.DBAttrIntMitDB  vk1Attr;
		private DBFramework.DBAttrIntMitDB  vk2Attr;
		private DBFramework.DBAttrIntMitDB  vk3Attr;
		private DBFramework.DBAttrIntMitDB  dkAttr;
		private DBFramework.DBAttrIntMitDB  cscAttr;
		private DBFramework.DBAttrIntMitDB  qscAttr;
		private DBFramework.DBAttrIntMitDB  shyAttr;
		private DBFramework.DBAttrIntMitDB  hlAttr;
		private DBFramework.DBAttrIntMitDB  cscSectionAttr;
		private DBFramework.DBAttrIntMitDB  shySectionAttr;
		private DBFramework.DBAttrIntMitDB  startNrMannschaftAttr;
		private DBFramework.DBAttrStringMitDB  cscMannschaftAttr;
		private DBFramework.DBAttrStringMitDB  shyMannschaftAttr;
		private DBFramework.DBAttrIntMitDB  agilityAttr;
        private DBFramework.DBAttrIntMitDB aLaufAttr;
        private DBFramework.DBAttrIntMitDB jumpingAttr;
        private DBFramework.DBAttrIntMitDB openAttr;
		private DBFramework.DBAttrIntMitDB  gruppeAttr;
		private DBFramework.DBAttrStringMitDB  bemerkungAttr;
		private DBFramework.DBAttrIntMitDB  countAttr;
		private DBFramework.DBAttrStringMitDB  gebuehrAttr;
		private DBFramework.DBAttrIntMitDB  ermaessigtAttr;
		private DBFramework.DBAttrIntMitDB  bezahltAttr;
		/// <summary>
		/// Konstruktor fuer ein Team aus der ersten Zeile eines Suchergebnisses.
		/// </summary>
		/// <param name="dbCon">enthaelt alle benötigten Daten zur DBVerbindung(DBFramework.DBConnect).</param>
		private Team( DBFramework.DBConnect dbCon, DataTable suchErgebnis )
		{
			// None of these start values survives: the loop below sets each of the 32 attributes
			// from the search row. They matter only if a column is added here but left out of
			// getAttrVector.
			teamIdAttr              = new DBFramework.DBAttrInt(    teamIdStatic,              -1 );
			turnierIdAttr           = new DBFramework.DBAttrIntMitDB(     turnierIdStatic,            0  );
			hfIdAttr                = new DBFramework.DBAttrIntMitDB(     hfIdStatic,                 0  );
			hundeIdAttr             = new DBFramework.DBAttrIntMitDB(     hundeIdStatic,              0  );
			startnrAttr             = new DBFramework.DBAttrIntMitDB(     startnrStatic,              0  );
			startPosAttr            = new DBFramework.DBAttrIntMitDB(     startPosStatic,             0  );
			gl1Attr                 = new DBFramework.DBAttrIntMitDB(     gl1Static,                  0  );
			gl2Attr                 = new DBFramework.DBAttrIntMitDB(     gl2Static,                  0  );
			gl5Attr                 = new DBFramework.DBAttrIntMitDB(     gl5Static,                  0  );
			vk1Attr                 = new DBFramework.DBAttrIntMitDB(     vk1Static,                  0  );
			vk2Attr                 = new DBFramework.DBAttrIntMitDB(     vk2Static,                  0  );
			vk3Attr                 = new DBFramework.DBAttrIntMitDB(     vk3Static,                  0  );
			dkAttr                  = new DBFramework.DBAttrIntMitDB(     dkStatic,                   0  );
			cscAttr                 = new DBFramework.DBAttrIntMitDB(     cscStatic,                  0  );
			qscAttr                 = new DBFramework.DBAttrIntMitDB(     qscStatic,                  0  );
			shyAttr                 = new DBFramework.DBAttrIntMitDB(     shyStatic,                  0  );
			hlAttr                  = new DBFramework.DBAttrIntMitDB(     hlStatic,                   0  );
			cscSectionAttr          = new DBFramework.DBAttrIntMitDB(     cscSectionStatic,           0  );
			shySectionAttr          = new DBFramework.DBAttrIntMitDB(     shySectionStatic,           0  );
			startNrMannschaftAttr   = new DBFramework.DBAttrIntMitDB(     startNrMannschaftStatic,    0  );
			cscMannschaftAttr       = new DBFramework.DBAttrStringMitDB(  cscMannschaftStatic,        "");
			shyMannschaftAttr       = new DBFramework.DBAttrStringMitDB(  shyMannschaftStatic,        "");
			agilityAttr             = new DBFramework.DBAttrIntMitDB(     agilityStatic,              0  );
            aLaufAttr               = new DBFramework.DBAttrIntMitDB(     aLaufStatic,               -1  );
            jumpingAttr             = new DBFramework.DBAttrIntMitDB(     jumpingStatic,             -1  );
            openAttr                = new DBFramework.DBAttrIntMitDB(     openStatic,                -1  );
			gruppeAttr              = new DBFramework.DBAttrIntMitDB(     gruppeStatic,               0  );
			bemerkungAttr           = new DBFramework.DBAttrStringMitDB(  bemerkungStatic,            "");
			countAttr               = new DBFramework.DBAttrIntMitDB(     countStatic,                0  );
			gebuehrAttr             = new DBFramework.DBAttrStringMitDB(  gebuehrStatic,              "");
			ermaessigtAttr          = new DBFramework.DBAttrIntMitDB(     ermaessigtStatic,           0  );
			bezahltAttr             = new DBFramework.DBAttrIntMitDB(     bezahltStatic,              0  );
			
			// Called before any setValue below and paired with syncMitDBEinfuegenOK at the end.
			// The two new-record constructors call statusInitNeu instead, so this pair is the only
			// difference in status handling between a loaded team and a new one. Keep the order
			// when adding steps.
			statusInitAusDB();

			DataRow      zeile;
			DataColumn   spalte;
			int          i;
			DBFramework.DBAttrBasis   attr;
			// The attribute list decides which columns are read. Columns are matched by name, not
			// by position, so the order of this list does not matter to this loop.
			ArrayList    attrVektor  = getAttrVector();
			
			// uebergebenen Vector (mit Suchergebnis) ins Team Objekt packen...
			for( i=0; i<attrVektor.Count; i++ ) {
				
				attr = (DBFramework.DBAttrBasis)attrVektor[i];
				
				zeile = suchErgebnis.Rows[0];
				spalte = suchErgebnis.Columns[ attr.getName() ];
				
				// Only Rows[0] is read, so the caller must put the wanted row first; an empty
				// table makes Rows[0] throw IndexOutOfRangeException, and a column that is missing
				// from the result makes the DataRow indexer throw ArgumentException. Every value
				// passes through ToString, so setValue receives text for both int and string
				// columns, and a database NULL (DBNull) arrives as an empty string.
				String value = suchErgebnis.Rows[0][ attr.getName() ].ToString();
				attr.setValue( value );
			}
			
			// Runs only after all 32 values are set. The same connection is passed on that the
			// finders used to read the row.
			syncMitDBEinfuegenOK( dbCon );
		}
		
		
		/// <summary>
		/// Konstruktor für ein neues Team mit leeren Attributen.
		/// Gruppe wird auf A-Gruppe gesetzt.
		/// </summary>
		/// <param name="turnierId">ID of the actual Turnier.</param>
		/// <param name="hfId">ID for the (new) Hundefuehrer.</param>
		/// <param name="hundeId">ID for the (new) Hund.</param>
		private Team( int turnierId, int hfId, int hundeId )
		{
			// Creates a team for the given tournament, handler and dog. teamid stays at -1, gruppe
			// starts at 1 (the row constructor uses 0 before it reads the real value), and alauf,
			// jumping and open start at -1 like in the other constructors.
			teamIdAttr              = new DBFramework.DBAttrInt(    teamIdStatic,                 -1 );
			turnierIdAttr           = new DBFramework.DBAttrIntMitDB(     turnierIdStatic,            turnierId );
			hfIdAttr                = new DBFramework.DBAttrIntMitDB(     hfIdStatic,                 hfId );
			hundeIdAttr             = new DBFramework.DBAttrIntMitDB(     hundeIdStatic,              hundeId );
			startnrAttr             = new DBFramework.DBAttrIntMitDB(     startnrStatic,              0  );
			startPosAttr            = new DBFramework.DBAttrIntMitDB(     startPosStatic,             0  );
			gl1Attr                 = new DBFramework.DBAttrIntMitDB(     gl1Static,                  0  );
			gl2Attr                 = new DBFramework.DBAttrIntMitDB(     gl2Static,                  0  );
			gl5Attr                 = new DBFramework.DBAttrIntMitDB(     gl5Static,                  0  );
			vk1Attr                 = new DBFramework.DBAttrIntMitDB(     vk1Static,                  0  );
			vk2Attr                 = new DBFramework.DBAttrIntMitDB(     vk2Static,                  0  );
			vk3Attr                 = new DBFramework.DBAttrIntMitDB(     vk3Static,                  0  );
			dkAttr                  = new DBFramework.DBAttrIntMitDB(     dkStatic,                   0  );
			cscAttr                 = new DBFramework.DBAttrIntMitDB(     cscStatic,                  0  );
			qscAttr                 = new DBFramework.DBAttrIntMitDB(     qscStatic,                  0  );
			shyAttr                 = new DBFramework.DBAttrIntMitDB(     shyStatic,                  0  );
			hlAttr                  = new DBFramework.DBAttrIntMitDB(     hlStatic,                   0  );
			cscSectionAttr          = new DBFramework.DBAttrIntMitDB(     cscSectionStatic,           0  );
			shySectionAttr          = new DBFramework.DBAttrIntMitDB(     shySectionStatic,           0  );
			startNrMannschaftAttr   = new DBFramework.DBAttrIntMitDB(     startNrMannschaftStatic,    0  );
			cscMannschaftAttr       = new DBFramework.DBAttrStringMitDB(  cscMannschaftStatic,        "");
			shyMannschaftAttr       = new DBFramework.DBAttrStringMitDB(  shyMannschaftStatic,        "");
			agilityAttr             = new DBFramework.DBAttrIntMitDB(     agilityStatic,              0  );
            aLaufAttr               = new DBFramework.DBAttrIntMitDB(     aLaufStatic,               -1  );
            jumpingAttr             = new DBFramework.DBAttrIntMitDB(     jumpingStatic,             -1  );
            openAttr                = new DBFramework.DBAttrIntMitDB(     openStatic,                -1  );
            gruppeAttr              = new DBFramework.DBAttrIntMitDB(     gruppeStatic,               1  );
			bemerkungAttr           = new DBFramework.DBAttrStringMitDB(  bemerkungStatic,            "");
			countAttr               = new DBFramework.DBAttrIntMitDB(     countStatic,                0  );
			gebuehrAttr             = new DBFramework.DBAttrStringMitDB(  gebuehrStatic,              "");
			ermaessigtAttr          = new DBFramework.DBAttrIntMitDB(     ermaessigtStatic,           0  );
			bezahltAttr             = new DBFramework.DBAttrIntMitDB(     bezahltStatic,              0  );
			
			// No connection is passed here. getNeuesTeam and getLeeresTeam are the only callers of
			// this private constructor in this class.
			statusInitNeu();
		}
		
		
		/// <summary>
		/// constructor for 'empty' Team. Used when no attributes are available yet.
		/// Creates a team with empty attributes.
		/// Attribute 'gruppe' is set to 1 ('A-Gruppe').
		/// </summary>
		public Team()
		{
			// Public constructor for a team with no known ids: tournament, handler and dog ids all
			// start at 0, and gruppe starts at 1.
			teamIdAttr              = new DBFramework.DBAttrInt(    teamIdStatic,                 -1 );
			turnierIdAttr           = new DBFramework.DBAttrIntMitDB(     turnierIdStatic,            0  );
			hfIdAttr                = new DBFramework.DBAttrIntMitDB(     hfIdStatic,                 0  );
			hundeIdAttr             = new DBFramework.DBAttrIntMitDB(     hundeIdStatic,              0  );
			teamIdAttr              = new DBFramework.DBAttrIntMitDB(     teamIdStatic,               0  );
			startnrAttr             = new DBFramework.DBAttrIntMitDB(     startnrStatic,              0  );
			startPosAttr            = new DBFramework.DBAttrIntMitDB(     startPosStatic,             0  );
			gl1Attr                 = new DBFramework.DBAttrIntMitDB(     gl1Static,                  0  );
			gl2Attr                 = new DBFramework.DBAttrIntMitDB(     gl2Static,                  0  );
			gl5Attr                 = new DBFramework.DBAttrIntMitDB(     gl5Static,                  0  );
			vk1Attr                 = new DBFramework.DBAttrIntMitDB(     vk1Static,                  0  );
			vk2Attr                 = new DBFramework.DBAttrIntMitDB(     vk2Static,                  0  );
			vk3Attr                 = new DBFramework.DBAttrIntMitDB(     vk3Static,                  0  );
			dkAttr                  = new DBFramework.DBAttrIntMitDB(     dkStatic,                   0  );
			cscAttr                 = new DBFramework.DBAttrIntMitDB(     cscStatic,                  0  );
			qscAttr                 = new DBFramework.DBAttrIntMitDB(     qscStatic,                  0  );
			shyAttr                 = new DBFramework.DBAttrIntMitDB(     shyStatic,                  0  );
			hlAttr                  = new DBFramework.DBAttrIntMitDB(     hlStatic,                   0  );
			// The assignment order in this constructor differs from the other two. Column order is
			// fixed only by getAttrVector, so the order here has no effect on reading or writing.
			startNrMannschaftAttr   = new DBFramework.DBAttrIntMitDB(     startNrMannschaftStatic,    0  );
			cscMannschaftAttr       = new DBFramework.DBAttrStringMitDB(  cscMannschaftStatic,        "");
			cscSectionAttr          = new DBFramework.DBAttrIntMitDB(     cscSectionStatic,           0  );
			shyMannschaftAttr       = new DBFramework.DBAttrStringMitDB(  shyMannschaftStatic,        "");
			shySectionAttr          = new DBFramework.DBAttrIntMitDB(     shySectionStatic,           0  );
			agilityAttr             = new DBFramework.DBAttrIntMitDB(     agilityStatic,              0  );
            aLaufAttr               = new DBFramework.DBAttrIntMitDB(     aLaufStatic,               -1  );
            jumpingAttr             = new DBFramework.DBAttrIntMitDB(     jumpingStatic,             -1  );
            openAttr                = new DBFramework.DBAttrIntMitDB(     openStatic,                -1  );
			gruppeAttr              = new DBFramework.DBAttrIntMitDB(     gruppeStatic,               1  );
			bemerkungAttr           = new DBFramework.DBAttrStringMitDB(  bemerkungStatic,            "");
			countAttr               = new DBFramework.DBAttrIntMitDB(     countStatic,                0  );
			gebuehrAttr             = new DBFramework.DBAttrStringMitDB(  gebuehrStatic,              "");
			ermaessigtAttr          = new DBFramework.DBAttrIntMitDB(     ermaessigtStatic,           0  );
			bezahltAttr             = new DBFramework.DBAttrIntMitDB(     bezahltStatic,              0  );
			
			// Same status call as the three-id constructor, so the base class sees this object as
			// a new record.
			statusInitNeu();
		}
		
		
		/// <summary>
		/// Diese Methode liefert den Namen der zugehörigen Tabelle in der Datenbank zurück.
		/// </summary>
		protected override string getTableName()
		{
			// Must return the same string as getThisTableName. The instance sucheInDB uses this
			// override, and the static finders use the static copy.
			return "team";
		}
		
		
		/// <summary>
		/// Liefert einen Vector mit den Attributen von Team.
		/// Dabei muss die Reihenfolge der Attribute identisch mit der
		/// Spaltenreihenfolge der Tabelle team sein.
		/// </summary>
		protected override ArrayList getAttrVector()
		{
			// Built fresh on every call from the current fields, so the list always holds the
			// attribute objects this instance owns. The trailing numbers are the positions, 0 to
			// 31. A new column needs a static descriptor, a field, a construction in all three
			// constructors, and an entry here at its column position.
			ArrayList  attrVektor  = new ArrayList();
			
			attrVektor.Add( teamIdAttr              ); // 0
			attrVektor.Add( turnierIdAttr           ); // 1
			attrVektor.Add( hfIdAttr                ); // 2
			attrVektor.Add( hundeIdAttr             ); // 3
			attrVektor.Add( startnrAttr             ); // 4
			attrVektor.Add( startPosAttr            ); // 5
			attrVektor.Add( gl1Attr                 ); // 6
			attrVektor.Add( gl2Attr                 ); // 7
			attrVektor.Add( gl5Attr                 ); // 8
			attrVektor.Add( vk1Attr                 ); // 9
			attrVektor.Add( vk2Attr                 ); // 10
			attrVektor.Add( vk3Attr                 ); // 11
			attrVektor.Add( dkAttr                  ); // 12
			attrVektor.Add( cscAttr                 ); // 13
			attrVektor.Add( qscAttr                 ); // 14
			attrVektor.Add( shyAttr                 ); // 15
			attrVektor.Add( hlAttr                  ); // 16
			attrVektor.Add( cscSectionAttr          ); // 17
			attrVektor.Add( shySectionAttr          ); // 18
			attrVektor.Add( startNrMannschaftAttr   ); // 19
			attrVektor.Add( cscMannschaftAttr       ); // 20
			attrVektor.Add( shyMannschaftAttr       ); // 21
			attrVektor.Add( agilityAttr             ); // 22
            attrVektor.Add( aLaufAttr               ); // 23
            attrVektor.Add( jumpingAttr             ); // 24
            attrVektor.Add( openAttr                ); // 25
			attrVektor.Add( gruppeAttr              ); // 26
			attrVektor.Add( bemerkungAttr           ); // 27
			attrVektor.Add( countAttr               ); // 28
			attrVektor.Add( gebuehrAttr             ); // 29
			attrVektor.Add( ermaessigtAttr          ); // 30
			attrVektor.Add( bezahltAttr             ); // 31.
			
			return attrVektor;
		}
		
		/// <summary>
		/// Diese Methode liefert den Namen der zugehörigen Tabelle in der Datenbank zurück.
		/// </summary>
		private static string getThisTableName()
		{
			// Static finders cannot call the instance override getTableName without an instance,
			// so this static copy exists. Both must stay equal.
			return "team";
		}
		
		/// <summary>
		/// Prueft, ob ein Ausdruck nur aus Spaltennamen, Kommas und Leerzeichen besteht.
		/// </summary>
		private static bool istSichererSqlAusdruck( string ausdruck )
		{
			// Accepts any run of letters, digits, underscore, dot, comma and whitespace. For
			// example, "team.startnummer, hfb.nachname desc" passes, while text containing quotes,
			// parentheses, semicolons, dashes or "=" fails. null gives false, but the empty string
			// matches because of the * quantifier. getTeamlistView and getTeamsByTurnierId use
			// this check before appending an ORDER BY text.
			return ( ausdruck != null ) && Regex.IsMatch( ausdruck, @"^[A-Za-z0-9_.,\s]*$" );
		}
		
		/// <returns>Liefert das Teamid-Attribut</returns>
		public DBFramework.DBAttrInt getTeamIdAttr() {
			// This getter and the ones below return the field objects themselves, so setting a
			// value through a returned attribute changes this team.
			return teamIdAttr;
		}
		
		/// <returns>Liefert das Turnier-Id-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getTurnierIdAttr() {
			return( turnierIdAttr );
		}
		
		/// <returns>Liefert das Hundefuehrer-Id-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getHundefuehrerIdAttr() {
			return hfIdAttr;
		}
		
		/// <returns>Liefert das Hund-Id-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getHundeIdAttr() {
			return hundeIdAttr;
		}
		
		/// <returns>Liefert das Startnr.-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getStartnrAttr() {
			return startnrAttr;
		}
		
		/// <returns>Liefert das StartPos.-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getStartPosAttr() {
			return startPosAttr;
		}
		
		/// <returns>Liefert das GL1-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getGl1Attr() {
			return gl1Attr;
		}
		
		/// <returns>Liefert das GL2-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getGl2Attr() {
			return gl2Attr;
		}
        
		/// <returns>Liefert das GL5-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getGl5Attr() {
			return gl5Attr;
		}
		
		/// <returns>Liefert das VK1-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getVk1Attr() {
			return vk1Attr;
		}
		
		/// <returns>Liefert das VK2-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getVk2Attr() {
			return vk2Attr;
		}
		
		/// <returns>Liefert das VK3-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getVk3Attr() {
			return vk3Attr;
		}
		
		/// <returns>Liefert das DK-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getDkAttr() {
			return dkAttr;
		}
        
		/// <returns>Liefert das CSC-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getCscAttr() {
			return cscAttr;
		}
		
		/// <returns>Liefert das QSC-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getQscAttr() {
			return qscAttr;
		}
        
		/// <returns>Liefert das SHY-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getShyAttr() {
			return shyAttr;
		}
		
		/// <returns>Liefert das HL-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getHlAttr() {
			return hlAttr;
		}
        
		/// <returns>Liefert das CscSection-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getCscSectionAttr() {
			return cscSectionAttr;
		}
		
		/// <returns>Liefert das ShySection-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getShySectionAttr() {
			return shySectionAttr;
		}
		
		/// <returns>Liefert das StartNrMannschaft-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getStartNrMannschaftAttr() {
			return startNrMannschaftAttr;
		}
		
		/// <returns>Liefert das CscMannschaft-Attribut</returns>
		public DBFramework.DBAttrStringMitDB getCscMannschaftAttr() {
			return cscMannschaftAttr;
		}
		
		/// <returns>Liefert das ShyMannschaft-Attribut</returns>
		public DBFramework.DBAttrStringMitDB getShyMannschaftAttr() {
			return shyMannschaftAttr;
		}
        
		/// <returns>Liefert das Agility-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getAgilityAttr() {
			return agilityAttr;
		}
		
        /// <returns>Liefert das A-Lauf-Attribut</returns>
        public DBFramework.DBAttrIntMitDB getALaufAttr() {
            return aLaufAttr;
        }

        /// <returns>Liefert das Jumping-Attribut</returns>
        public DBFramework.DBAttrIntMitDB getJumpingAttr() {
            return jumpingAttr;
        }

        /// <returns>Liefert das Open-Attribut</returns>
        public DBFramework.DBAttrIntMitDB getOpenAttr() {
            return openAttr;
        }
		
		/// <returns>Liefert das Gruppe-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getGruppeAttr() {
			return gruppeAttr;
		}
        
		/// <returns>Liefert das Bemerkungs-Attribut</returns>
		public DBFramework.DBAttrStringMitDB getBemerkungAttr() {
			return bemerkungAttr;
		}
        
		/// <returns>Liefert das Count-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getTeamsCountAttr() {
			return countAttr;
		}
        
		/// <returns>Liefert das Gebuehr-Attribut</returns>
		public DBFramework.DBAttrStringMitDB getGebuehrAttr() {
			return gebuehrAttr;
		}
		
		/// <returns>Liefert das Ermaessigt-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getErmaessigtAttr() {
			return ermaessigtAttr;
		}
        
		/// <returns>Liefert das Bezahlt-Attribut</returns>
		public DBFramework.DBAttrIntMitDB getBezahltAttr() {
			return bezahltAttr;
		}
		
		/// <summary>
		/// Loescht das gespeicherte Objekt aus der Datenbank.
		/// Damit das Loeschen wirksam wird, muss die Proceduree syncMitDBLoeschen()
		/// aufgerufen werden.
		/// </summary>
		public void loeschen()
		{
			// Only changes the status through the base class; no connection is involved here.
			statusLoeschen();
		}
		
		/// <summary>
		/// Eine Suche wird ausgefuehrt und die gefundenen Teams mit einer ID groesser 0
		/// als Liste zurückgegeben.
		/// </summary>
		/// <returns>Liste der gefundenen Teams</returns>
		public override ArrayList sucheInDB( DBFramework.DBConnect dbCon , ArrayList suchparameter )
		{
			// Uses only the parameters, not this instance's attribute values. The instance serves
			// just to reach the override of the base method.
			ArrayList objektListe = new ArrayList();
			
			// The empty third argument adds no extra clause, so rows come back in whatever order
			// the database returns.
			DataTable suchErgebnis = DBFramework.SQLObjekt.sucheInDB( dbCon, suchparameter, "", getTableName() );
			foreach(DataRow zeile in suchErgebnis.Rows)
			{
				// Rows whose teamid is 0 or negative are skipped. Convert.ToInt64 accepts both int
				// and long column types, but a database NULL (DBNull) in teamid makes it throw
				// InvalidCastException.
				if( Convert.ToInt64(zeile[teamIdStatic.getName()]) > 0 )
				{
					// einzelZeile passes the current row in the form the row constructor reads
					// through Rows[0], so each Team gets its own row rather than the first row of
					// the whole result.
					objektListe.Add( new Team( dbCon, einzelZeile(zeile) ) );
				}
			}
			// Called only after every row has been turned into a Team, because the constructors
			// read from the result table.
			DBFramework.SQLObjekt.rsClose( suchErgebnis );
			return objektListe;
		}
		
		
		/// <summary>
		/// Get team by team Id.
		/// </summary>
		public static Team getTeamById( DBFramework.DBConnect dbCon, int teamId )
		{
			// Only negative ids are rejected. An id of 0 is searched for like any other value.
			if( teamId < 0 )
				return null;

			ArrayList   suchParams   = new ArrayList();
			// Builds one condition on the teamid column equal to teamId.
			suchParams.Add( new DBFramework.DBAttrInt(teamIdStatic,teamId) );

			DataTable suchErgebnis   = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			Team      hundSearch     = null;
			
			// The row constructor always reads Rows[0], so whatever the number of matches, the
			// returned team holds the first row's values. With no rows, the loop never runs and
			// null is returned.
			foreach( DataRow row in suchErgebnis.Rows ) {
				hundSearch = new Team( dbCon, suchErgebnis );
				DBFramework.SQLObjekt.rsClose( suchErgebnis );
			}
			
			DBFramework.SQLObjekt.rsClose( suchErgebnis );
			return hundSearch;
		}
		
		
		/// <summary>
		/// Liefert das Team mit der angegebenen Hundefuehrer-Id im angegebenen Turnier.
		/// Wird kein Team gefunden, so wird 'null' geliefert.
		/// </summary>
		public static Team getTeamByHfAndTurnierId( DBFramework.DBConnect dbCon, int hfId, int turnierId )
		{
			// getNeuesTeam rejects only an equal tournament, handler and dog triple, so one
			// handler can have several teams in one tournament. In that case only the first row
			// becomes the result.
			if((hfId<0)||(turnierId<0))
				return( null );

			ArrayList   suchParams   = new ArrayList();
			suchParams.Add( new DBFramework.DBAttrInt(hfIdStatic,hfId) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			DataTable suchErgebnis = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			Team      hundSearch = null;
			
			// As in getTeamById, each pass builds the Team from Rows[0], so the last assignment
			// still holds the first row.
			foreach( DataRow row in suchErgebnis.Rows ) {
				hundSearch = new Team( dbCon, suchErgebnis );
				DBFramework.SQLObjekt.rsClose( suchErgebnis );
			}
			
			DBFramework.SQLObjekt.rsClose( suchErgebnis );
			return hundSearch;
		}
		
		
		/// <summary>
		/// Liefert das Team mit der angegebenen HundeId im angegebenen Turnier.
		/// Wird kein Team gefunden, so wird 'null' geliefert.
		/// </summary>
		public static Team getTeamByHundeAndTurnierId( DBFramework.DBConnect dbCon, int hundeId, int turnierId )
		{
			// A dog can be led by more than one handler as far as getNeuesTeam's duplicate check
			// goes, so several rows can match. The first row is returned.
			if((hundeId<0)||(turnierId<0))
				return( null );

			ArrayList   suchParams   = new ArrayList();
			suchParams.Add( new DBFramework.DBAttrInt(hundeIdStatic,hundeId) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );

			DataTable suchErgebnis = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			Team      hundSearch = null;
			
			foreach( DataRow row in suchErgebnis.Rows ) {
				hundSearch = new Team( dbCon, suchErgebnis );
				DBFramework.SQLObjekt.rsClose( suchErgebnis );
			}
			
			DBFramework.SQLObjekt.rsClose( suchErgebnis );
			return hundSearch;
		}
		
		
		/// <summary>
		/// Liefert das Team mit der angegebenen Startnr. im angegebenen Turnier.
		/// Wird kein Team gefunden, so wird 'null' geliefert.
		/// </summary>
		public static Team getTeamByStartnummerAndTurnierId( DBFramework.DBConnect dbCon, int startNr, int turnierId )
		{
			// New teams start with startnummer 0, so searching for 0 can match every team that has
			// no number yet. Only the first such row is returned.
			if((startNr<0)||(turnierId<0))
				return( null );

			ArrayList   suchParams   = new ArrayList();
			suchParams.Add( new DBFramework.DBAttrInt(startnrStatic, startNr) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );

			DataTable suchErgebnis = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			Team      hundSearch = null;
			
			foreach( DataRow row in suchErgebnis.Rows ) {
				hundSearch = new Team( dbCon, suchErgebnis );
				DBFramework.SQLObjekt.rsClose( suchErgebnis );
			}
			
			DBFramework.SQLObjekt.rsClose( suchErgebnis );
			return hundSearch;
		}
		
		
		/// <summary>
		/// Liefert das Team mit dem angegebenen Hundefuehrer und Hund im angegebenen Turnier.
		/// Wird kein Team gefunden, so wird 'null' geliefert.
		/// </summary>
		public static Team getTeamByHundefuehrerHundeAndTurnierId( DBFramework.DBConnect dbCon, int hfId, int hundeId, int turnierId )
		{
			if((hfId<0)||(turnierId<0))
				return( null );

			ArrayList   suchParams   = new ArrayList();
			// Three equality conditions: the same triple getNeuesTeam checks before it creates a
			// team.
			suchParams.Add( new DBFramework.DBAttrInt(hfIdStatic,hfId) );
			suchParams.Add( new DBFramework.DBAttrInt(hundeIdStatic,hundeId) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );

			DataTable suchErgebnis = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			Team      hundSearch = null;
			
			foreach( DataRow row in suchErgebnis.Rows ) {
				hundSearch = new Team( dbCon, suchErgebnis );
				DBFramework.SQLObjekt.rsClose( suchErgebnis );
			}
			
			DBFramework.SQLObjekt.rsClose( suchErgebnis );
			return hundSearch;
		}
		
		
		/// <summary>
		/// Liefert eine Liste aller Teams der angegebenen TurnierId mit Hundefuehrer- und Hundename
		/// </summary>
		public static DataTable getTeamlistView( DBFramework.DBConnect dbCon, string wkPart, string orderStr, int turnierId )
		{
			// Returns null before any query when turnierId is negative. wkPart must not be null,
			// since Equals is called on it below.
			if( turnierId < 0 ) {
				return null;
			}
			
			DataTable ergTabelle;
			string     wtsAdd;
			// wkPart names a column that must equal 1. An empty string adds no filter. A non-empty
			// value must be a single identifier of letters, digits and underscore, or the method
			// returns null. For example, "gl1" becomes " and (team.gl1=1)".
			if( !wkPart.Equals("") ) {
				if( !Regex.IsMatch( wkPart, @"^[A-Za-z0-9_]+$" ) ) {
					return null;
				}
				wtsAdd = " and (team."+wkPart+"=1)";
			} else {
				wtsAdd = "";
			}
			// The whole ORDER BY text comes from the caller. A null or rejected orderStr makes the
			// method return null without querying.
			if( !istSichererSqlAusdruck( orderStr ) ) {
				return null;
			}
			
			// Joins team with hfb on hundefuehrerid = hfid and with hund on hundeid, and returns
			// start number, handler names, dog name, the run flags and the team start number.
			// Example: turnierId 7, wkPart "csc" and orderStr "team.startnummer" give "... where
			// ((team.turnierid = 7) and (team.csc=1) and (team.hundefuehrerid = hfb.hfid) and ...)
			// ORDER BY team.startnummer".
			string strSqlSuche  = 
				"select team.startnummer,hfb.nachname,hfb.vorname,hund.name,"
				+ "team.gl1,team.gl2,team.gl5,team.vk1,team.vk2,team.vk3,team.csc,team.qsc,team.shy,team.hl,team.startnr_mannschaft "
				+ "from team,hfb,hund where ((team.turnierid = " +turnierId+")" +wtsAdd+ " and (team.hundefuehrerid = hfb.hfid) and (team.hundeid = hund.hundeid)) ORDER BY "
				+ orderStr;
			
			ergTabelle = DBFramework.SQLObjekt.executeQuery( dbCon, strSqlSuche, 100 );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams des angegebenen Hundefuehrers
		/// </summary>
		public static DataTable getTeamsByHundefuehrerId( DBFramework.DBConnect dbCon, int hfId )
		{
			// Returns all of the handler's teams across every tournament, with no ordering clause.
			if( hfId < 0 ) {
				return null;
			}
			DataTable          ergTabelle;
			ArrayList      suchParams  = new ArrayList();
			
			suchParams.Add( new DBFramework.DBAttrInt(hfIdStatic,hfId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			return ergTabelle ;
		}
		
		/// <summary>
		/// Liefert alle Teams der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsByTurnierId( DBFramework.DBConnect dbCon, string orderStr, int turnierId )
		{
			// orderStr is checked the same way as in getTeamlistView, and null or rejected text
			// gives null.
			if( turnierId < 0 ) {
				return null;
			}
			if( !istSichererSqlAusdruck( orderStr ) ) {
				return null;
			}
			DataTable          ergTabelle;
			ArrayList      suchParams  = new ArrayList();
			
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			// The check above lets only column lists through into the appended clause, for example
			// "startnummer, hundeid" gives " ORDER BY startnummer, hundeid ".
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY "+orderStr+" ", getThisTableName() );
			
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			return ergTabelle ;
		}
		
		
		/// <summary>
		/// Liefert alle Teams der angegebenen TurnierId, die an einem Geländelauf teilnehmen
		/// </summary>
		public static DataTable getTeamsForGl( DBFramework.DBConnect dbCon, int turnierId )
		{
			// Returns null for a negative tournament id. The id is an int, so it can only enter
			// the SQL text below as a decimal number.
			if( turnierId < 0 ) {
				return null;
			}
			DataTable ergTabelle;
			
			// Sorting the 0/1 flags descending puts GL1 runners first, then teams with only GL2,
			// then only GL5, each group ordered by start number. Example: A (gl1, nr 5), B (gl2,
			// nr 2) and C (gl1, nr 3) come back as C, A, B.
			string strSqlSuche =  "select * from team where turnierid=" + turnierId + " and (gl1=1 or gl2=1 or gl5=1) ORDER BY gl1 desc,gl2 desc,gl5 desc,startnummer asc";
			
			ergTabelle = DBFramework.SQLObjekt.executeQuery( dbCon, strSqlSuche, 100 );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle ;
		}
		
		
		/// <summary>
		/// Liefert alle Teams die an GL1 laufen der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForGl1( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			// Both conditions must hold: gl1 equals 1 and the tournament matches. There is no
			// ordering clause, so row order is left to the database; getTeamsForGl2 and
			// getTeamsForGl5 follow the same pattern.
			suchParams.Add( new DBFramework.DBAttrInt(gl1Static,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams die an GL2 laufen der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForGl2( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			suchParams.Add( new DBFramework.DBAttrInt(gl2Static,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams die an GL5 laufen der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForGl5( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			suchParams.Add( new DBFramework.DBAttrInt(gl5Static,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams der angegebenen TurnierId die an VK-irgendwas laufen
		/// </summary>
		public static DataTable getTeamsForVk( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			DataTable ergTabelle;
			
			// Same sorting scheme as getTeamsForGl, applied to the three VK flags. Teams in VK1
			// come first, and ties are ordered by start number.
			string strSqlSuche =  "select * from team where turnierid=" + turnierId + " and (vk1=1 or vk2=1 or vk3=1) ORDER BY vk1 desc,vk2 desc,vk3 desc,startnummer asc";
			ergTabelle = DBFramework.SQLObjekt.executeQuery( dbCon, strSqlSuche, 100 );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		/// <summary>
		/// Liefert alle Teams die an VK1 laufen der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForVk1( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			suchParams.Add( new DBFramework.DBAttrInt(vk1Static,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			// Unlike the GL single-run lookups, the VK single-run lookups order by start number.
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY startnummer ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams die an VK2 laufen der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForVk2( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			suchParams.Add( new DBFramework.DBAttrInt(vk2Static,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY startnummer ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams in nach Startnummer sortiert, die an VK3 laufen der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForVk3( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			suchParams.Add( new DBFramework.DBAttrInt(vk3Static,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY startnummer ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}


		/// <summary>
		/// Liefert alle Teams in nach AK Zeiten sortiert, die an VK3 laufen der angegebenen TurnierId
		/// </summary>
		/// <param name="turnierId">Die ID des Turniers.</param>
		/// <returns>Tabelle mit den Teams, oder null bei negativer turnierId.</returns>
		public static DataTable getTeamsForVk3ToAk( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			suchParams.Add( new DBFramework.DBAttrInt(vk3Static,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			// Uses the same conditions as getTeamsForVk3; only the ordering clause differs.
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY ak ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams in nach StartNr sortiert, die an DK laufen der angegebenen TurnierId
		/// </summary>
		/// <param name="turnierId">Die ID des Turniers.</param>
		/// <returns>Tabelle mit den Teams, oder null bei negativer turnierId.</returns>
		public static DataTable getTeamsForDk( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			DataTable   ergTabelle;

			// dk is not among the flags getTeamsNotRunning tests, so a team entered only here also
			// appears in that list.
			string strSqlSuche =  "select * from team where turnierid=" + turnierId + " and dk=1 ORDER BY startnummer asc";
			ergTabelle = DBFramework.SQLObjekt.executeQuery( dbCon, strSqlSuche, 100 );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams nach Mannschaft und Section sortiert, die an CSC laufen, der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForCsc( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			suchParams.Add( new DBFramework.DBAttrInt(cscStatic,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			// Groups a team's members together by ordering on cscmannschaft first and then on
			// cscsection ascending. Example: all sections of "Nord" in the order 1, 2, 3, then
			// those of "Sued".
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY cscmannschaft, cscsection asc ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams in nach Startnr sortiert, die an QSC laufen, der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForQsc( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			suchParams.Add( new DBFramework.DBAttrInt(qscStatic,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			// Flag qsc equal to 1 in this tournament, ordered by start number.
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY startnummer ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams nach Mannschaft und Section sortiert, die an SHY laufen, der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForShy( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			suchParams.Add( new DBFramework.DBAttrInt(shyStatic,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			// Same grouping as getTeamsForCsc, using the SHY columns.
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY shymannschaft, shysection asc ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert alle Teams in nach Startnr sortiert, die an HL laufen. der angegebenen TurnierId
		/// </summary>
		public static DataTable getTeamsForHl( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			suchParams.Add( new DBFramework.DBAttrInt(hlStatic,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			// Flag hl equal to 1 in this tournament, ordered by start number.
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY startnummer ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert eine Tabelle alle Teams, die am Agility teilnehmen
		/// </summary>
		public static DataTable getAgilityTeams( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			DataTable ergTabelle;
			ArrayList    suchParams  = new ArrayList();
			
			// Only the agility flag and the tournament are tested. Size and the individual agility
			// runs are not filtered here; see the ByGroesse lookups below.
			suchParams.Add( new DBFramework.DBAttrInt(agilityStatic,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY startnummer ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle ;
		}
		

		/// <summary>
		/// Liefert alle Teams in der angegebenen 'Groesse', 
		/// die am Agility/A-Lauf teilnehmen
		/// </summary>
		public static DataTable getAgilityALaufTeamsByGroesse( DBFramework.DBConnect dbCon, int alauf, int groesse, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			DataTable ergTabelle;
			ArrayList    suchParams  = new ArrayList();
			
			DBFramework.DBAttrInt attrAlauf;	// muss so umstaendlich geschehen, wegen der nicht Konstanten Konstruktur-Parameter.
			// An alauf of 0 is not searched for as a value. It switches the condition to the
			// GROESSER operator against 0, while any other value uses GLEICH. Example: alauf 2
			// gives "alauf GLEICH 2", and alauf 0 gives "alauf GROESSER 0".
			if( alauf == 0 ) {
				attrAlauf = new DBFramework.DBAttrInt(aLaufStatic,alauf);
				attrAlauf.setVergleichsOperator( DBFramework.DBAttrBasis.GROESSER );
			} else {
			    attrAlauf = new DBFramework.DBAttrInt(aLaufStatic,alauf);
				attrAlauf.setVergleichsOperator( DBFramework.DBAttrBasis.GLEICH );
			}
			
			DBFramework.DBAttrInt attrGroesse;	// muss so umstaendlich geschehen, wegen der nicht Konstanten Konstruktur-Parameter.
			// Same switch for gruppe: 0 selects GROESSER against 0, and any other size is matched
			// with GLEICH.
			if( groesse == 0 ) {
				attrGroesse = new DBFramework.DBAttrInt(gruppeStatic,groesse);
				attrGroesse.setVergleichsOperator( DBFramework.DBAttrBasis.GROESSER );
			} else {
				attrGroesse = new DBFramework.DBAttrInt(gruppeStatic,groesse);
				attrGroesse.setVergleichsOperator( DBFramework.DBAttrBasis.GLEICH );
			}
			
			suchParams.Add( attrAlauf );
			suchParams.Add( attrGroesse );
			// The agility flag must be 1 as well. The jumping and open lookups below keep this
			// condition too.
			suchParams.Add( new DBFramework.DBAttrInt(agilityStatic,1) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY startnummer ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle ;
		}          

        /// <summary>
        /// Liefert alle Teams in der angegebenen 'Groesse' in einem DataTable, 
        /// die am Jumping teilnehmen
        /// </summary>
        public static DataTable getAgilityJumpingTeamsByGroesse(DBFramework.DBConnect dbCon, int jumping, int groesse, int turnierId) {
            if (turnierId < 0) {
                return null;
            }
            DataTable ergTabelle;
            ArrayList suchParams = new ArrayList();

            DBFramework.DBAttrInt attrJumping;  // muss so umstaendlich geschehen, wegen der nicht Konstanten Konstruktur-Parameter.
            // Same 0-versus-value switch as for alauf, here applied to the jumping column.
            if (jumping == 0) {
                attrJumping = new DBFramework.DBAttrInt(jumpingStatic, jumping);
                attrJumping.setVergleichsOperator(DBFramework.DBAttrBasis.GROESSER);
            } else {
                attrJumping = new DBFramework.DBAttrInt(jumpingStatic, jumping);
                attrJumping.setVergleichsOperator(DBFramework.DBAttrBasis.GLEICH);
            }

            DBFramework.DBAttrInt attrGroesse;  // muss so umstaendlich geschehen, wegen der nicht Konstanten Konstruktur-Parameter.
            // Size condition built exactly as in getAgilityALaufTeamsByGroesse.
            if (groesse == 0) {
                attrGroesse = new DBFramework.DBAttrInt(gruppeStatic, groesse);
                attrGroesse.setVergleichsOperator(DBFramework.DBAttrBasis.GROESSER);
            } else {
                attrGroesse = new DBFramework.DBAttrInt(gruppeStatic, groesse);
                attrGroesse.setVergleichsOperator(DBFramework.DBAttrBasis.GLEICH);
            }

            suchParams.Add(attrJumping);
            suchParams.Add(attrGroesse);
            // Jumping teams are still required to have the agility flag set to 1.
            suchParams.Add(new DBFramework.DBAttrInt(agilityStatic, 1));
            suchParams.Add(new DBFramework.DBAttrInt(turnierIdStatic, turnierId));

            ergTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, suchParams, " ORDER BY startnummer ", getThisTableName());
            DBFramework.SQLObjekt.rsClose(ergTabelle);

            return ergTabelle;
        }          

        /// <summary>
        /// Liefert alle Teams in der angegebenen 'Groesse', 
        /// die am Open teilnehmen
        /// </summary>
        public static DataTable getAgilityOpenTeamsByGroesse(DBFramework.DBConnect dbCon, int open, int groesse, int turnierId) {
            if (turnierId < 0) {
                return null;
            }
            ArrayList suchParams = new ArrayList();
            DataTable ergTabelle;

            DBFramework.DBAttrInt attrOpen;  // muss so umstaendlich geschehen, wegen der nicht Konstanten Konstruktur-Parameter.
            // Same 0-versus-value switch, applied to the open column.
            if (open == 0) {
                attrOpen = new DBFramework.DBAttrInt(openStatic, open);
                attrOpen.setVergleichsOperator(DBFramework.DBAttrBasis.GROESSER);
            } else {
                attrOpen = new DBFramework.DBAttrInt(openStatic, open);
                attrOpen.setVergleichsOperator(DBFramework.DBAttrBasis.GLEICH);
            }

            DBFramework.DBAttrInt attrGroesse;  // muss so umstaendlich geschehen, wegen der nicht Konstanten Konstruktur-Parameter.
            // Size condition built the same way as in the other two ByGroesse lookups.
            if (groesse == 0) {
                attrGroesse = new DBFramework.DBAttrInt(gruppeStatic, groesse);
                attrGroesse.setVergleichsOperator(DBFramework.DBAttrBasis.GROESSER);
            } else {
                attrGroesse = new DBFramework.DBAttrInt(gruppeStatic, groesse);
                attrGroesse.setVergleichsOperator(DBFramework.DBAttrBasis.GLEICH);
            }

            suchParams.Add(attrOpen);
            suchParams.Add(attrGroesse);
            // Open teams are also required to have the agility flag set to 1.
            suchParams.Add(new DBFramework.DBAttrInt(agilityStatic, 1));
            suchParams.Add(new DBFramework.DBAttrInt(turnierIdStatic, turnierId));

            ergTabelle = DBFramework.SQLObjekt.sucheInDB(dbCon, suchParams, " ORDER BY startnummer ", getThisTableName());
            DBFramework.SQLObjekt.rsClose(ergTabelle);

            return ergTabelle;
        }          

		/// <summary>
		/// Liefert eine Tabelle alle Teams einer bestimmten CSC-Mannschaft 
		/// </summary>
		public static DataTable getTeamsOfCscMannschaft( DBFramework.DBConnect dbCon, string mannschaft, int turnierId )
		{
			// A null or empty team name returns null. This check rejects turnierId 0 as well,
			// unlike the checks for negative ids in most other finders.
			if( ( mannschaft == null ) || ( mannschaft.Equals("") ) || ( turnierId < 1 ) ) {
				return null;
			}

			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			suchParams.Add( new DBFramework.DBAttrString(cscMannschaftStatic,mannschaft) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			// No ordering clause, so the members come back in database order. Use getTeamsForCsc
			// for an order by section.
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle ;
		}
		
		
		/// <summary>
		/// Liefert eine Tabelle aller CSC-Teams mit der angegebenen Mannschafts-Startnr, sortiert nach Section.
		/// </summary>
		public static DataTable getTeamsForCscByMannschaftStartnr( DBFramework.DBConnect dbCon, int startNr, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			// Requires csc equal to 1 and the given team start number; the rows are ordered by
			// section.
			suchParams.Add( new DBFramework.DBAttrInt(cscStatic,1) );
			suchParams.Add( new DBFramework.DBAttrInt(startNrMannschaftStatic,startNr) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY cscsection asc ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert eine Tabelle alle Teams einer bestimmten SHY-Mannschaft 
		/// </summary>
		public static DataTable getTeamsOfShyMannschaft( DBFramework.DBConnect dbCon, string mannschaft, int turnierId )
		{
			// Same argument checks as getTeamsOfCscMannschaft, including rejecting turnierId 0.
			if( ( mannschaft == null ) || ( mannschaft.Equals("") ) || ( turnierId < 1 ) ) {
				return null;
			}

			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			suchParams.Add( new DBFramework.DBAttrString(shyMannschaftStatic,mannschaft) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert eine Tabelle aller SHY-Teams mit der angegebenen Mannschafts-Startnr, sortiert nach Section.
		/// </summary>
		public static DataTable getTeamsForShyByMannschaftStartnr( DBFramework.DBConnect dbCon, int startNr, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			ArrayList    suchParams  = new ArrayList();
			DataTable    ergTabelle;
			
			// Requires shy equal to 1 and the given team start number; the rows are ordered by
			// section.
			suchParams.Add( new DBFramework.DBAttrInt(shyStatic,1) );
			suchParams.Add( new DBFramework.DBAttrInt(startNrMannschaftStatic,startNr) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY shysection asc ", getThisTableName() );
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			
			return ergTabelle;
		}
		
		
		/// <summary>
		/// Liefert das Team der angegebenen CSC-Mannschaft und Section
		/// </summary>
		public static Team getTeamOfCscSection( DBFramework.DBConnect dbCon, string mannschaft, int section, int turnierId )
		{
			// Sections start at 1 here, and turnierId must also be at least 1.
			if( ( mannschaft == null ) || ( mannschaft.Equals("") ) || ( section < 1 ) || ( turnierId < 1 ) ) {
				return null;
			}
			
			ArrayList   suchParams   = new ArrayList();
			DataTable   suchErgebnis;
			Team        team         = null;
			
			suchParams.Add( new DBFramework.DBAttrString(cscMannschaftStatic,mannschaft) );
			suchParams.Add( new DBFramework.DBAttrInt(cscSectionStatic,section) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			suchErgebnis = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			// Team name, section and tournament together pick the row. If several rows match, the
			// team is still built from the first one, because the constructor reads Rows[0].
			foreach( DataRow aktRow in suchErgebnis.Rows ) {
				team = new Team( dbCon, suchErgebnis );
				DBFramework.SQLObjekt.rsClose( suchErgebnis );
			}
			
			DBFramework.SQLObjekt.rsClose( suchErgebnis );
			return team;
		}
		
		/// <summary>
		/// Liefert das Team der angegebenen SHY-Mannschaft und Section
		/// </summary>
		public static Team getTeamOfShySection( DBFramework.DBConnect dbCon, string mannschaft, int section, int turnierId )
		{
			// Same checks as getTeamOfCscSection, applied to the SHY columns.
			if( ( mannschaft == null ) || ( mannschaft.Equals("") ) || ( section < 1 ) || ( turnierId < 1 ) ) {
				return null;
			}
			
			ArrayList   suchParams   = new ArrayList();
			DataTable   suchErgebnis;
			Team        team         = null;
			
			suchParams.Add( new DBFramework.DBAttrString(shyMannschaftStatic,mannschaft) );
			suchParams.Add( new DBFramework.DBAttrInt(shySectionStatic,section) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			suchErgebnis = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() );
			// As for CSC, only the first matching row is turned into a Team.
			foreach( DataRow aktRow in suchErgebnis.Rows ) {
				team = new Team( dbCon, suchErgebnis );
				DBFramework.SQLObjekt.rsClose( suchErgebnis );
			}
			
			DBFramework.SQLObjekt.rsClose( suchErgebnis );
			return team;
		}
		
		
		/// <summary>
		/// Liefert eine Liste der Mannschaften (Anzahl und Name) des angegebenen Typs
		/// </summary>
		public static ArrayList getTeamMannschaften( DBFramework.DBConnect dbCon, string typ, string value, int turnierId )
		{
			// Every argument must be present. typ "csc" selects the CSC columns, and any other
			// non-empty text selects the SHY columns.
			if( ( typ == null ) || ( typ.Equals("") ) || ( value == null ) || ( value.Equals("") ) || ( turnierId < 0 ) ) {
				return null;
			}
			
			ArrayList    suchParams      = new ArrayList();
			ArrayList    teamMannschaften= new ArrayList();
			DataTable    ergTabelle;
			string       valueEquals;
			// "%" becomes " is not null ", so every named team is counted. Other values go into a
			// LIKE pattern with single quotes doubled, so "A'B" becomes like 'A''B'. The wildcards
			// % and _ inside value keep their LIKE meaning.
			if( value.Equals("%") ) {
				valueEquals = " is not null ";
			} else {
				valueEquals = " like '"+value.Replace("'", "''")+"' ";
			}
			
			string       link;
			// The tournament condition comes from suchParams, and the text in link is appended
			// after it.
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			if( typ.Equals("csc") ) {
				// GROUP BY yields one row per team name, sorted alphabetically by that name.
				link = " AND cscmannschaft"+valueEquals+"GROUP BY cscmannschaft ORDER BY cscmannschaft";
			} else {
				link = " AND shymannschaft"+valueEquals+"GROUP BY shymannschaft ORDER BY shymannschaft";
			}
			// This overload also receives "COUNT(*)". The loop below reads the count from the last
			// column of the result.
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "COUNT(*)", link, getThisTableName() );
			
			string      man;
			foreach( DataRow aktRow in ergTabelle.Rows ) {
				if( typ.Equals("csc") ) {
					// Each entry is the count, a tab, then the name. For example, three teams
					// named "Nord" give "3\tNord", so callers split on the tab.
					man = aktRow[ergTabelle.Columns.Count - 1].ToString() +"\t"+ aktRow["cscmannschaft"].ToString();
				} else {
					man = aktRow[ergTabelle.Columns.Count - 1].ToString() + "\t"+ aktRow["shymannschaft"].ToString();
				}
				teamMannschaften.Add( man );
			}
			
			// Closed only after all rows have been copied into strings, so the returned list does
			// not depend on the table.
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			return teamMannschaften;
		}
		
		
		/// <summary>
		/// Liefert alle Teams der angegebenen TurnierId, die an keinem der Läufe GL, VK, CSC, QSC, SHY und HL teilnehmen. 
		/// </summary>
		public static DataTable getTeamsNotRunning( DBFramework.DBConnect dbCon, int turnierId )
		{
			if( turnierId < 0 ) {
				return null;
			}
			DataTable          ergTabelle;
			ArrayList      suchParams  = new ArrayList();
			
			// All ten conditions require the flag to be 0. dk, agility, alauf, jumping and open
			// are not tested, so a team entered only in those still appears in this list.
			suchParams.Add( new DBFramework.DBAttrInt(gl1Static,0) );
			suchParams.Add( new DBFramework.DBAttrInt(gl2Static,0) );
			suchParams.Add( new DBFramework.DBAttrInt(gl5Static,0) );
			suchParams.Add( new DBFramework.DBAttrInt(vk1Static,0) );
			suchParams.Add( new DBFramework.DBAttrInt(vk2Static,0) );
			suchParams.Add( new DBFramework.DBAttrInt(vk3Static,0) );
			suchParams.Add( new DBFramework.DBAttrInt(cscStatic,0) );
			suchParams.Add( new DBFramework.DBAttrInt(qscStatic,0) );
			suchParams.Add( new DBFramework.DBAttrInt(shyStatic,0) );
			suchParams.Add( new DBFramework.DBAttrInt(hlStatic,0) );
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			
			ergTabelle = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, " ORDER BY startnummer ", getThisTableName() );
			
			DBFramework.SQLObjekt.rsClose( ergTabelle );
			return ergTabelle ;
		}
		
		
		/// <summary>
		/// Liefert ein neues und leeres Team, falls es für die angegebenenen Parameter nicht schon existiert
		/// </summary>
		public static Team getNeuesTeam( DBFramework.DBConnect dbCon, int turnierId, int hfId, int hundeId )
		{
			// Parameter prüfen
			if( ( turnierId < 0 ) || ( hfId < 0 ) || ( hundeId < 0 ) ) {
				// Returns null for any negative id, before the database is queried.
				return null;
			}
			
			ArrayList    suchParams     = new ArrayList();
			DataTable    vorhanden;
			
			// in der DB nachsehen ob es schon so ein Team gibt ...
			suchParams.Add( new DBFramework.DBAttrInt(turnierIdStatic,turnierId) );
			suchParams.Add( new DBFramework.DBAttrInt(hfIdStatic,hfId) );
			suchParams.Add( new DBFramework.DBAttrInt(hundeIdStatic,hundeId) );
			
			// Looks for a row with the same tournament, handler and dog. Any match blocks creating
			// a new team.
			vorhanden = DBFramework.SQLObjekt.sucheInDB( dbCon, suchParams, "", getThisTableName() ) ;
			// A null result can mean either invalid arguments or an existing team; the caller
			// cannot tell which from the return value alone.
			if( vorhanden.Rows.Count > 0 ) {
				// Team schon vorhanden...
				DBFramework.SQLObjekt.rsClose( vorhanden );
				return null;
			}
			
			DBFramework.SQLObjekt.rsClose( vorhanden );
			
			// No connection is passed to this constructor, so creating the team writes nothing to
			// the database here.
			return( new Team( turnierId, hfId, hundeId ) );
		}
		
		
		/// <summary>
		/// Liefert ein neues und leeres Team
		/// </summary>
		public static Team getLeeresTeam()
		{
			// Skips both the argument checks and the duplicate lookup of getNeuesTeam. All three
			// ids are 0, teamid stays at -1, and gruppe is 1.
			return( new Team( 0, 0, 0 ) );
		}
		
	}
}
