// Stand-in for System.Data.OleDb.OleDbConnection with the Microsoft Jet 4.0 provider, which does not exist
// on Linux/Mono. Only what ImportCaniva and ImportBSys call. Two kinds of data source, as Jet has them:
//  - "Extended Properties=text;...": Data Source is a folder, each file in it is a table (read by OleDbDataAdapter).
//    The delimiter comes from the registry value HKLM\SOFTWARE\Microsoft\Jet\4.0\Engines\Text\Format, as with Jet.
//  - "Extended Properties=Excel 8.0": Data Source is an .xls file, each sheet a table (CREATE TABLE / INSERT
//    through OleDbCommand), written with NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;

namespace JetOleDb
{
    public class OleDbConnection : IDisposable
    {
        private Dictionary<string, string> parameter;
        private Dictionary<string, string> extended;

        internal string dataSource;
        internal HSSFWorkbook workbook;   // nur bei Excel 8.0
        internal HashSet<string> textColumns = new HashSet<string>();   // Tabelle.Spalte mit Typ char/text
        private bool open;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        internal bool IsExcel => extended.ContainsKey("excel 8.0");

        internal bool HasHeader => !extended.TryGetValue("hdr", out string hdr) || !hdr.Equals("no", StringComparison.OrdinalIgnoreCase);

        public void Open()
        {
            parameter = Split(ConnectionString);
            if (!parameter.TryGetValue("provider", out string provider) || !provider.StartsWith("Microsoft.Jet.OLEDB", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Der Provider '" + provider + "' ist nicht auf dem lokalen Computer registriert.");
            parameter.TryGetValue("extended properties", out string ext);
            extended = Split(ext ?? "");
            parameter.TryGetValue("data source", out dataSource);
            dataSource = (dataSource ?? "").Trim();
            if (IsExcel)
            {
                if (File.Exists(dataSource))
                {
                    using (FileStream fs = new FileStream(dataSource, FileMode.Open, FileAccess.Read))
                        workbook = new HSSFWorkbook(fs);
                }
                else
                {
                    workbook = new HSSFWorkbook();
                }
            }
            else if (!Directory.Exists(dataSource))
            {
                throw new InvalidOperationException("'" + dataSource + "' ist kein zulässiger Pfad.");
            }
            open = true;
        }

        public void Close()
        {
            open = false;
            workbook = null;
        }

        public void Dispose()
        {
            Close();
        }

        internal void CheckOpen()
        {
            if (!open)
                throw new InvalidOperationException("Die Verbindung ist nicht geöffnet.");
        }

        // Jet schreibt jede Änderung sofort in die Datei
        internal void SaveWorkbook()
        {
            using (FileStream fs = new FileStream(dataSource, FileMode.Create, FileAccess.Write))
                workbook.Write(fs);
        }

        // Format des Jet-Texttreibers: CSVDelimited, TabDelimited oder Delimited(x)
        internal static char TextDelimiter()
        {
            string format = null;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Jet\4.0\Engines\Text"))
                if (key != null) format = key.GetValue("Format") as string;
            if (format == null || format.Equals("CSVDelimited", StringComparison.OrdinalIgnoreCase)) return ',';
            if (format.Equals("TabDelimited", StringComparison.OrdinalIgnoreCase)) return '\t';
            if (format.StartsWith("Delimited(", StringComparison.OrdinalIgnoreCase) && format.EndsWith(")") && format.Length == 12)
                return format[10];
            throw new InvalidOperationException("Das Textformat '" + format + "' wird nicht unterstützt.");
        }

        internal Encoding TextEncoding()
        {
            if (!extended.TryGetValue("characterset", out string cs) || cs.Equals("ANSI", StringComparison.OrdinalIgnoreCase))
                return Encoding.Default;
            if (cs.Equals("Unicode", StringComparison.OrdinalIgnoreCase))
                return Encoding.Unicode;
            return Encoding.GetEncoding(Convert.ToInt32(cs));
        }

        // key=value;key='value; mit Semikolon';... ; ein Teil ohne '=' (z.B. "text", "Excel 8.0") ist ein Schalter
        private static Dictionary<string, string> Split(string text)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            StringBuilder part = new StringBuilder();
            char quote = '\0';
            foreach (char c in text + ";")
            {
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0'; else part.Append(c);
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == ';')
                {
                    string p = part.ToString();
                    part.Clear();
                    int eq = p.IndexOf('=');
                    if (eq < 0)
                    {
                        if (p.Trim().Length > 0) result[p.Trim().ToLowerInvariant()] = "";
                    }
                    else
                    {
                        result[p.Substring(0, eq).Trim().ToLowerInvariant()] = p.Substring(eq + 1);
                    }
                }
                else
                {
                    part.Append(c);
                }
            }
            return result;
        }
    }
}
