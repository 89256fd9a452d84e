/*
 * Builds the family-allowance (FAK) salary entries for one employee and one calendar year for the
 * version-4 social insurance report. GetFAKSalaris runs three passes. The first reads the
 * employee's entry/exit records and their FAK insurance rows and builds a list of insured periods,
 * splitting an employment into back-to-back sub-periods when several rows exist. The second turns
 * each non-exempt period into a FAKCAFSalaryType with its period, recurring and per-child family
 * supplements and workplace canton. The third sorts those entries and fills in each contributory
 * salary from the LAK insurances' wage sums.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Utilities;
using GalneLor.Lohn.Version_4;
using GalneLor.Lohn.Viewgen.Shared;

using System.Linq;

using BrirelioCommon = GalneLor.Lohn.Version_4;

namespace GalneLor.Lohn.ELM.V4
{
    /// <summary>
    /// Version 4.0 der Sozialversicherung-Anmeldung
    /// </summary>
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Returns null when either argument is zero or negative, when no non-exempt period starts
        /// in or before pKalenderJahr, or when any exception is thrown; otherwise the list is
        /// ordered by period start.
        /// </summary>
        public static List<BrirelioCommon.FAKCAFSalaryType> GetFAKSalaris(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID)
        {
            // Stays null until the final assignment at the end of the third pass, so an exception
            // anywhere before that yields null.
            List<BrirelioCommon.FAKCAFSalaryType> faksalaris = null;
            // Created only when the first salary entry is built; it pairs each salary entry with
            // the entry/exit ID it came from, which the third pass needs for the wage sums.
            List<AALStrukViewgenFAKSalary> stru = null;

            // Insured periods gathered across all entry/exit records: one per record with a single
            // FAK row, or one per row when a record has several.
            List<AALStrukViewgenFAK> listVersicherungssummen = new List<AALStrukViewgenFAK>();

            try
            {
                if ((pKalenderJahr > 0) && (pMitarbeiterID > 0))
                {
                    // Records with no entry date sort first, because GetValueOrDefault gives
                    // DateTime.MinValue for them.
                    List<AMAMOLOMitarbeiterEinAustritt> ein = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID }));
                    IEnumerable<AMAMOLOMitarbeiterEinAustritt> einAutritte = ein.OrderBy(o => o.AMAAEDatumEintritt.GetValueOrDefault());
                    if (einAutritte != null)
                    {
                        foreach (AMAMOLOMitarbeiterEinAustritt einAutritt in einAutritte)
                        {
                            // Fetches the FAK insurance rows for this entry/exit record in the
                            // requested year; with no rows, the record adds no period.
                            var las = new List<AALStrukViewgenFAK>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllDetailFAK(pContextMandantLohn,
                                                                                                                              pKalenderJahr,
                                                                                                                              pMitarbeiterID,
                                                                                                                              einAutritt.AMAAEEinAustrittID,
                                                                                                                              AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK));
                            if (las != null)
                            {
                                // With exactly one row, the period shares the entry/exit record
                                // itself, so its dates are the employment's own dates.
                                if (las.Count == 1)
                                {
                                    var struk = new AALStrukViewgenFAK();
                                    struk.EinAustritt = einAutritt;
                                    struk.ArbeitsstaetteID = las[0].ArbeitsstaetteID;
                                    struk.VersicherungsID = las[0].VersicherungsID;
                                    struk.FAKBefreitePerson = las[0].FAKBefreitePerson;
                                    listVersicherungssummen.Add(struk);
                                }
                                // With several rows, the employment is split into consecutive
                                // sub-periods, one per row, and each sub-period's end is set from
                                // the start of the next.
                                if (las.Count > 1)
                                {
                                    // i tracks the index of the last element added, and
                                    // ersterIndex is the index of this record's first sub-period.
                                    // Example with an empty list: i=0 and ersterIndex=0; row 1
                                    // goes to index 0, row 2 to index 1 (i becomes 1), and row 3
                                    // to index 2 (i becomes 2).
                                    int i = Math.Max(listVersicherungssummen.Count - 1, 0);
                                    int ersterIndex = listVersicherungssummen.Count;
                                    foreach (var item in las)
                                    {
                                        // Only the first row of the first split record can take
                                        // this branch. Its start comes from the employment's entry
                                        // date rather than from the row.
                                        if (listVersicherungssummen.Count == 0)
                                        {
                                            var struk = new AALStrukViewgenFAK();
                                            struk.EinAustritt.AMAAEDatumEintritt = einAutritt.AMAAEDatumEintritt;
                                            struk.EinAustritt.AMAAEDatumAustritt = item.EinAustritt.AMAAEDatumAustritt;
                                            struk.EinAustritt.AMAAEEinAustrittID = einAutritt.AMAAEEinAustrittID;
                                            struk.EinAustritt.AMAMIMitarbeiterID = einAutritt.AMAMIMitarbeiterID;
                                            struk.ArbeitsstaetteID = item.ArbeitsstaetteID;
                                            struk.VersicherungsID = item.VersicherungsID;
                                            struk.FAKBefreitePerson = item.FAKBefreitePerson;
                                            listVersicherungssummen.Add(struk);
                                        }
                                        else
                                        {
                                            // Every later row, including the first row of a split
                                            // record that follows earlier periods, takes its start
                                            // and end from the row itself but keeps the
                                            // employment's entry/exit ID.
                                            var struk = new AALStrukViewgenFAK();
                                            struk.EinAustritt.AMAAEDatumEintritt = item.EinAustritt.AMAAEDatumEintritt;
                                            struk.EinAustritt.AMAAEDatumAustritt = item.EinAustritt.AMAAEDatumAustritt;
                                            struk.EinAustritt.AMAAEEinAustrittID = einAutritt.AMAAEEinAustrittID;
                                            struk.EinAustritt.AMAMIMitarbeiterID = einAutritt.AMAMIMitarbeiterID;
                                            struk.ArbeitsstaetteID = item.ArbeitsstaetteID;
                                            struk.VersicherungsID = item.VersicherungsID;
                                            struk.FAKBefreitePerson = item.FAKBefreitePerson;
                                            listVersicherungssummen.Add(struk);

                                            i++;

                                            // The check stops a new record's first sub-period from
                                            // overwriting the end of the previous record's last
                                            // period. In the example above, row 2 sets element 0's
                                            // end, but when the list already held 2 elements,
                                            // ersterIndex=2 and row 1 (at index 2) changes
                                            // nothing.
                                            if (i - 1 >= ersterIndex)
                                            {
                                                // Closes the previous sub-period on the day before
                                                // this row starts, so that the sub-periods do not
                                                // overlap. This requires the row to have an entry
                                                // date.
                                                listVersicherungssummen[i - 1].EinAustritt.AMAAEDatumAustritt = item.EinAustritt.AMAAEDatumEintritt.Value.AddDays(-1);
                                            }
                                        }
                                    }

                                    if (listVersicherungssummen != null && listVersicherungssummen.Count > 0)
                                    {
                                        // After the loop, i points at the last sub-period, which
                                        // then ends on the employment's exit date (possibly none,
                                        // meaning still employed).
                                        listVersicherungssummen[i].EinAustritt.AMAAEDatumAustritt = einAutritt.AMAAEDatumAustritt;
                                    }
                                }
                            }
                        }

                        // Sorting across all records by start date makes the break below and the
                        // Last() checks depend on calendar order rather than on query order.
                        var einALs = new List<AALStrukViewgenFAK>(listVersicherungssummen.OrderBy(o => o.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault()));
                        foreach (var einAL in einALs)
                        {
                            // Exempt persons get no FAK salary entry at all.
                            if (einAL.FAKBefreitePerson == false)
                            {
                                FAKCAFSalaryType faksalari = new FAKCAFSalaryType();
                                // The institution reference is derived from the period's insurance
                                // ID.
                                faksalari.institutionIDRef = AOLOViewgenShared.IDRefConcat(einAL.VersicherungsID.ToString());

                                // Set for a child whose period starts after the entry's end. That
                                // child then gets no detail.
                                bool flg_erstellDetail = false;

                                // Month range in the year for the recurring-supplement sum. It
                                // defaults to the whole year and is narrowed below by the period's
                                // start and end.
                                int istmonat = 1;
                                int bismonat = 12;

                                faksalari.FAKCAFPeriod = new TimePeriodType();
                                // The period must have an entry date. A start before the year is
                                // clipped to 1 January; a start inside the year is kept and sets
                                // the first month.
                                if (einAL.EinAustritt.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                                {
                                    faksalari.FAKCAFPeriod.from = new DateTime(pKalenderJahr, 1, 1);
                                }
                                else if (einAL.EinAustritt.AMAAEDatumEintritt.Value.Year == pKalenderJahr)
                                {
                                    faksalari.FAKCAFPeriod.from = einAL.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                    istmonat = einAL.EinAustritt.AMAAEDatumEintritt.Value.Month;
                                }
                                else
                                {
                                    // Because the list is sorted by start, every later period also
                                    // starts after the year, so the loop stops instead of
                                    // skipping.
                                    break;
                                }

                                // An open or later end is clipped to 31 December. An end inside
                                // the year is kept as the period's end.
                                if (einAL.EinAustritt.AMAAEDatumAustritt.HasValue == false)
                                {
                                    faksalari.FAKCAFPeriod.until = new DateTime(pKalenderJahr, 12, 31);
                                }
                                else if (einAL.EinAustritt.AMAAEDatumAustritt.Value.Year > pKalenderJahr)
                                {
                                    faksalari.FAKCAFPeriod.until = new DateTime(pKalenderJahr, 12, 31);
                                }
                                else if (einAL.EinAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                {
                                    faksalari.FAKCAFPeriod.until = einAL.EinAustritt.AMAAEDatumAustritt.GetValueOrDefault();

                                    // Only a period that is not the last one in the sorted list
                                    // narrows the last month; the last one keeps month 12, so
                                    // supplements booked after its exit in the year are still
                                    // counted.
                                    if (einAL != einALs.Last())
                                    {
                                        bismonat = einAL.EinAustritt.AMAAEDatumAustritt.Value.Month;
                                    }
                                }
                                else
                                {
                                    // Here the period ended before the requested year. It keeps
                                    // its own end, and its start is clipped to 1 January of the
                                    // exit year when the employment began earlier. The month range
                                    // is then 1 to 12.
                                    faksalari.FAKCAFPeriod.until = einAL.EinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                    if (einAL.EinAustritt.AMAAEDatumEintritt.Value.Year < einAL.EinAustritt.AMAAEDatumAustritt.Value.Year)
                                    {
                                        faksalari.FAKCAFPeriod.from = new DateTime(einAL.EinAustritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                                    }
                                    else
                                    { 
                                        faksalari.FAKCAFPeriod.from = einAL.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                    }

                                    istmonat = 1;
                                }

                                // Placeholder value that the third pass always overwrites.
                                faksalari.FAKCAFContributorySalary = decimal.Parse(AOUTools.GetNullString());

                                var famzuschlag = new FAKCAFFamilyIncomeSupplementType();
                                var famEinkommen = new FAKCAFFamilyIncomeSupplementDetailType();
                                var kinder = new List<FamilyIncomePerChildType>();

                                // Recurring family supplements for months istmonat to bismonat. A
                                // zero sum leaves the field unspecified.
                                decimal dbl_FamilienZulagenWiederkehrend = AMADBLOLohndatenLA.SumFAKWiederkehrend(pContextMandantLohn, pKalenderJahr, istmonat, bismonat, pMitarbeiterID);
                                if (dbl_FamilienZulagenWiederkehrend != 0)
                                {
                                    famEinkommen.FamilyIncomeSupplementRepetitive = AOUTools.FormatDecimal2(dbl_FamilienZulagenWiederkehrend);
                                    famEinkommen.FamilyIncomeSupplementRepetitiveSpecified = true;
                                }

                                // All children of the employee are considered for each period, and
                                // each child's own allowance dates narrow the period.
                                var mAKinder = new List<AMAMOLOMitarbeiterKind>(AMADBLOMitarbeiterKind.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID }, null));
                                foreach (AMAMOLOMitarbeiterKind maKind in mAKinder)
                                {
                                    // The flag is reset for each child so that one child's result
                                    // does not affect the next.
                                    flg_erstellDetail = false;
                                    int istmonat_kind = 1;
                                    int bismonat_kind = 12;

                                    var kind = new FamilyIncomePerChildType();
                                    kind.FamilyIncomePerChildPeriod = new TimePeriodType();
                                    // The child's period starts as the salary period and is moved
                                    // later only by an allowance start that lies in the requested
                                    // year.
                                    kind.FamilyIncomePerChildPeriod.from = faksalari.FAKCAFPeriod.from;

                                    // A missing date gives year 1 through GetValueOrDefault, so it
                                    // only matches in year 1. The training allowance start is used
                                    // only when there is no child allowance start.
                                    if (pKalenderJahr == maKind.AMAMKKinderZulagenStart.GetValueOrDefault().Year)
                                    {
                                        if (maKind.AMAMKKinderZulagenStart.GetValueOrDefault() > kind.FamilyIncomePerChildPeriod.from)
                                        {
                                            kind.FamilyIncomePerChildPeriod.from = maKind.AMAMKKinderZulagenStart.GetValueOrDefault();
                                        }
                                    }
                                    else if (pKalenderJahr == maKind.AMAMKAusbildungsZulagenStart.GetValueOrDefault().Year)
                                    {
                                        if (maKind.AMAMKKinderZulagenStart.HasValue == false)
                                        {
                                            if (maKind.AMAMKAusbildungsZulagenStart.GetValueOrDefault() > kind.FamilyIncomePerChildPeriod.from)
                                            {
                                                kind.FamilyIncomePerChildPeriod.from = maKind.AMAMKAusbildungsZulagenStart.GetValueOrDefault();
                                            }
                                        }
                                    }

                                    // Example: a salary period from 1 January and a child
                                    // allowance start of 1 April in the same year give a child
                                    // period from 1 April, so istmonat_kind is 4.
                                    if (pKalenderJahr == kind.FamilyIncomePerChildPeriod.from.Year)
                                    {
                                        istmonat_kind = kind.FamilyIncomePerChildPeriod.from.Month;
                                    }
                                    else
                                    {
                                        istmonat_kind = 1;
                                    }

                                    // The child period ends with the salary period unless an
                                    // allowance end in or before the year moves it.
                                    kind.FamilyIncomePerChildPeriod.until = faksalari.FAKCAFPeriod.until;

                                    // A child whose allowance starts after the salary period ends
                                    // is left out entirely.
                                    if (kind.FamilyIncomePerChildPeriod.from > kind.FamilyIncomePerChildPeriod.until)
                                    {
                                        flg_erstellDetail = true;
                                    }

                                    if (flg_erstellDetail == false)
                                    {
                                        // A child allowance end is applied only when the child has
                                        // no training allowance end, because the training end
                                        // takes precedence below.
                                        if (pKalenderJahr == maKind.AMAMKKinderZulagenEnde.GetValueOrDefault().Year)
                                        {
                                            if (maKind.AMAMKAusbildungsZulagenEnde.HasValue == false)
                                            {
                                                if (maKind.AMAMKKinderZulagenEnde.GetValueOrDefault() < kind.FamilyIncomePerChildPeriod.until)
                                                {
                                                    kind.FamilyIncomePerChildPeriod.until = maKind.AMAMKKinderZulagenEnde.GetValueOrDefault();
                                                }
                                            }
                                        }
                                        else if (pKalenderJahr > maKind.AMAMKKinderZulagenEnde.GetValueOrDefault().Year)
                                        {
                                            if (maKind.AMAMKKinderZulagenEnde.HasValue)
                                            {
                                                if (maKind.AMAMKAusbildungsZulagenEnde.HasValue == false)
                                                {
                                                    kind.FamilyIncomePerChildPeriod.until = maKind.AMAMKKinderZulagenEnde.GetValueOrDefault();
                                                }
                                            }
                                        }

                                        // A training allowance end within the year is applied only
                                        // when it is earlier than the current end. An end in an
                                        // earlier year replaces the current end outright.
                                        if (pKalenderJahr == maKind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault().Year)
                                        {
                                            if (maKind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault() < kind.FamilyIncomePerChildPeriod.until)
                                            {
                                                kind.FamilyIncomePerChildPeriod.until = maKind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault();
                                            }
                                        }
                                        else if (pKalenderJahr > maKind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault().Year)
                                        {
                                            if (maKind.AMAMKAusbildungsZulagenEnde.HasValue)
                                            {
                                                kind.FamilyIncomePerChildPeriod.until = maKind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault();
                                            }
                                        }

                                        // Continuing the example: a training end of 30 September
                                        // gives bismonat_kind 9, so the child sums below cover
                                        // months 4 to 9. An end in an earlier year gives 12.
                                        if (pKalenderJahr == kind.FamilyIncomePerChildPeriod.until.Year)
                                        {
                                            bismonat_kind = kind.FamilyIncomePerChildPeriod.until.Month;
                                        }
                                        else
                                        {
                                            bismonat_kind = 12;
                                        }
                                        
                                        if (string.IsNullOrEmpty(maKind.AMAMKName) == false)
                                        {
                                            kind.Lastname = maKind.AMAMKName;                                            
                                        }

                                        if (string.IsNullOrEmpty(maKind.AMAMKVorname) == false)
                                        {
                                            kind.Firstname = maKind.AMAMKVorname;                                            
                                        }

                                        // Any value other than the male code is reported as F, and
                                        // the sex is always marked as specified.
                                        if (maKind.AMAMKGeschlecht == (int)AMAMOLOMitarbeiterKind.AMAMOEnumGeschlecht.Maennlich)
                                        {
                                            kind.Sex = GalneLor.Lohn.Version_4.SexType.M;
                                            kind.SexSpecified = true;
                                        }
                                        else
                                        {
                                            kind.Sex = GalneLor.Lohn.Version_4.SexType.F;
                                            kind.SexSpecified = true;
                                        }

                                        if (maKind.AMAMKGeburtsdatum.HasValue)
                                        {
                                            kind.DateOfBirth = maKind.AMAMKGeburtsdatum.GetValueOrDefault();
                                            kind.DateOfBirthSpecified = true;
                                        }

                                        if (string.IsNullOrEmpty(maKind.AMAMKSozialversicherungsNr) == false)
                                        {
                                            kind.SVASNumber = AOUTools.SozialversicherungsNrFormat(maKind.AMAMKSozialversicherungsNr);
                                        }

                                        // A family status of 0 is left unspecified. Any other
                                        // value goes through GetFamilienstatus.
                                        if (maKind.AMAMKFamilienstatus != 0)
                                        {
                                            kind.FamilyStatus = GetFamilienstatus(maKind.AMAMKFamilienstatus);
                                            kind.FamilyStatusSpecified = true;
                                        }

                                        // Zulagen
                                        decimal dbl_ZulagenKind = AMADBLOLohndatenLAKind.Sum(pContextMandantLohn, pKalenderJahr, istmonat_kind, bismonat_kind, pMitarbeiterID, maKind.AMAMKKindID, (int)AMADBLOLohnart.LohnartKategorie.FAKSumme);
                                        // The child allowance sum covers months istmonat_kind to
                                        // bismonat_kind of the requested year for the FAK total
                                        // category. A zero sum gets the placeholder value instead
                                        // of a rounded amount.
                                        if (dbl_ZulagenKind != 0)
                                        {
                                            // Rundung
                                            kind.FamilyIncome = AOUTools.FormatDecimal2(dbl_ZulagenKind);
                                        }
                                        else
                                        {
                                            kind.FamilyIncome = decimal.Parse(AOUTools.GetNullString());
                                        }

                                        // Ausbildungszulagen
                                        decimal dbl_AusbildungszulagenKind = AMADBLOLohndatenLAKind.Sum(pContextMandantLohn, pKalenderJahr, istmonat_kind, bismonat_kind, pMitarbeiterID, maKind.AMAMKKindID, (int)AMADBLOLohnart.LohnartKategorie.FAKAusbildungsZulageSumme);
                                        // The training allowance sum uses the same month range
                                        // with the training-allowance category. It is reported
                                        // only when it is non-zero.
                                        if (dbl_AusbildungszulagenKind != 0)
                                        {
                                            // Rundung
                                            kind.FamilyIncomeSupplementSingular = AOUTools.FormatDecimal2(dbl_AusbildungszulagenKind);
                                            kind.FamilyIncomeSupplementSingularSpecified = true;
                                        }



                                        // A child is listed only if at least one of its two sums
                                        // is non-zero, so its name and other details are not sent
                                        // otherwise.
                                        if ((dbl_ZulagenKind != 0) || (dbl_AusbildungszulagenKind != 0))
                                        {
                                            kinder.Add(kind);
                                        }
                                    }
                                }

                                // The supplement block is dropped when no child was listed and no
                                // recurring supplement was set. Otherwise it is wrapped in the
                                // family-income-supplement element.
                                if ((kinder != null) && (kinder.Count > 0))
                                {
                                    famEinkommen.FamilyIncomePerChildren = kinder.ToArray();
                                }
                                else if (famEinkommen.FamilyIncomeSupplementRepetitiveSpecified == false)
                                {
                                    famEinkommen = null;
                                }

                                if (famEinkommen != null)
                                {
                                    famzuschlag.Item = famEinkommen;
                                }
                                else
                                {
                                    famzuschlag = null;
                                }

                                if(famzuschlag!=null)
                                {
                                    faksalari.FAKCAFFamilyIncomeSupplement = famzuschlag;
                                }

                                // A missing workplace ID is looked up as 0. When no workplace is
                                // found, the canton is left unset.
                                AMAMOLOMandantArbeitsstaette als = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, new AMAMOLOMandantArbeitsstaette() { AMAASArbeitsstaetteID = einAL.ArbeitsstaetteID.GetValueOrDefault() });
                                if (als != null)
                                {
                                    faksalari.FAKCAFWorkplaceCanton = GetKanton(als.AMAASKantonCD);
                                }
                                if (stru == null) 
                                { 
                                    stru = new List<AALStrukViewgenFAKSalary>(); 
                                }

                                var sal = new AALStrukViewgenFAKSalary();
                                sal.FAKSalary = faksalari;
                                // Every sub-period of one split employment carries the same
                                // entry/exit ID, so their wage sums below are filtered by the same
                                // record.
                                sal.EinAustrittID = einAL.EinAustritt.AMAAEEinAustrittID;
                                stru.Add(sal);
                            }
                        }
                    }
                }

                // Each salary entry gets its contributory salary here, and only this pass adds
                // entries to the returned list.
                if (stru != null && stru.Count > 0)
                {
                    List<FAKCAFSalaryType> tmp_faksalaris = new List<FAKCAFSalaryType>();

                    // Sorting by period start lets strus.Last() identify the latest period.
                    List<AALStrukViewgenFAKSalary> strus = new List<AALStrukViewgenFAKSalary>(stru.OrderBy(o => o.FAKSalary.FAKCAFPeriod.from));
                    foreach (var str in strus)
                    {
                        // Month range for the wage sum. A period that ended before the year uses
                        // months 1 to 12, and the latest period runs to month 12 so later bookings
                        // in the year are included. Example: periods from January to June and July
                        // to December give ranges 1–6 and 7–12.
                        int from = str.FAKSalary.FAKCAFPeriod.from.Month;
                        int until = str.FAKSalary.FAKCAFPeriod.until.Month;

                        if (str.FAKSalary.FAKCAFPeriod.until.Year < pKalenderJahr)
                        {
                            from = 1;
                            until = 12;
                        }
                        else if (str == strus.Last())
                        {
                            until = 12;
                        }

                        // The LAK insurances of the employee for the year are read again for every
                        // salary entry. Without any, the entry still gets a placeholder salary.
                        List<AMAMOLOVersicherung> versicherungen = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAll(pContextMandantLohn, 
                                                                                                                                     pKalenderJahr,
                                                                                                                                     pMitarbeiterID,
                                                                                                                                     AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.LAK));
                        if (versicherungen != null && versicherungen.Count > 0)
                        {
                            decimal summe = 0;

                            foreach (AMAMOLOVersicherung v in versicherungen)
                            {
                                // The wage type is looked up by the insurance's year and its AHV
                                // wage type number. Insurances without a matching wage type add
                                // nothing to the sum.
                                AMAMOLOLohnart lohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = v.AMAKJJahr, AMALALohnartNr = v.AMAVEAHVLANr.GetValueOrDefault() });
                                if (lohnart != null)
                                {
                                    // Adds the FAK wage base for this entry/exit record and
                                    // insurance over the month range, using the wage type's
                                    // calculation wage number.
                                    summe = summe + AMADBLOLohndatenBasen.SumFAK(pContextMandantLohn, 
                                                                                 pMitarbeiterID,
                                                                                 str.EinAustrittID, 
                                                                                 v, 
                                                                                 pKalenderJahr, 
                                                                                 from,
                                                                                 until, 
                                                                                 lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());
                                }
                            }

                            // This runs once the total over all insurances is known, so each
                            // entry is added once.
                            if (summe == 0)
                            {
                                // A zero total is reported as the placeholder value. A non-zero
                                // total is rounded through FormatDecimal2.
                                str.FAKSalary.FAKCAFContributorySalary = decimal.Parse(AOUTools.GetNullString());
                            }
                            else
                            {
                                // Rundung
                                str.FAKSalary.FAKCAFContributorySalary = AOUTools.FormatDecimal2(summe);
                            }


                            tmp_faksalaris.Add(str.FAKSalary);
                        }
                        else
                        {
                            // Without LAK insurances the entry is still returned, with the
                            // placeholder salary.
                            str.FAKSalary.FAKCAFContributorySalary = decimal.Parse(AOUTools.GetNullString());
                            tmp_faksalaris.Add(str.FAKSalary);
                        }
                    }

                    // The result is assigned only after every entry is complete, so a failure
                    // part-way returns null rather than a partial list.
                    faksalaris = tmp_faksalaris;
                }
            }
            catch (Exception err)
            {
                // Only the innermost exception is logged, and the method then returns whatever
                // faksalaris holds, which is null at every point before the final assignment.
                AALGlobalLog.Write(TraceLevel.Error, err.GetBaseException().ToString(), true, "");
            }
            return faksalaris;
        }

    }
}
