/*
 * Builds a dialog that computes start numbers for the teams of one tournament (turnierId), using
 * database files under DBPath. When shown, it copies two SQLite files into in-memory connections,
 * restores the last-used options from the Settings row and draws a first preview. Every option
 * change goes through cbLaeufig_CheckedChanged, which saves the options to Settings and reruns
 * btnRunStartNr_Click. That method only fills the preview grid unless its sender is btnRunStartNr;
 * in that case it also writes the numbers to participants and results and closes the form. Each
 * run ends by copying both in-memory databases back to their files, so preview runs also persist
 * the saved options.
 */
using AgilityDbBib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data.SQLite;
using VerwaltungDbBib;
using DBFramework;

namespace CydeFen
{
    /// <summary>
    /// All option handlers end in btnRunStartNr_Click, which needs the connections opened in
    /// StartNoAutomat_Shown.
    /// </summary>
    public class StartNoAutomat : System.Windows.Forms.Form
    {
        #region Variables
        /// <summary>
        /// Gap loaded into numFolgeGrp when cbFolgeGrp switches to any mode other than
        /// "Fortlaufend"; nothing in this class changes it.
        /// </summary>
        private static int savedAbstand = 3;
        private static int savedfstStNr = 1;
        /// <summary>
        /// In-memory copy of the dbConF file, used here only for Hundefuehrer lookups, but still
        /// written back to the file after every run.
        /// </summary>
        private DBConnect dbCon = null;
        /// <summary>
        /// In-memory copy of dbConAF; settings, participants, disciplines, classes and results are
        /// all read and written through this connection.
        /// </summary>
        private DBConnect dbConA = null;
        /// <summary>
        /// File connections: read once into the in-memory copies on show, then overwritten from
        /// those copies at the end of each btnRunStartNr_Click.
        /// </summary>
        private DBConnect dbConF = null;
        private DBConnect dbConAF = null;
        private System.Windows.Forms.ProgressBar pgbarStartNr;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbGruppierung;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbSortGruppe;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numFolgeGrp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbFolgeGrp;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numFirstStartNr;
        private System.Windows.Forms.DataGridView dgvVorschau;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnRunStartNr;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cbLaeufig;
        private System.ComponentModel.Container components = null;
        #endregion

        #region constructors and destructors
        public StartNoAutomat()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }
        #endregion

        /// <summary>
        /// StartNoAutomat_Shown and btnRunStartNr_Click read these two values, so the caller must
        /// set them before the form is shown.
        /// </summary>
        public static string DBPath = "";
        public static int turnierId = 0;

