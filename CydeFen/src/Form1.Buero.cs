/*
 * Office side of the competition page: it stores course data typed in the office, checks it and
 * refreshes the ranking, remembers the selected discipline, class and day in the settings row,
 * keeps the folder paths of the three ZMA labels, and pulls started runs from the central
 * database. All methods work on the local database dbConA for the tournament turnierId and look up
 * discipline and class by the text shown in the office combo boxes. Course edits reach the running
 * ring-PC window fWk as text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AgilityDbBib;
using DBFramework;

namespace CydeFen
{
    public partial class Form1 : Form
    {
        // **********************************************************
        // für Buero: Parcoursdaten, Betriebsmodus, Auswahl, Abgleich
        // **********************************************************

        /// <summary>
        /// Schreibt die im Büro eingegebenen Parcoursdaten (Länge, Standard-/Maximalzeit, m/sec, Faktoren)
        /// in den Parcours der gewählten Disziplin, Klasse und Tag und gibt sie an die Anlage weiter.
        /// </summary>
        private void setBueroParcoursDaten()
        {
            // Both lookups go by the displayed name; if either is missing, nothing is stored.
            Disziplinen dis = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId);
            Klassen kls = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId);
            if (dis == null || kls == null)
                return;
            // The day box must hold a number, otherwise Convert throws.
            int tag = Convert.ToInt32(cbBueroTag.Text);

            Parcours par = Parcours.getParamSetByIds(dbConA, dis.getDisziplinNrAttr().intValue(),
                kls.getKlassenNrAttr().intValue(), tag, turnierId);
            // A missing course is created first; if that also yields nothing, nothing is saved.
            if (par == null)
                par = erzeugeNeuenParcoursEintrag(dis, kls, tag);
            if (par == null)
                return;

            // Length and times are parsed as decimals in the current culture and rounded to whole
            // numbers, e.g. "180,6" under a German culture stores 181.
            par.getLaengeAttr().setValue(Convert.ToInt32(Convert.ToSingle(tbBueroLaenge.Text)));
            par.getStdZeitAttr().setValue(Convert.ToInt32(Convert.ToSingle(tbBueroSollzeit.Text)));
            par.getMaxZeitAttr().setValue(Convert.ToInt32(Convert.ToSingle(tbBueroMaxzeit.Text)));
            par.getMsecAttr().setValue(Convert.ToSingle(tbBueroMsek.Text));
            // The maximum factor comes from the maxFaktor field, not from a text box.
            par.getMaxFaktorAttr().setValue(maxFaktor);
            par.getFaktorAttr().setValue(Convert.ToSingle(tbBueroFaktor.Text));
            par.getMinMsecAttr().setValue(Convert.ToSingle(tbBueroMinMsek.Text));
            par.syncMitDB(dbConA);

            // falls die Anlage läuft, dort die Parameter ebenfalls setzen
            if (fWk != null)
            {
                // Only length, standard time, maximum time and m/s are copied, not the factors.
                fWk.tbLaenge.Text = tbBueroLaenge.Text;
                fWk.tbStdZeit.Text = tbBueroSollzeit.Text;
                fWk.tbMaxZeit.Text = tbBueroMaxzeit.Text;
                fWk.tbMSec.Text = tbBueroMsek.Text;
            }
        }

        /// <summary>
        /// Beim Verlassen der Felder Standard- und Maximalzeit (oder Enter in einem Parcoursfeld) werden
        /// plausible Parcoursdaten übernommen und die Platzierungen neu berechnet.
        /// </summary>
        private void tbBueroSollMaxzeit_Leave(object sender, EventArgs e)
        {
            float laenge, sollzeit, maxzeit;
            // All three must parse before any range check; one bad value shows the message and
            // saves nothing.
            try
            {
                laenge = Convert.ToSingle(tbBueroLaenge.Text);
                sollzeit = Convert.ToSingle(tbBueroSollzeit.Text);
                maxzeit = Convert.ToSingle(tbBueroMaxzeit.Text);
            }
            catch (System.Exception)
            {
                MessageBox.Show("Bitte auf korrektes Eingabeformat achten!");
                return;
            }

            // Values outside these ranges are dropped without a message. Example: with a standard
            // time of 40 s, maximum times above 40 and below 100 are accepted, 100 is not.
            if ((laenge > 70) && (laenge <= maxLength) && (sollzeit > 20) && (sollzeit < 250)
                && (maxzeit > sollzeit) && (maxzeit < sollzeit * 2.5))
            {
                setBueroParcoursDaten();

                // Looked up again because setBueroParcoursDaten returns nothing; the ranking is
                // rebuilt only while dvLive exists.
                Disziplinen dis = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId);
                Klassen kls = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId);
                if (dis != null && kls != null && dvLive != null)
                    calculateResults(dis, kls, Convert.ToInt32(cbBueroTag.Text), dgvRanking, true);
            }
        }

        /// <summary>
        /// Betriebsmodus Anlage (Ringrechner) oder Büro im Menü anzeigen; im Anlagen-Modus ist die Büro-Eingabe gesperrt.
        /// </summary>
        private void setAnlagenModus(bool anlage)
        {
            tsMIanlage.Checked = anlage;
            tsMIbuero.Checked = !anlage;
            // In ring-PC mode the whole office tab is disabled, not just hidden.
            tabWkBuero.Enabled = !anlage;
        }

        /// <summary>
        /// Disziplin, Klasse oder Tag im Büro gewechselt: Auswahl in den Settings merken und die Liste neu aufbauen.
        /// (initDgvBuero stellt die Auswahl aus den Settings ein; dort fehlende Werte werden mit gemerkt.)
        /// </summary>
        private void cbBuero_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns while any of the three boxes is still empty.
            if (cbBueroDisziplin.Text.Equals("") || cbBueroKlasse.Text.Equals("") || cbBueroTag.Text.Equals(""))
                return;

            Settings settings = Settings.getSettings(dbConA);
            // A newly created settings row counts as a change so it is saved below.
            bool geaendert = (settings == null);
            if (settings == null)
                settings = Settings.getNeueSettings(dbConA, turnierId, 1, cbBueroDisziplin.Text, cbBueroKlasse.Text, 0,
                    Convert.ToInt32(cbBueroTag.Text));

            // The two arrays are paired by index: discipline with Disziplin, class with Gruppe,
            // day with Durchgang.
            ComboBox[] auswahl = { cbBueroDisziplin, cbBueroKlasse, cbBueroTag };
            DBAttrBasis[] gemerkt = { settings.getDisziplinAttr(), settings.getGruppeAttr(), settings.getDurchgangAttr() };
            for (int i = 0; i < auswahl.Length; i++)
            {
                // A stored value is replaced when its box is the one that changed, or when its
                // value isn't in that box's list, and only if it differs from the shown text.
                // Example: changing only the class updates Gruppe; the discipline is rewritten
                // only if its stored name has vanished from the list.
                if ((sender.Equals(auswahl[i]) || !auswahl[i].Items.Contains(gemerkt[i].toString()))
                    && !gemerkt[i].toString().Equals(auswahl[i].Text))
                {
                    gemerkt[i].setValue(auswahl[i].Text);
                    geaendert = true;
                }
            }
            // When nothing differs, e.g. when the boxes show exactly the stored values, neither
            // saving nor rebuilding takes place.
            if (!geaendert)
                return;
            settings.syncMitDB(dbConA);

            initDgvBuero();
        }

        /// <summary>
        /// Klick auf den Pfad einer ZMA: Ordner mit deren tt-display-agility.db wählen und in den Settings merken.
        /// </summary>
        private void lBueroSync_Click(object sender, EventArgs e)
        {
            // All three path labels share this handler; the sender decides which remote slot is
            // written.
            Label lSync = (Label)sender;
            if (folderBrowserDlg.ShowDialog() != DialogResult.OK)
                return;

            lSync.Text = folderBrowserDlg.SelectedPath;
            // Green only if the folder holds tt-display-agility.db; the path is kept and saved
            // either way.
            lSync.ForeColor = System.IO.File.Exists(lSync.Text + "/tt-display-agility.db") ? Color.Green : Color.Red;

            Settings settings = Settings.getSettings(dbConA);
            // Without a settings row the path is only shown, not stored.
            if (settings != null)
            {
                if (sender.Equals(lBueroSync1))
                    settings.getRemoteDB1Attr().setValue(lSync.Text);
                if (sender.Equals(lBueroSync2))
                    settings.getRemoteDB2Attr().setValue(lSync.Text);
                if (sender.Equals(lBueroSync3))
                    settings.getRemoteDB3Attr().setValue(lSync.Text);
                settings.syncMitDB(dbConA);
            }
        }

        /// <summary>
        /// Abgleich mit der Zentral-DB: gestartete Läufe, die im Büro nicht bearbeitet wurden (edit=0), werden
        /// samt Parcoursdaten übernommen (wie syncLocalWithRemote, aber über alle Disziplinen und Klassen).
        /// </summary>
        private int syncLocalWithZdb(DataTable dtZdbResults, DBConnect dbConZdb)
        {
            // All local results of the tournament, not just the shown selection.
            DataTable dtLocalResults = Results.getResultList(dbConA, "gestartet desc, startpos", 0, 0, 0, 0, turnierId);

            Disziplinen selectedDisziplin = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId);
            Klassen selectedKlasse = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId);
            // Key of the office selection as disziplinNr/klassenNr/tag, e.g. "3/2/1"; empty when
            // any part is missing, which also disables the ranking rebuild below.
            string auswahl = (selectedDisziplin != null && selectedKlasse != null && !cbBueroTag.Text.Equals(""))
                ? selectedDisziplin.getDisziplinNrAttr().toString() + "/" + selectedKlasse.getKlassenNrAttr().toString() + "/" + cbBueroTag.Text
                : "";

            DataView dvZdb = new DataView(dtZdbResults);
            DataView dvLocal = new DataView(dtLocalResults);
            Results result = null;
            int cnt = 0;

            // Only runs marked as started in the central database are taken over.
            dvZdb.RowFilter = "gestartet=1";
            foreach (DataRowView drvZdb in dvZdb)
            {
                dvLocal.RowFilter = "resultid=" + drvZdb["resultid"].ToString();
                // A run is skipped when it isn't known locally or was edited in the office (edit
                // other than 0), so office corrections are not overwritten.
                if (dvLocal.Count == 0 || !dvLocal[0]["edit"].ToString().Equals("0"))
                    continue;

                // zdbResult is loaded from dbConA and receives the central values.
                Results zdbResult = Results.getResultById(dbConA, Convert.ToInt32(drvZdb["resultid"].ToString()));
                if (zdbResult == null)
                    continue;
                // cnt counts updated runs and is the return value.
                ++cnt;

                int parcoursId = Convert.ToInt32(drvZdb["parcoursid"].ToString());
                zdbResult.getLaufzeitAttr().setValue(Convert.ToSingle(drvZdb["laufzeit"].ToString()));
                zdbResult.getFehlerAttr().setValue(Convert.ToInt32(drvZdb["fehler"].ToString()));
                zdbResult.getVerweigerungAttr().setValue(Convert.ToInt32(drvZdb["verweigerung"].ToString()));
                zdbResult.getDisqAttr().setValue(drvZdb["disq"].ToString());
                zdbResult.getMSecAttr().setValue(Convert.ToSingle(drvZdb["msec"].ToString()));
                zdbResult.getGestartetAttr().setValue(Convert.ToInt32(drvZdb["gestartet"].ToString()));
                zdbResult.getParcoursIdAttr().setValue(parcoursId);
                zdbResult.syncMitDB(dbConA);

                // Parcoursdaten der Zentral-DB übernehmen, einen fehlenden Parcours anlegen
                Parcours paramSetZdb = Parcours.getParamSetById(dbConZdb, parcoursId);
                if (paramSetZdb != null)
                {
                    Parcours paramSetLocal = Parcours.getParamSetById(dbConA, parcoursId);
                    // A missing local course is created under the central id; its identity fields
                    // are copied only then, while judge and measurements below are copied every
                    // time.
                    if (paramSetLocal == null)
                    {
                        paramSetLocal = Parcours.getLeeresParamSet();
                        paramSetLocal.getParcoursIdAttr().setValue(parcoursId);
                        paramSetLocal.getTurnierIdAttr().setValue(paramSetZdb.getTurnierIdAttr().intValue());
                        paramSetLocal.getDisziplinNrAttr().setValue(paramSetZdb.getDisziplinNrAttr().intValue());
                        paramSetLocal.getClassNrAttr().setValue(paramSetZdb.getClassNrAttr().intValue());
                        paramSetLocal.getTagAttr().setValue(paramSetZdb.getTagAttr().intValue());
                        paramSetLocal.getModusAttr().setValue(paramSetZdb.getModusAttr().intValue());
                        paramSetLocal.getCanivaClassAttr().setValue(paramSetZdb.getCanivaClassAttr().toString());
                    }
                    paramSetLocal.getLrIdAttr().setValue(paramSetZdb.getLrIdAttr().intValue());
                    paramSetLocal.getFaktorAttr().setValue(paramSetZdb.getFaktorAttr().realValue());
                    paramSetLocal.getMaxFaktorAttr().setValue(paramSetZdb.getMaxFaktorAttr().realValue());
                    paramSetLocal.getMsecAttr().setValue(paramSetZdb.getMsecAttr().realValue());
                    paramSetLocal.getMinMsecAttr().setValue(paramSetZdb.getMinMsecAttr().realValue());
                    paramSetLocal.getLaengeAttr().setValue(paramSetZdb.getLaengeAttr().intValue());
                    paramSetLocal.getStdZeitAttr().setValue(paramSetZdb.getStdZeitAttr().intValue());
                    paramSetLocal.getMaxZeitAttr().setValue(paramSetZdb.getMaxZeitAttr().intValue());
                    paramSetLocal.getBestZeitAttr().setValue(paramSetZdb.getBestZeitAttr().realValue());
                    paramSetLocal.syncMitDB(dbConA);
                }

                // Büro-Liste (auch die der Anlage) nachführen
                DataView dv = (DataView)bsBuero.DataSource;
                // The bound office rows are patched in place so the grid shows the new values
                // without reloading; the filter is narrowed to this resultid and restored
                // afterwards.
                if (dv != null)
                {
                    String strFilterSave = dv.RowFilter;
                    dv.RowFilter = dvLocal.RowFilter;
                    foreach (DataRowView drvBuero in dv)
                    {
                        foreach (string spalte in new string[] { "laufzeit", "fehler", "verweigerung", "msec", "gestartet", "parcoursid" })
                            drvBuero[spalte] = drvZdb[spalte];
                        // Central disq values "1" and "X" both show as "X", anything else as
                        // empty.
                        drvBuero["disq"] = (drvZdb["disq"].ToString().Equals("1") || drvZdb["disq"].ToString().Equals("X")) ? "X" : "";
                    }
                    dv.RowFilter = strFilterSave;
                }

                // result ends as the last updated run that lies in the shown selection.
                if (auswahl.Equals(drvZdb["disziplinsort"] + "/" + drvZdb["classsort"] + "/" + drvZdb["tag"]))
                    result = zdbResult;
            }

            // Rangliste der Büro-Auswahl neu aufbauen
            if (cnt > 0 && dvLive != null && !auswahl.Equals(""))
            {
                // The ranking is recalculated once after the loop, only if some run changed and
                // the selection is complete.
                calculateResults(selectedDisziplin, selectedKlasse, Convert.ToInt32(cbBueroTag.Text), dgvRanking, true);
                if (result != null)
                {
                    // The last matching run is handed on through savedResult, with bueroDataSaved
                    // set.
                    savedResult = result;
                    bueroDataSaved = true;
                }
            }
            return cnt;
        }
    }
}
