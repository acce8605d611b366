/*
 * Fills a report template with tournament data by replacing $-prefixed placeholders with values
 * from a result row, the handler, the owner, the dog and the event. In team mode the method loads
 * every member of the row's team through Team and fills placeholders suffixed with each member's
 * section. In single mode it fills unsuffixed placeholders from one handler and one dog. Handlers,
 * dogs, the tournament and the club are fetched by id through dbCon, and the static turnierId must
 * hold the running event before the call, since it picks the team members and the event header.
 * Certain leftover placeholders are stripped at the end.
 */
using System;
using System.Windows.Forms;
using System.Web.UI;

using VerwaltungDbBib;
using System.Text.RegularExpressions;

using DBFramework;
using CydeFen;
using System.Data.SqlClient;

namespace CydeFen
{
    public partial class Form1: Form
    {
        /// <summary>
        /// Shared by every Form1 instance; replaceReportVars reads it to limit team member lookups
        /// to this event and, when it is above 3, to fill the event date and organizer.
        /// </summary>
        public static int turnierId; // für die laufende Veranstalteung die TurnierId einspeichern


        /// <summary>
        /// Returns the report with its placeholders replaced; each Regex.Replace replaces every
        /// occurrence of its pattern, so a placeholder used several times is filled everywhere. The
        /// row must carry the columns the chosen mode reads (csc, shy, startnr_mannschaft and
        /// cscmannschaft or shymannschaft for teams; startnummer, gl1, gl2, gl5, hundefuehrerid and
        /// hundeid otherwise), or the indexer throws.
        /// </summary>
        private string replaceReportVars(System.Data.DataRow row, string report, bool mannschaft)
        {
            Hund hund;
            Hundefuehrer hf;

            if (mannschaft)
            {
                string geschlecht;
                string shy;
                
                // A csc value of "1" marks the row as csc; any other value, including a DBNull,
                // which prints as empty, is handled as shy in the branches below.
                if (row["csc"].ToString().Equals("1"))
                {
                    geschlecht = "X";
                }
                else
                {
                    geschlecht = "";
                }
                report = Regex.Replace(report, "\\$csc", geschlecht);
                if (row["shy"].ToString().Equals("1"))
                {
                    shy = "X";
                }
                else
                {
                    shy = "";
                }
                // The shy flag fills the $shorty placeholder, not one named $shy.
                report = Regex.Replace(report, "\\$shorty", shy);
                report = Regex.Replace(report, "\\$startnr", row["startnr_mannschaft"].ToString());

                string mannschaftName;
                if (row["csc"].ToString().Equals("1"))
                {
                    mannschaftName = row["cscmannschaft"].ToString();
                    
                }
                else 
                { 
                    mannschaftName = row["shymannschaft"].ToString();
                }
                // The team name follows the same csc/shy choice, taken from cscmannschaft or
                // shymannschaft.
                report = Regex.Replace(report, "\\$mannschaft", mannschaftName);

                System.Data.DataTable results;
                if (row["csc"].ToString().Equals("1"))
                {
                    // The team name selects which members are loaded; only members registered for
                    // the event in turnierId come back.
                    results = Team.getTeamsOfCscMannschaft(dbCon, row["cscmannschaft"].ToString(), turnierId);
                }
                else
                {
                    results = Team.getTeamsOfShyMannschaft(dbCon, row["shymannschaft"].ToString(), turnierId);
                }
                string section;
                // Each member row fills its own set of placeholders: the member's section is
                // appended to every placeholder name, so with section "2" the pattern $hdname
                // becomes $hdname2 and the members land in separate slots of the same template.
                foreach (System.Data.DataRow theRow in results.Rows)
                {
                    if (theRow["csc"].ToString().Equals("1"))
                    {
                        section = theRow["cscsection"].ToString();
                    }
                    else
                    {
                        section = theRow["shysection"].ToString();
                    }
                    // Convert.ToInt32 throws if hundefuehrerid is empty or not numeric, which
                    // aborts the whole report.
                    hf = Hundefuehrer.getHundefuehrerById(dbCon, Convert.ToInt32(theRow["hundefuehrerid"].ToString()));
                    report = Regex.Replace(report, "\\$hfnachname" + section, hf.getNachnameAttr().toString());
                    report = Regex.Replace(report, "\\$hfvorname" + section, hf.getVornameAttr().toString());
                    // The full name puts the surname first, then the first name, separated by one
                    // space.
                    report = Regex.Replace(report, "\\$hfname" + section, hf.getNachnameAttr().toString() + " " + hf.getVornameAttr().toString());
                    report = Regex.Replace(report, "\\$hfstraße" + section, hf.getStrasseAttr().toString());
                    report = Regex.Replace(report, "\\$hfplzort" + section, hf.getPlzAttr().toString() + " " + hf.getOrtAttr().toString());
                    report = Regex.Replace(report, "\\$hftelefon" + section, hf.getTelefonAttr().toString());
                    report = Regex.Replace(report, "\\$hfverein" + section, hf.getVereinAttr().toString());
                    report = Regex.Replace(report, "\\$hfmtglnr" + section, hf.getMitgliedsnrAttr().toString());
                    report = Regex.Replace(report, "\\$hfverband" + section, hf.getVerbandAttr().toString());
                    // Gender boxes: "m" ticks $männlich, "w" ticks $weiblich, and any other value
                    // leaves both empty.
                    if (hf.getGeschlechtAttr().toString().Equals("m"))
                    {
                        geschlecht = "X";
                    }
                    else
                    {
                        geschlecht = "";
                    }
                    report = Regex.Replace(report, "\\$männlich" + section, geschlecht);
                    if (hf.getGeschlechtAttr().toString().Equals("w"))
                    {
                        geschlecht = "X";
                    }
                    else
                    {
                        geschlecht = "";
                    }
                    report = Regex.Replace(report, "\\$weiblich" + section, geschlecht);
                    // An eight-digit value read as year, month and day is rewritten as
                    // day.month.year, so YYYYMMDD becomes DD.MM.YYYY; a value that does not match
                    // the pattern passes through unchanged.
                    report = Regex.Replace(report, "\\$hfgeburtstag" + section, Regex.Replace(hf.getGeburtstagAttr().toString(), @"(\d\d\d\d)(\d\d)(\d\d)", "$3.$2.$1"));
                    // The dog comes from the member row's hundeid, so every member contributes its
                    // own dog to its section.
                    hund = Hund.getHundById(dbCon, Convert.ToInt32(theRow["hundeid"].ToString()));
                    report = Regex.Replace(report, "\\$hdname" + section, hund.getNameAttr().toString());
                    report = Regex.Replace(report, "\\$hdrasse" + section, hund.getRasseAttr().toString());

                    // The day group is \d+, so every digit after the month goes into the day; a
                    // seven-digit value with a one-digit day still converts.
                    if (Regex.Matches(hund.getWurftagAttr().toString(), @"(\d\d\d\d)(\d\d)(\d+)") != null)
                    {
                        report = Regex.Replace(report, "\\$hdwurftag" + section, Regex.Replace(hund.getWurftagAttr().toString(), @"(\d\d\d\d)(\d\d)(\d+)", "$3.$2.$1"));
                    }
                    else
                    {
                        report = Regex.Replace(report, "\\$hdwurftag" + section, hund.getWurftagAttr().toString());
                    }

                    if (Regex.Matches(hund.getImpfdatumAttr().toString(), @"(\d\d\d\d)(\d\d)(\d+)") != null)
                    {
                        report = Regex.Replace(report, "\\$hdimpfung" + section, Regex.Replace(hund.getImpfdatumAttr().toString(), @"(\d\d\d\d)(\d\d)(\d+)", "$3.$2.$1"));
                    }
                    else {
                        report = Regex.Replace(report, "\\$hdimpfung" + section, hund.getImpfdatumAttr().toString());
                    }
                    report = Regex.Replace(report, "\\$hdlbnr" + section, hund.getLbNrAttr().toString());
                    report = Regex.Replace(report, "\\$hdfarbe" + section, hund.getFarbeAttr().toString());
                    report = Regex.Replace(report, "\\$hdarzt" + section, hund.getTierarztAttr().toString());
                    // Dog sex uses "r" for $rüde and "h" for $hündin; any other value leaves both
                    // boxes empty.
                    if (hund.getGeschlechtAttr().toString().Equals("r"))
                    {
                        geschlecht = "X";
                    }
                    else
                    {
                        geschlecht = "";
                    }
                    report = Regex.Replace(report, "\\$rüde" + section, geschlecht);
                    if (hund.getGeschlechtAttr().toString().Equals("h"))
                    {
                        geschlecht = "X";
                    }
                    else
                    {
                        geschlecht = "";
                    }
                    report = Regex.Replace(report, "\\$hündin" + section, geschlecht);
                    string id;
                    // The identification number falls back from chip to tattoo, then ZB, then
                    // registration number; the first non-empty one wins, and if all are empty the
                    // placeholder becomes empty.
                    id = hund.getChipNrAttr().toString();
                    if (id.Equals(""))
                    {
                        id = hund.getTaetoNrAttr().toString();
                    }
                    if (id.Equals(""))
                    {
                        id = hund.getZbNrAttr().toString();
                    }
                    if (id.Equals(""))
                    {
                        id = hund.getRegNrAttr().toString();
                    }
                    report = Regex.Replace(report, "\\$hdidentnr" + section, id);
                    // hf is reused for the dog's owner, looked up by the owner id stored on the
                    // dog; the $hb placeholders below are the owner's counterparts of the $hf
                    // ones.
                    hf = Hundefuehrer.getHundefuehrerById(dbCon, hund.getBesitzerIdAttr().intValue());
                    report = Regex.Replace(report, "\\$hbnachname" + section, hf.getNachnameAttr().toString());
                    report = Regex.Replace(report, "\\$hbvorname" + section, hf.getVornameAttr().toString());
                    report = Regex.Replace(report, "\\$hbname" + section, hf.getNachnameAttr().toString() + " " + hf.getVornameAttr().toString());
                    report = Regex.Replace(report, "\\$hbstraße" + section, hf.getStrasseAttr().toString());
                    report = Regex.Replace(report, "\\$hbplzort" + section, hf.getPlzAttr().toString() + " " + hf.getOrtAttr().toString());
                    report = Regex.Replace(report, "\\$hbtelefon" + section, hf.getTelefonAttr().toString());
                    report = Regex.Replace(report, "\\$hbverein" + section, hf.getVereinAttr().toString());
                    report = Regex.Replace(report, "\\$hbmtglnr" + section, hf.getMitgliedsnrAttr().toString());
                    report = Regex.Replace(report, "\\$hbverband" + section, hf.getVerbandAttr().toString());
                    if (hf.getGeschlechtAttr().toString().Equals("m"))
                    {
                        geschlecht = "X";
                    }
                    else
                    {
                        geschlecht = "";
                    }
                    report = Regex.Replace(report, "\\$männlich" + section, geschlecht);
                    if (hf.getGeschlechtAttr().toString().Equals("w"))
                    {
                        geschlecht = "X";
                    }
                    else
                    {
                        geschlecht = "";
                    }
                    report = Regex.Replace(report, "\\$weiblich" + section, geschlecht);
                    report = Regex.Replace(report, "\\$geburtstag" + section, Regex.Replace(hf.getGeburtstagAttr().toString(), @"(\d\d\d\d)(\d\d)(\d\d)", "$3.$2.$1"));
                }
            }
            else
            {
                // Single starts use the startnummer column and unsuffixed placeholders, so the
                // template holds exactly one handler and one dog.
                report = Regex.Replace(report, "\\$startnr", row["startnummer"].ToString());
                string schild;
                // A gl column equal to "0" leaves its box empty; any other value, including an
                // empty or DBNull value, ticks it with X.
                if (row["gl1"].ToString().Equals("0"))
                {
                    schild = "";
                }
                else
                {
                    schild = "X";
                    
                }
                report = Regex.Replace(report, "\\$gl1", schild);
                if (row["gl2"].ToString().Equals("0"))
                {
                    schild = "";
                }
                else
                {
                    schild = "X";

                }
                report = Regex.Replace(report, "\\$gl2", schild);
                if (row["gl5"].ToString().Equals("0"))
                {
                    schild = "";
                }
                else
                {
                    schild = "X";

                }
                report = Regex.Replace(report, "\\$gl5", schild);
                hf = Hundefuehrer.getHundefuehrerById(dbCon, Convert.ToInt32(row["hundefuehrerid"].ToString()));
                report = Regex.Replace(report, "\\$hfname", hf.getNachnameAttr().toString() + " " + hf.getVornameAttr().toString());
                // The whole address goes into one field: postcode and town, then street, then
                // phone, separated by commas.
                report = Regex.Replace(report, "\\$hfadresse", hf.getPlzAttr().toString() + " " + hf.getOrtAttr().toString() + ", " + hf.getStrasseAttr().toString() + ", " + hf.getTelefonAttr().toString());
                report = Regex.Replace(report, "\\$hfverein", hf.getVereinAttr().toString());
                report = Regex.Replace(report, "\\$hfmtglnr", hf.getMitgliedsnrAttr().toString());
                report = Regex.Replace(report, "\\$hfverband", hf.getVerbandAttr().toString());
                string geschlecht;
                if (hf.getGeschlechtAttr().toString().Equals("m"))
                {
                    geschlecht = "X";
                }
                else
                {
                    geschlecht = "";
                }
                report = Regex.Replace(report, "\\$männlich", geschlecht);
                if (hf.getGeschlechtAttr().toString().Equals("w"))
                {
                    geschlecht = "X";
                }
                else
                {
                    geschlecht = "";
                }
                report = Regex.Replace(report, "\\$weiblich", geschlecht);
                report = Regex.Replace(report, "\\$geburtstag", Regex.Replace(hf.getGeburtstagAttr().toString(), @"(\d\d\d\d)(\d\d)(\d\d)", "$3.$2.$1"));
                hund = Hund.getHundById(dbCon, Convert.ToInt32(row["hundeid"].ToString()));
                report = Regex.Replace(report, "\\$hdname", hund.getNameAttr().toString());
                report = Regex.Replace(report, "\\$hdrasse", hund.getRasseAttr().toString());
                if (Regex.Matches(hund.getWurftagAttr().toString(), @"(\d\d\d\d)(\d\d)(\d+)") != null)
                {
                    report = Regex.Replace(report, "\\$hdwurftag", Regex.Replace(hund.getWurftagAttr().toString(), @"(\d\d\d\d)(\d\d)(\d+)", "$3.$2.$1"));
                }
                else
                {
                    report = Regex.Replace(report, "\\$hdwurftag", hund.getWurftagAttr().toString());
                }

                if (Regex.Matches(hund.getImpfdatumAttr().toString(), @"(\d\d\d\d)(\d\d)(\d+)") != null)
                {
                    report = Regex.Replace(report, "\\$hdimpfung", Regex.Replace(hund.getImpfdatumAttr().toString(), @"(\d\d\d\d)(\d\d)(\d+)", "$3.$2.$1"));
                }
                else
                {
                    report = Regex.Replace(report, "\\$hdimpfung", hund.getImpfdatumAttr().toString());
                }
                report = Regex.Replace(report, "\\$hdlbnr", hund.getLbNrAttr().toString());
                report = Regex.Replace(report, "\\$hdfarbe", hund.getFarbeAttr().toString());
                report = Regex.Replace(report, "\\$hdarzt", hund.getTierarztAttr().toString());
                if (hund.getGeschlechtAttr().toString().Equals("r"))
                {
                    geschlecht = "X";
                }
                else
                {
                    geschlecht = "";
                }
                report = Regex.Replace(report, "\\$rüde", geschlecht);
                if (hund.getGeschlechtAttr().toString().Equals("h"))
                {
                    geschlecht = "X";
                }
                else
                {
                    geschlecht = "";
                }
                report = Regex.Replace(report, "\\$hündin", geschlecht);
                string id;
                id = hund.getChipNrAttr().toString();
                if (id.Equals(""))
                {
                    id = hund.getTaetoNrAttr().toString();
                }
                if (id.Equals(""))
                {
                    id = hund.getZbNrAttr().toString();
                }
                if (id.Equals(""))
                {
                    id = hund.getRegNrAttr().toString();
                }
                report = Regex.Replace(report, "\\$hdidentnr", id);
                hf = Hundefuehrer.getHundefuehrerById(dbCon, hund.getBesitzerIdAttr().intValue());
                report = Regex.Replace(report, "\\$hbname", hf.getNachnameAttr().toString() + " " + hf.getVornameAttr().toString());
                // The owner's address uses the same layout as the handler's: postcode and town,
                // street, phone.
                report = Regex.Replace(report, "\\$hbadresse", hf.getPlzAttr().toString() + " " + hf.getOrtAttr().toString() + ", " + hf.getStrasseAttr().toString() + ", " + hf.getTelefonAttr().toString());
                report = Regex.Replace(report, "\\$hbverein", hf.getVereinAttr().toString());
                report = Regex.Replace(report, "\\$hbmtglnr", hf.getMitgliedsnrAttr().toString());
                report = Regex.Replace(report, "\\$hbverband", hf.getVerbandAttr().toString());
            }

            // Clears leftover placeholders of the form $vk<digit>q<digit>, deleting from the $ up
            // to the next '<' but not the '<' itself, so the surrounding markup stays intact.
            report = Regex.Replace(report, "\\$vk\\dq\\d.*?<", "<");
            // Removes anything starting with $glq in the same way, up to the next '<'.
            report = Regex.Replace(report, "\\$glq.*?<", "<");
            // Only ids above 3 get the event date and organizer; otherwise $veranstaltungsdatum
            // and $veranstalter stay in the output as written.
            if (turnierId > 3)
            {
                Turnier turnier = Turnier.getTurnierById(dbCon, turnierId);
                report = Regex.Replace(report, "\\$veranstaltungsdatum", Regex.Replace(turnier.getDatumVonAttr().toString(), @"(\d\d\d\d)(\d\d)(\d\d)", "$3.$2.$1"));
                // The organizer is stored on the tournament as a club id and is resolved here to
                // the club's name.
                Verein verein = Verein.getVereinById(dbCon, turnier.getVeranstalterIdAttr().intValue());
                report = Regex.Replace(report, "\\$veranstalter", verein.getVereinAttr().toString());
            }
            if (mannschaft)
            {
                // In team mode, a placeholder that starts right after a '>' and ends in 3 right
                // before a '<' is removed, so >$hdname3< becomes ><; this blanks slots ending in 3
                // that no member has filled.
                report = Regex.Replace(report, ">\\$.*?3<", "><");
            }
            return report;
        }
    }
}