        /// <summary>
        /// Called only from Dispose(true).
        /// </summary>
        private void DisposeOnlyManagedResources()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartNoAutomat));
            this.label1 = new System.Windows.Forms.Label();
            this.cbGruppierung = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSortGruppe = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numFolgeGrp = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.cbFolgeGrp = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numFirstStartNr = new System.Windows.Forms.NumericUpDown();
            this.dgvVorschau = new System.Windows.Forms.DataGridView();
            this.label6 = new System.Windows.Forms.Label();
            this.btnRunStartNr = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbLaeufig = new System.Windows.Forms.CheckBox();
            this.pgbarStartNr = new System.Windows.Forms.ProgressBar();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.numFolgeGrp.BeginInit();
            this.numFirstStartNr.BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.dgvVorschau ) ).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(455, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "Legen Sie anhand der nachfolgenden Kriterien Gruppierung und Reihenfolge der zu ve" +
    "rgebenden Startnummern fest.";
            // 
            // cbGruppierung
            // 
            this.cbGruppierung.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.cbGruppierung.FormattingEnabled = true;
            this.cbGruppierung.Items.AddRange(new object[] {
            "Disziplin / Klasse",
            "Alphabetisch Rufname",
            "Alphabetisch Nachname",
            "Alphabetisch Verein",
            "Nach Alter aufsteigend",
            "Nach Alter absteigend",
            "Meldereihenfolge",
            "Zufällig"});
            this.cbGruppierung.Location = new System.Drawing.Point(12, 74);
            this.cbGruppierung.Name = "cbGruppierung";
            this.cbGruppierung.Size = new System.Drawing.Size(191, 22);
            this.cbGruppierung.TabIndex = 1;
            this.cbGruppierung.Text = "Disziplin / Klasse";
            this.cbGruppierung.TextChanged += new System.EventHandler(this.cbGruppierung_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label2.Location = new System.Drawing.Point(12, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "1. Gruppierung";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label3.Location = new System.Drawing.Point(12, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(146, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "2. Sortierung innerhalb Gruppe";
            // 
            // cbSortGruppe
            // 
            this.cbSortGruppe.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.cbSortGruppe.FormattingEnabled = true;
            this.cbSortGruppe.Items.AddRange(new object[] {
            "Alphabetisch Rufname",
            "Alphabetisch Nachname",
            "Alphabetisch Verein",
            "Nach Alter aufsteigend",
            "Nach Alter absteigend",
            "Meldereihenfolge",
            "Zufällig"});
            this.cbSortGruppe.Location = new System.Drawing.Point(12, 118);
            this.cbSortGruppe.Name = "cbSortGruppe";
            this.cbSortGruppe.Size = new System.Drawing.Size(191, 22);
            this.cbSortGruppe.TabIndex = 3;
            this.cbSortGruppe.Text = "Zufällig";
            this.cbSortGruppe.TextChanged += new System.EventHandler(this.cbSortGruppe_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Calibri", 9f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label4.Location = new System.Drawing.Point(12, 203);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(124, 14);
            this.label4.TabIndex = 5;
            this.label4.Text = "Beginnend mit Start-Nr.";
            // 
            // numFolgeGrp
            // 
            this.numFolgeGrp.Font = new System.Drawing.Font("Arial Narrow", 9f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.numFolgeGrp.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numFolgeGrp.Location = new System.Drawing.Point(136, 162);
            this.numFolgeGrp.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numFolgeGrp.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFolgeGrp.Name = "numFolgeGrp";
            this.numFolgeGrp.Size = new System.Drawing.Size(67, 21);
            this.numFolgeGrp.TabIndex = 6;
            this.numFolgeGrp.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numFolgeGrp.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFolgeGrp.ValueChanged += new System.EventHandler(this.numFirstStartNr_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial Narrow", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label5.Location = new System.Drawing.Point(12, 146);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 16);
            this.label5.TabIndex = 8;
            this.label5.Text = "3. Abst. zu Folgegruppe";
            // 
            // cbFolgeGrp
            // 
            this.cbFolgeGrp.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.cbFolgeGrp.FormattingEnabled = true;
            this.cbFolgeGrp.Items.AddRange(new object[] {
            "Fortlaufend",
            "Fester Abstand",
            "10ner, min. frei"});
            this.cbFolgeGrp.Location = new System.Drawing.Point(12, 162);
            this.cbFolgeGrp.Name = "cbFolgeGrp";
            this.cbFolgeGrp.Size = new System.Drawing.Size(118, 22);
            this.cbFolgeGrp.TabIndex = 7;
            this.cbFolgeGrp.Text = "10ner, min. frei";
            this.cbFolgeGrp.TextChanged += new System.EventHandler(this.cbFolgeGrp_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial Narrow", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label7.Location = new System.Drawing.Point(136, 146);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0, 16);
            this.label7.TabIndex = 10;
            this.label7.Text = "Nummern";
            // 
            // numFirstStartNr
            // 
            this.numFirstStartNr.Font = new System.Drawing.Font("Arial Narrow", 9f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.numFirstStartNr.Increment = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numFirstStartNr.Location = new System.Drawing.Point(136, 200);
            this.numFirstStartNr.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numFirstStartNr.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFirstStartNr.Name = "numFirstStartNr";
            this.numFirstStartNr.Size = new System.Drawing.Size(67, 21);
            this.numFirstStartNr.TabIndex = 11;
            this.numFirstStartNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numFirstStartNr.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFirstStartNr.ValueChanged += new System.EventHandler(this.numFirstStartNr_ValueChanged);
            // 
            // dgvVorschau
            // 
            this.dgvVorschau.AllowUserToAddRows = false;
            this.dgvVorschau.AllowUserToDeleteRows = false;
            this.dgvVorschau.AllowUserToResizeColumns = false;
            this.dgvVorschau.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            this.dgvVorschau.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvVorschau.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvVorschau.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvVorschau.CausesValidation = false;
            this.dgvVorschau.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvVorschau.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgvVorschau.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVorschau.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvVorschau.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvVorschau.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvVorschau.GridColor = System.Drawing.SystemColors.ButtonHighlight;
            this.dgvVorschau.Location = new System.Drawing.Point(215, 74);
            this.dgvVorschau.Name = "dgvVorschau";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial Narrow", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVorschau.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvVorschau.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ));
            dataGridViewCellStyle5.ForeColor = Color.Black;
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            this.dgvVorschau.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvVorschau.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.dgvVorschau.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
            this.dgvVorschau.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.Black;
            this.dgvVorschau.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvVorschau.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvVorschau.Size = new System.Drawing.Size(252, 180);
            this.dgvVorschau.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label6.Location = new System.Drawing.Point(211, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 14);
            this.label6.TabIndex = 13;
            this.label6.Text = "Vorschau";
            // 
            // btnRunStartNr
            // 
            this.btnRunStartNr.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
            this.btnRunStartNr.Font = new System.Drawing.Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.btnRunStartNr.Image = ( (System.Drawing.Image)( resources.GetObject("btnRunStartNr.Image") ) );
            this.btnRunStartNr.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRunStartNr.Location = new System.Drawing.Point(214, 283);
            this.btnRunStartNr.Name = "btnRunStartNr";
            this.btnRunStartNr.Size = new System.Drawing.Size(253, 33);
            this.btnRunStartNr.TabIndex = 24;
            this.btnRunStartNr.Text = "Startnummern jetzt vergeben";
            this.btnRunStartNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRunStartNr.UseVisualStyleBackColor = true;
            this.btnRunStartNr.Click += new System.EventHandler(this.btnRunStartNr_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.btnCancel.Image = ( (System.Drawing.Image)( resources.GetObject("btnCancel.Image") ) );
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(12, 283);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(116, 33);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbLaeufig
            // 
            this.cbLaeufig.AutoSize = true;
            this.cbLaeufig.Checked = true;
            this.cbLaeufig.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLaeufig.Font = new System.Drawing.Font("Calibri", 9f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.cbLaeufig.Location = new System.Drawing.Point(15, 235);
            this.cbLaeufig.Name = "cbLaeufig";
            this.cbLaeufig.Size = new System.Drawing.Size(200, 18);
            this.cbLaeufig.TabIndex = 26;
            this.cbLaeufig.Text = "läufige ans Ende der Gruppe setzen";
            this.cbLaeufig.UseVisualStyleBackColor = true;
            this.cbLaeufig.CheckedChanged += new System.EventHandler(this.cbLaeufig_CheckedChanged);
            // 
            // pgbarStartNr
            // 
            this.pgbarStartNr.Location = new System.Drawing.Point(214, 260);
            this.pgbarStartNr.Name = "pgbarStartNr";
            this.pgbarStartNr.Size = new System.Drawing.Size(253, 17);
            this.pgbarStartNr.TabIndex = 27;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label8.Location = new System.Drawing.Point(217, 75);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(81, 14);
            this.label8.TabIndex = 28;
            this.label8.Text = "Startnr.";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label9.Location = new System.Drawing.Point(298, 75);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(33, 14);
            this.label9.TabIndex = 29;
            this.label9.Text = "Disz.";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label10.Location = new System.Drawing.Point(329, 75);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 14);
            this.label10.TabIndex = 30;
            this.label10.Text = "Klasse";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label11.Location = new System.Drawing.Point(374, 75);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(55, 14);
            this.label11.TabIndex = 31;
            this.label11.Text = "Teams";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.label12.Location = new System.Drawing.Point(422, 75);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(28, 14);
            this.label12.TabIndex = 32;
            this.label12.Text = "frei";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // StartNoAutomat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(0f, 0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 325);
            this.ControlBox = false;
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.pgbarStartNr);
            this.Controls.Add(this.cbLaeufig);
            this.Controls.Add(this.btnRunStartNr);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.dgvVorschau);
            this.Controls.Add(this.numFirstStartNr);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbFolgeGrp);
            this.Controls.Add(this.numFolgeGrp);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSortGruppe);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbGruppierung);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial Narrow", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ));
            this.Name = "StartNoAutomat";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Automatische Startnummernvergabe";
            this.Shown += new System.EventHandler(this.StartNoAutomat_Shown);
            this.numFolgeGrp.EndInit();
            this.numFirstStartNr.EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.dgvVorschau ) ).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Assigning the control values below raises their change handlers. Each handler saves the
        /// options and recomputes the preview, so several full preview passes can run while this
        /// method executes.
        /// </summary>
        private void StartNoAutomat_Shown(object sender, System.EventArgs e)
        {
            this.dbConF = new DBConnect(DBPath + "/Agility-SelraLor.sqlite");
            this.dbConAF = new DBConnect(DBPath + "/tt-display-agility.db");
            this.dbCon = new DBConnect(":memory:");
            this.dbConA = new DBConnect(":memory:");
            // BackupDatabase copies each file database into memory, so all later reads and writes
            // go to the copies until they are written back.
            DBConnect.BackupDatabase(this.dbConF, this.dbCon, "main", "main", -1, null, 0);
            DBConnect.BackupDatabase(this.dbConAF, this.dbConA, "main", "main", -1, null, 0);
            // When no Settings row is found, the controls keep their designer defaults.
            var tsetting = Settings.getSettings(this.dbConA);
            if (tsetting != null)
            {
                this.numFirstStartNr.Value = tsetting.getStartNoFirstAttr().intValue();
                this.numFolgeGrp.Value = tsetting.getStartNoAbstandAttr().intValue();
                string gruppierung;
                // A stored grouping that contains any digit is not one of the combo texts, so the
                // default "Disziplin / Klasse" is shown instead; sorting below follows the same
                // rule.
                if (Regex.IsMatch(tsetting.getStartNoGroupingAttr().toString(), "\\d+"))
                {
                    gruppierung = "Disziplin / Klasse";
                }
                else
                {
                    gruppierung = tsetting.getStartNoGroupingAttr().toString();
                }
                this.cbGruppierung.Text = gruppierung;
                string sortierung;
                if (Regex.IsMatch(tsetting.getStartNoSortingAttr().toString(), "\\d+"))
                {
                    sortierung = "Zufällig";
                }
                else
                {
                    sortierung = tsetting.getStartNoSortingAttr().toString();
                }
                this.cbSortGruppe.Text = sortierung;
                string modus;
                // The pattern is anchored, so only an all-digit value is replaced; the mode text
                // "10ner, min. frei" contains digits and is kept.
                if (Regex.IsMatch(tsetting.getStartNoModusAttr().toString(), "^\\d+$"))
                {
                    modus = "Fester Abstand";
                }
                else
                {
                    modus = tsetting.getStartNoModusAttr().toString();
                }
                this.cbFolgeGrp.Text = modus;
                // A stored 1 checks the box; any other value unchecks it.
                this.cbLaeufig.Checked = tsetting.getStartNoLaeufigAttr().intValue() == 1;
            }
            // The form, not btnRunStartNr, is passed as sender, so this is a preview run that
            // writes no start numbers and keeps the form open.
            this.btnRunStartNr_Click(sender, null);
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The in-group sort, gap mode and gap count only apply to "Disziplin" grouping. They are
        /// disabled for every other grouping, and the gap is reset to 3 or 1 accordingly.
        /// </summary>
        private void cbGruppierung_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int zehnerBlock = 10;
            int einzelSchritt = 1;
            string gruppierung = this.cbGruppierung.Text;
            this.cbSortGruppe.Enabled = (gruppierung.IndexOf("Disziplin") > -1);
            this.cbFolgeGrp.Enabled = (gruppierung.IndexOf("Disziplin") > -1);
            this.numFolgeGrp.Enabled = (gruppierung.IndexOf("Disziplin") > -1);
            // numFolgeGrp is wired to numFirstStartNr_ValueChanged too. When this assignment
            // actually changes the value, a recalculation already runs before the one at the end
            // of this method.
            this.numFolgeGrp.Value = (gruppierung.IndexOf("Disziplin") <= -1) ? 1 : 3;
            decimal increment;
            if (gruppierung.IndexOf("Disziplin") > -1)
            {
                if (this.cbFolgeGrp.Text.IndexOf("10ner") > -1)
                {
                    // In "10ner" mode the up arrow jumps to the next multiple of ten. For 23 the
                    // rest is 3 and the increment 7, giving 30; at 30 the rest is 0 and the
                    // increment is a full 10.
                    decimal rest = this.numFirstStartNr.Value % zehnerBlock;
                    increment = zehnerBlock - rest;
                }
                else
                {
                    increment = einzelSchritt;
                }
            }
            else
            {
                increment = einzelSchritt;
            }
            this.numFirstStartNr.Increment = increment;
            // Saves the options and rebuilds the preview.
            this.cbLaeufig_CheckedChanged(sender, null);
        }

        /// <summary>
        /// The sort keys themselves are built from this combo's text in btnRunStartNr_Click.
        /// </summary>
        private void cbSortGruppe_TextChanged(object sender, System.EventArgs e)
        {
            this.cbLaeufig_CheckedChanged(sender, null);
        }

        /// <summary>
        /// "Fortlaufend" forces a gap of 1 and locks the gap box. Every other mode loads
        /// savedAbstand, which overwrites any gap entered before.
        /// </summary>
        private void cbFolgeGrp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int zehnerBlock = 10;
            int einzelSchritt = 1;
            string modus = this.cbFolgeGrp.Text;
            this.numFolgeGrp.Value = modus.Equals("Fortlaufend") ? 1 : StartNoAutomat.savedAbstand;
            this.numFolgeGrp.Enabled = !modus.Equals("Fortlaufend");
            decimal increment;
            // Same increment rule as in cbGruppierung_SelectedIndexChanged, but applied regardless
            // of grouping.
            if (modus.IndexOf("10ner") > -1)
            {
                decimal rest = this.numFirstStartNr.Value % zehnerBlock;
                increment = zehnerBlock - rest;
            }
            else
            {
                increment = einzelSchritt;
            }
            this.numFirstStartNr.Increment = increment;
            this.cbLaeufig_CheckedChanged(sender, null);
        }

        /// <summary>
        /// Shared by numFirstStartNr and numFolgeGrp. The increment depends on the current value,
        /// so it is recomputed after every change; this keeps each arrow click in "10ner" mode
        /// landing on a multiple of ten.
        /// </summary>
        private void numFirstStartNr_ValueChanged(object sender, System.EventArgs e)
        {
            int zehnerBlock = 10;
            int einzelSchritt = 1;
            decimal increment;
            if (this.cbFolgeGrp.Text.IndexOf("10ner") > -1)
            {
                decimal rest = this.numFirstStartNr.Value % zehnerBlock;
                increment = zehnerBlock - rest;
            }
            else
            {
                increment = einzelSchritt;
            }
            this.numFirstStartNr.Increment = increment;
            this.cbLaeufig_CheckedChanged(sender, null);
        }

        /// <summary>
        /// Central refresh for every option change. It writes all control values into the Settings
        /// row of dbConA and syncs it, then reruns btnRunStartNr_Click. Callers pass their own
        /// control as sender, so that run is always a preview.
        /// </summary>
        private void cbLaeufig_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only " ORDER BY " is stored as the query; the real sort expression is built in
            // btnRunStartNr_Click and is not saved.
            string abfrage = " ORDER BY ";
            var tsetting = Settings.getSettings(dbConA);
            if (tsetting != null)
            {
                tsetting.getStartNoFirstAttr().setValue(Convert.ToInt32(this.numFirstStartNr.Value));
                tsetting.getStartNoAbstandAttr().setValue(Convert.ToInt32(this.numFolgeGrp.Value));
                string gruppierung;
                // The digit check reads the value already stored. If that value contains digits,
                // it is replaced by the default rather than by the combo text.
                if (Regex.IsMatch(tsetting.getStartNoGroupingAttr().toString(), "\\d+"))
                {
                    gruppierung = "Disziplin / Klasse";
                }
                else
                {
                    gruppierung = this.cbGruppierung.Text;
                }
                tsetting.getStartNoGroupingAttr().setValue(gruppierung);
                string sortierung;
                if (Regex.IsMatch(tsetting.getStartNoSortingAttr().toString(), "\\d+"))
                {
                    sortierung = "Zufällig";
                }
                else
                {
                    sortierung = this.cbSortGruppe.Text;
                }
                tsetting.getStartNoSortingAttr().setValue(sortierung);
                string modus;
                if (Regex.IsMatch(tsetting.getStartNoModusAttr().toString(), "^\\d+$"))
                {
                    modus = "Fester Abstand";
                }
                else
                {
                    modus = this.cbFolgeGrp.Text;
                }
                tsetting.getStartNoModusAttr().setValue(modus);
                // Stored as 1 or 0, matching how StartNoAutomat_Shown reads it back.
                tsetting.getStartNoLaeufigAttr().setValue(this.cbLaeufig.Checked ? 1 : 0);
                tsetting.getStartNoQueryAttr().setValue(abfrage);
                // Writes only to the in-memory copy; the file is updated by the BackupDatabase
                // calls at the end of btnRunStartNr_Click.
                tsetting.syncMitDB(this.dbConA);
            }
            this.btnRunStartNr_Click(sender, null);
        }

        /// <summary>
        /// Builds a sortable table of results with extra per-team columns and marks handlers that
        /// have several teams in one discipline/class. It then sorts by the chosen options and
        /// walks the rows once, numbering each team and inserting gaps between discipline/class
        /// groups. The preview grid is always refilled; numbers are written only when sender is
        /// btnRunStartNr.
        /// </summary>
        private void btnRunStartNr_Click(object sender, System.EventArgs e)
        {
            int gruppenStartNr = Convert.ToInt32(this.numFirstStartNr.Value);
            DataTable dtVorschau = new DataTable();
            int startNr = gruppenStartNr;
            // Rows are results ordered by discipline and class. A team can appear in several rows
            // but is numbered only once, tracked through vergebeneTeams below.
            DataTable ergebnisListe = AgilityDbBib.Results.getResultList(this.dbConA, "disziplinsort, classsort", 0, 0, 0, 0, StartNoAutomat.turnierId);
            string spaltenListe = "gemeldet;laeufig;name;nachname;hfid;verein;days;double";
            string[] spalten = spaltenListe.Split(new char[]
            {
                ';'
            });
            for (int i = 0; i < spalten.Length; i++)
            {
                string spalte = spalten[i];
                // hfid, the flags and the day mask are Int32 so the DataView sorts them
                // numerically; names and club are strings.
                string typeName = ( spalte.IndexOf("Alter") > -1 || spalte.Equals("laeufig") || spalte.Equals("gemeldet") || spalte.Equals("days") || spalte.Equals("double") || spalte.Equals("hfid") ) ? "System.Int32" : "System.String";
                ergebnisListe.Columns.Add(spalte, Type.GetType(typeName));
            }
            foreach (DataRow ergebnisRow in ergebnisListe.Rows)
            {
                int teamId = Convert.ToInt32(ergebnisRow["teamid"].ToString());
                TeilnehmerDisplay teilnehmer = TeilnehmerDisplay.getTeilnehmerByTeamId(this.dbConA, teamId, StartNoAutomat.turnierId);
                // The missing team is reported and its row deleted. The DataViews built below skip
                // deleted rows, so that team gets no number.
                if (teilnehmer == null)
                {
                    MessageBox.Show("Fehler: Team mit der ID: " + teamId.ToString() + " wurde nicht erstellt");
                    ergebnisRow.Delete();
                }
                if (teilnehmer != null)
                {
                    // Handler data comes from dbCon, not dbConA.
                    var hundefuehrer = Hundefuehrer.getHundefuehrerById(this.dbCon, teilnehmer.getHfIdAttr().intValue());
                    ergebnisRow["gemeldet"] = teilnehmer.getGemeldetAttr().intValue();
                    ergebnisRow["laeufig"] = teilnehmer.getLaeufigAttr().intValue();
                    ergebnisRow["name"] = teilnehmer.getHundNameAttr().toString();
                    ergebnisRow["nachname"] = teilnehmer.getHfNachnameAttr().toString();
                    ergebnisRow["hfid"] = teilnehmer.getHfIdAttr().toString();
                    ergebnisRow["verein"] = hundefuehrer.getVereinAttr().toString();
                    // geburtstag holds the first eight characters of the birth date as an integer,
                    // or 0 when the text is empty; a value starting 12345678 gives 12345678.
                    ergebnisRow["geburtstag"] = ( hundefuehrer.getGeburtstagAttr().toString().Equals("") ? 0 : Convert.ToInt32(hundefuehrer.getGeburtstagAttr().toString().Substring(0, 8)) );
                    int tageMaske = 0;
                    int bitWert = 1;
                    string[] capDiszNrTeile = teilnehmer.getCapDiszNrAttr().toString().Split(new char[]
                    {
                        ';'
                    });
                    // Builds a bit mask from the ';'-separated parts of CapDiszNr: the last part
                    // is bit 1, and each earlier part takes the next higher bit. A part counts
                    // only if its first "1" comes after position 0. For "a1;b0;c1", the first and
                    // last parts are set, so the mask is 4 + 1 = 5.
                    for (int j = capDiszNrTeile.Length - 1; j >= 0; j += -1)
                    {
                        if (capDiszNrTeile[j].IndexOf("1") > 0)
                        {
                            tageMaske = bitWert + tageMaske;
                        }
                        bitWert <<= 1;
                    }
                    ergebnisRow["days"] = tageMaske;
                    // Value for handlers with a single team in a group; the duplicate pass below
                    // sets 0 or 2 instead.
                    ergebnisRow["double"] = 1;
                }
            }
            // gemeldet DESC puts registered teams first, so unregistered ones come after all
            // groups.
            string sortierung = "gemeldet DESC";
            if (this.cbGruppierung.Text.IndexOf("Disz") > -1)
            {
                sortierung = sortierung + ", disziplinsort, classsort";
            }
            // Ascending laeufig puts rows with 0 before rows with 1 within each group.
            if (this.cbLaeufig.Checked)
            {
                sortierung += ", laeufig";
            }
            // days DESC puts teams with higher mask bits (earlier CapDiszNr parts) first; double
            // then orders 0, 1, 2.
            sortierung += ", days DESC, double";
            // Name keys can come from either combo, so a grouping such as "Alphabetisch Verein"
            // still sorts. "Meldereihenfolge" and "Zufällig" add no key. Example: grouping
            // "Disziplin / Klasse", sort "Alphabetisch Nachname" and läufig checked give "gemeldet
            // DESC, disziplinsort, classsort, laeufig, days DESC, double, nachname ASC".
            if (this.cbSortGruppe.Text.IndexOf("Rufname") > -1 || this.cbGruppierung.Text.IndexOf("Rufname") > -1)
            {
                sortierung += ", name ASC";
            }
            if (this.cbSortGruppe.Text.IndexOf("Nachname") > -1 || this.cbGruppierung.Text.IndexOf("Nachname") > -1)
            {
                sortierung += ", nachname ASC";
            }
            if (this.cbSortGruppe.Text.IndexOf("Verein") > -1 || this.cbGruppierung.Text.IndexOf("Verein") > -1)
            {
                sortierung += ", verein ASC";
            }
            // "Alter auf" maps to geburtstag DESC and "Alter ab" to geburtstag ASC.
            if (this.cbSortGruppe.Text.IndexOf("Alter auf") > -1 || this.cbGruppierung.Text.IndexOf("Alter auf") > -1)
            {
                sortierung += ", geburtstag DESC";
            }
            if (this.cbSortGruppe.Text.IndexOf("Alter ab") > -1 || this.cbGruppierung.Text.IndexOf("Alter ab") > -1)
            {
                sortierung += ", geburtstag ASC";
            }
            DataView ergebnisView = new DataView(ergebnisListe);
            ergebnisView.Sort = sortierung;
            int vorigeDisziplinId = 0;
            int vorigeKlassenId = 0;
            int frei = 0;
            // Unregistered teams are written with consecutive numbers from 1000 upward,
            // independent of startNr.
            int nichtGemeldetStartNr = 1000;
            // Discipline grouping gets a five-column preview with one row per group; other
            // groupings get a single summary column.
            if (this.cbGruppierung.Text.IndexOf("Disz") > -1)
            {
                dtVorschau.Columns.Add("Startnummern", Type.GetType("System.String"));
                dtVorschau.Columns.Add("Disziplin", Type.GetType("System.String"));
                dtVorschau.Columns.Add("Klasse", Type.GetType("System.String"));
                dtVorschau.Columns.Add("Teams", Type.GetType("System.String"));
                dtVorschau.Columns.Add("Frei", Type.GetType("System.String"));
            }
            else
            {
                dtVorschau.Columns.Add("Startnummern", Type.GetType("System.String"));
            }
            this.pgbarStartNr.Value = 0;
            this.pgbarStartNr.Maximum = ergebnisView.Count;
            // hfid values already marked in some group; the table is shared across all groups.
            Hashtable doppelteHf = new Hashtable();
            DataTable disziplinListe = AgilityDbBib.Disziplinen.getDisziplinListeByTurnierId(this.dbConA, StartNoAutomat.turnierId);
            DataTable klassenListe = AgilityDbBib.Klassen.getKlassenListeByTurnierId(this.dbConA, StartNoAutomat.turnierId);
            DataView doppelteView = new DataView(ergebnisListe);
            // Duplicate pass for each discipline × class. For a handler with more than one row in
            // the group, the first row met (sorted by hfid) gets double 0 if the handler is not
            // yet in doppelteHf, and every other row gets 2. Handlers with one row keep 1. Once a
            // handler is added, all its rows in later groups get 2.
            foreach (DataRow disziplinRow in disziplinListe.Rows)
            {
                foreach (DataRow klasseRow in klassenListe.Rows)
                {
                    ergebnisView.Sort = "hfid";
                    ergebnisView.RowFilter = string.Concat(new string[]
                    {
                        "disziplinsort=",
                        disziplinRow["disziplinnr"].ToString(),
                        " AND classsort=",
                        klasseRow["klassennr"].ToString()
                    });
                    foreach (DataRowView ergebnisRowView in ergebnisView)
                    {
                        int hfId = Convert.ToInt32(ergebnisRowView["hfid"].ToString());
                        string hfFilter = string.Concat(new object[]
                        {
                            ergebnisView.RowFilter,
                            " AND hfid=",
                            hfId
                        });
                        doppelteView.RowFilter = hfFilter;
                        // doppelteView is a second view on the same table, filtered to this group
                        // and handler, so its count is that handler's rows in the group.
                        if (doppelteView.Count > 1)
                        {
                            ergebnisRowView["double"] = doppelteHf.ContainsKey(hfId) ? 2 : 0;
                            if (!doppelteHf.ContainsKey(hfId))
                            {
                                doppelteHf.Add(hfId, ergebnisRowView["double"].ToString());
                            }
                        }
                    }
                }
            }
            // Restores the chosen order and drops the group filter before numbering.
            ergebnisView.Sort = sortierung;
            ergebnisView.RowFilter = "";
            // Teams already numbered; later rows of the same team are skipped but still advance
            // the progress bar.
            Hashtable vergebeneTeams = new Hashtable();
            foreach (DataRowView ergebnisRowView in ergebnisView)
            {
                int teamId = Convert.ToInt32(ergebnisRowView["teamid"]);
                Disziplinen disziplin = null;
                Klassen klasse = null;
                this.pgbarStartNr.Value = this.pgbarStartNr.Value + 1;
                if (!vergebeneTeams.ContainsKey(teamId))
                {
                    int disziplinId = Convert.ToInt32(ergebnisRowView["disziplinid"]);
                    int klassenId = Convert.ToInt32(ergebnisRowView["classid"]);
                    // A group closes when a registered row's discipline or class differs from the
                    // previous numbered row. The > 0 checks skip the very first row, and
                    // unregistered rows never open a gap.
                    if (this.cbGruppierung.Text.IndexOf("Disz") > -1 && Convert.ToInt16(ergebnisRowView["gemeldet"]) > 0 && (( vorigeDisziplinId > 0 && vorigeDisziplinId != disziplinId ) || ( vorigeKlassenId > 0 && vorigeKlassenId != klassenId )))
                    {
                        disziplin = AgilityDbBib.Disziplinen.getDisziplinById(this.dbConA, vorigeDisziplinId);
                        klasse = AgilityDbBib.Klassen.getKlasseById(this.dbConA, vorigeKlassenId);
                        int abstand = Convert.ToInt32(this.numFolgeGrp.Value);
                        // Number of teams in the closing group, counted before the gap is added.
                        int anzahlTeams = startNr - gruppenStartNr;
                        // Fixed gap skips abstand numbers: with startNr 28 and abstand 3, the next
                        // group starts at 31. In "Fortlaufend" mode neither branch runs, and
                        // numbering continues without a gap.
                        if (this.cbFolgeGrp.Text.IndexOf("Fest") > -1)
                        {
                            startNr = abstand + startNr;
                            frei = abstand;
                        }
                        else
                        {
                            if (this.cbFolgeGrp.Text.IndexOf("10ner") > -1)
                            {
                                // Jumps to the next multiple of ten, or to the one after if fewer
                                // than abstand numbers would stay free. With abstand 3, startNr 27
                                // leaves 3 free and goes to 30, while startNr 28 leaves only 2 and
                                // goes to 40.
                                int zehner = startNr / 10;
                                int bisNaechsterZehner = (zehner + 1) * 10 - startNr;
                                int sprung = (bisNaechsterZehner < abstand) ? (zehner + 2) * 10 - startNr : bisNaechsterZehner;
                                startNr = sprung + startNr;
                                // frei still holds the startNr from the last assignment, so a jump
                                // from 28 to 40 gives frei = 40 − 28 = 12.
                                int num23 = (frei > 9) ? frei : frei - 1;
                                frei = startNr - num23;
                            }
                        }
                        DataRow vorschauRow = dtVorschau.NewRow();
                        // The range includes the skipped numbers: if 1..27 were assigned and
                        // startNr jumped from 28 to 40, the row shows "1 ... 39" with 27 teams.
                        vorschauRow["Startnummern"] = gruppenStartNr + " ... " + (startNr - 1);
                        vorschauRow["Disziplin"] = disziplin.getKuerzelAttr().toString();
                        vorschauRow["Klasse"] = klasse.getBezeichnungAttr().toString();
                        vorschauRow["Teams"] = anzahlTeams.ToString();
                        vorschauRow["Frei"] = frei.ToString();
                        dtVorschau.Rows.Add(vorschauRow);
                        gruppenStartNr = startNr;
                    }
                    // StartNr and StartPos of the participant and of each of its results get the
                    // same value, all written to dbConA.
                    if (sender.Equals(this.btnRunStartNr))
                    {
                        int neueStartNr;
                        // Unregistered teams take the 1000+ counter, but startNr below still
                        // advances for them.
                        if (Convert.ToInt32(ergebnisRowView["gemeldet"]) == 0)
                        {
                            neueStartNr = nichtGemeldetStartNr;
                            nichtGemeldetStartNr = nichtGemeldetStartNr + 1;
                        }
                        else
                        {
                            neueStartNr = startNr;
                        }
                        TeilnehmerDisplay teilnehmer = TeilnehmerDisplay.getTeilnehmerByTeamId(this.dbConA, teamId, StartNoAutomat.turnierId);
                        teilnehmer.getStartNrAttr().setValue(neueStartNr);
                        teilnehmer.getStartPosAttr().setValue(neueStartNr);
                        teilnehmer.syncMitDB(this.dbConA);
                        DataTable teamErgebnisse = AgilityDbBib.Results.getResultList(this.dbConA, "disziplinid", 0, 0, teamId, 0, StartNoAutomat.turnierId);
                        foreach (DataRow teamErgebnisRow in teamErgebnisse.Rows)
                        {
                            AgilityDbBib.Results ergebnis = AgilityDbBib.Results.getResultById(this.dbConA, Convert.ToInt32(teamErgebnisRow["resultid"]));
                            if (ergebnis != null)
                            {
                                ergebnis.getStartNrAttr().setValue(neueStartNr);
                                ergebnis.getStartPosAttr().setValue(neueStartNr);
                                ergebnis.syncMitDB(this.dbConA);
                            }
                        }
                    }
                    // frei is reset to the next free number so the ten-block step above can
                    // measure from it.
                    ergebnisRowView["startnr"] = startNr.ToString();
                    startNr = startNr + 1;
                    frei = startNr;
                    // Only the key is read; the stored value is unused.
                    vergebeneTeams.Add(teamId, startNr);
                    vorigeDisziplinId = disziplinId;
                    vorigeKlassenId = klassenId;
                }
            }
            // Without discipline grouping there are no groups, so a single row shows the whole
            // range and the grouping name, and its only column spans the grid.
            if (this.cbGruppierung.Text.IndexOf("Disz") == -1)
            {
                DataRow vorschauRow = dtVorschau.NewRow();
                vorschauRow["Startnummern"] = gruppenStartNr + " ... " + (startNr - 1) + "  Sortierung " + this.cbGruppierung.Text;
                dtVorschau.Rows.Add(vorschauRow);
                this.dgvVorschau.DataSource = dtVorschau;
                this.dgvVorschau.Columns[0].Width = this.dgvVorschau.Width;
                this.dgvVorschau.Columns[0].DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            }
            else
            {
                // The last group never meets the break condition in the loop, so it is added here,
                // with no trailing gap.
                DataRow vorschauRow = dtVorschau.NewRow();
                Disziplinen disziplin = AgilityDbBib.Disziplinen.getDisziplinById(this.dbConA, vorigeDisziplinId);
                Klassen klasse = AgilityDbBib.Klassen.getKlasseById(this.dbConA, vorigeKlassenId);
                vorschauRow["Startnummern"] = gruppenStartNr + " ... " + (startNr - 1);
                vorschauRow["Disziplin"] = disziplin.getKuerzelAttr().toString();
                vorschauRow["Klasse"] = klasse.getBezeichnungAttr().toString();
                vorschauRow["Teams"] = (startNr - gruppenStartNr).ToString();
                vorschauRow["Frei"] = "---";
                dtVorschau.Rows.Add(vorschauRow);
                this.dgvVorschau.DataSource = dtVorschau;
                this.dgvVorschau.Columns[0].Width = 80;
                this.dgvVorschau.Columns[0].DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                this.dgvVorschau.Columns[1].Width = 35;
                this.dgvVorschau.Columns[1].DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                this.dgvVorschau.Columns[2].Width = 45;
                this.dgvVorschau.Columns[2].DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                this.dgvVorschau.Columns[3].Width = 40;
                this.dgvVorschau.Columns[3].DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
                this.dgvVorschau.Columns[4].Width = 30;
                this.dgvVorschau.Columns[4].DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
                this.dgvVorschau.Columns[0].HeaderText = "Startnr.";
                this.dgvVorschau.Columns[1].HeaderText = "Disz.";
                this.dgvVorschau.Columns[2].HeaderText = "Klasse";
                this.dgvVorschau.Columns[3].HeaderText = "Teams";
                this.dgvVorschau.Columns[4].HeaderText = "frei";
            }
            this.pgbarStartNr.Value = 0;
            // Writes both in-memory databases back to their files. This also runs for previews, so
            // the Settings saved by cbLaeufig_CheckedChanged reach the file; participants and
            // results change only on a real run.
            DBConnect.BackupDatabase(this.dbCon, dbConF, "main", "main", -1, null, 0);
            DBConnect.BackupDatabase(this.dbConA, dbConAF, "main", "main", -1, null, 0);
            // A real run closes the dialog; a preview leaves it open.
            if (sender.Equals(this.btnRunStartNr))
            {
                this.Close();
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // base.Dispose runs in the finally block, so it is reached even if disposing the
            // designer components throws.
            if (disposing)
            {
                try
                {
                    this.DisposeOnlyManagedResources();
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
    }
}
