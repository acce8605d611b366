/*
 * Fills a text report template with tournament and result-grid data and shows it in a print
 * preview; a second handler resizes two grid columns. The print handler picks statistik_blv.rpc or
 * statistik_dvg.rpc from the name of the tournament's regional association and reads the file into
 * one string. It splits off the head, footer, format tag and repeat block, then fills the head
 * placeholders from the statistics text boxes and the tournament's disciplines. For each grid row
 * it appends one shifted copy of the repeat block, and starter counts from the "ges" column fill
 * the fee totals. The finished text is stored in printBuf and shown through prtDoc in the preview
 * dialog.
 */
using DBFramework;
using AgilityDbBib;
using VerwaltungDbBib;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Cursors = System.Windows.Forms.Cursors;
using LinkLabel = System.Windows.Forms.LinkLabel;
using MessageBox = System.Windows.Forms.MessageBox;
using NumericUpDown = System.Windows.Forms.NumericUpDown;
using Panel = System.Windows.Forms.Panel;
using TextBox = System.Windows.Forms.TextBox;
using ToolTip = System.Windows.Forms.ToolTip;

namespace CydeFen
{
public partial class Form1 : Form
{
        /// <summary>
        /// Parallel to dgvAwHeaderTitles: entry i is the width of grid column i, whose header title
        /// is entry i of the other array.
        /// </summary>
        public         int[]   dgvAwColWidth;
        public         string[]dgvAwHeaderTitles;
        private LinkLabel          linkLabel1;
        private TextBox            tbStatLr3Name;
        private TextBox            tbStatLr2Name;
        private TextBox            tbStatLr1Name;
        private TextBox            tbStatPrfLtgName;
        private TextBox            tbStatVereinName;
        private TextBox            tbStatKgName;
        private TextBox            tbStatLvName;
        private TextBox            tbStatTs;
        private TextBox            tbStatVaDatum;
        private DataGridView       dgvAwResults;
        private DataGridViewTextBoxColumn V;
        private DataGridViewTextBoxColumn SG;
        private DataGridViewTextBoxColumn G;
        private DataGridViewTextBoxColumn OB;
        private DataGridViewTextBoxColumn Dis;

        /// <summary>
        /// Splits the width not used by fixed columns between the handler column (55%) and the dog
        /// column (45%), leaving room for a scrollbar when one is expected.
        /// </summary>
        private void dgvAwResults_Resize(object sender, EventArgs e)
        {
      if (dgvAwResults.RowCount > 0)
      {
         // Assumes the grid is bound to a DataView; any other data source makes this cast throw.
         DataView dv = (DataView)dgvAwResults.DataSource;
         if (dv.Count>0)
         {
            float    controlWidth = dgvAwResults.Width-5;
            float    gutterwidth = 0; // Scrollbar
            // Estimates whether a vertical scrollbar appears: e.g. 20 rows of 22 px = 440 > 400 −
            // 23 header = 377, so 15 px are reserved.
            if ((dgvAwResults.Rows[0].Height * dv.Count) > (dgvAwResults.Height - dgvAwResults.ColumnHeadersHeight))
            {
               gutterwidth = 15;
            }
            else
            {
               gutterwidth = 0;
            }


            // Takes the stored width of every column except "Hundeführer…" and "Hund" off the
            // total; Array.IndexOf finds the first match, so duplicate titles would all use the
            // first index.
            foreach (string sh in dgvAwHeaderTitles)
            {
               if (!sh.StartsWith("Hundeführer") && !sh.Equals("Hund"))
               {
                  controlWidth -= dgvAwColWidth[Array.IndexOf(dgvAwHeaderTitles,sh)];
               }
            }
            controlWidth =controlWidth- gutterwidth;

            // One percent of the width left over, e.g. 500 px → 5 → 275 and 225; the int casts
            // truncate, so the two columns can be a pixel short of the rest.
            double colWidth = controlWidth / 100d;
            int     dgvColVorname=(int)(colWidth * 55);
            int     dgvColHund=(int)(colWidth * 45);
            foreach (string sh in dgvAwHeaderTitles)
            {
               if (sh.StartsWith("Hundeführer"))
               {
                  // The array and the grid column are set together so both keep the same width.
                  dgvAwColWidth[Array.IndexOf(dgvAwHeaderTitles,sh)] = dgvColVorname;
                  dgvAwResults.Columns[Array.IndexOf(dgvAwHeaderTitles,sh)].Width = dgvColVorname;
               }
               if (sh.Equals("Hund"))
               {
                  dgvAwColWidth[Array.IndexOf(dgvAwHeaderTitles,sh)] = dgvColHund;
                  dgvAwResults.Columns[Array.IndexOf(dgvAwHeaderTitles,sh)].Width = dgvColHund;
               }
            }
         }
      }
        }

