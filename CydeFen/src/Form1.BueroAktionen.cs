/*
 * Event handlers behind the office tab that reorder start positions, record a run's faults,
 * refusals and disqualification in the grid, assign the judge, choose the operating mode, swap a
 * handler's names and start exports or printouts. Most handlers follow the same steps: look up
 * discipline, class and participant records by the names shown in the combo boxes, change an
 * attribute and write it back with syncMitDB. Tournament data goes through dbConA and master data
 * such as judges and handlers through dbCon. Start positions are written twice, once on the
 * participant and once on that team's result for the current day, class and discipline, so both
 * stay in step.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using AgilityDbBib;
using DBFramework;
using Microsoft.Win32;
using VerwaltungDbBib;

namespace CydeFen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reassigns start positions for the displayed class, discipline and day in one of three
        /// ways chosen by radio button: reverse the current order, order by the ranking of an
        /// earlier heat, or use the start number. Teams whose Laeufig attribute is 1 are never
        /// given a new result start position, so their results keep the old value.
        /// </summary>
        private void btnReverseStartpos_Click(object sender, EventArgs e)
        {
            var view = (DataView)bsBuero.DataSource;
            var startposInit = 0;
            var tag = Convert.ToInt16(cbBueroTag.Text);
            var klassenId =
                Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId).getKlassenIdAttr().intValue();

            startposInit = 0;
            // The user's sort and filter are saved here and put back near the end of the method,
            // because the loops below need the view ordered by descending start position.
            var sortBuf = view.Sort;
            var fltBuf = view.RowFilter;
            view.Sort = "startpos desc";
            // Moving the current cell to another cell and back needs at least two rows and four
            // columns in the grid; with fewer, the indexer throws.
            dgvBuero.CurrentCell = dgvBuero[3, 1];
            dgvBuero.CurrentCell = dgvBuero[2, 0];

            if (rbBueroReverseStartPos.Checked) // startpositionen umgekehrt, also letzter erhält Startposition 1
            {
                var startNr = 0;
                var dszNr = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId)
                    .getDisziplinIdAttr().intValue();
                // Worked example: positions 5, 6 and 7 sorted descending give startposInit 7 and
                // newStartPos 2, 1, 0, so the old 7 becomes 5, the old 6 stays 6 and the old 5
                // becomes 7. The range of positions is kept and only the order flips.
                var newStartPos = view.Count - 1;

                foreach (DataRowView row in view)
                {
                    // The first row of the descending view holds the highest position, which
                    // becomes the base that every new position is counted down from.
                    if (startposInit == 0)
                        startposInit = Convert.ToInt32(row["startpos"]);

                    startNr = Convert.ToInt32(row["startnr"].ToString());
                    var tNeu = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, startNr, turnierId);
                    if (tNeu != null)
                    {
                        var startpos = startposInit - newStartPos;

                        tNeu.getStartPosAttr().setValue(startpos);
                        tNeu.syncMitDB(dbConA);
                        if (tNeu.getLaeufigAttr().intValue() != 1)
                        {
                            var res = Results.getResultByTeamIdForDisziplin(dbConA, tag,
                                tNeu.getTeamIdAttr().intValue(), klassenId, dszNr, turnierId);
                            if (res != null)
                            {
                                res.getStartPosAttr().setValue(startpos);
                                res.syncMitDB(dbConA);

                                // The grid row is only updated when a matching result exists, so a
                                // team without a result keeps its old position on screen even
                                // though the participant record changed.
                                row["startpos"] = startpos;
                            }
                        }
                    }

                    // The counter goes down for every row, including skipped and Laeufig teams, so
                    // each row keeps its slot in the reversed sequence.
                    newStartPos--;
                }
            }
            else if (rbBueroSortFromBefore.Checked) // sortiere nach einem bestimmten Vorlauf
            {
                // An empty combo box means no earlier heat was chosen; the user is asked to pick
                // one and nothing is changed.
                if (cbBueroDszReverse.Text.Equals(""))
                {
                    MessageBox.Show("Bitte zuerst einen abgeschlossenen Vorlauf auswählen!");
                    cbBueroDszReverse.Focus();
                }
                else
                {
                    var dszReverse = Disziplinen.getDisziplinByName(dbConA, cbBueroDszReverse.Text, 1, turnierId);
                    if (dszReverse != null)
                    {
                        var dszAkt = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId)
                            .getDisziplinIdAttr().intValue();
                        // The earlier heat is ranked with teams that started first, then by
                        // disqualification, total and run time, and by descending start number on
                        // ties.
                        var results = Results.getResultList(dbConA, "gestartet desc, disq, gesamt, laufzeit, startnr desc",
                            klassenId, dszReverse.getDisziplinIdAttr().intValue(), 0, tag, turnierId);

                        var revView = new DataView(results);
                        revView.Sort = "gestartet desc, disq, gesamt, laufzeit, startnr desc";
                        // Rows with start numbers of 1000 or more are left out; the count check
                        // that follows then requires the earlier heat and the displayed list to
                        // hold the same number of teams.
                        revView.RowFilter = "startnr < 1000"; // nur Starter, die die gewählte Disziplin erhalten sollen
                        if (revView.Count != view.Count)
                        {
                            MessageBox.Show(
                                "Der gewählte Vorlauf stimmt nicht mit den Teams der angezeigten Disziplin überein!");
                            return;
                        }

                        // Finds the highest start position in the displayed view among teams with
                        // Laeufig below 1; the loop stops at the first match because the view is
                        // sorted descending.
                        foreach (DataRowView row in view)
                        {
                            var tNeu = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA,
                                Convert.ToInt32(row["startnr"].ToString()), turnierId);

                            // lt. Agility-Reglement: "..für den Vorlauf werden die Hunde entsprechend des Besten aus dem Vorlauf gesetzt."
                            if (tNeu != null && tNeu.getLaeufigAttr().intValue() < 1 && startposInit == 0)
                            {
                                startposInit = Convert.ToInt32(row["startpos"]);
                                break;
                            }
                        }

                        // The best team of the earlier heat gets startposInit and each later rank
                        // one less, so the best starts last; with startposInit 10 the ranks get
                        // 10, 9, 8 and so on. zaeler goes up for skipped teams too, which leaves a
                        // gap in the sequence.
                        var zaeler = 0;
                        foreach (DataRowView revRow in revView)
                        {
                            var startNr = Convert.ToInt32(revRow["startnr"].ToString());

                            var tAkt = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, startNr, turnierId);
                            if (tAkt != null && tAkt.getLaeufigAttr().intValue() < 1)
                            {
                                var startpos = startposInit - zaeler;
                                tAkt.getStartPosAttr().setValue(startpos);
                                tAkt.syncMitDB(dbConA);

                                var resAkt = Results.getResultByTeamIdForDisziplin(dbConA, tag,
                                    tAkt.getTeamIdAttr().intValue(), klassenId, dszAkt, turnierId);
                                if (resAkt != null)
                                {
                                    resAkt.getStartPosAttr().setValue(startpos);
                                    resAkt.syncMitDB(dbConA);
                                }
                            }

                            zaeler++;
                        }
                    }
                }
            }
            else if (rbBueroSortStartNr.Checked)
            {
                // Sets each team's start position to its own start number, read from the result
                // list instead of the grid, so no grid row is changed here.
                var dszNr = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId)
                    .getDisziplinIdAttr().intValue();
                var results = Results.getResultList(dbConA, "startnr", klassenId, dszNr, 0, tag, turnierId);
                foreach (DataRow row in results.Rows)
                {
                    var startNr = Convert.ToInt32(row["startnr"].ToString());
                    var t = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, startNr, turnierId);
                    if (t != null && t.getLaeufigAttr().intValue() < 1)
                    {
                        var startpos = startNr;
                        t.getStartPosAttr().setValue(startpos);
                        t.syncMitDB(dbConA);

                        var res = Results.getResultByTeamIdForDisziplin(dbConA, tag, t.getTeamIdAttr().intValue(),
                            klassenId, dszNr, turnierId);
                        if (res != null)
                        {
                            res.getStartPosAttr().setValue(startpos);
                            res.syncMitDB(dbConA);
                        }
                    }
                }
            }

            // Sort and filter go back to what the user had, and the grid is reloaded so it shows
            // the positions just written.
            view.Sort = sortBuf;
            view.RowFilter = fltBuf;
            initDgvBuero();
            // Enabling the reprint button lets the new order be printed through
            // btnPrintNewStartlist_Click.
            btnPrintNewStartlist.Enabled = true;

            dgvBuero.CurrentCell = dgvBuero[3, 1];
            dgvBuero.CurrentCell = dgvBuero[2, 0];

            btnPrintNewStartlist.Enabled = true;
        }

        /// <summary>
        /// Shared handler for both operating mode menu items; the choice is stored in the registry
        /// and then applied to the form.
        /// </summary>
        private void tsMIBetriebsmodus_Click(object sender, EventArgs e)
        {
            RegistryKey writeKey = null;
            string modus;
            if (sender.Equals(tsMIbuero))
                modus = "Büro";
            else
                modus = "Anlage";

            try
            {
                // The key is opened under HKEY_USERS\.DEFAULT with write access; if it is missing
                // or the write throws, nothing is stored, but the mode below is still applied.
                writeKey = Registry.Users.OpenSubKey(".DEFAULT" + @"\Software\TT-Agility", true);
                if (writeKey != null)
                {
                    writeKey.SetValue("Betriebsmodus", modus);
                    writeKey.Close();
                }
            }
            catch (Exception)
            {
            }

            // istAnlage is true only when the sender is the tsMIanlage item, and setAnlagenModus
            // applies that to the form.
            istAnlage = sender.Equals(tsMIanlage) ? true : false;
            setAnlagenModus(istAnlage);
        }

        /// <summary>
        /// Stellt in den Druckformularen den im Büro gewählten Tag ein.
        /// </summary>
        private void setDayInFormulars()
        {
            /* RadioButtons (Tage) einstellen */
            rbPrtStTag1.Checked = cbBueroTag.Text.Equals("1") ? true : false;
            // Each radio button is checked only when the office day text matches its number, so a
            // day outside 1 to 7 leaves all fourteen buttons unchecked.
            rbPrtStTag2.Checked = cbBueroTag.Text.Equals("2") ? true : false;
            rbPrtStTag3.Checked = cbBueroTag.Text.Equals("3") ? true : false;
            rbPrtStTag4.Checked = cbBueroTag.Text.Equals("4") ? true : false;
            rbPrtStTag5.Checked = cbBueroTag.Text.Equals("5") ? true : false;
            rbPrtStTag6.Checked = cbBueroTag.Text.Equals("6") ? true : false;
            rbPrtStTag7.Checked = cbBueroTag.Text.Equals("7") ? true : false;
            rbPrtIdDay1.Checked = cbBueroTag.Text.Equals("1") ? true : false;
            rbPrtIdDay2.Checked = cbBueroTag.Text.Equals("2") ? true : false;
            rbPrtIdDay3.Checked = cbBueroTag.Text.Equals("3") ? true : false;
            rbPrtIdDay4.Checked = cbBueroTag.Text.Equals("4") ? true : false;
            rbPrtIdDay5.Checked = cbBueroTag.Text.Equals("5") ? true : false;
            rbPrtIdDay6.Checked = cbBueroTag.Text.Equals("6") ? true : false;
            rbPrtIdDay7.Checked = cbBueroTag.Text.Equals("7") ? true : false;
            // The print forms are set to use the day selection.
            cbPrtIdDays.Checked = true;
        }

        /// <summary>
        /// Druckt die Startliste für den im Büro gewählten Tag, die Disziplin und die Klasse
        /// </summary>
        private void btnPrintNewStartlist_Click(object sender, EventArgs e)
        {
            // Copies the office tab's day, discipline and class into the print tab's controls and
            // then calls the print handler as if the start list print button had been clicked; the
            // day has to be set before that call.
            setDayInFormulars();
            cbPrtStDisziplinen.Text = cbBueroDisziplin.Text;
            cbPrtStClasses.Text = cbBueroKlasse.Text;
            btnPrtListe_Click(btnStartlistePrt, null);
        }

        /// <summary>
        /// Shared handler for the three sync checkboxes: the sender decides which remote database
        /// flag gets 1 or 0. The settings record is written once at the end, and nothing happens
        /// when no settings record exists.
        /// </summary>
        private void cbBueroSync3_CheckedChanged(object sender, EventArgs e)
        {
            var set = AgilityDbBib.Settings.getSettings(dbConA);
            if (sender.Equals(cbBueroSync1) && set != null)
            {
                var sel = cbBueroSync1.Checked ? 1 : 0;
                set.getSelRemoteDB1Attr().setValue(sel);
            }

            if (sender.Equals(cbBueroSync2) && set != null)
            {
                var sel = cbBueroSync2.Checked ? 1 : 0;
                set.getSelRemoteDB2Attr().setValue(sel);
            }

            if (sender.Equals(cbBueroSync3) && set != null)
            {
                var sel = cbBueroSync3.Checked ? 1 : 0;
                set.getSelRemoteDB3Attr().setValue(sel);
            }

            if (set != null)
                set.syncMitDB(dbConA);
        }

        /// <summary>
        /// The discipline and class are looked up by the labels' text, then the competition tab's
        /// selection handler is called again with the refresh button as sender so the tab reloads.
        /// </summary>
        private void btnWkRefresh_Click(object sender, EventArgs e)
        {
            var disz = Disziplinen.getDisziplinByName(dbConA, lWkDisziplin.Text, 1, turnierId);
            var klas = Klassen.getKlasseByName(dbConA, lWkKlasse.Text, 1, turnierId);
            tabControlWk_SelectedIndexChanged(btnWkRefresh, null);
        }

        /// <summary>
        /// Gibt ein Array der Länge 2 mit dem Vor- und Nachnamen des Leistungsrichters zurück (getrennt durch Leerzeichen)
        /// </summary>
        /// <param name="fullname">Volle Namen (d.h. auch Doppelnamen werden erwartet)</param>
        private string[] getLeistungsrichterNamen(string fullname)
        {
            // Both entries start empty, so input with a single word returns two empty strings.
            var n = new string[2];
            n[0] = "";
            n[1] = "";
            var names = fullname.Split(' ');
            var len = names.Length;
            string nachBuf;

            if (len > 1)
            {
                // First guess: the first two words form the surname when there are three or more
                // words, otherwise the first word does. For "A B C" this gives surname "A B" and
                // first name "C".
                var nachname = (len > 2) ? names[0] + " " + names[1] : names[0];
                n[1] = nachname;
                n[0] = n[0].Trim();
                n[1] = n[1].Trim();
                var vornameBuf = "";
                // The loop joins all words after the surname with single spaces, so any number of
                // trailing words end up in the first name.
                var i = (len > 2) ? 2 : 1;
                if (i < len)
                    do
                    {
                        var vorname = (vornameBuf.Equals("")) ? names[i] : " " + names[i];

                        vornameBuf = vornameBuf + vorname;
                        i++;
                    } while (i < names.Length);

                n[0] = vornameBuf;

                // Each guess is checked against the judge master data in dbCon, first name first;
                // the first guess that matches is returned.
                var lr = Richter.getRichterByName(dbCon, n[0], n[1]);
                if (lr == null)
                {
                    // Second guess swaps the two parts, so "A B C" is tried as first name "A B"
                    // and surname "C".
                    n[0] = n[1];
                    n[1] = vornameBuf;
                    lr = Richter.getRichterByName(dbCon, n[0], n[1]);
                    if (lr == null)
                    {
                        // Third guess: the first word is the first name and the next one or two
                        // words are the surname; for "A B C" that is "A" and "B C", and any fourth
                        // word is dropped.
                        var vorname = names[0];
                        n[0] = names[0];
                        n[1] = names[1] + ((names.Length > 2) ? " " + names[2] : "");
                        lr = Richter.getRichterByName(dbCon, vorname, n[1]);
                        if (lr == null)
                        {
                            // When no guess matches, the first guess is rebuilt and returned, so a
                            // caller always gets a split even for an unknown judge.
                            nachBuf = (names.Length > 2) ? names[0] + " " + names[1] : names[0];
                            n[1] = nachBuf;
                            n[0] = n[0].Trim();
                            n[1] = n[1].Trim();
                            var traver = "";
                            i = (len > 2) ? 2 : 1;
                            if (i < len)
                                do
                                {
                                    var parti = (traver.Equals("")) ? names[i] : " " + names[i];

                                    traver = traver + parti;
                                    i++;
                                } while (i < len);

                            n[0] = traver;
                        }
                    }
                }
            }

            return n;
        }

        /// <summary>
        /// Applies a newly typed judge name: when the name resolves to a judge and the course
        /// parameter set for the shown discipline, class and day exists, the judge id is stored in
        /// that set. It then updates the colours and whether the results grid can be edited.
        /// </summary>
        private void tbBueroLr_TextChanged(object sender, EventArgs e)
        {
            if (!tbBueroLr.Text.Equals(""))
            {
                var dsz = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId);
                var klas = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId);
                var par = (dsz != null && klas != null) ? Parcours.getParamSetByIds(dbConA, dsz.getDisziplinNrAttr().intValue(),
                    klas.getKlassenNrAttr().intValue(), Convert.ToInt32(cbBueroTag.Text), turnierId) : null;
                var names = getLeistungsrichterNamen(tbBueroLr.Text);
                // The split from getLeistungsrichterNamen is tried in both orders, because the
                // typed name may be in either order.
                var richter = Richter.getRichterByName(dbCon, names[0], names[1]);

                if (richter == null)
                    richter = Richter.getRichterByName(dbCon, names[1], names[0]);

                if (richter != null && par != null)
                {
                    par.getLrIdAttr().setValue(richter.getRichterIdAttr().intValue());
                    par.syncMitDB(dbConA);
                }

                // lrBuf keeps the last non-empty judge text even when no judge was found.
                lrBuf = tbBueroLr.Text;
            }

            if (!tbBueroLaenge.Text.Equals(""))
            {
                // The course length is parsed as a float in the current culture and rounded to an
                // integer; text that is not a number throws a FormatException.
                var laenge = Convert.ToInt32(Convert.ToSingle(tbBueroLaenge.Text));
                tbBueroLr.BackColor = tbBueroLr.Text.Equals("") ? Color.Red : Color.Gainsboro;
                tbBueroLaenge.BackColor = (laenge < 70) ? Color.Red : Color.Gainsboro;
                // The results grid can be edited only with a course length of at least 70 and a
                // judge entered; an empty length box always locks it.
                dgvBuero.Enabled = (laenge >= 70 && !tbBueroLr.Text.Equals("")) ? true : false;
            }
            else
            {
                tbBueroLaenge.BackColor = Color.Red;
                dgvBuero.Enabled = false;
            }

            tbBueroLr.Visible = !tbBueroLr.Text.Equals("") ? true : false;
        }

        private void tbBueroLaenge_TextChanged(object sender, EventArgs e)
        {
        }

        private void tbBueroSollzeit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // An empty box gets "0" before the key is handled, so the box is never empty when a
            // key reaches it.
            var textBox = (TextBox) sender;
            if (textBox.Text.Equals(""))
                textBox.Text = "0";
        }

        private void btnVerweigerungen_Click(object sender, EventArgs e)
        {
            // Adds or removes one refusal in the selected row; removing never goes below zero, so
            // 0 stays 0. A selected row is required, and the current cell is put back on column 4
            // of the row it was on.
            var t = dgvBuero.CurrentCell.RowIndex;
            var ver = Convert.ToInt32(Convert.ToInt32(dgvBuero.SelectedRows[0].Cells["verweigerung"].Value));
            var newValue = (sender.Equals(btnVerwPlus)) ? ver + 1 : ((ver > 0) ? ver - 1 : 0);
            dgvBuero.SelectedRows[0].Cells["verweigerung"].Value = newValue;
            dgvBuero.CurrentCell = dgvBuero[4, t];
        }

        /// <summary>
        /// Wertet die Anzahl der Fehler aus aufgrund des Betätigen der Buttons für Fehler
        /// </summary>
        private void btnFehler_Click(object sender, EventArgs e)
        {
            // Same counting as for refusals, applied to the faults cell: plus adds one, minus
            // stops at zero.
            var t = dgvBuero.CurrentCell.RowIndex;
            var fel = Convert.ToInt32(Convert.ToInt32(dgvBuero.SelectedRows[0].Cells["fehler"].Value));
            var newValue = (sender.Equals(btnFehlerPlus)) ? fel + 1 : ((fel > 0) ? fel - 1 : 0);
            dgvBuero.SelectedRows[0].Cells["fehler"].Value = newValue;
            dgvBuero.CurrentCell = dgvBuero[4, t];
        }

        private void btnDis_Click(object sender, EventArgs e)
        {
            // Toggles disqualification of the current row; the stored result is loaded by the
            // row's resultid to restore values when the mark is removed.
            var currRow = dgvBuero.CurrentCell.RowIndex;
            Results result;
            var dis = dgvBuero.Rows[currRow].Cells["disq"].Value.ToString();
            var resultId = Convert.ToInt32(dgvBuero.Rows[currRow].Cells["resultid"].Value.ToString());
            result = Results.getResultById(dbConA, resultId);

            // bei Editmode sonst Value-Ex. bei Check auf "Gestartet"
            dgvBuero.CurrentCell = dgvBuero.Rows[currRow].Cells["fehler"];
            dgvBuero.BeginEdit(true);
            // Removing an "X" puts back run time, faults, refusals and started flag from the
            // stored result; without a stored result only the disq cell is cleared.
            if (dis.ToString().Equals("X"))
            {
                if (result != null)
                {
                    result.getDisqAttr().setValue("");
                    dgvBuero.Rows[currRow].Cells["laufzeit"].Value = result.getLaufzeitAttr().realValue();

                    dgvBuero.Rows[currRow].Cells["fehler"].Value = result.getFehlerAttr().intValue();
                    dgvBuero.Rows[currRow].Cells["verweigerung"].Value = result.getVerweigerungAttr().intValue();
                    dgvBuero.Rows[currRow].Cells["gestartet"].Value = result.getGestartetAttr().intValue();
                }

                dgvBuero.Rows[currRow].Cells["disq"].Value = "";
            }
            else if (dis.ToString().Equals("") || dis.ToString().Equals("1"))
            {
                // Setting the mark counts the team as started and zeroes run time, faults and
                // refusals in the grid; any other disq value than "", "1" or "X" leaves the row
                // unchanged.
                dgvBuero.Rows[currRow].Cells["disq"].Value = "X";
                dgvBuero.Rows[currRow].Cells["gestartet"].Value = 1;
                dgvBuero.Rows[currRow].Cells["laufzeit"].Value = 0.00;
                dgvBuero.Rows[currRow].Cells["verweigerung"].Value = "0";
                dgvBuero.Rows[currRow].Cells["fehler"].Value = "0";

                if (result != null)
                {
                    result.getGestartetAttr().setValue(1);
                    result.getDisqAttr().setValue("X");
                }
            }

            dgvBuero.EndEdit();
        }

        private void btnTurnierExport_Click(object sender, EventArgs e)
        {
            // The export reads its settings from static fields, so they must be set before
            // btnStartExport_Click runs; this path always exports in the cap format.
            var efd = new Export();
            Export.cap = true;
            Export.turnierId = turnierId;
            Export.DBPath = DBPath;
            efd.btnStartExport_Click(btnTurnierExport, e);
        }

        private void btnAwExport_Click(object sender, EventArgs e)
        {
            if (dgvAwResults.Rows.Count > 0)
            {
                // Only the first result row is checked: an empty Caniva class selects the cap
                // export and any other value selects the Caniva export, so exactly one of the two
                // flags is true.
                var resultId = Convert.ToInt32(dgvAwResults.Rows[0].Cells["resultid"].Value.ToString());
                var result = Results.getResultById(dbConA, resultId);
                if (result != null)
                {
                    var efd = new Export();
                    Export.caniva = (!result.getCanivaClassAttr().toString().Equals("")) ? true : false;
                    Export.cap = (result.getCanivaClassAttr().toString().Equals("")) ? true : false;
                    Export.turnierId = turnierId;
                    Export.DBPath = DBPath;
                    efd.btnStartExport_Click(btnTurnierExport, e);
                }
                else
                    MessageBox.Show(
                        "Der Export kann nicht durchgeführt werden, da kein gültiges Endergebnis vorliegt.");
            }
        }

        /// <summary>
        /// Swaps first name and surname for every team whose handler column reads "surname, first
        /// name" as typed in the two boxes, and whose stored surname equals the surname box.
        /// </summary>
        private void btnChgNames_Click(object sender, EventArgs e)
        {
            var currRow = dgTurTeams.CurrentCell.RowIndex;
            string hfNachname;
            string hfVorname;

            hfVorname = tbHfVorname.Text;
            hfNachname = tbHfNachname.Text;

            var doHfNamenChange = false;
            foreach (DataGridViewRow row in dgTurTeams.Rows)
            {
                if (row.Cells["Hundeführer"].Value.ToString().Equals(hfNachname + ", " + hfVorname))
                {
                    var team = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA,
                        Convert.ToInt32(row.Cells["st.nr."].Value.ToString()), turnierId);
                    if (team != null)
                        if (tbHfNachname.Text.Equals(team.getHfNachnameAttr().toString()))
                        {
                            // sollen auch die Hundeführer-Stammdaten geändert werden
                            var hf = Hundefuehrer.getHundefuehrerById(dbCon, team.getHfIdAttr().intValue());
                            // The handler master record is changed only once, for the first
                            // matching team, because doHfNamenChange is set after the first write;
                            // each matching team record is still changed.
                            if (hf != null && !doHfNamenChange)
                            {
                                hf.getVornameAttr().setValue(hfNachname);
                                hf.getNachnameAttr().setValue(hfVorname);
                                hf.syncMitDB(dbCon);
                                doHfNamenChange = true;
                            }

                            team.getHfVornameAttr().setValue(hfNachname);
                            team.getHfNachnameAttr().setValue(hfVorname);
                            team.syncMitDB(dbConA);
                        }
                }
            }

            // The boxes are swapped too, so they show the new spelling; the grid is then reloaded
            // and the cursor goes back to the same row index, which must still exist after the
            // reload.
            tbHfVorname.Text = hfNachname;
            tbHfNachname.Text = hfVorname;

            fillDgViewTeams(null);
            dgTurTeams.CurrentCell = dgTurTeams.Rows[currRow].Cells[0];
        }

        private void dgvBuero_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A click on a cell of the disq column toggles disqualification just like the button;
            // header clicks have index -1 and are ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgvBuero.Columns[e.ColumnIndex].Name.Equals("disq")) btnDis_Click(btnDis, null);
        }
    }
}
