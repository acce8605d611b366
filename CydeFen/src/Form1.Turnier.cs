/*
 * Handles the tournament part of the main form. Choosing a tournament in the picker fills every
 * tournament field, the class buttons, the team list and the start grid. The hidden edit
 * checkboxes switch areas between viewing and saving. Saving writes the tournament with its
 * association, organiser, judges, day dates and Terminschutz numbers, and for a new tournament it
 * copies the master disciplines and classes (tournament 0). turnierId is the state all these
 * handlers share; the picker handler sets it, and so does saving. Helpers fill the master-data
 * grids and reopen the databases when the folder setting changes.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DBFramework;
using VerwaltungDbBib;

namespace CydeFen
{
    /// <summary>
    /// Turnier wählen, neu anlegen, bearbeiten und speichern; Stammdaten Disziplinen/Klassen; Pfade.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        // dgvStammDisz und dgvTurDiszData teilen sich bsDisz: beim Zeigen des Bereichs seine Disziplinen laden
        private void panelStammTeams_VisibleChanged(object sender, EventArgs e)
        {
            // Tournament 0 holds the master disciplines; the team area loads those of the current
            // tournament. A panel that is being hidden loads nothing.
            if (sender.Equals(panelStamm) && panelStamm.Visible)
            {
                fillDataGrid(dgvStammDisz, 0);
                fillKlassenDataGrid(dgvStammClass);
            }
            else if (sender.Equals(panelTeams) && panelTeams.Visible)
            {
                fillDataGrid(dgvTurDiszData, turnierId);
            }
        }

        #region Turnier

        private int bueroTurnierId; // das Turnier, für das die Büro-Listen gefüllt sind

        /// <summary>
        /// Turnier aus der Auswahlliste übernehmen: turnierId setzen und alle Felder und Listen des Turniers füllen.
        /// </summary>
        private void cbTurnierAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRowView drv = cbTurnierAuswahl.SelectedItem as DataRowView;
            // Nothing happens when nothing is selected or the row has no turnierid.
            if (drv == null || drv["turnierid"] is DBNull)
            {
                return;
            }
            Turnier turnier = Turnier.getTurnierById(dbCon, Convert.ToInt32(drv["turnierid"].ToString()));
            if (turnier == null)
            {
                return;
            }
            // Set before the fields below, because several of the lookups and fills read
            // turnierId.
            turnierId = turnier.getTurnierIdAttr().intValue();

            tbTurnierAuswahl.Text = turnier.getBezeichnungAttr().toString();
            // An empty or malformed date shows today (see datumAusDB).
            dtpTurnierVon.Value = datumAusDB(turnier.getDatumVonAttr().toString());
            dtpTurnierBis.Value = datumAusDB(turnier.getDatumBisAttr().toString());
            tbTurnierOrt.Text = turnier.getVeranstaltungsortAttr().toString();

            Verein verein = Verein.getVereinById(dbCon, turnier.getVeranstalterIdAttr().intValue());
            tbTurnierVerein.Text = (verein != null) ? verein.getVereinAttr().toString() : "";

            fillVerbandListe();
            Verband verband = Verband.getVerbandById(dbCon, turnier.getLandesGrpIdAttr().intValue());
            cbTurnierLandesGrp.Text = (verband != null) ? verband.getVerbandAttr().toString() : "";

            Richter prfLtg = Richter.getRichterById(dbCon, turnier.getPrfLtgIdAttr().intValue());
            setPrfLtgFelder(prfLtg);

            // Leistungsrichter "Nachname Vorname; ..." aus den lrids "id;id"
            string lrNamen = "";
            // lrids holds judge ids separated by ';'; empty parts are skipped and ids without a
            // record are dropped, so "4;;9" with both found gives two names joined by "; ".
            // Non-numeric parts would make Convert.ToInt32 throw.
            foreach (string id in turnier.getLrIdsAttr().toString().Split(';'))
            {
                Richter lr = id.Equals("") ? null : Richter.getRichterById(dbCon, Convert.ToInt32(id));
                if (lr != null)
                {
                    lrNamen += (lrNamen.Equals("") ? "" : "; ") + lr.getNachnameAttr().toString() + " " + lr.getVornameAttr().toString();
                }
            }
            tbTurnierLr.Text = lrNamen;

            TsSet tsSet = TsSet.getTerminschutzSetByTurnierId(dbCon, turnierId);
            // Without a Terminschutz set, all seven number boxes are emptied.
            DBAttrStringMitDB[] tsNr = (tsSet != null) ? getTsNrAttr(tsSet) : null;
            for (int i = 0; i < 7; i++)
            {
                tbTurnierTsNr[i].Text = (tsNr != null) ? tsNr[i].toString() : "";
            }

            // Klassen des Turniers auf die Klassenknöpfe der Meldung
            RadioButton[] rbKlassen = { rbHundClass1, rbHundClass2, rbHundClass3 };
            int k = 0;
            // The first three classes other than "Gesamt", in list order, label the buttons; any
            // further classes get no button.
            foreach (DataRow klasseRow in AgilityDbBib.Klassen.getKlassenListeByTurnierId(dbConA, turnierId).Rows)
            {
                if (k < rbKlassen.Length && !klasseRow["name"].ToString().Equals("Gesamt"))
                {
                    rbKlassen[k].Enabled = true;
                    rbKlassen[k++].Text = klasseRow["name"].ToString();
                }
            }
            // Leftover buttons are unchecked, disabled and blanked, so no caption from the
            // previous tournament remains.
            for (; k < rbKlassen.Length; k++)
            {
                rbKlassen[k].Checked = false;
                rbKlassen[k].Enabled = false;
                rbKlassen[k].Text = "";
            }

            // Büro-Listen gehören zum Turnier und werden beim nächsten Öffnen neu gefüllt
            if (bueroTurnierId != turnierId)
            {
                cbBueroDisziplin.Items.Clear();
                cbBueroKlasse.Items.Clear();
                cbBueroDszReverse.Items.Clear();
            }

            // The fields are cleared first, so fillDgViewTeams sees an empty lTeamStartnr and
            // selects the "neues Team" row.
            clearAllTeamFields(null);
            fillDgViewTeams(null);
            fillDataGridTeamStart(0, "");
        }

        /// <summary>
        /// Bearbeiten eines Bereichs ein- oder ausschalten (sender ist die versteckte Bearbeiten-Checkbox des Bereichs).
        /// </summary>
        private void cbEditDetails_Clicked(object sender, EventArgs e)
        {
            if (sender.Equals(cbTurnierEdit))
            {
                // The fields open when either box is ticked, but Save is enabled only through
                // cbTurnierEdit.
                bool edit = cbTurnierEdit.Checked || cbTurnierNeu.Checked;
                btnTurSave.Enabled = cbTurnierEdit.Checked;
                dtpTurnierVon.Enabled = edit;
                dtpTurnierBis.Enabled = edit;
                tbTurnierLr.Enabled = edit;
                foreach (TextBox tb in tbTurnierTsNr)
                {
                    tb.Enabled = edit;
                }
                // Both boxes ticked means a new tournament is being entered, and every field
                // except the name is reset.
                if (cbTurnierEdit.Checked && cbTurnierNeu.Checked)
                {
                    fillVerbandListe();
                    // neues Turnier: nur die eingegebene Bezeichnung bleibt stehen
                    tbTurnierVerein.Text = "";
                    tbTurnierOrt.Text = "";
                    cbTurnierLandesGrp.Text = "";
                    dtpTurnierVon.Value = DateTime.Today;
                    dtpTurnierBis.Value = DateTime.Today;
                    tbTurnierLr.Text = "";
                    foreach (TextBox tb in tbTurnierTsNr)
                    {
                        tb.Text = "";
                    }
                    setPrfLtgFelder(null);
                }
                else if (!cbTurnierEdit.Checked)
                {
                    // Bearbeiten beendet: das Turnier mit den gespeicherten Daten anzeigen
                    selectTurnier(turnierId);
                }
            }
            else if (sender.Equals(cbHfdEdit) && !cbHfdEdit.Checked)
            {
                // Hundeführer des gewählten Teams speichern
                AgilityDbBib.TeilnehmerDisplay td = getGewaehltesTeam();
                // Taken from the currently shown team; without a team or a handler record nothing
                // is saved.
                Hundefuehrer hf = (td != null) ? Hundefuehrer.getHundefuehrerById(dbCon, td.getHfIdAttr().intValue()) : null;
                if (hf != null)
                {
                    hf.getVornameAttr().setValue(tbHfVorname.Text);
                    hf.getNachnameAttr().setValue(tbHfNachname.Text);
                    hf.getMitgliedsnrAttr().setValue(tbHfMtglnr.Text);
                    hf.syncMitDB(dbCon);
                    // The names are also written to the display record in dbConA, so the team list
                    // shows them after the refill.
                    td.getHfVornameAttr().setValue(tbHfVorname.Text);
                    td.getHfNachnameAttr().setValue(tbHfNachname.Text);
                    td.syncMitDB(dbConA);
                    fillDgViewTeams(null);
                }
            }
            else if (sender.Equals(cbHdEdit) && !cbHdEdit.Checked)
            {
                // Hund mit der Ident-Nr. vor dem Bearbeiten (hdIdentNr) speichern
                Hund hund = Hund.getHundByIdentNr(dbCon, hdIdentNr);
                // If no dog has that Ident-Nr., the edits in the boxes are not saved.
                if (hund != null)
                {
                    hund.getChipNrAttr().setValue(tbHdChipNr.Text);
                    hund.getTaetoNrAttr().setValue(tbHdTaetoNr.Text);
                    hund.getLbNrAttr().setValue(tbHdLbNr.Text);
                    hund.getZbNrAttr().setValue(tbHdZbNr.Text);
                    hund.syncMitDB(dbCon);
                }
            }
            else if (sender.Equals(cbNrEdit))
            {
                // Starts bearbeiten: Disziplinen und Starts des Turniers zeigen, die Turnierauswahl sperren
                tabTurnier.Visible = cbNrEdit.Checked;
                gbTurnier.Enabled = !cbNrEdit.Checked;
            }
        }

        /// <summary>
        /// Suche beim Tippen: Turnier nach Bezeichnung (Enter wählt es), Prüfungsleiter nach Nachnamen.
        /// </summary>
        private void tbTurnierPrfLtg_KeyUp(object sender, KeyEventArgs e)
        {
            if (sender.Equals(tbTurnierAuswahl))
            {
                DataTable dtTurniere = cbTurnierAuswahl.DataSource as DataTable;
                // KeyValue 13 is Enter; while a new tournament is being named, Enter selects
                // nothing.
                if (e != null && e.KeyValue == 13 && !cbTurnierNeu.Checked && dtTurniere != null)
                {
                    for (int i = 0; i < dtTurniere.Rows.Count; i++)
                    {
                        // Selects the first tournament whose name starts with the typed text,
                        // ignoring case; the index change loads it through
                        // cbTurnierAuswahl_SelectedIndexChanged.
                        if (dtTurniere.Rows[i]["bezeichnung"].ToString().StartsWith(tbTurnierAuswahl.Text, StringComparison.CurrentCultureIgnoreCase))
                        {
                            cbTurnierAuswahl.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            else if (sender.Equals(tbPrfLtgName) && !tbPrfLtgName.Text.Equals(""))
            {
                DataTable dtRichter = Richter.getAllRichterByName(dbCon, 0, "", tbPrfLtgName.Text);
                foreach (DataRow row in dtRichter.Rows)
                {
                    // On Enter the first hit is taken; otherwise only an exact last-name match,
                    // ignoring case, fills the fields.
                    if ((e != null && e.KeyValue == 13) || row["nachname"].ToString().Equals(tbPrfLtgName.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        setPrfLtgFelder(Richter.getRichterById(dbCon, Convert.ToInt32(row["richterid"].ToString())));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Turnier speichern (neu mit cbTurnierNeu): Bezeichnung, Daten und Tage, Veranstalter, Ort, Verband,
        /// Prüfungsleiter, Leistungsrichter und Terminschutz-Nummern.
        /// </summary>
        private void btnTurSave_Click(object sender, EventArgs e)
        {
            Turnier turnier;
            // Dates are stored as yyyyMMdd text.
            string datumVon = dtpTurnierVon.Value.ToString("yyyyMMdd");

            // Verband und Veranstalter
            Verband verband = Verband.getVerbandByName(dbCon, cbTurnierLandesGrp.Text);
            // An unknown association name creates one; after syncing it is read back by name to
            // obtain its id.
            if (verband == null && Verband.getNeuenVerband(dbCon, cbTurnierLandesGrp.Text) is Verband neuerVerband)
            {
                neuerVerband.syncMitDB(dbCon);
                verband = Verband.getVerbandByName(dbCon, cbTurnierLandesGrp.Text);
            }
            // 0 is stored when no association is found.
            int verbandId = (verband != null) ? verband.getVerbandIdAttr().intValue() : 0;
            Verein verein = Verein.getVereinByName(dbCon, tbTurnierVerein.Text);
            if (verein == null)
            {
                verein = Verein.getNeuenVerein(dbCon, tbTurnierVerein.Text);
            }
            if (verein != null)
            {
                // The club keeps its earlier association when none was resolved.
                if (verbandId > 0)
                {
                    verein.getVerbandIdAttr().setValue(verbandId);
                }
                verein.syncMitDB(dbCon);
            }
            int vereinId = (verein != null) ? verein.getVereinIdAttr().intValue() : 0;

            if (cbTurnierNeu.Checked)
            {
                // A null result ends the save here with a message; the association and club synced
                // above stay written.
                turnier = Turnier.getNeuesTurnier(dbCon, tbTurnierAuswahl.Text, datumVon, vereinId, 1);
                if (turnier == null)
                {
                    MessageBox.Show("Das Turnier kann nicht angelegt werden: es fehlt die Bezeichnung oder das Turnier gibt es schon.");
                    return;
                }
                // The creation date is stamped only on new tournaments.
                turnier.getAngelegtAttr().setValue(DateTime.Now.ToString("yyyyMMdd"));
            }
            else
            {
                turnier = Turnier.getTurnierById(dbCon, turnierId);
                if (turnier == null)
                {
                    return;
                }
                turnier.getBezeichnungAttr().setValue(tbTurnierAuswahl.Text);
                turnier.getVeranstalterIdAttr().setValue(vereinId);
            }

            // Daten und Tage (höchstens 7)
            int tage = Math.Max(1, Math.Min(7, (dtpTurnierBis.Value.Date - dtpTurnierVon.Value.Date).Days + 1));
            turnier.getDatumVonAttr().setValue(datumVon);
            turnier.getDatumBisAttr().setValue(dtpTurnierVon.Value.AddDays(tage - 1).ToString("yyyyMMdd"));
            DBAttrStringMitDB[] datumTag = { turnier.getDatumTag1Attr(), turnier.getDatumTag2Attr(), turnier.getDatumTag3Attr(), turnier.getDatumTag4Attr(),
                                             turnier.getDatumTag5Attr(), turnier.getDatumTag6Attr(), turnier.getDatumTag7Attr() };
            for (int i = 0; i < 7; i++)
            {
                // Day fields beyond the count are emptied.
                datumTag[i].setValue(i < tage ? dtpTurnierVon.Value.AddDays(i).ToString("yyyyMMdd") : "");
            }
            turnier.getSchutzTageAttr().setValue(tage);
            turnier.getVeranstaltungsortAttr().setValue(tbTurnierOrt.Text);
            turnier.getLandesGrpIdAttr().setValue(verbandId);

            // Prüfungsleiter
            Richter prfLtg = getRichter(tbPrfLtgVorname.Text, tbPrfLtgName.Text, 0);
            if (prfLtg != null)
            {
                prfLtg.getStrasseAttr().setValue(tbPrfLtgStrasse.Text);
                prfLtg.getPlzAttr().setValue(tbPrfLtgPlz.Text);
                prfLtg.getOrtAttr().setValue(tbPrfLtgOrt.Text);
                prfLtg.getTelefonAttr().setValue(tbPrfLtgTelefon.Text);
                prfLtg.syncMitDB(dbCon);
            }
            turnier.getPrfLtgIdAttr().setValue((prfLtg != null) ? prfLtg.getRichterIdAttr().intValue() : 0);

            // Leistungsrichter "Nachname Vorname; ..."
            string lrIds = "";
            // Each ';' part is "Name Vorname", split at its first space. Example: " A B" gives
            // namen ["A", "B"] and getRichter("B", "A", 1); a part without a space passes the same
            // word as both first and last name.
            foreach (string lrName in tbTurnierLr.Text.Split(';'))
            {
                string[] namen = lrName.Trim().Split(new char[] { ' ' }, 2);
                Richter lr = getRichter((namen.Length > 1) ? namen[1].Trim() : namen[0], namen[0], 1);
                if (lr != null)
                {
                    lrIds += (lrIds.Equals("") ? "" : ";") + lr.getRichterIdAttr().toString();
                }
            }
            turnier.getLrIdsAttr().setValue(lrIds);
            turnier.syncMitDB(dbCon);
            // After the sync a new tournament has its id, which the disciplines, classes, fee and
            // Terminschutz below need.
            turnierId = turnier.getTurnierIdAttr().intValue();

            // neues Turnier: die Disziplinen und Klassen der Stammdaten (Turnier 0) werden, numeriert wie beim Import, seine eigenen;
            // an jedem Tag alle seine Disziplinen, Tagesgebühr 0
            if (cbTurnierNeu.Checked)
            {
                // Twenty '0' flags indexed by discipline number; character nr becomes '1' for each
                // copied discipline.
                string tagDisziplinen = "00000000000000000000";
                foreach (DataRow r in AgilityDbBib.Disziplinen.getDisziplinListeByTurnierId(dbConA, 0).Rows)
                {
                    AgilityDbBib.Disziplinen dsz = AgilityDbBib.Disziplinen.getNeueDisziplin(dbConA, r["name"].ToString(), r["kuerzel"].ToString(), 1, turnierId);
                    // nr is one more than the number of disciplines the tournament then has in
                    // dbConA; it must stay below 20, or Substring(nr + 1) throws.
                    int nr = AgilityDbBib.Disziplinen.getDisziplinListeByTurnierId(dbConA, turnierId).Rows.Count + 1;
                    dsz.getDisziplinNrAttr().setValue(nr);
                    dsz.getMitNoteAttr().setValue(Convert.ToInt32(r["mitnote"]));
                    dsz.getPunkteIdAttr().setValue(Convert.ToInt32(r["punktelauf"]));
                    dsz.getMitFaktorAttr().setValue(Convert.ToInt32(r["mitfaktor"]));
                    dsz.getDynamischAttr().setValue(Convert.ToInt32(r["dynamisch"]));
                    dsz.getFaktorAttr().setValue(Convert.ToSingle(r["faktor"]));
                    dsz.getMinMSecAttr().setValue(Convert.ToSingle(r["minmsec"]));
                    dsz.syncMitDB(dbConA);
                    tagDisziplinen = tagDisziplinen.Substring(0, nr) + "1" + tagDisziplinen.Substring(nr + 1);
                }
                foreach (DataRow r in AgilityDbBib.Klassen.getKlassenListeByTurnierId(dbConA, 0).Rows)
                {
                    AgilityDbBib.Klassen klasse = AgilityDbBib.Klassen.getNeueKlasse(dbConA, r["name"].ToString(), 1, turnierId);
                    // KlassenNr is the tournament's class count, taken after getNeueKlasse, plus
                    // 2.
                    klasse.getKlassenNrAttr().setValue(AgilityDbBib.Klassen.getKlassenListeByTurnierId(dbConA, turnierId).Rows.Count + 2);
                    klasse.getSchulterhoeheAttr().setValue(r["schulterhoehe"].ToString());
                    klasse.getHuerdenhoeheAttr().setValue(r["huerdenhoehe"].ToString());
                    klasse.syncMitDB(dbConA);
                }
                // Every day gets the same flag string, so with tage 2 the value is the string, ';'
                // and the string again.
                turnier.getTurDisziplinenAttr().setValue(string.Join(";", System.Linq.Enumerable.Repeat(tagDisziplinen, tage)));
                turnier.syncMitDB(dbCon);
                // A new tournament's day fee starts at 0 for both rates, formatted with two
                // decimals in the current culture.
                Gebuehr gebuehr = Gebuehr.getNeueGebuehr(dbCon, "Tagesgebühr", turnierId);
                gebuehr.getStandardAttr().setValue(0f.ToString("f2"));
                gebuehr.getErmaessigtAttr().setValue(0f.ToString("f2"));
                gebuehr.syncMitDB(dbCon);
            }

            // Terminschutz-Nummern je Turniertag
            TsSet tsSet = TsSet.getTerminschutzSetByTurnierId(dbCon, turnierId);
            // A set is created only when at least one number box has text; an existing set is
            // updated even when all boxes are empty.
            if (tsSet == null && Array.Exists(tbTurnierTsNr, tb => !tb.Text.Equals("")))
            {
                tsSet = TsSet.getNeuesTerminschutzSet(dbCon, turnierId);
            }
            if (tsSet != null)
            {
                DBAttrStringMitDB[] tsNr = getTsNrAttr(tsSet);
                DBAttrStringMitDB[] tsDatum = { tsSet.getDatumForTsNr1Attr(), tsSet.getDatumForTsNr2Attr(), tsSet.getDatumForTsNr3Attr(), tsSet.getDatumForTsNr4Attr(),
                                                tsSet.getDatumForTsNr5Attr(), tsSet.getDatumForTsNr6Attr(), tsSet.getDatumForTsNr7Attr() };
                for (int i = 0; i < 7; i++)
                {
                    tsNr[i].setValue(tbTurnierTsNr[i].Text);
                    // Each number is dated with its tournament day; an empty number gets an empty
                    // date, and days past the tournament's length already have empty dates above.
                    tsDatum[i].setValue(tbTurnierTsNr[i].Text.Equals("") ? "" : datumTag[i].toString());
                }
                tsSet.syncMitDB(dbCon);
                turnier.getSchutzIdAttr().setValue(tsSet.getTsSetIdAttr().intValue());
                turnier.syncMitDB(dbCon);
            }

            // Auswahlliste erneuern, das gespeicherte Turnier wählen und das Bearbeiten beenden
            int gespeichert = turnierId;
            cbTurnierAuswahl.SelectedIndexChanged -= cbTurnierAuswahl_SelectedIndexChanged; // nicht kurz das erste Turnier wählen
            cbTurnierAuswahl.DataSource = Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(dbCon, 0, 1);
            cbTurnierAuswahl.SelectedIndexChanged += cbTurnierAuswahl_SelectedIndexChanged;
            // Shows the saved tournament as read back from the database, replacing what was typed.
            selectTurnier(gespeichert);
            // cbTurnierNeu is cleared before cbTurnierEdit is set and btnEdit_Click runs with
            // btnTurEdit, so that call sees an ordinary edit rather than a new tournament.
            cbTurnierNeu.Checked = false;
            cbTurnierEdit.Checked = true;
            btnEdit_Click(btnTurEdit, null);
        }

        // Turnier in der Auswahlliste wählen und anzeigen
        private void selectTurnier(int id)
        {
            DataTable dtTurniere = cbTurnierAuswahl.DataSource as DataTable;
            int bisher = cbTurnierAuswahl.SelectedIndex;
            for (int i = 0; dtTurniere != null && i < dtTurniere.Rows.Count; i++)
            {
                // Ids are compared as text; if an id appeared twice, the last match would win.
                if (dtTurniere.Rows[i]["turnierid"].ToString().Equals(id.ToString()))
                {
                    cbTurnierAuswahl.SelectedIndex = i;
                }
            }
            // If the index did not change (same tournament, or id not in the list), no
            // SelectedIndexChanged fires, so the handler is called directly to reload the fields.
            if (cbTurnierAuswahl.SelectedIndex == bisher) // sonst hat der Wechsel das Turnier schon angezeigt
                cbTurnierAuswahl_SelectedIndexChanged(cbTurnierAuswahl, EventArgs.Empty);
        }

        // Richter nach Vor- und Nachnamen, wird angelegt wenn es ihn noch nicht gibt (lr = 1: Leistungsrichter)
        private Richter getRichter(string vorname, string nachname, int lr)
        {
            // Looks the judge up by exact name first; lr is written only for a newly created
            // judge, so an existing one keeps its flag.
            Richter richter = Richter.getRichterByName(dbCon, vorname, nachname);
            if (richter == null)
            {
                richter = Richter.getNeuenRichter(dbCon, vorname, nachname);
                if (richter != null)
                {
                    richter.getLrAttr().setValue(lr);
                    richter.syncMitDB(dbCon);
                }
            }
            return richter;
        }

        private void fillVerbandListe()
        {
            // Cleared first so that repeated calls do not duplicate entries; callers set the box's
            // Text themselves.
            cbTurnierLandesGrp.Items.Clear();
            foreach (DataRow row in Verband.getVerbandsliste(dbCon, "").Rows)
            {
                cbTurnierLandesGrp.Items.Add(row["verband"].ToString());
            }
        }

        private void setPrfLtgFelder(Richter prfLtg)
        {
            tbPrfLtgName.Text = (prfLtg != null) ? prfLtg.getNachnameAttr().toString() : "";
            tbPrfLtgVorname.Text = (prfLtg != null) ? prfLtg.getVornameAttr().toString() : "";
            tbPrfLtgStrasse.Text = (prfLtg != null) ? prfLtg.getStrasseAttr().toString() : "";
            tbPrfLtgPlz.Text = (prfLtg != null) ? prfLtg.getPlzAttr().toString() : "";
            tbPrfLtgOrt.Text = (prfLtg != null) ? prfLtg.getOrtAttr().toString() : "";
            tbPrfLtgTelefon.Text = (prfLtg != null) ? prfLtg.getTelefonAttr().toString() : "";
        }

        private static DBAttrStringMitDB[] getTsNrAttr(TsSet tsSet)
        {
            // The seven number attributes in day order, index 0 being day 1, matching the order of
            // tbTurnierTsNr.
            return new DBAttrStringMitDB[] { tsSet.getTerminschutzNr1Attr(), tsSet.getTerminschutzNr2Attr(), tsSet.getTerminschutzNr3Attr(), tsSet.getTerminschutzNr4Attr(),
                                             tsSet.getTerminschutzNr5Attr(), tsSet.getTerminschutzNr6Attr(), tsSet.getTerminschutzNr7Attr() };
        }

        // Datum der DB (yyyyMMdd), leer: heute
        private static DateTime datumAusDB(string datum)
        {
            DateTime wert;
            // Only exact eight-digit year-month-day text parses; empty or other text gives today.
            return DateTime.TryParseExact(datum, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out wert) ? wert : DateTime.Today;
        }

        private AgilityDbBib.TeilnehmerDisplay getGewaehltesTeam()
        {
            int startNr;
            // An empty or non-numeric label gives null; a label of 0 looks up start number 0.
            return int.TryParse(lTeamStartnr.Text, out startNr) ? AgilityDbBib.TeilnehmerDisplay.getTeilnehmerByStartnummer(dbConA, startNr, turnierId) : null;
        }

        #endregion

        #region Stammdaten

        /// <summary>
        /// Disziplinen des Turniers (0: Stammdaten) in die Tabelle; LU/Punkte/Dyn/mFaktor als Ankreuzfelder.
        /// </summary>
        private void fillDataGrid(DataGridView dgv, int tId)
        {
            dgv.EndEdit();      // eine offene Eingabe gehört zur bisherigen Zeile
            DataTable dt = new DataTable();
            dt.Columns.Add("disziplinid", typeof(int));
            dt.Columns.Add("fixed", typeof(int));
            dt.Columns.Add("kuerzel", typeof(string));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("disziplinnr", typeof(int));
            dt.Columns.Add("LU", typeof(bool));
            dt.Columns.Add("Punkte", typeof(bool));
            dt.Columns.Add("Dyn", typeof(bool));
            dt.Columns.Add("mFaktor", typeof(bool));
            dt.Columns.Add("faktor", typeof(double));
            dt.Columns.Add("minmsec", typeof(double));
            DataTable dtDsz = AgilityDbBib.Disziplinen.getDisziplinListeByTurnierId(dbConA, tId);
            // Sorted by fixed descending, then by id, so fixed disciplines come first.
            foreach (DataRowView r in new DataView(dtDsz, "", "fixed desc, disziplinid asc", DataViewRowState.CurrentRows))
            {
                // The four flags count as true only for the text "1"; faktor and minmsec must be
                // convertible to double.
                dt.Rows.Add(Convert.ToInt32(r["disziplinid"]), Convert.ToInt32(r["fixed"]), r["kuerzel"].ToString(), r["name"].ToString(),
                            Convert.ToInt32(r["disziplinnr"]), r["mitnote"].ToString().Equals("1"), r["punktelauf"].ToString().Equals("1"),
                            r["dynamisch"].ToString().Equals("1"), r["mitfaktor"].ToString().Equals("1"),
                            Convert.ToDouble(r["faktor"]), Convert.ToDouble(r["minmsec"]));
            }
            // Every grid bound to bsDisz now shows this table.
            bsDisz.DataSource = dt;
            dgv.DataSource = bsDisz;
            dgv.Columns["disziplinid"].Visible = false;
            dgv.Columns["fixed"].Visible = false;
            dgv.Columns["disziplinnr"].ReadOnly = true;
            dgv.Columns["kuerzel"].HeaderText = "Kürzel";
            dgv.Columns["name"].HeaderText = "Disziplin";
            dgv.Columns["disziplinnr"].HeaderText = "Nr.";
            dgv.Columns["faktor"].HeaderText = "Faktor";
            dgv.Columns["minmsec"].HeaderText = "min. m/s";
        }

        /// <summary>
        /// Stamm-Klassen (Turnier 0) in die Tabelle; Schulter- und Hürdenhöhe mit " cm".
        /// </summary>
        private void fillKlassenDataGrid(DataGridView dgv)
        {
            dgv.EndEdit();
            DataTable dt = new DataTable();
            dt.Columns.Add("klassenid", typeof(int));
            dt.Columns.Add("klassennr", typeof(int));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("schulterhoehe", typeof(string));
            dt.Columns.Add("huerdenhoehe", typeof(string));
            DataTable dtKlassen = AgilityDbBib.Klassen.getKlassenListeByTurnierId(dbConA, 0);
            // Sorted by id.
            foreach (DataRowView r in new DataView(dtKlassen, "", "klassenid asc", DataViewRowState.CurrentRows))
            {
                // Empty heights stay empty; otherwise " cm" is appended, e.g. 35 becomes "35 cm".
                dt.Rows.Add(Convert.ToInt32(r["klassenid"]), Convert.ToInt32(r["klassennr"]), r["name"].ToString(),
                            r["schulterhoehe"].ToString().Equals("") ? "" : r["schulterhoehe"] + " cm",
                            r["huerdenhoehe"].ToString().Equals("") ? "" : r["huerdenhoehe"] + " cm");
            }
            bsClass.DataSource = dt;
            dgv.DataSource = bsClass;
            dgv.Columns["klassenid"].Visible = false;
            dgv.Columns["klassennr"].ReadOnly = true;
            dgv.Columns["klassennr"].HeaderText = "Nr.";
            dgv.Columns["name"].HeaderText = "Klasse";
            dgv.Columns["schulterhoehe"].HeaderText = "Schulterhöhe";
            dgv.Columns["huerdenhoehe"].HeaderText = "Hürdenhöhe";
        }

        #endregion

        /// <summary>
        /// Einstellungen - Pfade: FormPathConfig öffnen und die gespeicherten Pfade übernehmen.
        /// </summary>
        private void tsMIPfade_Click(object sender, EventArgs e)
        {
            FormPathConfig fPfade = new FormPathConfig();
            fPfade.ShowDialog(this);
            fPfade.Dispose();
            // The report and export paths are taken over each time; the databases are reopened
            // only when the folder changed.
            ReportPath = FormPathConfig.ReportPath;
            ExportPath = FormPathConfig.ExportPath;
            if (!FormPathConfig.DBPath.Equals(DBPath))
            {
                // die Datenbanken wurden in den neuen Ordner kopiert: ab jetzt dort weiterarbeiten
                DBPath = FormPathConfig.DBPath;
                dbCon = openDatabase(DBPath + "/Agility-SelraLor.sqlite", "Agility-SelraLor.sql");
                dbConA = openDatabase(DBPath + "/tt-display-agility.db", "tt-display-agility.sql");
                // Rebinding selects the first tournament of the new database and raises
                // cbTurnierAuswahl_SelectedIndexChanged, which loads it.
                cbTurnierAuswahl.DataSource = Turnier.getAllTurniereByVeranstalterIdAndTurnierArtId(dbCon, 0, 1);
            }
        }
    }
}
