/*
 * Enters, edits, selects, removes and renumbers teams through Form1's and TeamEdit's own handlers
 * on a two-day tournament. It then reads the outcome back through the library classes and from the
 * form's team list. teamEdit opens the dialog by its button handler and fills it from TestEnv's
 * timer callback while the handler waits in the modal loop. zweiTeams, used by most tests, enters
 * one dog handler with two dogs in two classes, each with a single start, so fees, discipline
 * codes and result rows can be traced per team. Helpers look teams up by the dog handler's names
 * and count their result rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBFramework;
using AgilityDbBib;
using VerwaltungDbBib;
using CydeFen;
using Xunit;

// Teams of a tournament through the main window's and TeamEdit's own handlers.
public class TeamsTests
{
    /// <summary>
    /// Reads a private field by name through TestEnv.Get, searching base classes too.
    /// </summary>
    private static T F<T>(object o, string name) { return TestEnv.Get<T>(o, name); }

    private readonly Form1 f;
    /// <summary>
    /// The form's own connections, so inserts and checks use the same databases as its handlers.
    /// </summary>
    private readonly DBConnect db, dbA;

    // main window on new databases, a two-day tournament with A1, J1, A2, J2 and Small/Medium/Large, tab "Meldungen"
    public TeamsTests()
    {
        f = TestEnv.StartForm1(TestEnv.NewDbFolder());
        db = F<DBConnect>(f, "dbCon");
        dbA = F<DBConnect>(f, "dbConA");
        // The fee row gives 15,00 per start, which the fee asserts multiply.
        SQLObjekt.executeUpdate(db, "INSERT INTO verband (verband) VALUES ('DVG');" +
            "INSERT INTO turnier (turnierartid, bezeichnung, datum_von, ts_days, disziplinen) VALUES (1, 'Frühjahrsturnier', '20260411', 2, '01111000000000000000;01111000000000000000');" +
            "INSERT INTO gebuehr (turnierid, turnierart, standard, ermaessigt) VALUES (1, 1, '15,00', '7,50');");
        SQLObjekt.executeUpdate(dbA, "INSERT INTO ttdisplaydisziplinen (disziplinnr, kuerzel, name, wkart, mitnote, punktelauf, mitfaktor, faktor, minmsec, fixed, dynamisch, turnierid) VALUES " +
            "(1, 'A1', 'A 1', 1, 1, 0, 1, 1.5, 2.5, 0, 0, 1), (2, 'J1', 'Jumping 1', 1, 1, 0, 1, 1.5, 2.5, 0, 0, 1)," +
            "(3, 'A2', 'A 2', 1, 1, 0, 1, 1.5, 2.5, 0, 0, 1), (4, 'J2', 'Jumping 2', 1, 1, 0, 1, 1.5, 2.5, 0, 0, 1);" +
            "INSERT INTO ttdisplayklassen (klassennr, wkart, name, turnierid) VALUES (2, 1, 'Small', 1), (3, 1, 'Medium', 1), (4, 1, 'Large', 1);");
        ComboBox cb = F<ComboBox>(f, "cbTurnierAuswahl");
        cb.DataSource = Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(db, 0, 1);
        // Setting DataSource does not run the selection, so the handler is called as a user's
        // choice would call it.
        TestEnv.Call(f, "cbTurnierAuswahl_SelectedIndexChanged", cb, EventArgs.Empty);
        TestEnv.Call(f, "buttonNavigation_Click", F<Button>(f, "btnTeilnehmer"), EventArgs.Empty);
    }

    // "Team neu/bearbeiten"; the open TeamEdit gets the user's input
    private void teamEdit(Action<TeamEdit> eingaben)
    {
        // Exceptions inside the dialog callback are held here and thrown after the handler
        // returns, so a failed assert ends the test instead of leaving the dialog open.
        Exception fehler = null;
        TestEnv.OnDialog = d =>
        {
            TeamEdit te = d as TeamEdit;
            // Any other dialog gets TestEnv's default answer.
            if (te == null) return false;
            // Marked first, so the timer's later ticks skip this dialog while the input runs.
            te.Tag = "answered";
            try { eingaben(te); }
            catch (Exception e) { fehler = e; te.Close(); }
            return true;
        };
        TestEnv.Call(f, "btnTeamEdit_Click", F<Button>(f, "btnTeamEdit"), EventArgs.Empty);
        TestEnv.OnDialog = null;
        if (fehler != null) throw fehler;
    }

    /// <summary>
    /// Sets the text and fires the KeyUp handler the dialog wires to that field: fields starting
    /// with tbHfd go to the dog handler details, the rest to the dog details; Enter and Back stand
    /// for picking a suggestion and deleting.
    /// </summary>
    private static void tippe(TeamEdit te, string feld, string text, Keys taste = Keys.A)
    {
        TextBox tb = F<TextBox>(te, feld);
        tb.Text = text;
        TestEnv.Call(te, feld.StartsWith("tbHfd") ? "tbHfDetails_KeyUp" : "hundDetail_KeyUp", tb, new KeyEventArgs(taste));
    }

    // a dog with its size and gender, the handler as owner, one start (discipline row, day), "gemeldet"
    private static void hund(TeamEdit te, string name, RadioButton groesse, RadioButton geschlecht, int disziplin, int tag)
    {
        tippe(te, "tbHdName", name);
        groesse.Checked = true;
        geschlecht.Checked = true;
        // Enabled only when the owner can be taken from the dog handler; otherwise the click is
        // skipped.
        if (te.btnHfIsHb.Enabled) TestEnv.Call(te, "btnHfIsHb_Click", te.btnHfIsHb, EventArgs.Empty);
        // The event arguments are (column, row): the column is the day and the row the discipline.
        TestEnv.Call(te, "dgvTeamStart_CellClick", te.dgvTeamStart, new DataGridViewCellEventArgs(tag, disziplin));
        // Setting Checked does not raise the click, so the handler is called as well.
        te.cbTeamGemeldet.Checked = true;
        TestEnv.Call(te, "cbTeamGemeldet_Click", te.cbTeamGemeldet, EventArgs.Empty);
    }

    private static void speichern(TeamEdit te)
    {
        // Fails here first when a required field is missing.
        Assert.True(te.btnTeamSave.Enabled);
        TestEnv.Call(te, "btnTeamSave_Click", te.btnTeamSave, EventArgs.Empty);
    }

    // Karin Meier with Bella (Medium, A1 day 1) and Rex (Large, A2 day 2): new handler, then the same handler again
    private void zweiTeams()
    {
        teamEdit(te =>
        {
            tippe(te, "tbHfdName", "Meier");
            tippe(te, "tbHfdVorname", "Karin");
            tippe(te, "tbHfdVerein", "HSV Lorsch");
            te.rbHfdFrau.Checked = true;
            hund(te, "Bella", te.rbHdMidi, te.rbHdHuendin, 0, 1);
            speichern(te);
        });
        // The second dialog retypes only the surname and confirms it with Enter, which takes the
        // existing dog handler; both teams then share one handler id.
        teamEdit(te =>
        {
            tippe(te, "tbHfdName", "Meier");
            tippe(te, "tbHfdName", "Meier", Keys.Enter);
            hund(te, "Rex", te.rbHdMaxi, te.rbHdRüde, 2, 2);
            speichern(te);
        });
    }

    private void waehleTeam(int startNr)
    {
        // Selects only the row whose "st.nr." equals the number; the click handler then reads that
        // selection.
        DataGridView dg = F<DataGridView>(f, "dgTurTeams");
        foreach (DataGridViewRow row in dg.Rows)
            row.Selected = row.Cells["st.nr."].Value.ToString().Equals(startNr.ToString());
        TestEnv.Call(f, "dgTurTeams_Click", dg, EventArgs.Empty);
    }

    private TeilnehmerDisplay team(string hundName)
    {
        // Returns null when no team matches, as the removal test checks.
        return TeilnehmerDisplay.getTeilnehmerByNames(dbA, "Karin", "Meier", hundName, Form1.turnierId);
    }

    private static int anzahl(DBConnect con, string tabelle)
    {
        return con.getDataSet("SELECT * FROM " + tabelle, tabelle).Tables[0].Rows.Count;
    }

    private int starts(TeilnehmerDisplay td)
    {
        // Result rows of the team's id, one per start.
        return Results.getResultList(dbA, "tag", 0, 0, td.getTeamIdAttr().intValue(), 0, Form1.turnierId).Rows.Count;
    }

    [Fact]
    public void TeamsAreEnteredThroughTeamEditAndAnIncompleteOneIsRefused()
    {
        zweiTeams();
        // A third team without a club: save stays disabled, and after cancel nothing of it is
        // stored.
        teamEdit(te =>
        {
            tippe(te, "tbHfdName", "Schulz");
            tippe(te, "tbHfdVorname", "Peter");
            hund(te, "Luna", te.rbHdMini, te.rbHdHuendin, 1, 1);
            Assert.False(te.btnTeamSave.Enabled);   // no club
            TestEnv.Call(te, "btnTeamCancel_Click", te.btnTeamCancel, EventArgs.Empty);
        });

        // One dog handler and two dogs: the second dialog reused the handler.
        Assert.Equal(1, anzahl(db, "hfb"));
        Assert.Equal(2, anzahl(db, "hund"));
        Assert.Equal(2, TeilnehmerDisplay.getAllTeilnehmerByWkId(dbA, "startnr", Form1.turnierId).Rows.Count);
        TeilnehmerDisplay bella = team("Bella"), rex = team("Rex");
        Assert.Equal(bella.getHfIdAttr().intValue(), rex.getHfIdAttr().intValue());
        Assert.Equal("Medium", Klassen.getKlasseById(dbA, bella.getKlassenIdAttr().intValue()).getBezeichnungAttr().toString());
        // One part per day split by ';': row 0 on day 1 sets character 1 of the first part, row 2
        // on day 2 character 3 of the second.
        Assert.Equal("01000000000000000000;00000000000000000000", bella.getCapDiszNrAttr().toString());
        Assert.Equal("00000000000000000000;00010000000000000000", rex.getCapDiszNrAttr().toString());
        Assert.Equal("15,00", bella.getStartgebuehrAttr().toString());
        Assert.Equal(1, starts(bella));   // one result row per start, disciplines weighted as 2^(19-x)
        Assert.Equal(1, starts(rex));
        // The list also carries a "neues Team" row.
        Assert.Equal(3, F<DataGridView>(f, "dgTurTeams").Rows.Count);   // "neues Team" and the two teams
    }

    [Fact]
    public void EditingATeamChangesOnlyThatTeam()
    {
        zweiTeams();
        waehleTeam(team("Bella").getStartNrAttr().intValue());
        teamEdit(te =>
        {
            Assert.Equal("Bella", te.tbHdName.Text);
            tippe(te, "tbHfdOrt", "Lorsch");
            // Adds row 1 on day 2 as a second start: two result rows and a fee of 2 × 15,00 =
            // 30,00.
            TestEnv.Call(te, "dgvTeamStart_CellClick", te.dgvTeamStart, new DataGridViewCellEventArgs(2, 1));
            speichern(te);
        });
        Assert.Equal("Lorsch", Hundefuehrer.getHundefuehrerById(db, team("Bella").getHfIdAttr().intValue()).getOrtAttr().toString());
        Assert.Equal(2, starts(team("Bella")));
        TeilnehmerDisplay rex = team("Rex");
        Assert.NotNull(rex);   // the other team of the handler keeps its dog
        foreach (DataRow r in Results.getResultList(dbA, "tag", 0, 0, rex.getTeamIdAttr().intValue(), 0, Form1.turnierId).Rows)
            Assert.StartsWith("Rex", r["hundname"].ToString());

        // a start taken back is stored at once, with the fee of the starts left
        Assert.Equal("30,00", team("Bella").getStartgebuehrAttr().toString());
        waehleTeam(team("Bella").getStartNrAttr().intValue());
        teamEdit(te =>
        {
            // Clicking the same cell again removes that start, and it stays removed even though
            // the dialog is cancelled.
            TestEnv.Call(te, "dgvTeamStart_CellClick", te.dgvTeamStart, new DataGridViewCellEventArgs(2, 1));
            TestEnv.Call(te, "btnTeamCancel_Click", te.btnTeamCancel, EventArgs.Empty);
        });
        Assert.Equal(1, starts(team("Bella")));
        Assert.Equal("15,00", team("Bella").getStartgebuehrAttr().toString());
    }

    [Fact]
    public void TheSelectedTeamIsShownAndItsGenderAndClassAreWritten()
    {
        zweiTeams();
        TeilnehmerDisplay rex = team("Rex");
        waehleTeam(rex.getStartNrAttr().intValue());
        Assert.Equal("Meier", F<TextBox>(f, "tbHfNachname").Text);
        Assert.Equal(rex.getStartNrAttr().toString(), F<Label>(f, "lTeamStartnr").Text);
        Assert.Equal("15,00", F<TextBox>(f, "tbTeamStartgebuehr").Text);
        Assert.True(F<RadioButton>(f, "rbHfFemale").Checked);
        // Large is the third class, so its third radio button is set.
        Assert.True(F<RadioButton>(f, "rbHundClass3").Checked);
        Assert.True(F<Button>(f, "btnTeamRemove").Enabled);

        // Each click writes at once: the dog handler's gender becomes "m" and the team moves to
        // Medium.
        RadioButton maennlich = F<RadioButton>(f, "rbHfMale"), medium = F<RadioButton>(f, "rbHundClass2");
        maennlich.Checked = true;
        TestEnv.Call(f, "rbHfTeam_Click", maennlich, EventArgs.Empty);
        medium.Checked = true;
        TestEnv.Call(f, "rbHfTeam_Click", medium, EventArgs.Empty);
        Assert.Equal("m", Hundefuehrer.getHundefuehrerById(db, rex.getHfIdAttr().intValue()).getGeschlechtAttr().toString());
        Assert.Equal("Medium", Klassen.getKlasseById(dbA, team("Rex").getKlassenIdAttr().intValue()).getBezeichnungAttr().toString());
        Assert.Equal(3, Hund.getHundById(db, rex.getHundeIdAttr().intValue()).getMinMaxAttr().intValue());
    }

    [Fact]
    public void ARemovedTeamLeavesListAndDatabase()
    {
        zweiTeams();
        TeilnehmerDisplay rex = team("Rex");
        waehleTeam(rex.getStartNrAttr().intValue());
        TestEnv.Call(f, "btnTeamRemove_Click", F<Button>(f, "btnTeamRemove"), EventArgs.Empty);
        Assert.Null(team("Rex"));
        // The old object's team id finds no result rows, so the results went with the team.
        Assert.Equal(0, starts(rex));
        Assert.NotNull(team("Bella"));
        // Only "neues Team" and the other team remain.
        Assert.Equal(2, F<DataGridView>(f, "dgTurTeams").Rows.Count);
    }

    [Fact]
    public void AClickOnTheListAfterSaveCancelAndRemovalFindsARowSelected()
    {
        DataGridView dg = F<DataGridView>(f, "dgTurTeams");
        zweiTeams();
        // Each click after save, cancel and removal must run without an exception; the only assert
        // checks the row selected after the removal.
        TestEnv.Call(f, "dgTurTeams_Click", dg, EventArgs.Empty);
        teamEdit(te => TestEnv.Call(te, "btnTeamCancel_Click", te.btnTeamCancel, EventArgs.Empty));
        TestEnv.Call(f, "dgTurTeams_Click", dg, EventArgs.Empty);
        waehleTeam(team("Rex").getStartNrAttr().intValue());
        TestEnv.Call(f, "btnTeamRemove_Click", F<Button>(f, "btnTeamRemove"), EventArgs.Empty);
        TestEnv.Call(f, "dgTurTeams_Click", dg, EventArgs.Empty);
        // After the removal the selection falls on "neues Team", with start number 0.
        Assert.Equal("0", dg.SelectedRows[0].Cells["st.nr."].Value.ToString());   // "neues Team"
        TestEnv.Call(f, "rbHfTeam_Click", F<RadioButton>(f, "rbHfMale"), EventArgs.Empty);   // "neues Team" chosen, the list refilled
        TestEnv.Call(f, "dgTurTeams_Click", dg, EventArgs.Empty);
    }

    // club and Verband (then the name): a text without suggestions, then one with suggestions
    [Fact]
    public void TypingDeletingAndRetypingClubAndVerbandKeepsTeamEditWorking()
    {
        // One club and one dog handler to suggest, so the typing below alternates between texts
        // with and without matches.
        SQLObjekt.executeUpdate(db, "INSERT INTO verein (verein) VALUES ('HSV Lorsch');" +
            "INSERT INTO hfb (vorname, nachname, mitglnr, fuehrer) VALUES ('Karin', 'Meier', '4711', 1);");
        teamEdit(te =>
        {
            tippe(te, "tbHfdVerein", "HSX");
            tippe(te, "tbHfdName", "Mei");
            tippe(te, "tbHfdVerein", "HSX");
            // "HS" matches the stored club, so the suggestions return after a text that had none.
            tippe(te, "tbHfdVerein", "HS", Keys.Back);
            foreach (string verband in new[] { "X", "", "D" })
            {
                te.cbHfdVerband.Text = verband;
                TestEnv.Call(te, "tbHfDetails_KeyUp", te.cbHfdVerband, new KeyEventArgs(Keys.Back));
            }
            // After "X" and an empty text, "D" selects the only association in the suggestion
            // list.
            Assert.Equal("DVG", F<ListBox>(te, "lbHfd").SelectedItem);
            TestEnv.Call(te, "btnTeamCancel_Click", te.btnTeamCancel, EventArgs.Empty);
        });
    }

    // master data (turnier 0, numbered 0 as the Stammdaten panel makes them), then "neues Turnier" with two days
    [Fact]
    public void ATournamentMadeInThePanelTakesTeams()
    {
        // Master rows of tournament 0, all numbered 0: saving the new tournament must take them
        // over with numbers of its own for the same codes to come out.
        SQLObjekt.executeUpdate(dbA, "INSERT INTO ttdisplaydisziplinen (disziplinnr, kuerzel, name, wkart, mitnote, punktelauf, mitfaktor, faktor, minmsec, fixed, dynamisch, turnierid) VALUES " +
            "(0, 'A1', 'A 1', 1, 1, 0, 0, 0, 0, 0, 0, 0), (0, 'J1', 'Jumping 1', 1, 1, 0, 0, 0, 0, 0, 0, 0), (0, 'A2', 'A 2', 1, 1, 0, 0, 0, 0, 0, 0, 0);" +
            "INSERT INTO ttdisplayklassen (klassennr, wkart, name, turnierid) VALUES (0, 1, 'Small', 0), (0, 1, 'Medium', 0), (0, 1, 'Large', 0);");
        F<TextBox>(f, "tbTurnierAuswahl").Text = "Sommerturnier";
        F<CheckBox>(f, "cbTurnierNeu").Checked = true;
        TestEnv.Call(f, "btnEdit_Click", F<Button>(f, "btnTurEdit"), EventArgs.Empty);
        F<DateTimePicker>(f, "dtpTurnierVon").Value = new DateTime(2026, 7, 4);
        F<DateTimePicker>(f, "dtpTurnierBis").Value = new DateTime(2026, 7, 5);
        TestEnv.Call(f, "btnTurSave_Click", F<Button>(f, "btnTurSave"), EventArgs.Empty);
        // The constructor's tournament is 1, so the new one is 2 and is now the selected
        // tournament.
        Assert.Equal(2, Form1.turnierId);
        TestEnv.Call(f, "buttonNavigation_Click", F<Button>(f, "btnTeilnehmer"), EventArgs.Empty);

        zweiTeams();
        TeilnehmerDisplay bella = team("Bella"), rex = team("Rex");
        // The same discipline codes and class as on the tournament made by SQL, so the panel
        // numbered the copied rows alike.
        Assert.Equal("01000000000000000000;00000000000000000000", bella.getCapDiszNrAttr().toString());
        Assert.Equal("00000000000000000000;00010000000000000000", rex.getCapDiszNrAttr().toString());
        Assert.Equal("Large", Klassen.getKlasseById(dbA, rex.getKlassenIdAttr().intValue()).getBezeichnungAttr().toString());
        Assert.Equal(1, starts(bella));
        Assert.Equal(1, starts(rex));
        Assert.Equal(3, F<DataGridView>(f, "dgTurTeams").Rows.Count);
    }

    [Fact]
    public void SwappingStartNumbersMovesTheResultsToo()
    {
        zweiTeams();
        int bella = team("Bella").getStartNrAttr().intValue(), rex = team("Rex").getStartNrAttr().intValue();
        F<TextBox>(f, "navTurnierChg").Text = bella.ToString();
        F<TextBox>(f, "navTurnierCbChg").Text = rex.ToString();
        // The two start numbers are exchanged, each team's result rows follow with the new number.
        TestEnv.Call(f, "navTurnierBtnChange_Click", F<Button>(f, "navTurnierBtnChange"), EventArgs.Empty);
        Assert.Equal(rex, team("Bella").getStartNrAttr().intValue());
        Assert.Equal(bella, team("Rex").getStartNrAttr().intValue());
        foreach (DataRow r in Results.getResultList(dbA, "tag", 0, 0, team("Rex").getTeamIdAttr().intValue(), 0, Form1.turnierId).Rows)
            Assert.Equal(bella.ToString(), r["startnr"].ToString());
    }

    [Fact]
    public void SwappingNamesChangesHandlerAndAllHisTeams()
    {
        zweiTeams();
        int hfId = team("Rex").getHfIdAttr().intValue();
        waehleTeam(team("Rex").getStartNrAttr().intValue());
        // First and last name of the selected team's dog handler are exchanged in the main
        // database and in both of its teams.
        TestEnv.Call(f, "btnChgNames_Click", F<Button>(f, "btnChgNames"), EventArgs.Empty);
        Assert.Equal("Meier", Hundefuehrer.getHundefuehrerById(db, hfId).getVornameAttr().toString());
        Assert.Equal(2, TeilnehmerDisplay.getAllTeilnehmerByWkId(dbA, "startnr", Form1.turnierId).Select("hfvorname='Meier' AND hfnachname='Karin'").Length);
    }

    [Fact]
    public void ResultRowsAreCreatedFromTheDisciplineCodesOfEveryTeam()
    {
        zweiTeams();
        // With the result rows gone and every teamnr shifted, the rows button9 creates can come
        // only from each team's stored discipline codes.
        SQLObjekt.executeUpdate(dbA, "DELETE FROM ttdisplayresults; UPDATE ttdisplayteilnehmer SET teamnr = teamnr + 10;");
        TestEnv.Call(f, "button9_Click", F<Button>(f, "button9"), EventArgs.Empty);
        Assert.Equal(1, starts(team("Bella")));
        Assert.Equal(1, starts(team("Rex")));
    }

    [Fact]
    public void StartNoAutomatNumbersLandInDatabaseAndList()
    {
        zweiTeams();
        TestEnv.OnDialog = d =>
        {
            if (!(d is StartNoAutomat)) return false;
            d.Tag = "answered";
            // Runs the numbering with the dialog's stored settings; other dialogs get the default
            // answers.
            TestEnv.Call(d, "btnRunStartNr_Click", F<Button>(d, "btnRunStartNr"), EventArgs.Empty);
            return true;
        };
        TestEnv.Call(f, "btnStartNoAutomat_Click", F<Button>(f, "btnStartNoAutomat"), EventArgs.Empty);
        TestEnv.OnDialog = null;
        // the stored mode "10ner, min. frei", at least 3 free: A1 Medium from 1, A2 Large at the next ten
        Assert.Equal(1, team("Bella").getStartNrAttr().intValue());
        Assert.Equal(10, team("Rex").getStartNrAttr().intValue());
        DataGridView dg = F<DataGridView>(f, "dgTurTeams");
        // The list is refilled, and its last row shows 10.
        Assert.Equal("10", dg.Rows[dg.Rows.Count - 1].Cells["st.nr."].Value.ToString());
    }
}
