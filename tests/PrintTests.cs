/*
 * Tests the printed lists through the main window's own handlers. The data is a tournament
 * inserted straight into both databases with SQL: one day, two runs, class Large and forty teams.
 * drucke answers the dialogs a print opens and has the preview generate its pages, counting them.
 * It then cuts the report text into pages at its markers and strips the tags, so assertions can
 * match plain words. Each test first switches the window to its page with buttonNavigation_Click
 * and picks combo box values as a user would.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DBFramework;
using VerwaltungDbBib;
using CydeFen;
using Xunit;

// The printed lists through the main window's own handlers; the pages are read from Form1.report
// and rendered by prtDoc_PrintPage into the preview while it is open.
public class PrintTests
{
    /// <summary>
    /// Short form of TestEnv.Get, used to reach the form's controls and fields by name.
    /// </summary>
    private static T F<T>(object o, string name) { return TestEnv.Get<T>(o, name); }

    /// <summary>
    /// The main window, started on a fresh folder for each test instance.
    /// </summary>
    private readonly Form1 f;

    // a one-day tournament: A1 and J1, class Large, 40 teams with a run in each, every 4th to be measured
    public PrintTests()
    {
        f = TestEnv.StartForm1(TestEnv.NewDbFolder());
        string sql = "INSERT INTO verband (verband) VALUES ('DVG');" +
            "INSERT INTO verein (verein, verbandid) VALUES ('HSV Musterstadt', 1);" +
            "INSERT INTO richter (vorname, nachname, strasse, plz, ort, lr) VALUES ('Paula', 'Prüfer', 'Hauptstr. 1', '12345', 'Musterstadt', 0), ('Lars', 'Richter', '', '', '', 1);" +
            "INSERT INTO turnier (veranstalterid, turnierartid, landesgrpid, prfltgid, bezeichnung, datum_von, datum_bis, datumtag1, ts_days, austragungsort, anmerkung, printed, lrids) " +
            "VALUES (1, 1, 1, 1, 'Frühjahrsturnier', '20260411', '20260411', '20260411', 1, 'Musterstadt', '', 0, '2');";
        // Display rows: disciplines 1 (A1) and 2 (J1) and class 3 (Large), all for tournament 1,
        // plus one course per discipline for class 3 on day 1.
        string sqlA = "INSERT INTO ttdisplaydisziplinen (disziplinnr, kuerzel, name, wkart, mitnote, faktor, minmsec, fixed, dynamisch, turnierid) VALUES " +
            "(1, 'A1', 'Agility 1', 1, 1, 1, 2.5, 0, 0, 1), (2, 'J1', 'Jumping 1', 1, 1, 1, 2.5, 0, 0, 1);" +
            "INSERT INTO ttdisplayklassen (klassennr, wkart, name, turnierid) VALUES (3, 1, 'Large', 1);" +
            "INSERT INTO ttdisplayparcours (turnierid, disziplinnr, classnr, modus, tag, lrid, faktor, maxfaktor, msec, minmsec, laenge, stdzeit, maxzeit, bestzeit) VALUES " +
            "(1, 1, 3, 0, 1, 2, 1, 1.5, 4, 2.5, 180, 45, 67, 0), (1, 2, 3, 0, 1, 2, 1, 1.5, 4, 2.5, 180, 45, 67, 0);";
        // For each of the 40 teams, n is the number padded to two digits, giving Vor01 and chip
        // numbers ending in 01. Teams with i % 4 == 0 are marked for measuring, which is 10 of the
        // 40.
        for (int i = 1; i <= 40; i++)
        {
            string n = i.ToString("00");
            sql += "INSERT INTO hfb (vorname, nachname, verein, verband, geburtstag) VALUES ('Vor" + n + "', 'Name" + n + "', 'SV Beispielort', 'DVG', '19800101');" +
                "INSERT INTO hund (name, rasse, chipnr, lbnr, deleted) VALUES ('Hund" + n + "', 'Sheltie', '2760981000000" + n + "', 'LB-" + n + "', 0);";
            sqlA += "INSERT INTO ttdisplayteilnehmer (wkid, TeamNr, StartNr, StartPos, HfVorname, HfNachname, HundName, teamId, hfId, hundId, einmessen, ClassId, gemeldet) " +
                "VALUES (1, " + i + ", " + i + ", " + i + ", 'Vor" + n + "', 'Name" + n + "', 'Hund" + n + "', " + i + ", " + i + ", " + i + ", " + (i % 4 == 0 ? 1 : 0) + ", 1, 1);";
            // Two results per team, one for each discipline d. The run time is 30 + i * 0.25 + d,
            // so team 3 in A1 runs 31.75. Faults are i % 3, and InvariantCulture keeps the decimal
            // point in the SQL.
            for (int d = 1; d <= 2; d++)
                sqlA += "INSERT INTO ttdisplayresults (rang, startnr, hfname, hundname, laufzeit, verweigerung, fehler, zeitfehler, gesamt, msec, disq, note, turnierid, tag, classid, classsort, " +
                    "disziplinid, disziplinsort, teamid, startpos, geburtstag, strafpunkte, ranggesamt, punkte, eliminiert, gestartet, parcoursid, edit) VALUES ('0', " + i + ", 'Name" + n + " Vor" + n + "', 'Hund" + n + "', " +
                    (30 + i * 0.25 + d).ToString(CultureInfo.InvariantCulture) + ", 0, " + (i % 3) + ", 0, 0, 0, '', '', 1, 1, 1, 3, " + d + ", " + d + ", " + i + ", " + i + ", 19800101, 0, 0, 0, '0', 1, " + d + ", 0);";
        }
        // The rows go through the form's own connections, so they land in the very databases the
        // form reads.
        SQLObjekt.executeUpdate(F<DBConnect>(f, "dbCon"), sql);
        SQLObjekt.executeUpdate(F<DBConnect>(f, "dbConA"), sqlA);
        ComboBox cb = F<ComboBox>(f, "cbTurnierAuswahl");
        // Rebinding the tournament list and calling its change handler loads the new tournament as
        // a user's selection would.
        cb.DataSource = Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(F<DBConnect>(f, "dbCon"), 0, 1);
        TestEnv.Call(f, "cbTurnierAuswahl_SelectedIndexChanged", cb, EventArgs.Empty);
    }

    /// <summary>
    /// Number of pages the preview generated during the last drucke call; each call resets it to 0.
    /// </summary>
    private int vorschauSeiten;

    // clicks a print button: the printer dialog gets OK, PrintDlg the given choice, the preview is rendered and closed;
    // returns the text of each page of Form1.report
    private List<string> drucke(string handler, string button, Action<PrintDlg> wahl = null)
    {
        vorschauSeiten = 0;
        TestEnv.OnDialog = d =>
        {
            if (d is PrintPreviewDialog)
            {
                // the pages as Mono's preview draws them (none if the document prints for real)
                PrintPreviewControl pc = ((PrintPreviewDialog)d).PrintPreviewControl;
                // GeneratePreview is called directly so the pages exist before the dialog closes.
                // page_infos then holds one entry per page.
                TestEnv.Call(pc, "GeneratePreview");
                vorschauSeiten = F<PreviewPageInfo[]>(pc, "page_infos").Length;
                d.Close();
                return true;
            }
            // The caller's choice is applied before OK so the print uses it.
            if (d is PrintDlg && wahl != null) wahl((PrintDlg)d);
            if (d is PrintDlg) d.DialogResult = DialogResult.OK;
            else d.AcceptButton.PerformClick(); // the printer dialog's OK
            return true;
        };
        TestEnv.Call(f, handler, F<Button>(f, button), EventArgs.Empty);
        TestEnv.OnDialog = null;
        List<string> seiten = new List<string>();
        // Form1.report holds every page in one string, split by <morepages> and ending in
        // <lastpage>. The end marker is removed, each tag becomes a space and whitespace runs
        // collapse, so cells read as words separated by single spaces.
        foreach (string s in Regex.Split(Regex.Replace(Form1.report, "<lastpage>$", ""), "<morepages>"))
            seiten.Add(Regex.Replace(Regex.Replace(s, "<[^>]*>", " "), "\\s+", " "));
        return seiten;
    }

    /// <summary>
    /// Counts literal occurrences; Regex.Escape keeps the dot in "Start-Nr." from matching any
    /// character.
    /// </summary>
    private static int anzahl(string text, string wort) { return Regex.Matches(text, Regex.Escape(wort)).Count; }

    [Fact]
    public void StartIdentAndMeasuringListsOfTheDay()
    {
        // Switches to the print page as its navigation button does, after which the discipline box
        // lists the tournament's runs.
        TestEnv.Call(f, "buttonNavigation_Click", F<Button>(f, "btnDrucken"), EventArgs.Empty);
        Assert.Contains("Agility 1", TestEnv.ItemTexts(F<ComboBox>(f, "cbPrtStDisziplinen")));
        F<ComboBox>(f, "cbPrtStDisziplinen").Text = "Agility 1";
        F<ComboBox>(f, "cbPrtStClasses").Text = "Large";

        List<string> seiten = drucke("btnPrtListe_Click", "btnStartlistePrt");
        // Forty start rows need two pages, both in the report and in the preview.
        Assert.Equal(2, seiten.Count);
        Assert.Equal(2, vorschauSeiten);
        Assert.Contains("Startliste Tag 1 Agility 1 - Klasse Large", seiten[0]);
        Assert.Contains("1 1 Name01 Vor01 SV Beispielort Hund01", seiten[0]);
        Assert.Contains("40 40 Name40 Vor40", seiten[1]);
        Assert.Contains("Startliste Tag 1", seiten[1]);
        F<RadioButton>(f, "rbPrtStTag1").Checked = false;   // no day, as with an empty day box in the Büro
        seiten = drucke("btnPrtListe_Click", "btnStartlistePrt");
        Assert.Contains("Startliste Tag alle Agility 1 - Klasse Large", seiten[0]);
        Assert.Contains("40 40 Name40 Vor40", seiten[1]);

        seiten = drucke("btnPrtListe_Click", "btnEinmessenPrt");
        Assert.Single(seiten);
        // Ten teams are marked for measuring (every 4th of 40), each with one " cm" field, and
        // team 7 is not among them.
        Assert.Equal(10, anzahl(seiten[0], " cm"));
        // The chip number ends in the padded team number, here 08.
        Assert.Contains("8 Name08 Vor08 Hund08 Sheltie Large 276098100000008", seiten[0]);
        Assert.DoesNotContain("Name07", seiten[0]);

        seiten = drucke("btnPrtListe_Click", "btnPrtIdentListe");
        Assert.Equal(2, seiten.Count);
        // The breed appears once for each of the 40 dogs across both pages.
        Assert.Equal(40, anzahl(string.Join(" ", seiten), "Sheltie"));
        Assert.Contains("LB-01", seiten[0]);
    }

    [Fact]
    public void RankingAndCombinedRanking()
    {
        TestEnv.Call(f, "buttonNavigation_Click", F<Button>(f, "btnAuswertung"), EventArgs.Empty);
        F<ComboBox>(f, "cbAwElKlasse").SelectedItem = "Large";
        F<ComboBox>(f, "cbAwElDisziplin").SelectedItem = "Agility 1";

        List<string> seiten = drucke("btnPrtResultListe_Click", "btnAwPrtRangliste");
        Assert.Equal(2, seiten.Count);
        Assert.Equal(2, vorschauSeiten);
        foreach (string s in seiten)
            Assert.Equal(1, anzahl(s, "Rangliste Agility 1"));
        // Team 3 ranks first because it has the fastest run among the fault-free teams (i % 3 ==
        // 0).
        Assert.Contains("1 3 Name03 Vor03 Hund03", seiten[0]);
        Assert.Contains("Seite 2", seiten[1]);
        // Printing the same list a second time again yields two pages.
        Assert.Equal(2, drucke("btnPrtResultListe_Click", "btnAwPrtRangliste").Count);

        F<TabControl>(f, "tabCtlAuswertung").SelectedTab = F<TabPage>(f, "tabAwKombi");
        F<ComboBox>(f, "cbAwKombiKlasse").SelectedItem = "Large";
        F<ComboBox>(f, "cbAwKombiDisziplin1").SelectedItem = "Agility 1";
        F<ComboBox>(f, "cbAwKombiDisziplin2").SelectedItem = "Jumping 1";
        // the combined ranking is printed through "Rangliste drucken", there is no button of its own
        Assert.DoesNotContain("Kombi-Rangliste drucken", TestEnv.AllText(F<GroupBox>(f, "gbAwDrucken")));
        seiten = drucke("btnPrtResultListe_Click", "btnAwPrtRangliste");
        // The combined ranking needs three pages, both in the report and in the preview.
        Assert.Equal(3, seiten.Count);
        Assert.Equal(3, vorschauSeiten);
        Assert.Contains("Kombiwertung Agility 1 / Jumping 1 Klasse Large", seiten[0]);
        Assert.Contains("1 3 Name03 Vor03", seiten[0]);
        // Team 4 is ninth. Its run times are 32,00 in A1 (30 + 4 * 0.25 + 1) and 33,00 in J1,
        // adding up to the 65,00 at the end, printed with a decimal comma.
        Assert.Contains("9 4 Name04 Vor04 Hund04 (Sheltie) SV Beispielort 1 1 0 0,00 32,00 5,00 2 1 0 0,00 33,00 0,00 65,00", seiten[0]);
    }

    [Fact]
    public void PerformanceLabelsForChosenStartNumbers()
    {
        TestEnv.Call(f, "buttonNavigation_Click", F<Button>(f, "btnAuswertung"), EventArgs.Empty);
        F<ComboBox>(f, "cbAwElKlasse").SelectedItem = "Large";
        F<ComboBox>(f, "cbAwElDisziplin").SelectedItem = "Agility 1";

        // Start numbers 1 and 3 to 5 are chosen, giving four labels, so 2 is not among them.
        List<string> seiten = drucke("btnPrintLuEtiketten_Click", "btnPrintLuEtiketten", d => d.cbLuStartNr.Text = "1;3-5");
        Assert.Single(seiten);
        Assert.Equal(4, anzahl(seiten[0], "Start-Nr."));
        Assert.Contains("11.04.2026 HSV Musterstadt (Offenes Turnier)", seiten[0]);
        Assert.Contains("Vor03 Name03 mit Hund03 (Sheltie)", seiten[0]);
        // "Platz 1 / 40" pairs team 3's first place with the 40 teams of the run.
        Assert.Contains("m/s V Platz 1 / 40", seiten[0]);
        Assert.DoesNotContain("Name02", seiten[0]);

        // 18 labels fill the page of lu_15_cap exactly
        seiten = drucke("btnPrintLuEtiketten_Click", "btnPrintLuEtiketten", d => d.cbLuStartNr.Text = "1-18");
        // A single preview page.
        Assert.Equal(1, vorschauSeiten);
        Assert.Equal(18, anzahl(string.Join(" ", seiten), "Start-Nr."));
        // The dialog's start number box offers one entry for each of the 40 teams.
        Assert.Equal(40, F<PrintDlg>(f, "prtDlg").cbLuStartNr.Items.Count);
    }

    [Fact]
    public void AssociationStatistics()
    {
        TestEnv.Call(f, "buttonNavigation_Click", F<Button>(f, "btnStatistik"), EventArgs.Empty);
        List<string> seiten = drucke("btnAwPrtBericht_Click", "btnAwPrtBericht");
        Assert.Single(seiten);
        Assert.Equal(1, vorschauSeiten);
        Assert.Contains("Verbandsstatistik DVG", seiten[0]);
        Assert.Contains("Landesverband: DVG", seiten[0]);
        Assert.Contains("A1 [X] A2 [] A3 [] J1 [X]", seiten[0]);
        // Each of the 40 teams starts in both runs, giving 80 starters. A1 and J1 are ticked,
        // while A2 and A3, which the tournament lacks, are not.
        Assert.Contains("Starter gesamt: 80", seiten[0]);
    }
}
