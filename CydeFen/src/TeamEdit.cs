/*
 * Holds the state of a form for editing a handler record, a dog record and the team entry that
 * joins them. It keeps two DBConnect wrappers, two SQLite connections, one command, the currently
 * loaded records, two eight-slot integer arrays and the controls. None of the connections, the
 * command or the records is assigned in this file, and all of them are public, so other code must
 * set them before reading them. The constructor only calls InitializeComponent, and
 * DisposeComponents releases the component container when there is one.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using DBFramework;
using AgilityDbBib;
using VerwaltungDbBib;

namespace CydeFen
{
	public partial class TeamEdit : System.Windows.Forms.Form
	{
		/// <summary>
		/// The DBConnect wrappers, the two SQLiteConnection fields and cmd all stay null after
		/// construction, so any code that runs a query needs them assigned from outside first.
		/// </summary>
		public DBFramework.DBConnect 	   dbCon;
      public DBFramework.DBConnect    dbConA;
      public System.Data.SQLite.SQLiteConnection db;
      public System.Data.SQLite.SQLiteConnection dbA;
      public System.Data.SQLite.SQLiteCommand cmd;
      /// <summary>
      /// Null until something stores a sender here, so readers must allow for null.
      /// </summary>
      public object              lastSender = null;
      /// <summary>
      /// hf, hd and team start as null, which is the state before any handler, dog or team has been
      /// loaded into the form.
      /// </summary>
      public VerwaltungDbBib.Hundefuehrer  hf = null;
      public VerwaltungDbBib.Hund          hd = null;
      public AgilityDbBib.TeilnehmerDisplay team = null;
      /// <summary>
      /// Both arrays hold eight ints that start at zero, so the valid indices are 0 to 7. That is
      /// the same count as the DisziplinId column plus t1 to t7 declared for dgvTeamStart.
      /// </summary>
      public int[]               sumDszDays = new int[8];
      public int[]               binTur = new int[8];
      /// <summary>
      /// Starts as Lavender, and because the field is public, other code can change it.
      /// </summary>
      public System.Drawing.Color dgvBgColor = System.Drawing.Color.Lavender;
		public System.Windows.Forms.Button btnHfIsHb;
		public System.Windows.Forms.CheckBox cbHundMeasure;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.GroupBox gbHfDetail;
		public System.Windows.Forms.Button btnTeamCancel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.ComboBox cbHfdVerband;
		private System.Windows.Forms.TextBox tbHfdTelefon;
		private System.Windows.Forms.CheckBox cbHfdNeu;
		private System.Windows.Forms.CheckBox cbHfdEdit;
		/// <summary>
		/// The birthday has two controls, a MaskedTextBox and a DateTimePicker, and code that reads
		/// or writes the date has to choose which one it uses.
		/// </summary>
		public System.Windows.Forms.MaskedTextBox mtbHfdGeburtstag;
		public System.Windows.Forms.TextBox tbHfdVerein;
		public System.Windows.Forms.Button btnTeamSave;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox tbHfdEmail;
		private System.Windows.Forms.Label label85;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox tbHfdPlz;
		private System.Windows.Forms.TextBox tbHfdOrt;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox tbHfdAdr;
		public System.Windows.Forms.DateTimePicker dpHfdGeburtstag;
		public System.Windows.Forms.TextBox tbHfdName;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox gbHfdGeschlecht;
		public System.Windows.Forms.RadioButton rbHfdFrau;
		public System.Windows.Forms.RadioButton rbHfdMann;
		private System.Windows.Forms.Label label12;
		public System.Windows.Forms.TextBox tbHfdMtglNr;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		public System.Windows.Forms.TextBox tbHfdVorname;
		private System.Windows.Forms.Label label15;
		public System.Windows.Forms.GroupBox gbHd;
		private System.Windows.Forms.ListBox lbHd;
		private System.Windows.Forms.TextBox tbHdBiPrfg;
		private System.Windows.Forms.GroupBox gbHdBesitzer;
		private System.Windows.Forms.TextBox tbHdBesitzerName;
		private System.Windows.Forms.Label label112;
		private System.Windows.Forms.TextBox tbHdBesitzerVorname;
		private System.Windows.Forms.Label label113;
		private System.Windows.Forms.TextBox tbHdBesitzerMtglNr;
		private System.Windows.Forms.Label label114;
		private System.Windows.Forms.TextBox tbHdTierarzt;
		private System.Windows.Forms.Label label115;
		private System.Windows.Forms.CheckBox cbHdNeu;
		private System.Windows.Forms.CheckBox cbHdEdit;
		private System.Windows.Forms.GroupBox gbHdGeschlecht;
		public System.Windows.Forms.RadioButton rbHdHuendin;
		public System.Windows.Forms.RadioButton rbHdRüde;
		/// <summary>
		/// The vaccination date and the litter date each also have a MaskedTextBox and a
		/// DateTimePicker, as the birthday does.
		/// </summary>
		public System.Windows.Forms.MaskedTextBox mtbHdImpfdatum;
		public System.Windows.Forms.MaskedTextBox mtbHdWurftag;
		private System.Windows.Forms.Label label101;
		private System.Windows.Forms.Label label99;
		public System.Windows.Forms.TextBox tbHdZbNr;
		private System.Windows.Forms.Label label100;
		public System.Windows.Forms.TextBox tbHdTaetoNr;
		private System.Windows.Forms.Label label111;
		public System.Windows.Forms.TextBox tbHdLbNr;
		public System.Windows.Forms.DateTimePicker dpHdImpfdatum;
		private System.Windows.Forms.Label label110;
		private System.Windows.Forms.GroupBox gbHdGroesse;
		public System.Windows.Forms.RadioButton rbHdMidi;
		public System.Windows.Forms.RadioButton rbHdMini;
		public System.Windows.Forms.RadioButton rbHdMaxi;
		private System.Windows.Forms.Label label109;
		private System.Windows.Forms.Label label102;
		public System.Windows.Forms.TextBox tbHdChipNr;
		private System.Windows.Forms.TextBox tbHdFarbe;
		private System.Windows.Forms.Label label103;
		public System.Windows.Forms.DateTimePicker dpHdWurftag;
		public System.Windows.Forms.TextBox tbHdName;
		private System.Windows.Forms.Label label105;
		private System.Windows.Forms.Label label107;
		public System.Windows.Forms.TextBox tbHdNameZusatz;
		private System.Windows.Forms.Label label108;
		public System.Windows.Forms.TextBox tbHdRasse;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.CheckBox cbTeamBezahlt;
		public System.Windows.Forms.CheckBox cbTeamErmaessigt;
		/// <summary>
		/// The fee is held as free text, so any code that uses it as a number must parse it and
		/// handle text that does not parse.
		/// </summary>
		public System.Windows.Forms.TextBox tbTeamStartgebuehr;
		private System.Windows.Forms.Label label71;
		public System.Windows.Forms.CheckBox cbTeamGemeldet;
		public System.Windows.Forms.CheckBox cbHundLaeufig;
		public System.Windows.Forms.Label lTeamStartnr;
		public System.Windows.Forms.ComboBox cbTeamStartnr;
		/// <summary>
		/// Eight text columns are declared for this grid: DisziplinId followed by t1 through t7.
		/// </summary>
		public System.Windows.Forms.DataGridView dgvTeamStart;
		private System.Windows.Forms.DataGridViewTextBoxColumn DisziplinId;
		private System.Windows.Forms.DataGridViewTextBoxColumn t1;
		private System.Windows.Forms.DataGridViewTextBoxColumn t2;
		private System.Windows.Forms.DataGridViewTextBoxColumn t3;
		private System.Windows.Forms.DataGridViewTextBoxColumn t4;
		private System.Windows.Forms.DataGridViewTextBoxColumn t5;
		private System.Windows.Forms.DataGridViewTextBoxColumn t6;
		private System.Windows.Forms.DataGridViewTextBoxColumn t7;
      private System.Windows.Forms.ListBox lbHfd;
		/// <summary>
		/// May be null, and DisposeComponents checks for that before calling Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Only the controls are set up here, and the database and record fields remain null
		/// afterwards.
		/// </summary>
		public TeamEdit()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The null check keeps the call from throwing when there is no container. Only what the
		/// container holds is disposed, not the control or database fields by themselves.
		/// </summary>
		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
	}
}
