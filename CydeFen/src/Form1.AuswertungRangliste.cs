/*
 * Builds the ranking shown on the evaluation tab whenever one of its selection combo boxes
 * changes. A single-discipline branch filters the stored results to one day, class and discipline.
 * It may recompute the standard time from the fastest run, then ranks each row and writes rank,
 * faults and note back through `Results.syncMitDB`. A combined branch merges each team's two runs
 * into one row of a new table, sorts the teams by disqualification mask, total and run time, and
 * gives them a shared overall rank. Both branches fill the same grid `dgvAwResults` and the same
 * parameter text boxes. Both bracket their database work between `DBConnect.BackupDatabase` calls
 * whose arguments are swapped at the end.
 */
using System;
using System.Xml.XPath;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using VerwaltungDbBib;
using DBFramework;
using AgilityDbBib;


namespace CydeFen {
    public partial class Form1 : Form {

       /// <summary>
       /// The sender must be a ComboBox. Which branch runs depends only on the sender's name
       /// prefix, "cbAwEl" or "cbAwKombi". Any other sender, or a missing selection, only switches
       /// panels and ends in the resize call at the bottom.
       /// </summary>
       private void cbAwDisziplin_SelectedIndexChanged(object sender, EventArgs e) {
            ComboBox cb = (ComboBox)sender;
            // While the statistics panel is shown, the navigation handler is called as if
            // btnAuswertung had been clicked, so the ranking panel is displayed before it is
            // filled.
            if (this.pAwStatistik.Visible)
                this.buttonNavigation_Click(btnAuswertung, null);

            // The single-discipline ranking needs both a discipline and a class chosen. An empty
            // text in either box skips the whole branch.
            if (cb.Name.StartsWith("cbAwEl") && !this.cbAwElDisziplin.Text.Equals("") && !this.cbAwElKlasse.Text.Equals("")) {
                // All reads and writes below go through dbConF and dbConAF. These calls pass dbCon
                // and dbConA first, and the same pairs are passed in reverse order after the work
                // is done.
                DBConnect.BackupDatabase(dbCon, dbConF);
                DBConnect.BackupDatabase(dbConA, dbConAF);

                // initDgvAwResults must leave a DataView as the grid's DataSource, because the
                // next line casts it without a check.
                this.initDgvAwResults();
                DataView dvResults = (DataView)this.dgvAwResults.DataSource;
                // Discipline and class are looked up by their displayed name. The results are used
                // without null checks, so the names in the boxes must exist for this tournament.
                Disziplinen disz = Disziplinen.getDisziplinByName(dbConAF, this.cbAwElDisziplin.Text, 1, turnierId);
                Klassen klasse = Klassen.getKlasseByName(dbConAF, this.cbAwElKlasse.Text, 1, turnierId);
                // The regex replaces the first digit and everything after it with that digit
                // alone. "2. Tag" becomes "2". Text must therefore start with the day digit, and
                // only one digit survives: "12" becomes "1".
                int tag = Convert.ToInt16(Regex.Replace(this.cbAwTag.Text, @"(\d).*$", "$1"));

                // Started runs come first, then by disq, total, run time and start number, so
                // dvResults[0] is the best started run. Its run time is used below as the
                // reference time.
                dvResults.Sort = "gestartet desc, disq, gesamt, laufzeit, startnr";
                // Birth dates are compared as yyyymmdd numbers against 1 January of the current
                // year minus 18. A birth date exactly equal to that cutoff is excluded by both age
                // options. Neither radio button checked means no age condition.
                string filter = "gestartet=1 AND tag=" + tag 
                                + " AND classsort=" + klasse.getKlassenNrAttr().toString() 
                                + " AND disziplinsort=" + disz.getDisziplinNrAttr().toString()
                                + ((this.rbAwElOhneJgd.Checked) ? " AND geburtstag < " + (DateTime.Now.Year - 18).ToString() + "0101"
                                : ((this.rbAwElJgd.Checked) ? " AND geburtstag > " + (DateTime.Now.Year - 18).ToString() + "0101" : ""));
                
                dvResults.RowFilter = filter;
                this.dgvAwResults.DataSource = dvResults;

                // Everything about the course and ranking is skipped when the filter leaves no
                // rows.
                if (dvResults.Count > 0) {
                    // The course parameter set is found by discipline number, class number, day
                    // and tournament and may be null. In that case judge id 0 is requested.
                    Parcours ps = Parcours.getParamSetByIds(dbConAF, disz.getDisziplinNrAttr().intValue(), klasse.getKlassenNrAttr().intValue(), tag, turnierId);
                    Richter lr = Richter.getRichterById(dbConF, (ps != null ? ps.getLrIdAttr().intValue() : 0));

                    // With no judge found, the placeholder text is shown.
                    this.tbAwLr1.Text = (lr != null ? lr.getVornameAttr().toString() + " " + lr.getNachnameAttr().toString() : "- nicht gesetzt -");
                    // Moves a "Dr. " that stands before the last word to the front. "First Dr.
                    // Last" becomes "Dr. First Last".
                    this.tbAwLr1.Text = Regex.Replace(this.tbAwLr1.Text, @"([^ ]+ )(Dr. )([^ ]+)$", "$2$1$3");
                    this.tbAwLr2.Text = "";

                    // The " Jugend" suffix is added only when the youth-only option is selected.
                    this.lAwRanglisteDisziplin.Text = "Rangliste   " + this.cbAwElDisziplin.Text
                                                    + ((this.rbAwElJgd.Checked) ? " Jugend" : "");
                    this.lAwKlasse.Text = this.cbAwElKlasse.Text;
                    this.lAwAnzahl.Text = "Anzahl:  " + dvResults.Count;

                    // Without a parameter set, the parameter boxes keep their previous contents
                    // and the ranking loop below does not run.
                    if (ps != null) {
                        DataRowView rowView = (dvResults.Count > 0 ? dvResults[0] : null);
                        // Length and the fastest run time feed the standard-time recalculation.
                        // The stored standard time is the default.
                        float tmpLaenge = Convert.ToSingle(ps.getLaengeAttr().intValue());
                        float tmpLaufzeit = Convert.ToSingle(rowView["laufzeit"].ToString());
                        float minMSec = disz.getMinMSecAttr().realValue();
                        int stdZeit = ps.getStdZeitAttr().intValue();

                        // Recalculation happens only for disciplines with a positive factor.
                        // Example: length 200, fastest time 40 gives 200/40 = 5 > 1.5, so with
                        // factor 1.5 stdZeit = ceil(1.5*40) = 60. A fastest time of 0 keeps the
                        // stored value.
                        if (disz.getFaktorAttr().realValue() > 0) {
                            if (tmpLaufzeit > 0 && (tmpLaenge / tmpLaufzeit) > 1.5) {
                                stdZeit = (int)Math.Ceiling(disz.getFaktorAttr().realValue() * tmpLaufzeit);
                            }
                            else
                                stdZeit = Convert.ToInt32(stdZeit);
                            // The speed implied by stdZeit may not fall below minMSec. With length
                            // 200, stdZeit 60 (3.33) and minMSec 4, stdZeit becomes floor(200/4) =
                            // 50.
                            if ((tmpLaenge / (float)stdZeit) < minMSec)
                                stdZeit = (int)Math.Floor(tmpLaenge / minMSec);
                            else
                                stdZeit = Convert.ToInt32(stdZeit);
                            
                            // The parameter set is written back only when the standard time
                            // changed. Max time is then ceil(maxFactor * stdZeit): with factor 1.5
                            // and 50 this stores 75.
                            if (ps.getStdZeitAttr().intValue() != stdZeit) {
                                ps.getStdZeitAttr().setValue(stdZeit);
                                ps.getMaxZeitAttr().setValue((int)Math.Ceiling(ps.getMaxFaktorAttr().realValue() * (float)stdZeit));
                                ps.syncMitDB(dbConAF);
                            }
                        }
                        // These boxes hold the values the ranking loop reads back below. The max
                        // time shown is computed with the same formula as the stored one.
                        this.tbAwSollZeit1.Text = stdZeit.ToString();
                        this.tbAwSollZeit2.Text = "";
                        this.tbAwMaxZeit1.Text = Math.Ceiling(ps.getMaxFaktorAttr().realValue() * (float)stdZeit).ToString();
                        this.tbAwMaxZeit2.Text = "";
                        this.tbAwLaenge1.Text = ps.getLaengeAttr().toString();
                        this.tbAwLaenge2.Text = "";
                        // Decimal values are shown with two places. Convert.ToSingle parses the
                        // attribute text with the current culture.
                        this.tbAwMSec1.Text = String.Format("{0:f2}", Convert.ToSingle(ps.getMsecAttr().toString()));
                        this.tbAwMSec2.Text = "";
                        this.tbAwFaktor1.Text = String.Format("{0:f2}", Convert.ToSingle(ps.getFaktorAttr().toString()));
                        this.tbAwFaktor2.Text = "";
                        this.tbAwMinMSek1.Text = String.Format("{0:f2}", Convert.ToSingle(ps.getMinMsecAttr().toString()));
                        this.tbAwMinMSek2.Text = "";
                    }
                    // Re-applying the filter after calculateResults makes the following loop see
                    // exactly this selection's rows, whatever RowFilter that call left behind.
                    this.calculateResults(disz, klasse, tag, this.dgvAwResults, true);
                    dvResults.RowFilter = filter;

                    // key is the next rank to hand out. It grows only when a row is ranked, so
                    // disqualified and out-of-range runs leave no gaps in the numbering.
                    if (dvResults.Count > 0 && ps != null) {
                        int key = 1;
                        foreach (DataRowView rowView in dvResults) {
                            // Each grid row is matched to its stored result by resultid, and
                            // changes go both into the view row and into that result.
                            Results res = Results.getResultById(dbConAF, Convert.ToInt32(rowView["resultid"].ToString()));
                            int resId = res.getResultIdAttr().intValue();
                            int classId = res.getClassIdAttr().intValue();
                            int disziplinId = res.getDisziplinIdAttr().intValue();
                            int teamId = res.getTeamIdAttr().intValue();
                            int tag1 = res.getTagAttr().intValue();
                            // A disq value of "X" marks a disqualified run.
                            bool Disq = (rowView["disq"].ToString().Equals("X") ? true : false);
                            bool Eliminated = Disq;

                            float fehler = Convert.ToInt16(rowView["fehler"].ToString());
                            float verweigerung = Convert.ToInt16(rowView["verweigerung"].ToString());
                            // Standard and max time come from the text boxes filled above. That is
                            // why this loop requires ps to be non-null.
                            float stdZeit = Convert.ToSingle(this.tbAwSollZeit1.Text);
                            float maxZeit = Convert.ToSingle(this.tbAwMaxZeit1.Text);
                            float laufZeit = Convert.ToSingle(rowView["laufzeit"].ToString());

                            // msec is course length divided by run time. zeitFehler is the time
                            // beyond the standard time, and every fault and every refusal add 5.
                            float msec = ((float)Convert.ToSingle(ps.getLaengeAttr().intValue()) / laufZeit);
                            float zeitFehler = (laufZeit > stdZeit ? laufZeit - stdZeit : 0);
                            // Example: 1 fault, 0 refusals and time 65 against standard 60 give
                            // zeitFehler 5 and total 10. The note becomes "10 SG".
                            float gesamtFehler = (verweigerung * 5) + (fehler * 5) + zeitFehler;
                            // The note is the floored total plus a grade from the bands below 6,
                            // 16 and 26. A run time of 0 leaves the grade empty, and
                            // disqualification uses "Dis".
                            string note = Math.Floor(gesamtFehler) + " " + (Disq ? "Dis"
                                        : ((laufZeit > 0) ? (gesamtFehler < 6 ? "V"
                                        : (gesamtFehler < 16 ? "SG"
                                        : (gesamtFehler < 26 ? "G"
                                        : "OB" ))) : ""));
                            // From here on, Eliminated means only that the run time exceeds the
                            // max time. The disqualification value it started with is replaced.
                            Eliminated = (laufZeit > maxZeit);

                            if (!Disq) {
                                // A run is ranked only with a total below 26 and a time within the
                                // max time. It then gets the current key and the computed values.
                                if (gesamtFehler < 26 && !Eliminated) {
                                    rowView["rang"] = key;
                                    rowView["msec"] = msec;
                                    rowView["gesamt"] = gesamtFehler;
                                    rowView["zeitfehler"] = zeitFehler;
                                    rowView["eliminiert"] = 0;
                                    rowView["note"] = note;

                                    res.getRangAttr().setValue(key++);
                                    res.getMSecAttr().setValue(msec);
                                    res.getZeitfehlerAttr().setValue(zeitFehler);
                                    res.getGesamtfehlerAttr().setValue(gesamtFehler);
                                    res.getEliminiertAttr().setValue("0");
                                    res.getNoteAttr().setValue(note);
                                    res.syncMitDB(dbConAF);
                                } else {
                                    note = (Eliminated ? "> Max" : Math.Floor(gesamtFehler) + " OB");
                                    rowView["rang"] = "X";
                                    rowView["note"] = note;
                                    rowView["zeitfehler"] = zeitFehler;
                                    rowView["gesamt"] = gesamtFehler;
                                    rowView["eliminiert"] = (Eliminated ? 1 : 0);

                                    res.getRangAttr().setValue(0);
                                    res.getNoteAttr().setValue(note);
                                    res.getZeitfehlerAttr().setValue(zeitFehler);
                                    res.getGesamtfehlerAttr().setValue(gesamtFehler);
                                    res.getEliminiertAttr().setValue((Eliminated ? "1" : "0"));
                                    res.syncMitDB(dbConAF);
                                }
                            } else {
                                // Disqualified runs get fixed values: rank 0, speed 0 and note "0
                                // Dis". Faults and totals are left unchanged.
                                rowView["disq"] = "X";
                                rowView["note"] = "0 Dis";
                                rowView["rang"] = "X";
                                rowView["msec"] = "0,00";
                                rowView["eliminiert"] = 0;

                                res.getNoteAttr().setValue("0 Dis");
                                res.getMSecAttr().setValue(0);
                                res.getRangAttr().setValue(0);
                                res.getEliminiertAttr().setValue("0");
                                res.syncMitDB(dbConAF);
                            }
                        }
                    }
                }
                // Printing is possible only when the grid shows rows. The swapped backup calls
                // close the bracket opened at the start of the branch.
                this.gbAwDrucken.Enabled = (dgvAwResults.RowCount > 0);
                DBConnect.BackupDatabase(dbConF, dbCon);
                DBConnect.BackupDatabase(dbConAF, dbConA);
            } else if (cb.Name.StartsWith("cbAwKombi") && !this.cbAwKombiDisziplin1.Text.Equals("") 
                                                        && !this.cbAwKombiDisziplin2.Text.Equals("") 
                                                        && !this.cbAwKombiKlasse.Text.Equals("")) {
                // Widths and titles pair by position with the first entries of dgvAwHeaderNames.
                // The remaining names become hidden helper columns in the header loop further
                // down.
                this.dgvAwColWidth = new int[] { 45, 45, 75, 75, 38, 38, 40, 40, 40, 25, 38, 38, 40, 40, 40, 25, 38, 38, 40, 40, 40 };

                this.dgvAwHeaderTitles = new String[] { "Ges. Rang", "St.-Nr.", "Hundeführer/in", "Hund",
                                                        "Pf", "Vw", "Zeit", "Zeitf", "Ges", "",
                                                        "Pf", "Vw", "Zeit", "Zeitf", "Ges", "",
                                                        "Pf", "Vw", "Zeit", "Zeitf", "Ges"};
                // Suffix 1 and 2 hold a team's first and second discipline run, and suffix g holds
                // their sums. dis is a bit mask of problem runs, and the trailing fields carry
                // ids, sort keys and flags used for filtering and write-back.
                this.dgvAwHeaderNames = new String[] { "rangges", "startnr", "hfname", "hundname",
                                                        "pf1", "vw1", "lz1", "zf1", "ges1", "dis1",
                                                        "pf2", "vw2", "lz2", "zf2", "ges2", "dis2",
                                                        "pfg", "vwg", "lzg", "zfg", "gesg", "teamid", 
                                                        "elim1", "elim2", "dis", "classsort",
                                                        "note1", "msec1", "rang1", "tag1",  "started1", "pos1", "dszsort1", "resultid1", "teamid1",
                                                        "note2", "msec2", "rang2", "strfpkt2", "tag2",  "started2", "pos2", "dszsort2", "resultid2", "teamid2",
                                                        "geburtstag"};

                DataTable dtCombiResults = new DataTable();
                dgvAwResults.DataSource = null;
                // Start numbers, faults, refusals and result ids are Int32. Run times and totals
                // are Single. Every other column is a string.
                foreach (string name in dgvAwHeaderNames) {
                    if (name.Equals("startnr") || name.Equals("pf1") || name.Equals("pf2") || name.Equals("pfg")
                        || name.Equals("vw1") || name.Equals("vw2") || name.Equals("vwg") || name.Equals("resultid1")
                        || name.Equals("resultid2")) {
                        dtCombiResults.Columns.Add(name, Type.GetType("System.Int32"));
                    } else {
                        if (name.Equals("gesg") || name.Equals("lzg") || name.Equals("ges1") || name.Equals("lz1")
                            || name.Equals("ges2") || name.Equals("lz2"))
                            dtCombiResults.Columns.Add(name, Type.GetType("System.Single"));
                        else
                            dtCombiResults.Columns.Add(name, Type.GetType("System.String"));
                    }
                }

                DBConnect.BackupDatabase(dbCon, dbConF);
                DBConnect.BackupDatabase(dbConA, dbConAF);

                Disziplinen disz1 = Disziplinen.getDisziplinByName(dbConAF, cbAwKombiDisziplin1.Text, 1, turnierId);
                Disziplinen disz2 = Disziplinen.getDisziplinByName(dbConAF, cbAwKombiDisziplin2.Text, 1, turnierId);
                Klassen klasse = Klassen.getKlasseByName(dbConAF, this.cbAwKombiKlasse.Text, 1, turnierId);

                // The full result list of the tournament is loaded. The view below then narrows it
                // to the chosen day, class and the two disciplines.
                DataTable resTable = Results.getResultList(dbConAF, "disziplinsort, classsort, startpos", 0, 0, 0, 0, turnierId);
                int tag = Convert.ToInt16(Regex.Replace(this.cbAwTag.Text, @"(\d).*$", "$1"));

                DataView dvResult = new DataView(resTable);
                // Sorting by teamid and then disziplinsort puts each team's two runs next to each
                // other, which the merge loop depends on.
                dvResult.Sort = "gestartet desc, teamid, disziplinsort,startnr";
                string filter = "gestartet=1 AND tag=" + tag
                                + " AND classsort=" + klasse.getKlassenNrAttr().toString()
                                + " AND (disziplinsort=" + disz1.getDisziplinNrAttr().toString() + " OR disziplinsort=" + disz2.getDisziplinNrAttr().toString() + ")"
                                + ((this.rbAwKombiOhneJgd.Checked) ? " AND geburtstag < " + (DateTime.Now.Year - 18).ToString() + "0101"
                                : ((this.rbAwKombiJgd.Checked) ? " AND geburtstag > " + (DateTime.Now.Year - 18).ToString() + "0101" : ""));

                dvResult.RowFilter = filter;
                
                this.dgvAwResults.DataSource = dvResult;
                // iDr gathers one team's data across consecutive grid rows. dis collects bit 1 for
                // a problem in the first discipline and bit 2 for one in the second.
                DataRow iDr = dtCombiResults.NewRow();
                int dis = 0x0;

                foreach (DataGridViewRow iRow in this.dgvAwResults.Rows) {
                    // A new team id starts a fresh row and clears the mask. A team with only one
                    // run never reaches the Add below, so its partial row is dropped.
                    if (!iDr["teamid"].ToString().Equals(iRow.Cells["teamid"].Value.ToString())) {
                        iDr = dtCombiResults.NewRow();
                        dis = 0x0;
                    }
                    TeilnehmerDisplay td = TeilnehmerDisplay.getTeilnehmerByTeamId(dbConAF, Convert.ToInt32(iRow.Cells["teamid"].Value.ToString()), turnierId);
                    Hundefuehrer hf = (td != null ? Hundefuehrer.getHundefuehrerById(dbConF, td.getHfIdAttr().intValue()) : null);
                    Hund h = (td != null ? Hund.getHundById(dbConF, td.getHundeIdAttr().intValue()) : null);
                    int geburtsTag = Convert.ToInt32(iRow.Cells["geburtstag"].Value.ToString());
                    int disziplinsort = 0x0;
                    // A run belongs to slot 1 when its discipline number equals the first chosen
                    // discipline. Every other run goes to slot 2.
                    int currTeilnehmerDis = (Convert.ToInt32(iRow.Cells["disziplinsort"].Value.ToString()) != disz1.getDisziplinNrAttr().intValue() ? 2 : 1);

                    float gesamt = Convert.ToSingle(iRow.Cells["gesamt"].Value.ToString());

                    // An overall rank of 0 is shown as an empty cell.
                    iDr["rangges"] = (Convert.ToInt32(iRow.Cells["ranggesamt"].Value.ToString()) == 0 ? ""
                                        : iRow.Cells["ranggesamt"].Value.ToString());
                    iDr["startnr"] = Convert.ToInt32(iRow.Cells["startnr"].Value.ToString());
                    // Handler and dog names span two lines each, with club and breed on the
                    // second. Without a participant record, the names stay empty and the birth
                    // date gets a fixed fallback.
                    iDr["hfname"] = (td != null ? hf.getNachnameAttr().toString() + " " +
                                                    hf.getVornameAttr().toString() + "\r\n" + hf.getVereinAttr().toString() : "");
                    iDr["hundname"] = (td != null ? h.getNameAttr().toString() + "\r\n" + h.getRasseAttr().toString() : "");
                    iDr["geburtstag"] = (td != null ? Convert.ToInt32(iRow.Cells["geburtstag"].Value.ToString()) : 19800101);
                    iDr["classsort"] = Convert.ToInt32(iRow.Cells["classsort"].Value.ToString());
                    iDr["teamid"] = Convert.ToInt32(iRow.Cells["teamid"].Value.ToString());
                    // A disq value other than "0" or "" sets the run's bit, and so does eliminiert
                    // "1". Example: first run disqualified, second clean gives 1; problems in both
                    // give 3.
                    disziplinsort = ((!iRow.Cells["disq"].Value.ToString().Equals("0") && !iRow.Cells["disq"].Value.ToString().Equals(""))
                                    ? dis | currTeilnehmerDis : dis);

                    string eliminiert = iRow.Cells["eliminiert"].Value.ToString();
                    float aLz = Convert.ToSingle(iRow.Cells["laufzeit"].Value.ToString());
                    dis = (eliminiert.Equals("1") ? disziplinsort | currTeilnehmerDis : disziplinsort);
                    iDr["dis"] = dis.ToString();
                    // The per-run status column shows "Dis" for any disq text. Otherwise it shows
                    // "OB" when the total is 26 or more.
                    iDr["dis" + currTeilnehmerDis] = (iRow.Cells["disq"].Value.ToString().Equals("") ?
                                                    (gesamt >= 26.0 ? "OB" : "") : "Dis");
                    iDr["rang" + currTeilnehmerDis] = (Convert.ToInt32(iRow.Cells["rang"].Value.ToString()) == 0 ? ""
                                        : iRow.Cells["rang"].Value.ToString());
                    iDr["pf" + currTeilnehmerDis] = Convert.ToInt32(iRow.Cells["fehler"].Value.ToString());
                    iDr["vw" + currTeilnehmerDis] = Convert.ToInt32(iRow.Cells["verweigerung"].Value.ToString());
                    // Times and totals are stored as two-decimal text. The Single columns parse
                    // that text back when the row is stored.
                    iDr["lz" + currTeilnehmerDis] = String.Format("{0:f2}", Convert.ToSingle(iRow.Cells["laufzeit"].Value.ToString()));
                    iDr["zf" + currTeilnehmerDis] = String.Format("{0:f2}", Convert.ToSingle(iRow.Cells["zeitfehler"].Value.ToString()));
                    iDr["ges" + currTeilnehmerDis] = String.Format("{0:f2}", Convert.ToSingle(iRow.Cells["gesamt"].Value.ToString()));
                    iDr["note" + currTeilnehmerDis] = iRow.Cells["note"].Value.ToString();
                    iDr["msec" + currTeilnehmerDis] = String.Format("{0:f2}", Convert.ToSingle(iRow.Cells["msec"].Value.ToString()));
                    string rang = iRow.Cells["rang"].Value.ToString();

                    iDr["tag" + currTeilnehmerDis] = Convert.ToInt32(iRow.Cells["tag"].Value.ToString());
                    iDr["started" + currTeilnehmerDis] = Convert.ToInt32(iRow.Cells["gestartet"].Value.ToString());
                    iDr["pos" + currTeilnehmerDis] = Convert.ToInt32(iRow.Cells["startpos"].Value.ToString());
                    iDr["dszsort" + currTeilnehmerDis] = Convert.ToInt32(iRow.Cells["disziplinsort"].Value.ToString());
                    iDr["elim" + currTeilnehmerDis] = Convert.ToInt32(iRow.Cells["resultid"].Value.ToString());
                    iDr["resultid" + currTeilnehmerDis] = Convert.ToInt32(iRow.Cells["resultid"].Value.ToString());
                    iDr["teamid" + currTeilnehmerDis] = Convert.ToInt32(iRow.Cells["teamid"].Value.ToString());
                    
                    // Once both runs' team ids are set and equal, the team is complete: faults,
                    // refusals, times and totals are summed, the row is added and a new row is
                    // started. Example: totals 10.00 + 5.50 give gesg 15.50.
                    String tmpTeamId1 = iDr["teamid1"].ToString();
                    String tmpTeamId2 = iDr["teamid2"].ToString();
                    if (tmpTeamId1.Equals(tmpTeamId2)) {
                        iDr["pfg"] = Convert.ToInt32(iDr["pf2"].ToString()) + Convert.ToInt32(iDr["pf1"].ToString());
                        iDr["vwg"] = Convert.ToInt32(iDr["vw2"].ToString()) + Convert.ToInt32(iDr["vw1"].ToString());
                        iDr["lzg"] = String.Format("{0:f2}", (float)(Convert.ToSingle(iDr["lz1"].ToString()) + Convert.ToSingle(iDr["lz2"].ToString())));
                        iDr["zfg"] = String.Format("{0:f2}", (float)(Convert.ToSingle(iDr["zf1"].ToString()) + Convert.ToSingle(iDr["zf2"].ToString())));
                        iDr["gesg"] = String.Format("{0:f2}", (float)(Convert.ToSingle(iDr["ges1"].ToString()) + Convert.ToSingle(iDr["ges2"].ToString())));
                        dtCombiResults.Rows.Add(iDr);
                        iDr = dtCombiResults.NewRow();
                        dis = 0x0;
                    }
                }
                // The grid now switches from the raw results to one row per team.
                DataView dvCombiResults = new DataView(dtCombiResults);

                this.dgvAwResults.DataSource = dvCombiResults;
                this.gbAwDrucken.Enabled = (dgvAwResults.RowCount > 0);

                // The mask comes first, so teams with no problem run (mask 0) sort ahead. Ties are
                // broken by total error and then by total run time. The mask is stored as the text
                // 0 to 3, so text order matches numeric order.
                dvCombiResults.Sort = "dis, gesg, lzg";
                dvCombiResults.RowFilter = "started1=1 AND started2=1 AND classsort=" + klasse.getKlassenNrAttr().toString()
                                            + " AND (dszsort1=" + disz1.getDisziplinNrAttr().toString() + " OR dszsort2=" + disz2.getDisziplinNrAttr().toString() + ")";
                // iCount is the next overall rank. It grows only for teams that qualify.
                int iCount = 0x1;
                float iGesamt = 0x0, jGesamt = 0x0;

                // The grid rows follow the sorted combined view, so ranks are handed out in
                // ranking order.
                foreach (DataGridViewRow iRow in this.dgvAwResults.Rows) {
                    Results res1 = Results.getResultById(dbConAF, Convert.ToInt32(iRow.Cells["resultid1"].Value));
                    Results res2 = Results.getResultById(dbConAF, Convert.ToInt32(iRow.Cells["resultid2"].Value));

                    int ParcId1 = res1.getParcoursIdAttr().intValue();
                    int ParcId2 = res2.getParcoursIdAttr().intValue();
                    // A run's course is taken from its stored parcours id. If that id is 0, the
                    // course is looked up by discipline, class and day.
                    Parcours ps1 = (ParcId1 > 0
                                    ? Parcours.getParamSetById(dbConAF, res1.getParcoursIdAttr().intValue())
                                    : Parcours.getParamSetByIds(dbConAF, res1.getDisziplinSortAttr().intValue(), res1.getClassSortAttr().intValue(), tag, turnierId));
                    Parcours ps2 = (ParcId2 > 0
                                    ? Parcours.getParamSetById(dbConAF, res2.getParcoursIdAttr().intValue())
                                    : Parcours.getParamSetByIds(dbConAF, res2.getDisziplinSortAttr().intValue(), res2.getClassSortAttr().intValue(), tag, turnierId));
                    if (ParcId1 == 0) {
                        res1.getParcoursIdAttr().setValue(0);
                        res1.syncMitDB(dbConAF);
                    }
                    if (ParcId2 == 0) {
                        res2.getParcoursIdAttr().setValue(0);
                        res2.syncMitDB(dbConAF);
                    }

                    // Without a course, the max time is 0, so any positive run time counts as over
                    // the limit.
                    int maxZeit1 = (ps1 != null) ? ps1.getMaxZeitAttr().intValue() : 0;
                    int maxZeit2 = (ps2 != null) ? ps2.getMaxZeitAttr().intValue() : 0;
                    iGesamt = Convert.ToSingle(iRow.Cells["ges1"].Value.ToString());
                    jGesamt = Convert.ToSingle(iRow.Cells["ges2"].Value.ToString());
                    float iLz = res1.getLaufzeitAttr().realValue();
                    float jLz = res2.getLaufzeitAttr().realValue();

                    // A team is ranked only with an empty mask, both times within their max times,
                    // and both totals below 26. Both runs' notes are then rebuilt with the same
                    // grade bands as the single ranking.
                    if ((Convert.ToInt16(iRow.Cells["dis"].Value.ToString()) <= 0 && !(iLz > (float)maxZeit1) && !(jLz > (float)maxZeit2))
                        && iGesamt < 26.0 && jGesamt < 26.0) {
                        string iNote = Math.Floor(iGesamt) + " " + (iLz > 0 ? (iGesamt < 6 ? "V"
                                                                    : (iGesamt < 16 ? "SG"
                                                                        : (iGesamt < 26 ? "G"
                                                                            : "OB")))
                                                                : "");

                        string jNote = Math.Floor(jGesamt) + " " + (jLz > 0 ? (jGesamt < 6 ? "V"
                                                                    : (jGesamt < 16 ? "SG"
                                                                        : (jGesamt < 26 ? "G"
                                                                            : "OB")))
                                                                : "");

                        // Both runs of a ranked team receive the same overall rank, and the grid
                        // shows it in rangges.
                        if (res1 != null) {
                            res1.getRangGesamtAttr().setValue(iCount);
                            res1.getNoteAttr().setValue(iNote);
                        }
                        if (res2 != null) {
                            res2.getRangGesamtAttr().setValue(iCount);
                            res2.getNoteAttr().setValue(jNote);
                        }
                        int tmpCount = iCount;
                        iRow.Cells["rangges"].Value = tmpCount;
                        iCount++;
                    } else {
                        if (res1 != null) {
                            res1.getRangGesamtAttr().setValue(0);
                            double tMax = (double)maxZeit1;
                            res1.getEliminiertAttr().setValue((iLz > tMax) ? "1" : "0");
                            if (iLz > tMax) {
                                res1.getNoteAttr().setValue("> Max");
                                iRow.Cells["dis1"].Value = "> Max";
                            }
                            res1.syncMitDB(dbConAF);
                        }
                        if (res2 != null) {
                            res2.getRangGesamtAttr().setValue(0);
                            double tMax = (double)maxZeit2;
                            res2.getEliminiertAttr().setValue((jLz > tMax) ? "1" : "0");
                            if (jLz > tMax) {
                                res2.getNoteAttr().setValue("> Max");
                                iRow.Cells["dis2"].Value = "> Max";
                            }
                            res2.syncMitDB(dbConAF);
                        }
                        iRow.Cells["rangges"].Value = "";
                    }
                    // Both results are written back after either branch. This includes the ranked
                    // case, which set values without syncing.
                    res1.syncMitDB(dbConAF);
                    res2.syncMitDB(dbConAF);
                }

                // Titles, widths and alignment are applied only when the view has rows. Columns
                // past the width table are hidden.
                if (dvCombiResults.Count > 0) {
                    int I = 0x0;
                    foreach (String iHeader in this.dgvAwHeaderNames) {
                        if (I < this.dgvAwColWidth.Length) {
                            dgvAwResults.Columns[iHeader].HeaderText = dgvAwHeaderTitles[I];
                            dgvAwResults.Columns[iHeader].Width = dgvAwColWidth[I];
                            if (iHeader.Equals("hfname") || iHeader.Equals("hundname"))
                                dgvAwResults.Columns[iHeader].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                            else if (iHeader.Equals("verweigerung") || iHeader.Equals("fehler"))
                                dgvAwResults.Columns[iHeader].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            else
                                dgvAwResults.Columns[iHeader].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        } else
                            dgvAwResults.Columns[iHeader].Visible = false;
                        I++;
                    }
                    // The N2 format makes the time, total and speed columns show two decimals.
                    this.dgvAwResults.Columns["lzg"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["lz1"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["lz2"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["zfg"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["zf1"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["zf2"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["gesg"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["ges1"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["ges2"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["msec1"].DefaultCellStyle.Format = "N2";
                    this.dgvAwResults.Columns["msec2"].DefaultCellStyle.Format = "N2";
                }

                // Column indices follow the order of dgvAwHeaderNames. 4–9 is the first-run block,
                // 10–15 the second-run block and 16–23 the block of sums.
                foreach (DataGridViewColumn iCol in this.dgvAwResults.Columns) {
                    if (iCol.Index > 3 && iCol.Index < 10) {
                        Color bkgCol = Color.Azure;
                        iCol.DefaultCellStyle.BackColor = bkgCol;
                    } else if (iCol.Index > 9 && iCol.Index < 16) {
                        Color bkgCol = Color.LavenderBlush;
                        iCol.DefaultCellStyle.BackColor = bkgCol;
                    } else if (iCol.Index > 15 && iCol.Index < 24) {
                        Color bkgCol = Color.Honeydew;
                        iCol.DefaultCellStyle.BackColor = bkgCol;
                    }
                }

                // Each discipline's course parameters and judge are looked up for the chosen class
                // and day, just as in the single ranking.
                Parcours psDisz1 = Parcours.getParamSetByIds(dbConAF, disz1.getDisziplinNrAttr().intValue(), klasse.getKlassenNrAttr().intValue(), tag, turnierId);
                Parcours psDisz2 = Parcours.getParamSetByIds(dbConAF, disz2.getDisziplinNrAttr().intValue(), klasse.getKlassenNrAttr().intValue(), tag, turnierId);

                Richter lr1 = Richter.getRichterById(dbConF, (psDisz1 != null ? psDisz1.getLrIdAttr().intValue() : 0));
                Richter lr2 = Richter.getRichterById(dbConF, (psDisz2 != null ? psDisz2.getLrIdAttr().intValue() : 0));

                // Missing judges show the placeholder. The title reorder is applied to the first
                // judge's name.
                this.tbAwLr1.Text = (lr1 != null ? lr1.getVornameAttr().toString() + " " + lr1.getNachnameAttr().toString() : "- nicht gesetzt -");
                this.tbAwLr1.Text = Regex.Replace(this.tbAwLr1.Text, @"([^ ]+ )(Dr. )([^ ]+)$", "$2$1$3");
                this.tbAwLr2.Text = (lr2 != null ? lr2.getVornameAttr().toString() + " " + lr2.getNachnameAttr().toString() : "- nicht gesetzt -");
                this.lAwRanglisteDisziplin.Text = "Rangliste Kombiwertung:  " + cbAwKombiDisziplin1.Text + " / " + cbAwKombiDisziplin2.Text;
                this.lAwKlasse.Text = cbAwKombiKlasse.Text;
                this.lAwAnzahl.Text = "Anzahl:  " + dvCombiResults.Count;

                // The parameter boxes are filled only when both parameter sets exist. Otherwise
                // the boxes keep what an earlier selection put there.
                if (psDisz1 != null && psDisz2 != null) {
                    this.tbAwSollZeit1.Text = psDisz1.getStdZeitAttr().toString();
                    this.tbAwSollZeit2.Text = psDisz2.getStdZeitAttr().toString();
                    this.tbAwMaxZeit1.Text = psDisz1.getMaxZeitAttr().toString();
                    this.tbAwMaxZeit2.Text = psDisz2.getMaxZeitAttr().toString();
                    this.tbAwLaenge1.Text = psDisz1.getLaengeAttr().toString();
                    this.tbAwLaenge2.Text = psDisz2.getLaengeAttr().toString();
                    this.tbAwMSec1.Text = String.Format("{0:f2}", Convert.ToSingle(psDisz1.getMsecAttr().toString()));
                    this.tbAwMSec2.Text = String.Format("{0:f2}", Convert.ToSingle(psDisz2.getMsecAttr().toString()));
                    this.tbAwFaktor1.Text = String.Format("{0:f2}", Convert.ToSingle(psDisz1.getFaktorAttr().toString()));
                    this.tbAwFaktor2.Text = String.Format("{0:f2}", Convert.ToSingle(psDisz2.getFaktorAttr().toString()));
                    this.tbAwMinMSek1.Text = String.Format("{0:f2}", Convert.ToSingle(psDisz1.getMinMsecAttr().toString()));
                    this.tbAwMinMSek2.Text = String.Format("{0:f2}", Convert.ToSingle(psDisz2.getMinMsecAttr().toString()));
                }
                // The swapped backup calls close the bracket opened before the combined ranking
                // was built.
                DBConnect.BackupDatabase(dbConF, dbCon);
                DBConnect.BackupDatabase(dbConAF, dbConA);
            }
            // The resize handler runs for every sender, whether or not a ranking was built.
            this.dgvAwResults_Resize(this.dgvAwResults, null);
       }
    }
}
