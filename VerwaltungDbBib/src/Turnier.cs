/*
 * Maps rows of the "turnier" table onto Turnier objects made of typed attribute wrappers, on top
 * of the DBFramework base class SQLObjekt. Each column has one shared static descriptor and one
 * per-instance attribute that holds the value. The override getAttrVector lists the instance
 * attributes in a fixed order, and the loading constructor walks that list to fill every attribute
 * by column name. An object is either loaded from a search result (statusInitAusDB) or created as
 * new (statusInitNeu) through the public constructor, getNeuesTurnier or getLeeresTurnier. Static
 * finders build a list of filter attributes and pass it to SQLObjekt.sucheInDB, then return the
 * DataTable or a Turnier built from it.
 */
using System;
using System.Collections;
using System.Data;
using DBFramework;

namespace VerwaltungDbBib
{
	
	public class Turnier: SQLObjekt
	{
		/// <summary>
		/// Shared column descriptors: the second argument is the column name that getName() returns
		/// for row lookups, and the third is a readable label. turnierid is the only descriptor
		/// created with true as its first argument.
		/// </summary>
		private static DBAttrStatic turnierIdStatic = new DBAttrStatic(true, "turnierid", "ID", 5);
		private static DBAttrStatic veranstalterIdStatic = new DBAttrStatic(false, "veranstalterid", "Veranstalter-ID", 5);
		private static DBAttrStatic turnierArtIdStatic = new DBAttrStatic(false, "turnierartid", "Turnierart-ID", 5);
		private static DBAttrStatic landesGrpIdStatic = new DBAttrStatic(false, "landesgrpid", "Landesgruppe-ID", 5);
		private static DBAttrStatic prfLtgIdStatic = new DBAttrStatic(false, "prfltgid", "Prf. Leitung-ID", 5);

		private static DBAttrStatic bezeichnungStatic = new DBAttrStatic(false, "bezeichnung", "Bezeichnung", 30);
		private static DBAttrStatic angelegtStatic = new DBAttrStatic(false, "angelegt", "Angelegt am", 8);

		private static DBAttrStatic datumVonStatic = new DBAttrStatic(false, "datum_von", "Datum ab", 8);
		private static DBAttrStatic datumBisStatic = new DBAttrStatic(false, "datum_bis", "Datum bis", 8);
		private static DBAttrStatic datumTag1Static = new DBAttrStatic(false, "datumtag1", "Datum Tag1", 8);
		private static DBAttrStatic datumTag2Static = new DBAttrStatic(false, "datumtag2", "Datum Tag2", 8);
		private static DBAttrStatic datumTag3Static = new DBAttrStatic(false, "datumtag3", "Datum Tag3", 8);
		private static DBAttrStatic datumTag4Static = new DBAttrStatic(false, "datumtag4", "Datum Tag4", 8);
		private static DBAttrStatic datumTag5Static = new DBAttrStatic(false, "datumtag5", "Datum Tag5", 8);
		private static DBAttrStatic datumTag6Static = new DBAttrStatic(false, "datumtag6", "Datum Tag6", 8);
		private static DBAttrStatic datumTag7Static = new DBAttrStatic(false, "datumtag7", "Datum Tag7", 8);

		private static DBAttrStatic schutzIdStatic = new DBAttrStatic(false, "terminschutzid", "Terminschutz", 5);
		/// <summary>
		/// The schutz pair records the chosen Terminschutz entry and, per the getter's comment, how
		/// many extra days it also protects.
		/// </summary>
		private static DBAttrStatic schutzTageStatic = new DBAttrStatic(false, "ts_days", "Mehrtagesschutz", 1);

		private static DBAttrStatic ortStatic = new DBAttrStatic(false, "austragungsort", "Veranstaltungsort", 40);
		private static DBAttrStatic anmerkungStatic = new DBAttrStatic(false, "anmerkung", "Beschreibung", 40);

