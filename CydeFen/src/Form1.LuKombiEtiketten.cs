/*
 * Prints combined-result labels for two disciplines of one class from the rows of the results
 * grid. The click handler first fills the reused print dialog with start numbers and handler
 * names, so the user can pick a label format, a start position and an optional selection. It then
 * loads a template file, reads its layout attributes and keeps the text before the repeat block as
 * the header. It appends one filled copy of the repeat block per selected row, splitting pages
 * into the form-level report string. The result is placed in printBuf and shown in the print
 * preview, while the grid's sort and filter are changed for the run and set back at the end of the
 * print branch.
 */
using System;
using System.IO;
using System.Collections;
using System.Data;

using System.Windows.Forms;
using System.Drawing.Printing;
using System.Text.RegularExpressions;

using DBFramework;
using CydeFen;
using AgilityDbBib;
using VerwaltungDbBib;

namespace CydeFen {
	public partial class Form1 : Form {

		#region LUKombiEtiketten
		/// <summary>
		/// Every dialog, database lookup and string build happens in sequence inside this one
		/// handler, using the shared fields prtDlg, bufReport, report, printBuf and prtDoc.
		/// </summary>
		private void btnPrintLuKombiEtiketten_Click(object sender, EventArgs e) {

			// Each run of digits followed by whitespace is removed, so "2 Samstag" becomes
			// "Samstag" for the $datum placeholder.
			string datum = Regex.Replace(cbAwTag.Text, @"\d+\s+(.*?)", "$1" );
			int dis = 0;
			// Only the first character is converted, so "2 Samstag" gives 2 and empty text gives
			// 0. A non-digit first character makes Convert throw.
			int vorlage = (cbAwTag.Text.Length > 0) ? Convert.ToInt16(cbAwTag.Text.Substring(0, 1)) : 0;
			Turnier tl = Turnier.getTurnierById(dbCon, turnierId);

			int vid;
			// Without a tournament the organiser id falls back to 0, and the later club lookup
			// uses that id.
			if( tl != null ) {
				vid = ((DBAttrInt)tl.getVeranstalterIdAttr()).intValue();
			} else {
				vid = 0;
			}
			Verein v1 = Verein.getVereinById( dbCon, vid);
			string vat;
			// The tournament remark becomes $vatyp. An empty remark or a missing tournament gives
			// the fixed text instead.
			if( tl != null && !((DBAttrString)tl.getAnmerkungAttr()).toString().Equals("") ) {
				vat = ((DBAttrString)tl.getAnmerkungAttr()).toString();
			} else {
				vat = "Offenes Turnier";
			}
			// The dialog is created once and kept, so its lists still hold the entries from the
			// previous run and are cleared next.
			if ( prtDlg == null ) {
				prtDlg = new PrintDlg();
			}
			prtDlg.cbLuStartNr.Items.Clear();
			prtDlg.cbLuStarter.Items.Clear();

			DataView dv = (DataView)dgvAwResults.DataSource;

			// Sort and filter are saved so they can be put back at the end of the print branch.
			// Meanwhile the rows are ordered by start number, and rows with dis of 1 or more are
			// hidden.
			string sort = dv.Sort;
			dv.Sort = "startnr";
			string filter = dv.RowFilter;
			dv.RowFilter = dv.RowFilter + " AND dis<1";
			
			ArrayList alStarter = new ArrayList();
			// The start-number list follows the grid order (by startnr), while the handler names
			// are collected separately and sorted alphabetically below.
			foreach (DataGridViewRow dr in dgvAwResults.Rows){

				int teamid = Convert.ToInt32( dr.Cells["teamid"].Value.ToString() );
				TeilnehmerDisplay th = TeilnehmerDisplay.getTeilnehmerByTeamId(dbConA, teamid, turnierId);
				string starter; 
				if( th == null ) {
					starter = "gelöscht";
				} else {
					// Names are built as surname then first name, the same order as hfsort later,
					// because the selection test compares the two texts directly.
					starter = ((DBAttrString)th.getHfNachnameAttr()).toString() + " " + 
							  ((DBAttrString)th.getHfVornameAttr()).toString();
				}
				alStarter.Add( starter );
				prtDlg.cbLuStartNr.Items.Add( dr.Cells["startnr"].Value.ToString() );
			}
			alStarter.Sort();
			for( int i = 0; i < alStarter.Count; i++ ) {
				prtDlg.cbLuStarter.Items.Add( alStarter[i].ToString() );
			}
			prtDlg.cbLuFormat.SelectedIndex = 0;
			prtDlg.gbPrtDlgLu.Visible = true;

			prtDlg.dbCon = dbCon;
			if(  prtDlg.ShowDialog( this ) == DialogResult.OK ) {
				// The index drives the fixed file names below, used only when no format of that
				// name exists in the database.
				int idx = prtDlg.cbLuFormat.SelectedIndex;
				Etiketten et = Etiketten.getEtikettenByName( dbCon, prtDlg.cbLuFormat.Text );

				string fileName;
				float startLeft = (float) 0;
				float txtWidth = (float) 0;
				float txtHeight = (float) 0;
				float startTop = (float) 0;
				if( et != null ) {
					fileName = ((DBAttrString)et.getFileNameAttr()).toString();
					// The format's template name gets "_Kombi" before its extension, and its left
					// correction becomes the starting left offset.
					fileName = Regex.Replace(fileName, @".rpc", "_Kombi.rpc" );
					startLeft = (float)((double)((DBAttrReal)et.getKorLeftAttr()).realValue() + (double)startLeft);
					startTop = ((DBAttrReal)et.getKorTopAttr()).realValue();
					// The chosen format's name, combined file name and both corrections are copied
					// into the record with id 0 and written back with syncMitDB.
					Etiketten et1 = Etiketten.getEtikettenById(dbCon, 0);
					((DBAttrString)et1.getNameAttr()).setValue(prtDlg.cbLuFormat.Text);
					((DBAttrString)et1.getFileNameAttr()).setValue(fileName);
					((DBAttrReal)et1.getKorLeftAttr()).setValue(((DBAttrReal)et.getKorLeftAttr()).realValue());
					((DBAttrReal)et1.getKorTopAttr()).setValue(((DBAttrReal)et.getKorTopAttr()).realValue());
					et1.syncMitDB(dbCon);
				} else {
					// Index 4 or any higher index falls through to the last file name.
					if( idx == 0 ) {
						fileName = "lu_15_cap_Kombi.rpc";
					} else if( idx == 1 ) {
						fileName = "lu_15_Kombi.rpc";
					} else if( idx == 2 ) {
						fileName = "lu_17_Kombi.rpc";
					} else if( idx == 3 ) {
						fileName = "lu_20_Kombi.rpc";
					} else {
						fileName = "lu_20_Herma5069_Kombi.rpc";
					}
				}

				string fn;
				// A separator is added only when the report path does not already end in a
				// backslash.
				if( ReportPath.EndsWith("\\") ) {
					fn = fileName;
				} else {
					fn = "/" + fileName;
				}
				fileName = ReportPath + fn;

				// If the template file does not exist, the handler ends without any message or
				// printing.
				if( System.IO.File.Exists( fileName ) ) {
					FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
					StreamReader sr = new StreamReader(fs);

					bufReport = "";
					if( sr.Peek() != -1 ) {
						do {
							// ReadLine drops the line breaks, so the whole template ends up as one
							// line of text.
							bufReport = bufReport + sr.ReadLine();
						} while (sr.Peek() != -1);
					}
					sr.Close();
					fs.Close();

					string orient = "portrait";
					string format = "";
					// The format tag is taken only if it stands at the very start of the buffer,
					// because of the ^ anchor.
					if( bufReport.IndexOf("<format") > -1 ) {
						format = Regex.Replace(bufReport, @"(?s)^(<format[^>]+>).*$", "$1");
					}
					if( !format.Equals("") ) {
						// Attribute values may use a decimal comma. It is turned into a dot and
						// parsed with the invariant culture, so "w=70,5 " gives 70.5. Each value
						// must be followed by whitespace to match.
						float width = Convert.ToSingle( Regex.Replace(format, @".*?<format.*?w=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture );
						float height = Convert.ToSingle( Regex.Replace(format, @".*?<format.*?h=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture );
						int sum = Convert.ToInt32(Regex.Replace(bufReport, @"(?s).*?<format.*?s=(\d+)\s.*?>.*$", "$1"));
						int zl = Convert.ToInt32(Regex.Replace(bufReport, @"(?s).*?<format.*?z=(\d+)\s.*?>.*$", "$1"));
						// The template's l and t offsets are added to the database corrections
						// already stored in startLeft and startTop.
						startLeft = (float)((double) Convert.ToSingle( Regex.Replace( format, @".*?<format.*?l=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture ) + (double) startLeft);
						startTop = (float)((double) Convert.ToSingle( Regex.Replace( format, @".*?<format.*?t=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture ) + (double) startTop);
						// A column step is used only when s is greater than 1, and a row step only
						// when z is greater than 1. Otherwise the label position does not move in
						// that direction.
						if( sum > 1 ) {
							txtWidth = width;
						} else {
							txtWidth = 0;
						}
						if( zl > 1 ) {
							txtHeight = height;
						} else {
							txtHeight = 0;
						}
						orient = Regex.Replace( format, @".*?<format.*?o=([a-zA-Z]+).*$", "$1");
						// The format tag is removed so it is not printed as part of the header.
						bufReport = Regex.Replace( bufReport, @"(?s)^<format[^>]+>(.*$)", "$1");
					}
					// The inner text of the first repeat element becomes the template for one
					// label.
					string repTyp = Regex.Replace(bufReport, @"(?s).*?<repeat.*?>(.*?)</repeat>.*$", "$1");
					if( !repTyp.Equals("") ) {
						// Step sizes and offsets come from the repeat tag only when no format tag
						// supplied them. In that case mx and my are added to the correction
						// offsets.
						if( format.Equals("") ) {
							txtWidth = Convert.ToSingle( Regex.Replace( bufReport, @"(?s).*?<repeat.*?x=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture );
							txtHeight = Convert.ToSingle( Regex.Replace( bufReport, @"(?s).*?<repeat.*?y=([0-9,]+)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture );
							int rn = Convert.ToInt32(Regex.Replace(bufReport, @"(?s).*?<repeat.*?r=(\d+)\s.*?>.*$", "$1"));
							startLeft = (float)((double) Convert.ToSingle( Regex.Replace( bufReport, @"(?s).*?<repeat.*?mx=(.*?)\s.*?>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture ) + (double) startLeft);
							startTop = (float)((double) Convert.ToSingle( Regex.Replace( bufReport, @"(?s).*?<repeat.*?my=(.*?)>.*$", "$1").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture ) + (double) startTop);
						}
						// Everything from the repeat tag on is cut off, leaving the header text to
						// which the filled labels are appended.
						bufReport = Regex.Replace(bufReport, @"(?s)(.*?)<repeat.*$", "$1");
					}
					// Any orientation other than "portrait", including a value the regex did not
					// find, selects landscape.
					prtDoc.DefaultPageSettings.Landscape = orient.Equals("portrait") ? false : true;

					prtDoc.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;
					prtDoc.PrinterSettings.MinimumPage = 1;
					prtDoc.PrinterSettings.MaximumPage = 10;
					prtDlgOrg.Document = prtDoc;

					if (prtDlgOrg.ShowDialog() == DialogResult.OK){
						// Skipping label positions on a partly used sheet: start position 3 with a
						// row height of 37 starts the first label at 111.
						float vsp = (float) prtDlg.cbLuStartPos.SelectedIndex * txtHeight;
						float hsp = (float) 0;
						float dsz = (float) 0;
						// The offsets in millimetres are divided by 0.254 to get hundredths of an
						// inch, the margin unit, and then reduced by the printer's hard margin.
						// Left 10 with hard margin 17 gives round(39.37) − 17 = 22.
						int mx = (int) (Math.Round( startLeft / 0.254 ) - (double) prtDoc.DefaultPageSettings.HardMarginX);
						int my = (int) (Math.Round( startTop / 0.254 ) - (double) prtDoc.DefaultPageSettings.HardMarginY);
						string starter = "";
						if( !prtDlg.cbLuStarter.Text.Equals("") ) {
							starter = prtDlg.cbLuStarter.Text;
						}
						string[] startnummer = null;
						if( !prtDlg.cbLuStartNr.Text.Equals("") ) {
							// Several start numbers or ranges are separated by semicolons, for
							// example "3;5-7".
							startnummer = Regex.Split( prtDlg.cbLuStartNr.Text, ";" );
						}

						Disziplinen dis1 = Disziplinen.getDisziplinByName( dbConA, cbAwKombiDisziplin1.Text, 1, turnierId);
						Disziplinen dis2 = Disziplinen.getDisziplinByName( dbConA, cbAwKombiDisziplin2.Text, 1, turnierId);
						Klassen kl = Klassen.getKlasseByName( dbConA, cbAwKombiKlasse.Text, 1, turnierId );
						// These counts are the same for every label and fill $anzahl1 and
						// $anzahl2.
						int cond1 = Results.getCountByDisziplinAndKlasse(dbConA, dis1.getDisziplinIdAttr().intValue(), kl.getKlassenIdAttr().intValue(), vorlage, turnierId );
						int cond2 = Results.getCountByDisziplinAndKlasse(dbConA, dis2.getDisziplinIdAttr().intValue(), kl.getKlassenIdAttr().intValue(), vorlage, turnierId );
						int di1 = ((DBAttrInt)dis1.getDisziplinNrAttr()).intValue();
						int di2 = ((DBAttrInt)dis2.getDisziplinNrAttr()).intValue();
						report = "";
						
						foreach (DataGridViewRow dr in dgvAwResults.Rows){
							bool dis1IsNull, dis2IsNull, isDis;

							int teamid = Convert.ToInt32( dr.Cells["teamid"].Value.ToString() );
							TeilnehmerDisplay th = TeilnehmerDisplay.getTeilnehmerByTeamId(dbConA, teamid, turnierId);

							// The course data, and so the judge, depends only on the discipline,
							// class and vorlage, not on the row.
							Parcours p1 = Parcours.getParamSetByIds( dbConA, di1, ((DBAttrInt)kl.getKlassenNrAttr()).intValue(), vorlage, turnierId );
							Parcours p2 = Parcours.getParamSetByIds( dbConA, di2, ((DBAttrInt)kl.getKlassenNrAttr()).intValue(), vorlage, turnierId );
							int richter1;
							if( p1 != null ) {
								richter1 = ((DBAttrInt)p1.getLrIdAttr()).intValue();
							} else {
								richter1 = 0;
							}
							// Judge id 0 is used when no course exists. A null result leaves the
							// judge's name empty.
							Richter dr1 = Richter.getRichterById(dbCon, richter1);
							int richter2;
							if( p2 != null ) {
								richter2 = ((DBAttrInt)p2.getLrIdAttr()).intValue();
							} else {
								richter2 = 0;
							}
							Richter dr2 = Richter.getRichterById(dbCon, richter2);

							string lr1;
							if( dr1 != null ) {
								lr1 = ((DBAttrString)dr1.getVornameAttr()).toString() + " " + 
									  ((DBAttrString)dr1.getNachnameAttr()).toString();
							} else {
								lr1 = "";
							}
							string lr2;
							if( dr2 != null ) {
								lr2 = ((DBAttrString)dr2.getVornameAttr()).toString() + " " + 
									  ((DBAttrString)dr2.getNachnameAttr()).toString();
							} else {
								lr2 = "";
							}

							int hfid = th != null? ((DBAttrInt)th.getHfIdAttr()).intValue(): 0;
							int hdid = th != null? ((DBAttrInt)th.getHundeIdAttr()).intValue(): 0;
							Hundefuehrer hf = Hundefuehrer.getHundefuehrerById(dbCon, hfid);
							Hund hd = Hund.getHundById(dbCon, hdid);
							string hfname;
							if( hf == null ) {
								hfname = "gelöscht";
							} else {
								hfname = ((DBAttrString)hf.getVornameAttr()).toString() + " " + 
										 ((DBAttrString)hf.getNachnameAttr()).toString();
							}
							string hdname;
							if( hd == null ) {
								hdname = "gelöscht";
							} else {
								hdname = ((DBAttrString)hd.getNameAttr()).toString();
							}
							string hfsort;
							if( hf == null ) {
								hfsort = "gelöscht";
							} else {
								hfsort = ((DBAttrString)hf.getNachnameAttr()).toString() + " " + 
										 ((DBAttrString)hf.getVornameAttr()).toString();
							}
							string hfsortiert = hfsort;
							// The start number comes from the participant record, or from the grid
							// cell if that record is missing.
							string startnr = th != null? ((DBAttrInt)th.getStartNrAttr()).toString(): dr.Cells["startnr"].Value.ToString();

							bool print;
							// A label is selected when its handler text matches the chosen name,
							// or when its start number matches any listed entry or range.
							if( !starter.Equals("") && starter.Equals(hfsort)) {
								print = true;
							} else {
								print = false;
							}
							if( startnummer != null && startnummer.Length > 0 ) {
								foreach (string sb in startnummer ) {
									if( !sb.Equals("") ) {
										string sbt = sb.Trim();
										// A dash after the first character marks a range. "5-7"
										// checks 5, 6 and 7, while an entry beginning with a dash
										// is compared as plain text.
										if( sbt.IndexOf("-") > 0 ) {
											short a = Convert.ToInt16(Regex.Replace( sbt, @"(\d+)-.*$", "$1"));
											int last = Convert.ToInt16(Regex.Replace( sbt, @".*?-(\d+)", "$1"));
											for( int j = a; j <= last; j++ ) {
												int k = j;
												print = startnr.Equals(k.ToString())? true: print;
											}
											continue;
										}
										print = startnr.Equals(sbt)? true: print;
									}
								}
							}
							// With neither a name nor start numbers chosen, every visible row gets
							// a label.
							if( (starter.Equals("") && (startnummer == null || startnummer.Length == 0)) || print ) {
								foreach (string st in Regex.Split(repTyp, @"\r\n") ) {
									if( !st.Equals("") ) {
										// Each piece of the repeat block is passed with the
										// current horizontal and vertical offsets before being
										// appended.
										string repStr = setPositionsInReport(st, hsp, vsp);
										bufReport = bufReport + repStr;
									}
								}

								isDis = dr.Cells["dis"].Value.ToString().Equals("0")? false: true;
								dis1IsNull = dr.Cells["dis1"].Value.ToString().Equals("Dis")? true: false;
								dis2IsNull = dr.Cells["dis2"].Value.ToString().Equals("Dis")? true: false;
								float ges1 = Convert.ToSingle( dr.Cells["ges1"].Value.ToString() );
								float ges2 = Convert.ToSingle( dr.Cells["ges2"].Value.ToString() );
								// Each replacement runs over the whole buffer, including the
								// header, so header placeholders take the first printed row's
								// values. Labels filled earlier no longer contain placeholders.
								bufReport = Regex.Replace(bufReport, @"(?s)\$vatyp", vat);
								bufReport = Regex.Replace(bufReport, @"(?s)\$hfname", hfname);
								string hfverband = hf != null? ((DBAttrString)hf.getVerbandAttr()).toString(): "";
								bufReport = Regex.Replace(bufReport, @"(?s)\$hfverband", hfverband);
								bufReport = Regex.Replace(bufReport, @"(?s)\$hdname", hdname);
								string rasse = hd != null? ((DBAttrString)hd.getRasseAttr()).toString(): "";
								bufReport = Regex.Replace(bufReport, @"(?s)\$rasse", rasse);
								bufReport = Regex.Replace(bufReport, @"(?s)\$klasse", ((DBAttrString)kl.getBezeichnungAttr()).toString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$datum", datum);
								bufReport = Regex.Replace(bufReport, @"(?s)\$dsz1", ((DBAttrString)dis1.getNameAttr()).toString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$dszkuerzel1", ((DBAttrString)dis1.getKuerzelAttr()).toString());
								string luDis1 = dis1IsNull? "---": dr.Cells["pf1"].Value.ToString();
								bufReport = Regex.Replace(bufReport, @"(?s)\$pf1", luDis1);
								string luVz = dis1IsNull? "---": dr.Cells["vw1"].Value.ToString();
								bufReport = Regex.Replace(bufReport, @"(?s)\$vw1", luVz);
								string luZf = dis1IsNull? "---": String.Format( "{0:f2}", dr.Cells["zf1"].Value.ToString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$zf1", luZf);
								string luGes = dis1IsNull? "---": String.Format( "{0:f2}", dr.Cells["ges1"].Value.ToString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$ges1", luGes);
								string luLz = dis1IsNull? "---": String.Format( "{0:f2}", dr.Cells["lz1"].Value.ToString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$lz1", luLz);
								string luMst = dis1IsNull? "---": String.Format( "{0:f2}", dr.Cells["msec1"].Value.ToString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$msec1", luMst);
								// The rank shows "Dis" when the discipline result is Dis, "OB"
								// when the total is 26 or more (27.5 gives "OB"), and the grid
								// rank otherwise.
								string luRang = dis1IsNull? "Dis": ges1 < 26? dr.Cells["rang1"].Value.ToString(): "OB";
								bufReport = Regex.Replace(bufReport, @"(?s)\$rang1", luRang);
								int anz1 = cond1;
								bufReport = Regex.Replace(bufReport, @"(?s)\$anzahl1", anz1.ToString());
								string luNote1 = dr.Cells["note1"].Value.ToString();
								string luNote = dis1IsNull? "Dis": dr.Cells["note1"].Value.ToString();
								bufReport = Regex.Replace(bufReport, @"(?s)\$note1", luNote);
								bufReport = Regex.Replace(bufReport, @"(?s)\$lr1", lr1);
								bufReport = Regex.Replace(bufReport, @"(?s)\$dsz2", ((DBAttrString)dis2.getNameAttr()).toString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$dszkuerzel2", ((DBAttrString)dis2.getKuerzelAttr()).toString());
								luDis1 = dis2IsNull? "---": dr.Cells["pf2"].Value.ToString();
								bufReport = Regex.Replace(bufReport, @"(?s)\$pf2", luDis1);
								luVz = dis2IsNull? "---": dr.Cells["vw2"].Value.ToString();
								bufReport = Regex.Replace(bufReport, @"(?s)\$vw2", luVz);
								luZf = dis2IsNull? "---": String.Format( "{0:f2}", dr.Cells["zf2"].Value.ToString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$zf2", luZf);
								luGes = dis2IsNull? "---": String.Format( "{0:f2}", dr.Cells["ges2"].Value.ToString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$ges2", luGes);
								luLz = dis2IsNull? "---": String.Format( "{0:f2}", dr.Cells["lz2"].Value.ToString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$lz2", luLz);
								luMst = dis2IsNull? "---": String.Format( "{0:f2}", dr.Cells["msec2"].Value.ToString());
								bufReport = Regex.Replace(bufReport, @"(?s)\$msec2", luMst);
								luRang = dis2IsNull? "Dis": ges2 < 26? dr.Cells["rang2"].Value.ToString(): "OB";
								bufReport = Regex.Replace(bufReport, @"(?s)\$rang2", luRang);
								int anz2 = cond2;
								bufReport = Regex.Replace(bufReport, @"(?s)\$anzahl2", anz2.ToString());
								string luNote2 = dr.Cells["note2"].Value.ToString();
								luNote = dis2IsNull? "Dis": dr.Cells["note2"].Value.ToString();
								bufReport = Regex.Replace(bufReport, @"(?s)\$note2", luNote);
								bufReport = Regex.Replace(bufReport, @"(?s)\$lr2", lr2);
								// The combined rank becomes "Dis" whenever the row's dis cell is
								// not "0".
								luRang = isDis? "Dis": dr.Cells["rangges"].Value.ToString();
								bufReport = Regex.Replace(bufReport, @"(?s)\$rangkombi", luRang);
								bufReport = Regex.Replace(bufReport, @"(?s)\$prfltg", tbAwPrfLtg.Text);
								bufReport = Regex.Replace(bufReport, @"(?s)\$startnr", dr.Cells["startnr"].Value.ToString());
								int anzkombi = dgvAwResults.RowCount;
								bufReport = Regex.Replace(bufReport, @"(?s)\$anzkombi", anzkombi.ToString());
								string vname;
								if( v1 != null ) {
									vname = ((DBAttrString)v1.getVereinAttr()).toString();
								} else {
									vname = "";
								}
								bufReport = Regex.Replace(bufReport, @"(?s)\$veranstalter", vname);
								bufReport = Regex.Replace(bufReport, @"(?s)\$startnr", dr.Cells["startnr"].Value.ToString());
								int ofall = dgvAwResults.Rows.Count;
								bufReport = Regex.Replace(bufReport, @"(?s)\$ofall", ofall.ToString());

								// After each label, both offsets advance by their step sizes, so a
								// zero step keeps that direction fixed.
								hsp = (float)((double) hsp + (double) txtWidth);
								vsp = (float)((double) vsp + (double) txtHeight);
								dsz = dsz + 1;
								float ml;
								// The usable height is 200 in landscape or 270 in portrait, minus
								// the top offset. In portrait with top 10 and height 37, the
								// eighth label brings vsp to 296 ≥ 260 and starts a new page.
								if( prtDoc.DefaultPageSettings.Landscape ) {
									ml = (float) 200 - startTop;
								} else {
									ml = (float) 270 - startTop;
								}
								if( (double) vsp >= (double) ml ) {
									vsp = (float) 0;
									int b = dis;
									// dis serves as the page counter here, so the first page is
									// named "_Seite_0".
									prtDoc.DocumentName = "LU_Kombiwertung_" + cbAwKombiKlasse.Text + "_Seite_" + b.ToString();
									// Each finished page is closed with the "<morepages>" marker
									// and the buffer starts empty for the next page.
									report = report + bufReport + "<morepages>";
									bufReport = "";

									dsz = 0;
									dis = dis + 1;
								}
							}
						}
						// The preview opens only when some text was built and vsp plus one row
						// height lies strictly between 0 and 287. With zero row height and start
						// position 0, the sum is 0 and nothing is shown.
						double f = (double) vsp + (double) txtHeight;
						if( f > (double)0 && f < (double)287 && !(report + bufReport).Equals("") ) {
							// The last page gets the "<lastpage>" marker, and the full text is
							// handed over in printBuf.
							report = report + bufReport + "<lastpage>";
							printBuf = report;
							prtDoc.DocumentName = "LU_Kombiwertung_" + cbAwKombiKlasse.Text;
							// Negative margins from the hard-margin subtraction are clamped to 0.
							int f1 = mx >= 0? mx: 0;
							prtDoc.DefaultPageSettings.Margins.Left = f1;
							int f2 = my >= 0? my: 0;
							prtDoc.DefaultPageSettings.Margins.Top = f2;
							printPreviewDlg.Document = prtDoc;
							printPreviewDlg.ShowDialog();
						}
						// The sort and filter saved before the run are restored here.
						dv.Sort = sort;
						dv.RowFilter = filter;
						// At least two rows are required so that the cell at index 1,1 exists
						// before the current cell moves back to the first cell.
						if( dgvAwResults.RowCount > 1 ) {
							dgvAwResults.CurrentCell = dgvAwResults[1, 1];
							dgvAwResults.CurrentCell = dgvAwResults[0, 0];
						}
					}
				}
			}
		}
      
		#endregion LUKombiEtiketten
	}
}
