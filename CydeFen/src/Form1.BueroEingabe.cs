/*
 * Keeps the course values in the Buero text boxes (length, Sollzeit, Maxzeit, speed, max factor)
 * consistent with each other, scores the runs entered in dgvBuero, and builds ranks and grades for
 * the rows of dvLive. The length key handler compares sender to find the edited box, derives the
 * other values from it and writes them into every box except the edited one. It then colours
 * out-of-range boxes and calls setBueroParcoursDaten only when all values are in range. The grid
 * handler reads the course values back from those boxes, updates the Results object for the edited
 * row, mirrors it into the grid and hands it on through savedResult and bueroDataSaved. Form
 * fields such as maxFaktor, keyIn and the Buf strings carry state between these handlers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AgilityDbBib;
using DBFramework;
using Microsoft.Win32;

namespace CydeFen
{
    //------------------------------------------------------------------
    //Selralor: Eine Anwendung zur Verwaltung, Protokollierung und 
    //             Darstellung der Läufe auf Hundesportturnieren
    //------------------------------------------------------------------

    public partial class Form1 : Form
    {

    /// <summary>
    /// Wenn die Parameterfelder sich während einer Bearbeitung ändern, werden die Felder für die Zeit
    /// aktualisiert. Kommt es zu einem Fehler beim Wegschreiben in die Datenbank während der Eingabe,
    /// wird immer wieder eine Fehlansage komme (auch wenn sich der Wert nicht geändert hat).
    /// Damit es hier zu keinerlei Berechnung kommt - Verhindert die Variable bueroEdit das weitere
    /// Durchlaufen.
    /// Eingabe mit Enter verhindert hier die Tabulatorsteuerung auf den nächsten Wert
    /// </summary>

        private void tbBueroLaenge_KeyUp(object sender, KeyEventArgs e)
        {
            // Set on every key release, before any check, so the flag is raised even for keys that
            // are rejected below.
            bueroEdit = true;

            // Enter (key code 13) hands over to tbBueroSollMaxzeit_Leave with null event
            // arguments, so that handler must not rely on its EventArgs; the key then still runs
            // through the checks below.
            if (e.KeyValue == '\r')
            {
                tbBueroSollMaxzeit_Leave(sender, null);
                e.Handled = true;
            }

            // Keys that are not digits and not Backspace (8), Left (37), Right (39) or Delete (46)
            // only trigger a plausibility check of the length and end the handler without
            // recalculating anything.
            if (Module1.isdigit(e.KeyValue) == 0 && e.KeyValue != 8 && 
                e.KeyValue != 37 && e.KeyValue != 39 && e.KeyValue != 46)
            {
                if (tbBueroLaenge.Text.Equals("") == false)
                {
                    float ploadWert;
                    // A failed parse leaves ploadWert at 0, so non-numeric text is coloured red
                    // like a short length; the value is truncated, so 69.9 counts as 69 and is
                    // below the limit of 70.
                    float.TryParse(tbBueroLaenge.Text, out ploadWert);
                    int pload = (int)ploadWert;
                    if (pload < 70)
                    {
                        tbBueroLaenge.BackColor = Color.Red;
                    }
                    else
                    {
                        tbBueroLaenge.BackColor = Color.Gainsboro;
                    }
                    // The result grid is unlocked only when tbBueroLr has text and the length is
                    // at least 70.
                    if (tbBueroLr.Text.Equals("") == false && pload >= 70)
                    {
                        dgvBuero.Enabled = true;
                    }
                    else
                    {
                        dgvBuero.Enabled = false;
                    }
                }
                else
                {
                    Color cc = Color.Red;
                    tbBueroLaenge.BackColor = cc;
                    dgvBuero.Enabled = false;
                }
                e.Handled = true;

                return;
            }
            else
            {
                e.Handled = false;
            }


            // From here on the key was a digit or an editing key; an emptied box is refilled with
            // 0 and selected, so the next digit replaces it.
            TextBox thisBox = (TextBox)sender;
            if (thisBox.Text.Equals(""))
            {
                thisBox.Text = "0";
                thisBox.SelectAll();
            }

            if (thisBox.Text.Equals(""))
            {
                thisBox.Text = "0";
                thisBox.SelectAll();
            }

            // Discipline and class are looked up by the names chosen in the combo boxes for this
            // tournament; without both there is nothing to calculate.
            Disziplinen dis = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId);
            Klassen kls = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId);
            if (dis == null || kls == null)
                return;
            int disId = dis.getDisziplinNrAttr().intValue();
            int klsId = kls.getKlassenNrAttr().intValue();
            int tag = Convert.ToInt32(cbBueroTag.Text);
                  

            // A discipline whose Dynamisch attribute is 1 derives its Sollzeit from its own
            // minimum speed, and its time boxes are locked further below.
            bool isChangeable;
            if (dis != null && dis.getDynamischAttr().intValue() == 1)
                isChangeable = true;
            else
                isChangeable = false;

            float laenge, sollzeit, maxzeit, msec;
            // Non-numeric text in any of the four boxes stops the calculation with a message; the
            // earlier check only looked at the length box.
            try
            {
                laenge = Convert.ToSingle(tbBueroLaenge.Text);
                sollzeit = Convert.ToSingle(tbBueroSollzeit.Text);
                maxzeit = Convert.ToSingle(tbBueroMaxzeit.Text); 
                msec = Convert.ToSingle(tbBueroMsek.Text);
            }
            catch (System.Exception)
            {
                MessageBox.Show("Bitte auf korrektes Eingabeformat achten!");
                return;
            }

            // Recalculation runs only for a length of 0 or above 70; lengths above 0 up to 70 skip
            // it and go straight to the colouring.
            if ((laenge == 0) || (laenge > 70))
            {
                float minmsec;
                // Minimum speed and factor come from the discipline; a non-positive minimum, or a
                // MitFaktor that is not set, is used and shown as 0.
                if (dis.getMinMSecAttr().realValue() > 0)
                {
                    minmsec = dis.getMinMSecAttr().realValue();
                }
                else
                {
                    minmsec = 0;
                }
                float mfakt;
                if (dis.getMitFaktorAttr().intValue() > 0)
                {
                    mfakt = dis.getFaktorAttr().realValue();
                }
                else
                {
                    mfakt = 0;
                }

                // The speed used for deriving times is raised to the discipline minimum when it
                // lies below it; otherwise a non-positive entry falls back to 3.2.
                if (minmsec > 0.0 && msec < minmsec)
                {
                    msec = minmsec;
                }
                else
                {
                    if (msec <= 0)
                    {
                        msec = (float)3.2;
                    }
                }

                // The handler serves several boxes and decides by sender which value the user
                // typed; that value is taken as given and the others are derived from it.
                if (sender.Equals(tbBueroLaenge))
                {
                    // Dynamic disciplines divide by the discipline minimum and round down; others
                    // divide by the entered speed and round up, e.g. length 180 at 3.2 gives
                    // 56.25, so Sollzeit 57.
                    if (isChangeable)
                    {
                        double mm = minmsec;
                        sollzeit = (float)Math.Floor((double)(laenge / mm));
                    }
                    else
                    {
                        double dd = Math.Ceiling((double)laenge / (double)msec);
                        sollzeit = (float)dd;
                    }
                }

                if (sender.Equals(tbBueroMaxFaktor))
                {
                    // A factor outside the range from 1.0 to just below 2.5 is replaced with 1.5
                    // before Maxzeit is derived; e.g. Sollzeit 57 with factor 1.5 gives 85.5,
                    // rounded up to 86.
                    maxFaktor = Convert.ToSingle(tbBueroMaxFaktor.Text);
                    if (!((maxFaktor >= 1.0) && (maxFaktor < 2.5)))
                    {
                        maxFaktor = (float)1.5;
                    }
                    maxzeit = (float)(Math.Ceiling(sollzeit * (double)maxFaktor));
                }

                if (sender.Equals(tbBueroMsek))
                {
                    // A typed speed rederives Sollzeit from the box text itself, not from the
                    // clamped msec above, and then Maxzeit with the current maxFaktor.
                    sollzeit = (float)(Math.Ceiling((double)laenge / (double)Convert.ToSingle(tbBueroMsek.Text)));
                    maxzeit = (float)(Math.Ceiling(sollzeit * (double)maxFaktor));
                }

                // Unless Sollzeit was typed, the factor is recomputed from the two times and
                // rounded to one decimal: 86 over 57 is 1.509, stored as 1.5. This also applies
                // after a typed factor, so 1.75 with Sollzeit 57 gives Maxzeit 100 and a stored
                // factor of 1.8.
                if (sender.Equals(tbBueroSollzeit) == false)
                {
                    if ((sollzeit > 0) && (maxzeit > sollzeit))
                    {
                        maxFaktor = (float)(Math.Round((double)maxzeit / (double)sollzeit * 10) / 10);
                    }
                    else
                    {
                        maxFaktor = (float)1.5;
                    }
                    // Dynamic disciplines always end up with 1.5, whatever the times give.
                    if (isChangeable)
                        maxFaktor = (float)1.5;
                }
                else
                {
                    // When Sollzeit was typed, Maxzeit follows only for Sollzeit above 20, the
                    // lower limit of the valid range checked below.
                    if (sollzeit > 20)
                    {
                        maxzeit = (float)(Math.Ceiling(sollzeit * (double)maxFaktor));
                    }
                }

                // Speed and Maxzeit are rederived unless they were the typed value; speed is
                // length over Sollzeit, e.g. 180 / 57 shown as 3.16, and is 0 for a zero length.
                if (sender.Equals(tbBueroMaxFaktor) == false)
                {
                    if (sender.Equals(tbBueroMsek) == false)
                    {
                        if (laenge > 70 && sollzeit > 0) 
                        {
                            msec = (float)((double)laenge / (double)sollzeit);
                        }
                        else
                        {
                            msec = 0;
                        }
                    }
                    if (sender.Equals(tbBueroMaxzeit) == false)
                    {
                        if (sollzeit > 0)
                            maxzeit = (float)(Math.Ceiling(sollzeit * (double)maxFaktor));
                        else
                            maxzeit = 0;
                    }
                }

                // Every box except the one being typed into gets its new value, so the user's text
                // and cursor stay untouched; times and length are shown as whole numbers, speed
                // and factor with two decimals.
                if (sender.Equals(tbBueroLaenge) == false)
                {
                    double bb;
                    bb=Math.Round((double)laenge);
                    tbBueroLaenge.Text = bb.ToString();
                }

                if (sender.Equals(tbBueroSollzeit) == false)
                {
                    double bb;
                    bb=Math.Round((double)sollzeit);
                    tbBueroSollzeit.Text = bb.ToString();
                }
                if (sender.Equals(tbBueroMaxzeit) == false)
                {               
                    double bb;               
                    bb=Math.Round((double)maxzeit);
                    tbBueroMaxzeit.Text = bb.ToString();
                }
                if (sender.Equals(tbBueroMsek) == false)
                {
                    tbBueroMsek.Text = String.Format("{0:f2}", msec);
                }
                if (sender.Equals(tbBueroMaxFaktor) == false)
                {
                    tbBueroMaxFaktor.Text = String.Format("{0:f2}", maxFaktor);
                }

                // Discipline factor and minimum speed are shown in their own boxes, from where
                // dgvBuero_CellEndEdit reads them back.
                tbBueroFaktor.Text = String.Format("{0:f2}", mfakt);
                tbBueroMinMsek.Text = String.Format("{0:f2}", minmsec);

                int rc = this.dgvBuero.RowCount;
                tbBueroAnzahl.Text = rc.ToString();


                // The formatted texts are kept in the Buf fields; Sollzeit and Maxzeit only for
                // non-dynamic disciplines.
                laengeBuf = tbBueroLaenge.Text;
                if (isChangeable == false)
                {
                    stdBuf = tbBueroSollzeit.Text;
                    maxBuf = tbBueroMaxzeit.Text;
                }
            }

            // Valid ranges: length above 70 and at most maxLength, Sollzeit above 20 and below
            // 250, Maxzeit above Sollzeit and below 2.5 times it; a value outside its range turns
            // its box red.
            if (isChangeable == false)
            {
                if ((laenge > 70) && laenge <= maxLength)
                {
                    tbBueroLaenge.BackColor = Color.Gainsboro;
                }
                else
                {
                    tbBueroLaenge.BackColor = Color.Red;
                }
                if ((sollzeit > 20) && (sollzeit < 250))
                {
                    tbBueroSollzeit.BackColor = Color.Gainsboro;
                }
                else
                {
                    tbBueroSollzeit.BackColor = Color.Red;
                }
                if ((maxzeit > sollzeit) && (maxzeit < sollzeit * 2.5))
                {
                    tbBueroMaxzeit.BackColor = Color.Gainsboro;
                }
                else
                {
                    tbBueroMaxzeit.BackColor = Color.Red;
                }
            }
            else
            {
                // Dynamic disciplines lock speed and both times against typing; speed is always
                // gold, the times are gold in range and red otherwise.
                tbBueroMsek.ReadOnly = true;
                tbBueroSollzeit.ReadOnly = true;
                tbBueroMaxzeit.ReadOnly = true;

                if (tbBueroMsek.ReadOnly)
                {
                    tbBueroMsek.BackColor = Color.Gold;
                }
                else
                {
                    tbBueroMsek.BackColor = Color.Gainsboro;
                }
                if ((sollzeit > 20) && (sollzeit < 250))
                {
                    tbBueroSollzeit.BackColor = Color.Gold;
                }
                else
                {
                    tbBueroSollzeit.BackColor = Color.Red;
                }
                if ((maxzeit > sollzeit) && (maxzeit < sollzeit * 2.5))
                {
                    tbBueroMaxzeit.BackColor = Color.Gold;
                }
                else
                {
                    tbBueroMaxzeit.BackColor = Color.Red;
                }
                if ((laenge > 70) && (laenge <= maxLength))
                {
                    tbBueroLaenge.BackColor = Color.Gainsboro;
                }
                else
                {
                    tbBueroLaenge.BackColor = Color.Red;
                }
            }

            // The course data are passed on only when every value lies in its valid range; this
            // check uses the values computed above, not the box colours.
            if ((laenge > 70) && (laenge <= maxLength) && (sollzeit > 20) && (sollzeit < 250) 
                && (maxzeit > sollzeit) && (maxzeit < sollzeit * 2.5))
            {
                setBueroParcoursDaten();
            }
        }

/// <summary>
/// Beschreibung: wenn die gefahrene Zeit eines Hundes geändert wird, werden die anderen Felder
///               (Gesamtfehler, Zeitstrafe) aktualisiert.
/// </summary>

        private void dgvBuero_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Disziplinen planner = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text,1,turnierId);
            Klassen kls = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text,1,turnierId);

            // The column of the current cell is kept so that, after a rejected time, the cursor
            // can move within the same column.
            int tcol = this.dgvBuero.CurrentCell.ColumnIndex;
            int trow = this.dgvBuero.CurrentCell.RowIndex;

            // Empty faults, refusals and time are written back as 0 before parsing, so the
            // conversions below see numbers.
            DataGridViewRow ro = dgvBuero.Rows[e.RowIndex];
            if (ro.Cells["fehler"].Value.ToString().Equals("")) 
                ro.Cells["fehler"].Value = 0;
            if (ro.Cells["verweigerung"].Value.ToString().Equals(""))
                ro.Cells["verweigerung"].Value = 0;
            if (ro.Cells["laufzeit"].Value.ToString().Equals(""))
                ro.Cells["laufzeit"].Value = 0.0;

            int result_id = Convert.ToInt32(ro.Cells["resultid"].Value.ToString());
            int tag = Convert.ToInt16(cbBueroTag.Text);

            // The parcours entry for discipline, class, day and tournament is looked up and, if
            // absent, created through erzeugeNeuenParcoursEintrag; the result is linked to id 0
            // only when neither yields an entry.
            Parcours par = Parcours.getParamSetByIds(dbConA, planner.getDisziplinNrAttr().intValue(), 
                                                 kls.getKlassenNrAttr().intValue(),tag,turnierId);
            if (par == null)
            {
                par = erzeugeNeuenParcoursEintrag(planner, kls, tag);
            }

            int parcourse;
            if (par != null)
                parcourse = par.getParcoursIdAttr().intValue();
            else
                parcourse = 0;
   
            Results erg= null;
            // Only a row whose resultid matches a stored result is processed; otherwise only the
            // flags at the end are set.
            erg = Results.getResultById(dbConA, result_id);

            if (erg != null)
            {
                bool disq;
                // Any non-empty text in the disq cell counts as disqualified; it is normalised to
                // X further down.
                if (ro.Cells["disq"].Value.ToString().Equals(""))
                    disq = false;
                else
                    disq = true;
                int fel = Convert.ToInt16(ro.Cells["fehler"].Value.ToString());
                int ver = Convert.ToInt16(ro.Cells["verweigerung"].Value.ToString());
                // Factor, minimum speed and course values are read back from the parameter boxes,
                // so these must hold numbers whenever a cell is edited.
                float fkt = Convert.ToSingle(tbBueroFaktor.Text);
                float lzt = Convert.ToSingle(ro.Cells["laufzeit"].Value.ToString());
                float minm = Convert.ToSingle(tbBueroMinMsek.Text);

                float lng = Convert.ToSingle(tbBueroLaenge.Text);
                float solz = Convert.ToSingle(tbBueroSollzeit.Text);
                float maxz = Convert.ToSingle(tbBueroMaxzeit.Text);
                float msec = Convert.ToSingle(tbBueroMaxzeit.Text);

                // The dog's speed is length over running time, e.g. 180 in 45 seconds gives 4.0;
                // without a time no speed is computed.
                float vmsec;
                if (lzt > 0)
                {
                    vmsec = (float)((double)lng / (double)lzt);
                }
                else
                {
                    vmsec = (float)0;
                }

                // On a course longer than 70, speeds below 1.5 or above 8 ask for confirmation,
                // e.g. 180 in 15 seconds gives 12. Declining clears time, speed, faults, refusals
                // and penalty points in the row, moves the cursor two rows up in the same column
                // or to the first row, and returns without touching the result or the flags at the
                // end.
                if (lng > 70 && vmsec > 0)
                {
                    if (vmsec < 1.5 || vmsec > 8)
                    {
                        string vm;
                        vm = String.Format("{0:f2}", Convert.ToSingle(ro.Cells["laufzeit"].Value.ToString()));
                        if (MessageBox.Show("Eine abwegige Laufzeit wurde festgestellt: " + vm + "\r\n" +
                                                  "Soll dieser Wert wirklich übernommen werden",
                          "Laufzeitfehler", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                          DialogResult.No)
                        {
                            dgvBuero.Rows[e.RowIndex].Cells["laufzeit"].Value = 0.0;
                            dgvBuero.Rows[e.RowIndex].Cells["msec"].Value = 0.0;
                            dgvBuero.Rows[e.RowIndex].Cells["fehler"].Value = 0;
                            dgvBuero.Rows[e.RowIndex].Cells["verweigerung"].Value = 0;
                            dgvBuero.Rows[e.RowIndex].Cells["strafpunkte"].Value = 0;
                            if (dgvBuero.CurrentCell.RowIndex > 1)
                                dgvBuero.CurrentCell = dgvBuero[tcol, dgvBuero.CurrentCell.RowIndex - 2];
                            else
                                dgvBuero.CurrentCell = dgvBuero[tcol, 0];
                            return;
                        }
                    }
                }

                erg.getParcoursIdAttr().setValue(parcourse);
                // A run counts as started when it has a positive time or is disqualified; edit
                // marks rows with a time, and faults and refusals are stored only for rows with a
                // time.
                if (disq == false && lzt<=0.0)
                {
                    erg.getGestartetAttr().setValue(0);
                }
                else
                {
                    erg.getGestartetAttr().setValue(1);
                }

                if (lzt > 0)
                {
                    erg.getEditAttr().setValue(1);
                }
                else
                {
                    erg.getEditAttr().setValue(0);
                }

                if (lzt > 0)
                {
                    erg.getFehlerAttr().setValue(fel);
                }
                else
                {
                    erg.getFehlerAttr().setValue(0);
                }

                if (lzt > 0)
                {
                    erg.getVerweigerungAttr().setValue(ver);
                }
                else
                {
                    erg.getVerweigerungAttr().setValue(0);
                }

                // Penalty points are 5 per fault or refusal, taken from the entered counts: 1
                // fault and 2 refusals give 15.
                int sptr = (ver + fel) * 5;
                erg.getStrafpunkteAttr().setValue(sptr);
                erg.getLaufzeitAttr().setValue(lzt);
                String wt;
                if (disq)
                    wt = "X";
                else
                    wt = "";
                erg.getDisqAttr().setValue(wt);
                int gest;
                if (disq == false && lzt <= 0.0)
                {
                    gest = 0;
                }
                else
                {
                    gest = 1;
                }
                // The grid mirrors the stored values, so the row shows the same normalised numbers
                // as the result object.
                dgvBuero.Rows[e.RowIndex].Cells["gestartet"].Value = gest;
                dgvBuero.Rows[e.RowIndex].Cells["laufzeit"].Value = lzt;

                int noFel;
                if (lzt > 0)
                {
                    noFel = fel;
                }
                else
                {
                    noFel = 0;
                }

                dgvBuero.Rows[e.RowIndex].Cells["fehler"].Value = noFel;
                int noVer;
                if (lzt > 0)
                {
                    noVer = ver;
                }
                else
                {
                    noVer = 0;
                }
                dgvBuero.Rows[e.RowIndex].Cells["verweigerung"].Value = noVer;
                dgvBuero.Rows[e.RowIndex].Cells["strafpunkte"].Value = sptr;
                String wtd;
                if (disq)
                    wtd = "X";
                else
                    wtd = "";
                dgvBuero.Rows[e.RowIndex].Cells["disq"].Value = wtd;

                bool overMaxZ;
                // overMaxZ only decides below whether the reset branch may run; it does not change
                // the score.
                if (lzt > maxz)
                {
                    overMaxZ = true;
                }
                else
                {
                    overMaxZ = false;
                }

                float lztWert;
                float zfl;
                // Time faults are the seconds above Sollzeit, 0 when under it or when
                // disqualified; e.g. Sollzeit 57 and 60.5 seconds give 3.5.
                if (disq)
                {
                    lztWert = (float)0.0;
                    zfl = (float)0.0;
                }
                else
                {
                    lztWert = lzt;

                    bool isLz = lzt > solz;
                    if (isLz == true)
                    {
                        double zt;
                        zt = (double)(lzt - solz);
                        zfl = (float)zt;
                    }
                    else
                    {
                        zfl = (float)0.0;
                    }
                }
                
                float gesam;
                // Total faults add time faults and 5 per fault and refusal; with the example above
                // and one fault this gives 8.5. Disqualified runs total 0.
                if (disq)
                {
                    gesam = (float)0.0;
                }
                else
                {
                    double gs;
                    gs = (double)zfl + (float)fel*5 + (float)ver*5;
                    gesam = (float)gs;
                }

                dgvBuero.Rows[e.RowIndex].Cells["gesamt"].Value = gesam;
                erg.getGesamtfehlerAttr().setValue(gesam);

                // The reset below applies only to edits in the laufzeit column.
                string clm=dgvBuero.Columns[dgvBuero.CurrentCell.ColumnIndex].Name;
                string fl=dvResults.RowFilter;

                // A row that is disqualified or carries faults, has an effective time of 0, is not
                // over Maxzeit and was not entered with keyIn set is reset in the result and in
                // the grid; this is the only place in this method that writes the result with
                // syncMitDB.
                if ((overMaxZ == false) && clm.Equals("laufzeit"))
                {
                    if ((disq == false && gesam>0)||disq)
                    {  //somit keine Anzeige wenn lzt==0.0 und kein Fehlerpunkt
                        if (lztWert==(float)0.0)
                        {
                            if (keyIn==false)
                            {
                                erg.getGestartetAttr().setValue(0);
                                erg.getFehlerAttr().setValue(0);
                                erg.getVerweigerungAttr().setValue(0);
                                erg.getStrafpunkteAttr().setValue(0);
                                erg.getGesamtfehlerAttr().setValue((float)0.0);
                                erg.getMSecAttr().setValue((float)0.0);
                                erg.getDisqAttr().setValue("");
                                erg.syncMitDB(dbConA);

                                dgvBuero.Rows[e.RowIndex].Cells["gestartet"].Value = 0;
                                dgvBuero.Rows[e.RowIndex].Cells["fehler"].Value = 0;
                                dgvBuero.Rows[e.RowIndex].Cells["verweigerung"].Value = 0;
                                dgvBuero.Rows[e.RowIndex].Cells["Strafpunkte"].Value = 0;
                                dgvBuero.Rows[e.RowIndex].Cells["zeitfehler"].Value = 0.0;
                                dgvBuero.Rows[e.RowIndex].Cells["laufzeit"].Value = 0.0;
                                dgvBuero.Rows[e.RowIndex].Cells["msec"].Value = 0.0;
                                dgvBuero.Rows[e.RowIndex].Cells["gesamt"].Value = 0.0;
                                // The disq mark is cleared in the grid only when a sender is
                                // passed; a call with a null sender keeps it visible.
                                if (sender != null)
                                {
                                    dgvBuero.Rows[e.RowIndex].Cells["disq"].Value = "";
                                }
                            }
                        }
                    }
                }
            }

            // These run on every path except the rejected-time return; savedResult is null when no
            // result was found.
            keyIn = false;
            savedResult = erg;
            bueroDataSaved = true;
        }

        private void tbBueroMaxzeit_KeyUp(object sender, KeyEventArgs e)
        {
            // Only digits and the editing keys Backspace, Left, Right and Delete recalculate;
            // other keys leave the box as it is.
            if (Module1.isdigit(e.KeyValue) != 0 || e.KeyValue == 8 || e.KeyValue == 37 
                || e.KeyValue == 39 || e.KeyValue == 46)
            {
                e.Handled = false;
                if (tbBueroMaxzeit.Text.Equals(""))
                    tbBueroMaxzeit.Text = "0";

                Disziplinen dis = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text,1,turnierId);
                Klassen kls = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text,1,turnierId);

                int tag = Convert.ToInt16(cbBueroTag.Text);

                float sollzeit, maxzeit;
                // Text that cannot be parsed reads as 0.
                float.TryParse(tbBueroSollzeit.Text, out sollzeit);
                float.TryParse(tbBueroMaxzeit.Text, out maxzeit);

                Color co;
                if (dis != null)
                {
                    if (dis.getDynamischAttr().intValue()>0 && tbBueroMaxzeit.Enabled == false
                        && tbBueroMaxzeit.Enabled == true)
                    {
                        co = Color.Gold;
                    }
                    else
                    {
                        co = Color.Gainsboro;
                    }
                }
                else
                {
                    co = Color.Gainsboro;
                }

                // Here Maxzeit must lie between 1.2 and 2.5 times Sollzeit, e.g. 68.4 to 142.5 for
                // Sollzeit 57; this lower bound is stricter than the one in the length handler.
                if (maxzeit < (sollzeit*1.2) || maxzeit > (sollzeit*2.5))
                {
                    tbBueroMaxzeit.BackColor = Color.Red;
                }
                else
                {
                    tbBueroMaxzeit.BackColor = co;
                }

                // The factor follows the typed Maxzeit only when it exceeds 1, e.g. 100 / 57 gives
                // 1.75, and is then saved straight into the parcours entry together with Maxzeit
                // rounded to whole seconds.
                double f = (double)maxzeit / (double)sollzeit;
                if (f > 1)
                {
                    float fk = (float)f;
                    tbBueroMaxFaktor.Text = String.Format("{0:f2}",fk);
                    maxFaktor = fk;
                    Parcours erg = (dis != null && kls != null) ? Parcours.getParamSetByIds(dbConA, dis.getDisziplinNrAttr().intValue(), 
                                          kls.getKlassenNrAttr().intValue(),tag,turnierId) : null;
                    if (erg != null)  // weil es sonst bei einmal NullReference Exception gibt
                    {
                        erg.getMaxZeitAttr().setValue((int)Math.Round(maxzeit));
                        erg.getMaxFaktorAttr().setValue(maxFaktor);
                        erg.syncMitDB(dbConA);
                    }
                }
            }
        }

        private void tbBueroLaenge_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void tbBueroLaenge_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts digits, Backspace, %, apostrophe, Enter and the decimal point; every other
            // character is swallowed, and f, F, v, V or d also move the focus to the result grid.
            if (Module1.isdigit(e.KeyChar) == 0 && e.KeyChar != 8 && e.KeyChar != '%' 
                && e.KeyChar != '\'' && e.KeyChar != '\r' && e.KeyChar!='.')
            {
                if (e.KeyChar == 'f' || e.KeyChar=='F' ||
                    e.KeyChar=='v' ||e.KeyChar=='V' || e.KeyChar=='d')
                {
                    dgvBuero.Focus();
                }
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }

        private void makeRankingList()
        {
            Disziplinen dis = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId);
            Klassen kls = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId);

            float dbLaenge = Convert.ToSingle(tbBueroLaenge.Text);
   
            float dbSollZeit;
            // Sollzeit here comes from the length box and the discipline data, not from the
            // Sollzeit box: length over minimum speed times factor, e.g. 180 / 3.0 × 1.0 gives 60.
            float fakt = dis.getFaktorAttr().realValue();
            dbSollZeit = (float)((double)dbLaenge / (double)dis.getMinMSecAttr().realValue() * fakt);
            float dbLz = (dis.getMinMSecAttr().realValue());
            float ersteLz = 0;

            bool disq;
            int rank;

                // Ranks start at 1 and are handed out in the order in which dvLive yields its
                // rows, so the view's sort decides the placings.
                rank = 1;

                foreach (DataRowView dr in dvLive)
                {
                    if (dr["disq"].ToString().Equals("X"))
                        disq = true;
                    else
                        disq = false;

                    float lzt;
                    lzt = Convert.ToSingle(dr["laufzeit"]);

                    if (rank==0 && ersteLz==0 && (disq==false))
                    {
                        ersteLz = Convert.ToSingle(dr["lz"]);

                        double tpp;
                        if (Math.Ceiling((double)dbLaenge / (double)lzt) >= dbLz)
                        {
                            tpp = Math.Ceiling((double)fakt * (double)(lzt));        
                        }
                        else
                        {
                            tpp = dbSollZeit;
                        }
                        dbSollZeit = (float)tpp;
                    }

                    // Time faults are the seconds above this Sollzeit; the score adds 5 per fault
                    // and refusal, e.g. 63.2 seconds with one fault gives 3.2 + 5 = 8.2.
                    double zt = (double)lzt - (double)dbSollZeit;
                    float zfl;
                    if (zt > 0.0)
                    {
                        zfl = (float)zt;
                    }
                    else
                    {
                        zfl = (float) 0;
                    }

                    double verw = Convert.ToSingle(dr["verweigerung"]);
                    float eslz = (float)(((Convert.ToSingle(dr["fehler"])+verw)*5) + zfl);
                    float scoreValue = eslz;

                    string rl;
                    if (disq == false)
                    {
                        // Scores of 26 or more get OB instead of a number and do not use up a
                        // rank.
                        if (scoreValue >= 26.0)
                        {
                            rl = "OB";
                        }
                        else
                        {
                            rl=rank.ToString();
                            rank = rank + 1;
                        }

                        dr["rank"] = rl;
                        dr["ms"] = (float)((double)dbLaenge / (double)lzt);
                        dr["zeitfehler"] = zfl;
                        dr["gesamt"] = scoreValue;
                    }
                    else
                    {
                        // Disqualified rows get X and zeroed values; their score is set to 0, so
                        // their note reads 0 Dis.
                        dr["rank"] = "X";
                        dr["fehler"] = 0;
                        dr["verweigerung"] = 0;
                        dr["ms"] = 0.0;
                        dr["zeitfehler"] = 0.0;
                        dr["gesamt"] = 0.0;
                        scoreValue = 0;
                    }

                    // Grades: below 6 V, below 16 SG, below 26 G, otherwise OB; runs that have no
                    // time and are not disqualified get no grade.
                    string logCl;
                    if (disq)
                    {
                        logCl = "Dis";
                    }
                    else if (lzt > 0)
                    {
                        if (scoreValue < 6)
                        {
                            logCl = "V";
                        }
                        else
                        {
                            if (scoreValue < 16)
                            {
                                logCl = "SG";
                            }
                            else if (scoreValue < 26)
                            {
                                logCl = "G";
                            }
                            else
                            {
                                logCl = "OB";
                            }
                        }
                    }
                    else
                    {
                        logCl = "";
                    }

                    // The note joins the score rounded down with the grade, e.g. 8.2 becomes 8 SG.
                    double nt = Math.Floor(scoreValue);
                    dr["note"] = nt.ToString() + " " + logCl;
                }
        }
    }
}
