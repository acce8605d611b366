/*
 * Builds and wires the controls for the handler, dog and entry sections of TeamEdit, and releases
 * the dialog's components and database connections.
 */
using System.Windows.Forms;

namespace CydeFen
{
    public partial class TeamEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// Legt die Steuerelemente des Dialogs an, beschriftet, platziert und verbindet sie mit ihren Ereignisbehandlern.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.gbHfDetail = new System.Windows.Forms.GroupBox();
            this.lbHfd = new System.Windows.Forms.ListBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbHfdName = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbHfdVorname = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbHfdMtglNr = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbHfdVerband = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.tbHfdVerein = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.mtbHfdGeburtstag = new System.Windows.Forms.MaskedTextBox();
            this.dpHfdGeburtstag = new System.Windows.Forms.DateTimePicker();
            this.gbHfdGeschlecht = new System.Windows.Forms.GroupBox();
            this.rbHfdMann = new System.Windows.Forms.RadioButton();
            this.rbHfdFrau = new System.Windows.Forms.RadioButton();
            this.label18 = new System.Windows.Forms.Label();
            this.tbHfdAdr = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tbHfdPlz = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbHfdOrt = new System.Windows.Forms.TextBox();
            this.label85 = new System.Windows.Forms.Label();
            this.tbHfdTelefon = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbHfdEmail = new System.Windows.Forms.TextBox();
            this.cbHfdNeu = new System.Windows.Forms.CheckBox();
            this.cbHfdEdit = new System.Windows.Forms.CheckBox();
            this.gbHd = new System.Windows.Forms.GroupBox();
            this.lbHd = new System.Windows.Forms.ListBox();
            this.label107 = new System.Windows.Forms.Label();
            this.tbHdName = new System.Windows.Forms.TextBox();
            this.label108 = new System.Windows.Forms.Label();
            this.tbHdNameZusatz = new System.Windows.Forms.TextBox();
            this.label102 = new System.Windows.Forms.Label();
            this.tbHdChipNr = new System.Windows.Forms.TextBox();
            this.label100 = new System.Windows.Forms.Label();
            this.tbHdTaetoNr = new System.Windows.Forms.TextBox();
            this.label111 = new System.Windows.Forms.Label();
            this.tbHdLbNr = new System.Windows.Forms.TextBox();
            this.label99 = new System.Windows.Forms.Label();
            this.tbHdZbNr = new System.Windows.Forms.TextBox();
            this.label105 = new System.Windows.Forms.Label();
            this.mtbHdWurftag = new System.Windows.Forms.MaskedTextBox();
            this.dpHdWurftag = new System.Windows.Forms.DateTimePicker();
            this.label109 = new System.Windows.Forms.Label();
            this.tbHdRasse = new System.Windows.Forms.TextBox();
            this.label101 = new System.Windows.Forms.Label();
            this.tbHdBiPrfg = new System.Windows.Forms.TextBox();
            this.label110 = new System.Windows.Forms.Label();
            this.mtbHdImpfdatum = new System.Windows.Forms.MaskedTextBox();
            this.dpHdImpfdatum = new System.Windows.Forms.DateTimePicker();
            this.label103 = new System.Windows.Forms.Label();
            this.tbHdFarbe = new System.Windows.Forms.TextBox();
            this.gbHdGroesse = new System.Windows.Forms.GroupBox();
            this.rbHdMini = new System.Windows.Forms.RadioButton();
            this.rbHdMidi = new System.Windows.Forms.RadioButton();
            this.rbHdMaxi = new System.Windows.Forms.RadioButton();
            this.gbHdGeschlecht = new System.Windows.Forms.GroupBox();
            this.rbHdRüde = new System.Windows.Forms.RadioButton();
            this.rbHdHuendin = new System.Windows.Forms.RadioButton();
            this.gbHdBesitzer = new System.Windows.Forms.GroupBox();
            this.label112 = new System.Windows.Forms.Label();
            this.tbHdBesitzerName = new System.Windows.Forms.TextBox();
            this.label113 = new System.Windows.Forms.Label();
            this.tbHdBesitzerVorname = new System.Windows.Forms.TextBox();
            this.label115 = new System.Windows.Forms.Label();
            this.tbHdBesitzerMtglNr = new System.Windows.Forms.TextBox();
            this.label114 = new System.Windows.Forms.Label();
            this.tbHdTierarzt = new System.Windows.Forms.TextBox();
            this.btnHfIsHb = new System.Windows.Forms.Button();
            this.cbHdNeu = new System.Windows.Forms.CheckBox();
            this.cbHdEdit = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbTeamStartnr = new System.Windows.Forms.ComboBox();
            this.lTeamStartnr = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbTeamStartgebuehr = new System.Windows.Forms.TextBox();
            this.label71 = new System.Windows.Forms.Label();
            this.cbTeamGemeldet = new System.Windows.Forms.CheckBox();
            this.cbTeamBezahlt = new System.Windows.Forms.CheckBox();
            this.cbTeamErmaessigt = new System.Windows.Forms.CheckBox();
            this.cbHundLaeufig = new System.Windows.Forms.CheckBox();
            this.cbHundMeasure = new System.Windows.Forms.CheckBox();
            this.dgvTeamStart = new System.Windows.Forms.DataGridView();
            this.btnTeamCancel = new System.Windows.Forms.Button();
            this.btnTeamSave = new System.Windows.Forms.Button();
            this.DisziplinId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.t1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.t2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.t3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.t4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.t5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.t6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.t7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbHfDetail.SuspendLayout();
            this.gbHfdGeschlecht.SuspendLayout();
            this.gbHd.SuspendLayout();
            this.gbHdGroesse.SuspendLayout();
            this.gbHdGeschlecht.SuspendLayout();
            this.gbHdBesitzer.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTeamStart)).BeginInit();
            this.SuspendLayout();
            // 
            // imgList
            // 
            this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgList.ImageSize = new System.Drawing.Size(16, 16);
            this.imgList.Images.Add(new System.Drawing.Bitmap(16, 16));
            // 
            // gbHfDetail
            // 
            this.gbHfDetail.Controls.Add(this.lbHfd);
            this.gbHfDetail.Controls.Add(this.label14);
            this.gbHfDetail.Controls.Add(this.tbHfdName);
            this.gbHfDetail.Controls.Add(this.label15);
            this.gbHfDetail.Controls.Add(this.tbHfdVorname);
            this.gbHfDetail.Controls.Add(this.label13);
            this.gbHfDetail.Controls.Add(this.tbHfdMtglNr);
            this.gbHfDetail.Controls.Add(this.label8);
            this.gbHfDetail.Controls.Add(this.cbHfdVerband);
            this.gbHfDetail.Controls.Add(this.label19);
            this.gbHfDetail.Controls.Add(this.tbHfdVerein);
            this.gbHfDetail.Controls.Add(this.label12);
            this.gbHfDetail.Controls.Add(this.mtbHfdGeburtstag);
            this.gbHfDetail.Controls.Add(this.dpHfdGeburtstag);
            this.gbHfDetail.Controls.Add(this.gbHfdGeschlecht);
            this.gbHfDetail.Controls.Add(this.label18);
            this.gbHfDetail.Controls.Add(this.tbHfdAdr);
            this.gbHfDetail.Controls.Add(this.label20);
            this.gbHfDetail.Controls.Add(this.tbHfdPlz);
            this.gbHfDetail.Controls.Add(this.label2);
            this.gbHfDetail.Controls.Add(this.tbHfdOrt);
            this.gbHfDetail.Controls.Add(this.label85);
            this.gbHfDetail.Controls.Add(this.tbHfdTelefon);
            this.gbHfDetail.Controls.Add(this.label3);
            this.gbHfDetail.Controls.Add(this.tbHfdEmail);
            this.gbHfDetail.Controls.Add(this.cbHfdNeu);
            this.gbHfDetail.Controls.Add(this.cbHfdEdit);
            this.gbHfDetail.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHfDetail.Location = new System.Drawing.Point(6, 6);
            this.gbHfDetail.Name = "gbHfDetail";
            this.gbHfDetail.Size = new System.Drawing.Size(407, 295);
            this.gbHfDetail.TabIndex = 0;
            this.gbHfDetail.TabStop = false;
            this.gbHfDetail.Text = "Hundeführer";
            this.gbHfDetail.Click += new System.EventHandler(this.closeListboxes);
            // 
            // lbHfd
            // 
            this.lbHfd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHfd.FormattingEnabled = true;
            this.lbHfd.ItemHeight = 14;
            this.lbHfd.TabStop = false;
            this.lbHfd.Visible = false;
            this.lbHfd.Location = new System.Drawing.Point(9, 297);
            this.lbHfd.Name = "lbHfd";
            this.lbHfd.Size = new System.Drawing.Size(390, 18);
            this.lbHfd.TabIndex = 0;
            this.lbHfd.Click += new System.EventHandler(this.listbox_Click);
            this.lbHfd.Leave += new System.EventHandler(this.closeListboxes);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(7, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(64, 14);
            this.label14.TabIndex = 1;
            this.label14.Text = "Nachname";
            // 
            // tbHfdName
            // 
            this.tbHfdName.BackColor = System.Drawing.Color.SeaShell;
            this.tbHfdName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdName.Location = new System.Drawing.Point(9, 38);
            this.tbHfdName.Name = "tbHfdName";
            this.tbHfdName.Size = new System.Drawing.Size(179, 20);
            this.tbHfdName.TabIndex = 2;
            this.tbHfdName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(199, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(57, 14);
            this.label15.TabIndex = 3;
            this.label15.Text = "Vorname";
            // 
            // tbHfdVorname
            // 
            this.tbHfdVorname.BackColor = System.Drawing.Color.SeaShell;
            this.tbHfdVorname.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdVorname.Location = new System.Drawing.Point(199, 38);
            this.tbHfdVorname.Name = "tbHfdVorname";
            this.tbHfdVorname.Size = new System.Drawing.Size(201, 20);
            this.tbHfdVorname.TabIndex = 4;
            this.tbHfdVorname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 65);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 14);
            this.label13.TabIndex = 5;
            this.label13.Text = "Mitg.Nr.";
            // 
            // tbHfdMtglNr
            // 
            this.tbHfdMtglNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHfdMtglNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdMtglNr.Location = new System.Drawing.Point(9, 81);
            this.tbHfdMtglNr.Name = "tbHfdMtglNr";
            this.tbHfdMtglNr.Size = new System.Drawing.Size(179, 20);
            this.tbHfdMtglNr.TabIndex = 6;
            this.tbHfdMtglNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(199, 65);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 14);
            this.label8.TabIndex = 7;
            this.label8.Text = "Verband";
            // 
            // cbHfdVerband
            // 
            this.cbHfdVerband.BackColor = System.Drawing.Color.SeaShell;
            this.cbHfdVerband.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbHfdVerband.FormattingEnabled = true;
            this.cbHfdVerband.Location = new System.Drawing.Point(199, 81);
            this.cbHfdVerband.Name = "cbHfdVerband";
            this.cbHfdVerband.Size = new System.Drawing.Size(201, 22);
            this.cbHfdVerband.TabIndex = 8;
            this.cbHfdVerband.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            this.cbHfdVerband.SelectedIndexChanged += new System.EventHandler(this.cbHfdVerband_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(7, 108);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(38, 14);
            this.label19.TabIndex = 9;
            this.label19.Text = "Verein";
            // 
            // tbHfdVerein
            // 
            this.tbHfdVerein.BackColor = System.Drawing.Color.SeaShell;
            this.tbHfdVerein.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdVerein.Location = new System.Drawing.Point(9, 124);
            this.tbHfdVerein.Name = "tbHfdVerein";
            this.tbHfdVerein.Size = new System.Drawing.Size(179, 20);
            this.tbHfdVerein.TabIndex = 10;
            this.tbHfdVerein.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(199, 108);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(69, 14);
            this.label12.TabIndex = 11;
            this.label12.Text = "Geburtstag";
            // 
            // mtbHfdGeburtstag
            // 
            this.mtbHfdGeburtstag.BackColor = System.Drawing.Color.SeaShell;
            this.mtbHfdGeburtstag.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mtbHfdGeburtstag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mtbHfdGeburtstag.Mask = "00/00/0000";
            this.mtbHfdGeburtstag.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mtbHfdGeburtstag.ValidatingType = typeof(System.DateTime);
            this.mtbHfdGeburtstag.Location = new System.Drawing.Point(201, 127);
            this.mtbHfdGeburtstag.Name = "mtbHfdGeburtstag";
            this.mtbHfdGeburtstag.Size = new System.Drawing.Size(60, 13);
            this.mtbHfdGeburtstag.TabIndex = 12;
            // 
            // dpHfdGeburtstag
            // 
            this.dpHfdGeburtstag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dpHfdGeburtstag.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpHfdGeburtstag.TabStop = false;
            this.dpHfdGeburtstag.Location = new System.Drawing.Point(199, 125);
            this.dpHfdGeburtstag.Name = "dpHfdGeburtstag";
            this.dpHfdGeburtstag.Size = new System.Drawing.Size(94, 20);
            this.dpHfdGeburtstag.TabIndex = 13;
            // 
            // gbHfdGeschlecht
            // 
            this.gbHfdGeschlecht.Controls.Add(this.rbHfdMann);
            this.gbHfdGeschlecht.Controls.Add(this.rbHfdFrau);
            this.gbHfdGeschlecht.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHfdGeschlecht.Location = new System.Drawing.Point(303, 108);
            this.gbHfdGeschlecht.Name = "gbHfdGeschlecht";
            this.gbHfdGeschlecht.Size = new System.Drawing.Size(97, 65);
            this.gbHfdGeschlecht.TabIndex = 14;
            this.gbHfdGeschlecht.TabStop = false;
            this.gbHfdGeschlecht.Text = "Geschlecht";
            // 
            // rbHfdMann
            // 
            this.rbHfdMann.AutoSize = true;
            this.rbHfdMann.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHfdMann.UseVisualStyleBackColor = true;
            this.rbHfdMann.Location = new System.Drawing.Point(9, 17);
            this.rbHfdMann.Name = "rbHfdMann";
            this.rbHfdMann.Size = new System.Drawing.Size(67, 18);
            this.rbHfdMann.TabIndex = 0;
            this.rbHfdMann.Text = "männlich";
            this.rbHfdMann.CheckedChanged += new System.EventHandler(this.rbHfdMann_CheckedChanged);
            // 
            // rbHfdFrau
            // 
            this.rbHfdFrau.AutoSize = true;
            this.rbHfdFrau.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHfdFrau.UseVisualStyleBackColor = true;
            this.rbHfdFrau.Location = new System.Drawing.Point(9, 38);
            this.rbHfdFrau.Name = "rbHfdFrau";
            this.rbHfdFrau.Size = new System.Drawing.Size(65, 18);
            this.rbHfdFrau.TabIndex = 1;
            this.rbHfdFrau.Text = "weiblich";
            this.rbHfdFrau.CheckedChanged += new System.EventHandler(this.rbHfdMann_CheckedChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(7, 162);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(93, 14);
            this.label18.TabIndex = 15;
            this.label18.Text = "Straße, Hausnr.:";
            // 
            // tbHfdAdr
            // 
            this.tbHfdAdr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdAdr.Location = new System.Drawing.Point(9, 178);
            this.tbHfdAdr.Name = "tbHfdAdr";
            this.tbHfdAdr.Size = new System.Drawing.Size(288, 20);
            this.tbHfdAdr.TabIndex = 16;
            this.tbHfdAdr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(7, 205);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(26, 14);
            this.label20.TabIndex = 17;
            this.label20.Text = "Plz:";
            // 
            // tbHfdPlz
            // 
            this.tbHfdPlz.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdPlz.Location = new System.Drawing.Point(9, 221);
            this.tbHfdPlz.Name = "tbHfdPlz";
            this.tbHfdPlz.Size = new System.Drawing.Size(63, 20);
            this.tbHfdPlz.TabIndex = 18;
            this.tbHfdPlz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(79, 205);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 14);
            this.label2.TabIndex = 19;
            this.label2.Text = "Wohnort:";
            // 
            // tbHfdOrt
            // 
            this.tbHfdOrt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdOrt.Location = new System.Drawing.Point(82, 221);
            this.tbHfdOrt.Name = "tbHfdOrt";
            this.tbHfdOrt.Size = new System.Drawing.Size(317, 20);
            this.tbHfdOrt.TabIndex = 20;
            this.tbHfdOrt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.Location = new System.Drawing.Point(7, 248);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(51, 14);
            this.label85.TabIndex = 21;
            this.label85.Text = "Telefon:";
            // 
            // tbHfdTelefon
            // 
            this.tbHfdTelefon.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdTelefon.Location = new System.Drawing.Point(9, 264);
            this.tbHfdTelefon.Name = "tbHfdTelefon";
            this.tbHfdTelefon.Size = new System.Drawing.Size(138, 20);
            this.tbHfdTelefon.TabIndex = 22;
            this.tbHfdTelefon.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(155, 248);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 14);
            this.label3.TabIndex = 23;
            this.label3.Text = "E-Mail:";
            // 
            // tbHfdEmail
            // 
            this.tbHfdEmail.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHfdEmail.Location = new System.Drawing.Point(157, 264);
            this.tbHfdEmail.Name = "tbHfdEmail";
            this.tbHfdEmail.Size = new System.Drawing.Size(243, 20);
            this.tbHfdEmail.TabIndex = 24;
            this.tbHfdEmail.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbHfDetails_KeyUp);
            // 
            // cbHfdNeu
            // 
            this.cbHfdNeu.TabStop = false;
            this.cbHfdNeu.Visible = false;
            this.cbHfdNeu.Location = new System.Drawing.Point(330, 6);
            this.cbHfdNeu.Name = "cbHfdNeu";
            this.cbHfdNeu.Size = new System.Drawing.Size(15, 14);
            this.cbHfdNeu.TabIndex = 25;
            // 
            // cbHfdEdit
            // 
            this.cbHfdEdit.TabStop = false;
            this.cbHfdEdit.Visible = false;
            this.cbHfdEdit.Location = new System.Drawing.Point(350, 6);
            this.cbHfdEdit.Name = "cbHfdEdit";
            this.cbHfdEdit.Size = new System.Drawing.Size(15, 14);
            this.cbHfdEdit.TabIndex = 26;
            // 
            // gbHd
            // 
            this.gbHd.Controls.Add(this.lbHd);
            this.gbHd.Controls.Add(this.label107);
            this.gbHd.Controls.Add(this.tbHdName);
            this.gbHd.Controls.Add(this.label108);
            this.gbHd.Controls.Add(this.tbHdNameZusatz);
            this.gbHd.Controls.Add(this.label102);
            this.gbHd.Controls.Add(this.tbHdChipNr);
            this.gbHd.Controls.Add(this.label100);
            this.gbHd.Controls.Add(this.tbHdTaetoNr);
            this.gbHd.Controls.Add(this.label111);
            this.gbHd.Controls.Add(this.tbHdLbNr);
            this.gbHd.Controls.Add(this.label99);
            this.gbHd.Controls.Add(this.tbHdZbNr);
            this.gbHd.Controls.Add(this.label105);
            this.gbHd.Controls.Add(this.mtbHdWurftag);
            this.gbHd.Controls.Add(this.dpHdWurftag);
            this.gbHd.Controls.Add(this.label109);
            this.gbHd.Controls.Add(this.tbHdRasse);
            this.gbHd.Controls.Add(this.label101);
            this.gbHd.Controls.Add(this.tbHdBiPrfg);
            this.gbHd.Controls.Add(this.label110);
            this.gbHd.Controls.Add(this.mtbHdImpfdatum);
            this.gbHd.Controls.Add(this.dpHdImpfdatum);
            this.gbHd.Controls.Add(this.label103);
            this.gbHd.Controls.Add(this.tbHdFarbe);
            this.gbHd.Controls.Add(this.gbHdGroesse);
            this.gbHd.Controls.Add(this.gbHdGeschlecht);
            this.gbHd.Controls.Add(this.gbHdBesitzer);
            this.gbHd.Controls.Add(this.btnHfIsHb);
            this.gbHd.Controls.Add(this.cbHdNeu);
            this.gbHd.Controls.Add(this.cbHdEdit);
            this.gbHd.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHd.Location = new System.Drawing.Point(419, 6);
            this.gbHd.Name = "gbHd";
            this.gbHd.Size = new System.Drawing.Size(407, 370);
            this.gbHd.TabIndex = 1;
            this.gbHd.TabStop = false;
            this.gbHd.Text = "Hund";
            this.gbHd.Click += new System.EventHandler(this.closeListboxes);
            // 
            // lbHd
            // 
            this.lbHd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHd.FormattingEnabled = true;
            this.lbHd.ItemHeight = 14;
            this.lbHd.TabStop = false;
            this.lbHd.Visible = false;
            this.lbHd.Location = new System.Drawing.Point(9, 343);
            this.lbHd.Name = "lbHd";
            this.lbHd.Size = new System.Drawing.Size(383, 18);
            this.lbHd.TabIndex = 0;
            this.lbHd.Click += new System.EventHandler(this.listbox_Click);
            this.lbHd.Leave += new System.EventHandler(this.closeListboxes);
            // 
            // label107
            // 
            this.label107.AutoSize = true;
            this.label107.Location = new System.Drawing.Point(6, 20);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(56, 14);
            this.label107.TabIndex = 1;
            this.label107.Text = "Rufname";
            // 
            // tbHdName
            // 
            this.tbHdName.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdName.Location = new System.Drawing.Point(8, 35);
            this.tbHdName.Name = "tbHdName";
            this.tbHdName.Size = new System.Drawing.Size(135, 20);
            this.tbHdName.TabIndex = 2;
            this.tbHdName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Location = new System.Drawing.Point(150, 20);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(84, 14);
            this.label108.TabIndex = 3;
            this.label108.Text = "Zwingername";
            // 
            // tbHdNameZusatz
            // 
            this.tbHdNameZusatz.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdNameZusatz.Location = new System.Drawing.Point(150, 35);
            this.tbHdNameZusatz.Name = "tbHdNameZusatz";
            this.tbHdNameZusatz.Size = new System.Drawing.Size(250, 20);
            this.tbHdNameZusatz.TabIndex = 4;
            this.tbHdNameZusatz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(8, 60);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(56, 14);
            this.label102.TabIndex = 5;
            this.label102.Text = "Chip - Nr.";
            // 
            // tbHdChipNr
            // 
            this.tbHdChipNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdChipNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdChipNr.Location = new System.Drawing.Point(8, 75);
            this.tbHdChipNr.Name = "tbHdChipNr";
            this.tbHdChipNr.Size = new System.Drawing.Size(135, 20);
            this.tbHdChipNr.TabIndex = 6;
            this.tbHdChipNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(150, 60);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(55, 14);
            this.label100.TabIndex = 7;
            this.label100.Text = "Täto - Nr.";
            // 
            // tbHdTaetoNr
            // 
            this.tbHdTaetoNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdTaetoNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdTaetoNr.Location = new System.Drawing.Point(150, 75);
            this.tbHdTaetoNr.Name = "tbHdTaetoNr";
            this.tbHdTaetoNr.Size = new System.Drawing.Size(108, 20);
            this.tbHdTaetoNr.TabIndex = 8;
            this.tbHdTaetoNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Location = new System.Drawing.Point(265, 60);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(45, 14);
            this.label111.TabIndex = 9;
            this.label111.Text = "LB - Nr.";
            // 
            // tbHdLbNr
            // 
            this.tbHdLbNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdLbNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdLbNr.Location = new System.Drawing.Point(265, 75);
            this.tbHdLbNr.Name = "tbHdLbNr";
            this.tbHdLbNr.Size = new System.Drawing.Size(135, 20);
            this.tbHdLbNr.TabIndex = 10;
            this.tbHdLbNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(9, 100);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(75, 14);
            this.label99.TabIndex = 11;
            this.label99.Text = "ZB / Reg - Nr.";
            // 
            // tbHdZbNr
            // 
            this.tbHdZbNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdZbNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdZbNr.Location = new System.Drawing.Point(8, 115);
            this.tbHdZbNr.Name = "tbHdZbNr";
            this.tbHdZbNr.Size = new System.Drawing.Size(135, 20);
            this.tbHdZbNr.TabIndex = 12;
            this.tbHdZbNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.Location = new System.Drawing.Point(150, 100);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(50, 14);
            this.label105.TabIndex = 13;
            this.label105.Text = "Wurftag";
            // 
            // mtbHdWurftag
            // 
            this.mtbHdWurftag.BackColor = System.Drawing.Color.SeaShell;
            this.mtbHdWurftag.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mtbHdWurftag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mtbHdWurftag.Mask = "00/00/0000";
            this.mtbHdWurftag.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mtbHdWurftag.ValidatingType = typeof(System.DateTime);
            this.mtbHdWurftag.Location = new System.Drawing.Point(153, 118);
            this.mtbHdWurftag.Name = "mtbHdWurftag";
            this.mtbHdWurftag.Size = new System.Drawing.Size(76, 13);
            this.mtbHdWurftag.TabIndex = 14;
            // 
            // dpHdWurftag
            // 
            this.dpHdWurftag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dpHdWurftag.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpHdWurftag.TabStop = false;
            this.dpHdWurftag.Location = new System.Drawing.Point(151, 115);
            this.dpHdWurftag.Name = "dpHdWurftag";
            this.dpHdWurftag.Size = new System.Drawing.Size(107, 20);
            this.dpHdWurftag.TabIndex = 15;
            // 
            // label109
            // 
            this.label109.AutoSize = true;
            this.label109.Location = new System.Drawing.Point(265, 100);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(41, 14);
            this.label109.TabIndex = 16;
            this.label109.Text = "Rasse";
            // 
            // tbHdRasse
            // 
            this.tbHdRasse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdRasse.Location = new System.Drawing.Point(265, 115);
            this.tbHdRasse.Name = "tbHdRasse";
            this.tbHdRasse.Size = new System.Drawing.Size(135, 20);
            this.tbHdRasse.TabIndex = 17;
            this.tbHdRasse.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(8, 140);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(43, 14);
            this.label101.TabIndex = 18;
            this.label101.Text = "BiPrfg.";
            // 
            // tbHdBiPrfg
            // 
            this.tbHdBiPrfg.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdBiPrfg.Location = new System.Drawing.Point(8, 155);
            this.tbHdBiPrfg.Name = "tbHdBiPrfg";
            this.tbHdBiPrfg.Size = new System.Drawing.Size(135, 20);
            this.tbHdBiPrfg.TabIndex = 19;
            this.tbHdBiPrfg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label110
            // 
            this.label110.AutoSize = true;
            this.label110.Location = new System.Drawing.Point(150, 140);
            this.label110.Name = "label110";
            this.label110.Size = new System.Drawing.Size(95, 14);
            this.label110.TabIndex = 20;
            this.label110.Text = "Impfdatum (bis)";
            // 
            // mtbHdImpfdatum
            // 
            this.mtbHdImpfdatum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mtbHdImpfdatum.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mtbHdImpfdatum.Mask = "00/00/0000";
            this.mtbHdImpfdatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mtbHdImpfdatum.ValidatingType = typeof(System.DateTime);
            this.mtbHdImpfdatum.Location = new System.Drawing.Point(153, 158);
            this.mtbHdImpfdatum.Name = "mtbHdImpfdatum";
            this.mtbHdImpfdatum.Size = new System.Drawing.Size(76, 13);
            this.mtbHdImpfdatum.TabIndex = 21;
            // 
            // dpHdImpfdatum
            // 
            this.dpHdImpfdatum.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dpHdImpfdatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpHdImpfdatum.TabStop = false;
            this.dpHdImpfdatum.Location = new System.Drawing.Point(150, 155);
            this.dpHdImpfdatum.Name = "dpHdImpfdatum";
            this.dpHdImpfdatum.Size = new System.Drawing.Size(107, 20);
            this.dpHdImpfdatum.TabIndex = 22;
            // 
            // label103
            // 
            this.label103.AutoSize = true;
            this.label103.Location = new System.Drawing.Point(265, 140);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(38, 14);
            this.label103.TabIndex = 23;
            this.label103.Text = "Farbe";
            // 
            // tbHdFarbe
            // 
            this.tbHdFarbe.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdFarbe.Location = new System.Drawing.Point(265, 155);
            this.tbHdFarbe.Name = "tbHdFarbe";
            this.tbHdFarbe.Size = new System.Drawing.Size(135, 20);
            this.tbHdFarbe.TabIndex = 24;
            this.tbHdFarbe.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // gbHdGroesse
            // 
            this.gbHdGroesse.Controls.Add(this.rbHdMini);
            this.gbHdGroesse.Controls.Add(this.rbHdMidi);
            this.gbHdGroesse.Controls.Add(this.rbHdMaxi);
            this.gbHdGroesse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHdGroesse.Location = new System.Drawing.Point(8, 180);
            this.gbHdGroesse.Name = "gbHdGroesse";
            this.gbHdGroesse.Size = new System.Drawing.Size(249, 49);
            this.gbHdGroesse.TabIndex = 25;
            this.gbHdGroesse.TabStop = false;
            this.gbHdGroesse.Text = "Größe";
            // 
            // rbHdMini
            // 
            this.rbHdMini.AutoSize = true;
            this.rbHdMini.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdMini.UseVisualStyleBackColor = true;
            this.rbHdMini.Location = new System.Drawing.Point(9, 25);
            this.rbHdMini.Name = "rbHdMini";
            this.rbHdMini.Size = new System.Drawing.Size(65, 18);
            this.rbHdMini.TabIndex = 0;
            this.rbHdMini.Text = "Small";
            this.rbHdMini.CheckedChanged += new System.EventHandler(this.rbHdNotMes_CheckedChanged);
            // 
            // rbHdMidi
            // 
            this.rbHdMidi.AutoSize = true;
            this.rbHdMidi.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdMidi.UseVisualStyleBackColor = true;
            this.rbHdMidi.Location = new System.Drawing.Point(95, 25);
            this.rbHdMidi.Name = "rbHdMidi";
            this.rbHdMidi.Size = new System.Drawing.Size(65, 18);
            this.rbHdMidi.TabIndex = 1;
            this.rbHdMidi.Text = "Medium";
            this.rbHdMidi.CheckedChanged += new System.EventHandler(this.rbHdNotMes_CheckedChanged);
            // 
            // rbHdMaxi
            // 
            this.rbHdMaxi.AutoSize = true;
            this.rbHdMaxi.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdMaxi.UseVisualStyleBackColor = true;
            this.rbHdMaxi.Location = new System.Drawing.Point(181, 25);
            this.rbHdMaxi.Name = "rbHdMaxi";
            this.rbHdMaxi.Size = new System.Drawing.Size(65, 18);
            this.rbHdMaxi.TabIndex = 2;
            this.rbHdMaxi.Text = "Large";
            this.rbHdMaxi.CheckedChanged += new System.EventHandler(this.rbHdNotMes_CheckedChanged);
            // 
            // gbHdGeschlecht
            // 
            this.gbHdGeschlecht.Controls.Add(this.rbHdRüde);
            this.gbHdGeschlecht.Controls.Add(this.rbHdHuendin);
            this.gbHdGeschlecht.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHdGeschlecht.Location = new System.Drawing.Point(264, 180);
            this.gbHdGeschlecht.Name = "gbHdGeschlecht";
            this.gbHdGeschlecht.Size = new System.Drawing.Size(135, 49);
            this.gbHdGeschlecht.TabIndex = 26;
            this.gbHdGeschlecht.TabStop = false;
            this.gbHdGeschlecht.Text = "Geschlecht";
            // 
            // rbHdRüde
            // 
            this.rbHdRüde.AutoSize = true;
            this.rbHdRüde.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdRüde.UseVisualStyleBackColor = true;
            this.rbHdRüde.Location = new System.Drawing.Point(6, 25);
            this.rbHdRüde.Name = "rbHdRüde";
            this.rbHdRüde.Size = new System.Drawing.Size(53, 18);
            this.rbHdRüde.TabIndex = 0;
            this.rbHdRüde.Text = "Rüde";
            this.rbHdRüde.CheckedChanged += new System.EventHandler(this.rbHdNotMes_CheckedChanged);
            // 
            // rbHdHuendin
            // 
            this.rbHdHuendin.AutoSize = true;
            this.rbHdHuendin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHdHuendin.UseVisualStyleBackColor = true;
            this.rbHdHuendin.Location = new System.Drawing.Point(70, 25);
            this.rbHdHuendin.Name = "rbHdHuendin";
            this.rbHdHuendin.Size = new System.Drawing.Size(63, 18);
            this.rbHdHuendin.TabIndex = 1;
            this.rbHdHuendin.Text = "Hündin";
            this.rbHdHuendin.CheckedChanged += new System.EventHandler(this.rbHdNotMes_CheckedChanged);
            // 
            // gbHdBesitzer
            // 
            this.gbHdBesitzer.Controls.Add(this.label112);
            this.gbHdBesitzer.Controls.Add(this.tbHdBesitzerName);
            this.gbHdBesitzer.Controls.Add(this.label113);
            this.gbHdBesitzer.Controls.Add(this.tbHdBesitzerVorname);
            this.gbHdBesitzer.Controls.Add(this.label115);
            this.gbHdBesitzer.Controls.Add(this.tbHdBesitzerMtglNr);
            this.gbHdBesitzer.Controls.Add(this.label114);
            this.gbHdBesitzer.Controls.Add(this.tbHdTierarzt);
            this.gbHdBesitzer.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHdBesitzer.Location = new System.Drawing.Point(8, 232);
            this.gbHdBesitzer.Name = "gbHdBesitzer";
            this.gbHdBesitzer.Size = new System.Drawing.Size(391, 100);
            this.gbHdBesitzer.TabIndex = 27;
            this.gbHdBesitzer.TabStop = false;
            this.gbHdBesitzer.Text = "Eigentümer";
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Location = new System.Drawing.Point(6, 17);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(64, 14);
            this.label112.TabIndex = 0;
            this.label112.Text = "Nachname";
            // 
            // tbHdBesitzerName
            // 
            this.tbHdBesitzerName.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdBesitzerName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdBesitzerName.Location = new System.Drawing.Point(6, 32);
            this.tbHdBesitzerName.Name = "tbHdBesitzerName";
            this.tbHdBesitzerName.Size = new System.Drawing.Size(174, 20);
            this.tbHdBesitzerName.TabIndex = 1;
            this.tbHdBesitzerName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Location = new System.Drawing.Point(188, 17);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(57, 14);
            this.label113.TabIndex = 2;
            this.label113.Text = "Vorname";
            // 
            // tbHdBesitzerVorname
            // 
            this.tbHdBesitzerVorname.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdBesitzerVorname.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdBesitzerVorname.Location = new System.Drawing.Point(188, 32);
            this.tbHdBesitzerVorname.Name = "tbHdBesitzerVorname";
            this.tbHdBesitzerVorname.Size = new System.Drawing.Size(197, 20);
            this.tbHdBesitzerVorname.TabIndex = 3;
            this.tbHdBesitzerVorname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label115
            // 
            this.label115.AutoSize = true;
            this.label115.Location = new System.Drawing.Point(6, 57);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(51, 14);
            this.label115.TabIndex = 4;
            this.label115.Text = "Mitgl.Nr.";
            // 
            // tbHdBesitzerMtglNr
            // 
            this.tbHdBesitzerMtglNr.BackColor = System.Drawing.Color.SeaShell;
            this.tbHdBesitzerMtglNr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdBesitzerMtglNr.Location = new System.Drawing.Point(6, 72);
            this.tbHdBesitzerMtglNr.Name = "tbHdBesitzerMtglNr";
            this.tbHdBesitzerMtglNr.Size = new System.Drawing.Size(174, 20);
            this.tbHdBesitzerMtglNr.TabIndex = 5;
            this.tbHdBesitzerMtglNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // label114
            // 
            this.label114.AutoSize = true;
            this.label114.Location = new System.Drawing.Point(188, 57);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(50, 14);
            this.label114.TabIndex = 6;
            this.label114.Text = "Tierarzt";
            // 
            // tbHdTierarzt
            // 
            this.tbHdTierarzt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHdTierarzt.Location = new System.Drawing.Point(188, 72);
            this.tbHdTierarzt.Name = "tbHdTierarzt";
            this.tbHdTierarzt.Size = new System.Drawing.Size(197, 20);
            this.tbHdTierarzt.TabIndex = 7;
            this.tbHdTierarzt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hundDetail_KeyUp);
            // 
            // btnHfIsHb
            // 
            this.btnHfIsHb.Enabled = false;
            this.btnHfIsHb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHfIsHb.UseVisualStyleBackColor = true;
            this.btnHfIsHb.Location = new System.Drawing.Point(8, 338);
            this.btnHfIsHb.Name = "btnHfIsHb";
            this.btnHfIsHb.Size = new System.Drawing.Size(220, 26);
            this.btnHfIsHb.TabIndex = 28;
            this.btnHfIsHb.Text = "Hundeführer ist Eigentümer";
            this.btnHfIsHb.Click += new System.EventHandler(this.btnHfIsHb_Click);
            // 
            // cbHdNeu
            // 
            this.cbHdNeu.TabStop = false;
            this.cbHdNeu.Visible = false;
            this.cbHdNeu.Location = new System.Drawing.Point(330, 6);
            this.cbHdNeu.Name = "cbHdNeu";
            this.cbHdNeu.Size = new System.Drawing.Size(15, 14);
            this.cbHdNeu.TabIndex = 29;
            // 
            // cbHdEdit
            // 
            this.cbHdEdit.TabStop = false;
            this.cbHdEdit.Visible = false;
            this.cbHdEdit.Location = new System.Drawing.Point(350, 6);
            this.cbHdEdit.Name = "cbHdEdit";
            this.cbHdEdit.Size = new System.Drawing.Size(15, 14);
            this.cbHdEdit.TabIndex = 30;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbTeamStartnr);
            this.groupBox1.Controls.Add(this.lTeamStartnr);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbTeamStartgebuehr);
            this.groupBox1.Controls.Add(this.label71);
            this.groupBox1.Controls.Add(this.cbTeamGemeldet);
            this.groupBox1.Controls.Add(this.cbTeamBezahlt);
            this.groupBox1.Controls.Add(this.cbTeamErmaessigt);
            this.groupBox1.Controls.Add(this.cbHundLaeufig);
            this.groupBox1.Controls.Add(this.cbHundMeasure);
            this.groupBox1.Controls.Add(this.dgvTeamStart);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(6, 305);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(407, 250);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Meldung";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Startnummer";
            // 
            // cbTeamStartnr
            // 
            this.cbTeamStartnr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbTeamStartnr.FormattingEnabled = true;
            this.cbTeamStartnr.Location = new System.Drawing.Point(8, 36);
            this.cbTeamStartnr.Name = "cbTeamStartnr";
            this.cbTeamStartnr.Size = new System.Drawing.Size(80, 22);
            this.cbTeamStartnr.TabIndex = 1;
            this.cbTeamStartnr.SelectedIndexChanged += new System.EventHandler(this.cbTeamStartnr_SelectedIndexChanged);
            this.cbTeamStartnr.TextChanged += new System.EventHandler(this.cbTeamStartnr_TextChanged);
            // 
            // lTeamStartnr
            // 
            this.lTeamStartnr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lTeamStartnr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTeamStartnr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lTeamStartnr.Location = new System.Drawing.Point(96, 36);
            this.lTeamStartnr.Name = "lTeamStartnr";
            this.lTeamStartnr.Size = new System.Drawing.Size(60, 22);
            this.lTeamStartnr.TabIndex = 2;
            this.lTeamStartnr.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(170, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 14);
            this.label4.TabIndex = 3;
            this.label4.Text = "Startgebühr";
            // 
            // tbTeamStartgebuehr
            // 
            this.tbTeamStartgebuehr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTeamStartgebuehr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbTeamStartgebuehr.Location = new System.Drawing.Point(170, 36);
            this.tbTeamStartgebuehr.Name = "tbTeamStartgebuehr";
            this.tbTeamStartgebuehr.Size = new System.Drawing.Size(70, 20);
            this.tbTeamStartgebuehr.TabIndex = 4;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(244, 39);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(15, 14);
            this.label71.TabIndex = 5;
            this.label71.Text = "€";
            // 
            // cbTeamGemeldet
            // 
            this.cbTeamGemeldet.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTeamGemeldet.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cbTeamGemeldet.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbTeamGemeldet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbTeamGemeldet.Location = new System.Drawing.Point(8, 66);
            this.cbTeamGemeldet.Name = "cbTeamGemeldet";
            this.cbTeamGemeldet.Size = new System.Drawing.Size(75, 24);
            this.cbTeamGemeldet.TabIndex = 6;
            this.cbTeamGemeldet.Text = "gemeldet";
            this.cbTeamGemeldet.CheckedChanged += new System.EventHandler(this.cbTeam_CheckedChanged);
            this.cbTeamGemeldet.Click += new System.EventHandler(this.cbTeamGemeldet_Click);
            // 
            // cbTeamBezahlt
            // 
            this.cbTeamBezahlt.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTeamBezahlt.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cbTeamBezahlt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbTeamBezahlt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbTeamBezahlt.Location = new System.Drawing.Point(87, 66);
            this.cbTeamBezahlt.Name = "cbTeamBezahlt";
            this.cbTeamBezahlt.Size = new System.Drawing.Size(75, 24);
            this.cbTeamBezahlt.TabIndex = 7;
            this.cbTeamBezahlt.Text = "bezahlt";
            this.cbTeamBezahlt.CheckedChanged += new System.EventHandler(this.cbTeam_CheckedChanged);
            // 
            // cbTeamErmaessigt
            // 
            this.cbTeamErmaessigt.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTeamErmaessigt.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cbTeamErmaessigt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbTeamErmaessigt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbTeamErmaessigt.Location = new System.Drawing.Point(166, 66);
            this.cbTeamErmaessigt.Name = "cbTeamErmaessigt";
            this.cbTeamErmaessigt.Size = new System.Drawing.Size(75, 24);
            this.cbTeamErmaessigt.TabIndex = 8;
            this.cbTeamErmaessigt.Text = "ermäßigt";
            this.cbTeamErmaessigt.CheckedChanged += new System.EventHandler(this.cbTeam_CheckedChanged);
            // 
            // cbHundLaeufig
            // 
            this.cbHundLaeufig.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbHundLaeufig.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cbHundLaeufig.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbHundLaeufig.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbHundLaeufig.Location = new System.Drawing.Point(245, 66);
            this.cbHundLaeufig.Name = "cbHundLaeufig";
            this.cbHundLaeufig.Size = new System.Drawing.Size(75, 24);
            this.cbHundLaeufig.TabIndex = 9;
            this.cbHundLaeufig.Text = "läufig";
            this.cbHundLaeufig.CheckedChanged += new System.EventHandler(this.cbTeam_CheckedChanged);
            // 
            // cbHundMeasure
            // 
            this.cbHundMeasure.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbHundMeasure.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cbHundMeasure.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbHundMeasure.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbHundMeasure.Location = new System.Drawing.Point(324, 66);
            this.cbHundMeasure.Name = "cbHundMeasure";
            this.cbHundMeasure.Size = new System.Drawing.Size(75, 24);
            this.cbHundMeasure.TabIndex = 10;
            this.cbHundMeasure.Text = "einmessen";
            this.cbHundMeasure.Click += new System.EventHandler(this.cbHundMeasure_Click);
            this.cbHundMeasure.CheckedChanged += new System.EventHandler(this.cbHdNotMes_CheckedChanged);
            // 
            // dgvTeamStart
            // 
            this.dgvTeamStart.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DisziplinId,
            this.t1,
            this.t2,
            this.t3,
            this.t4,
            this.t5,
            this.t6,
            this.t7});
            this.dgvTeamStart.AllowUserToAddRows = false;
            this.dgvTeamStart.AllowUserToDeleteRows = false;
            this.dgvTeamStart.AllowUserToResizeRows = false;
            this.dgvTeamStart.BackgroundColor = System.Drawing.Color.Lavender;
            this.dgvTeamStart.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTeamStart.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvTeamStart.MultiSelect = false;
            this.dgvTeamStart.ReadOnly = true;
            this.dgvTeamStart.RowHeadersWidth = 70;
            this.dgvTeamStart.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvTeamStart.Location = new System.Drawing.Point(8, 96);
            this.dgvTeamStart.Name = "dgvTeamStart";
            this.dgvTeamStart.Size = new System.Drawing.Size(391, 146);
            this.dgvTeamStart.TabIndex = 11;
            this.dgvTeamStart.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTeamStart_CellClick);
            // 
            // btnTeamCancel
            // 
            this.btnTeamCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTeamCancel.UseVisualStyleBackColor = true;
            this.btnTeamCancel.Location = new System.Drawing.Point(419, 522);
            this.btnTeamCancel.Name = "btnTeamCancel";
            this.btnTeamCancel.Size = new System.Drawing.Size(128, 33);
            this.btnTeamCancel.TabIndex = 3;
            this.btnTeamCancel.Text = "Abbrechen";
            this.btnTeamCancel.Click += new System.EventHandler(this.btnTeamCancel_Click);
            // 
            // btnTeamSave
            // 
            this.btnTeamSave.Enabled = false;
            this.btnTeamSave.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTeamSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTeamSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTeamSave.UseVisualStyleBackColor = true;
            this.btnTeamSave.Location = new System.Drawing.Point(640, 522);
            this.btnTeamSave.Name = "btnTeamSave";
            this.btnTeamSave.Size = new System.Drawing.Size(186, 33);
            this.btnTeamSave.TabIndex = 4;
            this.btnTeamSave.Text = "Team zu Turnier melden";
            this.btnTeamSave.Click += new System.EventHandler(this.btnTeamSave_Click);
            // 
            // DisziplinId
            // 
            this.DisziplinId.HeaderText = "Nr.";
            this.DisziplinId.Name = "DisziplinId";
            this.DisziplinId.ReadOnly = true;
            this.DisziplinId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DisziplinId.Visible = false;
            this.DisziplinId.Width = 30;
            // 
            // t1
            // 
            this.t1.HeaderText = "Tag 1";
            this.t1.Name = "t1";
            this.t1.ReadOnly = true;
            this.t1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.t1.Width = 44;
            // 
            // t2
            // 
            this.t2.HeaderText = "Tag 2";
            this.t2.Name = "t2";
            this.t2.ReadOnly = true;
            this.t2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.t2.Width = 44;
            // 
            // t3
            // 
            this.t3.HeaderText = "Tag 3";
            this.t3.Name = "t3";
            this.t3.ReadOnly = true;
            this.t3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.t3.Width = 44;
            // 
            // t4
            // 
            this.t4.HeaderText = "Tag 4";
            this.t4.Name = "t4";
            this.t4.ReadOnly = true;
            this.t4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.t4.Width = 44;
            // 
            // t5
            // 
            this.t5.HeaderText = "Tag 5";
            this.t5.Name = "t5";
            this.t5.ReadOnly = true;
            this.t5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.t5.Width = 44;
            // 
            // t6
            // 
            this.t6.HeaderText = "Tag 6";
            this.t6.Name = "t6";
            this.t6.ReadOnly = true;
            this.t6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.t6.Width = 44;
            // 
            // t7
            // 
            this.t7.HeaderText = "Tag 7";
            this.t7.Name = "t7";
            this.t7.ReadOnly = true;
            this.t7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.t7.Width = 44;
            // 
            // TeamEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(832, 561);
            this.Controls.Add(this.gbHfDetail);
            this.Controls.Add(this.gbHd);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnTeamCancel);
            this.Controls.Add(this.btnTeamSave);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TeamEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Team melden / bearbeiten";
            this.Shown += new System.EventHandler(this.TeamEdit_Shown);
            this.Click += new System.EventHandler(this.closeListboxes);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTeamStart)).EndInit();
            this.gbHfDetail.ResumeLayout(false);
            this.gbHfDetail.PerformLayout();
            this.gbHfdGeschlecht.ResumeLayout(false);
            this.gbHfdGeschlecht.PerformLayout();
            this.gbHd.ResumeLayout(false);
            this.gbHd.PerformLayout();
            this.gbHdGroesse.ResumeLayout(false);
            this.gbHdGroesse.PerformLayout();
            this.gbHdGeschlecht.ResumeLayout(false);
            this.gbHdGeschlecht.PerformLayout();
            this.gbHdBesitzer.ResumeLayout(false);
            this.gbHdBesitzer.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gibt die Komponenten des Dialogs und die vom Aufrufer übergebenen Verbindungen frei.
        /// </summary>
        private void releaseResources()
        {
            DisposeComponents();
            // Each connection may be null and is disposed only when set.
            if (db != null) db.Dispose();
            if (dbA != null) dbA.Dispose();
        }
    }
}
