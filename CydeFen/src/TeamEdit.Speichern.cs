/*
 * Fills the handler and dog sections of the team form from the database, writes them back, and
 * decides whether btnTeamSave is enabled. checkFieldsComplete checks the required fields on both
 * sides. It creates or reuses a Hundefuehrer and a Hund, then passes them to saveNewHf and
 * saveNewHund, which copy the form values into the record and call syncMitDB. When the edit boxes
 * are ticked, those two methods store their records in the shared fields hf and hd, and
 * checkFieldsComplete reads those fields on later calls. Namen records link a first name or dog
 * name to a gender code, which is used to preset the radio buttons or is stored from them.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DBFramework;
using VerwaltungDbBib;
using AgilityDbBib;

namespace CydeFen
{
    public partial class TeamEdit : Form
    {
        /// <summary>
        /// Shows a handler in the handler fields. If hf is null, the member number is taken from
        /// the selected list entry and looked up first.
        /// </summary>
        private void setHfdFields(Object sender, ListBox lb, Hundefuehrer hf)
        {
            if (hf == null)
            {
                String mitgliedsnr = lb.GetItemText(lb.SelectedItem);
                if (lb.Equals(lbHfd) && sender.Equals(tbHfdMtglNr))
                {
                    // This applies to the handler list when the call comes from the member number
                    // box: the member number is the text before the first comma, so "123, Meier"
                    // gives "123".
                    mitgliedsnr = mitgliedsnr.Substring(0, mitgliedsnr.IndexOf(",")).Trim();
                }
                else
                {
                    // In every other case the member number is the text after the first ", ". The
                    // +1 leaves the space, which Trim removes, so "Meier, 123" gives "123". If
                    // there is no ", ", IndexOf gives -1 and the whole entry is used.
                    mitgliedsnr = mitgliedsnr.Substring(mitgliedsnr.IndexOf(", ") + 1).Trim();
                }
                hf = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, mitgliedsnr, false);
            }
            // The fields are filled only for lbHfd. For any other list box the else branch runs
            // even when a handler was found.
            if (hf != null && lb.Equals(lbHfd))
            {
                tbHfdName.Text = hf.getNachnameAttr().toString();
                tbHfdVorname.Text = hf.getVornameAttr().toString();
                tbHfdMtglNr.Text = hf.getMitgliedsnrAttr().toString();
                tbHfdAdr.Text = hf.getStrasseAttr().toString();
                tbHfdPlz.Text = hf.getPlzAttr().toString();
                tbHfdOrt.Text = hf.getOrtAttr().toString();
                // The birthday is stored as yyyyMMdd and shown as dd.MM.yyyy, so "19800101"
                // becomes "01.01.1980". A value that is not eight digits in a row passes through
                // unchanged.
                mtbHfdGeburtstag.Text = Regex.Replace(hf.getGeburtstagAttr().toString(), @"(\d{4})(\d{2})(\d{2})", "$3.$2.$1");
                dpHfdGeburtstag.Text = Regex.Replace(hf.getGeburtstagAttr().toString(), @"(\d{4})(\d{2})(\d{2})", "$3.$2.$1");
                tbHfdTelefon.Text = hf.getTelefonAttr().toString();
                tbHfdEmail.Text = hf.getEmailAttr().toString();
                tbHfdVerein.Text = hf.getVereinAttr().toString();
                cbHfdVerband.Text = hf.getVerbandAttr().toString();
                // Gender codes are "w" and "m". Any other stored value leaves both radio buttons
                // unchecked.
                rbHfdFrau.Checked = (hf.getGeschlechtAttr().toString() == "w") ? true : false;
                rbHfdMann.Checked = (hf.getGeschlechtAttr().toString() == "m") ? true : false;

                // The handler ID is shown in the group caption. Saving is disabled because an
                // existing handler is displayed.
                gbHfDetail.Text = "Hundeführer   ID: " + hf.getHundefuehrerIdAttr().toString();
                btnTeamSave.Enabled = false;
            }
            else
            {

                // With no handler shown, the caption becomes "0" and saving is enabled again with
                // the first image of imgList.
                gbHfDetail.Text = "0";
                btnTeamSave.Enabled = true;
                btnTeamSave.Image = imgList.Images[0];
            }
        }

        /// <summary>
        /// Runs the save workflow for the team. It creates or updates the handler and the dog,
        /// stores name-gender pairs, and then sets the save button and grid colour.
        /// </summary>
        private void checkFieldsComplete()
        {
            Hundefuehrer hfTeam = null;
            Hund hdTeam = null;
            if (turnierId > 3)
            {
                Turnier.getTurnierById(dbCon, turnierId);
            }

            // Work starts only when both the handler side and the dog side have "new" or "edit"
            // ticked. Otherwise nothing changes, including the button state.
            if ((cbHfdNeu.Checked || cbHfdEdit.Checked) &&
                (cbHdNeu.Checked || cbHdEdit.Checked))
            {
                // Required handler fields. "  .  ." is how the masked birthday box reads when
                // nothing has been typed.
                if ((!tbHfdName.Text.Equals("") &&
                    !tbHfdVorname.Text.Equals("") &&
                    !tbHfdMtglNr.Text.Equals("") &&
                    !tbHfdVerein.Text.Equals("") &&
                    !cbHfdVerband.Text.Equals("") &&
                    !mtbHfdGeburtstag.Text.Equals("  .  ."))
                   )
                {
                    // In edit mode the previously loaded hf is reused. In new mode a new record is
                    // requested from first name, last name and member number.
                    hfTeam = cbHfdEdit.Checked ? hf : Hundefuehrer.getNeuenHundefuehrer(dbCon, tbHfdVorname.Text, tbHfdName.Text, tbHfdMtglNr.Text);

                    if (hfTeam != null)
                    {
                        // A new record is first marked as handler and inserted. It is then read
                        // back by member number, so later steps work with the stored record.
                        if (hfTeam.getStatus() == DBObjekt.STATUS_NEU)
                        {
                            hfTeam.getIsFuehrerAttr().setValue(1);
                            hfTeam.syncMitDB(dbCon);
                            hfTeam = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHfdMtglNr.Text, false);
                        }
                        saveNewHf(hfTeam);
                    }
                    else
                    {
                        // When getNeuenHundefuehrer returns null, an existing handler with this
                        // member number is loaded instead and is not saved here.
                        hfTeam = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHfdMtglNr.Text);
                    }
                    // The handler-is-owner button needs a handler record.
                    btnHfIsHb.Enabled = (hfTeam != null) ? true : false;
                    

                    // With no gender chosen, the gender is taken from a known first name.
                    // Otherwise the chosen gender is stored for this first name.
                    if (!rbHfdMann.Checked && !rbHfdFrau.Checked)
                    {
                        // checke Vornamen, ob dieser bereits schon einmal für Namen gespeichert wurde
                        // wenn ja, dann hole das Geschlecht für diesen Namen
                        // setze die Radiobutton entsprechend Geschlecht
                        Namen nmTeam = Namen.getNameByName(dbCon, tbHfdVorname.Text);
                        if (nmTeam != null)
                        {
                            rbHfdMann.Checked = nmTeam.getGeschlechtAttr().toString().Equals("m") ? true : false;
                            rbHfdFrau.Checked = nmTeam.getGeschlechtAttr().toString().Equals("w") ? true : false;
                        }
                        
                    }
                    else
                    {
                        // checke Vornamen, ob dieser bereits schon einmal für Namen gespeichert wurde
                        // wenn nicht, dann speichere den Vornamen mit Geschlecht ab                        
                        Namen nmTeam = Namen.getNeuenNamen(dbCon, tbHfdVorname.Text);
                        if (nmTeam != null)
                        {
                            nmTeam.getGeschlechtAttr().setValue(rbHfdMann.Checked ? "m" : rbHfdFrau.Checked ? "w" : "");
                            nmTeam.syncMitDB(dbCon);
                        }
                        
                    }
                }


                // Required dog fields: litter date, dog name, and the owner's last name, first
                // name and member number.
                if (!mtbHdWurftag.Text.Equals("  .  .") &&
                    !tbHdName.Text.Equals("") &&
                    !tbHdBesitzerName.Text.Equals("") &&
                    !tbHdBesitzerVorname.Text.Equals("") &&
                    !tbHdBesitzerMtglNr.Text.Equals(""))
                {
                    // At least one of the four identification numbers must be filled in.
                    if (!tbHdChipNr.Text.Equals("") ||
                        !tbHdTaetoNr.Text.Equals("") ||
                        !tbHdLbNr.Text.Equals("") ||
                        !tbHdZbNr.Text.Equals(""))
                    {
                        // A gender and a size class must both be chosen before a dog record is
                        // touched.
                        if ((rbHdRüde.Checked || rbHdHuendin.Checked) &&
                             (rbHdMini.Checked || rbHdMidi.Checked || rbHdMaxi.Checked))
                        {
                            // checke HundeName, ob dieser bereits schon einmal für Namen gespeichert wurde
                            // wenn ja, dann hole das Geschlecht für diesen Namen
                            // setze die Radiobutton entsprechend Geschlecht
                            if (!rbHdRüde.Checked && !rbHdHuendin.Checked)
                            {
                                Namen nmHd = Namen.getNameByName(dbCon, tbHdName.Text);
                                if (nmHd != null)
                                {
                                    rbHdRüde.Checked = nmHd.getGeschlechtAttr().toString().Equals("r") ? true : false;
                                    rbHdHuendin.Checked = nmHd.getGeschlechtAttr().toString().Equals("h") ? true : false;
                                }
                            }
                            else
                            {
                                // checke HundeName, ob dieser bereits schon einmal für Namen gespeichert wurde
                                // wenn nicht, dann speichere den HundeNamen mit Geschlecht ab
                                Namen nmHd = Namen.getNeuenNamen(dbCon, tbHdName.Text);
                                if (nmHd != null)
                                {
                                    nmHd.getGeschlechtAttr().setValue(rbHdRüde.Checked ? "r" : rbHdHuendin.Checked ? "h" : "");
                                    nmHd.syncMitDB(dbCon);
                                }
                            }

                            // In edit mode the previously loaded hd is reused. Otherwise a new dog
                            // is requested from its name and the four identification numbers.
                            hdTeam = cbHdEdit.Checked ? hd : Hund.getNeuenHund(dbCon, tbHdName.Text, tbHdChipNr.Text, tbHdTaetoNr.Text, tbHdLbNr.Text, tbHdZbNr.Text);
                            
                            if (hdTeam != null)
                            {
                                saveNewHund(hdTeam);
                            }
                            else
                            {
                                // The lookup key is the first non-empty identification number, in
                                // the order chip, tattoo, LB, ZB. For example, an empty chip and
                                // tattoo "T1" give "T1".
                                String cond = (!tbHdChipNr.Text.Equals("")) ? tbHdChipNr.Text : (!tbHdTaetoNr.Text.Equals("")) ? tbHdTaetoNr.Text : (!tbHdLbNr.Text.Equals("")) ? tbHdLbNr.Text : tbHdZbNr.Text;
                                hdTeam = Hund.getHundByIdentNr(dbCon, cond);
                            }
                           
                        }
                    }
                }

                // Further checks need both a handler and a dog record. If either is missing,
                // saving is disabled.
                if (hfTeam != null && hdTeam != null)
                {
                    // The duplicate message appears only when a participant already exists for
                    // this handler, dog and tournament, both "new" boxes are ticked, the handler
                    // is an owner, and the dog ID is positive. After Close, execution still
                    // continues to the colour check.
                    if (TeilnehmerDisplay.getTeilnehmerByHfHundAndTurnierId(dbConA, hfTeam.getHundefuehrerIdAttr().intValue(), hdTeam.getHundeIdAttr().intValue(), turnierId)!= null &&
                        cbHfdNeu.Checked && cbHdNeu.Checked && hfTeam.getIsBesitzerAttr().intValue()>0 && hdTeam.getHundeIdAttr().intValue() > 0)
                    {
                        MessageBox.Show("Dieses Team ist bereits für das Turnier gemeldet.\r\nDer Vorgang wird abgebrochen", "Team zu Turnier melden", MessageBoxButtons.OK);
                        this.Close();
                    }
                    // If newTeamDsz contains no "1" (for example "000"), the start grid turns red
                    // and saving is blocked. Otherwise the grid gets back its normal colour.
                    if (newTeamDsz.IndexOf("1") == -1)
                    {
                        Color tabColor = Color.Red;
                        dgvTeamStart.BackgroundColor = tabColor;
                        btnTeamSave.Enabled = false;
                    }
                    else
                    {
                        dgvTeamStart.BackgroundColor = dgvBgColor;
                        btnTeamSave.Enabled = true;
                    }
                }
                else
                {
                    btnTeamSave.Enabled = false;
                }

            }
        }


        /// <summary>
        /// Copies the handler fields of the form into hfTeam, marks it as handler and owner, and
        /// syncs it. In edit mode the result is kept in hf.
        /// </summary>
        private void saveNewHf(Hundefuehrer hfTeam)
        {
            // checke Vornamen, ob dieser bereits schon einmal für Namen gespeichert wurde
            // wenn ja, dann hole das Geschlecht für diesen Namen
            // setze die Radiobutton entsprechend Geschlecht
            if (hfTeam != null && hfTeam.getGeschlechtAttr().toString().Equals(""))
            {
                Namen nmTeam = Namen.getNameByName(dbCon, tbHfdVorname.Text);
                if (nmTeam != null && !rbHfdFrau.Checked && !rbHfdMann.Checked)
                {
                    rbHfdMann.Checked = nmTeam.getGeschlechtAttr().toString().Equals("m") ? true : false;
                    rbHfdFrau.Checked = nmTeam.getGeschlechtAttr().toString().Equals("w") ? true : false;
                }
                else if (rbHfdFrau.Checked || rbHfdMann.Checked)
                {
                    // checke Vornamen, ob dieser bereits schon einmal für Namen gespeichert wurde
                    // wenn nicht, dann speichere den Vornamen mit Geschlecht ab
                    Namen nmNeu = Namen.getNeuenNamen(dbCon, tbHfdVorname.Text);
                    if (nmNeu != null)
                    {
                        nmNeu.getGeschlechtAttr().setValue(rbHfdMann.Checked ? "m" : rbHfdFrau.Checked ? "w" : "");
                        nmNeu.syncMitDB(dbCon);
                    }
                }
            }
            hfTeam.getNachnameAttr().setValue(tbHfdName.Text);
            hfTeam.getVornameAttr().setValue(tbHfdVorname.Text);
            hfTeam.getMitgliedsnrAttr().setValue(tbHfdMtglNr.Text);
            hfTeam.getVerbandAttr().setValue(cbHfdVerband.Text);
            hfTeam.getVereinAttr().setValue(tbHfdVerein.Text);
            // The gender is "m", "w" or empty, depending on the radio buttons.
            hfTeam.getGeschlechtAttr().setValue(rbHfdMann.Checked ? "m" : rbHfdFrau.Checked ? "w" : "");
            hfTeam.getStrasseAttr().setValue(tbHfdAdr.Text);
            hfTeam.getPlzAttr().setValue(tbHfdPlz.Text);
            hfTeam.getOrtAttr().setValue(tbHfdOrt.Text);
            hfTeam.getTelefonAttr().setValue(tbHfdTelefon.Text);
            hfTeam.getEmailAttr().setValue(tbHfdEmail.Text);
            hfTeam.getIsFuehrerAttr().setValue(1);
            hfTeam.getIsBesitzerAttr().setValue(1);
            // "." in the pattern matches any character, so separators other than dots are
            // accepted. For example, "01.01.1980" is stored as "19800101" with birth year "1980".
            if (Regex.IsMatch(mtbHfdGeburtstag.Text, @"\d+.\d+.\d+"))
            {
                hfTeam.getGeburtstagAttr().setValue(Regex.Replace(mtbHfdGeburtstag.Text, @"(\d+).(\d+).(\d+)", @"$3$2$1").Trim());
                hfTeam.getGeburtsjahrAttr().setValue(Regex.Replace(mtbHfdGeburtstag.Text, @"(\d+).(\d+).(\d+)", @"$3").Trim());
            }
            else
            {
                // If the masked box holds no three number groups, for example the empty "  .  .",
                // a fixed default date and year are stored.
                hfTeam.getGeburtstagAttr().setValue("19800101");
                hfTeam.getGeburtsjahrAttr().setValue("1980");
            }

            hfTeam.syncMitDB(dbCon);

            
            // A member number of the form turnierId_Name_Vorname is prefixed with the handler ID
            // after the save. For example, "7_Meier_Anna" with ID 42 becomes "42_7_Meier_Anna".
            if (tbHfdMtglNr.Text.Equals(turnierId+"_"+tbHfdName.Text + "_" + tbHfdVorname.Text))
            {
                String hfMtgliedsnr = tbHfdMtglNr.Text;
                hfTeam = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHfdMtglNr.Text);
                hfTeam.getMitgliedsnrAttr().setValue(hfTeam.getHundefuehrerIdAttr().toString() + "_" + turnierId + "_" + tbHfdName.Text + "_" + tbHfdVorname.Text);
                hfTeam.syncMitDB(dbCon);
               
                tbHfdMtglNr.Text = hfTeam.getMitgliedsnrAttr().toString();

                // If the dog's owner number still holds the old generated value, it is moved to
                // the new one so the owner lookup in saveNewHund finds this handler.
                if(tbHdBesitzerMtglNr.Text.Equals(hfMtgliedsnr))
                {
                    tbHdBesitzerMtglNr.Text = tbHfdMtglNr.Text;
                }
                
            }
            if (cbHfdEdit.Checked)
            {
                hf = hfTeam;
            }
        }


        /// <summary>
        /// Copies the dog fields of the form into hundTeam and syncs it. It then makes sure an
        /// owner handler exists, links the dog to that owner, and keeps the result in hd in edit
        /// mode.
        /// </summary>
        private void saveNewHund(Hund hundTeam)
        {

            hundTeam.getNameAttr().setValue(tbHdName.Text);
            hundTeam.getZusatzAttr().setValue(tbHdNameZusatz.Text);
            hundTeam.getChipNrAttr().setValue(tbHdChipNr.Text);
            hundTeam.getTaetoNrAttr().setValue(tbHdTaetoNr.Text);
            hundTeam.getLbNrAttr().setValue(tbHdLbNr.Text);
            hundTeam.getZbNrAttr().setValue(tbHdZbNr.Text);
            hundTeam.getRasseAttr().setValue(tbHdRasse.Text);
            hundTeam.getBiPrfgAttr().setValue(tbHdBiPrfg.Text);
            hundTeam.getFarbeAttr().setValue(tbHdFarbe.Text);
            // Size code: Mini 2, Midi 3, and 4 otherwise, plus 10 when cbHundMeasure is ticked. So
            // Midi with the box ticked stores 13.
            int measure = cbHundMeasure.Checked ? 10 : 0;
            int minmax = ((rbHdMini.Checked) ? 2 : (rbHdMidi.Checked) ? 3 : 4) + measure;
            hundTeam.getMinMaxAttr().setValue(minmax);
            hundTeam.getGeschlechtAttr().setValue(rbHdRüde.Checked ? "r" : rbHdHuendin.Checked ? "h" : "");
            hundTeam.getTierarztAttr().setValue(tbHdTierarzt.Text);
            hundTeam.getBesitzerAttr().setValue(tbHdBesitzerMtglNr.Text);
            // Dates are turned from dd.MM.yyyy into yyyyMMdd. Text that does not match, such as an
            // empty mask, is stored as it is.
            hundTeam.getImpfdatumAttr().setValue(Regex.Replace(mtbHdImpfdatum.Text, @"(\d+).(\d+).(\d+)", @"$3$2$1"));
            hundTeam.getWurftagAttr().setValue(Regex.Replace(mtbHdWurftag.Text, @"(\d+).(\d+).(\d+)", @"$3$2$1"));

            hundTeam.syncMitDB(dbCon);

            // The gender was just set from the radio buttons, so it is empty only when neither is
            // checked. In that case a known dog name can preset them.
            if (hundTeam != null && hundTeam.getGeschlechtAttr().toString().Equals(""))
            {
                // checke HundeName, ob dieser bereits schon einmal für Namen gespeichert wurde
                // wenn ja, dann hole das Geschlecht für diesen Namen
                // setze die Radiobutton entsprechend Geschlecht
                Namen nmHd = Namen.getNameByName(dbCon, tbHdName.Text);
                if (nmHd != null && !rbHdRüde.Checked && !rbHdHuendin.Checked)
                {
                    rbHdRüde.Checked = nmHd.getGeschlechtAttr().toString().Equals("r") ? true : false; ;
                    rbHdHuendin.Checked = nmHd.getGeschlechtAttr().toString().Equals("h") ? true : false; ;
                }
                else if (rbHdRüde.Checked || rbHdHuendin.Checked)
                {
                    // checke HundeName, ob dieser bereits schon einmal für Namen gespeichert wurde
                    // wenn nicht, dann speichere den HundeNamen mit Geschlecht ab
                    Namen nmNeu = Namen.getNeuenNamen(dbCon, tbHdName.Text);
                    if (nmNeu != null)
                    {
                        nmNeu.getGeschlechtAttr().setValue(rbHdRüde.Checked ? "r" : rbHdHuendin.Checked ? "h" : "");
                        nmNeu.syncMitDB(dbCon);
                    }
                }
            }
            // A chip number of the form turnierId_Name is prefixed with the dog ID after the save.
            // For example, "7_Rex" with ID 15 becomes "15_7_Rex".
            if (tbHdChipNr.Text.Equals(turnierId+"_" + tbHdName.Text))
            {
                hundTeam = Hund.getHundByChipNr(dbCon, tbHdChipNr.Text);
                hundTeam.getChipNrAttr().setValue(hundTeam.getHundeIdAttr().toString() + "_" + turnierId + "_" + tbHdName.Text);
                hundTeam.syncMitDB(dbCon);
             
                tbHdChipNr.Text = hundTeam.getChipNrAttr().toString();
            }
            
            // The owner is looked up by the owner member number in the dog section.
            Hundefuehrer hfTeam = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHdBesitzerMtglNr.Text);
            if(hfTeam == null)
            {
                // With no owner found, the Detail form is opened modally, showing only the handler
                // group and prefilled with the owner's name and number. The edited values are read
                // back after it closes.
                Detail d = new Detail();
                d.dbCon = dbCon;
                d.dbConA = dbConA;
                d.tbHfdName.Text = tbHdBesitzerName.Text;
                d.tbHfdVorname.Text = tbHdBesitzerVorname.Text;
                d.tbHfdMtglNr.Text = tbHdBesitzerMtglNr.Text;
                d.gbHfDetail.Text = "Hundebesitzer";
                d.btnHfdSave.Text = "Hundebesitzer anlegen";
                d.gbHfDetail.Visible = true;
                d.gbHd.Visible = false;
                d.gbLr.Visible = false;
                
                d.ShowDialog();
                tbHdBesitzerName.Text = d.tbHfdName.Text;
                tbHdBesitzerVorname.Text = d.tbHfdVorname.Text;
                tbHdBesitzerMtglNr.Text = d.tbHfdMtglNr.Text;

                hfTeam = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHdBesitzerMtglNr.Text, true);
                // If the owner still cannot be found, the method ends here. The dog then stays
                // unlinked and hd is not updated.
                if (hfTeam == null) return;
                hfTeam.getIsBesitzerAttr().setValue(1);
                hfTeam.syncMitDB(dbCon);
            }
            
            
            if (hfTeam != null)
            {
                // The dog is reloaded by its first non-empty identification number, in the same
                // order as in checkFieldsComplete. It then gets the owner's ID, the owner's data
                // is copied back into the form, and the record is synced.
                String cond = (!tbHdChipNr.Text.Equals("")) ? tbHdChipNr.Text : (!tbHdTaetoNr.Text.Equals("")) ? tbHdTaetoNr.Text : (!tbHdLbNr.Text.Equals("")) ? tbHdLbNr.Text : tbHdZbNr.Text;
                hundTeam = Hund.getHundByIdentNr(dbCon, cond);
                hundTeam.getBesitzerIdAttr().setValue(hfTeam.getHundefuehrerIdAttr().intValue());
                tbHdBesitzerName.Text = hfTeam.getNachnameAttr().toString();
                tbHdBesitzerVorname.Text = hfTeam.getVornameAttr().toString();
                tbHdBesitzerMtglNr.Text = hfTeam.getMitgliedsnrAttr().toString();
                hundTeam.syncMitDB(dbCon);
            }

            // In edit mode hd takes the reloaded record, so later calls of checkFieldsComplete
            // work on it.
            if (cbHdEdit.Checked)
            {
                hd = hundTeam;
            }
        }
    }
}
