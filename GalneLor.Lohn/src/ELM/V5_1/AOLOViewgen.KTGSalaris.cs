/*
 * Builds the KTG salary entries for one employee and calendar year, each with an accounting period
 * and, where the detail and wage type are found, a code, a contributory salary and an AHV
 * reference salary. A first pass walks the employee's KTG insurances, their details and the
 * employee's entry/exit records. It turns each record with exactly one matching change row into a
 * period clipped to the year, then sums the contributory salary over that period's months. A
 * second pass regroups these entries by entry/exit record and adds a reference salary summed over
 * every AHV insurance for the same months. Errors are logged rather than thrown, and an empty
 * result becomes null.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Lohn.Version_5_1;
using GalneLor.Model;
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
        #region KTG

        /// <summary>
        /// Returns null when the year or employee id is not positive, when nothing is found, or
        /// when an exception occurs before a result is assigned. Otherwise the entries come grouped
        /// by entry/exit record, each group in period-start order.
        /// </summary>
        public static List<KTGAMCSalaryType> GetKTGSalaris(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID)
        {
            // Stays null unless the second pass runs; the catch block leaves whatever was assigned
            // here.
            List<KTGAMCSalaryType> lKTGAMCSalaryType = null;
            // Collects entries across all KTG insurances and details. It is only created once
            // insurances are loaded, so it stays null for a non-positive year or id.
            List<AALStrukViewgenKTGSalary> lAALStrukViewgenKTGSalary = null;
            List<AALStrukViewgenUVGZKTG> lAALStrukViewgenKTG = new List<AALStrukViewgenUVGZKTG>();

            try
            {
                if (pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // Loads the employee's KTG insurances for the year; each one's details are
                    // handled in turn, and every entry lands in the one shared list.
                    List<AMAMOLOVersicherung> lAMAMOLOVersicherung = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG));
                    if (lAMAMOLOVersicherung != null)
                    {
                        lAALStrukViewgenKTGSalary = new List<AALStrukViewgenKTGSalary>();

                        foreach (AMAMOLOVersicherung aMAMOLOVersicherung in lAMAMOLOVersicherung)
                        {
                            // Details of this insurance for the same year and employee.
                            List<AMAMOLOVersicherungDetail> lAMAMOLOVersicherungDetail = new List<AMAMOLOVersicherungDetail>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllDetailNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, aMAMOLOVersicherung.AMAVEVersicherungID));
                            if (lAMAMOLOVersicherungDetail != null)
                            {
                                foreach (AMAMOLOVersicherungDetail aMAMOLOVersicherungDetail in lAMAMOLOVersicherungDetail)
                                {

                                    // The employee's entry/exit records are loaded again for every
                                    // detail and sorted by entry date, with a missing date treated
                                    // as DateTime's default.
                                    IEnumerable<AMAMOLOMitarbeiterEinAustritt> lMAAustritteOrdered = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID })).OrderBy(o => o.AMAAEDatumEintritt.GetValueOrDefault());
                                    if (lMAAustritteOrdered != null)
                                    {
                                        // Replaced for each insurance detail, so the periods built
                                        // for one detail are never mixed with another detail's.
                                        lAALStrukViewgenKTG = new List<AALStrukViewgenUVGZKTG>();

                                        foreach (AMAMOLOMitarbeiterEinAustritt MAAustritt in lMAAustritteOrdered)
                                        {
                                            List<AALStrukViewgenUVGZKTG> lAALStrukViewgenKTGWechsel = new List<AALStrukViewgenUVGZKTG>(AMADBLOLohndatenBasen.SelectAllUVGZKTGWechsel(pContextMandantLohn, pKalenderJahr, aMAMOLOVersicherung.AMAVEVersicherungID, aMAMOLOVersicherungDetail.AMAVEDVersicherungDetailID, MAAustritt.AMAAEEinAustrittID, pMitarbeiterID));
                                            // Only a record with exactly one change row for this
                                            // insurance, detail and record contributes; zero or
                                            // several rows skip the record.
                                            if (lAALStrukViewgenKTGWechsel != null && lAALStrukViewgenKTGWechsel.Count == 1)
                                            {
                                                AALStrukViewgenUVGZKTG lAALStrukViewgenKTGInsert = new AALStrukViewgenUVGZKTG();

                                                // The period starts at the record's own entry date
                                                // and may be moved later by the change date below.
                                                lAALStrukViewgenKTGInsert.EinAustritt.AMAAEDatumEintritt = MAAustritt.AMAAEDatumEintritt;

                                                // The month passed in comes from the change row's
                                                // entry date. The cast throws if that date is
                                                // missing, and the exception ends in the catch
                                                // block.
                                                DateTime? ausserOrdentlicheWechselDatum = AMADBLOLohndatenMitarbeiterVersicherung.GetLetzterVersicherungsCodeWechselDatum(pContextMandantLohn, pKalenderJahr, ((DateTime)lAALStrukViewgenKTGWechsel[0].EinAustritt.AMAAEDatumEintritt).Month, pMitarbeiterID, aMAMOLOVersicherungDetail, (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG);

                                                if (ausserOrdentlicheWechselDatum != null)
                                                {
                                                    // The start moves to the change date only when that
                                                    // date lies after the entry and, for a record with
                                                    // an exit, not after the exit. Example: entry 1
                                                    // January, change 1 April and exit 31 December give
                                                    // a start of 1 April; with exit 15 March the start
                                                    // stays 1 January.
                                                    if (lAALStrukViewgenKTGInsert.EinAustritt.AMAAEDatumEintritt < ausserOrdentlicheWechselDatum)
                                                    {
                                                        if (MAAustritt.AMAAEDatumAustritt != null)
                                                        {
                                                            if (MAAustritt.AMAAEDatumAustritt >= ausserOrdentlicheWechselDatum)
                                                            {
                                                                lAALStrukViewgenKTGInsert.EinAustritt.AMAAEDatumEintritt = ausserOrdentlicheWechselDatum;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            lAALStrukViewgenKTGInsert.EinAustritt.AMAAEDatumEintritt = ausserOrdentlicheWechselDatum;
                                                        }
                                                    }
                                                }

                                                // The end is the earlier of the change row's exit
                                                // and the record's exit, with null meaning open. A
                                                // null change exit takes the record exit, and a null
                                                // record exit makes the comparison false, so the
                                                // change exit is used. With 31 August and 31 May the
                                                // result is 31 May.
                                                if (lAALStrukViewgenKTGWechsel[0].EinAustritt.AMAAEDatumAustritt == null || lAALStrukViewgenKTGWechsel[0].EinAustritt.AMAAEDatumAustritt > MAAustritt.AMAAEDatumAustritt)
                                                {
                                                    lAALStrukViewgenKTGInsert.EinAustritt.AMAAEDatumAustritt = MAAustritt.AMAAEDatumAustritt;
                                                }
                                                else
                                                {
                                                    lAALStrukViewgenKTGInsert.EinAustritt.AMAAEDatumAustritt = lAALStrukViewgenKTGWechsel[0].EinAustritt.AMAAEDatumAustritt;
                                                }

                                                lAALStrukViewgenKTGInsert.EinAustritt.AMAAEEinAustrittID = MAAustritt.AMAAEEinAustrittID;
                                                lAALStrukViewgenKTGInsert.EinAustritt.AMAMIMitarbeiterID = MAAustritt.AMAMIMitarbeiterID;
                                                // The detail id comes from the change row, not from
                                                // the detail being iterated, and is used below to
                                                // load the detail that supplies the code.
                                                lAALStrukViewgenKTGInsert.VersicherungsDetailID = lAALStrukViewgenKTGWechsel[0].VersicherungsDetailID;

                                                lAALStrukViewgenKTG.Add(lAALStrukViewgenKTGInsert);

                                            }


                                        }

                                        // Sorted by the possibly shifted start, so within each
                                        // entry/exit group the entries run in time order and the
                                        // last one is the latest.
                                        IEnumerable<AALStrukViewgenUVGZKTG> lAALStrukViewgenKTGOrdered = new List<AALStrukViewgenUVGZKTG>(lAALStrukViewgenKTG.OrderBy(o => o.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault()));


                                        // nach EinAustritt gruppieren
                                        foreach (var gruppierterEinAustritt in lAALStrukViewgenKTGOrdered.GroupBy(g => g.EinAustritt.AMAAEEinAustrittID).Select(s => new { EinAustrittID = s.Key }).ToList())
                                        {

                                            // Holds all entries of one entry/exit record, still in
                                            // start order; Last() of this list marks the record's
                                            // final period.
                                            List<AALStrukViewgenUVGZKTG> lAALStrukViewgenKTGFiltered = new List<AALStrukViewgenUVGZKTG>(lAALStrukViewgenKTGOrdered.Where(w => w.EinAustritt.AMAAEEinAustrittID == gruppierterEinAustritt.EinAustrittID));

                                            foreach (AALStrukViewgenUVGZKTG AALStrukViewgenKTG in lAALStrukViewgenKTGFiltered)
                                            {
                                                // Tells the salary sum that this period closes the
                                                // employment; it is set only when the period ends in
                                                // or before the requested year.
                                                Boolean ktgLetzterMonat = false;

                                                KTGAMCSalaryType ktg = new KTGAMCSalaryType();

                                                // The period is linked to its institution by the
                                                // insurance id, formatted through the shared IDRef
                                                // helper.
                                                ktg.institutionIDRef = AOLOViewgenShared.IDRefConcat(aMAMOLOVersicherung.AMAVEVersicherungID.ToString());
                                                // Month range passed to the salary sum. It defaults
                                                // to the whole year and narrows when an entry or
                                                // exit falls inside the year.
                                                int von = 1;
                                                int bis = 12;

                                                ktg.AccountingTime = new TimePeriodType();

                                                // An entry in an earlier year clips the start to 1
                                                // January, and an entry in the year gives that date
                                                // and its month. An entry after the year ends the
                                                // loop for the rest of this group, because later
                                                // entries begin even later; other groups still run.
                                                if (((DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumEintritt).Year < pKalenderJahr)
                                                {
                                                    ktg.AccountingTime.from = new DateTime(pKalenderJahr, 1, 1);
                                                }
                                                else
                                                {
                                                    if (((DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumEintritt).Year == pKalenderJahr)
                                                    {
                                                        ktg.AccountingTime.from = (DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumEintritt;
                                                        von = ((DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumEintritt).Month;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }

                                                // An open exit, or one in a later year, clips the
                                                // end to 31 December and leaves bis at 12.
                                                if (AALStrukViewgenKTG.EinAustritt.AMAAEDatumAustritt == null || ((DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumAustritt).Year > pKalenderJahr)
                                                {
                                                    ktg.AccountingTime.until = new DateTime(pKalenderJahr, 12, 31);
                                                }
                                                else
                                                {
                                                    // Example for 2023: entry 15 March 2021 and exit 30
                                                    // June 2023 give 1 January to 30 June, von 1 and bis
                                                    // 6, plus the last-month flag if this is the group's
                                                    // final entry.
                                                    if (((DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumAustritt).Year == pKalenderJahr)
                                                    {
                                                        ktg.AccountingTime.until = (DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumAustritt;
                                                        bis = ((DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumAustritt).Month;

                                                        if (AALStrukViewgenKTG == lAALStrukViewgenKTGFiltered.Last())
                                                        {
                                                            ktgLetzterMonat = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // An exit before the requested year keeps its own
                                                        // date as the end, and the start moves into the
                                                        // exit's year. Entry 1 May 2020 and exit 30
                                                        // September 2022 give 1 January 2022 to 30 September
                                                        // 2022. von is reset to 1, bis stays 12, and the
                                                        // period is flagged as the last.
                                                        ktg.AccountingTime.until = (DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumAustritt;
                                                        if (((DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumEintritt).Year < ((DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumAustritt).Year)
                                                        {
                                                            ktg.AccountingTime.from = new DateTime(((DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumAustritt).Year, 1, 1);
                                                        }
                                                        else
                                                        {
                                                            ktg.AccountingTime.from = (DateTime)AALStrukViewgenKTG.EinAustritt.AMAAEDatumEintritt;
                                                        }
                                                        von = 1;
                                                        ktgLetzterMonat = true;
                                                    }

                                                }

                                                // Reloads the detail by the insurance's year, the
                                                // insurance id and the change row's detail id, with
                                                // a missing id becoming 0. If nothing is found, the
                                                // entry is still added without a code or salary.
                                                AMAMOLOVersicherungDetail versicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail { AMAKJJahr = aMAMOLOVersicherung.AMAKJJahr, AMAVEVersicherungID = aMAMOLOVersicherung.AMAVEVersicherungID, AMAVEDVersicherungDetailID = AALStrukViewgenKTG.VersicherungsDetailID.GetValueOrDefault() });
                                                if (versicherungDetail != null)
                                                {
                                                    ktg.KTGAMCCode = versicherungDetail.AMAVEDCode;

                                                    // The detail's wage type number leads to a wage
                                                    // type, and that wage type's calculation wage type
                                                    // number selects what is summed.
                                                    AMAMOLOLohnart berechnungsLohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = versicherungDetail.AMAKJJahr, AMALALohnartNr = versicherungDetail.AMAVEDLANr.GetValueOrDefault() });

                                                    if (berechnungsLohnart != null)
                                                    {

                                                        // Sums the contributory salary for months von to bis
                                                        // of the year, limited to this entry/exit record,
                                                        // and passes the last-month flag through.
                                                        var lPeriodSalary = AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, aMAMOLOVersicherung, versicherungDetail, null, pKalenderJahr, von, bis, berechnungsLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault(), AALStrukViewgenKTG.EinAustritt.AMAAEEinAustrittID, ktgLetzterMonat);
                                                        // A zero sum is stored as the decimal parsed from
                                                        // the tools' null string instead of a formatted
                                                        // zero; any other sum is formatted to two decimals.
                                                        if (lPeriodSalary.Equals(0))
                                                        {
                                                            ktg.KTGAMCContributorySalary = decimal.Parse(AOUTools.GetNullString());
                                                        }
                                                        else
                                                        {
                                                            ktg.KTGAMCContributorySalary = AOUTools.FormatDecimal2(lPeriodSalary);
                                                        }

                                                    }

                                                }

                                                // The entry/exit id is kept beside the salary so the
                                                // second pass can regroup the entries of all
                                                // insurances and details by employment.
                                                AALStrukViewgenKTGSalary aALStrukViewgenKTGSalary = new AALStrukViewgenKTGSalary();

                                                aALStrukViewgenKTGSalary.KTGSalary = ktg;
                                                aALStrukViewgenKTGSalary.EinAustrittID = AALStrukViewgenKTG.EinAustritt.AMAAEEinAustrittID;

                                                lAALStrukViewgenKTGSalary.Add(aALStrukViewgenKTGSalary);



                                            }

                                        }


                                    }

                                }

                            }

                        }

                    }

                }

                // Second pass, which runs only when the first pass produced at least one entry;
                // otherwise the result stays null.
                if (lAALStrukViewgenKTGSalary != null && lAALStrukViewgenKTGSalary.Count > 0)
                {
                    List<KTGAMCSalaryType> lKTGAMCSalaryTypeNeu = new List<KTGAMCSalaryType>();

                    // The second OrderBy replaces the first rather than refining it, so the list
                    // is ordered by period start. Because LINQ's OrderBy is stable, equal starts
                    // keep their entry/exit id order.
                    var orderedKTGSalary = new List<AALStrukViewgenKTGSalary>(lAALStrukViewgenKTGSalary.OrderBy(o => o.EinAustrittID).OrderBy(o => o.KTGSalary.AccountingTime.from));
                    // nach EinAustritt gruppieren
                    foreach (var gruppierterEinAustritt in orderedKTGSalary.GroupBy(g => g.EinAustrittID).Select(s => new { EinAustrittID = s.Key }).ToList())
                    {

                        // Holds all entries of one entry/exit record in start order, drawn from
                        // every KTG insurance and detail; groups are visited in order of their
                        // earliest start.
                        List<AALStrukViewgenKTGSalary> lAALStrukViewgenKTGFiltered = new List<AALStrukViewgenKTGSalary>(orderedKTGSalary.Where(w => w.EinAustrittID == gruppierterEinAustritt.EinAustrittID));

                        foreach (AALStrukViewgenKTGSalary KTGSalary in lAALStrukViewgenKTGFiltered)
                        {


                            // The months for the reference sum come straight from the period, so a
                            // clipped period from 1 January to 30 June uses months 1 to 6.
                            Boolean tillEndOfYear = false;

                            int von = KTGSalary.KTGSalary.AccountingTime.from.Month;
                            int bis = KTGSalary.KTGSalary.AccountingTime.until.Month;

                            // The end-of-year flag is set for a period that ended in an earlier
                            // year, or for the last entry of its group.
                            if (KTGSalary.KTGSalary.AccountingTime.until.Year < pKalenderJahr)
                            {
                                tillEndOfYear = true;
                            }
                            else
                            {
                                if (KTGSalary == lAALStrukViewgenKTGFiltered.Last())
                                {
                                    tillEndOfYear = true;
                                }
                            }

                            // The AHV insurances are loaded again for every entry, and each adds
                            // its share to the reference salary.
                            List<AMAMOLOVersicherung> lAMAMOLOVersicherung = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllNEU(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV));

                            decimal lPeriodReferenceSalary = 0;

                            if (lAMAMOLOVersicherung != null && lAMAMOLOVersicherung.Count > 0)
                            {
                                foreach (AMAMOLOVersicherung versicherungsArt in lAMAMOLOVersicherung)
                                {

                                    // Each AHV insurance's AHV wage type number leads to a wage
                                    // type whose calculation base number is summed; an insurance
                                    // without a matching wage type adds nothing.
                                    AMAMOLOLohnart berechnungsLohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = versicherungsArt.AMAKJJahr, AMALALohnartNr = versicherungsArt.AMAVEAHVLANr.GetValueOrDefault() });
                                    if (berechnungsLohnart != null)
                                    {
                                        // Unlike the first pass, no detail is passed; the sum
                                        // covers the same months and entry/exit record as the KTG
                                        // period.
                                        lPeriodReferenceSalary += AMADBLOLohndatenBasen.SumSalaryViewGenKTGUVGUVGZ(pContextMandantLohn, pMitarbeiterID, versicherungsArt, null, null, pKalenderJahr, von, bis, berechnungsLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault(), KTGSalary.EinAustrittID, tillEndOfYear);
                                    }
                                }


                                // Zero is again stored as the parsed null string rather than as a
                                // formatted zero.
                                if (lPeriodReferenceSalary.Equals(0))
                                {
                                    KTGSalary.KTGSalary.ReferenceAHVAVSSalary = decimal.Parse(AOUTools.GetNullString());
                                }
                                else
                                {
                                    KTGSalary.KTGSalary.ReferenceAHVAVSSalary = AOUTools.FormatDecimal2(lPeriodReferenceSalary);
                                }

                                lKTGAMCSalaryTypeNeu.Add(KTGSalary.KTGSalary);

                            }
                            else
                            {
                                // Without any AHV insurance the entry is still returned, with the
                                // reference salary set from the null string.
                                KTGSalary.KTGSalary.ReferenceAHVAVSSalary = decimal.Parse(AOUTools.GetNullString());
                                lKTGAMCSalaryTypeNeu.Add(KTGSalary.KTGSalary);

                            }
                        }

                        // The same list is reassigned after every group, so once the first group
                        // is done the result holds all entries added so far.
                        lKTGAMCSalaryType = lKTGAMCSalaryTypeNeu;
                    }
                }

            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged and nothing is rethrown, so the caller
                // gets null or the entries collected before the failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }


            // An empty list is returned as null, so callers only need to test for null.
            if (lKTGAMCSalaryType != null && lKTGAMCSalaryType.Count == 0)
            {
                lKTGAMCSalaryType = null;
            }

            return lKTGAMCSalaryType;
        }

        #endregion
    }
}
