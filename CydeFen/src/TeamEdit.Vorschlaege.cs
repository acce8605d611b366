/*
 * Key-up handlers that turn typing in the dog-handler and dog panes into database-backed
 * suggestion lists. Each keystroke records the sender in lastSender, reads the pane's text fields,
 * and queries dbCon for matching handlers, clubs, associations, dogs, breeds or colours. The
 * matches fill a ListBox (lbHfd or lbHd) placed just below the active field. Up and Down move its
 * selection, Escape hides it, and Enter copies the chosen entry back into the fields. The edit and
 * new check boxes decide whether suggestions appear, and each handler ends by calling
 * checkFieldsComplete.
 */
#region

using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AgilityDbBib;
using DBFramework;
using VerwaltungDbBib;

#endregion

namespace CydeFen
{
    public partial class TeamEdit : Form
    {
        /// <summary>
        /// Serves the text boxes of the handler group and the association combo box, so sender is a
        /// TextBox except for cbHfdVerband, where s stays null.
        /// </summary>
        private void tbHfDetails_KeyUp(object sender, KeyEventArgs e)
        {
            ListBox lb = null;
            TextBox s;
            Hundefuehrer hfGefunden = null;

            if (sender.Equals(cbHfdVerband))
            {
                s = null;
            }
            else
            {
                s = (TextBox) sender;
            }

            // The sender is stored so other code in this form can tell which field raised the last
            // key event.
            lastSender = sender;

            // Matches the sender against the children of gbHfDetail by hash code and selects lbHfd
            // as the suggestion list. lb stays null for any sender outside that group, so the code
            // below requires this handler to be wired only to those controls.
            foreach (Control c in gbHfDetail.Controls)
            {
                if (c.GetHashCode() == sender.GetHashCode())
                {
                    lb = lbHfd;
                    break;
                }
            }

            // On the first character of a name, address, place or club field, the text is
            // upper-cased. Setting Text moves the caret, so the selection is cleared and the caret
            // goes back to the end.
            if (sender.Equals(tbHfdName) || sender.Equals(tbHfdVorname) || sender.Equals(tbHfdAdr) ||
                sender.Equals(tbHfdOrt) || sender.Equals(tbHfdVerein))
            {
                if (s.Text.Length == 1)
                {
                    s.Text = s.Text.ToUpper();
                    s.SelectionLength = 0;
                    s.SelectionStart = s.Text.Length;
                }
            }

            var length = s?.Text.Length ?? 0;
            // Shortening a name or membership number below two characters outside "new" mode
            // resets the pane to a new, empty handler. Up (38), Down (40), Tab (9) and Enter (13)
            // are excluded so that navigation keys leave the form alone.
            if (sender.Equals(tbHfdName) || sender.Equals(tbHfdVorname) || sender.Equals(tbHfdMtglNr))
            {
                if (length < 2 && !cbHfdNeu.Checked && e.KeyValue != 38 && e.KeyValue != 40 && e.KeyValue != 9 &&
                    e.KeyValue != 13)
                {
                    clearFields(sender, gbHfDetail);
                    lbHfd.Visible = false;
                    hf = null;
                    cbHfdEdit.Checked = false;
                    cbHfdNeu.Checked = true;
                }
            }

            // A known first name fills the sex radio buttons, but only while neither is set, so a
            // manual choice is never overwritten.
            if (sender.Equals(tbHfdVorname))
            {
                var namen = Namen.getNameByName(dbCon, tbHfdVorname.Text);
                if (namen != null)
                    if (!rbHfdFrau.Checked && !rbHfdMann.Checked)
                    {
                        rbHfdMann.Checked = ((DBAttrString) namen.getGeschlechtAttr()).toString().Equals("m");
                        rbHfdFrau.Checked = ((DBAttrString) namen.getGeschlechtAttr()).toString().Equals("w");
                    }
            }

            // With a loaded handler hf, the record is re-read by its id. Otherwise the code tries
            // the full name first and then the membership number, and hfGefunden stays null if
            // both lookups fail or the fields are empty.
            if (hf != null)
            {
                hfGefunden = Hundefuehrer.getHundefuehrerById(dbCon, hf.getHundefuehrerIdAttr().intValue());
            }
            else
            {
                if (!tbHfdName.Text.Equals("") && !tbHfdVorname.Text.Equals(""))
                {
                    hfGefunden = Hundefuehrer.getHundefuehrerByName(dbCon, tbHfdVorname.Text, tbHfdName.Text, false);
                }

                if (!tbHfdMtglNr.Text.Equals("") && hfGefunden == null)
                {
                    hfGefunden = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHfdMtglNr.Text);
                }
            }

