using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AgilityDbBib;
using DBFramework;
using VerwaltungDbBib;

namespace CydeFen
{
    public partial class Form1 : Form
    {
        // **********************************************************
        // für Auswertung und Verbandsstatistik
        // **********************************************************

        private int awTurnierId;   // Turnier, für das die Auswahl der Auswertung gefüllt ist

        /// <summary>
        /// Auswahl der Auswertung (Tage, Disziplinen, Klassen) für das gewählte Turnier füllen und die Ergebnisse
        /// bzw. die Verbandsstatistik laden (Navigation "Auswertung" und "Statistik").
        /// </summary>
        private void initAuswertung()
        {
            // Memory Datenbanken für die Auswertung
            if (dbConF == null || dbConAF == null)
            {
                // Both in-memory databases are created together once and then reused as the
                // working copies for the ranking.
                dbConF = new DBConnect(":memory:");
                dbConAF = new DBConnect(":memory:");
            }

            // The selection is refilled only when the tournament changed, so the chosen day,
            // discipline and class survive a return to this view.
            if (awTurnierId != turnierId)
                fillAwAuswahl();
            if (pAwStatistik.Visible)
                initStatistik();
            else
                initDgvAwResults();
        }

        /// <summary>
        /// Fills the day, discipline and class combos for turnierId and records it in awTurnierId.
        /// The class "Gesamt" is not offered. The first day is selected if any day exists.
        /// </summary>
        private void fillAwAuswahl()
        {
            awTurnierId = turnierId;

            // Turniertage "n   dd.mm.yyyy"
            Turnier turnier = Turnier.getTurnierById(dbCon, turnierId);
            cbAwTag.Items.Clear();
            if (turnier != null)
            {
                DBAttrBasis[] tage = { turnier.getDatumTag1Attr(), turnier.getDatumTag2Attr(), turnier.getDatumTag3Attr(),
                    turnier.getDatumTag4Attr(), turnier.getDatumTag5Attr(), turnier.getDatumTag6Attr(), turnier.getDatumTag7Attr() };
                for (int t = 1; t < 8; t++)
                {
                    string sTag = tage[t - 1].toString();
                    // Day 1 falls back to the start date when its own date is empty. Other empty
                    // days are skipped, so the combo index can differ from the day number, which
                    // is why every entry starts with it.
                    if (t == 1 && sTag.Equals(""))
                        sTag = turnier.getDatumVonAttr().toString();
                    if (!sTag.Equals(""))
                        cbAwTag.Items.Add(t.ToString() + @"   " + Regex.Replace(sTag, @"(\d{4})(\d{2})(\d{2})", "$3.$2.$1"));
                }
            }

            ComboBox[] cbDisziplinen = { cbAwElDisziplin, cbAwKombiDisziplin1, cbAwKombiDisziplin2 };
            ComboBox[] cbKlassen = { cbAwElKlasse, cbAwKombiKlasse };
            foreach (ComboBox cb in cbDisziplinen)
                cb.Items.Clear();
            foreach (ComboBox cb in cbKlassen)
                cb.Items.Clear();
            foreach (DataRow row in Disziplinen.getDisziplinListeByTurnierId(dbConA, turnierId).Rows)
                foreach (ComboBox cb in cbDisziplinen)
                    cb.Items.Add(row["name"].ToString());
            foreach (DataRow row in Klassen.getKlassenListeByTurnierId(dbConA, turnierId).Rows)
                if (!row["name"].ToString().Equals("Gesamt"))
                    foreach (ComboBox cb in cbKlassen)
                        cb.Items.Add(row["name"].ToString());

            if (cbAwTag.Items.Count > 0)
                cbAwTag.SelectedIndex = 0;
        }

