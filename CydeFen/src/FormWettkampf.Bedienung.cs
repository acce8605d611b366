/*
 * Handles user input for a competition form. Typing in the parcours boxes recomputes standard
 * time, max time and speed from each other and from the stored best time. The results go into the
 * Parcours record, optionally also into a paired discipline, and the database is then backed up.
 * The run buttons change refusals, faults and disqualification in the participant grid, save them
 * through ergebnisSichern and mirror them to serialPort1 as framed text commands. timer1_Tick is
 * the periodic loop that reads status frames, runs the automatic start, the clock and the LCD
 * labels. Handlers pass state to each other through static fields of FormWettkampf, such as
 * maxFaktor, paramsChanged, running, modus and the LCD lines.
 */
#region Using Directives

using AgilityDbBib;
using DBFramework;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Drawing;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using VerwaltungDbBib;


#endregion

namespace CydeFen
{
    public partial class FormWettkampf : System.Windows.Forms.Form
    {
        #region Methods

        /// <summary>
        /// Recomputes the parcours parameters after each key release in any of the parameter boxes;
        /// the handler is shared, and the sender decides which value counts as the user's input.
        /// Non-digit keys other than Backspace are discarded unless they pass the separator test.
        /// An accepted key recomputes from the text of all boxes, writes the Parcours record and
        /// redisplays every box except the one being typed in. The closing checks run for discarded
        /// keys too, but not after the early return below.
        /// </summary>
        private void tbFaktor_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
            bool eingabeVerworfen = false;
            // isdigit yielding 0 marks a non-digit key; Backspace (8) always passes so a box can
            // be cleared.
            if (Module1.isdigit(e.KeyValue) == 0 && e.KeyValue != 8)
            {
                // The negated condition lets some separator key codes through depending on which
                // box sent them; every other non-digit key is rejected here.
                if (!(!sender.Equals(this.tbStdZeit) && e.KeyValue == 44 || e.KeyValue == 46 || !sender.Equals(this.tbStdZeit) && e.KeyValue == 44 || !sender.Equals(this.tbLaenge) && e.KeyValue == 44))
                {
                    // A box left empty gets "0" back when a rejected key follows, so it shows a
                    // number again.
                    if (textBox.Text.Equals(""))
                    {
                        textBox.Text = "0";
                    }
                    // Enter (13) is rejected like any other non-digit key but puts focus back on
                    // the same box.
                    if (e.KeyValue == 13)
                    {
                        textBox.Focus();
                    }
                    // Handled plus the flag keep the recomputation below from running for this
                    // key.
                    e.Handled = true;
                    eingabeVerworfen = true;
                }
            }
            if (!eingabeVerworfen)
            {
                // Discipline and class are looked up by the names shown in the two combo boxes.
                Disziplinen disziplinByName = Disziplinen.getDisziplinByName(this.dbConA, this.cbDisziplin.Text, 1, FormWettkampf.turnierId);
                Klassen klasseByName = Klassen.getKlasseByName(this.dbConA, this.cbGruppe.Text, 1, FormWettkampf.turnierId);
                // Nothing can be stored without both lookups. For a dynamic discipline (set from
                // team mode in rbModusTeam_Click), typing in factor, minimum speed, speed and
                // standard time is ignored; only length, max time and max factor stay editable.
                // This return also skips the completeness check and the ranking handling at the
                // end.
                if (disziplinByName == null || klasseByName == null || (((DBAttrInt)disziplinByName.getDynamischAttr()).intValue() > 0 && (sender.Equals(this.tbFaktor) || sender.Equals(this.tbMinMsec) || sender.Equals(this.tbMSec) || sender.Equals(this.tbStdZeit))))
                {
                    e.Handled = true;
                    return;
                }
                e.Handled = false;
                // The parameter set is keyed by discipline number, class number, tournament day
                // parsed from lTurniertag, and tournament id. It may be null, which gives a best
                // time of 0 and prevents the save below.
                Parcours paramSetByIds = Parcours.getParamSetByIds(this.dbConA, ((DBAttrInt)disziplinByName.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasseByName.getKlassenNrAttr()).intValue(), System.Convert.ToInt32(this.lTurniertag.Text), FormWettkampf.turnierId);
                float stdZeitEingabe;
                // A standard time is read from its box only when that box sent the key; otherwise
                // it starts at 0 and is derived below, so the other values are fitted to what the
                // user typed.
                if (sender.Equals(this.tbStdZeit))
                {
                    float eingabeStdZeit;
                    if (this.tbStdZeit.Text.Equals(""))
                    {
                        eingabeStdZeit = 0f;
                    }
                    else
                    {
                        eingabeStdZeit = System.Convert.ToSingle(this.tbStdZeit.Text);
                    }
                    stdZeitEingabe = eingabeStdZeit;
                }
                else
                {
                    stdZeitEingabe = 0f;
                }
                float stdZeit = stdZeitEingabe;
                float maxZeitEingabe;
                // Likewise the max time counts as input only when typed into tbMaxZeit; for other
                // senders it is 0 and is rebuilt from the max factor.
                if (sender.Equals(this.tbMaxZeit))
                {
                    float eingabeMaxZeit;
                    if (this.tbMaxZeit.Text.Equals(""))
                    {
                        eingabeMaxZeit = 0f;
                    }
                    else
                    {
                        eingabeMaxZeit = System.Convert.ToSingle(this.tbMaxZeit.Text);
                    }
                    maxZeitEingabe = eingabeMaxZeit;
                }
                else
                {
                    maxZeitEingabe = 0f;
                }
                float maxZeitVorgabe = maxZeitEingabe;
                float bestZeitWert;
                // The stored best time is the base for the factor rule; without a set it is 0,
                // which sends the minimum-speed branch to its length-based fallback.
                if (paramSetByIds != null)
                {
                    bestZeitWert = ((DBAttrReal)paramSetByIds.getBestZeitAttr()).realValue();
                }
                else
                {
                    bestZeitWert = 0f;
                }
                float bestZeit = bestZeitWert;
                string minMsecText;
                // Empty boxes are read as 0; the remaining values are parsed from the box text
                // whichever box sent the key.
                if (this.tbMinMsec.Text.Equals(""))
                {
                    minMsecText = "0";
                }
                else
                {
                    minMsecText = this.tbMinMsec.Text;
                }
                float minMsec = System.Convert.ToSingle(minMsecText);
                string mSecText;
                if (this.tbMSec.Text.Equals(""))
                {
                    mSecText = "0";
                }
                else
                {
                    mSecText = this.tbMSec.Text;
                }
                float mSec = System.Convert.ToSingle(mSecText);
                string laengeText;
                if (this.tbLaenge.Text.Equals(""))
                {
                    laengeText = "0";
                }
                else
                {
                    laengeText = this.tbLaenge.Text;
                }
                float laenge = System.Convert.ToSingle(laengeText);
                string faktorText;
                if (this.tbFaktor.Text.Equals(""))
                {
                    faktorText = "0";
                }
                else
                {
                    faktorText = this.tbFaktor.Text;
                }
                float faktor = System.Convert.ToSingle(faktorText);
                string maxFaktorText;
                if (this.tbMaxFaktor.Text.Equals(""))
                {
                    maxFaktorText = "0";
                }
                else
                {
                    maxFaktorText = this.tbMaxFaktor.Text;
                }
                // maxFaktor is static, so the value parsed here is shared with other code and kept
                // until the next recomputation.
                FormWettkampf.maxFaktor = System.Convert.ToSingle(maxFaktorText);
                // Values are only recomputed for a length above 70 or a length of 0. For any other
                // length nothing is derived or saved, and no box is rewritten.
                if ((double)laenge > 70.0 || laenge == 0f)
                {
                    if (disziplinByName != null)
                    {
                        // A factor of 0 falls back to the discipline's MinMSec attribute value.
                        if (faktor == 0f)
                        {
                            faktor = ((DBAttrReal)disziplinByName.getMinMSecAttr()).realValue();
                        }
                        // With a minimum speed set in the discipline, the standard time is factor
                        // times best time unless that makes the course slower than the minimum.
                        // Example: factor 1.5 and best time 30 give 45; length 180 gives 180/45 =
                        // 4.0, which meets a minimum of 2.5, so the standard time is 45. With
                        // length 100, 100/45 = 2.22 is below 2.5, so speed becomes 2.5 and
                        // standard time floor(100/2.5) = 40.
                        if (((DBAttrReal)disziplinByName.getMinMSecAttr()).realValue() > 0f)
                        {
                            minMsec = ((DBAttrReal)disziplinByName.getMinMSecAttr()).realValue();
                            double stdZeitRoh = (double)faktor * (double)bestZeit;
                            // A best time of 0 always takes the minimum-speed path, so the ratio
                            // is never taken against a standard time of 0.
                            if (bestZeit != 0f && !((double)laenge / System.Math.Ceiling(stdZeitRoh) < (double)minMsec))
                            {
                                float neueMSec;
                                // For a dynamic discipline the shown speed is length over best
                                // time (180/30 = 6.0 in the example); otherwise the static
                                // defaultMSec is shown. The standard time comes from the factor
                                // either way.
                                if (((DBAttrInt)disziplinByName.getDynamischAttr()).intValue() > 0)
                                {
                                    float dynamischeMSec;
                                    if (bestZeit > 0f)
                                    {
                                        double bestZeitQuotient = ((double)laenge / (double)bestZeit);
                                        dynamischeMSec = (float)bestZeitQuotient;
                                    }
                                    else
                                    {
                                        dynamischeMSec = (float)minMsec;
                                    }
                                    neueMSec = dynamischeMSec;
                                }
                                else
                                {
                                    neueMSec = (float)FormWettkampf.defaultMSec;
                                }
                                mSec = neueMSec;
                                stdZeit = (float)System.Math.Ceiling(stdZeitRoh);
                            }
                            else
                            {
                                // Floor keeps length divided by standard time at or above the
                                // minimum speed, where rounding up could fall just below it.
                                mSec = minMsec;
                                stdZeit = (float)System.Math.Floor((double)laenge / (double)minMsec);
                            }
                        }
                        else
                        {
                            // Without a minimum speed, speed and standard time are fitted to each
                            // other from the sender's value. A key in tbMaxZeit skips this block,
                            // so only the max time is rounded below and the max factor stays as
                            // typed.
                            if (!sender.Equals(this.tbMaxZeit))
                            {
                                minMsec = 0f;
                                // stdZeit is still 0 here unless tbStdZeit sent the key, so a key
                                // in tbLaenge uses defaultMSec as the speed.
                                if (sender.Equals(this.tbLaenge))
                                {
                                    float laengeMSec;
                                    if (stdZeit > 0f)
                                    {
                                        double laengeQuotient = ((double)laenge / (double)stdZeit);
                                        laengeMSec = (float)laengeQuotient;
                                    }
                                    else
                                    {
                                        laengeMSec = (float)FormWettkampf.defaultMSec;
                                    }
                                    mSec = laengeMSec;
                                }
                                // A typed standard time sets the speed: length 200 and standard
                                // time 50 give 4.0.
                                if (sender.Equals(this.tbStdZeit))
                                {
                                    double stdZeitQuotient = ((double)laenge / (double)stdZeit);
                                    mSec = (float)stdZeitQuotient;
                                }
                                // For any other sender the standard time is rounded up from length
                                // over speed, e.g. 200/3.5 = 57.14 becomes 58.
                                if (!sender.Equals(this.tbStdZeit))
                                {
                                    stdZeit = (float)System.Math.Ceiling((double)laenge / (double)mSec);
                                }
                                // A typed max factor of 0 or below falls back to defaultFaktor.
                                if (sender.Equals(this.tbMaxFaktor))
                                {
                                    float eingegebenerMaxFaktor;
                                    if (FormWettkampf.maxFaktor > 0f)
                                    {
                                        eingegebenerMaxFaktor = FormWettkampf.maxFaktor;
                                    }
                                    else
                                    {
                                        eingegebenerMaxFaktor = FormWettkampf.defaultFaktor;
                                    }
                                    FormWettkampf.maxFaktor = eingegebenerMaxFaktor;
                                }
                                // maxFaktor is re-derived as max time over standard time only when
                                // both are positive and the max time is the larger; otherwise the
                                // parsed value stays.
                                if (!sender.Equals(this.tbMaxFaktor))
                                {
                                    float neuerMaxFaktor;
                                    if (maxZeitVorgabe > 0f && stdZeit > 0f && (double)maxZeitVorgabe > (double)stdZeit)
                                    {
                                        double maxZeitQuotient = ((double)maxZeitVorgabe / (double)stdZeit);
                                        neuerMaxFaktor = (float)maxZeitQuotient;
                                    }
                                    else
                                    {
                                        neuerMaxFaktor = (float)FormWettkampf.maxFaktor;
                                    }
                                    FormWettkampf.maxFaktor = neuerMaxFaktor;
                                }
                            }
                        }
                    }
                    float maxZeitWert;
                    // A typed max time is rounded to a whole number. Otherwise it is max factor
                    // times standard time rounded up, e.g. 1.5 x 58 = 87.
                    if (sender.Equals(this.tbMaxZeit))
                    {
                        maxZeitWert = (float)System.Math.Round((double)maxZeitVorgabe);
                    }
                    else
                    {
                        maxZeitWert = (float)System.Math.Ceiling((double)FormWettkampf.maxFaktor * (double)stdZeit);
                    }
                    float maxZeit = maxZeitWert;
                    // Only an existing parameter set with a length above 70 is saved; a length of
                    // 0 recomputes the boxes but stores nothing.
                    if (paramSetByIds != null && (double)laenge > 70.0)
                    {
                        // The judge label is split into two names, and the judge is looked up in
                        // both name orders; judge id 0 is stored when neither order matches.
                        // Length, standard time and max time are truncated to whole numbers. The
                        // stored speed is length over standard time, not the speed shown in the
                        // box.
                        string[] leistungsrichterNamen = this.getLeistungsrichterNamen(this.lLeistungsrichter.Text);
                        Richter richterByName = Richter.getRichterByName(this.dbCon, leistungsrichterNamen[0], leistungsrichterNamen[1]);
                        if (richterByName == null)
                        {
                            richterByName = Richter.getRichterByName(this.dbCon, leistungsrichterNamen[1], leistungsrichterNamen[0]);
                        }
                        int richterId;
                        if (richterByName != null)
                        {
                            richterId = richterByName.getRichterIdAttr().intValue();
                        }
                        else
                        {
                            richterId = 0;
                        }
                        ((DBAttrInt)paramSetByIds.getLrIdAttr()).setValue(richterId);
                        ((DBAttrInt)paramSetByIds.getLaengeAttr()).setValue((int)laenge);
                        ((DBAttrReal)paramSetByIds.getMsecAttr()).setValue((float)((double)((float)((double)laenge / (double)stdZeit))));
                        ((DBAttrReal)paramSetByIds.getMinMsecAttr()).setValue(minMsec);
                        ((DBAttrReal)paramSetByIds.getFaktorAttr()).setValue(faktor);
                        ((DBAttrReal)paramSetByIds.getMaxFaktorAttr()).setValue(FormWettkampf.maxFaktor);
                        ((DBAttrInt)paramSetByIds.getStdZeitAttr()).setValue((int)stdZeit);
                        ((DBAttrInt)paramSetByIds.getMaxZeitAttr()).setValue((int)maxZeit);
                        // Modus is stored as 1 whenever rbModusParcours is unchecked and 0 when it
                        // is checked; the tournament day is written as well before the sync.
                        int modusWert;
                        if (!this.rbModusParcours.Checked)
                        {
                            modusWert = 1;
                        }
                        else
                        {
                            modusWert = 0;
                        }
                        int value = modusWert;
                        ((DBAttrInt)paramSetByIds.getModusAttr()).setValue(value);
                        ((DBAttrInt)paramSetByIds.getTagAttr()).setValue(this.lTurniertag.Text);
                        // After the sync the record is read again, so the form shows what the
                        // database now holds for this discipline, class and day.
                        paramSetByIds.syncMitDB(this.dbConA);
                        paramSetByIds = Parcours.getParamSetByIds(this.dbConA, ((DBAttrInt)disziplinByName.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasseByName.getKlassenNrAttr()).intValue(), System.Convert.ToInt32(this.lTurniertag.Text), FormWettkampf.turnierId);
                        this.setParcoursParameterForDisziplin(paramSetByIds);
                        // With cbAllParcours checked, the paired discipline gets the same values.
                        // A three-character short code pairs with its first two characters and any
                        // other code with the code plus "J", e.g. "ABJ" with "AB" and "AB" with
                        // "ABJ".
                        if (this.cbAllParcours.Checked)
                        {
                            string kuerzel = ((DBAttrString)disziplinByName.getKuerzelAttr()).toString();
                            string partnerKuerzel;
                            if (kuerzel.Length == 3)
                            {
                                partnerKuerzel = kuerzel.Substring(0, 2);
                            }
                            else
                            {
                                partnerKuerzel = kuerzel + "J";
                            }
                            Disziplinen disziplinByKuerzel = Disziplinen.getDisziplinByKuerzel(this.dbConA, partnerKuerzel, 1, FormWettkampf.turnierId);
                            Parcours partnerParamSet = disziplinByKuerzel != null ? Parcours.getParamSetByIds(this.dbConA, ((DBAttrInt)disziplinByKuerzel.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasseByName.getKlassenNrAttr()).intValue(), System.Convert.ToInt32(this.lTurniertag.Text), FormWettkampf.turnierId) : null;
                            // Factor, max factor, minimum speed, standard time, max time, length,
                            // speed and judge are copied; the partner's modus and day stay as they
                            // were. quelle and paramsChanged then record the change the same way
                            // as at the end of this handler.
                            if (partnerParamSet != null)
                            {
                                ((DBAttrReal)partnerParamSet.getFaktorAttr()).setValue(((DBAttrReal)paramSetByIds.getFaktorAttr()).realValue());
                                ((DBAttrReal)partnerParamSet.getMaxFaktorAttr()).setValue(((DBAttrReal)paramSetByIds.getMaxFaktorAttr()).realValue());
                                ((DBAttrReal)partnerParamSet.getMinMsecAttr()).setValue(((DBAttrReal)paramSetByIds.getMinMsecAttr()).realValue());
                                ((DBAttrInt)partnerParamSet.getStdZeitAttr()).setValue(((DBAttrInt)paramSetByIds.getStdZeitAttr()).intValue());
                                ((DBAttrInt)partnerParamSet.getMaxZeitAttr()).setValue(((DBAttrInt)paramSetByIds.getMaxZeitAttr()).intValue());
                                ((DBAttrInt)partnerParamSet.getLaengeAttr()).setValue(((DBAttrInt)paramSetByIds.getLaengeAttr()).intValue());
                                ((DBAttrReal)partnerParamSet.getMsecAttr()).setValue(((DBAttrReal)paramSetByIds.getMsecAttr()).realValue());
                                ((DBAttrInt)partnerParamSet.getLrIdAttr()).setValue(((DBAttrInt)paramSetByIds.getLrIdAttr()).intValue());
                                partnerParamSet.syncMitDB(this.dbConA);
                                this.quelle = sender;
                                FormWettkampf.paramsChanged = true;
                            }
                        }
                    }
                    // Every box except the one being typed in is rewritten, so the user's text and
                    // caret are not replaced mid-entry. Factors and speeds use two decimals; times
                    // are shown unformatted.
                    if (!sender.Equals(this.tbFaktor))
                    {
                        this.tbFaktor.Text = string.Format("{0:f2}", faktor);
                    }
                    if (!sender.Equals(this.tbMaxFaktor))
                    {
                        this.tbMaxFaktor.Text = string.Format("{0:f2}", FormWettkampf.maxFaktor);
                    }
                    if (!sender.Equals(this.tbMSec))
                    {
                        this.tbMSec.Text = string.Format("{0:f2}", mSec);
                    }
                    if (!sender.Equals(this.tbMinMsec))
                    {
                        this.tbMinMsec.Text = string.Format("{0:f2}", minMsec);
                    }
                    if (!sender.Equals(this.tbStdZeit))
                    {
                        this.tbStdZeit.Text = string.Format("{0}", stdZeit);
                    }
                    if (!sender.Equals(this.tbMaxZeit))
                    {
                        this.tbMaxZeit.Text = string.Format("{0}", maxZeit);
                    }
                    // lFixedFaktor mirrors the factor box after the box may have been rewritten
                    // above.
                    this.lFixedFaktor.Text = this.tbFaktor.Text;
                    // Each recomputation ends with a backup of the "main" database from dbConA to
                    // dbConAF, whether or not the record was saved.
                    string dbName = "main";
                    DBConnect.BackupDatabase(this.dbConA, this.dbConAF, dbName, dbName, -1, null, 0);
                }
            }
            // This runs for every key that got past the early return, rejected keys included, so
            // the completeness state follows each key.
            this.checkParcoursParameterComplete();
            // Changes to length, standard time or max time mark the parameters as changed, with
            // this box as the source.
            if (sender.Equals(this.tbLaenge) || sender.Equals(this.tbStdZeit) || sender.Equals(this.tbMaxZeit))
            {
                if (this.dvRanking.Count >= 0)
                {
                    this.quelle = sender;
                    FormWettkampf.paramsChanged = true;
                }
            }
            // The ranking grid is shown again only with a length above 70, a judge selected and at
            // least one ranking row.
            if (this.laengeAusText() > 70 && !this.cbLeistungsrichter.Text.Equals("") && this.dgvRanking.Rows.Count > 0)
            {
                this.dgvRanking.Visible = true;
            }
        }

