/*
 * Runs on each timer tick and polls flags that the competition window (FormWettkampf) and this
 * form set, then keeps the office tab and that window in step. When a result has been saved on
 * either side, it recomputes the run's time faults, penalty points, total and grade. It writes
 * them into the live DataView and the database, may derive a new standard time from the first row
 * for dynamic disciplines, re-ranks all rows and refreshes the header labels. Each flag is cleared
 * after its block has handled it, so one save is processed once. getSeconds turns a fixed-width
 * time string into seconds, and the cancel handler hides the tournament number tab.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace CydeFen
{
    public partial class Form1 : Form
    {
        private void timer_Tick(object sender, EventArgs e)
        {
            // A pending sync request from the competition window is consumed first and runs the
            // same handler as the sync button, with that button as sender.
            if ((fWk != null) && FormWettkampf.syncFlag)
            {
                FormWettkampf.syncFlag = false;
                btnZdbAktualisieren(btnSyncZDB, null);
            }
            // quelle names the control that changed in the competition window; a change of the
            // judge combo copies only the judge fields, while any other change copies the course
            // parameters and recalculates the ranking.
            if ((fWk != null) && FormWettkampf.paramsChanged)
            {
                FormWettkampf fwkx = fWk;
                if (fwkx.quelle.Equals(fwkx.cbLeistungsrichter))
                {
                    this.cbBueroLr.Text = this.fWk.cbLeistungsrichter.Text;
                    this.lWkRichter.Text = this.fWk.lLeistungsrichter.Text;
                }
                else
                {
                    // These three boxes are assigned only when their text differs from the
                    // competition window's value; the label copies below are unconditional.
                    if (!this.tbBueroLaenge.Text.Equals(this.fWk.tbLaenge.Text)) this.tbBueroLaenge.Text = this.fWk.tbLaenge.Text;
                    if (!this.tbBueroSollzeit.Text.Equals(this.fWk.tbStdZeit.Text)) this.tbBueroSollzeit.Text = this.fWk.tbStdZeit.Text;
                    if (!this.tbBueroMaxzeit.Text.Equals(this.fWk.tbMaxZeit.Text)) this.tbBueroMaxzeit.Text = this.fWk.tbMaxZeit.Text;
                    this.lWkFaktor.Text = this.fWk.tbFaktor.Text;
                    this.lWkMinMSec.Text = this.fWk.tbMinMsec.Text;
                    this.lWkStdZeit.Text = this.fWk.tbStdZeit.Text;
                    this.lWkMaxzeit.Text = this.fWk.tbMaxZeit.Text;
                    this.lWkLaenge.Text = this.fWk.tbLaenge.Text;
                    this.lWkMSec.Text = this.fWk.tbMSec.Text;
                    this.lWkAnzahl.Text = dgvRanking.RowCount.ToString();
                    // Discipline and class are looked up by the names shown in the office combos,
                    // so the recalculation uses the office tab's current selection.
                    AgilityDbBib.Disziplinen ds = AgilityDbBib.Disziplinen.getDisziplinByName(dbConA, cbBueroDisziplin.Text, 1, turnierId);
                    AgilityDbBib.Klassen kl = AgilityDbBib.Klassen.getKlasseByName(dbConA, cbBueroKlasse.Text, 1, turnierId);
                    // Throws a FormatException if the day combo text is not a whole number.
                    int tag = Convert.ToInt16(cbBueroTag.Text);
                    calculateResults(ds, kl, tag, dgvRanking, true);
                }
                FormWettkampf.paramsChanged = false;
                fWk.quelle = null;
            }
            // A save in the competition window counts only when its course length is filled in; a
            // save in the office tab always counts.
            if ((FormWettkampf.dataSaved && !fWk.tbLaenge.Text.Equals(""))
                || bueroDataSaved)
            {
                AgilityDbBib.Results savedResult1;
                // When both flags are set, the office tab's saved result wins, and the course
                // values below are then read from the office boxes as well.
                if (bueroDataSaved) savedResult1 = savedResult;
                else savedResult1 = fWk.savedResult;
                AgilityDbBib.Results rs = savedResult1;
                if (rs != null)
                {
                    rs.getStatus();
                    rs.syncMitDB(dbConA);
                    VerwaltungDbBib.Turnier tn = VerwaltungDbBib.Turnier.getTurnierById(dbCon, turnierId);
                    int tag = Convert.ToInt16(cbBueroTag.Text);
                    // A stored parcours id above zero selects the parameter set directly;
                    // otherwise it is searched by discipline number, class number, day and
                    // tournament.
                    int prmId = rs.getParcoursIdAttr().intValue();
                    AgilityDbBib.Parcours prSet;
                    if (prmId > 0)
                        prSet = AgilityDbBib.Parcours.getParamSetById(dbConA, prmId);
                    else
                        prSet = AgilityDbBib.Parcours.getParamSetByIds(dbConA,
                            rs.getDisziplinSortAttr().intValue(), rs.getClassSortAttr().intValue(), rs.getTagAttr().intValue(), turnierId);
                    AgilityDbBib.Parcours oldPrSet = prSet;
                    // A set found by those keys has its id written onto a result that had none, so
                    // the next save can use the direct lookup.
                    if ((prSet != null) && (prmId == 0)) rs.getParcoursIdAttr().setValue(prSet.getParcoursIdAttr().intValue());
                    AgilityDbBib.Disziplinen ds = AgilityDbBib.Disziplinen.getDisziplinByDisziplinNr(dbConA, rs.getDisziplinSortAttr().intValue(), turnierId);
                    AgilityDbBib.Klassen kl = AgilityDbBib.Klassen.getKlasseByKlassenNr(dbConA, rs.getClassSortAttr().intValue(), 1, turnierId);
                    // The discipline and class names of the saved result are echoed into the side
                    // that did not save: office combos after a competition-window save, and
                    // competition-window combos after an office save.
                    if (FormWettkampf.dataSaved)
                    {
                        cbBueroDisziplin.Text = ds.getNameAttr().toString();
                        this.cbBueroKlasse.Text = kl.getBezeichnungAttr().toString();
                    }
                    else if (bueroDataSaved && (fWk != null))
                    {
                        this.fWk.cbDisziplin.Text = ds.getNameAttr().toString();
                        this.fWk.cbGruppe.Text = kl.getBezeichnungAttr().toString();
                    }
                    
                    string inpstr;
                    if (bueroDataSaved) inpstr = tbBueroLaenge.Text;
                    else inpstr = fWk.tbLaenge.Text;
                    // Course length, standard time and maximum time come from the saving side's
                    // text boxes; text that is empty or not a number makes Convert.ToSingle throw.
                    float pwegl = Convert.ToSingle(inpstr);

                    if (bueroDataSaved) inpstr = tbBueroSollzeit.Text;
                    else inpstr = fWk.tbStdZeit.Text;
                    float stdz = Convert.ToSingle(inpstr);

                    if (bueroDataSaved) inpstr = tbBueroMaxzeit.Text;
                    else inpstr = fWk.tbMaxZeit.Text;
                    float maxz = Convert.ToSingle(inpstr);

                    float minz = ds.getMinMSecAttr().realValue();
                    float faktor;
                    // A discipline factor of zero or less falls back to defaultFaktor.
                    if (ds.getFaktorAttr().realValue() > 0) faktor = ds.getFaktorAttr().realValue();
                    else faktor = defaultFaktor;
                    float paramFaktor = faktor;
                    float time = rs.getLaufzeitAttr().realValue();
                    float zfehl;
                    // Time faults are the seconds over the standard time, e.g. run 42.3 s against
                    // standard 40 s gives 2.3; a run at or under standard gives 0.
                    if (time > stdz)
                        zfehl = (time - stdz);
                    else
                        zfehl = 0;
                    float zfhl = zfehl;
                    float fehlr = rs.getFehlerAttr().intValue();
                    float verw = rs.getVerweigerungAttr().intValue();
                    float maxzt;
                    // Each fault or refusal costs 5 points, and exceeding the maximum time adds
                    // 100, e.g. 1 fault, 1 refusal, over max gives 110.
                    if (Convert.ToDouble(time) > maxz)
                        maxzt = Convert.ToSingle(((verw + fehlr) * 5) + 100);
                    else
                        maxzt = Convert.ToSingle((verw + fehlr) * 5);
                    int maxTime = Convert.ToInt32(maxzt);

                    // The total is time faults plus 5 per fault or refusal, without the 100-point
                    // surcharge, e.g. 2.3 + 10 = 12.3.
                    float gesFehl = Convert.ToSingle(zfhl + ((verw + fehlr) * 5));
                    bool disq;
                    // A result counts as disqualified only when its disq attribute is exactly "X".
                    if (rs.getDisqAttr().toString().Equals("X")) disq= true; else disq= false;
                    bool scratch = disq;
                    bool dynam = ds.getDynamischAttr().intValue() == 1;
                    string note;
                    // Grades: below 6 gives "V", below 16 "SG", below 26 "G", otherwise "OB";
                    // disqualified gives "Dis", and a zero time without disqualification gives an
                    // empty grade.
                    if (disq)
                        note = "Dis";
                    else if (time > 0)
                    {
                        if (gesFehl < 6)
                            note = "V";
                        else if (gesFehl < 16)
                            note = "SG";
                        else if (gesFehl < 26)
                            note = "G";
                        else
                            note = "OB";
                    }
                    else note = "";

                    // The total is floored for display, so 12.3 with grade SG shows as "12 SG".
                    string txt = (Math.Floor(gesFehl)).ToString() + " " + note;

                    int i = rs.getResultIdAttr().intValue();
                    // The view's filter is saved and narrowed to this result id to find its row,
                    // then restored below, so the loops further down see the full filtered list
                    // again.
                    string flt = dvLive.RowFilter;
                    dvLive.RowFilter = "resultid=" + i.ToString();
                    DataRowView drv;
                    if (dvLive.Count > 0)
                        drv = dvLive[0];
                    else
                        drv = null;
                    if (drv != null)
                    {
                        // A disqualified row gets zeros for time, faults, refusals, penalty
                        // points, time faults and total, but is still marked as started.
                        if (disq)
                            drv["disq"] = "X";
                        else
                            drv["disq"] = "";
                        if (disq)
                            drv["laufzeit"] = 0;
                        else
                            drv["laufzeit"] = time;
                        if (disq)
                            drv["fehler"] = 0;
                        else
                            drv["fehler"] = Math.Round(fehlr, 0);
                        if (disq)
                            drv["verweigerung"] = 0;
                        else
                            drv["verweigerung"] = Math.Round(verw, 0);
                        if (!disq)
                            drv["strafpunkte"] = maxTime;
                        else
                            drv["strafpunkte"] = 0;
                        if (disq)
                            drv["zeitfehler"] = 0;
                        else
                            drv["zeitfehler"] = zfhl;
                        if (disq)
                            drv["gesamt"] = 0;
                        else
                            drv["gesamt"] = gesFehl;
                        if ((time > 0) || disq)
                            drv["gestartet"] = 1;
                        else
                            drv["gestartet"] = 0;
                        // Speed in metres per second is course length divided by run time, and
                        // only for a positive time without disqualification.
                        if ((time > 0) && !disq)
                            drv["msec"] = pwegl / time;
                        else
                            drv["msec"] = 0;
                        drv["note"] = txt;
                    }
                    dvLive.RowFilter = flt;

                    // The standard time is the course length over the minimum speed, rounded up
                    // unless that drops the speed below the minimum. For example, 180 m at 3.5 m/s
                    // gives 51.43; 52 would give 3.46 < 3.5, so 51 is used.
                    double opt = (double)pwegl / minz;
                    float soll = Convert.ToSingle(Math.Ceiling(opt));
                    if ((pwegl / soll) < minz)
                        soll = Convert.ToSingle(Math.Floor(opt));
                    int count = 1;
                    bool wert = false;
                    foreach (DataRowView rv in dvLive)
                    {
                        // For dynamic disciplines only the first row in the view's current order
                        // is used to derive the standard time, and count stops the block from
                        // running again.
                        if ((count < 2) && dynam)
                        {
                            count++;
                            bool disqd;
                            if (rv["disq"].ToString().Equals("X")) disqd = true; else disqd = false;
                            bool brv = disqd;
                            scratch = brv;
                            i = Convert.ToInt32(rv["resultid"].ToString());
                            time = Convert.ToSingle(rv["laufzeit"].ToString());
                            // The first row's time times the factor, rounded up, replaces the
                            // standard time when smaller, e.g. 35.2 s × 1.4 = 49.28 → 50, which
                            // beats 51.
                            float difff = Convert.ToSingle(Math.Ceiling((double)time * paramFaktor));
                            if (difff < soll) soll = difff;
                            tbBueroMsek.Text = String.Format("{0:f2}", (pwegl / soll));
                            tbBueroSollzeit.Text = soll.ToString();
                            // The maximum time is maxFaktor times the new standard time, rounded
                            // up. It is written to the office box, read back as an Int16 into
                            // maxz, and mirrored to the competition window when it is open.
                            double d = (Math.Ceiling(maxFaktor * soll));
                            tbBueroMaxzeit.Text = d.ToString();
                            maxz = Convert.ToInt16(tbBueroMaxzeit.Text);
                            if (fWk != null)
                            {
                                this.fWk.tbMSec.Text = tbBueroMsek.Text;
                                this.fWk.tbStdZeit.Text = tbBueroSollzeit.Text;
                                this.fWk.tbMaxZeit.Text = tbBueroMaxzeit.Text;
                            }
                            // wert turns on only when the derived standard time differs from the
                            // one read from the boxes; from then on every row in this loop is
                            // rescored.
                            if (stdz != soll) wert = true;
                            stdz = soll;
                            // The parcours set stores the first row's time as best time (9000 when
                            // that time is zero), plus the new standard and maximum times. This
                            // happens only if the set exists and that first row is not
                            // disqualified.
                            if ((oldPrSet != null) && !brv)
                            {
                                if (time > 0)
                                    oldPrSet.getBestZeitAttr().setValue(time);
                                else
                                    oldPrSet.getBestZeitAttr().setValue(9000);
                                oldPrSet.getStdZeitAttr().setValue((int)soll);
                                oldPrSet.getMaxZeitAttr().setValue((int)(maxFaktor * soll));
                                oldPrSet.syncMitDB(dbConA);
                            }
                        }
                        // Rescoring loads each row's result from the database and recomputes its
                        // time faults against the new standard time, and its over-maximum state
                        // against the possibly new maxz.
                        if (wert)
                        {
                            i = Convert.ToInt32(rv["resultid"].ToString());
                            rs = AgilityDbBib.Results.getResultById(dbConA, i);
                            bool disqd;
                            if (rv["disq"].ToString().Equals("X")) disqd = true; else disqd = false;
                            bool brv = disqd;
                            scratch = brv;
                            time = Convert.ToSingle(rv["laufzeit"].ToString());
                            if (!brv && (time > stdz))
                                zfhl = (time - stdz);
                            else
                                zfhl = 0;
                            // Faults and refusals of a disqualified row are treated as zero, so
                            // its penalty points come out as 0 as well.
                            if (brv)
                            {
                                fehlr = 0;
                                verw = 0;
                            }
                            else
                            {
                                fehlr = rs.getFehlerAttr().intValue();
                                verw = rs.getVerweigerungAttr().intValue();
                            }
                            bool max;
                            if (time > maxz)
                                max = true;
                            else
                                max = false;
                            double strafe = (verw + fehlr) * 5d;
                            if (max)
                                maxTime = (int)strafe + 100;
                            else
                                maxTime = (int)strafe;
                            gesFehl = Convert.ToSingle(zfhl + strafe);
                            if (brv)
                            {
                                gesFehl = 0;
                                note = "Dis";
                            }
                            else if (time > 0)
                            {
                                if (gesFehl < 6)
                                    note = "V";
                                else if (gesFehl < 16)
                                    note = "SG";
                                else if (gesFehl < 26)
                                    note = "G";
                                else
                                    note = "OB";
                            }
                            else note = "";
                            // A run over the maximum time shows "> Max" instead of total and
                            // grade.
                            if (max)
                                txt = "> Max";
                            else
                                txt = (Math.Floor(gesFehl)).ToString() + " " + note;
                            // A run that is not over max but is disqualified or above 25 points
                            // has time faults, total, penalty points and speed zeroed in the row.
                            // An over-max run keeps its computed values.
                            if (!max && (brv || (gesFehl > 25)))
                                rv["zeitfehler"] = 0;
                            else
                                rv["zeitfehler"] = zfhl;
                            if (!max && (brv || (gesFehl > 25)))
                                rv["gesamt"] = 0;
                            else
                                rv["gesamt"] = gesFehl;
                            if (!max && (brv || (gesFehl > 25)))
                                rv["strafpunkte"] = 0;
                            else
                                rv["strafpunkte"] = maxTime;
                            if (!max && (brv || (gesFehl > 25)))
                                rv["msec"] = 0;
                            else
                                rv["msec"] = time > 0 ? pwegl / time : 0;
                            rv["note"] = txt;
                            // The recomputed penalty points and total are saved back to that row's
                            // result record.
                            rs.getStrafpunkteAttr().setValue(maxTime);
                            rs.getGesamtfehlerAttr().setValue(gesFehl);
                            rs.syncMitDB(dbConA);
                        }
                        else if ((time > 0) || scratch)
                        {
                            rs.getGesamtfehlerAttr().setValue(gesFehl);
                            rs.getStrafpunkteAttr().setValue(maxTime);
                            rs.syncMitDB(dbConA);
                        }
                    }
                    // Second pass over all rows: time faults and totals are rebuilt from the row's
                    // own fault and refusal columns, and places are handed out in view order.
                    int cnt = 1;
                    foreach (DataRowView rv in dvLive)
                    {
                        bool disqd;
                        if (rv["disq"].ToString().Equals("X")) disqd = true; else disqd = false;
                        bool brv = disqd;
                        scratch = brv;
                        time = Convert.ToSingle(rv["laufzeit"].ToString());
                        if (!brv && (time > stdz))
                            zfhl = (time - stdz);
                        else
                            zfhl = 0;
                        if (brv)
                        {
                            fehlr = 0;
                            verw = 0;
                        }
                        else
                        {
                            fehlr = Convert.ToSingle(rv["fehler"].ToString());
                            verw = Convert.ToSingle(rv["verweigerung"].ToString());
                        }
                        bool max;
                        if (time > maxz)
                            max = true;
                        else
                            max = false;
                        gesFehl = Convert.ToSingle(rv["gesamt"].ToString());
                        if (brv)
                        {
                            gesFehl = 0;
                            note = "Dis";
                        }
                        else
                        {
                            gesFehl = Convert.ToSingle(((verw + fehlr) * 5d) + zfhl);
                            if (time > 0)
                            {
                                if (gesFehl < 6)
                                    note = "V";
                                else if (gesFehl < 16)
                                    note = "SG";
                                else if (gesFehl < 26)
                                    note = "G";
                                else
                                    note = "OB";
                            }
                            else note = "";
                        }
                        if (max)
                            txt = "> Max";
                        else
                            txt = (Math.Floor(gesFehl)).ToString() + " " + note;
                        if (!max && (brv || (gesFehl > 25)))
                            rv["zeitfehler"] = 0;
                        else
                            rv["zeitfehler"] = zfhl;
                        rv["note"] = txt;
                        // The place counter rises only for rows that are not over max, not
                        // disqualified and at most 25 points, so they get 1, 2, 3…; all other rows
                        // get "X".
                        rv["rang"] = !max && !brv && !(gesFehl > 25) ? (cnt++).ToString() : "X";
                    }
                    // A standard or maximum time of zero falls back to values derived from length
                    // over minimum speed, with the maximum scaled by maxFaktor.
                    if (stdz > 0)
                        tbBueroSollzeit.Text = Math.Round(stdz, 0).ToString();
                    else
                        tbBueroSollzeit.Text = Math.Round((double)pwegl / minz, 0).ToString();
                    if (maxz > 0)
                        tbBueroMaxzeit.Text = Math.Round(maxz, 0).ToString();
                    else
                        tbBueroMaxzeit.Text = Math.Round(maxFaktor * ((double)pwegl / minz), 0).ToString();
                    // Length over (length over minimum speed) equals the minimum speed, shown with
                    // two decimals.
                    if (minz > 0)
                        tbBueroMsek.Text = String.Format("{0:f2}", (float)(pwegl / (pwegl / minz)));
                    else
                        tbBueroMsek.Text = tbBueroMsek.Text;
                    if (fWk != null)
                    {
                        this.fWk.tbStdZeit.Text = tbBueroSollzeit.Text;
                        this.fWk.tbMaxZeit.Text = tbBueroMaxzeit.Text;
                    }
                    // The header labels are refreshed only when the tournament record exists.
                    if (tn != null)
                    {
                        if ((oldPrSet != null) && lWkLaenge.Text.Equals(oldPrSet.getLaengeAttr().toString()))
                                this.lWkLaenge.Text = oldPrSet.getLaengeAttr().toString();
                        lWkTurniertitel.Text = tn.getBezeichnungAttr().toString() + ", " + tn.getAustragungsortAttr().toString();
                        string datt = "";
                        string idx;
                        if (bueroDataSaved) idx = cbBueroTag.Text;
                        else idx = fWk.lTurniertag.Text;
                        // The selected day picks one of seven stored dates; any other day number
                        // leaves the date empty.
                        switch (Convert.ToInt32(idx))
                        {
                            case 1:
                                datt = tn.getDatumTag1Attr().toString();
                                break;
                            case 2:
                                datt = tn.getDatumTag2Attr().toString();
                                break;
                            case 3:
                                datt = tn.getDatumTag3Attr().toString();
                                break;
                            case 4:
                                datt = tn.getDatumTag4Attr().toString();
                                break;
                            case 5:
                                datt = tn.getDatumTag5Attr().toString();
                                break;
                            case 6:
                                datt = tn.getDatumTag6Attr().toString();
                                break;
                            case 7:
                                datt = tn.getDatumTag7Attr().toString();
                                break;
                        }
                        // A date stored as eight digits year, month, day is shown as
                        // day.month.year.
                        lWkTurniertitel.Text = lWkTurniertitel.Text + ", " + System.Text.RegularExpressions.Regex.Replace(datt, @"(\d{4})(\d{2})(\d{2})", "$3.$2.$1");
                        VerwaltungDbBib.Richter.getRichterById(dbCon, Convert.ToInt32(tn.getPrfLtgIdAttr().toString()));
                        if (bueroDataSaved) idx = cbBueroDisziplin.Text;
                        else idx = fWk.cbDisziplin.Text;
                        lWkDisziplin.Text = idx;
                        if (bueroDataSaved) idx = cbBueroKlasse.Text;
                        else idx = fWk.cbGruppe.Text;
                        lWkKlasse.Text = idx;
                        // Tournament head line: first name and surname, then street, postcode and
                        // town, each separator added only when the part after it is not empty.
                        lWkPrfLtg.Text = this.tbPrfLtgVorname.Text + " " + this.tbPrfLtgName.Text
                                        + (this.tbPrfLtgStrasse.Text.Equals("") ? "" : ", ") + this.tbPrfLtgStrasse.Text
                                        + (this.tbPrfLtgPlz.Text.Equals("") ? "" : ", ") + this.tbPrfLtgPlz.Text
                                        + (this.tbPrfLtgOrt.Text.Equals("") ? "" : " ") + this.tbPrfLtgOrt.Text;        // Leistungsrichter
                        if (bueroDataSaved) idx = tbBueroLr.Text;
                        else idx = fWk.lLeistungsrichter.Text;
                        lWkRichter.Text = idx;
                        if (bueroDataSaved) idx = tbBueroFaktor.Text;
                        else idx = fWk.tbFaktor.Text;
                        lWkFaktor.Text = idx;
                        if (bueroDataSaved) idx = tbBueroMinMsek.Text;
                        else idx = fWk.tbMinMsec.Text;
                        lWkMinMSec.Text = idx;
                        if (bueroDataSaved) idx = tbBueroSollzeit.Text;
                        else idx = fWk.tbStdZeit.Text;
                        lWkStdZeit.Text = idx;
                        if (bueroDataSaved) idx = tbBueroMaxzeit.Text;
                        else idx = fWk.tbMaxZeit.Text;
                        lWkMaxzeit.Text = idx;
                        if (bueroDataSaved) idx = tbBueroLaenge.Text;
                        else idx = fWk.tbLaenge.Text;
                        lWkLaenge.Text = idx;
                        // The factor panel is enabled unless the relevant factor text is exactly
                        // "0,00".
                        bool wkact = bueroDataSaved ? !tbBueroFaktor.Text.Equals("0,00")
                                : !this.lWkFaktor.Text.Equals("0,00");
                        pWkFaktor.Enabled = wkact;
                        float mseck;
                        // The speed label is length divided by the final standard time; a standard
                        // time of zero would divide by zero here.
                        if (bueroDataSaved)
                            mseck = Convert.ToSingle(Convert.ToSingle(tbBueroLaenge.Text) / stdz);
                        else
                            mseck = Convert.ToSingle(Convert.ToSingle(fWk.tbLaenge.Text) / stdz);
                        lWkMSec.Text = String.Format("{0:f2}", mseck);
                        lWkAnzahl.Text = dgvRanking.RowCount.ToString();
                        // After a competition-window save, its values are copied into the office
                        // boxes. After an office save, the office values are copied into the
                        // competition window when that window is open.
                        if (!bueroDataSaved)
                        {
                            this.cbBueroAllParcours.Checked = FormWettkampf.mixedDsz;
                            this.tbBueroLr.Text = this.fWk.lLeistungsrichter.Text;
                            this.tbBueroLaenge.Text = this.fWk.tbLaenge.Text;
                            this.tbBueroFaktor.Text = this.fWk.tbFaktor.Text;
                            this.tbBueroMinMsek.Text = this.fWk.tbMinMsec.Text;
                            this.tbBueroSollzeit.Text = this.fWk.tbStdZeit.Text;
                            this.tbBueroMaxzeit.Text = this.fWk.tbMaxZeit.Text;
                            this.tbBueroFaktor.Text = this.fWk.tbFaktor.Text;
                            mseck = Convert.ToSingle(fWk.tbLaenge.Text);
                            tbBueroMsek.Text = String.Format("{0:f2}", Convert.ToSingle(mseck / Convert.ToSingle(lWkStdZeit.Text)));
                            tbBueroAnzahl.Text = dgvBuero.RowCount.ToString();
                            // The handler-name column of the competition ranking is narrowed from
                            // 155 to 140 pixels once it holds more than 12 rows.
                            this.fWk.dgvRanking.Columns["hfname"].Width = fWk.dvRanking.Count <= 12 ? 155 : 140;
                        }
                        else if (fWk != null)
                        {
                            this.fWk.lLeistungsrichter.Text = tbBueroLr.Text;
                            this.fWk.tbLaenge.Text = this.tbBueroLaenge.Text;
                            this.fWk.tbFaktor.Text = this.tbBueroFaktor.Text;
                            this.fWk.tbMinMsec.Text = this.tbBueroMinMsek.Text;
                            this.fWk.tbStdZeit.Text = this.tbBueroSollzeit.Text;
                            this.fWk.tbMaxZeit.Text = this.tbBueroMaxzeit.Text;
                            this.fWk.tbFaktor.Text = this.tbBueroFaktor.Text;
                            mseck = Convert.ToSingle(tbBueroLaenge.Text);
                            fWk.tbMSec.Text = String.Format("{0:f2}", Convert.ToSingle(mseck / Convert.ToSingle(tbBueroSollzeit.Text)));
                            tbBueroAnzahl.Text = dgvBuero.RowCount.ToString();
                        }
                    }
                }
                // Both save flags are cleared even when no saved result was found, so the same
                // save is never processed twice.
                bueroDataSaved = false;
                FormWettkampf.dataSaved = false;
            }
            // A discipline or class change in the competition window is copied into the office
            // combos once and its flag is cleared.
            if (FormWettkampf.chgDszClass)
            {
                this.cbBueroDisziplin.Text = this.fWk.cbDisziplin.Text;
                this.cbBueroKlasse.Text = this.fWk.cbGruppe.Text;
                FormWettkampf.chgDszClass = false;
            }
            // When the competition is no longer active, the timer is disabled and the reference to
            // the competition window is dropped, which turns off the blocks above that check it.
            if (!FormWettkampf.wkActive
                && !this.tabControlWk.SelectedTab.Equals("tabBuero"))
            {
                timer.Enabled = false;
                fWk = null;
            }
            // After a deletion in the competition window, the office grid is rebuilt and the tab
            // at index 2 is selected. The tab-change handler is then run directly with the setup
            // tab as sender.
            if ((fWk != null) && (FormWettkampf.dataDeleted))
            {
                FormWettkampf.dataDeleted = false;
                this.initDgvBuero();
                this.tabControlWk.SelectedIndex = 2;
                this.tabControlWk_SelectedIndexChanged(this.tabWkAnlage, null);
            }
            timer.Start();
        }

        /// <summary>
        /// Expects two digits at positions 0, 3 and 6 for minutes, seconds and hundredths; for
        /// example "01:23:45" gives 60 + 23 + 0.45 = 83.45. A shorter string makes Substring throw.
        /// </summary>
        private float getSeconds(string zeit)
        {
            float lsec = Convert.ToSingle(zeit.Substring(0, 2)) * 60;
            lsec = Convert.ToSingle(zeit.Substring(3, 2)) + lsec;
            return (Convert.ToSingle(zeit.Substring(6, 2)) / 100) + lsec;
        }
        /// <summary>
        /// Hides the tournament tab again and re-enables the tournament group box.
        /// </summary>
        private void btnNrCancel_Click(object sender, EventArgs e)
        {
            this.tabTurnier.Visible = false;
            this.gbTurnier.Enabled = true;
        }
    }
}
