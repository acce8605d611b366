/*
 * Manages the competitor grid of the competition form: typed run times are normalised, edited rows
 * become stored results, course parameters are derived, start positions are reordered, and the
 * current competitor is sent to a serial device. While a cell is edited, dgvListenCell_KeyDown
 * filters input according to colName, which dgvTeilnehmer_CellEnter sets.
 * dgvTeilnehmer_CellEndEdit then reads the row's cells, computes penalty points and totals, writes
 * them into the Results record and hands it to ergebnisSichern. dgvTeilnehmer_RowEnter stores
 * rowIndex, which other handlers read, and updates the waiting-list labels, the saved settings and
 * the serial output. writeHistorie and dgvTeilnehmerBeginEdit move calls from other threads onto
 * the UI thread.
 */
using AgilityDbBib;
using DBFramework;
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace CydeFen
{
    public partial class FormWettkampf : Form
    {
        /// <summary>
        /// Turns a typed run time into "seconds,hundredths" form and returns it with a comma. For
        /// example, "12" gains ".00" and returns "12,00". "12.5" fails both two-decimal checks, so
        /// it is split into sek "12" and msek "5", padded to "50", and returned as "12,50".
        /// Anything that still has no digits-separator-two-digits shape becomes "0.00".
        /// </summary>
        private string checkLaufzeit(string lz)
        {
            EndResults objToChange;
            // A value with neither separator is taken as whole seconds.
            if (lz.IndexOf(",") == -1 && lz.IndexOf(".") == -1)
            {
                lz += ".00";
            }
            else if (!Regex.IsMatch(lz, "\\d+,\\d{2}") && !Regex.IsMatch(lz, "\\d+.\\d{2}"))
            {
                string sek = Regex.Replace(lz, "(\\d+)[,.]\\d+", "$1");
                string msek = Regex.Replace(lz, "\\d+[,.](\\d+)", "$1");
                if (msek.Length == 0)
                {
                    msek = "00";
                }
                else
                {
                    // A single fractional digit means tenths, so a trailing zero turns it into
                    // hundredths.
                    msek += ((msek.Length == 1) ? "0" : "");
                }
                lz = sek + "." + msek;
            }
            if (!Regex.IsMatch(lz, "\\d+.\\d{2}"))
            {
                lz = "0.00";
            }
            // A zero time means the entry is treated as not run. Unless the disqual field is set,
            // the selected row is reset from the stored end result, or zeroed if no such record
            // exists.
            if (lz.Equals("0.00") || lz.Equals("0,00"))
            {
                if (!disqual)
                {
                    // Reads the first selected row, so a row must be selected when a zero time
                    // arrives.
                    objToChange = EndResults.getResultById(dbConA, Convert.ToInt32(dgvTeilnehmer.SelectedRows[0].Cells["resultid"].Value.ToString()));
                    if (objToChange != null)
                    {
                        dgvTeilnehmer.SelectedRows[0].Cells["fehler"].Value = ((DBAttrInt)objToChange.getFehlerAttr()).intValue();
                        dgvTeilnehmer.SelectedRows[0].Cells["verweigerung"].Value = ((DBAttrInt)objToChange.getVerweigerungAttr()).intValue();
                        dgvTeilnehmer.SelectedRows[0].Cells["msec"].Value = ((DBAttrReal)objToChange.getMSecAttr()).realValue();
                        dgvTeilnehmer.SelectedRows[0].Cells["laufzeit"].Value = ((DBAttrReal)objToChange.getLaufzeitAttr()).realValue();
                        dgvTeilnehmer.SelectedRows[0].Cells["gestartet"].Value = ((DBAttrInt)objToChange.getGestartetAttr()).intValue();
                    }
                    else
                    {
                        dgvTeilnehmer.SelectedRows[0].Cells["fehler"].Value = 0;
                        dgvTeilnehmer.SelectedRows[0].Cells["verweigerung"].Value = 0;
                        dgvTeilnehmer.SelectedRows[0].Cells["msec"].Value = 0;
                        dgvTeilnehmer.SelectedRows[0].Cells["gestartet"].Value = 0;
                    }
                    // The disqualification mark is cleared in both cases, so a zero time never
                    // leaves a row marked as disqualified.
                    dgvTeilnehmer.SelectedRows[0].Cells["disq"].Value = "";
                }
            }
            string erg = Regex.Replace(lz, "\\.", ",");
            return erg;
        }

        /// <summary>
        /// Recomputes the edited row and saves it. Blank cells become 0. The time fault is the part
        /// of the run time above tbStdZeit. Faults and refusals each cost 5 points. For example,
        /// with fehler 1, verweigerung 1, laufzeit 42.5 and standard time 40, strafpunkte is 10 and
        /// gesamt is 12.5. These values go into both the grid and the Results record before
        /// ergebnisSichern stores the record.
        /// </summary>
        private void dgvTeilnehmer_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Disziplinen objDisziplin;
            Results objResult;
            DataGridViewRow row = dgvTeilnehmer.Rows[dgvTeilnehmer.CurrentCell.RowIndex];
            string col = dgvTeilnehmer.Columns[e.ColumnIndex].HeaderText;
            int resId = Convert.ToInt32(row.Cells["resultid"].Value.ToString());

            objResult = Results.getResultById(dbConA, resId);

            col = dgvTeilnehmer.Columns[e.ColumnIndex].HeaderText;
            int c = e.ColumnIndex;
            int r = e.RowIndex;
            // Empty cells are set to 0 first, because Convert.ToInt16 and Convert.ToSingle below
            // throw on an empty string.
            if (row.Cells["fehler"].Value.ToString().Equals(""))
            {
                row.Cells["fehler"].Value = 0;
            }
            if (row.Cells["verweigerung"].Value.ToString().Equals(""))
            {
                row.Cells["verweigerung"].Value = 0;
            }
            if (row.Cells["laufzeit"].Value.ToString().Equals(""))
            {
                row.Cells["laufzeit"].Value = 0;
            }
            // The discipline is looked up from the combo box text and used at once, so that lookup
            // must find a record.
            objDisziplin = Disziplinen.getDisziplinByName(dbConA, cbDisziplin.Text, 1, turnierId);
            Klassen objKlasse = Klassen.getKlasseByName(dbConA, cbGruppe.Text, 1, turnierId);
            int istDynamisch = ((DBAttrInt)objDisziplin.getDynamischAttr()).intValue();
            float minTime = ((DBAttrReal)objDisziplin.getMinMSecAttr()).realValue();
            float faktor = ((DBAttrReal)objDisziplin.getFaktorAttr()).realValue();
            if (objResult != null)
            {
                int tag = ((DBAttrInt)objResult.getTagAttr()).intValue();
                // Any non-empty text in the disq cell counts as disqualified.
                int disqi = (!row.Cells["disq"].Value.ToString().Equals("")) ? 1 : 0;
                bool disqual = disqi != 0;
                int fA = Convert.ToInt16(row.Cells["fehler"].Value.ToString());
                int vW = Convert.ToInt16(row.Cells["verweigerung"].Value.ToString());
                int sp = Convert.ToInt16(row.Cells["strafpunkte"].Value.ToString());
                float m = Convert.ToSingle(row.Cells["laufzeit"].Value.ToString());
                float len = (float)laengeAusText();
                float stdZeit = Convert.ToSingle(tbStdZeit.Text);
                float maxZeit = Convert.ToSingle(tbMaxZeit.Text);
                // Only time above the standard time counts as a fault. A run at or under tbStdZeit
                // adds 0.
                float delta = ((!(m > stdZeit)) ? 0f : (m - stdZeit));
                float fehler = delta;
                float fehlerStrafPkt = (float)((vW + fA) * 5);

                ((DBAttrInt)objResult.getEditAttr()).setValue(0);
                // The entry counts as started when it is disqualified or has a run time above
                // zero. The same test drives the gestartet cell and the LightCyan row colour.
                int gestartet = ((!(!disqual && !(m > 0f))) ? 1 : 0);
                ((DBAttrInt)objResult.getGestartetAttr()).setValue(gestartet);
                ((DBAttrInt)objResult.getFehlerAttr()).setValue(fA);
                ((DBAttrInt)objResult.getVerweigerungAttr()).setValue(vW);
                ((DBAttrReal)objResult.getLaufzeitAttr()).setValue(m);
                float gesamt = (float)((double)fehlerStrafPkt + (double)fehler);
                ((DBAttrReal)objResult.getGesamtfehlerAttr()).setValue(gesamt);
                ((DBAttrInt)objResult.getStrafpunkteAttr()).setValue((int)(double)fehlerStrafPkt);
                string dq = (disqual ? "X" : "");
                ((DBAttrString)objResult.getDisqAttr()).setValue(dq);
                int g = ((!(!disqual && !(m > 0f))) ? 1 : 0);
                row.Cells["gestartet"].Value = g;
                row.Cells["gesamt"].Value = gesamt;
                row.Cells["strafpunkte"].Value = fehlerStrafPkt;
                string disqs = (disqual ? "X" : "");
                row.Cells["disq"].Value = disqs;
                Color bgrCol = ((!(!disqual && !(m > 0f))) ? Color.LightCyan : Color.White);
                dgvTeilnehmer.CurrentRow.DefaultCellStyle.BackColor = bgrCol;
                // Clearing the run-time cell to zero wipes both the row and the stored result,
                // unless keyIn is set. In that case the values computed above are saved unchanged.
                if (col.Equals("Laufzeit") && m == 0f && !keyIn)
                {
                    clearAktResult(row);
                    ((DBAttrInt)objResult.getGestartetAttr()).setValue(0);
                    ((DBAttrInt)objResult.getFehlerAttr()).setValue(0);
                    ((DBAttrInt)objResult.getVerweigerungAttr()).setValue(0);
                    ((DBAttrReal)objResult.getGesamtfehlerAttr()).setValue(0f);
                    ((DBAttrInt)objResult.getStrafpunkteAttr()).setValue(0);
                    ((DBAttrReal)objResult.getMSecAttr()).setValue(0f);
                    ((DBAttrString)objResult.getDisqAttr()).setValue("");
                }
                ergebnisSichern(objResult);
                // keyIn only affects the edit that follows it, so it is reset after each saved
                // row.
                keyIn = false;
            }
            // The ranking grid stays hidden while it has no rows.
            bool v = dgvRanking.Rows.Count > 0;
            dgvRanking.Visible = v;
        }

        /// <summary>
        /// Checks whether the current row's speed is plausible, as course length divided by run
        /// time. The check applies only when the length is above 70 and a speed exists. It returns
        /// false for a non-disqualified run below 1.5 or above 8. For example, a length of 150 with
        /// time 20 gives 7.5, which passes, while time 15 gives 10, which fails.
        /// </summary>
        private bool checkTime()
        {
            DataGridViewRow row = dgvTeilnehmer.Rows[dgvTeilnehmer.CurrentCell.RowIndex];
            int tag = Convert.ToInt16(row.Cells["tag"].Value.ToString());
            int disqi = (!row.Cells["disq"].Value.ToString().Equals("")) ? 1 : 0;
            bool disqual = disqi != 0;
            int fA = Convert.ToInt16(row.Cells["fehler"].Value.ToString());
            int vW = Convert.ToInt16(row.Cells["verweigerung"].Value.ToString());
            int sp = Convert.ToInt16(row.Cells["strafpunkte"].Value.ToString());
            float m = Convert.ToSingle(row.Cells["laufzeit"].Value.ToString());
            float len = (float)laengeAusText();
            float stdZeit = Convert.ToSingle(tbStdZeit.Text);
            float maxZeit = Convert.ToSingle(tbMaxZeit.Text);
            // A disqualified run or a run time of zero or less gives speed 0, which skips the
            // range check and returns true.
            float vMin = ((!(!disqual && m > 0f)) ? ((float)0.0) : (len / m));
            if ((len > 70.0) && (vMin > 0))
            {
                if ((vMin < 1.50) || (vMin > 8.0))
                {
                    if (!disqual)
                    {
                        return false;
                    }
                }

            }
            return true;
        }


        /// <summary>
        /// Resets every result cell of the given row to zero or empty. The white background is
        /// applied to the grid's current row, not to dgvRow.
        /// </summary>
        private void clearAktResult(DataGridViewRow dgvRow)
        {
            dgvRow.Cells["disq"].Value = "";
            dgvRow.Cells["gestartet"].Value = 0;
            dgvRow.Cells["laufzeit"].Value = 0;
            dgvRow.Cells["fehler"].Value = 0;
            dgvRow.Cells["verweigerung"].Value = 0;
            dgvRow.Cells["msec"].Value = 0;
            dgvRow.Cells["gesamt"].Value = 0;
            dgvRow.Cells["strafpunkte"].Value = 0;
            dgvRow.Cells["note"].Value = "";
            Color bgrCol = Color.White;
            dgvTeilnehmer.CurrentRow.DefaultCellStyle.BackColor = bgrCol;
        }

        /// <summary>
        /// Updates the course parameter set (Parcours) for a discipline, class and day. These come
        /// from the result when one is given, otherwise from the combo boxes. The speed value is
        /// derived from a time rounded up from faktor × laufzeit. If that time is missing or would
        /// give a speed below tbMinMsec, floor(length / tbMinMsec) is used instead. For example,
        /// length 160, faktor 1.5 and laufzeit 30 give 45, so speed 3.56 is stored. With a minimum
        /// of 4 this falls back to 40, giving 4.00.
        /// </summary>
        private void calculateDynamicParameters(Results result, bool recalc)
        {
            Parcours param = null;
            Disziplinen objDisziplin;
            if (result != null)
            {
                objDisziplin = Disziplinen.getDisziplinById(dbConA, ((DBAttrInt)result.getDisziplinIdAttr()).intValue());
            }
            else
            {
                objDisziplin = Disziplinen.getDisziplinByName(dbConA, cbDisziplin.Text, 1, turnierId);
            }
            Klassen objKlasse;
            if (result != null)
            {
                objKlasse = Klassen.getKlasseById(dbConA, ((DBAttrInt)result.getClassIdAttr()).intValue());
            }
            else
            {
                objKlasse = Klassen.getKlasseByName(dbConA, cbGruppe.Text, 1, turnierId);
            }

            int tag;
            if (result != null)
            {
                tag = ((DBAttrInt)result.getTagAttr()).intValue();
            }
            else
            {
                tag = Convert.ToInt16(cbTurniertag.Text);
            }

            if (result != null)
            {
                result.getResultIdAttr().intValue();
            }
            else
            {
                Convert.ToInt32(dgvTeilnehmer.Rows[0].Cells["resultid"].Value.ToString());
            }

            param = Parcours.getParamSetByIds(dbConA, ((DBAttrInt)objDisziplin.getDisziplinNrAttr()).intValue(), ((DBAttrInt)objKlasse.getKlassenNrAttr()).intValue(), tag, turnierId);
            // No parameter set is created unless cbAllParcours is checked. Without one, param
            // stays null and only the final backup runs.
            if (param == null)
            {
                if (cbAllParcours.Checked)
                {
                    int disNr = ((DBAttrInt)objDisziplin.getDisziplinNrAttr()).intValue();
                    int klsnr = ((DBAttrInt)objKlasse.getKlassenNrAttr()).intValue();
                    param = Parcours.getNeuesParamSet(dbConA, disNr, klsnr, tag, turnierId);
                    // The new set is synced right away, so the record exists before its fields are
                    // filled in below.
                    param.syncMitDB(dbConA);
                }
            }
            if (param != null)
            {
                if (result != null)
                {
                    int fehlerA = ((DBAttrInt)result.getFehlerAttr()).intValue();
                    int verw = ((DBAttrInt)result.getVerweigerungAttr()).intValue();
                    float mSecond = Convert.ToSingle(tbMSec.Text);
                    float len = (float)laengeAusText();
                    float faktor = Convert.ToSingle(tbFaktor.Text);
                    float minMSekunden = Convert.ToSingle(tbMinMsec.Text);
                    float stdZeit = Convert.ToSingle(tbStdZeit.Text);
                    double zeit = (double)len / minMSekunden;
                    double optV = (double)faktor * ((DBAttrReal)result.getLaufzeitAttr()).realValue();
                    float opt = (float)Math.Ceiling(optV);
                    maxFaktor = Convert.ToSingle(tbMaxFaktor.Text);
                    // opt is used only when it is positive and length/opt still reaches the
                    // minimum speed. Otherwise the time is the largest whole number that keeps the
                    // minimum, floor(len / minMSekunden).
                    double msek = ((opt > 0f && !((double)len / (float)opt < (double)minMSekunden)) ? ((double)opt) : Math.Floor(zeit));
                    float ms = (float)msek;
                    ((DBAttrReal)param.getMsecAttr()).setValue((float)((double)len / ms));
                    double stdzt = Math.Ceiling(optV);
                    getDisziplinText();
                    setMSecText(String.Format("{0:f2}", len / ms));
                    // The stored length is overwritten only when the entered length is 0 or above
                    // 70 and differs from the stored value.
                    if ((len == 0f || len > 70f) && (float)((DBAttrInt)param.getLaengeAttr()).intValue() != len)
                    {
                        ((DBAttrInt)param.getLaengeAttr()).setValue((int)(double)len);
                    }
                    ((DBAttrInt)param.getStdZeitAttr()).setValue(tbStdZeit.Text);
                    ((DBAttrInt)param.getStdZeitAttr()).setValue(tbStdZeit.Text);
                    ((DBAttrInt)param.getMaxZeitAttr()).setValue(tbMaxZeit.Text);
                    ((DBAttrReal)param.getBestZeitAttr()).setValue(0f);
                    ((DBAttrReal)param.getMaxFaktorAttr()).setValue(maxFaktor);
                    param.syncMitDB(dbConA);
                    // With recalc set, the discipline/class change handler runs again to reload
                    // the view with the new parameters.
                    if (recalc)
                    {
                        DisziplinKlasse_TextChanged(cbGruppe, null);
                    }
                    string dname2 = "main";
                    // Both connection pairs, dbConA/dbConAF and dbCon/dbConF, are passed to
                    // DBConnect.BackupDatabase with schema name "main" once parameters have been
                    // written.
                    DBConnect.BackupDatabase(dbConA, dbConAF, dname2, dname2, -1, null, 0);
                    string dname = "main";
                    DBConnect.BackupDatabase(dbCon, dbConF, dname, dname, -1, null, 0);
                }
            }
            // This backup of dbConA runs on every call, even when no parameter set was found or no
            // result was given.
            string dname3 = "main";
            DBConnect.BackupDatabase(dbConA, dbConAF, dname3, dname3, -1, null, 0);
        }


        private void dgvTeilnehmer_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int col = e.ColumnIndex;
            int row = e.RowIndex;
            if (col != 9)
            {
                if (row > -1 && rowIndex < dgvTeilnehmer.Rows.Count && dgvTeilnehmer.SelectedRows.Count > 0)
                {
                    string msg = dgvTeilnehmer.Rows[row].Cells["laufzeit"].Value.ToString();
                }
            }
        }

        /// <summary>
        /// Stores the column Name, not its header text, because the key filter in
        /// dgvListenCell_KeyDown matches on names such as "laufzeit" and "fehler".
        /// </summary>
        private void dgvTeilnehmer_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            colName = ((DataGridView)sender).Columns[e.ColumnIndex].Name;
        }

        private void dgvTeilnehmer_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }
        /// <summary>
        /// Filters keys in the grid's editing TextBox, based on the column recorded in colName. In
        /// run-time columns, key values 188, 190 and 46 turn dots into commas, collapse a doubled
        /// comma and put the caret at the end. In fault and refusal columns, digits, numpad digits,
        /// Enter, Tab and Backspace are allowed. Any other key drops the last character.
        /// </summary>
        private void dgvListenCell_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox c = (TextBox)sender;
            if (colName.StartsWith("laufzeit"))
            {
                if (e.KeyValue == 188 || e.KeyValue == 190 || e.KeyValue == 46)
                {
                    c.Text = Regex.Replace(c.Text, "\\.", ",");
                    if (c.Text.IndexOf(",") > -1)
                    {
                        c.Text = Regex.Replace(c.Text, ",,", ",");
                        c.SelectionStart = c.Text.Length;
                    }
                }
            }
            else if (colName.IndexOf("fehler") > -1 || colName.IndexOf("verweigerung") > -1)
            {
                if ((e.KeyValue >= 48 && e.KeyValue <= 58) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Back)
                {
                    c.SelectionStart = c.Text.Length;
                }
                else
                {
                    // For example, "12" followed by a rejected key becomes "1". If nothing is
                    // left, "0" is inserted and selected, so the next digit typed replaces it.
                    c.Text = ((c.Text.Length > 0) ? c.Text.Substring(0, c.Text.Length - 1) : "");
                    if (c.Text.Equals(""))
                    {
                        c.Text = "0";
                        c.SelectionStart = 0;
                        c.SelectionLength = 1;
                    }
                    else
                    {
                        c.SelectionStart = c.Text.Length;
                    }
                }
            }
        }

        /// <summary>
        /// The grid reuses one editing control for all cells, so the cellAsTextBox flag makes sure
        /// the KeyPress handler is attached only once. Attaching it again would run it once more
        /// for each extra attachment.
        /// </summary>
        private void dgvTeilnehmer_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (!cellAsTextBox)
            {
                TextBox textBox = (TextBox)e.Control;
                if (textBox != null)
                {
                    textBox.KeyPress += dgvTeilnehmer_KeyPress;
                    cellAsTextBox = true;
                }
            }
        }

        /// <summary>
        /// Restores a row's look when it loses focus: LightCyan if gestartet is "1", otherwise
        /// white, with the compact height of 20. A null argument targets the last row.
        /// </summary>
        private void dgvTeilnehmer_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            int i = ((e == null) ? (dgvTeilnehmer.Rows.Count - 1) : e.RowIndex);
            DataGridViewRow row = dgvTeilnehmer.Rows[i];
            if (row.Cells["gestartet"].Value.ToString().Equals("1"))
            {
                Color bgrCol = Color.LightCyan;
                row.DefaultCellStyle.BackColor = bgrCol;
            }
            else
            {
                Color bgrCol = Color.White;
                row.DefaultCellStyle.BackColor = bgrCol;
            }
            row.Height = 20;
        }

        /// <summary>
        /// Runs whenever a row becomes current. It stores rowIndex, enables sorting only on the
        /// first row, and enables the move-first and move-last buttons by position. It also
        /// persists the selection when autoLoad is on and load is off, fills the "next" label plus
        /// three "ready" labels, and sends the competitor to the open serial port.
        /// </summary>
        private void dgvTeilnehmer_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            rowIndex = e.RowIndex;
            bool useButtons = (cbSort.Enabled = rowIndex == 0);
            // In barcode mode, entering a row beyond the rows already in dtScan appends every row
            // from dtScan.Rows.Count up to rowIndex and colours it Chartreuse. For example, with 3
            // scanned rows, entering row 5 adds rows 3, 4 and 5.
            if (barcodeActive && !scanned && dtScan.Rows.Count > 0 && rowIndex > dtScan.Rows.Count)
            {
                for (int i = dtScan.Rows.Count; i <= rowIndex; i++)
                {
                    DataRow dr = dtScan.NewRow();
                    dr["startpos"] = dgvTeilnehmer.Rows[i].Cells["startpos"].Value.ToString();
                    dr["startno"] = dgvTeilnehmer.Rows[i].Cells["startnr"].Value.ToString();
                    dtScan.Rows.Add(dr);
                    Color bgrCol = Color.Chartreuse;
                    dgvTeilnehmer.Rows[i].DefaultCellStyle.BackColor = bgrCol;
                }
                Color bgrCol2 = Color.WhiteSmoke;
                panelInfo.BackColor = bgrCol2;
            }
            bool firstEnabled = (navBarWkPosFirst.Enabled = rowIndex > 0);
            int last = dgvTeilnehmer.Rows.Count - 1;
            bool lastEnabled = (navBarWkPosLast.Enabled = rowIndex < last);
            DataGridViewRow row = dgvTeilnehmer.Rows[e.RowIndex];
            int startNo = Convert.ToInt32(row.Cells["StartNr"].Value.ToString());
            TeilnehmerDisplay tlnDisp = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, startNo, turnierId);
            if (autoLoad && !load)
            {
                Settings settings = Settings.getSettings(dbConA);
                if (settings == null)
                {
                    // If no settings record exists yet, one is created from the current combo
                    // boxes, start number and day before the fields below are set.
                    settings = Settings.getNeueSettings(dbConA, turnierId, 1, cbDisziplin.Text, cbGruppe.Text, startNo, Convert.ToInt16(lTurniertag.Text));
                }
                if (settings != null)
                {
                    ((DBAttrInt)settings.getStartNoAttr()).setValue(rowIndex);
                    ((DBAttrString)settings.getDisziplinAttr()).setValue(cbDisziplin.Text);
                    ((DBAttrInt)settings.getDurchgangAttr()).setValue(lTurniertag.Text);
                    ((DBAttrString)settings.getGruppeAttr()).setValue(cbGruppe.Text);
                    settings.syncMitDB(dbConA);
                }
            }
            if (row.Cells["StartNr"] != null && dgvTeilnehmer.RowCount > 1)
            {
                // Each label shows "---" once its offset from rowIndex runs past the last grid
                // row.
                lNextTeilnehmer.Text = ((rowIndex >= dgvTeilnehmer.RowCount) ? "---" : dgvTeilnehmer.Rows[rowIndex].Cells["startnr"].Value.ToString());
                lReadyTeilnehmer1.Text = ((rowIndex + 1 >= dgvTeilnehmer.RowCount) ? "---" : dgvTeilnehmer.Rows[rowIndex + 1].Cells["startnr"].Value.ToString());
                lReadyTeilnehmer2.Text = ((rowIndex + 2 >= dgvTeilnehmer.RowCount) ? "---" : dgvTeilnehmer.Rows[rowIndex + 2].Cells["startnr"].Value.ToString());
                lReadyTeilnehmer3.Text = ((rowIndex + 3 >= dgvTeilnehmer.RowCount) ? "---" : dgvTeilnehmer.Rows[rowIndex + 3].Cells["startnr"].Value.ToString());
            }
            if (dgvActive && running == 0 && serialPort1.IsOpen)
            {
                int hundNr = Convert.ToInt16(dgvTeilnehmer.Rows[rowIndex].Cells["startnr"].Value.ToString());
                // For a two-line cell value, only the first line is kept. For example,
                // "Anna\r\nBerlin" becomes "Anna".
                string strHfName = Regex.Replace(dgvTeilnehmer.Rows[rowIndex].Cells["hfname"].Value.ToString(), "([^\r\n]+)\r\n.*$", "$1");
                string strHundName = Regex.Replace(dgvTeilnehmer.Rows[rowIndex].Cells["hundname"].Value.ToString(), "([^\r\n]+)\r\n.*$", "$1");
                Thread.Sleep(100);
                // Frames are "<20 80 xx …>" followed by a carriage return, with 100 ms pauses
                // between writes. The start number is zero-padded to 8 digits, so 42 is sent as
                // "<20 80 20 00000042>". Names are URL-encoded and preceded by their encoded
                // length. For example, "Anna Maria" becomes "Anna+Maria", sent as "<20 80 21
                // 00000010 Anna+Maria>".
                serialPort1.Write("<20 80 20 " + $"{hundNr,8:D8}" + ">\r");
                Thread.Sleep(100);
                string strHundNameUe = HttpUtility.UrlEncode(strHundName);
                string strHfNameUe = HttpUtility.UrlEncode(strHfName);
                serialPort1.Write("<20 80 21 " + $"{strHfNameUe.Length,8:D8}" + " " + strHfNameUe + ">\r");
                Thread.Sleep(100);
                serialPort1.Write("<20 80 22 " + $"{strHundNameUe.Length,8:D8}" + " " + strHundNameUe + ">\r");
            }
        }

        /// <summary>
        /// While the preview panel is visible, preview columns 1 to 3 are refreshed for the new
        /// selection.
        /// </summary>
        private void dgvTeilnehmer_SelectionChanged(object sender, EventArgs e)
        {
            if (panelVorschau.Visible)
            {
                getDgvColValue(1);
                getDgvColValue(2);
                getDgvColValue(3);
            }
        }
        /// <summary>
        /// Writes startPos into every result of the team and syncs each one. It then updates the
        /// displayed participant whose start number came from the last result processed. If the
        /// team has no results, that lookup runs with start number 0.
        /// </summary>
        private void changeStartPosInResults(int startPos, int teamId)
        {
            TeilnehmerDisplay tE;
            int startNr = 0;
            foreach (DataRow dr in Results.getResultList(dbConA, "teamid", 0, 0, teamId, 0, turnierId).Rows)
            {
                int resultId = Convert.ToInt32(dr["resultid"].ToString());
                Results rsu = Results.getResultById(dbConA, resultId);
                startNr = Convert.ToInt32(((DBAttrInt)rsu.getStartNrAttr()).toString());
                ((DBAttrInt)rsu.getStartPosAttr()).setValue(startPos);
                rsu.syncMitDB(dbConA);
            }
            tE = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, startNr, turnierId);
            if (tE != null)
            {
                ((DBAttrInt)tE.getStartPosAttr()).setValue(startPos);
                tE.syncMitDB(dbConA);
            }
        }

        /// <summary>
        /// Reorders start positions from the navigation buttons and enables saving. Next and
        /// previous swap startpos with the neighbouring view row. Move-last and move-first give the
        /// entry a position just past the end or just before the start, then renumber all rows in
        /// grid order. The current cell is set three times, ending on the row where the entry
        /// lands.
        /// </summary>
        private void navBarWkMove_MouseDown(object sender, MouseEventArgs e)
        {
            tsBtnWkSave.Enabled = true;
            int pos = bs.Position;
            BindingSource bsWk = navBarWkListe.BindingSource;
            DataView dv = (DataView)bsWk.DataSource;
            DataRowView row = dv[bsWk.Position];
            DataRowView preRow = ((bsWk.Position > 0) ? dv[bsWk.Position - 1] : null);
            int al = dv.Count - 1;
            DataRowView nextRow = ((bsWk.Position < al) ? dv[bsWk.Position + 1] : null);
            DataRowView firstRow = dv[0];
            DataRowView lastRow = dv[dv.Count - 1];
            int cPos = Convert.ToInt32(firstRow["startpos"].ToString());
            int lPos = Convert.ToInt32(lastRow["startpos"].ToString());
            int startNr = Convert.ToInt32(row["startnr"]);
            int pStartNr = ((preRow != null) ? Convert.ToInt32(preRow["startnr"]) : 0);
            int nStartNr = ((nextRow != null) ? Convert.ToInt32(nextRow["startnr"]) : 0);
            string sortOrder = dv.Sort;
            int curPos = Convert.ToInt32(row["startpos"].ToString());
            if (sender.Equals(navBarWkMoveNextItem) && nextRow != null)
            {
                int nPos = Convert.ToInt32(nextRow["startpos"].ToString());
                row["startpos"] = nPos;
                nextRow["startpos"] = curPos;
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, pos + 1];
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[2, pos];
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, pos + 1];
            }
            // This if starts a new chain, so the move-last and move-first branches run only when
            // the sender is not the previous-item button.
            if (sender.Equals(navBarWkMovePreviousItem) && preRow != null)
            {
                int post = Convert.ToInt32(preRow["startpos"].ToString());
                row["startpos"] = post;
                preRow["startpos"] = curPos;
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, pos - 1];
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[2, pos];
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, pos - 1];
            }
            else if (sender.Equals(navBarWkPosLast))
            {
                int fPos = Convert.ToInt32(dgvTeilnehmer.Rows[0].Cells["startpos"].Value.ToString());
                int lasPos = Convert.ToInt32(dgvTeilnehmer.Rows[dgvTeilnehmer.Rows.Count - 1].Cells["startpos"].Value.ToString());
                // For example, with positions 1 to 5, the entry gets 6. If the grid is then
                // ordered by startpos, the loop renumbers the rows in order to 1 through 5,
                // starting from the first row's position.
                dgvTeilnehmer.Rows[pos].Cells["startpos"].Value = lasPos + 1;
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, pos + 1];
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[2, pos];
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, dv.Count - 1];
                for (int i = 0; i < dgvTeilnehmer.Rows.Count; i++)
                {
                    if (Convert.ToInt32(dgvTeilnehmer.Rows[i].Cells["startpos"].Value.ToString()) != fPos + i)
                    {
                        dgvTeilnehmer.Rows[i].Cells["startpos"].Value = fPos + i;
                        int pStartp = Convert.ToInt32(dgvTeilnehmer.Rows[i].Cells["startpos"].Value.ToString());
                    }
                }
                navBarWkPosFirst.Enabled = true;
                navBarWkPosLast.Enabled = false;
            }
            else if (sender.Equals(navBarWkPosFirst))
            {
                int lastPos = Convert.ToInt32(dgvTeilnehmer.Rows[0].Cells["startpos"].Value.ToString());
                // The entry gets one less than the first row's position. The loop then writes j
                // plus that original first position into every row, so positions 1 to 5 end as 1
                // to 5 again in the new grid order.
                dgvTeilnehmer.Rows[pos].Cells["startpos"].Value = lastPos - 1;
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, pos - 1];
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[2, pos];
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, 0];
                for (int j = dgvTeilnehmer.Rows.Count - 1; j >= 0; j--)
                {
                    dgvTeilnehmer.Rows[j].Cells["startpos"].Value = j + lastPos;
                }
                navBarWkPosFirst.Enabled = false;
                navBarWkPosLast.Enabled = true;
            }
        }

        /// <summary>
        /// Advances the binding source to the next competitor. On the last row it stays at the end,
        /// copies cbWkAutomatik into bereit, checks cbWhiteDog and announces that the run is
        /// finished. The new current row is enlarged to 36, and dgvTeilnehmer_RowLeave shrinks it
        /// back to 20 when it loses focus.
        /// </summary>
        private void saveTeilnehmerResults()
        {
            if (bs.Position + 1 >= dgvTeilnehmer.Rows.Count)
            {
                bs.MovePrevious();
                bs.MoveLast();
                bool vautoLoad = (bereit = cbWkAutomatik.Checked);
                cbWhiteDog.Checked = true;
                MessageBox.Show("Durchgang ist beendet");
            }
            else
            {
                bs.MoveNext();
            }
            dgvTeilnehmer.CurrentRow.Height = 36;
        }

        /// <summary>
        /// When called from another thread, the call re-runs itself on the UI thread via Invoke,
        /// which blocks the caller until it finishes. Only on the UI thread is the line stored in
        /// lastHistorieLine.
        /// </summary>
        private void writeHistorie(string line)
        {
            bool realDim0 = this.InvokeRequired == true;
            if (realDim0)
            {
                writeHistorieEventHandler d = new writeHistorieEventHandler(writeHistorie);
                object[] a = new object[1] { line };
                this.Invoke(d, a);
            }
            else
            {
                lastHistorieLine = line;
            }
        }
        /// <summary>
        /// Like writeHistorie, this moves the call onto the UI thread. Once there, it starts
        /// editing the current cell with its text selected.
        /// </summary>
        private void dgvTeilnehmerBeginEdit()
        {
            bool realDim0 = this.InvokeRequired == true;
            if (realDim0)
            {
                dgvTeilnehmerBeginEditEventHandler d = new dgvTeilnehmerBeginEditEventHandler(dgvTeilnehmerBeginEdit);
                this.Invoke(d);
            }
            else
            {
                dgvTeilnehmer.BeginEdit(true);
            }
        }
    }
}
