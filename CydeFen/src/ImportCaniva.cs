/*
 * Imports a semicolon-separated export file into the two agility databases and shows progress
 * while doing so. When the form is shown, the Jet text engine's registry Format is switched to ';'
 * while the chosen file is read through OleDb. The rows are split into event, manager, judge,
 * participant and parcours sections. Event rows then create or update the club, tournament,
 * date-protection set, managers, judges and fee in dbCon. Classes, disciplines and per-team data
 * go into dbConA, the last through setTeamsByDisziplinAndKlasse. Static fields such as turnierId,
 * startNrBuf, lstLr and tDszCoded carry state between these steps, and closing the form writes the
 * saved registry Format back.
 */
using AgilityDbBib;
using DBFramework;
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using JetOleDb;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VerwaltungDbBib;

namespace CydeFen
{
	/// <summary>
	/// Progress dialog that runs the whole import from its Shown handler. Its step labels, two
	/// progress bars and new/updated counters for handlers, dogs and teams are updated as rows are
	/// processed.
	/// </summary>
	public class ImportCaniva : Form
	{
		public static int agility;
		/// <summary>
		/// Set from the event_id of each event row, so after the event loop it holds the last
		/// event's id. Every later class, discipline, team and fee lookup is keyed by it.
		/// </summary>
		public static int turnierId;
		/// <summary>
		/// Start position of the team being written; taken from the startOrder column, or equal to
		/// startNr when that column is empty.
		/// </summary>
		public static int startOrder;
		/// <summary>
		/// Start number of the team being written; from the startNumber column or, when empty, from
		/// startNrBuf.
		/// </summary>
		public static int startNr;
		/// <summary>
		/// Next start number to hand out when a row has none. Each explicit start number raises it
		/// to at least that number plus one, so generated numbers follow the highest explicit one
		/// seen so far.
		/// </summary>
		public static int startNrBuf;
		/// <summary>
		/// Counters behind the Neu/Update labels. They are static and nothing in this class resets
		/// them, so a second import in the same process continues from the previous totals.
		/// </summary>
		public static int hfNeu;
		public static int hfUpd;
		public static int hdNeu;
		public static int hdUpd;
		public static int teamsNeu;
		public static int teamsUpd;
		public static int dblCnt;
		public static ValueType date;
		/// <summary>
		/// Today's date as dd.MM.yyyy; reordered to yyyyMMdd before it is stored as the
		/// tournament's creation date.
		/// </summary>
		public static string datum;
		/// <summary>
		/// Folder that holds both database files; it must be set before the form is shown, because
		/// the Shown handler builds both connection paths from it.
		/// </summary>
		public static string DBPath;
		public static string title;
		/// <summary>
		/// Twenty '0'/'1' characters in which position n is set to '1' once discipline number n has
		/// been set up; written to the tournament as its discipline list.
		/// </summary>
		public static string tDszCoded;
		public static string turnierName;
		/// <summary>
		/// Registry Format value read before it is switched to ';'-delimited; FormClosing writes it
		/// back.
		/// </summary>
		public static string orgDelimiter;
		public static Hashtable numbers;
		/// <summary>
		/// Maps each department key from the judge rows, compared later with a participant's
		/// agility class string, to the judge id that claimed it first. A key is removed once its
		/// parcours parameter set has been written, so each class gets that set only once.
		/// </summary>
		public static Hashtable lstLr;
		public static OleDbConnection con;

		/// <summary>
		/// Filled from the "Parcour" section of the file; one row per class string with the course
		/// values copied into the parcours parameter sets.
		/// </summary>
		public DataTable dtParcours;
		/// <summary>
		/// Connection to the Agility-SelraLor.sqlite file: clubs, tournaments, judges, fees,
		/// handlers, dogs and breeds.
		/// </summary>
		public DBConnect dbCon;
		/// <summary>
		/// Connection to the tt-display-agility.db file: parcours sets, classes, disciplines,
		/// participants and results.
		/// </summary>
		public DBConnect dbConA;
		private static string[] @event;
		private static string[] manager;
		private static string[] judge;
		private static string[] parcour1;
		private static string[] parcour2;
		private static string[] paticipiant;

		private Panel pFortschritt;
		private Label lStep;
		private Label label9;
		private Label label8;
		private ProgressBar pgbarPart;
		private Label label7;
		private ProgressBar pgbarGesamt;
		private Button btnReady;
		private Label lStepDesc;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label lHfNeu;
		private Label lHdNeu;
		private Label lHdUpd;
		private Label lHfUpd;
		private Label lTitle;
		private Label lTeamsUpd;
		private Label lTeamsNeu;
		private Label label10;
		private IContainer components;

