/*
 * Imports a semicolon-separated registration file into the tournament databases, and exports a
 * registration list to an Excel sheet. When the form is shown it opens two database connections
 * and saves the Jet text engine's Format registry value. The import switches that value to
 * semicolon delimiting while it reads the file, and the closing handler writes the saved value
 * back. The import reads each row through a column map and creates the tournament and its size
 * classes on the first row. For each row it then creates or updates the handler, dog, discipline,
 * participant and result, and keeps the on-screen counters current. The export reads the results
 * for the static turnierId, which the import sets, and writes one line per team with a column for
 * each day.
 */
namespace CydeFen
{
    using AgilityDbBib;
    using DBFramework;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using JetOleDb;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using VerwaltungDbBib;

    public partial class ImportBSys : Form
    {
        public static int agility = 0;
        public static int turnierId = 0;
        public static int startOrder;
        public static int startNr;
        public static int startNrBuf = 0;
        /// <summary>
        /// Counts of handlers, dogs and teams that the current import created or updated. They are
        /// reset when each import starts and shown in the matching count labels.
        /// </summary>
        public static int hfNeu = 0;
        public static int hfUpd = 0;
        public static int hdNeu = 0;
        public static int hdUpd = 0;
        public static int teamsNeu = 0;
        public static int teamsUpd = 0;
        public static int dblCnt = 0;
        public static ValueType date = DateTime.Today;
        public static string datum = "";
        /// <summary>
        /// Folder that holds both database files. Shown builds the connection paths from it, so it
        /// must be set before the form appears.
        /// </summary>
        public static string DBPath = null;
        public static string title = "SelraLor";
        public static string tDszCoded = null;
        /// <summary>
        /// Discipline flags for each day of the tournament: 8 slots, each 20 characters of '0' or
        /// '1', where position n marks discipline number n. They are loaded on the first imported
        /// row, set as rows are read and saved at the end.
        /// </summary>
        public string[] tDsz = new string[8];
        public static string turnierName = null;
        /// <summary>
        /// Jet text engine Format value as it was when the form was shown. It is written back after
        /// each file read and again when the form closes.
        /// </summary>
        public static string orgDelimiter;
        /// <summary>
        /// Maps each handler key seen in the current import to its handler id. It is only used so
        /// that each handler is counted once; hdHash does the same for dog identities.
        /// </summary>
        public static Hashtable hfHash = new Hashtable();
        public static Hashtable hdHash = new Hashtable();
        public static Hashtable hdExtraHash = new Hashtable();
        public DataTable dtParcours = new DataTable();
        public DBConnect dbConF = null;
        public DBConnect dbConAF = null;
        public static OleDbConnection con = null;
        /// <summary>
        /// Holds tournament, handler and dog records; dbConA holds classes, disciplines,
        /// participants and results.
        /// </summary>
        public DBConnect dbCon = null;
        public DBConnect dbConA = null;
        public OpenFileDialog ofdlg = new OpenFileDialog();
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
        private Button btnImpBsys;
        private SaveFileDialog saveFileDialog1;
        private Button btnExpExcel;
        private System.ComponentModel.Container components;

