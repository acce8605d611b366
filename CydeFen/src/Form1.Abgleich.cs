/*
 * Pulls results from up to three remote agility databases and from the database under zdbPath into
 * this machine's local database, then refreshes the office grid and ranking. For each checked sync
 * box, getRemoteDatabases finds the remote folder, asking through a folder dialog when needed. It
 * copies that folder's tt-display-agility.db into DBPath under a numbered name, records the folder
 * in the local Settings and opens a DBConnect on the copy. Only when the copy's Settings carry the
 * same WkId as the local Settings does it select the matching discipline and class and pass the
 * remote result list to syncLocalWithRemote. syncLocalWithRemote overwrites unedited local
 * results, copies course parameters and recalculates the ranking. btnZdbAktualisieren uses the
 * same copy-then-open pattern for the zdbPath database and hands its results to syncLocalWithZdb.
 */
using System;
using System.Windows.Forms;
using System.Data;
using AgilityDbBib;
using DBFramework;
using VerwaltungDbBib;
using System.IO;
using System.Timers;
using System.Drawing;
using System.Data.SQLite;
using System.Transactions;

namespace CydeFen
{
	public partial class Form1 : Form
	{

		/// <summary>
		/// Handles the three sync slots in the order 1, 2, 3, each on its own; an unchecked slot is
		/// skipped entirely. All slots write into the same combo boxes and call
		/// syncLocalWithRemote, so when several are checked, the last slot processed decides the
		/// final discipline and class selection. Only slot 1 copies a missing course parameter set
		/// before syncing; slots 2 and 3 rely on the same step inside syncLocalWithRemote.
		/// </summary>
		private void getRemoteDatabases()
		{
			Settings settingsLocal;
			if (cbBueroSync1.Checked)
			{
				// The dialog opens when the label is empty, still shows the placeholder text, or
				// names a folder without tt-display-agility.db. The dialog result is not checked,
				// so the existence test below decides what happens with the chosen path.
				if (lBueroSync1.Text.Equals("") || lBueroSync1.Text.Equals("ungesetzt ...klick mich") || !System.IO.File.Exists(lBueroSync1.Text + "/tt-display-agility.db"))
				{
					folderBrowserDlg.ShowDialog();
					lBueroSync1.Text = folderBrowserDlg.SelectedPath;
				}

				// Red marks the slot as not reached; it turns green only once the database file is
				// found and copied.
				lBueroSync1.ForeColor = Color.Red;

				// Settings are re-read from the local database for each slot, so the path and flag
				// set here go onto the current record.
				settingsLocal = Settings.getSettings(dbConA);

				if (System.IO.File.Exists(lBueroSync1.Text + "/tt-display-agility.db"))
				{
					lBueroSync1.ForeColor = Color.Green;
					// The remote file overwrites any earlier copy, and every later read for this
					// slot goes to the copy under DBPath, not to the remote folder.
					System.IO.File.Copy(lBueroSync1.Text + "/tt-display-agility.db", DBPath + "/tt-display-agility1.db", true);
					((DBAttrString)settingsLocal.getRemoteDB1Attr()).setValue(lBueroSync1.Text);
					((DBAttrInt)settingsLocal.getSelRemoteDB1Attr()).setValue(1);
				}
				else
				{
					((DBAttrString)settingsLocal.getRemoteDB1Attr()).setValue("ungesetzt ...klick mich");
					((DBAttrInt)settingsLocal.getSelRemoteDB1Attr()).setValue(0);
				}

				// Persists either the folder with flag 1 when the file was found, or the
				// placeholder text with flag 0 when it was not.
				settingsLocal.syncMitDB(dbConA);

				// The connection opens DBPath/tt-display-agility1.db whether or not the copy above
				// just ran, and is kept in the form field dbConARemote1.
				DBConnect dbConRemote1 = new DBConnect(DBPath + "/tt-display-agility1.db");
				dbConARemote1 = dbConRemote1;

				Settings settingsRemote1 = Settings.getSettings(dbConRemote1);
				// Syncing proceeds only when the copy has Settings and its WkId equals the local
				// WkId.
				if (settingsRemote1 != null && settingsLocal.getWkIdAttr().intValue() == settingsRemote1.getWkIdAttr().intValue())
				{
					int durchgang = ((DBAttrInt)settingsRemote1.getDurchgangAttr()).intValue();
					// Discipline and class are looked up by the names stored in the remote
					// Settings, but in the local database. A name missing locally gives null,
					// which skips both the course copy and the combo update.
					Disziplinen disziplin = Disziplinen.getDisziplinByName(dbConA, ((DBAttrString)settingsRemote1.getDisziplinAttr()).toString(), 1, turnierId);
					Klassen klasse = Klassen.getKlasseByName(dbConA, ((DBAttrString)settingsRemote1.getGruppeAttr()).toString(), 1, turnierId);

					// A course parameter set is copied only when the local database has none for
					// this discipline number, class number, round and tournament; an existing
					// local set is kept as it is.
					if (disziplin != null && klasse != null && (Parcours.getParamSetByIds(dbConA, ((DBAttrInt)disziplin.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasse.getKlassenNrAttr()).intValue(), durchgang, turnierId) == null))
					{
						Parcours parcourRemote = Parcours.getParamSetByIds(dbConARemote1, ((DBAttrInt)disziplin.getDisziplinNrAttr()).intValue(), ((DBAttrInt)klasse.getKlassenNrAttr()).intValue(), durchgang, turnierId);
						if (parcourRemote != null)
						{
						// Starts from an empty set and copies every course field, including the
						// remote ParcoursId. syncLocalWithRemote later looks up the local set by
						// the parcoursid taken from remote result rows.
						Parcours parcourLocal = Parcours.getLeeresParamSet();

						( (DBAttrReal)parcourLocal.getBestZeitAttr()).setValue( ((DBAttrReal)parcourRemote.getBestZeitAttr()).realValue());
						((DBAttrString)parcourLocal.getCanivaClassAttr()).setValue(((DBAttrString)parcourRemote.getCanivaClassAttr()).toString());
						((DBAttrInt)parcourLocal.getClassNrAttr()).setValue(((DBAttrInt)parcourRemote.getClassNrAttr()).intValue());
						((DBAttrInt)parcourLocal.getDisziplinNrAttr()).setValue(((DBAttrInt)parcourRemote.getDisziplinNrAttr()).intValue());
						((DBAttrReal)parcourLocal.getFaktorAttr()).setValue(((DBAttrReal)parcourRemote.getFaktorAttr()).realValue());
						((DBAttrInt)parcourLocal.getLaengeAttr()).setValue(((DBAttrInt)parcourRemote.getLaengeAttr()).intValue());
						((DBAttrInt)parcourLocal.getMaxZeitAttr()).setValue(((DBAttrInt)parcourRemote.getMaxZeitAttr()).intValue());
						((DBAttrReal)parcourLocal.getMaxFaktorAttr()).setValue(((DBAttrReal)parcourRemote.getMaxFaktorAttr()).realValue());
						((DBAttrReal)parcourLocal.getMinMsecAttr()).setValue(((DBAttrReal)parcourRemote.getMinMsecAttr()).realValue());
						((DBAttrInt)parcourLocal.getModusAttr()).setValue(((DBAttrInt)parcourRemote.getModusAttr()).intValue());
						((DBAttrReal)parcourLocal.getMsecAttr()).setValue(((DBAttrReal)parcourRemote.getMsecAttr()).realValue());
						parcourLocal.getParcoursIdAttr().setValue( parcourRemote.getParcoursIdAttr().intValue());
						((DBAttrInt)parcourLocal.getStdZeitAttr()).setValue(((DBAttrInt)parcourRemote.getStdZeitAttr()).intValue());
						((DBAttrInt)parcourLocal.getTurnierIdAttr()).setValue(((DBAttrInt)parcourRemote.getTurnierIdAttr()).intValue());
						((DBAttrInt)parcourLocal.getTagAttr()).setValue(((DBAttrInt)parcourRemote.getTagAttr()).intValue());
						parcourLocal.syncMitDB(dbConA);
						}

					}
					if (disziplin != null && klasse != null)
					{
					// The same selection is made again inside syncLocalWithRemote, from lookups in
					// the remote database.
					cbBueroDisziplin.SelectedItem = ((DBAttrString)disziplin.getNameAttr()).toString();
					cbBueroKlasse.SelectedItem = ((DBAttrString)klasse.getBezeichnungAttr()).toString();
					}


					// Remote results are sorted with started runs first, then by start position;
					// the local list uses the same order.
					DataTable dtRemoteResults = Results.getResultList(dbConARemote1, "gestartet desc, startpos", 0, 0, 0, 0, turnierId);

					syncLocalWithRemote(dtRemoteResults, dbConARemote1);
				}
				else
				{
					// Shown when the copy has no Settings or a different WkId; the text tells the
					// user that ZMA 1 holds other tournament data and needs a data sync with this
					// machine first.
					String message = "Auf ZMA 1 wurden andere Turnierdaten geladen, wie sie auf diesem Rechner verwendet werden.";
					message += "Bitte führen Sie an der ZMA zuerst einen Datenabgleich mit der hier verwendeten durch.";
					MessageBox.Show(message);
				}

			}
			// Slot 2 repeats slot 1 with its own label, the copy name tt-display-agility2.db, the
			// RemoteDB2 settings fields and dbConARemote2, but has no course copy step.
			if (cbBueroSync2.Checked)
			{
				if (lBueroSync2.Text.Equals("") || lBueroSync2.Text.Equals("ungesetzt ...klick mich") || !System.IO.File.Exists(lBueroSync2.Text + "/tt-display-agility.db"))
				{
					folderBrowserDlg.ShowDialog();
					lBueroSync2.Text = folderBrowserDlg.SelectedPath;
				}

				lBueroSync2.ForeColor = Color.Red;

				settingsLocal = Settings.getSettings(dbConA);

				if (System.IO.File.Exists(lBueroSync2.Text + "/tt-display-agility.db"))
				{
					lBueroSync2.ForeColor = Color.Green;
					System.IO.File.Copy(lBueroSync2.Text + "/tt-display-agility.db", DBPath + "/tt-display-agility2.db", true);
					((DBAttrString)settingsLocal.getRemoteDB2Attr()).setValue(lBueroSync2.Text);
					((DBAttrInt)settingsLocal.getSelRemoteDB2Attr()).setValue(1);
				}
				else
				{
					((DBAttrString)settingsLocal.getRemoteDB2Attr()).setValue("ungesetzt ...klick mich");
					((DBAttrInt)settingsLocal.getSelRemoteDB2Attr()).setValue(0);
				}

				settingsLocal.syncMitDB(dbConA);

				DBConnect dbConRemote2 = new DBConnect(DBPath + "/tt-display-agility2.db");
				dbConARemote2 = dbConRemote2;

				Settings settingsRemote2 = Settings.getSettings(dbConRemote2);
				if (settingsRemote2 != null && settingsLocal.getWkIdAttr().intValue() == settingsRemote2.getWkIdAttr().intValue())
				{
					Disziplinen disziplin = Disziplinen.getDisziplinByName(dbConA, ((DBAttrString)settingsRemote2.getDisziplinAttr()).toString(), 1, turnierId);
					Klassen klasse = Klassen.getKlasseByName(dbConA, ((DBAttrString)settingsRemote2.getGruppeAttr()).toString(), 1, turnierId);

					if (disziplin != null && klasse != null)
					{
					cbBueroDisziplin.SelectedItem = ((DBAttrString)disziplin.getNameAttr()).toString();
					cbBueroKlasse.SelectedItem = ((DBAttrString)klasse.getBezeichnungAttr()).toString();
					}

					DataTable dtRemoteResults = Results.getResultList(dbConARemote2, "gestartet desc, startpos", 0, 0, 0, 0, turnierId);

					syncLocalWithRemote(dtRemoteResults, dbConARemote2);

				}
				else
				{
					String message = "Auf ZMA 2 wurden andere Turnierdaten geladen, wie sie auf diesem Rechner verwendet werden.";
					message += "Bitte führen Sie an der ZMA zuerst einen Datenabgleich mit der hier verwendeten durch.";
					MessageBox.Show(message);
				}
			}
			// Slot 3 follows the same pattern with tt-display-agility3.db, the RemoteDB3 settings
			// fields and dbConARemote3.
			if (cbBueroSync3.Checked)
			{
				if (lBueroSync3.Text.Equals("") || lBueroSync3.Text.Equals("ungesetzt ...klick mich") || !System.IO.File.Exists(lBueroSync3.Text + "/tt-display-agility.db"))
				{
					folderBrowserDlg.ShowDialog();
					lBueroSync3.Text = folderBrowserDlg.SelectedPath;
				}

				lBueroSync3.ForeColor = Color.Red;

				settingsLocal = Settings.getSettings(dbConA);

				if (System.IO.File.Exists(lBueroSync3.Text + "/tt-display-agility.db"))
				{
					lBueroSync3.ForeColor = Color.Green;
					System.IO.File.Copy(lBueroSync3.Text + "/tt-display-agility.db", DBPath + "/tt-display-agility3.db", true);
					((DBAttrString)settingsLocal.getRemoteDB3Attr()).setValue(lBueroSync3.Text);
					((DBAttrInt)settingsLocal.getSelRemoteDB3Attr()).setValue(1);
				}
				else
				{
					((DBAttrString)settingsLocal.getRemoteDB3Attr()).setValue("ungesetzt ...klick mich");
					((DBAttrInt)settingsLocal.getSelRemoteDB3Attr()).setValue(0);
				}

				settingsLocal.syncMitDB(dbConA);

				DBConnect dbConRemote3 = new DBConnect(DBPath + "/tt-display-agility3.db");
				dbConARemote3 = dbConRemote3;

				Settings settingsRemote3 = Settings.getSettings(dbConRemote3);
				if (settingsRemote3 != null && settingsLocal.getWkIdAttr().intValue() == settingsRemote3.getWkIdAttr().intValue())
				{

					Disziplinen disziplin = Disziplinen.getDisziplinByName(dbConA, ((DBAttrString)settingsRemote3.getDisziplinAttr()).toString(), 1, turnierId);
					Klassen klasse = Klassen.getKlasseByName(dbConA, ((DBAttrString)settingsRemote3.getGruppeAttr()).toString(), 1, turnierId);

					if (disziplin != null && klasse != null)
					{
					cbBueroDisziplin.SelectedItem = ((DBAttrString)disziplin.getNameAttr()).toString();
					cbBueroKlasse.SelectedItem = ((DBAttrString)klasse.getBezeichnungAttr()).toString();
					}


					DataTable dtRemoteResults = Results.getResultList(dbConARemote3, "gestartet desc, startpos", 0, 0, 0, 0, turnierId);

					syncLocalWithRemote(dtRemoteResults, dbConARemote3);
				}
				else
				{
					String message = "Auf ZMA 3 wurden andere Turnierdaten geladen, wie sie auf diesem Rechner verwendet werden.";
					message += "Bitte führen Sie an der ZMA zuerst einen Datenabgleich mit der hier verwendeten durch.";
					MessageBox.Show(message);
				}
			}
		}

