/*
 * Holds the competition window's state and a few of its actions. Most fields are static, so every
 * instance of the form and any other code reading them share one copy: receive and transmit
 * buffers, display lines, timing values, battery readings and status flags. The constructor builds
 * the controls, clears the string buffers and creates the two-slot arrays for the light barriers
 * and transmitters. ergebnisSichern writes a result into the working database and then copies that
 * database into the file, so both connections must be set before it is called. sendLiveStart sends
 * the selected participant as one UDP datagram, and lhi closes the serial port and releases the
 * designer components.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

using AgilityDbBib;
using DBFramework;

namespace CydeFen
{
    public partial class FormWettkampf : Form
    {
        public static int agility, alleKlassen, alleDsz;
        public static string version;
        public static string canivaUpUri;

        public static string DBPath;
        public static string ReportPath;
        public static string BackupPath;
        public static string ExportPath;

        public static int turnierId;

        public static bool chgDszClass; // Inhalt der gbDsz wurde geaendert
        public static bool dataSaved, paramsChanged, dataDeleted;
        public static bool wkActive;    // Teilnehmer laeuft gerade
        public static bool mixedDsz;    // Laeufe verschiedener Disziplinen liegen im Speicher
        public static bool keyIn;       // wenn mit outl_data instanzieret wird

        public static bool dgvActive;   // Runnerdaten werden aus der Datenbank geholt
        public static bool syncFlag;    // check ob zdb und tdb synchron sind

        /// <summary>
        /// The last result passed to ergebnisSichern; the constructor sets it to null, so it stays
        /// null until the first save.
        /// </summary>
        public Results savedResult;
        public DataView dvResult;
        public DataView dvRanking;
        public DataView dvRank;
        public BindingSource bs;

        /// <summary>
        /// Static initialisers copy these four values from Display once, when this type is first
        /// used; later changes to the Display fields do not reach these copies.
        /// </summary>
        public static string VID = Display.VID, PID = Display.PID, VID1 = Display.VID1, PID1 = Display.PID1; // Kennungen der USB-Seriell-Wandler der Basisstation
        public static string rxBt, rxBufBt, rxBuf, txBuf;
        public static string lcdLine0, lcdLine1, lcdLine2, lcdLine3, lcdLine3_1, lcdLine3_2, lcdLine3_3, lcdLine4, serDebug;
        public static string wertBuf, startNrChanged, lastHistorieLine, objText, colName, timeCellEdit, report, bufReport, capImportName, exportFileName;

        public static string laenge, stdZeit, maxZeit, multiply, maxBuf, stdBuf, laengeBuf, lrBuf;
        public static string zdbPath;

        public static DateTime startTime, stopTime;
        public static ValueType date;
        public static string datum;

        public static int autoTime; // Offset auf dt Echtzeit
        public static int veranstalterId;
        public static int ls1CntRx, ls2CntRx, ls1CntTx, ls2CntTx, basisLowCnt, ls1LowCnt, ls2LowCnt, init, running, modus, turnierArtId;
        public static int hour, min, sec, msec, msecCnt, searchCnt, channel, lsNo, lsId1, lsId2, lsCnt1, lsCnt2, lsAdrHighest, loadBasis, loadLS1, loadLS2;
        public static int lfdNo, startNo, verweigerungen, fehler, rowIndex, failuresA3, timeA3, posInRun, cbCnt, autoCnt, bestBuf;
        public static float voltage, voltageBasis, voltageLs1, voltageLs2;
        public static uint vBuf;
        public static float inch, maxFaktor, defaultFaktor, defaultMSec;
        public static bool saveResult, automatik, basisBereit, fromMenu, initialised, keyReceived, bereitReceived, received, powerOn, txtChanged, simulation, bereit, manuell, abbruch;
        public static bool testmodus, rejustage, basisLow, ls1Low, ls2Low, basisEmpty, ls1Empty, ls2Empty, disqual, portFound, autoLoad, load, panVis, cellAsTextBox, showFolderDlg;
        public static bool capImport, firstRun;

        public static bool barcodeActive;   // code-leser ist am COMx angeschlossen
        public static bool scanned;         // code wurde im datagrid gescannt

        public static bool noIntRec;        // bei Teilnehmerwechsel soll kein zweiter intermediate-Datensatz produziert werden
        public static bool startSended;     // bei skipA3 soll Start vor dem Limit gesendet werden

        public object quelle;
        public string[] zubSerNo, lsSerNo, fields;
        /// <summary>
        /// The constructor creates each of these with exactly two elements, so only indices 0 and 1
        /// are valid.
        /// </summary>
        public bool[] zubLow, zubEmpty, lsLow, lsEmpty;
        /// <summary>
        /// zubVoltage, zubAdr, lsVoltage and lsAdr get two elements in the constructor; msec_array,
        /// sec_array, min_array and colWidth are not created here.
        /// </summary>
        public int[] zubVoltage, zubAdr, lsVoltage, lsAdr, msec_array, sec_array, min_array, colWidth;
        public string[] headerTitles, headerNames;
        /// <summary>
        /// In ergebnisSichern, dbConA is both the target of the result sync and the source of the
        /// backup, and dbConAF is the backup target.
        /// </summary>
        public DBConnect dbCon, dbConA, dbConF, dbConAF;
        /// <summary>
        /// Static like most of the form's state, so every instance reads and writes the same two
        /// values.
        /// </summary>
        static public DateTime now, today;
        public ArrayList portNames;
        public DataTable dtScan;

        public System.Windows.Forms.Label lTurniertag;
        public System.Windows.Forms.Label lLeistungsrichter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox cbLeistungsrichter;
        private System.Windows.Forms.ComboBox cbTurniertag;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Label LCD4_3;
        private System.Windows.Forms.Label label68;
        private GroupBox gbStartRf;
        private Label lsc5;
        private Label lsc4;
        private Label lsc3;
        private Label lsc2;
        private Label lsc1;
        private Label label4;
        private Panel panelNewScann;
        private Label label7;
        private Button btnStartRf;
        private CheckBox cbAutoScan;
        private RichTextBox richTextBox3;
        private GroupBox groupBox4;
        private RadioButton rbModusTeam;
        private RadioButton rbModusParcours;
        private GroupBox gbMitFaktor;
        private Label label5;
        public TextBox tbMinMsec;
        private Label lMultiplikator;
        public TextBox tbFaktor;
        private Label label8;
        private GroupBox groupBox5;
        private Label label9;
        private Label lReadyTeilnehmer1;
        private Label lReadyTeilnehmer2;
        private Label lReadyTeilnehmer3;
        private Label lNextTeilnehmer;
        private Label label10;
        private GroupBox groupBox6;
        private Panel pFixedFaktor;
        public TextBox tbLaenge;
        private Label label14;
        private Label label15;
        public TextBox tbMaxZeit;
        public TextBox tbStdZeit;
        private Label label16;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label lNewStdZeit;
        private TextBox tbMaxFaktor;
        private Label label11;
        private Label label12;
        public TextBox tbMSec;
        private Label label13;
        private Label lFixedFaktor;
        private Label label3;
        private ProgressBar pgBarWait;
        private Label label20;
        private Label label6;
        private ComboBox cbSort;
        private Panel pWhiteDog;
        private Panel panelWkLoadDB;
        private CheckBox cbWkAutomatik;
        private NumericUpDown numWkAutoCnt;
        private Label label22;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem tsMiFunkeinstellungen;
        private ToolStripMenuItem tsMiKanal;
        private ToolStripMenuItem tsMiKanal0;
        private ToolStripMenuItem tsMiKanal1;
        private ToolStripMenuItem tsMiKanal2;
        private ToolStripMenuItem tsMiKanal3;
        private ToolStripMenuItem tsMiKanal4;
        private ToolStripMenuItem tsMiKanal6;
        private ToolStripMenuItem tsMiKanal5;
        private ToolStripMenuItem tsMiKanal7;
        private ToolStripMenuItem tsMiKanal8;
        private ToolStripMenuItem tsMiPower;
        private ToolStripMenuItem tsMiPower1;
        private ToolStripMenuItem tsMiPower2;
        private ToolStripMenuItem tsMiPower3;
        private ToolStripMenuItem tsMiPower4;
        private Label lChannel;
        private Label label23;
        public CheckBox cbLiveStreaming;
        private Label lLsAdr0;
        private Label lLsAdr1;
        private Label label26;
        private Label label25;
        private Button btnChgStartZiel;
        private ToolStripMenuItem tsMiKanal9;
        public CheckBox cbAllParcours;
        private ToolStripMenuItem tsmiSteuerung;
        private ToolStripMenuItem tsmiSteuerungOn;
        private ToolStripMenuItem tsmiSteuerungOff;
        public DataGridView dgvRanking;
        private ToolStripMenuItem ansichtToolStripMenuItem;
        private ToolStripMenuItem countdownToolStripMenuItem;
        private Button btnRankingHide;
        private ToolStripButton navBarWkMovePreviousItem;
        private ToolStripButton navBarWkMoveNextItem;
        private Panel panelTime;
        private Label LCD5_1;
        private Label LCD5_2;
        private ToolStripButton tsBtnWkSave;
        private ToolStripLabel toolStripLabel1;
        public ProgressBar pgBarWk;
        private FolderBrowserDialog folderBrowserDlg;
        public Button btnResyncZDB1;
        public ToolStripButton btnResyncZDB;
        private Panel pWarning;
        private Label label27;
        private Label label24;
        private ToolStripButton tsBtnDelete;
        private Label label21;
        private ImageList imgList;
        private Panel pGifAnimation;
        /// <summary>
        /// Public, so code outside the form can use the port; lhi closes it if it is open.
        /// </summary>
        public SerialPort serialPort1;
        private SerialPort serialPort2;
        private Panel panelWk;
        private Panel panelDisplayHg;
        private Panel panelNotConnected;
        private Button btnConnect;
        private RichTextBox richTextBox1;
        private Label label46;
        private Label label47;
        private Panel scnLED;
        private Panel panelDisplay;
        private Label LCD2;
        private Button btnCloseDisplay;
        private Panel panelVorschau;
        private Label label69;
        private Label label70;
        private Label LCD4_1;
        private Label LCD4_2;
        private Label LCD1;
        private Label LCD3;
        private Label LCD4;
        private Panel panelInfo;
        private Label lBasis;
        private Label label93;
        private Label lLs2;
        private Label lLs1;
        private Label label94;
        private Panel ls1LED;
        private Panel ls2LED;
        private Panel pAkkuLS2;
        private Label label95;
        private Panel pAkkuBasis;
        private ProgressBar akkuLS2;
        private Panel pAkkuLS1;
        private Label label96;
        private Label label97;
        private ProgressBar akkuLS1;
        private ProgressBar akkuBasis;
        private Panel pKeyboard;
        private Panel panelKeyboard;
        private Button button12;
        private Button button11;
        private Button button10;
        private Button button9;
        private Button button8;
        private Button button7;
        private Button button6;
        private Button button5;
        private Button button4;
        private Button button3;
        private Button button2;
        private Button button1;
        private Panel panelErgebnisse;
        private GroupBox groupBox9;
        private CheckBox cbWhiteDog;
        private Label label40;
        public BindingNavigator navBarWkListe;
        private ToolStripButton navBarWkPosFirst;
        private ToolStripTextBox navBarWkPositionItem;
        private ToolStripButton navBarWkPosLast;
        private ToolStripButton tsBtnPrt;
        private ToolStripButton tsBtnExcel;
        public ComboBox cbDisziplin;
        public ComboBox cbGruppe;
        public Button btnRunning;
        private Label label44;
        private Label label45;
        private GroupBox gbDis;
        private Button btnDis;
        private GroupBox gbFehlerVerw;
        private Button btnVerwMinus;
        private Button btnFehlerMinus;
        private Button btnFehlerPlus;
        private Button btnVerwPlus;
        private GroupBox gbTeilnehmerliste;
        public DataGridView dgvTeilnehmer;
        public StatusStrip statusBar;
        public ToolStripStatusLabel statusBarL1;
        public ToolStripStatusLabel statusBarL2;
        public ToolStripStatusLabel statusBarL3;
        public ToolStripStatusLabel toolStripStatusLabel4;
        /// <summary>
        /// Designer container; lhi disposes it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Konstruktor, initialisiert Wettkampf
        /// </summary>
        public FormWettkampf(bool monitor)
        {
            // Must run before anything else here, because it creates the controls and components
            // the other methods work with.
            InitializeComponent();
            savedResult = null;
            quelle = null;

            // These buffers are static, so creating another form also clears them for any instance
            // that already exists. Starting at an empty string means later appends do not begin
            // from null.
            rxBuf = ""; serDebug = ""; wertBuf = ""; txBuf = "";
            lrBuf = ""; laengeBuf = ""; stdBuf = ""; maxBuf = "";
            lcdLine0 = ""; lcdLine1 = ""; lcdLine2 = ""; lcdLine3 = ""; lcdLine3_1 = ""; lcdLine3_2 = ""; lcdLine3_3 = ""; lcdLine4 = "";
            portFound = false;      // serialPort1 ist neu und noch zu
            // Two slots per device group: index 0 for the start barrier and index 1 for the finish
            // barrier.
            lsAdr = new int[2];     // [0] Start-LS, [1] Ziel-LS
            lsVoltage = new int[2]; lsLow = new bool[2]; lsEmpty = new bool[2]; lsSerNo = new string[2];
            zubAdr = new int[2];    // Sender
            zubVoltage = new int[2]; zubLow = new bool[2]; zubEmpty = new bool[2]; zubSerNo = new string[2];
        }

        // Ergebnis speichern, auch in die Arbeitskopie und die Datei: die Kopie wird bei jeder Parcours-/Klassenaenderung
        // ganz in die Datei geschrieben und truege sonst die Ergebnisse des Laufs dort wieder aus
        private void ergebnisSichern(Results ergebnis)
        {
            // The result must reach the working copy first, because the next line copies that
            // copy's content into the file; in the other order the file would miss this run.
            ergebnis.syncMitDB(dbConA);
            // Copies the schema "main" of dbConA into "main" of dbConAF and passes -1, null and 0
            // as the remaining arguments.
            DBConnect.BackupDatabase(dbConA, dbConAF, "main", "main", -1, null, 0);
            // Remembers the stored result and sets the shared saved flag, so other code can see
            // that the current run has been written.
            savedResult = ergebnis;
            dataSaved = true;
        }

        // Live-Meldung zum Start des Teams an UDP_Client (Port 62756). Zieladresse: Registry-Wert "Live-Host"
        // unter HKEY_USERS\.DEFAULT\Software\TT-Agility, ohne Eintrag dieser Rechner.
        private void sendLiveStart()
        {
            // Fallback target used when the registry key or its value is missing or empty.
            string host = "localhost";
            // OpenSubKey returns null when the key does not exist, and a using block accepts null,
            // so a missing key is not an error here. The key is opened read-only.
            using (RegistryKey ttKey = Registry.Users.OpenSubKey(".DEFAULT\\Software\\TT-Agility"))
            {
                // The as cast yields null when the value is missing or is not a string, for
                // example a DWORD; in both cases the host stays "localhost".
                string liveHost = (ttKey != null) ? ttKey.GetValue("Live-Host") as string : null;
                if (!string.IsNullOrEmpty(liveHost))
                    host = liveHost;
            }
            // Without a selected row nothing is sent and the method returns silently.
            if (dgvTeilnehmer.SelectedRows.Count > 0)
            {
                DataGridViewRow row = dgvTeilnehmer.SelectedRows[0];
                // Keeps only the first line of a two-line cell: "Name\r\nClub" becomes "Name". A
                // value without CRLF does not match and is kept unchanged. The same pattern is
                // applied to the dog name.
                string hf = Regex.Replace(row.Cells["hfname"].Value.ToString(), "([^\r\n]+)\r\n.*$", "$1");
                string hund = Regex.Replace(row.Cells["hundname"].Value.ToString(), "([^\r\n]+)\r\n.*$", "$1");
                // With start number 12, discipline "A1" and group "Large", this gives "Start 12
                // <handler> / <dog> (A1 Large)"; the start number is formatted straight from the
                // cell's object.
                string text = string.Format("Start {0} {1} / {2} ({3} {4})", row.Cells["startnr"].Value, hf, hund, cbDisziplin.Text, cbGruppe.Text);
                // ASCII encoding replaces every character outside 0–127, such as umlauts, with
                // '?', so the receiver gets those letters as question marks.
                byte[] data = Encoding.ASCII.GetBytes(text);
                try
                {
                    // A new socket is created for each message and released right after sending,
                    // so no socket stays open between starts.
                    using (UdpClient udp = new UdpClient())
                    {
                        // Sends one datagram to port 62756. UDP gives no confirmation, so a
                        // missing or closed listener does not produce an error here.
                        udp.Send(data, data.Length, host, 62756);
                    }
                }
                catch (SocketException ex)
                {
                    statusBarL2.Text = "Live-Meldung: " + ex.Message;
                }
            }
        }

        /// <summary>
        /// Shutdown step: closes the serial port if it is open, then disposes the designer
        /// components.
        /// </summary>
        private void lhi()
        {
            try
            {
                // Closing only an open port avoids a second close. Any exception is caught, so a
                // failing USB adapter does not stop the cleanup below.
                if (serialPort1.IsOpen)
                {
                    serialPort1.Close();
                }
            }
            catch (Exception e2)
            {
                // Shows the full exception text, including the stack trace, in a message box; the
                // method then goes on to dispose the components.
                MessageBox.Show("Probleme mit der USB-Schnittstelle:\r\n" + e2.ToString());
            }


            // components is only non-null when the designer created non-control components such as
            // the timers or the image list.
            if (components != null)
            {
                components.Dispose();
            }
        }
    }
}
