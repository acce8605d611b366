/*
 * Keeps the parcours parameter set for a discipline, class and day in step with the form.
 * resetParcoursParameter loads a stored Parcours record, or discipline defaults, into the text
 * boxes and derives standard time, maximum time and speed. checkParcoursParameterComplete then
 * colours missing inputs and enables the entry controls. The judge handlers resolve a typed or
 * listed name through getLeistungsrichterNamen, write the judge id into the Parcours record, sync
 * it and call DBConnect.BackupDatabase. The handlers share form state: lTurniertag mirrors
 * cbTurniertag and selects the day, lrBuf, laengeBuf, stdBuf and maxBuf carry values across a
 * selection change, and bestBuf is reset to 20000.
 */
using AgilityDbBib;
using DBFramework;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using VerwaltungDbBib;

namespace CydeFen
{
    public partial class FormWettkampf : Form
    {
        /// <summary>
        /// Copies the parameter set of discipline dsz for the given class and day onto a new
        /// parameter set of a related discipline found by abbreviation. Nothing is written unless
        /// the source set, the related discipline and the new set all exist.
        /// </summary>
        private void copyMixParcours(Disziplinen dsz, Klassen klasse, int tag)
        {
            Parcours undDiszParcours;
            Parcours mixParcours;
            string kuerzelName = ((DBAttrString)dsz.getKuerzelAttr()).toString();
            string dsz_orig_kuerzel;
            // A three-character abbreviation maps to its first two characters, and any other
            // length gets "J" appended; for example "XYZ" looks up "XY" and "XY" looks up "XYJ".
            if (kuerzelName.Length == 3)
            {
                dsz_orig_kuerzel = kuerzelName.Substring(0, 2);
            }
            else
            {
                dsz_orig_kuerzel = kuerzelName + "J";
            }
            Disziplinen disziplin_original = Disziplinen.getDisziplinByKuerzel(dbConA, dsz_orig_kuerzel, 1, turnierId);

            undDiszParcours = Parcours.getParamSetByIds(dbConA, ((DBAttrInt)dsz.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasse.getKlassenNrAttr()).intValue(), tag, turnierId);
            // getNeuesParamSet is only called when the related discipline was found, because its
            // number is read from that record.
            mixParcours = (disziplin_original == null) ? null : Parcours.getNeuesParamSet(dbConA, ((DBAttrInt)disziplin_original.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasse.getKlassenNrAttr()).intValue(), tag, turnierId);
            if (undDiszParcours != null && mixParcours != null && disziplin_original != null && dsz != null)
            {
                ((DBAttrReal)mixParcours.getFaktorAttr()).setValue(((DBAttrReal)undDiszParcours.getFaktorAttr()).realValue());
                ((DBAttrReal)mixParcours.getMinMsecAttr()).setValue(((DBAttrReal)undDiszParcours.getMinMsecAttr()).realValue());
                ((DBAttrReal)mixParcours.getBestZeitAttr()).setValue(((DBAttrReal)undDiszParcours.getBestZeitAttr()).realValue());
                ((DBAttrString)mixParcours.getCanivaClassAttr()).setValue(((DBAttrString)undDiszParcours.getCanivaClassAttr()).toString());
                ((DBAttrInt)mixParcours.getLaengeAttr()).setValue(((DBAttrInt)undDiszParcours.getLaengeAttr()).intValue());
                ((DBAttrInt)mixParcours.getLrIdAttr()).setValue(((DBAttrInt)undDiszParcours.getLrIdAttr()).intValue());
                ((DBAttrReal)mixParcours.getMaxFaktorAttr()).setValue(((DBAttrReal)undDiszParcours.getMaxFaktorAttr()).realValue());
                ((DBAttrInt)mixParcours.getMaxZeitAttr()).setValue(((DBAttrInt)undDiszParcours.getMaxZeitAttr()).intValue());
                ((DBAttrReal)mixParcours.getMinMsecAttr()).setValue(((DBAttrReal)undDiszParcours.getMinMsecAttr()).realValue());
                ((DBAttrInt)mixParcours.getModusAttr()).setValue(((DBAttrInt)undDiszParcours.getModusAttr()).intValue());
                ((DBAttrReal)mixParcours.getMsecAttr()).setValue(((DBAttrReal)undDiszParcours.getMsecAttr()).realValue());
                ((DBAttrInt)mixParcours.getStdZeitAttr()).setValue(((DBAttrInt)undDiszParcours.getStdZeitAttr()).intValue());
                ((DBAttrInt)mixParcours.getTagAttr()).setValue(((DBAttrInt)undDiszParcours.getTagAttr()).intValue());
                // The copied values are synced first, then DBConnect.BackupDatabase runs with both
                // connections, the same pattern used after each judge assignment below.
                mixParcours.syncMitDB(dbConA);
                string mainStr = "main";
                DBConnect.BackupDatabase(dbConA, dbConAF, mainStr, mainStr, -1, null, 0);
            }
        }

