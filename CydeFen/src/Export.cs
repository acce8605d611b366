/*
 * Writes all results of one tournament as a semicolon-separated file. The click handler opens both
 * databases from DBPath, clears the shared csv buffer, then appends the event, the manager, judges
 * and courses, and finally one row per result, each section as a header row followed by data rows
 * through zeile. Only after all sections succeed is the buffer written to the export folder. Class
 * codes for courses and results come from canivaKlasse, steered by the static flags cap and
 * caniva.
 */
using AgilityDbBib;
using DBFramework;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VerwaltungDbBib;

namespace CydeFen
{
	// Export der Ergebnisse eines Turniers im Caniva-Format (wie ImportCaniva es liest) in den Export-Ordner
	public class Export
	{
		public static bool cap;        // Caniva-Klassen aus den Disziplinen und Klassen des Programms bilden
		public static bool caniva;     // die beim Caniva-Import gespeicherten Caniva-Klassen verwenden
		/// <summary>
		/// Both must be set before the click: turnierId selects the tournament in every query,
		/// DBPath is the folder holding both database files.
		/// </summary>
		public static int turnierId;
		public static string DBPath;

		private DBConnect dbCon;
		private DBConnect dbConA;
		/// <summary>
		/// Shared by all export methods; each appends its rows in call order.
		/// </summary>
		private StringBuilder csv = new StringBuilder();

		public void btnStartExport_Click(object sender, EventArgs e)
		{
			dbCon = new DBConnect(DBPath + "/Agility-SelraLor.sqlite");
			dbConA = new DBConnect(DBPath + "/tt-display-agility.db");
			VerwaltungDbBib.Turnier turnier = VerwaltungDbBib.Turnier.getTurnierById(dbCon, turnierId);
			if (turnier == null)
			{
				MessageBox.Show("Es ist kein Turnier ausgewählt.", "Export");
				return;
			}
			string fileName = Form1.ExportPath + "/CanivaExport_" + turnierId + ".csv";
			try
			{
				// Clears the rows of an earlier export, so repeated clicks don't append to old
				// content.
				csv.Length = 0;
				// That makes 60 columns, while the widest section, the participants, has 46.
				csv.Append("CanivaExport" + new string(';', 59) + "\r\n");   // 1. Zeile: Spaltennamen, breiter als jeder Abschnitt
				exportEvent(turnier);
				exportRichter(turnier);
				exportTeilnehmer();
				// UTF8Encoding(false) writes no byte order mark; an existing file of the same name
				// is replaced.
				File.WriteAllText(fileName, csv.ToString(), new UTF8Encoding(false));
				MessageBox.Show("Die Ergebnisse wurden in die Datei " + fileName + " exportiert.", "Export");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Export");
			}
		}

		private void exportEvent(VerwaltungDbBib.Turnier turnier)
		{
			string dateStart = datum(turnier.getDatumVonAttr().toString());
			string name = turnier.getBezeichnungAttr().toString();
			// A name ending in a space plus the formatted start date loses that suffix, so the
			// date appears only in dateStart.
			if (name.EndsWith(" " + dateStart))
			{
				name = name.Substring(0, name.Length - dateStart.Length - 1);
			}
			// A missing club leaves all of its columns empty instead of failing.
			Verein verein = Verein.getVereinById(dbCon, turnier.getVeranstalterIdAttr().intValue());
			TsSet tsSet = TsSet.getTerminschutzSetByTurnierId(dbCon, turnierId);
			// The daily fee is looked up by its name; its standard value gets the unit EUR
			// appended.
			Gebuehr gebuehr = Gebuehr.getGebuehr(dbCon, "Tagesgebühr", turnierId);
			zeile("event_id", "name", "dateStart", "dateEnd", "og", "street", "zipcode", "place", "phone", "email", "homepage", "contact_name", "protectionNumber", "entryFeeInfo");
			zeile(turnierId.ToString(), name, dateStart, datum(turnier.getDatumBisAttr().toString()),
				(verein == null) ? "" : verein.getVereinAttr().toString(),
				(verein == null) ? "" : verein.getStrasseAttr().toString(),
				(verein == null) ? "" : verein.getPlzAttr().toString(),
				turnier.getVeranstaltungsortAttr().toString(),
				(verein == null) ? "" : verein.getTelefonAttr().toString(),
				(verein == null) ? "" : verein.getEmailAttr().toString(),
				(verein == null) ? "" : verein.getWebAttr().toString(),
				(verein == null) ? "" : verein.getAnsprechpartnerAttr().toString(),
				(tsSet == null) ? "" : tsSet.getTerminschutzNr1Attr().toString(),
				(gebuehr == null) ? "" : gebuehr.getStandardAttr().toString() + " EUR");
		}

