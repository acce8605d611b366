/*
 * Switches the main window between the office, installation and active competition tabs and
 * prepares each one. It loads the tournament's result list into DataViews, sets up the ranking
 * column titles and widths, and resizes the window and navigation panel. In installation mode it
 * builds the office start list first if needed, then opens a FormWettkampf window bound to the
 * same DataView as the office grid. In office mode it fills the discipline, class and day choices,
 * restores the last selection and sync targets from the stored settings, and rebuilds the office
 * grid when it shows another tournament. dgvRanking_Resize then splits the leftover grid width
 * between the handler and dog columns, so colWidth and headerTitles must be set before it runs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using DBFramework;
using VerwaltungDbBib;
using AgilityDbBib;
using System.IO;
using Microsoft.Win32;

namespace CydeFen 
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Also called directly by the refresh button; with that sender and the active tab
        /// selected, only the shared loading below and the hiding of the rang column run, because
        /// neither inner branch matches.
        /// </summary>
        private void tabControlWk_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlWk.SelectedTab.Equals(tabWkAnlage) || tabControlWk.SelectedTab.Equals(tabWkBuero) || sender.Equals(this.btnWkRefresh))
            {
                // Navigation panel shown 161 pixels wide, and the main panel starts at 172 so an
                // 11 pixel gap stays between them.
                panelNavigation.Width = 161;
                panelMainWettkampf.Location = new Point(172, panelMainWettkampf.Location.Y);
                Size minSize = this.MinimumSize;
                minSize.Width = 1200;
                this.Width = 1200;

                // laden
                var tmpDB = AgilityDbBib.Results.getResultList(dbConA, "disziplinsort ASC, classsort ASC, startpos ASC", 0, 0, 0, 0, Form1.turnierId);

                // colWidth and headerTitles are parallel arrays of 12 entries matched by index.
                // The 275 and 230 for handler and dog are only starting values, since
                // dgvRanking_Resize overwrites them.
                colWidth = new int[] { 50, 50, 275, 230, 70, 40, 40, 50, 60, 50, 0, 70 };
                headerTitles = new string[] { "Rang", "St.-Nr.", "Hundeführer/in", "Hund", "Laufzeit", "Vw", "Pf", "Zeitf.", "Gesamt", "m/sec Hund", "Dis", "Ges/Note" };
                // headerNames holds the loaded table's column names in column order, so its length
                // follows the query, not the 12 titles.
                headerNames = new string[tmpDB.Columns.Count];
                int a = 0;
                foreach (DataColumn tmpDC in tmpDB.Columns)
                {
                    headerNames[a] = tmpDC.ColumnName;
                    a++;
                }

                dvResults = new DataView(tmpDB);
                // dvLive is created only once, so it keeps the first loaded table across later
                // refreshes, while dvResults is rebuilt on every call.
                if (dvLive == null) dvLive = new DataView(tmpDB);

                if (tabControlWk.SelectedTab.Equals(tabWkAnlage))
                {

                    // Setting SelectedTab raises this handler again, so the office branch runs
                    // first and fills bsBuero. The switch to the active tab that follows runs the
                    // active-tab branch, which collapses the navigation and sets the width to
                    // 1000.
                    if (bsBuero.DataSource == null || cbBueroDisziplin.Items.Count == 0)
                        tabControlWk.SelectedTab = tabWkBuero; // die Starterliste wie im Büro aufbauen, die das Anlage-Fenster übernimmt
                    tabControlWk.SelectedTab = tabWkAktiv;

                    // An existing competition window is reused unless the ranking grid has no data
                    // source.
                    if (fWk == null || dgvRanking.DataSource == null)
                        fWk = new FormWettkampf(false);

                    // These static values are copied on every pass, so a changed tournament or
                    // path reaches the competition window on each reopen.
                    FormWettkampf.DBPath = DBPath;
                    FormWettkampf.ReportPath = ReportPath;
                    FormWettkampf.BackupPath = BackupPath;
                    FormWettkampf.ExportPath = ExportPath;
                    FormWettkampf.turnierId = turnierId;
                    FormWettkampf.version = version;
                    FormWettkampf.mixedDsz = cbBueroAllParcours.Checked;

                    // A new BindingSource is made each time, but it wraps the same DataView object
                    // as the office grid, so filter and row changes on one side show on the other.
                    fWk.bs = new BindingSource();
                    string bueroFilter = ((DataView)bsBuero.DataSource).RowFilter;
                    fWk.bs.DataSource = (DataView)bsBuero.DataSource;
                    ((DataView)bsBuero.DataSource).RowFilter = bueroFilter; // Mono: die BindingSource setzt den Filter der DataView zurück
                    fWk.dvResult = (DataView)bsBuero.DataSource;
                    fWk.dvRanking = dvLive;
                    fWk.navBarWkListe.BindingSource = fWk.bs;
                    fWk.dgvTeilnehmer.DataSource = fWk.bs;
                    // Zeilenumbruch auf Spalten anwenden
                    fWk.dgvTeilnehmer.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    fWk.Show();

                    try
                    {
                        // Sync mit Zentral-DB -> ZDBPath
                        RegistryKey ecoKo = Registry.Users.OpenSubKey(".DEFAULT\\Software\\TT-Agility", true);
                        // If the registry key is missing, zdbPath keeps whatever value it had
                        // before; if the key exists but has no value, "C:\" is used.
                        if (ecoKo != null)
                        {
                            zdbPath = (ecoKo.GetValue("Center-DB-Path") == null) ? "C:\\" : ecoKo.GetValue("Center-DB-Path").ToString();
                        }

                        // The resync buttons appear only when the central folder holds
                        // tt-display-agility.db.
                        fWk.btnResyncZDB.Visible = (fWk != null && !zdbPath.Equals("") && System.IO.File.Exists(zdbPath + "/tt-display-agility.db")) ? true : false;
                        btnSyncZDB.Visible = (fWk != null && !zdbPath.Equals("") && System.IO.File.Exists(zdbPath + "/tt-display-agility.db")) ? true : false;

                    }
                    catch (Exception)
                    {
                        // Any exception while opening the key or checking the path, for example a
                        // denied write access to the key, disables the sync button instead of
                        // ending the tab switch.
                        this.btnSyncZDB.Enabled = false;
                    }

                    // Recomputes the handler and dog widths now that the ranking data may have
                    // changed.
                    dgvRanking_Resize(dgvRanking, null);
                    timer.Enabled = (fWk != null) ? true : false;
                }
                else if (tabControlWk.SelectedTab.Equals(tabWkBuero))
                {
                    // Without a competition window or ranking data, the program falls back to
                    // office mode and updates both menu checks to match.
                    if (fWk == null || dgvRanking.DataSource == null)
                    {
                        this.tsMIanlage.Checked = false;
                        this.tsMIbuero.Checked = true;
                        Form1.istAnlage = false;
                    }

                    this.tabWkBuero.Enabled = (!Form1.istAnlage) ? true : false;

                    // The discipline and class lists are filled only while the discipline list is
                    // empty; each discipline also goes into the reverse list, and the class
                    // "Gesamt" is left out.
                    if (cbBueroDisziplin.Items.Count == 0)
                    {
                        DataTable tmpSL = AgilityDbBib.Disziplinen.getDisziplinListeByTurnierId(dbConA, turnierId);
                        DataTable klasseList = AgilityDbBib.Klassen.getKlassenListeByTurnierId(dbConA, turnierId);
                        cbBueroDisziplin.Items.Clear();
                        cbBueroKlasse.Items.Clear();
                        cbBueroDszReverse.Items.Clear();
                        foreach (DataRow tmpDC in tmpSL.Rows)
                        {
                            cbBueroDisziplin.Items.Add(tmpDC["name"].ToString());
                            cbBueroDszReverse.Items.Add(tmpDC["name"].ToString());
                        }

                        foreach (DataRow tmpDC in klasseList.Rows)
                        {
                            if (!tmpDC["name"].ToString().Equals("Gesamt"))
                                cbBueroKlasse.Items.Add(tmpDC["name"].ToString());
                        }
                        bueroTurnierId = turnierId;
                    }

                    // Turnier der Anlage holen
                    VerwaltungDbBib.Turnier turnier = VerwaltungDbBib.Turnier.getTurnierById(dbCon, Form1.turnierId);
                    // The day list runs from 1 to SchutzTage, so 3 gives "1", "2", "3", and 0
                    // leaves it empty.
                    int SchutzTage = ((DBAttrInt)turnier.getSchutzTageAttr()).intValue();
                    cbBueroTag.Items.Clear();
                    for (int t = 0; t < SchutzTage; t++)
                        cbBueroTag.Items.Add((t + 1).ToString());

                    // Anlagewettkampf-Tage im Büro
                    DataTable tmpTL = VerwaltungDbBib.Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(dbCon, ((DBAttrInt)turnier.getVeranstalterIdAttr()).intValue(), 1);
                    cbAwTag.Items.Clear();
                    foreach (DataRow row in tmpTL.Rows)
                    {
                        // Only the row for the current tournament is used; the loop stops after
                        // it.
                        if (Convert.ToInt32(row["turnierid"].ToString()) == turnierId)
                        {
                            // Turns a yyyyMMdd value into dd.MM.yyyy; values in another shape pass
                            // through unchanged.
                            string anlDatum = Regex.Replace(row["datum_von"].ToString(), @"(\d{4})(\d{2})(\d{2})", "$3.$2.$1");

                            // Day columns datumtag1 to datumtag7 are read; an empty day 1 falls
                            // back to datum_von, other empty days are skipped, and each entry
                            // reads as the day number, three spaces, then the date.
                            for (int t = 1; t < 8; t++)
                            {
                                string sTag = Regex.Replace(row["datumtag" + t.ToString()].ToString(), @"(\d{4})(\d{2})(\d{2})", "$3.$2.$1");
                                if (t == 1 && sTag.Equals(""))
                                    sTag = anlDatum;
                                if (!sTag.Equals(""))
                                {
                                    cbAwTag.Items.Add(t.ToString() + @"   " + sTag);
                                }
                            }

                            if (cbAwTag.Items.Count > 0)
                                cbAwTag.SelectedIndex = 0;

                            break;
                        }
                    }

                    int turnierIdEinAnderem = turnierId;
                    // The tournament shown in the office grid is found from its first row's
                    // resultid, so the grid is rebuilt below when it belongs to a different
                    // tournament.
                    if (dgvBuero.RowCount > 0)
                    {
                        int resid = Convert.ToInt32(dgvBuero.Rows[0].Cells["resultid"].Value.ToString());
                        turnierIdEinAnderem = ((DBAttrInt)AgilityDbBib.Results.getResultById(dbConA, resid).getTurnierIdAttr()).intValue();
                    }

                    // Start-Werte setzen
                    if (cbBueroDisziplin.Text.Equals("") && cbBueroDisziplin.Items.Count > 0)
                        cbBueroDisziplin.SelectedIndex = 0;

                    if (cbBueroKlasse.Text.Equals("") && cbBueroKlasse.Items.Count > 0)
                        cbBueroKlasse.SelectedIndex = 0;

                    if (cbBueroTag.Text.Equals("") && cbBueroTag.Items.Count > 0)
                        cbBueroTag.SelectedIndex = 0;

                    if (cbAwTag.Text.Equals("") && cbAwTag.Items.Count > 0)
                        cbAwTag.SelectedIndex = 0;

                    // Also rebuilt when the grid has no data source or no rows.
                    if (dgvBuero.DataSource == null || Form1.turnierId != turnierIdEinAnderem || dgvBuero.RowCount == 0)
                        this.initDgvBuero();


                    AgilityDbBib.Settings settings = AgilityDbBib.Settings.getSettings(dbConA);
                    if (settings != null)
                    {
                        // Sync
                        lBueroSync1.Text = ((DBAttrString)settings.getRemoteDB1Attr()).toString().Equals("") ? "ungesetzt ...klick mich" : ((DBAttrString)settings.getRemoteDB1Attr()).toString();
                        lBueroSync2.Text = ((DBAttrString)settings.getRemoteDB2Attr()).toString().Equals("") ? "ungesetzt ...klick mich" : ((DBAttrString)settings.getRemoteDB2Attr()).toString();
                        lBueroSync3.Text = ((DBAttrString)settings.getRemoteDB3Attr()).toString().Equals("") ? "ungesetzt ...klick mich" : ((DBAttrString)settings.getRemoteDB3Attr()).toString();

                        cbBueroSync1.Checked = (((DBAttrInt)settings.getSelRemoteDB1Attr()).intValue() != 0) ? true : false;
                        cbBueroSync2.Checked = (((DBAttrInt)settings.getSelRemoteDB2Attr()).intValue() != 0) ? true : false;
                        cbBueroSync3.Checked = (((DBAttrInt)settings.getSelRemoteDB3Attr()).intValue() != 0) ? true : false;

                        // Green means tt-display-agility.db exists in that remote folder.
                        lBueroSync1.ForeColor = System.IO.File.Exists(lBueroSync1.Text + "/tt-display-agility.db") ? Color.Green : Color.Red;
                        lBueroSync2.ForeColor = System.IO.File.Exists(lBueroSync2.Text + "/tt-display-agility.db") ? Color.Green : Color.Red;
                        lBueroSync3.ForeColor = System.IO.File.Exists(lBueroSync3.Text + "/tt-display-agility.db") ? Color.Green : Color.Red;

                        cbBueroTag.SelectedItem = ((DBAttrInt)settings.getDurchgangAttr()).toString();

                        cbAwTag.SelectedItem = ((DBAttrInt)settings.getDurchgangAttr()).toString();
                        cbBueroDisziplin.SelectedItem = ((DBAttrString)settings.getDisziplinAttr()).toString();
                        cbBueroKlasse.SelectedItem = ((DBAttrString)settings.getGruppeAttr()).toString();

                        // Positionierung
                        int startNo = ((DBAttrInt)settings.getStartNoAttr()).intValue();
                        // The cursor goes to column 6 of row startNo - 1: with 20 rows and startNo
                        // 5 it lands on row index 4, a startNo of 0 or less lands on row 0, and a
                        // startNo above the row count leaves the cursor unchanged.
                        if (dgvBuero.RowCount > 0 && dgvBuero.RowCount >= startNo)
                            dgvBuero.CurrentCell = dgvBuero[6, (dgvBuero.RowCount >= startNo && startNo > 0) ? startNo - 1 : 0];

                    }
                    dgvRanking_Resize(dgvRanking, null);
                    timer.Enabled = true;

                }

                // The rang column of the office grid is hidden on every path through this branch.
                dgvBuero.Columns["rang"].Visible = false;
            }
            else if (tabControlWk.SelectedTab.Equals(tabWkAktiv))
            {
                // The active tab has no navigation, so the main panel moves to the left edge.
                panelNavigation.Width = 0;
                panelMainWettkampf.Location = new Point(0, panelMainWettkampf.Location.Y);

                Size tmpSize = this.MinimumSize;
                tmpSize.Width = 1000;

                this.Width = 1000;

            }

        }

        /// <summary>
        /// Only the colWidth entries for handler and dog change here. It does nothing while the
        /// ranking grid has no rows.
        /// </summary>
        private void dgvRanking_Resize(object sender, EventArgs e)
        {

            if (dgvRanking.Rows.Count > 0)
            {
                float w = dgvRanking.Width - 5;
                int scroll = 0;
                // Uses the first row's height for all rows; when they overflow the visible area
                // below the header, 15 pixels are kept for the scrollbar.
                if (dgvRanking.Rows[0].Height * dgvRanking.Rows.Count > dgvRanking.Height - dgvRanking.ColumnHeadersHeight)
                    scroll = 15;

                float scrollbreite = scroll;

                // Every fixed column width is taken off the width, including the 0 of the hidden
                // column.
                for (int n = 0; n < headerTitles.Length; n++)
                    if (!headerTitles[n].StartsWith("Hundeführer") && !headerTitles[n].Equals("Hund"))
                        w -= colWidth[n];

                w -= scrollbreite;

                // The remaining width is split 55 to 45. Example: grid width 1200 gives 1195,
                // minus 480 of fixed columns gives 715; with a scrollbar that is 700, so handler
                // gets 385 and dog 315, and without a scrollbar the split is 393 and 321 after
                // truncation.
                double m = w / 100d;
                int hfW = (int)(m * 55);
                int hW = (int)(m * 45);

                int i = 0;
                foreach (string hTitle in headerTitles)
                {
                    if (hTitle.StartsWith("Hundeführer")) // weil ggf. "/Hundeführerin" und "/Hundeführerinnen" da ist
                    {
                        colWidth[i] = hfW;
                    }
                    if (hTitle.Equals("Hund"))
                    {
                        colWidth[i] = hW;
                    }
                    i++;

                }



            }
        }
    }
}