        /// <summary>
        /// Lädt die gestarteten Läufe des gewählten Tages in die Auswertung (dgvAwResults);
        /// cbAwDisziplin_SelectedIndexChanged filtert und wertet sie aus.
        /// </summary>
        private void initDgvAwResults()
        {
            // The day number is the first digit of the combo text, so "3   dd.mm.yyyy" gives 3. An
            // empty selection means day 1. One digit is enough because at most seven days exist.
            int tag = cbAwTag.Text.Equals("") ? 1 : Convert.ToInt16(Regex.Replace(cbAwTag.Text, @"(\d).*$", "$1"));
            DataTable dt = Results.getResultList(dbConA, "disziplinsort, classsort, startpos", 0, 0, 0, 0, turnierId);
            DataView dv = new DataView(dt);
            dv.RowFilter = "gestartet=1 AND tag=" + tag;
            // Ranking order: started runs, then lower disq value, fewest total faults, shorter run
            // time, and start number as the last tie-break.
            dv.Sort = "gestartet desc, disq, gesamt, laufzeit, startnr";
            dgvAwResults.DataSource = dv;

            dgvAwHeaderTitles = new string[] { "Rang", "St.-Nr.", "Hundeführer/in", "Hund", "Laufzeit", "Vw", "Pf",
                "Zeitf.", "Gesamt", "m/sec", "Dis", "Note" };
            dgvAwColWidth = new int[] { 40, 50, 225, 187, 65, 40, 40, 55, 60, 55, 35, 70 };
            foreach (DataGridViewColumn dgvCol in dgvAwResults.Columns)
            {
                dgvCol.ReadOnly = true;
                // Titles and widths are applied by column position, so the first twelve columns of
                // getResultList must come in this order. Any further column stays hidden.
                if (dgvCol.Index < dgvAwHeaderTitles.Length)
                {
                    dgvCol.HeaderText = dgvAwHeaderTitles[dgvCol.Index];
                    dgvCol.Width = dgvAwColWidth[dgvCol.Index];
                }
                else
                    dgvCol.Visible = false;
            }
            // These names must exist in the result list, because Columns[name] returns null for an
            // unknown column.
            foreach (string spalte in new string[] { "laufzeit", "zeitfehler", "gesamt", "msec" })
                dgvAwResults.Columns[spalte].DefaultCellStyle.Format = "N2";
            dgvAwResults.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgvAwResults_Resize(dgvAwResults, null);
        }