		private void exportRichter(VerwaltungDbBib.Turnier turnier)
		{
			Richter prfLtg = Richter.getRichterById(dbCon, turnier.getPrfLtgIdAttr().intValue());
			if (prfLtg != null)
			{
				zeile("manager_id", "name", "street", "zipcode", "place", "email", "phone");
				zeile(prfLtg.getRichterIdAttr().intValue().ToString(), prfLtg.getVornameAttr().toString() + " " + prfLtg.getNachnameAttr().toString(),
					prfLtg.getStrasseAttr().toString(), prfLtg.getPlzAttr().toString(), prfLtg.getOrtAttr().toString(),
					prfLtg.getEmailAttr().toString(), prfLtg.getTelefonAttr().toString());
			}
			// Courses are read once and used both for the judges' class lists and for the course
			// section.
			DataTable parcoursListe = Parcours.getParamListById(dbConA, 0, 0, 0, turnierId);
			bool kopf = true;
			// Judge ids are stored as one ';'-separated string; pieces that are not all digits,
			// such as the empty piece after a trailing ';', and ids without a judge record are
			// skipped.
			foreach (string lrId in turnier.getLrIdsAttr().toString().Split(';'))
			{
				Richter richter = Regex.IsMatch(lrId, "^\\d+$") ? Richter.getRichterById(dbCon, Convert.ToInt32(lrId)) : null;
				if (richter == null)
				{
					continue;
				}
				string klassen = "";
				// Collects the class codes of every course judged by this id, joined with spaces,
				// e.g. two courses give "agility-small_1 jumping-small_1".
				foreach (DataRow parcoursRow in parcoursListe.Rows)
				{
					if (parcoursRow["lrid"].ToString().Equals(lrId))
					{
						klassen = klassen + (klassen.Equals("") ? "" : " ") + canivaKlasse(parcoursRow["canivaclass"].ToString(), Convert.ToInt32(parcoursRow["disziplinnr"].ToString()), Convert.ToInt32(parcoursRow["classnr"].ToString()));
					}
				}
				// The header row is written once, before the first judge found; with no judge
				// found there is no judge section at all.
				if (kopf)
				{
					zeile("judge_id", "name", "department");
					kopf = false;
				}
				zeile(lrId, richter.getVornameAttr().toString() + " " + richter.getNachnameAttr().toString(), klassen);
			}
			if (parcoursListe.Rows.Count > 0)
			{
				zeile("Parcour", "type", "length", "speed", "targettime", "maxtime", "factor", "setOffFactor");
			}
			foreach (DataRow parcoursRow in parcoursListe.Rows)
			{
				// One row per course; a course mode of "1" is exported as "2", any other mode as
				// "1".
				zeile(canivaKlasse(parcoursRow["canivaclass"].ToString(), Convert.ToInt32(parcoursRow["disziplinnr"].ToString()), Convert.ToInt32(parcoursRow["classnr"].ToString())),
					parcoursRow["modus"].ToString().Equals("1") ? "2" : "1",
					parcoursRow["laenge"].ToString(),
					hundertstel(parcoursRow["msec"]),
					parcoursRow["stdzeit"].ToString(),
					parcoursRow["maxzeit"].ToString(),
					hundertstel(parcoursRow["maxfaktor"]),
					hundertstel(parcoursRow["faktor"]));
			}
		}

