/*
 * Scores agility runs and handles the tournament-office actions of the main form. The scoring pass
 * filters a result view to one class, discipline and day, sorts it best first, and rewrites each
 * row's fault total, time faults, speed, grade and rank flag. In dynamic disciplines it first
 * derives the standard and maximum time from the top row and saves them on the course record. The
 * import handlers exchange the tournament id with the import dialogs through static fields, then
 * rebuild the tournament list and class labels and re-run the selection handler. Other handlers
 * create result rows per team, assign the judge of a course, and swap start numbers in both teams
 * and results.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AgilityDbBib;
using DBFramework;
using VerwaltungDbBib;

namespace CydeFen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The grid passed in picks both the data and the connection: dgvAwResults uses its own
        /// bound DataView and dbConAF, any other grid uses dvLive and dbConA.
        /// </summary>
        private void calculateResults(Disziplinen disziplin, Klassen klasse, int tag, DataGridView dgv, bool recalc)
        {
            var klassenNr = klasse.getKlassenNrAttr().toString();
            var disziplinNr = disziplin.getDisziplinNrAttr().toString();
            var parcours = Parcours.getParamSetByIds(dgv.Equals(dgvAwResults) ? dbConAF : dbConA, disziplin.getDisziplinNrAttr().intValue(),
                klasse.getKlassenNrAttr().intValue(), tag, turnierId);
            // A missing course record leaves length, maximum and standard time at 0. With maxZeit
            // 0, every run with a positive time counts as over the maximum further down.
            var laenge = Convert.ToSingle((parcours != null) ? parcours.getLaengeAttr().intValue() : 0);
            var maxZeit = Convert.ToSingle((parcours != null) ? parcours.getMaxZeitAttr().intValue() : 0);
            var stdZeit = Convert.ToSingle((parcours != null) ? parcours.getStdZeitAttr().intValue() : 0);
            Single leistung;
            var bDynamisch = disziplin.getDynamischAttr().intValue() == 1;

            // Ergebnistabelle (bzw. DataView) je nach Aufrufer bestimmen
            DataView resultView;
            if (dgv.Equals(dgvAwResults))
            {
                resultView = (DataView) dgv.DataSource;
            }
            else
            {
                resultView = dvLive;
            }


            if (resultView != null)
            {
                var tagInt = tag;
                // Class and discipline numbers are pasted into the filter as text. The same
                // classsort, disziplinsort and tag columns are filled when result rows are created
                // in button9_Click.
                resultView.RowFilter = "gestartet=1 and classsort=" + klassenNr +
                                       " and disziplinsort=" + disziplinNr +
                                       " and tag=" + tagInt;
                // The sort puts non-disqualified rows with the lowest total, then the fastest
                // time, first. The dynamic block below reads only that first row.
                resultView.Sort = "gestartet desc, disq asc, gesamt asc, laufzeit asc, startnr asc";
            }

            ////////////////////////////////
            // Kalulation der Plazierungen:
            // alle Results mit Filter "gestartet=1 and
            //   classsort = selected classsort
            //   and disziplinsort = selected disziplinsort
            //   and tag = selected tag
            // bei jeder Zeile:
            // - Berechnung Fehlerpunkte
            // - Berechnung Leistung = Länge/Laufzeit
            // - Berechnung Sekunden über Zeit
            // - Berechnung Wertung gesamt = Sekunden über Zeit + Fehlerpunkte
            //wenn disqualifiziert
            // - wertung gesamt = 0

            var nr = 0;
            foreach (DataRowView rowView in resultView)
            {
                // Stored 0/1 flags are turned into "" or "X" in the row itself, so later passes
                // and the grid see the display form.
                if (rowView.Row["disq"].ToString().Equals("0")) rowView.Row["disq"] = "";
                if (rowView.Row["disq"].ToString().Equals("1")) rowView.Row["disq"] = "X";
                var bDisq = (rowView.Row["disq"].ToString().Equals("X") ? 1 : 0) != 0;
                // Convert.ToInt16 and Convert.ToSingle throw on an empty or non-numeric cell,
                // which aborts the whole pass.
                var nFehler = Convert.ToInt16(rowView.Row["fehler"].ToString());
                var nVerweigerung = Convert.ToInt16(rowView.Row["verweigerung"].ToString());
                float fStrafpunkte = Convert.ToInt16(rowView.Row["strafpunkte"].ToString());
                float fLaufzeit = Convert.ToSingle(rowView.Row["laufzeit"].ToString());
                float fWertung = Convert.ToSingle(rowView.Row["gesamt"].ToString());

                // Each fault and each refusal costs 5 points, e.g. 2 faults and 1 refusal give 15.
                var nCapFHE = ((nVerweigerung) + (nFehler)) * 5;
                int nFHE;
                // nFHE keeps the larger of the stored penalty points and the computed 5-point
                // total. Stored 10 with computed 15 gives 15; stored 20 gives 20. Only nFHE is
                // written back to strafpunkte.
                if (fStrafpunkte - nCapFHE < 0)
                {
                    nFHE = nCapFHE;
                }
                else
                {
                    nFHE = (int) fStrafpunkte;
                }

                // The computed 5-point total, not nFHE, is the fault part of the total below.
                float fVerweigerung = (nCapFHE);

                var fLWertung = (fWertung - fVerweigerung);
                if (fLWertung < 0)
                    fWertung = fVerweigerung;

                // Runs once per call, on the first row of the sorted view, before that row itself
                // is scored. Every row, including the first, is then scored against the new times.
                if (bDynamisch && nr == 0)
                {
                    // Example: length 180 m, best time 40 s gives 4.5 m/s, above 1.5. With factor
                    // 2 the time becomes ceil(80) = 80. Otherwise the stored standard time is
                    // kept.
                    if (fLaufzeit > 0 &&
                        ((((float) laenge) / fLaufzeit) > 1.5))
                        leistung = (Single) Math.Ceiling(disziplin.getFaktorAttr().realValue()*fLaufzeit);
                    else
                        leistung = stdZeit;
                    // If the derived time implies a speed below the minimum, it is cut to the time
                    // at that speed. Example: 180/80 = 2.25 < 2.5 gives floor(180/2.5) = 72.
                    if ((((float) laenge) / leistung) < disziplin.getMinMSecAttr().realValue())
                        leistung = (Single) Math.Floor(laenge / disziplin.getMinMSecAttr().realValue());
                    stdZeit = leistung;
                    // The maximum time is the standard time times maxFaktor, rounded up. With a
                    // maxFaktor of 1.5, 72 gives 108.
                    maxZeit = (Single) Math.Ceiling(maxFaktor*stdZeit);
                    tbBueroSollzeit.Text = ((int) stdZeit).ToString();
                    tbBueroMaxzeit.Text = ((int) maxZeit).ToString();
                    if (parcours != null)
                    {
                        parcours.getFaktorAttr().setValue(disziplin.getFaktorAttr().realValue());
                        parcours.getMinMsecAttr().setValue(disziplin.getMinMSecAttr().realValue());
                        parcours.getStdZeitAttr().setValue((int) stdZeit);
                        parcours.getMaxZeitAttr().setValue((int) maxZeit);
                        // The course is saved through the same connection it was loaded from, so
                        // the derived times persist for later calls.
                        parcours.syncMitDB(dgv.Equals(dgvAwResults) ? dbConAF : dbConA);
                    }
                    // Setting nr stops the dynamic times from being derived again for later rows
                    // in this call.
                    nr = 1;
                }


                // This is float division, so a time of 0 gives infinity or NaN instead of
                // throwing. The value is only stored when the time is positive.
                var strMSec = (Single) (laenge/fLaufzeit);

                // Time faults are the seconds over the standard time and never negative. For
                // example, 75.3 s against 72 gives 3.3.
                var fLeistung = ((fLaufzeit - stdZeit) > 0 ? (Single) (fLaufzeit - stdZeit) : 0f);
                // The total replaces whatever was read from gesamt, e.g. 15 fault points plus 3.3
                // time faults gives 18.3.
                fWertung = fVerweigerung + fLeistung;

                var bMaxZeit = fLaufzeit > maxZeit;

                String sNote;
                String sTWertung;
                // Grades by total: below 6 is V, below 16 SG, below 26 G, anything higher OB. A
                // row with no time gets an empty grade.
                if (bDisq)
                    sNote = "Dis";
                else
                    sNote = (fLaufzeit > 0)
                        ? (fWertung < 6
                            ? "V"
                            : (fWertung < 16
                                ? "SG"
                                : (fWertung < 26 ? "G" : "OB")))
                        : "";
                // The total is shown rounded down with its grade, so 18.3 becomes "18 G".
                var iWertung = Math.Floor(fWertung);
                sTWertung = iWertung.ToString() + " " + sNote;

                var sNoteMaxZeit = bMaxZeit ? "> Max" : sTWertung;

                // Non-disqualified rows with no positive time are left unchanged apart from the
                // disq flag normalisation.
                if (!bDisq)
                {
                    if (fLaufzeit > 0)
                    {
                        // An X in rang marks a run above 25 points or over the maximum time.
                        var szRang = fWertung > 25 || bMaxZeit ? "X" : "";
                        rowView.Row["rang"] = szRang;
                        var bEliminiert = bMaxZeit ? "1" : "0";
                        rowView.Row["eliminiert"] = bEliminiert;
                        rowView.Row["gesamt"] = fWertung;
                        rowView.Row["strafpunkte"] = nFHE;
                        rowView.Row["zeitfehler"] = fLeistung;
                        rowView.Row["msec"] = strMSec;
                        rowView.Row["note"] = sNoteMaxZeit;
                    }
                }
                else
                {
                    // A disqualified run is forced to started, with zeroed totals, time faults and
                    // speed.
                    rowView.Row["rang"] = "X";
                    rowView.Row["gestartet"] = 1;
                    rowView.Row["gesamt"] = 0;
                    rowView.Row["strafpunkte"] = 0;
                    rowView.Row["zeitfehler"] = 0;
                    rowView.Row["msec"] = 0;
                    rowView.Row["note"] = "0 Dis";
                }
            }
        }

        /// <summary>
        /// ImportCaniva exchanges its database path, tournament id and name through static fields.
        /// They are set before the modal dialog and read after it closes.
        /// </summary>
        private void btnCanivaImport_Click(object sender, EventArgs e)
        {
            var fCanImport = new ImportCaniva();
            ImportCaniva.DBPath = DBPath;
            fCanImport.ShowDialog();
            turnierId = ImportCaniva.turnierId;

            // Only a tournament that exists after the import rebuilds the list; otherwise the
            // selection texts are cleared.
            if (VerwaltungDbBib.Turnier.getTurnierById(dbCon, turnierId) != null)
            {
                // Turnierliste nach dem Canivaimport erneuern
                var turnierView = VerwaltungDbBib.Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(dbCon, 0, 1);
                var neuesTurnier = turnierView.NewRow();
                //Neue Zeile an 2. Stelle
                neuesTurnier["bezeichnung"] = "Neues Turnier aus B-Sys Importieren";
                // The placeholder row sits at index 1 of the list bound to the combo box.
                turnierView.Rows.InsertAt(neuesTurnier, 1);

                cbTurnierAuswahl.DataSource = turnierView;

                // Das importierte Turnier wird in der Kombobox für die Auswahl des Turniers ausgewählt
                for (var i = 0; i < turnierView.Rows.Count; i++)
                {
                    // The imported tournament is found by its name. If several rows share that
                    // name, the last one stays selected.
                    if (turnierView.Rows[i]["bezeichnung"].ToString().Equals(ImportCaniva.turnierName)) cbTurnierAuswahl.SelectedIndex = i;
                }

                // Die Buttons werden nach den vorhandenen Klassen benannt:
                var klassenView =
                     AgilityDbBib.Klassen.getKlassenListeByName(dbConA, "", 1, turnierId);
                foreach (DataRow klasseRow in klassenView.Rows)
                {
                    // Only rows whose klassennr equals the strings "1", "2" or "3" rename the
                    // three class radio buttons.
                    if (klasseRow["name"].ToString().Equals("Gesamt")) // Zusätzliche Wertung wird ignoriert
                        continue;
                    if (klasseRow["klassennr"].Equals("1")) rbHundClass1.Text = klasseRow["name"].ToString();
                    if (klasseRow["klassennr"].Equals("2")) rbHundClass2.Text = klasseRow["name"].ToString();
                    if (klasseRow["klassennr"].Equals("3")) rbHundClass3.Text = klasseRow["name"].ToString();
                }
            }
            else
            {
                cbTurnierAuswahl.Text = "";
                tbTurnierAuswahl.Text = "";
            }
            // Called in both branches so the rest of the form reloads for whatever tournament is
            // now selected.
            cbTurnierAuswahl_SelectedIndexChanged(sender, e);
        }

        private void btnBSysImport_Click(object sender, EventArgs e)
        {
            ImportBSys fBSysImport = new ImportBSys();
            ImportBSys.DBPath = DBPath;
            // Passing the current id lets the dialog start from the selected tournament. The id it
            // leaves behind is read back afterwards.
            ImportBSys.turnierId = turnierId;
            fBSysImport.ShowDialog();

            cbTurnierEdit.Checked = false;
            btnEdit_Click(btnTurEdit, null);

            turnierId = ImportBSys.turnierId;

            VerwaltungDbBib.Turnier turnier = VerwaltungDbBib.Turnier.getTurnierById(dbCon, turnierId);

            if (turnier != null)
            {
                var idVerein = turnier.getVeranstalterIdAttr().intValue();

                // Turnierliste nach dem B-Sys-Import erneuern:
                var turnierView = VerwaltungDbBib.Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(dbCon, 0, 1);
                var neuesTurnier = turnierView.NewRow();
                //Neue Zeile an 2. Stelle
                neuesTurnier["bezeichnung"] = "Neues Turnier aus B-Sys Importieren";
                turnierView.Rows.InsertAt(neuesTurnier, 1);

                cbTurnierAuswahl.DataSource = turnierView;

                // Das importierte Turnier wird in der Kombobox für die Auswahl des Turniers ausgewählt
                for (var i = 0; i < turnierView.Rows.Count; i++)
                {
                    // Unlike the Caniva handler, the tournament is matched by its id rather than
                    // its name.
                    if (turnierView.Rows[i]["turnierid"].ToString().Equals(ImportBSys.turnierId.ToString()))
                        cbTurnierAuswahl.SelectedIndex = i;

                }

                // Die Buttons werden nach den vorhandenen Klassen benannt:
                var klassenView = AgilityDbBib.Klassen.getKlassenListeByName(dbConA, "", 1, turnierId);
                foreach (DataRow klasseRow in klassenView.Rows)
                {
                    if (klasseRow["name"].ToString().Equals("Gesamt")) // Zusätzliche Wertung wird ignoriert
                        continue;
                    if (klasseRow["klassennr"].Equals("1")) rbHundClass1.Text = klasseRow["name"].ToString();
                    if (klasseRow["klassennr"].Equals("2")) rbHundClass2.Text = klasseRow["name"].ToString();
                    if (klasseRow["klassennr"].Equals("3")) rbHundClass3.Text = klasseRow["name"].ToString();
                }
                // A missing organiser (-1) or regional group (< 1) leaves the edit box unchecked
                // and focuses the organiser field for completion.
                if (idVerein == -1 || turnier.getLandesGrpIdAttr().intValue() < 1)
                {
                    MessageBox.Show("Bitte ergänzen Sie noch den Veranstalter und den Verband, dem der Veranstalter angehört");
                    cbTurnierEdit.Checked = false;
                    btnEdit_Click(btnTurEdit, null);
                    tbTurnierVerein.Focus();
                }
                else
                {
                    cbTurnierEdit.Checked = true;
                    btnEdit_Click(btnTurEdit, null);
                }
            }
            else
            {
                cbTurnierAuswahl.Text = "";
                tbTurnierAuswahl.Text = "";
            }
            // A form shown with ShowDialog is not disposed when closed, so it is disposed here.
            fBSysImport.Dispose();
            cbTurnierAuswahl_SelectedIndexChanged(sender, e);
        }


        /// <summary>
        /// The text box shows the chosen judge's first two name parts, and the picker combo box
        /// hides again.
        /// </summary>
        private void cbBueroLr_SelectedIndexChanged(object sender, EventArgs e)
        {
            var lrName = getLeistungsrichterNamen((string)cbBueroLr.GetItemText(cbBueroLr.SelectedItem));
            tbBueroLr.Text = lrName[0] + " " + lrName[1];
            cbBueroLr.Visible = false;
        }

        /// <summary>
        /// Entering the read-only style text box swaps in the combo box for picking a judge.
        /// </summary>
        private void tbBueroLr_Enter(object sender, EventArgs e)
        {
            cbBueroLr.Visible = true;
            cbBueroLr.Focus();
        }

        private void cbBueroLr_TextChanged(object sender, EventArgs e)
        {
            // Throws if the day box is empty or not a number.
            var tag = Convert.ToInt32(cbBueroTag.Text);
            // The first whitespace-free token becomes the first name and the rest the surname,
            // e.g. "A B C" gives "A" and "B C". Text without whitespace does not match, so both
            // parts are the whole text.
            var vorname = Regex.Replace(cbBueroLr.Text, @"([^\s]+)\s+(.*$)", "$1");
            var nachname = Regex.Replace(cbBueroLr.Text, @"([^\s]+)\s+(.*$)", "$2");
            var richter = Richter.getRichterByName(dbCon, vorname, nachname);
            if (richter == null) // try reverse, in case there was no match this way
            {
                // The name is also tried with its parts swapped; if neither order finds a judge,
                // nothing is changed.
                richter = Richter.getRichterByName(dbCon, nachname, vorname);
                if (richter == null)
                    return;
            }

            var disziplin = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId);
            var klasse = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId);
            if (disziplin != null && klasse != null)
            {
                // The judge is stored on the course of the selected discipline, class and day, but
                // only when all three records exist.
                var parcours = Parcours.getParamSetByIds(dbConA, disziplin.getDisziplinNrAttr().intValue(),
                    klasse.getKlassenNrAttr().intValue(), tag, turnierId);
                if (parcours != null)
                {
                    parcours.getLrIdAttr().setValue(richter.getRichterIdAttr().intValue());
                    parcours.syncMitDB(dbConA);
                }
            }


            // falls Richter-Start-Tab geöffnet ist den Richter namen hier auch korrigieren, Eingabe muss aber überprüft werden
            if (fWk != null)
            {
                var lrName = getLeistungsrichterNamen(cbBueroLr.Text);
                fWk.lLeistungsrichter.Text = lrName[0] + " " + lrName[1];
                // The label turns red while the office text box holds no judge name.
                fWk.lLeistungsrichter.BackColor = tbBueroLr.Text.Equals("") ? Color.Red : Color.Gainsboro;
            };
        }

        private void rbBueroChangeStartPos_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing sort by start number clears the reverse and previous-order options.
            if (rbBueroSortStartNr.Checked) this.rbBueroReverseStartPos.Checked = false;

            if (rbBueroSortStartNr.Checked) this.rbBueroSortFromBefore.Checked = false;
        }


        private void button9_Click(object sender, EventArgs e)
        {
            // Creates result rows for every team of the current tournament.
            var teamView = TeilnehmerDisplay.getAllTeilnehmerByWkId(dbConA, "teamnr", turnierId);
            foreach (DataRow teamRow in teamView.Rows)
            {
                var dogTeam = TeilnehmerDisplay.getTeilnehmerByTeamId(dbConA,
                    Convert.ToInt32(teamRow["teamid"].ToString()), turnierId);
                if (dogTeam != null)
                {
                    var klasseId = Convert.ToInt32(teamRow["classId"].ToString());
                    var klTeam = Klassen.getKlasseById(dbConA, klasseId);
                    var teamId = Convert.ToInt32(teamRow["teamid"].ToString());
                    // Tabelle Results anlegen. Eintrag für Einzelaufrufe:
                    var nLauf = 0;
                    // Each ';'-separated segment is one run and gives the day number, starting at
                    // 1. Inside a segment, a '1' at position n selects discipline number n.
                    // Position 0 never creates a result, so "0110;0001" gives disciplines 1 and 2
                    // on day 1 and 3 on day 2.
                    var arrDisc = dogTeam.getCapDiszNrAttr().toString().Split(';');
                    for (var i = 0; i < arrDisc.Length; i++)
                    {
                        var actualSingleCall = arrDisc[i];
                        nLauf++;
                        for (var ii = 0; ii < actualSingleCall.Length; ii++)
                        {
                            var nDiscId = actualSingleCall.Substring(ii, 1).Equals("1") ? ii : 0;
                            if (nDiscId > 0)
                            {
                                var disziplin = Disziplinen.getDisziplinByDisziplinNr(dbConA, nDiscId, turnierId);
                                // A null result skips the row. The class and discipline numbers
                                // set on it become the sort and filter keys used by
                                // calculateResults.
                                var sResult = Results.getNeuesResult(dbConA, klasseId,
                                    disziplin.getDisziplinIdAttr().intValue(), teamId, nLauf, turnierId);
                                if (sResult != null)
                                {
                                    sResult.getStartNrAttr().setValue(teamRow["startnr"].ToString());
                                    sResult.getStartPosAttr().setValue(teamRow["startpos"].ToString());
                                    sResult.getClassSortAttr().setValue(klTeam.getKlassenNrAttr().intValue());
                                    sResult.getDisziplinSortAttr().setValue(disziplin.getDisziplinNrAttr().intValue());
                                    sResult.getTagAttr().setValue(nLauf);
                                    sResult.syncMitDB(dbConA);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void navTurnierChg1_TextChanged(object sender, EventArgs e)
        {
            // Editing the first start number clears the partner number, so a stale pair cannot be
            // swapped.
            if (sender.Equals(navTurnierChg))
            {
                navTurnierCbChg.Text = "";
            }

            // The swap button is enabled only while both start numbers are filled in.
            navTurnierBtnChange.Enabled = (!navTurnierChg.Text.Equals("") && !navTurnierCbChg.Text.Equals("")) ? true : false;
        }

        private void navTurnierBtnChange_Click(object sender, EventArgs e)
        {
            if (!navTurnierChg.Text.Equals("") && !navTurnierCbChg.Text.Equals(""))
            {
                var dg = dgTurTeams;
                // The current grid row is kept so the same position can be selected after the grid
                // is refilled.
                var rowIndex = dg.CurrentCell.RowIndex;

                // Both numbers are parsed, which throws on non-numeric text. Both teams are looked
                // up before anything is written, so a missing team aborts without a half-done
                // swap.
                int nChg = Convert.ToInt32(navTurnierChg.Text);
                int nCbChg = Convert.ToInt32(navTurnierCbChg.Text);
                var team2 = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, nChg, turnierId);
                var team1 = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, nCbChg, turnierId);
                if (team1 == null || team2 == null)
                    return;
                // The start position is set equal to the new start number for both teams.
                team2.getStartNrAttr().setValue(nCbChg);
                team2.getStartPosAttr().setValue(nCbChg);
                team2.syncMitDB(dbConA);
                team1.getStartNrAttr().setValue(nChg);
                team1.getStartPosAttr().setValue(nChg);
                team1.syncMitDB(dbConA);
                // Results ändern für team2 (nCbChg = neue Startnr)
                var resultView = Results.getResultList(dbConA, "teamid", 0,0,team2.getTeamIdAttr().intValue(),0, turnierId);
                foreach (DataRow resultRow in resultView.Rows)
                {
                    var result = Results.getResultById(dbConA, Convert.ToInt32(resultRow["resultid"].ToString()));
                    result.getStartNrAttr().setValue(nCbChg);
                    result.getStartPosAttr().setValue(nCbChg);
                    result.syncMitDB(dbConA);
                }
                // Results ändern für team1 (nChg = neue Startnr)
                resultView = Results.getResultList(dbConA, "teamid", 0, 0, team1.getTeamIdAttr().intValue(), 0, turnierId);
                foreach (DataRow resultRow in resultView.Rows)
                {
                    var result = Results.getResultById(dbConA, Convert.ToInt32(resultRow["resultid"].ToString()));
                    result.getStartNrAttr().setValue(nChg);
                    result.getStartPosAttr().setValue(nChg);
                    result.syncMitDB(dbConA);
                }

                navTurnierChg.Text = "";
                navTurnierCbChg.Text = "";
                // Refilling the grid reflects the swap. The inputs are cleared first so the button
                // is disabled again.
                fillDgViewTeams(null);
                dgTurTeams.Focus();
                dgTurTeams.CurrentCell = dgTurTeams.Rows[rowIndex].Cells[0];
            }
        }
    }
}
