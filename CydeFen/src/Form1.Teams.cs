/*
 * Keeps three views of the current tournament in step: the team grid, the detail fields of the
 * chosen team, and the per-day start grid. lTeamStartnr acts as the shared "selected team" state.
 * fillDgViewTeams re-selects the row that matches it, setTeamFields writes it, and
 * clearAllTeamFields empties it. The start-fee code and the edit and remove handlers read the team
 * back from dbConA through this label. Each dialog handler finishes by clearing the fields and
 * rebuilding the grid from the database.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using AgilityDbBib;
using DBFramework;
using VerwaltungDbBib;

namespace CydeFen
{
    /// <summary>
    /// Teamliste des gewählten Turniers (Hundeführer + Hund = Team) mit den Feldern des gewählten Teams,
    /// Aufruf von TeamEdit (Team melden / bearbeiten) und StartNoAutomat (Startnummernvergabe).
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Füllt die Teamliste mit allen Teams des Turniers; das gewählte Team (lTeamStartnr) bleibt markiert.
        /// </summary>
        private void fillDgViewTeams(object sender)
        {
            // A new table on each call, so the grid's columns come only from these definitions;
            // the row lookup below depends on the "st.nr." column name.
            DataTable dtTeams = new DataTable();
            dtTeams.Columns.Add("st.nr.", typeof(int));
            dtTeams.Columns.Add("Hundeführer", typeof(string));
            dtTeams.Columns.Add("Hund", typeof(string));
            dtTeams.Columns.Add("Klasse", typeof(string));
            dtTeams.Columns.Add("Gebühr", typeof(string));
            dtTeams.Columns.Add("gemeldet", typeof(bool));
            dtTeams.Columns.Add("bezahlt", typeof(bool));
            // Without a chosen tournament (turnierId 0 or less) the table stays empty.
            if (turnierId > 0)
            {
                // erste Zeile (st.nr. 0): gewählt meldet "Team neu/bearbeiten" ein neues Team (dgTurTeams_Click)
                dtTeams.Rows.Add(0, "neues Team", "", "", "", DBNull.Value, DBNull.Value);
                // Loaded once and searched for every team, instead of one query per team.
                DataTable dtKlassen = Klassen.getKlassenListeByTurnierId(dbConA, turnierId);
                foreach (DataRow teamRow in TeilnehmerDisplay.getAllTeilnehmerByWkId(dbConA, "startnr", turnierId).Rows)
                {
                    string klasse = "";
                    // Linear match of classid against klassenid as text; if nothing matches,
                    // Klasse stays empty, and with duplicate ids the last match wins.
                    foreach (DataRow klasseRow in dtKlassen.Rows)
                    {
                        if (klasseRow["klassenid"].ToString().Equals(teamRow["classid"].ToString()))
                            klasse = klasseRow["name"].ToString();
                    }
                    // Convert.ToInt32 requires startnr to be numeric text; gemeldet and bezahlt
                    // count as true only for the exact text "1".
                    dtTeams.Rows.Add(Convert.ToInt32(teamRow["startnr"].ToString()),
                        teamRow["hfnachname"] + ", " + teamRow["hfvorname"],
                        teamRow["hundname"].ToString(),
                        klasse,
                        teamRow["gebuehr"].ToString(),
                        teamRow["gemeldet"].ToString().Equals("1"),
                        teamRow["bezahlt"].ToString().Equals("1"));
                }
            }
            dgTurTeams.DataSource = dtTeams;
            // Clears any selection so that only the row matching lTeamStartnr ends up selected.
            dgTurTeams.ClearSelection();
            foreach (DataGridViewRow row in dgTurTeams.Rows)
            {
                // With an empty lTeamStartnr nothing matches, since every row, the "neues Team"
                // row with 0 included, carries a number.
                if (row.Cells["st.nr."].Value.ToString().Equals(lTeamStartnr.Text))
                {
                    dgTurTeams.CurrentCell = row.Cells[0];
                    row.Selected = true;
                }
            }
            // When nothing matched, the first row is selected; with a tournament chosen, that is
            // the "neues Team" row.
            if (dgTurTeams.SelectedRows.Count == 0 && dgTurTeams.Rows.Count > 0)
            {
                dgTurTeams.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Zeigt Hundeführer, Hund, Startnummer, Startgebühr, Klasse und Geschlecht des Teams an.
        /// </summary>
        private void setTeamFields(TeilnehmerDisplay td)
        {
            // The handler and the dog come from dbCon, the class from dbConA; any of them may be
            // null and each case is handled separately below.
            Hundefuehrer hf = Hundefuehrer.getHundefuehrerById(dbCon, td.getHfIdAttr().intValue());
            Hund hund = Hund.getHundById(dbCon, td.getHundeIdAttr().intValue());
            Klassen klasse = Klassen.getKlasseById(dbConA, td.getKlassenIdAttr().intValue());

            lTeamStartnr.Text = td.getStartNrAttr().toString();
            tbTeamStartgebuehr.Text = td.getStartgebuehrAttr().toString();
            if (hf != null)
            {
                tbHfNachname.Text = hf.getNachnameAttr().toString();
                tbHfVorname.Text = hf.getVornameAttr().toString();
                tbHfMtglnr.Text = hf.getMitgliedsnrAttr().toString();
                rbHfMale.Checked = hf.getGeschlechtAttr().toString().Equals("m");
                rbHfFemale.Checked = hf.getGeschlechtAttr().toString().Equals("w");
            }
            else
            {
                // Without a handler record only the first name is filled in; the other handler
                // fields keep their earlier text.
                tbHfVorname.Text = td.getHfVornameAttr().toString();
            }
            if (hund != null)
            {
                // Chip and ZB numbers go into both sets of boxes, tbHund* and tbHd*; without a dog
                // record all of them keep their earlier text.
                tbHundChipnr.Text = hund.getChipNrAttr().toString();
                tbHundZbNr.Text = hund.getZbNrAttr().toString();
                tbHdChipNr.Text = hund.getChipNrAttr().toString();
                tbHdTaetoNr.Text = hund.getTaetoNrAttr().toString();
                tbHdLbNr.Text = hund.getLbNrAttr().toString();
                tbHdZbNr.Text = hund.getZbNrAttr().toString();
                rbHundRuede.Checked = hund.getGeschlechtAttr().toString().Equals("r");
                rbHundHuendin.Checked = hund.getGeschlechtAttr().toString().Equals("h");
            }
            string klassenName = (klasse != null) ? klasse.getBezeichnungAttr().toString() : "";
            // The class is shown by matching its name against the button captions, which
            // cbTurnierAuswahl_SelectedIndexChanged sets from the tournament's classes.
            rbHundClass1.Checked = rbHundClass1.Text.Equals(klassenName);
            rbHundClass2.Checked = rbHundClass2.Text.Equals(klassenName);
            rbHundClass3.Checked = rbHundClass3.Text.Equals(klassenName);
            // Any non-zero Einmessen value ticks the measuring box.
            cbHundMeasure.Checked = td.getEinmessenAttr().intValue() != 0;
            // CapDiszNr holds the team's starts as ';'-separated day strings, the format
            // fillDataGridTeamStart reads.
            fillDataGridTeamStart(td.getTeamIdAttr().intValue(), td.getCapDiszNrAttr().toString());
        }

        /// <summary>
        /// Leert die Felder des gewählten Teams; ohne gewähltes Team meldet "Team bearbeiten" ein neues Team.
        /// </summary>
        private void clearAllTeamFields(object sender)
        {
            tbHfNachname.Text = "";
            tbHfVorname.Text = "";
            tbHfMtglnr.Text = "";
            tbHundChipnr.Text = "";
            tbHundZbNr.Text = "";
            tbHdChipNr.Text = "";
            tbHdTaetoNr.Text = "";
            tbHdLbNr.Text = "";
            tbHdZbNr.Text = "";
            tbTeamStartgebuehr.Text = "";
            lTeamStartnr.Text = "";
            rbHfMale.Checked = false;
            rbHfFemale.Checked = false;
            rbHundRuede.Checked = false;
            rbHundHuendin.Checked = false;
            rbHundClass1.Checked = false;
            rbHundClass2.Checked = false;
            rbHundClass3.Checked = false;
            cbHundMeasure.Checked = false;
            // Remove stays disabled until a team is chosen again; Edit only needs a tournament
            // and, with the label empty, opens TeamEdit for a new team.
            btnTeamRemove.Enabled = false;
            btnTeamEdit.Enabled = turnierId > 0;
            // teamId 0 makes the start grid show the tournament's own days rather than a team's.
            fillDataGridTeamStart(0, "");
        }

        /// <summary>
        /// Startgebühr des gewählten Teams: je Wettkampftag mit Start die Gebühr des Turniers (ermäßigt oder standard).
        /// </summary>
        private void setStartgebuehr()
        {
            // Convert.ToInt32 requires lTeamStartnr to hold a number, so a team must be selected.
            TeilnehmerDisplay td = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, Convert.ToInt32(lTeamStartnr.Text), turnierId);
            // The tournament's fee record, or the one stored under tournament id 0 when the
            // tournament has none.
            Gebuehr gebuehr = Gebuehr.getGebuehrByTurnierId(dbCon, 1, turnierId);
            if (gebuehr == null)
            {
                gebuehr = Gebuehr.getGebuehrByTurnierId(dbCon, 1, 0);
            }
            if (td != null && gebuehr != null)
            {
                float summe = 0;
                // Each ';' part is one day, and a day is charged once if any character is '1',
                // however many disciplines are flagged. Example: "0101;0000;1000" with a standard
                // fee of 12.50 gives 2 × 12.50 = 25.00.
                foreach (string tag in td.getCapDiszNrAttr().toString().Split(';'))
                {
                    if (tag.IndexOf('1') > -1)
                    {
                        // The reduced rate applies when Ermaessigt is above 0; Convert.ToSingle
                        // parses the fee text in the current culture.
                        summe += Convert.ToSingle((td.getErmaessigtAttr().intValue() > 0 ? gebuehr.getErmaessigtAttr() : gebuehr.getStandardAttr()).toString());
                    }
                }
                // Formatted with two decimals, then stored on the team and synced to dbConA, so
                // the grid's Gebühr column shows it after the next refill.
                tbTeamStartgebuehr.Text = string.Format("{0:f2}", summe);
                td.getStartgebuehrAttr().setValue(tbTeamStartgebuehr.Text);
                td.syncMitDB(dbConA);
            }
        }

        /// <summary>
        /// Zeigt in dgvTurStarts je Disziplin (Zeile) und Wettkampftag (Spalte) die Starts: mit teamId > 0 die des Teams
        /// (disziplinen = CapDisziplinen), sonst die des Turniers. Tage des Turniers sind hellblau hinterlegt.
        /// </summary>
        private void fillDataGridTeamStart(int teamId, string disziplinen)
        {
            // Without a loadable tournament the grid keeps its previous content.
            Turnier turnier = Turnier.getTurnierById(dbCon, turnierId);
            if (turnier == null)
            {
                return;
            }
            // One flag string per day, separated by ';'; character nr is '1' when discipline
            // number nr runs that day.
            string[] turnierTage = turnier.getTurDisziplinenAttr().toString().Split(';');
            string[] startTage = (teamId > 0) ? disziplinen.Split(';') : turnierTage;
            // SchutzTage is the number of tournament days and decides each column's colour below.
            int anzahlTage = turnier.getSchutzTageAttr().intValue();
            // The hidden id column and the seven day columns are created on the first call only;
            // later calls just replace the rows.
            if (dgvTurStarts.Columns.Count == 0)
            {
                dgvTurStarts.Columns.Add("DisziplinId", "Nr.");
                dgvTurStarts.Columns[0].Visible = false;
                for (int tag = 1; tag <= 7; tag++)
                {
                    dgvTurStarts.Columns.Add("t" + tag, "Tag " + tag);
                    dgvTurStarts.Columns[tag].Width = 44;
                }
            }
            dgvTurStarts.Rows.Clear();
            foreach (DataRow diszRow in Disziplinen.getDisziplinListeByName(dbConA, "", 1, turnierId).Rows)
            {
                int nr = Convert.ToInt32(diszRow["disziplinnr"].ToString());
                // Rows.Add() returns the index of the new row, which is used to fetch it.
                DataGridViewRow row = dgvTurStarts.Rows[dgvTurStarts.Rows.Add()];
                row.HeaderCell.Value = diszRow["kuerzel"].ToString();
                row.Cells[0].Value = nr;
                // Bounded by the seven day columns and by the cells the row actually has.
                for (int tag = 0; tag < 7 && tag + 1 < row.Cells.Count; tag++)
                {
                    // Missing days and flag strings too short for nr count as no start. Example:
                    // startTage[1] = "0110" and nr 2 give '1', so column "Tag 2" shows X.
                    bool start = tag < startTage.Length && nr < startTage[tag].Length && startTage[tag][nr] == '1';
                    row.Cells[tag + 1].Value = start ? "X" : "";
                    // tag is zero-based: with anzahlTage 3, columns Tag 1–3 are light cyan and Tag
                    // 4–7 lavender.
                    row.Cells[tag + 1].Style.BackColor = (tag < anzahlTage) ? Color.LightCyan : Color.Lavender;
                }
            }
        }

        /// <summary>
        /// Nach Änderung von Geschlecht oder Klasse des gewählten Teams die Teamliste neu aufbauen.
        /// </summary>
        private void teambuilder_KeyUp(object sender, KeyEventArgs e)
        {
            // The rebuild re-selects the team in lTeamStartnr; Remove is then allowed only with a
            // selected row and a non-empty start number.
            fillDgViewTeams(sender);
            btnTeamRemove.Enabled = dgTurTeams.SelectedRows.Count > 0 && !lTeamStartnr.Text.Equals("");
        }

        /// <summary>
        /// Öffnet TeamEdit für das gewählte Team; ist keins gewählt, wird ein neues Team gemeldet.
        /// </summary>
        private void btnTeamEdit_Click(object sender, EventArgs e)
        {
            TeamEdit teamEdit = new TeamEdit();
            teamEdit.dbCon = dbCon;
            teamEdit.dbConA = dbConA;
            // Along with the DBConnect objects, TeamEdit gets new SQLiteConnection instances built
            // from the same connection strings, so it works on the same database files.
            teamEdit.db = new SQLiteConnection(dbCon.getCon().ConnectionString);
            teamEdit.dbA = new SQLiteConnection(dbConA.getCon().ConnectionString);
            TeamEdit.turnierId = turnierId;
            // Static, so it is reset on each call and nothing from an earlier dialog carries over.
            TeamEdit.newTeamDsz = "";
            TeilnehmerDisplay td = null;
            // Start number 0 is the "neues Team" row; it and an empty label both open the dialog
            // without a team.
            if (!lTeamStartnr.Text.Equals("") && Convert.ToInt32(lTeamStartnr.Text) > 0)
            {
                td = getGewaehltesTeam();
            }
            if (td != null)
            {
                teamEdit.team = td;
                teamEdit.hf = Hundefuehrer.getHundefuehrerById(dbCon, td.getHfIdAttr().intValue());
                teamEdit.hd = Hund.getHundById(dbCon, td.getHundeIdAttr().intValue());
                teamEdit.cbTeamStartnr.Text = td.getStartNrAttr().toString();
                teamEdit.lTeamStartnr.Text = td.getStartNrAttr().toString();
                teamEdit.cbTeamGemeldet.Checked = td.getGemeldetAttr().intValue() != 0;
                teamEdit.tbTeamStartgebuehr.Text = td.getStartgebuehrAttr().toString();
            }
            // Modal: the clearing and the refill below run only after the dialog closes, and they
            // read its changes back from the database.
            teamEdit.ShowDialog(this);
            teamEdit.Dispose();
            clearAllTeamFields(sender);
            fillDgViewTeams(sender);
        }

        /// <summary>
        /// Entfernt das gewählte Team mit seinen Ergebnissen aus dem Turnier.
        /// </summary>
        private void btnTeamRemove_Click(object sender, EventArgs e)
        {
            // The team is looked up again in dbConA by start number and tournament, not taken from
            // the grid row.
            TeilnehmerDisplay td = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, Convert.ToInt32(lTeamStartnr.Text), turnierId);
            if (td != null && MessageBox.Show("Soll das Team " + lTeamStartnr.Text + " (" + tbHfNachname.Text + ", " + td.getHundNameAttr().toString() + ") aus dem Turnier entfernt werden?",
                    "Team löschen", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Each result of the team in this tournament is loaded by id, deleted and synced
                // to dbConA before the team record itself.
                foreach (DataRow resultRow in Results.getResultList(dbConA, "teamid", 0, 0, td.getTeamIdAttr().intValue(), 0, turnierId).Rows)
                {
                    Results result = Results.getResultById(dbConA, Convert.ToInt32(resultRow["resultid"].ToString()));
                    result.loeschen();
                    result.syncMitDB(dbConA);
                }
                td.loeschen();
                td.syncMitDB(dbConA);
                clearAllTeamFields(sender);
                fillDgViewTeams(sender);
            }
        }

        /// <summary>
        /// Automatische Startnummernvergabe für das gewählte Turnier; danach zeigt die Teamliste die neuen Nummern.
        /// </summary>
        private void btnStartNoAutomat_Click(object sender, EventArgs e)
        {
            // Static values, set before the dialog is constructed so that they are in place when
            // it starts.
            StartNoAutomat.DBPath = DBPath;
            StartNoAutomat.turnierId = turnierId;
            StartNoAutomat startNoAutomat = new StartNoAutomat();
            startNoAutomat.ShowDialog(this);
            startNoAutomat.Dispose();
            clearAllTeamFields(sender);
            fillDgViewTeams(sender);
        }
    }
}