		/// <summary>
		/// If InitializeComponent throws, the form is disposed in the finally block before the
		/// exception leaves the constructor.
		/// </summary>
		public ImportCaniva()
		{
			this.dtParcours = new DataTable();
			this.dbCon = null;
			this.dbConA = null;
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Disposes the designer container, if one was created; called from Dispose(true).
		/// </summary>
		private void DisposeComponents()
		{
			IContainer container = components;
			if (container != null)
			{
				container.Dispose();
			}
		}

		/// <summary>
		/// Builds the layout. The Fertig button starts disabled and is enabled only at the end of
		/// the Shown handler. Shown starts the import and FormClosing restores the registry
		/// setting.
		/// </summary>
		private void InitializeComponent()
		{
			this.pFortschritt = new System.Windows.Forms.Panel();
			this.lStepDesc = new System.Windows.Forms.Label();
			this.lStep = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.pgbarPart = new System.Windows.Forms.ProgressBar();
			this.label7 = new System.Windows.Forms.Label();
			this.pgbarGesamt = new System.Windows.Forms.ProgressBar();
			this.btnReady = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lHfNeu = new System.Windows.Forms.Label();
			this.lHdNeu = new System.Windows.Forms.Label();
			this.lHdUpd = new System.Windows.Forms.Label();
			this.lHfUpd = new System.Windows.Forms.Label();
			this.lTitle = new System.Windows.Forms.Label();
			this.lTeamsUpd = new System.Windows.Forms.Label();
			this.lTeamsNeu = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.pFortschritt.SuspendLayout();
			this.SuspendLayout();
			this.pFortschritt.Controls.Add(this.lStepDesc);
			this.pFortschritt.Controls.Add(this.lStep);
			this.pFortschritt.Controls.Add(this.label9);
			this.pFortschritt.Controls.Add(this.label8);
			this.pFortschritt.Controls.Add(this.pgbarPart);
			this.pFortschritt.Controls.Add(this.label7);
			this.pFortschritt.Controls.Add(this.pgbarGesamt);
			this.pFortschritt.Font = new System.Drawing.Font("Arial Narrow", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.pFortschritt.Location = new System.Drawing.Point(12, 31);
			this.pFortschritt.Name = "pFortschritt";
			this.pFortschritt.Size = new System.Drawing.Size(313, 68);
			this.pFortschritt.TabIndex = 28;
			this.lStepDesc.BackColor = System.Drawing.Color.Transparent;
			this.lStepDesc.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lStepDesc.Location = new System.Drawing.Point(150, 3);
			this.lStepDesc.Name = "lStepDesc";
			this.lStepDesc.Size = new System.Drawing.Size(66, 15);
			this.lStepDesc.TabIndex = 22;
			this.lStepDesc.Text = "Abschnitt:";
			this.lStep.BackColor = System.Drawing.Color.Transparent;
			this.lStep.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lStep.Location = new System.Drawing.Point(87, 3);
			this.lStep.Name = "lStep";
			this.lStep.Size = new System.Drawing.Size(66, 15);
			this.lStep.TabIndex = 21;
			this.lStep.Text = "Abschnitt:";
			this.label9.AutoSize = true;
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label9.Location = new System.Drawing.Point(8, 44);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 15);
			this.label9.TabIndex = 20;
			this.label9.Text = "Abschnitt:";
			this.label8.AutoSize = true;
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label8.Location = new System.Drawing.Point(8, 22);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(54, 15);
			this.label8.TabIndex = 19;
			this.label8.Text = "Gesamt:";
			this.pgbarPart.Location = new System.Drawing.Point(87, 42);
			this.pgbarPart.Name = "pgbarPart";
			this.pgbarPart.Size = new System.Drawing.Size(213, 17);
			this.pgbarPart.TabIndex = 18;
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label7.Location = new System.Drawing.Point(4, 3);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(78, 15);
			this.label7.TabIndex = 17;
			this.label7.Text = "Fortschritt ...";
			this.pgbarGesamt.Location = new System.Drawing.Point(87, 20);
			this.pgbarGesamt.Name = "pgbarGesamt";
			this.pgbarGesamt.Size = new System.Drawing.Size(214, 17);
			this.pgbarGesamt.Step = 1;
			this.pgbarGesamt.TabIndex = 16;
			this.btnReady.Enabled = false;
			this.btnReady.Location = new System.Drawing.Point(209, 172);
			this.btnReady.Name = "btnReady";
			this.btnReady.Size = new System.Drawing.Size(115, 23);
			this.btnReady.TabIndex = 25;
			this.btnReady.Text = "Fertig";
			this.btnReady.UseVisualStyleBackColor = true;
			this.btnReady.Click += new System.EventHandler(btnReady_Click);
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.Location = new System.Drawing.Point(98, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(21, 15);
			this.label1.TabIndex = 29;
			this.label1.Text = "HF";
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label2.Location = new System.Drawing.Point(165, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 15);
			this.label2.TabIndex = 30;
			this.label2.Text = "Hunde";
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label3.Location = new System.Drawing.Point(23, 119);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 15);
			this.label3.TabIndex = 31;
			this.label3.Text = "Neu:";
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label4.Location = new System.Drawing.Point(23, 137);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 15);
			this.label4.TabIndex = 32;
			this.label4.Text = "Update:";
			this.lHfNeu.BackColor = System.Drawing.Color.Transparent;
			this.lHfNeu.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lHfNeu.Location = new System.Drawing.Point(85, 119);
			this.lHfNeu.Name = "lHfNeu";
			this.lHfNeu.Size = new System.Drawing.Size(34, 15);
			this.lHfNeu.TabIndex = 33;
			this.lHfNeu.Text = "0";
			this.lHfNeu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lHdNeu.BackColor = System.Drawing.Color.Transparent;
			this.lHdNeu.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lHdNeu.Location = new System.Drawing.Point(168, 119);
			this.lHdNeu.Name = "lHdNeu";
			this.lHdNeu.Size = new System.Drawing.Size(34, 15);
			this.lHdNeu.TabIndex = 34;
			this.lHdNeu.Text = "0";
			this.lHdNeu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lHdUpd.BackColor = System.Drawing.Color.Transparent;
			this.lHdUpd.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lHdUpd.Location = new System.Drawing.Point(168, 137);
			this.lHdUpd.Name = "lHdUpd";
			this.lHdUpd.Size = new System.Drawing.Size(34, 15);
			this.lHdUpd.TabIndex = 36;
			this.lHdUpd.Text = "0";
			this.lHdUpd.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lHfUpd.BackColor = System.Drawing.Color.Transparent;
			this.lHfUpd.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lHfUpd.Location = new System.Drawing.Point(85, 137);
			this.lHfUpd.Name = "lHfUpd";
			this.lHfUpd.Size = new System.Drawing.Size(34, 15);
			this.lHfUpd.TabIndex = 35;
			this.lHfUpd.Text = "0";
			this.lHfUpd.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lTitle.BackColor = System.Drawing.Color.Transparent;
			this.lTitle.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lTitle.Location = new System.Drawing.Point(16, 9);
			this.lTitle.Name = "lTitle";
			this.lTitle.Size = new System.Drawing.Size(308, 15);
			this.lTitle.TabIndex = 37;
			this.lTeamsUpd.BackColor = System.Drawing.Color.Transparent;
			this.lTeamsUpd.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lTeamsUpd.Location = new System.Drawing.Point(259, 137);
			this.lTeamsUpd.Name = "lTeamsUpd";
			this.lTeamsUpd.Size = new System.Drawing.Size(34, 15);
			this.lTeamsUpd.TabIndex = 40;
			this.lTeamsUpd.Text = "0";
			this.lTeamsUpd.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lTeamsNeu.BackColor = System.Drawing.Color.Transparent;
			this.lTeamsNeu.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lTeamsNeu.Location = new System.Drawing.Point(259, 119);
			this.lTeamsNeu.Name = "lTeamsNeu";
			this.lTeamsNeu.Size = new System.Drawing.Size(34, 15);
			this.lTeamsNeu.TabIndex = 39;
			this.lTeamsNeu.Text = "0";
			this.lTeamsNeu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label10.AutoSize = true;
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label10.Location = new System.Drawing.Point(253, 104);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(45, 15);
			this.label10.TabIndex = 38;
			this.label10.Text = "Teams";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(336, 201);
			base.Controls.Add(this.lTeamsUpd);
			base.Controls.Add(this.lTeamsNeu);
			base.Controls.Add(this.label10);
			base.Controls.Add(this.lTitle);
			base.Controls.Add(this.lHdUpd);
			base.Controls.Add(this.lHfUpd);
			base.Controls.Add(this.lHdNeu);
			base.Controls.Add(this.lHfNeu);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.pFortschritt);
			base.Controls.Add(this.btnReady);
			base.Name = "ImportCaniva";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "ImportCaniva";
			base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(ImportCaniva_FormClosing);
			base.Shown += new System.EventHandler(ImportCaniva_Shown);
			this.pFortschritt.ResumeLayout(false);
			this.pFortschritt.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Runs the entire import on the UI thread. It reads the file, splits it into section
		/// tables, processes each event row, creates the size classes, and then creates disciplines
		/// and teams class by class. The steps depend on each other: classes must exist before
		/// disciplines and teams, and lstLr must be filled from the judges before teams are
		/// written.
		/// </summary>
		private void ImportCaniva_Shown(object sender, EventArgs e)
		{
			string fileName = null;
			string orgFormat = "";
			DataTable dataTable = new DataTable();
			OleDbConnection oleDbConnection = null;
			OleDbDataAdapter oleDbDataAdapter = null;
			// Both database files are expected directly inside DBPath.
			dbCon = new DBConnect(DBPath + "/Agility-SelraLor.sqlite");
			dbConA = new DBConnect(DBPath + "/tt-display-agility.db");
			btnReady.Enabled = false;
			datum = DateTime.Today.ToString("dd.MM.yyyy");
			lstLr = new Hashtable();
			// Discipline flags start all at zero for each import and are switched on as
			// disciplines are found in the file.
			tDszCoded = "00000000000000000000";
			OpenFileDialog open = new OpenFileDialog();
			open.Filter = "CSV|*.csv|Excel|*.xls|allfiles|*.*";
			bool fileOpened = false;
			try
			{
				// The Jet text driver takes its default delimiter from this machine-wide key, so
				// it is opened for writing and set to ';' for the read. If the key does not exist,
				// the file is read with whatever Jet defaults to.
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\Text", true);
				if (registryKey != null)
				{
					orgFormat = registryKey.GetValue("Format").ToString();
					orgDelimiter = orgFormat;
					registryKey.SetValue("Format", "Delimited(;)");
					registryKey.Close();
				}
				// Repeats the file dialog until a connection to the temp folder opens. Cancel
				// closes the form, which also triggers FormClosing and its registry restore, and
				// leaves this handler.
				while (!fileOpened)
				{
					if (open.ShowDialog() == DialogResult.Cancel)
					{
						Close();
						return;
					}
					if (File.Exists(open.FileName))
					{
						// Jet's text driver treats a folder as the database and a file in it as a
						// table. Copying to a fixed name in the temp folder lets the query below
						// name the table as import.csv whatever the chosen file was called.
						File.Copy(open.FileName, Path.GetTempPath() + "/import.csv", true);
					}
					fileName = "import.csv";
					try
					{
						// HDR=Yes makes Jet use the file's first line as column names.
						// CharacterSet=65001 reads the text as UTF-8.
						oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.GetTempPath() + "; " + "Extended Properties='" + "text;HDR=Yes;FMT=Delimited;CharacterSet=65001';");
						oleDbConnection.Open();
						oleDbDataAdapter = new OleDbDataAdapter("Select * From " + fileName, oleDbConnection);
						fileOpened = true;
					}
					catch (Exception ex)
					{
						oleDbConnection.Close();
						MessageBox.Show(ex.Message);
					}
				}
				try
				{
					// A failed Fill only shows the message; processing goes on with whatever rows
					// were loaded.
					oleDbDataAdapter.Fill(dataTable);
				}
				catch (Exception ex)
				{
					oleDbConnection.Close();
					MessageBox.Show(ex.Message);
				}
				oleDbConnection.Close();
				// Puts the saved Format back as soon as the file has been read, so other Jet text
				// readers are affected only during the read.
				registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\Text", true);
				if (registryKey != null)
				{
					registryKey.SetValue("Format", orgFormat);
					registryKey.Close();
				}
			}
			catch (Exception ex)
			{
				if (oleDbConnection != null)
				{
					oleDbConnection.Close();
				}
				RegistryKey registryKey2 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\Text", true);
				if (registryKey2 != null)
				{
					registryKey2.GetValue("Format").ToString();
					registryKey2.SetValue("Format", orgFormat);
					registryKey2.Close();
				}
				MessageBox.Show(ex.Message);
			}
			DataTable eventTable = new DataTable();
			DataTable managerTable = new DataTable();
			DataTable participantTable = new DataTable();
			DataTable judgeTable = new DataTable();
			DataTable currentTable = null;
			// columnCount is the number of named columns in the current section. columnIndex is
			// the next cell of the section row being filled.
			int columnCount = 0;
			int columnIndex = 0;
			// Overall bar: one step for reading, then one each for events, managers, judges,
			// classes and teams.
			pgbarGesamt.Maximum = 7;
			pgbarGesamt.Value = 0;
			pgbarPart.Value = 0;
			pgbarPart.Maximum = dataTable.Rows.Count;
			pgbarGesamt.Value++;
			lStepDesc.Text = "Einlesen der CSV-Datei";
			// The file holds several sections in one grid. A row whose first cell is a section key
			// starts a new section, and its cells up to the first empty one become that section's
			// column names. The rows after it are copied cell by cell into the section's table.
			// For example, a header row event_id;name;og;; gives columnCount 3, and each following
			// row adds a row made of its first three cells.
			foreach (DataRow dataRow in dataTable.Rows)
			{
				pgbarPart.Value++;
				// The new row belongs to the section that was current before this row was read;
				// for a header row it is never added.
				DataRow newRow = (currentTable != null) ? currentTable.NewRow() : null;
				string firstCell = dataRow.ItemArray[0].ToString();
				bool isHeader;
				if (!firstCell.Equals("event_id") && !firstCell.Equals("manager_id") && !firstCell.Equals("judge_id") && !firstCell.Equals("manager_id") && !firstCell.Equals("participant_id") && !firstCell.Equals("Parcour"))
				{
					isHeader = false;
				}
				else
				{
					isHeader = true;
					columnCount = 0;
				}
				object[] items = dataRow.ItemArray;
				for (int i = 0; i < items.Length; i++)
				{
					// DBNull cells become empty strings, so an empty cell is what ends a header
					// row.
					string value = Convert.IsDBNull(items[i]) ? "" : items[i].ToString();
					if (isHeader)
					{
						if (value.Equals(""))
						{
							isHeader = false;
							break;
						}
						if (value.Equals("event_id"))
						{
							currentTable = eventTable;
						}
						else if (value.Equals("manager_id"))
						{
							currentTable = managerTable;
						}
						else if (value.Equals("judge_id"))
						{
							currentTable = judgeTable;
						}
						else if (value.Equals("participant_id"))
						{
							currentTable = participantTable;
						}
						else if (value.Equals("Parcour"))
						{
							currentTable = dtParcours;
						}
						if (currentTable != null)
						{
							columnCount++;
							// A column is added only once, so a repeated header for the same
							// section reuses the existing table and its columns.
							if (currentTable.Columns[value] == null)
							{
								currentTable.Columns.Add(value, Type.GetType("System.String"));
							}
						}
					}
					else if (columnIndex < columnCount)
					{
						// The row is added as soon as columnCount cells are stored; cells beyond
						// the section's width are ignored by the break.
						newRow[columnIndex++] = value;
						if (columnIndex == columnCount)
						{
							currentTable.Rows.Add(newRow);
							columnIndex = 0;
							break;
						}
					}
					else if (newRow != null)
					{
						currentTable.Rows.Add(newRow);
						columnIndex = 0;
						break;
					}
				}
			}
			pgbarPart.Value = 0;
			pgbarPart.Maximum = eventTable.Rows.Count;
			pgbarGesamt.Value++;
			lStepDesc.Text = "Veranstalter importieren";
			foreach (DataRow eventRow in eventTable.Rows)
			{
				turnierId = Convert.ToInt32(eventRow["event_id"].ToString());
				// Each parcours parameter set already listed for this event id in the display
				// database is passed to loeschen and synced, before new sets are built in
				// setTeamsByDisziplinAndKlasse.
				foreach (DataRow parcoursRow in Parcours.getParamListById(dbConA, 0, 0, 0, turnierId).Rows)
				{
					int parcoursId = Convert.ToInt32(parcoursRow["parcoursid"].ToString());
					Parcours paramSetById = Parcours.getParamSetById(dbConA, parcoursId);
					if (paramSetById != null)
					{
						paramSetById.loeschen();
						paramSetById.syncMitDB(dbConA);
					}
				}
				// getNeuenVerein returns null when it does not create a club; the club is then
				// looked up by the og name.
				Verein verein = Verein.getNeuenVerein(dbCon, eventRow["og"].ToString());
				if (verein == null)
				{
					verein = Verein.getVereinByName(dbCon, eventRow["og"].ToString());
				}
				if (verein != null)
				{
					verein.syncMitDB(dbCon);
					((DBAttrString)verein.getStrasseAttr()).setValue(eventRow["street"].ToString());
					((DBAttrString)verein.getPlzAttr()).setValue(eventRow["zipcode"].ToString());
					((DBAttrString)verein.getOrtAttr()).setValue(eventRow["place"].ToString());
					((DBAttrString)verein.getTelefonAttr()).setValue(eventRow["phone"].ToString());
					((DBAttrString)verein.getEmailAttr()).setValue(eventRow["email"].ToString());
					((DBAttrString)verein.getWebAttr()).setValue(eventRow["homepage"].ToString());
					((DBAttrString)verein.getAnsprechpartnerAttr()).setValue(eventRow["contact_name"].ToString());
					// Saves the contact fields and then reads the club back by name, so the id
					// used below comes from the stored record.
					verein.syncMitDB(dbCon);
					verein = Verein.getVereinByName(dbCon, eventRow["og"].ToString());
				}
				int vereinId = verein.getVereinIdAttr().intValue();
				// Reorders the three number groups of dateStart, so dd.MM.yyyy becomes yyyyMMdd;
				// the separators are matched by '.', which accepts any character.
				string input = Regex.Replace(eventRow["dateStart"].ToString(), "(\\d+).(\\d+).(\\d+)", "$3$2$1");
				turnierName = eventRow["name"].ToString() + " " + eventRow["dateStart"].ToString();
				lTitle.Text = turnierName;
				// Creates the tournament from the name and start date; if none is created, the
				// existing one is fetched by event_id.
				Turnier turnier = Turnier.getNeuesTurnier(dbCon, turnierName, input, vereinId, 1);
				if (turnier == null)
				{
					turnier = Turnier.getTurnierById(dbCon, Convert.ToInt32(eventRow["event_id"].ToString()));
				}
				if (turnier != null)
				{
					int schutzId = 0;
					// A date-protection set is created or reused only when protectionNumber is
					// filled. Its id is read back after syncing, and schutzId stays 0 otherwise.
					if (!eventRow["protectionNumber"].ToString().Equals(""))
					{
						TsSet tsSet = TsSet.getNeuesTerminschutzSet(dbCon, turnierId);
						if (tsSet == null)
						{
							tsSet = TsSet.getTerminschutzSetByTurnierId(dbCon, turnierId);
						}
						if (tsSet != null)
						{
							((DBAttrString)tsSet.getTerminschutzNr1Attr()).setValue(eventRow["protectionNumber"].ToString());
							((DBAttrString)tsSet.getDatumForTsNr1Attr()).setValue(Regex.Replace(eventRow["dateStart"].ToString(), "(\\d{2}).(\\d{2}).(\\d{4}).*?", "$3$2$1"));
							tsSet.syncMitDB(dbCon);
							schutzId = TsSet.getTerminschutzSetByTurnierId(dbCon, turnierId).getTsSetIdAttr().intValue();
						}
					}
					// The regex reorders only the matched dd.MM.yyyy part; trailing text such as a
					// time is kept after the reordered date.
					turnier.getTurnierIdAttr().setValue(eventRow["event_id"].ToString());
					((DBAttrString)turnier.getAngelegtAttr()).setValue(Regex.Replace(datum, "(\\d{2}).(\\d{2}).(\\d{4}).*?", "$3$2$1"));
					((DBAttrString)turnier.getDatumVonAttr()).setValue(Regex.Replace(eventRow["dateStart"].ToString(), "(\\d{2}).(\\d{2}).(\\d{4}).*?", "$3$2$1"));
					((DBAttrString)turnier.getDatumBisAttr()).setValue(Regex.Replace(eventRow["dateEnd"].ToString(), "(\\d{2}).(\\d{2}).(\\d{4}).*?", "$3$2$1"));
					((DBAttrString)turnier.getDatumTag1Attr()).setValue(Regex.Replace(eventRow["dateStart"].ToString(), "(\\d{2}).(\\d{2}).(\\d{4}).*?", "$3$2$1"));
					((DBAttrString)turnier.getVeranstaltungsortAttr()).setValue(eventRow["place"].ToString());
					((DBAttrInt)turnier.getSchutzIdAttr()).setValue(schutzId);
					((DBAttrInt)turnier.getSchutzTageAttr()).setValue(1);
					turnier.syncMitDB(dbCon);
				}
				pgbarPart.Value = 0;
				pgbarPart.Maximum = managerTable.Rows.Count;
				pgbarGesamt.Value++;
				lStepDesc.Text = "Prüfungsleiter importieren";
				foreach (DataRow managerRow in managerTable.Rows)
				{
					pgbarPart.Value++;
					// The name is split at spaces: the first word is the last name and the second
					// the first name. For "X Y" that gives last name X and first name Y. A
					// one-word name is used for both.
					string[] names = managerRow["name"].ToString().Split(' ');
					string lastName = names[0];
					string firstName = ((names.Length <= 1) ? names[0] : names[1]);
					Richter richter = Richter.getNeuenRichter(dbCon, lastName, firstName);
					if (richter == null)
					{
						richter = Richter.getRichterByName(dbCon, lastName, firstName);
						if (richter == null)
						{
							continue;
						}
					}
					((DBAttrString)richter.getStrasseAttr()).setValue(managerRow["street"].ToString());
					((DBAttrString)richter.getPlzAttr()).setValue(managerRow["zipcode"].ToString());
					((DBAttrString)richter.getOrtAttr()).setValue(managerRow["place"].ToString());
					((DBAttrString)richter.getEmailAttr()).setValue(managerRow["email"].ToString());
					((DBAttrString)richter.getTelefonAttr()).setValue(managerRow["phone"].ToString());
					((DBAttrInt)richter.getLrAttr()).setValue((((DBAttrInt)richter.getLrAttr()).intValue() == 1) ? 1 : 0);
					richter.syncMitDB(dbCon);
					richter = Richter.getRichterByName(dbCon, lastName, firstName);
					((DBAttrInt)turnier.getPrfLtgIdAttr()).setValue(richter.getRichterIdAttr().intValue());
					((DBAttrString)turnier.getLrIdsAttr()).setValue("");
					turnier.syncMitDB(dbCon);
				}
				pgbarPart.Value = 0;
				pgbarPart.Maximum = judgeTable.Rows.Count;
				pgbarGesamt.Value++;
				lStepDesc.Text = "Leistungsrichter importieren";
				// Each judge gets the judge flag and is appended to the tournament's ';'-separated
				// judge list. For example, judges 7 then 9 give "7", then "7;9".
				foreach (DataRow judgeRow in judgeTable.Rows)
				{
					pgbarPart.Value++;
					string[] names = judgeRow["name"].ToString().Split(' ');
					string lastName = names[0];
					string firstName = ((names.Length <= 1) ? names[0] : names[1]);
					Richter richter = Richter.getNeuenRichter(dbCon, lastName, firstName);
					if (richter == null)
					{
						richter = Richter.getRichterByName(dbCon, lastName, firstName);
						if (richter == null)
						{
							continue;
						}
					}
					((DBAttrInt)richter.getLrAttr()).setValue(1);
					richter.syncMitDB(dbCon);
					richter = Richter.getRichterByName(dbCon, lastName, firstName);
					int richterId = richter.getRichterIdAttr().intValue();
					string lrIds = ((DBAttrString)turnier.getLrIdsAttr()).toString();
					string lrIdText;
					if (lrIds.Equals(""))
					{
						lrIdText = richterId.ToString();
					}
					else
					{
						lrIdText = ";" + richterId.ToString();
					}
					((DBAttrString)turnier.getLrIdsAttr()).setValue(lrIds + lrIdText);
					turnier.syncMitDB(dbCon);
					// Each space-separated department key is mapped to this judge, unless an
					// earlier judge already claimed it.
					foreach (string key in judgeRow["department"].ToString().Split(' '))
					{
						if (!lstLr.ContainsKey(key))
						{
							lstLr.Add(key, richterId);
						}
					}
				}
				// If the day fee can be neither created nor found, continue skips the fee and goes
				// on to the next event row.
				Gebuehr gebuehr = Gebuehr.getNeueGebuehr(dbCon, "Tagesgebühr", turnierId);
				if (gebuehr == null)
				{
					gebuehr = Gebuehr.getGebuehrByTurnierId(dbCon, 1, turnierId);
					if (gebuehr == null)
					{
						continue;
					}
				}
				float result = 0f;
				try
				{
					// Keeps only the leading number before the first whitespace, so "12,50 EUR"
					// becomes "12,50". That text is parsed with the current culture, and any
					// failure leaves the fee at 0.
					string feeText = Regex.Replace(eventRow["entryFeeInfo"].ToString(), "([0-9.,]+)\\s+.*$", "$1");
					result = Convert.ToSingle(feeText);
				}
				catch (Exception)
				{
				}
				((DBAttrString)gebuehr.getStandardAttr()).setValue(result.ToString("f2"));
				((DBAttrString)gebuehr.getErmaessigtAttr()).setValue((result * 0.5f).ToString("f2"));
				// The reduced fee is half the standard fee, so 12.50 gives "6.25" (formatted "f2"
				// in the current culture).
				gebuehr.syncMitDB(dbCon);
			}
			// Templates for the agility column values. "size" is replaced by each size name; for
			// example, "agility-size_1" with "medium" gives "agility-medium_1".
			string[] classPatterns = new string[17]
			{
				"agility-size_1",
				"agility-size_2",
				"agility-size_3",
				"jumping-size_1",
				"jumping-size_2",
				"jumping-size_3",
				"jumping_open-size",
				"jumping_open_a1-a3-size",
				"jumping_open_senior",
				"jumping_senior-size",
				"game-size_1",
				"game-size_2",
				"game-size_3",
				"game_senior-size",
				"game_a1_a2-size",
				"open_senior-size",
				"senior_size"
			};
			string[] sizes = new string[3]
			{
				"small",
				"medium",
				"large"
			};
			pgbarPart.Value = 0;
			pgbarPart.Maximum = sizes.Length;
			pgbarGesamt.Value++;
			lStepDesc.Text = "Klassen anlegen";
			// Creates the classes Small, Medium and Large in order, each numbered as the existing
			// class count plus 2. With no classes yet they get 2, 3 and 4, the numbers that the
			// group mapping in setTeamsByDisziplinAndKlasse expects. A class that already exists
			// is not renumbered.
			for (int i = 0; i < sizes.Length; i++)
			{
				string size = sizes[i];
				pgbarPart.Value++;
				DataTable klassenListeByTurnierId = Klassen.getKlassenListeByTurnierId(dbConA, turnierId);
				string klassenName = size.Substring(0, 1).ToUpper() + size.Substring(1);
				Klassen neueKlasse = Klassen.getNeueKlasse(dbConA, klassenName, 1, turnierId);
				if (neueKlasse != null)
				{
					((DBAttrInt)neueKlasse.getKlassenNrAttr()).setValue(klassenListeByTurnierId.Rows.Count + 2);
					neueKlasse.syncMitDB(dbConA);
				}
			}
			pgbarPart.Value = 0;
			pgbarPart.Maximum = participantTable.Rows.Count;
			pgbarGesamt.Value++;
			lStepDesc.Text = "Teams importieren";
			Turnier turnierById = Turnier.getTurnierById(dbCon, turnierId);
			// One view over all participants; its RowFilter is changed per class string, so each
			// call below sees only the rows of one class and size.
			DataView dataView = new DataView(participantTable);
			dataView.Sort = "agility";
			for (int i = 0; i < classPatterns.Length; i++)
			{
				string classPattern = classPatterns[i];
				string disziplinName = "";
				string disziplinShort = "";
				for (int j = 0; j < sizes.Length; j++)
				{
					string size = sizes[j];
					string filterValue = "'" + Regex.Replace(classPattern, "size", size) + "'";
					dataView.RowFilter = "agility=" + filterValue;
					if (dataView.Count > 0)
					{
						// The checks run in order and a later match overwrites an earlier one.
						// "agility-small_1" gives "A 1"/"A1", "jumping-large_3" gives "Jumping
						// 3"/"J3", and "senior_medium" gives "Senioren"/"AS".
						if (Regex.IsMatch(classPattern, "agility-.*?_\\d"))
						{
							disziplinName = "A " + Regex.Replace(classPattern, "agility-.*?_(\\d)", "$1");
							disziplinShort = "A" + Regex.Replace(classPattern, "agility-.*?_(\\d)", "$1");
						}
						if (Regex.IsMatch(classPattern, "jumping-.*?_\\d"))
						{
							disziplinName = "Jumping " + Regex.Replace(classPattern, "jumping-.*?_(\\d)", "$1");
							disziplinShort = "J" + Regex.Replace(classPattern, "jumping-.*?_(\\d)", "$1");
						}
						if (Regex.IsMatch(classPattern, "jumping_open-.*?") || Regex.IsMatch(classPattern, "jumping_open_a1-a3-.*?"))
						{
							disziplinName = "Jumping Open";
							disziplinShort = "OJ";
						}
						if (Regex.IsMatch(classPattern, "jumping_open_senior"))
						{
							disziplinName = "Jumping Open Senior";
							disziplinShort = "OJS";
						}
						if (Regex.IsMatch(classPattern, "jumping_senior-.*?"))
						{
							disziplinName = "Jumping Senior";
							disziplinShort = "JS";
						}
						if (Regex.IsMatch(classPattern, "game-.*?_\\d"))
						{
							disziplinName = "Spiel " + Regex.Replace(classPattern, "game-.*?_(\\d)", "$1");
							disziplinShort = "S" + Regex.Replace(classPattern, "game-.*?_(\\d)", "$1");
						}
						if (Regex.IsMatch(classPattern, "game_a1_a2-.*?"))
						{
							disziplinName = "Spiel";
							disziplinShort = "S0";
						}
						if (Regex.IsMatch(classPattern, "open_senior-.*?"))
						{
							disziplinName = "A-Open Senior";
							disziplinShort = "OAS";
						}
						if (Regex.IsMatch(classPattern, "senior_.*?"))
						{
							disziplinName = "Senioren";
							disziplinShort = "AS";
						}
						// Only A3 and J3 are marked dynamic, with a factor of 120 and a minimum
						// speed of 350 for A3 and 375 for J3; all other disciplines get 0 for
						// these values.
						bool isDynamic = disziplinShort.Equals("A3") || disziplinShort.Equals("J3");
						DataTable disziplinListeByTurnierId = Disziplinen.getDisziplinListeByTurnierId(dbConA, turnierId);
						Disziplinen neueDisziplin = Disziplinen.getNeueDisziplin(dbConA, disziplinName, disziplinShort, 1, turnierId);
						if (neueDisziplin != null)
						{
							((DBAttrInt)neueDisziplin.getDisziplinNrAttr()).setValue(disziplinListeByTurnierId.Rows.Count + 1);
							((DBAttrInt)neueDisziplin.getMitNoteAttr()).setValue(1);
							((DBAttrInt)neueDisziplin.getMitFaktorAttr()).setValue(isDynamic ? 1 : 0);
							((DBAttrReal)neueDisziplin.getFaktorAttr()).setValue((float)(isDynamic ? 120 : 0));
							((DBAttrReal)neueDisziplin.getMinMSecAttr()).setValue((float)(disziplinShort.Equals("A3") ? 350 : (disziplinShort.Equals("J3") ? 375 : 0)));
							((DBAttrInt)neueDisziplin.getDynamischAttr()).setValue(isDynamic ? 1 : 0);
							neueDisziplin.syncMitDB(dbConA);
						}
						else
						{
							neueDisziplin = Disziplinen.getDisziplinByName(dbConA, disziplinName, 1, turnierId);
							if (neueDisziplin != null)
							{
								((DBAttrInt)neueDisziplin.getMitNoteAttr()).setValue(1);
								((DBAttrInt)neueDisziplin.getMitFaktorAttr()).setValue(isDynamic ? 1 : 0);
								((DBAttrReal)neueDisziplin.getFaktorAttr()).setValue((float)(isDynamic ? 120 : 0));
								((DBAttrReal)neueDisziplin.getMinMSecAttr()).setValue((float)(disziplinShort.Equals("A3") ? 350 : (disziplinShort.Equals("J3") ? 375 : 0)));
								((DBAttrInt)neueDisziplin.getDynamischAttr()).setValue(isDynamic ? 1 : 0);
								neueDisziplin.syncMitDB(dbConA);
							}
						}
						int disziplinNr = ((DBAttrInt)neueDisziplin.getDisziplinNrAttr()).intValue();
						// Sets the flag at the discipline's number. For number 3 the string
						// becomes "0001" followed by sixteen zeros. The number must stay below 20
						// for the Substring calls to work.
						tDszCoded = tDszCoded.Substring(0, disziplinNr) + "1" + tDszCoded.Substring(disziplinNr + 1);
						((DBAttrString)turnierById.getTurDisziplinenAttr()).setValue(tDszCoded);
						turnierById.syncMitDB(dbCon);
						// Writes all teams of this class string; the size is passed in lower case
						// and capitalised inside.
						setTeamsByDisziplinAndKlasse(dataView, disziplinName, size);
					}
					// Templates without "size" match a single class string, so they are filtered
					// only once rather than once per size.
					if (classPattern.IndexOf("size") == -1)
					{
						break;
					}
				}
			}
			// Resets the bars and enables the Fertig button that closes the form.
			pgbarGesamt.Value = 0;
			pgbarPart.Value = 0;
			btnReady.Enabled = true;
		}