		/// <summary>
		/// Disziplinen and Klassen are kept as single strings, described at their getters as comma
		/// strings.
		/// </summary>
		private static DBAttrStatic turDisziplinenStatic = new DBAttrStatic(false, "disziplinen", "Turnier-Disziplinen", 5);
		private static DBAttrStatic turKlassenStatic = new DBAttrStatic(false, "klassen", "Turnier-Klassen", 5);
		private static DBAttrStatic printedStatic = new DBAttrStatic(false, "printed", "gedruckt", 2);
		private static DBAttrStatic lrIdsStatic = new DBAttrStatic(false, "lrids", "LR-IDs", 40); 
		

		/// <summary>
		/// Per-instance values, each wrapping one static descriptor. The ID is a plain DBAttrInt,
		/// while the other fields use the MitDB variants. The constructors below give every one of
		/// them a new object.
		/// </summary>
		private DBAttrInt turnierIdAttr;
		private DBAttrIntMitDB veranstalterIdAttr;
		private DBAttrIntMitDB turnierArtIdAttr;
		private DBAttrIntMitDB landesGrpIdAttr;
		private DBAttrIntMitDB prfLtgIdAttr;
		
		private DBAttrStringMitDB bezeichnungAttr;
		private DBAttrStringMitDB angelegtAttr;

		private DBAttrStringMitDB datumVonAttr;
		private DBAttrStringMitDB datumBisAttr;
		private DBAttrStringMitDB datumTag1Attr;
		private DBAttrStringMitDB datumTag2Attr;
		private DBAttrStringMitDB datumTag3Attr;
		private DBAttrStringMitDB datumTag4Attr;
		private DBAttrStringMitDB datumTag5Attr;
		private DBAttrStringMitDB datumTag6Attr;
		private DBAttrStringMitDB datumTag7Attr;

		private DBAttrIntMitDB schutzIdAttr;
		private DBAttrIntMitDB schutzTageAttr;

		private DBAttrStringMitDB ortAttr;
		private DBAttrStringMitDB anmerkungAttr;

		private DBAttrStringMitDB turDisziplinenAttr;
		private DBAttrStringMitDB turKlassenAttr;
		private DBAttrIntMitDB printedAttr;
		private DBAttrStringMitDB lrIdsAttr;
				

		/// <summary>
		/// Loads an existing tournament from row 0 of suchErgebnis, whatever else the table holds.
		/// Every new column field must be created here, in the other two constructors and in
		/// getAttrVector, or it is neither loaded nor listed.
		/// </summary>
		private Turnier (DBConnect dbCon, DataTable suchErgebnis): base()
		{
			
			// Defaults: -1 for the ID, 0 for the other integers and "" for strings. Loaded values
			// overwrite them in the loop below.
			turnierIdAttr = new DBAttrInt(turnierIdStatic, -1);
			veranstalterIdAttr = new DBAttrIntMitDB(veranstalterIdStatic, 0);
			turnierArtIdAttr = new DBAttrIntMitDB(turnierArtIdStatic, 0);
			landesGrpIdAttr = new DBAttrIntMitDB(landesGrpIdStatic, 0);
			prfLtgIdAttr = new DBAttrIntMitDB(prfLtgIdStatic, 0);
			bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
			angelegtAttr = new DBAttrStringMitDB(angelegtStatic, "");
			
			datumVonAttr = new DBAttrStringMitDB(datumVonStatic, "");
			datumBisAttr = new DBAttrStringMitDB(datumBisStatic, "");
			datumTag1Attr = new DBAttrStringMitDB(datumTag1Static, "");
			datumTag2Attr = new DBAttrStringMitDB(datumTag2Static, "");
			datumTag3Attr = new DBAttrStringMitDB(datumTag3Static, "");
			datumTag4Attr = new DBAttrStringMitDB(datumTag4Static, "");
			datumTag5Attr = new DBAttrStringMitDB(datumTag5Static, "");
			datumTag6Attr = new DBAttrStringMitDB(datumTag6Static, "");
			datumTag7Attr = new DBAttrStringMitDB(datumTag7Static, "");
			
			schutzIdAttr = new DBAttrIntMitDB(schutzIdStatic, 0);
			schutzTageAttr = new DBAttrIntMitDB(schutzTageStatic, 0);
			
			ortAttr = new DBAttrStringMitDB(ortStatic, "");
			anmerkungAttr = new DBAttrStringMitDB(anmerkungStatic, "");
				
			turDisziplinenAttr = new DBAttrStringMitDB(turDisziplinenStatic, "");
			turKlassenAttr = new DBAttrStringMitDB(turKlassenStatic, "");
			printedAttr = new DBAttrIntMitDB(printedStatic, 0);
			lrIdsAttr = new DBAttrStringMitDB(lrIdsStatic, "");
			// The object is marked as coming from the database before any value is set from the
			// row.
			statusInitAusDB();
			
			//		 alle Datafelder mit Werten aus Suchergebnis initialisieren
			int attrZaehler;
			DBAttrBasis attrAktuell;
			// The loop fills exactly the attributes listed by getAttrVector. Each attribute's name
			// must exist as a column in suchErgebnis, or the DataRow indexer throws.
			ArrayList attrVektor = getAttrVector();
			for (attrZaehler = 0; attrZaehler < attrVektor.Count; attrZaehler++)
			{
				attrAktuell = (DBAttrBasis)attrVektor[attrZaehler];
				object abc = suchErgebnis.Rows[0];
				object cba = suchErgebnis.Columns[attrAktuell.getName()];
				// Every column value goes in as text through ToString. A database NULL (DBNull)
				// gives "", and an integer 42 gives "42".
				String xyz = suchErgebnis.Rows[0][attrAktuell.getName()].ToString();
				attrAktuell.setValue( xyz );
			} // for attrZaehler

			// Called only after all attributes hold the row's values.
			syncMitDBEinfuegenOK(dbCon);
		}
		