            // The list source depends on the sender: club names for tbHfdVerein, association names
            // for cbHfdVerband, and for all other fields handlers matching first name, surname and
            // membership number together.
            var varb = new DataTable();

            if (sender.Equals(tbHfdVerein))
            {
                varb = Verein.getVereinsliste(dbCon, tbHfdVerein.Text);
            }
            else if (sender.Equals(cbHfdVerband))
            {
                varb = Verband.getVerbandsliste(dbCon, cbHfdVerband.Text);
            }
            else
            {
                if (varb.Rows.Count == 0 && lb.Equals(lbHfd))
                {
                    varb = Hundefuehrer.getHundefuehrerListe(dbCon, tbHfdVorname.Text, tbHfdName.Text, tbHfdMtglNr.Text,
                        false);
                }
            }

            // Arrow navigation applies to the association combo always, and to the other fields
            // only outside edit mode. Up wraps from the first item to the last, for example index
            // 0 of 5 items becomes 4.
            if ((sender.Equals(cbHfdVerband) || cbHfdEdit.Checked == false) && e.KeyValue == 38)
            {
                //up

                lb.SelectedIndex = lb.SelectedIndex > 0 ? lb.SelectedIndex - 1 : lb.Items.Count - 1;
                lb.Text = lb.GetItemText(lb.SelectedItem);
            }
            else if ((sender.Equals(cbHfdVerband) || cbHfdEdit.Checked == false) && e.KeyValue == 40)
            {
                //down

                lb.SelectedIndex = lb.Items.Count > lb.SelectedIndex + 1 ? lb.SelectedIndex + 1 : lb.Items.Count > 0 ? 0 : -1;
                lb.Text = lb.GetItemText(lb.SelectedItem);
            }
            else if ((sender.Equals(cbHfdVerband) || cbHfdEdit.Checked == false) && e.KeyValue == 27)
            {
                lb.Visible = false;
                lb.Text = "";
            }
            else if (e.KeyValue == 13)
            {
                if (sender.Equals(tbHfdMtglNr))
                {
                    tbHfdMtglNr.Text = tbHfdMtglNr.Text.ToUpper();
                    tbHfdMtglNr.SelectionLength = 0;
                    tbHfdMtglNr.SelectionStart = tbHfdMtglNr.Text.Length;
                }

                // The selected line is copied into the club or association field. For handler
                // fields, setHfdFields fills the pane from the list and the found handler, and
                // focus then moves on to the dog name.
                if (varb != null && varb.Rows.Count > 0)
                {
                    if (sender.Equals(tbHfdVerein))
                    {
                        s.Text = lb.GetItemText(lb.SelectedItem);
                    }
                    else if (sender.Equals(cbHfdVerband))
                    {
                        cbHfdVerband.Text = lb.GetItemText(lb.SelectedItem);
                    }
                    else
                    {
                        if (lb.Equals(lbHfd))
                        {
                            setHfdFields(sender, lb, hfGefunden);
                        }

                        tbHdName.Focus();
                    }
                }

                // With all five handler fields filled, the handler is looked up again by
                // membership number. Its birthday is converted from yyyyMMdd to dd.MM.yyyy, for
                // example "19850315" becomes "15.03.1985", and its id appears in the group
                // caption. Any empty field shows id 0 instead.
                if (lb.Equals(lbHfd))
                {
                    if (!tbHfdName.Text.Equals("") && !tbHfdVorname.Text.Equals("") && !tbHfdMtglNr.Text.Equals("") &&
                        !tbHfdVerein.Text.Equals("") && !cbHfdVerband.Text.Equals(""))
                    {
                        hfGefunden = Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHfdMtglNr.Text, false);
                        if (hfGefunden != null)
                        {
                            mtbHfdGeburtstag.Text = hfGefunden.getGeburtstagAttr() == null
                                ? ""
                                : Regex.Replace(
                                    ((DBAttrString) hfGefunden.getGeburtstagAttr()).toString(),
                                    @"(\d{4})(\d{2})(\d{2})",
                                    "$3.$2.$1");
                            gbHfDetail.Text = "Hundeführer   ID: " + hfGefunden.getHundefuehrerIdAttr().toString();
                        }
                    }
                    else
                    {
                        gbHfDetail.Text = "Hundeführer   ID: 0";
                    }
                }

