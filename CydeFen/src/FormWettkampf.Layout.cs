/*
 * Builds the competition window in code: creates every control, places them with lay, wires their
 * events to the form's handlers, sets up timers, the serial port and LED images, and finally hands
 * serialPort1 to SerialPortPoll.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace CydeFen
{
    // Oberflaeche des Wettkampf-Fensters (Anlage): links Disziplin/Klasse, Parcours-Parameter und Starterliste,
    // rechts die Anzeige der Basisstation, Akkus/Lichtschranken, Tastatur der Basis, Zeitnahme und Rangliste.
    public partial class FormWettkampf : Form
    {
        /// <summary>
        /// Sets a control's text, position and size in one call; empty text is passed where a
        /// control shows none.
        /// </summary>
        private static void lay(Control c, string text, int x, int y, int w, int h)
        {
            c.Text = text;
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            Font lcdFont = new Font(FontFamily.GenericMonospace, 12f, FontStyle.Bold);
            Color lcdBack = Color.FromArgb(24, 48, 24);
            Color lcdFore = Color.GreenYellow;

            this.menuStrip1 = new MenuStrip();
            this.tsMiFunkeinstellungen = new ToolStripMenuItem();
            this.tsMiKanal = new ToolStripMenuItem();
            this.tsMiKanal0 = new ToolStripMenuItem();
            this.tsMiKanal1 = new ToolStripMenuItem();
            this.tsMiKanal2 = new ToolStripMenuItem();
            this.tsMiKanal3 = new ToolStripMenuItem();
            this.tsMiKanal4 = new ToolStripMenuItem();
            this.tsMiKanal5 = new ToolStripMenuItem();
            this.tsMiKanal6 = new ToolStripMenuItem();
            this.tsMiKanal7 = new ToolStripMenuItem();
            this.tsMiKanal8 = new ToolStripMenuItem();
            this.tsMiKanal9 = new ToolStripMenuItem();
            this.tsMiPower = new ToolStripMenuItem();
            this.tsMiPower1 = new ToolStripMenuItem();
            this.tsMiPower2 = new ToolStripMenuItem();
            this.tsMiPower3 = new ToolStripMenuItem();
            this.tsMiPower4 = new ToolStripMenuItem();
            this.tsmiSteuerung = new ToolStripMenuItem();
            this.tsmiSteuerungOn = new ToolStripMenuItem();
            this.tsmiSteuerungOff = new ToolStripMenuItem();
            this.ansichtToolStripMenuItem = new ToolStripMenuItem();
            this.countdownToolStripMenuItem = new ToolStripMenuItem();
            this.statusBar = new StatusStrip();
            this.statusBarL1 = new ToolStripStatusLabel();
            this.statusBarL2 = new ToolStripStatusLabel();
            this.statusBarL3 = new ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new ToolStripStatusLabel();
            this.panelWkLoadDB = new Panel();
            this.label6 = new Label();
            this.pgBarWait = new ProgressBar();
            this.pGifAnimation = new Panel();
            this.panelWk = new Panel();
            this.label1 = new Label();
            this.cbDisziplin = new ComboBox();
            this.label2 = new Label();
            this.cbGruppe = new ComboBox();
            this.label3 = new Label();
            this.cbTurniertag = new ComboBox();
            this.lTurniertag = new Label();
            this.label20 = new Label();
            this.cbSort = new ComboBox();
            this.cbAllParcours = new CheckBox();
            this.cbLiveStreaming = new CheckBox();
            this.groupBox6 = new GroupBox();
            this.label13 = new Label();
            this.cbLeistungsrichter = new ComboBox();
            this.lLeistungsrichter = new Label();
            this.label14 = new Label();
            this.tbLaenge = new TextBox();
            this.label15 = new Label();
            this.tbStdZeit = new TextBox();
            this.label16 = new Label();
            this.tbMaxZeit = new TextBox();
            this.label17 = new Label();
            this.tbMSec = new TextBox();
            this.label18 = new Label();
            this.tbMaxFaktor = new TextBox();
            this.pFixedFaktor = new Panel();
            this.label12 = new Label();
            this.lFixedFaktor = new Label();
            this.label19 = new Label();
            this.lNewStdZeit = new Label();
            this.gbMitFaktor = new GroupBox();
            this.label5 = new Label();
            this.tbFaktor = new TextBox();
            this.lMultiplikator = new Label();
            this.label8 = new Label();
            this.tbMinMsec = new TextBox();
            this.groupBox4 = new GroupBox();
            this.rbModusParcours = new RadioButton();
            this.rbModusTeam = new RadioButton();
            this.label11 = new Label();
            this.gbTeilnehmerliste = new GroupBox();
            this.navBarWkListe = new BindingNavigator(false);
            this.navBarWkPosFirst = new ToolStripButton();
            this.navBarWkMovePreviousItem = new ToolStripButton();
            this.navBarWkPositionItem = new ToolStripTextBox();
            this.toolStripLabel1 = new ToolStripLabel();
            this.navBarWkMoveNextItem = new ToolStripButton();
            this.navBarWkPosLast = new ToolStripButton();
            this.tsBtnWkSave = new ToolStripButton();
            this.tsBtnDelete = new ToolStripButton();
            this.btnResyncZDB = new ToolStripButton();
            this.tsBtnPrt = new ToolStripButton();
            this.tsBtnExcel = new ToolStripButton();
            this.dgvTeilnehmer = new DataGridView();
            this.pWarning = new Panel();
            this.label27 = new Label();
            this.label24 = new Label();
            this.pgBarWk = new ProgressBar();
            this.btnResyncZDB1 = new Button();
            this.gbStartRf = new GroupBox();
            this.label4 = new Label();
            this.lsc1 = new Label();
            this.lsc2 = new Label();
            this.lsc3 = new Label();
            this.lsc4 = new Label();
            this.lsc5 = new Label();
            this.panelNewScann = new Panel();
            this.label7 = new Label();
            this.btnStartRf = new Button();
            this.cbAutoScan = new CheckBox();
            this.richTextBox3 = new RichTextBox();
            this.panelDisplayHg = new Panel();
            this.panelDisplay = new Panel();
            this.LCD1 = new Label();
            this.LCD2 = new Label();
            this.LCD3 = new Label();
            this.LCD4 = new Label();
            this.panelTime = new Panel();
            this.LCD5_1 = new Label();
            this.LCD5_2 = new Label();
            this.panelVorschau = new Panel();
            this.label69 = new Label();
            this.LCD4_1 = new Label();
            this.label70 = new Label();
            this.LCD4_2 = new Label();
            this.label68 = new Label();
            this.LCD4_3 = new Label();
            this.btnCloseDisplay = new Button();
            this.panelInfo = new Panel();
            this.label97 = new Label();
            this.label25 = new Label();
            this.label26 = new Label();
            this.label96 = new Label();
            this.label93 = new Label();
            this.pAkkuBasis = new Panel();
            this.akkuBasis = new ProgressBar();
            this.lBasis = new Label();
            this.label94 = new Label();
            this.ls1LED = new Panel();
            this.lLsAdr0 = new Label();
            this.pAkkuLS1 = new Panel();
            this.akkuLS1 = new ProgressBar();
            this.lLs1 = new Label();
            this.label95 = new Label();
            this.ls2LED = new Panel();
            this.lLsAdr1 = new Label();
            this.pAkkuLS2 = new Panel();
            this.akkuLS2 = new ProgressBar();
            this.lLs2 = new Label();
            this.label23 = new Label();
            this.lChannel = new Label();
            this.btnChgStartZiel = new Button();
            this.scnLED = new Panel();
            this.panelNotConnected = new Panel();
            this.label46 = new Label();
            this.richTextBox1 = new RichTextBox();
            this.btnConnect = new Button();
            this.label47 = new Label();
            this.pKeyboard = new Panel();
            this.panelKeyboard = new Panel();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            this.button5 = new Button();
            this.button6 = new Button();
            this.button7 = new Button();
            this.button8 = new Button();
            this.button9 = new Button();
            this.button10 = new Button();
            this.button11 = new Button();
            this.button12 = new Button();
            this.panelErgebnisse = new Panel();
            this.btnRunning = new Button();
            this.gbFehlerVerw = new GroupBox();
            this.label44 = new Label();
            this.btnFehlerMinus = new Button();
            this.btnFehlerPlus = new Button();
            this.label45 = new Label();
            this.btnVerwMinus = new Button();
            this.btnVerwPlus = new Button();
            this.gbDis = new GroupBox();
            this.btnDis = new Button();
            this.groupBox9 = new GroupBox();
            this.cbWhiteDog = new CheckBox();
            this.pWhiteDog = new Panel();
            this.label40 = new Label();
            this.cbWkAutomatik = new CheckBox();
            this.numWkAutoCnt = new NumericUpDown();
            this.label22 = new Label();
            this.groupBox5 = new GroupBox();
            this.label9 = new Label();
            this.lNextTeilnehmer = new Label();
            this.label10 = new Label();
            this.lReadyTeilnehmer1 = new Label();
            this.lReadyTeilnehmer2 = new Label();
            this.lReadyTeilnehmer3 = new Label();
            this.btnRankingHide = new Button();
            this.label21 = new Label();
            this.dgvRanking = new DataGridView();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.serialPort1 = new SerialPort(this.components);
            this.serialPort2 = new SerialPort(this.components);
            this.imgList = new ImageList(this.components);
            this.folderBrowserDlg = new FolderBrowserDialog();

            ((ISupportInitialize)this.dgvTeilnehmer).BeginInit();
            ((ISupportInitialize)this.dgvRanking).BeginInit();
            ((ISupportInitialize)this.navBarWkListe).BeginInit();
            ((ISupportInitialize)this.numWkAutoCnt).BeginInit();
            this.SuspendLayout();

            // ---------------- Menue ----------------
            this.tsMiFunkeinstellungen.Text = "Funkeinstellungen";
            this.tsMiFunkeinstellungen.DropDownItems.AddRange(new ToolStripItem[] { this.tsMiKanal, this.tsMiPower });
            this.tsMiKanal.Text = "Kanal";
            this.tsMiKanal.DropDownItems.AddRange(new ToolStripItem[] { this.tsMiKanal0, this.tsMiKanal1, this.tsMiKanal2, this.tsMiKanal3, this.tsMiKanal4,
                this.tsMiKanal5, this.tsMiKanal6, this.tsMiKanal7, this.tsMiKanal8, this.tsMiKanal9 });
            this.tsMiKanal.MouseHover += new EventHandler(this.tsMiKanal_MouseHover);
            ToolStripMenuItem[] kanaele = { this.tsMiKanal0, this.tsMiKanal1, this.tsMiKanal2, this.tsMiKanal3, this.tsMiKanal4,
                this.tsMiKanal5, this.tsMiKanal6, this.tsMiKanal7, this.tsMiKanal8, this.tsMiKanal9 };
            for (int i = 0; i < kanaele.Length; i++)
            {
                kanaele[i].Text = "Kanal " + i;
                kanaele[i].Click += new EventHandler(this.tsMiKanal_Click);
            }
            // Sendeleistung: im Programm ohne Funktion
            this.tsMiPower.Text = "Sendeleistung";
            this.tsMiPower.Enabled = false;
            this.tsMiPower.DropDownItems.AddRange(new ToolStripItem[] { this.tsMiPower1, this.tsMiPower2, this.tsMiPower3, this.tsMiPower4 });
            this.tsMiPower1.Text = "Stufe 1";
            this.tsMiPower2.Text = "Stufe 2";
            this.tsMiPower3.Text = "Stufe 3";
            this.tsMiPower4.Text = "Stufe 4";
            this.tsmiSteuerung.Text = "Steuerung";
            this.tsmiSteuerung.DropDownItems.AddRange(new ToolStripItem[] { this.tsmiSteuerungOn, this.tsmiSteuerungOff });
            this.tsmiSteuerungOn.Text = "Basis steuern (ein)";
            this.tsmiSteuerungOn.Click += new EventHandler(this.tsmiSteuerung_Click);
            this.tsmiSteuerungOff.Text = "nur Zeiten empfangen (aus)";
            this.tsmiSteuerungOff.Checked = true;
            this.tsmiSteuerungOff.Click += new EventHandler(this.tsmiSteuerung_Click);
            this.ansichtToolStripMenuItem.Text = "Ansicht";
            this.ansichtToolStripMenuItem.DropDownItems.Add(this.countdownToolStripMenuItem);
            this.countdownToolStripMenuItem.Text = "Countdown Parcoursbegehung ...";
            this.countdownToolStripMenuItem.Click += new EventHandler(this.countdownToolStripMenuItem_Click);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.tsMiFunkeinstellungen, this.tsmiSteuerung, this.ansichtToolStripMenuItem });

            // ---------------- Statuszeile ----------------
            this.statusBar.Items.AddRange(new ToolStripItem[] { this.statusBarL1, this.statusBarL2, this.statusBarL3, this.toolStripStatusLabel4 });
            this.statusBarL1.Text = "Keine Basisstation";
            this.statusBarL1.AutoSize = false;
            this.statusBarL1.Width = 380;
            this.statusBarL1.TextAlign = ContentAlignment.MiddleLeft;
            this.statusBarL2.AutoSize = false;
            this.statusBarL2.Width = 380;
            this.statusBarL2.TextAlign = ContentAlignment.MiddleLeft;
            this.statusBarL3.Spring = true;
            this.toolStripStatusLabel4.Text = "";

            // ---------------- Laden ----------------
            this.panelWkLoadDB.Dock = DockStyle.Fill;
            this.panelWkLoadDB.Visible = false;
            this.panelWkLoadDB.Controls.AddRange(new Control[] { this.label6, this.pgBarWait, this.pGifAnimation });
            lay(this.label6, "Daten werden geladen ...", 420, 320, 420, 24);
            this.label6.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            lay(this.pgBarWait, "", 420, 350, 420, 20);
            this.pgBarWait.Style = ProgressBarStyle.Marquee;
            lay(this.pGifAnimation, "", 380, 320, 32, 32);

            // ---------------- Wettkampf ----------------
            // sichtbar, damit die Tabellen ihr Handle mit dem Fenster bekommen: Mono legt die Spalten
            // gebundener Tabellen beim Erzeugen des Handles neu an (Breiten und Titel aus Shown gingen verloren)
            this.panelWk.Dock = DockStyle.Fill;
            this.panelWk.Controls.AddRange(new Control[] { this.label1, this.cbDisziplin, this.label2, this.cbGruppe, this.label3, this.cbTurniertag,
                this.lTurniertag, this.label20, this.cbSort, this.cbAllParcours, this.cbLiveStreaming, this.groupBox6, this.gbTeilnehmerliste, this.gbStartRf,
                this.panelNotConnected, this.panelDisplayHg, this.panelInfo, this.pKeyboard, this.panelErgebnisse, this.btnRankingHide, this.label21,
                this.dgvRanking, this.btnResyncZDB1 });

            lay(this.label1, "Disziplin", 8, 10, 56, 18);
            lay(this.cbDisziplin, "", 66, 6, 200, 24);
            this.cbDisziplin.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDisziplin.SelectedIndexChanged += new EventHandler(this.cbDisziplin_SelectedIndexChanged);
            this.cbDisziplin.Click += new EventHandler(this.cbDisziplin_Click);
            lay(this.label2, "Klasse", 276, 10, 46, 18);
            lay(this.cbGruppe, "", 324, 6, 160, 24);
            this.cbGruppe.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbGruppe.SelectedIndexChanged += new EventHandler(this.DisziplinKlasse_TextChanged); // Mono meldet bei DropDownList kein TextChanged
            lay(this.label3, "Tag", 494, 10, 30, 18);
            lay(this.cbTurniertag, "", 526, 6, 50, 24);
            this.cbTurniertag.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTurniertag.SelectedIndexChanged += new EventHandler(this.cbTurniertag_SelectedIndexChanged);
            // lTurniertag haelt den gewaehlten Tag fuer das Hauptfenster
            lay(this.lTurniertag, "1", 582, 10, 30, 18);
            this.lTurniertag.Visible = false;
            lay(this.label20, "Reihenfolge", 8, 40, 70, 18);
            lay(this.cbSort, "", 80, 36, 110, 24);
            this.cbSort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSort.Items.AddRange(new object[] { "aufsteigend", "absteigend" });
            this.cbSort.SelectedIndex = 0;
            this.cbSort.SelectedIndexChanged += new EventHandler(this.cbSort_SelectedIndexChanged);
            lay(this.cbAllParcours, "alle Parcours (Jgd. + Erw.)", 200, 38, 190, 20);
            this.cbAllParcours.Click += new EventHandler(this.cbAllParcours_Click);
            lay(this.cbLiveStreaming, "Live-Übertragung der Starts", 400, 38, 210, 20);

            // Parcours-Parameter
            lay(this.groupBox6, "Parcours", 8, 64, 616, 176);
            this.groupBox6.Controls.AddRange(new Control[] { this.label13, this.cbLeistungsrichter, this.lLeistungsrichter, this.label14, this.tbLaenge,
                this.label15, this.tbStdZeit, this.label16, this.tbMaxZeit, this.label17, this.tbMSec, this.label18, this.tbMaxFaktor, this.pFixedFaktor,
                this.label19, this.lNewStdZeit, this.gbMitFaktor, this.groupBox4, this.label11 });
            lay(this.label13, "Leistungsrichter", 10, 24, 100, 18);
            lay(this.cbLeistungsrichter, "", 112, 20, 200, 24);
            this.cbLeistungsrichter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLeistungsrichter.SelectedIndexChanged += new EventHandler(this.cbLeistungsrichter_SelectedIndexChanged);
            lay(this.lLeistungsrichter, "", 320, 20, 286, 24);
            this.lLeistungsrichter.BorderStyle = BorderStyle.Fixed3D;
            this.lLeistungsrichter.TextAlign = ContentAlignment.MiddleLeft;
            this.lLeistungsrichter.BackColor = Color.Gainsboro;
            this.lLeistungsrichter.TextChanged += new EventHandler(this.lLeistungsrichter_TextChanged);
            lay(this.label14, "Länge (m)", 10, 56, 66, 18);
            lay(this.tbLaenge, "0", 78, 52, 50, 22);
            lay(this.label15, "Sollzeit (s)", 138, 56, 70, 18);
            lay(this.tbStdZeit, "0", 210, 52, 50, 22);
            lay(this.label16, "Maxzeit (s)", 270, 56, 70, 18);
            lay(this.tbMaxZeit, "0", 342, 52, 50, 22);
            this.tbMaxZeit.TextChanged += new EventHandler(this.tbMaxZeit_TextChanged);
            lay(this.label17, "m/s", 402, 56, 30, 18);
            lay(this.tbMSec, "0,00", 434, 52, 50, 22);
            lay(this.label18, "Max.-Faktor", 10, 88, 66, 18);
            lay(this.tbMaxFaktor, "0,00", 78, 84, 50, 22);
            this.tbMaxFaktor.Leave += new EventHandler(this.tbMaxFaktor_Leave);
            lay(this.pFixedFaktor, "", 138, 82, 190, 26);
            this.pFixedFaktor.Controls.AddRange(new Control[] { this.label12, this.lFixedFaktor });
            lay(this.label12, "Faktor der Disziplin:", 0, 6, 120, 18);
            lay(this.lFixedFaktor, "0,00", 122, 6, 50, 18);
            lay(this.label19, "Sollzeit im Team-Modus:", 340, 88, 140, 18);
            // klickbar: Sollzeit aus Bestzeit x Faktor neu berechnen
            lay(this.lNewStdZeit, "neu berechnen", 482, 88, 110, 18);
            this.lNewStdZeit.ForeColor = Color.Blue;
            this.lNewStdZeit.Font = new Font(this.Font, FontStyle.Underline);
            this.lNewStdZeit.Cursor = Cursors.Hand;
            this.lNewStdZeit.Click += new EventHandler(this.btnRefresh_Click);
            lay(this.gbMitFaktor, "Sollzeit aus Bestzeit", 10, 112, 330, 56);
            this.gbMitFaktor.Controls.AddRange(new Control[] { this.label5, this.tbFaktor, this.lMultiplikator, this.label8, this.tbMinMsec });
            lay(this.label5, "Faktor", 8, 24, 44, 18);
            lay(this.tbFaktor, "0,00", 54, 20, 50, 22);
            this.tbFaktor.Enter += new EventHandler(this.tbFaktor_Enter);
            lay(this.lMultiplikator, "x Bestzeit", 108, 24, 66, 18);
            lay(this.label8, "min. m/s", 180, 24, 56, 18);
            lay(this.tbMinMsec, "0,00", 238, 20, 50, 22);
            lay(this.groupBox4, "Modus", 350, 112, 180, 56);
            this.groupBox4.Controls.AddRange(new Control[] { this.rbModusParcours, this.rbModusTeam });
            lay(this.rbModusParcours, "Parcours", 8, 22, 80, 22);
            this.rbModusParcours.Checked = true;
            this.rbModusParcours.Click += new EventHandler(this.rbModusTeam_Click);
            lay(this.rbModusTeam, "Team", 92, 22, 80, 22);
            this.rbModusTeam.Click += new EventHandler(this.rbModusTeam_Click);
            lay(this.label11, "Eingabe: Zahl, dann Tab", 494, 56, 116, 30);
            this.label11.ForeColor = Color.DimGray;
            foreach (TextBox tb in new TextBox[] { this.tbLaenge, this.tbStdZeit, this.tbMaxZeit, this.tbMSec, this.tbMaxFaktor, this.tbFaktor, this.tbMinMsec })
            {
                tb.TextAlign = HorizontalAlignment.Right;
                tb.BackColor = Color.Gainsboro;
                tb.KeyUp += new KeyEventHandler(this.tbFaktor_KeyUp);
                tb.KeyPress += new KeyPressEventHandler(this.stdMaxZeit_keyPress);
            }
            foreach (TextBox tb in new TextBox[] { this.tbStdZeit, this.tbMaxZeit, this.tbFaktor })
            {
                tb.Leave += new EventHandler(this.tbParcoursParameter_Leave);
            }

            // Starterliste
            lay(this.gbTeilnehmerliste, "Starterliste", 8, 246, 616, 560);
            this.gbTeilnehmerliste.Controls.AddRange(new Control[] { this.dgvTeilnehmer, this.pWarning, this.pgBarWk, this.navBarWkListe });
            this.navBarWkListe.Dock = DockStyle.Top;
            this.navBarWkListe.GripStyle = ToolStripGripStyle.Hidden;
            this.navBarWkListe.Items.AddRange(new ToolStripItem[] { this.navBarWkPosFirst, this.navBarWkMovePreviousItem, this.navBarWkPositionItem,
                this.toolStripLabel1, this.navBarWkMoveNextItem, this.navBarWkPosLast, new ToolStripSeparator(), this.tsBtnWkSave, this.tsBtnDelete,
                this.btnResyncZDB, this.tsBtnPrt, this.tsBtnExcel });
            this.navBarWkListe.PositionItem = this.navBarWkPositionItem;
            this.navBarWkListe.CountItem = this.toolStripLabel1;
            this.navBarWkListe.CountItemFormat = "von {0}";
            this.navBarWkPositionItem.AutoSize = false;
            this.navBarWkPositionItem.Width = 40;
            this.navBarWkPosFirst.Text = "an den Anfang";
            this.navBarWkMovePreviousItem.Text = "nach vorn";
            this.navBarWkMoveNextItem.Text = "nach hinten";
            this.navBarWkPosLast.Text = "ans Ende";
            foreach (ToolStripButton b in new ToolStripButton[] { this.navBarWkPosFirst, this.navBarWkMovePreviousItem, this.navBarWkMoveNextItem, this.navBarWkPosLast })
            {
                b.ToolTipText = "Starter in der Startreihenfolge verschieben";
                b.MouseDown += new MouseEventHandler(this.navBarWkMove_MouseDown);
            }
            this.tsBtnWkSave.Text = "Reihenfolge speichern";
            this.tsBtnWkSave.Enabled = false;
            this.tsBtnWkSave.Click += new EventHandler(this.tsBtnWkSave_Click);
            this.tsBtnWkSave.EnabledChanged += new EventHandler(this.tsBtnWkSave_EnabledChanged);
            this.tsBtnDelete.Text = "Team löschen";
            this.tsBtnDelete.Click += new EventHandler(this.tsBtnDelete_Click);
            this.btnResyncZDB.Text = "Zentral-DB";
            this.btnResyncZDB.Visible = false;
            this.btnResyncZDB.Click += new EventHandler(this.btnResyncZDB_Click);
            // Drucken/Excel: im Programm ohne Funktion
            this.tsBtnPrt.Text = "Drucken";
            this.tsBtnPrt.Visible = false;
            this.tsBtnExcel.Text = "Excel";
            this.tsBtnExcel.Visible = false;
            lay(this.btnResyncZDB1, "Zentral-DB", 540, 36, 84, 24);
            this.btnResyncZDB1.Visible = false;
            this.btnResyncZDB1.Click += new EventHandler(this.btnResyncZDB_Click);

            this.dgvTeilnehmer.Dock = DockStyle.Fill;
            this.dgvTeilnehmer.AllowUserToAddRows = false;
            this.dgvTeilnehmer.AllowUserToDeleteRows = false;
            this.dgvTeilnehmer.AllowUserToResizeRows = false;
            this.dgvTeilnehmer.MultiSelect = false;
            this.dgvTeilnehmer.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTeilnehmer.RowHeadersWidth = 40;
            this.dgvTeilnehmer.RowTemplate.Height = 20;
            this.dgvTeilnehmer.BackgroundColor = Color.WhiteSmoke;
            // Spalten schmal anlegen: showResultList gibt den sichtbaren ihre Breite, Mono zaehlt beim
            // Blaettern zur aktuellen Zelle auch die Breite ausgeblendeter Spalten mit
            this.dgvTeilnehmer.ColumnAdded += (s, e) => e.Column.Width = 5;
            this.dgvTeilnehmer.KeyPress += new KeyPressEventHandler(this.dgvTeilnehmer_KeyPress);
            this.dgvTeilnehmer.KeyUp += new KeyEventHandler(this.dgvTeilnehmer_KeyUp);
            this.dgvTeilnehmer.CellEndEdit += new DataGridViewCellEventHandler(this.dgvTeilnehmer_CellEndEdit);
            this.dgvTeilnehmer.CellEnter += new DataGridViewCellEventHandler(this.dgvTeilnehmer_CellEnter);
            this.dgvTeilnehmer.CellLeave += new DataGridViewCellEventHandler(this.dgvTeilnehmer_CellLeave);
            this.dgvTeilnehmer.CellValueChanged += new DataGridViewCellEventHandler(this.dgvTeilnehmer_CellValueChanged);
            this.dgvTeilnehmer.RowEnter += new DataGridViewCellEventHandler(this.dgvTeilnehmer_RowEnter);
            this.dgvTeilnehmer.RowLeave += new DataGridViewCellEventHandler(this.dgvTeilnehmer_RowLeave);
            this.dgvTeilnehmer.SelectionChanged += new EventHandler(this.dgvTeilnehmer_SelectionChanged);
            this.dgvTeilnehmer.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvTeilnehmer_EditingControlShowing);
            this.dgvTeilnehmer.Resize += new EventHandler(this.dgvTeilnehmer_Resize);

            this.pWarning.Dock = DockStyle.Bottom;
            this.pWarning.Height = 40;
            this.pWarning.BackColor = Color.Khaki;
            this.pWarning.Visible = false;
            this.pWarning.Controls.AddRange(new Control[] { this.label27, this.label24 });
            lay(this.label27, "Die Startreihenfolge wurde geändert.", 8, 2, 400, 18);
            this.label27.Font = new Font(this.Font, FontStyle.Bold);
            lay(this.label24, "Bitte mit 'Reihenfolge speichern' übernehmen.", 8, 20, 400, 18);
            this.pgBarWk.Dock = DockStyle.Bottom;
            this.pgBarWk.Height = 16;
            this.pgBarWk.Visible = false;

            // Startfreigabe per Barcode (Scanner an serialPort2): im Programm nicht eingeschaltet
            lay(this.gbStartRf, "Startfreigabe (Barcode)", 8, 700, 300, 100);
            this.gbStartRf.Visible = false;
            this.gbStartRf.Controls.AddRange(new Control[] { this.label4, this.lsc1, this.lsc2, this.lsc3, this.lsc4, this.lsc5, this.panelNewScann,
                this.btnStartRf, this.cbAutoScan, this.richTextBox3 });
            lay(this.label4, "gescannt:", 8, 20, 60, 18);
            lay(this.lsc1, "", 70, 20, 40, 18);
            lay(this.lsc2, "", 110, 20, 40, 18);
            lay(this.lsc3, "", 150, 20, 40, 18);
            lay(this.lsc4, "", 190, 20, 40, 18);
            lay(this.lsc5, "", 230, 20, 40, 18);
            lay(this.panelNewScann, "", 8, 42, 180, 22);
            this.panelNewScann.BackColor = Color.Khaki;
            this.panelNewScann.Controls.Add(this.label7);
            lay(this.label7, "Bitte Starter scannen", 2, 2, 170, 18);
            lay(this.btnStartRf, "Start frei", 196, 42, 90, 24);
            lay(this.cbAutoScan, "automatisch", 8, 70, 100, 20);
            lay(this.richTextBox3, "", 110, 68, 180, 26);

            // Anzeige der Basisstation
            lay(this.panelDisplayHg, "", 632, 6, 624, 240);
            this.panelDisplayHg.BackColor = Color.DimGray;
            this.panelDisplayHg.Controls.AddRange(new Control[] { this.panelDisplay, this.btnCloseDisplay });
            lay(this.panelDisplay, "", 8, 8, 608, 224);
            this.panelDisplay.BackColor = lcdBack;
            this.panelDisplay.Controls.AddRange(new Control[] { this.panelTime, this.LCD1, this.LCD2, this.LCD3, this.LCD4, this.panelVorschau });
            Label[] lcd = { this.LCD1, this.LCD2, this.LCD3, this.LCD4 };
            for (int i = 0; i < lcd.Length; i++)
            {
                lay(lcd[i], "", 8, 6 + i * 28, 590, 26);
                lcd[i].Font = lcdFont;
                lcd[i].ForeColor = lcdFore;
            }
            lay(this.panelTime, "", 0, 0, 608, 168);
            this.panelTime.BackColor = lcdBack;
            this.panelTime.Visible = false;
            this.panelTime.Controls.AddRange(new Control[] { this.LCD5_1, this.LCD5_2 });
            this.panelTime.Resize += new EventHandler(this.panelTime_Resize);
            lay(this.LCD5_1, "", 8, 4, 300, 22);
            this.LCD5_1.Font = lcdFont;
            this.LCD5_1.ForeColor = lcdFore;
            lay(this.LCD5_2, "0.00", 83, 18, 471, 130);
            this.LCD5_2.Font = new Font(FontFamily.GenericMonospace, 84f, FontStyle.Bold);
            this.LCD5_2.ForeColor = lcdFore;
            this.LCD5_2.TextAlign = ContentAlignment.MiddleRight;
            lay(this.panelVorschau, "", 8, 170, 592, 50);
            this.panelVorschau.MinimumSize = new Size(592, 50);
            this.panelVorschau.Visible = false;
            this.panelVorschau.Controls.AddRange(new Control[] { this.label69, this.LCD4_1, this.label70, this.LCD4_2, this.label68, this.LCD4_3 });
            this.panelVorschau.Resize += new EventHandler(this.panelVorschau_Resize);
            lay(this.label69, "Nr.", 4, 2, 60, 16);
            lay(this.LCD4_1, "", 4, 20, 60, 26);
            lay(this.label70, "Hundeführer/in", 70, 2, 200, 16);
            lay(this.LCD4_2, "", 70, 20, 260, 26);
            this.LCD4_2.MinimumSize = new Size(260, 26);
            lay(this.label68, "Hund", 360, 2, 200, 16);
            lay(this.LCD4_3, "", 360, 20, 228, 26);
            this.LCD4_3.MinimumSize = new Size(228, 26);
            foreach (Label l in new Label[] { this.label69, this.label70, this.label68 })
            {
                l.ForeColor = Color.DarkKhaki;
            }
            foreach (Label l in new Label[] { this.LCD4_1, this.LCD4_2, this.LCD4_3 })
            {
                l.Font = lcdFont;
                l.ForeColor = lcdFore;
                l.AutoEllipsis = true;
            }
            lay(this.btnCloseDisplay, "x", 598, 0, 20, 20);
            this.btnCloseDisplay.Visible = false;

            // Lichtschranken, Akkus, Funkkanal
            lay(this.panelInfo, "", 632, 252, 404, 150);
            this.panelInfo.BorderStyle = BorderStyle.FixedSingle;
            this.panelInfo.BackColor = Color.WhiteSmoke;
            this.panelInfo.Controls.AddRange(new Control[] { this.label97, this.label25, this.label26, this.label96, this.label93, this.pAkkuBasis,
                this.lBasis, this.label94, this.ls1LED, this.lLsAdr0, this.pAkkuLS1, this.lLs1, this.label95, this.ls2LED, this.lLsAdr1, this.pAkkuLS2,
                this.lLs2, this.label23, this.lChannel, this.btnChgStartZiel, this.scnLED });
            lay(this.label97, "Gerät", 8, 4, 70, 16);
            lay(this.label25, "Adr.", 84, 4, 30, 16);
            lay(this.label26, "Akku", 120, 4, 60, 16);
            lay(this.label96, "Spannung", 276, 4, 80, 16);
            lay(this.label93, "Basis", 8, 26, 70, 18);
            lay(this.pAkkuBasis, "", 120, 24, 150, 20);
            lay(this.lBasis, "", 276, 26, 124, 18);
            lay(this.label94, "Start-LS", 8, 52, 50, 18);
            lay(this.ls1LED, "", 60, 52, 16, 16);
            lay(this.lLsAdr0, "0", 84, 52, 30, 18);
            lay(this.pAkkuLS1, "", 120, 50, 150, 20);
            lay(this.lLs1, "", 276, 52, 124, 18);
            lay(this.label95, "Ziel-LS", 8, 78, 50, 18);
            lay(this.ls2LED, "", 60, 78, 16, 16);
            lay(this.lLsAdr1, "0", 84, 78, 30, 18);
            lay(this.pAkkuLS2, "", 120, 76, 150, 20);
            lay(this.lLs2, "", 276, 78, 124, 18);
            foreach (Panel p in new Panel[] { this.pAkkuBasis, this.pAkkuLS1, this.pAkkuLS2 })
            {
                p.Visible = false;
                p.BackColor = Color.Gray;
            }
            foreach (ProgressBar b in new ProgressBar[] { this.akkuBasis, this.akkuLS1, this.akkuLS2 })
            {
                lay(b, "", 2, 2, 146, 16);
                b.Minimum = 600;
                b.Maximum = 850;
                b.Value = 600;
            }
            this.pAkkuBasis.Controls.Add(this.akkuBasis);
            this.pAkkuLS1.Controls.Add(this.akkuLS1);
            this.pAkkuLS2.Controls.Add(this.akkuLS2);
            lay(this.label23, "Funkkanal", 8, 114, 66, 18);
            lay(this.lChannel, "-", 84, 114, 30, 18);
            lay(this.btnChgStartZiel, "Start/Ziel tauschen", 200, 108, 190, 28);
            this.btnChgStartZiel.Click += new EventHandler(this.btnChgStartZiel_Click);
            lay(this.scnLED, "", 380, 4, 16, 16);
            this.scnLED.Visible = false;

            lay(this.panelNotConnected, "", 632, 252, 404, 150);
            this.panelNotConnected.BorderStyle = BorderStyle.FixedSingle;
            this.panelNotConnected.BackColor = Color.MistyRose;
            this.panelNotConnected.Controls.AddRange(new Control[] { this.label46, this.richTextBox1, this.btnConnect, this.label47 });
            lay(this.label46, "Keine Basisstation verbunden", 8, 6, 380, 20);
            this.label46.Font = new Font(this.Font.FontFamily, 10f, FontStyle.Bold);
            lay(this.richTextBox1, "Die Basisstation wurde an keiner USB-Schnittstelle gefunden. Bitte anschließen und 'Verbinden' drücken. "
                + "Ohne Basis werden die Zeiten von Hand genommen (Manuell starten/stoppen).", 8, 30, 386, 70);
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.BorderStyle = BorderStyle.None;
            this.richTextBox1.BackColor = Color.MistyRose;
            lay(this.btnConnect, "Verbinden", 8, 108, 120, 30);
            this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
            lay(this.label47, "USB: FTDI 0403 / Arduino 2341", 140, 116, 250, 18);

            // Tastatur der Basisstation
            lay(this.pKeyboard, "", 1042, 252, 214, 150);
            this.pKeyboard.BorderStyle = BorderStyle.FixedSingle;
            this.pKeyboard.Controls.Add(this.panelKeyboard);
            lay(this.panelKeyboard, "", 4, 4, 204, 140);
            Button[] tasten = { this.button1, this.button2, this.button3, this.button4, this.button5, this.button6,
                this.button7, this.button8, this.button9, this.button10, this.button11, this.button12 };
            string[] tastenText = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "Menü", "Reset", "Enter" };
            for (int i = 0; i < tasten.Length; i++)
            {
                lay(tasten[i], tastenText[i], (i % 3) * 68, (i / 3) * 35, 66, 33);
                tasten[i].Click += new EventHandler(this.button_Click);
                this.panelKeyboard.Controls.Add(tasten[i]);
            }

            // Zeitnahme
            lay(this.panelErgebnisse, "", 632, 408, 624, 172);
            this.panelErgebnisse.Controls.AddRange(new Control[] { this.btnRunning, this.gbFehlerVerw, this.gbDis, this.groupBox9, this.cbWkAutomatik,
                this.numWkAutoCnt, this.label22, this.groupBox5 });
            lay(this.btnRunning, "Start freigeben", 0, 2, 300, 62);
            this.btnRunning.Font = new Font(this.Font.FontFamily, 16f, FontStyle.Bold);
            this.btnRunning.BackColor = Color.LightGreen;
            this.btnRunning.MouseDown += new MouseEventHandler(this.btnRunning_MouseDown);
            lay(this.gbFehlerVerw, "Fehler (f/F) und Verweigerungen (v/V)", 308, 0, 316, 66);
            this.gbFehlerVerw.Controls.AddRange(new Control[] { this.label44, this.btnFehlerMinus, this.btnFehlerPlus, this.label45, this.btnVerwMinus, this.btnVerwPlus });
            lay(this.label44, "Fehler", 8, 28, 50, 18);
            lay(this.btnFehlerMinus, "-", 60, 18, 44, 40);
            lay(this.btnFehlerPlus, "+", 106, 18, 44, 40);
            lay(this.label45, "Verw.", 162, 28, 42, 18);
            lay(this.btnVerwMinus, "-", 206, 18, 44, 40);
            lay(this.btnVerwPlus, "+", 252, 18, 44, 40);
            foreach (Button b in new Button[] { this.btnFehlerMinus, this.btnFehlerPlus, this.btnVerwMinus, this.btnVerwPlus })
            {
                b.Font = new Font(this.Font.FontFamily, 14f, FontStyle.Bold);
            }
            this.btnFehlerMinus.Click += new EventHandler(this.btnFehler_Click);
            this.btnFehlerPlus.Click += new EventHandler(this.btnFehler_Click);
            this.btnVerwMinus.Click += new EventHandler(this.btnVerweigerungen_Click);
            this.btnVerwPlus.Click += new EventHandler(this.btnVerweigerungen_Click);
            lay(this.gbDis, "Disqualifikation (d)", 0, 70, 160, 56);
            this.gbDis.Controls.Add(this.btnDis);
            lay(this.btnDis, "Dis", 8, 18, 144, 32);
            this.btnDis.BackColor = Color.LightCoral;
            this.btnDis.Font = new Font(this.Font.FontFamily, 11f, FontStyle.Bold);
            this.btnDis.Click += new EventHandler(this.btnDis_Click);
            lay(this.groupBox9, "Vorläufer", 168, 70, 190, 56);
            this.groupBox9.Controls.AddRange(new Control[] { this.cbWhiteDog, this.pWhiteDog, this.label40 });
            lay(this.cbWhiteDog, "Testhund läuft", 8, 18, 120, 20);
            this.cbWhiteDog.CheckedChanged += new EventHandler(this.cbWhiteDog_CheckedChanged);
            lay(this.pWhiteDog, "", 150, 18, 28, 28);
            lay(this.label40, "ohne Wertung", 8, 36, 120, 16);
            this.label40.ForeColor = Color.DimGray;
            lay(this.cbWkAutomatik, "Automatik", 368, 90, 90, 20);
            this.cbWkAutomatik.Click += new EventHandler(this.cbWkAutomatik_Click);
            this.numWkAutoCnt.Location = new Point(460, 88);
            this.numWkAutoCnt.Size = new Size(44, 22);
            this.numWkAutoCnt.Minimum = 0;
            this.numWkAutoCnt.Maximum = 9;
            this.numWkAutoCnt.ValueChanged += new EventHandler(this.numWkAutoCnt_ValueChanged);
            lay(this.label22, "s bis zur Freigabe", 508, 92, 116, 18);
            lay(this.groupBox5, "Starter", 0, 128, 624, 44);
            this.groupBox5.Controls.AddRange(new Control[] { this.label9, this.lNextTeilnehmer, this.label10, this.lReadyTeilnehmer1, this.lReadyTeilnehmer2, this.lReadyTeilnehmer3 });
            lay(this.label9, "Nr.", 8, 20, 30, 18);
            lay(this.lNextTeilnehmer, "---", 40, 16, 70, 24);
            lay(this.label10, "danach:", 130, 20, 60, 18);
            lay(this.lReadyTeilnehmer1, "---", 192, 16, 70, 24);
            lay(this.lReadyTeilnehmer2, "---", 264, 16, 70, 24);
            lay(this.lReadyTeilnehmer3, "---", 336, 16, 70, 24);
            foreach (Label l in new Label[] { this.lNextTeilnehmer, this.lReadyTeilnehmer1, this.lReadyTeilnehmer2, this.lReadyTeilnehmer3 })
            {
                l.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            }

            // Rangliste (dvLive des Hauptfensters)
            lay(this.label21, "Rangliste", 632, 588, 100, 18);
            this.label21.Font = new Font(this.Font, FontStyle.Bold);
            lay(this.btnRankingHide, "Rangliste ein/aus", 1136, 584, 120, 22);
            this.btnRankingHide.Click += new EventHandler(this.button13_Click);
            lay(this.dgvRanking, "", 632, 608, 624, 198);
            this.dgvRanking.ReadOnly = true;
            this.dgvRanking.AllowUserToAddRows = false;
            this.dgvRanking.AllowUserToDeleteRows = false;
            this.dgvRanking.RowHeadersVisible = false;
            this.dgvRanking.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRanking.BackgroundColor = Color.WhiteSmoke;
            this.dgvRanking.ColumnAdded += (s, e) => e.Column.Width = 5;

            // Zeitgeber: timer1 Uhr und Anzeige (1/10 s), timer2 Akkus und Lichtschranken-Verbindung
            this.timer1.Interval = 100;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.timer2.Interval = 1000;
            this.timer2.Tick += new EventHandler(this.timer2_Tick);

            // Basisstation
            this.serialPort1.BaudRate = 57600;
            this.serialPort1.PortName = "COM7";
            this.serialPort1.DataReceived += new SerialDataReceivedEventHandler(this.serialPort1_DataReceived);

            // LED-Bilder: [0] aus/verloren, [1] verbunden, [2] bereit, [3] Akku schwach
            this.imgList.ImageSize = new Size(16, 16);
            foreach (Color c in new Color[] { Color.Gray, Color.LimeGreen, Color.Yellow, Color.Red })
            {
                Bitmap led = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(led))
                {
                    g.FillEllipse(new SolidBrush(c), 1, 1, 13, 13);
                }
                this.imgList.Images.Add(led);
            }
            this.ls1LED.BackgroundImage = this.imgList.Images[0];
            this.ls2LED.BackgroundImage = this.imgList.Images[0];

            // Fenster
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1264, 860);
            this.MinimumSize = new Size(1280, 860);
            this.Controls.Add(this.panelWk);
            this.Controls.Add(this.panelWkLoadDB);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.KeyPreview = true;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);
            this.Text = "Wettkampf (Anlage)";
            this.Shown += new EventHandler(this.FormWettkampf_Shown);
            this.FormClosed += new FormClosedEventHandler(this.FormWettkampf_FormClosed);
            // Kuerzel f, v, d und Leertaste in der Starterliste: Monos DataGridView oeffnete sonst bei Taste ab/auf
            // die Laufzeit-Zelle (Zeit 0 loescht das Ergebnis) und gaebe das 'd' an sie weiter (zweite Disq.)
            KeyEventHandler kuerzel = (s, e) => e.Handled |= this.dgvTeilnehmer.ContainsFocus
                && (e.KeyCode == Keys.F || e.KeyCode == Keys.V || e.KeyCode == Keys.D || e.KeyCode == Keys.Space);
            this.KeyDown += kuerzel;
            this.KeyUp += kuerzel;
            this.KeyPress += (s, e) => e.Handled |= e.KeyChar == 'd' && this.dgvTeilnehmer.ContainsFocus;
            // Mono: endet die Bearbeitung der Starterliste, nachdem ihr Eingabefeld den Fokus verloren hat (Zeit nach dem Lauf,
            // dann Klick auf "Start freigeben"), hat kein Fenster mehr den Tastaturfokus: das aktive Feld bekommt ihn wieder
            this.dgvTeilnehmer.CellEndEdit += (s, e) => this.BeginInvoke((MethodInvoker)(() =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.ContainsFocus) return;
                this.ActiveControl?.Focus();
            }));
            this.KeyPress += new KeyPressEventHandler(this.FormWettkampf_KeyPress);
            this.PreviewKeyDown += new PreviewKeyDownEventHandler(this.FormWettkampf_PreviewKeyDown);

            ((ISupportInitialize)this.dgvTeilnehmer).EndInit();
            ((ISupportInitialize)this.dgvRanking).EndInit();
            ((ISupportInitialize)this.navBarWkListe).EndInit();
            ((ISupportInitialize)this.numWkAutoCnt).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

            SerialPortPoll.start(this, () => this.serialPort1, this.serialPort1_DataReceived);
        }
    }
}