        /// <summary>
        /// Points every result of the parcours's class, discipline and day at this parcours by
        /// writing its id into each result and saving each one. The discipline and class numbers
        /// stored on the parcours are first turned into ids, because the result list is queried by
        /// id.
        /// </summary>
        private void setParcoursParameterForDisziplin(Parcours parcours)
        {
            if (parcours != null)
            {
                Results res;
                int dszId = Disziplinen.getDisziplinByDisziplinNr(dbConA, ((DBAttrInt)parcours.getDisziplinNrAttr()).intValue(), turnierId).getDisziplinIdAttr().intValue();
                int klasseId = Klassen.getKlasseByKlassenNr(dbConA, ((DBAttrInt)parcours.getClassNrAttr()).intValue(), 1, turnierId).getKlassenIdAttr().intValue();
                // Each row only supplies the result id, so the full Results record is reloaded to
                // be changed and synced on its own.
                foreach (DataRow row in Results.getResultList(dbConA, "classsort ", klasseId, dszId, 0, ((DBAttrInt)parcours.getTagAttr()).intValue(), turnierId).Rows)
                {
                    int resultId = System.Convert.ToInt32(row["resultid"].ToString());
                    res = Results.getResultById(dbConA, resultId); // Parameter abholen
                    // Rows whose result can no longer be loaded are skipped.
                    if (res != null)
                    {
                        int id;
                        if (parcours != null)
                            id = parcours.getParcoursIdAttr().intValue();
                        else
                            id = 0;
                        ((DBAttrInt)res.getParcoursIdAttr()).setValue(id);
                        res.syncMitDB(dbConA);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the parameter boxes for the discipline and class named in the combo boxes and the
        /// day in lTurniertag, then derives the dependent times. Values come from the stored set if
        /// there is one, otherwise from discipline defaults. If either lookup fails, the boxes keep
        /// their contents and only the completeness check runs.
        /// </summary>
        private void resetParcoursParameter()
        {
            Parcours param;
            Disziplinen dsz = Disziplinen.getDisziplinByName(dbConA, cbDisziplin.Text, 1, turnierId);
            Klassen klasse = Klassen.getKlasseByName(dbConA, cbGruppe.Text, 1, turnierId);
            if (klasse != null && dsz != null)
            {
                int modus;
                param = Parcours.getParamSetByIds(dbConA, ((DBAttrInt)dsz.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasse.getKlassenNrAttr()).intValue(), System.Convert.ToInt32(lTurniertag.Text), turnierId);
                if (param != null)
                {
                    int lr_id = ((DBAttrInt)param.getLrIdAttr()).intValue();
                    Richter richter = Richter.getRichterById(dbCon, lr_id);
                    string richtername;
                    // An id of 0 or less means no judge, which gives an empty name, and the judge
                    // record is only read for a positive id.
                    if (lr_id > 0)
                        richtername = ((DBAttrString)richter.getNachnameAttr()).toString() + " " + ((DBAttrString)richter.getVornameAttr()).toString();
                    else
                        richtername = "";
                    // The name is built surname first and passed through getLeistungsrichterNamen,
                    // which tries both orders against the judge table. The combo box shows the
                    // second part first, the opposite of the order used for lLeistungsrichter.
                    string[] namen = getLeistungsrichterNamen(richtername);
                    cbLeistungsrichter.Text = namen[1] + " " + namen[0];
                    // Modus 0 checks parcours mode and 1 checks team mode; any other value leaves
                    // both radio buttons unchecked.
                    rbModusParcours.Checked = (((DBAttrInt)param.getModusAttr()).intValue() == 0);
                    rbModusTeam.Checked = (((DBAttrInt)param.getModusAttr()).intValue() == 1);
                    tbLaenge.Text = ((DBAttrInt)param.getLaengeAttr()).toString();
                    tbFaktor.Text = String.Format("{0:f2}", ((DBAttrReal)param.getFaktorAttr()).realValue());
                    tbMaxFaktor.Text = String.Format("{0:f2}", ((DBAttrReal)param.getMaxFaktorAttr()).realValue());
                    tbMinMsec.Text = String.Format("{0:f2}", ((DBAttrReal)param.getMinMsecAttr()).realValue());
                    tbStdZeit.Text = String.Format("{0}", ((DBAttrInt)param.getStdZeitAttr()).intValue());
                    tbMaxZeit.Text = String.Format("{0}", ((DBAttrInt)param.getMaxZeitAttr()).intValue());
                    modus = ((DBAttrInt)param.getModusAttr()).intValue();
                }
                else
                {
                    cbLeistungsrichter.Text = "";
                    lLeistungsrichter.Text = "";
                    // Without a stored set, the discipline's dynamic flag picks the mode: 0 gives
                    // parcours mode and anything else team mode. Length, standard time and maximum
                    // time start at 0.
                    rbModusParcours.Checked = (((DBAttrInt)dsz.getDynamischAttr()).intValue() == 0);
                    rbModusTeam.Checked = (rbModusParcours.Checked == false);
                    tbLaenge.Text = "0";
                    tbFaktor.Text = String.Format("{0:f2}", ((DBAttrReal)dsz.getFaktorAttr()).realValue());
                    tbMaxFaktor.Text = String.Format("{0:f2}", maxFaktor);
                    tbMinMsec.Text = String.Format("{0:f2}", ((DBAttrReal)dsz.getMinMSecAttr()).realValue());
                    tbStdZeit.Text = "0";
                    tbMaxZeit.Text = "0";
                    modus = (((DBAttrInt)dsz.getDynamischAttr()).intValue() == 1) ? 1 : 0;
                }
                double slider;
                double doubleStd;
                float fStd;
                float fLaenge;
                // The values are read back from the text boxes, so both paths feed the same
                // calculation. Convert.ToSingle parses with the current culture and throws on text
                // it cannot read.
                float fMinMsec = System.Convert.ToSingle(tbMinMsec.Text);
                fLaenge = System.Convert.ToSingle(tbLaenge.Text);
                fStd = System.Convert.ToSingle(tbStdZeit.Text);
                // Length divided by minimum speed is the largest allowed standard time. For length
                // 150 and minimum 2.5 the limit is 60, so an entered 65 becomes 60, and with
                // maxFaktor 1.5 the maximum time becomes ceil(90) = 90. A standard time equal to
                // the limit also has its maximum time recomputed.
                if (fMinMsec > 0 && fLaenge > 0)
                {
                    slider = (double)fLaenge / fMinMsec;
                    if (fStd >= slider)
                    {
                        fStd = (float)System.Math.Floor(slider);
                        tbStdZeit.Text = String.Format("{0}", System.Math.Floor(slider));
                        tbMaxZeit.Text = String.Format("{0}", System.Math.Ceiling((double)maxFaktor * fStd));
                    }
                }
                float fBest;
                if (param != null)
                    fBest = ((DBAttrReal)param.getBestZeitAttr()).realValue();
                else
                    fBest = 0;
                // In team mode, a best time above 0 and not above 900 sets the speed from length
                // over best time, for example 200 over 50 gives 4.00. Otherwise the speed is
                // length over standard time; float division gives infinity or NaN rather than an
                // exception when the standard time is 0.
                if (!(fBest > 900) && fBest > 0 && rbModusTeam.Checked)
                {
                    doubleStd = (double)fLaenge / fBest;
                    tbMSec.Text = String.Format("{0:f2}", System.Convert.ToSingle(doubleStd));
                }
                else
                {
                    tbMSec.Text = String.Format("{0:f2}", fLaenge / fStd);
                }

                // Zero is recognised by the formatted text "0,00", so the check relies on the
                // current culture writing a comma as decimal separator. A non-zero factor shows
                // the fixed-factor panel and enables the factor group box.
                pFixedFaktor.Visible = !tbFaktor.Text.Equals("0,00");
                gbMitFaktor.Enabled = !tbFaktor.Text.Equals("0,00");
                tbStdZeit.ReadOnly = !tbFaktor.Text.Equals("0,00");
                tbStdZeit.ReadOnly = !tbFaktor.Text.Equals("0,00");
                // These mode-based assignments come last, so in any mode other than 0 the speed
                // and time boxes are read-only whatever the factor, and in mode 0 the standard
                // time box ends up editable.
                tbMSec.ReadOnly = (modus != 0);
                tbStdZeit.ReadOnly = (modus != 0);
                tbMaxZeit.ReadOnly = (modus != 0);
                // A length of at least 70 is grey and a shorter or empty one red, but
                // checkParcoursParameterComplete below recolours the box with its own threshold of
                // 10.
                if (!tbLaenge.Text.Equals("") && fLaenge >= 70)
                {
                    tbLaenge.BackColor = Color.Gainsboro;
                }
                else tbLaenge.BackColor = Color.Red;
            }
            checkParcoursParameterComplete();
        }

        /// <summary>
        /// Colours the judge label and the length box, and enables the participant, error and
        /// discipline groups, the running button and the list navigation only when a judge is named
        /// and the length is not "0".
        /// </summary>
        private void checkParcoursParameterComplete()
        {
            string hlp;
            // An empty length counts as 0, and any other text that is not a whole number makes
            // Convert.ToInt32 throw.
            if (tbLaenge.Text.Equals(""))
                hlp = "0";
            else
                hlp = tbLaenge.Text;
            int parcours_length = System.Convert.ToInt32(hlp);
            if (lLeistungsrichter.Text.Equals(""))
                lLeistungsrichter.BackColor = Color.Red;
            else
                lLeistungsrichter.BackColor = Color.Gainsboro;
            // This threshold of 10 overrides the 70 used by the callers, so a length of 50 ends up
            // grey.
            if (parcours_length < 10)
                tbLaenge.BackColor = Color.Red;
            else
                tbLaenge.BackColor = Color.Gainsboro;
            // Lengths from 1 to 69 skip this block, which leaves the controls enabled or disabled
            // as they were.
            if (parcours_length == 0 || parcours_length >= 70)
            {
                gbTeilnehmerliste.Enabled = !lLeistungsrichter.Text.Equals("") && !tbLaenge.Text.Equals("0");
                gbFehlerVerw.Enabled = !lLeistungsrichter.Text.Equals("") && !tbLaenge.Text.Equals("0");
                gbDis.Enabled = !lLeistungsrichter.Text.Equals("") && !tbLaenge.Text.Equals("0");

                btnRunning.Enabled = !lLeistungsrichter.Text.Equals("") && !tbLaenge.Text.Equals("0");
                navBarWkListe.Enabled = !lLeistungsrichter.Text.Equals("") && !tbLaenge.Text.Equals("0");
            }
        }

        /// <summary>
        /// Runs on a selection change: moves the grid cursor to the first row, resets bestBuf,
        /// refilters the results and reloads the parameters, then reapplies buffered values.
        /// Buffered length values are restored only when the sender is cbGruppe.
        /// </summary>
        private void DisziplinKlasse_TextChanged(object sender, EventArgs e)
        {
            // The grid is moved to column 1 of row 0 only if it has a current cell.
            if (dgvTeilnehmer.CurrentCell != null)
                dgvTeilnehmer.CurrentCell = dgvTeilnehmer[1, 0];
            bestBuf = 20000;
            sortAndFilterResultList();
            resetParcoursParameter();
            // lrBuf holds the last judge label text, so the judge is kept across the change; the
            // label is rewritten in the order getLeistungsrichterNamen returns.
            if (!lrBuf.Equals(""))
            {
                string[] namen = getLeistungsrichterNamen(lrBuf);
                lLeistungsrichter.Text = namen[0] + " " + namen[1];
                if (sender.Equals(cbGruppe) && !laengeBuf.Equals(""))
                {
                    // The buffered length, standard time and maximum time are used only when the
                    // new class has no length yet, and the speed is recomputed from them; for
                    // example 200 over 80 gives 2.50.
                    if (tbLaenge.Text.Equals("0") || tbLaenge.Text.Equals(""))
                    {
                        tbLaenge.Text = laengeBuf;
                        tbStdZeit.Text = stdBuf;
                        tbMaxZeit.Text = maxBuf;
                        double sollsec = System.Convert.ToSingle(laengeBuf);
                        tbMSec.Text = String.Format("{0:f2}", (float)(sollsec / System.Convert.ToSingle(stdBuf)));
                    }
                }
            }
            // The colouring is repeated because the buffers may have replaced the length after
            // resetParcoursParameter ran.
            if (!tbLaenge.Text.Equals("") && System.Convert.ToSingle(tbLaenge.Text) >= 70) // check min length
            {
                tbLaenge.BackColor = Color.Gainsboro;
            }
            else tbLaenge.BackColor = Color.Red;
            checkParcoursParameterComplete();
            dgvRanking.Visible = false;
        }

        /// <summary>
        /// Shows the chosen judge in the label and stores that judge's id in the parameter set of
        /// the current discipline, class and the day in cbTurniertag. A discipline or class that is
        /// not found is passed to the lookup as number 0.
        /// </summary>
        private void cbLeistungsrichter_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] namen = getLeistungsrichterNamen(cbLeistungsrichter.Text);
            lLeistungsrichter.Text = namen[0] + " " + namen[1];
            Richter richter;
            int disziplinNr;
            int klassenNr;
            int tag;
            Parcours param;
            Disziplinen dsz = Disziplinen.getDisziplinByName(dbConA, cbDisziplin.Text, 1, turnierId);
            Klassen klasse = Klassen.getKlasseByName(dbConA, cbGruppe.Text, 1, turnierId);
            if (dsz != null)
                disziplinNr = ((DBAttrInt)dsz.getDisziplinNrAttr()).intValue();
            else
                disziplinNr = 0;
            if (klasse != null)
                klassenNr = ((DBAttrInt)klasse.getKlassenNrAttr()).intValue();
            else
                klassenNr = 0;
            // Convert.ToInt16 throws when the day box does not hold a number.
            tag = System.Convert.ToInt16(cbTurniertag.Text);
            richter = Richter.getRichterByName(dbCon, namen[0], namen[1]);
            param = Parcours.getParamSetByIds(dbConA, disziplinNr, klassenNr, tag, turnierId);
            if (param != null && richter != null)
            {
                ((DBAttrInt)param.getLrIdAttr()).setValue(richter.getRichterIdAttr().intValue());
                param.syncMitDB(dbConA);
                // quelle and paramsChanged are set only after the judge id has been saved.
                quelle = sender;
                paramsChanged = true;
                string mainStr = "main";
                DBConnect.BackupDatabase(dbConA, dbConAF, mainStr, mainStr, -1, null, 0);
            }
        }

        /// <summary>
        /// Splits a space-separated judge name into two parts and checks them against the judge
        /// table, trying up to three arrangements. With two words, part 0 is the last word and part
        /// 1 the first; with three or more words, part 1 is the first two words and part 0 the
        /// rest. The last arrangement is returned whether or not it matches.
        /// </summary>
        private string[] getLeistungsrichterNamen(string fullname)
        {
            string[] namen;
            string[] fulln;
            int i;
            string rname;
            int len;
            fulln = fullname.Split(' ');
            namen = new string[2];
            namen[0] = "";
            namen[1] = "";
            len = fulln.Length;
            // A single word or empty text returns two empty strings. Consecutive spaces give empty
            // tokens, which still count as words.
            if (len > 1)
            {
                string vname;
                if (len > 2)
                    vname = fulln[0] + " " + fulln[1];
                else
                    vname = fulln[0];
                namen[1] = vname;
                namen[0] = namen[0].Trim();
                namen[1] = namen[1].Trim();
                rname = "";
                len = fulln.Length;
                // The loop starts at index 1 for two words and at 2 for more, so "A B C" gives
                // part 0 "C" and part 1 "A B".
                for (i = (len <= 2) ? 1 : 2; i < len; i++)
                {
                    string s;
                    if (rname.Equals(""))
                    {
                        s = fulln[i];
                    }
                    else
                    {
                        s = " " + fulln[i];
                    }
                    rname += s;
                }
                namen[0] = rname.Trim();
                if (Richter.getRichterByName(dbCon, namen[0], namen[1]) == null) // Eingabe war umgekehrt
                {
                    // For "A B C" the swapped try is part 0 "A B" with part 1 "C", and the final
                    // fallback is part 0 "A" with part 1 "B C"; in that fallback any words after
                    // the third are dropped.
                    namen[0] = namen[1];
                    namen[1] = rname;
                    if (Richter.getRichterByName(dbCon, namen[0], namen[1]) == null)  // Fehler bei den Namen, vermutlich falsch geschrieben
                    {
                        string hname = fulln[0];
                        string vname3 = hname;
                        namen[0] = hname;
                        namen[1] = fulln[1] + ((fulln.Length > 2) ? " " + fulln[2] : "");
                        Richter.getRichterByName(dbCon, vname3, namen[1]);
                    }
                }
            }
            return namen;
        }

        /// <summary>
        /// Each change of the judge label reruns the completeness check. A non-empty label is
        /// resolved to a judge, saved in the current parameter set and kept in lrBuf for the next
        /// selection change.
        /// </summary>
        private void lLeistungsrichter_TextChanged(object sender, EventArgs e)
        {
            checkParcoursParameterComplete();
            if (!lLeistungsrichter.Text.Equals(""))
            {
                // An empty class box is set to its first entry so that a class is there for the
                // parameter lookup.
                if (cbGruppe.Text.Equals("") && cbGruppe.Items.Count > 0)
                    cbGruppe.SelectedIndex = 0;
                Parcours param;
                Richter richter;
                string[] namen;
                string mainStr;
                Klassen klasse;
                Disziplinen dsz = Disziplinen.getDisziplinByName(dbConA, cbDisziplin.Text, 1, turnierId);
                klasse = Klassen.getKlasseByName(dbConA, cbGruppe.Text, 1, turnierId);
                // The day comes from lTurniertag, which cbTurniertag_SelectedIndexChanged keeps in
                // step with the day box.
                param = (dsz == null || klasse == null) ? null : Parcours.getParamSetByIds(dbConA, ((DBAttrInt)dsz.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasse.getKlassenNrAttr()).intValue(), System.Convert.ToInt32(lTurniertag.Text), turnierId);
                namen = getLeistungsrichterNamen(lLeistungsrichter.Text);
                richter = Richter.getRichterByName(dbCon, namen[0], namen[1]);
                if (richter != null && param != null)
                {
                    ((DBAttrInt)param.getLrIdAttr()).setValue(richter.getRichterIdAttr().intValue());
                    param.syncMitDB(dbConA);
                    mainStr = "main";
                    DBConnect.BackupDatabase(dbConA, dbConAF, mainStr, mainStr, -1, null, 0);
                }
                // lrBuf is updated even when no judge or parameter set matched.
                lrBuf = lLeistungsrichter.Text;
            }
        }

        /// <summary>
        /// Changing the day resets bestBuf and copies the day into lTurniertag before refiltering,
        /// since the parameter code reads the day from that label.
        /// </summary>
        private void cbTurniertag_SelectedIndexChanged(object sender, EventArgs e)
        {
            bestBuf = 20000;
            lTurniertag.Text = cbTurniertag.Text;
            sortAndFilterResultList();
        }

        /// <summary>
        /// Rejects a key unless Module1.isdigit reports it as a digit or it is backspace. Comma and
        /// period are also accepted for every sender except tbLaenge, so the length takes whole
        /// numbers only.
        /// </summary>
        private void stdMaxZeit_keyPress(object sender, KeyPressEventArgs e)
        {
            if ((!System.Convert.ToBoolean(Module1.isdigit(e.KeyChar)) && e.KeyChar != '\b') && (sender.Equals(tbLaenge) || (e.KeyChar != ',' && e.KeyChar != '.')))
                e.Handled = true;
            else
                e.Handled = false;
        }
    }
}