                // Focus goes back to the sending field unless the dog name box already holds it.
                if (sender.Equals(cbHfdVerband))
                {
                    cbHfdVerband.Focus();
                }
                else
                {
                    if (tbHdName.Focused == false)
                    {
                        s.Focus();
                    }
                    else
                    {
                        tbHdName.Focus();
                    }
                }

                lb.Visible = false;
            }

            else
            {
                // Any other key rebuilds the suggestion list from scratch with the current query
                // result.
                checkFieldsComplete();
                lb.Items.Clear();

                // Club and association suggestions appear even in edit mode. The list takes the
                // width of the field and sits 20 pixels below it.
                if (sender.Equals(tbHfdVerein) || sender.Equals(cbHfdVerband))
                {
                    foreach (DataRow vereinsSatz in varb.Rows)
                    {
                        if (sender.Equals(tbHfdVerein))
                        {
                            lb.Items.Add(vereinsSatz["verein"].ToString());
                        }
                        else
                        {
                            lb.Items.Add(vereinsSatz["verband"].ToString());
                        }
                    }

                    var p = sender.Equals(tbHfdVerein) ? tbHfdVerein.Location : cbHfdVerband.Location;

                    lb.Width = sender.Equals(tbHfdVerein) ? tbHfdVerein.Width : cbHfdVerband.Width;
                    // Each row takes 15 pixels and the height is capped. For example, 3 rows give
                    // 49 pixels, while 9 rows (135 > 120) give the maximum of 124.
                    var height = varb.Rows.Count*15 > 120 ? 124 : varb.Rows.Count*15 + 4;
                    var pfinal = new Point(p.X, p.Y + 20);

                    lb.Location = pfinal;
                    lb.Height = height;

                    if (lb.Items.Count > 0)
                    {
                        lb.SelectedIndex = 0;
                    }

                    lb.Visible = true;
                }

                // Handler suggestions appear only outside edit mode. When the membership number is
                // being typed, the number comes first in each line so it matches what is being
                // typed.
                if (cbHfdEdit.Checked == false && varb != null && varb.Rows.Count > 0)
                {
                    if (sender.Equals(cbHfdVerband) == false && sender.Equals(tbHfdVerein) == false)
                    {
                        foreach (DataRow hunSatz in varb.Rows)
                        {
                            if (!sender.Equals(tbHfdVerein) && !sender.Equals(cbHfdVerband))
                            {
                                if (sender.Equals(tbHfdMtglNr))
                                {
                                    lb.Items.Add(hunSatz["mitglnr"] + ", " + hunSatz["nachname"] + " " +
                                                 hunSatz["vorname"]);
                                }
                                else
                                {
                                    lb.Items.Add(hunSatz["nachname"] + " " + hunSatz["vorname"] + ", " +
                                                 hunSatz["mitglnr"]);
                                }
                            }
                            else
                            {
                                lb.Items.Add(hunSatz[1].ToString());
                            }
                        }

                        var p = s.Location;

                        if (!sender.Equals(tbHfdVerein) && !sender.Equals(cbHfdVerband))
                        {
                            // Handler lists are at least 270 pixels wide so that "surname
                            // firstname, number" lines fit.
                            lb.Width = s.Width < 270 ? 270 : s.Width;
                        }
                        else
                        {
                            lb.Width = s.Width < 270 ? 270 : s.Width;
                        }

                        var height = varb.Rows.Count*15 > 120 ? 124 : varb.Rows.Count*15 + 4;
                        var pfinal = new Point(p.X, p.Y + 20);

                        lb.Location = pfinal;
                        lb.Height = height;

                        if (lb.Items.Count > 0)
                        {
                            lb.SelectedIndex = 0;
                        }

                        // The list stays hidden while either the handler or the dog pane is in
                        // edit mode.
                        lb.Visible = cbHfdEdit.Checked == false && cbHdEdit.Checked == false;
                    }
                    else if (sender.Equals(cbHfdVerband) && varb.Rows.Count > 0)
                    {
                        // In this branch the association combo gets a list of association names,
                        // with the first one preselected and placed under the combo.
                        lb.Items.Clear();
                        foreach (DataRow vereinsSatz in varb.Rows)
                        {
                            lb.Items.Add(vereinsSatz["verband"].ToString());
                        }

                        lb.SelectedIndex = 0;

                        var p = cbHfdVerband.Location;

                        lb.Width = cbHfdVerband.Width;
                        var height = varb.Rows.Count*15 > 120 ? 124 : varb.Rows.Count*15 + 4;
                        var pfinal = new Point(p.X, p.Y + 20);

                        lb.Location = pfinal;
                        lb.Height = height;
                        lb.Visible = true;
                    }
                    else
                    {
                        // When nothing is listed, focus goes back to the typing field.
                        lb.Visible = false;
                        if (sender.Equals(cbHfdVerband))
                        {
                            cbHfdVerband.Focus();
                        }
                        else
                        {
                            s.Focus();
                        }
                    }
                }
                else if (cbHfdNeu.Checked && hfGefunden == null && Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, tbHfdMtglNr.Text) == null && !tbHfdName.Text.Equals("") && !tbHfdVorname.Text.Equals(""))
                {
                    // A new handler with a first name and surname that matches no record, by name
                    // or membership number, gets a placeholder membership number built from the
                    // tournament id. For example, turnierId 7, "Meier" and "Anna" give
                    // "7_Meier_Anna". The number is rewritten only while it is empty or still such
                    // a placeholder. An unfilled birthday mask ("  .  .") defaults to 01.01.1980.
                    if (tbHfdMtglNr.Text.Equals("") || tbHfdMtglNr.Text.StartsWith($"{turnierId}_"))
                    {
                        tbHfdMtglNr.Text = $"{turnierId}_{tbHfdName.Text}_{tbHfdVorname.Text}";
                        mtbHfdGeburtstag.Text = mtbHfdGeburtstag.Text.Equals("  .  .") ? "01.01.1980" : mtbHfdGeburtstag.Text;
                    }
                }

