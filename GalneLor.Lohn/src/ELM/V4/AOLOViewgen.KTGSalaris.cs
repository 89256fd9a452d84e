/*
 * Builds the KTG salary entries of one employee for one calendar year. Each entry carries an
 * accounting period, a code, a contributory salary and a reference AHV salary. GetKTGSalaris works
 * in two phases. First, for every KTG insurance, insurance detail and employment entry/exit
 * period, it derives an interval from the KTG change data, clips it to the year and sums the
 * contributory salary through the detail's wage type. Then it orders the collected entries by
 * start date, groups them by entry/exit ID, and adds an AHV sum over the same months from all AHV
 * insurances of the employee. An invalid year or ID, an exception in the first phase, or an empty
 * result each yield null.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using static GalneLor.Model.AMAMOLOVersicherung;

namespace GalneLor.Lohn.ELM.V4
{
    public static partial class AOLOViewgen
    {
        #region KTG/AMC

        /// <summary>
        /// Ermitteln die Liste mit der Lohnkomponenten für Krankentaggeldversicherung
        /// </summary>
        /// <param name="pContextMandantLohn">Lohnkontext angelegt aus Netzwerkpfad von Mandantendatenbank (Ableiten von DbContext)</param>
        /// <param name="pKalenderJahr">Kalenderjahr</param>
        /// <param name="pMitarbeiterID">Mitarbeiter-ID</param>
        /// <returns>Liste mit der Lohnkomponenten für Krankentaggeldversicherung</returns>
        public static List<KTGAMCSalaryType>? GetKTGSalaris(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID)
        {
            // Stays null until the second phase assigns its list, so any early exit or first-phase
            // exception returns null.
            List<KTGAMCSalaryType>? lKTGAMCSalaryType = null;
            List<AALStrukViewgenKTGSalary>? lKTGListe = null;
            // Intermediate intervals, one per employment period that has exactly one KTG change
            // row. It is replaced for every insurance detail, so intervals of different details
            // are never grouped together.
            List<AALStrukViewgenUVGZKTG>? lUVGZKTG = new List<AALStrukViewgenUVGZKTG>();
            try
            {
                // Zero or negative year or employee ID skips all queries, and the method returns
                // null.
                if ((pKalenderJahr > 0) && (pMitarbeiterID > 0))
                {
                    List<AMAMOLOVersicherung>? lKTGVersicherungen = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung
                        .SelectAllNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, AMAMOEnumVersicherungsArt.KTG));
                    if (lKTGVersicherungen != null)
                    {
                        lKTGListe = new List<AALStrukViewgenKTGSalary>();
                        foreach (AMAMOLOVersicherung lKTGVersicherung in lKTGVersicherungen)
                        {
                            List<AMAMOLOVersicherungDetail>? lKTGVersicherungDetails = new List<AMAMOLOVersicherungDetail>(
                                AMADBLOLohndatenMitarbeiterVersicherung.SelectAllDetailNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, lKTGVersicherung.AMAVEVersicherungID));
                            if (lKTGVersicherungDetails != null)
                            {
                                foreach (AMAMOLOVersicherungDetail lKTGVersicherungDetail in lKTGVersicherungDetails)
                                {
                                    // Entry/exit periods are queried again for every detail,
                                    // ordered by entry date.
                                    IEnumerable<AMAMOLOMitarbeiterEinAustritt>? lEinAustritts = AMADBLOMitarbeiterEinAustritt
                                        .SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID }).OrderBy(o => o.AMAAEDatumEintritt);
                                    if (lEinAustritts != null)
                                    {
                                        lUVGZKTG = new List<AALStrukViewgenUVGZKTG>();
                                        foreach (AMAMOLOMitarbeiterEinAustritt lEinAustritt in lEinAustritts)
                                        {
                                            // Fetches the KTG change rows for this combination of
                                            // insurance, detail, employment period and employee.
                                            List<AALStrukViewgenUVGZKTG>? lKTGWechsel = new List<AALStrukViewgenUVGZKTG>(AMADBLOLohndatenBasen
                                                .SelectAllUVGZKTGWechsel(pContextMandantLohn, pKalenderJahr,
                                                lKTGVersicherung.AMAVEVersicherungID, lKTGVersicherungDetail.AMAVEDVersicherungDetailID,
                                                lEinAustritt.AMAAEEinAustrittID, pMitarbeiterID));
                                            // Only exactly one change row produces an interval.
                                            // Zero rows or several rows leave this employment
                                            // period without a KTG entry for the detail.
                                            if ((lKTGWechsel != null) && (lKTGWechsel.Count == 1))
                                            {
                                                AALStrukViewgenUVGZKTG lUVGZKTGOne = new AALStrukViewgenUVGZKTG();
                                                lUVGZKTGOne.EinAustritt.AMAAEDatumEintritt = lEinAustritt.AMAAEDatumEintritt;

                                                // The month passed comes from the change row's entry
                                                // date. If that date is null, .Value throws, and the
                                                // catch below ends the whole method.
                                                DateTime? lLetzterWechselDatum = AMADBLOLohndatenMitarbeiterVersicherung.GetLetzterVersicherungsCodeWechselDatum(
                                                    pContextMandantLohn, pKalenderJahr, lKTGWechsel[0].EinAustritt.AMAAEDatumEintritt.Value.Month, pMitarbeiterID, lKTGVersicherungDetail, (int)AMAMOEnumVersicherungsArt.KTG);
                                                if (lLetzterWechselDatum != null)
                                                {
                                                    // The start moves forward to the last code change
                                                    // only when that change lies after the entry and the
                                                    // period is still open or ends on or after it.
                                                    // Example: entry 2021-02-01, change 2021-06-01, no
                                                    // exit gives a start of 2021-06-01.
                                                    if ((lUVGZKTGOne.EinAustritt.AMAAEDatumEintritt < lLetzterWechselDatum) &&
                                                        ((lEinAustritt.AMAAEDatumAustritt == null) || (lEinAustritt.AMAAEDatumAustritt >= lLetzterWechselDatum)))
                                                    {
                                                        lUVGZKTGOne.EinAustritt.AMAAEDatumEintritt = lLetzterWechselDatum;
                                                    }
                                                }

                                                // The employment exit is used only when both exits
                                                // are set and it is the earlier one. In every other
                                                // case the change row's exit is taken unchanged,
                                                // including null.
                                                if ((lKTGWechsel[0].EinAustritt.AMAAEDatumAustritt != null) && (lEinAustritt.AMAAEDatumAustritt != null) &&
                                                    (lKTGWechsel[0].EinAustritt.AMAAEDatumAustritt > lEinAustritt.AMAAEDatumAustritt))
                                                {
                                                    lUVGZKTGOne.EinAustritt.AMAAEDatumAustritt = lEinAustritt.AMAAEDatumAustritt;
                                                }
                                                else
                                                {
                                                    lUVGZKTGOne.EinAustritt.AMAAEDatumAustritt = lKTGWechsel[0].EinAustritt.AMAAEDatumAustritt;
                                                }

                                                lUVGZKTGOne.EinAustritt.AMAAEEinAustrittID = lEinAustritt.AMAAEEinAustrittID;
                                                lUVGZKTGOne.EinAustritt.AMAMIMitarbeiterID = lEinAustritt.AMAMIMitarbeiterID;
                                                // The detail ID from the change row later selects
                                                // the code and the wage type for this interval.
                                                lUVGZKTGOne.VersicherungsDetailID = lKTGWechsel[0].VersicherungsDetailID;
                                                lUVGZKTG.Add(lUVGZKTGOne);
                                            }
                                        }

                                        // Sorting by start date orders the entries inside each
                                        // entry/exit group, and it also fixes which entry counts
                                        // as the group's last one.
                                        List<AALStrukViewgenUVGZKTG>? lSortedList = new List<AALStrukViewgenUVGZKTG>(
                                            lUVGZKTG.OrderBy(o => o.EinAustritt.AMAAEDatumEintritt));

                                        // Gruppieren in Gruppen 
                                        foreach (var lEinAustrittIDs in lSortedList.GroupBy(g => g.EinAustritt.AMAAEEinAustrittID).Select(s => new { s.Key }).ToList())
                                        {
                                            // All intervals of one employment period, in
                                            // start-date order. The last one in this list may
                                            // include the remaining months up to the exit.
                                            List<AALStrukViewgenUVGZKTG> lGruppen = lSortedList.Where(w => w.EinAustritt.AMAAEEinAustrittID == lEinAustrittIDs.Key).ToList();
                                            foreach (AALStrukViewgenUVGZKTG lGruppe in lGruppen)
                                            {
                                                bool lIsLast = false;
                                                KTGAMCSalaryType lKTGSalaryOrginal = new KTGAMCSalaryType();
                                                lKTGSalaryOrginal.institutionIDRef = AOLOViewgenShared.IDRefConcat(lKTGVersicherung.AMAVEVersicherungID.ToString());
                                                // Months 1 to 12 are the default range. They narrow
                                                // only when the entry or the exit falls inside the
                                                // calendar year.
                                                int lMonatVon = 1;
                                                int lMonatBis = 12;

                                                // Ermitteln  GültigVon / GültigBis mit Datum
                                                lKTGSalaryOrginal.AccountingTime = new TimePeriodType();
                                                // An entry before the year starts the period on 1
                                                // January. Example: entry 2019-03-15 with year 2021
                                                // gives from 2021-01-01, month 1.
                                                if (lGruppe.EinAustritt.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                                                {
                                                    lKTGSalaryOrginal.AccountingTime.from = new DateTime(pKalenderJahr, 1, 1);
                                                }
                                                else
                                                {
                                                    // An entry after the calendar year ends the loop
                                                    // over this group. Because the group is sorted by
                                                    // start, the remaining intervals start later as
                                                    // well.
                                                    if (lGruppe.EinAustritt.AMAAEDatumEintritt.Value.Year != pKalenderJahr)
                                                    {
                                                        break;
                                                    }
                                                    lKTGSalaryOrginal.AccountingTime.from = lGruppe.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                                    lMonatVon = lGruppe.EinAustritt.AMAAEDatumEintritt.Value.Month;
                                                }
                                                // An open or later exit closes the period on 31
                                                // December, and the month range end stays at 12.
                                                if ((lGruppe.EinAustritt.AMAAEDatumAustritt == null) || (lGruppe.EinAustritt.AMAAEDatumAustritt.Value.Year > pKalenderJahr))
                                                {
                                                    lKTGSalaryOrginal.AccountingTime.until = new DateTime(pKalenderJahr, 12, 31);
                                                }
                                                else
                                                {
                                                    // Exit within the year. Example: entry 2021-04-10,
                                                    // exit 2021-09-30 gives the period 2021-04-10 to
                                                    // 2021-09-30 and months 4 to 9.
                                                    if (lGruppe.EinAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                                    {
                                                        lKTGSalaryOrginal.AccountingTime.until = lGruppe.EinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                                        lMonatBis = lGruppe.EinAustritt.AMAAEDatumAustritt.Value.Month;
                                                        // This is a reference comparison. Only the group's
                                                        // final interval is flagged as last when it ends
                                                        // inside the year.
                                                        if (lGruppe == lGruppen.Last())
                                                        {
                                                            lIsLast = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Exit before the calendar year. The period keeps
                                                        // the old exit date and starts on 1 January of the
                                                        // exit year, or on the entry date if both fall in
                                                        // the same year.
                                                        lKTGSalaryOrginal.AccountingTime.until = lGruppe.EinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                                        if (lGruppe.EinAustritt.AMAAEDatumEintritt.Value.Year < lGruppe.EinAustritt.AMAAEDatumAustritt.Value.Year)
                                                        {
                                                            lKTGSalaryOrginal.AccountingTime.from = new DateTime(lGruppe.EinAustritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                                                        }
                                                        else
                                                        {
                                                            lKTGSalaryOrginal.AccountingTime.from = lGruppe.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                                        }
                                                        // Months 1 to 12 are passed to the sum here, while
                                                        // the period itself lies in the exit year.
                                                        lMonatVon = 1;
                                                        lIsLast = true;
                                                    }
                                                }
                                                // Loads the insurance detail for the interval's
                                                // detail ID, which supplies the code and the wage
                                                // type. When it is missing, the entry is still added
                                                // without a code or salary.
                                                AMAMOLOVersicherungDetail? lKTGVersicherungDetailLast
                                                    = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail() {
                                                        AMAKJJahr = lKTGVersicherung.AMAKJJahr, AMAVEVersicherungID = lKTGVersicherung.AMAVEVersicherungID,
                                                        AMAVEDVersicherungDetailID = lGruppe.VersicherungsDetailID.GetValueOrDefault() });
                                                if (lKTGVersicherungDetailLast != null) // SL 6
                                                {
                                                    lKTGSalaryOrginal.KTGAMCCode = lKTGVersicherungDetailLast.AMAVEDCode;
                                                    AMAMOLOLohnart? lLohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart()
                                                    { AMAKJJahr = lKTGVersicherungDetailLast.AMAKJJahr, AMALALohnartNr = lKTGVersicherungDetailLast.AMAVEDLANr.GetValueOrDefault() });
                                                    if (lLohnart != null)
                                                    {
                                                        // AMA-KTG Beitragsgrundlage SL21
                                                        decimal lSumKTGUVGUVGZ = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, lKTGVersicherung, lKTGVersicherungDetailLast,
                                                            null, pKalenderJahr, lMonatVon, lMonatBis, lLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault(), lGruppe.EinAustritt.AMAAEEinAustrittID, lIsLast);
                                                        // A zero contributory sum is stored as the value
                                                        // parsed from AOUTools.GetNullString() instead of a
                                                        // formatted amount.
                                                        if (lSumKTGUVGUVGZ == 0)
                                                        {
                                                            lKTGSalaryOrginal.KTGAMCContributorySalary = decimal.Parse(AOUTools.GetNullString());
                                                        }
                                                        else
                                                        {
                                                            lKTGSalaryOrginal.KTGAMCContributorySalary
                                                                = AOUTools.FormatDecimal2(lSumKTGUVGUVGZ);
                                                        }
                                                    }
                                                }

                                                // Each interval is kept with its entry/exit ID, so
                                                // the AHV phase can regroup the intervals by
                                                // employment period.
                                                AALStrukViewgenKTGSalary lKTGSalary = new AALStrukViewgenKTGSalary();
                                                lKTGSalary.KTGSalary = lKTGSalaryOrginal;
                                                lKTGSalary.EinAustrittID = lGruppe.EinAustritt.AMAAEEinAustrittID;
                                                lKTGListe.Add(lKTGSalary);
                                            } // Grupp
                                        } // Einaustrittgruppen
                                    }
                                }
                            }
                        }
                    }
                }
                // The AHV phase runs only when the first phase collected at least one entry.
                if ((lKTGListe != null) && (lKTGListe.Count > 0))
                {
                    List<KTGAMCSalaryType>? lKTGAMCSalaryTypeList = new List<KTGAMCSalaryType>();
                    // The second OrderBy replaces the first as the primary key. OrderBy is stable,
                    // so the result is ordered by period start, with ties ordered by entry/exit
                    // ID.
                    List<AALStrukViewgenKTGSalary>? lSortedList = new List<AALStrukViewgenKTGSalary>(
                        lKTGListe.OrderBy(o => o.EinAustrittID).OrderBy(o => o.KTGSalary.AccountingTime.from));
                    // GroupBy yields its keys in order of first appearance, so employment periods
                    // are handled in order of their earliest start.
                    foreach (var lEinAustrittIDs in lSortedList.GroupBy(g => g.EinAustrittID).Select(s => new { s.Key }).ToList())
                    {
                        List<AALStrukViewgenKTGSalary>? lEinAustrittGroup = new List<AALStrukViewgenKTGSalary>(
                            lSortedList.Where(w => w.EinAustrittID == lEinAustrittIDs.Key).ToList());
                        foreach (AALStrukViewgenKTGSalary lKTG in lEinAustrittGroup)
                        {
                            // The month range comes from the stored accounting period. For periods
                            // that end in an earlier year, it therefore reflects that year's
                            // dates.
                            bool lIsLast = false;
                            int lMonatVon = lKTG.KTGSalary.AccountingTime.from.Month;
                            int lMonatBis = lKTG.KTGSalary.AccountingTime.until.Month;
                            // A period that ends before the calendar year always counts as last.
                            // Otherwise, only the final entry of its group counts as last.
                            if (lKTG.KTGSalary.AccountingTime.until.Year < pKalenderJahr)
                            {
                                lIsLast = true;
                            }
                            else
                            {
                                if (lKTG == lEinAustrittGroup.Last())
                                {
                                    lIsLast = true;
                                }
                            }

                            // AHV insurances are queried again for every KTG entry.
                            List<AMAMOLOVersicherung>? lAhvVersicherungen = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung
                                .SelectAllNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, AMAMOEnumVersicherungsArt.AHV));
                            // Sums over all AHV insurances, using each insurance's AHV wage type
                            // and its calculation basis instead of the calculation wage used for
                            // KTG.
                            decimal lSumAhv = 0;
                            if ((lAhvVersicherungen != null) && (lAhvVersicherungen.Count > 0))
                            {
                                foreach (AMAMOLOVersicherung? lAhv in lAhvVersicherungen)
                                {
                                    AMAMOLOLohnart? lLohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = lAhv.AMAKJJahr, AMALALohnartNr = lAhv.AMAVEAHVLANr.GetValueOrDefault() });
                                    if (lLohnart != null)
                                    {
                                        lSumAhv += AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, lAhv,
                                            null, null, pKalenderJahr, lMonatVon, lMonatBis, lLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault(), lKTG.EinAustrittID, lIsLast);
                                    }
                                }
                                // As for KTG, a zero AHV total becomes the parsed null-string
                                // value.
                                if (lSumAhv == 0)
                                {
                                    lKTG.KTGSalary.ReferenceAHVAVSSalary = decimal.Parse(AOUTools.GetNullString());
                                }
                                else
                                {
                                    lKTG.KTGSalary.ReferenceAHVAVSSalary
                                        = AOUTools.FormatDecimal2(lSumAhv);
                                }
                                // Entries are added in sorted group order, which is the order of
                                // the returned list.
                                lKTGAMCSalaryTypeList.Add(lKTG.KTGSalary);
                            }
                            else
                            {
                                // Without any AHV insurance, the entry still gets the null-string
                                // reference value and is added.
                                lKTG.KTGSalary.ReferenceAHVAVSSalary = decimal.Parse(AOUTools.GetNullString());
                                lKTGAMCSalaryTypeList.Add(lKTG.KTGSalary);
                            }

                            // Assigning after each entry means an exception later in this phase
                            // still returns the entries completed so far.
                            lKTGAMCSalaryType = lKTGAMCSalaryTypeList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged. No exception leaves this method.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            // An empty list is turned into null, so callers only ever receive null or a non-empty
            // list.
            if ((lKTGAMCSalaryType != null) && (lKTGAMCSalaryType.Count == 0))
            {
                lKTGAMCSalaryType = null;
            }
            return lKTGAMCSalaryType;
        }
        #endregion
    }
}
