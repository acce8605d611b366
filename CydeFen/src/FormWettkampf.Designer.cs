namespace CydeFen
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using DBFramework;

    public partial class FormWettkampf : Form
    {
        private void cbWhiteDog_CheckedChanged(object sender, EventArgs e)
        {
            Color color;
            if (this.cbWhiteDog.Checked)
            {
                color = Color.Red;
            }
            else
            {
                color = this.groupBox9.BackColor;
            }
            this.pWhiteDog.BackColor = color;
        }

        private void dgvTeilnehmer_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void dgvTeilnehmer_KeyUp(object sender, KeyEventArgs e)
        {
            int columnIndex;
            if (this.dgvTeilnehmer.CurrentCell != null)
            {
                columnIndex = this.dgvTeilnehmer.CurrentCell.ColumnIndex;
            }
            else
            {
                columnIndex = 2;
            }
            int rowIndex;
            if (this.dgvTeilnehmer.CurrentCell != null)
            {
                rowIndex = this.dgvTeilnehmer.CurrentCell.RowIndex;
            }
            else
            {
                rowIndex = 0;
            }
            FormWettkampf.colName = this.dgvTeilnehmer.Columns[columnIndex].Name;
            if (this.dgvTeilnehmer.CurrentCell != null && Convert.ToString(this.dgvTeilnehmer.CurrentCell.Value).Equals(""))
            {
                string value;
                if (colName.IndexOf("laufzeit") > -1)
                {
                    value = "0,00";
                }
                else
                {
                    value = "0";
                }
                this.dgvTeilnehmer.CurrentCell.Value = value;
            }
            if (colName.IndexOf("laufzeit") > -1)
            {
                if (e.KeyValue == 13)
                {
                    this.dgvTeilnehmer.CurrentCell = this.dgvTeilnehmer[columnIndex, rowIndex];
                    this.dgvTeilnehmer.BeginEdit(true);
                    e.Handled = true;
                }
                if ((e.KeyValue < 48 || e.KeyValue > 57) && e.KeyValue != 44)
                {
                    e.Handled = true;
                }
            }
            if (colName.IndexOf("fehler") > -1 || colName.IndexOf("verweigerung") > -1)
            {
                if (e.KeyValue == 13)
                {
                    this.dgvTeilnehmer.CurrentCell = this.dgvTeilnehmer[columnIndex + 1, rowIndex - 1];
                }
                if (e.KeyValue < 48 || e.KeyValue > 57)
                {
                    e.Handled = true;
                }
            }
        }

        private void tsMiKanal_Click(object sender, EventArgs e)
        {
            string state = "C";
            if (sender.Equals(this.tsMiKanal0))
            {
                state = "0C";
                this.tsMiKanal0.Checked = true;
            }
            if (sender.Equals(this.tsMiKanal1))
            {
                state = "0D";
                this.tsMiKanal1.Checked = true;
            }
            if (sender.Equals(this.tsMiKanal2))
            {
                state = "0E";
                this.tsMiKanal2.Checked = true;
            }
            if (sender.Equals(this.tsMiKanal3))
            {
                state = "0F";
                this.tsMiKanal3.Checked = true;
            }
            if (sender.Equals(this.tsMiKanal4))
            {
                state = "10";
                this.tsMiKanal4.Checked = true;
            }
            if (sender.Equals(this.tsMiKanal5))
            {
                state = "11";
                this.tsMiKanal5.Checked = true;
            }
            if (sender.Equals(this.tsMiKanal6))
            {
                state = "12";
                this.tsMiKanal6.Checked = true;
            }
            if (sender.Equals(this.tsMiKanal7))
            {
                state = "13";
                this.tsMiKanal7.Checked = true;
            }
            if (sender.Equals(this.tsMiKanal8))
            {
                state = "14";
                this.tsMiKanal8.Checked = true;
            }
            if (sender.Equals(this.tsMiKanal9))
            {
                state = "15";
                this.tsMiKanal9.Checked = true;
            }
            this.changeChannel(state);
        }

        private void tbParcoursParameter_Leave(object sender, EventArgs e)
        {
            if (this.dgvRanking.Rows.Count > 0)
            {
                AgilityDbBib.Results resultById = AgilityDbBib.Results.getResultById(this.dbConA, Convert.ToInt32(this.dgvRanking.Rows[0].Cells["resultid"].Value.ToString()));
                if (resultById != null && this.rbModusTeam.Checked)
                {
                    DataGridViewRow dataGridViewRow = this.dgvRanking.Rows[0];
                    float bestZeit;
                    float faktor = Convert.ToSingle(this.tbFaktor.Text);
                    float stdzeitsec = Convert.ToSingle(this.tbMinMsec.Text);
                    float bestZeitRoh = Convert.ToSingle(dataGridViewRow.Cells["lz"].Value.ToString()); // Bestzeit
                    if ((double)bestZeitRoh > 900.0)
                    {
                        bestZeit = 0f;
                    }
                    else
                    {
                        bestZeit = bestZeitRoh;
                    }
                    float parcourslength = (float)this.laengeAusText();
                    int stdZeitAlt = (int)(double)Convert.ToSingle(this.tbStdZeit.Text);
                    double stdZeitRoh = (double)bestZeit * (double)faktor;
                    int stdZeitNeu = (int)Math.Ceiling(stdZeitRoh);
                    if (stdZeitNeu != stdZeitAlt)
                    {
                        float stdZeitBasis = stdZeitNeu;
                        AgilityDbBib.Parcours byIds = AgilityDbBib.Parcours.getParamSetByIds(this.dbConA, resultById.getDisziplinSortAttr().intValue(), resultById.getClassSortAttr().intValue(), Convert.ToInt32(this.lTurniertag.Text), FormWettkampf.turnierId);
                        if (byIds != null)
                        {
                            double stdZeitWert;
                            if (bestZeit > 0f)
                            {
                                stdZeitWert = Math.Ceiling(stdZeitRoh);
                            }
                            else
                            {
                                stdZeitWert = Math.Floor((double)parcourslength / (double)stdzeitsec);
                            }
                            this.tbStdZeit.Text = string.Format("{0}", stdZeitWert);
                            if (!sender.Equals(this.tbMaxZeit))
                            {
                                double maxZeitWert;
                                if (bestZeit > 0f)
                                {
                                    maxZeitWert = Math.Floor((double)FormWettkampf.maxFaktor * (double)stdZeitBasis);
                                }
                                else
                                {
                                    maxZeitWert = Math.Floor((double)FormWettkampf.maxFaktor * ((double)parcourslength / (double)stdzeitsec));
                                }
                                this.tbMaxZeit.Text = string.Format("{0}", maxZeitWert);
                            }
                            this.lFixedFaktor.Text = string.Format("{0:f2}", faktor);
                            this.tbMaxFaktor.Text = string.Format("{0:f2}", FormWettkampf.maxFaktor);
                            byIds.getStdZeitAttr().setValue(this.tbStdZeit.Text);
                            byIds.getMaxZeitAttr().setValue(this.tbMaxZeit.Text);
                            byIds.getBestZeitAttr().setValue(bestZeit);
                            byIds.syncMitDB(this.dbConA);
                            string dbName = "main";
                            DBConnect.BackupDatabase(this.dbConA, this.dbConAF, dbName, dbName, -1, null, 0);
                        }
                    }
                }
                if (this.rbModusTeam.Checked)
                {
                    this.calculateDynamicParameters(resultById, true);
                }
                this.DisziplinKlasse_TextChanged(this.cbGruppe, null);
            }
        }

        private void tbMaxFaktor_Leave(object sender, EventArgs e)
        {
            float value;
            if (Regex.IsMatch(this.tbMaxFaktor.Text, "[0-9,]+") && float.TryParse(this.tbMaxFaktor.Text, out value))
            {
                FormWettkampf.maxFaktor = value;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.tbParcoursParameter_Leave(sender, null);
        }

        private void FormWettkampf_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        private void btnChgStartZiel_Click(object sender, EventArgs e)
        {
            if (FormWettkampf.lsNo == 2)
            {
                int[] adr = this.lsAdr;
                serialWrite(string.Format("<20 00 63 {0}00000{1}{2}>", FormWettkampf.lsNo, adr[1], adr[0]));
            }
        }

        private void numWkAutoCnt_ValueChanged(object sender, EventArgs e)
        {
            FormWettkampf.automatik = true;
            FormWettkampf.autoTime = Convert.ToInt16(this.numWkAutoCnt.Value);
            try
            {
                if (this.serialPort1.IsOpen)
                {
                    decimal value = this.numWkAutoCnt.Value;
                    this.serialPort1.Write(string.Format("<20 00 80 0000000{0}>\r", value));
                }
            }
            catch (Exception)
            {
            }
        }

        private void cbWkAutomatik_Click(object sender, EventArgs e)
        {
            if (this.cbWkAutomatik.Checked)
            {
                FormWettkampf.automatik = true;
                try
                {
                    if (this.serialPort1.IsOpen)
                    {
                        decimal value = this.numWkAutoCnt.Value;
                        serialWrite(string.Format("<20 00 80 0000000{0}>", value));
                        return;
                    }
                    return;
                }
                catch (Exception)
                {
                    return;
                }
            }
            FormWettkampf.automatik = false;
            try
            {
                if (this.serialPort1.IsOpen)
                {
                    serialWrite("<20 00 81 00000000>");
                }
            }
            catch (Exception)
            {
            }
        }

        private void cbAllParcours_Click(object sender, EventArgs e)
        {
            FormWettkampf.mixedDsz = this.cbAllParcours.Checked;
            this.sortAndFilterResultList();
        }

        private void tsBtnListEdit_Click(object sender, EventArgs e)
        {
            this.dgvTeilnehmer.Enabled = true;
            this.gbTeilnehmerliste.Enabled = true;
            this.navBarWkListe.Enabled = true;
        }

        private void tsmiSteuerung_Click(object sender, EventArgs e)
        {
            if (sender.Equals(this.tsmiSteuerungOn))
            {
                this.tsmiSteuerungOn.Checked = true;
                this.tsmiSteuerungOff.Checked = false;
                FormWettkampf.manuell = false;
                return;
            }
            if (sender.Equals(this.tsmiSteuerungOff))
            {
                this.tsmiSteuerungOn.Checked = false;
                this.tsmiSteuerungOff.Checked = true;
                FormWettkampf.manuell = true;
            }
        }

        private void cbDisziplin_Click(object sender, EventArgs e)
        {
            this.cbDisziplin.Enabled = true;
        }

        private void countdownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CountDown countDown = new CountDown();
            countDown.serialPort = this.serialPort1;
            countDown.ShowDialog();
        }

        private void tsMiKanal_MouseHover(object sender, EventArgs e)
        {
        }

        private void panelVorschau_Resize(object sender, EventArgs e)
        {
            Size minimumSize = this.panelVorschau.MinimumSize;
            float skalierung = (float)(this.panelVorschau.Width / minimumSize.Width);
            Size minimumSize2 = this.LCD4_2.MinimumSize;
            this.LCD4_2.Width = (int)Math.Round((double)((float)minimumSize2.Width * skalierung));
            Point location = this.LCD4_2.Location;
            int xRechts = location.X + this.LCD4_2.Width + 30;
            location = this.label68.Location;
            Point location2 = new Point(xRechts, location.Y);
            this.label68.Location = location2;
            location = this.LCD4_3.Location;
            Point location3 = new Point(xRechts, location.Y);
            this.LCD4_3.Location = location3;
            Size minimumSize3 = this.LCD4_3.MinimumSize;
            this.LCD4_3.Width = (int)Math.Round((double)((float)minimumSize3.Width * skalierung));
        }

        private void button13_Click(object sender, EventArgs e)
        {
            bool visible;
            if (!this.dgvRanking.Visible)
            {
                visible = true;
            }
            else
            {
                visible = false;
            }
            this.dgvRanking.Visible = visible;
        }

        private void tsBtnWkSave_Click(object sender, EventArgs e)
        {
            DataView dataView = (DataView)((BindingSource)this.dgvTeilnehmer.DataSource).DataSource;
            this.pgBarWk.Maximum = dataView.Count;
            this.pgBarWk.Value = 0;
            this.pgBarWk.Visible = true;
            foreach (DataRowView dataRowView in dataView)
            {
                int id = Convert.ToInt32(dataRowView["resultid"]);
                AgilityDbBib.Results resultById = AgilityDbBib.Results.getResultById(this.dbConA, id);
                if (resultById != null)
                {
                    resultById.getStartPosAttr().setValue(Convert.ToInt32(dataRowView["startpos"].ToString()));
                    resultById.syncMitDB(this.dbConA);
                    AgilityDbBib.TeilnehmerDisplay teilnehmerByTeamId = AgilityDbBib.TeilnehmerDisplay.getTeilnehmerByTeamId(this.dbConA, resultById.getTeamIdAttr().intValue(), FormWettkampf.turnierId);
                    if (teilnehmerByTeamId != null)
                    {
                        teilnehmerByTeamId.getStartPosAttr().setValue(Convert.ToInt32(dataRowView["startpos"].ToString()));
                        teilnehmerByTeamId.syncMitDB(this.dbConA);
                    }
                }
                this.pgBarWk.Increment(1);
            }
            string dbNameA = "main";
            DBConnect.BackupDatabase(this.dbConA, this.dbConAF, dbNameA, dbNameA, -1, null, 0);
            string dbName = "main";
            DBConnect.BackupDatabase(this.dbCon, this.dbConF, dbName, dbName, -1, null, 0);
            this.pgBarWk.Visible = false;
            this.tsBtnWkSave.Enabled = false;
        }

        private void btnResyncZDB_Click(object sender, EventArgs e)
        {
            this.pgBarWk.Visible = true;
            FormWettkampf.syncFlag = true;
        }

        private void tsBtnWkSave_EnabledChanged(object sender, EventArgs e)
        {
            bool visible;
            if (!this.tsBtnWkSave.Enabled)
            {
                visible = false;
            }
            else
            {
                visible = true;
            }
            this.pWarning.Visible = visible;
        }

        private void tsBtnDelete_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("Soll das Team aus dem gesamten Turnier entfernt werden?\r\n'Nein' löscht das Team nur in der aktuellen Disziplin.", "Team löschen", MessageBoxButtons.YesNoCancel);
            if (dialogResult == DialogResult.Yes)
            {
                AgilityDbBib.TeilnehmerDisplay teilnehmerByStartnummer = AgilityDbBib.TeilnehmerDisplay.getTeilnehmerByStartnummer(this.dbConA, Convert.ToInt32(this.dgvTeilnehmer.SelectedRows[0].Cells["startnr"].Value.ToString()), FormWettkampf.turnierId);
                List<AgilityDbBib.Results> resultsToDelete = new List<AgilityDbBib.Results>();
                foreach (DataRow dataRow in AgilityDbBib.Results.getResultList(this.dbConA, "teamid", 0, 0, teilnehmerByStartnummer.getTeamIdAttr().intValue(), 0, FormWettkampf.turnierId).Rows)
                {
                    string source = dataRow["resultid"].ToString();
                    AgilityDbBib.Results resultById;
                    resultById = AgilityDbBib.Results.getResultById(this.dbConA, Convert.ToInt32(source));
                    if (resultById.getGestartetAttr().intValue() > 0)
                    {
                        AgilityDbBib.Disziplinen disziplinById = AgilityDbBib.Disziplinen.getDisziplinById(this.dbConA, resultById.getDisziplinIdAttr().intValue());
                        string str;
                        if (disziplinById != null)
                        {
                            str = "in " + disziplinById.getNameAttr().toString();
                        }
                        else
                        {
                            str = "";
                        }
                        MessageBox.Show("Das Team ist " + str + " bereits gestartet und kann daher nicht gelöscht werden!");
                        return;
                    }
                    if (resultById != null)
                    {
                        resultsToDelete.Add(resultById);
                    }
                }
                foreach (AgilityDbBib.Results resultToDelete in resultsToDelete)
                {
                    resultToDelete.loeschen();
                    resultToDelete.syncMitDB(this.dbConA);
                }
                if (teilnehmerByStartnummer != null)
                {
                    teilnehmerByStartnummer.loeschen();
                    teilnehmerByStartnummer.syncMitDB(this.dbConA);
                }
            }
            else
            {
                if (dialogResult == DialogResult.No)
                {
                    AgilityDbBib.Results resultById2;
                    int index;
                    index = Convert.ToInt32(this.dgvTeilnehmer.Rows[this.dgvTeilnehmer.CurrentCell.RowIndex].Cells["resultid"].Value.ToString());
                    resultById2 = AgilityDbBib.Results.getResultById(this.dbConA, index);
                    if (resultById2 != null)
                    {
                        if (resultById2.getGestartetAttr().intValue() > 0)
                        {
                            AgilityDbBib.Disziplinen disziplinById2 = AgilityDbBib.Disziplinen.getDisziplinById(this.dbConA, resultById2.getDisziplinIdAttr().intValue());
                            string str2;
                            if (disziplinById2 != null)
                            {
                                str2 = "in " + disziplinById2.getNameAttr().toString();
                            }
                            else
                            {
                                str2 = "";
                            }
                            MessageBox.Show("Das Team ist " + str2 + " bereits gestartet und kann daher nicht gelöscht werden!");
                            return;
                        }
                        resultById2.loeschen();
                        resultById2.syncMitDB(this.dbConA);
                    }
                    AgilityDbBib.TeilnehmerDisplay teilnehmerByStartnummer2 = AgilityDbBib.TeilnehmerDisplay.getTeilnehmerByStartnummer(this.dbConA, Convert.ToInt32(this.dgvTeilnehmer.SelectedRows[0].Cells["startnr"].Value.ToString()), FormWettkampf.turnierId);
                    if (teilnehmerByStartnummer2 != null && AgilityDbBib.Results.getResultList(this.dbConA, "teamid", 0, 0, teilnehmerByStartnummer2.getTeamIdAttr().intValue(), 0, FormWettkampf.turnierId).Rows.Count == 0)
                    {
                        teilnehmerByStartnummer2.loeschen();
                        teilnehmerByStartnummer2.syncMitDB(this.dbConA);
                    }
                }
            }
            FormWettkampf.dataDeleted = true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.lhi();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private delegate void button_ClickEventHandler(object source, EventArgs e);

        private delegate void dgvTeilnehmerBeginEditEventHandler();

        private delegate void getDgvColValueEventHandler(int colVorschau);

        private delegate void getDisziplinEventHandler();

        private delegate void getFehlerEventHandler();

        private delegate void getGruppeEventHandler();

        private delegate void getLaengeEventHandler();

        private delegate void getMaxZeitEventHandler();

        private delegate void getMultiplyEventHandler();

        private delegate void getStdZeitEventHandler();

        private delegate void runningStopEventHandler();

        private delegate void setBtnRunningTextEventHandler(string text);

        private delegate void setLMulTextEventHandler(string text);

        private delegate void setLaengeTextEventHandler(string text);

        private delegate void setLsAdr1EventHandler(string text);

        private delegate void setLsAdr2EventHandler(string text);

        private delegate void setMaxZeitTextEventHandler(string text);

        private delegate void setMsecTextEventHandler(string text);

        private delegate void setMultiplyTextEventHandler(string text);

        private delegate void setObjectEnableEventHandler(object sender, bool enabled);

        private delegate void setPanelVisibilityEventHandler();

        private delegate void setStdZeitTextEventHandler(string text);

        private delegate void timer2_TickEventHandler(object source, EventArgs e);

        private delegate void writeHistorieEventHandler(string line);
    }
}