        /// <summary>
        /// If building the controls throws, the half-built form is disposed before the exception is
        /// passed on.
        /// </summary>
        public ImportBSys()
        {
            try
            {
                this.InitializeComponent();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Releases the designer component container, if one exists. Dispose calls this only when
        /// it is releasing managed resources.
        /// </summary>
        private void lhh()
        {
            Container components = this.components;
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void ImportBSys_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes back the Format value that Shown saved, so the semicolon setting used during
            // the import does not stay in the machine-wide key. If the key can't be opened,
            // nothing is restored.
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Jet\4.0\Engines\Text", true);
            if (key != null)
            {
                key.GetValue("Format").ToString();
                key.SetValue("Format", orgDelimiter);
                key.Close();
            }
        }

        /// <summary>
        /// Ready stays disabled until this handler has opened both connections and saved the
        /// original Format value.
        /// </summary>
        private void ImportBSys_Shown(object sender, EventArgs e)
        {
            dbCon = new DBConnect(DBPath + "/Agility-SelraLor.sqlite");
            dbConA = new DBConnect(DBPath + "/tt-display-agility.db");
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Jet\4.0\Engines\Text", false);
            if (key != null)
            {
                orgDelimiter = key.GetValue("Format").ToString();
                key.Close();
            }
            btnReady.Enabled = true;
        }

        private void btnReady_Click(object sender, EventArgs e)
        {
            // Closing the form raises FormClosing, which restores the registry value.
            this.Close();
        }

        // B-Sys-Meldedatei (CSV, ';', UTF-8, 1. Zeile Feldnamen, eine Zeile je Start) importieren.
        // Die Feldnamen der Datei werden über die Tabelle importfields (extfieldname) den Feldern zugeordnet.
        private void btnImpBsys_Click(object sender, EventArgs e)
        {
            ofdlg.Filter = "B-Sys (*.csv)|*.csv|Alle Dateien (*.*)|*.*";
            if (ofdlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            btnReady.Enabled = false;
            lStep.Text = "Einlesen";
            lStepDesc.Text = "Einlesen der B-Sys-Datei";
            pgbarGesamt.Maximum = 3;
            pgbarGesamt.Value = 1;
            DataTable dataTable = new DataTable();
            // The Jet text driver treats a folder as the database and each file in it as a table.
            // The chosen file is therefore copied to the temp folder under a fixed name that the
            // SELECT below can address; an existing copy is overwritten.
            File.Copy(ofdlg.FileName, Path.GetTempPath() + "/import.csv", true);
            // Jet takes the delimiter for text files from this registry value, so it is set to
            // semicolon before the file is opened and restored right after. If the key can't be
            // opened, the file is read with whatever format is already set.
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Jet\4.0\Engines\Text", true);
            if (key != null)
            {
                key.SetValue("Format", "Delimited(;)");
                key.Close();
            }
            // HDR=Yes takes the first line as column names, and CharacterSet=65001 reads the file
            // as UTF-8.
            con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.GetTempPath() + "; " + "Extended Properties='" + "text;HDR=Yes;FMT=Delimited;CharacterSet=65001';");
            try
            {
                con.Open();
                new OleDbDataAdapter("Select * From import.csv", con).Fill(dataTable);
            }
            catch (Exception ex)
            {
                // A read error only shows a message. dataTable keeps whatever was read, possibly
                // nothing, and the import goes on with it.
                MessageBox.Show(ex.Message);
            }
            con.Close();
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Jet\4.0\Engines\Text", true);
            if (key != null)
            {
                key.SetValue("Format", orgDelimiter);
                key.Close();
            }

            // Spalte der Datei je Feld "tabelle.feld"
            Hashtable felder = new Hashtable();
            // Maps "table.field" to the file's column name. Columns with no matching import field
            // are dropped, so wert later returns "" for fields the file lacks. If two columns map
            // to the same field, the later one wins.
            foreach (DataColumn col in dataTable.Columns)
            {
                Import feld = Import.getImportFieldByExtName(dbCon, col.ColumnName);
                if (feld != null)
                {
                    felder[((DBAttrString)feld.getTabelleAttr()).toString() + "." + ((DBAttrString)feld.getFieldNameAttr()).toString()] = col.ColumnName;
                }
            }

            // teams, hfHash and hdHash record what this run has already counted, so a handler, dog
            // or team that appears in several rows raises a new or updated counter only once.
            Hashtable teams = new Hashtable();
            hfHash.Clear();
            hdHash.Clear();
            hfNeu = hfUpd = hdNeu = hdUpd = teamsNeu = teamsUpd = 0;
            Turnier turnier = null;
            string[] sizes = new string[] { "Small", "Medium", "Large" };
            pgbarPart.Maximum = dataTable.Rows.Count;
            pgbarPart.Value = 0;
            foreach (DataRow row in dataTable.Rows)
            {
                pgbarPart.Value++;
                // Tournament setup runs on the first row only. If the tournament can't be found
                // afterwards, the loop stops and no rows are imported.
                if (turnier == null)
                {
                    pgbarGesamt.Value = 2;
                    lStep.Text = "Turnier";
                    lStepDesc.Text = "Turnier anlegen";
                    turnierName = wert(row, felder, "turnier.bezeichnung");
                    // Turns a leading DD.MM.YYYY into YYYYMMDD and drops anything after it, such
                    // as a time. A value in any other form passes through unchanged.
                    string datumVon = Regex.Replace(wert(row, felder, "turnier.datum_von"), @"(\d{2})\.(\d{2})\.(\d{4}).*$", "$3$2$1");
                    turnier = Turnier.getNeuesTurnier(dbCon, turnierName, datumVon, -1, 1);
                    if (turnier != null)
                    {
                        ((DBAttrString)turnier.getAngelegtAttr()).setValue(DateTime.Today.ToString("yyyyMMdd"));
                        ((DBAttrString)turnier.getDatumVonAttr()).setValue(datumVon);
                        ((DBAttrInt)turnier.getSchutzTageAttr()).setValue(1);
                        turnier.syncMitDB(dbCon);
                    }
                    // The tournament is read back by name, start date and kind 1 whether or not
                    // creation returned an object. An existing tournament with the same name and
                    // start date is therefore reused, and its stored id becomes turnierId for
                    // every later lookup.
                    turnier = Turnier.getTurnierByNameDatumAndTurnierArtId(dbCon, turnierName, datumVon, 1);
                    if (turnier == null)
                    {
                        MessageBox.Show("Das Turnier '" + turnierName + "' konnte nicht angelegt werden.", "Import");
                        break;
                    }
                    turnierId = turnier.getTurnierIdAttr().intValue();
                    lTitle.Text = turnierName;
                    // The stored day flags are loaded so that a re-import adds to them. Entries
                    // that are missing or not exactly 20 characters long become all zeros, so all
                    // 8 slots hold valid strings.
                    string[] tage = ((DBAttrString)turnier.getTurDisziplinenAttr()).toString().Split(';');
                    for (int i = 0; i < tDsz.Length; i++)
                    {
                        tDsz[i] = (i < tage.Length && tage[i].Length == 20) ? tage[i] : "00000000000000000000";
                    }
                    // A class is requested for each size, numbered as the count of classes already
                    // listed for the tournament plus 2. The Gruppe assignment further down maps
                    // number 4 to Large, 3 to Medium and anything else to Small.
                    foreach (string size in sizes)
                    {
                        DataTable klassenListe = Klassen.getKlassenListeByTurnierId(dbConA, turnierId);
                        Klassen neueKlasse = Klassen.getNeueKlasse(dbConA, size, 1, turnierId);
                        if (neueKlasse != null)
                        {
                            ((DBAttrInt)neueKlasse.getKlassenNrAttr()).setValue(klassenListe.Rows.Count + 2);
                            neueKlasse.syncMitDB(dbConA);
                        }
                    }
                    pgbarGesamt.Value = 3;
                    lStep.Text = "Teams";
                    lStepDesc.Text = "Hundeführer, Hunde und Teams importieren";
                }

                Klassen klasse = Klassen.getKlasseByName(dbConA, wert(row, felder, "ttdisplayklassen.name"), 1, turnierId);
                string kuerzel = wert(row, felder, "ttdisplaydisziplinen.kuerzel");
                string startNrText = wert(row, felder, "ttdisplayteilnehmer.startnr");
                string tagText = wert(row, felder, "ttdisplayresults.tag");
                // A day that is not a single digit defaults to 1, so "" or "10" become day 1,
                // while "0" or "8" fail the check below. A row is also skipped when its class is
                // unknown, its discipline code is empty or its start number is not all digits.
                int tag = Regex.IsMatch(tagText, @"^\d$") ? Convert.ToInt32(tagText) : 1;
                if (klasse == null || kuerzel.Equals("") || !Regex.IsMatch(startNrText, @"^\d+$") || tag < 1 || tag > 7)
                {
                    continue;
                }
                int klassenNr = ((DBAttrInt)klasse.getKlassenNrAttr()).intValue();
                int startNr = Convert.ToInt32(startNrText);

                // Hundeführer
                string vorname = wert(row, felder, "hfb.vorname");
                string nachname = wert(row, felder, "hfb.nachname");
                string mitglNr = wert(row, felder, "hfb.mitglnr");
                // Without a membership number the handler key is surname, "_", first name. Two
                // handlers with the same names in one file therefore share one record.
                if (mitglNr.Equals(""))
                {
                    mitglNr = nachname + "_" + vorname;
                }
                Hundefuehrer fuehrer = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, mitglNr);
                // The first row of a key in this run counts as new if the database had no record
                // before creation, otherwise as updated.
                if (!hfHash.ContainsKey(mitglNr))
                {
                    if (fuehrer == null) lHfNeu.Text = (++hfNeu).ToString();
                    else lHfUpd.Text = (++hfUpd).ToString();
                }
                if (fuehrer == null)
                {
                    fuehrer = Hundefuehrer.getNeuenHundefuehrer(dbCon, vorname, nachname, mitglNr);
                }
                // If no handler can be created, the row is skipped and no dog, participant or
                // result is written for it.
                if (fuehrer == null)
                {
                    continue;
                }
                ((DBAttrString)fuehrer.getVornameAttr()).setValue(vorname);
                ((DBAttrString)fuehrer.getNachnameAttr()).setValue(nachname);
                ((DBAttrString)fuehrer.getVereinAttr()).setValue(wert(row, felder, "hfb.verein"));
                ((DBAttrInt)fuehrer.getIsFuehrerAttr()).setValue(1);
                fuehrer.syncMitDB(dbCon);
                // The handler is read back after storing, so the id comes from the stored row.
                // That id becomes the dog's owner and is stored on the participant and result.
                fuehrer = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, mitglNr);
                int hfId = fuehrer.getHundefuehrerIdAttr().intValue();
                hfHash[mitglNr] = hfId;

                // Hund
                string hundName = wert(row, felder, "hund.name");
                string chipNr = wert(row, felder, "hund.chipnr");
                // The dog's identity is its chip number. Without one it is the handler key, "_"
                // and the dog name, so key M and dog D give "M_D".
                string identNr = chipNr.Equals("") ? mitglNr + "_" + hundName : chipNr;
                Hund hund = Hund.getHundByIdentNr(dbCon, identNr);
                if (!hdHash.ContainsKey(identNr))
                {
                    if (hund == null) lHdNeu.Text = (++hdNeu).ToString();
                    else lHdUpd.Text = (++hdUpd).ToString();
                }
                if (hund == null)
                {
                    hund = Hund.getNeuenHund(dbCon, hundName, identNr, "", "", "");
                }
                if (hund == null)
                {
                    continue;
                }
                ((DBAttrString)hund.getNameAttr()).setValue(hundName);
                ((DBAttrString)hund.getRasseAttr()).setValue(wert(row, felder, "hund.rasse"));
                ((DBAttrInt)hund.getMinMaxAttr()).setValue(klassenNr);
                ((DBAttrInt)hund.getBesitzerIdAttr()).setValue(hfId);
                // Name, breed, class number and owner are overwritten on every row, so the last
                // row for a dog decides them. The dog is then read back to get its stored id.
                hund.syncMitDB(dbCon);
                hund = Hund.getHundByIdentNr(dbCon, identNr);
                int hundId = hund.getHundeIdAttr().intValue();
                hdHash[identNr] = hundId;

                // Disziplin des Turniers, im Turnier am Tag gemeldet
                Disziplinen disziplin = Disziplinen.getDisziplinByKuerzel(dbConA, kuerzel, 1, turnierId);
                // If the tournament has no discipline with this code yet, one is created with the
                // next number (current count plus 1). It takes the file's name, or the code if the
                // name is empty, and is read back by code to get its stored number and id.
                if (disziplin == null)
                {
                    int anzahl = Disziplinen.getDisziplinListeByTurnierId(dbConA, turnierId).Rows.Count;
                    string name = wert(row, felder, "ttdisplaydisziplinen.name");
                    disziplin = Disziplinen.getNeueDisziplin(dbConA, name.Equals("") ? kuerzel : name, kuerzel, 1, turnierId);
                    ((DBAttrInt)disziplin.getDisziplinNrAttr()).setValue(anzahl + 1);
                    ((DBAttrInt)disziplin.getMitNoteAttr()).setValue(1);
                    disziplin.syncMitDB(dbConA);
                    disziplin = Disziplinen.getDisziplinByKuerzel(dbConA, kuerzel, 1, turnierId);
                }
                int disziplinNr = ((DBAttrInt)disziplin.getDisziplinNrAttr()).intValue();
                // Sets the character at disziplinNr in that day's flag string to '1', so
                // disziplinNr has to stay below 20. For example, number 3 on day 2 turns tDsz[1]
                // from all zeros into "00010000000000000000".
                tDsz[tag - 1] = tDsz[tag - 1].Substring(0, disziplinNr) + "1" + tDsz[tag - 1].Substring(disziplinNr + 1);

                // Team
                TeilnehmerDisplay teilnehmer = TeilnehmerDisplay.getTeilnehmerByHfHundAndTurnierId(dbConA, hfId, hundId, turnierId);
                // A team is one handler and dog pair. The string key counts it once per run even
                // when it starts in several disciplines or on several days.
                string teamKey = hfId + "/" + hundId;
                if (!teams.ContainsKey(teamKey))
                {
                    teams[teamKey] = 1;
                    if (teilnehmer == null) lTeamsNeu.Text = (++teamsNeu).ToString();
                    else lTeamsUpd.Text = (++teamsUpd).ToString();
                }
                int teamNr;
                if (teilnehmer == null)
                {
                    // A new participant gets the next free team number, at least 1, as both team
                    // number and team id. An existing participant keeps its number, and the result
                    // rows below are keyed by it.
                    teamNr = Math.Max(1, TeilnehmerDisplay.getNextFreeTeamNr(dbConA, turnierId));
                    teilnehmer = TeilnehmerDisplay.getNeuenTeilnehmer(dbConA, startNr, vorname, nachname, hundName, turnierId);
                    ((DBAttrInt)teilnehmer.getTeamNrAttr()).setValue(teamNr);
                    ((DBAttrInt)teilnehmer.getTeamIdAttr()).setValue(teamNr);
                }
                teamNr = ((DBAttrInt)teilnehmer.getTeamNrAttr()).intValue();
                ((DBAttrInt)teilnehmer.getStartNrAttr()).setValue(startNr);
                ((DBAttrInt)teilnehmer.getStartPosAttr()).setValue(startNr);
                ((DBAttrInt)teilnehmer.getHfIdAttr()).setValue(hfId);
                ((DBAttrInt)teilnehmer.getHundeIdAttr()).setValue(hundId);
                ((DBAttrInt)teilnehmer.getKlassenIdAttr()).setValue(klasse.getKlassenIdAttr().intValue());
                ((DBAttrString)teilnehmer.getGruppeAttr()).setValue(klassenNr == 4 ? "Large" : (klassenNr == 3 ? "Medium" : "Small"));
                ((DBAttrInt)teilnehmer.getGemeldetAttr()).setValue(1);
                ((DBAttrInt)teilnehmer.getWartendAttr()).setValue(0);
                // The participant holds day flag strings separated by ';', like the tournament's.
                // The array is grown to reach the row's day, that day's flag is set, and every
                // missing or malformed entry becomes 20 zeros. For example, a stored "" splits
                // into one empty entry; day 3 resizes the array to three, and all three become
                // zero strings with day 3's flag set.
                string[] capTage = ((DBAttrString)teilnehmer.getCapDiszNrAttr()).toString().Split(';');
                if (capTage.Length < tag)
                {
                    Array.Resize(ref capTage, tag);
                }
                string capTag = (capTage[tag - 1] == null || capTage[tag - 1].Length != 20) ? "00000000000000000000" : capTage[tag - 1];
                capTage[tag - 1] = capTag.Substring(0, disziplinNr) + "1" + capTag.Substring(disziplinNr + 1);
                for (int i = 0; i < capTage.Length; i++)
                {
                    if (capTage[i] == null || capTage[i].Length != 20) capTage[i] = "00000000000000000000";
                }
                ((DBAttrString)teilnehmer.getCapDiszNrAttr()).setValue(string.Join(";", capTage));
                teilnehmer.syncMitDB(dbConA);

                // Startzeile (Ergebnis) des Teams in der Disziplin am Tag
                Results result = Results.getNeuesResult(dbConA, klasse.getKlassenIdAttr().intValue(), disziplin.getDisziplinIdAttr().intValue(), teamNr, tag, turnierId);
                if (result == null)
                {
                    result = Results.getResultByTeamIdForDisziplin(dbConA, tag, teamNr, klasse.getKlassenIdAttr().intValue(), disziplin.getDisziplinIdAttr().intValue(), turnierId);
                }
                ((DBAttrInt)result.getClassSortAttr()).setValue(klassenNr);
                ((DBAttrInt)result.getDisziplinSortAttr()).setValue(disziplinNr);
                ((DBAttrInt)result.getStartNrAttr()).setValue(startNr);
                ((DBAttrInt)result.getStartPosAttr()).setValue(startNr);
                ((DBAttrString)result.getHfNameAttr()).setValue(vorname + " " + nachname);
                ((DBAttrString)result.getHundNameAttr()).setValue(hundName);
                ((DBAttrInt)result.getHfIdAttr()).setValue(hfId);
                ((DBAttrInt)result.getHdIdAttr()).setValue(hundId);
                result.syncMitDB(dbConA);
            }
            if (turnier != null)
            {
                // tagCount is the highest day with any flag set, and at least 1. Only that many
                // day strings are saved, so trailing empty days drop off. For example, flags on
                // days 1 and 3 give tagCount 3, with day 2 saved as all zeros.
                int tagCount = 1;
                for (int i = 0; i < tDsz.Length; i++)
                {
                    if (tDsz[i].IndexOf("1") > -1) tagCount = i + 1;
                }
                ((DBAttrString)turnier.getTurDisziplinenAttr()).setValue(string.Join(";", tDsz, 0, tagCount));
                DBAttrStringMitDB[] datumTag = { turnier.getDatumTag1Attr(), turnier.getDatumTag2Attr(), turnier.getDatumTag3Attr(), turnier.getDatumTag4Attr(),
                                                 turnier.getDatumTag5Attr(), turnier.getDatumTag6Attr(), turnier.getDatumTag7Attr() };
                DateTime von;
                // Days get consecutive dates: day i is the start date plus i−1 days, and the end
                // date is the start plus tagCount−1. For example, tagCount 3 fills days 1 to 3 and
                // sets the end to the start plus 2. Nothing is set if the start date is not
                // YYYYMMDD.
                if (DateTime.TryParseExact(turnier.getDatumVonAttr().toString(), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out von))
                {
                    for (int i = 0; i < tagCount; i++)
                    {
                        datumTag[i].setValue(von.AddDays(i).ToString("yyyyMMdd"));
                    }
                    turnier.getDatumBisAttr().setValue(von.AddDays(tagCount - 1).ToString("yyyyMMdd"));
                }
                turnier.syncMitDB(dbCon);
            }
            pgbarGesamt.Value = 0;
            pgbarPart.Value = 0;
            lStepDesc.Text = "Import beendet";
            btnReady.Enabled = true;
        }