		/*
		  neues Turnier 
		*/
		private Turnier (string bezeichnung, string datum, int veranstalterId, int turnierArtId)
		{
			// Same default setup as the other constructors, but the object is marked new instead
			// of loaded.
			turnierIdAttr = new DBAttrInt(turnierIdStatic, -1);
			veranstalterIdAttr = new DBAttrIntMitDB(veranstalterIdStatic, 0);
			turnierArtIdAttr = new DBAttrIntMitDB(turnierArtIdStatic, 0);
			landesGrpIdAttr = new DBAttrIntMitDB(landesGrpIdStatic, 0);
			prfLtgIdAttr = new DBAttrIntMitDB(prfLtgIdStatic, 0);
			bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
			angelegtAttr = new DBAttrStringMitDB(angelegtStatic, "");
			
			datumVonAttr = new DBAttrStringMitDB(datumVonStatic, "");
			datumBisAttr = new DBAttrStringMitDB(datumBisStatic, "");
			datumTag1Attr = new DBAttrStringMitDB(datumTag1Static, "");
			datumTag2Attr = new DBAttrStringMitDB(datumTag2Static, "");
			datumTag3Attr = new DBAttrStringMitDB(datumTag3Static, "");
			datumTag4Attr = new DBAttrStringMitDB(datumTag4Static, "");
			datumTag5Attr = new DBAttrStringMitDB(datumTag5Static, "");
			datumTag6Attr = new DBAttrStringMitDB(datumTag6Static, "");
			datumTag7Attr = new DBAttrStringMitDB(datumTag7Static, "");
			
			schutzIdAttr = new DBAttrIntMitDB(schutzIdStatic, 0);
			schutzTageAttr = new DBAttrIntMitDB(schutzTageStatic, 0);
			
			ortAttr = new DBAttrStringMitDB(ortStatic, "");
			anmerkungAttr = new DBAttrStringMitDB(anmerkungStatic, "");
				
			turDisziplinenAttr = new DBAttrStringMitDB(turDisziplinenStatic, "");
			turKlassenAttr = new DBAttrStringMitDB(turKlassenStatic, "");
			printedAttr = new DBAttrIntMitDB(printedStatic, 0);
			lrIdsAttr = new DBAttrStringMitDB(lrIdsStatic, "");
			statusInitNeu();

			//quasi Konstruktor
			((DBAttrInt)veranstalterIdAttr).setValue(veranstalterId) ;
			((DBAttrInt)turnierArtIdAttr).setValue(turnierArtId);
			((DBAttrString)bezeichnungAttr).setValue(bezeichnung); 
			((DBAttrString)angelegtAttr).setValue(datum); 
			

		}
		