		private void exportTeilnehmer()
		{
			zeile("participant_id", "entryId", "agility", "startNumber", "startOrder", "feeReceived",
				"leader_firstname", "leader_lastname", "leader_memberNumber", "leader_street", "leader_zipcode", "leader_city", "leader_phone", "leader_email", "leader_club", "leader_wdFederationName",
				"owner_firstname", "owner_lastname", "owner_memberNumber", "owner_street", "owner_zipcode", "owner_city", "owner_phone", "owner_email", "owner_club", "owner_wdFederationName",
				"dog_nickname", "dog_name", "dog_chipNr", "dog_tattooNr", "dog_workBookNumber", "dog_zbNr", "dog_race", "dog_litterDay", "dog_vaccination_date_expires", "dog_gender", "dog_height",
				"dis", "time", "dismiss", "faults", "speed", "total", "time_fault", "rank", "note");
			// Rows come sorted by discipline, class and start position, which becomes the row
			// order of the file.
			foreach (DataRow resultRow in Results.getResultList(dbConA, "disziplinsort, classsort, startpos", 0, 0, 0, 0, turnierId).Rows)
			{
				// Results whose team, handler or dog can't be found are left out of the file.
				TeilnehmerDisplay teilnehmer = TeilnehmerDisplay.getTeilnehmerByTeamNr(dbConA, Convert.ToInt32(resultRow["teamid"].ToString()), turnierId);
				if (teilnehmer == null)
				{
					continue;
				}
				Hundefuehrer fuehrer = Hundefuehrer.getHundefuehrerById(dbCon, teilnehmer.getHfIdAttr().intValue());
				Hund hund = Hund.getHundById(dbCon, teilnehmer.getHundeIdAttr().intValue());
				if (fuehrer == null || hund == null)
				{
					continue;
				}
				// When the dog's owner isn't found, the handler is written again as owner, so both
				// person blocks come from a record.
				Hundefuehrer besitzer = Hundefuehrer.getHundefuehrerById(dbCon, hund.getBesitzerIdAttr().intValue()) ?? fuehrer;
				bool dis = resultRow["disq"].ToString().Equals("X");
				string note = resultRow["note"].ToString();
				// A note keeps only the text after its first space: "2 fast run" becomes
				// "NOTE-fast run"; a note without a space, with nothing after it, or on a
				// disqualified run becomes empty.
				note = (dis || note.IndexOf(' ') < 0 || note.Substring(note.IndexOf(' ') + 1).Equals("")) ? "" : "NOTE-" + note.Substring(note.IndexOf(' ') + 1);
				// classsort and disziplinsort serve as the class and discipline numbers for the
				// class-code lookup.
				int klassenNr = Convert.ToInt32(resultRow["classsort"].ToString());
				ArrayList felder = new ArrayList();
				felder.Add(teilnehmer.getForeignIdAttr().intValue().ToString());
				felder.Add(resultRow["teamid"].ToString());
				felder.Add(canivaKlasse(resultRow["canivaclass"].ToString(), Convert.ToInt32(resultRow["disziplinsort"].ToString()), klassenNr));
				felder.Add(resultRow["startnr"].ToString());
				felder.Add(resultRow["startpos"].ToString());
				felder.Add(teilnehmer.getBezahltAttr().intValue() == 1 ? "ja" : "nein");
				// The same ten fields, first for the handler, then for the owner, match the
				// leader_ and owner_ header columns.
				foreach (Hundefuehrer hf in new Hundefuehrer[] { fuehrer, besitzer })
				{
					felder.Add(hf.getVornameAttr().toString());
					felder.Add(hf.getNachnameAttr().toString());
					felder.Add(hf.getMitgliedsnrAttr().toString());
					felder.Add(hf.getStrasseAttr().toString());
					felder.Add(hf.getPlzAttr().toString());
					felder.Add(hf.getOrtAttr().toString());
					felder.Add(hf.getTelefonAttr().toString());
					felder.Add(hf.getEmailAttr().toString());
					felder.Add(hf.getVereinAttr().toString());
					felder.Add(hf.getVerbandAttr().toString());
				}
				felder.Add(hund.getNameAttr().toString());
				felder.Add(hund.getZusatzAttr().toString());
				felder.Add(hund.getChipNrAttr().toString());
				felder.Add(hund.getTaetoNrAttr().toString());
				felder.Add(hund.getLbNrAttr().toString());
				felder.Add(hund.getZbNrAttr().toString());
				felder.Add(hund.getRasseAttr().toString());
				felder.Add(tagMitZeit(hund.getWurftagAttr().toString()));
				felder.Add(tagMitZeit(hund.getImpfdatumAttr().toString()));
				// "h" maps to "f"; every other value, including empty, maps to "m".
				felder.Add(hund.getGeschlechtAttr().toString().Equals("h") ? "f" : "m");
				felder.Add(teilnehmer.getEinmessenAttr().intValue() == 1 ? "0,00" : "");
				felder.Add(dis ? "true" : "false");
				felder.Add(hundertstel(resultRow["laufzeit"]));
				felder.Add(resultRow["verweigerung"].ToString());
				felder.Add(resultRow["fehler"].ToString());
				felder.Add(hundertstel(resultRow["msec"]));
				felder.Add(hundertstel(resultRow["gesamt"]));
				felder.Add(hundertstel(resultRow["zeitfehler"]));
				// A rank of zero or below is written as empty.
				felder.Add(Convert.ToInt32(resultRow["rang"].ToString()) > 0 ? resultRow["rang"].ToString() : "");
				felder.Add(note);
				// The field order must stay in step with the 46 header columns written above.
				zeile((string[])felder.ToArray(typeof(string)));
			}
		}