        private void cbAwTag_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!panelAuswertung.Visible)
                return;
            if (pAwStatistik.Visible)
                initStatistik();
            else if (tabCtlAuswertung.SelectedTab == tabAwKombi)
                cbAwDisziplin_SelectedIndexChanged(cbAwKombiKlasse, e);
            else
            {
                initDgvAwResults();
                cbAwDisziplin_SelectedIndexChanged(cbAwElDisziplin, e);
            }
        }

        /// <summary>
        /// Nur Jugend / ohne Jugend / (beide abgewählt) alle: die Einzel- bzw. Kombiwertung neu erstellen
        /// </summary>
        private void rbAw_CheckedChanged(object sender, EventArgs e)
        {
            bool einzel = sender.Equals(rbAwElJgd) || sender.Equals(rbAwElOhneJgd);
            // CheckedChanged also fires for the button being cleared. That event is ignored while
            // the other button of the pair is checked, so a switch recalculates only once. When
            // both are cleared, all handlers count.
            if (!((RadioButton)sender).Checked
                && (einzel ? (rbAwElJgd.Checked || rbAwElOhneJgd.Checked) : (rbAwKombiJgd.Checked || rbAwKombiOhneJgd.Checked)))
                return;
            if (einzel)
                cbAwDisziplin_SelectedIndexChanged(cbAwElDisziplin, e);
            else
                cbAwDisziplin_SelectedIndexChanged(cbAwKombiKlasse, e);
        }

        /// <summary>
        /// Verbandsstatistik des gewählten Tages: Kopfdaten (tbStat*) und je Disziplin die Starter nach Größe und
        /// Jugend, die Noten V/SG/G/OB, Disqualifikationen und die Summe in dgvAwResults.
        /// </summary>
        private void initStatistik()
        {
            int tag = cbAwTag.Text.Equals("") ? 1 : Convert.ToInt16(Regex.Replace(cbAwTag.Text, @"(\d).*$", "$1"));
            Turnier turnier = Turnier.getTurnierById(dbCon, turnierId);
            if (turnier == null)
                return;

            Verband verband = Verband.getVerbandById(dbCon, turnier.getLandesGrpIdAttr().intValue());
            tbStatLvName.Text = (verband != null) ? verband.getVerbandAttr().toString() : "";
            Verein verein = Verein.getVereinById(dbCon, turnier.getVeranstalterIdAttr().intValue());
            tbStatVereinName.Text = (verein != null) ? verein.getVereinAttr().toString() : "";
            // Removing the leading day number leaves only the date.
            tbStatVaDatum.Text = Regex.Replace(cbAwTag.Text, @"^\d+\s+", "");
            TsSet ts = TsSet.getTerminschutzSetByTurnierId(dbCon, turnierId);
            tbStatTs.Text = "";
            if (ts != null)
            {
                DBAttrBasis[] tsNr = { ts.getTerminschutzNr1Attr(), ts.getTerminschutzNr2Attr(), ts.getTerminschutzNr3Attr(),
                    ts.getTerminschutzNr4Attr(), ts.getTerminschutzNr5Attr(), ts.getTerminschutzNr6Attr(), ts.getTerminschutzNr7Attr() };
                // tag must be 1 to 7 to index the seven Terminschutz numbers.
                tbStatTs.Text = tsNr[tag - 1].toString();
            }
            Richter prfLtg = Richter.getRichterById(dbCon, turnier.getPrfLtgIdAttr().intValue());
            tbStatPrfLtgName.Text = (prfLtg != null) ? prfLtg.getVornameAttr().toString() + " " + prfLtg.getNachnameAttr().toString() : "";
            // Up to three judge ids separated by ';'. A missing or empty entry leaves its text box
            // empty.
            string[] lrIds = turnier.getLrIdsAttr().toString().Split(';');
            TextBox[] tbLr = { tbStatLr1Name, tbStatLr2Name, tbStatLr3Name };
            for (int i = 0; i < tbLr.Length; i++)
            {
                Richter lr = (i < lrIds.Length && !lrIds[i].Equals("")) ? Richter.getRichterById(dbCon, Convert.ToInt32(lrIds[i])) : null;
                tbLr[i].Text = (lr != null) ? lr.getVornameAttr().toString() + " " + lr.getNachnameAttr().toString() : "";
            }

            // Spalten der Statistik, wie sie der Bericht (btnAwPrtBericht_Click) liest
            string[] spalten = { "small_e", "small_j", "medium_e", "medium_j", "large_e", "large_j", "V", "SG", "G", "OB", "Dis", "ges" };
            DataTable dtStat = new DataTable();
            dtStat.Columns.Add("disziplin", typeof(string));
            foreach (string spalte in spalten)
                dtStat.Columns.Add(spalte, typeof(int));

            // Klassen nach Größe: Small/Mini, Medium/Midi, Large/Maxi
            Hashtable groesse = new Hashtable();
            foreach (DataRow kl in Klassen.getKlassenListeByTurnierId(dbConA, turnierId).Rows)
            {
                string name = kl["name"].ToString().ToLower();
                // Order matters: "mini" and "maxi" also start with "m", so they are matched before
                // the plain "m" test. Classes matching none of the prefixes are left out of the
                // statistics.
                if (name.StartsWith("s") || name.StartsWith("mini"))
                    groesse[kl["klassennr"].ToString()] = 0;
                else if (name.StartsWith("l") || name.StartsWith("maxi"))
                    groesse[kl["klassennr"].ToString()] = 4;
                else if (name.StartsWith("m"))
                    groesse[kl["klassennr"].ToString()] = 2;
            }

            // The youth cutoff is a yyyymmdd number: birthdays after 1 January of the year
            // eighteen years back count as youth. The comparison is numeric, so geburtstag must
            // hold yyyymmdd digits.
            string jugend = (DateTime.Now.Year - 18).ToString() + "0101";
            DataView dvStat = new DataView(Results.getResultList(dbConA, "", 0, 0, 0, tag, turnierId));
            DataView dvDisziplinen = new DataView(Disziplinen.getDisziplinListeByTurnierId(dbConA, turnierId));
            dvDisziplinen.Sort = "disziplinnr";
            foreach (DataRowView dsz in dvDisziplinen)
            {
                int[] anzahl = new int[spalten.Length];
                dvStat.RowFilter = "gestartet=1 AND disziplinsort=" + dsz["disziplinnr"];
                foreach (DataRowView res in dvStat)
                {
                    if (!groesse.ContainsKey(res["classsort"].ToString()))
                        continue;
                    Parcours ps = Parcours.getParamSetByIds(dbConA, Convert.ToInt32(dsz["disziplinnr"].ToString()),
                        Convert.ToInt32(res["classsort"].ToString()), tag, turnierId);
                    // Without a Parcours for this discipline and class, maxZeit is 0, which turns
                    // off the max-time test, and the standard time counts as 0.
                    int maxZeit = (ps != null) ? ps.getMaxZeitAttr().intValue() : 0;
                    // Wertung wie calculateResults: Fehler und Verweigerungen je 5 plus Sekunden über der Standardzeit
                    float laufzeit = Convert.ToSingle(res["laufzeit"].ToString());
                    float gesamt = (Convert.ToInt32(res["fehler"].ToString()) + Convert.ToInt32(res["verweigerung"].ToString())) * 5
                        + Math.Max(0, laufzeit - ((ps != null) ? ps.getStdZeitAttr().intValue() : 0));
                    bool jgd = Convert.ToInt32(res["geburtstag"].ToString()) > Convert.ToInt32(jugend);

                    // The offset from groesse (0 Small, 2 Medium, 4 Large) plus 1 for youth
                    // selects one of the six starter columns. For example, a youth start in a
                    // Medium class lands in anzahl[3], "medium_j".
                    anzahl[(int)groesse[res["classsort"].ToString()] + (jgd ? 1 : 0)]++;
                    // Each start is counted in exactly one grade column, tested in this order:
                    // disqualified ("X" or "1") goes to Dis; over the max time or 26 and more
                    // faults goes to OB; otherwise under 6 is V, under 16 is SG and under 26 is G.
                    // For example, one fault plus 3.4 s over the standard time gives 8.4, counted
                    // as SG.
                    if (res["disq"].ToString().Equals("X") || res["disq"].ToString().Equals("1"))
                        anzahl[10]++;
                    else if ((maxZeit > 0 && laufzeit > maxZeit) || gesamt >= 26)
                        anzahl[9]++;
                    else
                        anzahl[gesamt < 6 ? 6 : (gesamt < 16 ? 7 : 8)]++;
                    anzahl[11]++;
                }

                DataRow row = dtStat.NewRow();
                row["disziplin"] = dsz["name"].ToString();
                for (int i = 0; i < spalten.Length; i++)
                    row[spalten[i]] = anzahl[i];
                dtStat.Rows.Add(row);
            }

            dgvAwResults.DataSource = new DataView(dtStat);
            dgvAwHeaderTitles = new string[] { "Disziplin", "Small", "Small Jgd", "Medium", "Medium Jgd", "Large", "Large Jgd",
                "V", "SG", "G", "OB", "Dis", "Gesamt" };
            dgvAwColWidth = new int[] { 180, 55, 55, 55, 55, 55, 55, 45, 45, 45, 45, 45, 60 };
            foreach (DataGridViewColumn dgvCol in dgvAwResults.Columns)
            {
                dgvCol.ReadOnly = true;
                dgvCol.Visible = true;
                // Titles are indexed by column position: "disziplin" plus the twelve count columns
                // make thirteen, which matches both arrays.
                dgvCol.HeaderText = dgvAwHeaderTitles[dgvCol.Index];
                dgvCol.Width = dgvAwColWidth[dgvCol.Index];
            }
        }
    }
}