		// public:
		public Turnier(): base()
		{
			// Public constructor: all attributes take their defaults (ID -1) and the status is
			// new, with no other values set.
			turnierIdAttr = new DBAttrInt(turnierIdStatic, -1);
			veranstalterIdAttr = new DBAttrIntMitDB(veranstalterIdStatic, 0);
			turnierArtIdAttr = new DBAttrIntMitDB(turnierArtIdStatic, 0);
			landesGrpIdAttr = new DBAttrIntMitDB(landesGrpIdStatic, 0);
			prfLtgIdAttr = new DBAttrIntMitDB(prfLtgIdStatic, 0);
			bezeichnungAttr = new DBAttrStringMitDB(bezeichnungStatic, "");
			angelegtAttr = new DBAttrStringMitDB(angelegtStatic, "");
			
			datumVonAttr = new DBAttrStringMitDB(datumVonStatic, "");
			datumBisAttr = new DBAttrStringMitDB(datumBisStatic, "");
			datumTag1Attr = new DBAttrStringMitDB(datumTag1Static, "");
			datumTag2Attr = new DBAttrStringMitDB(datumTag2Static, "");
			datumTag3Attr = new DBAttrStringMitDB(datumTag3Static, "");
			datumTag4Attr = new DBAttrStringMitDB(datumTag4Static, "");
			datumTag5Attr = new DBAttrStringMitDB(datumTag5Static, "");
			datumTag6Attr = new DBAttrStringMitDB(datumTag6Static, "");
			datumTag7Attr = new DBAttrStringMitDB(datumTag7Static, "");
			
			schutzIdAttr = new DBAttrIntMitDB(schutzIdStatic, 0);
			schutzTageAttr = new DBAttrIntMitDB(schutzTageStatic, 0);
			
			ortAttr = new DBAttrStringMitDB(ortStatic, "");
			anmerkungAttr = new DBAttrStringMitDB(anmerkungStatic, "");
				
			turDisziplinenAttr = new DBAttrStringMitDB(turDisziplinenStatic, "");
			turKlassenAttr = new DBAttrStringMitDB(turKlassenStatic, "");
			printedAttr = new DBAttrIntMitDB(printedStatic, 0);
			lrIdsAttr = new DBAttrStringMitDB(lrIdsStatic, "");
			statusInitNeu();
		}


		/// <summary>
		/// Table name used by instance code. It must match getThisTableName, which static methods
		/// use because they cannot call this override.
		/// </summary>
		protected override string getTableName()
		{
			return "turnier";
		}

		/// <summary>
		/// Builds a new list on each call, in column order. The loading constructor relies on it to
		/// know which columns to read, so an attribute left out here is never loaded.
		/// </summary>
		protected override ArrayList getAttrVector()
		{
			ArrayList attrz = new ArrayList();
			
			attrz.Add(turnierIdAttr);
			attrz.Add(veranstalterIdAttr);
			attrz.Add(turnierArtIdAttr);
			attrz.Add(landesGrpIdAttr);
			attrz.Add(prfLtgIdAttr);
			attrz.Add(bezeichnungAttr);
			attrz.Add(angelegtAttr);

			attrz.Add(datumVonAttr);
			attrz.Add(datumBisAttr);
			attrz.Add(datumTag1Attr);
			attrz.Add(datumTag2Attr);
			attrz.Add(datumTag3Attr);
			attrz.Add(datumTag4Attr);
			attrz.Add(datumTag5Attr);
			attrz.Add(datumTag6Attr);
			attrz.Add(datumTag7Attr);

			attrz.Add(schutzIdAttr);
			attrz.Add(schutzTageAttr);

			attrz.Add(ortAttr);
			attrz.Add(anmerkungAttr);

			attrz.Add(turDisziplinenAttr);
			attrz.Add(turKlassenAttr);
			attrz.Add(printedAttr);
			attrz.Add(lrIdsAttr);
			
			return  attrz;

		}

		private static string getThisTableName()
		{
			return "turnier";
		}
		
		/// <summary>
		/// The getters hand out the attribute objects themselves, so callers read and change values
		/// through them.
		/// </summary>
		public DBAttrInt getTurnierIdAttr()
		{
			return turnierIdAttr;
		}