        /// <summary>
        /// Maps the caption of the run button to the button it stands for. "Start freigeben" and
        /// "Manuell stoppen" both trigger button12, "Manuell starten" triggers button11, and any
        /// other caption does nothing. received is reset first on each press. timer1_Tick calls
        /// this with null event args, which the body never reads.
        /// </summary>
        private void btnRunning_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FormWettkampf.received = false;
            if (this.btnRunning.Text.Equals("Start freigeben"))
            {
                this.button_Click(this.button12, new System.EventArgs());
            }
            else
            {
                if (this.btnRunning.Text.Equals("Manuell starten"))
                {
                    this.button_Click(this.button11, new System.EventArgs());
                }
                else
                {
                    if (this.btnRunning.Text.Equals("Manuell stoppen"))
                    {
                        this.button_Click(this.button12, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Adds or removes a refusal for the selected participant: btnVerwPlus adds one, and any
        /// other sender removes one but not below 0. A selected row is required, and nothing
        /// changes while cbWhiteDog is checked. The new count goes to the grid and, with the port
        /// open, to the device as "&lt;20 80 24 " plus the count zero-padded to 8 digits and
        /// "&gt;\r"; 3 gives "&lt;20 80 24 00000003&gt;\r".
        /// </summary>
        private void btnVerweigerungen_Click(object sender, System.EventArgs e)
        {
            // Focus goes back to the grid first, so the button press leaves the grid active.
            if (!this.dgvTeilnehmer.Focused)
            {
                this.dgvTeilnehmer.Focus();
            }
            if (!this.cbWhiteDog.Checked)
            {
                int anzahl = System.Convert.ToInt32(System.Convert.ToInt32(this.dgvTeilnehmer.SelectedRows[0].Cells["verweigerung"].Value.ToString()));
                int neueAnzahl;
                if (sender.Equals(this.btnVerwPlus))
                {
                    neueAnzahl = anzahl + 1;
                }
                else
                {
                    int verringert;
                    if (anzahl > 0)
                    {
                        verringert = anzahl - 1;
                    }
                    else
                    {
                        verringert = 0;
                    }
                    neueAnzahl = verringert;
                }
                int index = this.dgvTeilnehmer.SelectedRows[0].Index;
                this.dgvTeilnehmer.SelectedRows[0].Cells["verweigerung"].Value = neueAnzahl;
                // Setting the current cell to column 4 of the same row keeps the cursor on this
                // participant after the value change.
                this.dgvTeilnehmer.CurrentCell = this.dgvTeilnehmer[4, index];
                if (this.serialPort1.IsOpen)
                {
                    this.serialPort1.Write(string.Concat("<20 80 24 ", string.Format("{0,8:D8}", neueAnzahl), ">\r"));
                }
            }
        }

        /// <summary>
        /// Works like btnVerweigerungen_Click but on the "fehler" cell. btnFehlerPlus adds one, any
        /// other sender removes one down to 0, and the device receives code 23 with the 8-digit
        /// count.
        /// </summary>
        private void btnFehler_Click(object sender, System.EventArgs e)
        {
            if (!this.dgvTeilnehmer.Focused)
            {
                this.dgvTeilnehmer.Focus();
            }
            if (!this.cbWhiteDog.Checked)
            {
                int anzahl = System.Convert.ToInt32(System.Convert.ToInt32(this.dgvTeilnehmer.SelectedRows[0].Cells["fehler"].Value.ToString()));
                int neueAnzahl;
                if (sender.Equals(this.btnFehlerPlus))
                {
                    neueAnzahl = anzahl + 1;
                }
                else
                {
                    int verringert;
                    if (anzahl > 0)
                    {
                        verringert = anzahl - 1;
                    }
                    else
                    {
                        verringert = 0;
                    }
                    neueAnzahl = verringert;
                }
                int index = this.dgvTeilnehmer.SelectedRows[0].Index;
                this.dgvTeilnehmer.SelectedRows[0].Cells["fehler"].Value = neueAnzahl;
                this.dgvTeilnehmer.CurrentCell = this.dgvTeilnehmer[4, index];
                if (this.serialPort1.IsOpen)
                {
                    this.serialPort1.Write(string.Concat("<20 80 23 ", string.Format("{0,8:D8}", neueAnzahl), ">\r"));
                }
            }
        }

        /// <summary>
        /// Toggles disqualification of the current participant. An empty disq cell disqualifies:
        /// the run is stopped, the row's time, refusals, faults and speed are zeroed, the result is
        /// marked "X" and started, saved, and sent with flag 1, and button12 is triggered. A cell
        /// holding "X" or "1" lifts the disqualification and restores the grid from the stored
        /// result. Any other value only ends the edit.
        /// </summary>
        private void btnDis_Click(object sender, System.EventArgs e)
        {
            if (!this.dgvTeilnehmer.Focused)
            {
                this.dgvTeilnehmer.Focus();
            }
            if (!this.cbWhiteDog.Checked)
            {
                int rowIndex = this.dgvTeilnehmer.CurrentCell.RowIndex;
                DataGridViewRow dataGridViewRow = this.dgvTeilnehmer.Rows[rowIndex];
                string disq = dataGridViewRow.Cells["disq"].Value.ToString();
                int resultid = System.Convert.ToInt32(dataGridViewRow.Cells["resultid"].Value.ToString());
                Results resultById = Results.getResultById(this.dbConA, resultid);
                // "1" is already excluded here, so only an empty cell reaches the disqualification
                // below.
                if (!disq.Equals("X") && !disq.Equals("1"))
                {
                    if (disq.ToString().Equals("") || disq.ToString().Equals("1"))
                    {
                        FormWettkampf.disqual = true;
                        FormWettkampf.received = false;
                        // The running clock is stopped before the row is overwritten with zeros.
                        this.runningStop();
                        dataGridViewRow.Cells["disq"].Value = "X";
                        dataGridViewRow.Cells["laufzeit"].Value = 0;
                        dataGridViewRow.Cells["verweigerung"].Value = 0;
                        dataGridViewRow.Cells["fehler"].Value = 0;
                        dataGridViewRow.Cells["msec"].Value = 0;
                        // gestartet 1 marks the participant as started even though no time is
                        // kept.
                        dataGridViewRow.Cells["gestartet"].Value = 1;
                        ((DBAttrString)resultById.getDisqAttr()).setValue("X");
                        ((DBAttrInt)resultById.getGestartetAttr()).setValue(1);
                        this.ergebnisSichern(resultById);   // wie dgvTeilnehmer_CellEndEdit
                        if (this.serialPort1.IsOpen)
                        {
                            this.serialPort1.Write(string.Concat("<20 80 25 ", string.Format("{0,8:D8}", 1), ">\r"));
                        }
                        this.button_Click(this.button12, new System.EventArgs());
                    }
                }
                else
                {
                    // Lifting the disqualification sets started to 1 only if a run time was
                    // stored. The grid then shows the stored time, faults and refusals, with speed
                    // as length over time, e.g. 180 / 40 = 4.5. A missing result leaves only the
                    // disq cell cleared.
                    if (resultById != null)
                    {
                        int value;
                        if (((DBAttrReal)resultById.getLaufzeitAttr()).realValue() > 0f)
                        {
                            value = 1;
                        }
                        else
                        {
                            value = 0;
                        }
                        ((DBAttrInt)resultById.getGestartetAttr()).setValue(value);
                        ((DBAttrString)resultById.getDisqAttr()).setValue("");
                        this.ergebnisSichern(resultById);   // wie dgvTeilnehmer_CellEndEdit
                        float laufzeit = ((DBAttrReal)resultById.getLaufzeitAttr()).realValue();
                        int fehler = ((DBAttrInt)resultById.getFehlerAttr()).intValue();
                        int verweigerung = ((DBAttrInt)resultById.getVerweigerungAttr()).intValue();
                        dataGridViewRow.Cells["laufzeit"].Value = laufzeit;
                        dataGridViewRow.Cells["fehler"].Value = fehler;
                        dataGridViewRow.Cells["verweigerung"].Value = verweigerung;
                        float meterProSekunde;
                        if (laufzeit > 0f)
                        {
                            meterProSekunde = (float)(this.laengeAusText() / (double)laufzeit);
                        }
                        else
                        {
                            meterProSekunde = 0f;
                        }
                        dataGridViewRow.Cells["msec"].Value = meterProSekunde;
                        int gestartet;
                        if (laufzeit > 0f)
                        {
                            gestartet = 1;
                        }
                        else
                        {
                            gestartet = 0;
                        }
                        dataGridViewRow.Cells["gestartet"].Value = gestartet;
                        if (this.serialPort1.IsOpen)
                        {
                            this.serialPort1.Write(string.Concat("<20 80 25 ", string.Format("{0,8:D8}", 0), ">\r"));
                        }
                    }
                    dataGridViewRow.Cells["disq"].Value = "";
                }
                // EndEdit commits any pending cell edit after the values were set in code.
                this.dgvTeilnehmer.EndEdit();
            }
        }

        /// <summary>
        /// Resets the per-run state whenever the selection changes: ranking hidden, saveResult off,
        /// bestBuf back to 20000, white dog off and failuresA3 set to 99. The sender check shows
        /// the handler is shared; only a change in cbDisziplin clears laengeBuf and rebuilds the
        /// class list.
        /// </summary>
        private void cbDisziplin_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.dgvRanking.Visible = false;
            FormWettkampf.saveResult = false;
            FormWettkampf.bestBuf = 20000;
            this.cbWhiteDog.Checked = false;
            FormWettkampf.failuresA3 = 99;
            if (sender.Equals(this.cbDisziplin))
            {
                FormWettkampf.laengeBuf = "";
                this.cbGruppe.Items.Clear();
                Disziplinen disziplinByName = Disziplinen.getDisziplinByName(this.dbConA, this.cbDisziplin.Text, 1, FormWettkampf.turnierId);
                int value;
                if (disziplinByName != null)
                {
                    value = disziplinByName.getDisziplinIdAttr().intValue();
                }
                else
                {
                    value = -1;
                }
                int disziplinId = value;
                // Only classes with at least one result for this discipline on the current
                // tournament day are offered; an unknown discipline uses id -1. The result query
                // uses the discipline id, not the number used for parameter sets.
                foreach (DataRow dataRow in Klassen.getKlassenListeByTurnierId(this.dbConA, FormWettkampf.turnierId).Rows)
                {
                    Klassen klasseById = Klassen.getKlasseById(this.dbConA, System.Convert.ToInt32(dataRow["klassenid"].ToString()));
                    if (klasseById != null && Results.getResultList(this.dbConA, "classsort ASC", System.Convert.ToInt32(dataRow["klassenid"].ToString()), disziplinId, 0, System.Convert.ToInt32(this.lTurniertag.Text), FormWettkampf.turnierId).Rows.Count > 0)
                    {
                        this.cbGruppe.Items.Add(((DBAttrString)klasseById.getBezeichnungAttr()).toString());
                    }
                }
                // The first class is selected when any remain; otherwise cbGruppe stays empty and
                // the block below is skipped.
                if (this.cbGruppe.Items.Count > 0)
                {
                    this.cbGruppe.SelectedIndex = 0;
                }
            }
            // With discipline and class both set, a fresh string table for scanned start positions
            // and start numbers replaces any earlier one.
            if (!this.cbDisziplin.Text.Equals("") && !this.cbGruppe.Text.Equals(""))
            {
                this.dtScan = new System.Data.DataTable("BarCodes");
                System.Data.DataColumn dataColumn = new System.Data.DataColumn();
                dataColumn.DataType = System.Type.GetType("System.String");
                dataColumn.ColumnName = "startpos";
                this.dtScan.Columns.Add(dataColumn);
                System.Data.DataColumn dataColumn2 = new System.Data.DataColumn();
                dataColumn2.DataType = System.Type.GetType("System.String");
                dataColumn2.ColumnName = "startno";
                this.dtScan.Columns.Add(dataColumn2);
                if (this.laengeAusText() > 70 && !this.cbLeistungsrichter.Text.Equals("") && this.dgvRanking.Rows.Count > 0)
                {
                    this.dgvRanking.Visible = true;
                }
            }
            // The device is sent the static verweigerungen count with code 24 after each selection
            // change.
            if (this.serialPort1.IsOpen)
            {
                this.serialPort1.Write(string.Concat("<20 80 24 ", string.Format("{0,8:D8}", FormWettkampf.verweigerungen), ">\r"));
            }
        }

        /// <summary>
        /// Periodic loop of the form. It consumes a status frame from serDebug, runs the automatic
        /// start delay and blinks the white dog panel. It also sends a pending mode command, checks
        /// the light gate LEDs every tenth tick and computes the running time. Finally it copies
        /// LCD text into the labels and pulls the static automatic-start settings into the
        /// controls.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // splitTime is the number of ticks per step of the automatic start delay.
            int splitTime = 10;
            if (!FormWettkampf.serDebug.Equals(""))
            {
                try
                {
                    // A frame counts only if it starts with "<" and has ">" at index 3; the two
                    // characters between are the light gate address, e.g. "<05>..." gives 5. Text
                    // of any other shape is kept and checked again next tick. A non-numeric
                    // address throws FormatException, and that text is dropped.
                    if (FormWettkampf.serDebug.Length > 3 && FormWettkampf.serDebug[0] == '<' && FormWettkampf.serDebug[3] == '>')
                    {
                        int lsAdresse = System.Convert.ToInt32(FormWettkampf.serDebug.Substring(1, 2));
                        // With two light gates the address is matched against lsAdr[0] for start
                        // and lsAdr[1] for finish; an address matching neither is cleared without
                        // display.
                        if (FormWettkampf.lsNo == 2)
                        {
                            int[] adressen = this.lsAdr;
                            if (lsAdresse == adressen[0])
                            {
                                FormWettkampf.ls1CntRx++;   // Antwort der Start-LS auf <STATUS> (timer2_Tick)
                                this.statusBarL1.Text = string.Format("Start-LS: {0} {1}", lsAdresse, FormWettkampf.serDebug);
                            }
                            else
                            {
                                if (lsAdresse == adressen[1])
                                {
                                    this.statusBarL2.Text = string.Format("Ziel-LS: {0} {1}", lsAdresse, FormWettkampf.serDebug);
                                }
                            }
                        }
                        else
                        {
                            // With a single gate each frame is shown as combined start/finish, and
                            // the second status line is cleared.
                            if (FormWettkampf.lsNo == 1)
                            {
                                FormWettkampf.ls1CntRx++;
                                this.statusBarL1.Text = string.Format("Start/Ziel-LS: {0} {1}", lsAdresse, FormWettkampf.serDebug);
                                this.statusBarL2.Text = "";
                            }
                        }
                        FormWettkampf.serDebug = "";
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
                catch (System.FormatException)
                {
                    FormWettkampf.serDebug = "";
                }
            }
            // Automatic mode counts ticks while idle, not ready, and with the button at "Start
            // freigeben". On the last grid row it presses at once. Otherwise it waits splitTime
            // plus numWkAutoCnt times splitTime ticks, e.g. 3 gives 10 + 30 = 40, so the 41st tick
            // presses and restarts the count. Any other state resets the count.
            if (this.cbWkAutomatik.Checked)
            {
                if (FormWettkampf.running == 0 && !FormWettkampf.bereit && this.btnRunning.Text.Equals("Start freigeben"))
                {
                    FormWettkampf.autoCnt = FormWettkampf.autoCnt + 1;
                    int letzteZeile = this.dgvTeilnehmer.Rows.Count - 1;
                    if (this.dgvTeilnehmer.CurrentCell.RowIndex == letzteZeile)
                    {
                        this.btnRunning_MouseDown(this.btnRunning, null);
                    }
                    else
                    {
                        decimal splitTimeWert = (decimal)splitTime;
                        decimal wartezeit = this.numWkAutoCnt.Value * splitTimeWert;
                        decimal grenze = (decimal)splitTime + wartezeit;
                        if ((decimal)FormWettkampf.autoCnt > grenze)
                        {
                            this.btnRunning_MouseDown(this.btnRunning, null);
                            FormWettkampf.autoCnt = 0;
                        }
                    }
                }
                else
                {
                    FormWettkampf.autoCnt = 0;
                }
            }
            // While cbWhiteDog is checked, the white dog panel switches between red and the group
            // box color every 11th tick.
            if (this.cbWhiteDog.Checked)
            {
                FormWettkampf.cbCnt = FormWettkampf.cbCnt + 1;
                if (FormWettkampf.cbCnt > 10)
                {
                    if (this.pWhiteDog.BackColor == System.Drawing.Color.Red)
                    {
                        this.pWhiteDog.BackColor = this.groupBox9.BackColor;
                    }
                    else
                    {
                        this.pWhiteDog.BackColor = System.Drawing.Color.Red;
                    }
                    FormWettkampf.cbCnt = 0;
                }
            }
            if (FormWettkampf.scanned)
            {
                FormWettkampf.scanned = false;
            }
            // modus -1 is a pending request: the command is sent once, the preview is hidden and
            // modus returns to 0.
            if (FormWettkampf.modus == -1)
            {
                if (this.serialPort1.IsOpen)
                {
                    this.serialPort1.WriteLine("<20 00 99 00000001>");
                }
                this.panelVorschau.Visible = false;
                FormWettkampf.modus = 0;
            }
            // msecCnt cycles from 1 to 10, so the LED check below runs on every tenth tick.
            if (FormWettkampf.msecCnt == 10)
            {
                FormWettkampf.msecCnt = 0;
            }
            FormWettkampf.msecCnt = FormWettkampf.msecCnt + 1;
            if (FormWettkampf.msecCnt == 10 && (FormWettkampf.ls1LowCnt > 9 || FormWettkampf.ls2LowCnt > 9))
            {
                if (FormWettkampf.ls1LowCnt > 1)
                {
                    this.ls1LED.BackgroundImage = this.imgList.Images[3];
                }
                if (FormWettkampf.ls2LowCnt > 9)
                {
                    this.ls2LED.BackgroundImage = this.imgList.Images[3];
                }
            }
            // During a run in modus 1 or 2 the time is taken from startTime each tick rather than
            // counted, so late ticks do not add up. Milliseconds are cut to hundredths, e.g. 347
            // ms shows as 34, and whole days of the span are not shown.
            if (FormWettkampf.running != 0 && (FormWettkampf.modus == 1 || FormWettkampf.modus == 2))
            {
                System.TimeSpan timeSpan = new System.TimeSpan(System.DateTime.Now.Ticks - FormWettkampf.startTime.Ticks);
                FormWettkampf.msec = timeSpan.Milliseconds;
                FormWettkampf.msec /= 10;
                FormWettkampf.sec = timeSpan.Seconds;
                FormWettkampf.min = timeSpan.Minutes;
                FormWettkampf.hour = timeSpan.Hours;
                this.showTime();
                // startSended makes the live start message go out only once until it is cleared,
                // and only with live streaming on.
                if (!FormWettkampf.startSended && this.cbLiveStreaming.Checked)
                {
                    this.sendLiveStart();
                    FormWettkampf.startSended = true;
                }
            }
            // LCD text arrives in static fields and is copied to the labels only when txtChanged
            // is set. The time panel is visible only while the second line starts with "Läuft:",
            // "Bereit:" or "Laufzeit:".
            if (FormWettkampf.txtChanged)
            {
                this.lLsAdr0.Text = this.lsAdr[0].ToString();
                this.lLsAdr1.Text = this.lsAdr[1].ToString();
                this.LCD1.Text = FormWettkampf.lcdLine0;
                this.LCD2.Text = FormWettkampf.lcdLine1;
                this.LCD3.Text = FormWettkampf.lcdLine2;
                this.LCD4.Text = FormWettkampf.lcdLine3;
                this.LCD4_1.Text = FormWettkampf.lcdLine3_1;
                this.LCD4_2.Text = FormWettkampf.lcdLine3_2;
                this.LCD4_3.Text = FormWettkampf.lcdLine3_3;
                this.LCD5_2.Text = FormWettkampf.lcdLine4;
                this.LCD5_1.Text = this.LCD2.Text;
                this.dgvTeilnehmer.CurrentRow.Height = 36;
                this.panelTime.Visible = (this.LCD2.Text.StartsWith("Läuft:") || this.LCD2.Text.StartsWith("Bereit:") || this.LCD2.Text.StartsWith("Laufzeit:"));
                FormWettkampf.txtChanged = false;
            }
            // The static automatik and autoTime take precedence over the controls: any difference
            // is overwritten from them on each tick.
            if (FormWettkampf.automatik != this.cbWkAutomatik.Checked || this.numWkAutoCnt.Value != (decimal)FormWettkampf.autoTime)
            {
                this.cbWkAutomatik.Checked = FormWettkampf.automatik;
                decimal autoTimeWert = (decimal)FormWettkampf.autoTime;
                this.numWkAutoCnt.Value = autoTimeWert;
            }
        }

        /// <summary>
        /// Scales the large time label with the panel width against a base width of 542. Example:
        /// width 1084 gives scale 20, offset 83 - 80 = 3, x 271 + 3 = 274, y 75 - 30 = 45, font 104
        /// and size 631 x 170. From a width of about 1626 (scale 30) the label keeps its last
        /// layout. A computed width of 560 or less, a panel up to about 603 wide, falls back to
        /// font 84 at (83, 18) with size 471 x 130.
        /// </summary>
        private void panelTime_Resize(object sender, System.EventArgs e)
        {
            int breite = this.panelTime.Width;
            float skalierung = (float)((double)breite / 542.0 * 10.0);
            if ((double)skalierung < 30.0)
            {
                int versatz = 83 - System.Convert.ToInt32(skalierung * 4f);
                System.Drawing.Point position = new System.Drawing.Point(System.Convert.ToInt32((float)(((double)breite - 542.0) * 0.5)) + versatz, 75 - System.Convert.ToInt32(skalierung * 1.5));
                this.LCD5_2.Location = position;
                this.LCD5_2.Font = new System.Drawing.Font(this.LCD5_2.Font.FontFamily, skalierung + 84f);
                this.LCD5_2.Width = System.Convert.ToInt32(skalierung * 8f) + 471;
                this.LCD5_2.Height = System.Convert.ToInt32(skalierung * 2f) + 130;
            }
            if (this.LCD5_2.Width <= 560)
            {
                this.LCD5_2.Font = new System.Drawing.Font(this.LCD5_2.Font.FontFamily, 84f);
                System.Drawing.Point grundPosition = new System.Drawing.Point(83, 18);
                this.LCD5_2.Location = grundPosition;
                this.LCD5_2.Width = 471;
                this.LCD5_2.Height = 130;
            }
        }

        /// <summary>
        /// Searches for the USB serial adapter while none has been found yet. Ports for VID1/PID1
        /// are listed first, and VID/PID only when that list is empty. Each port whose number after
        /// the first three characters is above 1 (e.g. "COM7" gives 7) is assigned to serialPort1
        /// and probed with getBetriebsModus until one answers; later ports are then skipped.
        /// Failures are shown in a message box, and the search continues with the next port.
        /// </summary>
        private void btnConnect_Click(object sender, System.EventArgs e)
        {
            if (!FormWettkampf.portFound)
            {
                this.portNames = new System.Collections.ArrayList();
                System.Collections.ArrayList gefundenePorts = this.ComPortNames(FormWettkampf.VID1, FormWettkampf.PID1);
                this.portNames = gefundenePorts;
                if (gefundenePorts.Count < 1)
                {
                    this.portNames = this.ComPortNames(FormWettkampf.VID, FormWettkampf.PID);
                }
                foreach (string portName in this.portNames)
                {
                    if (System.Convert.ToInt32(portName.Substring(3)) > 1 && !FormWettkampf.portFound)
                    {
                        try
                        {
                            if (this.serialPort1.IsOpen)
                            {
                                this.serialPort1.Close();
                            }
                            System.Threading.Thread.Sleep(10);
                            this.serialPort1.PortName = portName;
                            FormWettkampf.portFound = this.getBetriebsModus();
                        }
                        catch (System.Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show("Probleme mit der USB-Schnittstelle:\r\n" + ex.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes both serial ports if open and resets the static wkActive flag.
        /// </summary>
        private void FormWettkampf_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (this.serialPort1.IsOpen)
            {
                this.serialPort1.Close();
            }
            if (this.serialPort2.IsOpen)
            {
                this.serialPort2.Close();
            }
            FormWettkampf.wkActive = false;
        }

        private void tbFaktor_Enter(object sender, System.EventArgs e)
        {
        }

        private void tbMaxZeit_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void cbSort_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.sortAndFilterResultList();
        }

        /// <summary>
        /// Stores team mode for the current discipline, class and day: 1 only when the sender is
        /// rbModusTeam and checked, otherwise 0. The value is also copied into the discipline's
        /// Dynamisch attribute. In tbFaktor_KeyUp that attribute locks the factor, speed and
        /// standard time boxes and selects length over best time as the speed. Nothing is stored
        /// without discipline, class and parameter set; otherwise the database is backed up
        /// afterwards.
        /// </summary>
        private void rbModusTeam_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton radioButton = (System.Windows.Forms.RadioButton)sender;
            Disziplinen disziplinByName = Disziplinen.getDisziplinByName(this.dbConA, this.cbDisziplin.Text, 1, FormWettkampf.turnierId);
            Klassen klasseByName = Klassen.getKlasseByName(this.dbConA, this.cbGruppe.Text, 1, FormWettkampf.turnierId);
            if (disziplinByName == null || klasseByName == null)
            {
                return;
            }
            int tag = System.Convert.ToInt16(this.lTurniertag.Text);
            Parcours paramSetByIds = Parcours.getParamSetByIds(this.dbConA, ((DBAttrInt)disziplinByName.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasseByName.getKlassenNrAttr()).intValue(), tag, FormWettkampf.turnierId);
            if (paramSetByIds == null)
            {
                return;
            }
            int value;
            if (radioButton.Equals(this.rbModusTeam) && radioButton.Checked)
            {
                value = 1;
            }
            else
            {
                value = 0;
            }
            ((DBAttrInt)paramSetByIds.getModusAttr()).setValue(value);
            paramSetByIds.syncMitDB(this.dbConA);
            ((DBAttrInt)disziplinByName.getDynamischAttr()).setValue(((DBAttrInt)paramSetByIds.getModusAttr()).intValue());
            disziplinByName.syncMitDB(this.dbConA);
            string text = "main";
            DBConnect.BackupDatabase(this.dbConA, this.dbConAF, text, text, -1, null, 0);
        }

        /// <summary>
        /// Reads the course length from its box; empty or unreadable text gives 0, so the checks
        /// for a length above 70 fail.
        /// </summary>
        private double laengeAusText()
        {
            double wert;
            return double.TryParse(this.tbLaenge.Text, out wert) ? wert : 0.0;
        }

        #endregion Methods
    }
}
