/*
 * Maps rows of the table ttdisplayteilnehmer to objects and runs static queries over that table
 * and the joined table ttdisplayresults. Shared column metadata is built once in the static
 * constructor, and each instance wraps it in one attribute object per column. The DataTable
 * constructor fills every attribute from one row by column name, and the lookup methods use it to
 * turn search results into objects. The other static methods return raw DataTables or row counts
 * for lists, fee counts, measuring-in and free team or start numbers. Most filters are added only
 * when their argument is positive, so zero or a negative value usually means "no filter".
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using DBFramework;

namespace AgilityDbBib
{
    /// <summary>
    /// One participant row for a tournament, identified by the tournament id wkid. The row holds
    /// handler and dog names, start data, discipline strings, fee flags and per-run fault, refusal,
    /// time and disqualification values for the runs A1, J1 and O1.
    /// </summary>
    public class TeilnehmerDisplay : SQLObjekt
    {
        /// <summary>
        /// Column descriptors shared by all instances and by the static query methods. Each filter
        /// built in a static method wraps one of these, so a column name only has to change in the
        /// static constructor.
        /// </summary>
        private static DBAttrStatic runIdStatic;
        private static DBAttrStatic wkIdStatic;
        private static DBAttrStatic teamNrStatic;
        private static DBAttrStatic startNrStatic;
        private static DBAttrStatic startPosStatic;
        private static DBAttrStatic hfVornameStatic;
        private static DBAttrStatic hfNachnameStatic;
        private static DBAttrStatic hundNameStatic;
        private static DBAttrStatic capDiszNrStatic;
        private static DBAttrStatic aLaufStatic;
        private static DBAttrStatic jumpingStatic;
        private static DBAttrStatic openStatic;
        private static DBAttrStatic spieleStatic;
        private static DBAttrStatic gruppeStatic;
        private static DBAttrStatic foreignIdStatic;
        private static DBAttrStatic teamIdStatic;
        private static DBAttrStatic hfIdStatic;
        private static DBAttrStatic tagStatic;
        private static DBAttrStatic disziplinIdStatic;
        private static DBAttrStatic classIdStatic;
        private static DBAttrStatic hundeIdStatic;
        private static DBAttrStatic laeufigStatic;
        private static DBAttrStatic einmessenStatic;
        private static DBAttrStatic wartendStatic;
        private static DBAttrStatic gemeldetStatic;
        private static DBAttrStatic gebuehrStatic;
        private static DBAttrStatic bezahltStatic;
        private static DBAttrStatic ermaessigtStatic;
        private static DBAttrStatic mannschaftIdStatic;
        private static DBAttrStatic anmerkungStatic;
        private static DBAttrStatic fehlerA1Static;
        private static DBAttrStatic fehlerJ1Static;
        private static DBAttrStatic fehlerO1Static;
        private static DBAttrStatic verweigerungA1Static;
        private static DBAttrStatic verweigerungJ1Static;
        private static DBAttrStatic verweigerungO1Static;
        private static DBAttrStatic laufzeitA1Static;
        private static DBAttrStatic laufzeitJ1Static;
        private static DBAttrStatic laufzeitO1Static;
        private static DBAttrStatic disA1Static;
        private static DBAttrStatic disJ1Static;
        private static DBAttrStatic disO1Static;

        /// <summary>
        /// Builds the column descriptors before any instance or static method is used. The
        /// arguments are a flag, the column name, a German display label and a length. The flag is
        /// true only for id and wkid. The column names match those written by hand in the raw SQL
        /// further down (teamnr, startnr, wkid, einmessen, gemeldet and so on), so renaming one
        /// here alone would leave that SQL pointing at the old column.
        /// </summary>
        static TeilnehmerDisplay()
        {
            // id and wkid are the only descriptors created with the flag set to true. They are
            // also the only two columns that instances hold as plain DBAttrInt rather than the
            // MitDB variants.
            runIdStatic = new DBAttrStatic(true, "id", "ID", 5);
            wkIdStatic = new DBAttrStatic(true, "wkid", "ID", 5);
            teamNrStatic = new DBAttrStatic(false, "TeamNr", "Team-Nr.", 5);
            startNrStatic = new DBAttrStatic(false, "StartNr", "Start-Nr.", 5);
            startPosStatic = new DBAttrStatic(false, "StartPos", "Startposition", 5);
            hfVornameStatic = new DBAttrStatic(false, "HfVorname", "HF Vorname", 40);
            hfNachnameStatic = new DBAttrStatic(false, "HfNachname", "HF Nachname", 40);
            hundNameStatic = new DBAttrStatic(false, "HundName", "Name des Hundes", 40);
            capDiszNrStatic = new DBAttrStatic(false, "CapDisziplinen", "CAP", 10);
            // The four discipline columns A_Lauf, Jumping, Open and Spiele share the label
            // "Disziplin" and differ only in column name.
            aLaufStatic = new DBAttrStatic(false, "A_Lauf", "Disziplin", 10);
            jumpingStatic = new DBAttrStatic(false, "Jumping", "Disziplin", 10);
            openStatic = new DBAttrStatic(false, "Open", "Disziplin", 10);
            spieleStatic = new DBAttrStatic(false, "Spiele", "Disziplin", 10);
            // colName is reused so that the column name and the label are the same string, here
            // "Gruppe" and further down "einmessen".
            String colName = "Gruppe";
            gruppeStatic = new DBAttrStatic(false, colName, colName, 20);
            foreignIdStatic = new DBAttrStatic(false, "ForeignId", "Fremd-ID", 5);
            teamIdStatic = new DBAttrStatic(false, "teamId", "Team ID", 5);
            hfIdStatic = new DBAttrStatic(false, "hfId", "HF ID", 5);
            tagStatic = new DBAttrStatic(false, "tag", "Tag", 1);
            disziplinIdStatic = new DBAttrStatic(false, "DisziplinId", "Disz. ID", 5);
            classIdStatic = new DBAttrStatic(false, "ClassId", "Klassen ID", 5);
            hundeIdStatic = new DBAttrStatic(false, "hundId", "Hunde ID", 5);
            laeufigStatic = new DBAttrStatic(false, "laeufig", "läufig", 1);
            colName = "einmessen";
            einmessenStatic = new DBAttrStatic(false, colName, colName, 1);
            wartendStatic = new DBAttrStatic(false, "wartend", "Wartend", 1);
            gemeldetStatic = new DBAttrStatic(false, "gemeldet", "Gemeldet", 1);
            gebuehrStatic = new DBAttrStatic(false, "gebuehr", "Startgebüht", 6);
            bezahltStatic = new DBAttrStatic(false, "bezahlt", "Bezahlt", 1);
            ermaessigtStatic = new DBAttrStatic(false, "ermaessigt", "Ermaessigt", 1);
            mannschaftIdStatic = new DBAttrStatic(false, "mannschaftId", "Mannschaft-ID", 5);
            anmerkungStatic = new DBAttrStatic(false, "anmerkung", "Anmerkung", 50);
            
            // Per-run result columns follow, three each for fault counts, refusals, run times and
            // disqualification flags, with suffixes A1, J1 and O1. Run times are stored as strings
            // of length 8, not as numbers.
            fehlerA1Static = new DBAttrStatic(false, "Fehler_A1", "F A1", 3);
            fehlerJ1Static = new DBAttrStatic(false, "Fehler_J1", "F J1", 3);
            fehlerO1Static = new DBAttrStatic(false, "Fehler_O1", "F O1", 3);
            verweigerungA1Static = new DBAttrStatic(false, "Verweigerungen_A1", "VW A1", 3);
            verweigerungJ1Static = new DBAttrStatic(false, "Verweigerungen_J1", "VW J1", 3);
            verweigerungO1Static = new DBAttrStatic(false, "Verweigerungen_O1", "VW O1", 3);
            laufzeitA1Static = new DBAttrStatic(false, "Laufzeit_A1", "Lz A1", 8);
            laufzeitJ1Static = new DBAttrStatic(false, "Laufzeit_J1", "Lz J1", 8);
            laufzeitO1Static = new DBAttrStatic(false, "Laufzeit_O1", "Lz O1", 8);
            disA1Static = new DBAttrStatic(false, "Dis_A1", "Dis A1", 3);
            disJ1Static = new DBAttrStatic(false, "Dis_J1", "Dis J1", 3);
            disO1Static = new DBAttrStatic(false, "Dis_O1", "Dis O1", 3);
        }

        /// <summary>
        /// One attribute object per column, each wrapping the matching static descriptor together
        /// with a value for this instance. getAttrVector returns exactly these objects, so a field
        /// added here also needs an Add there and an initializer in every constructor.
        /// </summary>
        private DBAttrInt runIdAttr;
        private DBAttrInt wkIdAttr;
        /// <summary>
        /// All columns apart from id and wkid use the MitDB attribute types.
        /// </summary>
        private DBAttrIntMitDB teamNrAttr;
        private DBAttrIntMitDB startNrAttr;
        private DBAttrIntMitDB startPosAttr;
        private DBAttrStringMitDB hfVornameAttr;
        private DBAttrStringMitDB hfNachnameAttr;
        private DBAttrStringMitDB hundNameAttr;
        private DBAttrStringMitDB capDiszNrAttr;
        private DBAttrStringMitDB aLaufAttr;
        private DBAttrStringMitDB jumpingAttr;
        private DBAttrStringMitDB openAttr;
        private DBAttrStringMitDB spieleAttr;
        private DBAttrStringMitDB gruppeAttr;
        private DBAttrIntMitDB teamIdAttr;
        private DBAttrIntMitDB hfIdAttr;
        private DBAttrIntMitDB foreignIdAttr;
        private DBAttrIntMitDB hundeIdAttr;
        private DBAttrIntMitDB laeufigAttr;
        private DBAttrIntMitDB einmessenAttr;
        private DBAttrIntMitDB tagAttr;
        private DBAttrIntMitDB disziplinIdAttr;
        private DBAttrIntMitDB classIdAttr;
        private DBAttrIntMitDB wartendAttr;
        private DBAttrIntMitDB gemeldetAttr;
        private DBAttrStringMitDB gebuehrAttr;
        private DBAttrIntMitDB bezahltAttr;
        private DBAttrIntMitDB ermaessigtAttr;
        private DBAttrIntMitDB mannschaftIdAttr;
        private DBAttrStringMitDB anmerkungAttr;
        private DBAttrIntMitDB fehlerA1Attr;
        private DBAttrIntMitDB fehlerJ1Attr;
        private DBAttrIntMitDB fehlerO1Attr;
        private DBAttrIntMitDB verweigerungA1Attr;
        private DBAttrIntMitDB verweigerungJ1Attr;
        private DBAttrIntMitDB verweigerungO1Attr;
        private DBAttrStringMitDB laufzeitA1Attr;
        private DBAttrStringMitDB laufzeitJ1Attr;
        private DBAttrStringMitDB laufzeitO1Attr;
        private DBAttrIntMitDB disA1Attr;
        private DBAttrIntMitDB disJ1Attr;
        private DBAttrIntMitDB disO1Attr;

        /// <summary>
        /// Shortcut for loading from the first row (index 0) of a search result. The single-object
        /// lookups further down all go through this constructor, which is why each of them yields
        /// the first matching row.
        /// </summary>
        private TeilnehmerDisplay(DBConnect dbCon, DataTable suchErgebnis) : this(dbCon, suchErgebnis, 0)
        {
        }

        /// <summary>
        /// Loads one row of a search result into a new object. Every attribute is created with a
        /// default first, because getAttrVector hands back these fields and the copy loop would hit
        /// null entries otherwise. The status is then set to "loaded from DB", each value is copied
        /// as text, and the object is finally synced with the connection.
        /// </summary>
        private TeilnehmerDisplay(DBConnect dbCon, DataTable suchErgebnis, int rowIndex):base()
        {
            // -1 is a placeholder id that the copy loop below overwrites. sucheInDB only keeps
            // rows whose id is above 0.
            this.runIdAttr = new DBAttrInt(runIdStatic, -1);
            this.wkIdAttr = new DBAttrInt(wkIdStatic, 0);
            this.teamNrAttr = new DBAttrIntMitDB(teamNrStatic, 0);
            this.startNrAttr = new DBAttrIntMitDB(startNrStatic, 0);
            this.startPosAttr = new DBAttrIntMitDB(startPosStatic, 0);
            this.hfVornameAttr = new DBAttrStringMitDB(hfVornameStatic, "");
            this.hfNachnameAttr = new DBAttrStringMitDB(hfNachnameStatic, "");
            this.hundNameAttr = new DBAttrStringMitDB(hundNameStatic, "");
            this.capDiszNrAttr = new DBAttrStringMitDB(capDiszNrStatic, "");
            this.aLaufAttr = new DBAttrStringMitDB(aLaufStatic, "");
            this.jumpingAttr = new DBAttrStringMitDB(jumpingStatic, "");
            this.openAttr = new DBAttrStringMitDB(openStatic, "");
            this.spieleAttr = new DBAttrStringMitDB(spieleStatic, "");
            this.gruppeAttr = new DBAttrStringMitDB(gruppeStatic, "");
            this.foreignIdAttr = new DBAttrIntMitDB(foreignIdStatic, 0);
            this.teamIdAttr = new DBAttrIntMitDB(teamIdStatic, 0);
            this.hfIdAttr = new DBAttrIntMitDB(hfIdStatic, 0);
            this.hundeIdAttr = new DBAttrIntMitDB(hundeIdStatic, 0);
            this.laeufigAttr = new DBAttrIntMitDB(laeufigStatic, 0);
            this.einmessenAttr = new DBAttrIntMitDB(einmessenStatic, 0);
            this.tagAttr = new DBAttrIntMitDB(tagStatic, 0);
            this.disziplinIdAttr = new DBAttrIntMitDB(disziplinIdStatic, 0);
            this.classIdAttr = new DBAttrIntMitDB(classIdStatic, 0);
            this.wartendAttr = new DBAttrIntMitDB(wartendStatic, 0);
            this.gemeldetAttr = new DBAttrIntMitDB(gemeldetStatic, 0);
            this.gebuehrAttr = new DBAttrStringMitDB(gebuehrStatic, "0,00");
            this.bezahltAttr = new DBAttrIntMitDB(bezahltStatic, 0);
            this.ermaessigtAttr = new DBAttrIntMitDB(ermaessigtStatic, 0);
            this.mannschaftIdAttr = new DBAttrIntMitDB(mannschaftIdStatic, 0);
            this.anmerkungAttr = new DBAttrStringMitDB(anmerkungStatic, "");
            this.fehlerA1Attr = new DBAttrIntMitDB(fehlerA1Static, 0);
            this.fehlerJ1Attr = new DBAttrIntMitDB(fehlerJ1Static, 0);
            this.fehlerO1Attr = new DBAttrIntMitDB(fehlerO1Static, 0);
            this.verweigerungA1Attr = new DBAttrIntMitDB(verweigerungA1Static, 0);
            this.verweigerungJ1Attr = new DBAttrIntMitDB(verweigerungJ1Static, 0);
            this.verweigerungO1Attr = new DBAttrIntMitDB(verweigerungO1Static, 0);
            this.laufzeitA1Attr = new DBAttrStringMitDB(laufzeitA1Static, "0,00");
            this.laufzeitJ1Attr = new DBAttrStringMitDB(laufzeitJ1Static, "0,00");
            this.laufzeitO1Attr = new DBAttrStringMitDB(laufzeitO1Static, "0,00");
            this.disA1Attr = new DBAttrIntMitDB(disA1Static, 0);
            this.disJ1Attr = new DBAttrIntMitDB(disJ1Static, 0);
            this.disO1Attr = new DBAttrIntMitDB(disO1Static, 0);
            
            // The status has to be set to "from database" before the values are copied in. It is
            // set after the attributes exist and before the sync call at the end.
            this.statusInitAusDB();
            // getAttrVector builds a new list on each call. The loop reads Count and the element
            // from two separate lists, which hold the same objects in the same order.
            for (int i = 0; i < getAttrVector().Count; ++i) {
                DBAttrBasis attr = (DBAttrBasis)getAttrVector()[i];
                // The row is indexed by the attribute's column name. If the DataTable has no
                // column of that name, the DataRow indexer throws ArgumentException, so the query
                // must return every column listed in getAttrVector. DBNull values turn into an
                // empty string through ToString.
                String value = suchErgebnis.Rows[rowIndex][attr.getName()].ToString();
                attr.setValue(value);
            }
            // Runs after every attribute has been filled, so the sync sees the complete row.
            this.syncMitDBEinfuegenOK(dbCon);
        }
            
        /// <summary>
        /// Creates an unsaved participant with start number, names and tournament id.
        /// getNeuenTeilnehmer and getLeerenTeilnehmer use it. Start position is set to the start
        /// number as well, so a new participant starts at startpos equal to its startnr.
        /// </summary>
        private TeilnehmerDisplay(int startNo, String hfVorname, String hfNachname, String hundName, int wkid)
        {
        	  // id stays -1 here until the object is stored elsewhere.
        	  this.runIdAttr = new DBAttrInt(runIdStatic, -1);
            this.wkIdAttr = new DBAttrInt(wkIdStatic, wkid);
            this.teamNrAttr = new DBAttrIntMitDB(teamNrStatic, 0);
            this.startNrAttr = new DBAttrIntMitDB(startNrStatic, startNo);
            // Example: startNo 17 gives startnr 17 and startpos 17.
            this.startPosAttr = new DBAttrIntMitDB(startPosStatic, startNo);
            this.hfVornameAttr = new DBAttrStringMitDB(hfVornameStatic, hfVorname);
            this.hfNachnameAttr = new DBAttrStringMitDB(hfNachnameStatic, hfNachname);
            this.hundNameAttr = new DBAttrStringMitDB(hundNameStatic, hundName);
            this.capDiszNrAttr = new DBAttrStringMitDB(capDiszNrStatic, "");
            this.aLaufAttr = new DBAttrStringMitDB(aLaufStatic, "");
            this.jumpingAttr = new DBAttrStringMitDB(jumpingStatic, "");
            this.openAttr = new DBAttrStringMitDB(openStatic, "");
            this.spieleAttr = new DBAttrStringMitDB(spieleStatic, "");
            this.gruppeAttr = new DBAttrStringMitDB(gruppeStatic, "");
            this.foreignIdAttr = new DBAttrIntMitDB(foreignIdStatic, 0);
            this.teamIdAttr = new DBAttrIntMitDB(teamIdStatic, 0);
            this.hfIdAttr = new DBAttrIntMitDB(hfIdStatic, 0);
            this.hundeIdAttr = new DBAttrIntMitDB(hundeIdStatic, 0);
            this.laeufigAttr = new DBAttrIntMitDB(laeufigStatic, 0);
            this.einmessenAttr = new DBAttrIntMitDB(einmessenStatic, 0);
            this.tagAttr = new DBAttrIntMitDB(tagStatic, 0);
            this.disziplinIdAttr = new DBAttrIntMitDB(disziplinIdStatic, 0);
            this.classIdAttr = new DBAttrIntMitDB(classIdStatic, 0);
            this.wartendAttr = new DBAttrIntMitDB(wartendStatic, 0);
            this.gemeldetAttr = new DBAttrIntMitDB(gemeldetStatic, 0);
            this.gebuehrAttr = new DBAttrStringMitDB(gebuehrStatic, "0,00");
            this.bezahltAttr = new DBAttrIntMitDB(bezahltStatic, 0);
            this.ermaessigtAttr = new DBAttrIntMitDB(ermaessigtStatic, 0);
            this.mannschaftIdAttr = new DBAttrIntMitDB(mannschaftIdStatic, 0);
            this.anmerkungAttr = new DBAttrStringMitDB(anmerkungStatic, "");
            this.fehlerA1Attr = new DBAttrIntMitDB(fehlerA1Static, 0);
            this.fehlerJ1Attr = new DBAttrIntMitDB(fehlerJ1Static, 0);
            this.fehlerO1Attr = new DBAttrIntMitDB(fehlerO1Static, 0);
            this.verweigerungA1Attr = new DBAttrIntMitDB(verweigerungA1Static, 0);
            this.verweigerungJ1Attr = new DBAttrIntMitDB(verweigerungJ1Static, 0);
            this.verweigerungO1Attr = new DBAttrIntMitDB(verweigerungO1Static, 0);
            this.laufzeitA1Attr = new DBAttrStringMitDB(laufzeitA1Static, "0,00");
            this.laufzeitJ1Attr = new DBAttrStringMitDB(laufzeitJ1Static, "0,00");
            this.laufzeitO1Attr = new DBAttrStringMitDB(laufzeitO1Static, "0,00");
            this.disA1Attr = new DBAttrIntMitDB(disA1Static, 0);
            this.disJ1Attr = new DBAttrIntMitDB(disJ1Static, 0);
            this.disO1Attr = new DBAttrIntMitDB(disO1Static, 0);
            // Marks the object as new instead of loaded, unlike the DataTable constructor, and no
            // sync with a connection takes place.
            this.statusInitNeu();
        }
        
        /// <summary>
        /// Like the names constructor but with empty names, and start position again equal to the
        /// start number. The anmerkung attribute starts as "0,00" here, not as an empty string.
        /// tagAttr is created last, which does not matter because the getAttrVector order is fixed
        /// separately.
        /// </summary>
        private TeilnehmerDisplay(int startnr, int wkid)
        {
        	  this.runIdAttr = new DBAttrInt(runIdStatic, -1);
            this.wkIdAttr = new DBAttrInt(wkIdStatic, wkid);
            this.teamNrAttr = new DBAttrIntMitDB(teamNrStatic, 0);
            this.startNrAttr = new DBAttrIntMitDB(startNrStatic, startnr);
            this.startPosAttr = new DBAttrIntMitDB(startPosStatic, startnr);
            this.hfVornameAttr = new DBAttrStringMitDB(hfVornameStatic, "");
            this.hfNachnameAttr = new DBAttrStringMitDB(hfNachnameStatic, "");
            this.hundNameAttr = new DBAttrStringMitDB(hundNameStatic, "");
            this.capDiszNrAttr = new DBAttrStringMitDB(capDiszNrStatic, "");
            this.aLaufAttr = new DBAttrStringMitDB(aLaufStatic, "");
            this.jumpingAttr = new DBAttrStringMitDB(jumpingStatic, "");
            this.openAttr = new DBAttrStringMitDB(openStatic, "");
            this.spieleAttr = new DBAttrStringMitDB(spieleStatic, "");
            this.gruppeAttr = new DBAttrStringMitDB(gruppeStatic, "");
            this.foreignIdAttr = new DBAttrIntMitDB(foreignIdStatic, 0);
            this.teamIdAttr = new DBAttrIntMitDB(teamIdStatic, 0);
            this.hfIdAttr = new DBAttrIntMitDB(hfIdStatic, 0);
            this.hundeIdAttr = new DBAttrIntMitDB(hundeIdStatic, 0);
            this.laeufigAttr = new DBAttrIntMitDB(laeufigStatic, 0);
            this.einmessenAttr = new DBAttrIntMitDB(einmessenStatic, 0);
            this.disziplinIdAttr = new DBAttrIntMitDB(disziplinIdStatic, 0);
            this.classIdAttr = new DBAttrIntMitDB(classIdStatic, 0);
            this.wartendAttr = new DBAttrIntMitDB(wartendStatic, 0);
            this.gemeldetAttr = new DBAttrIntMitDB(gemeldetStatic, 0);
            this.gebuehrAttr = new DBAttrStringMitDB(gebuehrStatic, "0,00");
            this.bezahltAttr = new DBAttrIntMitDB(bezahltStatic, 0);
            this.ermaessigtAttr = new DBAttrIntMitDB(ermaessigtStatic, 0);
            this.mannschaftIdAttr = new DBAttrIntMitDB(mannschaftIdStatic, 0);
            this.anmerkungAttr = new DBAttrStringMitDB(anmerkungStatic, "0,00");
            this.fehlerA1Attr = new DBAttrIntMitDB(fehlerA1Static, 0);
            this.fehlerJ1Attr = new DBAttrIntMitDB(fehlerJ1Static, 0);
            this.fehlerO1Attr = new DBAttrIntMitDB(fehlerO1Static, 0);
            this.verweigerungA1Attr = new DBAttrIntMitDB(verweigerungA1Static, 0);
            this.verweigerungJ1Attr = new DBAttrIntMitDB(verweigerungJ1Static, 0);
            this.verweigerungO1Attr = new DBAttrIntMitDB(verweigerungO1Static, 0);
            this.laufzeitA1Attr = new DBAttrStringMitDB(laufzeitA1Static, "0,00");
            this.laufzeitJ1Attr = new DBAttrStringMitDB(laufzeitJ1Static, "0,00");
            this.laufzeitO1Attr = new DBAttrStringMitDB(laufzeitO1Static, "0,00");
            this.disA1Attr = new DBAttrIntMitDB(disA1Static, 0);
            this.disJ1Attr = new DBAttrIntMitDB(disJ1Static, 0);
            this.disO1Attr = new DBAttrIntMitDB(disO1Static, 0);
            this.tagAttr = new DBAttrIntMitDB(tagStatic, 0);
            // Marks the object as new, the same as the names constructor.
            this.statusInitNeu();
        }
        
        /// <summary>
        /// Public constructor with every attribute at its default and wkid 0. Unlike the other
        /// constructors it calls no status init method, so the status stays as the base class
        /// leaves it. Such an instance can call the instance method sucheInDB.
        /// </summary>
        public TeilnehmerDisplay():base()
        {
            this.runIdAttr = new DBAttrInt(runIdStatic, -1);
            this.wkIdAttr = new DBAttrInt(wkIdStatic, 0);
            this.teamNrAttr = new DBAttrIntMitDB(teamNrStatic, 0);
            this.startNrAttr = new DBAttrIntMitDB(startNrStatic, 0);
            this.startPosAttr = new DBAttrIntMitDB(startPosStatic, 0);
            this.hfVornameAttr = new DBAttrStringMitDB(hfVornameStatic, "");
            this.hfNachnameAttr = new DBAttrStringMitDB(hfNachnameStatic, "");
            this.hundNameAttr = new DBAttrStringMitDB(hundNameStatic, "");
            this.capDiszNrAttr = new DBAttrStringMitDB(capDiszNrStatic, "");
            this.aLaufAttr = new DBAttrStringMitDB(aLaufStatic, "");
            this.jumpingAttr = new DBAttrStringMitDB(jumpingStatic, "");
            this.openAttr = new DBAttrStringMitDB(openStatic, "");
            this.spieleAttr = new DBAttrStringMitDB(spieleStatic, "");
            this.gruppeAttr = new DBAttrStringMitDB(gruppeStatic, "");
            this.foreignIdAttr = new DBAttrIntMitDB(foreignIdStatic, 0);
            this.teamIdAttr = new DBAttrIntMitDB(teamIdStatic, 0);
            this.hfIdAttr = new DBAttrIntMitDB(hfIdStatic, 0);
            this.hundeIdAttr = new DBAttrIntMitDB(hundeIdStatic, 0);
            this.laeufigAttr = new DBAttrIntMitDB(laeufigStatic, 0);
            this.einmessenAttr = new DBAttrIntMitDB(einmessenStatic, 0);
            this.disziplinIdAttr = new DBAttrIntMitDB(disziplinIdStatic, 0);
            this.classIdAttr = new DBAttrIntMitDB(classIdStatic, 0);
            this.wartendAttr = new DBAttrIntMitDB(wartendStatic, 0);
            this.gemeldetAttr = new DBAttrIntMitDB(gemeldetStatic, 0);
            this.gebuehrAttr = new DBAttrStringMitDB(gebuehrStatic, "0,00");
            this.bezahltAttr = new DBAttrIntMitDB(bezahltStatic, 0);
            this.ermaessigtAttr = new DBAttrIntMitDB(ermaessigtStatic, 0);
            this.mannschaftIdAttr = new DBAttrIntMitDB(mannschaftIdStatic, 0);
            this.anmerkungAttr = new DBAttrStringMitDB(anmerkungStatic, "0,00");
            this.fehlerA1Attr = new DBAttrIntMitDB(fehlerA1Static, 0);
            this.fehlerJ1Attr = new DBAttrIntMitDB(fehlerJ1Static, 0);
            this.fehlerO1Attr = new DBAttrIntMitDB(fehlerO1Static, 0);
            this.verweigerungA1Attr = new DBAttrIntMitDB(verweigerungA1Static, 0);
            this.verweigerungJ1Attr = new DBAttrIntMitDB(verweigerungJ1Static, 0);
            this.verweigerungO1Attr = new DBAttrIntMitDB(verweigerungO1Static, 0);
            this.laufzeitA1Attr = new DBAttrStringMitDB(laufzeitA1Static, "0,00");
            this.laufzeitJ1Attr = new DBAttrStringMitDB(laufzeitJ1Static, "0,00");
            this.laufzeitO1Attr = new DBAttrStringMitDB(laufzeitO1Static, "0,00");
            this.disA1Attr = new DBAttrIntMitDB(disA1Static, 0);
            this.disJ1Attr = new DBAttrIntMitDB(disJ1Static, 0);
            this.disO1Attr = new DBAttrIntMitDB(disO1Static, 0);
            this.tagAttr = new DBAttrIntMitDB(tagStatic, 0);
        }

        /// <summary>
        /// Table name used by the instance search in sucheInDB. getThisTableName returns the same
        /// literal for the static methods, so the two must be kept equal.
        /// </summary>
        protected override String getTableName()
        {
            return "ttdisplayteilnehmer";
        }

        /// <summary>
        /// Defines the column order used when a row is copied in. Each attribute appears exactly
        /// once. tag sits between laeufig and einmessen here even though the fields are declared in
        /// a different order.
        /// </summary>
        protected override ArrayList getAttrVector()
        {
            /* Arraylist anlegen */
            ArrayList retVector = new ArrayList();

            /* Attribute in Arraylist schreiben */
            retVector.Add(this.runIdAttr);
            // The order of the following Adds is the order in which the DataTable constructor
            // copies columns.
            retVector.Add(this.wkIdAttr);
            retVector.Add(this.teamNrAttr);
            retVector.Add(this.startNrAttr);
            retVector.Add(this.startPosAttr);
            retVector.Add(this.hfVornameAttr);
            retVector.Add(this.hfNachnameAttr);
            retVector.Add(this.hundNameAttr);
            retVector.Add(this.capDiszNrAttr);
            retVector.Add(this.aLaufAttr);
            retVector.Add(this.jumpingAttr);
            retVector.Add(this.openAttr);
            retVector.Add(this.spieleAttr);
            retVector.Add(this.gruppeAttr);
            retVector.Add(this.foreignIdAttr);
            retVector.Add(this.teamIdAttr);
            retVector.Add(this.hfIdAttr);
            retVector.Add(this.hundeIdAttr);
            retVector.Add(this.laeufigAttr);
            retVector.Add(this.tagAttr);
            retVector.Add(this.einmessenAttr);
            retVector.Add(this.disziplinIdAttr);
            retVector.Add(this.classIdAttr);
            retVector.Add(this.wartendAttr);
            retVector.Add(this.gemeldetAttr);
            retVector.Add(this.gebuehrAttr);
            retVector.Add(this.bezahltAttr);
            retVector.Add(this.ermaessigtAttr);
            retVector.Add(this.mannschaftIdAttr);
            retVector.Add(this.anmerkungAttr);
            retVector.Add(this.fehlerA1Attr);
            retVector.Add(this.fehlerJ1Attr);
            retVector.Add(this.fehlerO1Attr);
            retVector.Add(this.verweigerungA1Attr);
            retVector.Add(this.verweigerungJ1Attr);
            retVector.Add(this.verweigerungO1Attr);
            retVector.Add(this.laufzeitA1Attr);
            retVector.Add(this.laufzeitJ1Attr);
            retVector.Add(this.laufzeitO1Attr);
            retVector.Add(this.disA1Attr);
            retVector.Add(this.disJ1Attr);
            retVector.Add(this.disO1Attr);

            return retVector;
        }

        /// <summary>
        /// Static twin of getTableName for the static methods, which have no instance to call the
        /// override on.
        /// </summary>
        private static String getThisTableName() 
        {
            return "ttdisplayteilnehmer";
        }
        
        /// <summary>
        /// The getters return the attribute objects themselves and not copies of their values, so
        /// callers change this instance through them.
        /// </summary>
        public DBAttrInt getRunIdAttr() {
            return this.runIdAttr;
        }

        public DBAttrInt getWkIdAttr() {
            return this.wkIdAttr;
        }

        public DBAttrIntMitDB getTeamNrAttr() {
            return this.teamNrAttr;
        }

        public DBAttrIntMitDB getStartNrAttr() {
            return this.startNrAttr;
        }

        public DBAttrIntMitDB getStartPosAttr() {
            return this.startPosAttr;
        }

        public DBAttrStringMitDB getHfVornameAttr() {
            return this.hfVornameAttr;
        }

        public DBAttrStringMitDB getHfNachnameAttr() {
            return this.hfNachnameAttr;
        }

        public DBAttrStringMitDB getHundNameAttr() {
            return this.hundNameAttr;
        }

        public DBAttrStringMitDB getCapDiszNrAttr() {
            return this.capDiszNrAttr;
        }

        public DBAttrStringMitDB getALaufAttr() {
            return this.aLaufAttr;
        }

        public DBAttrStringMitDB getJumpingAttr() {
            return this.jumpingAttr;
        }

        public DBAttrStringMitDB getOpenAttr() {
            return this.openAttr;
        }

        public DBAttrStringMitDB getSpieleAttr() {
            return this.spieleAttr;
        }

        public DBAttrStringMitDB getGruppeAttr() {
            return this.gruppeAttr;
        }

        public DBAttrIntMitDB getForeignIdAttr() {
            return this.foreignIdAttr;
        }

        public DBAttrIntMitDB getTeamIdAttr() {
            return this.teamIdAttr;
        }

        public DBAttrIntMitDB getHfIdAttr() {
            return this.hfIdAttr;
        }

        public DBAttrIntMitDB getHundeIdAttr() {
            return this.hundeIdAttr;
        }

        public DBAttrIntMitDB getLaeufigAttr() {
            return this.laeufigAttr;
        }

        public DBAttrIntMitDB getEinmessenAttr() {
            return this.einmessenAttr;
        }

        public DBAttrIntMitDB getTagAttr() {
            return this.tagAttr;
        }

        /// <summary>
        /// Returns the attribute for the ClassId column.
        /// </summary>
        public DBAttrIntMitDB getKlassenIdAttr() {
            return this.classIdAttr;
        }

        public DBAttrIntMitDB getWartendAttr() {
            return this.wartendAttr;
        }

        public DBAttrIntMitDB getGemeldetAttr() {
            return this.gemeldetAttr;
        }

        /// <summary>
        /// Returns the attribute for the gebuehr column. It is a string attribute whose default is
        /// "0,00" with a comma decimal separator.
        /// </summary>
        public DBAttrStringMitDB getStartgebuehrAttr() {
            return this.gebuehrAttr;
        }

        public DBAttrIntMitDB getBezahltAttr() {
            return this.bezahltAttr;
        }

        public DBAttrIntMitDB getErmaessigtAttr() {
            return this.ermaessigtAttr;
        }

        public DBAttrIntMitDB getMannschaftIdAttr() {
            return this.mannschaftIdAttr;
        }

        public DBAttrStringMitDB getAnmerkungAttr() {
            return this.anmerkungAttr;
        }

        public DBAttrIntMitDB getFehlerA1Attr() {
            return this.fehlerA1Attr;
        }
        
        public DBAttrIntMitDB getFehlerJ1Attr() {
            return this.fehlerJ1Attr;
        }
        
        public DBAttrIntMitDB getFehlerO1Attr() {
            return this.fehlerO1Attr;
        }
        
        public DBAttrIntMitDB getVerweigerungA1Attr() {
            return this.verweigerungA1Attr;
        }
        
        public DBAttrIntMitDB getVerweigerungJ1Attr() {
            return this.verweigerungJ1Attr;
        }
        
        public DBAttrIntMitDB getVerweigerungO1Attr() {
            return this.verweigerungO1Attr;
        }
        
        public DBAttrStringMitDB getLaufzeitA1Attr() {
            return this.laufzeitA1Attr;
        }
        
        public DBAttrStringMitDB getLaufzeitJ1Attr() {
            return this.laufzeitJ1Attr;
        }
        
        public DBAttrStringMitDB getLaufzeitO1Attr() {
            return this.laufzeitO1Attr;
        }
        
        public DBAttrIntMitDB getDisA1Attr() {
            return this.disA1Attr;
        }
        
        public DBAttrIntMitDB getDisJ1Attr() {
            return this.disJ1Attr;
        }
        
        public DBAttrIntMitDB getDisO1Attr() {
            return this.disO1Attr;
        }
        
        /// <summary>
        /// Only changes the object's status through the base class. No delete statement is run
        /// here.
        /// </summary>
        public void loeschen()
        {
            this.statusLoeschen();
        }

        /**
         * Suche die Einträge der Klasse in der Datenbank.
         * 
         * @param DBConnect-Objekt
         * @param
         *            Vektor mit allen Suchparametern
         * @return Vektor mit Exemplaren der Klasse oder einer Ableitung.
         */
        public override ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter)
        {
            /* Hochreichen der Suche in Oberklasse */
            DataTable suchErgebnis = sucheInDB(dbCon, suchparameter, "", this.getTableName());
            // Builds one object per result row through the DataTable constructor, passing that
            // row's index.
            ArrayList retValue = new ArrayList();
            foreach (DataRow row in suchErgebnis.Rows) {
                // Rows whose id is not positive are skipped. For example, ids 5, 0 and 9 give two
                // objects. Convert.ToInt32 throws on DBNull, so the id column must be filled.
                if (Convert.ToInt32(row[runIdStatic.getName()]) > 0) {
                    retValue.Add(new TeilnehmerDisplay(dbCon, suchErgebnis, suchErgebnis.Rows.IndexOf(row)));
                }
            }
            rsClose(suchErgebnis);
            return retValue;
        }

        /// <summary>
        /// Counts the rows whose CapDisziplinen matches the pattern dszCodiert under SQL LIKE. The
        /// class and tournament filters are added only when their ids are positive. Passing classId
        /// 0 and wkId 0 counts matches across all classes and tournaments.
        /// </summary>
        public static int getCountByDisziplinAndKlasse(DBConnect dbCon, String dszCodiert, int classId, int wkId)
        {
            ArrayList suchparameter = new ArrayList();
            // dszCodiert is used as a LIKE pattern, so "_" and "%" inside it act as wildcards and
            // are not matched literally.
            DBAttrString capAttr = new DBAttrString(capDiszNrStatic, dszCodiert);
            capAttr.setVergleichsOperator(DBAttrBasis.LIKE);
            suchparameter.Add(capAttr);
            if (classId > 0) {
                suchparameter.Add(new DBAttrInt(classIdStatic, classId));
            }
            if (wkId > 0) {
                suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            }
            // The order clause is a single space, so the rows come back unsorted.
            DataTable rs = sucheInDB(dbCon, suchparameter, " ", TeilnehmerDisplay.getThisTableName());
            rsClose(rs);
            return rs.Rows.Count;
        }

        /// <summary>
        /// Counts the groups of registered participants (gemeldet=1) of tournament wkId whose
        /// teamnr appears among the teamid values in ttdisplayresults for that day. classsort and
        /// disziplinsort narrow the subquery only when they are positive. The outer query is
        /// grouped by the caller's groupBy expression, so the result is the number of distinct
        /// groupBy values. With groupBy "teamnr" that is the number of teams.
        /// </summary>
        public static int getCountByDisziplinKlasseAndDay(DBConnect dbCon, int classsort, int disziplinsort, String groupBy, int tag, int wkId)
        {
            // A negative tournament id or a day below 1 returns 0 without querying. wkId 0 is
            // still queried.
            if (wkId < 0 || tag < 1)
            {
                return 0;
            }
            // The subquery's opening parenthesis is closed only at the line that adds GROUP BY
            // teamid, so the optional filters in between all apply to ttdisplayresults.
            string sql = "select teamnr from ttdisplayteilnehmer where gemeldet=1" + " AND wkid=" + wkId +" AND teamnr IN " +
                "(SELECT teamid from ttdisplayresults where tag=" + tag + " AND turnierid=" + wkId +" ";
            if (classsort > 0)
            { 
                sql += "AND classsort=" + classsort + " ";
            }
            if (disziplinsort > 0) 
            {
                sql += "AND disziplinsort=" + disziplinsort + " ";
            }
            // groupBy is inserted verbatim and must be a valid column expression of
            // ttdisplayteilnehmer.
            sql += "GROUP BY teamid) GROUP BY " + groupBy;
            DataTable rs = executeQuery(dbCon, sql, 1000);
            rsClose(rs);
            return rs.Rows.Count;
        }

        /// <summary>
        /// Same count as getCountByDisziplinKlasseAndDay, with an added ermaessigt filter and no
        /// class filter. There is no early return, so a tag or wkId of 0 is sent to the database as
        /// it stands.
        /// </summary>
        public static int getCountForGebuehren(DBConnect dbCon, int ermaessigt, int disziplinsort, String groupBy, int tag, int wkId)
        {
            // ermaessigt is always compared, so 0 and 1 select the two groups separately and no
            // value counts both.
            string sql = "select teamnr from ttdisplayteilnehmer where gemeldet=1" + " AND wkid=" + wkId + " " +
                "AND ermaessigt=" + ermaessigt + " AND teamnr IN " +
                "(SELECT teamid from ttdisplayresults where tag=" + tag + " AND turnierid=" + wkId + " ";
            if (disziplinsort > 0) 
            {
                sql += "AND disziplinsort=" + disziplinsort + " ";
            }
            sql += "GROUP BY teamid) GROUP BY " + groupBy;
            DataTable rs = executeQuery(dbCon, sql, 1000);
            rsClose(rs);
            return rs.Rows.Count;
        }

        /// <summary>
        /// Like getCountForGebuehren with an added bezahlt filter. For example, bezahlt 1 and
        /// ermaessigt 0 counts the paid, non-reduced groups of that day.
        /// </summary>
        public static int getCountForGebuehrenBezahlt(DBConnect dbCon, int bezahlt, int ermaessigt, int disziplinsort, String groupBy, int tag, int wkId)
        {
            string sql = "select teamnr from ttdisplayteilnehmer where gemeldet=1" + " AND wkid=" + wkId + " " +
                "AND bezahlt=" + bezahlt + " AND ermaessigt=" + ermaessigt + " AND teamnr IN " +
                "(SELECT teamid from ttdisplayresults where tag=" + tag + " AND turnierid=" + wkId + " ";
            if (disziplinsort > 0)
            {
                sql += "AND disziplinsort=" + disziplinsort + " ";
            }
            sql += "GROUP BY teamid) GROUP BY " + groupBy;
            DataTable rs = executeQuery(dbCon, sql, 1000);
            rsClose(rs);
            return rs.Rows.Count;
        }

        /// <summary>
        /// Returns the highest team number plus one among participants of tournament wkId with
        /// startnr below 1000. Returns 9999 for a tournament id below 1 and -1 when no such
        /// participant exists.
        /// </summary>
        public static int getNextFreeTeamNr(DBConnect dbCon, int wkId)
        {
            if (wkId < 1)
            {
                return 9999;
            }
            DataTable rs = new DataTable();
            // Sorting by teamnr descending puts the highest team number in the first row. Example:
            // teamnr 12, 7 and 3 give 13.
            String sql = "select teamnr from ttdisplayteilnehmer" + " where startnr < 1000" + " AND wkid=" + wkId + " ORDER BY teamnr desc";
            rs = executeQuery(dbCon, sql, 1);
            // With no rows the method returns -1 here. The later null check on firstrow covers the
            // same case.
            if (rs.Rows.Count < 1)
            {
                return -1;
            }
            rsClose(rs);
            DataRow firstrow;
            if (rs.Rows.Count > 0)
            {
                firstrow = rs.Rows[0];
            }
            else
            {
                firstrow = null;
            }
            int teamSort;
            if (firstrow != null)
            {
                // The value is parsed with Convert.ToInt16, so the stored team number has to fit a
                // 16-bit signed integer.
                teamSort = Convert.ToInt16(firstrow[teamNrStatic.getName()].ToString()) + 1;
            }
            else
            {
                teamSort = -1;
            }
            return teamSort;
        }
        
        /// <summary>
        /// Finds a start number for a new participant of tournament wkId. Unregistered participants
        /// (gemeldet 0) use the range from 10000 up, registered ones the range below 10000. The
        /// start value is the highest matching start number plus one. The method then looks for a
        /// number not used anywhere in the tournament, first downward and then upward from there.
        /// It returns 9999 for a tournament id below 1 and -1 when nothing matches at all.
        /// </summary>
        public static int getNextFreeStartNr(DBConnect dbCon, int gemeldet, int classId, int disziplinId, int wkId)
        {
            if (wkId < 1) {
                return 9999;
            }

            DataTable rs = new DataTable();
            // Only startnr is selected. The later GROUP BY teamnr keeps one row per team.
            String sql = "select startnr" +
                    " from ttdisplayteilnehmer" +
                    " where gemeldet=" + gemeldet + " AND wkid=" + wkId + " ";
            // gemeldet 0 searches the range from 10000 up. Any other value searches below 10000,
            // limited to teams that appear in ttdisplayresults for this tournament.
            if (gemeldet==0) {
            	sql += "AND startnr >= " + 10000 + " ";
            } else {
            	// For registered participants a subquery on ttdisplayresults is opened here and
            	// left open, so the discipline and class filters below land inside it and filter
            	// the results table rather than the participant table.
            	sql += "AND startnr < " + 10000 + 
            		" AND teamnr in (SELECT teamid from ttdisplayresults " +
            			"where turnierid=" + wkId + " ";
            }
            // The disziplinid and classid filters are added only when their ids are positive. For
            // gemeldet 0 they filter ttdisplayteilnehmer directly.
            if (disziplinId > 0) {
                sql += "AND disziplinid=" + disziplinId + " ";
            }
            if (classId > 0) {
                sql += "AND classid=" + classId + " ";
            }
            // Closes the subquery opened above, which only exists when gemeldet is greater than 0.
            String addBracket="";
            if (gemeldet>0) {
            	addBracket=") ";
            }
            // Descending order puts the highest start number in the first row.
            sql += addBracket + "GROUP BY teamnr ORDER BY startnr desc";
            rs = executeQuery(dbCon, sql, 1);
            rsClose(rs);
            DataRow firstrow;
            if (rs.Rows.Count > 0) {
                firstrow = rs.Rows[0];
            } else {
                firstrow = null;
            }
            // -1 means no participant matched the filters. It selects the fallback query in the
            // else branch further down.
            int startSort = -1;
            if (firstrow != null) {
                // Parsed with Convert.ToInt16, so start numbers in the 10000 range still fit.
                // Example: highest 10003 gives 10004.
                startSort = Convert.ToInt16(firstrow[startNrStatic.getName()].ToString()) + 1; 
            }
            // freeStartSort is the candidate number that the gap search below may replace.
            int freeStartSort = startSort;
            if (startSort > -1) {
                bool reverseRun = false;

                // alle Startnummern in einer HashMap ablegen
                Hashtable ht = new Hashtable();
                // The set of used numbers covers every participant of the tournament, whatever
                // their class, discipline or registration status. A candidate taken by anyone in
                // the tournament counts as used.
                DataTable TnList = getAllTeilnehmerByWkId(dbCon, "startnr asc", wkId);
                foreach (DataRow tnDisp in TnList.Rows) {
                    int snr;
                	snr=Convert.ToInt32(tnDisp[startNrStatic.getName()].ToString());
                    if (! ht.ContainsKey(snr)) {
                        ht.Add(snr, snr);
                    }
                }
                // Downward pass: starting at the candidate itself, the first number not in the set
                // is taken. Example: filtered maximum 7 gives candidate 8. If 8 is unused it is
                // returned. If 8 belongs to another class and 5 is the highest unused number below
                // it, 5 is returned.
                int j=freeStartSort;
                if (freeStartSort > 0) {
                    do {
                        // reverseRun records that the downward pass found a number, so the upward
                        // pass is skipped.
                        if (! ht.ContainsKey(j)) {
                            reverseRun=true;
                            freeStartSort = j;
                            break;
                        }
                    	j=j-1;  //gehe nach unten
                    } while (j > 0);
                }
                // Upward pass: runs only if the downward pass found nothing and the candidate is
                // smaller than the number of participants in the tournament. It checks numbers
                // from the candidate up to one below that participant count. If this pass finds
                // nothing either, the candidate is returned unchanged.
                if ((! reverseRun)) {
                    j=freeStartSort;
                    // The bound is a row count, not a start number. For candidates in the 10000
                    // range it is usually smaller than the candidate, so this pass does not run.
                    if (startSort < TnList.Rows.Count) {
                        do {
                            if (! ht.ContainsKey(j)) {
                                freeStartSort = j;
                                break;
                            }
                            j=j+1;
                        } while (j < TnList.Rows.Count);
                    }
                }
                // die erste not in der list ist zurückgeben
            } else {
                // Fallback when the filtered query found nothing. The same range query is repeated
                // without the class, discipline and ttdisplayresults filters, and its highest
                // start number plus one is returned, or -1 if the range is empty.
                sql = "select startnr" +
                        " from ttdisplayteilnehmer" +
                        " where gemeldet=" + gemeldet + " AND wkid=" + wkId + " ";
                if (gemeldet == 0) {
                    sql += "AND startnr >= " + 10000 + " ";
                } else {
                    sql += "AND startnr < " + 10000 + " ";
                }
                sql += "GROUP BY teamnr ORDER BY startnr desc";
                rs = executeQuery(dbCon, sql, 1);
                DataRow firstrow2;
                if (rs.Rows.Count > 0) {
                    firstrow2 = rs.Rows[0];
                } else {
                    firstrow2 = null;
                }
                int startSort2;
                if (firstrow2 != null) {
                    startSort2 = Convert.ToInt16(firstrow2[startNrStatic.getName()].ToString()) + 1;
                } else {
                    startSort2 = -1;
                }
                // The fallback result is returned without the gap search.
                freeStartSort = startSort2;   
            }
            return freeStartSort;
        }

        /// <summary>
        /// Deletes every participant row of tournament wkId in one statement, without the object
        /// status mechanism.
        /// </summary>
        public static void deleteAllTeilnehmerByTurnierId(DBConnect dbCon, int wkId)
        {
            string sql = "delete from ttdisplayteilnehmer where wkid=" + wkId;
            executeDelete(dbCon, sql);
        }

        /// <summary>
        /// Lists the participants of tournament wkId marked for measuring in (einmessen=1). A day
        /// above 0 limits the list to registered participants whose team appears in
        /// ttdisplayresults for that day, one row per teamnr. A day of 0 or less returns every
        /// einmessen participant of the tournament, registered or not. A negative tournament id
        /// returns null.
        /// </summary>
        public static DataTable getTeilnehmerToMeasureIn(DBConnect dbCon, int tag, int wkId)
        {
            if (wkId < 0) {
                return null;
            }
            String sql;
            ArrayList suchparameter;
            DataTable rs;
            // The subquery's GROUP BY teamid and the outer GROUP BY teamnr each reduce the rows to
            // one per team.
            if (tag > 0) {
                sql = "select * from ttdisplayteilnehmer where gemeldet=1" +
                " AND wkid=" + wkId + " ";
                sql = sql + "AND einmessen=1 AND teamnr IN ";
                sql = sql	+ "(SELECT teamid from ttdisplayresults where tag=" + tag +
                			" AND turnierid=" + wkId + " ";
                sql = sql + "GROUP BY teamid) GROUP BY teamnr";
                rs = executeQuery(dbCon, sql, 1000);
            } else {
                // Without a day only the tournament and einmessen filters apply, and the rows come
                // back unsorted.
                suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
                suchparameter.Add(new DBAttrInt(einmessenStatic, 1));
                rs = sucheInDB(dbCon, suchparameter, " ", TeilnehmerDisplay.getThisTableName());
            }
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Returns every participant row with wkid at least 0, across all tournaments.
        /// </summary>
        public static DataTable getFullTeilnehmerList(DBConnect dbCon)
        {
            ArrayList suchparameter = new ArrayList();
            DBAttrInt wkidAttr = new DBAttrInt(wkIdStatic, 0);
            // The value 0 combined with the greater-or-equal operator matches every non-negative
            // wkid.
            wkidAttr.setVergleichsOperator(DBAttrBasis.GROESSERGLEICH);
            suchparameter.Add(wkidAttr);
            DataTable rs = sucheInDB(dbCon, suchparameter, " ", TeilnehmerDisplay.getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Lists participants filtered by discipline id, class id and tournament, each filter added
        /// only when its id is positive.
        /// </summary>
        public static DataTable getTeilnehmerListeByDisziplinAndClassId(DBConnect dbCon, String orderBy,
            int disziplinId, int classId, int turnierId)
        {
            ArrayList suchparameter = new ArrayList();
            if (disziplinId > 0) suchparameter.Add(new DBAttrInt(disziplinIdStatic, disziplinId));
            if (classId > 0) suchparameter.Add(new DBAttrInt(classIdStatic, classId));
            if (turnierId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, turnierId));
            // orderBy follows ORDER BY verbatim, so it must be a non-empty column list. An empty
            // string leaves ORDER BY with nothing after it.
            DataTable rs = sucheInDB(dbCon, suchparameter, " ORDER BY " + orderBy + " ", getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Joins ttdisplayresults with the registered participants of tournament wkId on teamid.
        /// One or two discipline sorts, a class sort and a day narrow the rows. tag 0 means all
        /// days, and a positive tag limits the rows to that day. A negative tag skips the join and
        /// returns the einmessen participants of the tournament instead.
        /// </summary>
        public static DataTable getTeilnehmerListeByDisziplinClassAtDay(DBConnect dbCon, int dszsort1, int dszsort2, int classsort, int tag, int wkId)
        {
            String sql;
            DataTable rs;
            // The tournament id is applied to both tables so that results and participants come
            // from the same tournament.
            if (tag >= 0) { // 0: alle Tage
                sql = "SELECT * from ttdisplayresults, ttdisplayteilnehmer where ttdisplayresults.turnierid=" + wkId + " ";
                sql += "AND ttdisplayresults.teamid = ttdisplayteilnehmer.teamid AND ttdisplayteilnehmer.gemeldet=1 AND ttdisplayteilnehmer.wkid=" + wkId + " ";
                // dszsort2 counts only when dszsort1 is positive. Example: 1 and 3 give "AND
                // (ttdisplayresults.disziplinsort=1 OR ttdisplayresults.disziplinsort=3)". 1 and 0
                // give "(… =1 )".
                if (dszsort1 > 0) {
                    sql += "AND (ttdisplayresults.disziplinsort=" + dszsort1 + " ";
                    if (dszsort2 > 0) {
                        sql+="OR ttdisplayresults.disziplinsort=" + dszsort2 + ") ";
                    } else {
                        sql += ") ";
                    }
                }
                if (classsort > 0) {
                    sql += "AND ttdisplayresults.classsort=" + classsort + " ";
                }
                if (tag > 0) sql += "AND ttdisplayresults.tag=" + tag + " ";
                sql += "ORDER BY ttdisplayresults.tag, ";
                // With two disciplines, disziplinsort is left out of the ordering, so both
                // disciplines are merged by day, class and start position. With one discipline the
                // rows are also grouped by disziplinsort.
                if (dszsort2 > 0) {
                    sql += "ttdisplayresults.classsort, ttdisplayresults.startpos";
                } else {
                    sql += "ttdisplayresults.disziplinsort, ttdisplayresults.classsort, ttdisplayresults.startpos";
                }
                rs = executeQuery(dbCon, sql, 1000);
            } else {
                ArrayList suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
                suchparameter.Add(new DBAttrInt(einmessenStatic, 1));
                rs = sucheInDB(dbCon, suchparameter, " ", TeilnehmerDisplay.getThisTableName());
            }
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Single-discipline variant of the overload above, with the same join, filters and
        /// negative-tag fallback. It always orders by day, discipline, class and start position.
        /// </summary>
        public static DataTable getTeilnehmerListeByDisziplinClassAtDay(DBConnect dbCon, int disziplinsort, int classsort, int tag, int wkId)
        {
            String sql;
            DataTable rs;
            if (tag >= 0) { // 0: alle Tage
                // The participant side must be registered. gemeldet>0 here and gemeldet=1 on the
                // next line together leave only the value 1.
                sql  = "select * from ttdisplayresults, ttdisplayteilnehmer where ttdisplayteilnehmer.gemeldet>0 AND ttdisplayresults.turnierid=" + wkId + " ";
                sql += "AND ttdisplayresults.teamid = ttdisplayteilnehmer.teamid AND ttdisplayteilnehmer.gemeldet=1 AND ttdisplayteilnehmer.wkid=" + wkId + " ";
                if (disziplinsort > 0) {
                    sql += "AND ttdisplayresults.disziplinsort=" + disziplinsort + " ";
                }
                if (classsort > 0) {
                    sql += "AND ttdisplayresults.classsort=" + classsort + " ";
                }
                if (tag > 0) sql += "AND ttdisplayresults.tag=" + tag + " ";
                sql += "ORDER BY ttdisplayresults.tag, ttdisplayresults.disziplinsort, ttdisplayresults.classsort, ttdisplayresults.startpos";
                rs = executeQuery(dbCon, sql, 1000);
            } else {
                ArrayList suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
                suchparameter.Add(new DBAttrInt(einmessenStatic, 1));
                rs = sucheInDB(dbCon, suchparameter, " ", TeilnehmerDisplay.getThisTableName());
            }
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Returns the whole participant rows, not only the discipline columns, for team number
        /// teamNr in tournament turnierId. Each filter is added only when its value is positive.
        /// </summary>
        public static DataTable getAllDisziplinenFromTeilnehmer(DBConnect dbCon, int teamNr, int turnierId)
        {
            ArrayList suchparameter = new ArrayList();
            if (teamNr > 0) suchparameter.Add(new DBAttrInt(teamNrStatic, teamNr));
            if (turnierId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, turnierId));
            DataTable rs = sucheInDB(dbCon, suchparameter, " ", TeilnehmerDisplay.getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Lists participants whose A_Lauf column equals disziplin and whose Gruppe equals klasse.
        /// An empty string skips that filter. The strings must not be null, because Equals is
        /// called on them. The three methods after this one do the same for the Jumping, Open and
        /// Spiele columns.
        /// </summary>
        public static DataTable getAllALaufTeilnehmerByGruppe(DBConnect dbCon, String disziplin, String klasse, String orderBy, int wkId)
        {
            ArrayList suchparameter = new ArrayList();
            if (wkId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            if (!disziplin.Equals("")) suchparameter.Add(new DBAttrString(aLaufStatic, disziplin));
            if (!klasse.Equals("")) suchparameter.Add(new DBAttrString(gruppeStatic, klasse));
            DataTable rs = sucheInDB(dbCon, suchparameter, " ORDER BY " + orderBy + " ", getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Same as the A_Lauf variant, filtering on the Jumping column.
        /// </summary>
        public static DataTable getAllJumpingTeilnehmerByGruppe(DBConnect dbCon, String disziplin, String klasse, String orderBy, int wkId)
        {
            ArrayList suchparameter = new ArrayList();
            if (wkId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            if (!disziplin.Equals("")) suchparameter.Add(new DBAttrString(jumpingStatic, disziplin));
            if (!klasse.Equals("")) suchparameter.Add(new DBAttrString(gruppeStatic, klasse));
            DataTable rs = sucheInDB(dbCon, suchparameter, " ORDER BY " + orderBy + " ", getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Same as the A_Lauf variant, filtering on the Open column.
        /// </summary>
        public static DataTable getAllOpenTeilnehmerByGruppe(DBConnect dbCon, String disziplin, String klasse, String orderBy, int wkId)
        {
            ArrayList suchparameter = new ArrayList();
            if (wkId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            if (!disziplin.Equals("")) suchparameter.Add(new DBAttrString(openStatic, disziplin));
            if (!klasse.Equals("")) suchparameter.Add(new DBAttrString(gruppeStatic, klasse));
            DataTable rs = sucheInDB(dbCon, suchparameter, " ORDER BY " + orderBy + " ", getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Same as the A_Lauf variant, filtering on the Spiele column.
        /// </summary>
        public static DataTable getAllSpieleTeilnehmerByGruppe(
                DBConnect dbCon,
                String disziplin, String klasse,
                String orderBy,
                int wkId) 
        {
            ArrayList suchparameter = new ArrayList();
            if (wkId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            if (!disziplin.Equals("")) suchparameter.Add(new DBAttrString(spieleStatic, disziplin));
            if (!klasse.Equals("")) suchparameter.Add(new DBAttrString(gruppeStatic, klasse));
            DataTable rs = sucheInDB(dbCon, suchparameter, " ORDER BY " + orderBy + " ", getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// All participants of tournament wkId, sorted by orderBy. getNextFreeStartNr calls it with
        /// "startnr asc". A wkId of 0 or less adds no filter.
        /// </summary>
        public static DataTable getAllTeilnehmerByWkId(DBConnect dbCon, String orderBy, int wkId)
        {
            ArrayList suchparameter = new ArrayList();
            if (wkId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            DataTable rs = sucheInDB(dbCon, suchparameter, " ORDER BY " + orderBy + " ", getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Raw list of tournament turnierId, optionally limited by registration status and by one
        /// position in the CapDisziplinen string. The gemeldet filter applies only when gemeldet is
        /// -1 or more, so -1 turns it off. A negative tournament id returns null.
        /// </summary>
        public static DataTable getTeilnehmerListView(DBConnect dbCon, int dszNr, String orderStr, int gemeldet, int turnierId)
        {
            if (turnierId < 0) {
                return null;
            }
            String gemStr;
            // gemStr is written before the wkid condition and therefore ends in " AND ".
            if (gemeldet > -1) {
                gemStr = "gemeldet=" + gemeldet + " AND ";
            } else {
                gemStr = "";
            }
            // The underscores are single-character wildcards in SQL LIKE. One position, dszNr, is
            // replaced with "1", so the pattern matches strings with '1' at that index. Example:
            // dszNr 3 gives "___1" followed by underscores. dszNr must lie within the string's
            // length, or Substring throws ArgumentOutOfRangeException.
            String dszFilter = "_______________";
            // The pattern is built even when dszNr is 0, but it is used only when dszNr is above
            // 0.
            dszFilter = dszFilter.Substring(0, dszNr) + "1" + dszFilter.Substring(dszNr + 1);
            String dszStr;
            // The second LIKE matches the same pattern shifted by a leading ';'.
            if (dszNr > 0) {
                dszStr = " and ((CapDisziplinen like '" + dszFilter + "%')" +
                        " OR (CapDisziplinen like ';" + dszFilter + "%'))";
            } else {
                dszStr = "";
            }
            // orderStr is inserted verbatim after ORDER BY and has to be non-empty.
            String sql = "select * from ttdisplayteilnehmer " +
                    "where " + gemStr +
                    "(wkid = " + turnierId + ")" + dszStr +
                    " ORDER BY " + orderStr;
            DataTable rs = executeQuery(dbCon, sql, 1000);
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Participants of tournament wkId with the given gemeldet value. Both filters are always
        /// applied, so wkId 0 matches only rows whose wkid is 0. An empty orderStr leaves the rows
        /// unsorted.
        /// </summary>
        public static DataTable getGemeldeteTeilnehmerByTurnierId(
                DBConnect dbCon,
                String orderStr,
                int gemeldet,
                int wkId)
        {
            ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            suchparameter.Add(new DBAttrInt(gemeldetStatic, gemeldet));
            String orderBy;
            // A single space is passed instead of an empty ORDER BY, so no sort clause is
            // produced.
            if (orderStr.Equals("")) {
                orderBy = " ";
            } else {
                orderBy = " ORDER BY " + orderStr + " ";
            }
            DataTable rs = sucheInDB(dbCon, suchparameter, orderBy, getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Participants belonging to team (Mannschaft) mannschaftId in tournament wkId. Each filter
        /// is added only when positive.
        /// </summary>
        public static DataTable getTeilnehmerByMannschaftsId(DBConnect dbCon, int mannschaftId, int wkId)
        {
            ArrayList suchparameter = new ArrayList();
            if (mannschaftId > 0) suchparameter.Add(new DBAttrInt(mannschaftIdStatic, mannschaftId));
            if (wkId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            DataTable rs = sucheInDB(dbCon, suchparameter, " ", getThisTableName());
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Finds registered participants of tournament wkId whose handler surname starts with the
        /// first word of hfName, optionally on one day, with one row per team ordered by surname.
        /// tag 0 or less searches all days.
        /// </summary>
        public static DataTable getTeilnehmerByHfNameDayAndTurnierId(DBConnect dbCon, String hfName, int tag, int wkId)
        {

            String sql;

            // Keeps the text before the first space. Example: "Meier Hans" becomes "Meier". A name
            // without a space stays as it is.
            String hfNachname = Regex.Replace(hfName, "([^ ]+) .*$", "$1");
            
            sql = "SELECT * from ttdisplayresults, ttdisplayteilnehmer where ttdisplayresults.turnierid=" + wkId + " ";
            sql += "AND ttdisplayresults.teamid = ttdisplayteilnehmer.teamid AND ttdisplayteilnehmer.gemeldet=1 AND ttdisplayteilnehmer.wkid=" + wkId + " ";
            // Single quotes are doubled so that a name such as O'Neil stays inside the SQL string
            // literal. The trailing % makes this a prefix match.
            sql += "AND ttdisplayteilnehmer.hfnachname like '" + hfNachname.Replace("'", "''") + "%' ";
            if (tag > 0) {
                sql += "AND ttdisplayresults.tag=" + tag + " ";
            }
            // Grouping by teamid keeps one row per team even when it has results on several days
            // or in several disciplines.
            sql += "GROUP BY ttdisplayresults.teamid ORDER BY ttdisplayteilnehmer.hfnachname";
            DataTable rs = executeQuery(dbCon, sql, 1000);
            rsClose(rs);
            return rs;
        }

        /// <summary>
        /// Returns the participant with this foreign id in tournament wkId, or null if either id is
        /// below 1 or nothing matches.
        /// </summary>
        public static TeilnehmerDisplay getTeilnehmerByForeignerId(DBConnect dbCon, int foreignId, int wkId)
        {
            if (foreignId < 1 || wkId < 1)
            {
                return null;
            }
            ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(foreignIdStatic, foreignId));
            suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            DataTable suchErgTJ = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
            TeilnehmerDisplay tj = null;
            // The loop runs once per matching row but always builds from row 0 through the
            // two-argument constructor. With several matches the result is the first row, and with
            // none tj stays null. All the single-object lookups below use this same pattern.
            foreach (DataRow row in suchErgTJ.Rows)
            {   
                tj = new TeilnehmerDisplay(dbCon, suchErgTJ);
                rsClose(suchErgTJ);
            }
            rsClose(suchErgTJ);
            return tj;
        }
        
        /// <summary>
        /// Returns the participant with teamId in tournament wkId, built from the first matching
        /// row. Returns null if either id is below 1 or nothing matches.
        /// </summary>
        public static TeilnehmerDisplay getTeilnehmerByTeamId(DBConnect dbCon, int teamId, int wkId)
        {
            if (teamId < 1 || wkId < 1)
            {
                return null;
            }
            ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(teamIdStatic, teamId));
            suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            DataTable suchErgTJ = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
            TeilnehmerDisplay tj = null;

            foreach (DataRow row in suchErgTJ.Rows)
            {   
                tj = new TeilnehmerDisplay(dbCon, suchErgTJ);
                rsClose(suchErgTJ);
            }
            rsClose(suchErgTJ);
            return tj;
        }

		/// <summary>
		/// Returns the participant with team number teamNr in tournament wkId, or null. Note that
		/// teamNr (column TeamNr) is a different column from teamId.
		/// </summary>
		public static TeilnehmerDisplay getTeilnehmerByTeamNr(DBConnect dbCon, int teamNr, int wkId)
        {
            if (teamNr < 1 || wkId < 1)
            {
                return null;
            }
            ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(teamNrStatic, teamNr));
            suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            DataTable suchErgTJ = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
            TeilnehmerDisplay tj = null;

            foreach (DataRow row in suchErgTJ.Rows)
            {   
                tj = new TeilnehmerDisplay(dbCon, suchErgTJ);
                rsClose(suchErgTJ);
            }
            rsClose(suchErgTJ);
            return tj;
        }

        /// <summary>
        /// Returns the first participant with start number startNo in tournament wkId, or null.
        /// With startNo or wkId of 0 or less that filter is dropped, and any participant may match.
        /// </summary>
        public static TeilnehmerDisplay getTeilnehmerByStartnummer(
                DBConnect dbCon,
                int startNo,
                int wkId) {
            ArrayList suchparameter = new ArrayList();
            // There is no early return, so with both values 0 or less the search runs with no
            // filters at all.
            if (startNo > 0) suchparameter.Add(new DBAttrInt(startNrStatic, startNo));
            if (wkId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            DataTable suchErgTJ = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
            TeilnehmerDisplay tj = null;
            foreach (DataRow row in suchErgTJ.Rows)
            {   
                tj = new TeilnehmerDisplay(dbCon, suchErgTJ);
                rsClose(suchErgTJ);
            }
            rsClose(suchErgTJ);
            return tj;
        }
        
        /// <summary>
        /// Returns the participant with exactly this gemeldet value, start number and tournament,
        /// or null. All three filters are always applied.
        /// </summary>
        public static TeilnehmerDisplay getGemeldetenTeilnehmerByStartNr(
                DBConnect dbCon,
                int startNr,
                int gemeldet,
                int wkId
                )
        {
            ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(gemeldetStatic, gemeldet));
            suchparameter.Add(new DBAttrInt(startNrStatic, startNr));
            suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            DataTable suchErgTJ = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
            TeilnehmerDisplay tj = null;
            foreach (DataRow row in suchErgTJ.Rows)
            {   
                tj = new TeilnehmerDisplay(dbCon, suchErgTJ);
                rsClose(suchErgTJ);
            }
            rsClose(suchErgTJ);
            return tj;
        }

        /// <summary>
        /// Same pattern as getTeilnehmerByStartnummer, keyed on the start position column.
        /// </summary>
        public static TeilnehmerDisplay getTeilnehmerByStartposition(
                DBConnect dbCon,
                int startPos,
                int wkId)
        {
            ArrayList suchparameter = new ArrayList();
            if (startPos > 0) suchparameter.Add(new DBAttrInt(startPosStatic, startPos));
            if (wkId > 0) suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            DataTable suchErgTJ = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
            TeilnehmerDisplay tj = null;
            foreach (DataRow row in suchErgTJ.Rows)
            {   
                tj = new TeilnehmerDisplay(dbCon, suchErgTJ);
                rsClose(suchErgTJ);
            }
            rsClose(suchErgTJ);
            return tj;
        }
        
        /// <summary>
        /// Returns the participant of tournament wkId whose handler first name, surname and dog
        /// name all match exactly. Returns null when any of the three is empty or nothing matches.
        /// None of the strings may be null.
        /// </summary>
        public static TeilnehmerDisplay getTeilnehmerByNames(
                DBConnect dbCon,
                String hfVorname,
                String hfNachname,
                String hundName,
                int wkId)
        {
            // The search runs only if all three names are non-empty.
            if (!hfVorname.Equals("") &&
                    !hfNachname.Equals("") &&
                    !hundName.Equals("")) {
                ArrayList suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrString(hfVornameStatic, hfVorname));
                suchparameter.Add(new DBAttrString(hfNachnameStatic, hfNachname));
                suchparameter.Add(new DBAttrString(hundNameStatic, hundName));
                suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
                DataTable suchErg = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
                TeilnehmerDisplay tj = null;
                foreach (DataRow row in suchErg.Rows)
                {   
                    tj = new TeilnehmerDisplay(dbCon, suchErg);
                    rsClose(suchErg);
                }
                rsClose(suchErg);
                return tj;
            }
            return null;
        }
        
        /// <summary>
        /// Returns the participant of tournament wkId with this handler id and/or dog id, or null
        /// for a tournament id below 1. A non-positive handler or dog id drops that filter, so
        /// passing 0 for both returns the first participant of the tournament.
        /// </summary>
        public static TeilnehmerDisplay getTeilnehmerByHfHundAndTurnierId(DBConnect dbCon, int hfId, int hundeId, int wkId)
        {
            if (wkId < 1) {
                return null;
            }
            ArrayList suchparameter = new ArrayList();
            // Both ids are optional filters, and the tournament filter below is always added.
            if (hfId > 0) suchparameter.Add(new DBAttrInt(hfIdStatic, hfId));
            if (hundeId > 0) suchparameter.Add(new DBAttrInt(hundeIdStatic, hundeId));
            suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
            DataTable suchErgTJ = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
            TeilnehmerDisplay tj = null;
            foreach (DataRow row in suchErgTJ.Rows)
            {   
                tj = new TeilnehmerDisplay(dbCon, suchErgTJ);
                rsClose(suchErgTJ);
            }
            rsClose(suchErgTJ);
            return tj;
        }

        /// <summary>
        /// Returns the participant with this row id, or null for an id below 1 or no match.
        /// </summary>
        public static TeilnehmerDisplay getTeilnehmerById(DBConnect dbCon, int id)
        {
            if (id < 1)
            {
                return null;
            }
            ArrayList suchparameter = new ArrayList();
            suchparameter.Add(new DBAttrInt(runIdStatic, id));
            DataTable suchErgTJ = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
            TeilnehmerDisplay tj = null;
            foreach (DataRow row in suchErgTJ.Rows)
            {   
                tj = new TeilnehmerDisplay(dbCon, suchErgTJ);
                rsClose(suchErgTJ);
            }
            rsClose(suchErgTJ);
            return tj;
        }

        /// <summary>
        /// Creates an unsaved participant only if startNo is at least 0, all three names are
        /// non-empty and no row with the same start number, names and tournament exists yet. In
        /// every other case it returns null. The new object is not written to the database here.
        /// </summary>
        public static TeilnehmerDisplay getNeuenTeilnehmer(
                DBConnect dbCon,
                int startNo,
                String hfVorname,
                String hfNachname,
                String hundName,
                int wkId)
        {
            // startNo 0 is accepted here, while the lookup methods treat 0 as "no filter".
            if (startNo >= 0 &&
                    !hfVorname.Equals("") &&
                    !hfNachname.Equals("") &&
                    !hundName.Equals("")) {
                ArrayList suchparameter = new ArrayList();
                suchparameter.Add(new DBAttrInt(startNrStatic, startNo));
                suchparameter.Add(new DBAttrString(hfVornameStatic, hfVorname));
                suchparameter.Add(new DBAttrString(hfNachnameStatic, hfNachname));
                suchparameter.Add(new DBAttrString(hundNameStatic, hundName));
                suchparameter.Add(new DBAttrInt(wkIdStatic, wkId));
                DataTable suchErg = sucheInDB(dbCon, suchparameter, "", TeilnehmerDisplay.getThisTableName());
                // Any existing row with these values makes the method return null, so callers get
                // null both for invalid input and for a duplicate.
                if (suchErg.Rows.Count > 0) {
                    rsClose(suchErg);
                    return null;
                }
                rsClose(suchErg);
                // The new object gets startnr and startpos equal to startNo and is marked as new.
                return new TeilnehmerDisplay(startNo, hfVorname, hfNachname, hundName, wkId);
            }
            return null;
        }

        /// <summary>
        /// Returns an unsaved participant with start number 0, empty names and tournament 0, built
        /// through the names constructor without any database check.
        /// </summary>
        public static TeilnehmerDisplay getLeerenTeilnehmer()
        {
            String empty = "";
            return new TeilnehmerDisplay(0, empty, empty, empty, 0);
        }
    }
}
