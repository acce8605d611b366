/*
 * Loads the office grid and the live ranking grid for the discipline, class and day chosen in the
 * combo boxes, and creates a course parameter record when the chosen combination has none. Work is
 * done on in-memory copies of the two databases, which are filled from dbCon and dbConA by a
 * backup call, changed, and then backed up the other way. initDgvBuero does the first round trip,
 * binds two views of one result table to the grids, and may then call erzeugeNeuenParcoursEintrag,
 * which makes fresh copies of its own before writing back. The static stdBuf, maxBuf and laengeBuf
 * values carry course times and length from a loaded course into the next created one.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Microsoft.Win32;

using AgilityDbBib;
using VerwaltungDbBib;
using DBFramework;

namespace CydeFen
{
    public partial class Form1 : Form
	{

        // **********************************************************
        // für Buero
        // **********************************************************

        /// <summary>
        /// initialisiere DGV Buero, entsprechend der Vorgaben im Parcoursparameter
        /// 
        /// </summary>
        private void initDgvBuero()
        {

            // Memory Datebanken benutzen

            this.dbConF = new DBConnect(":memory:");
            // Both connections are replaced by empty in-memory databases, so any earlier in-memory
            // state is dropped and the copies below start from the current file contents.
            this.dbConAF = new DBConnect(":memory:");

            String buf;
            Results res;

            // Copies the main schema of the source connection into the fresh in-memory one; all
            // later reads and writes in this method use the copies until the backups in the other
            // direction further down.
            DBConnect.BackupDatabase(this.dbCon, this.dbConF, "main", "main", -1, null, 0);
            DBConnect.BackupDatabase(this.dbConA, this.dbConAF, "main", "main", -1, null, 0);

            bool updateOk = false;

            // Empty sort and zero filter arguments request the unfiltered result list of the
            // tournament, which is narrowed later by the DataView row filters.
            DataTable dt = Results.getResultList(this.dbConAF, "", 0, 0, 0, 0, turnierId);

            // The day number comes straight from the combo box text, so the text must be numeric
            // for the conversion to succeed.
            int tag = Convert.ToInt16(this.cbBueroTag.Text);

            // Widths are indexed by the column position in the result table, not by name; a width
            // of 0 hides that column in the office grid, for example index 0 ("Rang") stays
            // hidden.
            int[] colWidthBuero = { 0, 55, 225, 187, 65, 44, 44, 0, 0, 0, 40 };
            dgvBueroColWidth = colWidthBuero;

            string[] headerTitlesBuero = { "Rang", "St.-Nr.", "Hundeführer/in", "Hund", "Laufzeit", "Vw", "Pf",
                "Zeitfehler", "Gesamt", "m/sec", "Dis"};
            dgvBueroHeaderTitles = headerTitlesBuero;

            string[] colNamen;
            // Felder im Result holen und in <colNamen> übertragen
            colNamen = new string[dt.Columns.Count];
            // The collected column names are only gathered here; the formatting loop further down
            // reads names directly from dt.Columns.
            int j = 0;
            foreach (DataColumn dc in dt.Columns)
            {
                colNamen[j] = dc.ColumnName;
                ++j;
            }

            Hundefuehrer hundefuehrer;
            Hund hundDB;
            int hfId;
            TeilnehmerDisplay tln;
            int hundId;

            updateOk = false;
            // Rows without a handler name get display text built from the team's handler and dog
            // records; rows that already have a name are left unchanged.
            foreach (DataRow rez in dt.Rows)
            {
                if (rez["hfname"].ToString().Equals(""))
                {
                    tln = TeilnehmerDisplay.getTeilnehmerByTeamId(this.dbConAF,
                            Convert.ToInt32(rez["teamid"].ToString()), Form1.turnierId);

                    // When the team lookup fails, id 0 is passed to the handler and dog lookups,
                    // and the row is only updated if those still return a record.
                    if (tln != null)
                        hfId = ((DBAttrInt)tln.getHfIdAttr()).intValue();
                    else
                        hfId = 0;
                    hundefuehrer = Hundefuehrer.getHundefuehrerById(this.dbConF, hfId); 

                    if (tln != null)
                        hundId = ((DBAttrInt)tln.getHundeIdAttr()).intValue();
                    else
                        hundId = 0;
                    hundDB = Hund.getHundById(this.dbConF, hundId);

                    res = Results.getResultById(this.dbConAF, Convert.ToInt32(rez["resultid"].ToString()));

                    // The handler text becomes "Nachname Vorname", a line break, then the club
                    // with all apostrophes removed; the dog text is "Name", a line break, "Rasse",
                    // set only when the dog was found.
                    if (hundefuehrer != null && res != null)
                    {
                        ((DBAttrString)res.getHfNameAttr()).setValue(
                             ((DBAttrString)hundefuehrer.getNachnameAttr()).toString() + " " +
                             ((DBAttrString)hundefuehrer.getVornameAttr()).toString() + "\r\n" +
                                 Regex.Replace(((DBAttrString)hundefuehrer.getVereinAttr()).toString(), "'", ""));
                        if (hundDB != null)
                        {
                            ((DBAttrString)res.getHundNameAttr()).setValue(
                                ((DBAttrString)hundDB.getNameAttr()).toString() + "\r\n" +
                                    ((DBAttrString)hundDB.getRasseAttr()).toString());
                        }
                        // Writes the changed result into the in-memory copy; updateOk then forces
                        // dt to be read again so the grids show the new names.
                        res.syncMitDB(this.dbConAF);
                        updateOk = true;
                    }
                }
            }
            // The list is read again only when at least one row was written, so an unchanged table
            // is reused as is.
            if (updateOk)
            {
                // Rohdaten lesen
                dt = Results.getResultList(this.dbConAF, "", 0, 0, 0, 0, turnierId);
            }

            // Datenbanken synchronisieren
            DBConnect.BackupDatabase(this.dbConF, this.dbCon, "main", "main", -1, null, 0);
            // Writes the in-memory copies, including the filled-in names, back to the file
            // connections before the grids are bound.
            DBConnect.BackupDatabase(this.dbConAF, this.dbConA, "main", "main", -1, null, 0);

            // Editieren der Werte
            dgvBuero.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            cbBueroLr.Items.Clear();
            Turnier turnier = Turnier.getTurnierById(this.dbConF, turnierId);

            char[] delimiterChars = { ';' };
            // The judge ids are stored as one ';'-separated string; for example "3;7;" splits into
            // "3", "7" and "", and the empty entry is skipped in the loop.
            string[] richterids = ((DBAttrString)turnier.getLrIdsAttr()).toString().Split(delimiterChars);

            // Richterfelder
            if ((richterids.Length > 0) && !richterids[0].Equals(""))
            {
                for (int i = 0; i < richterids.Length; ++i)
                {
                    string id = richterids[i];
                    if (!id.Equals(""))
                    {
                        int richterId = System.Convert.ToInt32(id);
                        Richter richter = Richter.getRichterById(this.dbConF, richterId);
                        cbBueroLr.Items.Add(((DBAttrString)richter.getNachnameAttr()).toString() + " " +
                                    ((DBAttrString)richter.getVornameAttr()).toString());
                    }
                }
            }
            else
            {
                string s1 = "";
                // Empty name filters with the value 1 passed here fill the combo box with each row
                // this query returns, shown as "nachname vorname".
                DataTable dtRi = Richter.getAllRichterByName(this.dbConF, 1, s1, s1);
                foreach (DataRow richterDR in dtRi.Rows)
                {
                    cbBueroLr.Items.Add(richterDR["nachname"].ToString() + " " +
                                richterDR["vorname"].ToString());
                }
            }

            // The saved settings restore the last used discipline and class; without settings both
            // selections are set to an empty string.
            Settings settings = Settings.getSettings(this.dbConAF);
 
            // Selektion Disziplinen für Datengrid
            if (settings != null)
                buf = ((DBAttrString)settings.getDisziplinAttr()).toString();
            else
                buf = "";
            cbBueroDisziplin.SelectedItem = buf;
            // Selektionszeile positionieren auf die zuletzt benutzte
            if (settings != null)
                buf = ((DBAttrString)settings.getGruppeAttr()).toString();
            else
                buf = "";
            cbBueroKlasse.SelectedItem = buf;

            // Discipline and class are looked up by the combo box text after the selection above;
            // either may be null, which switches the filters and course handling below to their
            // fallback paths.
            Disziplinen sp_disz = Disziplinen.getDisziplinByName(this.dbConAF, this.cbBueroDisziplin.Text, 1, Form1.turnierId);
            Klassen sp_klasse = Klassen.getKlasseByName(this.dbConAF, this.cbBueroKlasse.Text, 1, Form1.turnierId);

            // Both views wrap the same DataTable, so the disqualification edits in the loop below
            // show up in the office grid and in the ranking grid alike.
            DataView dv = new DataView(dt);
            this.bsBuero = new BindingSource();
            this.bsBuero.DataSource = dv;

            this.dvLive = new DataView(dt);
            foreach (DataRowView drv in dv)
            {
                bool bdisq;
                // Normalises the flag to "X" or an empty string; a stored "1" becomes "X", and any
                // other value counts as not disqualified.
                if (drv["disq"].ToString().Equals("X") || drv["disq"].ToString().Equals("1"))
                {
                    bdisq = true;
                    drv["disq"] = "X";
                }
                else
                {
                    bdisq = false;
                    drv["disq"] = "";
                }
                if (bdisq)
                {
                    // A disqualified run keeps no time, fault or refusal values, so these three
                    // fields are set to zero in the shared table.
                    drv["laufzeit"] = 0.0;
                    drv["fehler"] = 0;
                    drv["verweigerung"] = 0;

                }
            }

            // With a known discipline and class both views are limited to that combination;
            // otherwise only the start number bound and the day are applied.
            if (sp_disz != null && sp_klasse != null)
            {
                dv.RowFilter = "disziplinsort=" + ((DBAttrInt)sp_disz.getDisziplinNrAttr()).toString()
                        + " AND classsort=" + ((DBAttrInt)sp_klasse.getKlassenNrAttr()).toString()
                        + " AND startnr < 1000 AND tag=" + tag.ToString();
                // The ranking view also requires gestartet=1, so entries that have not run do not
                // appear in the ranking.
                dvLive.RowFilter = "gestartet=1 AND disziplinsort=" + ((DBAttrInt)sp_disz.getDisziplinNrAttr()).toString()
                        + " AND classsort=" + ((DBAttrInt)sp_klasse.getKlassenNrAttr()).toString()
                        + " AND startnr < 1000 AND tag=" + tag.ToString();
            }
            else
            {
                dv.RowFilter = "startnr < 1000 AND tag=" + tag.ToString();
                dvLive.RowFilter = "gestartet=1 AND startnr < 1000 AND tag=" + tag.ToString();
            }
            // Sorting by disq first puts the empty flag before "X", so disqualified runs end up at
            // the bottom; total, run time and start number then break ties in that order.
            dvLive.Sort = "disq, gesamt, laufzeit, startnr";
            // The office grid keeps start order instead of ranking order.
            dv.Sort = "startpos";

            // The navigator and the office grid share one BindingSource, so moving in the
            // navigator moves the grid's current row.
            this.navBuero.BindingSource = this.bsBuero;

            this.dgvBuero.DataSource = this.bsBuero;

            this.dgvRanking.DataSource = this.dvLive;

            this.dgvBuero.Columns["laufzeit"].DefaultCellStyle.Format = "N2";
            this.dgvBuero.Columns["msec"].DefaultCellStyle.Format = "N2";
            this.dgvRanking.Columns["laufzeit"].DefaultCellStyle.Format = "N2";
            this.dgvRanking.Columns["msec"].DefaultCellStyle.Format = "N2";
            this.dgvRanking.Columns["zeitfehler"].DefaultCellStyle.Format = "N2";
            this.dgvRanking.Columns["gesamt"].DefaultCellStyle.Format = "N2";


            // Each table column is set up in both grids by position: the index selects the width
            // and header from the arrays and the name selects the grid column.
            for (int i = 0; i < dt.Columns.Count; ++i)
            {
                String colName = dt.Columns[i].ColumnName;
                DataGridViewColumn dgvCol = this.dgvBuero.Columns[colName];
                DataGridViewColumn dgvColRanking = this.dgvRanking.Columns[colName];

                // An office column is shown only when its index has a header title and a positive
                // width; of those, only faults, refusals, run time and the disqualification flag
                // stay editable.
                if (i < dgvBueroHeaderTitles.Length && dgvBueroColWidth[i] > 0)
                {
                    if (!colName.Equals("fehler") && !colName.Equals("verweigerung")
                        && !colName.Equals("laufzeit") && !colName.Equals("disq"))
                        dgvCol.ReadOnly = true;
                    dgvCol.Width = dgvBueroColWidth[i];
                    dgvCol.HeaderText = dgvBueroHeaderTitles[i];
                }
                else
                    dgvCol.Visible = false;

                // The ranking grid takes widths and titles from this.headerTitles and
                // this.colWidth at the same index and always hides the disq column.
                if (i < this.headerTitles.Length && !colName.Equals("disq"))
                {
                    dgvColRanking.ReadOnly = true;
                    dgvColRanking.Width = this.colWidth[i];
                    dgvColRanking.HeaderText = this.headerTitles[i];
                }
                else
                    dgvColRanking.Visible = false;
            }

            this.dgvBuero.Columns["startnr"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvBuero.Columns["fehler"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvBuero.Columns["verweigerung"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvBuero.Columns["laufzeit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvBuero.Columns["msec"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvBuero.Columns["gesamt"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvBuero.Columns["disq"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            this.dgvRanking.Columns["rang"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvRanking.Columns["startnr"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvRanking.Columns["fehler"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvRanking.Columns["verweigerung"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvRanking.Columns["laufzeit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvRanking.Columns["msec"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvRanking.Columns["gesamt"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvRanking.Columns["disq"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;


            // Results erzeugen
            if (sp_disz != null && sp_klasse != null)
                calculateResults(sp_disz, sp_klasse, tag, this.dgvRanking, true);

            // Parcours holen
            Parcours xParcours = (sp_disz == null || sp_klasse == null) ? null : Parcours.getParamSetByIds(this.dbConAF,
                ((DBAttrInt)sp_disz.getDisziplinNrAttr()).intValue(), ((DBAttrInt)sp_klasse.getKlassenNrAttr()).intValue(), tag, Form1.turnierId);
            // Without a stored course for this discipline, class and day, a new one is created and
            // the judge combo box is shown so a judge can be picked.
            if (xParcours == null)
            {
                erzeugeNeuenParcoursEintrag(sp_disz, sp_klasse, tag);
                this.cbBueroLr.Visible = true;
            }
            else
            {
                Richter richter = null;
                int iLr = ((DBAttrInt)xParcours.getLrIdAttr()).intValue();
                if (iLr > 0)
                    richter = Richter.getRichterById(this.dbConF, iLr);
                // The judge combo box stays visible only when the course has no judge id above 0
                // or that id is not found.
                this.cbBueroLr.Visible = (richter != null) ? false : true;
                if (richter != null)
                {
                    // The judge name is passed through getLeistungsrichterNamen and its first two
                    // parts are joined with a space for the text box.
                    string[] sVals = getLeistungsrichterNamen(((DBAttrString)richter.getNachnameAttr()).toString() + " "
                                    + ((DBAttrString)richter.getVornameAttr()).toString());
                    string strBuf = sVals[0] + " " + sVals[1];
                    this.tbBueroLr.Text = strBuf;
                }

                this.tbBueroFaktor.Text = string.Format("{0:f2}", ((DBAttrReal)xParcours.getFaktorAttr()).realValue());
                this.tbBueroMinMsek.Text = string.Format("{0:f2}", ((DBAttrReal)xParcours.getMinMsecAttr()).realValue());

                this.tbBueroSollzeit.Text = ((DBAttrInt)xParcours.getStdZeitAttr()).toString();
                this.tbBueroMaxzeit.Text = ((DBAttrInt)xParcours.getMaxZeitAttr()).toString();
                this.tbBueroMaxFaktor.Text = string.Format("{0:f2}", Form1.maxFaktor);
                this.tbBueroLaenge.Text = ((DBAttrInt)xParcours.getLaengeAttr()).toString();

                this.tbBueroMinMsek.Text = string.Format("{0:f2}", ((DBAttrReal)xParcours.getMinMsecAttr()).realValue());
                this.tbBueroMsek.Text = string.Format("{0:f2}", ((DBAttrReal)xParcours.getMsecAttr()).realValue());

                int iAnz = this.dgvBuero.RowCount;
                this.tbBueroAnzahl.Text = iAnz.ToString();

                // Red marks missing input: an empty judge name, or a course length that is empty
                // or below 70; for example "65" turns red and "70" does not.
                this.tbBueroLr.BackColor = (this.tbBueroLr.Text.Equals("")) ? Color.Red : Color.Gainsboro;
                this.tbBueroLaenge.BackColor = (!this.tbBueroLaenge.Text.Equals("") &&
                        Convert.ToInt32(this.tbBueroLaenge.Text) >= 70) ? Color.Gainsboro : Color.Red;

                // The grid is enabled only when judge and length text are not empty; the 70 limit
                // only affects the colour, so "65" still enables the grid.
                this.dgvBuero.Enabled = (!this.tbBueroLr.Text.Equals("")
                    && !this.tbBueroLaenge.Text.Equals("")) ? true : false;

                // Werte für weiter nutzung puffern
                if (((DBAttrInt)xParcours.getStdZeitAttr()).intValue() > 0)
                    Form1.stdBuf = ((DBAttrInt)xParcours.getStdZeitAttr()).toString();
                if (((DBAttrInt)xParcours.getMaxZeitAttr()).intValue() > 0)
                    Form1.maxBuf = ((DBAttrInt)xParcours.getMaxZeitAttr()).toString();
                if (((DBAttrInt)xParcours.getLaengeAttr()).intValue() > 0)
                    Form1.laengeBuf = ((DBAttrInt)xParcours.getLaengeAttr()).toString();
            }

            // With all courses checked, the paired discipline is found from the short code: a
            // three-letter code loses its last letter, any other code gets "J" appended, for
            // example "AGJ" gives "AG" and "AG" gives "AGJ".
            if (this.cbBueroAllParcours.Checked && sp_disz != null && sp_klasse != null)
            {
                buf = ((DBAttrString)sp_disz.getKuerzelAttr()).toString();
                string buf2 = "";
                if (buf.Length == 3)
                    buf2 = buf.Substring(0, 2);
                else
                    buf2 = buf + "J";
                Disziplinen sp_disz1 = Disziplinen.getDisziplinByKuerzel(this.dbConAF,
                    buf2, 1, Form1.turnierId);
                Parcours xParcours1 = Parcours.getParamSetByIds(this.dbConAF,
                    ((DBAttrInt)sp_disz1.getDisziplinNrAttr()).intValue(),
                    ((DBAttrInt)sp_klasse.getKlassenNrAttr()).intValue(), tag, Form1.turnierId);
                // A course for the paired discipline is created only if it does not exist yet; an
                // existing one is left unchanged.
                if (xParcours1 == null)
                {
                    erzeugeNeuenParcoursEintrag(sp_disz1, sp_klasse, tag);
                }
            }
            // Called directly with null event arguments so the dog name column fits the rows that
            // were just bound.
            this.dgvBuero_Resize(this.dgvBuero, null);

            // Hidden after the column loop, whatever width or title that loop gave this column.
            this.dgvBuero.Columns["rang"].Visible = false;

        }


        /// <summary>
        /// Shortens the dog name column when the rows need more height than the grid has; the first
        /// row's height is used for every row.
        /// </summary>
        private void dgvBuero_Resize(object sender, System.EventArgs e)
        {
            if (this.dgvBuero.Rows.Count > 0)
            {
                int hmdbh_Offs = 0;

                int rowH = this.dgvBuero.Rows[0].Height;
                int dgvH = this.dgvBuero.ColumnHeadersHeight;

                // For example, a header of 23 and 20 rows of 40 give 823, which is more than a
                // grid height of 600, so 18 pixels come off the width 187 and leave 169.
                if (dgvH + (this.dgvBuero.Rows.Count * rowH) > this.dgvBuero.Height)
                    hmdbh_Offs = 18;
                else
                    hmdbh_Offs = 0;

                // The width is always derived from the base value at index 3, so repeated resizes
                // do not keep shrinking the column.
                this.dgvBuero.Columns["hundname"].Width = this.dgvBueroColWidth[3] - hmdbh_Offs;
            }
        }

        // ***************** Anfang Parcours bearbeiten **************************************************

        private Parcours erzeugeNeuenParcoursEintrag(AgilityDbBib.Disziplinen disziplin,
                                    AgilityDbBib.Klassen klasse, int tag)
        {
            // Stays null and is returned as null when discipline or class is missing; nothing is
            // copied or written in that case.
            Parcours xParcours = null;
            if (disziplin != null && klasse != null)
            {
                // Memory Datebanken benutzen
                this.dbConF = new DBConnect(":memory:");
                // Fresh copies are taken again so that changes already written back by
                // initDgvBuero are included before the new course is added.
                this.dbConAF = new DBConnect(":memory:");

                DBConnect.BackupDatabase(this.dbCon, this.dbConF, "main", "main", -1, null, 0);
                DBConnect.BackupDatabase(this.dbConA, this.dbConAF, "main", "main", -1, null, 0);

                Parcours parcours = Parcours.getNeuesParamSet(this.dbConAF,
                    ((DBAttrInt)disziplin.getDisziplinNrAttr()).intValue(),
                    ((DBAttrInt)klasse.getKlassenNrAttr()).intValue(), tag, Form1.turnierId);

                // In a dynamic discipline the standard and maximum times start at 0 instead of the
                // buffered values, and the discipline's minimum speed is kept below.
                bool dynamisch = ((DBAttrInt)disziplin.getDynamischAttr()).intValue() > 0;
                if (parcours != null)
                {
                    // vorbelegte Paramter einsetzen
                    ((DBAttrReal)parcours.getFaktorAttr()).setValue(((DBAttrReal)disziplin.getFaktorAttr()).realValue());
                    ((DBAttrReal)parcours.getMinMsecAttr()).setValue(((DBAttrReal)disziplin.getMinMSecAttr()).realValue());
                    ((DBAttrReal)parcours.getMaxFaktorAttr()).setValue(Form1.maxFaktor);
                    
                    ((DBAttrInt)parcours.getStdZeitAttr()).setValue(System.Convert.ToInt32(((dynamisch) ? "0" : Form1.stdBuf)));
                    ((DBAttrInt)parcours.getMaxZeitAttr()).setValue(System.Convert.ToInt32(((dynamisch) ? "0" : Form1.maxBuf)));
                    ((DBAttrInt)parcours.getLaengeAttr()).setValue(System.Convert.ToInt32(Form1.laengeBuf));
                    ((DBAttrReal)parcours.getBestZeitAttr()).setValue(90000.0f);

                    // Overwrites the minimum speed set a few lines above: dynamic disciplines keep
                    // the discipline value, all others get 0.
                    float f = (float)((((DBAttrInt)disziplin.getDynamischAttr()).intValue() > 0) ?
                         ((DBAttrReal)disziplin.getMinMSecAttr()).realValue() : 0.0);
                    ((DBAttrReal)parcours.getMinMsecAttr()).setValue(f);

                    ((DBAttrReal)parcours.getMsecAttr()).setValue(0f);
                    ((DBAttrInt)parcours.getModusAttr()).setValue(((DBAttrInt)disziplin.getDynamischAttr()).intValue());
                    ((DBAttrString)parcours.getCanivaClassAttr()).setValue("");
                    // The new record is written first and then read again by its ids, which yields
                    // the stored record with its course id.
                    parcours.syncMitDB(this.dbConAF);

                }

                // erzeugten Parcours heraus holen
                xParcours = Parcours.getParamSetByIds(this.dbConAF,
                        ((DBAttrInt)disziplin.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasse.getKlassenNrAttr()).intValue(), tag, Form1.turnierId);
                // Results are linked to id 0 when the record cannot be read back.
                int parcoursId = (xParcours != null) ? xParcours.getParcoursIdAttr().intValue() : 0;

                // Results aktualisieren
                DataTable dt = Results.getResultList(this.dbConAF, "startnr",
                        klasse.getKlassenIdAttr().intValue(),
                        disziplin.getDisziplinIdAttr().intValue(),
                        0, tag, Form1.turnierId);

                // After the loop res holds the last result fetched, and the class it carries is
                // copied onto the course.
                Results res = null;
                // Every result of this class, discipline and day is pointed at the new course id
                // and written back one by one.
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    int resultId1 = Convert.ToInt32(((System.Data.DataRow)dr)["resultid"].ToString());
                    res = Results.getResultById(dbConAF, resultId1);
                    if (res != null)
                    {
                        ((DBAttrInt)res.getParcoursIdAttr()).setValue(parcoursId);
                        res.syncMitDB(this.dbConAF);
                    }
                }

                if (res != null && xParcours != null)
                {
                    string caniva = (res.getCanivaClassAttr() != null) ? ((DBAttrString)res.getCanivaClassAttr()).toString() : "";
                    ((DBAttrString)xParcours.getCanivaClassAttr()).setValue(caniva);
                    xParcours.syncMitDB(this.dbConAF);
                }

                // Geschwindigkeit neu berechnen ... immer
                if (xParcours != null)
                {
                    float slen, sspd, smin;
                    // Speed comes from the text boxes, not from the new record; for example length
                    // 180 and time 50 give 3.60 m/s.
                    smin = float.Parse(this.tbBueroSollzeit.Text);
                    slen = float.Parse(this.tbBueroLaenge.Text);
                    // Both limits are strict, so a length of exactly 70 or a time of exactly 10
                    // leaves the speed unchanged.
                    if (slen > 70 && smin > 10)
                    {
                        sspd = slen / smin;
                        this.tbBueroMsek.Text = string.Format("{0:f2}", sspd);
                        ((DBAttrReal)xParcours.getMsecAttr()).setValue(sspd);
                        xParcours.syncMitDB(this.dbConAF);
                    }

                    // A judge is set only when the course has none yet; the name comes from lrBuf,
                    // or from the judge text box when lrBuf is empty.
                    if (((DBAttrInt)xParcours.getLrIdAttr()).intValue() < 1)
                    {
                        string s2 = (lrBuf.Equals("")) ? this.tbBueroLr.Text : lrBuf;
                        string[] ns = getLeistungsrichterNamen(s2);
                        // The two name parts are tried in the given order and then swapped, so
                        // both name orders can match; this lookup uses the file connection dbCon,
                        // not the in-memory copy.
                        Richter richter = Richter.getRichterByName(this.dbCon, ns[0], ns[1]);
                        if (richter == null)
                        {
                            richter = Richter.getRichterByName(this.dbCon, ns[1], ns[0]);
                        }
                        if (richter != null)
                        {
                            ((DBAttrInt)xParcours.getLrIdAttr()).setValue(richter.getRichterIdAttr().intValue());
                            xParcours.syncMitDB(this.dbConAF);
                        }
                    }
                }


                // Writes the new course, the relinked results and any speed or judge changes back
                // to the file connections.
                DBConnect.BackupDatabase(this.dbConF, this.dbCon, "main", "main", -1, null, 0);
                DBConnect.BackupDatabase(this.dbConAF, this.dbConA, "main", "main", -1, null, 0);
            }

            // Returns the course read back after creation, which may be null when that read found
            // nothing.
            return xParcours;
        }

        /// <summary>
        /// Passes straight through to getRemoteDatabases and ignores the event arguments.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            ///////////////////////////////////////////////////////   
            //  Test remote DB
            ///////////////////////////////////////////////////////
            getRemoteDatabases();
        }


    }
}