		/// <summary>
		/// Merges one remote database's results into the local one. The return value is the number
		/// of local rows with edit "0" that matched a started remote result in the remote station's
		/// current discipline and class. Returns 0 early when that discipline or class is not found
		/// in the remote database. Rows with any other edit value are never overwritten, so local
		/// office corrections are kept over remote data.
		/// </summary>
		private int syncLocalWithRemote(DataTable dtRemoteResults, DBConnect dbConRemote)
		{

			// The local list is read once, before any update; the resultid filter below runs
			// against this snapshot.
			DataTable dtLocalResults = Results.getResultList(dbConA, "gestartet desc, startpos", 0, 0, 0, 0, turnierId);

			Settings settings = Settings.getSettings(dbConRemote);
			// Unlike the caller, this looks up discipline and class in the remote database, so the
			// numbers used in the filters below are the remote ones.
			Disziplinen disziplin = Disziplinen.getDisziplinByName(dbConRemote, ((DBAttrString)settings.getDisziplinAttr()).toString(), 1, turnierId);
			Klassen klasse = Klassen.getKlasseByName(dbConRemote, ((DBAttrString)settings.getGruppeAttr()).toString(), 1, turnierId);
			if (disziplin == null || klasse == null)
			{
				return 0;
			}
			int klassenNr = ((DBAttrInt)klasse.getKlassenNrAttr()).intValue();
			int disziplinNr = ((DBAttrInt)disziplin.getDisziplinNrAttr()).intValue();
			int durchgang = (settings != null) ? ((DBAttrInt)settings.getDurchgangAttr()).intValue() : 1;

			// Both parameter sets are loaded lazily from the first updated result and then reused
			// for every later row.
			Parcours paramSetRemote = null;
			Parcours paramSetLocal = null;

			Results result = null;

			DataView dvRemote = new DataView(dtRemoteResults);
			DataView dvLocal = new DataView(dtLocalResults);
			int cnt = 0;

			// Same copy rule as slot 1 in getRemoteDatabases; after that slot has already copied
			// the set, the local lookup finds it and this step is skipped.
			if (disziplin != null && klasse != null && (Parcours.getParamSetByIds(dbConA, disziplinNr, klassenNr, durchgang, turnierId) == null))
			{

				Parcours parcourRemote = Parcours.getParamSetByIds(dbConRemote, disziplinNr, klassenNr, durchgang, turnierId);
				if (parcourRemote != null)
				{
				Parcours parcourLocal = Parcours.getLeeresParamSet();

				((DBAttrReal)parcourLocal.getBestZeitAttr()).setValue(((DBAttrReal)parcourRemote.getBestZeitAttr()).realValue());
				((DBAttrString)parcourLocal.getCanivaClassAttr()).setValue(((DBAttrString)parcourRemote.getCanivaClassAttr()).toString());
				((DBAttrInt)parcourLocal.getClassNrAttr()).setValue(((DBAttrInt)parcourRemote.getClassNrAttr()).intValue());
				((DBAttrInt)parcourLocal.getDisziplinNrAttr()).setValue(((DBAttrInt)parcourRemote.getDisziplinNrAttr()).intValue());
				((DBAttrReal)parcourLocal.getFaktorAttr()).setValue(((DBAttrReal)parcourRemote.getFaktorAttr()).realValue());
				((DBAttrInt)parcourLocal.getLaengeAttr()).setValue(((DBAttrInt)parcourRemote.getLaengeAttr()).intValue());
				((DBAttrInt)parcourLocal.getMaxZeitAttr()).setValue(((DBAttrInt)parcourRemote.getMaxZeitAttr()).intValue());
				((DBAttrReal)parcourLocal.getMaxFaktorAttr()).setValue(((DBAttrReal)parcourRemote.getMaxFaktorAttr()).realValue());
				((DBAttrReal)parcourLocal.getMinMsecAttr()).setValue(((DBAttrReal)parcourRemote.getMinMsecAttr()).realValue());
				((DBAttrInt)parcourLocal.getModusAttr()).setValue(((DBAttrInt)parcourRemote.getModusAttr()).intValue());
				((DBAttrReal)parcourLocal.getMsecAttr()).setValue(((DBAttrReal)parcourRemote.getMsecAttr()).realValue());
				parcourLocal.getParcoursIdAttr().setValue(parcourRemote.getParcoursIdAttr().intValue());
				((DBAttrInt)parcourLocal.getStdZeitAttr()).setValue(((DBAttrInt)parcourRemote.getStdZeitAttr()).intValue());
				((DBAttrInt)parcourLocal.getTurnierIdAttr()).setValue(((DBAttrInt)parcourRemote.getTurnierIdAttr()).intValue());
				((DBAttrInt)parcourLocal.getTagAttr()).setValue(((DBAttrInt)parcourRemote.getTagAttr()).intValue());
				parcourLocal.syncMitDB(dbConA);
				}
			}
			// The combo boxes take the remote station's discipline and class names.
			cbBueroDisziplin.SelectedItem = ((DBAttrString)disziplin.getNameAttr()).toString();
			cbBueroKlasse.SelectedItem = ((DBAttrString)klasse.getBezeichnungAttr()).toString();

			// With an empty remote list nothing is merged, the ranking is not recalculated and
			// bueroDataSaved stays as it was.
			if (dvRemote.Count > 0)
			{

				// For class 3 and discipline 2 the filter reads "gestartet=1 and classsort=3 and
				// disziplinsort=2", so only started runs of that course are merged.
				dvRemote.RowFilter = "gestartet=1 and classsort=" + klassenNr + " and disziplinsort=" + disziplinNr;
				foreach (DataRowView drvRemote in dvRemote)
				{
					// Narrows the local snapshot to the same resultid, for example "resultid=17".
					// A result id missing locally produces no iterations, and that remote row is
					// ignored.
					dvLocal.RowFilter = "resultid=" + drvRemote["resultid"].ToString();
					foreach (DataRowView drvLocal in dvLocal)
					{

						String startnr = drvRemote["startnr"].ToString();
						String startnrLocal = drvLocal["startnr"].ToString();
						String laufzeit = drvLocal["laufzeit"].ToString();
						String disq = drvLocal["disq"].ToString();
						String gestartet = drvLocal["gestartet"].ToString();

						// Only rows whose edit column reads "0" are overwritten. cnt counts these
						// even when the result object below cannot be loaded.
						if (drvLocal["edit"].ToString().Equals("0"))
						{


							// Loads the local result by the remote resultid, which the filter has
							// made equal to the local one.
							result = Results.getResultById(dbConA, Convert.ToInt32(drvRemote["resultid"].ToString()));
							++cnt;
							if (result != null)
							{

								String startnrRemote = drvRemote["startnr"].ToString();
								String startnrLocalPrint = drvRemote["startnr"].ToString();
								String laufzeitPrint = drvRemote["laufzeit"].ToString();
								String disqPrint = drvRemote["disq"].ToString();
								String gestartetPrint = drvRemote["gestartet"].ToString();

								((DBAttrReal)result.getLaufzeitAttr()).setValue(Convert.ToSingle(drvRemote["laufzeit"].ToString()));
								((DBAttrInt)result.getFehlerAttr()).setValue(Convert.ToInt32(drvRemote["fehler"].ToString()));
								((DBAttrInt)result.getVerweigerungAttr()).setValue(Convert.ToInt32(drvRemote["verweigerung"].ToString()));
								((DBAttrString)result.getDisqAttr()).setValue(drvRemote["disq"].ToString());
								((DBAttrReal)result.getMSecAttr()).setValue(Convert.ToSingle(drvRemote["msec"].ToString()));
								((DBAttrInt)result.getGestartetAttr()).setValue(Convert.ToInt32(drvRemote["gestartet"].ToString()));
								((DBAttrInt)result.getParcoursIdAttr()).setValue(Convert.ToInt32(drvRemote["parcoursid"].ToString()));


								// Saves run time, faults, refusals, disqualification,
								// milliseconds, started flag and parcoursid, all copied from the
								// remote row above.
								result.syncMitDB(dbConA);
								if (paramSetRemote == null)
								{
									// Only the parcoursid of the first updated result decides
									// which parameter sets, remote and local, are loaded.
									paramSetRemote = Parcours.getParamSetById(dbConRemote, Convert.ToInt32(drvRemote["parcoursid"].ToString()));
								}

								if (paramSetLocal == null)
								{
									paramSetLocal = Parcours.getParamSetById(dbConA, Convert.ToInt32(drvRemote["parcoursid"].ToString()));
								}
							}

							// The office grid's bound DataView briefly gets the same resultid
							// filter, so the row shown for this result can be patched in place.
							// Its own filter is saved first and restored afterwards.
							DataView dv = (DataView)bsBuero.DataSource;
							String strFilterSave = dv.RowFilter;
							dv.RowFilter = dvLocal.RowFilter;
							foreach (DataRowView drvBuero in dv)
							{
								foreach (DataGridViewColumn dgvClmn in dgvBuero.Columns)
								{
									// Every grid column except hfname and hundname is copied from
									// the remote row, so each of those column names must exist in
									// the remote result table, or the DataRowView indexer throws.
									if (!dgvClmn.Name.Equals("hfname") && !dgvClmn.Name.Equals("hundname"))
									{
										String columnValue = drvRemote[dgvClmn.Name].ToString();

										if (dgvClmn.Name.Equals("laufzeit") || dgvClmn.Name.Equals("gesamt") ||
											dgvClmn.Name.Equals("msec") || dgvClmn.Name.Equals("zeitfehler"))
										{
											// Time columns are shown with two decimals; for
											// example 38.5 becomes 38.50, using the current
											// culture's separator.
											columnValue = string.Format("{0:f2}", Convert.ToSingle(columnValue));
										}
										else if (dgvClmn.Name.Equals("disq"))
										{
											// disq is shown as "X" when the remote value is "1" or
											// "X", and as blank for anything else, such as "0".
											columnValue = (columnValue.Equals("1") || columnValue.Equals("X")) ? "X" : "";
										}
										drvBuero[dgvClmn.Name] = columnValue;
									}
								}
							}
							dv.RowFilter = strFilterSave;
							dgvBuero.DataSource = bsBuero;
						}
					} //Ende drvLocal

					// Runs after every remote row once both sets are loaded. It copies the judge
					// id and timing parameters from the remote set into the local one and saves
					// it.
					if (paramSetRemote != null && paramSetLocal != null)
					{

						((DBAttrInt)paramSetLocal.getLrIdAttr()).setValue(((DBAttrInt)paramSetRemote.getLrIdAttr()).intValue());
						((DBAttrReal)paramSetLocal.getFaktorAttr()).setValue(((DBAttrReal)paramSetRemote.getFaktorAttr()).realValue());
						((DBAttrReal)paramSetLocal.getMaxFaktorAttr()).setValue(((DBAttrReal)paramSetRemote.getMaxFaktorAttr()).realValue());
						((DBAttrReal)paramSetLocal.getMsecAttr()).setValue(((DBAttrReal)paramSetRemote.getMsecAttr()).realValue());
						((DBAttrReal)paramSetLocal.getMinMsecAttr()).setValue(((DBAttrReal)paramSetRemote.getMinMsecAttr()).realValue());
						((DBAttrInt)paramSetLocal.getLaengeAttr()).setValue(((DBAttrInt)paramSetRemote.getLaengeAttr()).intValue());
						((DBAttrInt)paramSetLocal.getStdZeitAttr()).setValue(((DBAttrInt)paramSetRemote.getStdZeitAttr()).intValue());
						((DBAttrInt)paramSetLocal.getMaxZeitAttr()).setValue(((DBAttrInt)paramSetRemote.getMaxZeitAttr()).intValue());
						((DBAttrReal)paramSetLocal.getBestZeitAttr()).setValue(((DBAttrReal)paramSetRemote.getBestZeitAttr()).realValue());

						paramSetLocal.syncMitDB(dbConA);
						Disziplinen selectedDisziplin = Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId);
						Klassen selectedKlasse = Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId);


						// The office panel fields are refreshed only when the set belongs to the
						// discipline and class currently shown in the combo boxes.
						if (((DBAttrInt)paramSetLocal.getDisziplinNrAttr()).intValue() == ((DBAttrInt)selectedDisziplin.getDisziplinNrAttr()).intValue() &&
							((DBAttrInt)paramSetLocal.getClassNrAttr()).intValue() == ((DBAttrInt)selectedKlasse.getKlassenNrAttr()).intValue())
						{

							Richter richter = null;
							int lrId = Convert.ToInt32(((DBAttrInt)paramSetLocal.getLrIdAttr()).intValue());
							if (lrId > 0)
							{
								richter = Richter.getRichterById(dbCon, lrId);
							}

							// The judge combo box stays visible only when no judge was found,
							// including when lrId is 0 or below.
							cbBueroLr.Visible = (richter == null) ? true : false;

							if (richter != null)
							{
								// The judge is read through dbCon, and the name is passed as
								// surname then first name. The two returned parts are shown in
								// reverse order: index 1, then index 0.
								String[] lrNamen = getLeistungsrichterNamen(((DBAttrString)richter.getNachnameAttr()).toString() + " " + ((DBAttrString)richter.getVornameAttr()).toString());
								cbBueroLr.Text = lrNamen[1] + " " + lrNamen[0];
							}
							tbBueroFaktor.Text = string.Format("{0:f2}", ((DBAttrReal)paramSetLocal.getFaktorAttr()).realValue());
							tbBueroMsek.Text = string.Format("{0:f2}", ((DBAttrReal)paramSetLocal.getMsecAttr()).realValue());
							tbBueroMinMsek.Text = string.Format("{0:f2}", ((DBAttrReal)paramSetLocal.getMinMsecAttr()).realValue());
							tbBueroSollzeit.Text = string.Format("{0}", Convert.ToInt32(((DBAttrInt)paramSetLocal.getStdZeitAttr()).toString()));
							tbBueroMaxzeit.Text = string.Format("{0}", Convert.ToInt32(((DBAttrInt)paramSetLocal.getMaxZeitAttr()).toString()));
							// Unlike the other fields, the max factor comes from the form field
							// maxFaktor, not from the parameter set.
							tbBueroMaxFaktor.Text = string.Format("{0:f2}", maxFaktor);
							tbBueroLaenge.Text = string.Format("{0}", Convert.ToInt32(((DBAttrInt)paramSetLocal.getLaengeAttr()).toString()));
							tbBueroAnzahl.Text = "" + dgvBuero.RowCount;
						}
					}
				}//Schleife dvRemote
				// After all rows, the ranking for the remote discipline, class and round is
				// recalculated into dgvRanking. savedResult gets the last result loaded, which is
				// null when the last lookup failed.
				calculateResults(disziplin, klasse, durchgang, dgvRanking, true);
				savedResult = result;
				bueroDataSaved = true;
			}
			return cnt;
		}


		/// <summary>
		/// Click handler: copies the zdbPath database over DBPath/tt-display-agility_zdb.db, opens
		/// the copy and passes its result list, requested with an empty sort string, to
		/// syncLocalWithZdb.
		/// </summary>
		private void btnZdbAktualisieren(object sender, EventArgs e)
		{

			// Overwrites any earlier copy; an exception from File.Copy, such as a missing source
			// file, is not caught here.
			System.IO.File.Copy(zdbPath + "/tt-display-agility.db", DBPath + "/tt-display-agility_zdb.db", true);
			DBConnect dbConZdb = new DBConnect(DBPath + "/tt-display-agility_zdb.db");

			DataTable dtZDBResults = Results.getResultList(dbConZdb, "", 0, 0, 0, 0, turnierId);

			syncLocalWithZdb(dtZDBResults, dbConZdb);
		}
	}
}
