using System;
using System.Windows.Forms;

namespace CydeFen
{
    partial class Form1 : System.Windows.Forms.Form 
    {
        #region "Button Events"

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (sender.Equals(this.btnHfdEdit))
            {
                byte b2;
                cbHfdEdit.Checked = ((b2 = !cbHfdEdit.Checked ? (byte)1 : (byte)0) != 0);
                this.btnHfdEdit.FlatStyle = (cbHfdEdit.Checked ? FlatStyle.Flat : FlatStyle.Standard);
                this.cbEditDetails_Clicked(cbHfdEdit,null);
            }
            else if (sender.Equals(this.btnHdEdit))
            {
                hdIdentNr = ((this.tbHdChipNr.Text.Equals("")) ? ((this.tbHdTaetoNr.Text.Equals("")) ? ((this.tbHdLbNr.Text.Equals("")) ? this.tbHdZbNr.Text : this.tbHdLbNr.Text) : this.tbHdTaetoNr.Text) : this.tbHdChipNr.Text);
                byte b3;
                cbHdEdit.Checked = ((b3 = !cbHdEdit.Checked ? (byte)1 : (byte)0) != 0);
                this.btnHdEdit.FlatStyle = (cbHdEdit.Checked ? FlatStyle.Flat : FlatStyle.Standard);
                this.cbEditDetails_Clicked(cbHdEdit, null);
            }
            else if (sender.Equals(this.btnNrEdit))
            {
                byte b4;
                cbNrEdit.Checked = ((b4 = !cbNrEdit.Checked ? (byte)1 : (byte)0) != 0);
                this.btnNrEdit.FlatStyle = (cbNrEdit.Checked ? FlatStyle.Flat : FlatStyle.Standard);
                this.cbEditDetails_Clicked(cbNrEdit, null);
            }
            else if (sender.Equals(this.btnTurEdit))
            {
                byte b5;
                cbTurnierEdit.Checked = ((b5 = !cbTurnierEdit.Checked ? (byte)1 : (byte)0) != 0);
                if (!cbTurnierEdit.Checked)
                {
                    this.btnTurSave.Enabled = false;
                }
                this.btnTurEdit.FlatStyle = (cbTurnierEdit.Checked ? FlatStyle.Flat : FlatStyle.Standard);
                this.tabTurnier.Enabled = this.btnTurEdit.FlatStyle != FlatStyle.Flat;
                this.cbTurnierLandesGrp.Enabled = cbTurnierEdit.Checked || cbTurnierNeu.Checked;
                this.tbTurnierVerein.Enabled = cbTurnierEdit.Checked || cbTurnierNeu.Checked;
                this.tbTurnierOrt.Enabled = cbTurnierEdit.Checked || cbTurnierNeu.Checked;
                this.gbTurnierPrfLtg.Enabled = cbTurnierEdit.Checked || cbTurnierNeu.Checked;
                tbTurnierAuswahl.Enabled = !cbTurnierEdit.Checked;
                cbTurnierAuswahl.Enabled = !cbTurnierEdit.Checked;

                tbPrfLtgVorname.ReadOnly = !cbTurnierEdit.Checked;
                tbPrfLtgStrasse.ReadOnly = !cbTurnierEdit.Checked;
                tbPrfLtgPlz.ReadOnly = !cbTurnierEdit.Checked;
                tbPrfLtgOrt.ReadOnly = !cbTurnierEdit.Checked;
                tbPrfLtgTelefon.ReadOnly = !cbTurnierEdit.Checked;
                this.cbEditDetails_Clicked(cbTurnierEdit,null);
            }
        }

        #region "Turnier Pannel"

        private void cbTurnierAllTs_CheckedChanged(object sender, EventArgs e)
        {
            panelTerminschutz.Visible = cbTurnierAllTs.Checked;
        }

        private void button13_Click(object sender, EventArgs e)
        {
            cbTurnierAllTs.Checked = false;
            panelTerminschutz.Visible = false;
        }

        private void cbTurnierAuswahl_KeyUp(object sender, KeyEventArgs e)
        {
            this.tbTurnierAuswahl.Text = this.cbTurnierAuswahl.Text;
            this.tbTurnierPrfLtg_KeyUp(this.tbTurnierAuswahl, e);
        }

