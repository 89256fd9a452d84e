/*
 * Builds the UVG and UVGZ salary entries for one employee and calendar year from insurance
 * assignments, employment entry/exit records and summed wage data read through the database layer.
 * GetUVGSalaris turns each UVG insurance-scope row into one entry with code, accounting period and
 * gross, base and contributory sums. GetUVGZSalaris walks the UVGZ insurances, their details and
 * the employee's entry/exit records. It first narrows each employment to the span its detail
 * covers, then clips that span to the calendar year to get the month range for the sums. Both
 * methods catch and log exceptions and return whatever was collected by then. A zero sum is stored
 * as the value parsed from AOUTools.GetNullString() rather than as a formatted number.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Version_4;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn.ELM.V4
{
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Returns one UVGLAASalaryType per insurance-scope row whose insurance and insurance
        /// detail both exist for the year. It returns null when the year or employee ID is not
        /// positive, or when an exception occurs before the list is created. It can return an empty
        /// list when no row qualifies. pUVGVersicherungsUmfang is not read; the scope comes from
        /// each row.
        /// </summary>
        public static List<UVGLAASalaryType> GetUVGSalaris(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID, int pUVGVersicherungsUmfang)
        {
            // Stays null until the input checks pass, so callers can tell rejected input (null)
            // from an empty result.
            List<UVGLAASalaryType> uvgLAASalaryTypeList = null;
            try
            {
                if (pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // Each row carries the insurance and detail IDs, the entry/exit record, the
                    // month range PeriodeVon..PeriodeBis, the scope and the flag for payouts after
                    // exit. All later lookups and sums are keyed on these.
                    List<AALStrukViewgenUVGNEU01> viewgenUvgneU01List = new List<AALStrukViewgenUVGNEU01>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllUVGVersicherungumfang(pContextMandantLohn, pKalenderJahr, pMitarbeiterID));
                    if (viewgenUvgneU01List != null)
                    {
                        if (uvgLAASalaryTypeList == null)
                            uvgLAASalaryTypeList = new List<UVGLAASalaryType>();
                        using (List<AALStrukViewgenUVGNEU01>.Enumerator enumerator = viewgenUvgneU01List.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                AALStrukViewgenUVGNEU01 current = enumerator.Current;
                                UVGLAASalaryType uvglaaSalaryType = new UVGLAASalaryType();
                                // The institution reference is derived only from the insurance ID,
                                // so rows for the same insurance share it.
                                uvglaaSalaryType.institutionIDRef = AOLOViewgenShared.IDRefConcat(current.VersicherungID.ToString());
                                TimePeriodType timePeriodType;
                                DateTime? nullable;
                                // A missing entry date becomes default(DateTime), the minimum
                                // date, because GetValueOrDefault is used instead of failing.
                                nullable = current.EinAustritt.AMAAEDatumEintritt;
                                timePeriodType = new TimePeriodType()
                                {
                                    from = nullable.GetValueOrDefault()
                                };
                                // A missing exit date also falls back to the minimum date, so an
                                // open employment shows the minimum date as its end.
                                nullable = current.EinAustritt.AMAAEDatumAustritt;
                                timePeriodType.until = nullable.GetValueOrDefault();
                                uvglaaSalaryType.AccountingTime = timePeriodType;
                                // Both the insurance and its detail are looked up per row for the
                                // given year. If either is missing, the whole row is dropped at
                                // the check below.
                                AMAMOLOVersicherung pModel = AMADBLOVersicherung.SelectOneEinfach(pContextMandantLohn, new AMAMOLOVersicherung()
                                {
                                    AMAKJJahr = pKalenderJahr,
                                    AMAVEVersicherungID = current.VersicherungID
                                });
                                AMAMOLOVersicherungDetail versicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail()
                                {
                                    AMAKJJahr = pKalenderJahr,
                                    AMAVEVersicherungID = current.VersicherungID,
                                    AMAVEDVersicherungDetailID = current.VersicherungDetailID
                                });
                                // Only here is the entry added to the result, so the salary fields
                                // set below may stay unset if a wage type is not found.
                                if (pModel != null && versicherungDetail != null)
                                {
                                    // The code is a plain string concatenation of the detail's
                                    // company-part value and the row's scope number. For example,
                                    // a part value "A" and scope 1 give "A1".
                                    uvglaaSalaryType.UVGLAACode = versicherungDetail.AMAVEDUVGBetriebsteil + current.UVGVersicherungsumfang.ToString();
                                    // The gross sum comes from a total-line wage type selected
                                    // with the fixed argument 1, independent of the insurance
                                    // detail.
                                    AMAMOLOLohnart amamololohnart1 = AMADBLOLohnart.SelectOneTotalzeile(pContextMandantLohn, pKalenderJahr, 1);
                                    if (amamololohnart1 != null)
                                    {
                                        // The gross sum covers the row's months
                                        // PeriodeVon..PeriodeBis and is restricted to this row's
                                        // entry/exit record.
                                        decimal rSumme = AMADBLOLohndatenLA.SumNeu(pContextMandantLohn, pKalenderJahr, current.PeriodeVon, current.PeriodeBis, pMitarbeiterID, current.EinAustritt.AMAAEEinAustrittID, amamololohnart1.AMALALohnartNr, current.InklAuszahlungenNachAustritt);
                                        // A zero sum is replaced by the parsed null string; any
                                        // other sum goes through FormatDecimal2.
                                        uvglaaSalaryType.UVGLAAGrossSalary = rSumme == 0M ? Decimal.Parse(AOUTools.GetNullString()) : AOUTools.FormatDecimal2(new Decimal?(rSumme));
                                    }
                                    // The detail's wage type number, or 0 when it has none,
                                    // selects the wage type whose basis and salary wage type
                                    // numbers drive the next two sums.
                                    AMAMOLOLohnart amamololohnart2 = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart()
                                    {
                                        AMAKJJahr = pKalenderJahr,
                                        AMALALohnartNr = versicherungDetail.AMAVEDLANr.GetValueOrDefault()
                                    });
                                    if (amamololohnart2 != null)
                                    {
                                        // The base salary sums the wage type given by
                                        // AMALABerechnungsBasisLANr, using the same months, scope,
                                        // entry/exit record and after-exit flag as the gross sum.
                                        decimal baseSalary = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, pModel, versicherungDetail, current.UVGVersicherungsumfang, pKalenderJahr, current.PeriodeVon, current.PeriodeBis, amamololohnart2.AMALABerechnungsBasisLANr.GetValueOrDefault(), current.EinAustritt.AMAAEEinAustrittID, current.InklAuszahlungenNachAustritt);
                                        uvglaaSalaryType.UVGLAABaseSalary = baseSalary == 0M ? Decimal.Parse(AOUTools.GetNullString()) : AOUTools.FormatDecimal2(new Decimal?(baseSalary));
                                        // The contributory salary is the same call with
                                        // AMALABerechnungsLohnLANr instead. Only the wage type
                                        // number differs from the base salary call.
                                        decimal contributorySalary = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, pModel, versicherungDetail, current.UVGVersicherungsumfang, pKalenderJahr, current.PeriodeVon, current.PeriodeBis, amamololohnart2.AMALABerechnungsLohnLANr.GetValueOrDefault(), current.EinAustritt.AMAAEEinAustrittID, current.InklAuszahlungenNachAustritt);
                                        uvglaaSalaryType.UVGLAAContributorySalary = contributorySalary == 0M ? Decimal.Parse(AOUTools.GetNullString()) : AOUTools.FormatDecimal2(new Decimal?(contributorySalary));
                                    }
                                    uvgLAASalaryTypeList.Add(uvglaaSalaryType);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The innermost exception is logged. Execution then falls through to the return,
                // so a partly filled list can reach the caller.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return uvgLAASalaryTypeList;
        }

        /// <summary>
        /// Returns one UVGZLAACSalaryType per narrowed employment period that falls in the year,
        /// for each UVGZ insurance detail. Unlike GetUVGSalaris, an entry is added even when its
        /// detail or wage type lookup fails. An empty result is turned into null at the end.
        /// </summary>
        public static List<UVGZLAACSalaryType> GetUVGZSalaris(
          AOMandantLohnContextCore pContextMandantLohn,
          int pKalenderJahr,
          int pMitarbeiterID)
        {
            List<UVGZLAACSalaryType> uvgzlaacSalaryTypeList = null;
            // This list collects the narrowed periods of one insurance detail. It is replaced for
            // every detail, so periods from different details never mix.
            List<AALStrukViewgenUVGZKTG> strukViewgenUvgzktgList1 = new List<AALStrukViewgenUVGZKTG>();
            try
            {
                if (pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // Only insurances of kind UVGZ assigned to the employee for the year are read.
                    List<AMAMOLOVersicherung> amamololoVersicherungList = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ));
                    if (amamololoVersicherungList != null)
                    {
                        // Created once for all insurances, so entries from every UVGZ insurance
                        // end up in one list.
                        uvgzlaacSalaryTypeList = new List<UVGZLAACSalaryType>();
                        using (List<AMAMOLOVersicherung>.Enumerator versicherungEnumerator = amamololoVersicherungList.GetEnumerator())
                        {
                            while (versicherungEnumerator.MoveNext())
                            {
                                AMAMOLOVersicherung amamololoVersicherung = versicherungEnumerator.Current;
                                // The details of the current insurance for this employee; each
                                // detail is handled on its own below.
                                List<AMAMOLOVersicherungDetail> versicherungDetailList1 = new List<AMAMOLOVersicherungDetail>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllDetailNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, amamololoVersicherung.AMAVEVersicherungID));
                                if (versicherungDetailList1 != null)
                                {
                                    using (List<AMAMOLOVersicherungDetail>.Enumerator detailEnumerator = versicherungDetailList1.GetEnumerator())
                                    {
                                        while (detailEnumerator.MoveNext())
                                        {
                                            AMAMOLOVersicherungDetail current = detailEnumerator.Current;
                                            // All entry/exit records of the employee are loaded
                                            // again for every detail, with no year filter.
                                            List<AMAMOLOMitarbeiterEinAustritt> amamololoMitarbeiterEinAustrittList = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter()
                                            {
                                                AMAMIMitarbeiterID = pMitarbeiterID
                                            }));
                                            // Sorting by entry date, with a missing date treated
                                            // as the minimum date, makes the periods below get
                                            // built in chronological order.
                                            IEnumerable<AMAMOLOMitarbeiterEinAustritt> amamololoMitarbeiterEinAustritts = amamololoMitarbeiterEinAustrittList != null ? Enumerable.OrderBy<AMAMOLOMitarbeiterEinAustritt, DateTime>(amamololoMitarbeiterEinAustrittList, o => o.AMAAEDatumEintritt.GetValueOrDefault()) : (IEnumerable<AMAMOLOMitarbeiterEinAustritt>)null;
                                            if (amamololoMitarbeiterEinAustrittList != null)
                                            {
                                                // Reset here so the grouping below sees only the
                                                // periods of the current detail.
                                                strukViewgenUvgzktgList1 = new List<AALStrukViewgenUVGZKTG>();
                                                using (IEnumerator<AMAMOLOMitarbeiterEinAustritt> einAustrittEnumerator = amamololoMitarbeiterEinAustritts.GetEnumerator())
                                                {
                                                    while (einAustrittEnumerator.MoveNext())
                                                    {
                                                        AMAMOLOMitarbeiterEinAustritt einAustritt = einAustrittEnumerator.Current;
                                                        // Rows describing this insurance detail within the
                                                        // current employment. A period is built only when
                                                        // exactly one row comes back; none or several skip
                                                        // the employment.
                                                        List<AALStrukViewgenUVGZKTG> strukViewgenUvgzktgList2 = new List<AALStrukViewgenUVGZKTG>(AMADBLOLohndatenBasen.SelectAllUVGZKTGWechsel(pContextMandantLohn, pKalenderJahr, amamololoVersicherung.AMAVEVersicherungID, current.AMAVEDVersicherungDetailID, einAustritt.AMAAEEinAustrittID, pMitarbeiterID));
                                                        if (strukViewgenUvgzktgList2 != null && strukViewgenUvgzktgList2.Count == 1)
                                                        {
                                                            // The new period starts as the employment's own
                                                            // entry date and is narrowed below.
                                                            AALStrukViewgenUVGZKTG viewgenUvgzktg = new AALStrukViewgenUVGZKTG();
                                                            viewgenUvgzktg.EinAustritt.AMAAEDatumEintritt = einAustritt.AMAAEDatumEintritt;
                                                            // The month passed in is taken from the entry date
                                                            // of the returned row, which must have a value at
                                                            // this point.
                                                            DateTime? letzterCodeWechselDatum = AMADBLOLohndatenMitarbeiterVersicherung.GetLetzterVersicherungsCodeWechselDatum(pContextMandantLohn, pKalenderJahr, strukViewgenUvgzktgList2[0].EinAustritt.AMAAEDatumEintritt.Value.Month, pMitarbeiterID, current, (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ);
                                                            if (letzterCodeWechselDatum.HasValue)
                                                            {
                                                                DateTime? datumEintritt = viewgenUvgzktg.EinAustritt.AMAAEDatumEintritt;
                                                                // The start moves to the last code change date only
                                                                // when the employment began before it. It also needs
                                                                // the employment to still be open or to end on or
                                                                // after that date. Example: entry 2020-03-01, change
                                                                // 2023-05-01, exit 2023-09-30 gives start
                                                                // 2023-05-01. With exit 2023-04-30 the start stays
                                                                // 2020-03-01.
                                                                if (datumEintritt.HasValue && datumEintritt.GetValueOrDefault() < letzterCodeWechselDatum.GetValueOrDefault())
                                                                {
                                                                    DateTime? amaaeDatumAustritt = einAustritt.AMAAEDatumAustritt;
                                                                    if (amaaeDatumAustritt.HasValue)
                                                                    {
                                                                        if (amaaeDatumAustritt.GetValueOrDefault() >= letzterCodeWechselDatum.GetValueOrDefault())
                                                                            viewgenUvgzktg.EinAustritt.AMAAEDatumEintritt = letzterCodeWechselDatum;
                                                                    }
                                                                    else
                                                                        viewgenUvgzktg.EinAustritt.AMAAEDatumEintritt = letzterCodeWechselDatum;
                                                                }
                                                            }
                                                            // The end is the earlier of the row's exit and the
                                                            // employment's exit when both exist. Example: row
                                                            // exit 2023-12-31 and employment exit 2023-08-31
                                                            // give 2023-08-31.
                                                            DateTime? eachDatumAustritt1 = strukViewgenUvgzktgList2[0].EinAustritt.AMAAEDatumAustritt;
                                                            DateTime? amaaeDatumAustritt1 = einAustritt.AMAAEDatumAustritt;
                                                            // If either date is missing, the row's exit date is
                                                            // used as it is, so the end may stay null.
                                                            if ((eachDatumAustritt1.HasValue & amaaeDatumAustritt1.HasValue ? (eachDatumAustritt1.GetValueOrDefault() > amaaeDatumAustritt1.GetValueOrDefault() ? 1 : 0) : 0) != 0)
                                                                viewgenUvgzktg.EinAustritt.AMAAEDatumAustritt = einAustritt.AMAAEDatumAustritt;
                                                            else
                                                                viewgenUvgzktg.EinAustritt.AMAAEDatumAustritt = strukViewgenUvgzktgList2[0].EinAustritt.AMAAEDatumAustritt;
                                                            // The entry/exit ID is copied for the grouping step,
                                                            // and the detail ID for the later detail lookup.
                                                            viewgenUvgzktg.EinAustritt.AMAAEEinAustrittID = einAustritt.AMAAEEinAustrittID;
                                                            viewgenUvgzktg.EinAustritt.AMAMIMitarbeiterID = einAustritt.AMAMIMitarbeiterID;
                                                            viewgenUvgzktg.VersicherungsDetailID = strukViewgenUvgzktgList2[0].VersicherungsDetailID;
                                                            strukViewgenUvgzktgList1.Add(viewgenUvgzktg);
                                                        }
                                                    }
                                                }
                                                // The periods are sorted by their possibly moved
                                                // start date before grouping.
                                                List<AALStrukViewgenUVGZKTG> list = new List<AALStrukViewgenUVGZKTG>(Enumerable.OrderBy<AALStrukViewgenUVGZKTG, DateTime>(strukViewgenUvgzktgList1, o => o.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault()));
                                                // Grouping yields each distinct entry/exit ID once,
                                                // in the order it first appears in the sorted
                                                // periods.
                                                using (var einAustrittIDEnumerator = list.GroupBy(g => g.EinAustritt.AMAAEEinAustrittID).Select(s => new { EinAustrittID = s.Key }).ToList().GetEnumerator())
                                                {
                                                    while (einAustrittIDEnumerator.MoveNext())
                                                    {
                                                        var _einAustrittID = einAustrittIDEnumerator.Current;
                                                        // All periods of one employment, still in start-date
                                                        // order. The last element decides the after-exit
                                                        // flag below.
                                                        List<AALStrukViewgenUVGZKTG> zeilenEinAustritt = new List<AALStrukViewgenUVGZKTG>(list.Where(w => w.EinAustritt.AMAAEEinAustrittID == _einAustrittID.EinAustrittID));
                                                        foreach (AALStrukViewgenUVGZKTG arg in zeilenEinAustritt)
                                                        {
                                                            // Passed to the sums in the same position where
                                                            // GetUVGSalaris passes its after-exit flag. It
                                                            // becomes true only for an exit inside the year on
                                                            // the employment's last period, or for an exit
                                                            // before the year.
                                                            bool lastAustritt = false;
                                                            UVGZLAACSalaryType uvgzlaacSalaryType = new UVGZLAACSalaryType();
                                                            uvgzlaacSalaryType.institutionIDRef = AOLOViewgenShared.IDRefConcat(amamololoVersicherung.AMAVEVersicherungID.ToString());
                                                            // Defaults are the full year, months 1 to 12. They
                                                            // are narrowed only by an entry or exit inside the
                                                            // year.
                                                            int monatVon = 1;
                                                            int monatBis = 12;
                                                            uvgzlaacSalaryType.AccountingTime = new TimePeriodType();
                                                            // A start before the year is clipped to January 1.
                                                            // Example: entry 2021-03-15 in year 2023 gives from
                                                            // 2023-01-01 and monatVon 1.
                                                            if (arg.EinAustritt.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                                                            {
                                                                uvgzlaacSalaryType.AccountingTime.from = new DateTime(pKalenderJahr, 1, 1);
                                                            }
                                                            else
                                                            {
                                                                // A start after the year leaves this employment's
                                                                // loop, skipping its remaining periods. Because they
                                                                // are sorted by start, those start at least as late.
                                                                if (arg.EinAustritt.AMAAEDatumEintritt.Value.Year != pKalenderJahr)
                                                                    break;
                                                                // A start inside the year is used as it is, and its
                                                                // month becomes the first summed month. Example:
                                                                // entry 2023-04-10 gives monatVon 4.
                                                                uvgzlaacSalaryType.AccountingTime.from = arg.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                                                monatVon = arg.EinAustritt.AMAAEDatumEintritt.Value.Month;
                                                            }
                                                            // A missing exit or an exit after the year falls to
                                                            // the else branch and ends the period on December
                                                            // 31.
                                                            if (arg.EinAustritt.AMAAEDatumAustritt.HasValue && arg.EinAustritt.AMAAEDatumAustritt.Value.Year <= pKalenderJahr)
                                                            {
                                                                if (arg.EinAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                                                {
                                                                    // An exit inside the year ends the period and the
                                                                    // month range. Example: exit 2023-06-30 gives until
                                                                    // 2023-06-30 and monatBis 6.
                                                                    uvgzlaacSalaryType.AccountingTime.until = arg.EinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                                                    monatBis = arg.EinAustritt.AMAAEDatumAustritt.Value.Month;
                                                                    if (arg == Enumerable.Last<AALStrukViewgenUVGZKTG>(zeilenEinAustritt))
                                                                        lastAustritt = true;
                                                                }
                                                                else
                                                                {
                                                                    // An exit in an earlier year keeps its own date as
                                                                    // the end, and monatBis stays 12.
                                                                    uvgzlaacSalaryType.AccountingTime.until = arg.EinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                                                    int eintrittsJahr = arg.EinAustritt.AMAAEDatumEintritt.Value.Year;
                                                                    int austrittsJahr = arg.EinAustritt.AMAAEDatumAustritt.Value.Year;
                                                                    // The start becomes January 1 of the exit year when
                                                                    // entry was in an earlier year, otherwise the entry
                                                                    // date. Example: entry 2019-02-01 and exit
                                                                    // 2021-05-31 give from 2021-01-01.
                                                                    if (eintrittsJahr < austrittsJahr)
                                                                        uvgzlaacSalaryType.AccountingTime.from = new DateTime(austrittsJahr, 1, 1);
                                                                    else
                                                                        uvgzlaacSalaryType.AccountingTime.from = arg.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                                                    monatVon = 1;
                                                                    lastAustritt = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Open or later-ending periods run to the last day
                                                                // of the year, with monatBis left at 12.
                                                                uvgzlaacSalaryType.AccountingTime.until = new DateTime(pKalenderJahr, 12, 31);
                                                            }
                                                            // The detail is reloaded for the insurance's year
                                                            // using the period's detail ID, or 0 when that ID is
                                                            // missing.
                                                            AMAMOLOVersicherungDetail versicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail()
                                                            {
                                                                AMAKJJahr = amamololoVersicherung.AMAKJJahr,
                                                                AMAVEVersicherungID = amamololoVersicherung.AMAVEVersicherungID,
                                                                AMAVEDVersicherungDetailID = arg.VersicherungsDetailID.GetValueOrDefault()
                                                            });
                                                            if (versicherungDetail != null)
                                                            {
                                                                // UVGZ entries take the detail's stored code
                                                                // directly, unlike the concatenated UVG code.
                                                                uvgzlaacSalaryType.UVGZLAACCode = versicherungDetail.AMAVEDCode;
                                                                // The wage type is looked up for the detail's year,
                                                                // not pKalenderJahr.
                                                                AMAMOLOLohnart amamololohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart()
                                                                {
                                                                    AMAKJJahr = versicherungDetail.AMAKJJahr,
                                                                    AMALALohnartNr = versicherungDetail.AMAVEDLANr.GetValueOrDefault()
                                                                });
                                                                if (amamololohnart != null)
                                                                {
                                                                    // No scope is passed (an empty int?). The month
                                                                    // range and after-exit flag computed above define
                                                                    // what is summed for this employment.
                                                                    decimal baseSalary = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, amamololoVersicherung, versicherungDetail, new int?(), pKalenderJahr, monatVon, monatBis, amamololohnart.AMALABerechnungsBasisLANr.GetValueOrDefault(), arg.EinAustritt.AMAAEEinAustrittID, lastAustritt);
                                                                    uvgzlaacSalaryType.UVGZLAACBaseSalary = baseSalary == 0M ? Decimal.Parse(AOUTools.GetNullString()) : AOUTools.FormatDecimal2(new Decimal?(baseSalary));
                                                                    // Same call as the base salary with the salary wage
                                                                    // type number. A zero result in either sum is stored
                                                                    // as the parsed null string.
                                                                    decimal contributorySalary = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, amamololoVersicherung, versicherungDetail, new int?(), pKalenderJahr, monatVon, monatBis, amamololohnart.AMALABerechnungsLohnLANr.GetValueOrDefault(), arg.EinAustritt.AMAAEEinAustrittID, lastAustritt);
                                                                    uvgzlaacSalaryType.UVGZLAACContributorySalary = contributorySalary == 0M ? Decimal.Parse(AOUTools.GetNullString()) : AOUTools.FormatDecimal2(new Decimal?(contributorySalary));
                                                                }
                                                            }
                                                            // Added even when the detail or wage type was
                                                            // missing, so such an entry carries only the
                                                            // institution reference, the period and possibly the
                                                            // code.
                                                            uvgzlaacSalaryTypeList.Add(uvgzlaacSalaryType);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, the list built so far is still returned, subject to the empty
                // check below.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            // An empty list is turned into null, so callers get null both for no entries and for
            // rejected input.
            if (uvgzlaacSalaryTypeList != null && uvgzlaacSalaryTypeList.Count == 0)
                uvgzlaacSalaryTypeList = null;
            return uvgzlaacSalaryTypeList;
        }
    }
}