        // Wert des Feldes "tabelle.feld" in der Zeile, "" wenn die Datei das Feld nicht hat
        private static string wert(DataRow row, Hashtable felder, string feld)
        {
            // Empty database cells come back as "" through ToString, and every value is trimmed.
            return felder.ContainsKey(feld) ? row[(string)felder[feld]].ToString().Trim() : "";
        }

        /// <summary>
        /// Writes a sheet named Meldeliste with one line per team: start number, handler, dog, a
        /// column for each active day and the class name.
        /// </summary>
        private void btnExpWkEl_Click(object sender, EventArgs e)
        {
            string sqlStmt = null;
            string newpathf;
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.OverwritePrompt = false;
            dlg.CheckFileExists = false;
            if (!ofdlg.FileName.Equals(""))
                dlg.InitialDirectory = ofdlg.FileName.Substring(0, ofdlg.FileName.Length - ofdlg.SafeFileName.Length - 1);
            dlg.Filter = "Alle Dateien (*.*)|*.*|Excel (*.xls)|*.xls|Excel V8.0 (*.xlsx)|*.xslx";
            dlg.FilterIndex = 1;
            VerwaltungDbBib.Turnier exportTurnier = VerwaltungDbBib.Turnier.getTurnierById(dbCon, turnierId);
            // Returns without a dialog if no tournament exists for turnierId.
            if (exportTurnier == null)
            {
                return;
            }
            string tagFlieger = ((DBAttrString)exportTurnier.getTurDisziplinenAttr()).toString();
            string sqlString = "";
            string createColumns = sqlString;
            string insertColumns = sqlString;
            int i = 0;
            int tagCount = 0;
            char[] delimiterChars = new char[] { ';' };
            // Adds a "Tag n" column for each day entry that contains a '1'. n is the day's
            // position, so gaps keep their numbers: flags on days 1 and 3 give "Tag 1" and "Tag
            // 3", and tagCount 2.
            string[] words = tagFlieger.Split(delimiterChars);
            if (words.Length > 0)
            {
                do
                {
                    if (words[i].IndexOf("1") > -1)
                    {
                        createColumns = createColumns + ",[Tag " + (i + 1) + "] char(5)";
                        insertColumns = insertColumns + ",[Tag " + (i + 1) + "]";
                        tagCount++;
                    }
                    i++;
                }
                while (i < words.Length);
            }
            string sqlCreateTable = "[Start-Nr] char(3),[Hf-Name] char(160),[Hund-Name] char(80)" + createColumns + ",[Größe] char(20)";
            string sqlTagValues = "[Start-Nr],[Hf-Name],[Hund-Name]" + insertColumns + ",[Größe]";
            dlg.FileName = "Meldeliste.xls";
            DataTable startTable = AgilityDbBib.Results.getResultList(dbConA, "startnr", 0, 0, 0, 0, turnierId);
            string tableName = "Meldeliste";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = dlg.FileName;
                // OverwritePrompt is off, so the question is asked here. The old file is deleted
                // so that CREATE TABLE starts on a fresh workbook.
                if (File.Exists(fileName))
                {
                    DialogResult result;
                    result = MessageBox.Show("Die Datei " + fileName + " ist bereits vorhanden.\r\n" + "Soll die Datei überschrieben werden?", "Import", MessageBoxButtons.YesNo);
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                    File.Delete(fileName);
                }
                // With the Excel 8.0 properties, Jet treats the workbook as a database. The CREATE
                // TABLE below adds a sheet with the listed columns.
                OleDbConnection connection = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0; " + "data source='" + fileName + " '; " + "Extended Properties=Excel 8.0;");
                try
                {
                    connection.Open();
                    OleDbCommand cmd = new OleDbCommand("CREATE TABLE " + tableName + " (" + sqlCreateTable + ")", connection);
                    cmd.ExecuteNonQuery();
                    sqlStmt = null;
                    sqlString = "";
                    newpathf = sqlString;
                    string lastTeamId = sqlString;
                    DataView tView = new DataView(startTable);
                    DataView tView2 = new DataView(startTable);
                    // Both views share this sort. tView walks all rows, while tView2 is refiltered
                    // to the rows of one team at a time.
                    tView.Sort = "hfname, startnr, disziplinsort, tag";
                    tView2.Sort = "hfname, startnr, disziplinsort, tag";
                    pgbarGesamt.Maximum = tView.Count + 7;
                    pgbarPart.Maximum = tView.Count + 7;
                    foreach (DataRowView drv in tView)
                    {
                        sqlString = "";
                        // Only the text before the first line break of each name is kept.
                        // Apostrophes become ´ so they can't end the quoted SQL literals.
                        string hf = Regex.Replace(drv["hfname"].ToString(), @"(.*?)\r\n.*$", "$1");
                        string hd = Regex.Replace(drv["hundname"].ToString(), @"(.*?)\r\n.*$", "$1");
                        sqlStmt = "";
                        newpathf = drv["teamid"].ToString();
                        // A line is written only when teamid differs from the previous row's, so
                        // each run of rows with the same teamid gives one line.
                        if (!newpathf.Equals(lastTeamId))
                        {
                            sqlStmt = sqlStmt + drv["startnr"];
                            sqlStmt = sqlStmt + ", '" + Regex.Replace(hf, "'", "´") + "'";
                            sqlStmt = sqlStmt + ", '" + Regex.Replace(hd, "'", "´") + "'";
                            tView2.RowFilter = "teamid=" + newpathf;
                            int ptr = 1;
                            int cntflieger = 0;
                            foreach (DataRowView drv2 in tView2)
                            {
                                int disznr = Convert.ToInt16(drv2["disziplinsort"].ToString());
                                Disziplinen disz = Disziplinen.getDisziplinByDisziplinNr(dbConA, disznr, turnierId);
                                string disz_kuerzel = ((DBAttrString)disz.getKuerzelAttr()).toString();
                                // Only disciplines coded A0 to A3 fill day columns. ptr is the
                                // next day number still waiting for a value, and empty cells are
                                // added until it reaches this row's day. For example, A1 on day 2
                                // with tagCount 3 gives '' then 'A1', and the padding below adds a
                                // final '', making '','A1',''.
                                if (disz_kuerzel.Equals("A0") || disz_kuerzel.Equals("A1") || disz_kuerzel.Equals("A2") || disz_kuerzel.Equals("A3"))
                                {
                                    string tag = drv2["tag"].ToString();
                                    while (ptr < Convert.ToInt16(tag))
                                    {
                                        string emptyValue;
                                        emptyValue = (sqlString.Equals("")) ? "''" : ",''";
                                        sqlString = sqlString + emptyValue;
                                        ptr++;
                                        cntflieger++;
                                    }
                                    string kuerzel = "";
                                    if (disz != null)
                                    {
                                        kuerzel = ((DBAttrString)disz.getKuerzelAttr()).toString();
                                    }
                                    string separator = sqlString.Equals("") ? "" : ",";
                                    sqlString = sqlString + separator + "'" + kuerzel + "'";
                                    cntflieger++;
                                    ptr++;
                                }
                                int val = pgbarGesamt.Value;
                                pgbarGesamt.Value = val + 1;
                                int cnt = pgbarPart.Value + 1;
                                pgbarPart.Value = cnt;
                            }
                            // Pads the day values up to tagCount so the VALUES list matches the
                            // column list.
                            while (cntflieger < tagCount)
                            {
                                string baseStmt;
                                if (sqlString.Equals(""))
                                {
                                    baseStmt = "''";
                                }
                                else
                                {
                                    baseStmt = ",''";
                                }
                                sqlString = sqlString + baseStmt;
                                cntflieger++;
                            }
                            Klassen kl;
                            // The class is found by the row's classsort, and quotes in its name
                            // are doubled. If no class is found, the size column is left empty.
                            kl = Klassen.getKlasseByKlassenNr(dbConA, Convert.ToInt16(drv["classsort"].ToString()), 1, turnierId);
                            sqlStmt = sqlStmt + (sqlString.Equals("") ? "" : ", " + sqlString);
                            string base1 = (kl != null) ? ((DBAttrString)kl.getBezeichnungAttr()).toString().Replace("'", "''") + "'" : "'";
                            sqlStmt = sqlStmt + ", '" + base1;
                            try
                            {
                                // If one line fails to insert, a message is shown and the next
                                // team is still written.
                                OleDbCommand mcmd = new OleDbCommand("INSERT INTO " + tableName + " (" + sqlTagValues + ") Values(" + sqlStmt + ")", connection);
                                mcmd.ExecuteNonQuery();
                            }
                            catch (Exception exc)
                            {
                                MessageBox.Show(exc.Message);
                            }
                        }
                        lastTeamId = newpathf;
                    }
                    connection.Close();
                    // The workbook is opened only after the connection has been closed.
                    startExcel(dlg.FileName);
                }
                catch (Exception exc)
                {
                    // Any other failure, such as the sheet not being created, closes the
                    // connection and shows the message.
                    connection.Close();
                    MessageBox.Show(exc.Message);
                }
            }
            pgbarGesamt.Value = 0;
            pgbarPart.Value = 0;
        }