		// Caniva-Klasse wie ImportCaniva sie den Disziplinen zuordnet, z.B. A1 + Small -> agility-small_1
		private string canivaKlasse(string gespeichert, int disziplinNr, int klassenNr)
		{
			// The stored class is used only when caniva is set, cap is not, and a class was
			// stored; otherwise the code is built from the discipline abbreviation and class name.
			if (caniva && !cap && !gespeichert.Equals(""))
			{
				return gespeichert;
			}
			Disziplinen disziplin = Disziplinen.getDisziplinByDisziplinNr(dbConA, disziplinNr, turnierId);
			Klassen klasse = Klassen.getKlasseByKlassenNr(dbConA, klassenNr, 1, turnierId);
			string kuerzel = (disziplin == null) ? "" : disziplin.getKuerzelAttr().toString();
			string size = (klasse == null) ? "" : klasse.getBezeichnungAttr().toString().ToLower();
			string muster;
			// The digit of A, J or S codes becomes the level, e.g. J2 with class Medium gives
			// jumping-medium_2; unknown abbreviations fall back to the stored class, or to the
			// abbreviation itself when none was stored.
			if (Regex.IsMatch(kuerzel, "^A[1-3]$")) muster = "agility-size_" + kuerzel.Substring(1);
			else if (Regex.IsMatch(kuerzel, "^J[1-3]$")) muster = "jumping-size_" + kuerzel.Substring(1);
			else if (Regex.IsMatch(kuerzel, "^S[1-3]$")) muster = "game-size_" + kuerzel.Substring(1);
			else if (kuerzel.Equals("OJ")) muster = "jumping_open-size";
			else if (kuerzel.Equals("OJS")) muster = "jumping_open_senior";
			else if (kuerzel.Equals("JS")) muster = "jumping_senior-size";
			else if (kuerzel.Equals("S0")) muster = "game_a1_a2-size";
			else if (kuerzel.Equals("OAS")) muster = "open_senior-size";
			else if (kuerzel.Equals("AS")) muster = "senior_size";
			else return gespeichert.Equals("") ? kuerzel : gespeichert;
			// Every "size" is replaced by the lower-cased class name; a missing class gives an
			// empty name, e.g. agility-_1, and jumping_open_senior has nothing to replace.
			return muster.Replace("size", size);
		}

		// yyyymmdd -> dd.mm.yyyy
		private static string datum(string datum)
		{
			// Input that doesn't start with eight digits is returned unchanged; anything after the
			// eight digits is dropped.
			return Regex.Replace(datum, "^(\\d{4})(\\d{2})(\\d{2}).*$", "$3.$2.$1");
		}

		private static string tagMitZeit(string datum)
		{
			// Empty stays empty, so no bare time is written.
			return datum.Equals("") ? "" : Export.datum(datum) + " 00:00:00";
		}

		// Werte mit zwei Nachkommastellen (Zeiten, Geschwindigkeiten, Faktoren)
		private static string hundertstel(object wert)
		{
			// Two decimals with the current culture's separator, e.g. 7.5 gives 7.50, with a comma
			// under a German culture.
			return Convert.ToDouble(wert).ToString("0.00");
		}

		private void zeile(params string[] felder)
		{
			for (int i = 0; i < felder.Length; i++)
			{
				string feld = felder[i] ?? "";
				// Fields holding a separator, a quote or a line break are quoted with inner quotes
				// doubled, e.g. a"b becomes "a""b".
				if (feld.IndexOfAny(new char[] { ';', '"', '\r', '\n' }) > -1)
				{
					feld = "\"" + feld.Replace("\"", "\"\"") + "\"";
				}
				// The separator goes only between fields; every row ends with CRLF.
				csv.Append((i > 0 ? ";" : "") + feld);
			}
			csv.Append("\r\n");
		}
	}
}