      /// <summary>
      /// Passes null as the event arguments, so teambuilder_KeyUp fails for this caller if it reads
      /// e.
      /// </summary>
      private void rbHfMale_Click(object sender, EventArgs e)
      {
         teambuilder_KeyUp(sender,null);
      }

      /// <summary>
      /// Casts sender directly, so this handler may only be wired to TextBox events.
      /// </summary>
      private void tb_SelectAll(object sender, EventArgs e)
      {

         ((TextBox)sender).SelectAll();
      }

      /// <summary>
      /// Nothing happens if the template file does not exist; the report is only built and
      /// previewed when the print dialog returns OK.
      /// </summary>
      private void btnAwPrtBericht_Click(object sender, EventArgs e)
      {
      string buf, rptLine, statFile, prtQueues;

      float prtY=0,prtX=0,deltaVRowheight=0,deltaHRowWidth=0;
      int countStarterE = 0, countStarterJ = 0, countStarterPMale = 0, countStarter = 0;
      string formatString, formOrient = "portrait";
      float dblSecZeileActive = 0, dblRptZeileActive = 0;
      int	amount = 0;


      Turnier prevTurnier = Turnier.getTurnierById(dbCon,turnierId);
      // Uses the first id of a semicolon-separated list, e.g. "12;7;3" → "12"; a list without ';'
      // is kept whole. Without a tournament the id is 0, and non-numeric text throws
      // FormatException.
      int     lrId = System.Convert.ToInt32(prevTurnier != null
                                                ? Regex.Replace(prevTurnier.getLrIdsAttr().toString(), "(^[^;]+);.*$", "$1")
                                                : "0");

      Richter.getRichterById(dbCon,lrId);
      Verband verband = prevTurnier != null
                           ? Verband.getVerbandById(dbCon, prevTurnier.getLandesGrpIdAttr().intValue())
                           : null;
      // Matching "blv" is case-insensitive and may occur anywhere in the name; no tournament or
      // association falls back to the dvg template.
      if (verband != null && Regex.IsMatch(verband.getVerbandAttr().toString(), "blv", RegexOptions.IgnoreCase))
      {
          statFile = "statistik_blv.rpc";
      }
      else
      {
          statFile = "statistik_dvg.rpc";
      }
      // Later steps check fileName for "blv" (case-sensitive) to choose prefixes, spacing and the
      // document name.
      string fileName = ReportPath + "/" + statFile;
      if (File.Exists(fileName))
      {
         FileStream   aFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
         StreamReader sr = new StreamReader(aFile);
         bufReport = "";
         if (sr.Peek() != -1)
         {
            // Lines are joined without line breaks, so the whole template is a single line; the
            // later patterns that use '.' without Singleline rely on this.
            do
            {
               bufReport += sr.ReadLine();

            } while (sr.Peek() != -1);
         }

         sr.Close();
         aFile.Close();
         Richter prfRichter = prevTurnier != null
                                 ? Richter.getRichterById(dbCon,prevTurnier.getPrfLtgIdAttr().intValue())
                                 : null;

         // Address is street, separator, postcode, a space and city; an empty postcode switches
         // the separator from " " to ", ".
         if (prfRichter != null)
         {
            if (prfRichter.getPlzAttr().toString().Equals(""))
            {
               buf = ", ";
            }
            else
            {
               buf = " ";
            }
            buf = prfRichter.getStrasseAttr().toString() + buf + prfRichter.getPlzAttr().toString() + " " +
                  prfRichter.getOrtAttr().toString();
         }
         else
         {
            buf = "";
         }

         string footer;
         // The footer is optional and becomes empty. The head extraction below has no such check:
         // without a <head> tag the whole template becomes sectionHead.
         if (Regex.IsMatch(bufReport, ".*?<footer>(.*?)</footer>.*$"))
         {
            footer = Regex.Replace(bufReport,
                                      ".*?<footer>(.*?)</footer>.*$", "$1");
         }
         else
         {
            footer = "";
         }
         string sectionHead = Regex.Replace(bufReport,
                                   ".*?<head>(.*?)</head>.*$", "$1");

         // Head and footer are cut out of the body so they can be appended again later: head
         // before the rows, footer after them.
         bufReport = Regex.Replace(bufReport,
             "<head>(.*?)</head>", "");
         bufReport = Regex.Replace(bufReport,
             "<footer>.*?</footer>", "");



         // Number placeholders are always blanked. A name starting with "_" also gives an empty
         // field.
         sectionHead = Regex.Replace(sectionHead, "\\$lvnr", "");
            if (!tbStatLvName.Text.StartsWith("_"))
            {
                sectionHead = Regex.Replace(sectionHead, "\\$lvname", tbStatLvName.Text);
            }
            else
            {
                sectionHead = Regex.Replace(sectionHead, "\\$lvname", "");
            }
            sectionHead = Regex.Replace(sectionHead, "\\$kgnr", "");
            if (!tbStatKgName.Text.StartsWith("_"))
            {
                sectionHead = Regex.Replace(sectionHead, "\\$kgname", tbStatKgName.Text);
            }
            else
            {
                sectionHead = Regex.Replace(sectionHead, "\\$kgname", "");
            }
            sectionHead = Regex.Replace(sectionHead, "\\$vereinnr", "");
            sectionHead = Regex.Replace(sectionHead, "\\$vereinname", tbStatVereinName.Text);
            sectionHead = Regex.Replace(sectionHead, "\\$vadatum", tbStatVaDatum.Text);
            sectionHead = Regex.Replace(sectionHead, "\\$tsnr", tbStatTs.Text);
            sectionHead = Regex.Replace(sectionHead, "\\$prfltgmtglnr", "");
            sectionHead = Regex.Replace(sectionHead, "\\$prfltgname", tbStatPrfLtgName.Text);
            sectionHead = Regex.Replace(sectionHead, "\\$prfltgadr", buf);
            sectionHead = Regex.Replace(sectionHead, "\\$lr1mtglnr", "");
            if (!tbStatLr1Name.Text.StartsWith("_"))
            {
                sectionHead = Regex.Replace(sectionHead, "\\$lr1name", tbStatLr1Name.Text);
            }
            else
            {
                sectionHead = Regex.Replace(sectionHead, "\\$lr1name", "");
            }
            sectionHead = Regex.Replace(sectionHead, "\\$lr2mtglnr", "");
            if (!tbStatLr2Name.Text.StartsWith("_"))
            {
                // On the blv template the second and third judge names are prefixed with "/ ".
                sectionHead = Regex.Replace(sectionHead, "\\$lr2name", (fileName.IndexOf("blv") > -1 ? "/ " : "") + tbStatLr2Name.Text);
            }
            else
            {
                sectionHead = Regex.Replace(sectionHead, "\\$lr2name", "");
            }
            sectionHead = Regex.Replace(sectionHead, "\\$lr3mtglnr", "");
            if (!tbStatLr3Name.Text.StartsWith("_"))
            {
                sectionHead = Regex.Replace(sectionHead, "\\$lr3name", (fileName.IndexOf("blv") > -1 ? "/ " : "") + tbStatLr3Name.Text);
            }
            else
            {
                sectionHead = Regex.Replace(sectionHead, "\\$lr3name", "");
            }

         foreach (DataRow row in Disziplinen.getDisziplinListeByTurnierId(dbConA, turnierId).Rows)
         {
            // Maps discipline codes to marker suffixes in this order. "A3" stays "a3" and ticks
            // $ta3. Any code starting with o or s becomes "sp", so a code starting with "sen" ends
            // up as "sp" too. "a3s" ends in s and becomes "sen".
            string disKrz = row["kuerzel"].ToString().ToLower();
            if (disKrz.StartsWith("o") || disKrz.StartsWith("s"))
            {
               disKrz = "sp";
            }
            if (disKrz.EndsWith("s") || (disKrz.IndexOf("sen") > -1))
            {
               disKrz = "sen";
            }
            if (disKrz.StartsWith("pa"))
            {
               disKrz = "pa";
            }
            if (disKrz.StartsWith("pj"))
            {
               disKrz = "pj";
            }
            // Every matching marker becomes "X". Because the pattern is a prefix, "$ta1" would
            // also match the start of "$ta10".
            sectionHead = Regex.Replace(sectionHead, "\\$t" + disKrz, "X");
         }
            // Markers left for disciplines the tournament does not have are blanked.
            sectionHead = Regex.Replace(sectionHead, "\\$ta\\d", "");
            sectionHead = Regex.Replace(sectionHead, "\\$tj\\d", "");
            sectionHead = Regex.Replace(sectionHead, "\\$tsp", "");
            sectionHead = Regex.Replace(sectionHead, "\\$tsen", "");
            sectionHead = Regex.Replace(sectionHead, "\\$tpa", "");
            sectionHead = Regex.Replace(sectionHead, "\\$tpj", "");

            // Formatierung
            if (bufReport.IndexOf("<format") > -1)
         {
            // The pattern is anchored at the start, so a "<format" that is not at the very
            // beginning leaves formatString equal to the whole body.
            formatString = Regex.Replace(bufReport, "(?s)^(<format[^>]+>).*$", "$1");
         }
         else
         {
            formatString = "";
         }
         if (!formatString.Equals(""))
         {
            System.Convert.ToSingle(
                Regex.Replace(formatString, ".*?<format.*?hy=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

            float formHeight, formWidth;
            // Widths and offsets are millimetres and may use a decimal comma. Each attribute must
            // be followed by whitespace inside the tag; otherwise Replace returns the whole text
            // and the conversion throws.
            formWidth = System.Convert.ToSingle(
                Regex.Replace(formatString, ".*?<format.*?w=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            formHeight = System.Convert.ToSingle(
                Regex.Replace(formatString, ".*?<format.*?h=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            int formCols = System.Convert.ToInt32(
                Regex.Replace(bufReport, "(?s).*?<format.*?s=(\\d+)\\s.*?>.*$", "$1"));
            int formRows = System.Convert.ToInt32(
                Regex.Replace(bufReport, "(?s).*?<format.*?z=(\\d+)\\s.*?>.*$", "$1"));
            prtX = System.Convert.ToSingle(
                Regex.Replace(formatString, ".*?<format.*?l=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            prtY = System.Convert.ToSingle(
                Regex.Replace(formatString, ".*?<format.*?t=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            // With more than one column or row per sheet, each grid row moves by one form width or
            // height; otherwise the step is 0.
            dblSecZeileActive = formCols > 1 ? formWidth : 0;
            dblRptZeileActive = formRows > 1 ? formHeight : 0;
            // Without an o= attribute the whole tag stays, which is not "portrait", so the page is
            // set to landscape.
            formOrient = Regex.Replace(formatString,
                                       ".*?<format.*?o=([a-zA-Z]+).*$", "$1");

            bufReport = Regex.Replace(bufReport,
                                      "(?s)^<format[^>]+>(.*$)", "$1");
         }

            // Hauptschleife Auswertezeile
         string repeatSpec = Regex.Replace(bufReport,
                                    ".*?<repeat.*?>(.*?)</repeat>.*$", "$1");
         if (!repeatSpec.Equals(""))
         {
            dblSecZeileActive = System.Convert.ToSingle(
              Regex.Replace(bufReport, ".*?<repeat x=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            dblRptZeileActive = System.Convert.ToSingle(
              Regex.Replace(bufReport, ".*?<repeat.*?y=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            System.Convert.ToInt32(
              Regex.Replace(bufReport, ".*?<repeat.*?r=(.*?)>.*$", "$1"));
            bufReport = Regex.Replace(bufReport, "<repeat.*$", "");
         }

         int offsetYPage,offsetXPage;
         // Millimetres divided by 0.254 give hundredths of an inch, the unit of Margins, e.g. 10
         // mm → 39.37 → 39; negative values are clamped to 0.
         offsetYPage = (int)System.Math.Round(prtY / 0.254);
         offsetXPage = (int)System.Math.Round(prtX / 0.254);
         prtDoc.DefaultPageSettings.Margins = new Margins(10, 10, 10, 10);
         prtDoc.DefaultPageSettings.Margins.Left = offsetXPage>=0 ? offsetXPage : 0;
         prtDoc.DefaultPageSettings.Margins.Top = offsetYPage>=0 ? offsetYPage : 0;
         prtDoc.DefaultPageSettings.Landscape = formOrient.Equals("portrait") ? false : true;
         prtDoc.PrinterSettings.PrintRange = PrintRange.SomePages;
         prtDoc.PrinterSettings.MinimumPage = 1;

         prtDlgOrg.Document = prtDoc;
         if (prtDlgOrg.ShowDialog() == DialogResult.OK)
         {
            amount = 0;
            // The filled head follows whatever body text is left after the sections were cut out.
            bufReport += sectionHead;

           foreach (DataGridViewRow awRow in dgvAwResults.Rows)
           {
                // Each copy of the repeat block is placed at the accumulated horizontal and
                // vertical offset. A missing grid column or a null cell below throws.
                rptLine = setPositionsInReport(repeatSpec, deltaHRowWidth, deltaVRowheight);
            rptLine = Regex.Replace(rptLine, "\\$small_e", awRow.Cells["small_e"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$small_j", awRow.Cells["small_j"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$medium_e", awRow.Cells["medium_e"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$medium_j", awRow.Cells["medium_j"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$large_e", awRow.Cells["large_e"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$large_j", awRow.Cells["large_j"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$note_v", awRow.Cells["V"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$note_sg", awRow.Cells["SG"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$note_g", awRow.Cells["G"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$note_ob", awRow.Cells["OB"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$note_dis", awRow.Cells["Dis"].Value.ToString());
            rptLine = Regex.Replace(rptLine, "\\$dsz_ges", awRow.Cells["ges"].Value.ToString());

                  // amount is the zero-based row index, and rows count by position: rows 0–5 go to
                  // the total, rows 0–3 and 10 to E, rows 4 and 10 to PMale, rows 6–9 and 11 to J.
                  // Row 10 is counted twice, and an empty "ges" counts 0.
                  if (amount < 6)
                  {
                     countStarter += awRow.Cells["ges"].Value.ToString().Equals("")
                                           ? 0
                                           : System.Convert.ToInt32(awRow.Cells["ges"].Value.ToString());
                  }
            if ((amount < 4) || (amount == 10))
              {
                     countStarterE += awRow.Cells["ges"].Value.ToString().Equals("")
                                           ? 0
                                           : System.Convert.ToInt32(awRow.Cells["ges"].Value.ToString());
                  }

            if ((amount == 4) || (amount == 10))
                  {
                     countStarterPMale += awRow.Cells["ges"].Value.ToString().Equals("")
                                           ? 0
                                           : System.Convert.ToInt32(awRow.Cells["ges"].Value.ToString());
                  }
            if ((amount > 5) && (amount != 10) && (amount < 12))
            {
                     countStarterJ += awRow.Cells["ges"].Value.ToString().Equals("")
                                           ? 0
                                           : System.Convert.ToInt32(awRow.Cells["ges"].Value.ToString());
            }
              // Rows 11 and 15 add an extra 3.5 gap, on the dvg template only.
              if ((amount == 11) || (amount == 15))
              {
               if (fileName.IndexOf("blv") == -1)
               {
               deltaVRowheight+=(float)3.5;
               }
              }

               // After row 12 the normal vertical step is replaced by a fixed jump of 19.2 (blv)
               // or 23.5 (dvg).
               deltaHRowWidth += dblSecZeileActive;
              if (amount != 12)
              {
               deltaVRowheight += dblRptZeileActive;
              }
              else
              {
              deltaVRowheight = (float)(deltaVRowheight + (fileName.IndexOf("blv") > -1 ? 19.2 : 23.5));
              }
              // The reduced step stays in place for every later row, not just the next one.
              if ((amount == 12)&&(fileName.IndexOf("blv")>-1))
              {
               // Korrektur blv-Regiment wegen leerer Zelle in Richterzeile
               dblRptZeileActive = (float)(dblRptZeileActive - 0.15);
              }
              amount++;
              bufReport += rptLine;
           }

            // Totals are replaced across the whole buffer: head, rows and footer. "$starter_ges"
            // uses rows 0–5 only.
            bufReport += footer;
            int starterGesamt = countStarter;
            bufReport = Regex.Replace(bufReport, "\\$starter_ges", starterGesamt.ToString());

            // Each fee is the count × 1.5 with two decimals in the current culture, e.g. 8
            // starters → "12.00" or "12,00".
            bufReport = Regex.Replace(bufReport, "\\$betra", String.Format("{0:f2}",countStarterE*1.5));
            bufReport = Regex.Replace(bufReport, "\\$betrj", String.Format("{0:f2}" ,countStarterJ * 1.5));
            bufReport = Regex.Replace(bufReport, "\\$betrp", String.Format("{0:f2}",countStarterPMale * 1.5));
            bufReport = Regex.Replace(bufReport, "\\$betrges", String.Format("{0:f2}",(countStarterJ + countStarterE + countStarterPMale) * 1.5));

            // printBuf receives the finished text, ending in the "<lastpage>" marker, before the
            // preview drives prtDoc.
            report = bufReport+"<lastpage>";

            printBuf = report;
            prtQueues = fileName.IndexOf("blv") > -1 ? "blv" : "dvg";
            prtDoc.DocumentName = "Verbandsstatistik_" + prtQueues;
            // Margins are set again from the template offsets after the print dialog has returned.
            offsetXPage = (int)System.Math.Round(prtX / 0.254);
            offsetYPage = (int)System.Math.Round(prtY / 0.254);
            prtDoc.DefaultPageSettings.Margins.Left = offsetXPage>=0 ? offsetXPage : 0;
            prtDoc.DefaultPageSettings.Margins.Top = offsetYPage>=0 ? offsetYPage : 0;
            printPreviewDlg.Document = prtDoc;
            printPreviewDlg.ShowDialog();
         }
      }
           }

           private void linkLabel1_LinkClicked(object sender,System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
           {
               // Starts whatever the link text names as a process or document.
               System.Diagnostics.Process.Start(linkLabel1.Text);
           }

    }
}