        /// <summary>
        /// Finds the program for .xls files: first the ProgID from the extension key, then that
        /// ProgID's open command. Splitting the command on double quotes puts a quoted program path
        /// at index 1; "\"&lt;exe&gt;\" \"%1\"" gives "", &lt;exe&gt;, " ", "%1", "". The document
        /// is passed to that program in quotes, and if no program is found a message is shown
        /// instead.
        /// </summary>
        private void startExcel(string xlsDoc)
        {
            string progId = "";
            try
            {
                // Registry.GetValue returns null when the key is missing, so ToString throws.
                // Catching that leaves progId empty.
                progId = Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\.xls", "", "").ToString();
            }
            catch (NullReferenceException)
            {
            }
            string command = string.Empty;
            if (!string.IsNullOrEmpty(progId))
            {
                command = Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\" + progId + @"\SHELL\Open\COMMAND", "", " ").ToString();
            }
            if (!string.IsNullOrEmpty(command))
            {
                char[] separator = new char[] { '"' };
                string[] parts = command.Split(separator);
                if (parts.Length > 1 && File.Exists(parts[1].ToString()))
                {
                    Process process = new Process();
                    process.StartInfo.FileName = parts[1].ToString();
                    process.StartInfo.Arguments = "\"" + xlsDoc + "\"";
                    process.StartInfo.UseShellExecute = true;
                    process.Start();
                    return;
                }
            }
            MessageBox.Show("Das Excel-Dokument " + xlsDoc + " konnte nicht gefunden werden!");
        }

