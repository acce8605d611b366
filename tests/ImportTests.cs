/*
 * Drives the importers and the Caniva export end to end through the main window. Each scenario
 * writes an input file and sets TestEnv.OnDialog to answer every modal form as it appears. It then
 * calls the click handler by name and reads the stored rows back from the two SQLite files in the
 * test folder. File dialogs get their path typed into the name box and are confirmed with the
 * accept button. The import dialogs are driven through their own buttons. OnDialog is cleared
 * after each handler call so a later dialog is not answered by a leftover handler.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using DBFramework;
using AgilityDbBib;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

// Caniva import, B-Sys import, Excel entry list and the Caniva export, each through the main window's handlers
// and the dialogs as a user answers them (file dialogs filled in, buttons clicked).
public class ImportTests
{
    /// <summary>
    /// Registry path under HKEY_LOCAL_MACHINE. The constructor sets its Format value, and the
    /// Caniva test reads it back afterwards.
    /// </summary>
    private const string JetText = @"SOFTWARE\Microsoft\Jet\4.0\Engines\Text";

    public ImportTests()
    {
        // the value a Jet install leaves in the registry; the imports switch it to ';' and back
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(JetText))
            key.SetValue("Format", "CSVDelimited");
    }

    /// <summary>
    /// Short form of TestEnv.Get, used to reach a form's controls by field name.
    /// </summary>
    private static T F<T>(object f, string name) { return TestEnv.Get<T>(f, name); }

    /// <summary>
    /// Builds one participant row of the Caniva file. The block hf fills both the leader and owner
    /// columns, and its member number is "DVG-" followed by the chip. startNr fills both
    /// startNumber and startOrder. ergebnis supplies the nine columns from dis to note.
    /// </summary>
    private static string teilnehmer(string pid, string entryId, string klasse, string startNr, string vorname, string nachname, string hund, string chip, string ergebnis)
    {
        string hf = vorname + ";" + nachname + ";DVG-" + chip + ";Weg 3;12345;Lorsch;;;HSV Lorsch;DVG";
        return pid + ";" + entryId + ";" + klasse + ";" + startNr + ";" + startNr + ";ja;" + hf + ";" + hf + ";" + hund + ";" + hund + " vom Hof;" + chip
            + ";;;;Sheltie;12.03.2018 00:00:00;01.01.2026 00:00:00;f;45,00;" + ergebnis;
    }

    // a Caniva export: two classes (small, medium), A1 and J1, one row without team number
    private static string canivaDatei()
    {
        // Each call writes into a fresh folder, so the file never sits beside the databases of the
        // test that imports it.
        string datei = Path.Combine(TestEnv.NewDbFolder(), "caniva.csv");
        // One semicolon file made of blocks, each with its own header line: event, manager,
        // judges, courses and participants. The first line is padded to 60 fields. Row 104 reuses
        // entryId 5001, so it is Anna's second run. Row 103 has dis true, and row 105 has no
        // entryId.
        File.WriteAllText(datei, string.Join("\r\n", new[] {
            "CanivaExport" + new string(';', 59),
            "event_id;name;dateStart;dateEnd;og;street;zipcode;place;phone;email;homepage;contact_name;protectionNumber;entryFeeInfo",
            "4711;Frühjahrsturnier;05.04.2025;05.04.2025;HSV Lorsch;Hauptstr. 1;64653;Lorsch;;;;Erika Muster;TS-1;15,00 EUR",
            "manager_id;name;street;zipcode;place;email;phone",
            "1;Max Muster;Weg 2;64653;Lorsch;;",
            "judge_id;name;department",
            "7;Hans Richter;agility-small_1 agility-medium_1 jumping-small_1",
            "Parcour;type;length;speed;targettime;maxtime;factor;setOffFactor",
            "agility-small_1;1;180;3,20;56;84;1,50;0",
            "agility-medium_1;1;185;3,40;54;81;1,50;0",
            "jumping-small_1;1;170;3,50;49;73;1,50;0",
            "participant_id;entryId;agility;startNumber;startOrder;feeReceived;leader_firstname;leader_lastname;leader_memberNumber;leader_street;leader_zipcode;leader_city;leader_phone;leader_email;leader_club;leader_wdFederationName;owner_firstname;owner_lastname;owner_memberNumber;owner_street;owner_zipcode;owner_city;owner_phone;owner_email;owner_club;owner_wdFederationName;dog_nickname;dog_name;dog_chipNr;dog_tattooNr;dog_workBookNumber;dog_zbNr;dog_race;dog_litterDay;dog_vaccination_date_expires;dog_gender;dog_height;dis;time;dismiss;faults;speed;total;time_fault;rank;note",
            teilnehmer("101", "5001", "agility-small_1", "1", "Anna", "Beispiel", "Fips", "1001", "false;38,45;0;0;4,68;0,00;0,00;1;NOTE-V"),
            teilnehmer("102", "5002", "agility-small_1", "2", "Bernd", "Test", "Rex", "1002", "false;41,20;0;1;4,37;5,00;0,00;2;NOTE-SG"),
            teilnehmer("103", "5003", "agility-medium_1", "3", "Clara", "Klein", "Luna", "1003", "true;;;;;;;;"),
            teilnehmer("104", "5001", "jumping-small_1", "1", "Anna", "Beispiel", "Fips", "1001", "false;33,00;1;0;5,15;5,00;0,00;1;NOTE-SG"),
            teilnehmer("105", "", "jumping-small_1", "6", "Emil", "Fehler", "Struppi", "1006", "false;;;;;;;;"),
            "" }), Encoding.UTF8);
        return datei;
    }

    // answers a file dialog with the file name, as typed into the name box and confirmed
    private static bool dateiDialog(Form f, string datei)
    {
        // Only the file dialog is handled here, recognised by its type name. Any other form is
        // left for the caller's handler.
        if (f.GetType().Name != "DialogForm") return false;
        // The editable combo box is the file name box. The path is typed into it, and the accept
        // button then confirms it.
        foreach (Control c in alle(f))
            if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = datei;
        ((Button)f.AcceptButton).PerformClick();
        return true;
    }

    /// <summary>
    /// Collects every control below c, depth first, because the name box can sit below the form's
    /// direct children.
    /// </summary>
    private static System.Collections.Generic.List<Control> alle(Control c)
    {
        var l = new System.Collections.Generic.List<Control>();
        foreach (Control k in c.Controls) { l.Add(k); l.AddRange(alle(k)); }
        return l;
    }

    /// <summary>
    /// Starts the main window on dir and runs the Caniva import with datei. The form comes back
    /// still open, so callers can read its controls before closing it.
    /// </summary>
    private static CydeFen.Form1 canivaImport(string dir, string datei)
    {
        CydeFen.Form1 form = TestEnv.StartForm1(dir);
        TestEnv.OnDialog = f =>
        {
            if (dateiDialog(f, datei)) return true;
            if (!(f is CydeFen.ImportCaniva)) return false;
            // While btnReady is still disabled, the dialog is claimed but left open. The click
            // happens on a later call once the import has enabled the button.
            if (F<Button>(f, "btnReady").Enabled) F<Button>(f, "btnReady").PerformClick();
            return true;
        };
        TestEnv.Call(form, "btnCanivaImport_Click", F<Button>(form, "btnCanivaImport"), EventArgs.Empty);
        TestEnv.OnDialog = null;
        return form;
    }

    private static DataTable ergebnisse(string dir)
    {
        // Reads the results of tournament 4711, the event_id in canivaDatei. The fixed order by
        // team and discipline lets two imports be compared row by row.
        return SQLObjekt.executeQuery(new DBConnect(Path.Combine(dir, "tt-display-agility.db")),
            "select teamid, disziplinsort, classsort, startnr, laufzeit, fehler, verweigerung, disq, gesamt, msec, rang, note, canivaclass from ttdisplayresults where turnierid=4711 order by teamid, disziplinsort", 0);
    }

    [Fact]
    public void CanivaImportBringsTournamentTeamsAndResultsIntoTheMainWindow()
    {
        string dir = TestEnv.NewDbFolder();
        // Opening and closing the main window once creates the database files in dir, so another
        // tournament's course can be added before the import.
        TestEnv.StartForm1(dir).Close();
        // courses of another tournament stay
        DBConnect dbA = new DBConnect(Path.Combine(dir, "tt-display-agility.db"));
        // This course belongs to tournament 99, which the import must leave in place; this is
        // checked further down.
        Parcours.getNeuesParamSet(dbA, 1, 2, 1, 99).syncMitDB(dbA);
        CydeFen.ImportCaniva.turnierId = 0;   // as after the program's start

        CydeFen.Form1 form = canivaImport(dir, canivaDatei());
        // The main window selects the imported tournament and shows its name and start date from
        // the event block.
        Assert.Equal("Frühjahrsturnier 05.04.2025", F<ComboBox>(form, "cbTurnierAuswahl").Text);
        form.Close();

        DataTable teams = TeilnehmerDisplay.getAllTeilnehmerByWkId(dbA, "startnr", 4711);
        // Sorted by startnr, rows 1, 2 and 3 are Anna, Bernd and Clara. Anna's jumping row shares
        // entryId 5001 and adds no team, and Emil's row without an entryId adds none either.
        Assert.Equal(new[] { "Anna", "Bernd", "Clara" }, new[] { teams.Rows[0]["hfvorname"], teams.Rows[1]["hfvorname"], teams.Rows[2]["hfvorname"] });
        Assert.Equal(3, teams.Rows.Count);
        DataTable res = ergebnisse(dir);
        // Four results: Anna's two runs and one run each for Bernd and Clara. Emil's row is left
        // out.
        Assert.Equal(4, res.Rows.Count);
        Assert.Equal(38.45, Convert.ToDouble(res.Rows[0]["laufzeit"]), 2);
        Assert.Equal("0 V", res.Rows[0]["note"]);
        // Anna's two runs sort first and Bernd's next, so row 3 is Clara's run, whose dis field is
        // true.
        Assert.Equal("X", res.Rows[3]["disq"]);
        // There is one course per Parcour line of the file for 4711, and the course of tournament
        // 99 is still there beside them.
        Assert.Equal(3, Parcours.getParamListById(dbA, 0, 0, 0, 4711).Rows.Count);
        Assert.Equal(1, Parcours.getParamListById(dbA, 0, 0, 0, 99).Rows.Count);
        // The breed from the participant rows is created in the administration database with an
        // empty breed type.
        Assert.Equal("", VerwaltungDbBib.Rasse.getRasseByName(new DBConnect(Path.Combine(dir, "Agility-SelraLor.sqlite")), "Sheltie").getRassenArtAttr().toString());
        // After the import the Jet text format holds the value the constructor set.
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(JetText))
            Assert.Equal("CSVDelimited", key.GetValue("Format"));
    }

    // B-Sys dialog: "Import starten" with the file, then (if xls given) "Excel Export" to that file, then "Beenden"
    private static CydeFen.Form1 bsysImport(string dir, string xls)
    {
        // Each row is one start. Eva has A1 and J1 on day 1, Frank one jumping run, and Gina one
        // A2 run on day 2. That gives three teams and four starts.
        string datei = Path.Combine(dir, "bsys.csv");
        File.WriteAllText(datei, string.Join("\r\n", new[] {
            "Turnier;Datum;StartNr;Vorname;Nachname;MitglNr;Verein;Hund;ChipNr;Rasse;Klasse;Kuerzel;Disziplin;Tag",
            "Herbstturnier;18.10.2025;1;Eva;Lang;DVG-2001;HSV Nord;Bella;2001;Sheltie;Small;A1;A 1;1",
            "Herbstturnier;18.10.2025;1;Eva;Lang;DVG-2001;HSV Nord;Bella;2001;Sheltie;Small;J1;Jumping 1;1",
            "Herbstturnier;18.10.2025;2;Frank;Ost;DVG-2002;HSV Nord;Max;2002;Collie;Large;J1;Jumping 1;1",
            "Herbstturnier;18.10.2025;3;Gina;West;DVG-2003;SV Süd;Kira;2003;Pudel;Medium;A2;A 2;2", "" }), Encoding.UTF8);
        CydeFen.Form1 form = TestEnv.StartForm1(dir);
        // With xls, the Excel export runs between the import and btnReady. Without it, btnReady
        // takes that place.
        bsysDialog(form, datei, xls, "btnImpBsys", xls != null ? "btnExpExcel" : "btnReady", "btnReady");
        return form;
    }

    // the main window's B-Sys dialog: the buttons clicked in turn, the file dialog of "Import starten" gets datei, of "Excel Export" xls
    private static void bsysDialog(CydeFen.Form1 form, string datei, string xls, params string[] knoepfe)
    {
        // schritt counts the buttons clicked so far. A file dialog that follows belongs to the
        // click knoepfe[schritt - 1].
        int schritt = 0;
        // aktiv is true from the moment a click is queued until it has run, so no second click is
        // queued while one is pending.
        bool aktiv = false;
        TestEnv.OnDialog = f =>
        {
            // A file dialog can only follow a click. After the import button it gets datei, and
            // after any other button it gets xls.
            if (schritt > 0 && dateiDialog(f, knoepfe[schritt - 1] == "btnImpBsys" ? datei : xls)) return true;
            if (!(f is CydeFen.ImportBSys)) return false;
            // Once every button has been clicked, the dialog is still claimed but left alone.
            if (aktiv || schritt == knoepfe.Length) return true;
            aktiv = true;
            Button knopf = F<Button>(f, knoepfe[schritt++]);
            // aktiv is reset in finally, so a click that throws does not block the remaining
            // steps.
            f.BeginInvoke((MethodInvoker)(() => { try { knopf.PerformClick(); } finally { aktiv = false; } }));   // clicked from the message loop, not inside the timer
            return true;
        };
        TestEnv.Call(form, "btnBSysImport_Click", F<Button>(form, "btnBSysImport"), EventArgs.Empty);
        TestEnv.OnDialog = null;
    }

    [Fact]
    public void BSysImportMakesTournamentTeamsAndStarts()
    {
        string dir = TestEnv.NewDbFolder();
        CydeFen.Form1 form = bsysImport(dir, null);
        Assert.Equal("Herbstturnier", F<ComboBox>(form, "cbTurnierAuswahl").Text);
        Assert.Contains(TestEnv.Dialogs, d => d.Contains("Veranstalter"));   // the organiser is not in the file
        form.Close();

        // The dialog's static turnierId holds the tournament the import used or created.
        int turnierId = CydeFen.ImportBSys.turnierId;
        DBConnect dbA = new DBConnect(Path.Combine(dir, "tt-display-agility.db"));
        Assert.Equal(3, TeilnehmerDisplay.getAllTeilnehmerByWkId(dbA, "startnr", turnierId).Rows.Count);
        // There is one result per start row, so Eva's two starts both count here, while the team
        // count above counts her once.
        Assert.Equal(4, Results.getResultList(dbA, "", 0, 0, 0, 0, turnierId).Rows.Count);
        Assert.Equal(1, Results.getResultList(dbA, "", 0, 0, 0, 2, turnierId).Rows.Count);
        VerwaltungDbBib.Turnier turnier = VerwaltungDbBib.Turnier.getTurnierById(new DBConnect(Path.Combine(dir, "Agility-SelraLor.sqlite")), turnierId);
        // Day 2 of the file is stored as the calendar day after the file's date.
        Assert.Equal("20251019", turnier.getDatumTag2Attr().toString());
        Assert.Equal(2, turnier.getTurDisziplinenAttr().toString().Split(';').Length);
    }

    [Fact]
    public void ExcelEntryListHasARowPerTeamAndADayColumnPerDay()
    {
        string dir = TestEnv.NewDbFolder();
        string xls = Path.Combine(dir, "Meldeliste.xls");
        bsysImport(dir, xls).Close();

        ISheet sheet;
        using (FileStream fs = File.OpenRead(xls))
            sheet = new HSSFWorkbook(fs).GetSheet("Meldeliste");
        // zeile concatenates the first six cells of row r, each followed by '|'. A missing cell
        // adds nothing, so an empty cell shows as two bars in a row.
        Func<int, string> zeile = r => { string s = ""; for (int c = 0; c < 6; c++) s += sheet.GetRow(r).GetCell(c) + "|"; return s; };
        Assert.Equal("Start-Nr|Hf-Name|Hund-Name|Tag 1|Tag 2|Größe|", zeile(0));
        // The day columns hold that day's A run: Eva's A1 under day 1 and Gina's A2 under day 2.
        Assert.Equal("1|Eva Lang|Bella|A1||Small|", zeile(1));
        Assert.Equal("2|Frank Ost|Max|||Large|", zeile(2));   // only Jumping: no A run, still listed
        Assert.Equal("3|Gina West|Kira||A2|Medium|", zeile(3));
        Assert.Contains(TestEnv.Dialogs, d => d.Contains("Meldeliste.xls konnte nicht gefunden werden"));   // no program for .xls here
    }

    // The import's tournament is the one of the file's name and date, else a new one
    [Fact]
    public void BSysImportOfATournamentNamedAsOneOfAnotherDateMakesItsOwn()
    {
        string dir = TestEnv.NewDbFolder();
        TestEnv.StartForm1(dir).Close();
        DBConnect db = new DBConnect(Path.Combine(dir, "Agility-SelraLor.sqlite"));
        // A tournament with the same name but an earlier date, stored in the administration
        // database the import uses.
        VerwaltungDbBib.Turnier turnier = VerwaltungDbBib.Turnier.getNeuesTurnier(db, "Herbstturnier", "", 0, 1);
        turnier.getDatumVonAttr().setValue("20241019");
        turnier.syncMitDB(db);
        // Its id is read back as the first row of the list for these arguments.
        int frueher = Convert.ToInt32(VerwaltungDbBib.Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(db, 0, 1).Rows[0]["turnierid"]);
        CydeFen.Form1 form = bsysImport(dir, null);
        Assert.Equal(new DateTime(2025, 10, 18), F<DateTimePicker>(form, "dtpTurnierVon").Value);   // the main window shows the imported one
        form.Close();

        int turnierId = CydeFen.ImportBSys.turnierId;
        Assert.Equal("20251018", VerwaltungDbBib.Turnier.getTurnierById(db, turnierId).getDatumVonAttr().toString());
        DBConnect dbA = new DBConnect(Path.Combine(dir, "tt-display-agility.db"));
        Assert.Equal(3, TeilnehmerDisplay.getAllTeilnehmerByWkId(dbA, "startnr", turnierId).Rows.Count);
        // The earlier tournament gets no teams and keeps an empty discipline string, so the import
        // made a tournament of its own.
        Assert.Equal(0, TeilnehmerDisplay.getAllTeilnehmerByWkId(dbA, "startnr", frueher).Rows.Count);
        Assert.Equal("", VerwaltungDbBib.Turnier.getTurnierById(db, frueher).getTurDisziplinenAttr().toString());
    }

    // "Excel Export" lists the tournament selected in the main window, which stays selected
    [Fact]
    public void ExcelEntryListOfTheSelectedTournamentNeedsNoImportBefore()
    {
        string dir = TestEnv.NewDbFolder();
        string xls = Path.Combine(dir, "Meldeliste.xls");
        CydeFen.Form1 form = canivaImport(dir, canivaDatei());
        CydeFen.ImportBSys.turnierId = 0;   // as after the program's start
        DBConnect db = new DBConnect(Path.Combine(dir, "Agility-SelraLor.sqlite"));
        VerwaltungDbBib.Turnier neuer = VerwaltungDbBib.Turnier.getNeuesTurnier(db, "Wintercup", "", 0, 1);
        neuer.getAngelegtAttr().setValue("29991231");   // first in the list reloaded after the dialog
        neuer.syncMitDB(db);
        // No import file is given. The first click is the export, whose file dialog gets xls, and
        // btnReady follows.
        bsysDialog(form, null, xls, "btnExpExcel", "btnReady");
        // The main window still shows the Caniva tournament after the dialog, not the newer
        // Wintercup.
        Assert.Equal("Frühjahrsturnier 05.04.2025", F<ComboBox>(form, "cbTurnierAuswahl").Text);
        form.Close();

        ISheet sheet;
        using (FileStream fs = File.OpenRead(xls))
            sheet = new HSSFWorkbook(fs).GetSheet("Meldeliste");
        // LastRowNum is zero-based, so 3 means a header row and three team rows.
        Assert.Equal(3, sheet.LastRowNum);
        Assert.Equal("3|Medium", sheet.GetRow(3).GetCell(0) + "|" + sheet.GetRow(3).GetCell(4));   // Clara's team of the Caniva tournament
    }

    [Fact]
    public void CanivaImportOfTheExportGivesTheSameResults()
    {
        string dir = TestEnv.NewDbFolder();
        CydeFen.Form1 form = canivaImport(dir, canivaDatei());
        // The export writes CanivaExport_ followed by the event id into the test folder, as the
        // next lines check.
        TestEnv.Call(form, "btnTurnierExport_Click", F<Button>(form, "btnTurnierExport"), EventArgs.Empty);
        form.Close();
        string export = Path.Combine(dir, "CanivaExport_4711.csv");
        Assert.True(File.Exists(export));

        string dir2 = TestEnv.NewDbFolder();
        // The exported file is imported into a second fresh folder. Equal rows in every column
        // ergebnisse reads show that the export carries all of them.
        canivaImport(dir2, export).Close();
        DataTable vorher = ergebnisse(dir), nachher = ergebnisse(dir2);
        Assert.Equal(vorher.Rows.Count, nachher.Rows.Count);
        for (int i = 0; i < vorher.Rows.Count; i++)
            Assert.Equal(vorher.Rows[i].ItemArray, nachher.Rows[i].ItemArray);
    }
}
