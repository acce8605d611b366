// Stand-in for System.Data.OleDb.OleDbDataAdapter (Jet 4.0 text driver), see OleDbConnection.cs.
// "Select * From <file>" reads <Data Source>/<file> as Jet does: the first line holds the column names (HDR=Yes,
// empty names become F1, F2, ...), the delimiter from the registry, '"' as text qualifier, the character set of the
// connection; every cell is a string, an empty cell is NULL, a short line is filled with NULL, a long one cut.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace JetOleDb
{
    /// <summary>
    /// Fill parses the whole file into string fields with ReadRecords before it touches the table.
    /// It then adds one DataRow per record after the header. The result counts only data rows, so a
    /// header-only file gives 0. Excel connections and any other SELECT form throw.
    /// </summary>
    public class OleDbDataAdapter : IDisposable
    {
        private readonly string selectCommandText;
        private readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            this.selectCommandText = selectCommandText;
            connection = selectConnection;
        }

        public int Fill(DataTable dataTable)
        {
            connection.CheckOpen();
            Match m = Regex.Match(selectCommandText, @"^\s*select\s+\*\s+from\s+\[?([^\]]+?)\]?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success || connection.IsExcel)
                throw new InvalidOperationException("Syntaxfehler in der FROM-Klausel: " + selectCommandText);
            string file = Path.Combine(connection.dataSource, m.Groups[1].Value);
            if (!File.Exists(file))
                throw new InvalidOperationException("Das Microsoft Jet-Datenbankmodul konnte das Objekt '" + m.Groups[1].Value + "' nicht finden.");

            List<List<string>> records;
            using (StreamReader reader = new StreamReader(file, connection.TextEncoding(), true))
                records = ReadRecords(reader, OleDbConnection.TextDelimiter());
            if (records.Count == 0)
                return 0;

            int width = records[0].Count;
            int first = 0;
            // If the table already has columns, a header line is still skipped while HDR is on.
            // Each row is then cut or padded to the existing column count instead of the first
            // line's width.
            if (dataTable.Columns.Count == 0)
            {
                for (int i = 0; i < width; i++)
                {
                    string name = connection.HasHeader ? records[0][i] : "";
                    if (name.Equals("") || dataTable.Columns.Contains(name))
                        name = "F" + (i + 1);
                    dataTable.Columns.Add(name, typeof(string));
                }
            }
            if (connection.HasHeader)
                first = 1;
            for (int r = first; r < records.Count; r++)
            {
                object[] values = new object[dataTable.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = (i < records[r].Count && !records[r][i].Equals("")) ? (object)records[r][i] : DBNull.Value;
                dataTable.Rows.Add(values);
            }
            return records.Count - first;
        }

        public void Dispose()
        {
        }

        // Zerlegt den Text in Zeilen und Felder; in "..." stehen Trenner und Zeilenumbrüche, "" ist ein "
        private static List<List<string>> ReadRecords(TextReader reader, char delimiter)
        {
            List<List<string>> records = new List<List<string>>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false, wasQuoted = false;
            int c;
            while ((c = reader.Read()) != -1)
            {
                char ch = (char)c;
                if (quoted)
                {
                    if (ch != '"') field.Append(ch);
                    else if (reader.Peek() == '"') field.Append((char)reader.Read());
                    else quoted = false;
                }
                else if (ch == '"' && field.Length == 0 && !wasQuoted)
                {
                    quoted = wasQuoted = true;
                }
                else if (ch == delimiter)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    wasQuoted = false;
                }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && reader.Peek() == '\n') reader.Read();
                    fields.Add(field.ToString());
                    records.Add(fields);
                    fields = new List<string>();
                    field.Clear();
                    wasQuoted = false;
                }
                else
                {
                    field.Append(ch);
                }
            }
            if (field.Length > 0 || fields.Count > 0 || wasQuoted)
            {
                fields.Add(field.ToString());
                records.Add(fields);
            }
            return records;
        }
    }
}
