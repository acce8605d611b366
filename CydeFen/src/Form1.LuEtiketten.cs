/*
 * Prints result labels for the class, discipline and day chosen on the evaluation tab, or hands
 * off to the combination-label handler when the combination tab is active. The handler loads the
 * tournament, organizer, class, discipline and result rows. It fills the shared PrintDlg with the
 * start numbers and names of dogs that started, then reads a label template file and takes its
 * geometry from a format header or repeat tag. For each selected result it appends the repeat
 * block, fills in $ placeholders and splits the text into pages with markers. The finished text
 * goes into the static printBuf before the print preview opens.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using VerwaltungDbBib;
using AgilityDbBib;

using DBConnect = DBFramework.DBConnect;

namespace CydeFen
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Folder holding the label template files; the file name is joined to it with "/" unless
        /// the path already ends in a backslash.
        /// </summary>
        public static string ReportPath;
        public static string datum;
        /// <summary>
        /// Collects the finished page text, each page closed by a &lt;morepages&gt; or
        /// &lt;lastpage&gt; marker.
        /// </summary>
        public static string report;
        public static string printBuf;
        /// <summary>
        /// First holds the raw template text read from disk, then the label text of the page
        /// currently being filled.
        /// </summary>
        public static string bufReport;

        /// <summary>
        /// dbCon is used for tournament, organizer, handler, dog and label-format records, dbConA
        /// for class, discipline, result and participant data.
        /// </summary>
        public DBConnect dbCon = null;  // für SelraLor-DB
        public DBConnect dbConA = null; // für Agility-DB

        /// <summary>
        /// Created on first use and reused afterwards; its start-number and starter lists are
        /// cleared and refilled on every call.
        /// </summary>
        public PrintDlg prtDlg = null;
        private PrintDocument prtDoc = null;
        private PrintDialog prtDlgOrg = null;

        private TextBox tbPrfLtgName;
        private TextBox tbPrfLtgVorname;
        private TabControl tabCtlAuswertung;
        private ComboBox cbAwElKlasse;
        private ComboBox cbAwElDisziplin;
        private TabPage tabAwKombi;
        private ComboBox cbAwTag;
        private PrintPreviewDialog printPreviewDlg;
        private TextBox tbAwLr1;
        private RadioButton rbAwElJgd;
        private RadioButton rbAwElOhneJgd;

        private void btnPrintLuEtiketten_Click(object sender, EventArgs e)
        {
            // The combination tab has its own label handler, so this method returns right after
            // calling it.
            if (tabCtlAuswertung.SelectedTab.Equals(tabAwKombi))
            {
                btnPrintLuKombiEtiketten_Click(sender, e);
                return;
            }
            Hundefuehrer hf;
            Hund hd;
            string rowBuf = "";
            float offsetBuf = 0;
            Klassen klasseDb;
            Disziplinen dszDb;
            float exRowBufY = 0;
            float offsetBufX = 0;
            float columnPosX = 0;
            TeilnehmerDisplay td;
            string tmpVa = "";
            float lineBuf;
            float lrowBuf;
            DataView dvResult;
            float pageWidthXBuf = 0;
            float rowLengthY = 0;
            ArrayList arrStarter = null;
            string starter = "";
            Verein va;
            int pageHeightYBuf;
            int pagesBuf;
            bool starterEqual;
            string switchAge;
            string ageFilter;

            string klName = cbAwElKlasse.Text;
            string dszName = cbAwElDisziplin.Text;
            // Only the first character of the day text is parsed, e.g. "2 Sa" gives day 2; an
            // empty selection gives day 0.
            int dayBuf = (cbAwTag.Text.Length > 0) ? Convert.ToInt16(cbAwTag.Text.Substring(0, 1)) : 0;
            pagesBuf = 0;
            int va_id;
            // With no tournament found, organizer id 0 is looked up instead.
            Turnier turn = Turnier.getTurnierById(this.dbCon, turnierId);   // Prüfung, ob Veranstalter zugewiesen ist
            if (turn != null) { va_id = turn.getVeranstalterIdAttr().intValue(); }
            else { va_id = 0; }
            va = Verein.getVereinById(this.dbCon, va_id);
            klasseDb = Klassen.getKlasseByName(this.dbConA, klName, 1, turnierId);
            dszDb = Disziplinen.getDisziplinByName(this.dbConA, dszName, 1, turnierId);
            Parcours.getParamSetByIds(this.dbConA, dszDb.getDisziplinNrAttr().intValue(),
                klasseDb.getKlassenNrAttr().intValue(), dayBuf, turnierId);
            // Result rows for this class, discipline, day and tournament, requested in descending
            // start-number order.
            DataTable dts = Results.getResultList(this.dbConA, "startnr desc", klasseDb.getKlassenIdAttr().intValue(), dszDb.getDisziplinIdAttr().intValue(),
                0, dayBuf, turnierId);
            String lr1Buf = tbAwLr1.Text;
            string anm;
            // The tournament remark fills $vatyp; an empty remark or a missing tournament falls
            // back to "Offenes Turnier".
            if (turn != null && !turn.getAnmerkungAttr().toString().Equals("")) { anm = turn.getAnmerkungAttr().toString(); }
            else { anm = "Offenes Turnier"; }
            string vaType = anm;
            if (prtDlg == null) { prtDlg = new PrintDlg(); }
            prtDlg.cbLuStartNr.Items.Clear();
            prtDlg.cbLuStarter.Items.Clear();
            dts.Select("", "startnr DESC");
            arrStarter = new ArrayList();
            // Only rows whose gestartet column is "1" go into the selection lists. A missing
            // participant is listed as "gelöscht", and names use the order "surname firstname".
            foreach (DataRow row1 in dts.Rows)
            {
                int starterId = Convert.ToInt32(row1["teamid"].ToString());
                td = TeilnehmerDisplay.getTeilnehmerByTeamId(this.dbConA, starterId, turnierId);
                if (row1["gestartet"].ToString().Equals("1"))
                {
                    string sName;
                    if (td == null) { sName = "gelöscht"; }
                    else { sName = td.getHfNachnameAttr().toString() + " " + td.getHfVornameAttr().toString(); }
                    arrStarter.Add(sName);
                    prtDlg.cbLuStartNr.Items.Add(row1["startnr"].ToString());
                }
            }
            // Names are sorted alphabetically on their own, so the name list and the start-number
            // list do not line up by position.
            arrStarter.Sort();
            for (int i = 0; i < arrStarter.Count; i++)
            {
                prtDlg.cbLuStarter.Items.Add(arrStarter[i].ToString());
            }
            // Preselects the first label format before the dialog opens.
            prtDlg.cbLuFormat.SelectedIndex = 0;
            prtDlg.gbPrtDlgLu.Visible = true;
            prtDlg.dbCon = this.dbCon;
            if (prtDlg.ShowDialog(this) == DialogResult.OK)
            {
                string pageModeBuf = "";
                int format = prtDlg.cbLuFormat.SelectedIndex;
                // A stored label format with the chosen name supplies the template file and the
                // left/top corrections. Its values are then copied into the label record with id 0
                // and written back through syncMitDB.
                Etiketten etik = Etiketten.getEtikettenByName(dbCon, prtDlg.cbLuFormat.Text);
                if (etik != null)
                {
                    rowBuf = etik.getFileNameAttr().toString();
                    // offsetBuf is the horizontal offset and offsetBufX the vertical one; both
                    // start at 0, so here they equal the stored corrections.
                    offsetBuf = (float)((double)etik.getKorLeftAttr().realValue() + (double)offsetBuf);
                    offsetBufX = etik.getKorTopAttr().realValue();
                    Etiketten etikCust = Etiketten.getEtikettenById(this.dbCon, 0);
                    etikCust.getNameAttr().setValue(prtDlg.cbLuFormat.Text);
                    etikCust.getFileNameAttr().setValue(rowBuf);
                    etikCust.getKorLeftAttr().setValue(etik.getKorLeftAttr().realValue());
                    etikCust.getKorTopAttr().setValue(etik.getKorTopAttr().realValue());
                    etikCust.syncMitDB(dbCon);
                }
                else
                {
                    // Without a stored format, the template is chosen by list position: indexes 0
                    // to 3 map to fixed files, and any higher index maps to the last one.
                    if (format == 0)
                    {
                        rowBuf = "lu_15_cap.rpc";
                    }
                    else if (format == 1)
                    {
                        rowBuf = "lu_15.rpc";
                    }
                    else if (format == 2)
                    {
                        rowBuf = "lu_17.rpc";
                    }
                    else if (format == 3)
                    {
                        rowBuf = "lu_20.rpc";
                    }
                    else
                    {
                        rowBuf = "lu_20_Herma5069.rpc";
                    }
                }
                string tmp;
                // For example, a ReportPath of "C:\Reports" becomes "C:\Reports/lu_15.rpc", while
                // "C:\Reports\" is joined directly.
                if (ReportPath.EndsWith("\\")) { tmp = rowBuf; }
                else { tmp = "/" + rowBuf; }
                string strReportBuf = ReportPath + tmp;
                if (File.Exists(strReportBuf))
                {
                    FileStream fr = new FileStream(strReportBuf, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    StreamReader sr = new StreamReader(fr);
                    bufReport = "";
                    // The lines are concatenated without line separators, so the template becomes
                    // one string.
                    if (sr.Peek() != -1)
                    {
                        do
                        {
                            bufReport += sr.ReadLine();
                        }
                        while (sr.Peek() != -1);
                    }
                    sr.Close();
                    fr.Close();
                    pageModeBuf = "portrait";
                    // When the template starts with a <format ...> tag, tmpVa keeps just that tag,
                    // and the later steps read the label geometry from it.
                    if (bufReport.IndexOf("<format") > -1) { tmpVa = Regex.Replace(bufReport, "(?s)^(<format[^>]+>).*$", "$1"); }
                    else { tmpVa = ""; }
                    if (!tmpVa.Equals(""))
                    {
                        // w and h are the label width and height. A decimal comma is turned into a
                        // dot before parsing with the invariant culture, so "w=70,5 " gives 70.5.
                        // Each value must be followed by whitespace inside the tag.
                        lrowBuf = Convert.ToSingle(Regex.Replace(tmpVa, @".*?<format.*?w=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        lineBuf = Convert.ToSingle(Regex.Replace(tmpVa, @".*?<format.*?h=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        // s and z are read as integers. Later lines test them against 1 to decide
                        // whether labels advance across and down.
                        int scaleBuf = Convert.ToInt32(Regex.Replace(bufReport, @"(?s).*?<format.*?s=(\d+)\s.*?>.*$", "$1"));
                        pageHeightYBuf = Convert.ToInt32(Regex.Replace(bufReport, @"(?s).*?<format.*?z=(\d+)\s.*?>.*$", "$1"));
                        // The format's l and t margins are added to the corrections taken from the
                        // label record.
                        offsetBuf = (float)((double)Convert.ToSingle(Regex.Replace(tmpVa, @".*?<format.*?l=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) + (double)offsetBuf);
                        offsetBufX = (float)((double)Convert.ToSingle(Regex.Replace(tmpVa, @".*?<format.*?t=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) + (double)offsetBufX);
                        // With s=1, z=8, w=70 and h=36, the column step is 0 and the row step is
                        // 36, so labels stack vertically.
                        if (scaleBuf > 1) { pageWidthXBuf = lrowBuf; } else { pageWidthXBuf = 0; }
                        if (pageHeightYBuf > 1) { rowLengthY = lineBuf; } else { rowLengthY = 0; }
                        // The o attribute gives the page orientation; anything other than
                        // "portrait" later switches the page to landscape.
                        pageModeBuf = Regex.Replace(tmpVa, @".*?<format.*?o=([a-zA-Z]+).*$", "$1");
                        bufReport = Regex.Replace(bufReport, @"(?s)^<format[^>]+>(.*$)", "$1");
                    }
                    // repeat holds the body of the <repeat> block, which is copied once for each
                    // label.
                    string repeat = Regex.Replace(bufReport, "(?s).*?<repeat.*?>(.*?)</repeat>.*$", "$1");
                    if (!repeat.Equals(""))
                    {
                        // Without a format header, the step sizes come from the repeat tag's x and
                        // y, and its mx and my are added to the offsets.
                        if (tmpVa.Equals(""))
                        {
                            pageWidthXBuf = Convert.ToSingle(Regex.Replace(bufReport, @"(?s).*?<repeat.*?x=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            rowLengthY = Convert.ToSingle(Regex.Replace(bufReport, @"(?s).*?<repeat.*?y=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            Convert.ToInt32(Regex.Replace(bufReport, @"(?s).*?<repeat.*?r=(\d+)\s.*?>.*$", "$1"));
                            offsetBuf = (float)((double)Convert.ToSingle(Regex.Replace(bufReport, @"(?s).*?<repeat.*?mx=(.*?)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) + (double)offsetBuf);
                            offsetBufX = (float)((double)Convert.ToSingle(Regex.Replace(bufReport, @"(?s).*?<repeat.*?my=(.*?)>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) + (double)offsetBufX);
                        }
                        bufReport = Regex.Replace(bufReport, @"(?s)(.*?)<repeat.*$", "$1");
                    }
                    if (pageModeBuf.Equals("portrait")) { prtDoc.DefaultPageSettings.Landscape = false; }
                    else { prtDoc.DefaultPageSettings.Landscape = true; }
                    // The system print dialog offers a page range from 1 to 10.
                    prtDoc.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;
                    prtDoc.PrinterSettings.MinimumPage = 1;
                    prtDoc.PrinterSettings.MaximumPage = 10;
                    prtDlgOrg.Document = prtDoc;
                    if (prtDlgOrg.ShowDialog() == DialogResult.OK)
                    {
                        // Skips label rows on the first page by start position, e.g. position
                        // index 2 with a row height of 36 starts at 72.
                        exRowBufY = Convert.ToSingle((float)prtDlg.cbLuStartPos.SelectedIndex * (double)rowLengthY);
                        // Offsets in millimetres are turned into hundredths of an inch by dividing
                        // by 0.254, then the printer's hard margin is subtracted. Example: 10 mm
                        // gives round(39.37) = 39, and a hard margin of 17 leaves 22. Negative
                        // results are set to 0 before printing.
                        int marginX = (int)(System.Math.Round(offsetBuf / 0.254d) - prtDoc.DefaultPageSettings.HardMarginX);
                        int marginY = (int)(System.Math.Round(offsetBufX / 0.254d) - prtDoc.DefaultPageSettings.HardMarginY);
                        if (!prtDlg.cbLuStarter.Text.Equals("")) { starter = prtDlg.cbLuStarter.Text; }
                        String[] startnr = null;
                        // The start-number field takes ";"-separated entries, each a single number
                        // or a range such as "7-9".
                        if (!prtDlg.cbLuStartNr.Text.Equals("")) { startnr = Regex.Split(prtDlg.cbLuStartNr.Text, ";"); }
                        dts.Select("", "startnr");
                        dvResult = new DataView(dts);
                        DateTime currentTime = DateTime.Now;
                        int resultYear = currentTime.Year;
                        // Birthdays are compared as numbers against (current year − 18) followed
                        // by "0101". "Without youth" keeps those born before that cutoff, "youth"
                        // keeps those born after it, and otherwise no age filter is added.
                        int maxJgdYear = resultYear - 18;
                        // The view keeps only rows that started and have an empty disq value.
                        ageFilter = "gestartet=1 and disq=''";
                        if (rbAwElOhneJgd.Checked)
                        {
                            switchAge = " AND geburtstag < " + maxJgdYear + "0101";
                        }
                        else if (rbAwElJgd.Checked)
                        {
                            switchAge = " AND geburtstag > " + maxJgdYear + "0101";
                        }
                        else { switchAge = ""; }
                        ageFilter += switchAge;
                        dvResult.RowFilter = ageFilter;
                        bufReport = "";
                        report = "";
                        dvResult.Sort = "startnr";
                        foreach (DataRowView row1 in dvResult)
                        {
                            int starterId = Convert.ToInt32(row1["teamid"].ToString());
                            td = TeilnehmerDisplay.getTeilnehmerByTeamId(this.dbConA, starterId, turnierId);
                            // Without a participant record, handler and dog stay null and their
                            // texts become "gelöscht".
                            int fhtid = td != null ? td.getHfIdAttr().intValue() : 0;
                            int hdid = td != null ? td.getHundeIdAttr().intValue() : 0;
                            hf = td != null ? Hundefuehrer.getHundefuehrerById(this.dbCon, fhtid) : null;
                            hd = td != null ? Hund.getHundById(this.dbCon, hdid) : null;
                            string strFuehrer;
                            if (hf == null) { strFuehrer = "gelöscht"; }
                            else { strFuehrer = hf.getVornameAttr().toString() + " " + hf.getNachnameAttr().toString(); }
                            string strVehicle;
                            if (hd == null) { strVehicle = "gelöscht"; }
                            else { strVehicle = hd.getNameAttr().toString(); }
                            string starterName;
                            if (hf == null) { starterName = "gelöscht"; }
                            else { starterName = hf.getNachnameAttr().toString() + " " + hf.getVornameAttr().toString(); }
                            // The participant's start number is preferred, and the result row's
                            // number is used when there is no participant.
                            string startNrText = td != null ? td.getStartNrAttr().toString() : row1["startnr"].ToString();
                            bool bFlag;
                            // The name is built as "surname firstname", the same order as the
                            // starter list, so a chosen name can match.
                            if (!starter.Equals("") && starter.Equals(starterName)) { bFlag = true; }
                            else { bFlag = false; }
                            starterEqual = bFlag;
                            // Sets starterEqual when this start number matches any entry or falls
                            // inside any range. For "3;7-9", start number 8 matches. A dash at
                            // position 0 is not read as a range.
                            if (startnr != null && startnr.Length > 0)
                            {
                                foreach (string line_buf in startnr)
                                {
                                    if (!line_buf.Equals(""))
                                    {
                                        string line_buffer = line_buf.Trim();
                                        if (line_buffer.IndexOf("-") > 0)
                                        {
                                            // Both range ends must parse as Int16; non-numeric
                                            // text or values over 32767 throw.
                                            short saveStartNr = Convert.ToInt16(Regex.Replace(line_buffer, "(\\d+)-.*$", "$1"));
                                            short lastStartNr = Convert.ToInt16(Regex.Replace(line_buffer, ".*?-(\\d+)", "$1"));
                                            for (int i = saveStartNr; i <= lastStartNr; i++)
                                            {
                                                bool bFlag2;
                                                if (!startNrText.Equals(i.ToString())) { bFlag2 = starterEqual; }
                                                else { bFlag2 = true; }
                                                starterEqual = bFlag2;
                                            }
                                        }
                                        else
                                        {
                                            bool bFlag3;
                                            if (!startNrText.Equals(line_buffer)) { bFlag3 = starterEqual; }
                                            else { bFlag3 = true; }
                                            starterEqual = bFlag3;
                                        }
                                    }
                                }
                            }
                            // When neither a starter nor start numbers were chosen, every filtered
                            // row is printed; otherwise only matching rows are.
                            if (starter.Equals("") && (startnr == null || startnr.Length == 0) || starterEqual)
                            {
                                // Each non-empty line of the repeat block is placed at the current
                                // column and row offset by setPositionsInReport and appended to
                                // the page text.
                                foreach (string textLine in Regex.Split(repeat, "\\r\\n"))
                                {
                                    if (!textLine.Equals(""))
                                    {
                                        bufReport += setPositionsInReport(textLine, columnPosX, exRowBufY);
                                    }
                                }
                                bool disq;
                                // Any disq value other than "0" or empty marks the run as
                                // disqualified. Its time and fault fields are then left blank.
                                if (!row1["disq"].ToString().Equals("0") && !row1["disq"].ToString().Equals("")) { disq = true; }
                                else { disq = false; }
                                // The total is floored for the rank rule below, e.g. 25.99 becomes
                                // 25.
                                int gesamtInt = (int)System.Math.Floor((double)Convert.ToSingle(row1["gesamt"].ToString()));
                                // Placeholders are replaced in the whole page text. Earlier labels
                                // are already filled, so only the new label's placeholders still
                                // match.
                                bufReport = Regex.Replace(bufReport, "(?s)\\$hfname", strFuehrer);
                                bufReport = Regex.Replace(bufReport, "(?s)\\$hdname", strVehicle);
                                if (hd != null) { tmpVa = hd.getRasseAttr().toString(); }
                                else { tmpVa = ""; }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$rasse", tmpVa);
                                if (hf != null) { tmpVa = hf.getVerbandAttr().toString(); }
                                else { tmpVa = ""; }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$verband", tmpVa);
                                // Drops the leading day number and its whitespace from the day
                                // text, e.g. "2 Samstag" becomes "Samstag".
                                bufReport = Regex.Replace(bufReport, "(?s)\\$datum", Regex.Replace(cbAwTag.Text, @"\d+\s+(.*?)", "$1"));
                                bufReport = Regex.Replace(bufReport, "(?s)\\$vatyp", vaType);
                                bufReport = Regex.Replace(bufReport, "(?s)\\$klasse", klasseDb.getBezeichnungAttr().toString());
                                bufReport = Regex.Replace(bufReport, "(?s)\\$dszkuerzel", dszDb.getKuerzelAttr().toString());
                                // $ofall is the number of rows in the filtered view, not the
                                // number of labels printed.
                                bufReport = Regex.Replace(bufReport, "(?s)\\$ofall", dvResult.Count.ToString());
                                bufReport = Regex.Replace(bufReport, "(?s)\\$note",
                                    Regex.Replace(row1["note"].ToString(), "\\d+\\s+", ""));
                                if (disq) { tmpVa = ""; }
                                else { tmpVa = String.Format("{0:f2}", Convert.ToSingle(row1["gesamt"].ToString())); }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$gesamt", tmpVa);
                                // A rank is shown only for a run that is not disqualified and
                                // whose floored total is below 26; otherwise "---" is shown.
                                if (!disq && gesamtInt < 26) { tmpVa = row1["rang"].ToString(); }
                                else { tmpVa = "---"; }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$rang", tmpVa);
                                if (disq) { tmpVa = ""; }
                                else { tmpVa = String.Format("{0:f2}", Convert.ToSingle(row1["laufzeit"].ToString())); }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$laufzeit", tmpVa);
                                if (disq) { tmpVa = ""; }
                                else { tmpVa = row1["fehler"].ToString(); }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$pf", tmpVa);
                                if (disq) { tmpVa = ""; }
                                else { tmpVa = row1["verweigerung"].ToString(); }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$vw", tmpVa);
                                if (disq) { tmpVa = ""; }
                                else { tmpVa = String.Format("{0:f2}", Convert.ToSingle(row1["zeitfehler"].ToString())); }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$zeitfehler", tmpVa);
                                if (disq) { tmpVa = ""; }
                                else { tmpVa = String.Format("{0:f2}", Convert.ToSingle(row1["msec"].ToString())); }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$msec", tmpVa);
                                if (va != null) { tmpVa = va.getVereinAttr().toString(); }
                                else { tmpVa = ""; }
                                bufReport = Regex.Replace(bufReport, "(?s)\\$veranstalter", tmpVa);
                                bufReport = Regex.Replace(bufReport, "(?s)\\$lr", lr1Buf);
                                bufReport = Regex.Replace(bufReport, "(?s)\\$prfltg", tbPrfLtgVorname.Text + " " + tbPrfLtgName.Text);
                                bufReport = Regex.Replace(bufReport, "(?s)\\$startnr", row1["startnr"].ToString());
                                // Moves to the next label slot; a step of 0 leaves that axis
                                // unchanged.
                                columnPosX += pageWidthXBuf;
                                exRowBufY += rowLengthY;
                                float pageHeightLimitBuf;
                                // The usable height is 200 mm in landscape and 270 mm in portrait,
                                // minus the top offset. When the row position reaches it, the page
                                // text is closed with <morepages> and the row position is reset to
                                // 0.
                                if (prtDoc.DefaultPageSettings.Landscape) { pageHeightLimitBuf = 200 - offsetBufX; }
                                else { pageHeightLimitBuf = 270 - offsetBufX; }
                                if (exRowBufY >= pageHeightLimitBuf)
                                {
                                    exRowBufY = 0;
                                    report += bufReport + "<morepages>";
                                    bufReport = "";
                                    pagesBuf += 1;
                                }
                            }
                        }
                        // Output is produced only if the next row position lies strictly between 0
                        // and 287 and some label text was collected. With a row height of 0 and no
                        // rows advanced, rowMax is 0 and no preview opens.
                        double rowMax = (double)exRowBufY + (double)rowLengthY;
                        if (rowMax > 0.0 && rowMax < 287.0 && !(report + bufReport).Equals(""))
                        {
                            // The last page is closed with <lastpage>, and the complete text is
                            // copied to printBuf before the preview opens.
                            report += bufReport + "<lastpage>";
                            printBuf = report;
                            // The job is named "LU_", then the discipline, "_" and the class.
                            prtDoc.DocumentName = "LU_" + dszName + "_" + klName;
                            if (marginX < 0) { prtDoc.DefaultPageSettings.Margins.Left = 0; }
                            else { prtDoc.DefaultPageSettings.Margins.Left = marginX; }
                            if (marginY < 0) { prtDoc.DefaultPageSettings.Margins.Top = 0; }
                            else { prtDoc.DefaultPageSettings.Margins.Top = marginY; }
                            printPreviewDlg.Document = prtDoc;
                            printPreviewDlg.ShowDialog();
                        }
                    }
                }
            }
        }
    }
}
