/*
 * Builds the family-allowance fund salary entries for one employee and calendar year in two
 * passes. The first pass walks the employee's employment records in entry-date order, splits each
 * one into sub-periods when the fund insurance data reports several rows for it, and turns every
 * non-exempt sub-period into a salary entry with period, fund reference, per-child and recurring
 * allowance sums, and workplace canton. The second pass sorts those entries by period start and
 * fills in each contributory salary from the wage bases of the state fund insurances. Database
 * reads all go through the passed client payroll context, and any exception is logged and yields
 * null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Version_5_1;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Utilities;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{
    public static partial class AOLOViewgen
    {

        /// <summary>
        /// Builds the family-allowance fund salary entries for one employee and calendar year. It
        /// returns null when the year or employee ID is not positive, when no period is reported,
        /// or when an exception is logged. Otherwise it returns one entry per reported period.
        /// </summary>
        public static List<FAKCAFSalaryType> GetFAKSalaris(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID)
        {
            List<FAKCAFSalaryType> ret = null;
            List<AALStrukViewgenFAKSalary> liste_FAKSalary = null;
            try
            {
                if (pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // Loads every entry/exit record of the employee, whatever its year; the year
                    // filter is applied later when the period is clipped.
                    List<AMAMOLOMitarbeiterEinAustritt> liste = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID }));
                    // Orders by entry date so the sub-periods are built oldest first; a record
                    // without an entry date sorts first because GetValueOrDefault yields
                    // DateTime.MinValue.
                    IEnumerable<AMAMOLOMitarbeiterEinAustritt> zwischenSortierung = liste.OrderBy(o => o.AMAAEDatumEintritt.GetValueOrDefault());
                    List<AALStrukViewgenFAK> liste_FAK = new List<AALStrukViewgenFAK>();
                    if (zwischenSortierung != null)
                    {
                        IEnumerable<AALStrukViewgenFAK> tmpSortierung;
                        foreach (AMAMOLOMitarbeiterEinAustritt item in zwischenSortierung)
                        {
                            // Reads the fund insurance rows for this calendar year and employment
                            // record; zero rows add nothing, one row keeps the record as is, and
                            // several rows split it into consecutive sub-periods.
                            List<AALStrukViewgenFAK> liste_FAK_Periode = new List<AALStrukViewgenFAK>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAllDetailFAK(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, item.AMAAEEinAustrittID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FamilienAusgleichsKasse));
                            if (liste_FAK_Periode != null && liste_FAK_Periode.Count == 1)
                            {
                                AALStrukViewgenFAK fakEintrag = new AALStrukViewgenFAK();
                                // With a single row the employment record itself supplies the
                                // dates, so the sub-period spans the whole employment.
                                fakEintrag.EinAustritt = item;
                                fakEintrag.ArbeitsstaetteID = liste_FAK_Periode[0].ArbeitsstaetteID;
                                fakEintrag.VersicherungsID = liste_FAK_Periode[0].VersicherungsID;
                                fakEintrag.FAKBefreitePerson = liste_FAK_Periode[0].FAKBefreitePerson;
                                liste_FAK.Add(fakEintrag);
                            }
                            if (liste_FAK_Periode != null && liste_FAK_Periode.Count > 1)
                            {
                                int i = 0;
                                // basis is the index where this record's sub-periods start in
                                // liste_FAK, and i counts how many were appended after the first
                                // one, so basis + i always points at the newest sub-period.
                                int basis = liste_FAK.Count;
                                foreach (AALStrukViewgenFAK fakPeriode_Item in liste_FAK_Periode)
                                {
                                    // The first row of the split starts at the employment's own
                                    // entry date and takes the row's exit date.
                                    if (liste_FAK.Count == basis)
                                    {
                                        AALStrukViewgenFAK fakEintrag = new AALStrukViewgenFAK();
                                        // Only the dates and the two IDs are copied onto the new
                                        // record, so the sub-period keeps the employment ID needed
                                        // for the salary sums in the second pass.
                                        fakEintrag.EinAustritt.AMAAEDatumEintritt = item.AMAAEDatumEintritt;
                                        fakEintrag.EinAustritt.AMAAEDatumAustritt = fakPeriode_Item.EinAustritt.AMAAEDatumAustritt;
                                        fakEintrag.EinAustritt.AMAAEEinAustrittID = item.AMAAEEinAustrittID;
                                        fakEintrag.EinAustritt.AMAMIMitarbeiterID = item.AMAMIMitarbeiterID;
                                        fakEintrag.ArbeitsstaetteID = fakPeriode_Item.ArbeitsstaetteID;
                                        fakEintrag.VersicherungsID = fakPeriode_Item.VersicherungsID;
                                        fakEintrag.FAKBefreitePerson = fakPeriode_Item.FAKBefreitePerson;
                                        liste_FAK.Add(fakEintrag);
                                    }
                                    else
                                    {
                                        AALStrukViewgenFAK fakEintrag = new AALStrukViewgenFAK();
                                        // Later rows start at their own entry date.
                                        fakEintrag.EinAustritt.AMAAEDatumEintritt = fakPeriode_Item.EinAustritt.AMAAEDatumEintritt;
                                        fakEintrag.EinAustritt.AMAAEDatumAustritt = fakPeriode_Item.EinAustritt.AMAAEDatumAustritt;
                                        fakEintrag.EinAustritt.AMAAEEinAustrittID = item.AMAAEEinAustrittID;
                                        fakEintrag.EinAustritt.AMAMIMitarbeiterID = item.AMAMIMitarbeiterID;
                                        fakEintrag.ArbeitsstaetteID = fakPeriode_Item.ArbeitsstaetteID;
                                        fakEintrag.VersicherungsID = fakPeriode_Item.VersicherungsID;
                                        fakEintrag.FAKBefreitePerson = fakPeriode_Item.FAKBefreitePerson;
                                        liste_FAK.Add(fakEintrag);

                                        i++;
                                        // Closes the previous sub-period one day before this row
                                        // starts. Example: employment 2020-01-01 to 2020-12-31
                                        // with rows starting 2020-01-01, 2020-04-01 and 2020-09-01
                                        // gives sub-periods ending 2020-03-31, 2020-08-31 and,
                                        // after the loop, 2020-12-31. This reads the row's entry
                                        // date through .Value, so it needs every row after the
                                        // first to have one.
                                        liste_FAK[basis + i - 1].EinAustritt.AMAAEDatumAustritt = fakPeriode_Item.EinAustritt.AMAAEDatumEintritt.Value.AddDays(-1);
                                    }
                                }

                                if (liste_FAK != null && liste_FAK.Count > 0)
                                {
                                    // The last sub-period takes the employment's exit date, which
                                    // may be null for an open employment.
                                    liste_FAK[basis + i].EinAustritt.AMAAEDatumAustritt = item.AMAAEDatumAustritt;
                                }

                            }
                        }

                        // Re-sorts all sub-periods of all employments by start date; the last
                        // element of this list is the one treated specially below.
                        tmpSortierung = new List<AALStrukViewgenFAK>(liste_FAK.OrderBy(o => o.EinAustritt.AMAAEDatumEintritt.GetValueOrDefault()));
                        foreach (AALStrukViewgenFAK itemFAKAustritte in tmpSortierung)
                        {
                            // Sub-periods flagged as fund-exempt produce no salary entry at all.
                            if (!itemFAKAustritte.FAKBefreitePerson)
                            {
                                FAKCAFSalaryType tmpFAK = new FAKCAFSalaryType();

                                // The fund reference is derived from the insurance ID of the
                                // sub-period.
                                tmpFAK.institutionIDRef = AOLOViewgenShared.IDRefConcat(itemFAKAustritte.VersicherungsID.ToString());

                                bool isKeinFAKEintrag = false;
                                // The month range starts as the full year and is narrowed below to
                                // the months the sub-period covers in the calendar year; it drives
                                // the recurring allowance sum.
                                int monat_von_Periode = 1;
                                int monat_bis_Periode = 12;

                                tmpFAK.FAKCAFPeriod = new TimePeriodType();

                                // A start before the calendar year is clipped to January 1, and
                                // the month range keeps starting at month 1.
                                if (itemFAKAustritte.EinAustritt.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                                {
                                    tmpFAK.FAKCAFPeriod.from = new DateTime(pKalenderJahr, 1, 1);
                                }
                                else if (itemFAKAustritte.EinAustritt.AMAAEDatumEintritt.Value.Year == pKalenderJahr)
                                {
                                    tmpFAK.FAKCAFPeriod.from = itemFAKAustritte.EinAustritt.AMAAEDatumEintritt.Value;
                                    monat_von_Periode = itemFAKAustritte.EinAustritt.AMAAEDatumEintritt.Value.Month;
                                }
                                else
                                {
                                    // A sub-period starting after the calendar year ends the loop,
                                    // and because the list is sorted by start, every later
                                    // sub-period would start after it too.
                                    break;
                                }

                                // An open employment or one ending after the calendar year is
                                // clipped to December 31.
                                if (!itemFAKAustritte.EinAustritt.AMAAEDatumAustritt.HasValue || itemFAKAustritte.EinAustritt.AMAAEDatumAustritt.Value.Year > pKalenderJahr)
                                {
                                    tmpFAK.FAKCAFPeriod.until = new DateTime(pKalenderJahr, 12, 31);
                                }
                                else if (itemFAKAustritte.EinAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                {
                                    tmpFAK.FAKCAFPeriod.until = itemFAKAustritte.EinAustritt.AMAAEDatumAustritt.Value;

                                    // Only sub-periods before the last one limit the month range
                                    // to their exit month, so the last one always sums up to month
                                    // 12 even when it ends within the year.
                                    if (itemFAKAustritte != tmpSortierung.Last())
                                    {
                                        monat_bis_Periode = itemFAKAustritte.EinAustritt.AMAAEDatumAustritt.Value.Month;
                                    }
                                }
                                else
                                {
                                    // Here the sub-period ended before the calendar year, so the
                                    // period is moved back into its exit year. Example: entry
                                    // 2018-03-01, exit 2019-06-30, year 2020 gives 2019-01-01 to
                                    // 2019-06-30, replacing the January 1 set above.
                                    tmpFAK.FAKCAFPeriod.until = itemFAKAustritte.EinAustritt.AMAAEDatumAustritt.Value;

                                    if (itemFAKAustritte.EinAustritt.AMAAEDatumEintritt.Value.Year < itemFAKAustritte.EinAustritt.AMAAEDatumAustritt.Value.Year)
                                    {
                                        tmpFAK.FAKCAFPeriod.from = new DateTime(itemFAKAustritte.EinAustritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                                    }
                                    else
                                    {
                                        tmpFAK.FAKCAFPeriod.from = itemFAKAustritte.EinAustritt.AMAAEDatumEintritt.Value;
                                    }

                                    // The month range for such a past period stays 1 to 12 for the
                                    // sums, since months refer to the calendar year.
                                    monat_von_Periode = 1;
                                }

                                // Holds the value parsed from AOUTools.GetNullString() until the
                                // second pass replaces it.
                                tmpFAK.FAKCAFContributorySalary = decimal.Parse(AOUTools.GetNullString());
                                #region Familienzulagen abziehbar  

                                FAKCAFFamilyIncomeSupplementType famZulage = new FAKCAFFamilyIncomeSupplementType();
                                FAKCAFFamilyIncomeSupplementDetailType famZulagenDetail = new FAKCAFFamilyIncomeSupplementDetailType();
                                var famLohnartenProKind = new List<FamilyIncomePerChildType>();
                                // Recurring fund allowances booked for the employee within the
                                // sub-period's months of the calendar year.
                                decimal forSummeWiederkehrend = AMADBLOLohndatenLA.SumFAKWiederkehrend(pContextMandantLohn, pKalenderJahr, monat_von_Periode, monat_bis_Periode, pMitarbeiterID);

                                if (forSummeWiederkehrend != 0)
                                {
                                    // The value and its Specified flag are only set when the sum
                                    // is nonzero, so a zero sum leaves the element out of the
                                    // serialized output.
                                    famZulagenDetail.FamilyIncomeSupplementRepetitive = AOUTools.FormatDecimal2(forSummeWiederkehrend);
                                    famZulagenDetail.FamilyIncomeSupplementRepetitiveSpecified = true;
                                }

                                //Kinder von Mitarbeiter gemäss Reportperiode holen
                                var children = new List<AMAMOLOMitarbeiterKind>(AMADBLOMitarbeiterKind.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID }, null));
                                // Every child of the employee is checked against the sub-period,
                                // and each gets its own child period.
                                foreach (var kind in children)
                                {
                                    int monatVonKind = 1;
                                    int monatBisKind = 12;

                                    FamilyIncomePerChildType famLohnartenProKinder = new FamilyIncomePerChildType();
                                    famLohnartenProKinder.FamilyIncomePerChildPeriod = new TimePeriodType();
                                    // The child period starts at the fund period's start and is
                                    // moved later when an allowance start in this year falls after
                                    // it.
                                    famLohnartenProKinder.FamilyIncomePerChildPeriod.from = tmpFAK.FAKCAFPeriod.from;
                                    // A child allowance start in this year wins; the education
                                    // allowance start is only used when the child has no child
                                    // allowance start at all.
                                    if (pKalenderJahr == kind.AMAMKKinderZulagenStart.GetValueOrDefault().Year)
                                    {
                                        if (kind.AMAMKKinderZulagenStart.GetValueOrDefault() > famLohnartenProKinder.FamilyIncomePerChildPeriod.from)
                                        {
                                            famLohnartenProKinder.FamilyIncomePerChildPeriod.from = kind.AMAMKKinderZulagenStart.GetValueOrDefault();
                                        }
                                    }
                                    else if (pKalenderJahr == kind.AMAMKAusbildungsZulagenStart.GetValueOrDefault().Year)
                                    {
                                        if (!kind.AMAMKKinderZulagenStart.HasValue)
                                        {
                                            if (kind.AMAMKAusbildungsZulagenStart.GetValueOrDefault() > famLohnartenProKinder.FamilyIncomePerChildPeriod.from)
                                            {
                                                famLohnartenProKinder.FamilyIncomePerChildPeriod.from = kind.AMAMKAusbildungsZulagenStart.GetValueOrDefault();
                                            }
                                        }
                                    }

                                    // The first month for the child's sums is the start month when
                                    // the start lies in the calendar year, otherwise January.
                                    if (pKalenderJahr == famLohnartenProKinder.FamilyIncomePerChildPeriod.from.Year)
                                    {
                                        monatVonKind = famLohnartenProKinder.FamilyIncomePerChildPeriod.from.Month;
                                    }
                                    else
                                    {
                                        monatVonKind = 1;
                                    }

                                    // The child period ends with the fund period unless an
                                    // allowance end shortens it below.
                                    famLohnartenProKinder.FamilyIncomePerChildPeriod.until = tmpFAK.FAKCAFPeriod.until;
                                    // When the child's start falls after the fund period end, this
                                    // child gets no entry. The flag is reset for each child.
                                    isKeinFAKEintrag = false;
                                    // A child whose period would start after it ends gets no entry
                                    // for this sub-period.
                                    if (famLohnartenProKinder.FamilyIncomePerChildPeriod.from > famLohnartenProKinder.FamilyIncomePerChildPeriod.until)
                                    {
                                        isKeinFAKEintrag = true;
                                    }

                                    if (!isKeinFAKEintrag)
                                    {
                                        // A child allowance end in this year only shortens the
                                        // period when no education allowance end exists; an
                                        // education end in or before the year takes over in the
                                        // later branches.
                                        if (pKalenderJahr == kind.AMAMKKinderZulagenEnde.GetValueOrDefault().Year && !kind.AMAMKAusbildungsZulagenEnde.HasValue)
                                        {
                                            if (kind.AMAMKKinderZulagenEnde.GetValueOrDefault() < famLohnartenProKinder.FamilyIncomePerChildPeriod.until)
                                            {
                                                famLohnartenProKinder.FamilyIncomePerChildPeriod.until = kind.AMAMKKinderZulagenEnde.GetValueOrDefault();
                                            }
                                        }
                                        else if (pKalenderJahr > kind.AMAMKKinderZulagenEnde.GetValueOrDefault().Year && kind.AMAMKKinderZulagenEnde.HasValue && !kind.AMAMKAusbildungsZulagenEnde.HasValue)
                                        {
                                            famLohnartenProKinder.FamilyIncomePerChildPeriod.until = kind.AMAMKKinderZulagenEnde.GetValueOrDefault();
                                        }
                                        else if (pKalenderJahr == kind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault().Year)
                                        {
                                            if (kind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault() < famLohnartenProKinder.FamilyIncomePerChildPeriod.until)
                                            {
                                                famLohnartenProKinder.FamilyIncomePerChildPeriod.until = kind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault();
                                            }
                                        }
                                        else if (pKalenderJahr > kind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault().Year && kind.AMAMKAusbildungsZulagenEnde.HasValue)
                                        {
                                            famLohnartenProKinder.FamilyIncomePerChildPeriod.until = kind.AMAMKAusbildungsZulagenEnde.GetValueOrDefault();
                                        }

                                        // The last month for the child's sums is the end month
                                        // when the end lies in the calendar year, otherwise
                                        // December.
                                        if (pKalenderJahr == famLohnartenProKinder.FamilyIncomePerChildPeriod.until.Year)
                                        {
                                            monatBisKind = famLohnartenProKinder.FamilyIncomePerChildPeriod.until.Month;
                                        }
                                        else
                                        {
                                            monatBisKind = 12;
                                        }

                                        if (!string.IsNullOrEmpty(kind.AMAMKName))
                                        {
                                            famLohnartenProKinder.Lastname = kind.AMAMKName;
                                        }

                                        if (!string.IsNullOrEmpty(kind.AMAMKVorname))
                                        {
                                            famLohnartenProKinder.Firstname = kind.AMAMKVorname;
                                        }

                                        // A gender value of 1 is written as male, and every other
                                        // value, including unset ones, as female.
                                        if (kind.AMAMKGeschlecht == 1)
                                        {
                                            famLohnartenProKinder.Sex = SexType.M;
                                            famLohnartenProKinder.SexSpecified = true;
                                        }
                                        else
                                        {
                                            famLohnartenProKinder.Sex = SexType.F;
                                            famLohnartenProKinder.SexSpecified = true;
                                        }

                                        if (kind.AMAMKGeburtsdatum.HasValue)
                                        {
                                            famLohnartenProKinder.DateOfBirth = kind.AMAMKGeburtsdatum.GetValueOrDefault();
                                            famLohnartenProKinder.DateOfBirthSpecified = true;
                                        }

                                        if (!string.IsNullOrEmpty(kind.AMAMKSozialversicherungsNr))
                                        {
                                            // The social security number is passed through the
                                            // shared formatting helper before it is stored.
                                            famLohnartenProKinder.SVASNumber = AOUTools.SozialversicherungsNrFormat(kind.AMAMKSozialversicherungsNr);
                                        }

                                        // Child allowance sum over the child's months with
                                        // selector 1; a zero result is stored as the value parsed
                                        // from AOUTools.GetNullString().
                                        decimal forSummeProKindZeitraum = AMADBLOLohndatenLAKind.Sum(pContextMandantLohn, pKalenderJahr, monatVonKind, monatBisKind, pMitarbeiterID, kind.AMAMKKindID, 1);
                                        if (forSummeProKindZeitraum != 0)
                                        {
                                            famLohnartenProKinder.FamilyIncome = AOUTools.FormatDecimal2(forSummeProKindZeitraum);
                                        }
                                        else
                                        {
                                            famLohnartenProKinder.FamilyIncome = decimal.Parse(AOUTools.GetNullString());
                                        }

                                        // The same sum with selector 2 fills the one-time
                                        // supplement, set together with its Specified flag only
                                        // when nonzero.
                                        decimal forSummeProKindVolle = AMADBLOLohndatenLAKind.Sum(pContextMandantLohn, pKalenderJahr, monatVonKind, monatBisKind, pMitarbeiterID, kind.AMAMKKindID, 2);
                                        if (forSummeProKindVolle != 0)
                                        {
                                            famLohnartenProKinder.FamilyIncomeSupplementSingular = AOUTools.FormatDecimal2(forSummeProKindVolle);
                                            famLohnartenProKinder.FamilyIncomeSupplementSingularSpecified = true;
                                        }

                                        // A child is listed only when at least one of the two sums
                                        // is nonzero.
                                        if (forSummeProKindZeitraum != 0 || forSummeProKindVolle != 0)
                                        {
                                            famLohnartenProKind.Add(famLohnartenProKinder);
                                        }
                                    }
                                }

                                // The detail survives when it has children or a recurring amount;
                                // otherwise it and the supplement wrapper are dropped, so the
                                // entry carries no family supplement element.
                                if (famLohnartenProKind != null && famLohnartenProKind.Count > 0)
                                {
                                    famZulagenDetail.FamilyIncomePerChildren = new List<FamilyIncomePerChildType>(famLohnartenProKind);
                                }
                                else
                                {
                                    if (famZulagenDetail.FamilyIncomeSupplementRepetitiveSpecified == false)
                                    {
                                        famZulagenDetail = null;
                                    }
                                }

                                if (famZulagenDetail != null)
                                {
                                    famZulage.Item = famZulagenDetail;
                                }
                                else
                                {
                                    famZulage = null;
                                }

                                if (famZulage != null)
                                {
                                    tmpFAK.FAKCAFFamilyIncomeSupplement = famZulage;
                                }

                                #endregion

                                // Looks up the workplace of the sub-period; a missing workplace ID
                                // is looked up as 0, and when no workplace is found the canton
                                // stays unset.
                                AMAMOLOMandantArbeitsstaette arbeitsstaette = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, new AMAMOLOMandantArbeitsstaette { AMAASArbeitsstaetteID = itemFAKAustritte.ArbeitsstaetteID.GetValueOrDefault() });
                                if (arbeitsstaette != null)
                                {
                                    // The canton code goes through GetKantonOhneEX before it is
                                    // stored.
                                    tmpFAK.FAKCAFWorkplaceCanton = GetKantonOhneEX(arbeitsstaette.AMAASKantonCD);
                                }

                                // The list is only created when a first entry exists, so an
                                // employee with only exempt or future sub-periods still gets null
                                // back.
                                if (liste_FAKSalary == null)
                                    liste_FAKSalary = new List<AALStrukViewgenFAKSalary>();

                                AALStrukViewgenFAKSalary fakAC = new AALStrukViewgenFAKSalary();
                                fakAC.FAKSalary = tmpFAK;
                                // The employment ID travels with the entry because the second pass
                                // sums wage bases per employment.
                                fakAC.EinAustrittID = itemFAKAustritte.EinAustritt.AMAAEEinAustrittID;

                                liste_FAKSalary.Add(fakAC);
                            }
                        }

                    }
                }

                if (liste_FAKSalary != null && liste_FAKSalary.Count > 0)
                {
                    List<FAKCAFSalaryType> fakAusgleichsKasseSalary = new List<FAKCAFSalaryType>();

                    List<AALStrukViewgenFAKSalary> liste_AC;

                    // Second pass: entries are ordered by period start, and the last one in this
                    // order is the one whose sum runs to month 12.
                    IEnumerable<AALStrukViewgenFAKSalary> zwischenSalary = liste_FAKSalary.OrderBy(o => o.FAKSalary.FAKCAFPeriod.from);
                    liste_AC = new List<AALStrukViewgenFAKSalary>(zwischenSalary);

                    foreach (AALStrukViewgenFAKSalary fakAmountSalary in liste_AC)
                    {
                        // The salary month range comes from the clipped period; a period ending in
                        // an earlier year, as built in the past-period case above, sums the full
                        // year instead.
                        int monat_von_Periode = fakAmountSalary.FAKSalary.FAKCAFPeriod.from.Month;
                        int monat_bis_Periode = fakAmountSalary.FAKSalary.FAKCAFPeriod.until.Month;

                        if (fakAmountSalary.FAKSalary.FAKCAFPeriod.until.Year < pKalenderJahr)
                        {
                            monat_von_Periode = 1;
                            monat_bis_Periode = 12;
                        }
                        else
                        {
                            if (fakAmountSalary == liste_AC.Last())
                            {
                                monat_bis_Periode = 12;
                            }
                        }

                        // Loads the state fund insurances of the employee for the year; the same
                        // list is read for every entry.
                        List<AMAMOLOVersicherung> liste_FAK = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAll(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.StaatlicheFAK));

                        decimal fakAHVLohnarten = 0;

                        if (liste_FAK != null && liste_FAK.Count > 0)
                        {
                            foreach (AMAMOLOVersicherung item in liste_FAK)
                            {
                                // Each insurance names a wage type for the year; when it exists,
                                // its calculation wage type selects which wage base is summed for
                                // this employment and month range.
                                AMAMOLOLohnart zwischenLA = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = item.AMAKJJahr, AMALALohnartNr = item.AMAVEAHVLANr.GetValueOrDefault() });
                                if (zwischenLA != null)
                                    fakAHVLohnarten += AMADBLOLohndatenBasen.SumFAK(pContextMandantLohn, pMitarbeiterID, fakAmountSalary.EinAustrittID, item, pKalenderJahr, monat_von_Periode, monat_bis_Periode, zwischenLA.AMALABerechnungsLohnLANr.GetValueOrDefault());
                            }

                            // The salary is the total over all insurances, and each period is
                            // added once.
                            if (fakAHVLohnarten == 0)
                            {
                                // A zero total is stored as the value parsed from
                                // AOUTools.GetNullString() instead of a formatted zero.
                                fakAmountSalary.FAKSalary.FAKCAFContributorySalary = decimal.Parse(AOUTools.GetNullString());
                            }
                            else
                            {
                                fakAmountSalary.FAKSalary.FAKCAFContributorySalary = AOUTools.FormatDecimal2(fakAHVLohnarten);
                            }

                            // The entry is added whether or not a salary was found.
                            fakAusgleichsKasseSalary.Add(fakAmountSalary.FAKSalary);
                        }
                        else
                        {
                            // Without state fund insurances the salary stays at the parsed
                            // null-string value, and the entry is still added.
                            fakAmountSalary.FAKSalary.FAKCAFContributorySalary = decimal.Parse(AOUTools.GetNullString());
                            fakAusgleichsKasseSalary.Add(fakAmountSalary.FAKSalary);
                        }
                    }

                    // The result is only assigned after every entry is done, so an exception
                    // anywhere leaves it null.
                    ret = fakAusgleichsKasseSalary;
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged, at error level.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return ret;
        }
    }
}