		public DBAttrIntMitDB getVeranstalterIdAttr()
		{
			return veranstalterIdAttr;
		}

		public DBAttrIntMitDB getTurnierArtIdAttr()
		{
			return turnierArtIdAttr;
		}

		public DBAttrIntMitDB getLandesGrpIdAttr()
		{
			return landesGrpIdAttr;
		}

		public DBAttrIntMitDB getPrfLtgIdAttr()
		{
			return prfLtgIdAttr;
			
		}

		public DBAttrStringMitDB getBezeichnungAttr()
		{
			return bezeichnungAttr;
		}

		/*
		 * Datum Turnier wurde angelegt
		 */
		public DBAttrStringMitDB getAngelegtAttr()
		{
			return angelegtAttr;
		}


		public DBAttrStringMitDB getDatumVonAttr() 
		{
			return datumVonAttr;
			
		}

		public DBAttrStringMitDB getDatumBisAttr()
		{
			return datumBisAttr;
		}

		public DBAttrStringMitDB getDatumTag1Attr()
		{
			return datumTag1Attr;
		}

		public DBAttrStringMitDB getDatumTag2Attr()
		{
			return datumTag2Attr;
		}

		public DBAttrStringMitDB getDatumTag3Attr()
		{
			return datumTag3Attr;
		}

		public DBAttrStringMitDB getDatumTag4Attr()
		{
			return datumTag4Attr;
		}

		public DBAttrStringMitDB getDatumTag5Attr()
		{
			return datumTag5Attr;
		}

		public DBAttrStringMitDB getDatumTag6Attr()
		{
			return datumTag6Attr;
		}

		public DBAttrStringMitDB getDatumTag7Attr()
		{
			return datumTag7Attr;
		}

		/*
		 * die ID des gewaehlten Terminschutz
		 */
		public DBAttrIntMitDB getSchutzIdAttr()
		{
			return schutzIdAttr;
		}

		/*
		  wieviele Zusätzlich Tage werden vom Terminschutz mit geschützt
		 */
		public DBAttrIntMitDB getSchutzTageAttr()
		{
			return schutzTageAttr;
		}

		/*
		 * Kommentarfeld
		 */
		public DBAttrStringMitDB getAnmerkungAttr()
		{
			return anmerkungAttr;
		}

		/*
		 * Wo fand das Turnier statt
		 */
		public DBAttrStringMitDB getVeranstaltungsortAttr()
		{
			return ortAttr;
		}

			
		/*
		 * ==09.07.09 für Einzelmelderausgabe==
		 *  die Kommastrings
		 */
		public DBAttrStringMitDB getTurDisziplinenAttr()
		{
			return turDisziplinenAttr;
		}

		public DBAttrStringMitDB getTurKlassenAttr()
		{
			return turKlassenAttr;
		}

		/*
		 * wo ist das  Turnier tatsaechlich stattgefunden
		 */
		public DBAttrStringMitDB getAustragungsortAttr()
		{
			return ortAttr;
		}

		public DBAttrIntMitDB getPrintedAttr()
		{
			return printedAttr;
		}

		public DBAttrStringMitDB getLrIdsAttr()
		{
			return lrIdsAttr;
		}

		/// <summary>
		/// Only delegates to the base class statusLoeschen and changes nothing else here.
		/// </summary>
		public void loeschen()
		{
			statusLoeschen();
		}

		/*
		 * = Suche in der DB
		 */
		public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
		{
			ArrayList arrz = new ArrayList();
			// serch Objekte erstellen und Arrayliste fuellen
			DataTable result = SQLObjekt.sucheInDB(dbCon, suchparameter, "", getTableName());
			foreach(DataRow dr in result.Rows)
			{	
				// alle gefundenen Datensaetze in die Ergebnisliste aufnehmen
				if( Convert.ToInt32(dr[turnierIdStatic.getName()]) > 0)
				{
					Turnier at = new Turnier(dbCon, einzelZeile(dr));
					arrz.Add(at);
				} // if
			} // foreach
			// The table is closed only after all Turnier objects have been built from it.
			rsClose(result);
			return arrz;
		}

