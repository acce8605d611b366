/*
 * Builds the whole main window in code. Every navigation area is a panel placed on the same spot
 * right of the navigation strip, and buttonNavigation_Click shows one and hides the others.
 * Controls are created and placed through the small helpers put, cap, grid and navigator, and
 * InitializeComponent finally gives every unnamed control and tool strip item the name of its
 * field.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;

namespace CydeFen
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owns the timer, image lists, binding sources and navigators created in
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Rahmen, Menü, Navigation
        private MenuStrip menuStrip1;
        private ToolStripMenuItem tsMIEinstellungen;
        private ToolStripMenuItem tsMIBetriebsmodus;
        private ToolStripMenuItem tsMIanlage;
        private ToolStripMenuItem tsMIbuero;
        private ToolStripMenuItem tsMIPfade;
        private Panel panelNavigation;
        private Button btnTurnier;
        private Button btnTeilnehmer;
        private Button btnStammdaten;
        private Button btnWettkampf;
        private Button btnAuswertung;
        private Button btnStatistik;
        private Button btnDrucken;
        /// <summary>
        /// Ticks every 500 ms into timer_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Both lists hold blank bitmaps only, 12 of 16 px and 4 of 26 px; entry 2 of the larger
        /// list is the image of the enhanced-mode button.
        /// </summary>
        private ImageList imgList16;
        private ImageList imgList26;
        private FolderBrowserDialog folderBrowserDlg;

        // Turnier
        private Panel panelTurnier;
        private GroupBox gbTurnier;
        private ComboBox cbTurnierAuswahl;
        private TextBox tbTurnierAuswahl;
        private CheckBox cbTurnierEdit;
        private CheckBox cbTurnierNeu;
        private CheckBox cbTurnierAllTs;
        private ComboBox cbTurnierLandesGrp;
        private TextBox tbTurnierVerein;
        private TextBox tbTurnierOrt;
        private Button btnTurEdit;
        private Button btnTurSave;
        private Button btnCanivaImport;
        private Button btnBSysImport;
        private Button btnTurnierExport;
        private DateTimePicker dtpTurnierVon;
        private DateTimePicker dtpTurnierBis;
        private TextBox tbTurnierLr;
        private GroupBox gbTurnierPrfLtg;
        private TextBox tbPrfLtgStrasse;
        private TextBox tbPrfLtgPlz;
        private TextBox tbPrfLtgOrt;
        private TextBox tbPrfLtgTelefon;
        private Panel panelTerminschutz;
        private Button button13;
        /// <summary>
        /// One box per tournament day, seven in all, placed 135 px apart and named tbTurnierTsNr1
        /// to tbTurnierTsNr7.
        /// </summary>
        private TextBox[] tbTurnierTsNr;

        // Meldungen: Hundeführer, Hund, Teams und ihre Starts
        private Panel panelTeams;
        private GroupBox gbHundefuehrer;
        private TextBox tbHfVorname;
        private TextBox tbHfNachname;
        private TextBox tbHfMtglnr;
        private Panel pHfGeschlecht;
        private RadioButton rbHfMale;
        private RadioButton rbHfFemale;
        private Button btnHfdEdit;
        private CheckBox cbHfdEdit;
        private Button btnChgNames;
        private GroupBox gbHund;
        private Panel pHundGeschlecht;
        private RadioButton rbHundRuede;
        private RadioButton rbHundHuendin;
        private Panel pHundClass;
        private RadioButton rbHundClass1;
        private RadioButton rbHundClass2;
        private RadioButton rbHundClass3;
        private CheckBox cbHundMeasure;
        private TextBox tbHdChipNr;
        private TextBox tbHdTaetoNr;
        private TextBox tbHdLbNr;
        private TextBox tbHdZbNr;
        private Button btnHdEdit;
        private CheckBox cbHdEdit;
        private GroupBox gbTeam;
        private Label lTeamStartnr;
        private Button btnNrEdit;
        private CheckBox cbNrEdit;
        private Button btnNrCancel;
        private TextBox tbTeamStartgebuehr;
        private TextBox tbHundChipnr;
        private TextBox tbHundZbNr;
        private Button btnTeamEdit;
        private Button btnTeamRemove;
        private Button btnStartNoAutomat;
        private Button button9;
        private TextBox navTurnierChg;
        private TextBox navTurnierCbChg;
        private Button navTurnierBtnChange;
        private DataGridView dgTurTeams;
        private TabControl tabTurnier;
        private TabPage tabTurStarts;
        private DataGridView dgvTurDiszData;
        private DataGridView dgvTurStarts;

        // Stammdaten
        private Panel panelStamm;
        private BindingSource bsDisz;
        private BindingNavigator bNavDisz;
        private ToolStripTextBox bNavDiszPos;
        private ToolStripButton bNavDiszAdd;
        private ToolStripButton bNavDiszDelete;
        private ToolStripButton bNavDiszSave;
        private ToolStripButton bNavDiszEnhanced;
        private DataGridView dgvStammDisz;
        private BindingSource bsClass;
        private BindingNavigator bNavClass;
        private ToolStripTextBox bNavClassPos;
        private ToolStripButton bNavClassAdd;
        private ToolStripButton bNavClassDelete;
        private ToolStripButton bNavClassSave;
        private DataGridView dgvStammClass;

        // Wettkampf
        private Panel panelMainWettkampf;
        private TabControl tabControlWk;
        private TabPage tabWkAktiv;
        /// <summary>
        /// Disabled as a whole in ring-PC mode by setAnlagenModus.
        /// </summary>
        private TabPage tabWkBuero;
        private TabPage tabWkAnlage;
        // Tab aktiv (Live-Rangliste)
        private Label lWkTurniertitel;
        private Label lWkDisziplin;
        private Label lWkKlasse;
        private Label lWkPrfLtg;
        private Label lWkRichter;
        private Label lWkAnzahl;
        private Label lWkLaenge;
        private Label lWkStdZeit;
        private Label lWkMaxzeit;
        private Label lWkMSec;
        private Panel pWkFaktor;
        private Label lWkFaktor;
        private Label lWkMinMSec;
        private Button btnWkRefresh;
        /// <summary>
        /// Hidden when the form is built; a click runs btnZdbAktualisieren.
        /// </summary>
        private Button btnSyncZDB;
        private DataGridView dgvRanking;
        // Tab Büro
        private ComboBox cbBueroDisziplin;
        private ComboBox cbBueroKlasse;
        private ComboBox cbBueroTag;
        private CheckBox cbBueroAllParcours;
        private TextBox tbBueroLaenge;
        private TextBox tbBueroMsek;
        private TextBox tbBueroSollzeit;
        private TextBox tbBueroMaxFaktor;
        private TextBox tbBueroMaxzeit;
        private TextBox tbBueroFaktor;
        private TextBox tbBueroMinMsek;
        private TextBox tbBueroAnzahl;
        /// <summary>
        /// Lies on top of tbBueroLr at the same position; the combo is brought to the front.
        /// </summary>
        private ComboBox cbBueroLr;
        private TextBox tbBueroLr;
        private GroupBox gbBueroStartpos;
        private RadioButton rbBueroReverseStartPos;
        private RadioButton rbBueroSortStartNr;
        private RadioButton rbBueroSortFromBefore;
        private ComboBox cbBueroDszReverse;
        private Button btnReverseStartpos;
        private Button btnPrintNewStartlist;
        private GroupBox gbBueroSync;
        /// <summary>
        /// The three checkboxes share cbBueroSync3_CheckedChanged; the labels beside them start red
        /// and open the folder dialog through lBueroSync_Click.
        /// </summary>
        private CheckBox cbBueroSync1;
        private CheckBox cbBueroSync2;
        private CheckBox cbBueroSync3;
        private Label lBueroSync1;
        private Label lBueroSync2;
        private Label lBueroSync3;
        private Button button7;
        /// <summary>
        /// The plus and minus buttons share one handler per counter, btnFehler_Click and
        /// btnVerweigerungen_Click.
        /// </summary>
        private Button btnFehlerPlus;
        private Button btnFehlerMinus;
        private Button btnVerwPlus;
        private Button btnVerwMinus;
        private Button btnDis;
        /// <summary>
        /// Its DataSource is read as a DataView by syncLocalWithZdb, which patches rows through it.
        /// </summary>
        private BindingSource bsBuero;
        private BindingNavigator navBuero;
        private DataGridView dgvBuero;

        // Auswertung und Statistik
        private Panel panelAuswertung;
        private Panel pAwWertung;
        private TabPage tabAwEinzel;
        private RadioButton rbAwElAlle;
        private ComboBox cbAwKombiDisziplin1;
        private ComboBox cbAwKombiDisziplin2;
        private ComboBox cbAwKombiKlasse;
        private RadioButton rbAwKombiAlle;
        private RadioButton rbAwKombiJgd;
        private RadioButton rbAwKombiOhneJgd;
        private GroupBox gbAwParcours;
        /// <summary>
        /// The Lauf 1 and Lauf 2 boxes form the two columns of a seven-row grid, one row per course
        /// value, 23 px apart.
        /// </summary>
        private TextBox tbAwLr2;
        private TextBox tbAwLaenge1;
        private TextBox tbAwLaenge2;
        private TextBox tbAwSollZeit1;
        private TextBox tbAwSollZeit2;
        private TextBox tbAwMaxZeit1;
        private TextBox tbAwMaxZeit2;
        private TextBox tbAwMSec1;
        private TextBox tbAwMSec2;
        private TextBox tbAwFaktor1;
        private TextBox tbAwFaktor2;
        private TextBox tbAwMinMSek1;
        private TextBox tbAwMinMSek2;
        private Label lAwRanglisteDisziplin;
        private Label lAwKlasse;
        private Label lAwAnzahl;
        private TextBox tbAwPrfLtg;
        private GroupBox gbAwDrucken;
        private Button btnAwPrtRangliste;
        private Button btnPrintLuEtiketten;
        private Button btnAwExport;
        private Panel pAwStatistik;
        private Button btnAwPrtBericht;

        // Drucken
        private Panel panelDrucken;
        private GroupBox gbPrtStartliste;
        private ComboBox cbPrtStDisziplinen;
        private ComboBox cbPrtStClasses;
        /// <summary>
        /// Seven day buttons 45 px apart, day 1 checked at start.
        /// </summary>
        private RadioButton rbPrtStTag1;
        private RadioButton rbPrtStTag2;
        private RadioButton rbPrtStTag3;
        private RadioButton rbPrtStTag4;
        private RadioButton rbPrtStTag5;
        private RadioButton rbPrtStTag6;
        private RadioButton rbPrtStTag7;
        private Button btnStartlistePrt;
        private Button btnEinmessenPrt;
        private GroupBox gbPrtIdentListe;
        private RadioButton rbPrtIdDay1;
        private RadioButton rbPrtIdDay2;
        private RadioButton rbPrtIdDay3;
        private RadioButton rbPrtIdDay4;
        private RadioButton rbPrtIdDay5;
        private RadioButton rbPrtIdDay6;
        private RadioButton rbPrtIdDay7;
        private CheckBox cbPrtIdDays;
        private Button btnPrtIdentListe;

        /// <summary>
        /// Legt ein Steuerelement mit Text, Position und Größe in seinen Container.
        /// </summary>
        private static T put<T>(Control parent, T c, string text, int x, int y, int w, int h) where T : Control
        {
            // Returns the control with its own type so callers can assign it to a field and attach
            // handlers in one line, e.g. put(...).Click += ....
            c.Text = text;
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
            parent.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Beschriftung links neben einem Eingabefeld.
        /// </summary>
        private static Label cap(Control parent, string text, int x, int y, int w)
        {
            // All captions are 20 px high and left-aligned.
            return put(parent, new Label() { TextAlign = ContentAlignment.MiddleLeft }, text, x, y, w, 20);
        }

        private static DataGridView grid(DataGridView dgv, bool readOnly)
        {
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = readOnly;
            dgv.BackgroundColor = SystemColors.Window;
            // Read-only grids select one whole row and hide row headers; editable ones keep the
            // default selection.
            if (readOnly)
            {
                dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                dgv.MultiSelect = false;
                dgv.RowHeadersVisible = false;
            }
            return dgv;
        }

        /// <summary>
        /// Navigator einer BindingSource: Blättern und Position; Neu/Löschen machen die eigenen Knöpfe.
        /// </summary>
        private BindingNavigator navigator(BindingSource bs, ToolStripTextBox pos)
        {
            BindingNavigator nav = new BindingNavigator(this.components);
            nav.BindingSource = bs;
            // Without built-in add and delete items, the page's own Neu and Löschen buttons are
            // the only way the navigator row set changes.
            nav.AddNewItem = null;
            nav.DeleteItem = null;
            nav.Dock = DockStyle.None;
            nav.GripStyle = ToolStripGripStyle.Hidden;
            nav.MoveFirstItem = new ToolStripButton("|<");
            nav.MovePreviousItem = new ToolStripButton("<");
            // The caller supplies the position box so it can keep it in a field, as with
            // bNavDiszPos.
            nav.PositionItem = pos;
            pos.BorderStyle = BorderStyle.FixedSingle;
            pos.Margin = new Padding(2, 0, 12, 0);
            nav.CountItem = new ToolStripLabel();
            // The count label reads e.g. "von 12" for twelve rows.
            nav.CountItemFormat = "von {0}";
            nav.MoveNextItem = new ToolStripButton(">");
            nav.MoveLastItem = new ToolStripButton(">|");
            nav.Items.AddRange(new ToolStripItem[] { nav.MoveFirstItem, nav.MovePreviousItem, pos, nav.CountItem, nav.MoveNextItem, nav.MoveLastItem });
            return nav;
        }

        /// <summary>
        /// Creates every control top to bottom, area by area. X0 = 172 puts the content panels
        /// right of the 161 px navigation panel, and all area panels share the rectangle X0, Y0, W
        /// = 984, H = 728. Navigation buttons are stacked 48 px apart from y 10. In the office tab,
        /// Sollzeit and Maxzeit both call tbBueroSollMaxzeit_Leave on leaving, and the three
        /// selection boxes share cbBuero_SelectedIndexChanged. The closing reflection loop names
        /// each Control or ToolStripItem field that still has no name after its field, so names set
        /// explicitly, like the day boxes, stay.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            const int X0 = 172, Y0 = 27, W = 984, H = 728;
            AnchorStyles tbl = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            AnchorStyles all = tbl | AnchorStyles.Right;

            // Komponenten
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.timer.Interval = 500;
            this.timer.Tick += this.timer_Tick;
            this.imgList16 = new ImageList(this.components);
            this.imgList16.ImageSize = new Size(16, 16);
            for (int i = 0; i < 12; i++) this.imgList16.Images.Add(new Bitmap(16, 16));
            this.imgList26 = new ImageList(this.components);
            this.imgList26.ImageSize = new Size(26, 26);
            for (int i = 0; i < 4; i++) this.imgList26.Images.Add(new Bitmap(26, 26));
            this.folderBrowserDlg = new FolderBrowserDialog();
            this.prtDoc = new PrintDocument();
            this.prtDoc.PrintPage += this.prtDoc_PrintPage;
            this.prtDlgOrg = new PrintDialog();
            this.prtDlgOrg.Document = this.prtDoc;
            this.prtDlgOrg.UseEXDialog = true;
            this.printPreviewDlg = new PrintPreviewDialog();
            this.printPreviewDlg.Document = this.prtDoc;
            this.printPreviewDlg.Size = new Size(900, 700);
            this.printPreviewDlg.Shown += this.printPreviewDlg_Shown;

            // Menü
            this.menuStrip1 = new MenuStrip();
            this.tsMIEinstellungen = new ToolStripMenuItem("Einstellungen");
            this.tsMIBetriebsmodus = new ToolStripMenuItem("Betriebsmodus");
            this.tsMIanlage = new ToolStripMenuItem("Anlage (Ring-PC)");
            this.tsMIbuero = new ToolStripMenuItem("Büro");
            this.tsMIPfade = new ToolStripMenuItem("Pfade ...");
            this.tsMIBetriebsmodus.DropDownItems.AddRange(new ToolStripItem[] { this.tsMIanlage, this.tsMIbuero });
            this.tsMIEinstellungen.DropDownItems.AddRange(new ToolStripItem[] { this.tsMIBetriebsmodus, this.tsMIPfade });
            this.menuStrip1.Items.Add(this.tsMIEinstellungen);
            this.tsMIanlage.Click += this.tsMIBetriebsmodus_Click;
            this.tsMIbuero.Click += this.tsMIBetriebsmodus_Click;
            this.tsMIPfade.Click += this.tsMIPfade_Click;

            // Navigation
            this.panelNavigation = put(this, new Panel(), "", 0, Y0, 161, H);
            this.panelNavigation.Anchor = tbl;
            this.panelNavigation.BackColor = Color.LightSteelBlue;
            int ny = 10;
            foreach (Button b in new Button[] {
                this.btnTurnier = new Button() { Text = "Turnier" },
                this.btnTeilnehmer = new Button() { Text = "Meldungen" },
                this.btnStammdaten = new Button() { Text = "Stammdaten" },
                this.btnWettkampf = new Button() { Text = "Wettkampf" },
                this.btnAuswertung = new Button() { Text = "Auswertung" },
                this.btnStatistik = new Button() { Text = "Statistik" },
                this.btnDrucken = new Button() { Text = "Drucken" } })
            {
                put(this.panelNavigation, b, b.Text, 8, ny, 145, 40).Click += this.buttonNavigation_Click;
                b.BackColor = SystemColors.Control;
                ny += 48;
            }
            this.linkLabel1 = put(this.panelNavigation, new LinkLabel(), "http://www.maker.example", 8, H - 30, 150, 20);
            this.linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.linkLabel1.LinkClicked += this.linkLabel1_LinkClicked;

            // ---------------- Turnier ----------------
            this.panelTurnier = put(this, new Panel(), "", X0, Y0, W, H);
            this.panelTurnier.Anchor = tbl;
            this.gbTurnier = put(this.panelTurnier, new GroupBox(), "Turnier", 5, 0, 970, 190);
            cap(this.gbTurnier, "Turnier:", 10, 22, 90);
            this.cbTurnierAuswahl = put(this.gbTurnier, new ComboBox(), "", 100, 22, 420, 21);
            this.cbTurnierAuswahl.DisplayMember = "bezeichnung";
            this.cbTurnierAuswahl.SelectedIndexChanged += this.cbTurnierAuswahl_SelectedIndexChanged;
            this.cbTurnierAuswahl.KeyUp += this.cbTurnierAuswahl_KeyUp;
            this.cbTurnierNeu = put(this.gbTurnier, new CheckBox(), "neues Turnier", 540, 22, 130, 20);
            this.cbTurnierAllTs = put(this.gbTurnier, new CheckBox(), "Terminschutz-Nummern", 680, 22, 200, 20);
            this.cbTurnierAllTs.CheckedChanged += this.cbTurnierAllTs_CheckedChanged;
            this.cbTurnierEdit = put(this.gbTurnier, new CheckBox(), "", 900, 22, 20, 20);
            this.cbTurnierEdit.Visible = false;
            cap(this.gbTurnier, "Bezeichnung:", 10, 52, 90);
            this.tbTurnierAuswahl = put(this.gbTurnier, new TextBox(), "", 100, 52, 420, 20);
            this.tbTurnierAuswahl.TextChanged += this.tbTurnierAuswahl_TextChanged;
            cap(this.gbTurnier, "Landesgruppe:", 10, 82, 90);
            this.cbTurnierLandesGrp = put(this.gbTurnier, new ComboBox(), "", 100, 82, 250, 21);
            this.cbTurnierLandesGrp.DropDownStyle = ComboBoxStyle.DropDown;
            this.cbTurnierLandesGrp.Enabled = false;
            cap(this.gbTurnier, "Verein:", 370, 82, 60);
            this.tbTurnierVerein = put(this.gbTurnier, new TextBox() { Enabled = false }, "", 430, 82, 290, 20);
            cap(this.gbTurnier, "Ort:", 10, 112, 90);
            this.tbTurnierOrt = put(this.gbTurnier, new TextBox() { Enabled = false }, "", 100, 112, 250, 20);
            this.btnTurEdit = put(this.gbTurnier, new Button(), "Bearbeiten", 10, 148, 110, 28);
            this.btnTurEdit.Click += this.btnEdit_Click;
            this.btnTurSave = put(this.gbTurnier, new Button() { Enabled = false }, "Speichern", 130, 148, 110, 28);
            this.btnTurSave.Click += this.btnTurSave_Click;
            this.btnCanivaImport = put(this.gbTurnier, new Button(), "Caniva-Import", 400, 148, 120, 28);
            this.btnCanivaImport.Click += this.btnCanivaImport_Click;
            this.btnBSysImport = put(this.gbTurnier, new Button(), "B-Sys-Import", 530, 148, 120, 28);
            this.btnBSysImport.Click += this.btnBSysImport_Click;
            this.btnTurnierExport = put(this.gbTurnier, new Button(), "Turnier exportieren", 660, 148, 150, 28);
            this.btnTurnierExport.Click += this.btnTurnierExport_Click;
            cap(this.gbTurnier, "Datum:", 370, 112, 60);
            this.dtpTurnierVon = put(this.gbTurnier, new DateTimePicker() { Format = DateTimePickerFormat.Short, Enabled = false }, "", 430, 112, 110, 20);
            cap(this.gbTurnier, "bis", 550, 112, 30);
            this.dtpTurnierBis = put(this.gbTurnier, new DateTimePicker() { Format = DateTimePickerFormat.Short, Enabled = false }, "", 580, 112, 110, 20);
            cap(this.gbTurnier, "Leistungsrichter:", 540, 52, 105);
            this.tbTurnierLr = put(this.gbTurnier, new TextBox() { Enabled = false }, "", 645, 52, 315, 20);

            this.gbTurnierPrfLtg = put(this.panelTurnier, new GroupBox() { Enabled = false }, "Prüfungsleiter", 5, 195, 970, 85);
            cap(this.gbTurnierPrfLtg, "Name:", 10, 22, 70);
            this.tbPrfLtgName = put(this.gbTurnierPrfLtg, new TextBox(), "", 80, 22, 180, 20);
            this.tbPrfLtgName.KeyUp += this.tbTurnierPrfLtg_KeyUp;
            cap(this.gbTurnierPrfLtg, "Vorname:", 275, 22, 60);
            this.tbPrfLtgVorname = put(this.gbTurnierPrfLtg, new TextBox() { ReadOnly = true }, "", 335, 22, 180, 20);
            cap(this.gbTurnierPrfLtg, "Telefon:", 530, 22, 60);
            this.tbPrfLtgTelefon = put(this.gbTurnierPrfLtg, new TextBox() { ReadOnly = true }, "", 590, 22, 180, 20);
            cap(this.gbTurnierPrfLtg, "Straße:", 10, 52, 70);
            this.tbPrfLtgStrasse = put(this.gbTurnierPrfLtg, new TextBox() { ReadOnly = true }, "", 80, 52, 180, 20);
            cap(this.gbTurnierPrfLtg, "PLZ:", 275, 52, 60);
            this.tbPrfLtgPlz = put(this.gbTurnierPrfLtg, new TextBox() { ReadOnly = true }, "", 335, 52, 70, 20);
            cap(this.gbTurnierPrfLtg, "Ort:", 415, 52, 40);
            this.tbPrfLtgOrt = put(this.gbTurnierPrfLtg, new TextBox() { ReadOnly = true }, "", 455, 52, 315, 20);

            this.panelTerminschutz = put(this.panelTurnier, new Panel() { Visible = false, BorderStyle = BorderStyle.FixedSingle }, "", 5, 285, 970, 120);
            cap(this.panelTerminschutz, "Terminschutz-Nummern der Turniertage", 10, 8, 400);
            this.button13 = put(this.panelTerminschutz, new Button(), "Schließen", 860, 6, 95, 25);
            this.button13.Click += this.button13_Click;
            this.tbTurnierTsNr = new TextBox[7];
            for (int i = 0; i < 7; i++)
            {
                cap(this.panelTerminschutz, "Tag " + (i + 1), 10 + i * 135, 45, 40);
                this.tbTurnierTsNr[i] = put(this.panelTerminschutz, new TextBox() { Enabled = false, Name = "tbTurnierTsNr" + (i + 1) }, "", 50 + i * 135, 45, 90, 20);
            }

            // ---------------- Meldungen ----------------
            this.panelTeams = put(this, new Panel() { Visible = false }, "", X0, Y0, W, H);
            this.panelTeams.Anchor = tbl;
            this.panelTeams.VisibleChanged += this.panelStammTeams_VisibleChanged;
            this.gbHundefuehrer = put(this.panelTeams, new GroupBox(), "Hundeführer", 5, 0, 400, 145);
            cap(this.gbHundefuehrer, "Vorname:", 10, 22, 75);
            this.tbHfVorname = put(this.gbHundefuehrer, new TextBox(), "", 85, 22, 200, 20);
            this.btnHfdEdit = put(this.gbHundefuehrer, new Button(), "Details", 300, 20, 90, 26);
            this.btnHfdEdit.Click += this.btnEdit_Click;
            this.cbHfdEdit = put(this.gbHundefuehrer, new CheckBox() { Visible = false }, "", 370, 120, 20, 20);
            cap(this.gbHundefuehrer, "Nachname:", 10, 50, 75);
            this.tbHfNachname = put(this.gbHundefuehrer, new TextBox(), "", 85, 50, 200, 20);
            this.btnChgNames = put(this.gbHundefuehrer, new Button(), "Namen tauschen", 300, 48, 90, 40);
            this.btnChgNames.Click += this.btnChgNames_Click;
            cap(this.gbHundefuehrer, "Mitgl.-Nr.:", 10, 78, 75);
            this.tbHfMtglnr = put(this.gbHundefuehrer, new TextBox(), "", 85, 78, 120, 20);
            cap(this.gbHundefuehrer, "Geschlecht:", 10, 108, 75);
            this.pHfGeschlecht = put(this.gbHundefuehrer, new Panel(), "", 85, 106, 220, 24);
            this.rbHfMale = put(this.pHfGeschlecht, new RadioButton(), "männlich", 0, 2, 100, 20);
            this.rbHfFemale = put(this.pHfGeschlecht, new RadioButton(), "weiblich", 105, 2, 100, 20);
            this.rbHfMale.Click += this.rbHfMale_Click;

            this.gbHund = put(this.panelTeams, new GroupBox(), "Hund", 410, 0, 565, 145);
            cap(this.gbHund, "Geschlecht:", 10, 22, 75);
            this.pHundGeschlecht = put(this.gbHund, new Panel(), "", 85, 20, 180, 24);
            this.rbHundRuede = put(this.pHundGeschlecht, new RadioButton(), "Rüde", 0, 2, 80, 20);
            this.rbHundHuendin = put(this.pHundGeschlecht, new RadioButton(), "Hündin", 85, 2, 90, 20);
            this.cbHundMeasure = put(this.gbHund, new CheckBox(), "einmessen", 280, 22, 100, 20);
            this.btnHdEdit = put(this.gbHund, new Button(), "Details", 465, 20, 90, 26);
            this.btnHdEdit.Click += this.btnEdit_Click;
            this.cbHdEdit = put(this.gbHund, new CheckBox() { Visible = false }, "", 535, 120, 20, 20);
            cap(this.gbHund, "Klasse:", 10, 50, 75);
            this.pHundClass = put(this.gbHund, new Panel(), "", 85, 48, 300, 24);
            this.rbHundClass1 = put(this.pHundClass, new RadioButton(), "Small", 0, 2, 95, 20);
            this.rbHundClass2 = put(this.pHundClass, new RadioButton(), "Medium", 100, 2, 95, 20);
            this.rbHundClass3 = put(this.pHundClass, new RadioButton(), "Large", 200, 2, 95, 20);
            cap(this.gbHund, "Chip-Nr.:", 10, 80, 75);
            this.tbHdChipNr = put(this.gbHund, new TextBox(), "", 85, 80, 180, 20);
            cap(this.gbHund, "Täto-Nr.:", 280, 80, 70);
            this.tbHdTaetoNr = put(this.gbHund, new TextBox(), "", 350, 80, 130, 20);
            cap(this.gbHund, "ZB/Reg-Nr.:", 10, 108, 75);
            this.tbHdZbNr = put(this.gbHund, new TextBox(), "", 85, 108, 180, 20);
            cap(this.gbHund, "LB-Nr.:", 280, 108, 70);
            this.tbHdLbNr = put(this.gbHund, new TextBox(), "", 350, 108, 130, 20);
            foreach (RadioButton rb in new RadioButton[] { this.rbHfMale, this.rbHfFemale, this.rbHundRuede, this.rbHundHuendin, this.rbHundClass1, this.rbHundClass2, this.rbHundClass3 })
                rb.Click += this.rbHfTeam_Click;

            this.gbTeam = put(this.panelTeams, new GroupBox(), "Team", 5, 150, 970, 85);
            cap(this.gbTeam, "Startnr.:", 10, 22, 60);
            this.lTeamStartnr = put(this.gbTeam, new Label() { BorderStyle = BorderStyle.Fixed3D, TextAlign = ContentAlignment.MiddleCenter }, "", 70, 22, 50, 20);
            this.btnNrEdit = put(this.gbTeam, new Button(), "Starts bearbeiten", 130, 19, 130, 26);
            this.btnNrEdit.Click += this.btnEdit_Click;
            this.btnNrCancel = put(this.gbTeam, new Button(), "Abbrechen", 265, 19, 90, 26);
            this.btnNrCancel.Click += this.btnNrCancel_Click;
            this.cbNrEdit = put(this.gbTeam, new CheckBox() { Visible = false }, "", 360, 22, 20, 20);
            cap(this.gbTeam, "Startgebühr:", 385, 22, 80);
            this.tbTeamStartgebuehr = put(this.gbTeam, new TextBox(), "", 465, 22, 70, 20);
            cap(this.gbTeam, "Hund Chip-Nr.:", 550, 22, 95);
            this.tbHundChipnr = put(this.gbTeam, new TextBox(), "", 645, 22, 150, 20);
            cap(this.gbTeam, "Hund ZB-Nr.:", 550, 52, 95);
            this.tbHundZbNr = put(this.gbTeam, new TextBox(), "", 645, 52, 150, 20);
            this.btnTeamEdit = put(this.gbTeam, new Button(), "Team neu/bearbeiten", 10, 50, 150, 28);
            this.btnTeamEdit.Click += this.btnTeamEdit_Click;
            this.btnTeamRemove = put(this.gbTeam, new Button() { Enabled = false }, "Team entfernen", 165, 50, 120, 28);
            this.btnTeamRemove.Click += this.btnTeamRemove_Click;
            this.btnStartNoAutomat = put(this.gbTeam, new Button(), "Startnummern-Automat", 290, 50, 160, 28);
            this.btnStartNoAutomat.Click += this.btnStartNoAutomat_Click;
            this.button9 = put(this.gbTeam, new Button(), "Ergebniszeilen erzeugen", 805, 19, 155, 28);
            this.button9.Click += this.button9_Click;

            cap(this.panelTeams, "Startnummer", 5, 242, 80);
            this.navTurnierChg = put(this.panelTeams, new TextBox(), "", 85, 242, 50, 20);
            cap(this.panelTeams, "tauschen mit", 145, 242, 80);
            this.navTurnierCbChg = put(this.panelTeams, new TextBox(), "", 225, 242, 50, 20);
            this.navTurnierBtnChange = put(this.panelTeams, new Button() { Enabled = false }, "Tauschen", 285, 240, 90, 24);
            this.navTurnierChg.TextChanged += this.navTurnierChg1_TextChanged;
            this.navTurnierCbChg.TextChanged += this.navTurnierChg1_TextChanged;
            this.navTurnierBtnChange.Click += this.navTurnierBtnChange_Click;
            this.dgTurTeams = put(this.panelTeams, grid(new DataGridView(), true), "", 5, 268, 970, 260);
            this.dgTurTeams.Click += this.dgTurTeams_Click;

            this.tabTurnier = put(this.panelTeams, new TabControl(), "", 5, 533, 970, 190);
            this.tabTurnier.Anchor = tbl;
            this.tabTurStarts = new TabPage("Disziplinen und Starts");
            this.tabTurnier.TabPages.Add(this.tabTurStarts);
            this.dgvTurDiszData = put(this.tabTurStarts, grid(new DataGridView(), false), "", 3, 3, 470, 155);
            this.dgvTurStarts = put(this.tabTurStarts, grid(new DataGridView(), false), "", 478, 3, 480, 155);
            this.dgvTurDiszData.Anchor = tbl;
            this.dgvTurStarts.Anchor = tbl;
            this.dgvTurDiszData.CellClick += this.dgvTurDiszData_CellClick;
            foreach (DataGridView dgv in new DataGridView[] { this.dgvTurDiszData, this.dgvTurStarts })
            {
                dgv.RowEnter += this.dgvTur_RowEnter;
                dgv.CellClick += this.dgvTur_CellClick;
            }

            // ---------------- Stammdaten ----------------
            this.panelStamm = put(this, new Panel() { Visible = false }, "", X0, Y0, W, H);
            this.panelStamm.Anchor = tbl;
            this.panelStamm.VisibleChanged += this.panelStammTeams_VisibleChanged;
            put(this.panelStamm, new Label() { Font = new Font(this.Font, FontStyle.Bold) }, "Disziplinen", 5, 3, 300, 20);
            this.bsDisz = new BindingSource(this.components);
            this.bNavDiszPos = new ToolStripTextBox();
            this.bNavDisz = put(this.panelStamm, navigator(this.bsDisz, this.bNavDiszPos), "", 5, 24, 970, 25);
            this.bNavDiszAdd = new ToolStripButton("Neu");
            this.bNavDiszDelete = new ToolStripButton("Löschen");
            this.bNavDiszSave = new ToolStripButton("Speichern");
            this.bNavDiszEnhanced = new ToolStripButton("Erweiterter Modus") { CheckOnClick = true, Image = this.imgList26.Images[2] };
            this.bNavDisz.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), this.bNavDiszAdd, this.bNavDiszDelete, this.bNavDiszSave, new ToolStripSeparator(), this.bNavDiszEnhanced });
            this.bNavDiszAdd.Click += this.bNavAddItemDisz_Click;
            this.bNavDiszDelete.MouseDown += this.bNavDiszDelete_MouseDown;
            this.bNavDiszSave.Click += this.bNavDiszSave_Click;
            this.bNavDiszEnhanced.Click += this.bNavDiszEnhanced_Click;
            this.dgvStammDisz = put(this.panelStamm, grid(new DataGridView(), false), "", 5, 52, 970, 380);
            this.dgvStammDisz.CellEndEdit += this.dgvDisziplinen_CellEndEdit;
            this.dgvStammDisz.Click += this.dgvDisziplinen_Click;
            this.dgvStammDisz.CellMouseUp += this.dgvDisziplinen_CellMouseUp;
            this.dgvStammDisz.CellEnter += this.dgvDisziplinen_CellEnter;
            this.dgvStammDisz.RowPostPaint += this.dgvDisziplinen_RowPostPaint;

            put(this.panelStamm, new Label() { Font = new Font(this.Font, FontStyle.Bold) }, "Klassen", 5, 440, 300, 20);
            this.bsClass = new BindingSource(this.components);
            this.bNavClassPos = new ToolStripTextBox();
            this.bNavClass = put(this.panelStamm, navigator(this.bsClass, this.bNavClassPos), "", 5, 461, 970, 25);
            this.bNavClassAdd = new ToolStripButton("Neu");
            this.bNavClassDelete = new ToolStripButton("Löschen");
            this.bNavClassSave = new ToolStripButton("Speichern");
            this.bNavClass.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), this.bNavClassAdd, this.bNavClassDelete, this.bNavClassSave });
            this.bNavClassAdd.Click += this.bNavClassAdd_Click;
            this.bNavClassDelete.MouseDown += this.bNavClassDelete_MouseDown;
            this.bNavClassDelete.Click += this.bNavClassDelete_Click;
            this.dgvStammClass = put(this.panelStamm, grid(new DataGridView(), false), "", 5, 489, 970, 234);
            this.dgvStammClass.Anchor = tbl;
            this.dgvStammClass.CellEndEdit += this.dgvKlassen_CellEndEdit;
            this.dgvStammClass.Click += this.dgvKlassen_Click;
            this.dgvStammClass.CellEnter += this.dgvKlassen_CellEnter;
            this.dgvStammClass.EditingControlShowing += this.dgvKlassen_EditingControlShowing;

            // ---------------- Wettkampf ----------------
            this.panelMainWettkampf = put(this, new Panel() { Visible = false }, "", X0, Y0, W, H);
            this.panelMainWettkampf.Anchor = tbl;
            this.tabControlWk = put(this.panelMainWettkampf, new TabControl() { Dock = DockStyle.Fill }, "", 0, 0, W, H);
            this.tabWkAktiv = new TabPage("aktiv: Rangliste");
            this.tabWkBuero = new TabPage("Büro");
            this.tabWkAnlage = new TabPage("Anlage");
            this.tabControlWk.TabPages.AddRange(new TabPage[] { this.tabWkAktiv, this.tabWkBuero, this.tabWkAnlage });
            this.tabControlWk.SelectedIndexChanged += this.tabControlWk_SelectedIndexChanged;

            // Tab aktiv
            Control p = this.tabWkAktiv;
            this.lWkTurniertitel = put(p, new Label() { Font = new Font(this.Font.FontFamily, 14f, FontStyle.Bold) }, "", 8, 6, 950, 26);
            this.lWkDisziplin = put(p, new Label() { Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold) }, "", 8, 34, 400, 24);
            this.lWkKlasse = put(p, new Label() { Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold) }, "", 420, 34, 300, 24);
            cap(p, "Prüfungsleiter:", 8, 62, 95);
            this.lWkPrfLtg = put(p, new Label(), "", 103, 62, 220, 20);
            cap(p, "Leistungsrichter:", 330, 62, 105);
            this.lWkRichter = put(p, new Label(), "", 435, 62, 220, 20);
            cap(p, "Anzahl:", 665, 62, 55);
            this.lWkAnzahl = put(p, new Label(), "", 720, 62, 60, 20);
            cap(p, "Länge:", 8, 88, 50);
            this.lWkLaenge = put(p, new Label(), "", 58, 88, 60, 20);
            cap(p, "Standardzeit:", 125, 88, 85);
            this.lWkStdZeit = put(p, new Label(), "", 210, 88, 60, 20);
            cap(p, "Maxzeit:", 280, 88, 55);
            this.lWkMaxzeit = put(p, new Label(), "", 335, 88, 60, 20);
            cap(p, "m/s:", 405, 88, 35);
            this.lWkMSec = put(p, new Label(), "", 440, 88, 60, 20);
            this.pWkFaktor = put(p, new Panel(), "", 510, 86, 260, 24);
            cap(this.pWkFaktor, "Faktor:", 0, 2, 50);
            this.lWkFaktor = put(this.pWkFaktor, new Label(), "", 50, 2, 60, 20);
            cap(this.pWkFaktor, "min. m/s:", 120, 2, 65);
            this.lWkMinMSec = put(this.pWkFaktor, new Label(), "", 185, 2, 60, 20);
            foreach (Label l in new Label[] { this.lWkPrfLtg, this.lWkRichter, this.lWkAnzahl, this.lWkLaenge, this.lWkStdZeit, this.lWkMaxzeit, this.lWkMSec, this.lWkFaktor, this.lWkMinMSec })
                l.TextAlign = ContentAlignment.MiddleLeft;
            this.btnWkRefresh = put(p, new Button(), "Aktualisieren", 790, 58, 170, 26);
            this.btnWkRefresh.Click += this.btnWkRefresh_Click;
            this.btnSyncZDB = put(p, new Button() { Visible = false }, "Zentral-DB abgleichen", 790, 86, 170, 26);
            this.btnSyncZDB.Click += this.btnZdbAktualisieren;
            this.dgvRanking = put(p, grid(new DataGridView(), true), "", 8, 118, 952, 550);
            this.dgvRanking.Anchor = all;
            this.dgvRanking.Resize += this.dgvRanking_Resize;

            // Tab Büro
            p = this.tabWkBuero;
            cap(p, "Disziplin:", 8, 8, 65);
            this.cbBueroDisziplin = put(p, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 73, 8, 200, 21);
            cap(p, "Klasse:", 285, 8, 50);
            this.cbBueroKlasse = put(p, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 335, 8, 150, 21);
            cap(p, "Tag:", 497, 8, 35);
            this.cbBueroTag = put(p, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 532, 8, 60, 21);
            foreach (ComboBox cb in new ComboBox[] { this.cbBueroDisziplin, this.cbBueroKlasse, this.cbBueroTag })
                cb.SelectedIndexChanged += this.cbBuero_SelectedIndexChanged;
            this.cbBueroAllParcours = put(p, new CheckBox(), "alle Parcours", 610, 8, 150, 21);
            cap(p, "Länge (m):", 8, 38, 70);
            this.tbBueroLaenge = put(p, new TextBox(), "0", 78, 38, 55, 20);
            cap(p, "m/s:", 143, 38, 35);
            this.tbBueroMsek = put(p, new TextBox(), "0", 178, 38, 50, 20);
            cap(p, "Sollzeit (s):", 238, 38, 75);
            this.tbBueroSollzeit = put(p, new TextBox(), "0", 313, 38, 50, 20);
            cap(p, "Max-Faktor:", 373, 38, 75);
            this.tbBueroMaxFaktor = put(p, new TextBox(), "1,50", 448, 38, 50, 20);
            cap(p, "Maxzeit (s):", 508, 38, 75);
            this.tbBueroMaxzeit = put(p, new TextBox(), "0", 583, 38, 50, 20);
            cap(p, "Leistungsrichter:", 645, 38, 105);
            this.tbBueroLr = put(p, new TextBox(), "", 750, 38, 215, 20);
            this.cbBueroLr = put(p, new ComboBox(), "", 750, 38, 215, 21);
            this.cbBueroLr.BringToFront();
            cap(p, "Faktor:", 8, 66, 70);
            this.tbBueroFaktor = put(p, new TextBox() { ReadOnly = true }, "0", 78, 66, 55, 20);
            cap(p, "min. m/s:", 143, 66, 60);
            this.tbBueroMinMsek = put(p, new TextBox() { ReadOnly = true }, "0", 203, 66, 50, 20);
            cap(p, "Anzahl:", 263, 66, 50);
            this.tbBueroAnzahl = put(p, new TextBox() { ReadOnly = true }, "0", 313, 66, 50, 20);
            foreach (TextBox tb in new TextBox[] { this.tbBueroLaenge, this.tbBueroSollzeit, this.tbBueroMsek, this.tbBueroMaxFaktor })
            {
                tb.KeyUp += this.tbBueroLaenge_KeyUp;
                tb.KeyPress += (tb == this.tbBueroSollzeit) ? new KeyPressEventHandler(this.tbBueroSollzeit_KeyPress) : this.tbBueroLaenge_KeyPress;
            }
            foreach (TextBox tb in new TextBox[] { this.tbBueroLaenge, this.tbBueroSollzeit, this.tbBueroMsek, this.tbBueroMaxFaktor, this.tbBueroMaxzeit })
                tb.Enter += this.tb_SelectAll;
            this.tbBueroMaxzeit.KeyUp += this.tbBueroMaxzeit_KeyUp;
            this.tbBueroMaxzeit.KeyPress += this.tbBueroLaenge_KeyPress;
            this.tbBueroSollzeit.Leave += this.tbBueroSollMaxzeit_Leave;
            this.tbBueroMaxzeit.Leave += this.tbBueroSollMaxzeit_Leave;
            this.tbBueroLaenge.KeyDown += this.tbBueroLaenge_KeyDown;
            this.tbBueroLaenge.TextChanged += this.tbBueroLaenge_TextChanged;
            this.cbBueroLr.SelectedIndexChanged += this.cbBueroLr_SelectedIndexChanged;
            this.cbBueroLr.TextChanged += this.cbBueroLr_TextChanged;
            this.tbBueroLr.Enter += this.tbBueroLr_Enter;
            this.tbBueroLr.TextChanged += this.tbBueroLr_TextChanged;

            this.gbBueroStartpos = put(p, new GroupBox(), "Startreihenfolge", 8, 94, 470, 112);
            this.rbBueroReverseStartPos = put(this.gbBueroStartpos, new RadioButton(), "umkehren", 10, 20, 150, 20);
            this.rbBueroSortStartNr = put(this.gbBueroStartpos, new RadioButton(), "nach Startnummer", 10, 45, 150, 20);
            this.rbBueroSortFromBefore = put(this.gbBueroStartpos, new RadioButton(), "nach Ergebnis von:", 10, 70, 150, 20);
            this.cbBueroDszReverse = put(this.gbBueroStartpos, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 160, 70, 160, 21);
            foreach (RadioButton rb in new RadioButton[] { this.rbBueroReverseStartPos, this.rbBueroSortStartNr, this.rbBueroSortFromBefore })
                rb.CheckedChanged += this.rbBueroChangeStartPos_CheckedChanged;
            this.btnReverseStartpos = put(this.gbBueroStartpos, new Button(), "Reihenfolge ändern", 330, 16, 130, 40);
            this.btnReverseStartpos.Click += this.btnReverseStartpos_Click;
            this.btnPrintNewStartlist = put(this.gbBueroStartpos, new Button() { Enabled = false }, "neue Startliste drucken", 330, 62, 130, 40);
            this.btnPrintNewStartlist.Click += this.btnPrintNewStartlist_Click;

            this.gbBueroSync = put(p, new GroupBox(), "Abgleich mit den Ring-PCs", 485, 94, 480, 112);
            this.cbBueroSync1 = put(this.gbBueroSync, new CheckBox(), "ZMA 1:", 10, 20, 70, 20);
            this.cbBueroSync2 = put(this.gbBueroSync, new CheckBox(), "ZMA 2:", 10, 45, 70, 20);
            this.cbBueroSync3 = put(this.gbBueroSync, new CheckBox(), "ZMA 3:", 10, 70, 70, 20);
            this.lBueroSync1 = put(this.gbBueroSync, new Label(), "ungesetzt ...klick mich", 80, 20, 295, 20);
            this.lBueroSync2 = put(this.gbBueroSync, new Label(), "ungesetzt ...klick mich", 80, 45, 295, 20);
            this.lBueroSync3 = put(this.gbBueroSync, new Label(), "ungesetzt ...klick mich", 80, 70, 295, 20);
            foreach (CheckBox cb in new CheckBox[] { this.cbBueroSync1, this.cbBueroSync2, this.cbBueroSync3 })
                cb.CheckedChanged += this.cbBueroSync3_CheckedChanged;
            foreach (Label l in new Label[] { this.lBueroSync1, this.lBueroSync2, this.lBueroSync3 })
            {
                l.TextAlign = ContentAlignment.MiddleLeft;
                l.ForeColor = Color.Red;
                l.Cursor = Cursors.Hand;
                l.Click += this.lBueroSync_Click;
            }
            this.button7 = put(this.gbBueroSync, new Button(), "Abgleichen", 385, 18, 85, 28);
            this.button7.Click += this.button7_Click;

            this.btnFehlerPlus = put(p, new Button(), "Fehler +", 8, 212, 75, 26);
            this.btnFehlerMinus = put(p, new Button(), "Fehler -", 88, 212, 75, 26);
            this.btnVerwPlus = put(p, new Button(), "Verw. +", 168, 212, 75, 26);
            this.btnVerwMinus = put(p, new Button(), "Verw. -", 248, 212, 75, 26);
            this.btnDis = put(p, new Button(), "Dis", 328, 212, 75, 26);
            this.btnFehlerPlus.Click += this.btnFehler_Click;
            this.btnFehlerMinus.Click += this.btnFehler_Click;
            this.btnVerwPlus.Click += this.btnVerweigerungen_Click;
            this.btnVerwMinus.Click += this.btnVerweigerungen_Click;
            this.btnDis.Click += this.btnDis_Click;
            this.bsBuero = new BindingSource(this.components);
            this.navBuero = put(p, navigator(this.bsBuero, new ToolStripTextBox()), "", 415, 213, 300, 25);
            this.dgvBuero = put(p, new DataGridView(), "", 8, 244, 952, 424);
            this.dgvBuero.Anchor = all;
            this.dgvBuero.AllowUserToAddRows = false;
            this.dgvBuero.AllowUserToDeleteRows = false;
            this.dgvBuero.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvBuero.MultiSelect = false;
            this.dgvBuero.BackgroundColor = SystemColors.Window;
            this.dgvBuero.CellEndEdit += this.dgvBuero_CellEndEdit;
            this.dgvBuero.CellMouseDown += this.dgvBuero_CellMouseDown;
            this.dgvBuero.Resize += this.dgvBuero_Resize;

            // Tab Anlage
            put(this.tabWkAnlage, new Label(), "Die Auswahl dieser Seite öffnet das Wettkampffenster der Anlage (Ring-PC); die Rangliste läuft dann auf der Seite \"aktiv\" mit.", 10, 10, 900, 40);

            // ---------------- Auswertung / Statistik ----------------
            this.panelAuswertung = put(this, new Panel() { Visible = false }, "", X0, Y0, W, H);
            this.panelAuswertung.Anchor = tbl;
            cap(this.panelAuswertung, "Tag:", 5, 5, 35);
            this.cbAwTag = put(this.panelAuswertung, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 40, 5, 180, 21);
            this.cbAwTag.SelectedIndexChanged += this.cbAwTag_SelectedIndexChanged;
            this.pAwWertung = put(this.panelAuswertung, new Panel(), "", 0, 32, W, 292);
            this.tabCtlAuswertung = put(this.pAwWertung, new TabControl(), "", 5, 0, 600, 200);
            this.tabAwEinzel = new TabPage("Einzelwertung");
            this.tabAwKombi = new TabPage("Kombiwertung");
            this.tabCtlAuswertung.TabPages.AddRange(new TabPage[] { this.tabAwEinzel, this.tabAwKombi });
            p = this.tabAwEinzel;
            cap(p, "Disziplin:", 8, 10, 75);
            this.cbAwElDisziplin = put(p, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 85, 10, 250, 21);
            cap(p, "Klasse:", 8, 40, 75);
            this.cbAwElKlasse = put(p, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 85, 40, 250, 21);
            cap(p, "Wertung:", 8, 72, 75);
            Panel pj = put(p, new Panel(), "", 85, 70, 400, 24);
            this.rbAwElAlle = put(pj, new RadioButton() { Checked = true }, "alle", 0, 2, 80, 20);
            this.rbAwElJgd = put(pj, new RadioButton(), "nur Jugend", 90, 2, 110, 20);
            this.rbAwElOhneJgd = put(pj, new RadioButton(), "ohne Jugend", 210, 2, 120, 20);
            p = this.tabAwKombi;
            cap(p, "Disziplin 1:", 8, 10, 75);
            this.cbAwKombiDisziplin1 = put(p, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 85, 10, 250, 21);
            cap(p, "Disziplin 2:", 8, 40, 75);
            this.cbAwKombiDisziplin2 = put(p, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 85, 40, 250, 21);
            cap(p, "Klasse:", 8, 70, 75);
            this.cbAwKombiKlasse = put(p, new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList }, "", 85, 70, 250, 21);
            cap(p, "Wertung:", 8, 102, 75);
            pj = put(p, new Panel(), "", 85, 100, 400, 24);
            this.rbAwKombiAlle = put(pj, new RadioButton() { Checked = true }, "alle", 0, 2, 80, 20);
            this.rbAwKombiJgd = put(pj, new RadioButton(), "nur Jugend", 90, 2, 110, 20);
            this.rbAwKombiOhneJgd = put(pj, new RadioButton(), "ohne Jugend", 210, 2, 120, 20);
            foreach (ComboBox cb in new ComboBox[] { this.cbAwElDisziplin, this.cbAwElKlasse, this.cbAwKombiDisziplin1, this.cbAwKombiDisziplin2, this.cbAwKombiKlasse })
                cb.SelectedIndexChanged += this.cbAwDisziplin_SelectedIndexChanged;
            foreach (RadioButton rb in new RadioButton[] { this.rbAwElJgd, this.rbAwElOhneJgd, this.rbAwKombiJgd, this.rbAwKombiOhneJgd })
                rb.CheckedChanged += this.rbAw_CheckedChanged;

            this.gbAwParcours = put(this.pAwWertung, new GroupBox(), "Parcours", 610, 0, 365, 200);
            cap(this.gbAwParcours, "Lauf 1", 120, 14, 115);
            cap(this.gbAwParcours, "Lauf 2", 240, 14, 115);
            string[] awRows = { "Leistungsrichter:", "Länge (m):", "Sollzeit (s):", "Maxzeit (s):", "m/s:", "Faktor:", "min. m/s:" };
            TextBox[,] awTb = {
                { this.tbAwLr1 = new TextBox(), this.tbAwLr2 = new TextBox() },
                { this.tbAwLaenge1 = new TextBox(), this.tbAwLaenge2 = new TextBox() },
                { this.tbAwSollZeit1 = new TextBox(), this.tbAwSollZeit2 = new TextBox() },
                { this.tbAwMaxZeit1 = new TextBox(), this.tbAwMaxZeit2 = new TextBox() },
                { this.tbAwMSec1 = new TextBox(), this.tbAwMSec2 = new TextBox() },
                { this.tbAwFaktor1 = new TextBox(), this.tbAwFaktor2 = new TextBox() },
                { this.tbAwMinMSek1 = new TextBox(), this.tbAwMinMSek2 = new TextBox() } };
            for (int r = 0; r < awRows.Length; r++)
            {
                cap(this.gbAwParcours, awRows[r], 8, 36 + r * 23, 110);
                put(this.gbAwParcours, awTb[r, 0], "", 120, 36 + r * 23, 115, 20);
                put(this.gbAwParcours, awTb[r, 1], "", 240, 36 + r * 23, 115, 20);
            }
            this.lAwRanglisteDisziplin = put(this.pAwWertung, new Label() { Font = new Font(this.Font, FontStyle.Bold) }, "", 5, 206, 330, 22);
            this.lAwKlasse = put(this.pAwWertung, new Label() { Font = new Font(this.Font, FontStyle.Bold) }, "", 340, 206, 150, 22);
            this.lAwAnzahl = put(this.pAwWertung, new Label(), "", 495, 206, 110, 22);
            cap(this.pAwWertung, "Prüfungsleiter:", 610, 206, 95);
            this.tbAwPrfLtg = put(this.pAwWertung, new TextBox(), "", 705, 206, 270, 20);
            this.gbAwDrucken = put(this.pAwWertung, new GroupBox() { Enabled = false }, "Drucken und Export", 5, 233, 970, 56);
            this.btnAwPrtRangliste = put(this.gbAwDrucken, new Button(), "Rangliste drucken", 10, 20, 150, 28);
            this.btnAwPrtRangliste.Click += this.btnPrtResultListe_Click;
            this.btnPrintLuEtiketten = put(this.gbAwDrucken, new Button(), "LU-Etiketten drucken", 340, 20, 160, 28);
            this.btnPrintLuEtiketten.Click += this.btnPrintLuEtiketten_Click;
            this.btnAwExport = put(this.gbAwDrucken, new Button(), "Ergebnisse exportieren", 505, 20, 170, 28);
            this.btnAwExport.Click += this.btnAwExport_Click;

            this.pAwStatistik = put(this.panelAuswertung, new Panel() { Visible = false }, "", 0, 32, W, 292);
            p = this.pAwStatistik;
            put(p, new Label() { Font = new Font(this.Font, FontStyle.Bold) }, "Verbandsstatistik", 5, 2, 300, 20);
            string[] stCap = { "Landesverband:", "Kreisgruppe:", "Verein:", "VA-Datum:", "Terminschutz-Nr.:", "Prüfungsleiter:", "Leistungsrichter 1:", "Leistungsrichter 2:", "Leistungsrichter 3:" };
            TextBox[] stTb = {
                this.tbStatLvName = new TextBox(), this.tbStatKgName = new TextBox(), this.tbStatVereinName = new TextBox(),
                this.tbStatVaDatum = new TextBox(), this.tbStatTs = new TextBox(), this.tbStatPrfLtgName = new TextBox(),
                this.tbStatLr1Name = new TextBox(), this.tbStatLr2Name = new TextBox(), this.tbStatLr3Name = new TextBox() };
            for (int i = 0; i < stTb.Length; i++)
            {
                cap(p, stCap[i], 5 + (i / 3) * 325, 30 + (i % 3) * 28, 115);
                put(p, stTb[i], "", 120 + (i / 3) * 325, 30 + (i % 3) * 28, 195, 20);
            }
            this.btnAwPrtBericht = put(p, new Button(), "Verbandsbericht drucken", 5, 120, 200, 30);
            this.btnAwPrtBericht.Click += this.btnAwPrtBericht_Click;

            this.dgvAwResults = put(this.panelAuswertung, grid(new DataGridView(), true), "", 5, 328, 970, 395);
            this.dgvAwResults.Anchor = tbl;
            this.dgvAwResults.Resize += this.dgvAwResults_Resize;

            // ---------------- Drucken ----------------
            this.panelDrucken = put(this, new Panel() { Visible = false }, "", X0, Y0, W, H);
            this.panelDrucken.Anchor = tbl;
            this.panelDrucken.VisibleChanged += this.panelDrucken_VisibleChanged;
            this.gbPrtStartliste = put(this.panelDrucken, new GroupBox(), "Startliste und Einmessliste", 5, 5, 600, 165);
            cap(this.gbPrtStartliste, "Disziplin:", 10, 24, 70);
            this.cbPrtStDisziplinen = put(this.gbPrtStartliste, new ComboBox(), "", 80, 24, 250, 21);
            cap(this.gbPrtStartliste, "Klasse:", 10, 54, 70);
            this.cbPrtStClasses = put(this.gbPrtStartliste, new ComboBox(), "", 80, 54, 250, 21);
            cap(this.gbPrtStartliste, "Tag:", 10, 84, 70);
            RadioButton[] stTag = {
                this.rbPrtStTag1 = new RadioButton() { Checked = true }, this.rbPrtStTag2 = new RadioButton(), this.rbPrtStTag3 = new RadioButton(),
                this.rbPrtStTag4 = new RadioButton(), this.rbPrtStTag5 = new RadioButton(), this.rbPrtStTag6 = new RadioButton(), this.rbPrtStTag7 = new RadioButton() };
            for (int i = 0; i < stTag.Length; i++) put(this.gbPrtStartliste, stTag[i], (i + 1).ToString(), 80 + i * 45, 84, 42, 20);
            this.btnStartlistePrt = put(this.gbPrtStartliste, new Button(), "Startliste drucken", 10, 120, 160, 32);
            this.btnEinmessenPrt = put(this.gbPrtStartliste, new Button(), "Einmessliste drucken", 180, 120, 160, 32);
            this.gbPrtIdentListe = put(this.panelDrucken, new GroupBox(), "Identliste", 5, 180, 600, 105);
            cap(this.gbPrtIdentListe, "Tag:", 10, 24, 70);
            RadioButton[] idTag = {
                this.rbPrtIdDay1 = new RadioButton() { Checked = true }, this.rbPrtIdDay2 = new RadioButton(), this.rbPrtIdDay3 = new RadioButton(),
                this.rbPrtIdDay4 = new RadioButton(), this.rbPrtIdDay5 = new RadioButton(), this.rbPrtIdDay6 = new RadioButton(), this.rbPrtIdDay7 = new RadioButton() };
            for (int i = 0; i < idTag.Length; i++) put(this.gbPrtIdentListe, idTag[i], (i + 1).ToString(), 80 + i * 45, 24, 42, 20);
            this.cbPrtIdDays = put(this.gbPrtIdentListe, new CheckBox(), "nur gewählter Tag", 400, 24, 140, 20);
            this.btnPrtIdentListe = put(this.gbPrtIdentListe, new Button(), "Identliste drucken", 10, 60, 160, 32);
            foreach (Button b in new Button[] { this.btnStartlistePrt, this.btnEinmessenPrt, this.btnPrtIdentListe })
                b.Click += this.btnPrtListe_Click;

            // Formular
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.ClientSize = new Size(1184, 761);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CydeFen - Agility";
            this.Load += this.Form1_Load;

            // Namen wie im Designer: jedes Feld heißt wie sein Steuerelement
            foreach (FieldInfo f in typeof(Form1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                object o = f.GetValue(this);
                if (o is Control && ((Control)o).Name.Length == 0) ((Control)o).Name = f.Name;
                else if (o is ToolStripItem && string.IsNullOrEmpty(((ToolStripItem)o).Name)) ((ToolStripItem)o).Name = f.Name;
            }
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Navigationsleiste: zeigt den Bereich des angeklickten Knopfes und blendet die anderen aus.
        /// </summary>
        private void buttonNavigation_Click(object sender, EventArgs e)
        {
            // Each panel is visible only when its own button was clicked.
            this.panelTurnier.Visible = sender.Equals(this.btnTurnier);
            this.panelTeams.Visible = sender.Equals(this.btnTeilnehmer);
            this.panelStamm.Visible = sender.Equals(this.btnStammdaten);
            this.panelMainWettkampf.Visible = sender.Equals(this.btnWettkampf);
            // Auswertung and Statistik share panelAuswertung and differ only in which inner panel,
            // pAwWertung or pAwStatistik, is visible; the results grid below stays shared.
            this.panelAuswertung.Visible = sender.Equals(this.btnAuswertung) || sender.Equals(this.btnStatistik);
            this.pAwWertung.Visible = sender.Equals(this.btnAuswertung);
            this.pAwStatistik.Visible = sender.Equals(this.btnStatistik);
            this.panelDrucken.Visible = sender.Equals(this.btnDrucken);
            // The start tab is shown again each time Meldungen opens.
            if (this.panelTeams.Visible) this.tabTurnier.Visible = true;
            // initAuswertung runs on every opening of either area.
            if (this.panelAuswertung.Visible) this.initAuswertung();
        }
    }
}
