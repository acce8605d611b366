/*
 * Drives the main window as a user would: it sets Form1's private controls, calls its private
 * event handlers through TestEnv, and then checks the result on screen and in the database through
 * DBConnect. Each test starts Form1 on a fresh folder from TestEnv.NewDbFolder, so no test sees
 * another's data. The tournament test closes the window and starts it again on the same folder,
 * which shows that edits are stored and not just left in the controls. The settings test also
 * reads the registry and the new folders to confirm the database and report files moved there with
 * their data.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using DBFramework;
using VerwaltungDbBib;
using Xunit;

// Tournaments, master data and settings through the main window's own handlers.
public class TurnierTests
{
    /// <summary>
    /// Shorthand for TestEnv.Get, which fetches a member of the form by its name; the type argument
    /// is the type it is read as, such as TextBox[] for the array tbTurnierTsNr.
    /// </summary>
    private static T F<T>(Form f, string name) { return TestEnv.Get<T>(f, name); }

    // as a user: name typed, "neues Turnier", Bearbeiten, fields, Speichern
    private static void neuesTurnier(Form f, string name, string verein, string ort, string richter, int tage, string tsNr, string landesGrp = "")
    {
        // The name is typed and cbTurnierNeu ticked before Bearbeiten, in the order a user would
        // do it; only the save at the end makes the tournament readable by the tests.
        F<TextBox>(f, "tbTurnierAuswahl").Text = name;
        F<CheckBox>(f, "cbTurnierNeu").Checked = true;
        TestEnv.Call(f, "btnEdit_Click", F<Button>(f, "btnTurEdit"), EventArgs.Empty);
        F<TextBox>(f, "tbTurnierVerein").Text = verein;
        F<TextBox>(f, "tbTurnierOrt").Text = ort;
        F<DateTimePicker>(f, "dtpTurnierVon").Value = new DateTime(2026, 4, 11);
        // Bis is Von plus tage minus one days: tage = 1 gives the same day and tage = 2 the day
        // after. Any tage above 20 would ask for an April day past 30 and make the DateTime
        // constructor throw.
        F<DateTimePicker>(f, "dtpTurnierBis").Value = new DateTime(2026, 4, 10 + tage);
        F<TextBox>(f, "tbTurnierLr").Text = richter;
        // The exam leader's name is the same for every tournament made here; the first test finds
        // it again after a restart.
        F<TextBox>(f, "tbPrfLtgName").Text = "Becker";
        F<TextBox>(f, "tbPrfLtgVorname").Text = "Anna";
        // Only the first box of the TS-number array is filled.
        F<TextBox[]>(f, "tbTurnierTsNr")[0].Text = tsNr;
        // landesGrp defaults to empty, so a tournament made without one shows an empty box and, as
        // the first test checks, stores a group id of 0.
        F<ComboBox>(f, "cbTurnierLandesGrp").Text = landesGrp;
        TestEnv.Call(f, "btnTurSave_Click", F<Button>(f, "btnTurSave"), EventArgs.Empty);
    }

    /// <summary>
    /// Selects a tournament by its display text. If the name is not in the list, IndexOf gives -1
    /// and the selection is cleared instead of failing here, so a wrong name only shows up in the
    /// asserts that follow.
    /// </summary>
    private static void waehle(Form f, string name)
    {
        ComboBox cb = F<ComboBox>(f, "cbTurnierAuswahl");
        cb.SelectedIndex = TestEnv.ItemTexts(cb).IndexOf(name);
    }

    [Fact]
    public void TournamentsAreCreatedSwitchedEditedAndKept()
    {
        // The folder is kept so that the second start of Form1 opens the same databases.
        string dir = TestEnv.NewDbFolder();
        Form f = TestEnv.StartForm1(dir);
        // Two tournaments are made so that switching between them shows each keeps its own fields.
        // Only the first has a Landesgruppe and two judges in one semicolon-separated string.
        neuesTurnier(f, "Frühjahrsturnier", "HSV Lorsch", "Lorsch", "Meier Hans; Schulz Eva", 2, "TS-11", "LG Nord");
        neuesTurnier(f, "Herbstturnier", "SV Bensheim", "Bensheim", "Koch Peter", 1, "TS-77");

        waehle(f, "Frühjahrsturnier");
        Assert.Equal("Lorsch", F<TextBox>(f, "tbTurnierOrt").Text);
        Assert.Equal("HSV Lorsch", F<TextBox>(f, "tbTurnierVerein").Text);
        Assert.Equal("Meier Hans; Schulz Eva", F<TextBox>(f, "tbTurnierLr").Text);
        Assert.Equal("TS-11", F<TextBox[]>(f, "tbTurnierTsNr")[0].Text);
        Assert.Equal("LG Nord", F<ComboBox>(f, "cbTurnierLandesGrp").Text);
        waehle(f, "Herbstturnier");
        Assert.Equal("Bensheim", F<TextBox>(f, "tbTurnierOrt").Text);
        Assert.Equal("", F<ComboBox>(f, "cbTurnierLandesGrp").Text);      // none of its own
        Assert.Equal("TS-77", F<TextBox[]>(f, "tbTurnierTsNr")[0].Text);

        // The edit uses the same Bearbeiten and Speichern handlers and changes only the place.
        TestEnv.Call(f, "btnEdit_Click", F<Button>(f, "btnTurEdit"), EventArgs.Empty);
        F<TextBox>(f, "tbTurnierOrt").Text = "Bensheim-Auerbach";
        TestEnv.Call(f, "btnTurSave_Click", F<Button>(f, "btnTurSave"), EventArgs.Empty);
        // Closing and starting again on the same folder makes the checks below read stored values,
        // not whatever is still in the controls.
        f.Close();

        f = TestEnv.StartForm1(dir);
        waehle(f, "Herbstturnier");
        Assert.Equal("Bensheim-Auerbach", F<TextBox>(f, "tbTurnierOrt").Text);
        Assert.Equal("Becker", F<TextBox>(f, "tbPrfLtgName").Text);
        // After waehle, the static Form1.turnierId holds the selected tournament's id; this line
        // and the next use it to load the stored row directly. A missing Landesgruppe is stored as
        // 0.
        Assert.Equal(0, Turnier.getTurnierById(F<DBConnect>(f, "dbCon"), CydeFen.Form1.turnierId).getLandesGrpIdAttr().intValue());
        waehle(f, "Frühjahrsturnier");
        Turnier t = Turnier.getTurnierById(F<DBConnect>(f, "dbCon"), CydeFen.Form1.turnierId);
        Assert.Equal("Frühjahrsturnier", t.getBezeichnungAttr().toString());
        Assert.Equal(2, t.getSchutzTageAttr().intValue());
        // DatumTag2 is the Bis date as eight-digit text; it is one day after Von because tage was
        // 2.
        Assert.Equal("20260412", t.getDatumTag2Attr().toString());
        // The two judges typed as one string are stored as two ids, again joined by ';'.
        Assert.Equal(2, t.getLrIdsAttr().toString().Split(';').Length);
        f.Close();
    }

    [Fact]
    public void ANewTournamentWithoutNameIsRefused()
    {
        string dir = TestEnv.NewDbFolder();
        Form f = TestEnv.StartForm1(dir);
        // An empty name with the other fields filled: saving must be refused with a dialog that
        // mentions Bezeichnung.
        neuesTurnier(f, "", "HSV Lorsch", "Lorsch", "", 1, "");
        Assert.Contains(TestEnv.Dialogs, d => d.Contains("Bezeichnung"));
        // Nothing was stored: organiser 0 with tournament type 1, the same pair the settings test
        // uses, gives no rows.
        Assert.Equal(0, Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(F<DBConnect>(f, "dbCon"), 0, 1).Rows.Count);
        f.Close();
    }

    [Fact]
    public void DisciplinesAreAddedEditedUntickedAndDeleted()
    {
        Form f = TestEnv.StartForm1(TestEnv.NewDbFolder());
        TestEnv.Call(f, "buttonNavigation_Click", F<Button>(f, "btnStammdaten"), EventArgs.Empty);
        DataGridView dgv = F<DataGridView>(f, "dgvStammDisz");
        DBConnect dbA = F<DBConnect>(f, "dbConA");

        // The navigator's add handler creates the single row, which is then filled cell by cell.
        TestEnv.Call(f, "bNavAddItemDisz_Click", null, EventArgs.Empty);
        Assert.Equal(1, dgv.Rows.Count);
        DataGridViewRow row = dgv.Rows[0];
        row.Cells["name"].Value = "Jumping";
        row.Cells["Dyn"].Value = true;
        row.Cells["mFaktor"].Value = true;
        row.Cells["faktor"].Value = 1.5;
        // One end-edit call, on column 3 of row 0, is enough for the name, both flags and the
        // factor to be found in the database afterwards.
        TestEnv.Call(f, "dgvDisziplinen_CellEndEdit", dgv, new DataGridViewCellEventArgs(3, 0));
        // Flags come back as ints, 1 for ticked; every lookup here passes the same 1 and 0 after
        // the name.
        AgilityDbBib.Disziplinen d = AgilityDbBib.Disziplinen.getDisziplinByName(dbA, "Jumping", 1, 0);
        Assert.Equal(1, d.getDynamischAttr().intValue());
        Assert.Equal(1, d.getMitFaktorAttr().intValue());

        // unticking "Dyn" and "mFaktor" by mouse, then leaving the row
        foreach (string spalte in new[] { "Dyn", "mFaktor" })
        {
            // For each checkbox column the current cell moves there, a left mouse-up is delivered
            // and the edit ends, as a click and then leaving the row would do. Both flags go from
            // 1 to 0 while the factor of 1.5 stays.
            dgv.CurrentCell = row.Cells[spalte];
            TestEnv.Call(f, "dgvDisziplinen_CellMouseUp", dgv, new DataGridViewCellMouseEventArgs(row.Cells[spalte].ColumnIndex, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            TestEnv.Call(f, "dgvDisziplinen_CellEndEdit", dgv, new DataGridViewCellEventArgs(row.Cells[spalte].ColumnIndex, 0));
        }
        d = AgilityDbBib.Disziplinen.getDisziplinByName(dbA, "Jumping", 1, 0);
        Assert.Equal(0, d.getDynamischAttr().intValue());
        Assert.Equal(0, d.getMitFaktorAttr().intValue());
        Assert.Equal(1.5f, d.getFaktorAttr().realValue());

        // The navigator position is 1-based, so "1" points the delete at the only row; sender and
        // event args are passed as null.
        F<ToolStripTextBox>(f, "bNavDiszPos").Text = "1";
        TestEnv.Call(f, "bNavDiszDelete_MouseDown", null, null);
        // The discipline is gone from both the database and the grid.
        Assert.Null(AgilityDbBib.Disziplinen.getDisziplinByName(dbA, "Jumping", 1, 0));
        Assert.Equal(0, dgv.Rows.Count);
        f.Close();
    }

    [Fact]
    public void AClassAddedIsListedEditedAndDeleted()
    {
        Form f = TestEnv.StartForm1(TestEnv.NewDbFolder());
        TestEnv.Call(f, "buttonNavigation_Click", F<Button>(f, "btnStammdaten"), EventArgs.Empty);
        DataGridView dgv = F<DataGridView>(f, "dgvStammClass");
        DBConnect dbA = F<DBConnect>(f, "dbConA");

        TestEnv.Call(f, "bNavClassAdd_Click", null, EventArgs.Empty);
        Assert.Equal("Neue Klasse", dgv.Rows[0].Cells["name"].Value);
        dgv.EndEdit();
        dgv.Rows[0].Cells["name"].Value = "Small";
        // The shoulder height is typed with its unit, but only the number 35 is stored, as the
        // next check shows.
        dgv.Rows[0].Cells["schulterhoehe"].Value = "35 cm";
        TestEnv.Call(f, "dgvKlassen_CellEndEdit", dgv, new DataGridViewCellEventArgs(3, 0));
        AgilityDbBib.Klassen k = AgilityDbBib.Klassen.getKlasseByName(dbA, "Small", 1, 0);
        Assert.Equal("35", k.getSchulterhoeheAttr().toString());

        // The class delete gets MouseDown and then Click, the order a real press produces.
        F<ToolStripTextBox>(f, "bNavClassPos").Text = "1";
        TestEnv.Call(f, "bNavClassDelete_MouseDown", null, null);
        TestEnv.Call(f, "bNavClassDelete_Click", null, EventArgs.Empty);
        Assert.Null(AgilityDbBib.Klassen.getKlasseByName(dbA, "Small", 1, 0));
        Assert.Equal(0, dgv.Rows.Count);
        f.Close();
    }

    [Fact]
    public void PathsSetInTheSettingsAreStoredAndUsed()
    {
        // Three separate fresh folders: the starting folder, the new database folder and the new
        // report folder.
        string dir = TestEnv.NewDbFolder(), neu = TestEnv.NewDbFolder(), neuReport = TestEnv.NewDbFolder();
        Form f = TestEnv.StartForm1(dir);
        // A tournament saved before the move, so the test can show that existing data goes along
        // to the new folder.
        Turnier.getNeuesTurnier(F<DBConnect>(f, "dbCon"), "Altturnier", "", 0, 1).syncMitDB(F<DBConnect>(f, "dbCon"));
        // The hook fills the path dialog's two boxes and presses its save. It returns true only
        // for FormPathConfig and false for any other dialog.
        TestEnv.OnDialog = dlg =>
        {
            if (!(dlg is CydeFen.FormPathConfig)) return false;
            F<TextBox>(dlg, "tbConfigDBPath").Text = neu;
            F<TextBox>(dlg, "tbConfigReportPath").Text = neuReport;
            TestEnv.Call(dlg, "btnConfigPathSave_Click", F<Button>(dlg, "btnConfigPathSave"), EventArgs.Empty);
            return true;
        };
        // The finally block resets OnDialog, so a throwing menu handler does not leave the hook in
        // place.
        try { TestEnv.Call(f, "tsMIPfade_Click", null, EventArgs.Empty); }
        finally { TestEnv.OnDialog = null; }

        // The database path is read from the default user's hive; OpenSubKey with just a name
        // opens the key read-only, and it is closed after the check.
        RegistryKey ttKey = Registry.Users.OpenSubKey(@".DEFAULT\Software\TT-Agility");
        Assert.Equal(neu, ttKey.GetValue("DB-Path"));
        ttKey.Close();
        // The database file and a report file now exist in the new folders, and the tournament
        // saved before the move is found in the moved database.
        Assert.True(File.Exists(Path.Combine(neu, "Agility-SelraLor.sqlite")));
        Assert.True(File.Exists(Path.Combine(neuReport, "einmessen.rpc")));
        Assert.NotNull(Turnier.getTurnierByNameVeranstalterIdAndturnierArtId(new DBConnect(Path.Combine(neu, "Agility-SelraLor.sqlite")), "Altturnier", 0, 1));
        // the program goes on with the databases in the new folder
        Turnier.getNeuesTurnier(F<DBConnect>(f, "dbCon"), "Pfadturnier", "", 0, 1).syncMitDB(F<DBConnect>(f, "dbCon"));
        // A tournament saved through the window's own connection after the change lands in the new
        // file, so dbCon now points at the new path.
        Assert.NotNull(Turnier.getTurnierByNameVeranstalterIdAndturnierArtId(new DBConnect(Path.Combine(neu, "Agility-SelraLor.sqlite")), "Pfadturnier", 0, 1));
        f.Close();
    }
}