		/*
		 * Suche Turniere nach der Veranstalter-Id / Turnier-Art-Id
		 */
		public static DataTable getAllTurniereByVeranstalterIdAndTurnierArtId(DBConnect dbCon, int veranstallterId, int turnierArtId)
		{
			ArrayList suchAtt = new ArrayList();
			
			if(veranstallterId > 0) // ohne Veranstalter-Id alle Turniere Suchen
			{
				suchAtt.Add(new DBAttrInt(veranstalterIdStatic, veranstallterId));
			}
	
			if(turnierArtId > 0) // ohne Turnier-Art-Id alle Turniere Suchen
			{
				suchAtt.Add(new DBAttrInt(turnierArtIdStatic, turnierArtId));
			}

			return  SQLObjekt.sucheInDB(dbCon, suchAtt, " ORDER BY angelegt desc " , getThisTableName());

			
		} // getAllTurniereByVeranstalterIdAndTurnierArtId

		/*
		 * Suche Turnier anhand seiner Ueberschrift
		 */
		public static DataTable getTurnierlisteByNameAndTurnierArtId(DBConnect dbCon,string bezeichnung, int turnierArtId)
		{
			// Prefix search: "Kreis" becomes "Kreis%" with the LIKE operator and matches
			// "Kreismeisterschaft". An empty or null name becomes "%" alone, which in SQL LIKE
			// matches every non-null bezeichnung.
			ArrayList suchAtt = new ArrayList();
			DBAttrString suchAttString = new DBAttrString(bezeichnungStatic, bezeichnung + "%");
			suchAttString.setVergleichsOperator(DBAttrBasis.LIKE);
			suchAtt.Add(suchAttString);

			if(turnierArtId > 0) // ohne Turnier-Art-Id alle Turniere Suchen
			{
				suchAtt.Add(new DBAttrInt(turnierArtIdStatic, turnierArtId));
			}

			// Results are sorted by name in ascending order.
			return  SQLObjekt.sucheInDB(dbCon, suchAtt, " ORDER BY bezeichnung ASC " , getThisTableName());

			

		} // getTurnierlisteByNameAndTurnierArtId

		/*
		 * Suche Turnier anhand seiner Id
		 */
		public static Turnier getTurnierById(DBConnect dbCon, int turnierId)
		{
			// A negative id returns null without a query. An id of 0 is still searched.
			if(turnierId < 0)
			{
				return null;
			}
			
			Turnier selectedTurnier = null;
			ArrayList suchAtt = new ArrayList();
			suchAtt.Add(new DBAttrInt(turnierIdStatic, turnierId));
			
			DataTable turniere = SQLObjekt.sucheInDB(dbCon, suchAtt, "",  getThisTableName());

			// The loop body does not use selectedRow, and the constructor always reads row 0. With
			// no match the result stays null. Otherwise the returned object holds the first
			// matching row.
			foreach(DataRow selectedRow in turniere.Rows)
			{
				selectedTurnier = new Turnier(dbCon, turniere);
			}
			rsClose(turniere);

			return selectedTurnier;

		}

		/*
		 * Suche Turnier anhand seiner Ueberschrift, turnierArtId und veranstalterId
		 */
		public static Turnier getTurnierByNameVeranstalterIdAndturnierArtId(DBConnect dbCon,string bezeichnung, int veranstalterId, int turnierArtId)
		{
			// An empty name returns null at once. The name must match exactly, because no LIKE
			// operator is set.
			if(bezeichnung.Equals(""))
			{
				return null;
			}
			Turnier selectedTurnier = null;
			ArrayList suchAtt = new ArrayList();
			suchAtt.Add(new DBAttrString(bezeichnungStatic, bezeichnung));

			// A veranstalterId or turnierArtId of 0 or less adds no filter for that field.
			if(veranstalterId > 0) 
			{
				suchAtt.Add(new DBAttrInt(veranstalterIdStatic, veranstalterId));
			}

			if(turnierArtId > 0) 
			{
				suchAtt.Add(new DBAttrInt(turnierArtIdStatic, turnierArtId));
			}

			DataTable turniere = SQLObjekt.sucheInDB(dbCon, suchAtt, "",  getThisTableName());

			foreach(DataRow selectedRow in turniere.Rows)
			{
				// As in getTurnierById, the object is built from row 0, so with several matches
				// only the first row is used.
				selectedTurnier = new Turnier(dbCon, turniere);
			}
			rsClose(turniere);

			return selectedTurnier;

		}


