/*
 * Builds salary entries for one employee and one calendar year in two ways: GetUVGSalaris turns
 * each UVG coverage record into a UVGLAASalaryType, and GetUVGZSalaris derives dated periods for
 * each UVGZ insurance detail and turns them into UVGZLAACSalaryType. Both read through the same
 * mandant context with the AMADB* data-access classes. Both get base and contributory salaries
 * from SumSalaryViewGenKTGUVGUVGZ, using the wage type's calculation-basis and calculation-wage
 * numbers. A zero sum is replaced by the value parsed from AOUTools.GetNullString, and any other
 * sum goes through FormatDecimal2. An exception is logged and whatever was built so far is
 * returned; the two methods share no state.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Version_5_1;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{
    public static partial class AOLOViewgen
    {
        #region UVG

        /// <summary>
        /// Returns one entry per record from SelectAllUVGVersicherungumfang, keeping only records
        /// whose insurance and insurance detail both exist for the year. It returns null when the
        /// year or employee ID is not positive, or when the query throws before the list is
        /// created. It returns an empty list when no record qualifies, which differs from
        /// GetUVGZSalaris, where an empty result becomes null.
        /// </summary>
        public static List<UVGLAASalaryType> GetUVGSalaris(AOMandantLohnContextCore pContextMandantLohn, Int32 pKalenderJahr, Int32 pMitarbeiterID, Int32 pUVGVersicherungsUmfang)
        {
            // Stays null until the inputs pass the guard, so callers see null for invalid
            // arguments instead of an empty list.
            List<UVGLAASalaryType> lUVGLAASalaryType = null;
            try
            {
                // Both IDs must be positive; for zero or negative values nothing is queried and
                // null is returned.
                if (pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // UVG
                    List<AALStrukViewgenUVGNEU01> lViewgenUVG = new List<AALStrukViewgenUVGNEU01>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllUVGVersicherungumfang(pContextMandantLohn, pKalenderJahr, pMitarbeiterID));
                    // The List constructor throws ArgumentNullException on a null source, so
                    // reaching this check means the query returned a sequence; an empty one yields
                    // an empty result list.
                    if (lViewgenUVG != null)
                    {

                        // Created once, before the loop, so an empty query result still returns an
                        // empty list rather than null.
                        if (lUVGLAASalaryType == null) { lUVGLAASalaryType = new List<UVGLAASalaryType>(); }
                        foreach (AALStrukViewgenUVGNEU01 aLStrukViewgenUVG in lViewgenUVG)
                        {
                            // UVG
                            UVGLAASalaryType lUVGLAASalaryTypeTemp = new UVGLAASalaryType();

                            // The insurance ID becomes the reference to the institution that this
                            // salary entry belongs to.
                            lUVGLAASalaryTypeTemp.institutionIDRef = AOLOViewgenShared.IDRefConcat(aLStrukViewgenUVG.VersicherungID.ToString());

                            // Ein- / Austratitsdatum
                            lUVGLAASalaryTypeTemp.AccountingTime = new TimePeriodType();
                            // A missing entry date becomes DateTime.MinValue here, with no
                            // fallback to the calendar year.
                            lUVGLAASalaryTypeTemp.AccountingTime.from = aLStrukViewgenUVG.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                            // A missing exit date likewise becomes DateTime.MinValue, so an
                            // open-ended employment gets no year-end date in this method.
                            lUVGLAASalaryTypeTemp.AccountingTime.until = aLStrukViewgenUVG.EinAustritt.AMAAEDatumAustritt.GetValueOrDefault();

                            // Both lookups are keyed by the calendar year, so an insurance that
                            // has no row for pKalenderJahr produces no entry for this record.
                            AMAMOLOVersicherung lVersicherung = AMADBLOVersicherung.SelectOneEinfach(pContextMandantLohn, new AMAMOLOVersicherung { AMAKJJahr = pKalenderJahr, AMAVEVersicherungID = aLStrukViewgenUVG.VersicherungID });
                            // The detail ID comes from the coverage record, so each record can
                            // point to a different detail of the same insurance.
                            AMAMOLOVersicherungDetail aAMAMOLOVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail { AMAKJJahr = pKalenderJahr, AMAVEVersicherungID = aLStrukViewgenUVG.VersicherungID, AMAVEDVersicherungDetailID = aLStrukViewgenUVG.VersicherungDetailID });

                            // UVG Code
                            if (lVersicherung != null && aAMAMOLOVersicherungDetail != null)
                            {
                                // The code is a plain string concatenation: a Betriebsteil of "A"
                                // and a Versicherungsumfang of 1 give "A1".
                                lUVGLAASalaryTypeTemp.UVGLAACode = aAMAMOLOVersicherungDetail.AMAVEDUVGBetriebsteil + aLStrukViewgenUVG.UVGVersicherungsumfang.ToString();
                                // Totalzeile suchen

                                AMAMOLOLohnart aAMAMOLOLohnartTotalzeile = AMADBLOLohnart.SelectOneTotalzeile(pContextMandantLohn, pKalenderJahr, 1);
                                // Without a total-line wage type the gross salary stays unset, but
                                // the entry is still added further down.
                                if (aAMAMOLOLohnartTotalzeile != null)
                                {
                                    // Summe Löhne
                                    Decimal? lGrossSalary = AMADBLOLohndatenLA.SumNeu(pContextMandantLohn, pKalenderJahr, aLStrukViewgenUVG.PeriodeVon, aLStrukViewgenUVG.PeriodeBis, pMitarbeiterID, aLStrukViewgenUVG.EinAustritt.AMAAEEinAustrittID, aAMAMOLOLohnartTotalzeile.AMALALohnartNr, aLStrukViewgenUVG.InklAuszahlungenNachAustritt);
                                    // A lifted comparison: a null sum is not equal to zero, so
                                    // null goes to FormatDecimal2 and not to the null-string
                                    // replacement.
                                    if (lGrossSalary == Decimal.Zero)
                                    {
                                        // A zero total is stored as whatever Decimal.Parse yields
                                        // for AOUTools.GetNullString, in place of a literal 0.
                                        lUVGLAASalaryTypeTemp.UVGLAAGrossSalary = Decimal.Parse(AOUTools.GetNullString());
                                    }
                                    else
                                    {
                                        // Non-zero totals are formatted to two decimals by
                                        // FormatDecimal2.
                                        lUVGLAASalaryTypeTemp.UVGLAAGrossSalary = AOUTools.FormatDecimal2(lGrossSalary);
                                    }
                                }

                                // The wage type is the one linked to the insurance detail, and a
                                // missing number falls back to 0. It supplies the two wage-type
                                // numbers used for the base and contributory sums.
                                AMAMOLOLohnart aLohnArt = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahr, AMALALohnartNr = aAMAMOLOVersicherungDetail.AMAVEDLANr.GetValueOrDefault() });
                                // When this wage type is missing, both base and contributory
                                // salaries stay unset, but the entry is still added.
                                if (aLohnArt != null)
                                {
                                    // Berechnungsbasis
                                    Decimal? lBaseSalary = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, lVersicherung, aAMAMOLOVersicherungDetail, aLStrukViewgenUVG.UVGVersicherungsumfang, pKalenderJahr,
                                        aLStrukViewgenUVG.PeriodeVon, aLStrukViewgenUVG.PeriodeBis, aLohnArt.AMALABerechnungsBasisLANr.GetValueOrDefault(), aLStrukViewgenUVG.EinAustritt.AMAAEEinAustrittID, aLStrukViewgenUVG.InklAuszahlungenNachAustritt);
                                    // As with the gross salary, only an actual zero is replaced; a
                                    // null sum goes through FormatDecimal2.
                                    if (lBaseSalary == Decimal.Zero)
                                    {
                                        // Same zero replacement as for the gross salary.
                                        lUVGLAASalaryTypeTemp.UVGLAABaseSalary = Decimal.Parse(AOUTools.GetNullString());
                                    }
                                    else
                                    {
                                        // Base salary is the sum over the wage type named by
                                        // AMALABerechnungsBasisLANr, restricted to this record's
                                        // periods, entry/exit and coverage scope.
                                        lUVGLAASalaryTypeTemp.UVGLAABaseSalary = AOUTools.FormatDecimal2(lBaseSalary);
                                    }
                                    // Beitragspflichtiger Lohn
                                    Decimal? lContributorySalary = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, lVersicherung, aAMAMOLOVersicherungDetail, aLStrukViewgenUVG.UVGVersicherungsumfang, pKalenderJahr,
                                        aLStrukViewgenUVG.PeriodeVon, aLStrukViewgenUVG.PeriodeBis, aLohnArt.AMALABerechnungsLohnLANr.GetValueOrDefault(), aLStrukViewgenUVG.EinAustritt.AMAAEEinAustrittID, aLStrukViewgenUVG.InklAuszahlungenNachAustritt);
                                    // The same sum method is called again; only the wage-type
                                    // number changes, to AMALABerechnungsLohnLANr.
                                    if (lContributorySalary == Decimal.Zero)
                                    {
                                        // Zero contributory salary is replaced in the same way as
                                        // base and gross salary.
                                        lUVGLAASalaryTypeTemp.UVGLAAContributorySalary = Decimal.Parse(AOUTools.GetNullString());
                                    }
                                    else
                                    {
                                        // Formatted to two decimals like the other amounts.
                                        lUVGLAASalaryTypeTemp.UVGLAAContributorySalary = AOUTools.FormatDecimal2(lContributorySalary);
                                    }
                                }
                                // Added whenever insurance and detail exist, even if the gross,
                                // base or contributory fields were left unset.
                                lUVGLAASalaryType.Add(lUVGLAASalaryTypeTemp);
                            }
                        }
                    }
                }
            }
            catch (Exception lException)
            {
                // The base exception is logged and swallowed; the list built up to this point, or
                // null, is returned.
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString());
            }
            // May be null, empty, or partly filled after an exception.
            return lUVGLAASalaryType;
        }

        #endregion UVG

        #region UVGZ

        /// <summary>
        /// For each UVGZ insurance and each of its details, builds one period per employment spell,
        /// namely each entry/exit record for which SelectAllUVGZKTGWechsel returns exactly one row.
        /// It clips each period to pKalenderJahr and sums salaries over the resulting month range.
        /// An empty result is returned as null.
        /// </summary>
        public static List<UVGZLAACSalaryType> GetUVGZSalaris(AOMandantLohnContextCore pContextMandantLohn, Int32 pKalenderJahr, Int32 pMitarbeiterID)
        {
            List<UVGZLAACSalaryType> lUVGZLAACSalaryType = null;
            // Reassigned for every insurance detail, so the periods of one detail never mix with
            // those of another.
            List<AALStrukViewgenUVGZKTG> lViewgenUVGZ = new List<AALStrukViewgenUVGZKTG>();
            try
            {
                // Non-positive year or employee ID skips all work; the result is then null.
                if (pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // UVGZ alle UVGZ
                    List<AMAMOLOVersicherung> lViewgenUVGZVersicherung = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ));

                    // Same situation as in GetUVGSalaris: the List constructor has already
                    // rejected a null source, so this branch is always taken after a successful
                    // query.
                    if (lViewgenUVGZVersicherung != null)
                    {
                        // Created before any period is built. The check at the end turns it back
                        // into null if nothing was added.
                        if (lUVGZLAACSalaryType == null) { lUVGZLAACSalaryType = new List<UVGZLAACSalaryType>(); }
                        foreach (AMAMOLOVersicherung aViewgenUVGZVersicherung in lViewgenUVGZVersicherung)
                        {
                            // Details are loaded per insurance and per employee, so each detail is
                            // processed separately with its own list of periods.
                            List<AMAMOLOVersicherungDetail> lViewgenUVGZDetail = new List<AMAMOLOVersicherungDetail>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllDetailNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, aViewgenUVGZVersicherung.AMAVEVersicherungID));
                            if (lViewgenUVGZDetail != null)
                            {
                                // Every detail walks through all of the employee's entry/exit
                                // records, and each detail can emit its own set of entries.
                                foreach (AMAMOLOVersicherungDetail aAMAMOLOVersicherungDetail in lViewgenUVGZDetail)
                                {
                                    // Alle Ein- / Austritte
                                    List<AMAMOLOMitarbeiterEinAustritt> lEinAustritte = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID }));
                                    // All entry/exit records of the employee are loaded,
                                    // regardless of year. Ordering by entry date puts records
                                    // without an entry date first, because their default is
                                    // DateTime.MinValue.
                                    IEnumerable<AMAMOLOMitarbeiterEinAustritt> lEinAustritteSort = lEinAustritte.OrderBy(o => o.AMAAEDatumEintritt.GetValueOrDefault());
                                    if (lEinAustritte != null)
                                    {
                                        // Cleared here so that periods collected for the previous
                                        // detail are not reported again under this one.
                                        lViewgenUVGZ = new List<AALStrukViewgenUVGZKTG>();
                                        foreach (AMAMOLOMitarbeiterEinAustritt aEinAustritt in lEinAustritteSort)
                                        {
                                            // Für AT nach Sozialversicherungswechsel
                                            List<AALStrukViewgenUVGZKTG> lViewgenUVGZWechsel = new List<AALStrukViewgenUVGZKTG>(AMADBLOLohndatenBasen.SelectAllUVGZKTGWechsel(pContextMandantLohn, pKalenderJahr, aViewgenUVGZVersicherung.AMAVEVersicherungID, aAMAMOLOVersicherungDetail.AMAVEDVersicherungDetailID, aEinAustritt.AMAAEEinAustrittID, pMitarbeiterID));
                                            // A period is built only when exactly one row comes
                                            // back; zero rows or several rows skip this entry/exit
                                            // record.
                                            if (lViewgenUVGZWechsel != null && lViewgenUVGZWechsel.Count == 1)
                                            {
                                                AALStrukViewgenUVGZKTG lViewgenUVGZKTG = new AALStrukViewgenUVGZKTG();
                                                // The period starts at the employment's entry date,
                                                // and the block below may move it to a later
                                                // insurance code change.
                                                lViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt = aEinAustritt.AMAAEDatumEintritt;
                                                // Asks for the last insurance code change date of
                                                // the month in which the returned row starts. .Value
                                                // throws if that row has no entry date, and the
                                                // outer catch then ends processing.
                                                Nullable<DateTime> lViewgenLetzterCodeWechsel = AMADBLOLohndatenMitarbeiterVersicherung.GetLetzterVersicherungsCodeWechselDatum(pContextMandantLohn, pKalenderJahr, lViewgenUVGZWechsel[0].EinAustritt.AMAAEDatumEintritt.Value.Month, pMitarbeiterID, aAMAMOLOVersicherungDetail, (Int32)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ);
                                                if (lViewgenLetzterCodeWechsel != null)
                                                {
                                                    // The start moves to the code-change date only when
                                                    // that change lies after entry and within the
                                                    // employment. For example, with entry 2019-03-01,
                                                    // change 2020-06-01 and no exit, the period starts
                                                    // on 2020-06-01.
                                                    if (lViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt < lViewgenLetzterCodeWechsel)
                                                    {
                                                        // An employment with an exit date moves its start
                                                        // only when the change is not later than the exit.
                                                        if (aEinAustritt.AMAAEDatumAustritt != null)
                                                        {
                                                            // A change after the exit belongs to no part of this
                                                            // employment, so the original entry date is kept.
                                                            if (aEinAustritt.AMAAEDatumAustritt >= lViewgenLetzterCodeWechsel)
                                                            {
                                                                // The change date falls inside a closed employment,
                                                                // so the period starts at the change.
                                                                lViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt = lViewgenLetzterCodeWechsel;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // An open employment always contains the change
                                                            // date, so the start moves to it.
                                                            lViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt = lViewgenLetzterCodeWechsel;
                                                        }
                                                    }
                                                }
                                                // The earlier of the two exit dates wins. If either
                                                // date is null, the comparison is false and the
                                                // returned row's exit date is used, so an open
                                                // employment takes the row's end.
                                                if (lViewgenUVGZWechsel[0].EinAustritt.AMAAEDatumAustritt > aEinAustritt.AMAAEDatumAustritt)
                                                {
                                                    lViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt = aEinAustritt.AMAAEDatumAustritt;
                                                }
                                                else
                                                {
                                                    lViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt = lViewgenUVGZWechsel[0].EinAustritt.AMAAEDatumAustritt;
                                                }
                                                // The entry/exit ID is copied so that the periods
                                                // can be regrouped by employment below.
                                                lViewgenUVGZKTG.EinAustritt.AMAAEEinAustrittID = aEinAustritt.AMAAEEinAustrittID;
                                                lViewgenUVGZKTG.EinAustritt.AMAMIMitarbeiterID = aEinAustritt.AMAMIMitarbeiterID;
                                                // The detail ID of the period comes from the
                                                // returned row, not from the detail being looped,
                                                // and it selects the detail looked up for the code
                                                // further down.
                                                lViewgenUVGZKTG.VersicherungsDetailID = lViewgenUVGZWechsel[0].VersicherungsDetailID;
                                                lViewgenUVGZ.Add(lViewgenUVGZKTG);
                                            }
                                        }
                                        // Sorting by start date makes the later Last() check and
                                        // the year break follow chronological order within each
                                        // employment.
                                        List<AALStrukViewgenUVGZKTG> lViewgenUVGZKTGSort = new List<AALStrukViewgenUVGZKTG>(lViewgenUVGZ.OrderBy(o => o.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault()));

                                        // GroupBy keeps keys in the order they first appear, so
                                        // employments are processed by their earliest period
                                        // start.
                                        var lEinAustrittIDs = lViewgenUVGZKTGSort.GroupBy(g => g.EinAustritt.AMAAEEinAustrittID)
                                                                .Select(s => new { EinAustrittId = s.Key })
                                                                .ToList();

                                        foreach (var ligKeys in lEinAustrittIDs)
                                        {
                                            Int32 lEinAustrittID = ligKeys.EinAustrittId;
                                            // Where keeps the sorted order, so the last element is
                                            // the latest-starting period of this employment.
                                            List<AALStrukViewgenUVGZKTG> lViewgenUVGZKTGSortEinAustritt = new List<AALStrukViewgenUVGZKTG>(lViewgenUVGZKTGSort.Where(x => x.EinAustritt.AMAAEEinAustrittID == lEinAustrittID));

                                            foreach (AALStrukViewgenUVGZKTG aViewgenUVGZKTG in lViewgenUVGZKTGSortEinAustritt)
                                            {
                                                // Set when this period closes the employment within
                                                // the processed range. It is passed to the sum
                                                // method in the same argument slot where
                                                // GetUVGSalaris passes InklAuszahlungenNachAustritt.
                                                Boolean lFlagUVGZEndeErreicht = false;

                                                UVGZLAACSalaryType lUVGZLAACSalaryTypeTemp = new UVGZLAACSalaryType();
                                                lUVGZLAACSalaryTypeTemp.institutionIDRef = AOLOViewgenShared.IDRefConcat(aViewgenUVGZVersicherung.AMAVEVersicherungID.ToString());

                                                // The month range defaults to the whole year and is
                                                // narrowed when entry or exit falls inside
                                                // pKalenderJahr.
                                                Int32 lMonatVon = 1;
                                                Int32 lMonatBis = 12;

                                                // Eintritt / Austritt
                                                lUVGZLAACSalaryTypeTemp.AccountingTime = new TimePeriodType();
                                                // .Value throws on a missing start date, and the
                                                // outer catch then ends the whole method.
                                                if (aViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                                                {
                                                    // A period that started in an earlier year is
                                                    // reported from 1 January of the calendar year, with
                                                    // months starting at 1.
                                                    lUVGZLAACSalaryTypeTemp.AccountingTime.from = new System.DateTime(pKalenderJahr, 1, 1);
                                                }
                                                else
                                                {
                                                    // Reached only when the start year is not before the
                                                    // calendar year. A later start year leaves the loop
                                                    // for this employment, and any remaining periods,
                                                    // sorted by start date, start no earlier.
                                                    if (aViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt.Value.Year != pKalenderJahr)
                                                    {
                                                        // Hat sonst von einem Jahr vorher auch Datensätze geschrieben
                                                        break;
                                                    }

                                                    // A start inside the year is kept as is, and the
                                                    // month range begins at that month; for example, a
                                                    // start on 2021-04-15 gives lMonatVon 4.
                                                    lUVGZLAACSalaryTypeTemp.AccountingTime.from = aViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                                    lMonatVon = aViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt.Value.Month;
                                                }

                                                // An open exit, or an exit in a later year, caps the
                                                // period at 31 December of the calendar year and
                                                // keeps lMonatBis at 12.
                                                if (aViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt == null || aViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt.Value.Year > pKalenderJahr)
                                                {
                                                    lUVGZLAACSalaryTypeTemp.AccountingTime.until = new System.DateTime(pKalenderJahr, 12, 31);
                                                }
                                                else
                                                {
                                                    if (aViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                                    {
                                                        // An exit inside the year ends the period there and
                                                        // narrows the month range; for example, exit
                                                        // 2021-09-30 gives lMonatBis 9.
                                                        lUVGZLAACSalaryTypeTemp.AccountingTime.until = aViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                                        lMonatBis = aViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt.Value.Month;

                                                        // Letztes austreten
                                                        if (aViewgenUVGZKTG == lViewgenUVGZKTGSortEinAustritt.Last())
                                                        {
                                                            // Only the last period of the employment marks the
                                                            // end, so earlier periods of the same employment
                                                            // that also exit within the year leave the flag
                                                            // false.
                                                            lFlagUVGZEndeErreicht = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Ganzes Jahr
                                                        lUVGZLAACSalaryTypeTemp.AccountingTime.until = aViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                                        // Eintrittdatum Anpassungszahl wenn Eintritt im gleichen Jahr
                                                        if (aViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt.Value.Year < aViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt.Value.Year)
                                                        {
                                                            // The exit lies before the calendar year, so the
                                                            // period is reported for the year of the exit. For
                                                            // example, entry 2018-05-01 and exit 2019-08-31 in
                                                            // year 2020 give 2019-01-01 to 2019-08-31.
                                                            lUVGZLAACSalaryTypeTemp.AccountingTime.from = new System.DateTime(aViewgenUVGZKTG.EinAustritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                                                        }
                                                        else
                                                        {
                                                            // Entry and exit fall in the same earlier year, so
                                                            // the real entry date is kept.
                                                            lUVGZLAACSalaryTypeTemp.AccountingTime.from = aViewgenUVGZKTG.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                                        }

                                                        // The month range is reset to the full year 1 to 12
                                                        // for this case, regardless of the dates just set.
                                                        lMonatVon = 1;

                                                        // An exit before the calendar year always counts as
                                                        // a reached end, whatever its position in the list.
                                                        lFlagUVGZEndeErreicht = true;
                                                    }
                                                }

                                                // Versicherungsdetail / Code
                                                AMAMOLOVersicherungDetail lVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail { AMAKJJahr = aViewgenUVGZVersicherung.AMAKJJahr, AMAVEVersicherungID = aViewgenUVGZVersicherung.AMAVEVersicherungID, AMAVEDVersicherungDetailID = aViewgenUVGZKTG.VersicherungsDetailID.GetValueOrDefault() });
                                                // The detail is looked up with the insurance's own
                                                // year and the period's detail ID, which falls back
                                                // to 0 when missing. If no detail is found, the
                                                // entry is still added, without code or salaries.
                                                if (lVersicherungDetail != null)
                                                {
                                                    // Unlike UVG, the code is taken directly from the
                                                    // detail instead of being concatenated.
                                                    lUVGZLAACSalaryTypeTemp.UVGZLAACCode = lVersicherungDetail.AMAVEDCode;

                                                    // The wage type is looked up in the detail's year.
                                                    // If it is missing, the code is kept but base and
                                                    // contributory salaries stay unset.
                                                    AMAMOLOLohnart aAMAMOLOLohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = lVersicherungDetail.AMAKJJahr, AMALALohnartNr = lVersicherungDetail.AMAVEDLANr.GetValueOrDefault() });
                                                    if (aAMAMOLOLohnart != null)
                                                    {
                                                        // Passes null as the coverage scope and the month
                                                        // range computed above in place of stored periods,
                                                        // together with the end flag.
                                                        Decimal? lBaseSalary = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, aViewgenUVGZVersicherung, lVersicherungDetail, null, pKalenderJahr, lMonatVon, lMonatBis,
                                                            aAMAMOLOLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault(), aViewgenUVGZKTG.EinAustritt.AMAAEEinAustrittID, lFlagUVGZEndeErreicht);
                                                        // Only an exact zero is replaced; a null sum goes to
                                                        // FormatDecimal2, as in GetUVGSalaris.
                                                        if (lBaseSalary == Decimal.Zero)
                                                        {
                                                            // The zero replacement is the same as in the UVG
                                                            // method.
                                                            lUVGZLAACSalaryTypeTemp.UVGZLAACBaseSalary = Decimal.Parse(AOUTools.GetNullString());
                                                        }
                                                        else
                                                        {
                                                            lUVGZLAACSalaryTypeTemp.UVGZLAACBaseSalary = AOUTools.FormatDecimal2(lBaseSalary);
                                                        }

                                                        // Same call as for the base salary, with the
                                                        // calculation-wage number in place of the
                                                        // calculation-basis number.
                                                        Decimal? lContributorySalary = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, aViewgenUVGZVersicherung, lVersicherungDetail, null, pKalenderJahr, lMonatVon, lMonatBis,
                                                            aAMAMOLOLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault(), aViewgenUVGZKTG.EinAustritt.AMAAEEinAustrittID, lFlagUVGZEndeErreicht);
                                                        // Same zero handling as for the base salary.
                                                        if (lContributorySalary == Decimal.Zero)
                                                        {
                                                            lUVGZLAACSalaryTypeTemp.UVGZLAACContributorySalary = Decimal.Parse(AOUTools.GetNullString());
                                                        }
                                                        else
                                                        {
                                                            lUVGZLAACSalaryTypeTemp.UVGZLAACContributorySalary = AOUTools.FormatDecimal2(lContributorySalary);
                                                        }
                                                    }
                                                }

                                                // Added for every period that got past the year
                                                // checks, whether or not the detail and wage type
                                                // were found.
                                                lUVGZLAACSalaryType.Add(lUVGZLAACSalaryTypeTemp);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception lException)
            {
                // The exception is logged and not rethrown, so the caller gets the periods built
                // so far.
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString());
            }
            // An empty result, for example when no employment returned exactly one row, is
            // reported as null instead of an empty list.
            if (lUVGZLAACSalaryType != null && lUVGZLAACSalaryType.Count == 0)
            {
                lUVGZLAACSalaryType = null;
            }
            return lUVGZLAACSalaryType;
        }

        #endregion UVGZ
    }
}
