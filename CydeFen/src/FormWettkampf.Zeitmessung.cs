/*
 * Connects the competition form to a base station over a serial port and drives the timing display
 * from it. ComPortNames finds candidate COM ports in the registry by USB vendor and product id.
 * getBetriebsModus opens a port and probes it until rxBuf, which this code only reads, holds an
 * answer; the one-argument serialWrite rescans and reprobes when a write fails. button_Click is a
 * keypad state machine keyed on modus (1 Agility, 2 THS, 4 after probing or standby, above 90
 * value input) that sends command strings and fills the LCD fields, while runningStop ends a run,
 * writes the time into the selected grid row and may call checkBarcodes to reorder the start list
 * after scanned start numbers. timer2_Tick polls LS status and shows battery levels, and the
 * KeyPress handler maps letters to the same button handlers; shared fields such as modus, running,
 * bereit, keyReceived and the lcdLine strings tie these paths together.
 */
using AgilityDbBib;
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Linq;

namespace CydeFen
{
    public partial class FormWettkampf : Form
    {
        /// <summary>
        /// Walks HKLM\SYSTEM\CurrentControlSet\Enum three levels deep: bus keys, then device keys
        /// whose names match the VID/PID pattern, then instance keys, collecting each instance's
        /// "Device Parameters\PortName" value. Returns an empty list when nothing matches, and the
        /// order follows registry enumeration.
        /// </summary>
        private System.Collections.ArrayList ComPortNames(string vid, string pid)
        {
            // With vid "1234" and pid "ABCD" the pattern is "^VID_1234.PID_ABCD". The dot matches
            // any one separator, such as "&" in "VID_1234&PID_ABCD". The ^ requires the ids at the
            // start of the key name, and case is ignored.
            string str = string.Format("^VID_{0}.PID_{1}", vid, pid);
            Regex regex = new Regex(str, RegexOptions.IgnoreCase);
            System.Collections.ArrayList result = new System.Collections.ArrayList();
            Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum");
            string[] subKeyNames = registryKey.GetSubKeyNames();
            for (int i = 0; i < subKeyNames.Length; i++)
            {
                string name = subKeyNames[i];
                Microsoft.Win32.RegistryKey registryKey2 = registryKey.OpenSubKey(name);
                string[] subKeyNames2 = registryKey2.GetSubKeyNames();
                for (int j = 0; j < subKeyNames2.Length; j++)
                {
                    string name2 = subKeyNames2[j];
                    if (regex.Match(name2).Success)
                    {
                        Microsoft.Win32.RegistryKey registryKey3 = registryKey2.OpenSubKey(name2);
                        string[] subKeyNames3 = registryKey3.GetSubKeyNames();
                        for (int k = 0; k < subKeyNames3.Length; k++)
                        {
                            string name3 = subKeyNames3[k];
                            Microsoft.Win32.RegistryKey registryKey4 = registryKey3.OpenSubKey(name3).OpenSubKey("Device Parameters");
                            // A missing "Device Parameters" key or PortName value makes the Add
                            // below throw. The catch skips only that instance, so the scan
                            // continues with the next one.
                            try
                            {
                                result.Add(registryKey4.GetValue("PortName").ToString());
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the probe command up to four times, 200 ms apart, and stops early once rxBuf is
        /// non-empty. With no answer hmb reaches 4 after about 800 ms and false is returned. rxBuf
        /// is not cleared first, so text already in it counts as an answer. Access, range and IO
        /// errors on the port show panelNotConnected and give false. The result is also left in
        /// portFound.
        /// </summary>
        private bool getBetriebsModus()
        {
            portFound = false;
            int hmb = 0;

            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }

                do
                {
                    serialPort1.Write("<20 00 99 00000001>\r\n");
                    Thread.Sleep(200);
                    hmb++;
                } while ((rxBuf.Equals("")) && hmb < 4);

                if (!rxBuf.Equals(""))
                {
                    // Accepts text starting with "<", three two-digit groups each followed by
                    // whitespace, then eight digits and ">". Anything may follow. The probe
                    // command's own shape, "<20 00 99 00000001>", would match.
                    if (Regex.IsMatch(rxBuf, @"^<(\d{2}\s){3}\d{8}>.*?"))
                    {
                        // A positive lsAdr entry counts as a configured LS. The second check runs
                        // last, so lsNo ends at 2 whenever lsAdr[1] is positive, even if lsAdr[0]
                        // is not. With neither set, lsNo keeps its earlier value.
                        if (lsAdr[0] > 0)
                        {

                            lsNo = 1;
                            // Image 1 is the connected LED look; timer2_Tick switches it back to
                            // image 0 when polling reports the connection lost.
                            ls1LED.BackgroundImage = imgList.Images[1];

                            int xx = lsAdr[0];
                            lLsAdr0.Text = xx.ToString();
                        }
                        if (lsAdr[1] > 0)
                        {
                            lsNo = 2;
                            ls2LED.BackgroundImage = imgList.Images[1];

                            int xx = lsAdr[1];
                            lLsAdr1.Text = xx.ToString();
                        }
                        portFound = true;
                        panelNotConnected.Visible = false;
                    }
                    else
                    {
                        // An answer in another format gets one more probe after 400 ms. It is sent
                        // with WriteLine, so the ending is the port's NewLine rather than "\r\n".
                        // Its answer is not awaited here.
                        Thread.Sleep(400);
                        if (serialPort1.IsOpen)
                            serialPort1.WriteLine("<20 00 99 00000001>");
                    }
                    // Any answer, matching or not, puts the form in modus 4, the state from which
                    // button1 and button2 select a discipline.
                    modus = 4;
                }
            }
            catch (UnauthorizedAccessException)
            {
                portFound = false;
                panelNotConnected.Visible = true;
            }
            catch (ArgumentOutOfRangeException)
            {
                portFound = false;
                panelNotConnected.Visible = true;
            }
            catch (System.IO.IOException)
            {
                portFound = false;
                panelNotConnected.Visible = true;
            }

            // Only success updates statusBarL1; a failure leaves the previous text.
            if (portFound)
                statusBarL1.Text = "Basis an Port " + serialPort1.PortName + " angeschlossen.";

            return portFound;
        }

        /// <summary>
        /// Writes txBuf exactly as given. Unlike the one-argument overload, it adds no "\r", sends
        /// even when manuell is set, and does not reconnect; IO errors are dropped.
        /// </summary>
        private void serialWrite(string txBuf, [MarshalAs(UnmanagedType.U1)] bool monitor)
        {
            try
            {
                if (serialPort1.IsOpen)
                    serialPort1.Write(txBuf);
            }
            catch (System.IO.IOException ioex)
            {
                ioex.ToString();
            }
        }

        /// <summary>
        /// Appends "\r" and writes only when manuell is false and the port is open. On an
        /// IOException it builds a new port at 57600 baud with the DataReceived handler attached.
        /// It then rescans, trying VID1/PID1 first and VID/PID only when that finds nothing, and
        /// probes the candidates. The message that failed is not sent again.
        /// </summary>
        private void serialWrite(string txBuf)
        {
            if (!manuell)
            {
                try
                {
                    if (serialPort1.IsOpen)
                    {
                        serialPort1.Write(txBuf + "\r");
                    }
                }
                catch (System.IO.IOException ioex)
                {
                    ioex.ToString();
                    serialPort1 = new System.IO.Ports.SerialPort(components);
                    serialPort1.BaudRate = 57600;
                    // Starting name only; each candidate below overwrites it before probing.
                    serialPort1.PortName = "COM7";
                    serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
                    portNames = new System.Collections.ArrayList();

                    System.Collections.ArrayList ali = ComPortNames(VID1, PID1);
                    portNames = ali;
                    if (ali.Count < 1)
                        portNames = ComPortNames(VID, PID);

                    portFound = false;
                    foreach (string str in portNames)
                    {
                        // Expects names of the form "COM" plus digits, for example "COM12", which
                        // gives portNr 12.
                        int portNr = Convert.ToInt32(str.Substring(3));

                        var cop = new ToolStripMenuItem(str);
                        // "COM12" becomes the text "COM 12"; schnittstelleToolStripMenuItem_Click
                        // removes the space again.
                        cop.Text = str.Substring(0, 3) + " " + str.Substring(3);
                        cop.Image = null;
                        cop.Click += new System.EventHandler(this.schnittstelleToolStripMenuItem_Click);
                        statusBarL1.Text = "Suche Basisstation ....";
                        // COM1 and any number below 2 are never probed. After the first port that
                        // answers, portFound stops further probing. Close comes first because
                        // SerialPort refuses a PortName change while open.
                        if (portNr > 1 && !portFound)
                        {
                            serialPort1.Close();
                            serialPort1.PortName = str;
                            portFound = getBetriebsModus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A ToolStripMenuItem's ToString returns its Text, so a sender labelled "COM 12" becomes
        /// "COM12". The port is closed before renaming, since the name cannot change while open.
        /// Any failure, such as the port being busy, is shown in a message box with the full
        /// exception text.
        /// </summary>
        private void schnittstelleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string s = sender.ToString();

            if (s.StartsWith("COM"))
            {
                s = s.Replace(" ", "");

                try
                {
                    if (serialPort1.IsOpen)
                    {
                        serialPort1.Close();
                    }
                    serialPort1.PortName = s;
                    serialPort1.Open();
                }
                catch (Exception exception)
                {
                    MessageBox.Show("Probleme mit der USB-Schnittstelle:\r\n" + exception.ToString());
                }
            }
        }

        /// <summary>
        /// One handler for all keypad buttons. The regions run in order and each tests sender,
        /// except the input region, which reacts to any button while modus is above 90. While
        /// keyReceived is true, the regions skip their serial commands; it is reset to false at the
        /// end of every call.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            #region Eingabe
            // In input modes each button's Text is appended until wertBuf holds three characters.
            // Pressing "4", "2", "0" in modus 93 shows "Spannungswert: 420". A following button12
            // with lsAdr[0] = 5 sends "05.DEFAULTU:420\r", and serialWrite adds another "\r". D3
            // has no effect on a string argument, so wertBuf is inserted as typed.
            if (modus > 90)
            {
                String _s = "";
                if (wertBuf.Length < 3)
                {
                    var _btn = (Button)sender;
                    wertBuf = wertBuf + _btn.Text;
                    if (modus == 93)
                    {
                        _s = "Spannungswert: " + wertBuf;
                    }
                    else
                    {
                        _s = "Kanal: " + wertBuf;
                    }
                    LCD2.Text = _s;

                    if (wertBuf.Length == 3)
                    {
                        panelVorschau.Visible = false;
                        LCD4.Text = "";
                    }
                }
                if (wertBuf.Length == 3 && sender.Equals(button12))
                {
                    if (modus == 93)
                    {
                        txBuf = string.Format("{0:D2}.DEFAULTU:{1:D3}\r", lsAdr[0], wertBuf);
                        serialWrite(txBuf);
                    }
                    panelVorschau.Visible = false;
                    LCD4.Text = "";
                }
            }
            #endregion
            #region Reset
            // In manuell mode the command goes straight to serialPort1, because serialWrite sends
            // nothing while manuell is set. When ready and not running in modus 1 or 2,
            // ls1Ausgeloest is also called.
            if (sender.Equals(button11))
            {
                if (!keyReceived && serialPort1.IsOpen)
                {
                    if (manuell)
                    {
                        serialPort1.Write("<20 80 04 00000001>\r");
                    }
                    else
                    {
                        serialWrite("<20 00 04 00000001>");
                    }
                }
                if (bereit && running == 0)
                {
                    if (modus == 1 || modus == 2) //Agi
                    {
                        ls1Ausgeloest();
                    }
                }
            }
            #endregion
            #region Agility
            // The Agility command is sent only outside the firstRun phase and without keyReceived.
            // The title line follows lsNo, with 0 meaning simulation, and getDgvColValue reloads
            // columns 1 to 3.
            if (sender.Equals(button1))
            {
                if (!keyReceived && !firstRun)
                {
                    serialWrite("<20 00 01 00000000>");
                    modus = 1;
                }
                if (modus == 4 || modus == 1)
                {
                    simulation = false;
                    if (lsNo == 0)
                    {
                        simulation = true;
                        lcdLine0 = "Agility (Simulation)";
                    }
                    else if (lsNo == 1)
                        lcdLine0 = "Agility (1 LS)";
                    else if (lsNo == 2)
                        lcdLine0 = "Agility (2 LS)";
                    lcdLine1 = " ";
                    lcdLine2 = " ";
                    lcdLine3 = " ";
                    getDgvColValue(1);
                    getDgvColValue(2);
                    getDgvColValue(3);
                    modus = 1;
                }
            }
            #endregion
            #region Hürdensprung
            if (sender.Equals(button2))
            {
                if (!keyReceived)
                {
                    serialWrite("<20 00 02 00000000>");
                }
                // Starting THS needs at least one selected grid row, because SelectedRows[0] is
                // read directly. With fewer than two LS it runs as simulation.
                if (modus == 4)
                {
                    if (lsNo < 2)
                    {
                        LCD1.Text = "THS (Simulation)";
                        simulation = true;
                    }
                    else
                        LCD1.Text = "THS";
                    LCD2.Text = " ";
                    LCD3.Text = " ";
                    panelVorschau.Visible = true;
                    LCD4_1.Text = dgvTeilnehmer.SelectedRows[0].Cells["startnr"].Value.ToString();
                    LCD4_2.Text = dgvTeilnehmer.SelectedRows[0].Cells["hfname"].Value.ToString();
                    LCD4_3.Text = dgvTeilnehmer.SelectedRows[0].Cells["hundname"].Value.ToString();
                    dgvTeilnehmer.CurrentRow.Height = 36;
                    modus = 2;
                    lcdLine0 = LCD1.Text;
                }
                else if (modus == 90)
                {
                    // In modus 90 button2 toggles testmodus. The same "TESTMODUS!\r\0" text goes
                    // out for both on and off, with serialWrite's "\r" appended.
                    if (testmodus)
                    {
                        testmodus = false;
                        LCD1.Text = "Testmodus aus";
                    }
                    else
                    {
                        testmodus = true;
                        LCD1.Text = "Testmodus aktiv";
                    }
                    panelVorschau.Visible = false;
                    LCD2.Text = "";
                    LCD3.Text = "";
                    LCD4.Text = "";
                    LCD4_1.Text = "";
                    LCD4_2.Text = "";
                    LCD4_3.Text = "";
                    bereit = true;
                    txBuf = string.Format("TESTMODUS!\r\0", lsAdr[1]);
                    serialWrite(txBuf);
                }
            }
            #endregion
            #region Standby
            // Returns to modus 4 from any modus below 10 or above 80. An active test mode is left
            // by sending the same toggle text. Run flags are cleared and the choices are listed by
            // lsNo. LS 1 gets INITBRK when any LS is configured. init = 0 lets timer2_Tick resume
            // status polling.
            if (sender.Equals(button10))
            {
                if (modus < 10 || modus > 80)
                {
                    if (testmodus)
                    {
                        txBuf = string.Format("TESTMODUS!\r\0", lsAdr[1]);
                        serialWrite(txBuf);
                        testmodus = false;
                    }

                    rejustage = false;
                    bereit = false;
                    running = 0;
                    modus = 4;
                    btnRunning.Text = "Start freigeben";
                    panelVorschau.Visible = false;
                    if (lsNo == 0)
                    {
                        LCD1.Text = "1. Agility (Simul.)";
                        LCD2.Text = "2. THS (Simulation)";
                        simulation = true;
                    }
                    else if (lsNo == 1)
                    {
                        LCD1.Text = "1. Agility (1 LS)";
                        LCD2.Text = "2. THS (Simulation)";
                    }
                    else if (lsNo == 2)
                    {
                        LCD1.Text = "1. Agility (2 LS)";
                        LCD2.Text = "2. THS";
                    }
                    LCD3.Text = "                    ";
                    LCD4.Text = "                    ";
                    if (lsNo > 0)
                    {
                        txBuf = string.Format("{0:D2}.INITBRK!\r", lsAdr[0]);
                        serialWrite(txBuf);
                    }
                    init = 0;

                    if (!keyReceived)
                        serialWrite("<00><KEY><10>");
                }
            }
            #endregion
            #region Run/Start
            if (sender.Equals(button12))
            {
                // In modus below 10 this key either stops a ready run or, otherwise, saves the
                // last result and prepares the next run; the send region then chooses a command.
                saveResult = true;
                if (modus < 10)
                {
                    #region Start
                    if (bereit && !disqual)
                    {
                        // fromMenu records that no run was in progress. The save branch reads it
                        // to decide whether verweigerungen and fehler are kept.
                        fromMenu = (running == 0);
                        if (!keyReceived)
                        {
                            abbruch = false;
                            // running is set to 1 so that runningStop has a run to end; its own
                            // conditions decide whether the run actually stops.
                            running = 1;
                            runningStop();
                            Thread.Sleep(10);
                            btnRunning.Text = "Start freigeben";
                        }
                    }
                    #endregion
                    #region Eingabe speichern
                    else
                    {
                        // Because modus is forced to 1 here, only the Agility case of the switch
                        // below runs in this branch.
                        modus = 1;

                        if (!cbWhiteDog.Checked)
                        {
                            string xx = dgvTeilnehmer.SelectedRows[0].Cells["laufzeit"].Value.ToString();
                            // Saves only when checkTime passes, laufzeit is not zero in any of its
                            // "0", "0.00" or "0,00" spellings, and lcdLine1 is not blank. A
                            // disqualification saves regardless of these.
                            if ((checkTime() && !xx.Equals("0.00") && !xx.Equals("0") && !xx.Equals("0,00") && !lcdLine1.Equals(" ")) || disqual)
                            {
                                saveTeilnehmerResults();
                            }
                        }

                        if (!keyReceived && !fromMenu)
                        {
                            verweigerungen = 0;
                            fehler = 0;
                        }
                        lsCnt1 = 0;
                        lsCnt2 = 0;
                        hour = 0; min = 0; sec = 0; msec = 0;
                        startSended = false;
                        btnRunning.Text = "Manuell starten";
                        #region vorbereiten
                        switch (modus)
                        {
                            case 1:               //Agility
                                if (lsNo == 0)
                                {
                                    lcdLine0 = "Agility (Simulation)";
                                    simulation = true;
                                }
                                else if (lsNo == 1)
                                    lcdLine0 = "Agility (1 LS)";
                                else if (lsNo == 2)
                                    lcdLine0 = "Agility (2 LS)";
                                break;
                            case 2:               //Hürdensprung
                                switch (lsNo)
                                {
                                    case 0:
                                        lcdLine0 = "THS (Simulation)";
                                        simulation = true;
                                        break;
                                    case 1:
                                        lcdLine0 = "THS (Simulation)";
                                        simulation = true;
                                        break;
                                    case 2:
                                        lcdLine0 = "THS (2 LS)";
                                        break;
                                }
                                break;
                        }
                        showTime();
                        lcdLine3 = "                       ";
                        lcdLine2 = "                       ";
                        bereit = true;
                        fromMenu = false;
                        #endregion
                    }
                    #endregion
                    #region senden
                    if (!keyReceived)
                    {
                        // btnRunning.Text serves as state. After the save branch it reads "Manuell
                        // starten", so the first press with firstRun set sends the start command.
                        // "Manuell stoppen" sends the stop command, and any other text arms the
                        // next run.
                        if (btnRunning.Text.Equals("Manuell starten") && firstRun)
                        {
                            if (manuell)
                                serialPort1.Write("<20 80 04 00000001>\r");
                            serialWrite("<20 00 04 00000001>");
                            firstRun = false;
                        }
                        else if (btnRunning.Text.Equals("Manuell stoppen"))
                        {
                            serialWrite("<20 00 05 00000001>");
                            firstRun = false;
                        }
                        else
                        {
                            getDgvColValue(1);
                            getDgvColValue(2);
                            getDgvColValue(3);
                            if (modus != 1)
                            {
                                serialWrite("<20 00 01 00000000>");
                                Thread.Sleep(150);
                                modus = 1;
                            }
                            // Sends the arming command up to three times, 200 ms apart, until
                            // bereitReceived is set outside this method. While the button reads
                            // "Start freigeben", the loop only counts to three without sending.
                            // bereitReceived is cleared afterwards so the next press waits again.
                            int zzz = 0;
                            do
                            {
                                if (!btnRunning.Text.Equals("Start freigeben"))
                                {
                                    serialWrite("<20 99 03 00000001>");
                                    Thread.Sleep(200);
                                }
                                zzz++;
                            } while (!bereitReceived && zzz < 3);
                            bereitReceived = false;
                        }
                    }
                    #endregion
                    #region Disqualifizieren
                    if (disqual)
                        btnRunning.Text = "Manuell starten";
                    disqual = false;
                    // Puts the current cell on column 4 of the selected row, which keeps that row
                    // selected after the grid edits above.
                    int _posInDgv = dgvTeilnehmer.SelectedRows[0].Index;
                    dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, _posInDgv];
                    #endregion
                }
            }
            #endregion
            keyReceived = false;
        }

        /// <summary>
        /// Runs three independent steps on each tick: show buffered serDebug status text, poll the
        /// LS units, and update the battery gauges.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            #region debug
            if (!serDebug.Equals(""))
            {
                try
                {
                    if (serDebug.Length > 3)
                    { 
                        // Only text shaped "NN.rest", with a two-digit LS address, is shown. With
                        // lsNo 2, lsAdr[1] = 7 and serDebug "07.OK", statusBarL2 becomes "Ziel-LS:
                        // 7 OK". A non-numeric prefix raises FormatException and clears the
                        // buffer. With lsNo 0 the text is dropped without display.
                        if (serDebug[2] == '.')
                        {
                            int ls = Convert.ToInt32(serDebug.Substring(0, 2));
                            if (lsNo == 2)
                            {
                                if (ls == lsAdr[0])
                                    statusBarL1.Text = string.Format("Start-LS: {0} {1}", ls, serDebug.Substring(3));
                                else if (ls == lsAdr[1])
                                    statusBarL2.Text = string.Format("Ziel-LS: {0} {1}", ls, serDebug.Substring(3));
                            }
                            else if (lsNo == 1)
                            {
                                statusBarL1.Text = string.Format("Start/Ziel-LS: {0} {1}", ls, serDebug.Substring(3));
                                statusBarL2.Text = "";
                            }
                            serDebug = "";
                        }
                    }
                    
                }
                catch (System.ComponentModel.Win32Exception xe)
                {
                    xe.ToString();
                }
                catch (FormatException)
                {
                    serDebug = "";
                }
            }
            #endregion
            #region Visible LED
            // Polls only with an LS configured, not ready and init at 0. Each tick resets
            // ls1CntRx, sends STATUS to LS 1 and raises ls1CntTx, which only a loss resets. Once
            // more than three requests have gone out, any tick with ls1CntRx still 0 since the
            // last request switches the LED to image 0.
            if (lsNo > 0 && !bereit && (init == 0))
            {
                if (lsNo > 0)
                {
                    if ((ls1CntTx > 3) && (ls1CntRx == 0))
                    {
                        ls1LED.BackgroundImage = imgList.Images[0];
                        ls1CntTx = 0;
                        serDebug = "LS1 Connection Lost";
                    }
                    else
                    {
                        ls1CntRx = 0;
                        txBuf = string.Format("<{0:D2}><STATUS>\r", lsAdr[0]);
                        serialWrite(txBuf);
                        ls1CntTx++;
                    }
                }
                // LS 2 gets no requests here; its counters are only checked, and reset when it is
                // marked lost.
                if ((lsNo == 2) && (ls2CntTx > 3) && (ls2CntRx == 0))
                {
                    ls2LED.BackgroundImage = imgList.Images[0];
                    ls2CntTx = 0;
                    serDebug = "LS2 Connection Lost";
                }
            }
            #endregion
            #region Akkuladung

            Single ladung = Convert.ToSingle((loadLS2 - 20) * 6);


            // A base value above 630 shows a red panel; one from 431 to 479 shows an orange panel
            // labelled "über USB". Any other value leaves the panel unchanged. The gauge value is
            // capped at 850 and raised to 600 if lower. 712 gives gauge 712 and "7.12V". 450 gives
            // gauge 600 and "über USB 4.50V".
            if (voltageBasis > 630)
            {
                if (voltageBasis > 850)
                    loadBasis = 850;
                else
                    loadBasis = Convert.ToInt32(voltageBasis);

                if (voltageBasis < 600)
                {
                    loadBasis = 600;
                }
 
                pAkkuBasis.BackColor = Color.Red;
                pAkkuBasis.Visible = true;
                akkuBasis.Value = loadBasis;
                lBasis.Text = string.Format("{0:f2}V", (voltageBasis / 100f));
            }
            else if ((voltageBasis > 430) && (voltageBasis < 480))
            {
                if (voltageBasis > 850)
                    loadBasis = 850;
                else
                    loadBasis = Convert.ToInt32(voltageBasis);

                if (voltageBasis < 600)
                {
                    loadBasis = 600;
                }


                pAkkuBasis.Visible = true;
                pAkkuBasis.BackColor = Color.Orange;
                akkuBasis.Value = loadBasis;
                lBasis.Text = string.Format("über USB {0:f2}V", (voltageBasis / 100f));
            }

            // Only indices 0 and 1 drive gauges, and only for readings above 590; lower readings
            // leave the gauge unchanged. The same 600 to 850 clamp applies. A reading of 595 gives
            // gauge 600 and the label "5.95V".
            var spannungen = lsVoltage;
            for (int i = 0; i < lsVoltage.Length; ++i)
            {
                int loadVoltage = spannungen[i];
                Single vv = loadVoltage;
                if (loadVoltage > 590)
                {
                    if (i == 0)
                    {
                        int y = lsVoltage[0];
                        if (y > 850)
                            loadLS1 = 850;
                        else
                            loadLS1 = Convert.ToInt32(y);

                        if (loadLS1 < 600)
                        {
                            loadLS1 = 600;
                        }

                        pAkkuLS1.Visible = true;
                        akkuLS1.Value = loadLS1;
                        lLs1.Text = string.Format("{0:f2}V", (vv / 100f));
                    }
                    else if (i == 1)
                    {
                        var x = lsVoltage[1];

                        if (x > 850)
                            loadLS2 = 850;
                        else
                            loadLS2 = Convert.ToInt32(x);

                        if (loadLS2 < 600)
                        {
                            loadLS2 = 600;
                        }

                        pAkkuLS2.Visible = true;
                        akkuLS2.Value = loadLS2;
                        lLs2.Text = string.Format("{0:f2}V", (vv / 100f));
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Shows the whole time as total seconds plus two-digit hundredths. With hour 1, min 2, sec
        /// 3, msec 45, tHour = (2 + 60) * 60 = 3720 and lcdLine4 reads "3723.45"; msec 5 prints as
        /// "05". The three branches differ only in the label and side effects. Stopped and ready
        /// shows "Laufzeit:" and clears bereit. Stopped and not ready shows "Bereit:" for a zero
        /// time. Running shows "Läuft:" and blanks lcdLine3. txtChanged marks the lines as changed.
        /// </summary>
        public void showTime()
        {
            msec = msec;
            string alt;

            if ((running == 0) && bereit)
            {
                if (hour > 0)
                {
                    int tHour = (min + hour * 60) * 60;
                    lcdLine4 = string.Format("{0:0}.{1:00}", (sec + tHour), msec);
                }
                else
                {
                    int tmp = min * 60;
                    lcdLine4 = string.Format("{0:0}.{1:00}", (sec + tmp), msec);
                }
                lcdLine1 = "Laufzeit:" + "           ";
                bereit = false;
            }
            else
                if ((running == 0) && !bereit)
            {
                if (hour > 0)
                {
                    int tHour = (min + hour * 60) * 60;
                    lcdLine4 = string.Format("{0:0}.{1:00}", (sec + tHour), msec);
                }
                else
                {
                    int tmp = min * 60;
                    lcdLine4 = string.Format("{0:0}.{1:00}", (sec + tmp), msec);
                }
                lcdLine1 = ((lcdLine4.Equals("0,00")) || (lcdLine4.Equals("0.00"))) ? alt = "Bereit:" + "             " : alt = "Laufzeit:" + "           ";
            }
            else
                if (running != 0)
            {
                if (hour > 0)
                {
                    int tHour = (min + hour * 60) * 60;
                    lcdLine4 = string.Format("{0:0}.{1:00}", (sec + tHour), msec);
                }
                else
                {
                    int tmp = min * 60;
                    lcdLine4 = string.Format("{0:0}.{1:00}", (sec + tmp), msec);
                }
                lcdLine1 = "Läuft:" + "              ";
                lcdLine3 = "                    ";
            }
            txtChanged = true;
        }

        /// <summary>
        /// Stops on disqualification, in simulation, in any modus above 1, and in Agility with two
        /// LS. Agility with one LS stops only once at least 3 s or a full minute has passed, or
        /// when the call did not come from a key. Agility with one LS, keyReceived set and 0 min 2
        /// s leaves the run going. The | operators evaluate every term; none has side effects.
        /// </summary>
        private void runningStop()
        {
            if (disqual | 
                (modus == 1 && lsNo == 2) |
                (modus == 1 && lsNo == 1 && (sec >= 3 | min > 0 | !keyReceived)) |
                (simulation) | 
                (modus > 1)
                )

            {
                running = 0;
                abbruch = false;
                lcdLine3 = "                       ";
                txtChanged = true;

                if (modus == 2)
                {
                    // For THS with more than one LS 1 count and fewer than two LS 2 counts, the
                    // running time is shown unchanged. Otherwise the time comes from the lap
                    // arrays at the last count (lsCnt1 in simulation, lsCnt2 otherwise); lsCnt2 =
                    // 3 reads index 2. The chosen count must be at least 1.
                    if ((lsCnt1 > 1) && (lsCnt2 < 2))
                    {
                        showTime();
                    }
                    else
                    {
                        if (simulation)
                        {
                            msec = msec_array[lsCnt1 - 1];
                            sec = sec_array[lsCnt1 - 1];
                            min = min_array[lsCnt1 - 1];
                        }
                        else
                        {
                            msec = msec_array[lsCnt2 - 1];
                            sec = sec_array[lsCnt2 - 1];
                            min = min_array[lsCnt2 - 1];
                        }
                        showTime();
                    }
                }

                if (modus == 1)
                    showTime(); 

                // With cbWhiteDog checked, nothing is written to the grid. A disqualification
                // zeroes fehler, verweigerung, laufzeit and msec and sets disq to "X". Otherwise
                // laufzeit gets total seconds plus hundredths: min 1, sec 5, msec 37 gives 65.37.
                if (!cbWhiteDog.Checked)
                {
                    getDisziplinText();
                    if (disqual)
                    {
                        dgvTeilnehmer.SelectedRows[0].Cells["fehler"].Value = 0;
                        dgvTeilnehmer.SelectedRows[0].Cells["verweigerung"].Value = 0;
                        dgvTeilnehmer.SelectedRows[0].Cells["laufzeit"].Value = 0.0;
                        dgvTeilnehmer.SelectedRows[0].Cells["msec"].Value = 0.0;
                        dgvTeilnehmer.SelectedRows[0].Cells["disq"].Value = "X";
                    }
                    else
                    {
                        dgvTeilnehmerBeginEdit();

                        int xx = min * 60;
                        dgvTeilnehmer.SelectedRows[0].Cells["laufzeit"].Value =
                            (float)(sec + xx) + msec / 100f;
                        dgvTeilnehmer.SelectedRows[0].Cells["disq"].Value = "";
                        dgvTeilnehmer.RefreshEdit();   // Mono traegt den Wert sonst nicht ins offene Eingabefeld, EndEdit schriebe 0 zurueck

                    }
                }

                // The non-short-circuit & still evaluates IsOpen, and a closed port sends the
                // disqualified case to the else branch. In manuell mode the time goes out in
                // hundredths: min 1, sec 5, msec 37 gives 6537 and "<20 80 05 00006537>\r". The
                // serialWrite after it sends nothing while manuell is set.
                if (serialPort1.IsOpen & disqual)
                {
                    serialPort1.Write("<20 00 08 00000000>\r");
                    Thread.Sleep(10);
                    serialPort1.Write("<20 80 25 " + string.Format("{0,8:D8}", 1) + ">\r");
                }
                else
                    if (!received)
                {
                    if (manuell)
                    {
                        if (serialPort1.IsOpen)
                        {
                            int xx = min * 60;
                            int tmp = (sec + xx) * 100;
                            serialPort1.Write(string.Format("<20 80 05 {0,8:D8}>\r", msec + tmp));
                        }
                    }
                    serialWrite("<20 00 05 00000001>");
                }
                setBtnRunningText("Start freigeben");

                // With barcode scanning active, the start order is checked against the scans after
                // every finished run.
                if (barcodeActive)
                    checkBarcodes(null);
            }
        }
        #region scan
        /// <summary>
        /// Works only while panelErgebnisse is visible. dtScan holds scanned start numbers in scan
        /// order, and row i of dtScan is compared with grid row i. posInRun is the current grid
        /// row.
        /// </summary>
        private void checkBarcodes(Object sender)
        {
            if (panelErgebnisse.Visible)
            {
                posInRun = dgvTeilnehmer.CurrentCell.RowIndex;
                if (panelErgebnisse.Visible)
                { 
                    if (cbAutoScan.Checked)
                    {
                        gbStartRf.Visible = false;
                        panelInfo.BackColor = Color.WhiteSmoke;
                    }
                    else {
                        gbStartRf.Visible = true;
                        panelInfo.BackColor = Color.Chartreuse;
                    }
                }
                // Start is blocked while fewer scans exist than the current position needs. With
                // posInRun 4, three scanned rows disable btnStartRf and btnRunning, while four
                // enable them.
                if (dtScan.Rows.Count == 0 || (dtScan.Rows.Count < posInRun))
                {
                    panelNewScann.Visible = true;
                    btnStartRf.Enabled = false;
                    btnRunning.Enabled = false;
                }
                else
                {
                    panelNewScann.Visible = false;
                    btnStartRf.Enabled = true;
                    btnRunning.Enabled = true;
                }

                // On the first call with nothing scanned, every row up to and including the
                // current one is copied into dtScan as already scanned, with startpos 1, 2, and so
                // on, and coloured. The last five are shown in lsc1 to lsc5, oldest first: seven
                // rows give Start 2 and rows 2 to 6. The message box appears even when the current
                // row is 0 and nothing was copied.
                if (dtScan.Rows.Count == 0)
                {
                    if (dgvTeilnehmer.CurrentCell.RowIndex > 0)
                    {
                        for (int i = 0; i <= dgvTeilnehmer.CurrentCell.RowIndex; i++)
                        {
                            string swp = dgvTeilnehmer.Rows[i].Cells["StartNr"].Value.ToString();
                            DataRow row = dtScan.NewRow();
                            row["startpos"] = (dtScan.Rows.Count + 1).ToString();
                            row["startno"] = swp;
                            dtScan.Rows.Add(row);
                            dgvTeilnehmer.Rows[i].DefaultCellStyle.BackColor = Color.Chartreuse;
                        }

                        int b = dtScan.Rows.Count;
                        int Start;
                        if (b < 5)
                            Start = 0;
                        else
                            Start = b - 5;
                        if (Start < b)
                        {
                            int i = 0;
                            do
                            {
                                DataRow dr = dtScan.Rows[Start + i];
                                if (i == 0)
                                    lsc1.Text = dr["startno"].ToString();
                                if (i == 1)
                                    lsc2.Text = dr["startno"].ToString();
                                if (i == 2)
                                    lsc3.Text = dr["startno"].ToString();
                                if (i == 3)
                                    lsc4.Text = dr["startno"].ToString();
                                if (i == 4)
                                    lsc5.Text = dr["startno"].ToString();
                                i++;
                            } while ((Start + i) < b);
                        }
                    }
                    MessageBox.Show("Der Barcode Scanner wurde aktiviert, jedoch noch keine weiteren Starter gescannt.\r\nBitte scannen Sie jetzt die nächsten Starter ein.");
                    btnRunning.Enabled = false;
                }

                // Reorders once scans cover the current position, but only with auto-scan on or
                // when called from cbAutoScan. Where a scan differs from grid row i, rows from i
                // on get startpos j + 2 in the grid and database until the scanned number is
                // found; that row gets startpos i + 1. Suppose scan i = 3 is 17 and grid rows 3
                // and 4 hold 12 and 17. Row 3 gets 5 and row 4 gets 4, so the sort puts 17 at
                // index 3.
                if (dtScan.Rows.Count > 0 && (dtScan.Rows.Count + 1) > posInRun)
                {
                    if (cbAutoScan.Checked || (sender != null && sender.Equals(cbAutoScan)))
                    {
                        for (int i = posInRun; i < dtScan.Rows.Count; i++)
                        {
                            DataGridViewRow dgvRow = dgvTeilnehmer.Rows[i];
                            int startNummer = Convert.ToInt32(dtScan.Rows[i]["startno"].ToString());

                            if (startNummer != Convert.ToInt32(dgvRow.Cells["StartNr"].Value.ToString()))
                            {
                                int j = i;
                                if (i < dgvTeilnehmer.Rows.Count)
                                {
                                    bool found = false;
                                    do
                                    {
                                        if (dgvTeilnehmer.Rows[j].Cells["startnr"].Value.ToString().Equals(startNummer.ToString()))
                                        {
                                            found = true;
                                            break;
                                        }
                                        int _sp = j + 2;
                                        dgvTeilnehmer.Rows[j].Cells["startpos"].Value = _sp.ToString();
                                        TeilnehmerDisplay _celt = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbCon, Convert.ToInt32(dgvTeilnehmer.Rows[j].Cells["startnr"].Value.ToString()), turnierId);
                                        _celt.getStartPosAttr().setValue(j + 2);
                                        _celt.syncMitDB(dbCon);
                                        j++;
                                    } while (j < dgvTeilnehmer.Rows.Count);

                                    if (found)
                                    {
                                        int swp = i + 1;
                                        dgvTeilnehmer.Rows[j].Cells["startpos"].Value = swp.ToString();
                                        TeilnehmerDisplay _td = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbCon, startNummer, turnierId);
                                        _td.getStartPosAttr().setValue(i + 1);
                                        _td.syncMitDB(dbCon);
                                    }
                                }
                                dgvTeilnehmer.Sort(dgvTeilnehmer.Columns["startpos"], System.ComponentModel.ListSortDirection.Ascending);
                            }
                        }

                        // Marks every scanned position in the grid as already covered.
                        for (int i = 0; i < dtScan.Rows.Count; i++)
                        {
                            dgvTeilnehmer.Rows[i].DefaultCellStyle.BackColor = Color.Chartreuse;
                        }

                        panelInfo.BackColor = Color.WhiteSmoke;
                        gbStartRf.Visible = false;

                        gbStartRf.Visible = false;
                        btnStartRf.Enabled = false;
                        btnRunning.Enabled = true;
                    }
                }
                else
                {
                    if (dtScan.Rows.Count == 0)
                    {
                        gbStartRf.Visible = true;
                        btnStartRf.Enabled = false;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Keyboard shortcuts for the grid, active only with a selected row and the grid enabled.
        /// 'd' runs btnDis_Click and then moves to the next row, staying on the last row at the
        /// end. 'f' or 'F' calls btnFehler_Click with the plus or minus button, and 'v' or 'V' does
        /// the same for btnVerweigerungen_Click. Space calls btnRunning_MouseDown. Setting Handled
        /// keeps these characters out of the grid's editing.
        /// </summary>
        private void FormWettkampf_KeyPress(object sender, KeyPressEventArgs e)
        {
            int col, row;

            // Without a current cell, column 6 and row 0 are used. colName is taken from that
            // column.
            if (dgvTeilnehmer.CurrentCell != null)
                col = dgvTeilnehmer.CurrentCell.ColumnIndex;
            else
                col = 6;
            if (dgvTeilnehmer.CurrentCell != null)
                row = dgvTeilnehmer.CurrentCell.RowIndex;
            else
                row = 0;
            colName = dgvTeilnehmer.Columns[col].Name;
            int nextRow;
            if (dgvTeilnehmer.SelectedRows.Count > 0)
            {
                if ((e.KeyChar == 'd') && dgvTeilnehmer.Enabled)
                {
                    keyIn = true;
                    dgvTeilnehmer.CurrentCell = dgvTeilnehmer[10, row];
                    btnDis.Focus();

                    btnDis_Click(btnDis, null);
                    nextRow = (row < dgvTeilnehmer.Rows.Count - 1) ? nextRow = row + 1 : nextRow = row;
                    dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, nextRow];
                }
                else
                {
                    if ((e.KeyChar == 'f') && dgvTeilnehmer.Enabled)
                    {
                        e.Handled = true;
                        btnFehler_Click(btnFehlerPlus, null);
                    }
                    if ((e.KeyChar == 'F') && dgvTeilnehmer.Enabled)
                    {
                        e.Handled = true;
                        btnFehler_Click(btnFehlerMinus, null);
                    }
                    if ((e.KeyChar == 'v') && dgvTeilnehmer.Enabled)
                    {
                        e.Handled = true;
                        btnVerweigerungen_Click(btnVerwPlus, null);
                    }
                    if ((e.KeyChar == 'V') && dgvTeilnehmer.Enabled)
                    {
                        e.Handled = true;
                        btnVerweigerungen_Click(btnVerwMinus, null);
                    }
                    if ((e.KeyChar == ' ') && dgvTeilnehmer.Enabled )
                    {
                        e.Handled = true;
                        btnRunning_MouseDown(null, null);
                    }
                    // After any other key the current cell returns to column 4 of the same row.
                    dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, row];
                }
            }
        }

    }
}
