/*
 * Builds and previews the ranking printout for the selected class and discipline of the current
 * tournament from a text template with tagged sections. The template file is read into one string
 * and split with regular expressions into a head, a page footer, an optional format tag, a
 * repeated detail block and a trailer. Its $-placeholders are filled from form fields, database
 * records and the rows behind the results grid. Pages are collected into the report string,
 * separated by <morepages> and closed by <lastpage>, and handed to the print preview through
 * printBuf, which is emptied again once the preview closes. Afterwards bit 2 is set in the
 * tournament's printed flags and written back to the database.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;
using DBFramework;
using VerwaltungDbBib;
using AgilityDbBib;

namespace CydeFen
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// The combined-ranking tab goes to its own print routine. Otherwise only the ranking
        /// button picks a template, so for any other sender the file name stays empty, File.Exists
        /// fails and nothing is printed.
        /// </summary>
        void btnPrtResultListe_Click(object sender, System.EventArgs e)
        {
            int pos, posx, posy, stepx, stepy, page, nr, reportAdd, reportSubt;
            VerwaltungDbBib.Turnier tu;
            VerwaltungDbBib.Hundefuehrer hf;
            VerwaltungDbBib.Hund hd;
            string reportFn, header, detail, footer, trailer, format, impr, hfname, hdname, prozDlr, key, jugend;
            bool dis;

            int sec, tage, versTage, versIdx;
            float bot, sz, yf;
            float mxz;
            float hd_hy = 0;
            double fz;

            if (tabCtlAuswertung.SelectedTab.Equals(tabAwKombi))
            {
                btnPrintKombiWertung_Click(sender, e);
            }

            else
            {
                impr = "";
                reportFn = "";
                page = 0;
                pos = 0;
                posx = 0;
                posy = 0;
                stepx = 0;
                stepy = 0;
                nr = 0;
                versTage = 0;
                versIdx = 0;
                bot = 0;
                mxz = 0;

                sz = 0;
                tu = VerwaltungDbBib.Turnier.getTurnierById(dbCon, Form1.turnierId);
                // tage starts as the tournament's protection-days value but is overwritten by the
                // template's z attribute when a format tag is present.
                tage = ((DBAttrInt)tu.getSchutzTageAttr()).intValue();

                if (sender.Equals(btnAwPrtRangliste))
                {
                    reportFn = ReportPath + "/rangliste.rpc";
                }

                if (File.Exists(reportFn))
                {
                    FileStream fs = new FileStream(reportFn, FileMode.Open, FileAccess.Read);
                    StreamReader reader = new StreamReader((Stream)fs);
                    bufReport = "";
                    report = "";

                    // Lines are joined with no separator, so the buffer holds no line breaks and
                    // the patterns below that lack (?s) still match across the whole template.
                    if (reader.Peek() != -1)
                    {
                        do
                        {
                            bufReport = bufReport + reader.ReadLine();
                        } while (reader.Peek() != -1);
                    }

                    reader.Close();
                    fs.Close();

                    // This orientation is set before the dialog (portrait for these three buttons,
                    // landscape otherwise) and is replaced later by the template's o attribute or
                    // the portrait default.
                    if (sender.Equals(btnEinmessenPrt) || sender.Equals(btnStartlistePrt) || sender.Equals(btnAwPrtRangliste))
                    {
                        dis = false;
                    }
                    else
                    {
                        dis = true;
                    }

                    prtDoc.DefaultPageSettings.Landscape = dis;
                    prtDoc.DefaultPageSettings.Margins = new Margins(10, 10, 10, 10);
                    prtDoc.PrinterSettings.PrintRange = PrintRange.SomePages;
                    prtDoc.PrinterSettings.MinimumPage = 99;
                    prtDlgOrg.Document = prtDoc;
                    DialogResult result = prtDlgOrg.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        // Each pattern consumes the whole string and keeps only the group, so
                        // header and footer become the inner text of the first <head> and <pages>
                        // sections; without such a section Replace returns the template unchanged.
                        header = Regex.Replace(bufReport, ".*?<head>(.*?)</head>.*$", "$1");
                        footer = Regex.Replace(bufReport, ".*?<pages>(.*?)</pages>.*$", "$1");
                        footer = Regex.Replace(footer, "\\$version", version);
                        // Both sections are removed so the remaining template holds only the
                        // format tag, body text, repeat block and trailer.
                        bufReport = Regex.Replace(bufReport, "<head>(.*?)</head>", "");
                        bufReport = Regex.Replace(bufReport, "<pages>.*?</pages>", "");
                        prozDlr = "portrait";

                        if (bufReport.IndexOf("<format") > -1)
                        {
                            // Captures the opening <format ...> tag at the start of the template.
                            format = Regex.Replace(bufReport, "(?s)^(<format[^>]+>).*$", "$1");
                        }
                        else
                        {
                            format = "";
                        }

                        if (!format.Equals(""))
                        {
                            // Attributes may use a decimal comma. It is turned into a point and
                            // parsed with the invariant culture, so "2,5" gives 2.5 whatever the
                            // system locale.
                            hd_hy = System.Convert.ToSingle(Regex.Replace(format, ".*?<format.*?hy=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            yf = System.Convert.ToSingle(Regex.Replace(format, ".*?<format.*?w=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            sz = System.Convert.ToSingle(Regex.Replace(format, ".*?<format.*?h=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            versTage = System.Convert.ToInt32(Regex.Replace(bufReport, "(?s).*?<format.*?z=(\\d+)\\s.*?>.*$", "$1"));
                            versIdx = System.Convert.ToInt32(Regex.Replace(bufReport, "(?s).*?<format.*?s=(\\d+)\\s.*?>.*$", "$1"));
                            tage = System.Convert.ToInt32(Regex.Replace(bufReport, "(?s).*?<format.*?z=(\\d+)\\s.*?>.*$", "$1"));
                            mxz = System.Convert.ToSingle(Regex.Replace(format, ".*?<format.*?l=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            bot = System.Convert.ToSingle(Regex.Replace(format, ".*?<format.*?t=([0-9,]+)\\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                            // s and z switch stepping on. With s=1 the detail blocks stay in one
                            // column (stepx 0), and with s>1 each row moves right by w; likewise
                            // z>1 moves each row down by h, e.g. z=2, h=5 gives stepy 5.
                            if (versIdx > 1)
                            {
                                stepx = (int)yf;
                            }
                            else
                            {
                                stepx = 0;
                            }

                            if (versTage > 1)
                            {
                                stepy = (int)sz;
                            }
                            else
                            {
                                stepy = 0;
                            }

                            // o is read as letters only; any value other than "portrait" later
                            // yields landscape.
                            prozDlr = Regex.Replace(format, ".*?<format.*?o=([a-zA-Z]+).*$", "$1");
                            bufReport = Regex.Replace(bufReport, "(?s)^<format[^>]+>(.*$)", "$1");
                        }

                        // detail is the content between <repeat ...> and </repeat>, the template
                        // for one result row; trailer is everything after </repeat>.
                        detail = Regex.Replace(bufReport, ".*?<repeat.*?>(.*?)</repeat>.*$", "$1");
                        trailer = Regex.Replace(bufReport, ".*?</repeat>(.*$)", "$1");

                        if (!detail.Equals(""))
                        {
                            if (format.Equals(""))
                            {
                                // Without a format tag the steps come from the repeat tag, which
                                // must then carry numeric x= and y= values followed by whitespace,
                                // or Convert.ToInt32 throws a FormatException.
                                stepx = System.Convert.ToInt32(Regex.Replace(bufReport, ".*?<repeat x=(\\d+)\\s.*?>.*$", "$1"));
                                stepy = System.Convert.ToInt32(Regex.Replace(bufReport, ".*?<repeat.*?y=(\\d+)\\s.*?>.*$", "$1"));
                                System.Convert.ToInt32(Regex.Replace(bufReport, ".*?<repeat.*?r=(.*?)>.*$", "$1"));
                            }

                            // Cutting from <repeat to the end leaves only the text before the
                            // repeat block, which starts the first page's body.
                            bufReport = Regex.Replace(bufReport, "<repeat.*$", "");
                        }

                        tu = VerwaltungDbBib.Turnier.getTurnierById(dbCon, Form1.turnierId);
                        VerwaltungDbBib.Verein ve = VerwaltungDbBib.Verein.getVereinById(dbCon, ((DBAttrInt)tu.getVeranstalterIdAttr()).intValue());
                        string veranstaltungsDatum = getPrintHeaderData(tu, "vaDatum");
                        // Only the first character is read, so a day entry beginning with "2"
                        // gives 2.
                        int tag = (cbAwTag.Text.Length > 0) ? System.Convert.ToInt16(cbAwTag.Text.Substring(0, 1)) : 0; // Leere ergibt tag 0, Leistungstab ohne Parcours
                        string klasse = cbAwElKlasse.Text;
                        string disziplin = cbAwElDisziplin.Text;

                        Klassen _Klassen = Klassen.getKlasseByName(dbConA, klasse, 1, Form1.turnierId);
                        Disziplinen _Disziplin = Disziplinen.getDisziplinByName(dbConA, disziplin, 1, Form1.turnierId);
                        // The course lookup needs the discipline and class numbers plus the day;
                        // when no course is found the judge id falls back to 0.
                        Parcours _Parcours = Parcours.getParamSetByIds(dbConA, ((DBAttrInt)_Disziplin.getDisziplinNrAttr()).intValue(), ((DBAttrInt)_Klassen.getKlassenNrAttr()).intValue(), tag, Form1.turnierId);
                        int _richterId;

                        if (_Parcours != null)
                        {
                            _richterId = ((DBAttrInt)_Parcours.getLrIdAttr()).intValue();
                        }
                        else
                        {
                            _richterId = 0;
                        }

                        VerwaltungDbBib.Richter rLr = VerwaltungDbBib.Richter.getRichterById(dbCon, _richterId);
                        // These header values are taken as shown in the evaluation text boxes, not
                        // from the database.
                        header = Regex.Replace(header, "\\$faktor", tbAwFaktor1.Text);
                        header = Regex.Replace(header, "\\$sollzeit", tbAwSollZeit1.Text);
                        header = Regex.Replace(header, "\\$maxzeit", tbAwMaxZeit1.Text);
                        header = Regex.Replace(header, "\\$msec", tbAwMSec1.Text);
                        header = Regex.Replace(header, "\\$laenge", tbAwLaenge1.Text);
                        header = Regex.Replace(header, "\\$leistungsr", tbAwLr1.Text);
                        header = Regex.Replace(header, "\\$vaverein", ((DBAttrString)ve.getVereinAttr()).toString());
                        header = Regex.Replace(header, "\\$vaort", ((DBAttrString)tu.getVeranstaltungsortAttr()).toString());
                        header = Regex.Replace(header, "\\$vadatum", veranstaltungsDatum);
                        header = Regex.Replace(header, "\\$prfltg", tbAwPrfLtg.Text);

                        if (rbAwElJgd.Checked)
                        {
                            jugend = " Jugend";
                        }
                        else
                        {
                            jugend = "";
                        }

                        header = Regex.Replace(header, "\\$disziplin", ((DBAttrString)_Disziplin.getNameAttr()).toString() + jugend);
                        header = Regex.Replace(header, "\\$klasse", ((DBAttrString)_Klassen.getBezeichnungAttr()).toString());
                        int anz = dgvAwResults.RowCount;
                        header = Regex.Replace(header, "\\$anzahl", anz.ToString());
                        // Template margins l and t are divided by 0.254 to give hundredths of an
                        // inch, the unit of printer margins, e.g. l=10 gives 39.37, rounded to 39.
                        // Negative results are clamped to 0 below.
                        sec = (int)Math.Round(mxz / 0.254);
                        pos = (int)Math.Round(bot / 0.254);
                        prtDoc.DefaultPageSettings.Margins.Left = (sec >= 0) ? sec : 0;
                        prtDoc.DefaultPageSettings.Margins.Top = (pos >= 0) ? pos : 0;

                        // Landscape unless the orientation is exactly "portrait"; without a format
                        // tag prozDlr keeps its default "portrait".
                        if (!prozDlr.Equals("") && prozDlr.Equals("portrait"))
                        {
                            prtDoc.DefaultPageSettings.Landscape = false;
                        }
                        else
                        {
                            prtDoc.DefaultPageSettings.Landscape = true;
                        }
                        int _lrKlTeamId;
                        // Iterates the grid's DataView, so rows print in the view's current sort
                        // and filter order.
                        foreach (System.Data.DataRowView drv in (DataView)dgvAwResults.DataSource)
                        {
                            // If no participant is found for the team, handler and dog ids become
                            // 0, names print as "gelöscht" and the start number comes from the row
                            // itself.
                            _lrKlTeamId = Convert.ToInt32(drv["teamid"].ToString());
                            TeilnehmerDisplay t = TeilnehmerDisplay.getTeilnehmerByTeamId(dbConA, _lrKlTeamId, Form1.turnierId);
                            int _lrKlHfId = t != null ? ((DBAttrInt)t.getHfIdAttr()).intValue() : 0;
                            int _lrKlHdId = t != null ? ((DBAttrInt)t.getHundeIdAttr()).intValue() : 0;
                            hf = VerwaltungDbBib.Hundefuehrer.getHundefuehrerById(dbCon, _lrKlHfId);
                            hd = VerwaltungDbBib.Hund.getHundById(dbCon, _lrKlHdId);
                            hfname = hf != null ? ((DBAttrString)hf.getNachnameAttr()).toString() + " " + ((DBAttrString)hf.getVornameAttr()).toString() : "gelöscht";
                            hdname = hd != null ? ((DBAttrString)hd.getNameAttr()).toString() : "gelöscht";
                            key = t != null ? ((DBAttrInt)t.getStartNrAttr()).toString() : drv["startnr"].ToString();

                            reportAdd = 0;
                            // impr keeps the unfilled row template, so each row starts from fresh
                            // placeholders; detail is restored from it at the end of the loop
                            // body.
                            impr = detail;
                            // Positions are applied before they advance, so the first row of each
                            // page sits at y 0 and the first row overall at 0,0.
                            detail = setPositionsInReport(detail, posx, posy);
                            detail = Regex.Replace(detail, "\\$startnr", key);
                            detail = Regex.Replace(detail, "\\$hfname", hfname);
                            detail = Regex.Replace(detail, "\\$hfverband", hf != null ? ((DBAttrString)hf.getVerbandAttr()).toString() : "");
                            string zeichen;

                            // The ", " separator is used only when the federation text is
                            // non-empty, so the club name is not preceded by a lone comma.
                            if (hf == null || ((DBAttrString)hf.getVerbandAttr()).toString().Equals(""))
                            {
                                zeichen = "";
                            }
                            else
                            {
                                zeichen = ", ";
                            }

                            detail = Regex.Replace(detail, "\\$hfverein", hf != null ? zeichen + ((DBAttrString)hf.getVereinAttr()).toString() : "");
                            detail = Regex.Replace(detail, "\\$hdname", hdname);
                            detail = Regex.Replace(detail, "\\$rasse", hd != null ? ((DBAttrString)hd.getRasseAttr()).toString() : "");
                            detail = Regex.Replace(detail, "\\$note", drv["note"].ToString());
                            dis = (!drv["disq"].ToString().Equals("")) ? true : false;
                            detail = Regex.Replace(detail, "\\$rang", drv["rang"].ToString());
                            detail = Regex.Replace(detail, "\\$vw", drv["verweigerung"].ToString());
                            detail = Regex.Replace(detail, "\\$pf", drv["fehler"].ToString());
                            // Time values are parsed with Convert.ToSingle and printed with two
                            // decimals, e.g. 3.5 becomes "3.50" with the current culture's
                            // separator; an empty cell makes ToSingle throw.
                            detail = Regex.Replace(detail, "\\$zeitfehler", string.Format("{0:f2}", System.Convert.ToSingle(drv["zeitfehler"].ToString())));
                            detail = Regex.Replace(detail, "\\$laufzeit", string.Format("{0:f2}", System.Convert.ToSingle(drv["laufzeit"].ToString())));
                            detail = Regex.Replace(detail, "\\$gesamt", string.Format("{0:f2}", System.Convert.ToSingle(drv["gesamt"].ToString())));
                            detail = Regex.Replace(detail, "\\$msec", string.Format("{0:f2}", System.Convert.ToSingle(drv["msec"].ToString())));
                            // Advancing here means the page-break test below sees the position of
                            // the next row.
                            posx = posx + stepx;
                            posy = posy + stepy;

                            nr = nr + 1;

                            bufReport = bufReport + detail;
                            reportSubt = posx;
                            // Any "+x" left in the accumulated body is replaced with "+" and the
                            // already advanced x position.
                            bufReport = Regex.Replace(bufReport, "\\+x", "+" + reportSubt.ToString());

                            // Usable height is 200 in landscape and 270 in portrait, minus the top
                            // margin t and header height hy. E.g. portrait, t=15, hy=40 gives 215;
                            // with stepy 5, posy reaches 215 after the 43rd row, so a page holds
                            // 43 rows. With stepy 0 no break ever happens.
                            if (prtDoc.DefaultPageSettings.Landscape)
                            {
                                fz = 200 - bot - hd_hy;
                            }
                            else
                            {
                                fz = 270 - bot - hd_hy;
                            }

                            if (posy >= fz)
                            {
                                // A full page is header, body and footer with $page set, then
                                // <morepages>. The body is cleared and y reset, so text before the
                                // repeat block appears only on the first page.
                                page = page + 1;
                                posy = 0;
                                reportSubt = page;
                                report = report + header + bufReport + Regex.Replace(footer, "\\$page", reportSubt.ToString()) + "<morepages>";
                                bufReport = "";
                                nr = 0;
                            }

                            detail = impr;
                        }

                        // The last page gets the trailer, a footer numbered page+1 (1 if no break
                        // happened) and the <lastpage> marker.
                        bufReport = header + bufReport + trailer;
                        reportSubt = page + 1;
                        report = report + bufReport + Regex.Replace(footer, "\\$page", reportSubt.ToString()) + "<lastpage>";
                        // printBuf holds the whole report only while the modal preview is open and
                        // is emptied right after it.
                        printBuf = report;
                        string repdlr = Regex.Replace(Path.GetFileName(reportFn), "\\.rpc", "");
                        // The document name joins the template file name without .rpc, the
                        // discipline and the class, separated by underscores.
                        prtDoc.DocumentName = repdlr + "_" + ((DBAttrString)_Disziplin.getNameAttr()).toString() + "_" + ((DBAttrString)_Klassen.getBezeichnungAttr()).toString();
                        // The margins are applied again right before the preview opens.
                        prtDoc.DefaultPageSettings.Margins.Left = (sec >= 0) ? sec : 0;
                        prtDoc.DefaultPageSettings.Margins.Top = (pos >= 0) ? pos : 0;
                        printPreviewDlg.Document = prtDoc;
                        printPreviewDlg.ShowDialog();
                        printBuf = "";
                        ((DBAttrInt)tu.getPrintedAttr()).setValue(((DBAttrInt)tu.getPrintedAttr()).intValue() | 2);
                        // Bit 2 is now set in the printed flags, keeping the other bits, whether
                        // or not the preview was printed; the button icon is switched and
                        // syncMitDB stores the change.
                        btnPrtIdentListe.Image = imgList16.Images[10];
                        tu.syncMitDB(dbCon);
                    }
                }
            }
        }
    }
}
