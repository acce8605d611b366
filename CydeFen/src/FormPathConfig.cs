/*
 * Lets the user view and change three storage folders (database, report templates, data export)
 * that are kept as values under a registry key in the default user hive. It mirrors those folders
 * into static fields the rest of the program can read. The constructor opens or creates the key,
 * writes a default for each expected value that is missing or empty, then loads the three paths
 * into the text boxes and the static fields. One handler serves all browse buttons. On OK, files
 * are copied from each changed old folder into its new one before the new paths are written back
 * to the registry and the static fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace CydeFen
{
    public class FormPathConfig : Form
    {
        /// <summary>
        /// These hold the last loaded or saved paths. The save handler compares the text boxes
        /// against them to find which folders changed, and each new instance of the form refreshes
        /// them from the registry.
        /// </summary>
        public static string DBPath = "";
        public static string ReportPath = "";
        public static string ExportPath = "";

        private Label label1;
        private TextBox tbConfigDBPath;
        private Button btnConfigDBSearch;
        private Button btnConfigReportSearch;
        private TextBox tbConfigReportPath;
        private Label label2;
        private Button btnConfigExportSearch;
        private TextBox tbConfigExportPath;
        private Label label3;
        private Button btnConfigPathSave;
        private Button btnConfigPathCancel;
        private Label label4;
        private FolderBrowserDialog folderBrowserDlg;
        private Container components;

        public FormPathConfig()
        {
            InitializeComponent();
            // The key is opened writable so that missing defaults below can be stored; a null
            // result means the key does not exist yet, and it is created.
            RegistryKey ttKey = Registry.Users.OpenSubKey(@".DEFAULT\Software\TT-Agility", true);
            if (ttKey == null)
            {
                //Anlage des key
                ttKey = Registry.Users.CreateSubKey(@".DEFAULT\Software\TT-Agility");
                //Voreinstellung der SQl-Datenbank
                tbConfigDBPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/TT-Agility";
                //Voreinstellung des DBExport-Ordner
                tbConfigExportPath.Text = Path.GetTempPath();
                //Voreinstellung des Vorlagenordner
                tbConfigReportPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/TT-Agility";
            }
            // Each check treats a missing value and an empty value alike and writes a default only
            // then, so values the user has already set are kept.
            if (ttKey.GetValue("DB-Path") == null || ttKey.GetValue("DB-Path").ToString().Equals(""))
            {
                //Voreinstellung der SQl-Datenbank
                ttKey.SetValue("DB-Path", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/TT-Agility" + "/Datenbank");
            }
            //Wert des Backup-Paths
            if (ttKey.GetValue("Backup-Path") == null || ttKey.GetValue("Backup-Path").ToString().Equals(""))
            {
                //Voreinstellung des Backup-Ordner
                ttKey.SetValue("Backup-Path", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/TT-Agility" + "/Backup");
            }
            if (ttKey.GetValue("Report-Path") == null || ttKey.GetValue("Report-Path").ToString().Equals(""))
            {
                //Voreinstellung des Vorlagenordner
                ttKey.SetValue("Report-Path", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report")); // die Vorlagen liegen beim Programm
            }
            if (ttKey.GetValue("Export-Path") == null || ttKey.GetValue("Export-Path").ToString().Equals(""))
            {
                //Voereinstellung des DBExport-Ordner
                ttKey.SetValue("Export-Path", Path.GetTempPath());
            }
            if (ttKey.GetValue("Contact") == null || ttKey.GetValue("Contact").ToString().Equals(""))
            {
                //Voreinstellung des Kontakts
                ttKey.SetValue("Contact", "contact@maker.example");
            }
            if (ttKey.GetValue("UrlInfoAbout") == null || ttKey.GetValue("UrlInfoAbout").ToString().Equals(""))
            {
                //Voreinstellung der Info-Adresse
                ttKey.SetValue("UrlInfoAbout", "http://www.maker.example");
            }
            if (ttKey.GetValue("DisplayName") == null || ttKey.GetValue("DisplayName").ToString().Equals(""))
            {
                //Voreinstellung des Anzeigenamens
                ttKey.SetValue("DisplayName", "TT-Agility");
            }

            // The registry is read back only after the defaults above are written, so each of
            // these three reads finds a value to convert.
            tbConfigDBPath.Text = ttKey.GetValue("DB-Path").ToString();
            tbConfigExportPath.Text = ttKey.GetValue("Export-Path").ToString();
            tbConfigReportPath.Text = ttKey.GetValue("Report-Path").ToString();
            ttKey.Close();
            // These snapshots become the old side of each comparison in the save handler and the
            // source folders for copying.
            DBPath = tbConfigDBPath.Text;
            ReportPath = tbConfigReportPath.Text;
            ExportPath = tbConfigExportPath.Text;
        }

        /// <summary>
        /// Freigabe der Komponenten
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        #region Vordefiniert
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbConfigDBPath = new System.Windows.Forms.TextBox();
            this.btnConfigDBSearch = new System.Windows.Forms.Button();
            this.btnConfigReportSearch = new System.Windows.Forms.Button();
            this.tbConfigReportPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnConfigExportSearch = new System.Windows.Forms.Button();
            this.tbConfigExportPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnConfigPathSave = new System.Windows.Forms.Button();
            this.btnConfigPathCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "SQL-Datenbank:";
            // 
            // tbConfigDBPath
            // 
            this.tbConfigDBPath.Location = new System.Drawing.Point(100, 39);
            this.tbConfigDBPath.Name = "tbConfigDBPath";
            this.tbConfigDBPath.Size = new System.Drawing.Size(303, 20);
            this.tbConfigDBPath.TabIndex = 1;
            // 
            // btnConfigDBSearch
            // 
            this.btnConfigDBSearch.Location = new System.Drawing.Point(417, 37);
            this.btnConfigDBSearch.Name = "btnConfigDBSearch";
            this.btnConfigDBSearch.Size = new System.Drawing.Size(88, 23);
            this.btnConfigDBSearch.TabIndex = 2;
            this.btnConfigDBSearch.Text = "Durchsuchen...";
            this.btnConfigDBSearch.UseVisualStyleBackColor = true;
            this.btnConfigDBSearch.Click += new System.EventHandler(this.btnConfigPathSearch_Click);
            // 
            // btnConfigReportSearch
            // 
            this.btnConfigReportSearch.Location = new System.Drawing.Point(417, 72);
            this.btnConfigReportSearch.Name = "btnConfigReportSearch";
            this.btnConfigReportSearch.Size = new System.Drawing.Size(88, 23);
            this.btnConfigReportSearch.TabIndex = 5;
            this.btnConfigReportSearch.Text = "Durchsuchen...";
            this.btnConfigReportSearch.UseVisualStyleBackColor = true;
            this.btnConfigReportSearch.Click += new System.EventHandler(this.btnConfigPathSearch_Click);
            // 
            // tbConfigReportPath
            // 
            this.tbConfigReportPath.Location = new System.Drawing.Point(100, 74);
            this.tbConfigReportPath.Name = "tbConfigReportPath";
            this.tbConfigReportPath.Size = new System.Drawing.Size(303, 20);
            this.tbConfigReportPath.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Report Vorlagen:";
            // 
            // btnConfigExportSearch
            // 
            this.btnConfigExportSearch.Location = new System.Drawing.Point(417, 108);
            this.btnConfigExportSearch.Name = "btnConfigExportSearch";
            this.btnConfigExportSearch.Size = new System.Drawing.Size(88, 23);
            this.btnConfigExportSearch.TabIndex = 8;
            this.btnConfigExportSearch.Text = "Durchsuchen...";
            this.btnConfigExportSearch.UseVisualStyleBackColor = true;
            this.btnConfigExportSearch.Click += new System.EventHandler(this.btnConfigPathSearch_Click);
            // 
            // tbConfigExportPath
            // 
            this.tbConfigExportPath.Location = new System.Drawing.Point(100, 110);
            this.tbConfigExportPath.Name = "tbConfigExportPath";
            this.tbConfigExportPath.Size = new System.Drawing.Size(303, 20);
            this.tbConfigExportPath.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 111);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Daten-Export:";
            // 
            // btnConfigPathSave
            // 
            this.btnConfigPathSave.Location = new System.Drawing.Point(417, 171);
            this.btnConfigPathSave.Name = "btnConfigPathSave";
            this.btnConfigPathSave.Size = new System.Drawing.Size(88, 23);
            this.btnConfigPathSave.TabIndex = 9;
            this.btnConfigPathSave.Text = "OK";
            this.btnConfigPathSave.UseVisualStyleBackColor = true;
            this.btnConfigPathSave.Click += new System.EventHandler(this.btnConfigPathSave_Click);
            // 
            // btnConfigPathCancel
            // 
            this.btnConfigPathCancel.Location = new System.Drawing.Point(315, 171);
            this.btnConfigPathCancel.Name = "btnConfigPathCancel";
            this.btnConfigPathCancel.Size = new System.Drawing.Size(88, 23);
            this.btnConfigPathCancel.TabIndex = 10;
            this.btnConfigPathCancel.Text = "Abbrechen";
            this.btnConfigPathCancel.UseVisualStyleBackColor = true;
            this.btnConfigPathCancel.Click += new System.EventHandler(this.btnConfigPathSave_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(253, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Legen Sie hier die Datei - Speicherorte fest";
            // 
            // FormPathConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 206);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnConfigPathCancel);
            this.Controls.Add(this.btnConfigPathSave);
            this.Controls.Add(this.btnConfigExportSearch);
            this.Controls.Add(this.tbConfigExportPath);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnConfigReportSearch);
            this.Controls.Add(this.tbConfigReportPath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnConfigDBSearch);
            this.Controls.Add(this.tbConfigDBPath);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FormPathConfig";
            this.Text = "Datei - Pfade";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Suchen des Speicherpfades übernehmen
        /// </summary>
        /// <param name="sender">Objekt zum Laden</param>
        /// <param name="e">Ereignisse beim Laden</param>
        private void btnConfigPathSearch_Click(object sender, EventArgs e)
        {
            // Sender identifies which path the dialog starts from and which text box receives the
            // chosen folder.
            folderBrowserDlg.RootFolder = Environment.SpecialFolder.MyComputer;
            if (sender.Equals(btnConfigDBSearch))
            {
                folderBrowserDlg.Description = "Speicherort der Datenbank";
                folderBrowserDlg.SelectedPath = tbConfigDBPath.Text;
            }
            if (sender.Equals(btnConfigReportSearch))
            {
                folderBrowserDlg.Description = "Speicherort der Report Vorlagen";
                folderBrowserDlg.SelectedPath = tbConfigReportPath.Text;
            }
            if (sender.Equals(btnConfigExportSearch))
            {
                folderBrowserDlg.Description = "Speicherort für Exports";
                folderBrowserDlg.SelectedPath = tbConfigExportPath.Text;
            }
            // If the dialog is cancelled, the text box keeps its previous value.
            if (folderBrowserDlg.ShowDialog()==DialogResult.OK)
            {
                if (sender.Equals(btnConfigDBSearch))
                {
                    tbConfigDBPath.Text = folderBrowserDlg.SelectedPath;
                }
                if (sender.Equals(btnConfigReportSearch))
                {
                    tbConfigReportPath.Text = folderBrowserDlg.SelectedPath;
                }
                if(sender.Equals(btnConfigExportSearch))
                {
                    tbConfigExportPath.Text = folderBrowserDlg.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Änderung der Pfade übernehmen
        /// </summary>
        /// <param name="sender">Objekt zum Laden</param>
        /// <param name="e">Ereignisse beim Laden</param>
        private void btnConfigPathSave_Click(object sender, EventArgs e)
        {
            // The Cancel button is wired to this handler too; for any sender other than OK,
            // nothing is saved and the form just closes.
            if (sender.Equals(btnConfigPathSave))
            {

                try
                {
                    // Only one pending old/new pair is held at a time, and before a later changed
                    // path replaces it, the earlier pair's files are copied. Example: DB and
                    // Export changed, Report unchanged. The Report check is skipped, the Export
                    // check copies the DB old folder to the new one, and the Export pair is kept
                    // for the final copy below.
                    string xsPathOld = "", xsPathNeu = "";
                    if (!tbConfigDBPath.Text.Equals(DBPath))
                    {
                        xsPathOld = DBPath;
                        xsPathNeu = tbConfigDBPath.Text;
                    }
                    if (!tbConfigReportPath.Text.Equals(ReportPath))
                    {
                        if (!xsPathOld.Equals("") && !xsPathNeu.Equals("")) CopyFiles(xsPathOld, xsPathNeu);
                        xsPathOld = ReportPath;
                        xsPathNeu = tbConfigReportPath.Text;
                    }
                    if (!tbConfigExportPath.Text.Equals(ExportPath))
                    {
                        if (!xsPathOld.Equals("") && !xsPathNeu.Equals("")) CopyFiles(xsPathOld, xsPathNeu);
                        xsPathOld = ExportPath;
                        xsPathNeu = tbConfigExportPath.Text;
                    }
                    //Dateien kopieren
                    if (!xsPathOld.Equals("") && !xsPathNeu.Equals(""))
                    {
                        // The copy and the registry and static field updates run only when at
                        // least one path changed; if none changed, the form closes without writing
                        // anything.
                        CopyFiles(xsPathOld, xsPathNeu);
                        //PFade übernehmen
                        RegistryKey ttKey = Registry.Users.OpenSubKey(@".DEFAULT\Software\TT-Agility", true);
                        // A missing key is created before the three paths are written.
                        if (ttKey == null)
                        {
                            ttKey = Registry.Users.CreateSubKey(@".DEFAULT\Software\TT-Agility");
                        }
                        //Pfad zur Datenbank
                        ttKey.SetValue("DB-Path", tbConfigDBPath.Text);
                        //Pfad zum Report-Ordner
                        ttKey.SetValue("Report-Path", tbConfigReportPath.Text);
                        //Pfad zu den Exporten
                        ttKey.SetValue("Export-Path", tbConfigExportPath.Text);
                        ttKey.Close();
                        DBPath = tbConfigDBPath.Text;
                        ReportPath = tbConfigReportPath.Text;
                        ExportPath = tbConfigExportPath.Text;
                    }
                }
                catch (Exception)
                {
                    // Any failure in copying or writing, such as a missing old folder, ends here
                    // and returns without closing, so the user can correct the paths. Files copied
                    // before the failure stay copied, and the static fields keep their old values.
                    MessageBox.Show("Die geänderten Pfade konnten nicht übernommen.");
                    return;
                }
            }
            Close();
        }

        private static void CopyFiles(string xsPathOld, string xsPathNeu)
        {
            // Only files directly in the old folder are copied, not subfolders; the pattern
            // matches every file name.
            foreach (string xsFile in Directory.GetFiles(xsPathOld, "*.*"))
            {
                // This holds the file name including its extension, which is used to build the
                // target path in the new folder.
                string xsextension = Path.GetFileName(xsFile);
                // An existing file of the same name in the new folder is deleted first, since
                // File.Copy without an overwrite flag throws when the target exists.
                if (File.Exists(xsPathNeu + "/" + xsextension))
                {
                    File.Delete(xsPathNeu + "/" + xsextension);
                }
                File.Copy(xsFile, xsPathNeu + "/" + xsextension);
            }
        }

        /// <summary>
        /// This frees the form's components first and then the base resources; the finally block
        /// ensures base disposal still runs if freeing the components throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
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
