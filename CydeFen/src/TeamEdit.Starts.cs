/*
 * Fills the dog fields of the team dialog, toggles a team's or the tournament's per-day discipline
 * selection from grid clicks, prices the entry and keeps the team's result rows in step. A
 * selection is a semicolon-separated string with one 20-character segment of '0' and '1' per day.
 * The day count comes from the tournament's getSchutzTageAttr, and a character's index is the
 * discipline number held in the grid's disziplinid column. A grid click rewrites such a string and
 * saves it to the participant, to newTeamDsz for an unsaved team, or to the tournament when the
 * start number label reads "0". It then refreshes the grid through fillDataGridTeamStart and
 * recomputes the fee, while setResultsOfTeam creates, fills or deletes Results rows per day and
 * discipline, using the binTur masks.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using VerwaltungDbBib;
using AgilityDbBib;
using DBFramework;

namespace CydeFen
{
    /// <summary>
    /// Klasse für das Dialogfenster zur Erfassung der Daten von Teams eines Startkatalogs. In diesem Fenster können die Daten eines neuen Teams direkt eingetragen und gespeichert werden, oder aber Daten eines bereit bestehenden Teams aus dem Dialogfenster in das Hauptfenster geholt werden
    /// </summary>
    public partial class TeamEdit : Form
    {
        /// <summary>
        /// Methode, die die Textfelder für die Erfassung der Hundedaten mit den Daten des übergebenen Hundes füllt
        /// </summary>
        private void setHdFields(Hund hund)
        {
            // Copies the dog's stored attributes into the edit controls. Owner fields are filled
            // only when the owner record is found; otherwise they keep whatever they showed
            // before.
            tbHdName.Text = ((DBFramework.DBAttrString)hund.getNameAttr()).toString();
            tbHdNameZusatz.Text = ((DBFramework.DBAttrString)hund.getZusatzAttr()).toString();
            tbHdChipNr.Text = ((DBFramework.DBAttrString)hund.getChipNrAttr()).toString();
            tbHdTaetoNr.Text = ((DBFramework.DBAttrString)hund.getTaetoNrAttr()).toString();
            tbHdZbNr.Text = ((DBFramework.DBAttrString)hund.getZbNrAttr()).toString();
            tbHdLbNr.Text = ((DBFramework.DBAttrString)hund.getLbNrAttr()).toString();
            // Dates are stored as year-month-day digit strings, and a non-empty value is rewritten
            // to day.month.year. For example, "20190315" splits into 2019, 03 and 15 and becomes
            // "15.03.2019". A value the pattern does not match comes back from Regex.Replace
            // unchanged.
            if (!((DBFramework.DBAttrString)hund.getWurftagAttr()).toString().Equals("") && Regex.Matches(((DBFramework.DBAttrString)hund.getWurftagAttr()).toString(), @"(\d\d\d\d)(\d\d)(\d+)") != null)
            {
                dpHdWurftag.Text = Regex.Replace(((DBFramework.DBAttrString)hund.getWurftagAttr()).toString(), @"(\d\d\d\d)(\d\d)(\d+)", "$3.$2.$1");
            }
            else
            {
                // An empty birth date stays empty.
                dpHdWurftag.Text = ((DBFramework.DBAttrString)hund.getWurftagAttr()).toString();
            }
            // The masked text box mirrors the date picker text so both controls show the same
            // date.
            mtbHdWurftag.Text = dpHdWurftag.Text;
            // The vaccination date goes through the same conversion as the birth date above.
            if (!((DBFramework.DBAttrString)hund.getImpfdatumAttr()).toString().Equals("") && Regex.Matches(((DBFramework.DBAttrString)hund.getImpfdatumAttr()).toString(), @"(\d\d\d\d)(\d\d)(\d+)") != null)
            {
                dpHdImpfdatum.Text = Regex.Replace(((DBFramework.DBAttrString)hund.getImpfdatumAttr()).toString(), @"(\d\d\d\d)(\d\d)(\d+)", "$3.$2.$1");
            }
            else
            {
                dpHdImpfdatum.Text = ((DBFramework.DBAttrString)hund.getImpfdatumAttr()).toString();
            }
            mtbHdImpfdatum.Text = dpHdImpfdatum.Text;
            tbHdFarbe.Text = ((DBFramework.DBAttrString)hund.getFarbeAttr()).toString();
            tbHdTierarzt.Text = ((DBFramework.DBAttrString)hund.getTierarztAttr()).toString();
            tbHdRasse.Text = ((DBFramework.DBAttrString)hund.getRasseAttr()).toString();
            // Size code 4 or 1 checks Maxi, 3 checks Midi and 2 checks Mini; any other value
            // leaves all three unchecked.
            rbHdMaxi.Checked = (((DBFramework.DBAttrInt)hund.getMinMaxAttr()).intValue() == 4 || ((DBFramework.DBAttrInt)hund.getMinMaxAttr()).intValue() == 1 ? true : false);
            rbHdMidi.Checked = ((DBFramework.DBAttrInt)hund.getMinMaxAttr()).intValue() == 3;
            rbHdMini.Checked = ((DBFramework.DBAttrInt)hund.getMinMaxAttr()).intValue() == 2;
            // Sex is stored as "r" or "h"; any other value leaves both buttons unchecked.
            rbHdRüde.Checked = (((DBFramework.DBAttrString)hund.getGeschlechtAttr()).toString().Equals("r") ? true : false);
            rbHdHuendin.Checked = (((DBFramework.DBAttrString)hund.getGeschlechtAttr()).toString().Equals("h") ? true : false);
            int besitzerId = ((DBFramework.DBAttrInt)hund.getBesitzerIdAttr()).intValue();
            // The owner is looked up by the dog's owner id on the main connection dbCon.
            Hundefuehrer hfHd = Hundefuehrer.getHundefuehrerById(dbCon, besitzerId);
            if(hfHd != null)
            {
                tbHdBesitzerName.Text = ((DBFramework.DBAttrString)hfHd.getNachnameAttr()).toString();
                tbHdBesitzerVorname.Text = ((DBFramework.DBAttrString)hfHd.getVornameAttr()).toString();
                tbHdBesitzerMtglNr.Text = ((DBFramework.DBAttrString)hfHd.getMitgliedsnrAttr()).toString();
            }
        }

        /// <summary>
        /// Re-validates the form and, when a first name is entered, records the handler's sex on
        /// the Namen entry for that first name. A new entry is tried first, and the existing one is
        /// fetched otherwise. The sex is copied from the hf field, not from the radio buttons, and
        /// nothing is saved while hf is null.
        /// </summary>
        private void rbHfdMann_CheckedChanged(object sender, EventArgs e)
        {
            checkFieldsComplete();
            if(tbHfdVorname.Text.Equals("") == false)
            {
                Namen nameHf = Namen.getNeuenNamen(dbCon, tbHfdVorname.Text);
                if (nameHf == null)
                {
                    nameHf = Namen.getNameByName(dbCon, tbHfdVorname.Text);
                }
                if(hf != null)
                {
                    ((DBFramework.DBAttrString)nameHf.getGeschlechtAttr()).setValue(((DBFramework.DBAttrString)hf.getGeschlechtAttr()).toString());
                    nameHf.syncMitDB(dbCon);
                }
            }
        }

        /// <summary>
        /// Changing this radio button only re-validates the form.
        /// </summary>
        private void rbHdNotMes_CheckedChanged(object sender, EventArgs e)
        {
            checkFieldsComplete();
        }

        /// <summary>
        /// Toggles one discipline on one or more days when a grid cell is clicked. The header row
        /// and column 0 are ignored, and column c stands for day c-1. A start number label other
        /// than "0" edits a team's selection, while "0" edits the tournament's own discipline set.
        /// </summary>
        private void dgvTeamStart_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 1)
                return;
            // Lists all disciplines of the tournament, used below to clear A/J disciplines that
            // conflict with a newly chosen one.
            var dtDiszAg = Disziplinen.getDisziplinListeByName(dbConA, "", agility, turnierId);
            Turnier teamTurnier = Turnier.getTurnierById(dbCon, turnierId);
            TeilnehmerDisplay teilnehmer = null;
            string burCapDsz = "";
            if (!lTeamStartnr.Text.Equals("0"))
            {
                // An existing participant supplies its saved selection string. Without a
                // participant, the selection lives only in newTeamDsz until the team is saved.
                teilnehmer = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, Convert.ToInt32(lTeamStartnr.Text), turnierId);
                if (teilnehmer != null)
                {
                    burCapDsz = ((DBFramework.DBAttrString)teilnehmer.getCapDiszNrAttr()).toString();
                }
                else
                {
                    // Pads newTeamDsz with zero segments of 20 characters until it holds one per
                    // day. With three days, for example, an empty string becomes three zero
                    // segments joined by ';'.
                    while(newTeamDsz.Equals("") || newTeamDsz.Split(';').Length < ((DBFramework.DBAttrInt)teamTurnier.getSchutzTageAttr()).intValue())
                    {
                        if (newTeamDsz.Equals(""))
                        {
                            newTeamDsz = "00000000000000000000";
                        }
                        else
                        {
                            newTeamDsz += ";00000000000000000000";
                        }
                    }
                    burCapDsz = newTeamDsz;
                }
                Turnier turnier = Turnier.getTurnierById(dbCon, turnierId);
                // A selection with fewer segments than days is extended. An empty one starts from
                // the tournament's discipline string; otherwise the first segment is appended
                // repeatedly, so "S" over three days becomes "S;S;S".
                if (burCapDsz.Split(';').Length < ((DBFramework.DBAttrInt)turnier.getSchutzTageAttr()).intValue())
                {
                    do
                    {
                        if (burCapDsz.Equals(""))
                        {
                            burCapDsz = ((DBFramework.DBAttrString)turnier.getTurDisziplinenAttr()).toString();
                        }
                        else
                            burCapDsz = burCapDsz + ";" + burCapDsz.Split(';')[0];
                    } while (burCapDsz.Split(';').Length < ((DBFramework.DBAttrInt)turnier.getSchutzTageAttr()).intValue());
                }

                string[] capDszArray = burCapDsz.Split(';');
                // True when the clicked cell currently shows "X", which means this click
                // deselects; false means it selects.
                bool diszZahl = dgvTeamStart.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Equals("X") ? true : false;
                // The disziplinid cell gives this discipline's character position inside every day
                // segment.
                int diszzahlid = Convert.ToInt32(dgvTeamStart.Rows[e.RowIndex].Cells["disziplinid"].Value.ToString());
                Disziplinen disziplin = Disziplinen.getDisziplinByDisziplinNr(dbConA, diszzahlid, turnierId);
                // The discipline's short code decides whether the A/J exclusion below applies.
                string korzel = ((DBFramework.DBAttrString)disziplin.getKuerzelAttr()).toString();
                string[] turDszs = ((DBFramework.DBAttrString)turnier.getTurDisziplinenAttr()).toString().Split(';');
                // By default the change covers every day, but if any other day has the same
                // tournament flag for this discipline as the clicked day, the range shrinks to the
                // clicked day alone. Example with two days: if only day 0 offers the discipline,
                // clicking day 0 finds no matching day and updates both days; if both days offer
                // it, only day 0 changes.
                int start = 0, end = ((DBFramework.DBAttrInt)turnier.getSchutzTageAttr()).intValue();
                if (end >= 1)
                {
                    for (int i = 0; i < end; i++)
                    {
                        if (!(i != (e.ColumnIndex - 1)) || i >= end)
                            continue;
                        if (turDszs[i].Substring(diszzahlid, 1).Equals(turDszs[e.ColumnIndex - 1].Substring(diszzahlid, 1)))
                        {
                            start = e.ColumnIndex - 1;
                            end = e.ColumnIndex;
                        }
                    }
                }

                for (int tag = start; tag < end; tag++)
                {
                    string capDszTag = capDszArray[tag];
                    // Selecting an A or J discipline clears, on that day, every other A or J
                    // discipline whose second code character differs. Only disciplines sharing
                    // that character stay selected together.
                    if (diszZahl == false && (korzel.StartsWith("A") || korzel.StartsWith("J")))
                    {
                        foreach (DataRow row in dtDiszAg.Rows)
                        {
                            string rbAgKorz = row["kuerzel"].ToString();
                            string rwAgPos = rbAgKorz.Substring(1, 1);
                            string diszAgPos = korzel.Substring(1, 1);
                            
                            if(korzel.StartsWith("A") || korzel.StartsWith("J"))
                            {
                                if(rbAgKorz.StartsWith("A") || rbAgKorz.StartsWith("J"))
                                {
                                    if(!rwAgPos.Equals(diszAgPos))
                                    {
                                        int nr = Convert.ToInt32(row["disziplinnr"].ToString());
                                        capDszTag = capDszTag.Substring(0, nr) + "0" + capDszTag.Substring(nr + 1);
                                    }
                                }
                            }
                        }
                    }
                    // Writes the new flag: "0" when deselecting and "1" when selecting.
                    capDszTag = capDszTag.Substring(0, diszzahlid) + (diszZahl != false ? "0" : "1") + capDszTag.Substring(diszzahlid + 1);

                    capDszArray[tag] = capDszTag;
                    // Rejoins the segments with ';' in their original order.
                    burCapDsz = "";
                    for (int i = 0; i < capDszArray.Length; i++)
                    {
                        burCapDsz = burCapDsz + ((i > 0 ? ";" + capDszArray[i] : capDszArray[i]));
                    }
                    // A saved participant gets its fee, selection and results stored at once.
                    // calculateStartgebuehr reads the grid before it is refilled below, so the fee
                    // is computed again after the loop from burCapDsz.
                    if (teilnehmer != null)
                    {
                        calculateStartgebuehr();
                        ((DBFramework.DBAttrString)teilnehmer.getStartgebuehrAttr()).setValue(tbTeamStartgebuehr.Text);
                        ((DBFramework.DBAttrString)teilnehmer.getCapDiszNrAttr()).setValue(burCapDsz);
                        teilnehmer.syncMitDB(dbConA);
                        setResultsOfTeam(teilnehmer);
                    }
                    else
                    {
                        // An unsaved team keeps its selection only in newTeamDsz.
                        newTeamDsz = burCapDsz;
                    }
                    // The grid is rebuilt after each processed day, with team id -1 for an unsaved
                    // team.
                    var teamId = (teilnehmer == null ? -1 : ((DBFramework.DBAttrInt)teilnehmer.getTeamIdAttr()).intValue());
                    fillDataGridTeamStart(teamId, burCapDsz);
                }
            }
            else
            {
                if (teamTurnier != null)
                {
                    // Tournament mode flips the discipline's character on the clicked day only,
                    // with "X" giving "0" and anything else "1". It then saves the tournament and
                    // reloads the grid with no team.
                    string[] turDszs = ((DBFramework.DBAttrString)teamTurnier.getTurDisziplinenAttr()).toString().Split(';');
                    int tag = e.ColumnIndex - 1;
                    string diszConcat = turDszs[tag];
                    int diszBaseTag = Convert.ToInt32(dgvTeamStart.Rows[e.RowIndex].Cells["disziplinid"].Value.ToString());
                    diszConcat = diszConcat.Substring(0, diszBaseTag) + (dgvTeamStart.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Equals("X") ? "0" : "1") + diszConcat.Substring(diszBaseTag + 1);
                    turDszs[tag] = diszConcat;
                    burCapDsz = "";
                    for (int i = 0; i < turDszs.Length; i++)
                    {
                        burCapDsz = burCapDsz + ((i > 0 ? ";" + turDszs[i] : turDszs[i]));
                    }
                    ((DBFramework.DBAttrString)teamTurnier.getTurDisziplinenAttr()).setValue(burCapDsz);
                    teamTurnier.syncMitDB(dbCon);
                    fillDataGridTeamStart(0, "");
                }
            }
            // This fee pass runs whenever a selection string was produced, including tournament
            // mode. A fee record for this tournament is preferred; otherwise the one stored under
            // tournament id 0 is used.
            if(!burCapDsz.Equals(""))
            {
                Gebuehr gebuehr = Gebuehr.getGebuehrByTurnierId(dbCon, agility, turnierId);
                if (gebuehr == null)
                {
                    gebuehr = Gebuehr.getGebuehrByTurnierId(dbCon, agility, 0);
                }
                string[] dszArray = burCapDsz.Split(';');
                // binTur is indexed by day and needs an entry for every segment of the string.
                float startsum = 0;
                for (int i = 0; i < dszArray.Length; i++)
                {
                    int v = 1, binDsz = 0;
                    string dszTag = dszArray[i];
                    // Reads a day segment as a binary number, with the rightmost character as bit
                    // 0 and any digit above '0' as a set bit. For example, "10100" gives 16 + 4 =
                    // 20.
                    for (int p = dszTag.Length - 1; p >= 0; p--)
                    {
                        binDsz = (dszTag[p] - '0' > 0 ? v : 0) + binDsz;
                        v = v << 1;
                    }
                    // A day costs one flat fee, reduced or standard depending on the checkbox,
                    // when its bits overlap that day's binTur mask, however many disciplines
                    // overlap. With a standard fee of 15 and three days of which two overlap, the
                    // total is 30.
                    if ((binTur[i] & binDsz) > 0)
                    {
                        float dszGebuehr = cbTeamErmaessigt.Checked ? Convert.ToSingle(((DBFramework.DBAttrString)gebuehr.getErmaessigtAttr()).toString()) : Convert.ToSingle(((DBFramework.DBAttrString)gebuehr.getStandardAttr()).toString());
                        startsum = dszGebuehr + startsum;
                    }
                }
                // The total is formatted with two decimals using the current culture's separator.
                tbTeamStartgebuehr.Text = string.Format("{0:f2}",startsum);
                // The fee is stored on the participant, and its results are synced once more.
                if (teilnehmer != null)
                {
                    ((DBFramework.DBAttrString)teilnehmer.getStartgebuehrAttr()).setValue(tbTeamStartgebuehr.Text);
                    teilnehmer.syncMitDB(dbConA);
                    setResultsOfTeam(teilnehmer);
                }
                checkFieldsComplete();
            }
        }
        
        /// <summary>
        /// Methode zur Berechnung der Startgebühr des gerade eingegebenen Hunde-Teams errechnet
        /// </summary>
        /// <returns>String mit den für die Startgebühr zu beachtenden Diziplinen für alle Schutztage.</returns>
        private String calculateStartgebuehr()
        {
            // Rebuilds the selection from the grid rather than from a stored value. For each day
            // column s+1, every row marked "X" sets '1', in a fresh zero segment of 20 characters,
            // at the position given by its column-0 discipline number. Segments are joined with
            // ';', the fee total goes into the text box, and the joined string is returned.
            Turnier tur = Turnier.getTurnierById(dbCon, turnierId);

            // Uses the same fee lookup as the click handler, falling back to tournament id 0.
            Gebuehr gebuehr = Gebuehr.getGebuehrByTurnierId(dbCon, agility, turnierId);
            if(gebuehr == null)
            {
                gebuehr = Gebuehr.getGebuehrByTurnierId(dbCon, agility, 0);
            }
            float stgebuhr = 0;
            string capDsz = "";
            for (int s = 0; s < ((DBFramework.DBAttrInt)tur.getSchutzTageAttr()).intValue(); s++)
            {
                string diszAL = "00000000000000000000";
                for(int d = 0; d < dgvTeamStart.Rows.Count; d++)
                {
                    var diszNr = Convert.ToInt32(dgvTeamStart.Rows[d].Cells[0].Value.ToString());
                    if (dgvTeamStart.Rows[d].Cells[s + 1].Value.ToString().Equals("X"))
                        diszAL = diszAL.Substring(0, diszNr) + "1" + diszAL.Substring(diszNr + 1);
                }
                string capDszs = "";
                if (capDsz.Equals(""))
                {
                    capDszs = diszAL;
                }
                else
                {
                    capDszs = ";" + diszAL;
                }

                capDsz = capDsz + capDszs;
                // Each day that passes this IndexOf check adds one flat fee, whatever the number
                // of marked disciplines.
                if (diszAL.IndexOf('1') > 0)
                {
                    float capGebuehr = cbTeamErmaessigt.Checked ? Convert.ToSingle(((DBFramework.DBAttrString)gebuehr.getErmaessigtAttr()).toString()) : Convert.ToSingle(((DBFramework.DBAttrString)gebuehr.getStandardAttr()).toString());
                    stgebuhr = capGebuehr + stgebuhr;
                }
            }
            tbTeamStartgebuehr.Text = string.Format("{0:f2}", stgebuhr);
            return capDsz;
        }

        /// <summary>
        /// Brings the team's Results rows in line with its stored selection string, day by day and
        /// discipline by discipline. Days are passed to Results as 1-based numbers.
        /// </summary>
        private void setResultsOfTeam(TeilnehmerDisplay team)
        {
            int tag;
            string[] capDszArray;
            int sT;

            //Erfassung der Klasse des Teams für die Ergebnisse
            int klassenId = ((DBFramework.DBAttrInt)team.getKlassenIdAttr()).intValue();
            capDszArray = ((DBFramework.DBAttrString)team.getCapDiszNrAttr()).toString().Split(';');
            for(tag = 0; tag < capDszArray.Length; tag++)
            {
                string capDszArrayDszs = capDszArray[tag];
                // The mask starts at bit 19 and halves at each position, so index 0 maps to bit 19
                // and index 19 to bit 0. This matches the right-to-left reading in the click
                // handler, and from position 20 on the mask is 0 and never matches.
                int dszBinaer = 0x80000;
                for (sT = 0; sT < capDszArrayDszs.Length; sT++)
                {
                    var rBasT = ((capDszArrayDszs[sT] - '0') > 0 ? dszBinaer : 0);
                    dszBinaer = dszBinaer / 2;
                    // Positions without a discipline record for this tournament are skipped.
                    Disziplinen diszId = Disziplinen.getDisziplinByDisziplinNr(dbConA, sT, turnierId);
                    if (diszId != null)
                    {
                        int diszIda = ((DBFramework.DBAttrInt)diszId.getDisziplinIdAttr()).intValue();

                        // A selected discipline whose bit is also set in binTur for that day gets
                        // a result. getNeuesResult is tried first; when it returns null, the
                        // existing row is fetched and refreshed instead.
                        if (capDszArrayDszs.Substring(sT, 1).Equals("1") && (binTur[tag] & rBasT) > 0)
                        {
                            Hundefuehrer hfTeamCap = Hundefuehrer.getHundefuehrerById(dbCon, ((DBFramework.DBAttrInt)team.getHfIdAttr()).intValue());
                            Hund hdTeamCap = Hund.getHundById(dbCon, ((DBFramework.DBAttrInt)team.getHundeIdAttr()).intValue());
                            Klassen klsCap = Klassen.getKlasseById(dbConA, klassenId);
                            Results resulstCap = Results.getNeuesResult(dbConA, klassenId, diszIda, ((DBFramework.DBAttrInt)team.getTeamIdAttr()).intValue(), (tag + 1), turnierId);
                            if (resulstCap == null)
                            {
                                resulstCap = Results.getResultByTeamIdForDisziplin(dbConA, (tag + 1), ((DBFramework.DBAttrInt)team.getTeamIdAttr()).intValue(), klassenId, diszIda, turnierId);
                            }
                            if (resulstCap != null)
                            {
                                ((DBFramework.DBAttrInt)resulstCap.getClassIdAttr()).setValue(((DBFramework.DBAttrInt)team.getKlassenIdAttr()).toString());
                                ((DBFramework.DBAttrInt)resulstCap.getClassSortAttr()).setValue((klsCap != null ? ((DBFramework.DBAttrInt)klsCap.getKlassenNrAttr()).intValue() : 0));
                                int diSortNr = ((DBFramework.DBAttrInt)diszId.getDisziplinNrAttr()).intValue();
                                ((DBFramework.DBAttrInt)resulstCap.getDisziplinSortAttr()).setValue(diSortNr);
                                ((DBFramework.DBAttrInt)resulstCap.getStartNrAttr()).setValue(((DBFramework.DBAttrInt)team.getStartNrAttr()).intValue());
                                ((DBFramework.DBAttrInt)resulstCap.getStartPosAttr()).setValue(((DBFramework.DBAttrInt)team.getStartNrAttr()).intValue());
                                ((DBFramework.DBAttrString)resulstCap.getHfNameAttr()).setValue(((DBFramework.DBAttrString)hfTeamCap.getNachnameAttr()).toString() + " " + ((DBFramework.DBAttrString)hfTeamCap.getVornameAttr()).toString() + "\r\n" + ((DBFramework.DBAttrString)hfTeamCap.getVereinAttr()).toString());
                                ((DBFramework.DBAttrInt)resulstCap.getHfGeburtstagAttr()).setValue(Convert.ToInt32(((DBFramework.DBAttrString)hfTeamCap.getGeburtstagAttr()).toString()));
                                ((DBFramework.DBAttrInt)resulstCap.getHfIdAttr()).setValue(hfTeamCap.getHundefuehrerIdAttr().intValue());
                                ((DBFramework.DBAttrString)resulstCap.getHundNameAttr()).setValue(((DBFramework.DBAttrString)hdTeamCap.getNameAttr()).toString() + "\r\n" + ((DBFramework.DBAttrString)hdTeamCap.getRasseAttr()).toString());
                                ((DBFramework.DBAttrInt)resulstCap.getHdIdAttr()).setValue(hdTeamCap.getHundeIdAttr().intValue());
                                ((DBFramework.DBAttrInt)resulstCap.getStartNrAttr()).setValue(((DBFramework.DBAttrInt)team.getStartNrAttr()).toString());
                                // The row is saved only after every field is set. Handler and dog
                                // display names are stored as two-line texts split by CR LF:
                                // surname, first name and club, or name and breed.
                                resulstCap.syncMitDB(dbConA);
                            }
                        }
                        else if (capDszArrayDszs.Substring(sT, 1).Equals("0"))
                        {
                            // A deselected discipline has any existing result for that day
                            // deleted. A '1' whose bit is missing from binTur leaves existing
                            // results untouched.
                            Results resultCap = Results.getResultByTeamIdForDisziplin(dbConA, (tag +1), ((DBFramework.DBAttrInt)team.getTeamIdAttr()).intValue(), klassenId, diszIda, turnierId);
                            if (resultCap != null)
                            {
                                resultCap.loeschen();
                                resultCap.syncMitDB(dbConA);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaving a name field capitalises its first letter unless the text starts with lowercase
        /// "von". It then hides both suggestion lists and re-validates the form.
        /// </summary>
        private void closeListboxes(object sender, EventArgs e)
        {
            if (sender.Equals(tbHfdName) || sender.Equals(tbHfdVorname) || sender.Equals(tbHdName))
            {
                TextBox snd = (TextBox)sender;
                if (!snd.Text.StartsWith("von") && snd.Text.Length > 0)
                {
                    snd.Text = snd.Text.Substring(0, 1).ToUpper() + snd.Text.Substring(1);
                }
            }
            lbHfd.Visible = false;
            lbHd.Visible = false;
            checkFieldsComplete();
        }

        /// <summary>
        /// Copies the handler's member number, surname and first name into the owner fields, then
        /// re-validates the form.
        /// </summary>
        private void btnHfIsHb_Click(object sender, EventArgs e)
        {
            tbHdBesitzerMtglNr.Text = tbHfdMtglNr.Text;
            tbHdBesitzerName.Text = tbHfdName.Text;
            tbHdBesitzerVorname.Text = tbHfdVorname.Text;
            checkFieldsComplete();
        }
    }
}
