/*
 * Fills the team editor when the form is shown and writes each flag checkbox change straight back
 * to the participant record. On Shown, it works out the next free start number and the highest
 * team number from the tournament's participants. It then copies the handler and dog data from hf
 * and hd into the fields, fills the start number choices through setStartnr and builds the
 * discipline grid through fillDataGridTeamStart. The click handlers find the participant by the
 * start number in lTeamStartnr, set one or more flag attributes and persist them with syncMitDB.
 * Discipline choices are strings of '0'/'1' characters, one string per competition day and joined
 * by ';'; the grid code turns each string into a bitmask. clearFields resets the controls of a
 * group box, going into nested group boxes.
 */
#region Imports

using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AgilityDbBib;
using DBFramework;
using VerwaltungDbBib;

#endregion

namespace CydeFen
{
    public partial class TeamEdit : Form
    {
        private void TeamEdit_Shown(object sender, EventArgs e)
        {
            // Runs outside the try block, so an exception while loading the association list
            // leaves the handler instead of reaching the catch below.
            DataTable dtHf = Verband.getVerbandsliste(dbCon, "");

            DataTable tableAllTeams = TeilnehmerDisplay.getAllTeilnehmerByWkId(dbConA, "startnr", turnierId);
            DataView viewAllTeams = new DataView(tableAllTeams);
            // Only start numbers below 1000 count toward the next number; with entries 10, 20 and
            // 1005 the highest counted number is 20.
            viewAllTeams.RowFilter = "startnr < " + 1000;
            DataRowView rowView = null;
            try
            {
                if (viewAllTeams.Count > 0)
                {
                    viewAllTeams.Sort = "startnr desc";
                    rowView = viewAllTeams[0];
                    // The next start number is the highest counted one plus 10; with a maximum of
                    // 20, lastStartNr becomes 30, and setStartnr later preselects 30 - 9 = 21.
                    lastStartNr = Convert.ToInt32(rowView["startnr"].ToString()) + 10;

                    // The same filtered view is sorted again to read the highest team number;
                    // lastTeamNr keeps that maximum and is not incremented here.
                    viewAllTeams.Sort = "teamnr desc";
                    rowView = viewAllTeams[0];
                    lastTeamNr = Convert.ToInt32(rowView["teamnr"].ToString());
                }
                else
                {
                    // With no participants below 1000, lastStartNr 10 makes setStartnr offer 1 to
                    // 9 and preselect 1.
                    lastStartNr = 10;
                    lastTeamNr = 1;
                }
                if (team != null)
                    btnTeamSave.Text = "Änderung speichern";
                else
                    btnTeamSave.Text = "Team zu Turnier melden";
                // Fill Combobox for Hundefuehrer
                cbHfdVerband.DataSource = dtHf;
                cbHfdVerband.DisplayMember = "Verband";
                // An existing handler switches the handler section to edit mode; otherwise it is
                // set up for a new entry.
                if (hf != null)
                {
                    setHfdFields(tbHfdName, lbHfd, hf);
                    cbHfdNeu.Checked = false;
                    cbHfdEdit.Checked = true;
                }
                else
                {
                    cbHfdNeu.Checked = true;
                    cbHfdEdit.Checked = false;
                }
                if (hd != null)
                {
                    cbHdNeu.Checked = false;
                    cbHdEdit.Checked = true;
                    tbHdName.Text = hd.getNameAttr().toString();
                    tbHdNameZusatz.Text = hd.getZusatzAttr().toString();
                    tbHdChipNr.Text = hd.getChipNrAttr().toString();
                    tbHdTaetoNr.Text = hd.getTaetoNrAttr().toString();
                    tbHdLbNr.Text = hd.getLbNrAttr().toString();
                    tbHdZbNr.Text = hd.getZbNrAttr().toString();
                    tbHdRasse.Text = hd.getRasseAttr().toString();
                    tbHdBiPrfg.Text = hd.getBiPrfgAttr().toString();
                    try
                    {
                        // Turns an eight-digit year-month-day value into day.month.year by moving
                        // the first four digits to the end; a value that does not match is
                        // returned unchanged by Regex.Replace. If any of the four assignments
                        // throws, the catch writes the raw stored values to all four controls.
                        mtbHdImpfdatum.Text = Regex.Replace(hd.getImpfdatumAttr().toString(), "(\\d{4})(\\d{2})(\\d{2})", "$3.$2.$1");
                        dpHdImpfdatum.Text = Regex.Replace(hd.getImpfdatumAttr().toString(), "(\\d{4})(\\d{2})(\\d{2})", "$3.$2.$1");
                        mtbHdWurftag.Text = Regex.Replace(hd.getWurftagAttr().toString(), "(\\d{4})(\\d{2})(\\d{2})", "$3.$2.$1");
                        dpHdWurftag.Text = Regex.Replace(hd.getWurftagAttr().toString(), "(\\d{4})(\\d{2})(\\d{2})", "$3.$2.$1");
                    }
                    catch (Exception)
                    {
                        mtbHdImpfdatum.Text = hd.getImpfdatumAttr().toString();
                        dpHdImpfdatum.Text = hd.getImpfdatumAttr().toString();
                        mtbHdWurftag.Text = hd.getWurftagAttr().toString();
                        dpHdWurftag.Text = hd.getWurftagAttr().toString();
                    }
                    tbHdFarbe.Text = hd.getFarbeAttr().toString();
                    // Size code 2, 3 or 4 checks mini, midi or maxi; any other code leaves all
                    // three buttons unchecked.
                    rbHdMini.Checked = hd.getMinMaxAttr().intValue() == 2;
                    rbHdMidi.Checked = hd.getMinMaxAttr().intValue() == 3;
                    rbHdMaxi.Checked = hd.getMinMaxAttr().intValue() == 4;
                    // Only "r" and "h" check a gender button; any other stored value leaves both
                    // unchecked.
                    rbHdRüde.Checked = hd.getGeschlechtAttr().toString().Equals("r") ? true : false;
                    rbHdHuendin.Checked = hd.getGeschlechtAttr().toString().Equals("h") ? true : false;
                    tbHdTierarzt.Text = hd.getTierarztAttr().toString();
                    // The owner is looked up by id first and then by membership number; if both
                    // lookups return null, the owner fields keep their previous text.
                    Hundefuehrer hfHund = Hundefuehrer.getHundefuehrerById(dbCon, hd.getBesitzerIdAttr().intValue());
                    if (hfHund == null)
                        hfHund = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, hd.getBesitzerAttr().toString());
                    if (hfHund != null)
                    {
                        tbHdBesitzerName.Text = hfHund.getNachnameAttr().toString();
                        tbHdBesitzerVorname.Text = hfHund.getVornameAttr().toString();
                        tbHdBesitzerMtglNr.Text = hfHund.getMitgliedsnrAttr().toString();
                    }
                }
                else
                {
                    cbHdNeu.Checked = true;
                    cbHdEdit.Checked = false;
                }
                // Must run after lastStartNr and cbHdNeu are set, because setStartnr reads both to
                // build and preselect the start numbers.
                setStartnr();
                if (team != null)
                {
                    // Any nonzero stored flag checks its box.
                    cbHundMeasure.Checked = team.getEinmessenAttr().intValue() != 0;
                    cbHundLaeufig.Checked = team.getLaeufigAttr().intValue() != 0;
                    cbTeamBezahlt.Checked = team.getBezahltAttr().intValue() != 0;
                    cbTeamErmaessigt.Checked = team.getErmaessigtAttr().intValue() != 0;
                }
                // A new team passes -1 and an empty discipline string, so fillDataGridTeamStart
                // takes its participant branch with nothing stored and shows no X marks.
                string disziplinen = team != null ? team.getCapDiszNrAttr().toString() : "";
                int teamId = team != null ? team.getTeamIdAttr().intValue() : -1;
                fillDataGridTeamStart(teamId, disziplinen);

                // The empty catch below swallows every exception in this block, so after a failure
                // the form stays open with only the fields filled up to that point.
                checkFieldsComplete();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Shared handler for the team flag checkboxes: it recolors the box, recalculates the fee
        /// for the reduction box and writes the flags to the participant.
        /// </summary>
        private void cbTeam_CheckedChanged(object sender, EventArgs e)
        {
            // The reduction and paid boxes keep their color; the registered box turns green when
            // checked, every other box turns red, and unchecked boxes turn WhiteSmoke.
            if (!sender.Equals(cbTeamErmaessigt) && !sender.Equals(cbTeamBezahlt))
            {
                CheckBox cb = (CheckBox)sender;
                ((ButtonBase)cb).BackColor = cb.Checked ? (sender.Equals(cbTeamGemeldet) ? Color.Chartreuse : Color.Red) : Color.WhiteSmoke;
            }
            if (sender.Equals(cbTeamErmaessigt))
            {
                calculateStartgebuehr();
            }
            // The participant is found through the start number label; Convert.ToInt32 throws if
            // the label text is not a number, for example when it is empty.
            TeilnehmerDisplay part = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, Convert.ToInt32(lTeamStartnr.Text), turnierId);
            if (part != null)
            {
                // The in-heat and reduction flags are written on every change, but the paid flag
                // only when its own box raised the event, so changes to other boxes do not rewrite
                // the payment state.
                int laeufig = cbHundLaeufig.Checked ? 1 : 0;
                part.getLaeufigAttr().setValue(laeufig);
                bool bezahltGeaendert = sender.Equals(cbTeamBezahlt);
                if (bezahltGeaendert)
                {
                    int bezahlt = cbTeamBezahlt.Checked ? 1 : 0;
                    part.getBezahltAttr().setValue(bezahlt);
                }
                int ermaessigt = cbTeamErmaessigt.Checked ? 1 : 0;
                part.getErmaessigtAttr().setValue(ermaessigt);
                ((SQLObjekt)part).syncMitDB(dbConA);
            }
        }
        /// <summary>
        /// Writes the measurement flag to the participant found by the start number label and
        /// persists it at once.
        /// </summary>
        private void cbHundMeasure_Click(object sender, EventArgs e)
        {
            TeilnehmerDisplay part = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, Convert.ToInt32(lTeamStartnr.Text), turnierId);
            if (part != null)
            {
                int measure = cbHundMeasure.Checked ? 1 : 0;
                part.getEinmessenAttr().setValue(measure);
                ((SQLObjekt)part).syncMitDB(dbConA);
            }
        }
        /// <summary>
        /// Writes the registered flag, persists it and then reloads the start number and results
        /// from the participant record.
        /// </summary>
        private void cbTeamGemeldet_Click(object sender, EventArgs e)
        {
            TeilnehmerDisplay part = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, Convert.ToInt32(lTeamStartnr.Text), turnierId);
            if (part != null)
            {
                int teamId = part.getTeamIdAttr().intValue();
                int gemeldet = cbTeamGemeldet.Checked ? 1 : 0;
                part.getGemeldetAttr().setValue(gemeldet);
                if (cbTeamGemeldet.Checked)
                {
                    // Each day string is searched for its first '1'. That index is used as a
                    // discipline number, and the loop stops at the first day for which
                    // getDisziplinByDisziplinNr returns a discipline, or after the last day. A day
                    // with no '1' gives index -1.
                    string[] wkDays = part.getCapDiszNrAttr().toString().Split(';');
                    int i = 0;
                    if ((0 < wkDays.Length))
                    {
                        while (true)
                        {
                            int nummer = wkDays[i].IndexOf("1");
                            if (Disziplinen.getDisziplinByDisziplinNr(dbConA, nummer, turnierId) != null)
                                break;
                            ++i;
                            if (i >= wkDays.Length)
                                break;
                        }
                    }
                }
                ((SQLObjekt)part).syncMitDB(dbConA);
                setResultsOfTeam(part);
                // Both the combobox and the label are set to the stored start number, so later
                // lookups by lTeamStartnr find this participant.
                cbTeamStartnr.Text = part.getStartNrAttr().toString();
                lTeamStartnr.Text = cbTeamStartnr.Text;

                Results.getResultList(dbConA, "startnr desc", 0, 0, teamId, 0, turnierId);
            }
        }
        /// <summary>
        /// Fills the combobox with the start numbers below the last start number
        /// that are not yet taken by a participant of the turnier.
        /// </summary>
        private void setStartnr()
        {
            // Passing 0 for both ids lists the tournament's participants across disciplines and
            // classes.
            DataView viewAllTeams = new DataView(TeilnehmerDisplay.getTeilnehmerListeByDisziplinAndClassId(dbConA, "startnr", 0, 0, turnierId));
            viewAllTeams.Sort = "startnr desc";
            DataRowView rowView = viewAllTeams.Count > 0 ? viewAllTeams[0] : null;
            cbTeamStartnr.Items.Clear();
            int pointer = 0;
            int startnr = 0;
            // Ascending order lets the loop below walk the taken numbers in step with i.
            viewAllTeams.Sort = "startNr asc";
            // Two-pointer walk: i counts from 0 to lastStartNr - 1, startnr indexes the sorted
            // rows and pointer holds the current row's number. A match moves to the next row, and
            // any other i above 0 is offered as free. With taken numbers 1, 2 and 5 and
            // lastStartNr 15, the list is 3, 4 and 6 to 14. After the last row, pointer keeps its
            // last value.
            for (int i = 0; i < lastStartNr; i++)
            {
                if (viewAllTeams.Count > 0 && startnr < viewAllTeams.Count)
                    rowView = viewAllTeams[startnr];
                else
                    rowView = null;
                if (rowView != null)
                    pointer = Convert.ToInt16(rowView["startnr"].ToString());
                if (i == pointer)
                    ++startnr;
                else if (i > 0)
                    cbTeamStartnr.Items.Add((object)i.ToString());
            }
            // For a new dog the preselected number is lastStartNr - 9, which is one above the
            // highest counted start number, and the label is copied from the combobox.
            if (cbHdNeu.Checked)
            {
                cbTeamStartnr.SelectedItem = String.Format("{0:D}", lastStartNr - 9);
                lTeamStartnr.Text = cbTeamStartnr.Text;
            }
        }
        /// <summary>
        /// Builds one grid row per tournament discipline with seven day columns. A cell shows X
        /// when that day's mask in arrayWk holds the discipline's bit. In a day string the
        /// character at index n stands for discipline n, and the last character is bit 0. In a
        /// 20-character string, discipline n is therefore bit 2^(19 - n), the pow used per row.
        /// </summary>
        private void fillDataGridTeamStart(int teamId, string disziplinen)
        {
            /* Verwende alle Disziplinen des Turniers, wenn der Teilnehmer noch nicht in der Datenbank steht, oder 
			 * wenn keine Disziplinen zurückgegeben werden (passiert, wenn der Hund noch im Datenbasis ist, zuvor aber
			 * gemeldet war. Dann werden die Disziplinen des Turniers verwendet.
			 */
            string[] disz = null;
            // One mask per competition day; more than eight days would run past the array, and the
            // grid reads only the first seven.
            int[] arrayWk = new int[8];
            Turnier turnier = Turnier.getTurnierById(dbCon, turnierId);
            DataTable tableDisz = Disziplinen.getDisziplinListeByName(dbConA, "", agility, turnierId);
            dgvTeamStart.Rows.Clear();
            string[] wkDayTurnier = turnier.getTurDisziplinenAttr().toString().Split(';');
            // Runs only when teamId is exactly 0; TeamEdit_Shown passes -1 for a new team, so from
            // there the else branch runs.
            if (teamId == 0 && turnierId > 0)
            {
                if (turnier.getTurDisziplinenAttr().toString().Equals(""))
                {
                    // With no stored tournament string, one is built from 20 zeros with a '1' at
                    // each discipline number. Disciplines 2 and 5 give 00100100000000000000. A
                    // discipline number must be 19 or less, or Substring throws.
                    string allValidWkDays = "00000000000000000000";
                    DataTable allDisziplinen = Disziplinen.getDisziplinListeByName(dbConA, "", agility, turnierId);
                    foreach (DataRow rowView in allDisziplinen.Rows)
                    {
                        int nummer = Convert.ToInt32(rowView["disziplinnr"].ToString());
                        allValidWkDays = allValidWkDays.Substring(0, nummer) + "1" + allValidWkDays.Substring(nummer + 1);
                    }
                    turnier.getTurDisziplinenAttr().setValue(allValidWkDays);
                    // The day string is repeated so the stored value holds one copy per day,
                    // joined by ';', and it is saved to the tournament.
                    for (int j = 1; j < turnier.getSchutzTageAttr().intValue(); ++j)
                        turnier.getTurDisziplinenAttr().setValue(turnier.getTurDisziplinenAttr().toString() + ";" + allValidWkDays);
                    ((SQLObjekt)turnier).syncMitDB(dbCon);
                }
                disz = turnier.getTurDisziplinenAttr().toString().Split(';');
                newTeamDsz = "";
                for (int j = 0; j < disz.Length; j++)
                {
                    int val = 1;
                    int summe = 0;
                    string wkDay = disz[j];
                    newTeamDsz += (newTeamDsz.Equals("")) ? wkDay : ";" + wkDay;
                    // Turns the day string into its mask; 00100100000000000000 gives 2^17 + 2^14 =
                    // 147456.
                    for (int x = wkDay.Length - 1; 0 <= x; x--)
                    {
                        summe += ((wkDay[x] - '0')> 0 ? val : 0);
                        val *= 2;
                    }
                    arrayWk[j] |= summe;
                    sumDszDays[j] = summe;
                }
            }
            else
            {
                // Uses the participant's own day strings when a participant exists for this team
                // id, and otherwise the passed string.
                string[] wkTurnier = turnier.getTurDisziplinenAttr().toString().Split(';');
                TeilnehmerDisplay part = TeilnehmerDisplay.getTeilnehmerByTeamId(dbConA, teamId, turnierId);
                if (part != null)
                {
                    Turnier turnierPart = Turnier.getTurnierById(dbCon, turnierId);
                    // If the participant has fewer days than the tournament, the tournament's
                    // strings replace them in memory; this is not written back here.
                    if (part.getCapDiszNrAttr().toString().Split(';').Length < turnierPart.getSchutzTageAttr().intValue())
                        part.getCapDiszNrAttr().setValue(turnierPart.getTurDisziplinenAttr().toString());
                    disz = part.getCapDiszNrAttr().toString().Split(';');
                }
                else if (!disziplinen.Equals(""))
                    disz = disziplinen.Split(';');
                if (disz != null)
                {
                    newTeamDsz = "";
                    for (int j = 0; j < disz.Length; j++)
                    {
                        int val = 1;
                        int summe = 0;
                        // binTur[j] receives the tournament's mask for day j, and summe the team's
                        // mask. This needs the tournament to have at least as many days as disz,
                        // with strings of the same length.
                        binTur[j] = 0;
                        string dayTurnier = disz[j];
                        newTeamDsz += (newTeamDsz.Equals("")) ? dayTurnier : ";" + dayTurnier;
                        string wettkampfTag = wkTurnier[j];
                        for (int x = dayTurnier.Length - 1; 0 <= x; x--)
                        {
                            int help = (dayTurnier[x] - '0')> 0 ? val : 0;
                            summe += help;
                            help = (wettkampfTag[x] - '0')> 0 ? val : 0;
                            binTur[j] += help;
                            val *= 2;
                        }
                        // A cell shows X only for a discipline that the tournament offers that day
                        // and the team chose. With tournament 147456 (disciplines 2 and 5) and a
                        // team choosing 5 and 7, only discipline 5 remains.
                        arrayWk[j] = binTur[j] & (arrayWk[j] | summe);
                    }
                }
            }
            // sumDszDays is recomputed from the tournament strings for as many days as disz holds;
            // the cell coloring below reads it.
            int k = 0;
            if (disz != null && 0 < disz.Length)
            {
                do
                {
                    int val = 1;
                    int summe = 0;
                    string dayTurnier = wkDayTurnier[k];
                    for (int x = dayTurnier.Length - 1; 0 <= x; x--)
                    {
                        summe += ((dayTurnier[x] - '0')> 0 ? val : 0);
                        val *= 2;
                    }
                    sumDszDays[k] = summe;
                    ++k;
                }
                while (k < disz.Length);
            }
            foreach (DataRow rowView in tableDisz.Rows)
            {
                // For a new team disz is reset on each row only so that numberOfDays below counts
                // days; arrayWk is not touched here.
                if (teamId == -1)
                    disz = (!disziplinen.Equals("")) ? disziplinen.Split(';') : turnier.getTurDisziplinenAttr().toString().Split(';');
                DataGridViewRow row = new DataGridViewRow();
                int nr = Convert.ToInt32(rowView["disziplinnr"].ToString());
                // Bit of this discipline in a day mask: discipline 0 maps to 2^19 and discipline
                // 19 to 1. A number above 19 gives a fraction that casts to 0, so its cells never
                // show X.
                int pow = (int)Math.Pow(2d, 19 - nr);
                DataGridViewTextBoxCell dataGridViewTextBoxCell1 = new DataGridViewTextBoxCell();
                row.Cells.Add((DataGridViewCell)dataGridViewTextBoxCell1);
                dataGridViewTextBoxCell1.Value = (object)nr;
                DataGridViewTextBoxCell dataGridViewTextBoxCell2 = new DataGridViewTextBoxCell();
                row.Cells.Add((DataGridViewCell)dataGridViewTextBoxCell2);
                dataGridViewTextBoxCell2.Value = ((arrayWk[0] & pow) == 0 ? "" : "X");
                DataGridViewTextBoxCell dataGridViewTextBoxCell3 = new DataGridViewTextBoxCell();
                row.Cells.Add((DataGridViewCell)dataGridViewTextBoxCell3);
                dataGridViewTextBoxCell3.Value = ((arrayWk[1] & pow) == 0 ? "" : "X");
                DataGridViewTextBoxCell dataGridViewTextBoxCell4 = new DataGridViewTextBoxCell();
                row.Cells.Add((DataGridViewCell)dataGridViewTextBoxCell4);
                dataGridViewTextBoxCell4.Value = ((arrayWk[2] & pow) == 0 ? "" : "X");
                DataGridViewTextBoxCell dataGridViewTextBoxCell5 = new DataGridViewTextBoxCell();
                row.Cells.Add((DataGridViewCell)dataGridViewTextBoxCell5);
                dataGridViewTextBoxCell5.Value = ((arrayWk[3] & pow) == 0 ? "" : "X");
                DataGridViewTextBoxCell dataGridViewTextBoxCell6 = new DataGridViewTextBoxCell();
                row.Cells.Add((DataGridViewCell)dataGridViewTextBoxCell6);
                dataGridViewTextBoxCell6.Value = ((arrayWk[4] & pow) == 0 ? "" : "X");
                DataGridViewTextBoxCell dataGridViewTextBoxCell7 = new DataGridViewTextBoxCell();
                row.Cells.Add((DataGridViewCell)dataGridViewTextBoxCell7);
                dataGridViewTextBoxCell7.Value = ((arrayWk[5] & pow) == 0 ? "" : "X");
                DataGridViewTextBoxCell dataGridViewTextBoxCell8 = new DataGridViewTextBoxCell();
                row.Cells.Add((DataGridViewCell)dataGridViewTextBoxCell8);
                dataGridViewTextBoxCell8.Value = ((arrayWk[6] & pow) == 0 ? "" : "X");
                DataGridViewTextBoxCell tbcGrayCell7 = null,
                    tbcGrayCell6 = null,
                    tbcGrayCell5 = null,
                    tbcGrayCell4 = null,
                    tbcGrayCell3 = null,
                    tbcGrayCell2 = null,
                    tbcGrayCell1 = null;
                // For an existing team each day cell is colored LightCyan when the tournament
                // offers the discipline that day and Lavender otherwise. The temporary cells only
                // carry the chosen color.
                if (teamId > 0)
                {
                    tbcGrayCell1 = (sumDszDays[0] & pow) == 0 ? new DataGridViewTextBoxCell()
                    {
                        Style = { BackColor = Color.Lavender }
                    }
                                        : new DataGridViewTextBoxCell { Style = { BackColor = Color.LightCyan } };
                    dataGridViewTextBoxCell2.Style.BackColor = tbcGrayCell1.Style.BackColor;
                    tbcGrayCell2 = (sumDszDays[1] & pow) == 0 ? new DataGridViewTextBoxCell() { Style = { BackColor = Color.Lavender } }
                                                     : new DataGridViewTextBoxCell { Style = { BackColor = Color.LightCyan } };
                    dataGridViewTextBoxCell3.Style.BackColor = tbcGrayCell2.Style.BackColor;
                    tbcGrayCell3 = (sumDszDays[2] & pow) == 0 ? new DataGridViewTextBoxCell() { Style = { BackColor = Color.Lavender } }
                                                     : new DataGridViewTextBoxCell { Style = { BackColor = Color.LightCyan } };
                    dataGridViewTextBoxCell4.Style.BackColor = tbcGrayCell3.Style.BackColor;
                    tbcGrayCell4 = (sumDszDays[3] & pow) == 0 ? new DataGridViewTextBoxCell() { Style = { BackColor = Color.Lavender } }
                                                     : new DataGridViewTextBoxCell { Style = { BackColor = Color.LightCyan } };
                    dataGridViewTextBoxCell5.Style.BackColor = tbcGrayCell4.Style.BackColor;
                    tbcGrayCell5 = (sumDszDays[4] & pow) == 0 ? new DataGridViewTextBoxCell() { Style = { BackColor = Color.Lavender } }
                                                     : new DataGridViewTextBoxCell { Style = { BackColor = Color.LightCyan } };
                    dataGridViewTextBoxCell6.Style.BackColor = tbcGrayCell5.Style.BackColor;
                    tbcGrayCell6 = (sumDszDays[5] & pow) == 0 ? new DataGridViewTextBoxCell() { Style = { BackColor = Color.Lavender } }
                                                     : new DataGridViewTextBoxCell { Style = { BackColor = Color.LightCyan } };
                    dataGridViewTextBoxCell7.Style.BackColor = tbcGrayCell6.Style.BackColor;
                    tbcGrayCell7 = (sumDszDays[6] & pow) == 0 ? new DataGridViewTextBoxCell() { Style = { BackColor = Color.Lavender } }
                                                     : new DataGridViewTextBoxCell { Style = { BackColor = Color.LightCyan } };
                    dataGridViewTextBoxCell8.Style.BackColor = tbcGrayCell7.Style.BackColor;
                }
                dgvTeamStart.Rows.Add(row);
                // The row header shows the discipline's abbreviation.
                dgvTeamStart.Rows[dgvTeamStart.Rows.Count - 1].HeaderCell.Value = rowView["kuerzel"];
            }
            // Counts the days from disz, with a minimum of 1. Columns up to that count default to
            // LightCyan and later ones to Lavender. The per-cell colors set above for existing
            // teams override these defaults.
            int numberOfDays = (disz != null && disz.Length != 0) ? disz.Length : 1;
            var firstDayColor = (numberOfDays != 0) ? Color.LightCyan : Color.Lavender;
            dgvTeamStart.Columns[1].DefaultCellStyle.BackColor = firstDayColor;
            var secondDayColor = (numberOfDays >= 2) ? Color.LightCyan : Color.Lavender;
            dgvTeamStart.Columns[2].DefaultCellStyle.BackColor = secondDayColor;
            var thirdDayColor = (numberOfDays >= 3) ? Color.LightCyan : Color.Lavender;
            dgvTeamStart.Columns[3].DefaultCellStyle.BackColor = thirdDayColor;
            var fourthDayColor = (numberOfDays >= 4) ? Color.LightCyan : Color.Lavender;
            dgvTeamStart.Columns[4].DefaultCellStyle.BackColor = fourthDayColor;
            var fifthDayColor = (numberOfDays >= 5) ? Color.LightCyan : Color.Lavender;
            dgvTeamStart.Columns[5].DefaultCellStyle.BackColor = fifthDayColor;
            var sixthDayColor = (numberOfDays >= 6) ? Color.LightCyan : Color.Lavender;
            dgvTeamStart.Columns[6].DefaultCellStyle.BackColor = sixthDayColor;
            var seventhDayColor = (numberOfDays >= 7) ? Color.LightCyan : Color.Lavender;
            dgvTeamStart.Columns[7].DefaultCellStyle.BackColor = seventhDayColor;
        }
        /// <summary>
        /// Resets the controls of gb and recurses into each nested group box other than sender,
        /// passing the child as its own sender. Control types are compared exactly, so subclasses
        /// and other types such as masked text boxes, radio buttons and combo boxes are skipped by
        /// the loop; the group-specific resets below cover them.
        /// </summary>
        private void clearFields(object sender, GroupBox gb)
        {
            for (int i = 0; i < gb.Controls.Count; i++)
            {
                ListBox listBox = gb.Controls[i] as ListBox;
                if (listBox != null)
                {
                    listBox.Visible = false;
                }
                Type type = gb.Controls[i].GetType();
                if (type.Equals(typeof(GroupBox)) && !gb.Controls[i].Equals(sender))
                {
                    GroupBox gb2 = (GroupBox)gb.Controls[i];
                    clearFields(gb2, gb2);
                }
                if (type.Equals(typeof(GroupBox)) && !gb.Controls[i].Equals(sender))
                {
                    GroupBox gb3 = (GroupBox)gb.Controls[i];
                    clearFields(gb3, gb3);
                }
                if (type.Equals(typeof(TextBox)) && !gb.Controls[i].Equals(sender))
                {
                    TextBox tb = (TextBox)gb.Controls[i];
                    tb.Text = "";
                    tb.Enabled = true;
                }
                // Date pickers are set to the current time whether or not they are the sender.
                if (type.Equals(typeof(DateTimePicker)))
                {
                    DateTimePicker dp = (DateTimePicker)gb.Controls[i];
                    DateTime dateTime = DateTime.Now;
                    dp.Value = dateTime;
                }
            }
            // Extra resets for the dog group clear radio buttons, owner fields and masked dates
            // that the type loop does not reach.
            if (gb.Equals(gbHd))
            {
                rbHdRüde.Checked = false;
                rbHdHuendin.Checked = false;
                rbHdMaxi.Checked = false;
                rbHdMini.Checked = false;
                tbHdBesitzerName.Text = "";
                tbHdBesitzerVorname.Text = "";
                tbHdBesitzerMtglNr.Text = "";
                tbHdTierarzt.Text = "";
                mtbHdWurftag.Text = "";
                mtbHdImpfdatum.Text = "";
            }
            else if (gb.Equals(gbHfDetail))
            {
                rbHfdFrau.Checked = false;
                rbHfdMann.Checked = false;
                tbHfdVerein.Text = "";
                tbHfdTelefon.Text = "";
                tbHfdEmail.Text = "";
                cbHfdVerband.Text = "";
                mtbHfdGeburtstag.Text = "";
            }
        }
    }
}
