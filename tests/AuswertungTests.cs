using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CydeFen;
using DBFramework;
using VerwaltungDbBib;
using Xunit;

// The evaluation tab on the tournament of BueroDaten with the runs of both disciplines stored.
public class AuswertungTests : IDisposable
{
    private readonly string dir = TestEnv.NewDbFolder();
    private readonly string dbFile;
    private readonly Form1 f1;

    public AuswertungTests()
    {
        BueroDaten.Turnier(dir);
        dbFile = Path.Combine(dir, "tt-display-agility.db");
        // A 1 (Sollzeit 56, Maxzeit 84): team 2 disqualified and without a Jumping run, team 4 over 26 faults
        BueroDaten.Lauf(dbFile, 1, "40.12", 0, 0, "", "0");
        BueroDaten.Lauf(dbFile, 2, "0", 0, 0, "X", "0");
        BueroDaten.Lauf(dbFile, 3, "47.0", 1, 0, "", "5");
        BueroDaten.Lauf(dbFile, 4, "70.0", 3, 0, "", "29");
        BueroDaten.Lauf(dbFile, 5, "58.3", 0, 2, "", "12.3");
        BueroDaten.Lauf(dbFile, 6, "45.0", 0, 0, "", "0");
        // Jumping 1 (Sollzeit 49, Maxzeit 74)
        BueroDaten.Lauf(dbFile, 7, "38.0", 0, 0, "", "0");
        BueroDaten.Lauf(dbFile, 9, "47.0", 1, 0, "", "5");
        BueroDaten.Lauf(dbFile, 10, "45.0", 0, 0, "", "0");
        BueroDaten.Lauf(dbFile, 11, "50.0", 0, 1, "", "6");
        BueroDaten.Lauf(dbFile, 12, "52.0", 2, 0, "", "13");
        f1 = BueroDaten.Starte(dir);
    }

    public void Dispose()
    {
        BueroDaten.Schliesse(f1);
    }

    private T W<T>(string name) { return TestEnv.Get<T>(f1, name); }

    private string Spalte(string spalte, int disziplin)
    {
        string s = "";
        foreach (DataRow r in BueroDaten.Abfrage(dir, "SELECT " + spalte + " FROM ttdisplayresults WHERE disziplinsort = " + disziplin + " ORDER BY startnr"))
            s += r[0] + ";";
        return s;
    }

    private void Auswertung(string knopf)
    {
        TestEnv.Call(f1, "buttonNavigation_Click", W<Button>(knopf), EventArgs.Empty);
    }

    private void Kombi()
    {
        W<ComboBox>("cbAwKombiDisziplin1").SelectedItem = "A 1";
        W<ComboBox>("cbAwKombiDisziplin2").SelectedItem = "Jumping 1";
        W<ComboBox>("cbAwKombiKlasse").SelectedItem = "Small";
    }

    [Fact]
    public void SingleRankingWithAndWithoutYouth()
    {
        Auswertung("btnAuswertung");
        W<ComboBox>("cbAwElDisziplin").SelectedItem = "A 1";
        W<ComboBox>("cbAwElKlasse").SelectedItem = "Small";
        Assert.Equal("1;0;3;0;4;2;", Spalte("rang", 1));
        Assert.Equal("0 V;0 Dis;5 V;29 OB;12 SG;0 V;", Spalte("note", 1));
        Assert.Equal("84", W<TextBox>("tbAwMaxZeit1").Text);

        W<RadioButton>("rbAwElJgd").Checked = true;              // youth only: teams 5 and 6
        Assert.Equal(2, W<DataGridView>("dgvAwResults").Rows.Count);
        Assert.Equal("1;0;3;0;2;1;", Spalte("rang", 1));

        W<RadioButton>("rbAwElAlle").Checked = true;
        Assert.Equal("1;0;3;0;4;2;", Spalte("rang", 1));
    }

    [Fact]
    public void RanksFollowTheStandardTimeOfTheFastestRun()
    {
        // A 1 with factor 1: the standard time becomes the fastest run rounded up, 41 s instead of the stored 56 s
        DBFramework.SQLObjekt.executeUpdate(new DBFramework.DBConnect(dbFile), "UPDATE ttdisplaydisziplinen SET faktor = 1 WHERE disziplinnr = 1; UPDATE ttdisplayresults SET laufzeit = 52 WHERE resultid = 6;");
        Auswertung("btnAuswertung");
        W<ComboBox>("cbAwElDisziplin").SelectedItem = "A 1";
        W<ComboBox>("cbAwElKlasse").SelectedItem = "Small";
        Assert.Equal("41", W<TextBox>("tbAwSollZeit1").Text);
        Assert.Equal("1;0;2;0;0;3;", Spalte("rang", 1));   // team 3 (47 s, 1 fault) and team 6 (52 s, clean) both 11
    }

