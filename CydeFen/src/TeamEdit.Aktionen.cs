/*
 * Saves a dog handler and dog as a tournament team from this form's fields, and handles the form's
 * cancel, lookup, start-number and suggestion-list events. On save, the handler and the dog are
 * each resolved through a fallback chain and stored with saveNewHf and saveNewHund. Both are then
 * read back by membership number and identification number, and the rest of the save runs only if
 * both reads succeed. An existing team also has its rows in the display tables rewritten. The
 * team's attributes are then filled from the controls, synced with syncMitDB, passed to
 * setResultsOfTeam, and the form closes. The static fields are shared by every TeamEdit instance
 * and must hold the current tournament's values before a save.
 */
using System;
using System.Windows.Forms;

using AgilityDbBib;
using VerwaltungDbBib;

using System.Data.SQLite;
using DBFramework;
using System.Text.RegularExpressions;
using System.Runtime.ExceptionServices;

namespace CydeFen
{
    public partial class TeamEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used for the tournament lookup, the class lookup and the team lookups, and written into
        /// the team's WkId attribute.
        /// </summary>
        public static int turnierId = 0;
        /// <summary>
        /// Passed with the class number and turnierId to Klassen.getKlasseByKlassenNr.
        /// </summary>
        public static int agility = 1;
        /// <summary>
        /// A newly created team gets lastStartNr + 1 as its start number; the value itself is not
        /// advanced here.
        /// </summary>
        public static int lastStartNr = 0;
        /// <summary>
        /// Pre-incremented when a team has no id yet, so it holds the last team number handed out.
        /// </summary>
        public static int lastTeamNr = 0;
        /// <summary>
        /// When empty at save time, this is built as one 20-zero string per protection day of the
        /// tournament, joined by ";". Because it is static, later saves reuse the built value.
        /// </summary>
        public static string newTeamDsz = "";

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally makes base.Dispose(true) run even when releaseResources throws.
                try
                {
                    releaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path only the base class is disposed; releaseResources is not
                // called.
                base.Dispose(false);
            }
        }

        private void btnTeamSave_Click(object sender, EventArgs e)
        {
            Hundefuehrer myHf;
            Hund myHd;

            string HdIdentNr;
     
            // When editing a team with cbHfdEdit checked, the handler stored in the team is loaded
            // by id. Otherwise the fallback chain below picks one.
            if (team != null && cbHfdEdit.Checked)
            {
                myHf = Hundefuehrer.getHundefuehrerById(dbCon, ((DBAttrInt)team.getHfIdAttr()).intValue());
            }
            else myHf = null;

            if (myHf == null)
            {
                // Fallback order: getNeuenHundefuehrer when the hf field is null, otherwise the hf
                // field. If that still yields null, lookup by membership number, then by first and
                // last name.
                if (hf == null)
                {
                    myHf = Hundefuehrer.getNeuenHundefuehrer(this.dbCon, this.tbHfdVorname.Text, this.tbHfdName.Text, this.tbHfdMtglNr.Text);
                }
                else
                {
                    myHf = this.hf;
                }
                if (myHf == null)
                {
                    myHf = (Hundefuehrer.getHundefuehrerByMitgliedsnr(this.dbCon, this.tbHfdMtglNr.Text));
                    if (myHf == null)
                    {
                        myHf = (Hundefuehrer.getHundefuehrerByName(this.dbCon, this.tbHfdVorname.Text, this.tbHfdName.Text, false));
                    }
                }
            }
            if (myHf != null) saveNewHf(myHf);

            // The identification number is the first non-empty of chip, tattoo, LbNr and ZbNr. If
            // all are empty, it is the ZbNr text, which is then empty.
            if (!this.tbHdChipNr.Text.Equals("")) HdIdentNr=this.tbHdChipNr.Text;
            else if (!this.tbHdTaetoNr.Text.Equals("")) HdIdentNr=this.tbHdTaetoNr.Text;
            else if (!this.tbHdLbNr.Text.Equals("")) HdIdentNr=this.tbHdLbNr.Text;
            else HdIdentNr=this.tbHdZbNr.Text;

            // Same resolution order as for the handler: the team's stored dog, then getNeuenHund
            // or the hd field, then lookup by identification number.
            if (team != null && cbHdEdit.Checked) myHd = Hund.getHundById(dbCon, ((DBAttrInt)team.getHundeIdAttr()).intValue());
            else myHd = null;

            if (myHd == null)
            {
                if (hd == null)
                {
                    myHd = Hund.getNeuenHund(this.dbCon, this.tbHdName.Text, this.tbHdChipNr.Text, this.tbHdTaetoNr.Text, this.tbHdLbNr.Text, this.tbHdZbNr.Text);
                }
                else
                {
                    myHd = this.hd;
                }
                if (myHd == null)
                {
                    myHd = Hund.getHundByIdentNr(this.dbCon, HdIdentNr);
                }
            }
            if (myHd != null) saveNewHund(myHd);

            // Both are re-read from the database. If either read returns null, nothing is written
            // for the team and the form stays open.
            Hundefuehrer HfTest = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHfdMtglNr.Text);
            Hund HdTest = Hund.getHundByIdentNr(dbCon, HdIdentNr);
            if (HfTest != null && HdTest != null) {
                
                if (team != null)
                {
                    // The display tables are only rewritten when both ids are positive.
                    if (HfTest.getHundefuehrerIdAttr().intValue() > 0 && HdTest.getHundeIdAttr().intValue() > 0)
                    {
                        try
                        {
                            string newHfName;
                            string newHundName;
                            string newGeb;

                            newHfName = HfTest.getVornameAttr().toString() + " " + HfTest.getNachnameAttr().toString() + "\r\n" +
                            HfTest.getVereinAttr().toString();

                            newHundName = HdTest.getNameAttr().toString() + "\r\n" +
                            HdTest.getRasseAttr().toString();

                            newGeb = HfTest.getGeburtstagAttr().toString();

                            cmd = dbA.CreateCommand();
                            dbA.Open();

                            // Rows are matched on the team's old handler id, so the new handler id
                            // and dog id replace it. Names come from the text boxes, but the dog
                            // name comes from the database record.
                            cmd.CommandText = "Update ttdisplayteilnehmer set HfVorname=@hfVorname, HfNachname=@hfNachname, HundName=@hundName," +
                                " hfid=@newHfId, hundid=@newHundId where hfid=@oldHfId AND teamid=@teamId AND wkid=@wkId;";
                            cmd.Parameters.AddWithValue("@hfVorname", tbHfdVorname.Text);
                            cmd.Parameters.AddWithValue("@hfNachname", tbHfdName.Text);
                            cmd.Parameters.AddWithValue("@hundName", HdTest.getNameAttr().toString());
                            cmd.Parameters.AddWithValue("@newHfId", HfTest.getHundefuehrerIdAttr().intValue());
                            cmd.Parameters.AddWithValue("@newHundId", HdTest.getHundeIdAttr().intValue());
                            cmd.Parameters.AddWithValue("@oldHfId", ((DBAttrInt)team.getHfIdAttr()).intValue());
                            cmd.Parameters.AddWithValue("@wkId", ((DBAttrInt)team.getWkIdAttr()).intValue());
                            cmd.Parameters.AddWithValue("@teamId", ((DBAttrInt)team.getTeamIdAttr()).intValue());

                            cmd.ExecuteNonQuery();

                            // Cleared because the second statement reuses parameter names such as
                            // @hundName and @newHfId with different values.
                            cmd.Parameters.Clear();
                            // Here the handler name is "Vorname Nachname\r\nVerein" and the dog
                            // name "Name\r\nRasse". turnierid is matched against the team's WkId.
                            cmd.CommandText = "Update ttdisplayresults set hfname=@hfName, geburtstag=@geburtstag," +
                                " hundname=@hundName, hf=@newHfId, hund=@newHundId where hf=@oldHfId AND teamid=@teamId AND turnierid=@wkId;";
                            cmd.Parameters.AddWithValue("@hfName", newHfName);
                            cmd.Parameters.AddWithValue("@geburtstag", newGeb);
                            cmd.Parameters.AddWithValue("@hundName", newHundName);
                            cmd.Parameters.AddWithValue("@newHfId", HfTest.getHundefuehrerIdAttr().intValue());
                            cmd.Parameters.AddWithValue("@newHundId", HdTest.getHundeIdAttr().intValue());
                            cmd.Parameters.AddWithValue("@oldHfId", ((DBAttrInt)team.getHfIdAttr()).intValue());
                            cmd.Parameters.AddWithValue("@wkId", ((DBAttrInt)team.getWkIdAttr()).intValue());
                            cmd.Parameters.AddWithValue("@teamId", ((DBAttrInt)team.getTeamIdAttr()).intValue());

                            cmd.ExecuteNonQuery();

                            dbA.Close();
                        }
                        catch (Exception exc)
                        {
                            // A failure in either update only shows a message with the connection
                            // string, query and exception text; the save then continues.
                            MessageBox.Show("Fehler beim Schreiben in Datenbank " + cmd.Connection.ConnectionString + "\r\n" + "Query: " + cmd.CommandText + "\r\n" + exc.ToString());
                        }
                    }
                }

                int i;
                int anzDstTage;
                if (newTeamDsz.Equals(""))
                {
                    Turnier t = VerwaltungDbBib.Turnier.getTurnierById(dbCon, turnierId);
                    anzDstTage = ((DBAttrInt)t.getSchutzTageAttr()).intValue();
                    // Example: 2 protection days give two 20-zero strings separated by one ";".
                    for (i = 0; i < anzDstTage; i++)
                    {
                        string seperator = "";
                        if (i > 0) seperator = ";";
                        newTeamDsz += (seperator + "00000000000000000000");
                    }
                }
                // Mini gives 2 and Midi gives 3. Every other case gives 4, including when no radio
                // button is checked.
                int klIdent;
                if (rbHdMini.Checked) klIdent = 2;
                else if (!rbHdMidi.Checked) klIdent = 4;
                else klIdent = 3;

                // May return null; the team's class id is then set to 0.
                var klasse = Klassen.getKlasseByKlassenNr(this.dbConA, klIdent, agility, turnierId);

                if (team == null)
                {
                    // A new team is first matched against existing entries for the same handler,
                    // dog and tournament.
                    team = TeilnehmerDisplay.getTeilnehmerByHfHundAndTurnierId(dbConA, (myHf.getHundefuehrerIdAttr()).intValue(), (myHd.getHundeIdAttr()).intValue(), TeamEdit.turnierId);

                    if (team != null)
                    {
                        // The save aborts only if both "new" boxes are checked. Otherwise the
                        // found entry is reused and overwritten below.
                        if (cbHfdNeu.Checked && cbHdNeu.Checked)
                        {
                            MessageBox.Show("Dieses Team ist bereits für das Turnier gemeldet." + "\r\nDer Vorgang wird abgebrochen", "Team zu Turnier melden", MessageBoxButtons.OK);
                            Close();
                            return;
                        }
                    }
                    else team = TeilnehmerDisplay.getNeuenTeilnehmer(dbConA, (CydeFen.TeamEdit.lastStartNr + 1), this.tbHfdVorname.Text, this.tbHfdName.Text, this.tbHdName.Text, TeamEdit.turnierId);

                }

                if (team != null)
                {
                    // Start number and start position both come from the lTeamStartnr label text.
                    // An empty or non-numeric label makes Convert.ToInt16 throw.
                    team.getWkIdAttr().setValue(turnierId);
                    ((DBAttrInt)team.getStartNrAttr()).setValue((Int16)Convert.ToInt16(this.lTeamStartnr.Text));
                    ((DBAttrInt)team.getStartPosAttr()).setValue((Int16)Convert.ToInt16(this.lTeamStartnr.Text));
                    int newTeamId;
                    // A team id below 1 takes the next team number. For example, with lastTeamNr 7
                    // the team gets 8 and lastTeamNr becomes 8. TeamNr and TeamId are then set to
                    // the same value.
                    if (((DBAttrInt)team.getTeamIdAttr()).intValue() < 1) newTeamId = ++TeamEdit.lastTeamNr;
                    else newTeamId = ((DBAttrInt)team.getTeamIdAttr()).intValue();
                    ((DBAttrInt)team.getTeamNrAttr()).setValue(newTeamId);
                    ((DBAttrInt)team.getTeamIdAttr()).setValue(((DBAttrInt)team.getTeamNrAttr()).intValue());

                    ((DBAttrString)team.getHfVornameAttr()).setValue(this.tbHfdVorname.Text);
                    ((DBAttrString)team.getHfNachnameAttr()).setValue(this.tbHfdName.Text);
                    ((DBAttrString)team.getHundNameAttr()).setValue(this.tbHdName.Text);

                    ((DBAttrString)team.getCapDiszNrAttr()).setValue(TeamEdit.newTeamDsz);
                    ((DBAttrString)team.getStartgebuehrAttr()).setValue(this.tbTeamStartgebuehr.Text);

                    // Unlike klIdent, no checked size gives "Einmessen" rather than falling into
                    // the large group.
                    string Grp;
                    if (rbHdMini.Checked) Grp = "Small";
                    else if (rbHdMidi.Checked) Grp = "Medium";
                    else if (rbHdMaxi.Checked) Grp = "Large";
                    else Grp = "Einmessen";

                    ((DBAttrString)team.getGruppeAttr()).setValue(Grp);

                    ((DBAttrInt)team.getHfIdAttr()).setValue(myHf.getHundefuehrerIdAttr().intValue());
                    ((DBAttrInt)team.getHundeIdAttr()).setValue(myHd.getHundeIdAttr().intValue());
                    int klId;
                    if (klasse != null) klId = klasse.getKlassenIdAttr().intValue();
                    else klId = 0;
                    ((DBAttrInt)team.getKlassenIdAttr()).setValue(klId);

                    // This checkbox and the ones below are stored as 1 for checked and 0 for
                    // unchecked.
                    int intrln;
                    if (cbHundLaeufig.Checked) intrln = 1;
                    else intrln = 0;
                    ((DBAttrInt)team.getLaeufigAttr()).setValue(intrln);
                    int intEinmessen;
                    if (cbHundMeasure.Checked) intEinmessen = 1;
                    else intEinmessen = 0;
                    ((DBAttrInt)team.getEinmessenAttr()).setValue(intEinmessen);

                    int intGld;
                    if (this.cbTeamGemeldet.Checked) intGld = 1;
                    else intGld = 0;
                    ((DBAttrInt)team.getGemeldetAttr()).setValue(intGld);

                    int intBezahlt;
                    if (this.cbTeamBezahlt.Checked) intBezahlt = 1;
                    else intBezahlt = 0;
                    ((DBAttrInt)team.getBezahltAttr()).setValue(intBezahlt);

                    int intErmssgt;
                    if (this.cbTeamErmaessigt.Checked) intErmssgt = 1;
                    else intErmssgt = 0;
                    ((DBAttrInt)team.getErmaessigtAttr()).setValue(intErmssgt);


                    // The team is synced before its results are set, and the form closes only
                    // after both.
                    team.syncMitDB(dbConA);
                    setResultsOfTeam(team);
                    Close();
                }
            }
        }
        
        private void btnTeamCancel_Click(object sender, EventArgs e)
        {
            // Clears the handler and dog field groups and closes without writing anything.
            clearFields(this.tbHfdName, this.gbHfDetail);
            clearFields(this.tbHdName, this.gbHd);
            Close();
        }

        private void cbHdNotMes_CheckedChanged(object sender, EventArgs e)
        {
            // Only acts when cbHdNeu is checked. It uses the same identification-number order as
            // the save.
            if (this.cbHdNeu.Checked)
            {
                string s;
                if (!tbHdChipNr.Text.Equals("")) s = tbHdChipNr.Text;
                else if (!tbHdTaetoNr.Text.Equals("")) s = tbHdTaetoNr.Text;
                else if (!tbHdLbNr.Text.Equals("")) s = tbHdLbNr.Text;
                else s = tbHdZbNr.Text;
                Hund myHund = Hund.getHundByIdentNr(dbCon, s);
                if (myHund != null)
                {
                    tbHdName.Text = myHund.getNameAttr().toString();
                    // Sizes "S", "M" and "L" select the matching radio button. Any other value, or
                    // a non-string attribute, leaves the radio buttons unchanged.
                    if ((myHund.getGroesseAttr() is DBAttrString) && ((DBAttrString)myHund.getGroesseAttr()).toString().Equals("S"))
                        rbHdMini.Checked = true;
                    else if ((myHund.getGroesseAttr() is DBAttrString) && ((DBAttrString)myHund.getGroesseAttr()).toString().Equals("M"))
                        rbHdMidi.Checked = true;
                    else if ((myHund.getGroesseAttr() is DBAttrString) && ((DBAttrString)myHund.getGroesseAttr()).toString().Equals("L"))
                        rbHdMaxi.Checked = true;
                }
            }
        }

        private void cbTeamStartnr_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors the selected start number into the label read by the save.
            this.lTeamStartnr.Text = this.cbTeamStartnr.Text;
        }

        private void cbTeamStartnr_TextChanged(object sender, EventArgs e)
        {
            TeilnehmerDisplay myTeam;

            // An empty label skips the lookup; non-numeric label text makes Convert.ToInt32 throw.
            if (this.lTeamStartnr.Text.Equals("")) myTeam = null;
            else myTeam = TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, Convert.ToInt32(this.lTeamStartnr.Text), turnierId);
            if (myTeam!=null && 
                !this.lTeamStartnr.Text.Equals(this.cbTeamStartnr.Text) &&
                !this.tbHfdMtglNr.Text.Equals(""))
            {
                // The found team gets the selected start number and position only in memory;
                // nothing is synced here.
                if (cbTeamStartnr.SelectedIndex > -1)
                {
                    dgvTeamStart.Enabled = true;
                    ((DBAttrInt)myTeam.getStartNrAttr()).setValue(cbTeamStartnr.Items[cbTeamStartnr.SelectedIndex].ToString());
                    ((DBAttrInt)myTeam.getStartPosAttr()).setValue(cbTeamStartnr.Items[cbTeamStartnr.SelectedIndex].ToString());
                }
                else this.lTeamStartnr.Text = this.cbTeamStartnr.Text;
            }
            else this.lTeamStartnr.Text = this.cbTeamStartnr.Text;
        }

        private void cbHfdVerband_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the association re-runs the completeness check.
            checkFieldsComplete();
        }

        private void listbox_Click(object sender, EventArgs e)
        {
            // lastSender is the control whose input opened this suggestion list.
            ListBox listbox = (ListBox)sender;
            if (lastSender != null)
            {
                // The type comparison matches any TextBox, not only tbHfdName.
                if (this.lastSender.GetType().Equals(tbHfdName.GetType()))
                {
                    ((TextBox)this.lastSender).Text = Regex.Replace(listbox.GetItemText(listbox.SelectedItem), @"^.*?\t", "");
                    if (sender.Equals(this.lbHfd) && listbox.SelectedItem != null)
                    {
                        // Keeps the text after the first comma, trimmed. For example, "Müller,
                        // 4711" gives "4711", which is used as the membership number.
                        string fld = Regex.Replace(listbox.SelectedItem.ToString(), @"[^,]+,(.*$)", "$1").Trim();
                        Hundefuehrer result = Hundefuehrer.getHundefuehrerByMitgliedsnr(this.dbCon, fld);
                        this.setHfdFields(sender, listbox, result);
                    }

                    else if (sender.Equals(this.lbHd) && listbox.SelectedItem != null)
                    {
                        // The same extraction is used here as a chip number.
                        string fld = Regex.Replace(listbox.SelectedItem.ToString(), @"[^,]+,(.*$)", "$1").Trim();
                        Hund result = Hund.getHundByChipNr(this.dbCon, fld);
                        this.setHdFields(result);
                    }
                }

                else if (lastSender.GetType().Equals(cbHfdVerband.GetType()) && (lastSender.Equals(cbHfdVerband)))
                {
                    ((ComboBox)this.lastSender).Text = Regex.Replace(listbox.GetItemText(listbox.SelectedItem), @"^.*?\t", "");
                }
            }
            // The list is hidden and lastSender reset on every click, even when no branch matched.
            listbox.Visible = false;
            this.lastSender = null;
        }
    }
}
