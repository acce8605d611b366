/*
 * Prepares the main form when it loads. It reads the configured folders from FormPathConfig and
 * the registry and sets the operating mode. It then opens both SQLite databases, creating any
 * missing one from a schema script that lies beside the program, and binds the tournament picker.
 * Handlers that use dbCon, dbConA or the static paths depend on the values assigned here.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using DBFramework;
using AgilityDbBib;

namespace CydeFen
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        public static string DBPath;
        public static string BackupPath;
        public static string ExportPath;
        /// <summary>
        /// Set once from the assembly's product version, when the class is first initialised.
        /// </summary>
        public static string version = Application.ProductVersion;
        public static bool istAnlage;
        public static float maxFaktor = 1.5f;
        public static string stdBuf, maxBuf, laengeBuf;

        private string zdbPath = "";
        private string lrBuf = "";
        private string hdIdentNr = "";
        private float defaultFaktor = 1.0f;
        private float maxLength = 250;

        public DBConnect dbConF, dbConAF;   // Arbeitskopien im Speicher
        public DBConnect dbConARemote1, dbConARemote2, dbConARemote3;

        public FormWettkampf fWk;
        private DataView dvLive, dvResults;
        private string[] headerTitles, headerNames, dgvBueroHeaderTitles, dgvAwHeaderNames;
        private int[] colWidth, dgvBueroColWidth;
        private bool bueroDataSaved, bueroEdit, keyIn;
        private Results savedResult;
        private TextBox dgvTb;

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Pfade aus der Registry, Voreinstellungen legt FormPathConfig an
            using (new FormPathConfig())
            {
                // The paths are read from static members of FormPathConfig, so the instance is
                // only needed inside the using block.
                DBPath = FormPathConfig.DBPath;
                ReportPath = FormPathConfig.ReportPath;
                ExportPath = FormPathConfig.ExportPath;
            }
            RegistryKey ttKey = Registry.Users.OpenSubKey(@".DEFAULT\Software\TT-Agility");
            BackupPath = ttKey.GetValue("Backup-Path").ToString();
            // string.Equals(object) is true only for a string value equal to "Anlage"; a missing
            // value (null) or any other text leaves istAnlage false.
            istAnlage = "Anlage".Equals(ttKey.GetValue("Betriebsmodus"));
            setAnlagenModus(istAnlage);
            ttKey.Close();

            // CreateDirectory does nothing if the folder already exists; it has to run before
            // openDatabase so that a new database file can be written there.
            Directory.CreateDirectory(DBPath);
            dbCon = openDatabase(DBPath + "/Agility-SelraLor.sqlite", "Agility-SelraLor.sql");
            dbConA = openDatabase(DBPath + "/tt-display-agility.db", "tt-display-agility.sql");

            // Turnierliste
            cbTurnierAuswahl.DisplayMember = "bezeichnung";
            // Both databases are opened first, because binding the list selects its first row and
            // raises cbTurnierAuswahl_SelectedIndexChanged, which reads them.
            cbTurnierAuswahl.DataSource = VerwaltungDbBib.Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(dbCon, 0, 1);
        }

        // öffnet die Datenbank, eine fehlende wird aus ihrem Schema angelegt
        public static DBConnect openDatabase(string dbFile, string schema)
        {
            // Tested before the connection object exists, so the decision rests only on whether
            // the file was there beforehand.
            bool neu = !File.Exists(dbFile);
            DBConnect con = new DBConnect(dbFile);
            if (neu)
            {
                // The script is looked up under the program's base directory, not under DBPath,
                // and runs as one update; e.g. schema "tt-display-agility.sql" is read from
                // <base>/schema/tt-display-agility.sql.
                SQLObjekt.executeUpdate(con, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema", schema)));
                con.close();
            }
            return con;
        }
    }
}