        private void tbTurnierAuswahl_TextChanged(object sender, EventArgs e)
        {
            this.cbTurnierAuswahl.Text = this.tbTurnierAuswahl.Text;
        }
        #endregion // "Turnier Pannel"

        #endregion // "Button Events"


        #region Disziplinen Tab

        private void saveDgvDataToDB(AgilityDbBib.Disziplinen dsz, DataGridViewRow row)
        {
            if (dsz != null)
            {
                if (row.Cells["fixed"].Value.ToString().Equals("0") || this.bNavDiszEnhanced.Checked)
                {
                    string punkte = row.Cells["Punkte"].Value.ToString();
                    string lu = row.Cells["lu"].Value.ToString();
                    string faktor = row.Cells["mFaktor"].Value.ToString();
                    dsz.getNameAttr().setValue(row.Cells["name"].Value.ToString());
                    dsz.getKuerzelAttr().setValue(row.Cells["kuerzel"].Value.ToString());
                    dsz.getPunkteIdAttr().setValue((row.Cells["Punkte"].Value.ToString().Equals(false.ToString()) ? 0 : 1));
                    dsz.getMitNoteAttr().setValue((row.Cells["LU"].Value.ToString().Equals(false.ToString()) ? 0 : 1));
                    dsz.getMitFaktorAttr().setValue((row.Cells["mFaktor"].Value.ToString().Equals(false.ToString()) ? 0 : 1));
                    int dynName = (row.Cells["Dyn"].Value.ToString().Equals(false.ToString()) ? 0 : 1);
                    dsz.getDynamischAttr().setValue(dynName);
                    dsz.getFaktorAttr().setValue(System.Convert.ToSingle(row.Cells["faktor"].Value.ToString()));
                    dsz.getMinMSecAttr().setValue(System.Convert.ToSingle(row.Cells["minmsec"].Value.ToString()));
                    dsz.syncMitDB(dbConA);
                    // delete all related entries in parameter set table
                    System.Data.DataTable dtPs = AgilityDbBib.Parcours.getParamListById(dbConA, dsz.getDisziplinNrAttr().intValue(),0,0, turnierId);
                    foreach (System.Data.DataRow row2 in dtPs.Rows)
                    {
                        AgilityDbBib.Parcours ps = AgilityDbBib.Parcours.getParamSetById(dbConA, System.Convert.ToInt32(row2["parcoursid"]));
                        ps.loeschen();
                        ps.syncMitDB(dbConA);
                    }
                    bNavDiszSave.Enabled = false;
                    bNavDiszAdd.Enabled = true;
                    bNavDiszDelete.Enabled = true;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Diese Disziplin kann nur im Erweiterten Modus geändert werden.");
                }
            }
        }

        private void dgvDisziplinen_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // save disciplin data
            DataGridViewRow row;
            DataGridView dgv = (DataGridView)sender;
            int i = dgv.CurrentCell.RowIndex;
            row = dgv.Rows[i];
            AgilityDbBib.Disziplinen dsz;

