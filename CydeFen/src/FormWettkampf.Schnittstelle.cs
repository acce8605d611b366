/*
 * Handles the serial link to the timing hardware for the competition form.
 * serialPort1_DataReceived runs on the port's event thread and collects text up to a carriage
 * return. It cuts that text into messages of the form <nn nn nn xxxxxxxx> and acts on the third
 * field: a first-gate break goes to ls1Ausgeloest, and other codes update times, flags, device
 * addresses or voltage state, or start changeChannel. ls2Ausgeloest applies the same counter logic
 * to the second gate. The small get/set helpers move control access onto the UI thread with a
 * synchronous Invoke and return what they read through shared fields such as objText, laenge and
 * stdZeit. changeChannel sets noIntRec so that the event handler stands aside while it polls the
 * port itself.
 */
using System;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace CydeFen
{
    #region << class CydeFen >>
    public partial class FormWettkampf : Form
    {
        // ==============================================================================
        #region << Delegates >>

        // ==============================================================================
        // Delegat:   Vorschaufenster befüllen
        void getDgvColValue(int colVorschau)
        {
            // Copies fields of the first selected participant row into the preview LCD line
            // fields. Off the UI thread it calls itself again through a synchronous Invoke, so the
            // values are set before the caller continues.
            if (this.InvokeRequired)
            {
                getDgvColValueEventHandler d = new getDgvColValueEventHandler(getDgvColValue);
                this.Invoke(d, new object[] { colVorschau });
            }
            else
            {
                // The preview panel is shown even when no row is selected; txtChanged is raised
                // only when a row exists.
                this.panelVorschau.Visible = true;
                if (this.dgvTeilnehmer.SelectedRows.Count > 0)
                {
                    // Column 1 fills lcdLine3_1 and lcdLine3_3 from startnr and hundname, and
                    // column 2 fills lcdLine3_2 from hfname. Any other number changes no text but
                    // still sets txtChanged.
                    switch (colVorschau)
                    {
                        case 1:
                            {
                                // ToString is called directly on the cell values, so these cells
                                // must not hold null.
                                lcdLine3_1 = this.dgvTeilnehmer.SelectedRows[0].Cells["startnr"].Value.ToString();
                                lcdLine3_3 = this.dgvTeilnehmer.SelectedRows[0].Cells["hundname"].Value.ToString();
                                break;
                            }
                        case 2:
                            {
                                lcdLine3_2 = this.dgvTeilnehmer.SelectedRows[0].Cells["hfname"].Value.ToString();
                                break;
                            }
                    }
                    txtChanged = true;
                }
            }
        }

        // Delegat:   Text des Start-Button setzen
        private void setBtnRunningText(string text)
        {
            // Sets the start button caption and the four waiting-list labels from the start
            // numbers in the rows after the current cell. It moves itself to the UI thread like
            // the other helpers.
            if (this.InvokeRequired)
            {
                setBtnRunningTextEventHandler d = new setBtnRunningTextEventHandler(setBtnRunningText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.btnRunning.Text = text;
                // Needs a current cell; n is its row index, and rows n+1 to n+4 feed the labels.
                // Example: n = 5 with 8 rows puts rows 6 and 7 into lNextTeilnehmer and
                // lReadyTeilnehmer1, and "---" into lReadyTeilnehmer2 and lReadyTeilnehmer3.
                int n = this.dgvTeilnehmer.CurrentCell.RowIndex;
                string nextTeilnehmer;
                if (n + 1 < this.dgvTeilnehmer.Rows.Count)
                {
                    nextTeilnehmer = this.dgvTeilnehmer.Rows[n + 1].Cells["startnr"].Value.ToString();
                }
                else
                {
                    nextTeilnehmer = "---";
                }
                this.lNextTeilnehmer.Text = nextTeilnehmer;
                string readyTeilnehmer;
                if (n + 2 < this.dgvTeilnehmer.Rows.Count)
                {
                    readyTeilnehmer = this.dgvTeilnehmer.Rows[n + 2].Cells["startnr"].Value.ToString();
                }
                else
                {
                    readyTeilnehmer = "---";
                }
                this.lReadyTeilnehmer1.Text = readyTeilnehmer;
                string readyTeilnehmer1;
                if (n + 3 < this.dgvTeilnehmer.Rows.Count)
                {
                    readyTeilnehmer1 = this.dgvTeilnehmer.Rows[n + 3].Cells["startnr"].Value.ToString();
                }
                else
                {
                    readyTeilnehmer1 = "---";
                }
                this.lReadyTeilnehmer2.Text = readyTeilnehmer1;
                string readyTeilnehmer2;
                if (n + 4 < this.dgvTeilnehmer.Rows.Count)
                {
                    readyTeilnehmer2 = this.dgvTeilnehmer.Rows[n + 4].Cells["startnr"].Value.ToString();
                }
                else
                {
                    readyTeilnehmer2 = "---";
                }
                this.lReadyTeilnehmer3.Text = readyTeilnehmer2;
            }
        }

        // Delegat:   Disziplin auslesen
        private void getDisziplinText()
        {
            // Reads the discipline combo text into the shared objText field. Invoke waits until
            // the UI thread has run the delegate, so the serial thread can read objText as soon as
            // this returns. getGruppeText writes the same field, so read it before the next call.
            if (this.InvokeRequired)
            {
                getDisziplinEventHandler d = new getDisziplinEventHandler(getDisziplinText);
                this.Invoke(d);
            }
            else
            {
                objText = cbDisziplin.Text;
            }
        }

        // Delegat:   Länge auslesen
        private void getLaenge()
        {
            // Same pattern: laenge receives tbLaenge.Text, and getStdZeit, getMaxZeit and
            // getMultiply below fill stdZeit, maxZeit and multiply the same way.
            if (this.InvokeRequired)
            {
                getLaengeEventHandler d = new getLaengeEventHandler(getLaenge);
                this.Invoke(d);
            }
            else
            {
                laenge = tbLaenge.Text;
            }
        }

        // Delegat:   Standard-Zeit auslesen
        private void getStdZeit()
        {
            if (this.InvokeRequired)
            {
                getStdZeitEventHandler d = new getStdZeitEventHandler(getStdZeit);
                this.Invoke(d);
            }
            else
            {
                stdZeit = tbStdZeit.Text;
            }
        }

        // Delegat:   Maximalzeit auslesen
        private void getMaxZeit()
        {
            if (this.InvokeRequired)
            {
                getMaxZeitEventHandler d = new getMaxZeitEventHandler(getMaxZeit);
                this.Invoke(d);
            }
            else
            {
                maxZeit = tbMaxZeit.Text;
            }
        }

        // Delegat:   Faktor auslesen
        private void getMultiply()
        {
            if (this.InvokeRequired)
            {
                getMultiplyEventHandler d = new getMultiplyEventHandler(getMultiply);
                this.Invoke(d);
            }
            else
            {
                multiply = tbFaktor.Text;
            }
        }

        // Delegat:   Länge-Text setzen
        private void setLaengeText(string text)
        {
            // Setter counterpart: the text goes in as the single Invoke argument, the call runs
            // again on the UI thread, and the else branch writes the control there. The following
            // set...Text helpers work the same way for their own boxes and labels.
            if (this.InvokeRequired)
            {
                setLaengeTextEventHandler d = new setLaengeTextEventHandler(setLaengeText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                tbLaenge.Text = text;
            }
        }

        // Delegat:   Standard-Zeit-Text setzen
        private void setStdZeitText(string text)
        {
            if (this.InvokeRequired)
            {
                setStdZeitTextEventHandler d = new setStdZeitTextEventHandler(setStdZeitText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                tbStdZeit.Text = text;
            }
        }

        // Delegat:   1/100 Text setzen
        private void setMSecText(string text)
        {
            if (this.InvokeRequired)
            {
                setMsecTextEventHandler d = new setMsecTextEventHandler(setMSecText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                tbMSec.Text = text;
            }
        }

        // Delegat:   Maximalzeit-Text setzen
        private void setMaxZeitText(string text)
        {
            if (this.InvokeRequired)
            {
                setMaxZeitTextEventHandler d = new setMaxZeitTextEventHandler(setMaxZeitText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                tbMaxZeit.Text = text;
            }
        }

        // Delegat:   Mulitplikator-Text setzen
        private void setMultiplyText(string text)
        {
            if (this.InvokeRequired)
            {
                setMultiplyTextEventHandler d = new setMultiplyTextEventHandler(setMultiplyText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                tbFaktor.Text = text;
            }
        }

        // Delegat :   Längen-Multiplikator-Text setzen
        private void setLMulText(string text)
        {
            if (this.InvokeRequired)
            {
                setLMulTextEventHandler d = new setLMulTextEventHandler(setLMulText);
                this.Invoke(d, new object[] { text });
            }
        }

        // Delegat:   Lichtschranken-Adresse 1 setzen
        private void setLsAdr1Text(string text)
        {
            if (this.InvokeRequired)
            {
                setLsAdr1EventHandler d = new setLsAdr1EventHandler(setLsAdr1Text);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                // When called from the ready message, lLsAdr0 shows lsAdr[0], the address that the
                // receive handler accepts as the gate-1 start.
                lLsAdr0.Text = text;
            }
        }

        // Delegat:   Lichtschranken-Adresse 2 setzen
        private void setLsAdr2Text(string text)
        {
            if (this.InvokeRequired)
            {
                setLsAdr2EventHandler d = new setLsAdr2EventHandler(setLsAdr2Text);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                // Besides showing the second address, this call enables btnChgStartZiel.
                lLsAdr1.Text = text;
                btnChgStartZiel.Enabled = true;
            }
        }

        // Delegat:   Panelsichtbarkeit setzen
        private void setPanelVisibility()
        {
            // Set panVis before calling; the method copies it onto panelNotConnected.Visible on
            // the UI thread.
            if (this.InvokeRequired)
            {
                setPanelVisibilityEventHandler d = new setPanelVisibilityEventHandler(setPanelVisibility);
                this.Invoke(d);
            }
            else
            {
                this.panelNotConnected.Visible = panVis;
            }
        }

        // Delegat:   Gruppe auslesen
        private void getGruppeText()
        {
            // Uses the same shared objText field as getDisziplinText, filled here from cbGruppe.
            if (this.InvokeRequired)
            {
                getGruppeEventHandler d = new getGruppeEventHandler(getGruppeText);
                this.Invoke(d);
            }
            else
            {
                objText = cbGruppe.Text;
            }
        }

        #endregion
        // ==============================================================================

        // Lichtschranke 1 ausgeloest (Automatik)
        private void ls1Ausgeloest()
        {
            // Handles a break of the first gate and must run on the UI thread because it writes
            // the grid. saveResult is set and startSended cleared on every call, and fromMenu is
            // cleared at the end. Timing state changes only while bereit is true.
            saveResult = true;
            startSended = false;
            if (bereit)
            {
                // Both counters at zero means no run has begun. The time fields are zeroed, the
                // selected row is marked gestartet, running becomes 1, startTime is taken now, and
                // lsCnt1 becomes 1 so the next break takes one of the branches below. Needs a
                // selected row.
                if (lsCnt1 == 0 && lsCnt2 == 0)
                // Hund überquert Startlinie - Zeitnahma starten, wenn Messsystem 'bereit'!
                {
                    msec = 0; sec = 0; min = 0;
                    this.dgvTeilnehmer.SelectedRows[0].Cells["gestartet"].Value = "1";
                    FormWettkampf.running = 1;
                    startTime = System.DateTime.Now;
                    lsCnt1++;
                    setBtnRunningText("Manuell stoppen");
                }
                else
                if (modus == 2)
                 // Wenn die Betriebsart 'Wendezeit' gewählt wurde ...
                {
                    // In mode 2, each further break stores the current msec, sec and min into slot
                    // lsCnt1 of the three arrays while running is briefly 0. This happens only
                    // with simulation set and fewer than 10 entries.
                    if (running != 0 && simulation && lsCnt1 < 10)
                    // Wenn der Lauf noch läuft...
                    {
                        running = 0;
                        // Wenn bereits der 10. DS durchlaufen wurde, das letzte DS aus der Berechnung nehmen ...
                        if (lsCnt1 == 9)
                        {
                            // Once lsCnt1 is 9 it no longer grows. The value in slot 9 moves to
                            // slot 8, then the new time overwrites slot 9, so from then on slots 8
                            // and 9 hold the two latest times.
                            msec_array[lsCnt1 - 1] = msec_array[lsCnt1];
                            sec_array[lsCnt1 - 1] = sec_array[lsCnt1];
                            min_array[lsCnt1 - 1] = min_array[lsCnt1];
                        }
                        // Messwerte in die entspr. Dimension des DS-Puffers übernehmen
                        msec_array[lsCnt1] = msec;
                        sec_array[lsCnt1] = sec;
                        min_array[lsCnt1] = min;
                        running = 1;
                        // The counter is capped at 9, so each array needs at least 10 slots.
                        if (lsCnt1 < 9) lsCnt1++;
                    }
                }
                else
                if (modus == 1 && FormWettkampf.running != 0 && lsCnt1 > 0 && lsNo == 1)
                // Wenn die Betriebsart 'Standard' gewählt wurde ...
                {
                    // In mode 1 with a single configured gate (lsNo 1), the same gate also stops
                    // the run. It does so only once sec is 3 or more or disqual is set; an earlier
                    // break leaves the clock running.
                    if (FormWettkampf.sec >= 3 || disqual == true)
                    {
                        runningStop();
                    }
                }
            }
            fromMenu = false;
        }

        // Lichtschranke 2 ausgeloest (Automatik)
        public void ls2Ausgeloest()
        {
            // Handles a break of the second gate. Nothing happens until gate 1 has started a run
            // (lsCnt1 > 0), but startSended is cleared in every case.
            startSended = false;
            // aber nur, wenn Lichtschranke 1 bereits ausgelöst worden ist!
            if (lsCnt1 > 0)
            {
                // Mode 2 records split times at index lsCnt2 the same way as gate 1, holding
                // running at 0 while the three arrays are written.
                if (FormWettkampf.running != 0 && lsCnt2 < 10 && modus == 2)
                // Wenn die Zeitnahme noch läuft ...
                {
                    FormWettkampf.running = 0;
                    // Spezialfall nach 9 DS: bislang gespeicherte DS um einen Eintrag verringern!!!
                    if (lsCnt2 == 9)
                    {
                        // At lsCnt2 9, slot 9 is copied to slot 8 before the new value lands in
                        // slot 9.
                        msec_array[lsCnt2 - 1] = msec_array[lsCnt2];
                        sec_array[lsCnt2 - 1] = sec_array[lsCnt2];
                        min_array[lsCnt2 - 1] = min_array[lsCnt2];
                    }
                    // Messwerte in die entspr. Dimension des DS-Puffers übernehmen
                    msec_array[lsCnt2] = msec;
                    sec_array[lsCnt2] = sec;
                    min_array[lsCnt2] = min;
                    FormWettkampf.running = 1;

                    // Unlike gate 1, the counter steps back from 9 to 8 after storing, so the next
                    // break writes slot 8 and returns to 9. Example: breaks at counts 8, 9, 8
                    // write slot 8, then slot 9 after the shift, then slot 8 again.
                    if (lsCnt2 < 9)
                        lsCnt2++;
                    else
                    {
                        // Startlinie nochmal durchlaufen
                        lsCnt2--;
                    }
                }

                // Mode 1 stops timing on any gate-2 break after the start, with no minimum time.
                if (modus == 1)
                // Wenn die Betriebsart 'Standard' gewählt wurde, wird die Zeitnahme gestoppt!
                {
                    runningStop();
                }
            }
        }

        // Serielle Datenverarbeitung
        public void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // l5 is compared with numWkAutoCnt.Value when the auto-mode message arrives.
            int l5 = 5; // max. Anzahl DS in Gruppe 'Ausdauer' oder 'Kombilauf' im Automatikbetrieb
            int n1, n2, c0;
            string s0;
            string[] split;

            // noIntRec is true while changeChannel reads the port itself. The handler then reads
            // nothing, so the two never consume the same bytes.
            if (!noIntRec)
            {
                rxBuf = "";
                rxBuf = serialPort1.ReadExisting();
                // Without a carriage return, the read keeps appending until a CR arrives or the
                // buffer contains "+++". An empty first read skips the loop. While waiting, this
                // loop spins on the serial event thread.
                if (rxBuf.IndexOf("\r") == -1)
                {
                    while (rxBuf.IndexOf("+++") == -1 && !rxBuf.Equals(""))
                    {
                        if (!rxBuf.Equals(""))
                        {
                            rxBuf += serialPort1.ReadExisting();
                        }
                        if (rxBuf.IndexOf("\r") != -1) break;
                    }
                }
                // Copied into a local because BeginInvoke runs later, when rxBuf may already hold
                // the next data.
                string empfangen = rxBuf;
                this.BeginInvoke((MethodInvoker)delegate { this.statusBarL2.Text = empfangen; });

                // Filtern nach DS-Auslösungen
                if (Regex.IsMatch(rxBuf, @"(<\d\d \d\d \d\d .{8}[^>]*>)+.*$"))
                {
                    // Splitting on '>' leaves each message without its closing bracket. Text after
                    // the final '>' is never processed, because the loop stops at Length - 1.
                    split = rxBuf.Split('>');
                    for (int z = 0; z < split.Length - 1; z++)
                    {
                        // ab dem letzten '<': Text, der im selben Block davor steht (z.B. "<01>OK" der LS), gehoert nicht zur Meldung
                        string tst2 = string.Concat(split[z].Substring(Math.Max(0, split[z].LastIndexOf('<'))).Trim(), ">");

                        // Datenmeldung und Gültigkeit prüfen
                        if (Regex.IsMatch(tst2, @"^<\d\d \d\d \d\d .{8}[^>]*>$"))
                        {
                            // Example: "<01>OK<01 20 09 00001234>\r" splits into "<01", "OK<01 20
                            // 09 00001234" and "\r". The first piece becomes "<01>" and fails the
                            // strict pattern. The second yields n1 = 1, n2 = 20, c0 = 9 and s0 =
                            // "00001234"; the pattern already required digits at these three
                            // positions.
                            n1 = Convert.ToInt32(tst2.Substring(1, 2));
                            n2 = Convert.ToInt32(tst2.Substring(4, 2));
                            c0 = Convert.ToInt32(tst2.Substring(7, 2));
                            s0 = tst2.Substring(10, 8);

                            // *************************************** Lichtschranken-Auslösung
                            // wenn eine Lichtschranke ausgelöst wird ...
                            if (c0 == 9)
                            {
                                // A code-9 message counts as a gate-1 start only when it comes
                                // from lsAdr[0], the system is bereit and no run is going.
                                // Otherwise c0 stays 9, and none of the branches below react to
                                // it.
                                if (n1 == lsAdr[0] && FormWettkampf.bereit && running == 0)
                                {
                                    c0 = 4;
                                }
                            }
                            if (c0 == 4 || c0 == 4)
                            {
                                // schreibt in die Starterliste, deren Tabelle das Hauptfenster zugleich auswertet: im Fenster-Thread
                                if (this.InvokeRequired)
                                    this.Invoke(new MethodInvoker(ls1Ausgeloest));
                                else
                                    ls1Ausgeloest();
                                // received marks that a valid message was handled; it is set after
                                // ls1Ausgeloest has returned.
                                received = true;
                            }
                            else
                            {
                                // *************************************** Zeitnahme RESET durch Sender
                                if (c0 == 5 || c0 == 6)
                                {
                                    // Resetzeit 0 läuft im Lichtschranken-Programm!!!
                                    if (!LCD5_2.Text.Equals("0.00"))
                                    {
                                        // s0 carries the final time in hundredths, which is split
                                        // into min, sec and msec. Example: "00012345" gives msec
                                        // 12345, then sec 123 and msec 45, then min 2 and sec 3,
                                        // i.e. 2:03.45. The whole branch is skipped while LCD5_2
                                        // shows "0.00".
                                        running = 0;
                                        abbruch = false;
                                        msec = Convert.ToInt32(s0); // in Hundertstel Sek.
                                        sec = Convert.ToInt32(msec / 100); // in Sek.
                                        msec = msec - (sec * 100);
                                        min = sec / 60;
                                        sec = sec - (min * 60);
                                        received = true;
                                        basisBereit = true;
                                        // runningStop is invoked only when disqual is not set, and
                                        // only from a thread other than the UI thread.
                                        if (!disqual)
                                        {
                                            if (this.InvokeRequired)
                                            {
                                                runningStopEventHandler d = new runningStopEventHandler(runningStop);
                                                this.Invoke(d);
                                            }
                                        }
                                    }
                                }
                            }

                            // *************************************** Start-Taste wurde gedrückt
                            if (c0 == 3)
                            {
                                // Start key: bereit is cleared, and button12's click handler runs
                                // on the UI thread with button12 as sender and null event args, as
                                // if the button had been clicked.
                                keyReceived = true;
                                received = true;
                                bereit = false;
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new button_ClickEventHandler(button_Click), new object[] { this.button12, null });
                                }
                                basisBereit = true;
                            }
                            else
                            // *************************************** Basis ist nicht bereit...
                            if (c0 == 0)
                            {
                                // Only raises bereitReceived; no other state changes.
                                bereitReceived = true;
                            }
                            else
                            if (c0 == 7)
                            {
                                // Stops timing, withdraws readiness, and resets the button
                                // caption, the waiting list and the four LCD lines. txtChanged
                                // signals that the display text has changed.
                                running = 0;
                                bereit = false;
                                setBtnRunningText("Start freigeben");
                                lcdLine0 = "Agility SelraLor " + version;
                                lcdLine1 = "Zeitmesssystem für den";
                                lcdLine2 = "Hundesport";
                                lcdLine3 = "                 ";
                                txtChanged = true;
                                received = true;
                            }

                            // *************************************** Messdaten kommen vom Sender/von der Lichtschranke
                            if (n2 == 20 || n2 == 99)
                            {
                                // *************************************** CW-Kanal wird übertragen
                                if (c0 == 70)
                                {
                                    // The last two characters of s0 are the channel in hex; for
                                    // example "0000000E" passes "0E". changeChannel blocks this
                                    // thread for several seconds with Sleep calls.
                                    string ch = s0.Substring(6);
                                    changeChannel(ch);
                                }
                                
                                // *************************************** Auto-Mode wird übertragen
                                if (c0 == 80)
                                {
                                    // autoTime keeps only the last digit of s0 ("00000007" gives
                                    // 7). automatik comes from numWkAutoCnt compared with l5, not
                                    // from the message.
                                    autoTime = Convert.ToInt16(s0) % 10;
                                    automatik = numWkAutoCnt.Value > l5 ? true : false;
                                }
                                // *************************************** Basis/LS/Sender sind bereit
                                if (c0 == 99)
                                {
                                    // The fields are read from s0 by position: index 1 is lsNo,
                                    // 2-3 zubAdr[1], 4-5 zubAdr[0], 6 lsAdr[1] and 7 lsAdr[0].
                                    // Example: "02111021" gives lsNo 2, zubAdr 10 and 11, and
                                    // lsAdr 1 and 2. A non-digit here makes Convert throw out of
                                    // the handler, since the outer pattern checks only the first
                                    // three fields.
                                    lsNo = Convert.ToInt32(s0.Substring(1, 1));
                                    lsAdr[1] = Convert.ToInt32(s0.Substring(6, 1));
                                    lsAdr[0] = Convert.ToInt32(s0.Substring(7, 1));
                                    zubAdr[1] = Convert.ToInt32(s0.Substring(2, 2));
                                    zubAdr[0] = Convert.ToInt32(s0.Substring(4, 2));
                                    // Wenn die Detection-Loop nicht konfiguriert ist, Simu-Flag setzen
                                    if (lsNo == 0) simulation = true;
                                    // The address labels are set only when running off the UI
                                    // thread. The LED images then switch: gate 1 shows image 1
                                    // when lsNo > 0, and gate 2 only when lsNo is 2.
                                    if (this.InvokeRequired)
                                    {
                                        setLsAdr1Text(lsAdr[0].ToString());
                                        setLsAdr2Text(lsAdr[1].ToString());
                                    }
                                    this.Invoke((MethodInvoker)delegate
                                    {
                                        ls1LED.BackgroundImage = imgList.Images[lsNo > 0 ? 1 : 0];
                                        ls2LED.BackgroundImage = imgList.Images[lsNo == 2 ? 1 : 0];
                                    });
                                }
                                else
                                // *************************************** Spannungswerte kommen vom Sender/von der Lichtschranke 10/11/12
                                if (c0 >= 10 && c0 <= 12)
                                {
                                    // A voltage message needs all eight characters of s0 to be
                                    // digits; otherwise it is dropped.
                                    if (Regex.IsMatch(s0, @"^\d{8}$"))
                                    {
                                        int n = Convert.ToInt32(s0);
                                        // Code 10 stores the reading and clears the low and empty
                                        // flags, 11 sets the low flag, and 12 the empty flag. n1
                                        // selects the device: 0 is the base, 1 to 4 a light
                                        // barrier, 10 to 14 a sender.
                                        if (c0 == 10) // ...spannung ist in Ordnung...nur for DBG-Zweck
                                        {
                                            if (n1 == 0) // für die Basis
                                            {
                                                voltageBasis = n;
                                                basisLow = false;
                                                basisEmpty = false;
                                            }
                                            else
                                            {
                                                // für alle Lichtschranken
                                                if (n1 >= 1 && n1 <= 4)
                                                {
                                                    // The slot index is the position of n1 in lsAdr, so
                                                    // lsVoltage, lsLow and lsEmpty follow lsAdr's order.
                                                    // An address matching no entry changes nothing, and
                                                    // one listed twice updates both slots.
                                                    int num = 0;
                                                    foreach (int i in lsAdr)
                                                    {
                                                        if (n1 == i)
                                                        {
                                                            lsVoltage[num] = n;
                                                            lsLow[num] = false;
                                                            lsEmpty[num] = false;
                                                        }
                                                        num++;
                                                    }
                                                }
                                                // für alle Sender
                                                if (n1 >= 10 && n1 <= 14)
                                                {
                                                    // Same position lookup, against zubAdr, for the
                                                    // sender arrays.
                                                    var num = 0;
                                                    foreach (int i in zubAdr)
                                                    {
                                                        if (n1 == i)
                                                        {
                                                            zubVoltage[num] = n;
                                                            zubLow[num] = false;
                                                            zubEmpty[num] = false;
                                                        }
                                                        num++;
                                                    }
                                                }
                                            }
                                        }
                                        if (c0 == 11) // ...spannung ist zu gering
                                        {
                                            if (n1 == 0) // für die Basis
                                            {
                                                voltageBasis = n;
                                                // loadBasis is computed from the voltage field and
                                                // truncated to int: voltage 780 gives (780 - 630) *
                                                // 6 / 10 = 90.
                                                loadBasis = (int)((voltage - 630.0) * 6 / 10);
                                            }
                                            else
                                            {
                                                // für alle Lichtschranken
                                                if (n1 >= 1 && n1 <= 4)
                                                {
                                                    int num = 0;
                                                    foreach (int i in lsAdr)
                                                    {
                                                        if (n1 == i)
                                                        {
                                                            lsVoltage[num] = n;
                                                            lsLow[num] = true;
                                                        }
                                                        num++;
                                                    }
                                                }
                                                // für alle Sender
                                                if (n1 >= 10 && n1 <= 14)
                                                {
                                                    int num = 0;
                                                    foreach (int i in zubAdr)
                                                    {
                                                        if (n1 == i)
                                                        {
                                                            zubVoltage[num] = n;
                                                            zubLow[num] = true;
                                                        }
                                                        num++;
                                                    }
                                                }
                                            }
                                        }
                                        if (c0 == 12) // ...spannung ist zu gering
                                        {
                                            if (n1 == 0) // für die Basis
                                            {
                                                voltageBasis = n;
                                                // Code 12 sets only the empty flag; a later code 10
                                                // for the same device clears it again.
                                                basisEmpty = true;
                                            }
                                            else
                                            {
                                                // für alle Lichtschranken
                                                if (n1 >= 1 && n1 <= 4)
                                                {
                                                    int num = 0;
                                                    foreach (int i in lsAdr)
                                                    {
                                                        if (n1 == i)
                                                        {
                                                            lsVoltage[num] = n;
                                                            lsEmpty[num] = true;
                                                        }
                                                        num++;
                                                    }
                                                }
                                                // für alle Sender
                                                if (n1 >= 10 && n1 <= 14)
                                                {
                                                    int num = 0;
                                                    foreach (int i in zubAdr)
                                                    {
                                                        if (n1 == i)
                                                        {
                                                            zubVoltage[num] = n;
                                                            zubEmpty[num] = true;
                                                        }
                                                        num++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Runs for every piece of the split buffer, matching or not. timer2_Tick
                        // is called synchronously unless pAkkuBasis is visible, and serDebug keeps
                        // the whole raw buffer.
                        if (this.InvokeRequired)
                        {
                            timer2_TickEventHandler d = new timer2_TickEventHandler(timer2_Tick);
                            if (!pAkkuBasis.Visible)
                            {
                                this.Invoke(d, new object[] { null, null });
                            }
                        }
                        serDebug = rxBuf;
                    }
                }
                else
                {
                    // A buffer without any message pattern is kept only in serDebug.
                    serDebug = rxBuf;
                }
            }
        }

        // Adresse lesen
        private void setLsAdrText(string text)
        {
            // Fills both address labels straight from lsAdr without marshalling, so call it on the
            // UI thread.
            lLsAdr0.Text = lsAdr[0].ToString();
            lLsAdr1.Text = lsAdr[1].ToString();
        }

        // Funkkanal wechseln
        private void changeChannel(string channel)
        {
            // Switches the radio channel in two steps. First it tells the devices the new channel
            // with a protocol message. Then it puts the local radio module into command mode and
            // writes the channel there. i starts at 200, so if the line never goes quiet, the AT
            // commands are skipped.
            int i = 200, versuche = 0; // 200: Funkmodul nicht erreicht, auch wenn die Geräte 10 s lang ohne Pause senden

            try
            {
                // While noIntRec is set, the receive handler ignores incoming data, so every read
                // below happens here. The flag is cleared again on both the normal and the
                // exception path.
                noIntRec = true; // disable serial interrupt ReceivedDataEvent => polling!
                if (!serialPort1.IsOpen)
                    serialPort1.Open();
                // The channel arrives as two hex digits; a leading zero is dropped so it matches
                // the menu strings ("0E" becomes "E", "10" stays "10").
                if (channel.StartsWith("0")) channel = channel.Substring(1);

                // Kanalauswahl
                // 0=C, 1=D, 2=E, 3=F, 4=10, 5=11, 6=12, 7=13, 8=14, 9=15
                string kanal = (Convert.ToInt32(channel, 16) - 12).ToString();
                // kanal is the hex channel minus 12, so C to 15 map to 0 to 9. Example: "E" is 14,
                // giving kanal "2" and the message "<20 99 70 00000002>". A non-hex channel
                // throws, and the catch below ends the method.
                this.Invoke((MethodInvoker)delegate { lChannel.Text = kanal; });
                serialPort1.Write("<20 99 70 0000000" + kanal + ">" + "\r");
                // After a one-second wait, whatever has arrived is discarded.
                Thread.Sleep(1000);
                // nur lesen, was da ist: Monos ReadExisting wartet sonst auf das naechste Zeichen
                rxBuf = (serialPort1.BytesToRead > 0) ? serialPort1.ReadExisting() : "";
                // Up to 10 rounds: each waits one second and reads. Only a round that receives
                // nothing sends "+++", so command mode is tried only while the line is quiet.
                do
                {
                    Thread.Sleep(1000);
                    rxBuf = (serialPort1.BytesToRead > 0) ? serialPort1.ReadExisting() : "";
                    if (rxBuf.Equals(""))
                    {
                        i = 0;
                        rxBuf = "";
                        serialPort1.Write("+++");
                        // Polls about every millisecond for "OK", with at most 202 passes. OK
                        // within the first 200 passes leaves i below 200. A timeout leaves i at
                        // 202 and also ends the outer loop.
                        do
                        {
                            Thread.Sleep(1);
                            // Warten auf OK des Funkmoduls
                            rxBuf += (serialPort1.BytesToRead > 0) ? serialPort1.ReadExisting() : "";
                            if (rxBuf.Contains("OK")) break;
                        } while (i++ <= 200);
                        if (rxBuf.Contains("OK")) break;

                        // Funkmodul antwortet nicht
                        if (i >= 200) break;
                    }
                } while (++versuche < 10);
                // Only after an OK in time are ATCH with the channel, then ATWR and ATCN written,
                // each followed by a 100 ms pause.
                if (i < 200)
                {
                    serialPort1.Write("ATCH" + channel + "\r");
                    Thread.Sleep(100);
                    serialPort1.Write("ATWR" + "\r");
                    Thread.Sleep(100);
                    serialPort1.Write("ATCN" + "\r");
                    Thread.Sleep(100);
                    // Each of the tsMiKanal0 to tsMiKanal9 items is checked only when the channel
                    // string equals its value, C through 15.
                    this.Invoke((MethodInvoker)delegate
                    {
                    tsMiKanal0.Checked = channel.Equals("C") ? true : false;
                    tsMiKanal1.Checked = channel.Equals("D") ? true : false;
                    tsMiKanal2.Checked = channel.Equals("E") ? true : false;
                    tsMiKanal3.Checked = channel.Equals("F") ? true : false;
                    tsMiKanal4.Checked = channel.Equals("10") ? true : false;
                    tsMiKanal5.Checked = channel.Equals("11") ? true : false;
                    tsMiKanal6.Checked = channel.Equals("12") ? true : false;
                    tsMiKanal7.Checked = channel.Equals("13") ? true : false;
                    tsMiKanal8.Checked = channel.Equals("14") ? true : false;
                    tsMiKanal9.Checked = channel.Equals("15") ? true : false;
                    });

                    // BeginInvoke lets this thread go on to re-enable receiving without waiting
                    // for the dialog to close. The number shown is the same hex value minus 12 as
                    // kanal.
                    this.BeginInvoke((MethodInvoker)delegate { MessageBox.Show(string.Format("Der Empfänger wurde auf Kanal {0} umgestellt", Convert.ToInt32(channel, 16) - 12)); });
                }
                noIntRec = false; // enable serial interrupt ReceivedDataEvent => on_receiving!
            }
            catch (Exception)
            {
                noIntRec = false; // enable serial interrupt ReceivedDataEvent => on_receiving!
            }
        }

    }
    #endregion
}
