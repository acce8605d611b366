// Stand-in for System.Data.OleDb.OleDbCommand (Jet 4.0, "Excel 8.0"), see OleDbConnection.cs.
// CREATE TABLE name (col type, ...) adds a sheet with the column names in its first row;
// INSERT INTO name (cols) Values(...) adds a row below. char/text columns get text cells, other types numbers.
// The .xls file is written after each statement, as Jet does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;

namespace JetOleDb
{
    /// <summary>
    /// ExecuteNonQuery needs an open Excel connection and edits that connection's in-memory NPOI
    /// workbook. CreateTable records each char/text column as "table.column" in the connection's
    /// textColumns set, and Insert reads that set to choose between string and number cells. The
    /// set belongs only to that connection object, so after an existing file is reopened every
    /// numeric-looking value, quoted or not, becomes a number cell. INSERT column names match the
    /// header row case-insensitively, and a NULL value leaves the cell empty.
    /// </summary>
    public class OleDbCommand : IDisposable
    {
        private readonly OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            this.connection = connection;
        }

        public string CommandText { get; set; }

        public int ExecuteNonQuery()
        {
            connection.CheckOpen();
            if (!connection.IsExcel)
                throw new InvalidOperationException("Der Vorgang muss eine aktualisierbare Abfrage verwenden.");
            Match create = Regex.Match(CommandText, @"^\s*CREATE\s+TABLE\s+(\[[^\]]+\]|\S+)\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match insert = Regex.Match(CommandText, @"^\s*INSERT\s+INTO\s+(\[[^\]]+\]|\S+)\s*\((.*?)\)\s*VALUES\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            int rows;
            if (create.Success)
                rows = CreateTable(Name(create.Groups[1].Value), SplitList(create.Groups[2].Value));
            else if (insert.Success)
                rows = Insert(Name(insert.Groups[1].Value), SplitList(insert.Groups[2].Value), SplitList(insert.Groups[3].Value));
            else
                throw new InvalidOperationException("Ungültige SQL-Anweisung: " + CommandText);
            connection.SaveWorkbook();
            return rows;
        }

        public void Dispose()
        {
        }

        private int CreateTable(string table, List<string> columns)
        {
            if (connection.workbook.GetSheet(table) != null)
                throw new InvalidOperationException("Tabelle '" + table + "' ist bereits vorhanden.");
            ISheet sheet = connection.workbook.CreateSheet(table);
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < columns.Count; i++)
            {
                Match col = Regex.Match(columns[i], @"^(\[[^\]]+\]|\S+)\s+(\w+)");
                if (!col.Success)
                    throw new InvalidOperationException("Syntaxfehler in der Feld-Definition: " + columns[i]);
                header.CreateCell(i).SetCellValue(Name(col.Groups[1].Value));
                if (IsText(col.Groups[2].Value))
                    connection.textColumns.Add(table + "." + Name(col.Groups[1].Value));
            }
            return 0;
        }

        private int Insert(string table, List<string> columns, List<string> values)
        {
            ISheet sheet = connection.workbook.GetSheet(table);
            if (sheet == null)
                throw new InvalidOperationException("Das Microsoft Jet-Datenbankmodul konnte das Objekt '" + table + "' nicht finden.");
            if (columns.Count != values.Count)
                throw new InvalidOperationException("Anzahl der Abfragewerte und Zielfelder stimmt nicht überein.");
            IRow header = sheet.GetRow(0);
            IRow row = sheet.CreateRow(sheet.LastRowNum + 1);
            for (int i = 0; i < columns.Count; i++)
            {
                string name = Name(columns[i]);
                int index = -1;
                for (int c = 0; c < header.LastCellNum; c++)
                    if (header.GetCell(c).StringCellValue.Equals(name, StringComparison.OrdinalIgnoreCase)) index = c;
                if (index < 0)
                    throw new InvalidOperationException("Unbekannter Feldname: '" + name + "'.");
                string value = values[i];
                if (value.Equals(""))
                    throw new InvalidOperationException("Syntaxfehler in der INSERT INTO-Anweisung.");
                if (value.Equals("NULL", StringComparison.OrdinalIgnoreCase))
                    continue;
                bool text = connection.textColumns.Contains(table + "." + header.GetCell(index).StringCellValue);
                if (value.StartsWith("'") && value.EndsWith("'") && value.Length > 1)
                    value = value.Substring(1, value.Length - 2).Replace("''", "'");
                else if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double _))
                    throw new InvalidOperationException("Syntaxfehler in der INSERT INTO-Anweisung.");
                if (text || !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                    row.CreateCell(index).SetCellValue(value);
                else
                    row.CreateCell(index).SetCellValue(number);
            }
            return 1;
        }

        private static bool IsText(string type)
        {
            string t = type.ToLowerInvariant();
            return t == "char" || t == "varchar" || t == "text" || t == "memo" || t == "string";
        }

        private static string Name(string name)
        {
            return name.Trim().TrimStart('[').TrimEnd(']');
        }

        // Trennt an Kommas außerhalb von '...', [...] und (...)
        private static List<string> SplitList(string text)
        {
            List<string> parts = new List<string>();
            StringBuilder part = new StringBuilder();
            bool inString = false;
            int depth = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (inString)
                {
                    if (ch == '\'' && i + 1 < text.Length && text[i + 1] == '\'') { part.Append("''"); i++; continue; }
                    if (ch == '\'') inString = false;
                }
                else if (ch == '\'') inString = true;
                else if (ch == '[' || ch == '(') depth++;
                else if (ch == ']' || ch == ')') depth--;
                else if (ch == ',' && depth == 0)
                {
                    parts.Add(part.ToString().Trim());
                    part.Clear();
                    continue;
                }
                part.Append(ch);
            }
            parts.Add(part.ToString().Trim());
            return parts;
        }
    }
}