                // The list is visible exactly when it has items.
                lb.Visible = lb.Items.Count != 0;
            }

            checkFieldsComplete();
        }

        /// <summary>
        /// Uses lbHd for all dog-pane fields. The selected line is split at its commas, and the
        /// first part goes into chip and the second into besitzerNr. Which one holds the id depends
        /// on the line format built below: for a dog name line such as "Rex, 123" the id is the
        /// second part, and for a chip line such as "123, Rex" it is the first.
        /// </summary>
        private void hundDetail_KeyUp(object sender, KeyEventArgs e)
        {
            var lb = lbHd;
            var text = lb.SelectedItem == null ? "" : lb.GetItemText(lb.SelectedItem);
            string chip = null, besitzerNr = null;
            Hund hund = null;
            DataTable liste;

            var ids = text.Split(',');
            lastSender = sender;
            var idCount = 0;
            foreach (var obj in ids)
            {
                if (idCount == 0)
                {
                    chip = obj.Trim();
                }
                else if (idCount == 1)
                {
                    besitzerNr = obj.Trim();
                }

                idCount++;
            }

            // Date pickers also raise this event, so s is null for any sender that is not a
            // TextBox.
            var s = sender is TextBox ? (TextBox) sender : null;

            // The first typed character of a dog name, breed, colour or owner name is upper-cased,
            // and the caret is kept at the end.
            if ((sender.Equals(tbHdName) || sender.Equals(tbHdRasse) || sender.Equals(tbHdFarbe) ||
                 sender.Equals(tbHdFarbe) || sender.Equals(tbHdBesitzerName) || sender.Equals(tbHdBesitzerVorname)) &&
                s != null)
                if (s.Text.Length == 1)
                {
                    s.Text = s.Text.ToUpper();
                    s.SelectionLength = 0;
                    s.SelectionStart = s.Text.Length;
                }

            // A known dog name presets male ("r") or female ("h") only while neither radio button
            // is chosen.
            if (sender.Equals(tbHdName))
            {
                var namen = Namen.getNameByName(dbCon, tbHdName.Text);
                if (namen != null)
                    if (!rbHdRüde.Checked && !rbHdHuendin.Checked)
                    {
                        rbHdRüde.Checked = ((DBAttrString) namen.getGeschlechtAttr()).toString().Equals("r");
                        rbHdHuendin.Checked = ((DBAttrString) namen.getGeschlechtAttr()).toString().Equals("h");
                    }
            }

            // Unlike the handler list, this list does not wrap: Up stops at the first item and
            // Down stops at the last.
            if (e.KeyValue == 38 && lb.SelectedIndex > 0) //up
            {
                lb.SelectedIndex = lb.SelectedIndex - 1;
                lb.Text = lb.GetItemText(lb.SelectedItem);
            }
            else if (e.KeyValue == 40 && lb.Items.Count > lb.SelectedIndex + 1) //down
            {
                lb.SelectedIndex = lb.SelectedIndex + 1;
                lb.Text = lb.GetItemText(lb.SelectedItem);
            }
            else if (e.KeyValue == 27) //esc
            {
                lb.Visible = false;
                lb.Text = "";
            }
            else if (e.KeyValue == 13) //return
            {
                // Enter applies the selection. Breed and colour take the line text as it is.
                lb.Visible = false;
                if (sender.Equals(tbHdRasse))
                {
                    tbHdRasse.Text = text;
                }
                else if (sender.Equals(tbHdFarbe))
                {
                    tbHdFarbe.Text = text;
                }
                else if (sender.Equals(tbHdBesitzerVorname) || sender.Equals(tbHdBesitzerName) ||
                         sender.Equals(tbHdBesitzerMtglNr))
                {
                    // Owner lines are either "number, name" or "name, number". The first part is
                    // tried as a membership number, then the second, and a match fills all three
                    // owner fields.
                    var hfBekannt = string.IsNullOrEmpty(chip)
                        ? null
                        : Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, chip, true);
                    var besitzer = hfBekannt ?? (string.IsNullOrEmpty(besitzerNr)
                        ? null
                        : Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, besitzerNr, true));
                    if (besitzer != null)
                    {
                        tbHdBesitzerMtglNr.Text = ((DBAttrString) besitzer.getMitgliedsnrAttr()).toString();
                        tbHdBesitzerName.Text = ((DBAttrString) besitzer.getNachnameAttr()).toString();
                        tbHdBesitzerVorname.Text = ((DBAttrString) besitzer.getVornameAttr()).toString();
                        checkFieldsComplete();
                    }
                    else
                    {
                        MessageBox.Show("Wollen Sie einen neuen Hundebesitzer in der Datenbank anlegen?",
                            "Hundebesitzer wurde nicht gefunden", MessageBoxButtons.YesNo);
                    }
                }
                else
                {
                    // A dog name line carries the identification number after the comma, and a
                    // number line carries it before, so the lookup uses whichever part holds it.
                    if (sender.Equals(tbHdName))
                        hund = Hund.getHundByIdentNr(dbCon, besitzerNr);
                    else
                        hund = Hund.getHundByIdentNr(dbCon, chip);
                    if (hund != null)
                    {
                        setHdFields(hund);
                    }
                }

                // Identification number priority: chip, then tattoo, then LB number, then ZB
                // number.
                var identNr = !tbHdChipNr.Text.Equals("")
                    ? tbHdChipNr.Text
                    : !tbHdTaetoNr.Text.Equals("")
                        ? tbHdTaetoNr.Text
                        : !tbHdLbNr.Text.Equals("")
                            ? tbHdLbNr.Text
                            : tbHdZbNr.Text;

                if (hund == null)
                {
                    Hund.getHundByIdentNr(dbCon, identNr);
                }

                if (s != null)
                {
                    s.Focus();
                }

                lb.Visible = false;
            }
            else
            {
                // Other keys rebuild the list. Dog fields search dogs, owner fields search
                // handlers, and breed and colour fields search their own tables.
                if (!sender.Equals(tbHdRasse) && !sender.Equals(tbHdFarbe))
                {
                    if (!sender.Equals(tbHdBesitzerName) && !sender.Equals(tbHdBesitzerVorname) &&
                        !sender.Equals(tbHdBesitzerMtglNr))
                    {
                        // Lookups try the chip number first, then the tattoo number, and stop at
                        // the first match.
                        if (!tbHdChipNr.Text.Equals(""))
                            hund = Hund.getHundByIdentNr(dbCon, tbHdChipNr.Text);
                        if (!tbHdTaetoNr.Text.Equals("") && hund == null)
                            hund = Hund.getHundByIdentNr(dbCon, tbHdTaetoNr.Text);
                        if (!tbHdLbNr.Text.Equals("") && hund == null)
                            Hund.getHundByIdentNr(dbCon, tbHdLbNr.Text);

                        // Retyping the dog name outside edit mode, or starting it with one
                        // character, resets the dog pane to a new entry if any identification
                        // number is still filled in.
                        if (cbHdEdit.Checked == false || tbHdName.Text.Length == 1)
                        {
                            if (sender.Equals(tbHdName))
                                if (!tbHdChipNr.Text.Equals("") || !tbHdTaetoNr.Text.Equals("") || !tbHdLbNr.Text.Equals(""))
                                {
                                    clearFields(sender, gbHd);
                                    lbHd.Visible = false;
                                    cbHdEdit.Checked = false;
                                    cbHdNeu.Checked = true;
                                    hd = null;
                                }
                        }

                        // With every search field empty there is no query and liste stays null,
                        // which leads to the placeholder branch below.
                        if (tbHdName.Text.Equals("") && tbHdChipNr.Text.Equals("") && tbHdTaetoNr.Text.Equals("") &&
                            tbHdZbNr.Text.Equals("") && tbHdLbNr.Text.Equals(""))
                        {
                            liste = null;
                        }
                        else
                        {
                            liste = Hund.getHundeListe(dbCon, tbHdName.Text, tbHdChipNr.Text, tbHdTaetoNr.Text,
                                tbHdZbNr.Text, tbHdLbNr.Text);
                        }
                    }
                    else
                    {
                        liste = Hundefuehrer.getHundefuehrerListe(dbCon, tbHdBesitzerVorname.Text, tbHdBesitzerName.Text,
                            tbHdBesitzerMtglNr.Text, true);
                        // Typing the owner surname clears the first name and number, so the list
                        // search runs on the surname alone.
                        if (sender.Equals(tbHdBesitzerName))
                        {
                            tbHdBesitzerVorname.Text = "";
                            tbHdBesitzerMtglNr.Text = "";
                        }
                    }
                }
                else
                {
                    liste = sender.Equals(tbHdRasse)
                        ? Rasse.getAllRassen(dbCon, tbHdRasse.Text)
                        : Farbe.getAllFarben(dbCon, tbHdFarbe.Text);
                }

                lb.Items.Clear();
                if (cbHdEdit.Checked == false)
                {
                    checkFieldsComplete();
                }

                // Line formats follow the field being typed so the typed value leads each line. A
                // dog name line shows the name with the chip number, or the tattoo number when
                // there is no chip. Number fields lead with their own number.
                if (cbHdEdit.Checked == false && liste != null && liste.Rows.Count > 0)
                {
                    foreach (DataRow hunSatz in liste.Rows)
                    {
                        if (sender.Equals(tbHdName))
                        {
                            var id = hunSatz["chipnr"].ToString().Equals("")
                                ? hunSatz["taetonr"].ToString()
                                : hunSatz["chipnr"].ToString();
                            lb.Items.Add(hunSatz["name"] + ", " + id);
                        }
                        else if (!sender.Equals(tbHdChipNr) && !sender.Equals(tbHdTaetoNr))
                        {
                            if (sender.Equals(tbHdZbNr))
                                lb.Items.Add(hunSatz["zbnr"] + ", " + hunSatz["name"]);
                            else if (sender.Equals(tbHdLbNr))
                                lb.Items.Add(hunSatz["lbnr"] + ", " + hunSatz["name"]);
                            else if (sender.Equals(tbHdRasse))
                                lb.Items.Add(hunSatz["rasse"].ToString());
                            else if (sender.Equals(tbHdFarbe))
                                lb.Items.Add(hunSatz["farbe"].ToString());
                            else if (sender.Equals(tbHdBesitzerName) || sender.Equals(tbHdBesitzerVorname))
                                lb.Items.Add(hunSatz["nachname"] + " " + hunSatz["vorname"] + ", " + hunSatz["mitglnr"]);
                            else if (sender.Equals(tbHdBesitzerMtglNr))
                                lb.Items.Add(hunSatz["mitglnr"] + ", " + hunSatz["nachname"] + " " +
                                             hunSatz["vorname"]);
                        }
                        else
                        {
                            var id = hunSatz["chipnr"].ToString().Equals("")
                                ? hunSatz["taetonr"].ToString()
                                : hunSatz["chipnr"].ToString();
                            lb.Items.Add(id + ", " + hunSatz["name"]);
                        }
                    }

                    if (lb.Items.Count > 0)
                    {
                        lb.SelectedIndex = 0;
                    }

                    if (!sender.Equals(dpHdImpfdatum) && !sender.Equals(dpHdWurftag) && !sender.Equals(dpHdWurftag))
                    {
                        var ts = (TextBox) sender;

                        var p = ts.Location;

                        if (sender.Equals(tbHdBesitzerName) || sender.Equals(tbHdBesitzerVorname) ||
                            sender.Equals(tbHdBesitzerMtglNr))
                        {
                            // The owner boxes sit inside gbHdBesitzer, so their Location is
                            // relative to that group. Adding the group's position gives the same
                            // coordinate space as the other fields, for example a box at (10, 20)
                            // in a group at (300, 400) maps to (310, 420).
                            var pp = gbHdBesitzer.Location;
                            p.X = pp.X + p.X;
                            p.Y = pp.Y + p.Y;
                        }

                        if (!sender.Equals(tbHfdVerein) && !sender.Equals(cbHfdVerband))
                        {
                            // Dog and owner lists are at least 270 pixels wide, while breed and
                            // colour lists are at most 150.
                            if (!sender.Equals(tbHdRasse) && !sender.Equals(tbHdFarbe))
                            {
                                lb.Width = ts.Width < 270 ? 270 : ts.Width;
                            }
                            else
                            {
                                lb.Width = ts.Width > 150 ? 150 : ts.Width;
                            }
                        }
                        else
                        {
                            lb.Width = ts.Width < 270 ? 270 : ts.Width;
                        }

                        var height = liste.Rows.Count*15 > 120 ? 124 : liste.Rows.Count*15 + 4;
                        var pfinal = new Point(p.X, p.Y + 18);

                        lb.Location = pfinal;
                        lb.Height = height;
                        // In edit mode with a team loaded, only owner, breed and colour
                        // suggestions stay visible.
                        lb.Visible = cbHdEdit.Checked == false || team == null ||
                                     sender.Equals(tbHdBesitzerName) || sender.Equals(tbHdBesitzerVorname) ||
                                     sender.Equals(tbHdBesitzerMtglNr) || sender.Equals(tbHdRasse) ||
                                     sender.Equals(tbHdFarbe);
                    }
                }
                else
                {
                    // A named dog without matches gets a placeholder chip number from the
                    // tournament id, for example turnierId 7 and "Rex" give "7_Rex". The chip is
                    // rewritten only while it is empty or still a placeholder, and empty date
                    // masks default to 01.01.1980.
                    if (!tbHdName.Text.Equals(""))
                        if (tbHdChipNr.Text.Equals("") || tbHdChipNr.Text.StartsWith($"{turnierId}_"))
                        {
                            tbHdChipNr.Text = $"{turnierId}_{tbHdName.Text}";
                            mtbHdWurftag.Text = mtbHdWurftag.Text.Equals("  .  .") ? "01.01.1980" : mtbHdWurftag.Text;
                            mtbHdImpfdatum.Text = mtbHdImpfdatum.Text.Equals("  .  .") ? "01.01.1980" : mtbHdImpfdatum.Text;
                        }

                    lb.Visible = false;
                    if (s != null)
                    {
                        s.Focus();
                    }
                }
            }

            if (cbHdEdit.Checked == false)
            {
                if (!tbHdChipNr.Text.Equals(""))
                    hund = Hund.getHundByChipNr(dbCon, tbHdChipNr.Text);
                else
                    hund = Hund.getHundByTaetoNr(dbCon, tbHdTaetoNr.Text);
                if (hund == null)
                    Hund.getHundByLbNr(dbCon, tbHdLbNr.Text);
            }

            checkFieldsComplete();
        }
    }
}