            if (row != null)
            {
                try
                {
                    string punkte = (row.Cells["Punkte"].Value != null ? row.Cells["Punkte"].Value.ToString() : "");
                    string lefrei = (row.Cells["LU"].Value != null ? row.Cells["LU"].Value.ToString() : "");
                    string faktor = (row.Cells["mFaktor"].Value != null ? row.Cells["mFaktor"].Value.ToString() : "");
                    string dynFaktor = (row.Cells["Dyn"].Value != null ? row.Cells["Dyn"].Value.ToString() : "");

                    string test = row.Cells["disziplinid"].Value.ToString();
                    int id = System.Convert.ToInt32(row.Cells["disziplinid"].Value.ToString());
                    dsz = AgilityDbBib.Disziplinen.getDisziplinById(dbConA, id);
                    int column = dgv.CurrentCell.ColumnIndex;
                    this.saveDgvDataToDB(dsz, row);
                }
                catch (Exception exc)
                {
                    string exv = exc.ToString();
                    System.Windows.Forms.MessageBox.Show("Die Disziplin konnte nicht gespeichert werden: " + exc.Message);
                }
            }
        }

        private void bNavAddItemDisz_Click(object sender, EventArgs e)
        {
            // add a new row and new discliplin to datagridview - Auto saved
            this.bNavDiszAdd.Enabled = true;
            AgilityDbBib.Disziplinen.getDisziplinListeByKuerzel(dbConA, "S", 1, 0);
            int idx = 0; string suffixName = "";
            AgilityDbBib.Disziplinen dsz;
            do
            {
                if (idx > 0)
                {
                    suffixName = " " + (idx + 1).ToString();
                }
                dsz = AgilityDbBib.Disziplinen.getNeueDisziplin(dbConA, "Neue Disziplin" + suffixName, "S" + suffixName + 1.ToString(), 1, 0);
                ++idx;
            } 
            while (dsz == null);
            dsz.syncMitDB(dbConA);
            this.fillDataGrid(this.dgvStammDisz, 0);
            this.bsDisz.MoveLast();
            this.dgvStammDisz.CurrentCell = this.dgvStammDisz.Rows[this.bsDisz.Count - 1].Cells[3];       
        }

        private void bNavDiszDelete_MouseDown(object sender, MouseEventArgs e)
        {
            // remove current row from datagridview and database
            AgilityDbBib.Disziplinen dsz;
            int idx = Convert.ToInt32(this.bNavDiszPos.Text) - 1;
            dsz = AgilityDbBib.Disziplinen.getDisziplinByName(dbConA, this.dgvStammDisz.Rows[idx].Cells["name"].Value.ToString(),1,0);
            dsz.loeschen();
            dsz.syncMitDB(dbConA);
            this.fillDataGrid(this.dgvStammDisz, 0);
        }

        private void bNavDiszSave_Click(object sender, EventArgs e)
        {
            int column;
            int curRow = this.dgvStammDisz.CurrentCell.RowIndex;
            column = (this.dgvStammDisz.CurrentCell.ColumnIndex <= 2) ? 3 : 2;
            this.dgvStammDisz.CurrentCell = this.dgvStammDisz.Rows[curRow].Cells[column];
        }

        private void dgvDisziplinen_Click(object sender, EventArgs e)
        {
            DataGridView dgv = ((DataGridView)sender);
            int idx = dgv.CurrentCell.RowIndex;
            if (dgv.Rows[idx].Cells["fixed"].Value.ToString().Equals("1") && !this.bNavDiszEnhanced.Checked)
            {
                dgv.Rows[idx].ReadOnly = true;
                System.Windows.Forms.MessageBox.Show("Dies Disziplin ist gesperrt und kann nur im 'Erweiterten Modus' bearbeitet werden.");
            }
            else
            {
                dgv.Rows[idx].ReadOnly = false;
                dgv.BeginEdit(true);
            }
        }

        private void dgvTurDiszData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = ((DataGridView)sender);
            int idx = dgv.CurrentCell.RowIndex;
            if (dgv.Rows[idx].Cells["fixed"].Value.ToString().Equals("1") && !this.bNavDiszEnhanced.Checked)
            {
                dgv.Rows[idx].ReadOnly = true;
                System.Windows.Forms.MessageBox.Show("Dies Disziplin ist gesperrt und kann nur im 'Erweiterten Modus' bearbeitet werden.");
            }
            else
            {
                dgv.Rows[idx].ReadOnly = false;
                dgv.BeginEdit(true);
            }
        }

        private void dgvDisziplinen_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // checbox editing
            DataGridView dgv = ((DataGridView)sender);
            int rIdx = e.RowIndex;
            int cIdx = dgv.CurrentCell.ColumnIndex;
            if (rIdx >= 0 && cIdx >= 5 && cIdx <= 8)
            {
                if (dgv.Rows[rIdx].ReadOnly == false)
                {
                    if (cIdx == 5)
                    {
                        if (dgv.Rows[rIdx].Cells["LU"].Value.ToString().Equals("True"))
                        {
                            dgv.Rows[rIdx].Cells["LU"].Value = false;
                        }
                        else
                        {
                            dgv.CurrentCell = dgv.Rows[rIdx].Cells[cIdx - 1];
                        }
                    }
                    else if (cIdx == 6)
                    {
                        if (dgv.Rows[rIdx].Cells["Punkte"].Value.ToString().Equals("True"))
                        {
                            dgv.Rows[rIdx].Cells["Punkte"].Value = false;
                        }
                        else
                        {
                            dgv.CurrentCell = dgv.Rows[rIdx].Cells[cIdx - 1];
                        }
                    }
                    else if (cIdx == 7)
                    {
                        if (dgv.Rows[rIdx].Cells["Dyn"].Value.ToString().Equals("True"))
                        {
                            dgv.Rows[rIdx].Cells["Dyn"].Value = false;
                        }
                        else
                        {
                            dgv.CurrentCell = dgv.Rows[rIdx].Cells[cIdx - 1];
                        }
                    }
                    else if (cIdx == 8)
                    {
                        if (dgv.Rows[rIdx].Cells["mFaktor"].Value.ToString().Equals("True"))
                        {
                            dgv.Rows[rIdx].Cells["mFaktor"].Value = false;
                        }
                        else
                        {
                            dgv.CurrentCell = dgv.Rows[rIdx].Cells[cIdx - 1];
                        }
                    }
                    dgv.CurrentCell = dgv.Rows[rIdx].Cells[cIdx];
                }
            }
        }

        private void dgvDisziplinen_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = ((DataGridView)sender);
            int cIdx = dgv.CurrentCell.ColumnIndex;
            int rIdx = dgv.CurrentCell.RowIndex;

            if (dgv.Rows[rIdx].Cells["fixed"].Value.ToString().Equals("1") && !this.bNavDiszEnhanced.Checked)
            {
                dgv.Rows[rIdx].ReadOnly = true;
            }
        }

        private void bNavDiszEnhanced_Click(object sender, EventArgs e)
        {
            this.bNavDiszEnhanced.Image = (bNavDiszEnhanced.Checked ? imgList26.Images[3] : imgList26.Images[2]);
            this.dgvStammDisz.BeginEdit(true);
        }

        #endregion  // Disziplinen Tab

        #region "Klassen Tab"

        private void saveDgvClassDataToDB(AgilityDbBib.Klassen klasse, DataGridViewRow row)
        {
            if (klasse != null)
            {
                klasse.getBezeichnungAttr().setValue(System.Text.RegularExpressions.Regex.Replace(row.Cells["name"].Value.ToString(), " cm", ""));
                klasse.getSchulterhoeheAttr().setValue(System.Text.RegularExpressions.Regex.Replace(row.Cells["schulterhoehe"].Value.ToString(), " cm", ""));
                klasse.getHuerdenhoeheAttr().setValue(System.Text.RegularExpressions.Regex.Replace(row.Cells["huerdenhoehe"].Value.ToString(), " cm", ""));
                klasse.syncMitDB(dbConA);
                bNavClassSave.Enabled = false;
                bNavClassAdd.Enabled = true;
                bNavClassDelete.Enabled = true;
            }
        }

        private void dgvKlassen_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row;
            AgilityDbBib.Klassen klasse;

            int i = this.dgvStammClass.CurrentCell.RowIndex;
            row = this.dgvStammClass.Rows[i];

            if (row != null && !row.Cells["klassenid"].Value.ToString().Equals(""))
            {
                int id = System.Convert.ToInt32(row.Cells["klassenid"].Value.ToString());
                klasse = AgilityDbBib.Klassen.getKlasseById(dbConA, id);
                this.saveDgvClassDataToDB(klasse, row);
            }
        }


        private void bNavClassAdd_Click(object sender, EventArgs e)
        {
            AgilityDbBib.Klassen klasse;
            this.bNavClassAdd.Enabled = true;
             int idx = 0;
            string suffix;
            do
            {
                suffix = idx > 0 ? " " + (idx + 1).ToString() : "";
                klasse = AgilityDbBib.Klassen.getNeueKlasse(dbConA, "Neue Klasse" + suffix, 1, 0);
                ++idx;
            } 
            while (klasse == null);
            klasse.syncMitDB(dbConA);
            this.fillKlassenDataGrid(this.dgvStammClass);
            this.bsClass.MoveLast();
            this.dgvStammClass.CurrentCell = this.dgvStammClass.Rows[this.bsClass.Count - 1].Cells[2];
            this.dgvStammClass.BeginEdit(true);
        }

        private void bNavClassDelete_MouseDown(object sender, MouseEventArgs e)
        {
            AgilityDbBib.Klassen klasse;
            int idx = Convert.ToInt32(this.bNavClassPos.Text) - 1;
            klasse = AgilityDbBib.Klassen.getKlasseById(dbConA, Convert.ToInt32(this.dgvStammClass.Rows[idx].Cells["klassenid"].Value.ToString()));
            klasse.loeschen();
            klasse.syncMitDB(dbConA);
        }

        private void bNavClassDelete_Click(object sender, EventArgs e)
        {
            this.fillKlassenDataGrid(this.dgvStammClass);
        }

        private void dgvKlassen_Click(object sender, EventArgs e)
        {
            try
            {
                int idx = this.dgvStammClass.CurrentCell.RowIndex;
                this.dgvStammClass.BeginEdit(true);
            }
            catch(System.Exception)
            {

            }
        }


        private void dgvKlassen_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 2 && e.ColumnIndex <= 4)
            {
                this.dgvStammClass.BeginEdit(true);
            }
            if (dgvStammClass.CurrentCell.ColumnIndex == 3 || dgvStammClass.CurrentCell.ColumnIndex == 4)
            {
                this.dgvTb.SelectionStart = 0;
                this.dgvTb.SelectionLength = 0;
            }
        }

        private void dgvKlassen_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dgvStammClass.CurrentCell.ColumnIndex == 3 || dgvStammClass.CurrentCell.ColumnIndex == 4)
            {
                if (e.Control.GetType().ToString().IndexOf("TextBox") > -1)
                {
                    dgvTb = (TextBox)e.Control;
                }
            }
        }
        #endregion // Klassen Tab




        #region "RowPostPaint Disciplinen"

        private void dgvDisziplinen_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView dgv = ((DataGridView)sender);
            DataGridViewRow r = dgv.Rows[e.RowIndex];
            if (e.RowIndex > 0)
            {
                DataGridViewCheckBoxCell r0 = ((DataGridViewCheckBoxCell)dgv.Rows[e.RowIndex].Cells["LU"]);
                if (r.Cells["fixed"].Value.ToString().Equals("0") || this.bNavDiszEnhanced.Checked)
                {
                    if (!r.Cells["kuerzel"].Value.ToString().StartsWith("A") && !r.Cells["kuerzel"].Value.ToString().StartsWith("J"))
                    {
                        if (!false.Equals(r0.Value)) r0.Value = false;
                        r0.ReadOnly = true;
                        r0.Style.BackColor = System.Drawing.Color.Bisque;
                    }
                    else
                    {
                        if (!true.Equals(r0.Value)) r0.Value = true;
                        r0.ReadOnly = false;
                    }
                }
            }
        }

        /**
         * dgvTurnier RowEnter event handler
         */

        private void dgvTur_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (sender.Equals(dgvTurDiszData) && e.RowIndex < dgvTurStarts.Rows.Count)
            {
                int cIdx = (dgvTurStarts.CurrentCell != null) ? dgvTurStarts.CurrentCell.ColumnIndex : 0;
                dgvTurStarts.CurrentCell = dgvTurStarts[cIdx, e.RowIndex];
            }
            else if (sender.Equals(dgvTurStarts) && e.RowIndex < dgvTurDiszData.Rows.Count)
            {
                this.bsDisz.Position = e.RowIndex;
            }
        }

        private void dgvTur_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            this.dgvTur_RowEnter(sender, e);
            System.Drawing.Color c = this.dgvTurStarts.CurrentCell.Style.BackColor;
            this.dgvTurStarts.CurrentCell.Style.SelectionBackColor = c;

        }

        #endregion

        private void dgTurTeams_Click(object sender, EventArgs e)
        {
            AgilityDbBib.TeilnehmerDisplay td;
            string hfName;
            VerwaltungDbBib.Hundefuehrer hf;

            this.clearAllTeamFields(null);
            int nr = System.Convert.ToInt32(this.dgTurTeams.SelectedRows[0].Cells[0].Value.ToString());
            if (nr > 0)
            {
                td = AgilityDbBib.TeilnehmerDisplay.getTeilnehmerByStartnummer(this.dbConA, nr, turnierId);
                if (td != null)
                {
                    hf = VerwaltungDbBib.Hundefuehrer.getHundefuehrerById(dbCon, td.getHfIdAttr().intValue());
                    hfName = (hf != null) ? hf.getNachnameAttr().toString() : "GELÖSCHT";
                    this.tbHfNachname.Text = hfName;
                    btnTeamRemove.Enabled = true;
                    btnTeamEdit.Enabled = true;
                }
                if (td != null)
                {
                    this.lTeamStartnr.Text = td.getStartNrAttr().toString();
                    setTeamFields(td);
                    if (this.tbTeamStartgebuehr.Text.Equals(""))
                    {
                        this.setStartgebuehr();
                    }
                }
                dgTurTeams.Focus();
            }
            else
            {
                this.lTeamStartnr.Text = "-1";
                this.fillDataGridTeamStart(0, "");
            }
        }

        private void rbHfTeam_Click(object sender, EventArgs e)
        {
            // Geschlecht Hundeführer
            VerwaltungDbBib.Hund hund;
            VerwaltungDbBib.Hundefuehrer mber = VerwaltungDbBib.Hundefuehrer.getHundefuehrerByMitgliedsnr(dbCon, this.tbHfMtglnr.Text);
            hund = VerwaltungDbBib.Hund.getHundByIdentNr(dbCon, (!this.tbHundChipnr.Text.Equals("")) ? this.tbHundChipnr.Text : this.tbHundZbNr.Text);
            string klasse;
            if (mber != null && (sender.Equals(rbHfMale) || sender.Equals(rbHfFemale)))
            {
                string geschlecht = (rbHfMale.Checked) ? "m" : "w";
                mber.getGeschlechtAttr().setValue(geschlecht);
                mber.syncMitDB(dbCon);
                VerwaltungDbBib.Namen vorname = VerwaltungDbBib.Namen.getNeuenNamen(dbCon, tbHfVorname.Text);
                vorname = (vorname == null)? VerwaltungDbBib.Namen.getNameByName(dbCon,tbHfVorname.Text) : vorname;
                vorname.getGeschlechtAttr().setValue(mber.getGeschlechtAttr().toString());
                vorname.syncMitDB(dbCon);
            }
            else if (hund != null && (sender.Equals(rbHundHuendin) || sender.Equals(rbHundRuede)))
            {
                // Geschlecht Hund 
                string geschlecht = (rbHundRuede.Checked) ? "r" : "h";
                hund.getGeschlechtAttr().setValue(geschlecht);
                hund.syncMitDB(dbCon);
            }
            else if(mber != null && hund != null && (sender.Equals(rbHundClass1) || sender.Equals(rbHundClass2) || sender.Equals(rbHundClass3)))
            {
                AgilityDbBib.TeilnehmerDisplay td = AgilityDbBib.TeilnehmerDisplay.getTeilnehmerByHfHundAndTurnierId(dbConA, mber.getHundefuehrerIdAttr().intValue(), hund.getHundeIdAttr().intValue(), turnierId);
                if(td != null)
                {
                    klasse = sender.Equals(rbHundClass1) ? rbHundClass1.Text : (sender.Equals(rbHundClass2)) ? rbHundClass2.Text : rbHundClass3.Text;
                    AgilityDbBib.Klassen klasseObj = AgilityDbBib.Klassen.getKlasseByName(dbConA, klasse, 1, turnierId);
                    if(klasseObj != null)
                    {
                        int klassenId = klasseObj.getKlassenIdAttr().intValue();
                        td.getKlassenIdAttr().setValue(klassenId);
                        td.syncMitDB(dbConA);
                        int nr = (this.cbHundMeasure.Checked) ? (klasseObj.getKlassenNrAttr().intValue() + 10) : klasseObj.getKlassenNrAttr().intValue();
                        hund.getMinMaxAttr().setValue(nr);
                        hund.syncMitDB(dbCon);

                    }

                }
            }
            teambuilder_KeyUp(sender, null);
        }
    }
}