    [Fact]
    public void CombinationRanksEachTeamByItsOwnTotals()
    {
        Auswertung("btnAuswertung");
        Kombi();
        // team 2 has one run only (and that disqualified); team 4 has 29 faults in the first run
        Assert.Equal("1;0;2;0;4;3;", Spalte("ranggesamt", 1));
        Assert.Equal("1;0;2;0;4;3;", Spalte("ranggesamt", 2));
        Assert.Equal(5, W<DataGridView>("dgvAwResults").Rows.Count);

        // the single ranking afterwards works on the results again
        W<ComboBox>("cbAwElDisziplin").SelectedItem = "Jumping 1";
        W<ComboBox>("cbAwElKlasse").SelectedItem = "Small";
        Assert.Equal("1;0;3;2;4;5;", Spalte("rang", 2));
    }

    [Fact]
    public void NothingEvaluatedLeavesNewerRunsInTheDatabase()
    {
        Auswertung("btnAuswertung");
        W<ComboBox>("cbAwElDisziplin").SelectedItem = "A 1";
        W<ComboBox>("cbAwElKlasse").SelectedItem = "Small";
        BueroDaten.Lauf(dbFile, 8, "44.0", 0, 0, "", "0");     // the office stores a run meanwhile
        TestEnv.Call(f1, "cbAwDisziplin_SelectedIndexChanged", W<ComboBox>("cbAwKombiKlasse"), EventArgs.Empty);
        Assert.Equal("44", BueroDaten.Abfrage(dir, "SELECT laufzeit FROM ttdisplayresults WHERE resultid = 8")[0][0].ToString());
    }

    [Fact]
    public void StatisticsCountStartersGradesAndDisqualifications()
    {
        Auswertung("btnStatistik");
        var grid = W<DataGridView>("dgvAwResults");
        Func<int, string> zeile = i =>
        {
            string s = "";
            foreach (string c in new[] { "disziplin", "small_e", "small_j", "medium_e", "V", "SG", "G", "OB", "Dis", "ges" })
                s += grid.Rows[i].Cells[c].Value + " ";
            return s;
        };
        Assert.Equal("A 1 4 2 0 3 1 0 1 1 6 ", zeile(0));
        Assert.Equal("Jumping 1 3 2 0 3 2 0 0 0 5 ", zeile(1));
        Assert.Equal("DVG", W<TextBox>("tbStatLvName").Text);
        Assert.Equal("TS-2025-001", W<TextBox>("tbStatTs").Text);
        Assert.Equal("Hans Richter", W<TextBox>("tbStatLr1Name").Text);

        // then one without Landesgruppe and Terminschutz: neither shown nor printed, the report on the DVG form
        SQLObjekt.executeUpdate(new DBConnect(Path.Combine(dir, "Agility-SelraLor.sqlite")), "INSERT INTO turnier (turnierid, veranstalterid, turnierartid, landesgrpid, prfltgid, bezeichnung, datumtag1, ts_days, lrids) VALUES (2, 1, 1, 0, 1, 'Herbstcup', '20251004', 1, '1');");
        W<ComboBox>("cbTurnierAuswahl").DataSource = Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(W<DBConnect>("dbCon"), 0, 1);
        W<ComboBox>("cbTurnierAuswahl").SelectedIndex = TestEnv.ItemTexts(W<ComboBox>("cbTurnierAuswahl")).IndexOf("Herbstcup");
        Auswertung("btnStatistik");
        Assert.Equal("", W<TextBox>("tbStatTs").Text);
        TestEnv.OnDialog = d => { if (d is PrintPreviewDialog) d.Close(); else d.AcceptButton.PerformClick(); return true; };
        TestEnv.Call(f1, "btnAwPrtBericht_Click", W<Button>("btnAwPrtBericht"), EventArgs.Empty);
        TestEnv.OnDialog = null;
        Assert.Matches("Verbandsstatistik DVG.*Terminschutz: </t>", Form1.report);
    }
}