		/*
		 * Suche Turnier anhand seiner Ueberschrift, seines Datums und der turnierArtId
		 */
		public static Turnier getTurnierByNameDatumAndTurnierArtId(DBConnect dbCon,string bezeichnung, string datum, int turnierArtId)
		{
			// All three filters are always added with no guards, so a turnierArtId of 0 searches
			// for rows whose value is 0. The date is matched against datum_von.
			Turnier selectedTurnier = null;
			ArrayList suchAtt = new ArrayList();
			suchAtt.Add(new DBAttrString(bezeichnungStatic, bezeichnung));
			suchAtt.Add(new DBAttrString(datumVonStatic, datum));
			suchAtt.Add(new DBAttrInt(turnierArtIdStatic, turnierArtId));

			DataTable turniere = SQLObjekt.sucheInDB(dbCon, suchAtt, "",  getThisTableName());

			foreach(DataRow selectedRow in turniere.Rows)
			{
				selectedTurnier = new Turnier(dbCon, turniere);
			}
			rsClose(turniere);

			return selectedTurnier;

		}

		/*
		 * Suche Turnier anhand der terminschutzId
		 */
		public static Turnier getTurnierByTermienschutzId(DBConnect dbCon, int schutzId)
		{
			// Negative ids return null. Otherwise this is the same search and first-row result as
			// getTurnierById, filtered on terminschutzid.
			if(schutzId < 0)
			{
				return null;
			}
			
			Turnier selectedTurnier = null;
			ArrayList suchAtt = new ArrayList();
			suchAtt.Add(new DBAttrInt(schutzIdStatic, schutzId));
			
			DataTable turniere = SQLObjekt.sucheInDB(dbCon, suchAtt, "",  getThisTableName());

			foreach(DataRow selectedRow in turniere.Rows)
			{
				selectedTurnier = new Turnier(dbCon, turniere);
			}
			rsClose(turniere);

			return selectedTurnier;

		}

		/*
		 * Suche Turnier in der DB fekturnier datums, veranstalterId turnierArtId
		 * Rückgabe NULL wenn 
		 * 1. Bezeichnung oder turnierArtId leer
		 * 2. Datensatz in der DB vorhanden
		 * 
		 */
		public static Turnier getNeuesTurnier(DBConnect dbCon,string bezeichnung, string datum, int veranstalterId, int turnierArtId)
		{
			// Guard: an empty name or a turnierArtId below 1 returns null. For example, ("Pokal",
			// "", 0, 3) passes this check and searches only bezeichnung = Pokal and turnierartid =
			// 3.
			if(bezeichnung.Equals("") || turnierArtId < 1)
			{
				return null;
			}

			ArrayList suchAtt = new ArrayList();
			suchAtt.Add(new DBAttrString(bezeichnungStatic, bezeichnung));

			if(!datum.Equals(""))
			{
				suchAtt.Add(new DBAttrString(datumVonStatic, datum));
			}

			if(veranstalterId > 0) // es gibt ueberhaupt keine Veranstalter-Id Null !!
			{
				suchAtt.Add(new DBAttrInt(veranstalterIdStatic, veranstalterId));
			}

			suchAtt.Add(new DBAttrInt(turnierArtIdStatic, turnierArtId));


			DataTable result = SQLObjekt.sucheInDB(dbCon, suchAtt, "",  getThisTableName());
			// Any existing row means a duplicate. The table is closed on both paths before
			// returning.
			if(result.Rows.Count > 0)
			{
				//	existiert schon
				rsClose(result);
				return null;
			}
			rsClose(result);
			
			// The object is marked new with these four values set. Nothing is written to the
			// database here.
			return new Turnier(bezeichnung, datum, veranstalterId, turnierArtId);

		}
		
		/*
		 * gibt ein Turnier mit leeren Datumswerten
		 * und turnierArtId = 0 und veranstalterId = 0 und kein Name
		 */

		public static Turnier getLeeresTurnier()
		{
			return new Turnier("", "", 0, 0);
		}
		 

	} // class Turnier
}