        /// <summary>
        /// Builds the progress panel, the count labels and three buttons, and wires the Click,
        /// FormClosing and Shown handlers. Ready starts disabled; Shown enables it.
        /// </summary>
        private void InitializeComponent()
        {
            Size size;
            SizeF ef;
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ImportBSys));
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
            this.btnImpBsys = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnExpExcel = new System.Windows.Forms.Button();
            this.pFortschritt.SuspendLayout();
            base.SuspendLayout();
            this.pFortschritt.Controls.Add(this.lStepDesc);
            this.pFortschritt.Controls.Add(this.lStep);
            this.pFortschritt.Controls.Add(this.label9);
            this.pFortschritt.Controls.Add(this.label8);
            this.pFortschritt.Controls.Add(this.pgbarPart);
            this.pFortschritt.Controls.Add(this.label7);
            this.pFortschritt.Controls.Add(this.pgbarGesamt);
            this.pFortschritt.Font = new System.Drawing.Font("Arial Narrow", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            System.Drawing.Point point = new System.Drawing.Point(12, 0x1f);
            this.pFortschritt.Location = point;
            this.pFortschritt.Name = "pFortschritt";
            size = new System.Drawing.Size(0x139, 0x44);
            this.pFortschritt.Size = size;
            this.pFortschritt.TabIndex = 0x1c;
            System.Drawing.Color transparent = System.Drawing.Color.Transparent;
            this.lStepDesc.BackColor = transparent;
            this.lStepDesc.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(150, 3);
            this.lStepDesc.Location = point;
            this.lStepDesc.Name = "lStepDesc";
            size = new System.Drawing.Size(0x42, 15);
            this.lStepDesc.Size = size;
            this.lStepDesc.TabIndex = 0x16;
            this.lStepDesc.Text = "Abschnitt:";
            System.Drawing.Color color2 = System.Drawing.Color.Transparent;
            this.lStep.BackColor = color2;
            this.lStep.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(0x57, 3);
            this.lStep.Location = point;
            this.lStep.Name = "lStep";
            size = new System.Drawing.Size(0x42, 15);
            this.lStep.Size = size;
            this.lStep.TabIndex = 0x15;
            this.lStep.Text = "Abschnitt:";
            this.label9.AutoSize = true;
            System.Drawing.Color color3 = System.Drawing.Color.Transparent;
            this.label9.BackColor = color3;
            this.label9.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(5, 0x2c);
            this.label9.Location = point;
            this.label9.Name = "label9";
            size = new System.Drawing.Size(0x40, 15);
            this.label9.Size = size;
            this.label9.TabIndex = 20;
            this.label9.Text = "Abschnitt:";
            this.label8.AutoSize = true;
            System.Drawing.Color color4 = System.Drawing.Color.Transparent;
            this.label8.BackColor = color4;
            this.label8.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(4, 0x16);
            this.label8.Location = point;
            this.label8.Name = "label8";
            size = new System.Drawing.Size(0x36, 15);
            this.label8.Size = size;
            this.label8.TabIndex = 0x13;
            this.label8.Text = "Gesamt:";
            point = new System.Drawing.Point(0x4d, 0x2a);
            this.pgbarPart.Location = point;
            this.pgbarPart.Name = "pgbarPart";
            size = new System.Drawing.Size(0xdf, 0x11);
            this.pgbarPart.Size = size;
            this.pgbarPart.TabIndex = 0x12;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(4, 3);
            this.label7.Location = point;
            this.label7.Name = "label7";
            size = new System.Drawing.Size(78, 15);
            this.label7.Size = size;
            this.label7.TabIndex = 0x11;
            this.label7.Text = "Fortschritt ...";
            point = new System.Drawing.Point(0x4d, 20);
            this.pgbarGesamt.Location = point;
            this.pgbarGesamt.Name = "pgbarGesamt";
            size = new System.Drawing.Size(0xdf, 0x11);
            this.pgbarGesamt.Size = size;
            this.pgbarGesamt.Step = 1;
            this.pgbarGesamt.TabIndex = 0x10;
            this.btnReady.Enabled = false;
            this.btnReady.Image = (Image)componentResourceManager.GetObject("btnReady.Image");
            this.btnReady.ImageAlign = ContentAlignment.MiddleLeft;
            point = new System.Drawing.Point(0xdf, 0xac);
            this.btnReady.Location = point;
            this.btnReady.Name = "btnReady";
            size = new System.Drawing.Size(0x66, 0x17);
            this.btnReady.Size = size;
            this.btnReady.TabIndex = 0x19;
            this.btnReady.Text = "Beenden     ";
            this.btnReady.TextAlign = ContentAlignment.MiddleRight;
            this.btnReady.UseVisualStyleBackColor = true;
            this.btnReady.Click += new EventHandler(this.btnReady_Click);
            this.label1.AutoSize = true;
            System.Drawing.Color color5 = System.Drawing.Color.Transparent;
            this.label1.BackColor = color5;
            this.label1.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(0x62, 0x68);
            this.label1.Location = point;
            this.label1.Name = "label1";
            size = new System.Drawing.Size(0x15, 15);
            this.label1.Size = size;
            this.label1.TabIndex = 0x1d;
            this.label1.Text = "HF";
            this.label2.AutoSize = true;
            System.Drawing.Color color6 = System.Drawing.Color.Transparent;
            this.label2.BackColor = color6;
            this.label2.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(0xa5, 0x68);
            this.label2.Location = point;
            this.label2.Name = "label2";
            size = new System.Drawing.Size(0x2b, 15);
            this.label2.Size = size;
            this.label2.TabIndex = 30;
            this.label2.Text = "Hunde";
            this.label3.AutoSize = true;
            System.Drawing.Color color7 = System.Drawing.Color.Transparent;
            this.label3.BackColor = color7;
            this.label3.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(0x17, 0x77);
            this.label3.Location = point;
            this.label3.Name = "label3";
            size = new System.Drawing.Size(0x20, 15);
            this.label3.Size = size;
            this.label3.TabIndex = 0x1f;
            this.label3.Text = "Neu:";
            this.label4.AutoSize = true;
            System.Drawing.Color color8 = System.Drawing.Color.Transparent;
            this.label4.BackColor = color8;
            this.label4.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(0x17, 0x89);
            this.label4.Location = point;
            this.label4.Name = "label4";
            size = new System.Drawing.Size(50, 15);
            this.label4.Size = size;
            this.label4.TabIndex = 0x20;
            this.label4.Text = "Update:";
            System.Drawing.Color color9 = System.Drawing.Color.Transparent;
            this.lHfNeu.BackColor = color9;
            this.lHfNeu.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(0x55, 0x77);
            this.lHfNeu.Location = point;
            this.lHfNeu.Name = "lHfNeu";
            size = new System.Drawing.Size(0x22, 15);
            this.lHfNeu.Size = size;
            this.lHfNeu.TabIndex = 0x21;
            this.lHfNeu.Text = "0";
            this.lHfNeu.TextAlign = ContentAlignment.TopRight;
            System.Drawing.Color color10 = System.Drawing.Color.Transparent;
            this.lHdNeu.BackColor = color10;
            this.lHdNeu.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(0xa8, 0x77);
            this.lHdNeu.Location = point;
            this.lHdNeu.Name = "lHdNeu";
            size = new System.Drawing.Size(0x22, 15);
            this.lHdNeu.Size = size;
            this.lHdNeu.TabIndex = 0x22;
            this.lHdNeu.Text = "0";
            this.lHdNeu.TextAlign = ContentAlignment.TopRight;
            System.Drawing.Color color11 = System.Drawing.Color.Transparent;
            this.lHdUpd.BackColor = color11;
            this.lHdUpd.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lHdUpd.ImageAlign = ContentAlignment.MiddleRight;
            point = new System.Drawing.Point(0xa8, 0x89);
            this.lHdUpd.Location = point;
            this.lHdUpd.Name = "lHdUpd";
            size = new System.Drawing.Size(0x22, 15);
            this.lHdUpd.Size = size;
            this.lHdUpd.TabIndex = 0x24;
            this.lHdUpd.Text = "0";
            this.lHdUpd.TextAlign = ContentAlignment.TopRight;
            System.Drawing.Color color12 = System.Drawing.Color.Transparent;
            this.lHfUpd.BackColor = color12;
            this.lHfUpd.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(0x55, 0x89);
            this.lHfUpd.Location = point;
            this.lHfUpd.Name = "lHfUpd";
            size = new System.Drawing.Size(0x22, 15);
            this.lHfUpd.Size = size;
            this.lHfUpd.TabIndex = 0x23;
            this.lHfUpd.Text = "0";
            this.lHfUpd.TextAlign = ContentAlignment.TopRight;
            System.Drawing.Color color13 = System.Drawing.Color.Transparent;
            this.lTitle.BackColor = color13;
            this.lTitle.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(0x10, 9);
            this.lTitle.Location = point;
            this.lTitle.Name = "lTitle";
            size = new System.Drawing.Size(0x134, 15);
            this.lTitle.Size = size;
            this.lTitle.TabIndex = 0x25;
            System.Drawing.Color color14 = System.Drawing.Color.Transparent;
            this.lTeamsUpd.BackColor = color14;
            this.lTeamsUpd.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(259, 0x89);
            this.lTeamsUpd.Location = point;
            this.lTeamsUpd.Name = "lTeamsUpd";
            size = new System.Drawing.Size(0x22, 15);
            this.lTeamsUpd.Size = size;
            this.lTeamsUpd.TabIndex = 40;
            this.lTeamsUpd.Text = "0";
            this.lTeamsUpd.TextAlign = ContentAlignment.TopRight;
            System.Drawing.Color color15 = System.Drawing.Color.Transparent;
            this.lTeamsNeu.BackColor = color15;
            this.lTeamsNeu.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(259, 0x77);
            this.lTeamsNeu.Location = point;
            this.lTeamsNeu.Name = "lTeamsNeu";
            size = new System.Drawing.Size(0x22, 15);
            this.lTeamsNeu.Size = size;
            this.lTeamsNeu.TabIndex = 0x27;
            this.lTeamsNeu.Text = "0";
            this.lTeamsNeu.TextAlign = ContentAlignment.TopRight;
            this.label10.AutoSize = true;
            System.Drawing.Color color16 = System.Drawing.Color.Transparent;
            this.label10.BackColor = color16;
            this.label10.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            point = new System.Drawing.Point(253, 0x68);
            this.label10.Location = point;
            this.label10.Name = "label10";
            size = new System.Drawing.Size(0x2d, 15);
            this.label10.Size = size;
            this.label10.TabIndex = 0x26;
            this.label10.Text = "Teams";
            this.btnImpBsys.Image = (Image)componentResourceManager.GetObject("btnImpBsys.Image");
            this.btnImpBsys.ImageAlign = ContentAlignment.MiddleLeft;
            point = new System.Drawing.Point(8, 0xac);
            this.btnImpBsys.Location = point;
            this.btnImpBsys.Name = "btnImpBsys";
            size = new System.Drawing.Size(0x66, 0x17);
            this.btnImpBsys.Size = size;
            this.btnImpBsys.TabIndex = 0x29;
            this.btnImpBsys.Text = "Import starten";
            this.btnImpBsys.TextAlign = ContentAlignment.MiddleRight;
            this.btnImpBsys.UseVisualStyleBackColor = true;
            this.btnImpBsys.Click += new EventHandler(this.btnImpBsys_Click);
            this.btnExpExcel.Image = (Image)componentResourceManager.GetObject("btnExpExcel.Image");
            this.btnExpExcel.ImageAlign = ContentAlignment.MiddleLeft;
            point = new System.Drawing.Point(0x73, 0xac);
            this.btnExpExcel.Location = point;
            this.btnExpExcel.Name = "btnExpExcel";
            size = new System.Drawing.Size(0x66, 0x17);
            this.btnExpExcel.Size = size;
            this.btnExpExcel.TabIndex = 0x2a;
            this.btnExpExcel.Text = "Excel Export ";
            this.btnExpExcel.TextAlign = ContentAlignment.MiddleRight;
            this.btnExpExcel.UseVisualStyleBackColor = true;
            this.btnExpExcel.Click += new EventHandler(this.btnExpWkEl_Click);
            ef = new SizeF(6f, 13f);
            base.AutoScaleDimensions = ef;
            base.AutoScaleMode = AutoScaleMode.Font;
            size = new System.Drawing.Size(0x150, 0xc9);
            base.ClientSize = size;
            base.Controls.Add(this.btnExpExcel);
            base.Controls.Add(this.btnImpBsys);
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
            base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            base.Name = "ImportBSys";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ImportBSys";
            base.FormClosing += new FormClosingEventHandler(this.ImportBSys_FormClosing);
            base.Shown += new EventHandler(this.ImportBSys_Shown);
            this.pFortschritt.ResumeLayout(false);
            this.pFortschritt.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// When disposing is true, lhh releases the components and base disposal still runs in
        /// finally if lhh throws. Otherwise only base disposal runs, with false.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    this.lhh();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
}
