/*
 * Drives the ring window FormWettkampf end to end, with a Python process that emulates the timing
 * device running beside it. The constructor starts that process. Its output lines collect in
 * basisLog, which Basis searches, and Geraet writes commands to its input. Every test builds its
 * tables through OeffneAnlage, which lets Form1 create the ring window and keeps that instance in
 * wk. Warte polls a condition while pumping the WinForms message loop, so serial and timer events
 * keep being handled during a wait. Private controls and handlers are reached by name through
 * TestEnv, and Dispose closes the windows before killing the process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using CydeFen;
using DBFramework;
using Xunit;

// The ring. Form1 opens FormWettkampf as a user does (Wettkampf, Anlage); the timing device
// is the stand-in stubs/timing-device/basis.py on a pseudo-terminal (needs LD_PRELOAD=.../ptyctl.so).
public class WettkampfTests : IDisposable
{
    /// <summary>
    /// The emulator process, started per test instance. It is killed in Dispose, or in the
    /// constructor if the startup wait fails.
    /// </summary>
    private readonly Process basis;
    /// <summary>
    /// Filled by the asynchronous output reader, so every read and write locks it. It is never
    /// cleared, so lines from earlier in the same test still match.
    /// </summary>
    private readonly List<string> basisLog = new List<string>();
    /// <summary>
    /// A new database folder per instance; the emulator also gets a display-registry path inside
    /// it.
    /// </summary>
    private readonly string dir = TestEnv.NewDbFolder();
    private Form1 f1;
    private FormWettkampf wk;

    /// <summary>
    /// CallerFilePath supplies this source file's compile-time path, so the stub folder is found
    /// relative to the source tree and not to the working directory.
    /// </summary>
    private static string StubDir([CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "..", "stubs", "timing-device");
    }

    public WettkampfTests()
    {
        Assert.True((Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains("ptyctl"),
            "the pty stand-in needs LD_PRELOAD=stubs/timing-device/ptyctl.so");
        // -u makes Python write unbuffered, so each line reaches OutputDataReceived as soon as it
        // is printed; standard input is redirected for Geraet.
        var psi = new ProcessStartInfo("python3", string.Format("-u \"{0}\" --dir \"{1}\" --display-registry \"{2}\"",
            Path.Combine(StubDir(), "basis.py"), Environment.CurrentDirectory, Path.Combine(dir, "registry-display")))
        { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        basis = Process.Start(psi);
        // A null Data marks the end of the stream and is skipped.
        basis.OutputDataReceived += (s, e) => { if (e.Data != null) lock (basisLog) basisLog.Add(e.Data); };
        basis.BeginOutputReadLine();
        // Waits up to the default 5000 ms for the emulator to report that the base station is on.
        try { Warte(() => Basis("Basisstation an")); }
        catch { basis.Kill(); throw; }                                   // xunit calls no Dispose then
    }

    public void Dispose()
    {
        try
        {
            // The ring window is closed before Form1, which owns it.
            if (wk != null && !wk.IsDisposed) wk.Close();
            if (f1 != null)
            {
                TestEnv.Get<Timer>(f1, "timer").Stop();   // the main window's timer does not end with it
                f1.Close();
            }
        }
        finally
        {
            // In finally, so the process ends even if closing a form throws; WaitForExit keeps it
            // from outliving the test.
            basis.Kill();
            basis.WaitForExit();
        }
    }

    /// <summary>
    /// True as soon as any logged line so far contains text, including lines logged earlier in the
    /// test.
    /// </summary>
    private bool Basis(string text) { lock (basisLog) return basisLog.Exists(l => l.Contains(text)); }
    /// <summary>
    /// Flush sends the command at once instead of leaving it in the writer's buffer.
    /// </summary>
    private void Geraet(string command) { basis.StandardInput.WriteLine(command); basis.StandardInput.Flush(); }

    /// <summary>
    /// Polls every 10 ms and pumps messages in between, so events that the forms handle on this
    /// thread still run. On timeout it fails with the calling line and the device log, leaving out
    /// STATUS lines and lines ending in &gt;OK.
    /// </summary>
    private void Warte(Func<bool> bedingung, int ms = 5000, [CallerLineNumber] int zeile = 0)
    {
        var sw = Stopwatch.StartNew();
        while (!bedingung())
        {
            if (sw.ElapsedMilliseconds > ms)
                lock (basisLog) Assert.True(false, "timeout, line " + zeile + "; device: " + string.Join(" | ", basisLog.FindAll(l => !l.Contains("STATUS") && !l.EndsWith(">OK"))));
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Reads a private member of the ring window by name.
    /// </summary>
    private T W<T>(string name) { return TestEnv.Get<T>(wk, name); }
    /// <summary>
    /// Calls a handler of the ring window with the named control as sender, as a click would.
    /// </summary>
    private void Klick(string handler, string control) { TestEnv.Call(wk, handler, W<object>(control), EventArgs.Empty); }
    /// <summary>
    /// Compares start numbers as text, so the cell's value type does not matter; returns null when
    /// no row has that number.
    /// </summary>
    private DataGridViewRow Zeile(int startnr)
    {
        foreach (DataGridViewRow r in wk.dgvTeilnehmer.Rows)
            if (r.Cells["startnr"].Value.ToString() == startnr.ToString()) return r;
        return null;
    }

    // a tournament with judge, discipline, class and three starters; Form1 opens the ring window on it
    private void OeffneAnlage(int laenge = 0, int stdzeit = 0, int maxzeit = 0)
    {
        // Form1 is started and closed once in dir before any insert. The second start below then
        // opens the tournament that the inserts create.
        TestEnv.StartForm1(dir).Close();
        var db = new DBConnect(Path.Combine(dir, "Agility-SelraLor.sqlite"));
        // Two tournaments, 1 and 2, and one judge; the course test later switches to tournament 2.
        SQLObjekt.executeUpdate(db, "INSERT INTO turnier (turnierid, veranstalterid, turnierartid, bezeichnung, angelegt, datumtag1, ts_days, lrids) "
            + "VALUES (1, 1, 1, 'Frühjahrsturnier', '20260401', '20260401', 1, '1'), (2, 1, 1, 'Wintercup', '20260101', '20260101', 1, '1');"
            + "INSERT INTO richter (richterid, vorname, nachname, deleted, lr) VALUES (1, 'Erika', 'Mustermann', 0, 1);");
        var dbA = new DBConnect(Path.Combine(dir, "tt-display-agility.db"));
        // {0} is the id of the tournament, discipline, class and course at once; {1} to {3} are
        // length, standard time and maximum time. The maximum factor is fixed at 1.5.
        string lauf = "INSERT INTO ttdisplaydisziplinen (disziplinid, disziplinnr, kuerzel, name, wkart, mitfaktor, faktor, minmsec, dynamisch, turnierid) VALUES ({0}, 1, 'A1', 'Agility 1', 1, 0, 0, 0, 0, {0});"
            + "INSERT INTO ttdisplayklassen (klassenid, klassennr, wkart, name, turnierid) VALUES ({0}, 1, 1, 'Large', {0});"
            + "INSERT INTO ttdisplayparcours (parcoursid, turnierid, disziplinnr, classnr, modus, tag, lrid, faktor, maxfaktor, msec, minmsec, laenge, stdzeit, maxzeit, bestzeit, canivaclass) VALUES ({0}, {0}, 1, 1, 0, 1, 0, 0, 1.5, 0, 0, {1}, {2}, {3}, 0, '');";   // turnier, discipline, class and course {0}
        // {0} start number, {1} handler, {2} dog; {3} serves as result id, team id and start
        // position; {4} is the tournament, class and discipline id.
        string ergebnis = "INSERT INTO ttdisplayresults (rang, startnr, hfname, hundname, laufzeit, verweigerung, fehler, zeitfehler, gesamt, msec, disq, note, resultid, turnierid, tag, classid, classsort, disziplinid, disziplinsort, teamid, startpos, strafpunkte, gestartet, parcoursid, edit, canivaclass) "
            + "VALUES ('', {0}, '{1}', '{2}', 0, 0, 0, 0, 0, 0, '', '', {3}, {4}, 1, {4}, 1, {4}, 1, {3}, {3}, 0, 0, 0, 0, '');";   // turnier, class and discipline {4}
        // Tournament 1's course takes the method's arguments, which default to 0. For example,
        // OeffneAnlage(170, 45, 68) stores length 170, standard time 45 and maximum time 68.
        string sql = string.Format(lauf, 1, laenge, stdzeit, maxzeit);
        string[] hf = { "Berg Anna", "Krüger Jens", "Weiß Lena" }, hund = { "Bella", "Rocky", "Luna" };
        // Starters 101, 102 and 103 get ids 1 to 3 in tournament 1.
        for (int i = 0; i < 3; i++)
            sql += string.Format(ergebnis, 101 + i, hf[i], hund[i], i + 1, 1);
        // Tournament 2 has a fixed course of 180, 50 and 75, and starters 201 and 202 with ids 4
        // and 5.
        sql += string.Format(lauf, 2, 180, 50, 75);
        for (int i = 0; i < 2; i++)   // a second tournament, listed after the first
            sql += string.Format(ergebnis, 201 + i, "Wolf Tom", "Max", 4 + i, 2);
        SQLObjekt.executeUpdate(dbA, sql);

        // The second start reads the inserted rows. Index 0 picks the first tournament.
        f1 = TestEnv.StartForm1(dir);
        TestEnv.Get<ComboBox>(f1, "cbTurnierAuswahl").SelectedIndex = 0;
        TestEnv.Call(f1, "buttonNavigation_Click", TestEnv.Get<Button>(f1, "btnWettkampf"), EventArgs.Empty);
        TabControl tabs = TestEnv.Get<TabControl>(f1, "tabControlWk");
        tabs.SelectedTab = TestEnv.Get<TabPage>(f1, "tabWkAnlage");   // the ring PC goes straight to Anlage
        // fWk is taken only after the Anlage tab is selected. Every later helper works on this
        // instance.
        wk = f1.fWk;
        // Waits until the ring window has found its serial port and the emulator has logged the
        // given frame.
        Warte(() => FormWettkampf.portFound && Basis("<00 20 10 00000742>"));
        Application.DoEvents();
    }

    private void Parameter(string laenge, string maxFaktor, string sollzeit)
    {
        // Sets length, maximum factor and standard time in that order, and calls the KeyUp handler
        // after each field as if it had been typed. Any key works here.
        foreach (var feld in new[] { new[] { "tbLaenge", laenge }, new[] { "tbMaxFaktor", maxFaktor }, new[] { "tbStdZeit", sollzeit } })
        {
            TextBox tb = W<TextBox>(feld[0]);
            tb.Text = feld[1];
            TestEnv.Call(wk, "tbFaktor_KeyUp", tb, new KeyEventArgs(Keys.D0));
        }
    }

    // start, then the stop once the clock shows a time (a stop while it shows 0.00 is ignored)
    private void Lauf(string zeit)
    {
        Geraet("start");
        // The stop is sent only after the clock has left 0.00 and running is 1.
        Warte(() => W<Label>("LCD5_2").Text != "0.00" && FormWettkampf.running == 1);
        Geraet("stop " + zeit);
        // The button returns to "Start freigeben" once the run is finished.
        Warte(() => wk.btnRunning.Text == "Start freigeben");
    }

    [Fact]
    public void AHeatRunsWithDeviceTimesFaultsAndDisqualificationAndIsRanked()
    {
        OeffneAnlage();
        // The device control is switched on before the heat, by the same handler as the menu.
        TestEnv.Call(wk, "tsmiSteuerung_Click", W<ToolStripMenuItem>("tsmiSteuerungOn"), EventArgs.Empty);
        Parameter("160", "1,5", "40");

        // A null sender and null args are enough for this handler.
        TestEnv.Call(wk, "btnRunning_MouseDown", null, null);              // Start freigeben
        Warte(() => Basis("<00 20 00 00000000>"));                          // the base is ready
        Lauf("32.45");
        // The device time is written into starter 101's row.
        Assert.Equal(32.45, Convert.ToDouble(Zeile(101).Cells["laufzeit"].Value), 2);

        // Sends down and up straight to the control's WindowTarget. wParam 1 on the down message
        // is the left-button flag. lParam packs Y into the high word and X into the low word, so
        // Point(10, 10) becomes 10 << 16 | 10 = 655370.
        Action<Control, Point> klick = (c, p) =>                            // a click as Mono's X11 driver delivers it
        {
            foreach (int msg in new[] { 0x201, 0x202 })                     // WM_LBUTTONDOWN, WM_LBUTTONUP
            {
                Message m = Message.Create(c.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)(p.Y << 16 | p.X));
                c.WindowTarget.OnMessage(ref m);
            }
        };
        // Asks the X11 layer by reflection which handle has the focus and maps it back to a
        // Control, which is null if none does.
        Func<Control> fokus = () => Control.FromHandle((IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
            .GetMethod("GetFocus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null));
        // The down and up messages carry the upper-case character as key code, so 'd' sends 'D';
        // WM_CHAR carries the character as typed.
        Action<char> taste = c =>                                           // a key as the X11 driver delivers it: down and character
        {                                                                   // to the window with the keyboard focus, the key-up to the one
            Control ziel = fokus();                                         // that has it then
            foreach (int msg in new[] { 0x100, 0x102, 0x101 })              // WM_KEYDOWN, WM_CHAR, WM_KEYUP
            {
                // The focus is read again before the key-up, because the down or character message
                // can move it.
                ziel = (msg == 0x101) ? fokus() : ziel;
                Message m = Message.Create(ziel == null ? IntPtr.Zero : ziel.Handle, msg, (IntPtr)(msg == 0x102 ? c : char.ToUpper(c)), IntPtr.Zero);
                if (ziel != null) ziel.WindowTarget.OnMessage(ref m);
            }
        };
        // A real click on the button moves the list to row index 1, which is starter 102.
        klick(wk.btnRunning, new Point(10, 10));                            // "Start freigeben" saves 101, next starter
        Assert.Equal(1, wk.dgvTeilnehmer.CurrentRow.Index);
        Warte(() => W<Label>("LCD5_2").Text == "0.00");                     // ready: the clock shows 0.00
        Geraet("stop 12.00");                                               // finish barrier before any start
        Warte(() => Basis("<00 20 05 00001200>"));
        // Pumps for about 300 ms, so that a late handling of the early stop would show in the
        // assertion.
        for (int i = 0; i < 30; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        Assert.Equal(0.0, Convert.ToDouble(Zeile(102).Cells["laufzeit"].Value));
        Geraet("start");
        Warte(() => FormWettkampf.running == 1);
        // Row index 1 is 102's row; the offset of 5 pixels puts the click inside the name cell.
        Rectangle name = wk.dgvTeilnehmer.GetCellDisplayRectangle(Zeile(102).Cells["hfname"].ColumnIndex, 1, false);
        klick(wk.dgvTeilnehmer, name.Location + new Size(5, 5));            // the running starter in the list
        taste('d');                                                          // Dis 102 only; 103's time cell stays closed
        // Expects X on 102, nothing on 103, and no cell in edit mode.
        Assert.Equal("X  False", Zeile(102).Cells["disq"].Value + " " + Zeile(103).Cells["disq"].Value + " " + wk.dgvTeilnehmer.IsCurrentCellInEditMode);

        Geraet("start");
        Warte(() => W<Label>("LCD5_2").Text != "0.00" && FormWettkampf.running == 1);
        // Two 'f' keys and one click on the refusal button give 103 two faults and one refusal, as
        // the database check below expects.
        taste('f');
        taste('f');
        klick(W<Button>("btnVerwPlus"), new Point(10, 10));
        Geraet("stop 38.10");
        Warte(() => wk.btnRunning.Text == "Start freigeben");
        // After the last starter, this call saves 103 and ends the heat with a dialog.
        TestEnv.Call(wk, "btnRunning_MouseDown", null, null);              // saves 103: the heat is over
        Warte(() => TestEnv.Dialogs.Exists(d => d.Contains("Durchgang ist beendet")));

        // Form1's timer stores each result and ranks the heat in both windows
        var dbA = new DBConnect(Path.Combine(dir, "tt-display-agility.db"));
        // Ordered by start number, so rows 0, 1 and 2 are starters 101, 102 and 103.
        Func<DataRowCollection> db = () => SQLObjekt.executeQuery(dbA, "SELECT laufzeit, fehler, verweigerung, disq FROM ttdisplayresults ORDER BY startnr", 10).Rows;
        // Waits because the rows are written by Form1's timer and not at once.
        Warte(() => db()[1]["disq"].ToString() == "X" && Convert.ToDouble(db()[2]["laufzeit"]) > 0);
        Assert.Equal(32.45, Convert.ToDouble(db()[0]["laufzeit"]), 2);
        Assert.Equal(38.10, Convert.ToDouble(db()[2]["laufzeit"]), 2);
        Assert.Equal("2 1 ", db()[2]["fehler"] + " " + db()[2]["verweigerung"] + " " + db()[2]["disq"]);
        var rangfolge = new List<string>();
        foreach (DataRowView r in wk.dvRanking) rangfolge.Add(r["startnr"] + ":" + r["rang"]);
        // 101, running 32.45 without faults, ranks ahead of 103, running 38.10 with two faults and
        // a refusal; the disqualified 102 is last, with X as its rank.
        Assert.Equal(new[] { "101:1", "103:2", "102:X" }, rangfolge);
        Assert.Equal(3, TestEnv.Get<DataGridView>(f1, "dgvRanking").Rows.Count);

        // the ring window writes its working copy back to the file (here: other start order): the results stay
        W<ComboBox>("cbSort").SelectedIndex = 1;
        Assert.Equal(32.45, Convert.ToDouble(db()[0]["laufzeit"]), 2);
        Assert.Equal("X", db()[1]["disq"]);
    }

    [Fact]
    public void CourseParametersAndJudgeReachTheMainWindowAndTheDatabase()
    {
        OeffneAnlage();
        Parameter("160", "1,5", "40");
        // The main window's office fields follow the ring's entries.
        Warte(() => TestEnv.Get<TextBox>(f1, "tbBueroLaenge").Text == "160");
        Assert.Equal("40", TestEnv.Get<TextBox>(f1, "tbBueroSollzeit").Text);
        // The maximum time 60 is 40 × 1.5, from the standard time and the factor entered.
        Assert.Equal("60", TestEnv.Get<TextBox>(f1, "tbBueroMaxzeit").Text);
        wk.cbLeistungsrichter.SelectedIndex = 0;
        // Choosing the judge in the ring window sets the same text in Form1.
        Warte(() => TestEnv.Get<Label>(f1, "lWkRichter").Text == wk.lLeistungsrichter.Text);

        // Reads the stored course back: length 160, standard time 40, maximum 60, judge id 1.
        var p = AgilityDbBib.Parcours.getParamSetByIds(new DBConnect(Path.Combine(dir, "tt-display-agility.db")), 1, 1, 1, 1);
        Assert.Equal("160 40 60 1", p.getLaengeAttr().intValue() + " " + p.getStdZeitAttr().intValue() + " " + p.getMaxZeitAttr().intValue() + " " + p.getLrIdAttr().intValue());

        // Clearing the length and handling its Backspace must not throw; the test passes if the
        // handler returns.
        W<TextBox>("tbLaenge").Text = "";                // a length deleted
        TestEnv.Call(wk, "tbFaktor_KeyUp", W<TextBox>("tbLaenge"), new KeyEventArgs(Keys.Back));
    }

    [Fact]
    public void ATeamThatStartedOnAnotherDayIsNotDeletedFromTheTournament()
    {
        OeffneAnlage();
        // Uses the ring window's own connection, so it sees exactly the rows that the delete
        // handler works on.
        var dbA = TestEnv.Get<DBConnect>(wk, "dbConA");
        // Adds a participant row for 101 in team 1, then copies its result through a temporary
        // table as result 10 on day 2, marked as started; all other columns stay the same.
        SQLObjekt.executeUpdate(dbA, "INSERT INTO ttdisplayteilnehmer (id, wkid, StartNr, StartPos, teamId) VALUES (1, 1, 101, 1, 1);"
            + "CREATE TEMP TABLE r AS SELECT * FROM ttdisplayresults WHERE resultid = 1;"
            + "UPDATE r SET resultid = 10, tag = 2, gestartet = 1; INSERT INTO ttdisplayresults SELECT * FROM r;");
        Zeile(101).Selected = true;
        Klick("tsBtnDelete_Click", "tsBtnDelete");      // "aus dem gesamten Turnier": Yes
        // Deleting the team is refused with a dialog that says it has already started.
        Assert.Contains(TestEnv.Dialogs, d => d.Contains("bereits gestartet"));
        // Both result rows of team 1, the original and the one from day 2, remain.
        Assert.Equal(2, SQLObjekt.executeQuery(dbA, "SELECT * FROM ttdisplayresults WHERE teamid = 1", 10).Rows.Count);
    }

    [Fact]
    public void TheRingWindowShowsTheHeatsStoredCourse()
    {
        OeffneAnlage(170, 45, 68);   // as the office stored it
        // The ring window shows the course exactly as stored.
        Assert.Equal("170 45 68", W<TextBox>("tbLaenge").Text + " " + W<TextBox>("tbStdZeit").Text + " " + W<TextBox>("tbMaxZeit").Text);

        // the ring window closed while the Büro is shown, another tournament chosen, then Wettkampf, Anlage: a new ring takes its starters and course
        TestEnv.Get<TabControl>(f1, "tabControlWk").SelectedTab = TestEnv.Get<TabPage>(f1, "tabWkBuero");
        wk.Close();
        // Form1 clears fWk once its ring window is closed.
        Warte(() => f1.fWk == null);
        TestEnv.Call(f1, "buttonNavigation_Click", TestEnv.Get<Button>(f1, "btnTurnier"), EventArgs.Empty);
        // Index 1 is the second tournament.
        TestEnv.Get<ComboBox>(f1, "cbTurnierAuswahl").SelectedIndex = 1;
        TestEnv.Call(f1, "buttonNavigation_Click", TestEnv.Get<Button>(f1, "btnWettkampf"), EventArgs.Empty);
        TestEnv.Get<TabControl>(f1, "tabControlWk").SelectedTab = TestEnv.Get<TabPage>(f1, "tabWkAnlage");
        // A new FormWettkampf is created by selecting the Anlage tab again.
        wk = f1.fWk;
        // Waits for tournament 2's stored length of 180.
        Warte(() => W<TextBox>("tbLaenge").Text == "180");
        var starter = new List<string>();
        foreach (DataGridViewRow r in wk.dgvTeilnehmer.Rows) starter.Add(r.Cells["startnr"].Value.ToString());
        // Only tournament 2's starters and its standard time of 50 appear.
        Assert.Equal("201 202 50", string.Join(" ", starter) + " " + W<TextBox>("tbStdZeit").Text);
    }

    [Fact]
    public void TheDisplayBoardShowsStarterTimeAndCountdown()
    {
        var anzeige = new Display();
        // Chooses the board's interface through its menu handler before the board is shown.
        TestEnv.Call(anzeige, "schnittstelleToolStripMenuItem_Click", new ToolStripMenuItem("COM 8"), EventArgs.Empty);
        anzeige.Show();
        OeffneAnlage();
        Parameter("160", "1,5", "40");
        // Column 4 of row 1 selects starter 102; the board follows with that starter's dog, number
        // and handler.
        wk.dgvTeilnehmer.CurrentCell = wk.dgvTeilnehmer[4, 1];             // starter 102
        Func<string, string> text = n => TestEnv.Get<Control>(anzeige, n).Text;
        Warte(() => text("lHund") == "Rocky");
        Assert.Equal("102", text("lStNr"));
        Assert.Equal("Krüger Jens", text("lHf"));

        TestEnv.Call(wk, "btnRunning_MouseDown", null, null);
        Lauf("41.07");
        // The finished run's time appears on the board.
        Warte(() => text("lTime") == "41.07");

        // The countdown sends on the ring window's serial port.
        var countdown = new CountDown { serialPort = wk.serialPort1 };
        countdown.Show();
        TestEnv.Call(countdown, "btnStarten_Click", null, EventArgs.Empty);
        // Within 3 seconds of starting, the board switches to the countdown, and the first entry
        // of its list reads "Parcoursbegehung".
        Warte(() => text("lTime") == "6:59", 3000);
        Assert.Equal("Parcoursbegehung", TestEnv.Get<ListBox>(anzeige, "lbTeam").Items[0]);
        countdown.Close();                                                   // back to the competition view
        // Closing the countdown sets the board's time back to 0:00.
        Warte(() => text("lTime") == "0:00");
        anzeige.Close();
    }

    [Fact]
    public void TheBaseStationsRadioChannelBarriersAndBatteriesAreShownAndSet()
    {
        OeffneAnlage();
        // With the control on, the window shows the barrier addresses and the base station's
        // voltage.
        TestEnv.Call(wk, "tsmiSteuerung_Click", W<ToolStripMenuItem>("tsmiSteuerungOn"), EventArgs.Empty);
        Assert.Equal("1 2", W<Label>("lLsAdr0").Text + " " + W<Label>("lLsAdr1").Text);
        Assert.Equal("7,42V", W<Label>("lBasis").Text);

        // Choosing channel 3 reaches the emulator and the channel label.
        TestEnv.Call(wk, "tsMiKanal_Click", W<ToolStripMenuItem>("tsMiKanal3"), EventArgs.Empty);
        Assert.True(Basis("Funkkanal 3"));
        Assert.Equal("3", W<Label>("lChannel").Text);

        // the devices send without a pause of a second: the change gives up instead of waiting for ever
        bool still = false, fertig = false;
        // Sends a voltage report every 300 ms, so the line never stays quiet for a second.
        new System.Threading.Thread(() => { while (!still) { Geraet("volt 0 742"); System.Threading.Thread.Sleep(300); } }).Start();
        new System.Threading.Thread(() => { TestEnv.Call(wk, "tsMiKanal_Click", W<ToolStripMenuItem>("tsMiKanal5"), EventArgs.Empty); fertig = true; }).Start();
        // Allows up to 20 s; the finally block stops the sender even when the wait fails.
        try { Warte(() => fertig, 20000); }
        finally { still = true; }
        // The handler returned without the channel change ever reaching the emulator.
        Assert.False(Basis("Funkkanal 5"));

        Klick("btnChgStartZiel_Click", "btnChgStartZiel");
        // After the swap, barrier address 2 is shown first.
        Warte(() => W<Label>("lLsAdr0").Text == "2");
        Geraet("volt 1 605 low");
        // After the swap, barrier 1's report of 605 appears on the second label as 6,05V.
        Warte(() => W<Label>("lLs2").Text == "6,05V");

        // Checked is set first because calling the click handler does not toggle the box.
        W<CheckBox>("cbWkAutomatik").Checked = true;
        Klick("cbWkAutomatik_Click", "cbWkAutomatik");
        // Switching on automatic mode makes the window send the given frame to the base.
        Warte(() => Basis("<20 00 80 00000000>"));
    }

    [Fact]
    public void EachStartIsSentAsALiveMessage()
    {
        // Holds port 62756 exclusively, so the live message window cannot bind it.
        using (var belegt = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ExclusiveAddressUse = true })
        {
            belegt.Bind(new IPEndPoint(IPAddress.Any, 62756));               // the live message window while another program has the port
            var fenster = new UDP_Client();
            fenster.Show();
            // The window's first control is the list where it reports the failed bind.
            Warte(() => ((ListBox)fenster.Controls[0]).Items.Count > 0);
            Assert.Contains("SocketException", ((ListBox)fenster.Controls[0]).Items[0].ToString());
            fenster.Close();
        }
        // After the port is released, the test itself listens on it.
        using (var udp = new UdpClient(62756))
        {
            OeffneAnlage();
            Parameter("160", "1,5", "40");
            wk.cbLiveStreaming.Checked = true;
            TestEnv.Call(wk, "btnRunning_MouseDown", null, null);
            Geraet("start");
            Warte(() => udp.Available > 0);
            IPEndPoint von = null;
            // The message is ASCII text: "Start", the start number, handler / dog, then discipline
            // and class in parentheses.
            Assert.Equal("Start 101 Berg Anna / Bella (Agility 1 Large)", Encoding.ASCII.GetString(udp.Receive(ref von)));
        }
    }
}
