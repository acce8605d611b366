/*
 * A modal WinForms dialog that collects the missing details before a dog handler, a dog or a judge
 * record is written through the VerwaltungDbBib classes. Three panels sit at almost the same spot
 * and all start hidden. The caller fills the public fields and makes one panel visible.
 * Detail_Shown then opens any connection the caller did not assign, fills the Verband lists and
 * sets the save buttons. KeyUp handlers query lookup tables as the user types and show the matches
 * in a hidden list box under the field. The arrow keys, Escape and Enter pick from that list, and
 * checkFieldsComplete then enables the matching Save button and keeps first-name sex entries in
 * step. The save handlers copy the fields into records, call syncMitDB and close; saving a dog
 * whose owner is unknown first opens a nested Detail in handler mode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using VerwaltungDbBib;
using AgilityDbBib;

namespace CydeFen {
    /// <summary>
    /// With ControlBox off there is no title-bar close button, so every exit the handlers offer
    /// goes through a Close call in a cancel or save handler.
    /// </summary>
    public class Detail : Form {
        /// <summary>
        /// Static folder that Detail_Shown puts in front of both database file names; every
        /// instance shares it, including the nested owner dialog that btnHdSave_Click opens without
        /// passing a connection.
        /// </summary>
        public static string DBPath = "";
        /// <summary>
        /// Main connection used by every lookup and save here; if the caller leaves it null,
        /// Detail_Shown opens it from DBPath.
        /// </summary>
        public DBFramework.DBConnect dbCon = null;
        /// <summary>
        /// Second connection, read only by tbSchulterhoehe_KeyUp for the class table; it is also
        /// opened lazily in Detail_Shown.
        /// </summary>
        public DBFramework.DBConnect dbConA = null;

        private Button btnHfdCancel;
        /// <summary>
        /// Judge panel; it is public so a caller can make it visible, since all three panels start
        /// hidden.
        /// </summary>
        public GroupBox gbLr;
        private Button btnLrCancel;
        /// <summary>
        /// This code never shows this list; it serves as the key that makes checkFieldsComplete
        /// check the judge panel.
        /// </summary>
        private ListBox lbLr;
        private Label label1;
        private Label label4;
        public ComboBox cbLrVerband;
        public TextBox tbLrTelefon;
        private Button btnLrSave;
        public TextBox tbLrEmail;
        private Label label7;
        private Label label9;
        public TextBox tbLrPlz;
        public TextBox tbLrOrt;
        private Label label10;
        public TextBox tbLrAdresse;
        public TextBox tbLrNachname;
        private Label label11;
        private Label label21;
        public TextBox tbLrVorname;
        private Label label22;
        private CheckBox cbLrInternational;

        /// <summary>
        /// Hidden by default and never shown by this code, so a caller has to make the
        /// shoulder-height panel visible inside the dog panel.
        /// </summary>
        public Panel pEinmessen;
        private GroupBox gbEinmessen;
        private Label label16;
        public TextBox tbSchulterhoehe;
        private Label label6;
        private Button button1;
        private Button btnEinmessenPrt;

        /// <summary>
        /// All three panels start hidden, so a caller sets Visible on one group box and fills its
        /// public fields before ShowDialog, as btnHdSave_Click does for the nested owner dialog.
        /// </summary>
        public Detail() {
            InitializeComponent();
        }

        public GroupBox gbHfDetail;
        private Label label3;
        private Label label2;
        public ComboBox cbHfdVerband;
        public TextBox tbHfdTelefon;
        public MaskedTextBox mtbHfdGeburtstag;
        public TextBox tbHfdVerein;
        public Button btnHfdSave;
        private Label label19;
        public TextBox tbHfdEmail;
        private Label label85;
        private Label label20;
        public TextBox tbHfdPlz;
        public TextBox tbHfdOrt;
        private Label label18;
        public TextBox tbHfdAdr;
        private DateTimePicker dpHfdGeburtstag;
        public TextBox tbHfdName;
        private Label label8;
        private GroupBox gbHfdGeschlecht;
        public RadioButton rbHfdFrau;
        public RadioButton rbHfdMann;
        private Label label12;
        public TextBox tbHfdMtglNr;
        private Label label13;
        private Label label14;
        public TextBox tbHfdVorname;
        private Label label15;

        public GroupBox gbHd;
        /// <summary>
        /// Shared suggestion list for every dog field, including the owner fields; whatever list
        /// was filled last decides what Enter copies, and the list is also the key for the dog
        /// branch of checkFieldsComplete.
        /// </summary>
        private ListBox lbHd;
        private Label label5;
        private Label lHdId;
        public TextBox tbHdBiPrfg;
        private GroupBox gbHdBesitzer;
        public TextBox tbHdBesitzerName;
        private Label label112;
        public TextBox tbHdBesitzerVorname;
        private Label label113;
        public TextBox tbHdBesitzerMtglNr;
        private Label label114;
        public TextBox tbHdTierarzt;
        private Label label115;
        private GroupBox gbHdGeschlecht;
        public RadioButton rbHdHuendin;
        public RadioButton rbHdRüde;
        public MaskedTextBox mtbHdImpfdatum;
        public MaskedTextBox mtbHdWurftag;
        private Label label101;
        private Label label99;
        public TextBox tbHdZbNr;
        private Label label100;
        public TextBox tbHdTaetoNr;
        private Label label111;
        public TextBox tbHdLbNr;
        private DateTimePicker dpHdImpfdatum;
        private Label label110;
        private GroupBox gbHdGroesse;
        public RadioButton rbHdClass2;
        public RadioButton rbHdClass1;
        public RadioButton rbHdClass3;
        private Label label109;
        private Button btnHdSave;
        private Button btnHdDelete;
        private Label label102;
        public TextBox tbHdChipNr;
        public TextBox tbHdFarbe;
        private Label label103;
        private DateTimePicker dpHdWurftag;
        public TextBox tbHdName;
        private Label label105;
        private Label label107;
        public TextBox tbHdNameZusatz;
        private Label label108;
        public TextBox tbHdRasse;

        /// <summary>
        /// Suggestion list for the Verein and Verband fields of the handler panel; tbHfdName_KeyUp
        /// sizes and places it.
        /// </summary>
        private ListBox lbHfd;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Releases the designer's component container; Dispose(true) is its only caller.
        /// </summary>
        private void lgr() {
            if (components != null) {
                components.Dispose();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The finally block lets the base form release its resources even if disposing the
                // container throws.
                try {
                    lgr();
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Detail));
            this.gbHfDetail = new System.Windows.Forms.GroupBox();
            this.btnHfdCancel = new System.Windows.Forms.Button();
            this.lbHfd = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbHfdVerband = new System.Windows.Forms.ComboBox();
            this.tbHfdTelefon = new System.Windows.Forms.TextBox();
            this.mtbHfdGeburtstag = new System.Windows.Forms.MaskedTextBox();
            this.tbHfdVerein = new System.Windows.Forms.TextBox();
            this.btnHfdSave = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.tbHfdEmail = new System.Windows.Forms.TextBox();
            this.label85 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.tbHfdPlz = new System.Windows.Forms.TextBox();
            this.tbHfdOrt = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tbHfdAdr = new System.Windows.Forms.TextBox();
            this.dpHfdGeburtstag = new System.Windows.Forms.DateTimePicker();
            this.tbHfdName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.gbHfdGeschlecht = new System.Windows.Forms.GroupBox();
            this.rbHfdFrau = new System.Windows.Forms.RadioButton();
            this.rbHfdMann = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.tbHfdMtglNr = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tbHfdVorname = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.gbHd = new System.Windows.Forms.GroupBox();
            this.pEinmessen = new System.Windows.Forms.Panel();
            this.gbEinmessen = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.btnEinmessenPrt = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.tbSchulterhoehe = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lbHd = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lHdId = new System.Windows.Forms.Label();
            this.tbHdBiPrfg = new System.Windows.Forms.TextBox();
            this.gbHdBesitzer = new System.Windows.Forms.GroupBox();
            this.tbHdBesitzerName = new System.Windows.Forms.TextBox();
            this.label112 = new System.Windows.Forms.Label();
            this.tbHdBesitzerVorname = new System.Windows.Forms.TextBox();
            this.label113 = new System.Windows.Forms.Label();
            this.tbHdBesitzerMtglNr = new System.Windows.Forms.TextBox();
            this.label114 = new System.Windows.Forms.Label();
            this.tbHdTierarzt = new System.Windows.Forms.TextBox();
            this.label115 = new System.Windows.Forms.Label();
            this.gbHdGeschlecht = new System.Windows.Forms.GroupBox();
            this.rbHdHuendin = new System.Windows.Forms.RadioButton();
            this.rbHdRüde = new System.Windows.Forms.RadioButton();
            this.mtbHdImpfdatum = new System.Windows.Forms.MaskedTextBox();
            this.mtbHdWurftag = new System.Windows.Forms.MaskedTextBox();
            this.label101 = new System.Windows.Forms.Label();
            this.label99 = new System.Windows.Forms.Label();
            this.tbHdZbNr = new System.Windows.Forms.TextBox();
            this.label100 = new System.Windows.Forms.Label();
            this.tbHdTaetoNr = new System.Windows.Forms.TextBox();
            this.label111 = new System.Windows.Forms.Label();
            this.tbHdLbNr = new System.Windows.Forms.TextBox();
            this.dpHdImpfdatum = new System.Windows.Forms.DateTimePicker();
            this.label110 = new System.Windows.Forms.Label();
            this.gbHdGroesse = new System.Windows.Forms.GroupBox();
            this.rbHdClass2 = new System.Windows.Forms.RadioButton();
            this.rbHdClass1 = new System.Windows.Forms.RadioButton();
            this.rbHdClass3 = new System.Windows.Forms.RadioButton();
            this.label109 = new System.Windows.Forms.Label();
            this.btnHdSave = new System.Windows.Forms.Button();
            this.btnHdDelete = new System.Windows.Forms.Button();
            this.label102 = new System.Windows.Forms.Label();
            this.tbHdChipNr = new System.Windows.Forms.TextBox();
            this.tbHdFarbe = new System.Windows.Forms.TextBox();
            this.label103 = new System.Windows.Forms.Label();
            this.dpHdWurftag = new System.Windows.Forms.DateTimePicker();
            this.tbHdName = new System.Windows.Forms.TextBox();
            this.label105 = new System.Windows.Forms.Label();
            this.label107 = new System.Windows.Forms.Label();
            this.tbHdNameZusatz = new System.Windows.Forms.TextBox();
            this.label108 = new System.Windows.Forms.Label();
            this.tbHdRasse = new System.Windows.Forms.TextBox();
            this.gbLr = new System.Windows.Forms.GroupBox();
            this.cbLrInternational = new System.Windows.Forms.CheckBox();
            this.btnLrCancel = new System.Windows.Forms.Button();
            this.lbLr = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbLrVerband = new System.Windows.Forms.ComboBox();
            this.tbLrTelefon = new System.Windows.Forms.TextBox();
            this.btnLrSave = new System.Windows.Forms.Button();
            this.tbLrEmail = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tbLrPlz = new System.Windows.Forms.TextBox();
            this.tbLrOrt = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbLrAdresse = new System.Windows.Forms.TextBox();
            this.tbLrNachname = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.tbLrVorname = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.gbHfDetail.SuspendLayout();
            this.gbHfdGeschlecht.SuspendLayout();
            this.gbHd.SuspendLayout();
            this.pEinmessen.SuspendLayout();
            this.gbEinmessen.SuspendLayout();
            this.gbHdBesitzer.SuspendLayout();
            this.gbHdGeschlecht.SuspendLayout();
            this.gbHdGroesse.SuspendLayout();
            this.gbLr.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbHfDetail
            // 
            this.gbHfDetail.Controls.Add(this.btnHfdCancel);
            this.gbHfDetail.Controls.Add(this.lbHfd);
            this.gbHfDetail.Controls.Add(this.label3);
            this.gbHfDetail.Controls.Add(this.label2);
            this.gbHfDetail.Controls.Add(this.cbHfdVerband);
            this.gbHfDetail.Controls.Add(this.tbHfdTelefon);
            this.gbHfDetail.Controls.Add(this.mtbHfdGeburtstag);
            this.gbHfDetail.Controls.Add(this.tbHfdVerein);
            this.gbHfDetail.Controls.Add(this.btnHfdSave);
            this.gbHfDetail.Controls.Add(this.label19);
            this.gbHfDetail.Controls.Add(this.tbHfdEmail);
            this.gbHfDetail.Controls.Add(this.label85);
            this.gbHfDetail.Controls.Add(this.label20);
            this.gbHfDetail.Controls.Add(this.tbHfdPlz);
            this.gbHfDetail.Controls.Add(this.tbHfdOrt);
            this.gbHfDetail.Controls.Add(this.label18);
            this.gbHfDetail.Controls.Add(this.tbHfdAdr);
            this.gbHfDetail.Controls.Add(this.dpHfdGeburtstag);
            this.gbHfDetail.Controls.Add(this.tbHfdName);
            this.gbHfDetail.Controls.Add(this.label8);
            this.gbHfDetail.Controls.Add(this.gbHfdGeschlecht);
            this.gbHfDetail.Controls.Add(this.label12);
            this.gbHfDetail.Controls.Add(this.tbHfdMtglNr);
            this.gbHfDetail.Controls.Add(this.label13);
            this.gbHfDetail.Controls.Add(this.label14);
            this.gbHfDetail.Controls.Add(this.tbHfdVorname);
            this.gbHfDetail.Controls.Add(this.label15);
            this.gbHfDetail.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHfDetail.Location = new System.Drawing.Point(6, 13);
            this.gbHfDetail.Name = "gbHfDetail";
            this.gbHfDetail.Size = new System.Drawing.Size(407, 430);
            this.gbHfDetail.TabIndex = 0;
            this.gbHfDetail.TabStop = false;
            this.gbHfDetail.Text = "Hundeführer";
            this.gbHfDetail.Visible = false;
            // 
            // btnHfdCancel
            // 
            this.btnHfdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHfdCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHfdCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnHfdCancel.Image")));
            this.btnHfdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHfdCancel.Location = new System.Drawing.Point(8, 391);
            this.btnHfdCancel.Name = "btnHfdCancel";
            this.btnHfdCancel.Size = new System.Drawing.Size(103, 33);
            this.btnHfdCancel.TabIndex = 75;
            this.btnHfdCancel.Text = "Abbrechen";
            this.btnHfdCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnHfdCancel.UseVisualStyleBackColor = true;
            this.btnHfdCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbHfd
            // 
            this.lbHfd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHfd.FormattingEnabled = true;
            this.lbHfd.ItemHeight = 14;
            this.lbHfd.Location = new System.Drawing.Point(9, 297);
            this.lbHfd.Name = "lbHfd";
            this.lbHfd.Size = new System.Drawing.Size(390, 18);
            this.lbHfd.TabIndex = 117;
            this.lbHfd.TabStop = false;
            this.lbHfd.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(155, 248);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 14);
            this.label3.TabIndex = 116;
            this.label3.Text = "E-Mail:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(79, 205);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 14);
            this.label2.TabIndex = 115;
            this.label2.Text = "Wohnort:";
            // 
            // cbHfdVerband
            // 
            this.cbHfdVerband.BackColor = System.Drawing.Color.SeaShell;
            this.cbHfdVerband.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbHfdVerband.FormattingEnabled = true;
            this.cbHfdVerband.Location = new System.Drawing.Point(199, 81);
            this.cbHfdVerband.Name = "cbHfdVerband";
            this.cbHfdVerband.Size = new System.Drawing.Size(201, 22);
            this.cbHfdVerband.TabIndex = 63;
            this.cbHfdVerband.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // tbHfdTelefon
            // 
            this.tbHfdTelefon.BackColor = System.Drawing.SystemColors.Window;
            this.tbHfdTelefon.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdTelefon.Location = new System.Drawing.Point(9, 264);
            this.tbHfdTelefon.Name = "tbHfdTelefon";
            this.tbHfdTelefon.Size = new System.Drawing.Size(138, 20);
            this.tbHfdTelefon.TabIndex = 72;
            this.tbHfdTelefon.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // mtbHfdGeburtstag
            // 
            this.mtbHfdGeburtstag.BackColor = System.Drawing.Color.SeaShell;
            this.mtbHfdGeburtstag.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mtbHfdGeburtstag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mtbHfdGeburtstag.Location = new System.Drawing.Point(201, 127);
            this.mtbHfdGeburtstag.Mask = "00/00/0000";
            this.mtbHfdGeburtstag.Name = "mtbHfdGeburtstag";
            this.mtbHfdGeburtstag.Size = new System.Drawing.Size(60, 13);
            this.mtbHfdGeburtstag.TabIndex = 65;
            this.mtbHfdGeburtstag.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mtbHfdGeburtstag.ValidatingType = typeof(System.DateTime);
            // 
            // tbHfdVerein
            // 
            this.tbHfdVerein.BackColor = System.Drawing.Color.SeaShell;
            this.tbHfdVerein.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdVerein.Location = new System.Drawing.Point(9, 124);
            this.tbHfdVerein.Name = "tbHfdVerein";
            this.tbHfdVerein.Size = new System.Drawing.Size(179, 20);
            this.tbHfdVerein.TabIndex = 64;
            this.tbHfdVerein.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // btnHfdSave
            // 
            this.btnHfdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHfdSave.Enabled = false;
            this.btnHfdSave.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHfdSave.Image = ((System.Drawing.Image)(resources.GetObject("btnHfdSave.Image")));
            this.btnHfdSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHfdSave.Location = new System.Drawing.Point(230, 391);
            this.btnHfdSave.Name = "btnHfdSave";
            this.btnHfdSave.Size = new System.Drawing.Size(168, 33);
            this.btnHfdSave.TabIndex = 74;
            this.btnHfdSave.Text = "Hundeführer anlegen";
            this.btnHfdSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnHfdSave.UseVisualStyleBackColor = true;
            this.btnHfdSave.Click += new System.EventHandler(this.btnHfdSave_Click);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(7, 108);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(43, 14);
            this.label19.TabIndex = 81;
            this.label19.Text = "Verein";
            // 
            // tbHfdEmail
            // 
            this.tbHfdEmail.BackColor = System.Drawing.SystemColors.Window;
            this.tbHfdEmail.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdEmail.Location = new System.Drawing.Point(157, 264);
            this.tbHfdEmail.Name = "tbHfdEmail";
            this.tbHfdEmail.Size = new System.Drawing.Size(243, 20);
            this.tbHfdEmail.TabIndex = 73;
            this.tbHfdEmail.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label85.Location = new System.Drawing.Point(7, 248);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(51, 14);
            this.label85.TabIndex = 78;
            this.label85.Text = "Telefon:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(7, 205);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(26, 14);
            this.label20.TabIndex = 76;
            this.label20.Text = "Plz:";
            // 
            // tbHfdPlz
            // 
            this.tbHfdPlz.BackColor = System.Drawing.SystemColors.Window;
            this.tbHfdPlz.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdPlz.Location = new System.Drawing.Point(9, 221);
            this.tbHfdPlz.Name = "tbHfdPlz";
            this.tbHfdPlz.Size = new System.Drawing.Size(63, 20);
            this.tbHfdPlz.TabIndex = 70;
            this.tbHfdPlz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // tbHfdOrt
            // 
            this.tbHfdOrt.BackColor = System.Drawing.SystemColors.Window;
            this.tbHfdOrt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdOrt.Location = new System.Drawing.Point(82, 221);
            this.tbHfdOrt.Name = "tbHfdOrt";
            this.tbHfdOrt.Size = new System.Drawing.Size(317, 20);
            this.tbHfdOrt.TabIndex = 71;
            this.tbHfdOrt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(7, 162);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(93, 14);
            this.label18.TabIndex = 72;
            this.label18.Text = "Straße, Hausnr.:";
            // 
            // tbHfdAdr
            // 
            this.tbHfdAdr.BackColor = System.Drawing.SystemColors.Window;
            this.tbHfdAdr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdAdr.Location = new System.Drawing.Point(9, 178);
            this.tbHfdAdr.Name = "tbHfdAdr";
            this.tbHfdAdr.Size = new System.Drawing.Size(391, 20);
            this.tbHfdAdr.TabIndex = 69;
            this.tbHfdAdr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // dpHfdGeburtstag
            // 
            this.dpHfdGeburtstag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dpHfdGeburtstag.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpHfdGeburtstag.Location = new System.Drawing.Point(199, 125);
            this.dpHfdGeburtstag.Name = "dpHfdGeburtstag";
            this.dpHfdGeburtstag.Size = new System.Drawing.Size(94, 20);
            this.dpHfdGeburtstag.TabIndex = 66;
            this.dpHfdGeburtstag.TabStop = false;
            this.dpHfdGeburtstag.ValueChanged += new System.EventHandler(this.dpHfdGeburtstag_ValueChanged);
            // 
            // tbHfdName
            // 
            this.tbHfdName.BackColor = System.Drawing.Color.SeaShell;
            this.tbHfdName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdName.Location = new System.Drawing.Point(9, 38);
            this.tbHfdName.Name = "tbHfdName";
            this.tbHfdName.Size = new System.Drawing.Size(179, 20);
            this.tbHfdName.TabIndex = 60;
            this.tbHfdName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(199, 65);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 14);
            this.label8.TabIndex = 65;
            this.label8.Text = "Verband";
            // 
            // gbHfdGeschlecht
            // 
            this.gbHfdGeschlecht.Controls.Add(this.rbHfdFrau);
            this.gbHfdGeschlecht.Controls.Add(this.rbHfdMann);
            this.gbHfdGeschlecht.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHfdGeschlecht.Location = new System.Drawing.Point(303, 108);
            this.gbHfdGeschlecht.Name = "gbHfdGeschlecht";
            this.gbHfdGeschlecht.Size = new System.Drawing.Size(97, 65);
            this.gbHfdGeschlecht.TabIndex = 46;
            this.gbHfdGeschlecht.TabStop = false;
            this.gbHfdGeschlecht.Text = "Geschlecht";
            // 
            // rbHfdFrau
            // 
            this.rbHfdFrau.AutoSize = true;
            this.rbHfdFrau.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHfdFrau.Location = new System.Drawing.Point(9, 38);
            this.rbHfdFrau.Name = "rbHfdFrau";
            this.rbHfdFrau.Size = new System.Drawing.Size(65, 18);
            this.rbHfdFrau.TabIndex = 68;
            this.rbHfdFrau.TabStop = true;
            this.rbHfdFrau.Text = "weiblich";
            this.rbHfdFrau.UseVisualStyleBackColor = true;
            // 
            // rbHfdMann
            // 
            this.rbHfdMann.AutoSize = true;
            this.rbHfdMann.Checked = true;
            this.rbHfdMann.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHfdMann.Location = new System.Drawing.Point(9, 17);
            this.rbHfdMann.Name = "rbHfdMann";
            this.rbHfdMann.Size = new System.Drawing.Size(67, 18);
            this.rbHfdMann.TabIndex = 67;
            this.rbHfdMann.TabStop = true;
            this.rbHfdMann.Text = "männlich";
            this.rbHfdMann.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(199, 108);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(69, 14);
            this.label12.TabIndex = 63;
            this.label12.Text = "Geburtstag";
            // 
            // tbHfdMtglNr
            // 
            this.tbHfdMtglNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHfdMtglNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdMtglNr.Location = new System.Drawing.Point(9, 81);
            this.tbHfdMtglNr.Name = "tbHfdMtglNr";
            this.tbHfdMtglNr.Size = new System.Drawing.Size(179, 20);
            this.tbHfdMtglNr.TabIndex = 62;
            this.tbHfdMtglNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(7, 65);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 14);
            this.label13.TabIndex = 60;
            this.label13.Text = "Mitg.Nr.";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(7, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(64, 14);
            this.label14.TabIndex = 59;
            this.label14.Text = "Nachname";
            // 
            // tbHfdVorname
            // 
            this.tbHfdVorname.BackColor = System.Drawing.Color.SeaShell;
            this.tbHfdVorname.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdVorname.Location = new System.Drawing.Point(199, 38);
            this.tbHfdVorname.Name = "tbHfdVorname";
            this.tbHfdVorname.Size = new System.Drawing.Size(201, 20);
            this.tbHfdVorname.TabIndex = 61;
            this.tbHfdVorname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfdName_KeyUp);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(199, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(57, 14);
            this.label15.TabIndex = 55;
            this.label15.Text = "Vorname";
            // 
            // gbHd
            // 
            this.gbHd.Controls.Add(this.pEinmessen);
            this.gbHd.Controls.Add(this.lbHd);
            this.gbHd.Controls.Add(this.label5);
            this.gbHd.Controls.Add(this.lHdId);
            this.gbHd.Controls.Add(this.tbHdBiPrfg);
            this.gbHd.Controls.Add(this.gbHdBesitzer);
            this.gbHd.Controls.Add(this.gbHdGeschlecht);
            this.gbHd.Controls.Add(this.mtbHdImpfdatum);
            this.gbHd.Controls.Add(this.mtbHdWurftag);
            this.gbHd.Controls.Add(this.label101);
            this.gbHd.Controls.Add(this.label99);
            this.gbHd.Controls.Add(this.tbHdZbNr);
            this.gbHd.Controls.Add(this.label100);
            this.gbHd.Controls.Add(this.tbHdTaetoNr);
            this.gbHd.Controls.Add(this.label111);
            this.gbHd.Controls.Add(this.tbHdLbNr);
            this.gbHd.Controls.Add(this.dpHdImpfdatum);
            this.gbHd.Controls.Add(this.label110);
            this.gbHd.Controls.Add(this.gbHdGroesse);
            this.gbHd.Controls.Add(this.label109);
            this.gbHd.Controls.Add(this.btnHdSave);
            this.gbHd.Controls.Add(this.btnHdDelete);
            this.gbHd.Controls.Add(this.label102);
            this.gbHd.Controls.Add(this.tbHdChipNr);
            this.gbHd.Controls.Add(this.tbHdFarbe);
            this.gbHd.Controls.Add(this.label103);
            this.gbHd.Controls.Add(this.dpHdWurftag);
            this.gbHd.Controls.Add(this.tbHdName);
            this.gbHd.Controls.Add(this.label105);
            this.gbHd.Controls.Add(this.label107);
            this.gbHd.Controls.Add(this.tbHdNameZusatz);
            this.gbHd.Controls.Add(this.label108);
            this.gbHd.Controls.Add(this.tbHdRasse);
            this.gbHd.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHd.Location = new System.Drawing.Point(6, 13);
            this.gbHd.Name = "gbHd";
            this.gbHd.Size = new System.Drawing.Size(407, 430);
            this.gbHd.TabIndex = 1;
            this.gbHd.TabStop = false;
            this.gbHd.Text = "Hunde";
            this.gbHd.Visible = false;
            // 
            // pEinmessen
            // 
            this.pEinmessen.Controls.Add(this.gbEinmessen);
            this.pEinmessen.Location = new System.Drawing.Point(6, 337);
            this.pEinmessen.Name = "pEinmessen";
            this.pEinmessen.Size = new System.Drawing.Size(395, 89);
            this.pEinmessen.TabIndex = 114;
            this.pEinmessen.Visible = false;
            // 
            // gbEinmessen
            // 
            this.gbEinmessen.Controls.Add(this.button1);
            this.gbEinmessen.Controls.Add(this.btnEinmessenPrt);
            this.gbEinmessen.Controls.Add(this.label16);
            this.gbEinmessen.Controls.Add(this.tbSchulterhoehe);
            this.gbEinmessen.Controls.Add(this.label6);
            this.gbEinmessen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbEinmessen.Location = new System.Drawing.Point(2, 0);
            this.gbEinmessen.Name = "gbEinmessen";
            this.gbEinmessen.Size = new System.Drawing.Size(392, 85);
            this.gbEinmessen.TabIndex = 1;
            this.gbEinmessen.TabStop = false;
            this.gbEinmessen.Text = "Einmess-Protokoll";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.Location = new System.Drawing.Point(7, 54);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(132, 25);
            this.button1.TabIndex = 28;
            this.button1.Text = "Abbrechen";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnEinmessenPrt
            // 
            this.btnEinmessenPrt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEinmessenPrt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEinmessenPrt.Image = ((System.Drawing.Image)(resources.GetObject("btnEinmessenPrt.Image")));
            this.btnEinmessenPrt.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEinmessenPrt.Location = new System.Drawing.Point(257, 54);
            this.btnEinmessenPrt.Name = "btnEinmessenPrt";
            this.btnEinmessenPrt.Size = new System.Drawing.Size(132, 25);
            this.btnEinmessenPrt.TabIndex = 27;
            this.btnEinmessenPrt.Text = "Protokoll Drucken";
            this.btnEinmessenPrt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEinmessenPrt.UseVisualStyleBackColor = true;
            this.btnEinmessenPrt.Click += new System.EventHandler(this.btnEinmessenPrt_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(295, 26);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(24, 14);
            this.label16.TabIndex = 104;
            this.label16.Text = "cm";
            // 
            // tbSchulterhoehe
            // 
            this.tbSchulterhoehe.BackColor = System.Drawing.Color.SeaShell;
            this.tbSchulterhoehe.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbSchulterhoehe.Location = new System.Drawing.Point(227, 23);
            this.tbSchulterhoehe.Name = "tbSchulterhoehe";
            this.tbSchulterhoehe.Size = new System.Drawing.Size(62, 20);
            this.tbSchulterhoehe.TabIndex = 26;
            this.tbSchulterhoehe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSchulterhoehe_KeyPress);
            this.tbSchulterhoehe.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSchulterhoehe_KeyUp);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(78, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(141, 14);
            this.label6.TabIndex = 103;
            this.label6.Text = "Ermittelte Schulterhöhe:";
            // 
            // lbHd
            // 
            this.lbHd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHd.FormattingEnabled = true;
            this.lbHd.ItemHeight = 14;
            this.lbHd.Location = new System.Drawing.Point(9, 343);
            this.lbHd.Name = "lbHd";
            this.lbHd.Size = new System.Drawing.Size(383, 18);
            this.lbHd.TabIndex = 93;
            this.lbHd.TabStop = false;
            this.lbHd.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(333, 348);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(20, 14);
            this.label5.TabIndex = 113;
            this.label5.Text = "ID:";
            // 
            // lHdId
            // 
            this.lHdId.Location = new System.Drawing.Point(352, 348);
            this.lHdId.Name = "lHdId";
            this.lHdId.Size = new System.Drawing.Size(41, 13);
            this.lHdId.TabIndex = 112;
            this.lHdId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbHdBiPrfg
            // 
            this.tbHdBiPrfg.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdBiPrfg.Location = new System.Drawing.Point(8, 155);
            this.tbHdBiPrfg.Name = "tbHdBiPrfg";
            this.tbHdBiPrfg.Size = new System.Drawing.Size(135, 20);
            this.tbHdBiPrfg.TabIndex = 10;
            this.tbHdBiPrfg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // gbHdBesitzer
            // 
            this.gbHdBesitzer.Controls.Add(this.tbHdBesitzerName);
            this.gbHdBesitzer.Controls.Add(this.label112);
            this.gbHdBesitzer.Controls.Add(this.tbHdBesitzerVorname);
            this.gbHdBesitzer.Controls.Add(this.label113);
            this.gbHdBesitzer.Controls.Add(this.tbHdBesitzerMtglNr);
            this.gbHdBesitzer.Controls.Add(this.label114);
            this.gbHdBesitzer.Controls.Add(this.tbHdTierarzt);
            this.gbHdBesitzer.Controls.Add(this.label115);
            this.gbHdBesitzer.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHdBesitzer.Location = new System.Drawing.Point(8, 232);
            this.gbHdBesitzer.Name = "gbHdBesitzer";
            this.gbHdBesitzer.Size = new System.Drawing.Size(391, 100);
            this.gbHdBesitzer.TabIndex = 21;
            this.gbHdBesitzer.TabStop = false;
            this.gbHdBesitzer.Text = "Eigentümer";
            // 
            // tbHdBesitzerName
            // 
            this.tbHdBesitzerName.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdBesitzerName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdBesitzerName.Location = new System.Drawing.Point(6, 32);
            this.tbHdBesitzerName.Name = "tbHdBesitzerName";
            this.tbHdBesitzerName.Size = new System.Drawing.Size(174, 20);
            this.tbHdBesitzerName.TabIndex = 22;
            this.tbHdBesitzerName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label112.Location = new System.Drawing.Point(6, 17);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(64, 14);
            this.label112.TabIndex = 103;
            this.label112.Text = "Nachname";
            // 
            // tbHdBesitzerVorname
            // 
            this.tbHdBesitzerVorname.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdBesitzerVorname.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdBesitzerVorname.Location = new System.Drawing.Point(188, 32);
            this.tbHdBesitzerVorname.Name = "tbHdBesitzerVorname";
            this.tbHdBesitzerVorname.Size = new System.Drawing.Size(197, 20);
            this.tbHdBesitzerVorname.TabIndex = 23;
            this.tbHdBesitzerVorname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label113.Location = new System.Drawing.Point(188, 17);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(57, 14);
            this.label113.TabIndex = 105;
            this.label113.Text = "Vorname";
            // 
            // tbHdBesitzerMtglNr
            // 
            this.tbHdBesitzerMtglNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdBesitzerMtglNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdBesitzerMtglNr.Location = new System.Drawing.Point(6, 72);
            this.tbHdBesitzerMtglNr.Name = "tbHdBesitzerMtglNr";
            this.tbHdBesitzerMtglNr.Size = new System.Drawing.Size(174, 20);
            this.tbHdBesitzerMtglNr.TabIndex = 24;
            this.tbHdBesitzerMtglNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label114
            // 
            this.label114.AutoSize = true;
            this.label114.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label114.Location = new System.Drawing.Point(188, 57);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(50, 14);
            this.label114.TabIndex = 107;
            this.label114.Text = "Tierarzt";
            // 
            // tbHdTierarzt
            // 
            this.tbHdTierarzt.BackColor = System.Drawing.SystemColors.Window;
            this.tbHdTierarzt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdTierarzt.Location = new System.Drawing.Point(188, 72);
            this.tbHdTierarzt.Name = "tbHdTierarzt";
            this.tbHdTierarzt.Size = new System.Drawing.Size(197, 20);
            this.tbHdTierarzt.TabIndex = 25;
            this.tbHdTierarzt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label115
            // 
            this.label115.AutoSize = true;
            this.label115.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label115.Location = new System.Drawing.Point(6, 57);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(51, 14);
            this.label115.TabIndex = 109;
            this.label115.Text = "Mitgl.Nr.";
            // 
            // gbHdGeschlecht
            // 
            this.gbHdGeschlecht.Controls.Add(this.rbHdHuendin);
            this.gbHdGeschlecht.Controls.Add(this.rbHdRüde);
            this.gbHdGeschlecht.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHdGeschlecht.Location = new System.Drawing.Point(264, 180);
            this.gbHdGeschlecht.Name = "gbHdGeschlecht";
            this.gbHdGeschlecht.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.gbHdGeschlecht.Size = new System.Drawing.Size(135, 49);
            this.gbHdGeschlecht.TabIndex = 18;
            this.gbHdGeschlecht.TabStop = false;
            this.gbHdGeschlecht.Text = "Geschlecht";
            // 
            // rbHdHuendin
            // 
            this.rbHdHuendin.AutoSize = true;
            this.rbHdHuendin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdHuendin.Location = new System.Drawing.Point(70, 25);
            this.rbHdHuendin.Name = "rbHdHuendin";
            this.rbHdHuendin.Size = new System.Drawing.Size(63, 18);
            this.rbHdHuendin.TabIndex = 20;
            this.rbHdHuendin.TabStop = true;
            this.rbHdHuendin.Text = "Hündin";
            this.rbHdHuendin.UseVisualStyleBackColor = true;
            this.rbHdHuendin.Click += new System.EventHandler(this.rbHd_Click);
            // 
            // rbHdRüde
            // 
            this.rbHdRüde.AutoSize = true;
            this.rbHdRüde.Checked = true;
            this.rbHdRüde.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdRüde.Location = new System.Drawing.Point(6, 25);
            this.rbHdRüde.Name = "rbHdRüde";
            this.rbHdRüde.Size = new System.Drawing.Size(53, 18);
            this.rbHdRüde.TabIndex = 19;
            this.rbHdRüde.TabStop = true;
            this.rbHdRüde.Text = "Rüde";
            this.rbHdRüde.UseVisualStyleBackColor = true;
            this.rbHdRüde.Click += new System.EventHandler(this.rbHd_Click);
            // 
            // mtbHdImpfdatum
            // 
            this.mtbHdImpfdatum.BackColor = System.Drawing.Color.White;
            this.mtbHdImpfdatum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mtbHdImpfdatum.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mtbHdImpfdatum.Location = new System.Drawing.Point(153, 158);
            this.mtbHdImpfdatum.Mask = "00/00/0000";
            this.mtbHdImpfdatum.Name = "mtbHdImpfdatum";
            this.mtbHdImpfdatum.Size = new System.Drawing.Size(76, 13);
            this.mtbHdImpfdatum.TabIndex = 11;
            this.mtbHdImpfdatum.ValidatingType = typeof(System.DateTime);
            this.mtbHdImpfdatum.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // mtbHdWurftag
            // 
            this.mtbHdWurftag.BackColor = System.Drawing.Color.SeaShell;
            this.mtbHdWurftag.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mtbHdWurftag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mtbHdWurftag.Location = new System.Drawing.Point(153, 118);
            this.mtbHdWurftag.Mask = "00/00/0000";
            this.mtbHdWurftag.Name = "mtbHdWurftag";
            this.mtbHdWurftag.Size = new System.Drawing.Size(76, 13);
            this.mtbHdWurftag.TabIndex = 7;
            this.mtbHdWurftag.ValidatingType = typeof(System.DateTime);
            this.mtbHdWurftag.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label101.Location = new System.Drawing.Point(8, 140);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(43, 14);
            this.label101.TabIndex = 100;
            this.label101.Text = "BiPrfg.";
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label99.Location = new System.Drawing.Point(9, 100);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(75, 14);
            this.label99.TabIndex = 96;
            this.label99.Text = "ZB / Reg - Nr.";
            // 
            // tbHdZbNr
            // 
            this.tbHdZbNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdZbNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdZbNr.Location = new System.Drawing.Point(8, 115);
            this.tbHdZbNr.Name = "tbHdZbNr";
            this.tbHdZbNr.Size = new System.Drawing.Size(135, 20);
            this.tbHdZbNr.TabIndex = 6;
            this.tbHdZbNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label100.Location = new System.Drawing.Point(150, 60);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(55, 14);
            this.label100.TabIndex = 94;
            this.label100.Text = "Täto - Nr.";
            // 
            // tbHdTaetoNr
            // 
            this.tbHdTaetoNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdTaetoNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdTaetoNr.Location = new System.Drawing.Point(150, 75);
            this.tbHdTaetoNr.Name = "tbHdTaetoNr";
            this.tbHdTaetoNr.Size = new System.Drawing.Size(108, 20);
            this.tbHdTaetoNr.TabIndex = 4;
            this.tbHdTaetoNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label111.Location = new System.Drawing.Point(265, 60);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(45, 14);
            this.label111.TabIndex = 92;
            this.label111.Text = "LB - Nr.";
            // 
            // tbHdLbNr
            // 
            this.tbHdLbNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdLbNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdLbNr.Location = new System.Drawing.Point(265, 75);
            this.tbHdLbNr.Name = "tbHdLbNr";
            this.tbHdLbNr.Size = new System.Drawing.Size(135, 20);
            this.tbHdLbNr.TabIndex = 5;
            this.tbHdLbNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // dpHdImpfdatum
            // 
            this.dpHdImpfdatum.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dpHdImpfdatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpHdImpfdatum.Location = new System.Drawing.Point(150, 155);
            this.dpHdImpfdatum.Name = "dpHdImpfdatum";
            this.dpHdImpfdatum.Size = new System.Drawing.Size(107, 20);
            this.dpHdImpfdatum.TabIndex = 12;
            this.dpHdImpfdatum.TabStop = false;
            // 
            // label110
            // 
            this.label110.AutoSize = true;
            this.label110.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label110.Location = new System.Drawing.Point(150, 140);
            this.label110.Name = "label110";
            this.label110.Size = new System.Drawing.Size(95, 14);
            this.label110.TabIndex = 89;
            this.label110.Text = "Impfdatum (bis)";
            // 
            // gbHdGroesse
            // 
            this.gbHdGroesse.Controls.Add(this.rbHdClass2);
            this.gbHdGroesse.Controls.Add(this.rbHdClass1);
            this.gbHdGroesse.Controls.Add(this.rbHdClass3);
            this.gbHdGroesse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHdGroesse.Location = new System.Drawing.Point(8, 180);
            this.gbHdGroesse.Name = "gbHdGroesse";
            this.gbHdGroesse.Size = new System.Drawing.Size(249, 49);
            this.gbHdGroesse.TabIndex = 14;
            this.gbHdGroesse.TabStop = false;
            this.gbHdGroesse.Text = "Klasse";
            // 
            // rbHdClass2
            // 
            this.rbHdClass2.AutoSize = true;
            this.rbHdClass2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdClass2.Location = new System.Drawing.Point(95, 25);
            this.rbHdClass2.Name = "rbHdClass2";
            this.rbHdClass2.Size = new System.Drawing.Size(70, 18);
            this.rbHdClass2.TabIndex = 16;
            this.rbHdClass2.Text = "Medium";
            this.rbHdClass2.UseVisualStyleBackColor = true;
            this.rbHdClass2.Click += new System.EventHandler(this.rbHd_Click);
            // 
            // rbHdClass1
            // 
            this.rbHdClass1.AutoSize = true;
            this.rbHdClass1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdClass1.Location = new System.Drawing.Point(9, 25);
            this.rbHdClass1.Name = "rbHdClass1";
            this.rbHdClass1.Size = new System.Drawing.Size(55, 18);
            this.rbHdClass1.TabIndex = 15;
            this.rbHdClass1.Text = "Small";
            this.rbHdClass1.UseVisualStyleBackColor = true;
            this.rbHdClass1.Click += new System.EventHandler(this.rbHd_Click);
            // 
            // rbHdClass3
            // 
            this.rbHdClass3.AutoSize = true;
            this.rbHdClass3.Checked = true;
            this.rbHdClass3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdClass3.Location = new System.Drawing.Point(181, 25);
            this.rbHdClass3.Name = "rbHdClass3";
            this.rbHdClass3.Size = new System.Drawing.Size(57, 18);
            this.rbHdClass3.TabIndex = 17;
            this.rbHdClass3.TabStop = true;
            this.rbHdClass3.Text = "Large";
            this.rbHdClass3.UseVisualStyleBackColor = true;
            this.rbHdClass3.Click += new System.EventHandler(this.rbHd_Click);
            // 
            // label109
            // 
            this.label109.AutoSize = true;
            this.label109.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label109.Location = new System.Drawing.Point(265, 100);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(41, 14);
            this.label109.TabIndex = 86;
            this.label109.Text = "Rasse";
            // 
            // btnHdSave
            // 
            this.btnHdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHdSave.Enabled = false;
            this.btnHdSave.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHdSave.Image = ((System.Drawing.Image)(resources.GetObject("btnHdSave.Image")));
            this.btnHdSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHdSave.Location = new System.Drawing.Point(248, 391);
            this.btnHdSave.Name = "btnHdSave";
            this.btnHdSave.Size = new System.Drawing.Size(144, 33);
            this.btnHdSave.TabIndex = 29;
            this.btnHdSave.Text = "Hund anlegen";
            this.btnHdSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnHdSave.UseVisualStyleBackColor = true;
            this.btnHdSave.Click += new System.EventHandler(this.btnHdSave_Click);
            // 
            // btnHdDelete
            // 
            this.btnHdDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHdDelete.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHdDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnHdDelete.Image")));
            this.btnHdDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHdDelete.Location = new System.Drawing.Point(8, 391);
            this.btnHdDelete.Name = "btnHdDelete";
            this.btnHdDelete.Size = new System.Drawing.Size(128, 33);
            this.btnHdDelete.TabIndex = 30;
            this.btnHdDelete.Text = "Abbrechen";
            this.btnHdDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnHdDelete.UseVisualStyleBackColor = true;
            this.btnHdDelete.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label102.Location = new System.Drawing.Point(8, 60);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(56, 14);
            this.label102.TabIndex = 72;
            this.label102.Text = "Chip - Nr.";
            // 
            // tbHdChipNr
            // 
            this.tbHdChipNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdChipNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdChipNr.Location = new System.Drawing.Point(8, 75);
            this.tbHdChipNr.Name = "tbHdChipNr";
            this.tbHdChipNr.Size = new System.Drawing.Size(135, 20);
            this.tbHdChipNr.TabIndex = 3;
            this.tbHdChipNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // tbHdFarbe
            // 
            this.tbHdFarbe.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdFarbe.Location = new System.Drawing.Point(265, 155);
            this.tbHdFarbe.Name = "tbHdFarbe";
            this.tbHdFarbe.Size = new System.Drawing.Size(135, 20);
            this.tbHdFarbe.TabIndex = 13;
            this.tbHdFarbe.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label103
            // 
            this.label103.AutoSize = true;
            this.label103.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label103.Location = new System.Drawing.Point(265, 140);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(38, 14);
            this.label103.TabIndex = 69;
            this.label103.Text = "Farbe";
            // 
            // dpHdWurftag
            // 
            this.dpHdWurftag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dpHdWurftag.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpHdWurftag.Location = new System.Drawing.Point(151, 115);
            this.dpHdWurftag.Name = "dpHdWurftag";
            this.dpHdWurftag.Size = new System.Drawing.Size(107, 20);
            this.dpHdWurftag.TabIndex = 8;
            this.dpHdWurftag.TabStop = false;
            // 
            // tbHdName
            // 
            this.tbHdName.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdName.Location = new System.Drawing.Point(8, 35);
            this.tbHdName.Name = "tbHdName";
            this.tbHdName.Size = new System.Drawing.Size(135, 20);
            this.tbHdName.TabIndex = 1;
            this.tbHdName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label105.Location = new System.Drawing.Point(150, 100);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(50, 14);
            this.label105.TabIndex = 63;
            this.label105.Text = "Wurftag";
            // 
            // label107
            // 
            this.label107.AutoSize = true;
            this.label107.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label107.Location = new System.Drawing.Point(6, 20);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(56, 14);
            this.label107.TabIndex = 59;
            this.label107.Text = "Rufname";
            // 
            // tbHdNameZusatz
            // 
            this.tbHdNameZusatz.BackColor = System.Drawing.SystemColors.Window;
            this.tbHdNameZusatz.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdNameZusatz.Location = new System.Drawing.Point(150, 35);
            this.tbHdNameZusatz.Name = "tbHdNameZusatz";
            this.tbHdNameZusatz.Size = new System.Drawing.Size(250, 20);
            this.tbHdNameZusatz.TabIndex = 2;
            this.tbHdNameZusatz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label108.Location = new System.Drawing.Point(150, 20);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(84, 14);
            this.label108.TabIndex = 55;
            this.label108.Text = "Zwingername";
            // 
            // tbHdRasse
            // 
            this.tbHdRasse.BackColor = System.Drawing.SystemColors.Window;
            this.tbHdRasse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdRasse.Location = new System.Drawing.Point(265, 115);
            this.tbHdRasse.Name = "tbHdRasse";
            this.tbHdRasse.Size = new System.Drawing.Size(135, 20);
            this.tbHdRasse.TabIndex = 9;
            this.tbHdRasse.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHdName_KeyUp);
            // 
            // gbLr
            // 
            this.gbLr.Controls.Add(this.cbLrInternational);
            this.gbLr.Controls.Add(this.btnLrCancel);
            this.gbLr.Controls.Add(this.lbLr);
            this.gbLr.Controls.Add(this.label1);
            this.gbLr.Controls.Add(this.label4);
            this.gbLr.Controls.Add(this.cbLrVerband);
            this.gbLr.Controls.Add(this.tbLrTelefon);
            this.gbLr.Controls.Add(this.btnLrSave);
            this.gbLr.Controls.Add(this.tbLrEmail);
            this.gbLr.Controls.Add(this.label7);
            this.gbLr.Controls.Add(this.label9);
            this.gbLr.Controls.Add(this.tbLrPlz);
            this.gbLr.Controls.Add(this.tbLrOrt);
            this.gbLr.Controls.Add(this.label10);
            this.gbLr.Controls.Add(this.tbLrAdresse);
            this.gbLr.Controls.Add(this.tbLrNachname);
            this.gbLr.Controls.Add(this.label11);
            this.gbLr.Controls.Add(this.label21);
            this.gbLr.Controls.Add(this.tbLrVorname);
            this.gbLr.Controls.Add(this.label22);
            this.gbLr.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbLr.Location = new System.Drawing.Point(6, 10);
            this.gbLr.Name = "gbLr";
            this.gbLr.Size = new System.Drawing.Size(407, 430);
            this.gbLr.TabIndex = 2;
            this.gbLr.TabStop = false;
            this.gbLr.Text = "Leistungsrichter / Prüfungsleitung";
            this.gbLr.Visible = false;
            // 
            // cbLrInternational
            // 
            this.cbLrInternational.AutoSize = true;
            this.cbLrInternational.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbLrInternational.Location = new System.Drawing.Point(9, 242);
            this.cbLrInternational.Name = "cbLrInternational";
            this.cbLrInternational.Size = new System.Drawing.Size(95, 18);
            this.cbLrInternational.TabIndex = 48;
            this.cbLrInternational.Text = "International";
            this.cbLrInternational.UseVisualStyleBackColor = true;
            // 
            // btnLrCancel
            // 
            this.btnLrCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLrCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLrCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnLrCancel.Image")));
            this.btnLrCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLrCancel.Location = new System.Drawing.Point(8, 391);
            this.btnLrCancel.Name = "btnLrCancel";
            this.btnLrCancel.Size = new System.Drawing.Size(103, 33);
            this.btnLrCancel.TabIndex = 50;
            this.btnLrCancel.Text = "Abbrechen";
            this.btnLrCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLrCancel.UseVisualStyleBackColor = true;
            this.btnLrCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbLr
            // 
            this.lbLr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbLr.FormattingEnabled = true;
            this.lbLr.ItemHeight = 14;
            this.lbLr.Location = new System.Drawing.Point(9, 297);
            this.lbLr.Name = "lbLr";
            this.lbLr.Size = new System.Drawing.Size(390, 18);
            this.lbLr.TabIndex = 117;
            this.lbLr.TabStop = false;
            this.lbLr.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(155, 191);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 14);
            this.label1.TabIndex = 116;
            this.label1.Text = "E-Mail:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(79, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 14);
            this.label4.TabIndex = 115;
            this.label4.Text = "Wohnort:";
            // 
            // cbLrVerband
            // 
            this.cbLrVerband.BackColor = System.Drawing.Color.SeaShell;
            this.cbLrVerband.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbLrVerband.FormattingEnabled = true;
            this.cbLrVerband.Location = new System.Drawing.Point(199, 81);
            this.cbLrVerband.Name = "cbLrVerband";
            this.cbLrVerband.Size = new System.Drawing.Size(201, 22);
            this.cbLrVerband.TabIndex = 42;
            // 
            // tbLrTelefon
            // 
            this.tbLrTelefon.BackColor = System.Drawing.SystemColors.Window;
            this.tbLrTelefon.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLrTelefon.Location = new System.Drawing.Point(9, 207);
            this.tbLrTelefon.Name = "tbLrTelefon";
            this.tbLrTelefon.Size = new System.Drawing.Size(138, 20);
            this.tbLrTelefon.TabIndex = 46;
            // 
            // btnLrSave
            // 
            this.btnLrSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLrSave.Enabled = false;
            this.btnLrSave.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLrSave.Image = ((System.Drawing.Image)(resources.GetObject("btnLrSave.Image")));
            this.btnLrSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLrSave.Location = new System.Drawing.Point(230, 391);
            this.btnLrSave.Name = "btnLrSave";
            this.btnLrSave.Size = new System.Drawing.Size(168, 33);
            this.btnLrSave.TabIndex = 49;
            this.btnLrSave.Text = "Richter/Prüfer anlegen";
            this.btnLrSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLrSave.UseVisualStyleBackColor = true;
            this.btnLrSave.Click += new System.EventHandler(this.btnLrSave_Click);
            // 
            // tbLrEmail
            // 
            this.tbLrEmail.BackColor = System.Drawing.SystemColors.Window;
            this.tbLrEmail.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLrEmail.Location = new System.Drawing.Point(157, 207);
            this.tbLrEmail.Name = "tbLrEmail";
            this.tbLrEmail.Size = new System.Drawing.Size(243, 20);
            this.tbLrEmail.TabIndex = 47;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(7, 191);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 14);
            this.label7.TabIndex = 78;
            this.label7.Text = "Telefon:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(7, 148);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(26, 14);
            this.label9.TabIndex = 76;
            this.label9.Text = "Plz:";
            // 
            // tbLrPlz
            // 
            this.tbLrPlz.BackColor = System.Drawing.SystemColors.Window;
            this.tbLrPlz.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLrPlz.Location = new System.Drawing.Point(9, 164);
            this.tbLrPlz.Name = "tbLrPlz";
            this.tbLrPlz.Size = new System.Drawing.Size(63, 20);
            this.tbLrPlz.TabIndex = 44;
            // 
            // tbLrOrt
            // 
            this.tbLrOrt.BackColor = System.Drawing.SystemColors.Window;
            this.tbLrOrt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLrOrt.Location = new System.Drawing.Point(82, 164);
            this.tbLrOrt.Name = "tbLrOrt";
            this.tbLrOrt.Size = new System.Drawing.Size(317, 20);
            this.tbLrOrt.TabIndex = 45;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(7, 105);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(93, 14);
            this.label10.TabIndex = 72;
            this.label10.Text = "Straße, Hausnr.:";
            // 
            // tbLrAdresse
            // 
            this.tbLrAdresse.BackColor = System.Drawing.SystemColors.Window;
            this.tbLrAdresse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLrAdresse.Location = new System.Drawing.Point(9, 121);
            this.tbLrAdresse.Name = "tbLrAdresse";
            this.tbLrAdresse.Size = new System.Drawing.Size(391, 20);
            this.tbLrAdresse.TabIndex = 43;
            // 
            // tbLrNachname
            // 
            this.tbLrNachname.BackColor = System.Drawing.Color.SeaShell;
            this.tbLrNachname.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLrNachname.Location = new System.Drawing.Point(9, 38);
            this.tbLrNachname.Name = "tbLrNachname";
            this.tbLrNachname.Size = new System.Drawing.Size(179, 20);
            this.tbLrNachname.TabIndex = 40;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(199, 65);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 14);
            this.label11.TabIndex = 65;
            this.label11.Text = "Verband";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(7, 22);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(64, 14);
            this.label21.TabIndex = 59;
            this.label21.Text = "Nachname";
            // 
            // tbLrVorname
            // 
            this.tbLrVorname.BackColor = System.Drawing.Color.SeaShell;
            this.tbLrVorname.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLrVorname.Location = new System.Drawing.Point(199, 38);
            this.tbLrVorname.Name = "tbLrVorname";
            this.tbLrVorname.Size = new System.Drawing.Size(201, 20);
            this.tbLrVorname.TabIndex = 41;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(199, 22);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(57, 14);
            this.label22.TabIndex = 55;
            this.label22.Text = "Vorname";
            // 
            // Detail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 450);
            this.ControlBox = false;
            this.Controls.Add(this.gbHfDetail);
            this.Controls.Add(this.gbHd);
            this.Controls.Add(this.gbLr);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Detail";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Weitere Detailinformationen erforderlich";
            this.Shown += new System.EventHandler(this.Detail_Shown);
            this.gbHfDetail.ResumeLayout(false);
            this.gbHfDetail.PerformLayout();
            this.gbHfdGeschlecht.ResumeLayout(false);
            this.gbHfdGeschlecht.PerformLayout();
            this.gbHd.ResumeLayout(false);
            this.gbHd.PerformLayout();
            this.pEinmessen.ResumeLayout(false);
            this.gbEinmessen.ResumeLayout(false);
            this.gbEinmessen.PerformLayout();
            this.gbHdBesitzer.ResumeLayout(false);
            this.gbHdBesitzer.PerformLayout();
            this.gbHdGeschlecht.ResumeLayout(false);
            this.gbHdGeschlecht.PerformLayout();
            this.gbHdGroesse.ResumeLayout(false);
            this.gbHdGroesse.PerformLayout();
            this.gbLr.ResumeLayout(false);
            this.gbLr.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Creates the handler record from the panel's fields, sets both role flags, syncs it, and
        /// then stores the chosen sex under the first name.
        /// </summary>
        private void btnHfdSave_Click(object sender, EventArgs e) {
            Hundefuehrer newHf = Hundefuehrer.getNeuenHundefuehrer(dbCon, tbHfdVorname.Text, tbHfdName.Text, tbHfdMtglNr.Text);
            // An untouched date mask reads "  .  ."; it is replaced by a fixed default so the
            // patterns below always see a full date.
            if (mtbHfdGeburtstag.Text.Equals("  .  .")) mtbHfdGeburtstag.Text = "01.01.1980";
            // The dot in the pattern matches any character, so "24.12.1985" becomes "19851224" for
            // the birthday and "1985" for the birth year; a partly filled date that does not match
            // is stored unchanged.
            newHf.getGeburtstagAttr().setValue(Regex.Replace(mtbHfdGeburtstag.Text, "(\\d{2}).(\\d{2}).(\\d{4})", "$3$2$1"));
            newHf.getGeburtsjahrAttr().setValue(Regex.Replace(mtbHfdGeburtstag.Text, "(\\d{2}).(\\d{2}).(\\d{4})", "$3"));

            newHf.getVereinAttr().setValue(tbHfdVerein.Text);
            newHf.getVerbandAttr().setValue(cbHfdVerband.Text);
            newHf.getStrasseAttr().setValue(tbHfdAdr.Text);
            newHf.getPlzAttr().setValue(tbHfdPlz.Text);
            newHf.getOrtAttr().setValue(tbHfdOrt.Text);
            newHf.getTelefonAttr().setValue(tbHfdTelefon.Text);
            newHf.getEmailAttr().setValue(tbHfdEmail.Text);
            string geschl = (rbHfdMann.Checked ? "m" : "w");
            newHf.getGeschlechtAttr().setValue(geschl);
            // Every handler created here gets both role flags set to 1.
            newHf.getIsFuehrerAttr().setValue(1);
            newHf.getIsBesitzerAttr().setValue(1);
            newHf.syncMitDB(dbCon);
            // Writes the handler's sex into the Namen table under the first name;
            // checkFieldsComplete reads it back to preset the radio buttons in later dialogs.
            if (!newHf.getGeschlechtAttr().toString().Equals("")) {
                Namen eintrag = Namen.getNeuenNamen(dbCon, newHf.getVornameAttr().toString());
                if (eintrag != null) {
                    eintrag.getGeschlechtAttr().setValue(newHf.getGeschlechtAttr().toString());
                    eintrag.syncMitDB(dbCon);
                }
            }
            Close();
        }

        /// <summary>
        /// Creates a judge from the first and last name and copies the remaining fields; the
        /// International checkbox is stored as 1 or 0.
        /// </summary>
        private void btnLrSave_Click(object sender, EventArgs e) {
            Richter neuerRichter = Richter.getNeuenRichter(dbCon, tbLrVorname.Text, tbLrNachname.Text);
            neuerRichter.getLandVerbandAttr().setValue(cbLrVerband.Text);
            neuerRichter.getStrasseAttr().setValue(tbLrAdresse.Text);
            neuerRichter.getPlzAttr().setValue(tbLrPlz.Text);
            neuerRichter.getOrtAttr().setValue(tbLrOrt.Text);
            neuerRichter.getTelefonAttr().setValue(tbLrTelefon.Text);
            neuerRichter.getEmailAttr().setValue(tbLrEmail.Text);

            int IntValue = (cbLrInternational.Checked ? 1 : 0);
            neuerRichter.getInternationalAttr().setValue(IntValue);
            neuerRichter.syncMitDB(dbCon);
            Close();
        }

        /// <summary>
        /// Handles every KeyUp in the handler panel. It refreshes a Verein or Verband suggestion
        /// list while the user types, moves through it with the arrow keys, hides it on Escape and
        /// copies the selection on Enter. It then checks the panel again.
        /// </summary>
        private void tbHfdName_KeyUp(object sender, KeyEventArgs e) {
            ListBox lb = null;
            // The Verband combo box is not a TextBox, so it gets a null tb; the branches below
            // focus cbHfdVerband directly for it instead.
            TextBox tb = (sender.Equals(cbHfdVerband) ? null : (TextBox)sender);

            // Looks for the sender among the handler panel's controls; every control wired to this
            // handler is there, so lb becomes lbHfd.
            foreach (Control c in gbHfDetail.Controls) {
                if (c.GetHashCode() == sender.GetHashCode()) {
                    lb = this.lbHfd;
                    break;
                }
            }
            // Only the Verein and Verband senders query the database; for any other field dtV
            // stays an empty table, so Enter copies nothing and typing hides the list.
            DataTable dtV = new DataTable();
            if (sender.Equals(tbHfdVerein)) {
                dtV = VerwaltungDbBib.Verein.getVereinsliste(dbCon, tbHfdVerein.Text);
            } else if (sender.Equals(cbHfdVerband)) {
                dtV = VerwaltungDbBib.Verband.getVerbandsliste(dbCon, cbHfdVerband.Text);
            } else if (sender.Equals(cbLrVerband)) {
                dtV = VerwaltungDbBib.Verband.getVerbandsliste(dbCon, cbHfdVerband.Text);
            }

            // Up arrow moves the selection up and wraps from the first item to the last.
            if (e.KeyValue == 38) {
                lb.SelectedIndex = (lb.SelectedIndex > 0 ? lb.SelectedIndex - 1 : lb.Items.Count - 1);
                lb.Text = lb.GetItemText(lb.SelectedItem);
            } else if (e.KeyValue == 40) {
                // Down arrow moves the selection down and wraps to 0 past the end; an empty list
                // gives -1.
                lb.SelectedIndex = (lb.Items.Count > lb.SelectedIndex + 1 ? lb.SelectedIndex + 1 : lb.Items.Count > 0 ? 0 : -1);
                lb.Text = lb.GetItemText(lb.SelectedItem);
            } else if (e.KeyValue == 27) {
                lb.Visible = false;
                lb.Text = "";
            } else if (e.KeyValue == 13) {
                if (dtV != null && dtV.Rows.Count > 0) {
                    if (sender.Equals(tbHfdVerein)) {
                        tb.Text = lb.GetItemText(lb.SelectedItem);
                    } else if (sender.Equals(cbHfdVerband)) {
                        cbHfdVerband.Text = lb.GetItemText(lb.SelectedItem);
                    }
                }
                if (sender.Equals(cbHfdVerband)) {
                    cbHfdVerband.Focus();
                } else {
                    tb.Focus();
                }
                lb.Visible = false;
            } else {
                // Any other key rebuilds the list from the query for the current text.
                lb.Items.Clear();
                if (sender.Equals(cbHfdVerband) && dtV != null && dtV.Rows.Count > 0) {
                    foreach (DataRow dr in dtV.Rows) {
                        lb.Items.Add(dr["verband"].ToString());
                    }
                    lb.SelectedIndex = 0;
                    Point tbPos = cbHfdVerband.Location;
                    lb.Width = cbHfdVerband.Width;
                    // Height is 15 pixels per row plus 4, capped at 124: 3 rows give 49, and 10
                    // rows give 124.
                    int lbHeight = (dtV.Rows.Count * 15 > 120 ? 120 + 4 : dtV.Rows.Count * 15 + 4);
                    // The list shares the field's group box, so the field's own location works as
                    // the reference; the list sits 9 pixels right and 35 pixels below it.
                    Point lbPos = new Point(tbPos.X + 9, tbPos.Y + 35);
                    lb.Location = lbPos;
                    lb.Height = lbHeight;
                    lb.Visible = true;
                } else if (sender.Equals(tbHfdVerein) && dtV != null && dtV.Rows.Count > 0) {
                    foreach (DataRow dr in dtV.Rows) {
                        lb.Items.Add(dr["verein"].ToString());
                    }
                    lb.SelectedIndex = 0;
                    Point tbPos = tbHfdVerein.Location;
                    lb.Width = tbHfdVerein.Width;
                    int lbHeight = (dtV.Rows.Count * 15 > 120 ? 120 + 4 : dtV.Rows.Count * 15 + 4);
                    Point lbPos = new Point(tbPos.X + 9, tbPos.Y + 35);
                    lb.Location = lbPos;
                    lb.Height = lbHeight;
                    lb.Visible = true;
                } else {
                    // With no matches the list is hidden and focus stays in the field.
                    lb.Visible = false;
                    if (sender.Equals(cbHfdVerband)) {
                        cbHfdVerband.Focus();
                    } else {
                        tb.Focus();
                    }
                }
            }
            // Runs after every key, so the Save button and the first-name sex preset follow each
            // edit.
            checkFieldsComplete(lb);
        }

        /// <summary>
        /// Connections are opened here rather than in the constructor, so callers can assign dbCon
        /// and dbConA between construction and ShowDialog.
        /// </summary>
        private void Detail_Shown(object sender, EventArgs e) {
            if (dbCon == null) {
                dbCon = new DBFramework.DBConnect(DBPath + "/Agility-SelraLor.sqlite");
            }
            if (dbConA == null) {
                dbConA = new DBFramework.DBConnect(DBPath + "/tt-display-agility.db");
            }
            // One query fills both Verband combo boxes from the "verband" column.
            DataTable dtVerband = VerwaltungDbBib.Verband.getVerbandsliste(dbCon, "");
            cbHfdVerband.Items.Clear();
            foreach (DataRow dr in dtVerband.Rows) {
                cbHfdVerband.Items.Add(dr["verband"].ToString());
                cbLrVerband.Items.Add(dr["verband"].ToString());
            }
            // Checks all three panels so each Save button starts out matching the prefilled
            // fields. In the nested owner dialog, Verband and Verein are still empty, so the
            // handler branch presets the sex from the stored first-name entry.
            checkFieldsComplete(lbHd);
            checkFieldsComplete(lbHfd);
            checkFieldsComplete(lbLr);
        }

        /// <summary>
        /// Copies the picker's short-date text into the masked field, which is the field
        /// btnHfdSave_Click reads.
        /// </summary>
        private void dpHfdGeburtstag_ValueChanged(object sender, EventArgs e) {
            mtbHfdGeburtstag.Text = dpHfdGeburtstag.Text;
        }

        /// <summary>
        /// Shared by every Abbrechen button. It only closes the dialog; Namen entries that
        /// checkFieldsComplete already synced stay in the database.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// The list box passed in selects which panel to check. The method sets that panel's Save
        /// button, and for the dog and handler panels it also reads or writes the sex stored for a
        /// name in the Namen table.
        /// </summary>
        private void checkFieldsComplete(ListBox lb) {
            if (lb.Equals(lbHd)) {
                // A dog is complete with a call name, at least one of the chip, tattoo, LB or ZB
                // numbers, a filled Wurftag mask, a sex, a class and all three owner fields.
                if (!tbHdName.Text.Equals("") && (!tbHdChipNr.Text.Equals("") || !tbHdTaetoNr.Text.Equals("") || !tbHdLbNr.Text.Equals("") || !tbHdZbNr.Text.Equals("")) && !mtbHdWurftag.Text.Equals("  .  .") && (rbHdRüde.Checked || rbHdHuendin.Checked) && (rbHdClass1.Checked || rbHdClass2.Checked || rbHdClass3.Checked) && !tbHdBesitzerName.Text.Equals("") && !tbHdBesitzerVorname.Text.Equals("") && !tbHdBesitzerMtglNr.Text.Equals("")) {
                    btnHdSave.Enabled = true;
                    if (!rbHdRüde.Checked && !rbHdHuendin.Checked) {
                        Namen eintrag = Namen.getNameByName(dbCon, tbHdName.Text);
                        if (eintrag != null) {
                            rbHdRüde.Checked = (eintrag.getGeschlechtAttr().toString().Equals("r") ? true : false);
                            rbHdHuendin.Checked = (eintrag.getGeschlechtAttr().toString().Equals("h") ? true : false);
                        }
                    } else {
                        // With a sex chosen, the call name's entry is fetched or created, set to
                        // "r" or "h" and synced; this happens on every call while the panel stays
                        // complete.
                        Namen eintrag = Namen.getNeuenNamen(dbCon, tbHdName.Text);
                        if (eintrag != null) {
                            string geschl = (rbHdRüde.Checked ? "r" : "h");
                            eintrag.getGeschlechtAttr().setValue(geschl);
                            eintrag.syncMitDB(dbCon);
                        }
                    }
                } else {
                    btnHdSave.Enabled = false;
                }
            } else if (lb.Equals(lbLr)) {
                // Judge panel: both names need at least 2 characters.
                bool allesGefuellt = true;
                if (tbLrNachname.Text.Length < 2) {
                    allesGefuellt = false;
                } else if (tbLrVorname.Text.Length < 2) {
                    allesGefuellt = false;
                }
                btnLrSave.Enabled = (allesGefuellt ? true : false);
            } else if (lb.Equals(lbHfd)) {
                // Handler panel: surname, first name, member number, Verband and Verein each need
                // at least 2 characters, and the first short field ends the checks.
                bool allesGefuellt = true;
                if (tbHfdName.Text.Length < 2) {
                    allesGefuellt = false;
                } else if (tbHfdVorname.Text.Length < 2) {
                    allesGefuellt = false;
                } else if (tbHfdMtglNr.Text.Length < 2) {
                    allesGefuellt = false;
                } else if (cbHfdVerband.Text.Length < 2) {
                    allesGefuellt = false;
                } else if (tbHfdVerein.Text.Length < 2) {
                    allesGefuellt = false;
                }
                btnHfdSave.Enabled = (allesGefuellt ? true : false);
                // While the panel is incomplete, a known first name presets the sex buttons from
                // its stored "m" or "w"; any other stored value unchecks both.
                if (!allesGefuellt) {
                    Namen eintrag = Namen.getNameByName(dbCon, tbHfdVorname.Text);
                    if (eintrag != null) {
                        rbHfdMann.Checked = (eintrag.getGeschlechtAttr().toString().Equals("m") ? true : false);
                        rbHfdFrau.Checked = (eintrag.getGeschlechtAttr().toString().Equals("w") ? true : false);
                    }
                } else {
                    // Once the panel is complete, the current sex choice is written back under the
                    // first name on every call.
                    Namen eintrag = Namen.getNeuenNamen(dbCon, tbHfdVorname.Text);
                    if (eintrag != null) {
                        string geschl = (rbHfdMann.Checked ? "m" : "w");
                        eintrag.getGeschlechtAttr().setValue(geschl);
                        eintrag.syncMitDB(dbCon);
                    }
                }
            }
        }

        /// <summary>
        /// Handles every KeyUp in the dog panel. It offers breeds, colours or owners from the
        /// database in lbHd, and on Enter it copies the choice or resolves the owner by member
        /// number.
        /// </summary>
        private void tbHdName_KeyUp(object sender, KeyEventArgs e) {
            string KundeName = null, KundeVorname = null;

            ListBox lb = this.lbHd;
            // The selected item is split at commas. Owner items read "Nachname Vorname, 123" when
            // filled from the name fields and "123, Nachname Vorname" when filled from the number
            // field. The member number therefore lands in KundeVorname or in KundeName, depending
            // on which field filled the list.
            string val = lb.GetItemText(lb.SelectedItem);
            foreach (string item in val.Split(',')) {
                if (KundeName == null) {
                    KundeName = item.Trim();
                } else if (KundeVorname == null) {
                    KundeVorname = item.Trim();
                }
            }

            // Only plain TextBox senders get tb; the masked date boxes are not TextBox instances,
            // so they get null and are not refocused.
            TextBox tb = (sender.GetType().Equals(tbHdName.GetType()) ? (TextBox)sender : null);

            // Unlike in the handler panel, the arrow keys stop at the ends of the list instead of
            // wrapping.
            if (e.KeyValue == 38 && lb.SelectedIndex > 0) {
                lb.SelectedIndex = lb.SelectedIndex - 1;
                lb.Text = lb.GetItemText(lb.SelectedItem);
            } else if (e.KeyValue == 40 && lb.Items.Count > lb.SelectedIndex + 1) {
                lb.SelectedIndex = lb.SelectedIndex + 1;
                lb.Text = lb.GetItemText(lb.SelectedItem);
            } else if (e.KeyValue == 27) {
                lb.Visible = false;
                lb.Text = "";
            } else if (e.KeyValue == 13) {
                lb.Visible = false;
                if (sender.Equals(tbHdRasse)) {
                    tbHdRasse.Text = val;
                } else if (sender.Equals(tbHdFarbe)) {
                    tbHdFarbe.Text = val;
                } else if (sender.Equals(tbHdBesitzerVorname) || sender.Equals(tbHdBesitzerName) || sender.Equals(tbHdBesitzerMtglNr)) {
                    // Tries the first comma part as a member number, then the second, so both item
                    // layouts resolve; an empty first part skips the first lookup.
                    Hundefuehrer hf = (KundeName.Equals("") ? null : Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, KundeName, true));
                    Hundefuehrer hfN = (hf != null ? hf : (string.IsNullOrEmpty(KundeVorname) ? null : Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, KundeVorname, true)));
                    if (hfN != null) {
                        tbHdBesitzerMtglNr.Text = hfN.getMitgliedsnrAttr().toString();
                        tbHdBesitzerName.Text = hfN.getNachnameAttr().toString();
                        tbHdBesitzerVorname.Text = hfN.getVornameAttr().toString();
                    } else {
                        // If no owner is found and the user answers Yes, the surname is copied
                        // into the handler surname field with only its first letter upper-case, so
                        // "sMITH" becomes "Smith".
                        DialogResult result = MessageBox.Show("Wollen Sie einen neuen Hundebesitzer in der Datenbank anlegen?", "Hundebesitzer wurde nicht gefunden", MessageBoxButtons.YesNo);
                        if (result == DialogResult.Yes) {
                            tbHfdName.Text = (tbHdBesitzerName.Text.Length > 0 ? tbHdBesitzerName.Text.Substring(0, 1).ToUpper() : "");
                            string ttxt = (tbHdBesitzerName.Text.Length > 1 ? tbHdBesitzerName.Text.Substring(1).ToLower() : "");
                            tbHfdName.Text += ttxt;
                            tbHfdName.Focus();
                        }
                    }
                }
                string hdIdent = (!tbHdChipNr.Text.Equals("") ? tbHdChipNr.Text : (!tbHdTaetoNr.Text.Equals("") ? tbHdTaetoNr.Text : (!tbHdLbNr.Text.Equals("") ? tbHdLbNr.Text : tbHdZbNr.Text)));
                Hund.getHundByIdentNr(dbCon, hdIdent);
                if (tb != null) {
                    tb.Focus();
                }
                lb.Visible = false;
            } else {
                DataTable dt = null;
                // Breed and colour queries filter by the typed text; the three owner fields share
                // one handler query that filters by all three texts at once.
                if (sender.Equals(tbHdRasse) || sender.Equals(tbHdFarbe)) {
                    dt = (sender.Equals(tbHdRasse) ? VerwaltungDbBib.Rasse.getAllRassen(dbCon, tbHdRasse.Text) : VerwaltungDbBib.Farbe.getAllFarben(dbCon, tbHdFarbe.Text));
                } else if (sender.Equals(tbHdBesitzerName) || sender.Equals(tbHdBesitzerVorname) || sender.Equals(tbHdBesitzerMtglNr)) {
                    dt = VerwaltungDbBib.Hundefuehrer.getHundefuehrerListe(dbCon, tbHdBesitzerVorname.Text, tbHdBesitzerName.Text, tbHdBesitzerMtglNr.Text, true);
                    // Emptying the surname also clears the first name and member number. Typing a
                    // member number while the previous suggestions are still listed clears both
                    // names, so the next query filters by the number alone.
                    if (sender.Equals(tbHdBesitzerName) && tbHdBesitzerName.Text.Length < 1) {
                        tbHdBesitzerVorname.Text = "";
                        tbHdBesitzerMtglNr.Text = "";
                    } else if (sender.Equals(tbHdBesitzerMtglNr) && lb.Items.Count > 0) {
                        tbHdBesitzerVorname.Text = "";
                        tbHdBesitzerName.Text = "";
                    }
                } else {
                    // Other fields have no suggestions, so Save is enabled at once; the
                    // checkFieldsComplete call at the end then sets it from the full completeness
                    // check.
                    this.btnHdSave.Enabled = true;
                }
                lb.Items.Clear();
                if (dt != null && dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        if (sender.Equals(tbHdRasse)) {
                            lb.Items.Add(dr["rasse"].ToString());
                        } else if (sender.Equals(tbHdFarbe)) {
                            lb.Items.Add(dr["farbe"].ToString());
                        } else if (sender.Equals(tbHdBesitzerName) || sender.Equals(tbHdBesitzerVorname)) {
                            lb.Items.Add(dr["nachname"].ToString() + " " + dr["vorname"].ToString() + ", " + dr["mitglnr"].ToString());
                        } else if (sender.Equals(tbHdBesitzerMtglNr)) {
                            lb.Items.Add(dr["mitglnr"].ToString() + ", " + dr["nachname"].ToString() + " " + dr["vorname"].ToString());
                        }
                    }
                    if (lb.Items.Count > 0) {
                        lb.SelectedIndex = 0;
                    }
                    // Suggestions exist only for the breed, colour and owner text boxes, so the
                    // cast to TextBox holds here.
                    if (!sender.Equals(dpHdImpfdatum) && !sender.Equals(dpHdWurftag) && !sender.Equals(dpHdWurftag)) {
                        TextBox tbSender = (TextBox)sender;
                        Point tbPos = tbSender.Location;
                        // Owner fields sit inside gbHdBesitzer, so their location is shifted by
                        // the group's location to place the list in gbHd coordinates.
                        if (sender.Equals(tbHdBesitzerName) || sender.Equals(tbHdBesitzerVorname) || sender.Equals(tbHdBesitzerMtglNr)) {
                            Point tbgbHdBesitz = this.gbHdBesitzer.Location;
                            tbPos.X = tbgbHdBesitz.X + tbPos.X;
                            tbPos.Y = tbgbHdBesitz.Y + tbPos.Y;
                        } else if (sender.Equals(tbHdRasse) || sender.Equals(tbHdFarbe)) {
                            // Breed and colour lists take the field's width, capped at 150; owner
                            // lists keep whatever width lbHd already has.
                            lb.Width = (tbSender.Width > 150 ? 150 : tbSender.Width);
                        } else {
                            lb.Width = (tbSender.Width < 270 ? 270 : tbSender.Width);
                        }
                        // Sized like the handler panel's list (15 pixels per row plus 4, at most
                        // 124) and placed 18 pixels below the field's top.
                        int lbHeight = (dt.Rows.Count * 15 > 120 ? 120 + 4 : dt.Rows.Count * 15 + 4);
                        Point lbPos = new Point(tbPos.X, tbPos.Y + 18);
                        lb.Location = lbPos;
                        lb.Height = lbHeight;
                        lb.Visible = true;
                    }
                } else {
                    lb.Visible = false;
                    if (tb != null) {
                        tb.Focus();
                    }
                }
            }
            checkFieldsComplete(lb);
        }

        /// <summary>
        /// Both sex and class are part of the dog completeness check, so a radio click checks the
        /// panel again.
        /// </summary>
        private void rbHd_Click(object sender, EventArgs e) {
            checkFieldsComplete(lbHd);
        }

        /// <summary>
        /// Saves the dog. It makes sure the owner exists, stores new breed and colour values, finds
        /// the dog by its identifiers or creates it, then copies every field and syncs.
        /// </summary>
        private void btnHdSave_Click(object sender, EventArgs e) {
            Hund eintrag;
            Hundefuehrer hdInh = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHdBesitzerMtglNr.Text);
            eintrag = Hund.getHundByChipNr(dbCon, tbHdChipNr.Text);

            // For an unknown owner, a nested Detail shows only the handler panel, prefilled and
            // titled "Hundebesitzer". It opens its own connection from DBPath because dbCon is not
            // passed to it. After it closes, the owner is looked up again.
            if (hdInh == null) {
                Detail dlg = new Detail();
                dlg.tbHfdName.Text = tbHdBesitzerName.Text;
                dlg.tbHfdVorname.Text = tbHdBesitzerVorname.Text;
                dlg.tbHfdMtglNr.Text = tbHdBesitzerMtglNr.Text;
                dlg.gbHfDetail.Text = "Hundebesitzer";
                dlg.gbHfDetail.Visible = true;
                dlg.gbHd.Visible = false;
                dlg.gbLr.Visible = false;
                dlg.ShowDialog();
                hdInh = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHdBesitzerMtglNr.Text, false);
            }

            // A non-empty breed or colour is passed to getNeueRasse or getNeueFarbe and synced
            // before the dog record stores the same text.
            Rasse rasse = (!tbHdRasse.Text.Equals("") ? Rasse.getNeueRasse(dbCon, tbHdRasse.Text) : null);
            if (rasse != null) {
                rasse.syncMitDB(dbCon);
            }
            Farbe farbe = (!tbHdFarbe.Text.Equals("") ? Farbe.getNeueFarbe(dbCon, tbHdFarbe.Text) : null);
            if (farbe != null) {
                farbe.syncMitDB(dbCon);
            }

            // The lookup order is chip, tattoo, LB, then getHundByIdentNr with the ZB number. A
            // new dog is created only if all four miss, and a failed creation closes the dialog
            // without saving.
            if (eintrag == null) {
                eintrag = Hund.getHundByTaetoNr(dbCon, tbHdTaetoNr.Text);
                if (eintrag == null) {
                    eintrag = Hund.getHundByLbNr(dbCon, tbHdLbNr.Text);
                    if (eintrag == null) {
                        eintrag = Hund.getHundByIdentNr(dbCon, tbHdZbNr.Text);
                        if (eintrag == null) {
                            eintrag = Hund.getNeuenHund(dbCon, tbHdName.Text, tbHdChipNr.Text, tbHdTaetoNr.Text, tbHdLbNr.Text, tbHdZbNr.Text);
                            if (eintrag == null) {
                                Close();
                                return;
                            }
                        }
                    }
                }
            }
            // Edit mode is signalled only by the button text; in that mode the record is reloaded
            // by its id before the fields overwrite it.
            if (sender.Equals(btnHdSave) && btnHdSave.Text.Equals("Änderung speichern")) {
                eintrag = Hund.getHundById(dbCon, eintrag.getHundeIdAttr().intValue());
            }
            if (hdInh != null) {
                // Reads the owner again when the loaded record's member number differs from the
                // field text.
                if (!hdInh.getMitgliedsnrAttr().toString().Equals(tbHdBesitzerMtglNr.Text)) {
                    hdInh = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHdBesitzerMtglNr.Text);
                }
                eintrag.getBesitzerIdAttr().setValue(hdInh.getHundefuehrerIdAttr().intValue());
                eintrag.getBesitzerAttr().setValue(hdInh.getMitgliedsnrAttr().toString());
            }
            eintrag.getNameAttr().setValue(tbHdName.Text);
            eintrag.getZusatzAttr().setValue(tbHdNameZusatz.Text);
            eintrag.getBiPrfgAttr().setValue(tbHdBiPrfg.Text);
            string rgSex = (this.rbHdRüde.Checked ? "r" : "h");
            eintrag.getGeschlechtAttr().setValue(rgSex);
            // Class is stored as a number: Large 4, Medium 3, Small 2, none 0.
            // tbSchulterhoehe_KeyUp maps the same numbers back to the radio buttons.
            int minMax = (rbHdClass3.Checked ? 4 : (rbHdClass2.Checked ? 3 : (rbHdClass1.Checked ? 2 : 0)));
            eintrag.getMinMaxAttr().setValue(minMax);
            eintrag.getChipNrAttr().setValue(tbHdChipNr.Text);
            eintrag.getTaetoNrAttr().setValue(tbHdTaetoNr.Text);
            eintrag.getLbNrAttr().setValue(tbHdLbNr.Text);
            eintrag.getZbNrAttr().setValue(tbHdZbNr.Text);
            eintrag.getFarbeAttr().setValue(tbHdFarbe.Text);
            // Dates become yyyymmdd, so "03.05.2015" gives "20150503"; an untouched mask has no
            // digits, stays "  .  ." and is stored as 19800101.
            string txt = Regex.Replace(mtbHdWurftag.Text, "(\\d+).(\\d+).(\\d+)", "$3$2$1");
            string txtOut = (txt.Equals("  .  .") ? "19800101" : txt);
            eintrag.getWurftagAttr().setValue(txtOut);
            txt = Regex.Replace(mtbHdImpfdatum.Text, "(\\d+).(\\d+).(\\d+)", "$3$2$1");
            txtOut = (txt.Equals("  .  .") ? "19800101" : txt);
            eintrag.getImpfdatumAttr().setValue(txtOut);

            eintrag.getRasseAttr().setValue(tbHdRasse.Text);
            eintrag.getTierarztAttr().setValue(tbHdTierarzt.Text);
            // The deletion flag is set to 0 on every save, including on an existing record.
            eintrag.getDeletedAttr().setValue(0);
            eintrag.syncMitDB(dbCon);
            string EinmessenIdent = (!tbHdChipNr.Text.Equals("") ? tbHdChipNr.Text : (tbHdTaetoNr.Text.Equals("") ? tbHdTaetoNr.Text : (tbHdLbNr.Text.Equals("") ? tbHdLbNr.Text : tbHdZbNr.Text)));
            Hund eintragEinmessen = Hund.getHundByIdentNr(dbCon, EinmessenIdent);
            Close();
        }

        /// <summary>
        /// Lets through only digits (as judged by Module1.isdigit), backspace (char 8), comma and
        /// period; any other key press is marked handled and never reaches the box.
        /// </summary>
        private void tbSchulterhoehe_KeyPress(object sender, KeyPressEventArgs e) {
            if (Module1.isdigit(e.KeyChar) == 0 && e.KeyChar != 8 && e.KeyChar != ',' && e.KeyChar != '.') {
                e.Handled = true;
            } else {
                e.Handled = false;
            }
        }

        private void btnEinmessenPrt_Click(object sender, EventArgs e) {
            string EinmessenIdent = (!tbHdChipNr.Text.Equals("") ? tbHdChipNr.Text : (!tbHdTaetoNr.Text.Equals("") ? tbHdTaetoNr.Text : tbHdLbNr.Text));
            Hund eintragEinmessen = Hund.getHundByIdentNr(dbCon, EinmessenIdent);
            // Saves the dog through the save handler. Passing btnHdSave as sender keeps its
            // edit-mode check working, and that handler never reads its EventArgs, so null is
            // accepted.
            btnHdSave_Click(this.btnHdSave, null);
        }

        /// <summary>
        /// Maps the typed shoulder height to a class number from the class table of tournament id 0
        /// in the second database, then checks the matching radio button.
        /// </summary>
        private void tbSchulterhoehe_KeyUp(object sender, KeyEventArgs e) {
            int mamu = 0;
            float val;
            // A comma is read as a decimal point, so "41,5" parses as 41.5; text that fails to
            // parse leaves val at 0.
            float.TryParse(tbSchulterhoehe.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out val);
            DataTable dt = AgilityDbBib.Klassen.getKlassenListeByTurnierId(dbConA, 0);
            foreach (DataRow dr in dt.Rows) {
                if (!dr["schulterhoehe"].ToString().Equals("")) {
                    int klassenNr = Convert.ToInt32(dr["klassennr"].ToString());
                    // Each "schulterhoehe" value is split into a word and a number, so "< 35"
                    // gives "<" and 35. A value without whitespace before its digits stays whole,
                    // and Convert.ToInt32 then throws.
                    string vergle = Regex.Replace(dr["schulterhoehe"].ToString(), "(.*?)\\s+(\\d+)", "$1");
                    float shhmax = Convert.ToInt32(Regex.Replace(dr["schulterhoehe"].ToString(), "(.*?)\\s+(\\d+)", "$2"));
                    float shhmin = 0.0f;
                    // "<" rows match a height above 0 and below the bound, and the first hit stops
                    // the loop. "ab" rows match at or above the bound without stopping it. With
                    // rows "< 35" (2), "< 43" (3) and "ab 43" (4), a height of 40 gives 3 and 50
                    // gives 4.
                    if (vergle.Equals("<")) {
                        if (val > shhmin && val < shhmax) {
                            mamu = klassenNr;
                            break;
                        }
                        shhmin = shhmax;
                    } else if (vergle.Equals("ab")) {
                        if (val >= shhmax) {
                            mamu = klassenNr;
                        }
                    }
                }
            }
            // Class numbers 2, 3 and 4 check Small, Medium and Large; any other result unchecks
            // all three.
            rbHdClass1.Checked = (mamu == 2 ? true : false);
            rbHdClass2.Checked = (mamu == 3 ? true : false);
            rbHdClass3.Checked = (mamu == 4 ? true : false);
            // Printing is enabled only for a non-empty height that mapped to a class from 2 to 4.
            btnEinmessenPrt.Enabled = ((!tbSchulterhoehe.Text.Equals("") && (mamu >= 2 && mamu <= 4)) ? true : false);
        }
    }
}
