/*
 * Dialog that gathers the print options for the performance-certificate labels: label format,
 * starter, start numbers and the start position on the sheet. The constructor fills five built-in
 * formats and the positions 1 to 20, and selects position 1. Each time the form becomes visible
 * and dbCon is set, label names from the database are appended and the stored name of record 0 is
 * preselected. The caller reads the public combo boxes after OK or Cancel. The label group starts
 * hidden.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DBFramework;
using VerwaltungDbBib;

namespace CydeFen
{
    /// <summary>
    /// Auswahl vor dem Druck der Leistungsurkunden-Etiketten: Format, Starter, Start-Nummern ("1;3-5"), Startposition auf dem Bogen
    /// </summary>
    public class PrintDlg : Form
    {
        /// <summary>
        /// Must be set before showing; while null only the built-in formats appear and nothing is
        /// preselected.
        /// </summary>
        public DBConnect dbCon;

        public GroupBox gbPrtDlgLu;
        public ComboBox cbLuFormat;
        public ComboBox cbLuStarter;
        public ComboBox cbLuStartNr;
        public ComboBox cbLuStartPos;
        private Label lLuFormat;
        private Label lLuStarter;
        private Label lLuStartNr;
        private Label lLuStartPos;
        private Button btnPrtDlgOk;
        private Button btnPrtDlgCancel;

        public PrintDlg()
        {
            InitializeComponent();
            // Vorgaben, Index 0..4 wählt die mitgelieferte Vorlage
            cbLuFormat.Items.AddRange(new object[] { "LU 15 mm CAP", "LU 15 mm", "LU 17 mm", "LU 20 mm", "LU 20 mm Herma 5069" });
            for (int i = 1; i <= 20; i++)
            {
                cbLuStartPos.Items.Add(i.ToString());
            }
            cbLuStartPos.SelectedIndex = 0;
        }

        // Etikettenformate aus der Datenbank, zuletzt benutztes (id 0) vorwählen
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && dbCon != null)
            {
                foreach (DataRow row in Etiketten.getAllEtiketten(dbCon).Rows)
                {
                    // This handler runs on every visibility change, so the check stops a repeated
                    // show from adding duplicate names.
                    if (!cbLuFormat.Items.Contains(row["name"].ToString()))
                    {
                        cbLuFormat.Items.Add(row["name"].ToString());
                    }
                }
                Etiketten etik = Etiketten.getEtikettenById(dbCon, 0);
                // The name is selected only when it is already in the list, so an unknown name
                // leaves the current selection.
                if (etik != null && cbLuFormat.Items.Contains(etik.getNameAttr().toString()))
                {
                    cbLuFormat.SelectedItem = etik.getNameAttr().toString();
                }
            }
        }

        private void InitializeComponent()
        {
            this.gbPrtDlgLu = new System.Windows.Forms.GroupBox();
            this.lLuFormat = new System.Windows.Forms.Label();
            this.cbLuFormat = new System.Windows.Forms.ComboBox();
            this.lLuStarter = new System.Windows.Forms.Label();
            this.cbLuStarter = new System.Windows.Forms.ComboBox();
            this.lLuStartNr = new System.Windows.Forms.Label();
            this.cbLuStartNr = new System.Windows.Forms.ComboBox();
            this.lLuStartPos = new System.Windows.Forms.Label();
            this.cbLuStartPos = new System.Windows.Forms.ComboBox();
            this.btnPrtDlgOk = new System.Windows.Forms.Button();
            this.btnPrtDlgCancel = new System.Windows.Forms.Button();
            this.gbPrtDlgLu.SuspendLayout();
            this.SuspendLayout();
            //
            // gbPrtDlgLu
            //
            this.gbPrtDlgLu.Controls.Add(this.lLuFormat);
            this.gbPrtDlgLu.Controls.Add(this.cbLuFormat);
            this.gbPrtDlgLu.Controls.Add(this.lLuStarter);
            this.gbPrtDlgLu.Controls.Add(this.cbLuStarter);
            this.gbPrtDlgLu.Controls.Add(this.lLuStartNr);
            this.gbPrtDlgLu.Controls.Add(this.cbLuStartNr);
            this.gbPrtDlgLu.Controls.Add(this.lLuStartPos);
            this.gbPrtDlgLu.Controls.Add(this.cbLuStartPos);
            this.gbPrtDlgLu.Location = new System.Drawing.Point(12, 12);
            this.gbPrtDlgLu.Name = "gbPrtDlgLu";
            this.gbPrtDlgLu.Size = new System.Drawing.Size(360, 140);
            this.gbPrtDlgLu.TabIndex = 0;
            this.gbPrtDlgLu.TabStop = false;
            this.gbPrtDlgLu.Text = "Leistungsurkunden-Etiketten";
            this.gbPrtDlgLu.Visible = false;
            //
            // lLuFormat
            //
            this.lLuFormat.Location = new System.Drawing.Point(10, 25);
            this.lLuFormat.Name = "lLuFormat";
            this.lLuFormat.Size = new System.Drawing.Size(130, 20);
            this.lLuFormat.Text = "Format:";
            //
            // cbLuFormat
            //
            this.cbLuFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLuFormat.Location = new System.Drawing.Point(145, 22);
            this.cbLuFormat.Name = "cbLuFormat";
            this.cbLuFormat.Size = new System.Drawing.Size(200, 21);
            this.cbLuFormat.TabIndex = 1;
            //
            // lLuStarter
            //
            this.lLuStarter.Location = new System.Drawing.Point(10, 53);
            this.lLuStarter.Name = "lLuStarter";
            this.lLuStarter.Size = new System.Drawing.Size(130, 20);
            this.lLuStarter.Text = "Starter (leer = alle):";
            //
            // cbLuStarter
            //
            this.cbLuStarter.Location = new System.Drawing.Point(145, 50);
            this.cbLuStarter.Name = "cbLuStarter";
            this.cbLuStarter.Size = new System.Drawing.Size(200, 21);
            this.cbLuStarter.TabIndex = 2;
            //
            // lLuStartNr
            //
            this.lLuStartNr.Location = new System.Drawing.Point(10, 81);
            this.lLuStartNr.Name = "lLuStartNr";
            this.lLuStartNr.Size = new System.Drawing.Size(130, 20);
            this.lLuStartNr.Text = "Start-Nr. (z.B. 1;3-5):";
            //
            // cbLuStartNr
            //
            this.cbLuStartNr.Location = new System.Drawing.Point(145, 78);
            this.cbLuStartNr.Name = "cbLuStartNr";
            this.cbLuStartNr.Size = new System.Drawing.Size(200, 21);
            this.cbLuStartNr.TabIndex = 3;
            //
            // lLuStartPos
            //
            this.lLuStartPos.Location = new System.Drawing.Point(10, 109);
            this.lLuStartPos.Name = "lLuStartPos";
            this.lLuStartPos.Size = new System.Drawing.Size(130, 20);
            this.lLuStartPos.Text = "Beginn bei Etikett:";
            //
            // cbLuStartPos
            //
            this.cbLuStartPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLuStartPos.Location = new System.Drawing.Point(145, 106);
            this.cbLuStartPos.Name = "cbLuStartPos";
            this.cbLuStartPos.Size = new System.Drawing.Size(60, 21);
            this.cbLuStartPos.TabIndex = 4;
            //
            // btnPrtDlgOk
            //
            this.btnPrtDlgOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnPrtDlgOk.Location = new System.Drawing.Point(216, 162);
            this.btnPrtDlgOk.Name = "btnPrtDlgOk";
            this.btnPrtDlgOk.Size = new System.Drawing.Size(75, 23);
            this.btnPrtDlgOk.TabIndex = 5;
            this.btnPrtDlgOk.Text = "OK";
            //
            // btnPrtDlgCancel
            //
            this.btnPrtDlgCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnPrtDlgCancel.Location = new System.Drawing.Point(297, 162);
            this.btnPrtDlgCancel.Name = "btnPrtDlgCancel";
            this.btnPrtDlgCancel.Size = new System.Drawing.Size(75, 23);
            this.btnPrtDlgCancel.TabIndex = 6;
            this.btnPrtDlgCancel.Text = "Abbrechen";
            //
            // PrintDlg
            //
            this.AcceptButton = this.btnPrtDlgOk;
            this.CancelButton = this.btnPrtDlgCancel;
            this.ClientSize = new System.Drawing.Size(384, 197);
            this.Controls.Add(this.gbPrtDlgLu);
            this.Controls.Add(this.btnPrtDlgOk);
            this.Controls.Add(this.btnPrtDlgCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Drucken";
            this.gbPrtDlgLu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