		/// <summary>
		/// For each participant row in the filtered view: creates or updates the handler and any
		/// separate owner, then the dog, the display participant and its result. For the first team
		/// of a class string it also creates the parcours parameter set. The handler and dog ids
		/// found here link all later records.
		/// </summary>
		private void setTeamsByDisziplinAndKlasse(DataView dv, string ttDsz, string klassenName)
		{
			Gebuehr gebuehr = Gebuehr.getGebuehr(dbCon, "Tagesgebühr", turnierId);
			foreach (DataRowView dataRowView in dv)
			{
				pgbarPart.Value++;
				// A team whose dog_height text is exactly "0,00" is treated as needing
				// measurement.
				bool isMiniTeam = dataRowView["dog_height"].ToString().Equals("0,00");
				// Turns "medium" into "Medium" to match the class names created in the Shown
				// handler; repeating it on every row changes nothing.
				klassenName = klassenName.Substring(0, 1).ToUpper() + klassenName.Substring(1);
				int hfId = 0;
				int besitzerId = 0;
				int hundId = 0;
				Hundefuehrer besitzer = null;
				Klassen klasseByName = Klassen.getKlasseByName(dbConA, klassenName, 1, turnierId);
				// Class number 0 when the class is missing; 2, 3 and 4 stand for Small, Medium and
				// Large.
				int klassenNr = ((klasseByName == null) ? 0 : ((DBAttrInt)klasseByName.getKlassenNrAttr()).intValue());
				Disziplinen disziplinByName = Disziplinen.getDisziplinByName(dbConA, ttDsz, 1, turnierId);
				int disziplinNr = ((DBAttrInt)disziplinByName.getDisziplinNrAttr()).intValue();
				string participantId = dataRowView["participant_id"].ToString();
				string ownerFirstName = dataRowView["owner_firstname"].ToString();
				string ownerLastName = dataRowView["owner_lastname"].ToString();
				string ownerMemberNumber = dataRowView["owner_memberNumber"].ToString();
				string leaderFirstName = dataRowView["leader_firstname"].ToString();
				string leaderLastName = dataRowView["leader_lastname"].ToString();
				string leaderMemberNumber = dataRowView["leader_memberNumber"].ToString();
				// An empty last name is filled from the first name, or else from the member
				// number, so the handler record always has a last name value.
				if (leaderLastName.Equals(""))
				{
					leaderLastName = (!leaderFirstName.Equals("")) ? leaderFirstName : leaderMemberNumber;
				}
				// Member numbers shorter than 3 characters get the names appended to form the
				// lookup key. For example, "7" with last name B and first name A becomes "7B_A".
				if (leaderMemberNumber.Equals("") || leaderMemberNumber.Length < 3)
				{
					leaderMemberNumber = leaderMemberNumber + leaderLastName + "_" + leaderFirstName;
				}
				// The handler is matched only by member number; the new/updated counters count the
				// lookup result, before the record is saved.
				Hundefuehrer fuehrer = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, leaderMemberNumber);
				if (fuehrer == null)
				{
					fuehrer = Hundefuehrer.getNeuenHundefuehrer(dbCon, leaderFirstName, leaderLastName, leaderMemberNumber);
					hfNeu++;
					lHfNeu.Text = hfNeu.ToString();
				}
				else
				{
					hfUpd++;
					lHfUpd.Text = hfUpd.ToString();
				}
				if (fuehrer != null)
				{
					((DBAttrString)fuehrer.getVornameAttr()).setValue(leaderFirstName);
					((DBAttrString)fuehrer.getNachnameAttr()).setValue(leaderLastName);
					((DBAttrString)fuehrer.getStrasseAttr()).setValue(dataRowView["leader_street"].ToString());
					((DBAttrString)fuehrer.getPlzAttr()).setValue(dataRowView["leader_zipcode"].ToString());
					((DBAttrString)fuehrer.getOrtAttr()).setValue(dataRowView["leader_city"].ToString());
					((DBAttrString)fuehrer.getTelefonAttr()).setValue(dataRowView["leader_phone"].ToString());
					((DBAttrString)fuehrer.getEmailAttr()).setValue(dataRowView["leader_email"].ToString());
					((DBAttrString)fuehrer.getVereinAttr()).setValue(dataRowView["leader_club"].ToString());
					((DBAttrString)fuehrer.getVerbandAttr()).setValue(dataRowView["leader_wdFederationName"].ToString());
					((DBAttrInt)fuehrer.getIsFuehrerAttr()).setValue(1);
					fuehrer.syncMitDB(dbCon);
					// Reads the handler back after saving to get its database id for the dog and
					// participant records.
					fuehrer = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, leaderMemberNumber);
					if (fuehrer != null)
					{
						hfId = fuehrer.getHundefuehrerIdAttr().intValue();
					}
					else
					{
						MessageBox.Show("Upps, da stimmt was nicht! Team " + dataRowView["entryId"].ToString() + "  HF: " + leaderFirstName + " " + leaderLastName + ", " + leaderMemberNumber);
					}
					// When leader and owner share a member number, the handler is also marked as
					// owner. Otherwise the owner gets its own record, keyed by the unmodified
					// owner member number.
					if (dataRowView["leader_memberNumber"].ToString().Equals(dataRowView["owner_memberNumber"].ToString()))
					{
						((DBAttrInt)fuehrer.getIsBesitzerAttr()).setValue(1);
					}
					else
					{
						ownerFirstName = dataRowView["owner_firstname"].ToString();
						ownerLastName = dataRowView["owner_lastname"].ToString();
						ownerMemberNumber = dataRowView["owner_memberNumber"].ToString();
						if (ownerLastName.Equals(""))
						{
							ownerLastName = (!ownerFirstName.Equals("")) ? ownerFirstName : ownerMemberNumber;
						}
						besitzer = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, ownerMemberNumber);
						if (besitzer == null)
						{
							besitzer = Hundefuehrer.getNeuenHundefuehrer(dbCon, ownerFirstName, ownerLastName, ownerMemberNumber);
						}
						if (besitzer != null)
						{
							((DBAttrString)besitzer.getVornameAttr()).setValue(ownerFirstName);
							((DBAttrString)besitzer.getNachnameAttr()).setValue(ownerLastName);
							((DBAttrString)besitzer.getStrasseAttr()).setValue(dataRowView["owner_street"].ToString());
							((DBAttrString)besitzer.getPlzAttr()).setValue(dataRowView["owner_zipcode"].ToString());
							((DBAttrString)besitzer.getOrtAttr()).setValue(dataRowView["owner_city"].ToString());
							((DBAttrString)besitzer.getTelefonAttr()).setValue(dataRowView["owner_phone"].ToString());
							((DBAttrString)besitzer.getEmailAttr()).setValue(dataRowView["owner_email"].ToString());
							((DBAttrString)besitzer.getVereinAttr()).setValue(dataRowView["owner_club"].ToString());
							((DBAttrString)besitzer.getVerbandAttr()).setValue(dataRowView["owner_wdFederationName"].ToString());
							((DBAttrInt)besitzer.getIsBesitzerAttr()).setValue(1);
							besitzer.syncMitDB(dbCon);
							besitzer = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, ownerMemberNumber);
							if (besitzer != null)
							{
								besitzerId = besitzer.getHundefuehrerIdAttr().intValue();
							}
							else
							{
								MessageBox.Show("Upps, da stimmt was nicht! Team " + dataRowView["entryId"].ToString() + "  HB: " + leaderFirstName + " " + leaderLastName + ", " + ownerMemberNumber);
							}
						}
					}
					// Saves the handler again so the owner flag set above is stored.
					fuehrer.syncMitDB(dbCon);
				}
				// The dog's nickname is used as its name; dog_name is the fallback and is also
				// stored as the extra name.
				string hundName = dataRowView["dog_nickname"].ToString();
				if (hundName.Equals(""))
				{
					hundName = dataRowView["dog_name"].ToString();
				}
				string chipNr = dataRowView["dog_chipNr"].ToString();
				string tattooNr = dataRowView["dog_tattooNr"].ToString();
				string workBookNumber = dataRowView["dog_workBookNumber"].ToString();
				string zbNr = dataRowView["dog_zbNr"].ToString();
				// The dog is identified by the first non-empty number in the order chip, tattoo,
				// work book, zb; it is empty if all four are empty.
				string identNr = (chipNr.Equals("") ? (tattooNr.Equals("") ? (workBookNumber.Equals("") ? (zbNr.Equals("") ? "" : zbNr) : workBookNumber) : tattooNr) : chipNr);
				Hund hund = Hund.getHundByIdentNr(dbCon, identNr);
				if (hund == null)
				{
					hund = Hund.getNeuenHund(dbCon, hundName, chipNr, tattooNr, workBookNumber, zbNr);
					hdNeu++;
					lHdNeu.Text = hdNeu.ToString();
				}
				else
				{
					hdUpd++;
					lHdUpd.Text = hdUpd.ToString();
				}
				if (hund != null)
				{
					((DBAttrString)hund.getRasseAttr()).setValue(dataRowView["dog_race"].ToString());
					((DBAttrString)hund.getNameAttr()).setValue(hundName);
					((DBAttrString)hund.getZusatzAttr()).setValue(dataRowView["dog_name"].ToString());
					((DBAttrInt)hund.getMinMaxAttr()).setValue(klassenNr);
					((DBAttrString)hund.getWurftagAttr()).setValue(Regex.Replace(dataRowView["dog_litterDay"].ToString(), "(\\d+)\\.(\\d+)\\.(\\d+)\\s+.*$", "$3$2$1"));
					((DBAttrString)hund.getImpfdatumAttr()).setValue(Regex.Replace(dataRowView["dog_vaccination_date_expires"].ToString(), "(\\d+)\\.(\\d+)\\.(\\d+)\\s+.*$", "$3$2$1"));
					((DBAttrString)hund.getGeschlechtAttr()).setValue(dataRowView["dog_gender"].ToString().Equals("f") ? "h" : "r");
					((DBAttrString)hund.getFarbeAttr()).setValue("");
					((DBAttrString)hund.getTierarztAttr()).setValue("");
					((DBAttrInt)hund.getBesitzerIdAttr()).setValue((besitzer != null) ? besitzerId : ((fuehrer == null) ? 0 : hfId));
					((DBAttrString)hund.getBesitzerAttr()).setValue(ownerMemberNumber);
					hund.syncMitDB(dbCon);
					hund = Hund.getHundByIdentNr(dbCon, identNr);
					if (hund != null)
					{
						hundId = hund.getHundeIdAttr().intValue();
					}
					else
					{
						MessageBox.Show("Upps, da stimmt was nicht! Team " + dataRowView["entryId"].ToString() + "  Hund: " + hundName + ", " + identNr);
					}
					// Breed names of two characters or fewer are passed to getNeueRasse as an
					// empty string.
					string rasse = ((dataRowView["dog_race"].ToString().Length > 2) ? dataRowView["dog_race"].ToString() : "");
					Rasse neueRasse = Rasse.getNeueRasse(dbCon, rasse);
					if (neueRasse != null)
					{
						neueRasse.syncMitDB(dbCon);
					}
				}
				// Rows whose entryId contains no digit are skipped before any participant or
				// result is written.
				string entryId = dataRowView["entryId"].ToString();
				if (!Regex.IsMatch(entryId, "\\d+"))
				{
					continue;
				}
				int teamNr = (int)Convert.ToInt64(entryId);
				if (fuehrer != null && hund != null)
				{
					if (teamNr <= 0 || leaderLastName.Equals(""))
					{
						continue;
					}
					lStep.Text = "Team setzen";
					Klassen klasseByKlassenNr = Klassen.getKlasseByKlassenNr(dbConA, klassenNr, 1, turnierId);
					// A team is identified by handler, dog and tournament, not by its start
					// number.
					TeilnehmerDisplay teilnehmer = TeilnehmerDisplay.getTeilnehmerByHfHundAndTurnierId(dbConA, hfId, hundId, turnierId);
					bool isDuplicate = false;
					if (teilnehmer == null)
					{
						// An explicit start number is used and raises startNrBuf past it; an empty
						// one takes startNrBuf and increments it. With startNrBuf 0, rows with 15,
						// then empty, then 5 get 15, 16 and 5, and startNrBuf ends at 17.
						string startNumber = dataRowView["startNumber"].ToString();
						if (!startNumber.Equals(""))
						{
							startNr = Convert.ToInt16(startNumber);
							startNrBuf = ((startNr + 1 > startNrBuf) ? (startNr + 1) : startNrBuf);
						}
						else
						{
							startNr = startNrBuf;
							startNrBuf++;
						}
						string startOrderText = dataRowView["startOrder"].ToString();
						if (!startOrderText.Equals(""))
						{
							startOrder = Convert.ToInt32(startOrderText);
						}
						else
						{
							startOrder = startNr;
						}
						// A reported participant already holding this start number is moved 1000
						// higher, for example from 16 to 1016, so the new team can take the
						// number.
						TeilnehmerDisplay gemeldeterTeilnehmer = TeilnehmerDisplay.getGemeldetenTeilnehmerByStartNr(dbConA, startNr, 1, turnierId);
						if (gemeldeterTeilnehmer != null)
						{
							((DBAttrInt)gemeldeterTeilnehmer.getStartNrAttr()).setValue(((DBAttrInt)gemeldeterTeilnehmer.getStartNrAttr()).intValue() + 1000);
							gemeldeterTeilnehmer.syncMitDB(dbConA);
						}
						teilnehmer = TeilnehmerDisplay.getNeuenTeilnehmer(dbConA, startNr, leaderFirstName, leaderLastName, hundName, turnierId);
						teamsNeu++;
						lTeamsNeu.Text = teamsNeu.ToString();
					}
					else
					{
						// The same handler and dog under a different team number is reported and
						// skipped, after being counted as an update.
						if (teamNr != ((DBAttrInt)teilnehmer.getTeamNrAttr()).intValue())
						{
							MessageBox.Show("Achtung: das Team " + ((DBAttrString)fuehrer.getVornameAttr()).toString() + " " + ((DBAttrString)fuehrer.getNachnameAttr()).toString() + " / " + ((DBAttrString)hund.getNameAttr()).toString() + " wurde bereits im Turnier aufgenommen und kann nicht ein zweites mal hinzugefügt werden.");
							isDuplicate = true;
						}
						string startNumber = dataRowView["startNumber"].ToString();
						if (!startNumber.Equals(""))
						{
							startNr = Convert.ToInt16(startNumber);
							startNrBuf = ((startNr + 1 > startNrBuf) ? (startNr + 1) : startNrBuf);
						}
						else
						{
							// Without an explicit start number an existing team keeps its stored
							// number, but startNrBuf is still advanced.
							startNr = ((DBAttrInt)teilnehmer.getStartNrAttr()).intValue();
							startNrBuf++;
						}
						string startOrderText = dataRowView["startOrder"].ToString();
						if (!startOrderText.Equals(""))
						{
							startOrder = Convert.ToInt32(startOrderText);
						}
						else
						{
							startOrder = startNr;
						}
						teamsUpd++;
						lTeamsUpd.Text = teamsUpd.ToString();
						if (isDuplicate)
						{
							continue;
						}
					}
					((DBAttrInt)teilnehmer.getStartNrAttr()).setValue(startNr);
					((DBAttrInt)teilnehmer.getStartPosAttr()).setValue(startOrder);
					((DBAttrInt)teilnehmer.getTeamIdAttr()).setValue(teamNr);
					((DBAttrInt)teilnehmer.getForeignIdAttr()).setValue(Regex.IsMatch(participantId, "\\d+") ? Convert.ToInt32(participantId) : 0);
					((DBAttrInt)teilnehmer.getTeamNrAttr()).setValue(teamNr);
					((DBAttrInt)teilnehmer.getHfIdAttr()).setValue(hfId);
					((DBAttrInt)teilnehmer.getHundeIdAttr()).setValue(hundId);
					((DBAttrString)teilnehmer.getHfVornameAttr()).setValue(((DBAttrString)fuehrer.getVornameAttr()).toString());
					((DBAttrString)teilnehmer.getHfNachnameAttr()).setValue(((DBAttrString)fuehrer.getNachnameAttr()).toString());
					if (klasseByKlassenNr != null)
					{
						((DBAttrInt)teilnehmer.getKlassenIdAttr()).setValue(klasseByKlassenNr.getKlassenIdAttr().intValue());
					}
					((DBAttrString)teilnehmer.getGruppeAttr()).setValue((klassenNr == 4) ? "Large" : ((klassenNr == 3) ? "Medium" : ((klassenNr != 2) ? "Einmessen" : "Small")));
					if (((DBAttrString)teilnehmer.getGruppeAttr()).toString().Equals("Einmessen") || isMiniTeam)
					{
						((DBAttrInt)teilnehmer.getEinmessenAttr()).setValue(1);
					}
					((DBAttrInt)teilnehmer.getGemeldetAttr()).setValue(1);
					((DBAttrInt)teilnehmer.getWartendAttr()).setValue(0);
					// Only rows whose feeReceived is "ja" get the standard day fee and are marked
					// as paid.
					if (gebuehr != null && dataRowView["feeReceived"].ToString().Equals("ja"))
					{
						((DBAttrString)teilnehmer.getStartgebuehrAttr()).setValue(((DBAttrString)gebuehr.getStandardAttr()).toString());
						((DBAttrInt)teilnehmer.getBezahltAttr()).setValue(1);
					}
					else
					{
						((DBAttrInt)teilnehmer.getBezahltAttr()).setValue(0);
					}
					// Same 20-flag layout as tDszCoded, kept per participant: the current
					// discipline's position is set to '1' and flags from earlier disciplines are
					// kept.
					string capDiszNr = ((((DBAttrString)teilnehmer.getCapDiszNrAttr()).toString().Equals("")) ? "00000000000000000000" : ((DBAttrString)teilnehmer.getCapDiszNrAttr()).toString());
					string newCapDiszNr = capDiszNr.Substring(0, disziplinNr) + "1" + capDiszNr.Substring(disziplinNr + 1);
					((DBAttrString)teilnehmer.getCapDiszNrAttr()).setValue(newCapDiszNr);
					teilnehmer.syncMitDB(dbConA);
					// One result per class, discipline and team; an existing one is fetched when
					// none is created, and the row is skipped if neither works.
					Results result = Results.getNeuesResult(dbConA, klasseByKlassenNr.getKlassenIdAttr().intValue(), disziplinByName.getDisziplinIdAttr().intValue(), teamNr, 1, turnierId);
					if (result == null)
					{
						result = Results.getResultByTeamIdForDisziplin(dbConA, 1, teamNr, klasseByKlassenNr.getKlassenIdAttr().intValue(), disziplinByName.getDisziplinIdAttr().intValue(), turnierId);
						if (result == null)
						{
							continue;
						}
					}
					string disText = dataRowView["dis"].ToString();
					// Any dis value other than "false" or empty counts as disqualified.
					bool isDisqualified = !disText.Equals("false") && !disText.Equals("");
					((DBAttrInt)result.getTagAttr()).setValue(1);
					((DBAttrInt)result.getTeamIdAttr()).setValue(teamNr);
					((DBAttrInt)result.getClassSortAttr()).setValue(klassenNr);
					((DBAttrInt)result.getDisziplinSortAttr()).setValue(disziplinNr);
					((DBAttrString)result.getCanivaClassAttr()).setValue(dataRowView["agility"].ToString());
					((DBAttrInt)result.getStartNrAttr()).setValue(startNr);
					((DBAttrInt)result.getStartPosAttr()).setValue(((DBAttrInt)teilnehmer.getStartPosAttr()).intValue());
					// Run time is parsed with the current culture and rounded to two decimals, so
					// 38.456 becomes 38.46; an empty value gives 0.
					double laufzeit = (dataRowView["time"].ToString().Equals("") ? 0.0 : Math.Round(Convert.ToSingle(dataRowView["time"].ToString()) * 100.0) / 100.0);
					((DBAttrReal)result.getLaufzeitAttr()).setValue((float)laufzeit);
					int verweigerungen = ((!dataRowView["dismiss"].ToString().Equals("")) ? Convert.ToInt32(dataRowView["dismiss"].ToString()) : 0);
					((DBAttrInt)result.getVerweigerungAttr()).setValue(verweigerungen);
					int fehler = ((!dataRowView["faults"].ToString().Equals("")) ? Convert.ToInt32(dataRowView["faults"].ToString()) : 0);
					((DBAttrInt)result.getFehlerAttr()).setValue(fehler);
					string disq = (isDisqualified ? "X" : "");
					((DBAttrString)result.getDisqAttr()).setValue(disq);
					double mSec = (dataRowView["speed"].ToString().Equals("") ? 0.0 : Math.Round(Convert.ToSingle(dataRowView["speed"].ToString()) * 100.0) / 100.0);
					((DBAttrReal)result.getMSecAttr()).setValue((float)mSec);
					// These fields are parsed only when they contain a digit, comma or dot;
					// otherwise 0 is used.
					float gesamtfehler = Convert.ToSingle(Regex.IsMatch(dataRowView["total"].ToString(), "[0-9,.]") ? dataRowView["total"].ToString() : "0");
					float zeitfehler = Convert.ToSingle(Regex.IsMatch(dataRowView["time_fault"].ToString(), "[0-9,.]") ? dataRowView["time_fault"].ToString() : "0");
					((DBAttrReal)result.getGesamtfehlerAttr()).setValue((float)(Math.Round(gesamtfehler * 100.0) / 100.0));
					((DBAttrReal)result.getZeitfehlerAttr()).setValue((float)(Math.Round(zeitfehler * 100.0) / 100.0));
					try
					{
						((DBAttrInt)result.getRangAttr()).setValue(Regex.IsMatch(dataRowView["rank"].ToString(), "[0-9]") ? Convert.ToInt16(dataRowView["rank"].ToString()) : 0);
					}
					catch (Exception)
					{
					}
					// Points come from total only when both rank and total look numeric. The note
					// is the whole-number part of the points plus the upper-cased note with
					// "NOTE-" removed, or "Dis". For example, total 12.7 with note "note-v" gives
					// "12 V".
					float points = ((Regex.IsMatch(dataRowView["rank"].ToString(), "[0-9.,]") && Regex.IsMatch(dataRowView["total"].ToString(), "[0-9.,]")) ? Convert.ToSingle(dataRowView["total"].ToString()) : 0f);
					string noteSuffix = (isDisqualified ? "Dis" : Regex.Replace(dataRowView["note"].ToString().ToUpper(), "NOTE-", ""));
					string strNote = string.Format("{0} " + noteSuffix, Math.Floor((double)points));
					((DBAttrString)result.getNoteAttr()).setValue(strNote);
					((DBAttrString)result.getEliminiertAttr()).setValue("");
					((DBAttrInt)result.getGestartetAttr()).setValue(0);
					((DBAttrInt)result.getParcoursIdAttr()).setValue(0);
					string time = dataRowView["time"].ToString();
					((DBAttrInt)result.getGestartetAttr()).setValue((isDisqualified || (!time.Equals("") && Convert.ToSingle(time) > 0f)) ? 1 : 0);
					result.syncMitDB(dbConA);
					// Only the first team of each class string that still has a judge in lstLr
					// builds a parcours set. The key is removed only when a matching Parcour row
					// is found.
					if (!lstLr.ContainsKey(dataRowView["agility"].ToString()))
					{
						continue;
					}
					int lrId = Convert.ToInt32(lstLr[dataRowView["agility"].ToString()]);
					Parcours neuesParamSet = Parcours.getNeuesParamSet(dbConA, disziplinNr, klassenNr, 1, turnierId);
					if (neuesParamSet == null)
					{
						continue;
					}
					((DBAttrInt)neuesParamSet.getLrIdAttr()).setValue(lrId);
					foreach (DataRow parcoursRow in dtParcours.Rows)
					{
						if (parcoursRow["Parcour"].ToString().Equals(dataRowView["agility"].ToString()))
						{
							((DBAttrInt)neuesParamSet.getModusAttr()).setValue(parcoursRow["type"].ToString().Equals("2") ? 1 : 0);
							double laenge = ((!parcoursRow["length"].ToString().Equals("")) ? Math.Round((double)Convert.ToSingle(parcoursRow["length"].ToString())) : 0.0);
							((DBAttrInt)neuesParamSet.getLaengeAttr()).setValue((int)laenge);
							double msec = ((!parcoursRow["speed"].ToString().Equals("")) ? Math.Round(Convert.ToSingle(parcoursRow["speed"].ToString()) * 100.0) / 100.0 : 0.0);
							((DBAttrReal)neuesParamSet.getMsecAttr()).setValue((float)msec);
							double stdZeit = ((!parcoursRow["targettime"].ToString().Equals("")) ? Math.Round((double)Convert.ToSingle(parcoursRow["targettime"].ToString())) : 0.0);
							((DBAttrInt)neuesParamSet.getStdZeitAttr()).setValue((int)stdZeit);
							double maxZeit = ((!parcoursRow["maxtime"].ToString().Equals("")) ? Math.Round((double)Convert.ToSingle(parcoursRow["maxtime"].ToString())) : 0.0);
							((DBAttrInt)neuesParamSet.getMaxZeitAttr()).setValue((int)maxZeit);
							double maxFaktor = ((!parcoursRow["factor"].ToString().Equals("")) ? Math.Round(Convert.ToSingle(parcoursRow["factor"].ToString()) * 100.0) / 100.0 : 0.0);
							((DBAttrReal)neuesParamSet.getMaxFaktorAttr()).setValue((float)maxFaktor);
							double faktor = ((!parcoursRow["setOffFactor"].ToString().Equals("")) ? Math.Round(Convert.ToSingle(parcoursRow["setOffFactor"].ToString()) * 100.0) / 100.0 : 0.0);
							((DBAttrReal)neuesParamSet.getFaktorAttr()).setValue((float)faktor);
							((DBAttrString)neuesParamSet.getCanivaClassAttr()).setValue(parcoursRow["Parcour"].ToString());
							// The minimum speed comes from the discipline, so only A3 and J3 sets
							// get a non-zero value.
							float minMsec = ((disziplinByName != null) ? ((DBAttrReal)disziplinByName.getMinMSecAttr()).realValue() : 0f);
							((DBAttrReal)neuesParamSet.getMinMsecAttr()).setValue(minMsec);
							neuesParamSet.syncMitDB(dbConA);
							lstLr.Remove(dataRowView["agility"].ToString());
							break;
						}
					}
				}
				else
				{
					// Reached when the handler or dog record could not be obtained; the team is
					// reported with its identifying data for manual entry.
					string message = "Achtung: das folgende Team konnte aufgrund fehlerhafter Daten nicht zum Turnier hinzugefügt werden:\r\n";
					message += "Start-Nr:\t" + startNr + "\t\tTeam-Nr:\t" + dataRowView["entryId"].ToString() + "\r\n" + "Hundef.:\t" + leaderFirstName + " " + leaderLastName + "\r\nMitgl.Nr:\t" + leaderMemberNumber + "\r\n" + "Hund:\t" + hundName + "\r\nIdent-Nr:\t" + identNr + "\r\n\r\n";
					message += "Bitte überprüfen Sie den Hundeführer, bzw. den Hund in den Stammdaten und fügen Sie dieses Team manuell zum Turnier hinzu.";
					MessageBox.Show(message, "Importfehler");
				}
			}
		}

		/// <summary>
		/// Enabled only after the import finishes; closing also runs the registry restore in
		/// FormClosing.
		/// </summary>
		private void btnReady_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Writes back the Format value saved before the import, on every close path, including a
		/// cancelled file dialog.
		/// </summary>
		private void ImportCaniva_FormClosing(object sender, FormClosingEventArgs e)
		{
			RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\Text", true);
			if (registryKey != null)
			{
				registryKey.GetValue("Format").ToString();
				registryKey.SetValue("Format", orgDelimiter);
				registryKey.Close();
			}
		}

		/// <summary>
		/// Disposes the designer container before the base form, and still disposes the base form
		/// if that throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
