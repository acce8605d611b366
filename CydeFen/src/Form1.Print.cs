/*
 * Builds paged print output for the start, measure-in, ident and combined-ranking lists from *.rpc
 * templates, then draws it page by page. A button handler loads a template with readReport and
 * shows the printer dialog. It then has zerlegeReport split the template into head, footer,
 * repeated row, trailer and format, and fills one row per record, shifted down by
 * setPositionsInReport. Finished pages are appended to the shared report string, separated by
 * <morepages> and ended by <lastpage>. The preview dialog then drives prtDoc_PrintPage, which
 * splits report again and draws the elements of the page that prtPage points to. zerlegeReport
 * consumes bufReport and sets orientation and margins, so it runs after the template is read and
 * after the dialog, and before any page is drawn.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DBFramework;
using VerwaltungDbBib;
using AgilityDbBib;

namespace CydeFen
{
    // Druckausgabe aller Listen: die Vorlage (*.rpc) wird in "report" gefüllt (Seiten durch <morepages> getrennt,
    // die letzte endet mit <lastpage>). Ein Element einer Zeile: <t x=mm y=mm s=Punkt b>Text</t>
    // (x/y ab dem linken/oberen Rand, s Schriftgröße, b fett).
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Index of the next page to draw. It persists between PrintPage calls of one job and
        /// returns to 0 after the last page, so the preview and a later real print both start at
        /// page one.
        /// </summary>
        private int prtPage = 0;

        /// <summary>
        /// Called once per page by the print system. It splits the whole report each time, draws
        /// only page prtPage, and sets HasMorePages until every piece has been printed.
        /// </summary>
        private void prtDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Everything from <lastpage> onward is dropped, and the rest is cut at each
            // <morepages>, so a report with two separators yields three pages.
            string[] pages = Regex.Split(Regex.Replace(report, "<lastpage>.*$", ""), "<morepages>");
            int anz = pages.Length;
            // A report ending in <morepages> leaves an empty last piece, which is not counted, so
            // no blank page is printed.
            if (anz > 1 && pages[anz - 1].Equals(""))
            {
                anz--; // Etiketten füllen die letzte Seite genau
            }
            // An index left over from a longer earlier report would point past the end, so the job
            // restarts at the first page.
            if (prtPage >= anz)
            {
                prtPage = 0;
            }
            // Seiteneinheit 1/100 Zoll, die Vorlage gibt mm an
            float left = e.MarginBounds.Left;
            float top = e.MarginBounds.Top;

            // Elements are matched lazily, so several <t> elements on one line stay separate;
            // group 1 holds the attributes and group 2 the text to print.
            foreach (Match m in Regex.Matches(pages[prtPage], "<t\\s([^>]*)>(.*?)</t>"))
            {
                // Padding with spaces lets the whitespace-delimited lookups find an attribute at
                // either end; for example, "x=10 b" becomes " x=10 b " and the bold flag matches.
                string attr = " " + m.Groups[1].Value + " ";
                FontStyle fs = Regex.IsMatch(attr, "\\sb\\s") ? FontStyle.Bold : FontStyle.Regular;
                // The size comes from s= in points and is 10 when missing; the font is disposed
                // after each element.
                using (Font font = new Font("Arial", getReportNumber(attr, "s", 10), fs))
                {
                    // über die Transformation positionieren: Mono druckt die Koordinaten von DrawString sonst in Punkt
                    GraphicsState gs = e.Graphics.Save();
                    // Dividing mm by 0.254 gives hundredths of an inch, so x=25,4 moves the
                    // element 100 units (one inch) right of the left margin. Save and Restore keep
                    // each translation from adding to the next element's.
                    e.Graphics.TranslateTransform(left + getReportNumber(attr, "x", 0) / 0.254f, top + getReportNumber(attr, "y", 0) / 0.254f);
                    e.Graphics.DrawString(m.Groups[2].Value, font, Brushes.Black, 0, 0);
                    e.Graphics.Restore(gs);
                }
            }
            prtPage++;
            // True while pieces remain, which makes the print system call this method again for
            // the next page.
            e.HasMorePages = prtPage < anz;
            if (!e.HasMorePages)
            {
                // Resetting here lets a following print or preview of the same report begin at
                // page one.
                prtPage = 0;
            }
        }

        // Mono: der Druckknopf der Vorschau druckt nicht, hier druckt er auf den gewählten Drucker;
        // Monos Druckdialog lässt prtDoc echt drucken: die Vorschau druckte dann, statt ihre Seiten zu zeichnen
        private void printPreviewDlg_Shown(object sender, EventArgs e)
        {
            // This runs on each showing, so prtDoc has a printer controller before the toolbar can
            // trigger Print.
            prtDoc.PrintController = new StandardPrintController();
            foreach (Control c in printPreviewDlg.Controls)
            {
                ToolBar tb = c as ToolBar;
                // The Tag marks a toolbar that is already handled, so showing the dialog again
                // doesn't attach a second handler that would print twice.
                if (tb != null && tb.Tag == null)
                {
                    tb.Tag = "drucken";
                    tb.ButtonClick += delegate (object s, ToolBarButtonClickEventArgs a)
                    {
                        // Only the first toolbar button starts printing here.
                        if (a.Button == tb.Buttons[0])
                        {
                            // The controller is set again right before printing, because the
                            // preview may have replaced it while drawing its pages.
                            prtDoc.PrintController = new StandardPrintController();
                            prtDoc.Print();
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Reads a numeric attribute from a space-padded attribute string. The leading \s keeps "x"
        /// from matching inside a longer name such as "hx=". A comma decimal is accepted, so "
        /// x=12,5 " gives 12.5, and a missing attribute returns vorgabe. name goes into the pattern
        /// as is.
        /// </summary>
        private static float getReportNumber(string attr, string name, float vorgabe)
        {
            Match m = Regex.Match(attr, "\\s" + name + "=(-?[0-9.,]+)");
            return m.Success ? float.Parse(m.Groups[1].Value.Replace(',', '.'), CultureInfo.InvariantCulture) : vorgabe;
        }

        /// <summary>
        /// Verschiebt alle Elemente eines Vorlagenteils um x/y (mm).
        /// </summary>
        private string setPositionsInReport(string text, float x, float y)
        {
            // Only opening <t ...> tags are rewritten; element texts stay untouched.
            return Regex.Replace(text, "<t\\s[^>]*>", delegate (Match m)
            {
                // Removes "<t" plus the one whitespace character (3 characters) and the closing
                // ">", then pads with spaces for getReportNumber.
                string attr = " " + m.Value.Substring(3, m.Value.Length - 4) + " ";
                // The offset is added and written back with a dot decimal that getReportNumber
                // reads again; for example, y=5 with y offset 12 becomes y=17, and x=10 with
                // offset 0 stays x=10.
                attr = Regex.Replace(attr, "\\sx=-?[0-9.,]+", " x=" + (getReportNumber(attr, "x", 0) + x).ToString(CultureInfo.InvariantCulture));
                attr = Regex.Replace(attr, "\\sy=-?[0-9.,]+", " y=" + (getReportNumber(attr, "y", 0) + y).ToString(CultureInfo.InvariantCulture));
                return "<t " + attr.Trim() + ">";
            });
        }

        /// <summary>
        /// Kopfdaten des Turniers für die Druckvorlagen; "vaDatum" = Veranstaltungsdatum (von - bis)
        /// </summary>
        private string getPrintHeaderData(Turnier tu, string key)
        {
            // Any key other than "vaDatum", or a null tournament, yields "".
            string buf = "";
            if (tu != null && key.Equals("vaDatum"))
            {
                string von = tu.getDatumVonAttr().toString();
                string bis = tu.getDatumBisAttr().toString();
                // Eight-digit YYYYMMDD values are reordered to DD.MM.YYYY; a value in any other
                // form passes through unchanged.
                buf = Regex.Replace(von, @"(\d\d\d\d)(\d\d)(\d\d)", "$3.$2.$1");
                // A range "von - bis" is shown only when an end date exists and differs from the
                // start date.
                if (!bis.Equals("") && !bis.Equals(von))
                {
                    buf = buf + " - " + Regex.Replace(bis, @"(\d\d\d\d)(\d\d)(\d\d)", "$3.$2.$1");
                }
            }
            return buf;
        }

        /// <summary>
        /// Lines are joined without separators, so the template becomes one line. The parsing
        /// patterns mostly run without Singleline, and their "." can then span the whole template.
        /// </summary>
        private static string readReport(string fileName)
        {
            return String.Join("", File.ReadAllLines(fileName));
        }

        /// <summary>
        /// Vorlage in bufReport zerlegen: Kopf, Seitenfuß, Wiederholungszeile und Schluss; aus &lt;format&gt; Zeilenhöhe,
        /// nutzbare Seitenlänge (mm), Ausrichtung und Ränder des Drucks
        /// </summary>
        private void zerlegeReport(out string kopf, out string footer, out string detail, out string trailer, out int stepy, out double fz)
        {
            // Each part is taken with a whole-string replace that keeps only the captured group;
            // if the tag is missing, the whole template comes back unchanged.
            kopf = Regex.Replace(bufReport, ".*?<head>(.*?)</head>.*$", "$1");
            footer = Regex.Replace(bufReport, ".*?<pages>(.*?)</pages>.*$", "$1");
            // $version is filled once here, while $page is replaced per page by the list builders.
            footer = Regex.Replace(footer, "\\$version", version);
            // bufReport itself loses head and pages, leaving format, repeat and trailer, so this
            // method must not run twice on one loaded template.
            bufReport = Regex.Replace(bufReport, "<head>(.*?)</head>", "");
            bufReport = Regex.Replace(bufReport, "<pages>.*?</pages>", "");
            // The <format ...> tag must be the first thing left after removing head and pages.
            string format = Regex.Replace(bufReport, "(?s)^(<format[^>]+>).*$", "$1");
            // Each of hy, h, l and t needs whitespace after its number inside the tag; comma
            // decimals are allowed and converted before parsing.
            float hd_hy = System.Convert.ToSingle(Regex.Replace(format, ".*?<format.*?hy=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), CultureInfo.InvariantCulture);
            float sz = System.Convert.ToSingle(Regex.Replace(format, ".*?<format.*?h=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), CultureInfo.InvariantCulture);
            float mxz = System.Convert.ToSingle(Regex.Replace(format, ".*?<format.*?l=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), CultureInfo.InvariantCulture);
            float bot = System.Convert.ToSingle(Regex.Replace(format, ".*?<format.*?t=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), CultureInfo.InvariantCulture);
            // The page is landscape unless o=portrait; a missing o attribute also gives landscape.
            prtDoc.DefaultPageSettings.Landscape = !Regex.Replace(format, ".*?<format.*?o=([a-zA-Z]+).*$", "$1").Equals("portrait");
            bufReport = Regex.Replace(bufReport, "(?s)^<format[^>]+>(.*$)", "$1");
            // detail is the row repeated per record, and trailer, everything after </repeat>, is
            // placed only on the last page.
            detail = Regex.Replace(bufReport, ".*?<repeat.*?>(.*?)</repeat>.*$", "$1");
            trailer = Regex.Replace(bufReport, ".*?</repeat>(.*$)", "$1");
            // The row height is truncated to whole mm, so h=4,5 gives 4.
            stepy = (int)sz;
            // Usable row length in mm: portrait with t=15 and hy=40 gives 270 - 15 - 40 = 215, and
            // rows are added until posy reaches it.
            fz = (prtDoc.DefaultPageSettings.Landscape ? 200 : 270) - bot - hd_hy;
            // Margins are in hundredths of an inch, so l=10 mm gives 39. They replace the left and
            // top margins set before the dialog.
            int sec = (int)Math.Round(mxz / 0.254);
            int pos = (int)Math.Round(bot / 0.254);
            prtDoc.DefaultPageSettings.Margins.Left = (sec >= 0) ? sec : 0;
            prtDoc.DefaultPageSettings.Margins.Top = (pos >= 0) ? pos : 0;
        }

        /// <summary>
        /// Disziplinen und Klassen des Turniers für die Startliste (leer = alle)
        /// </summary>
        private void panelDrucken_VisibleChanged(object sender, EventArgs e)
        {
            // The lists are rebuilt each time the panel becomes visible, so current disciplines
            // and classes appear; hiding the panel does nothing.
            if (panelDrucken.Visible)
            {
                cbPrtStDisziplinen.Items.Clear();
                cbPrtStClasses.Items.Clear();
                // The empty first entry stands for no filter.
                cbPrtStDisziplinen.Items.Add("");
                cbPrtStClasses.Items.Add("");
                foreach (DataRow row in Disziplinen.getDisziplinListeByTurnierId(dbConA, Form1.turnierId).Rows)
                {
                    cbPrtStDisziplinen.Items.Add(row["name"].ToString());
                }
                foreach (DataRow row in Klassen.getKlassenListeByTurnierId(dbConA, Form1.turnierId).Rows)
                {
                    // The class "Gesamt" is left out of the choice.
                    if (!row["name"].ToString().Equals("Gesamt"))
                    {
                        cbPrtStClasses.Items.Add(row["name"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Startliste, Einmessliste (Tag, Disziplin, Klasse aus gbPrtStartliste) und Identliste (gbPrtIdentListe)
        /// </summary>
        void btnPrtListe_Click(object sender, System.EventArgs e)
        {
            int posy, stepy, page, tag, nr;
            string reportFn, header, kopf, footer, trailer, detail, gruppe, gruppeAlt;
            double fz;
            RadioButton[] rbTage;
            DataTable dt;
            Disziplinen dsz = null;
            Klassen kl = null;

            // The sender chooses the template and the set of day buttons; any sender other than
            // the ident and measure-in buttons prints the start list.
            if (sender.Equals(btnPrtIdentListe))
            {
                reportFn = "identliste.rpc";
                rbTage = new RadioButton[] { rbPrtIdDay1, rbPrtIdDay2, rbPrtIdDay3, rbPrtIdDay4, rbPrtIdDay5, rbPrtIdDay6, rbPrtIdDay7 };
            }
            else
            {
                reportFn = sender.Equals(btnEinmessenPrt) ? "einmessen.rpc" : "startliste.rpc";
                rbTage = new RadioButton[] { rbPrtStTag1, rbPrtStTag2, rbPrtStTag3, rbPrtStTag4, rbPrtStTag5, rbPrtStTag6, rbPrtStTag7 };
            }
            tag = 0;
            // The highest checked day wins; with none checked, tag stays 0.
            for (int i = 0; i < rbTage.Length; i++)
            {
                if (rbTage[i].Checked)
                {
                    tag = i + 1;
                }
            }
            if (sender.Equals(btnPrtIdentListe) && !cbPrtIdDays.Checked)
            {
                tag = 0; // alle Tage
            }
            reportFn = ReportPath + "/" + reportFn;

            // Without the template file the click does nothing.
            if (File.Exists(reportFn))
            {
                report = "";
                bufReport = readReport(reportFn);
                // Margins in hundredths of an inch; zerlegeReport later replaces left and top.
                prtDoc.DefaultPageSettings.Margins = new Margins(10, 10, 10, 10);
                prtDlgOrg.Document = prtDoc;

                if (prtDlgOrg.ShowDialog() == DialogResult.OK)
                {
                    // The template is parsed only after the printer dialog returns OK, so its
                    // orientation and margins are the ones the preview uses.
                    zerlegeReport(out kopf, out footer, out detail, out trailer, out stepy, out fz);

                    Turnier tu = Turnier.getTurnierById(dbCon, Form1.turnierId);
                    Verein ve = Verein.getVereinById(dbCon, tu.getVeranstalterIdAttr().intValue());
                    kopf = Regex.Replace(kopf, "\\$vaverein", ve != null ? ve.getVereinAttr().toString() : "");
                    kopf = Regex.Replace(kopf, "\\$vaort", tu.getVeranstaltungsortAttr().toString());
                    kopf = Regex.Replace(kopf, "\\$vadatum", getPrintHeaderData(tu, "vaDatum"));
                    // $tag becomes the day number, or "alle" for 0.
                    kopf = Regex.Replace(kopf, "\\$tag", tag > 0 ? tag.ToString() : "alle");

                    if (sender.Equals(btnStartlistePrt))
                    {
                        // With the empty combo entry no discipline or class is found, and 0 is
                        // passed for it.
                        dsz = Disziplinen.getDisziplinByName(dbConA, cbPrtStDisziplinen.Text, 1, Form1.turnierId);
                        kl = Klassen.getKlasseByName(dbConA, cbPrtStClasses.Text, 1, Form1.turnierId);
                        dt = TeilnehmerDisplay.getTeilnehmerListeByDisziplinClassAtDay(dbConA,
                            dsz != null ? dsz.getDisziplinNrAttr().intValue() : 0, kl != null ? kl.getKlassenNrAttr().intValue() : 0, tag, Form1.turnierId);
                        prtDoc.DocumentName = "startliste_" + cbPrtStDisziplinen.Text + "_" + cbPrtStClasses.Text;
                    }
                    else if (sender.Equals(btnEinmessenPrt))
                    {
                        dt = TeilnehmerDisplay.getTeilnehmerToMeasureIn(dbConA, tag, Form1.turnierId);
                        prtDoc.DocumentName = "einmessen";
                    }
                    else
                    {
                        dt = TeilnehmerDisplay.getTeilnehmerByHfNameDayAndTurnierId(dbConA, "", tag, Form1.turnierId);
                        prtDoc.DocumentName = "identliste";
                    }
                    DataView dv = new DataView(dt);
                    // Records with start number 1000 or higher are left out.
                    dv.RowFilter = "startnr < 1000";

                    page = 0;
                    posy = 0;
                    nr = 0;
                    gruppeAlt = "";
                    // Initial header; it is built again from the first record because posy is 0
                    // there.
                    header = Regex.Replace(kopf, "\\$disziplin", dsz != null ? dsz.getNameAttr().toString() : "");
                    header = Regex.Replace(header, "\\$klasse", kl != null ? kl.getBezeichnungAttr().toString() : "");
                    // bufReport now collects the filled rows of the current page.
                    bufReport = "";
                    foreach (DataRowView drv in dv)
                    {
                        TeilnehmerDisplay t = TeilnehmerDisplay.getTeilnehmerByTeamId(dbConA, Convert.ToInt32(drv["teamid"].ToString()), Form1.turnierId);
                        Hundefuehrer hf = (t != null ? Hundefuehrer.getHundefuehrerById(dbCon, t.getHfIdAttr().intValue()) : null);
                        Hund hd = (t != null ? Hund.getHundById(dbCon, t.getHundeIdAttr().intValue()) : null);
                        Klassen klTeam = Klassen.getKlasseById(dbConA, Convert.ToInt32(drv["classid"].ToString()));
                        gruppe = "";
                        if (sender.Equals(btnStartlistePrt))
                        {
                            // For the start list each record sets its own discipline and the group
                            // key day/discipline/class. The other lists keep gruppe "" and break
                            // only on full pages.
                            dsz = Disziplinen.getDisziplinByDisziplinNr(dbConA, Convert.ToInt32(drv["disziplinsort"].ToString()), Form1.turnierId);
                            gruppe = drv["tag"] + "/" + drv["disziplinsort"] + "/" + drv["classsort"];
                        }

                        // neue Seite bei voller Seite oder neuer Disziplin/Klasse
                        if (posy >= fz || (!gruppeAlt.Equals("") && !gruppe.Equals(gruppeAlt)))
                        {
                            page = page + 1;
                            // The finished page gets the header it started with, its rows, a
                            // footer numbered 1, 2, … and the page separator. The header is
                            // rebuilt only after this, so each page keeps its own.
                            report = report + header + bufReport + Regex.Replace(footer, "\\$page", page.ToString()) + "<morepages>";
                            bufReport = "";
                            posy = 0;
                        }
                        if (posy == 0)
                        {
                            // At a page top the number restarts for a new group and continues when
                            // the same group runs over a page. On the first record gruppeAlt ""
                            // differs from, for example, "1/2/3", so counting starts at 1.
                            nr = gruppe.Equals(gruppeAlt) ? nr : 0;
                            header = Regex.Replace(kopf, "\\$disziplin", dsz != null ? dsz.getNameAttr().toString() : "");
                            header = Regex.Replace(header, "\\$klasse", klTeam != null ? klTeam.getBezeichnungAttr().toString() : "");
                        }
                        gruppeAlt = gruppe;
                        nr = nr + 1;

                        // The row template moves down by posy mm; with stepy 5, the third row on a
                        // page sits 10 mm below the template's y.
                        string zeile = setPositionsInReport(detail, 0, posy);
                        zeile = Regex.Replace(zeile, "\\$nr", nr.ToString());
                        zeile = Regex.Replace(zeile, "\\$startnr", t != null ? t.getStartNrAttr().toString() : drv["startnr"].ToString());
                        zeile = Regex.Replace(zeile, "\\$hfname", hf != null ? hf.getNachnameAttr().toString() + " " + hf.getVornameAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$hfverein", hf != null ? hf.getVereinAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$hdname", hd != null ? hd.getNameAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$rasse", hd != null ? hd.getRasseAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$chipnr", hd != null ? hd.getChipNrAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$taetonr", hd != null ? hd.getTaetoNrAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$lbnr", hd != null ? hd.getLbNrAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$klasse", klTeam != null ? klTeam.getBezeichnungAttr().toString() : "");
                        bufReport = bufReport + zeile;
                        // With stepy 5 and fz 215, a page holds rows at 0 through 210, which is 43
                        // rows, before posy 215 forces a new page.
                        posy = posy + stepy;
                    }

                    // Only the last page carries the trailer, and it is numbered page+1. With no
                    // records the report is a single page with header, trailer and footer 1.
                    report = report + header + bufReport + trailer + Regex.Replace(footer, "\\$page", (page + 1).ToString()) + "<lastpage>";
                    printBuf = report;
                    // The preview calls prtDoc_PrintPage, which reads report.
                    printPreviewDlg.Document = prtDoc;
                    printPreviewDlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Rangliste der Kombiwertung (Tab Kombi, Daten aus dgvAwResults)
        /// </summary>
        void btnPrintKombiWertung_Click(object sender, System.EventArgs e)
        {
            int posy, stepy, page;
            string reportFn, header, footer, trailer, detail, jugend;
            double fz;

            reportFn = ReportPath + "/rangliste_Kombi.rpc";
            if (File.Exists(reportFn))
            {
                report = "";
                bufReport = readReport(reportFn);
                prtDoc.DefaultPageSettings.Margins = new Margins(10, 10, 10, 10);
                prtDlgOrg.Document = prtDoc;

                if (prtDlgOrg.ShowDialog() == DialogResult.OK)
                {
                    // The head part serves directly as header; it stays the same on every page.
                    zerlegeReport(out header, out footer, out detail, out trailer, out stepy, out fz);

                    Turnier tu = Turnier.getTurnierById(dbCon, Form1.turnierId);
                    Verein ve = Verein.getVereinById(dbCon, tu.getVeranstalterIdAttr().intValue());
                    // The " Jugend" suffix is added only after the second discipline.
                    jugend = rbAwKombiJgd.Checked ? " Jugend" : "";
                    header = Regex.Replace(header, "\\$disziplin1", cbAwKombiDisziplin1.Text);
                    header = Regex.Replace(header, "\\$disziplin2", cbAwKombiDisziplin2.Text + jugend);
                    header = Regex.Replace(header, "\\$klasse", cbAwKombiKlasse.Text);
                    header = Regex.Replace(header, "\\$leistungsr1", tbAwLr1.Text);
                    header = Regex.Replace(header, "\\$leistungsr2", tbAwLr2.Text);
                    header = Regex.Replace(header, "\\$sollzeit1", tbAwSollZeit1.Text);
                    header = Regex.Replace(header, "\\$sollzeit2", tbAwSollZeit2.Text);
                    header = Regex.Replace(header, "\\$maxzeit1", tbAwMaxZeit1.Text);
                    header = Regex.Replace(header, "\\$maxzeit2", tbAwMaxZeit2.Text);
                    header = Regex.Replace(header, "\\$laenge1", tbAwLaenge1.Text);
                    header = Regex.Replace(header, "\\$laenge2", tbAwLaenge2.Text);
                    header = Regex.Replace(header, "\\$prfltg", tbAwPrfLtg.Text);
                    header = Regex.Replace(header, "\\$vaverein", ve != null ? ve.getVereinAttr().toString() : "");
                    header = Regex.Replace(header, "\\$vaort", tu.getVeranstaltungsortAttr().toString());
                    header = Regex.Replace(header, "\\$vadatum", getPrintHeaderData(tu, "vaDatum"));
                    // $anzahl is the number of grid rows.
                    header = Regex.Replace(header, "\\$anzahl", dgvAwResults.RowCount.ToString());

                    page = 0;
                    posy = 0;
                    bufReport = "";
                    // The grid must be bound to a DataView; rows print in the view's current
                    // order.
                    foreach (DataRowView drv in (DataView)dgvAwResults.DataSource)
                    {
                        // Only a full page causes a break here; the list has no grouping.
                        if (posy >= fz)
                        {
                            page = page + 1;
                            report = report + header + bufReport + Regex.Replace(footer, "\\$page", page.ToString()) + "<morepages>";
                            bufReport = "";
                            posy = 0;
                        }
                        TeilnehmerDisplay t = TeilnehmerDisplay.getTeilnehmerByTeamId(dbConA, Convert.ToInt32(drv["teamid"].ToString()), Form1.turnierId);
                        Hundefuehrer hf = (t != null ? Hundefuehrer.getHundefuehrerById(dbCon, t.getHfIdAttr().intValue()) : null);
                        Hund hd = (t != null ? Hund.getHundById(dbCon, t.getHundeIdAttr().intValue()) : null);

                        string zeile = setPositionsInReport(detail, 0, posy);
                        zeile = Regex.Replace(zeile, "\\$rang", drv["rangges"].ToString());
                        zeile = Regex.Replace(zeile, "\\$startnr", drv["startnr"].ToString());
                        zeile = Regex.Replace(zeile, "\\$hfname", hf != null ? hf.getNachnameAttr().toString() + " " + hf.getVornameAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$hfverein", hf != null ? hf.getVereinAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$hdname", hd != null ? hd.getNameAttr().toString() : "");
                        zeile = Regex.Replace(zeile, "\\$rasse", hd != null ? hd.getRasseAttr().toString() : "");
                        // Each placeholder family exists for run 1, run 2 and the total g; for
                        // example, $pf1 is filled from column pf1.
                        foreach (string lauf in new string[] { "1", "2", "g" })
                        {
                            zeile = Regex.Replace(zeile, "\\$pf" + lauf, drv["pf" + lauf].ToString());
                            zeile = Regex.Replace(zeile, "\\$vw" + lauf, drv["vw" + lauf].ToString());
                            zeile = Regex.Replace(zeile, "\\$zf" + lauf, drv["zf" + lauf].ToString());
                            // lz and ges are parsed and written with two decimals in the current
                            // culture, so a stored 7.5 prints as 7.50 with that culture's decimal
                            // sign.
                            zeile = Regex.Replace(zeile, "\\$lz" + lauf, string.Format("{0:f2}", System.Convert.ToSingle(drv["lz" + lauf].ToString())));
                            zeile = Regex.Replace(zeile, "\\$ges" + lauf, string.Format("{0:f2}", System.Convert.ToSingle(drv["ges" + lauf].ToString())));
                        }
                        zeile = Regex.Replace(zeile, "\\$dis1", drv["dis1"].ToString());
                        zeile = Regex.Replace(zeile, "\\$dis2", drv["dis2"].ToString());
                        bufReport = bufReport + zeile;
                        posy = posy + stepy;
                    }

                    // The last page gets trailer, footer number page+1 and <lastpage>, as in the
                    // start list.
                    report = report + header + bufReport + trailer + Regex.Replace(footer, "\\$page", (page + 1).ToString()) + "<lastpage>";
                    printBuf = report;
                    prtDoc.DocumentName = "rangliste_Kombi_" + cbAwKombiKlasse.Text;
                    printPreviewDlg.Document = prtDoc;
                    printPreviewDlg.ShowDialog();
                }
            }
        }
    }
}
