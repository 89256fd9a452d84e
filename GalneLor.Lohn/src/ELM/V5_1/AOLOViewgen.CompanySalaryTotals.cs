/*
 * Builds the company-wide salary totals for a salary declaration from per-person salary records
 * that are already in the staff list. The method makes six separate passes over the same list, one
 * each for AHVAVS, UVGLAA, UVGZLAAC, KTGAMC, FAKCAF and TaxAtSource salaries. Each pass groups
 * records by institutionIDRef: the first record for an institution creates a totals entry, and
 * later records are added onto it. Several passes also split an entry by branch, category code,
 * canton or month. The TaxAtSource pass reads the client's tax-at-source settings, the billing
 * period and a tariff rate from the database to derive commissions. The non-empty lists are
 * attached to the result only after every pass has finished, and any exception is logged and
 * swallowed.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Version_5_1;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{
    /// <summary>
    /// Klasse für die Grundlagen der Kommunikation über Viewgen ELM
    /// </summary>
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Zusammenstellung der Arbeitnehmerdaten. Die auf diesem Weg nicht erfassbaren oder nicht vorhandenen Daten werden mit "null" oder 0 (Zahlen) bzw. mit einem String "#" (Texte) befüllt
        /// Der Generierung der XML-Struktur muss dies als fehlend erkennen und eine leeres Element generieren
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbanktabellenzugriff</param>
        /// <param name="pKalenderJahr">Das Report-Jahr</param>
        /// <param name="pPeriodeID">Primärschlüssel der zu verwendenden Abrechnungsperiode</param>
        /// <param name="pListStaff">Die Personenliste</param>
        /// <returns>Die vollständige SalaryTotals-Liste</returns>
        public static AALTestGetCompanySalaryTotals GetCompanySalaryTotals(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int? pPeriodeID, List<PersonType> pListStaff)
        {
            // _result is returned on every path. Its SalaryTotals is assigned only in the final
            // assembly step, after all six passes have finished without an exception. If anything
            // throws earlier, the caller gets this freshly created object with no totals attached.
            AALTestGetCompanySalaryTotals _result = new AALTestGetCompanySalaryTotals();
            // Each area has one accumulator list. A list never holds two entries with the same
            // institutionIDRef, because every pass looks for an existing entry before it creates
            // one. The lookups scan the list linearly, so each salary record costs a pass over the
            // institutions collected so far for that area.
            List<AHVAVSTotalsType> _listAHVAVSTotals = new List<AHVAVSTotalsType>();
            List<UVGLAATotalsType> _listUVGLAATotals = new List<UVGLAATotalsType>();
            List<UVGZLAACTotalsType> _listUVGZLAACTotals = new List<UVGZLAACTotalsType>();
            List<KTGAMCTotalsType> _listKTGAMCTotals = new List<KTGAMCTotalsType>();
            List<FAKCAFTotalsType> _listFAKCAFTotals = new List<FAKCAFTotalsType>();
            List<TaxAtSourceTotalsType> _listTaxAtSourceTotals = new List<TaxAtSourceTotalsType>();

            // Everything inside this try can end the whole method, including the employee query
            // for the UVGLAA head counts and the tax-at-source tariff lookups. Examples are a code
            // string too short for Substring, or a supplement Item of another type in the FAKCAF
            // cast. Control then jumps to the catch, and the totals gathered so far are dropped.
            try
            {
                // Each pass checks the staff list for null on its own. A null or empty list leaves
                // all six accumulators empty, so the result comes back without SalaryTotals.
                // Persons whose salary collection for the area is null or empty are skipped by
                // each pass.
                if (pListStaff != null)
                {
                    foreach (PersonType _person in pListStaff)
                    {
                        if (_person.AHVAVSSalaries != null && _person.AHVAVSSalaries.Count > 0)
                        {
                            foreach (AHVAVSSalaryType _ahvSalary in _person.AHVAVSSalaries)
                            {
                                // The AHVAVS pass groups records by institutionIDRef only, with no
                                // further split. For example, two persons at the same institution
                                // with AHVAVSIncome 5000 and 3000 yield one entry whose
                                // TotalAHVAVSIncomes is 8000, provided the first amount was
                                // non-zero.
                                AHVAVSTotalsType _currentAHVAVSTotal = _listAHVAVSTotals.Where(x => x.institutionIDRef == _ahvSalary.institutionIDRef).FirstOrDefault();

                                if (_currentAHVAVSTotal == null)
                                {
                                    // On the first record for an institution, each of the five
                                    // amounts is stored formatted only when it is non-zero. A zero
                                    // is stored as the decimal parsed from AOUTools.GetNullString
                                    // instead, which is the file's way of marking an amount as
                                    // empty.
                                    AHVAVSTotalsType _ahvavsTotal = new AHVAVSTotalsType();

                                    if (_ahvSalary.AHVAVSIncome != 0)
                                    {
                                        _ahvavsTotal.TotalAHVAVSIncomes = AOUTools.FormatDecimal2(_ahvSalary.AHVAVSIncome);
                                    }
                                    else
                                    {
                                        _ahvavsTotal.TotalAHVAVSIncomes = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    if (_ahvSalary.AHVAVSOpen != 0)
                                    {
                                        _ahvavsTotal.TotalAHVAVSOpen = AOUTools.FormatDecimal2(_ahvSalary.AHVAVSOpen);
                                    }
                                    else
                                    {
                                        _ahvavsTotal.TotalAHVAVSOpen = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    if (_ahvSalary.ALVACIncome != 0)
                                    {
                                        _ahvavsTotal.TotalALVACIncomes = AOUTools.FormatDecimal2(_ahvSalary.ALVACIncome);
                                    }
                                    else
                                    {
                                        _ahvavsTotal.TotalALVACIncomes = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    if (_ahvSalary.ALVACOpen != 0)
                                    {
                                        _ahvavsTotal.TotalALVACOpen = AOUTools.FormatDecimal2(_ahvSalary.ALVACOpen);
                                    }
                                    else
                                    {
                                        _ahvavsTotal.TotalALVACOpen = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    if (_ahvSalary.ALVZACSIncome != 0)
                                    {
                                        _ahvavsTotal.TotalALVZACSIncomes = AOUTools.FormatDecimal2(_ahvSalary.ALVZACSIncome);
                                    }
                                    else
                                    {
                                        _ahvavsTotal.TotalALVZACSIncomes = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    _ahvavsTotal.institutionIDRef = _ahvSalary.institutionIDRef;
                                    _listAHVAVSTotals.Add(_ahvavsTotal);
                                }
                                else
                                {
                                    // Later records are added without any zero check onto whatever
                                    // the field holds. That may be the GetNullString placeholder
                                    // written when the institution's first record had zero in that
                                    // field. Every new sum passes through FormatDecimal2 again.
                                    _currentAHVAVSTotal.TotalAHVAVSIncomes = AOUTools.FormatDecimal2(_currentAHVAVSTotal.TotalAHVAVSIncomes + _ahvSalary.AHVAVSIncome);
                                    _currentAHVAVSTotal.TotalAHVAVSOpen = AOUTools.FormatDecimal2(_currentAHVAVSTotal.TotalAHVAVSOpen + _ahvSalary.AHVAVSOpen);
                                    _currentAHVAVSTotal.TotalALVACIncomes = AOUTools.FormatDecimal2(_currentAHVAVSTotal.TotalALVACIncomes + _ahvSalary.ALVACIncome);
                                    _currentAHVAVSTotal.TotalALVACOpen = AOUTools.FormatDecimal2(_currentAHVAVSTotal.TotalALVACOpen + _ahvSalary.ALVACOpen);
                                    _currentAHVAVSTotal.TotalALVZACSIncomes = AOUTools.FormatDecimal2(_currentAHVAVSTotal.TotalALVZACSIncomes + _ahvSalary.ALVZACSIncome);
                                }
                            }
                        }
                    }
                }

                if (pListStaff != null)
                {
                    foreach (PersonType _person in pListStaff)
                    {
                        if (_person.UVGLAASalaries != null && _person.UVGLAASalaries.Count > 0)
                        {
                            foreach (UVGLAASalaryType _uvgSalary in _person.UVGLAASalaries)
                            {
                                // The UVGLAA pass groups records by institution and then by
                                // branch, where the branch is the first character of UVGLAACode.
                                // The second character chooses the bucket: 1 or 2 go to
                                // NBUBUANPAPTotal, 3 goes to BUAPTotal. Any other character fills
                                // no bucket, but the amount may still reach the master total.
                                UVGLAATotalsType _currentUVGLAATotal = _listUVGLAATotals.Where(x => x.institutionIDRef == _uvgSalary.institutionIDRef).FirstOrDefault();

                                if (_currentUVGLAATotal == null)
                                {
                                    UVGLAATotalsType _uvgTotal = new UVGLAATotalsType();

                                    // The master total and both bucket pairs start as
                                    // placeholders. The person counts start as the string "0",
                                    // because the target type holds them as text.
                                    _uvgTotal.UVGLAAMasterTotal = decimal.Parse(AOUTools.GetNullString());

                                    _uvgTotal.NumberOfMalePersons = "0";
                                    _uvgTotal.NumberOfFemalePersons = "0";
                                    _uvgTotal.institutionIDRef = _uvgSalary.institutionIDRef;

                                    List<UVGLAABranchTotalType> _uvgBranchTotals = new List<UVGLAABranchTotalType>();
                                    UVGLAABranchTotalType _branchTotal = new UVGLAABranchTotalType();

                                    // Substring(0, 1) throws on a null or empty UVGLAACode, and
                                    // the Substring(1, 1) calls below throw on a one-character
                                    // code. Either case ends the whole method through the catch.
                                    _branchTotal.BranchIdentifier = _uvgSalary.UVGLAACode.Substring(0, 1);

                                    _branchTotal.FemaleTotals = new UVGLAAGenericTotalType();
                                    _branchTotal.FemaleTotals.NBUBUANPAPTotal = decimal.Parse(AOUTools.GetNullString());
                                    _branchTotal.FemaleTotals.BUAPTotal = decimal.Parse(AOUTools.GetNullString());

                                    _branchTotal.MaleTotals = new UVGLAAGenericTotalType();
                                    _branchTotal.MaleTotals.NBUBUANPAPTotal = decimal.Parse(AOUTools.GetNullString());
                                    _branchTotal.MaleTotals.BUAPTotal = decimal.Parse(AOUTools.GetNullString());

                                    // Buckets are filled only for a non-zero salary. For example,
                                    // a female person whose code has 1 as its second character and
                                    // a salary of 4000 gives FemaleTotals.NBUBUANPAPTotal 4000,
                                    // with the other three buckets left as placeholders. A zero
                                    // salary leaves all four buckets as placeholders.
                                    if (_uvgSalary.UVGLAAContributorySalary != 0)
                                    {
                                        // Any sex other than F, including an unset value, is
                                        // booked under the male totals.
                                        if (_person.Particulars.Sex == SexType.F)
                                        {
                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                            {
                                                _branchTotal.FemaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }

                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                            {
                                                _branchTotal.FemaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }
                                        }
                                        else
                                        {
                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                            {
                                                _branchTotal.MaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }

                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                            {
                                                _branchTotal.MaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }
                                        }
                                    }

                                    // A new institution always starts with exactly one branch
                                    // entry: the branch of its first record. Further branches are
                                    // appended by the existing-institution path below.
                                    _uvgBranchTotals.Add(_branchTotal);

                                    _uvgTotal.UVGLAABranchTotals = _uvgBranchTotals;

                                    // The salary is added onto the placeholder that the master
                                    // total was initialised with, and only when it is non-zero.
                                    // With a zero salary the master total stays the placeholder.
                                    if (_uvgSalary.UVGLAAContributorySalary != 0)
                                    {
                                        _uvgTotal.UVGLAAMasterTotal = AOUTools.FormatDecimal2(_uvgTotal.UVGLAAMasterTotal + _uvgSalary.UVGLAAContributorySalary);
                                    }

                                    // For the head counts, all employees with selection status 2
                                    // on 30 September of the reporting year are loaded. The query
                                    // depends neither on the institution nor on the staff list. It
                                    // therefore runs again for every new UVGLAA institution and
                                    // gives each one the same company-wide counts.
                                    DateTime _stichtag = new DateTime(pKalenderJahr, 9, 30);
                                    List<AMAMOLOMitarbeiter> _listMitarbeiterAll = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllMitAuswahlStatus(pContextMandantLohn, 2, _stichtag, null, null));
                                    int _malePersonsCount = 0;
                                    int _femalePersonsCount = 0;

                                    if (_listMitarbeiterAll != null)
                                    {
                                        // Gender code 1 counts as male and 2 as female. Only
                                        // employees whose AMAMIUVGVersicherungsumfang is non-zero
                                        // are counted, and employees with any other gender code
                                        // appear in neither count.
                                        _malePersonsCount = _listMitarbeiterAll.Where(w => w.AMAMIGeschlecht == 1 && w.AMAMIUVGVersicherungsumfang != 0).Count();
                                        _femalePersonsCount = _listMitarbeiterAll.Where(w => w.AMAMIGeschlecht == 2 && w.AMAMIUVGVersicherungsumfang != 0).Count();
                                    }

                                    // The counts replace the "0" strings only when at least one is
                                    // positive. For example, 12 men and no women give "12" and
                                    // "0"; no matching employees leave both strings at "0".
                                    if (_malePersonsCount > 0 || _femalePersonsCount > 0)
                                    {
                                        _uvgTotal.NumberOfMalePersons = _malePersonsCount.ToString();
                                        _uvgTotal.NumberOfFemalePersons = _femalePersonsCount.ToString();
                                    }

                                    _listUVGLAATotals.Add(_uvgTotal);
                                }
                                else
                                {
                                    // For a known institution, its branch list is searched for the
                                    // first character of this record's UVGLAACode.
                                    List<UVGLAABranchTotalType> _currentUVGBranchTotals = _currentUVGLAATotal.UVGLAABranchTotals;

                                    int _currentUVGLAABranchIndex = _currentUVGBranchTotals.FindIndex(delegate (UVGLAABranchTotalType x)
                                    {
                                        return x.BranchIdentifier == _uvgSalary.UVGLAACode.Substring(0, 1);
                                    });

                                    // A branch not yet seen for this institution is appended using
                                    // the same sex and second-character rules as a first entry,
                                    // with one difference. There is no zero check here, so a zero
                                    // salary stores a formatted zero in its bucket rather than the
                                    // placeholder. The master total is also increased without a
                                    // zero check.
                                    if (_currentUVGLAABranchIndex < 0)
                                    {
                                        UVGLAABranchTotalType _branchTotal = new UVGLAABranchTotalType();

                                        _branchTotal.BranchIdentifier = _uvgSalary.UVGLAACode.Substring(0, 1);

                                        _branchTotal.FemaleTotals = new UVGLAAGenericTotalType();
                                        _branchTotal.FemaleTotals.NBUBUANPAPTotal = decimal.Parse(AOUTools.GetNullString());
                                        _branchTotal.FemaleTotals.BUAPTotal = decimal.Parse(AOUTools.GetNullString());

                                        _branchTotal.MaleTotals = new UVGLAAGenericTotalType();
                                        _branchTotal.MaleTotals.NBUBUANPAPTotal = decimal.Parse(AOUTools.GetNullString());
                                        _branchTotal.MaleTotals.BUAPTotal = decimal.Parse(AOUTools.GetNullString());

                                        if (_person.Particulars.Sex == SexType.F)
                                        {
                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                            {
                                                _branchTotal.FemaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }

                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                            {
                                                _branchTotal.FemaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }
                                        }
                                        else
                                        {
                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                            {
                                                _branchTotal.MaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }

                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                            {
                                                _branchTotal.MaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }
                                        }

                                        _currentUVGBranchTotals.Add(_branchTotal);
                                        _currentUVGLAATotal.UVGLAABranchTotals = _currentUVGBranchTotals;

                                        _currentUVGLAATotal.UVGLAAMasterTotal = AOUTools.FormatDecimal2(_currentUVGLAATotal.UVGLAAMasterTotal + _uvgSalary.UVGLAAContributorySalary);
                                    }
                                    else
                                    {
                                        // An existing branch receives the salary only when it is
                                        // non-zero. The salary is added onto the bucket's current
                                        // value, which is still the placeholder if that bucket was
                                        // never written.
                                        if (_uvgSalary.UVGLAAContributorySalary != 0)
                                        {
                                            if (_person.Particulars.Sex == SexType.F)
                                            {
                                                if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                                {
                                                    _currentUVGBranchTotals[_currentUVGLAABranchIndex].FemaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_currentUVGBranchTotals[_currentUVGLAABranchIndex].FemaleTotals.NBUBUANPAPTotal + _uvgSalary.UVGLAAContributorySalary);
                                                }

                                                if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                                {
                                                    _currentUVGBranchTotals[_currentUVGLAABranchIndex].FemaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_currentUVGBranchTotals[_currentUVGLAABranchIndex].FemaleTotals.BUAPTotal + _uvgSalary.UVGLAAContributorySalary);
                                                }
                                            }
                                            else
                                            {
                                                if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                                {
                                                    _currentUVGBranchTotals[_currentUVGLAABranchIndex].MaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_currentUVGBranchTotals[_currentUVGLAABranchIndex].MaleTotals.NBUBUANPAPTotal + _uvgSalary.UVGLAAContributorySalary);
                                                }

                                                if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                                {
                                                    _currentUVGBranchTotals[_currentUVGLAABranchIndex].MaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_currentUVGBranchTotals[_currentUVGLAABranchIndex].MaleTotals.BUAPTotal + _uvgSalary.UVGLAAContributorySalary);
                                                }
                                            }
                                        }
                                        // This line sits outside the zero check above, so a zero
                                        // salary still passes the master total through
                                        // FormatDecimal2 without changing the sum.
                                        _currentUVGLAATotal.UVGLAAMasterTotal = AOUTools.FormatDecimal2(_currentUVGLAATotal.UVGLAAMasterTotal + _uvgSalary.UVGLAAContributorySalary);
                                        _currentUVGLAATotal.UVGLAABranchTotals = _currentUVGBranchTotals;
                                    }
                                }
                            }
                        }
                    }
                }

                if (pListStaff != null)
                {
                    foreach (PersonType _person in pListStaff)
                    {
                        if (_person.UVGZLAACSalaries != null && _person.UVGZLAACSalaries.Count > 0)
                        {
                            foreach (UVGZLAACSalaryType _uvgzSalary in _person.UVGZLAACSalaries)
                            {
                                // The UVGZLAAC pass groups records by institution and then by the
                                // full UVGZLAACCode as CategoryCode. Each category keeps a female
                                // and a male sum, and each institution keeps a master total. There
                                // is no branch letter, no second-character split and no head count
                                // here.
                                UVGZLAACTotalsType _currentUVGZLAACTotal = _listUVGZLAACTotals.Where(x => x.institutionIDRef == _uvgzSalary.institutionIDRef).FirstOrDefault();

                                if (_currentUVGZLAACTotal == null)
                                {
                                    UVGZLAACTotalsType _uvgzTotal = new UVGZLAACTotalsType();

                                    _uvgzTotal.UVGZLAACMasterTotal = decimal.Parse(AOUTools.GetNullString());
                                    _uvgzTotal.institutionIDRef = _uvgzSalary.institutionIDRef;

                                    List<GenericCategoryTotalType> _uvgzCategoryTotals = new List<GenericCategoryTotalType>();
                                    GenericCategoryTotalType _categoryTotal = new GenericCategoryTotalType();

                                    // Both sides start as placeholders, and only the side matching
                                    // the person's sex is then written, even for a zero salary.
                                    // For example, a male person's first salary of 2500 gives
                                    // MaleTotal 2500, FemaleTotal as the placeholder, and a master
                                    // total of the placeholder plus 2500.
                                    _categoryTotal.FemaleTotal = decimal.Parse(AOUTools.GetNullString());
                                    _categoryTotal.MaleTotal = decimal.Parse(AOUTools.GetNullString());

                                    _categoryTotal.CategoryCode = _uvgzSalary.UVGZLAACCode;

                                    if (_person.Particulars.Sex == SexType.F)
                                    {
                                        _categoryTotal.FemaleTotal = AOUTools.FormatDecimal2(_uvgzSalary.UVGZLAACContributorySalary);
                                    }
                                    else
                                    {
                                        _categoryTotal.MaleTotal = AOUTools.FormatDecimal2(_uvgzSalary.UVGZLAACContributorySalary);
                                    }

                                    _uvgzTotal.UVGZLAACMasterTotal = AOUTools.FormatDecimal2(_uvgzTotal.UVGZLAACMasterTotal + _uvgzSalary.UVGZLAACContributorySalary);

                                    _uvgzCategoryTotals.Add(_categoryTotal);
                                    _uvgzTotal.UVGZLAACCategoryTotals = _uvgzCategoryTotals;

                                    _listUVGZLAACTotals.Add(_uvgzTotal);
                                }
                                else
                                {
                                    List<GenericCategoryTotalType> _currentUVGZCategoryTotals = _currentUVGZLAACTotal.UVGZLAACCategoryTotals;

                                    int _currentUVGZCategoryIndex = _currentUVGZCategoryTotals.FindIndex(delegate (GenericCategoryTotalType x)
                                    {
                                        return x.CategoryCode == _uvgzSalary.UVGZLAACCode;
                                    });

                                    // A category that is new to a known institution is added the
                                    // same way as a first record: the matching side is written
                                    // even when zero, and the master total grows without a zero
                                    // check.
                                    if (_currentUVGZCategoryIndex < 0)
                                    {
                                        GenericCategoryTotalType _categoryTotal = new GenericCategoryTotalType();

                                        _categoryTotal.FemaleTotal = decimal.Parse(AOUTools.GetNullString());
                                        _categoryTotal.MaleTotal = decimal.Parse(AOUTools.GetNullString());

                                        _categoryTotal.CategoryCode = _uvgzSalary.UVGZLAACCode;

                                        if (_person.Particulars.Sex == SexType.F)
                                        {
                                            _categoryTotal.FemaleTotal = AOUTools.FormatDecimal2(_uvgzSalary.UVGZLAACContributorySalary);
                                        }
                                        else
                                        {
                                            _categoryTotal.MaleTotal = AOUTools.FormatDecimal2(_uvgzSalary.UVGZLAACContributorySalary);
                                        }

                                        _currentUVGZCategoryTotals.Add(_categoryTotal);
                                        _currentUVGZLAACTotal.UVGZLAACCategoryTotals = _currentUVGZCategoryTotals;

                                        _currentUVGZLAACTotal.UVGZLAACMasterTotal = AOUTools.FormatDecimal2(_currentUVGZLAACTotal.UVGZLAACMasterTotal + _uvgzSalary.UVGZLAACContributorySalary);
                                    }
                                    else
                                    {
                                        // A known category accumulates only non-zero salaries.
                                        // Here the master total is increased inside the same
                                        // check, so a zero salary changes nothing at all.
                                        if (_uvgzSalary.UVGZLAACContributorySalary != 0)
                                        {
                                            if (_person.Particulars.Sex == SexType.F)
                                            {
                                                _currentUVGZCategoryTotals[_currentUVGZCategoryIndex].FemaleTotal = AOUTools.FormatDecimal2(_currentUVGZCategoryTotals[_currentUVGZCategoryIndex].FemaleTotal + _uvgzSalary.UVGZLAACContributorySalary);
                                            }
                                            else
                                            {
                                                _currentUVGZCategoryTotals[_currentUVGZCategoryIndex].MaleTotal = AOUTools.FormatDecimal2(_currentUVGZCategoryTotals[_currentUVGZCategoryIndex].MaleTotal + _uvgzSalary.UVGZLAACContributorySalary);
                                            }

                                            _currentUVGZLAACTotal.UVGZLAACMasterTotal = AOUTools.FormatDecimal2(_currentUVGZLAACTotal.UVGZLAACMasterTotal + _uvgzSalary.UVGZLAACContributorySalary);
                                        }

                                        _currentUVGZLAACTotal.UVGZLAACCategoryTotals = _currentUVGZCategoryTotals;
                                    }
                                }
                            }
                        }
                    }
                }

                if (pListStaff != null)
                {
                    foreach (PersonType _person in pListStaff)
                    {
                        if (_person.KTGAMCSalaries != null && _person.KTGAMCSalaries.Count > 0)
                        {
                            foreach (KTGAMCSalaryType _ktgSalary in _person.KTGAMCSalaries)
                            {
                                // The KTGAMC pass follows the UVGZLAAC pass step for step. It
                                // groups by institutionIDRef, then by KTGAMCCode as CategoryCode,
                                // and keeps female and male sums per category plus a master total
                                // per institution.
                                KTGAMCTotalsType _currentKTGAMCTotal = _listKTGAMCTotals.Where(x => x.institutionIDRef == _ktgSalary.institutionIDRef).FirstOrDefault();

                                if (_currentKTGAMCTotal == null)
                                {
                                    KTGAMCTotalsType _ktgTotal = new KTGAMCTotalsType();

                                    _ktgTotal.KTGAMCMasterTotal = decimal.Parse(AOUTools.GetNullString());
                                    _ktgTotal.institutionIDRef = _ktgSalary.institutionIDRef;

                                    List<GenericCategoryTotalType> _ktgCategoryTotals = new List<GenericCategoryTotalType>();
                                    GenericCategoryTotalType _categoryTotal = new GenericCategoryTotalType();

                                    _categoryTotal.FemaleTotal = decimal.Parse(AOUTools.GetNullString());
                                    _categoryTotal.MaleTotal = decimal.Parse(AOUTools.GetNullString());

                                    _categoryTotal.CategoryCode = _ktgSalary.KTGAMCCode;

                                    if (_person.Particulars.Sex == SexType.F)
                                    {
                                        _categoryTotal.FemaleTotal = AOUTools.FormatDecimal2(_ktgSalary.KTGAMCContributorySalary);
                                    }
                                    else
                                    {
                                        _categoryTotal.MaleTotal = AOUTools.FormatDecimal2(_ktgSalary.KTGAMCContributorySalary);
                                    }

                                    // As in the UVGZLAAC pass, the first salary is added onto the
                                    // master placeholder even when it is zero.
                                    _ktgTotal.KTGAMCMasterTotal = AOUTools.FormatDecimal2(_ktgTotal.KTGAMCMasterTotal + _ktgSalary.KTGAMCContributorySalary);

                                    _ktgCategoryTotals.Add(_categoryTotal);
                                    _ktgTotal.KTGAMCCategoryTotals = _ktgCategoryTotals;

                                    _listKTGAMCTotals.Add(_ktgTotal);
                                }
                                else
                                {
                                    List<GenericCategoryTotalType> _currentKTGCategoryTotals = _currentKTGAMCTotal.KTGAMCCategoryTotals;

                                    int _currentKTGCategoryIndex = _currentKTGCategoryTotals.FindIndex(delegate (GenericCategoryTotalType x)
                                    {
                                        return x.CategoryCode == _ktgSalary.KTGAMCCode;
                                    });

                                    // A category that is new to a known institution writes its
                                    // matching side without a zero check and always increases the
                                    // master total.
                                    if (_currentKTGCategoryIndex < 0)
                                    {
                                        GenericCategoryTotalType _categoryTotal = new GenericCategoryTotalType();

                                        _categoryTotal.FemaleTotal = decimal.Parse(AOUTools.GetNullString());
                                        _categoryTotal.MaleTotal = decimal.Parse(AOUTools.GetNullString());

                                        _categoryTotal.CategoryCode = _ktgSalary.KTGAMCCode;

                                        if (_person.Particulars.Sex == SexType.F)
                                        {
                                            _categoryTotal.FemaleTotal = AOUTools.FormatDecimal2(_ktgSalary.KTGAMCContributorySalary);
                                        }
                                        else
                                        {
                                            _categoryTotal.MaleTotal = AOUTools.FormatDecimal2(_ktgSalary.KTGAMCContributorySalary);
                                        }

                                        _currentKTGCategoryTotals.Add(_categoryTotal);
                                        _currentKTGAMCTotal.KTGAMCCategoryTotals = _currentKTGCategoryTotals;

                                        _currentKTGAMCTotal.KTGAMCMasterTotal = AOUTools.FormatDecimal2(_currentKTGAMCTotal.KTGAMCMasterTotal + _ktgSalary.KTGAMCContributorySalary);
                                    }
                                    else
                                    {
                                        // A known category adds only non-zero salaries, and the
                                        // master total grows inside the same check.
                                        if (_ktgSalary.KTGAMCContributorySalary != 0)
                                        {
                                            if (_person.Particulars.Sex == SexType.F)
                                            {
                                                _currentKTGCategoryTotals[_currentKTGCategoryIndex].FemaleTotal = AOUTools.FormatDecimal2(_currentKTGCategoryTotals[_currentKTGCategoryIndex].FemaleTotal + _ktgSalary.KTGAMCContributorySalary);
                                            }
                                            else
                                            {
                                                _currentKTGCategoryTotals[_currentKTGCategoryIndex].MaleTotal = AOUTools.FormatDecimal2(_currentKTGCategoryTotals[_currentKTGCategoryIndex].MaleTotal + _ktgSalary.KTGAMCContributorySalary);
                                            }

                                            _currentKTGAMCTotal.KTGAMCMasterTotal = AOUTools.FormatDecimal2(_currentKTGAMCTotal.KTGAMCMasterTotal + _ktgSalary.KTGAMCContributorySalary);
                                        }

                                        _currentKTGAMCTotal.KTGAMCCategoryTotals = _currentKTGCategoryTotals;
                                    }
                                }
                            }
                        }
                    }
                }

                if (pListStaff != null)
                {
                    foreach (PersonType _person in pListStaff)
                    {
                        if (_person.FAKCAFSalaries != null && _person.FAKCAFSalaries.Count > 0)
                        {
                            foreach (FAKCAFSalaryType _fakSalary in _person.FAKCAFSalaries)
                            {
                                // The FAKCAF pass groups records by institution and then by
                                // FAKCAFWorkplaceCanton. Each canton entry keeps a
                                // contributory-salary sum and a family-income-supplement sum;
                                // there is no split by sex.
                                FAKCAFTotalsType _currentFAKCAFTotal = _listFAKCAFTotals.Where(x => x.institutionIDRef == _fakSalary.institutionIDRef).FirstOrDefault();

                                if (_currentFAKCAFTotal == null)
                                {
                                    FAKCAFTotalsType _fakTotal = new FAKCAFTotalsType();

                                    _fakTotal.institutionIDRef = _fakSalary.institutionIDRef;

                                    List<TotalFAKCAFPerCantonType> _fakTotalPerCanton = new List<TotalFAKCAFPerCantonType>();
                                    TotalFAKCAFPerCantonType _totalPerCanton = new TotalFAKCAFPerCantonType();

                                    _totalPerCanton.Canton = _fakSalary.FAKCAFWorkplaceCanton;

                                    // The first record's contributory salary is stored formatted
                                    // even when it is zero, so this field never holds the
                                    // placeholder.
                                    _totalPerCanton.TotalFAKCAFContributorySalary = AOUTools.FormatDecimal2(_fakSalary.FAKCAFContributorySalary);

                                    // On a new entry the supplement has three outcomes. A null
                                    // supplement stores the placeholder. A supplement whose Item
                                    // is null leaves TotalFAKCAFFamilyIncomeSupplement at the
                                    // value the new object was created with. Otherwise Item is
                                    // cast to the detail type, and the cast throws if Item holds
                                    // another type.
                                    if (_fakSalary.FAKCAFFamilyIncomeSupplement != null)
                                    {
                                        decimal _incomeSuppl = 0;
                                        decimal _incomeSupplSingular = 0;
                                        decimal _incomeSupplRepetitive = 0;

                                        FAKCAFFamilyIncomeSupplementDetailType _details = new FAKCAFFamilyIncomeSupplementDetailType();

                                        if (_fakSalary.FAKCAFFamilyIncomeSupplement.Item != null)
                                        {
                                            _details = (FAKCAFFamilyIncomeSupplementDetailType)_fakSalary.FAKCAFFamilyIncomeSupplement.Item;

                                            if (_details != null && _details.FamilyIncomePerChildren != null)
                                            {
                                                // The supplement is FamilyIncome plus
                                                // FamilyIncomeSupplementSingular, summed over all
                                                // children, plus FamilyIncomeSupplementRepetitive
                                                // only when its Specified flag is set. For example,
                                                // two children with FamilyIncome 200 each, singular
                                                // amounts 0 and 100, and a specified repetitive 50
                                                // give 550. A total of 0 is stored as the
                                                // placeholder.
                                                _incomeSuppl = _details.FamilyIncomePerChildren.Sum(s => s.FamilyIncome);
                                                _incomeSupplSingular = _details.FamilyIncomePerChildren.Sum(s => s.FamilyIncomeSupplementSingular);
                                            }

                                            if (_details != null && _details.FamilyIncomeSupplementRepetitiveSpecified)
                                            {
                                                _incomeSupplRepetitive = _details.FamilyIncomeSupplementRepetitive;
                                            }

                                            decimal _totalFamilyIncomeSupplement = _incomeSuppl + _incomeSupplSingular + _incomeSupplRepetitive;

                                            if (_totalFamilyIncomeSupplement != 0)
                                            {
                                                _totalPerCanton.TotalFAKCAFFamilyIncomeSupplement = AOUTools.FormatDecimal2(_totalFamilyIncomeSupplement);
                                            }
                                            else
                                            {
                                                _totalPerCanton.TotalFAKCAFFamilyIncomeSupplement = decimal.Parse(AOUTools.GetNullString());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        _totalPerCanton.TotalFAKCAFFamilyIncomeSupplement = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    _fakTotalPerCanton.Add(_totalPerCanton);
                                    _fakTotal.TotalFAKCAFPerCanton = _fakTotalPerCanton;

                                    _listFAKCAFTotals.Add(_fakTotal);
                                }
                                else
                                {
                                    // For a known institution, its canton list is searched for
                                    // this record's workplace canton.
                                    List<TotalFAKCAFPerCantonType> _currentFAKPerCantonTotals = _currentFAKCAFTotal.TotalFAKCAFPerCanton;

                                    int _currentFAKPerCantonIndex = _currentFAKPerCantonTotals.FindIndex(delegate (TotalFAKCAFPerCantonType x)
                                    {
                                        return x.Canton == _fakSalary.FAKCAFWorkplaceCanton;
                                    });

                                    // A canton that is new to this institution is built like a
                                    // first entry, with one difference: a null supplement writes
                                    // nothing. The field then keeps the value the new object was
                                    // created with instead of the placeholder.
                                    if (_currentFAKPerCantonIndex < 0)
                                    {
                                        TotalFAKCAFPerCantonType _totalPerCanton = new TotalFAKCAFPerCantonType();

                                        _totalPerCanton.Canton = _fakSalary.FAKCAFWorkplaceCanton;

                                        _totalPerCanton.TotalFAKCAFContributorySalary = AOUTools.FormatDecimal2(_fakSalary.FAKCAFContributorySalary);

                                        if (_fakSalary.FAKCAFFamilyIncomeSupplement != null)
                                        {
                                            decimal _incomeSuppl = 0;
                                            decimal _incomeSupplSingular = 0;
                                            decimal _incomeSupplRepetitive = 0;
                                            decimal _totalFamilyIncomeSupplement = 0;

                                            FAKCAFFamilyIncomeSupplementDetailType _details = new FAKCAFFamilyIncomeSupplementDetailType();

                                            if (_fakSalary.FAKCAFFamilyIncomeSupplement.Item != null)
                                            {
                                                _details = (FAKCAFFamilyIncomeSupplementDetailType)_fakSalary.FAKCAFFamilyIncomeSupplement.Item;

                                                if (_details != null && _details.FamilyIncomePerChildren != null)
                                                {
                                                    _incomeSuppl = _details.FamilyIncomePerChildren.Sum(s => s.FamilyIncome);
                                                    _incomeSupplSingular = _details.FamilyIncomePerChildren.Sum(s => s.FamilyIncomeSupplementSingular);
                                                }

                                                if (_details != null && _details.FamilyIncomeSupplementRepetitiveSpecified)
                                                {
                                                    _incomeSupplRepetitive = _details.FamilyIncomeSupplementRepetitive;
                                                }

                                                _totalFamilyIncomeSupplement = _incomeSuppl + _incomeSupplSingular + _incomeSupplRepetitive;

                                                if (_totalFamilyIncomeSupplement != 0)
                                                {
                                                    _totalPerCanton.TotalFAKCAFFamilyIncomeSupplement = AOUTools.FormatDecimal2(_totalFamilyIncomeSupplement);
                                                }
                                                else
                                                {
                                                    _totalPerCanton.TotalFAKCAFFamilyIncomeSupplement = decimal.Parse(AOUTools.GetNullString());
                                                }
                                            }
                                        }

                                        _currentFAKPerCantonTotals.Add(_totalPerCanton);
                                        _currentFAKCAFTotal.TotalFAKCAFPerCanton = _currentFAKPerCantonTotals;
                                    }
                                    else
                                    {
                                        // For a known canton, the contributory salary is always
                                        // added. The supplement is computed only when both the
                                        // supplement and its Item are non-null; otherwise it
                                        // counts as zero.
                                        decimal _incomeSuppl = 0;
                                        decimal _incomeSupplSingular = 0;
                                        decimal _incomeSupplRepetitive = 0;
                                        decimal _totalFamilyIncomeSupplement = 0;

                                        _currentFAKPerCantonTotals[_currentFAKPerCantonIndex].TotalFAKCAFContributorySalary = AOUTools.FormatDecimal2(_currentFAKPerCantonTotals[_currentFAKPerCantonIndex].TotalFAKCAFContributorySalary + _fakSalary.FAKCAFContributorySalary);

                                        if (_fakSalary.FAKCAFFamilyIncomeSupplement != null && _fakSalary.FAKCAFFamilyIncomeSupplement.Item != null)
                                        {
                                            FAKCAFFamilyIncomeSupplementDetailType _details = (FAKCAFFamilyIncomeSupplementDetailType)_fakSalary.FAKCAFFamilyIncomeSupplement.Item;

                                            if (_details != null && _details.FamilyIncomePerChildren != null)
                                            {
                                                _incomeSuppl = _details.FamilyIncomePerChildren.Sum(s => s.FamilyIncome);
                                                _incomeSupplSingular = _details.FamilyIncomePerChildren.Sum(s => s.FamilyIncomeSupplementSingular);
                                            }

                                            if (_details != null && _details.FamilyIncomeSupplementRepetitiveSpecified)
                                            {
                                                _incomeSupplRepetitive = _details.FamilyIncomeSupplementRepetitive;
                                            }

                                            _totalFamilyIncomeSupplement = _incomeSuppl + _incomeSupplSingular + _incomeSupplRepetitive;
                                        }

                                        // A non-zero supplement is added onto the stored value,
                                        // which may be the placeholder. A zero supplement only
                                        // re-formats the stored value, so the sum stays unchanged.
                                        if (_totalFamilyIncomeSupplement != 0)
                                        {
                                            _currentFAKPerCantonTotals[_currentFAKPerCantonIndex].TotalFAKCAFFamilyIncomeSupplement = AOUTools.FormatDecimal2(_currentFAKPerCantonTotals[_currentFAKPerCantonIndex].TotalFAKCAFFamilyIncomeSupplement + _totalFamilyIncomeSupplement);
                                        }
                                        else
                                        {
                                            _currentFAKPerCantonTotals[_currentFAKPerCantonIndex].TotalFAKCAFFamilyIncomeSupplement = AOUTools.FormatDecimal2(_currentFAKPerCantonTotals[_currentFAKPerCantonIndex].TotalFAKCAFFamilyIncomeSupplement);
                                        }

                                        _currentFAKCAFTotal.TotalFAKCAFPerCanton = _currentFAKPerCantonTotals;
                                    }
                                }
                            }
                        }
                    }
                }

                // The TaxAtSource pass runs only when a period ID is given and both the client's
                // tax-at-source settings for the year and the billing period can be read.
                // Otherwise no TaxAtSource totals are produced. The period record serves only as
                // this gate, and its query receives the language from the user configuration.
                if (pListStaff != null && pPeriodeID != null)
                {
                    List<AMAMOLOMandantQST> _listAmaimQST = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAll(pContextMandantLohn, pKalenderJahr));
                    AMAMOLOAbrechnungsPeriode _amaimPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = (int)pPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                    if (_listAmaimQST != null && _amaimPeriode != null)
                    {
                        foreach (PersonType _person in pListStaff)
                        {
                            if (_person.TaxAtSourceSalaries != null && _person.TaxAtSourceSalaries.Count > 0)
                            {
                                foreach (TaxAtSourceSalaryType _itemQSTSalary in _person.TaxAtSourceSalaries)
                                {
                                    // Records are grouped by institutionIDRef. Each entry has one
                                    // TotalMonth, whose CurrentMonth comes from the institution's
                                    // first record, plus a CorrectionMonth list keyed by Month.
                                    TaxAtSourceTotalsType _currentTaxAtSourceTotals = _listTaxAtSourceTotals.Where(x => x.institutionIDRef == _itemQSTSalary.institutionIDRef).FirstOrDefault();

                                    if (_currentTaxAtSourceTotals == null)
                                    {
                                        TaxAtSourceTotalsType _taxAtSourceTotals = new TaxAtSourceTotalsType();
                                        _taxAtSourceTotals.institutionIDRef = _itemQSTSalary.institutionIDRef;

                                        var _monthly = new TaxAtSourceTotalsMonthType();

                                        _monthly.CurrentMonth = _itemQSTSalary.CurrentMonth;
                                        // The placeholders are set first, so a record without
                                        // Current still yields a complete TotalMonth. Commission
                                        // always stays the placeholder at this point; it is
                                        // computed only after every person has been processed.
                                        _monthly.TotalTaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                        _monthly.TotalTaxAtSource = decimal.Parse(AOUTools.GetNullString());
                                        _monthly.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                        if (_itemQSTSalary.Current != null)
                                        {
                                            _monthly.TotalTaxableEarning = AOUTools.FormatDecimal2(_itemQSTSalary.Current.TaxableEarning);
                                            _monthly.TotalTaxAtSource = AOUTools.FormatDecimal2(_itemQSTSalary.Current.TaxAtSource);
                                            _monthly.TotalCommission = decimal.Parse(AOUTools.GetNullString());
                                        }

                                        _taxAtSourceTotals.TotalMonth = _monthly;

                                        if ((_itemQSTSalary.Correction != null && _itemQSTSalary.Correction.Count() > 0) || (_itemQSTSalary.CorrectionConfirmed != null && _itemQSTSalary.CorrectionConfirmed.Count() > 0))
                                        {
                                            var _type = new TaxAtSourceTotalsCorrectionMonthType();

                                            _type.TotalTaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            _type.TotalTaxAtSource = decimal.Parse(AOUTools.GetNullString());
                                            _type.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                            // Each Correction contributes the sum of its Old and
                                            // New values to its month. For example,
                                            // Old.TaxableEarning 500 and New.TaxableEarning 300
                                            // give 800 for that month, and the tax amounts are
                                            // summed the same way.
                                            if (_itemQSTSalary.Correction != null && _itemQSTSalary.Correction.Count() > 0)
                                            {
                                                foreach (TaxAtSourceCorrectionType _itemQSTKorrektur in _itemQSTSalary.Correction.ToList())
                                                {
                                                    var _itemTotalsQSTCorrection = new TaxAtSourceTotalsCorrectionMonthType();
                                                    var _old = new TaxAtSourceBaseType();
                                                    var _new = new TaxAtSourceCorrectionNewType();

                                                    _itemTotalsQSTCorrection.Month = _itemQSTKorrektur.Month;
                                                    _old = _itemQSTKorrektur.Old;
                                                    _new = _itemQSTKorrektur.New;

                                                    _itemTotalsQSTCorrection.TotalTaxableEarning = AOUTools.FormatDecimal2(_old.TaxableEarning + _new.TaxableEarning);
                                                    _itemTotalsQSTCorrection.TotalTaxAtSource = AOUTools.FormatDecimal2(_old.TaxAtSource + _new.TaxAtSource);
                                                    _itemTotalsQSTCorrection.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                                    // Months are merged as follows. The list is created
                                                    // with the first correction. A month not yet seen is
                                                    // appended. A repeated month adds its earning and
                                                    // tax onto the existing entry, which keeps the
                                                    // commission of the entry that created the month.
                                                    if (_taxAtSourceTotals.CorrectionMonth != null)
                                                    {
                                                        var _foundIndex = _taxAtSourceTotals.CorrectionMonth.FindIndex(x => x.Month == _itemQSTKorrektur.Month);
                                                        if (_foundIndex < 0)
                                                        {
                                                            var _tempList = _taxAtSourceTotals.CorrectionMonth;
                                                            _tempList.Add(_itemTotalsQSTCorrection);
                                                            _taxAtSourceTotals.CorrectionMonth = _tempList;
                                                        }
                                                        else
                                                        {
                                                            _taxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxableEarning = AOUTools.FormatDecimal2(_taxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxableEarning + _itemTotalsQSTCorrection.TotalTaxableEarning);
                                                            _taxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxAtSource = AOUTools.FormatDecimal2(_taxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxAtSource + _itemTotalsQSTCorrection.TotalTaxAtSource);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _taxAtSourceTotals.CorrectionMonth = new List<TaxAtSourceTotalsCorrectionMonthType> { _itemTotalsQSTCorrection };
                                                    }
                                                }
                                            }

                                            // Confirmed corrections use their own TaxableEarning
                                            // and TaxAtSource directly and merge into the same
                                            // CorrectionMonth list. A month that has both a
                                            // correction and a confirmed correction therefore ends
                                            // up as a single entry holding their combined sums.
                                            if (_itemQSTSalary.CorrectionConfirmed != null && _itemQSTSalary.CorrectionConfirmed.Count() > 0)
                                            {
                                                foreach (CorrectionConfirmedType _itemQSTKorrekturBestaetigung in _itemQSTSalary.CorrectionConfirmed.ToList())
                                                {
                                                    var _itemTotalsQSTCorrection = new TaxAtSourceTotalsCorrectionMonthType();

                                                    _itemTotalsQSTCorrection.Month = _itemQSTKorrekturBestaetigung.Month;
                                                    _itemTotalsQSTCorrection.TotalTaxableEarning = AOUTools.FormatDecimal2(_itemQSTKorrekturBestaetigung.TaxableEarning);
                                                    _itemTotalsQSTCorrection.TotalTaxAtSource = AOUTools.FormatDecimal2(_itemQSTKorrekturBestaetigung.TaxAtSource);
                                                    _itemTotalsQSTCorrection.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                                    if (_taxAtSourceTotals.CorrectionMonth != null)
                                                    {
                                                        var _foundIndex = _taxAtSourceTotals.CorrectionMonth.FindIndex(x => x.Month == _itemQSTKorrekturBestaetigung.Month);
                                                        if (_foundIndex < 0)
                                                        {
                                                            var _tempList = _taxAtSourceTotals.CorrectionMonth;
                                                            _tempList.Add(_itemTotalsQSTCorrection);
                                                            _taxAtSourceTotals.CorrectionMonth = _tempList;
                                                        }
                                                        else
                                                        {
                                                            _taxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxableEarning = AOUTools.FormatDecimal2(_taxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxableEarning + _itemTotalsQSTCorrection.TotalTaxableEarning);
                                                            _taxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxAtSource = AOUTools.FormatDecimal2(_taxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxAtSource + _itemTotalsQSTCorrection.TotalTaxAtSource);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _taxAtSourceTotals.CorrectionMonth = new List<TaxAtSourceTotalsCorrectionMonthType> { _itemTotalsQSTCorrection };
                                                    }
                                                }
                                            }
                                        }

                                        // The entry is added only after its corrections are
                                        // merged, so later records for the same institution find
                                        // it already complete.
                                        _listTaxAtSourceTotals.Add(_taxAtSourceTotals);
                                    }
                                    else
                                    {
                                        // For a known institution, the Current amounts are added
                                        // onto TotalMonth, which may still hold placeholders if
                                        // the first record had no Current. CurrentMonth is not
                                        // updated, so the entry keeps the month of its first
                                        // record.
                                        if (_itemQSTSalary.Current != null)
                                        {
                                            _currentTaxAtSourceTotals.TotalMonth.TotalTaxableEarning = AOUTools.FormatDecimal2(_currentTaxAtSourceTotals.TotalMonth.TotalTaxableEarning + _itemQSTSalary.Current.TaxableEarning);
                                            _currentTaxAtSourceTotals.TotalMonth.TotalTaxAtSource = AOUTools.FormatDecimal2(_currentTaxAtSourceTotals.TotalMonth.TotalTaxAtSource + _itemQSTSalary.Current.TaxAtSource);
                                            // Commission is reset to the placeholder on each
                                            // record that has a Current value; the commission step
                                            // after this loop overwrites it when a rate applies.
                                            _currentTaxAtSourceTotals.TotalMonth.TotalCommission = decimal.Parse(AOUTools.GetNullString());
                                        }

                                        if ((_itemQSTSalary.Correction != null && _itemQSTSalary.Correction.Count() > 0) || (_itemQSTSalary.CorrectionConfirmed != null && _itemQSTSalary.CorrectionConfirmed.Count() > 0))
                                        {
                                            var _type = new TaxAtSourceTotalsCorrectionMonthType();

                                            _type.TotalTaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            _type.TotalTaxAtSource = decimal.Parse(AOUTools.GetNullString());
                                            _type.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                            // Corrections for a known institution follow the same
                                            // Old-plus-New rule and the same month merge as for a
                                            // new entry, but they merge into the entry already in
                                            // the list.
                                            if (_itemQSTSalary.Correction != null && _itemQSTSalary.Correction.Count() > 0)
                                            {
                                                foreach (TaxAtSourceCorrectionType _itemQSTKorrektur in _itemQSTSalary.Correction.ToList())
                                                {
                                                    var _itemTotalsQSTCorrection = new TaxAtSourceTotalsCorrectionMonthType();
                                                    var _old = new TaxAtSourceBaseType();
                                                    var _new = new TaxAtSourceCorrectionNewType();

                                                    _itemTotalsQSTCorrection.Month = _itemQSTKorrektur.Month;
                                                    _old = _itemQSTKorrektur.Old;
                                                    _new = _itemQSTKorrektur.New;

                                                    _itemTotalsQSTCorrection.TotalTaxableEarning = AOUTools.FormatDecimal2(_old.TaxableEarning + _new.TaxableEarning);
                                                    _itemTotalsQSTCorrection.TotalTaxAtSource = AOUTools.FormatDecimal2(_old.TaxAtSource + _new.TaxAtSource);
                                                    _itemTotalsQSTCorrection.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                                    if (_currentTaxAtSourceTotals.CorrectionMonth != null)
                                                    {
                                                        var _foundIndex = _currentTaxAtSourceTotals.CorrectionMonth.FindIndex(x => x.Month == _itemQSTKorrektur.Month);
                                                        if (_foundIndex < 0)
                                                        {
                                                            var _tempList = _currentTaxAtSourceTotals.CorrectionMonth;
                                                            _tempList.Add(_itemTotalsQSTCorrection);
                                                            _currentTaxAtSourceTotals.CorrectionMonth = _tempList;
                                                        }
                                                        else
                                                        {
                                                            _currentTaxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxableEarning = AOUTools.FormatDecimal2(_currentTaxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxableEarning + _itemTotalsQSTCorrection.TotalTaxableEarning);
                                                            _currentTaxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxAtSource = AOUTools.FormatDecimal2(_currentTaxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxAtSource + _itemTotalsQSTCorrection.TotalTaxAtSource);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _currentTaxAtSourceTotals.CorrectionMonth = new List<TaxAtSourceTotalsCorrectionMonthType> { _itemTotalsQSTCorrection };
                                                    }
                                                }
                                            }

                                            if (_itemQSTSalary.CorrectionConfirmed != null && _itemQSTSalary.CorrectionConfirmed.Count() > 0)
                                            {
                                                foreach (CorrectionConfirmedType _itemQSTKorrekturBestaetigung in _itemQSTSalary.CorrectionConfirmed.ToList())
                                                {
                                                    var _itemTotalsQSTCorrection = new TaxAtSourceTotalsCorrectionMonthType();

                                                    _itemTotalsQSTCorrection.Month = _itemQSTKorrekturBestaetigung.Month;
                                                    _itemTotalsQSTCorrection.TotalTaxableEarning = AOUTools.FormatDecimal2(_itemQSTKorrekturBestaetigung.TaxableEarning);
                                                    _itemTotalsQSTCorrection.TotalTaxAtSource = AOUTools.FormatDecimal2(_itemQSTKorrekturBestaetigung.TaxAtSource);
                                                    _itemTotalsQSTCorrection.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                                    if (_currentTaxAtSourceTotals.CorrectionMonth != null)
                                                    {
                                                        var _foundIndex = _currentTaxAtSourceTotals.CorrectionMonth.FindIndex(x => x.Month == _itemQSTKorrekturBestaetigung.Month);
                                                        if (_foundIndex < 0)
                                                        {
                                                            // Here the new month goes into a copy made by
                                                            // ToList, and that copy then replaces
                                                            // CorrectionMonth. The other append paths add to the
                                                            // existing list in place.
                                                            var _tempList = _currentTaxAtSourceTotals.CorrectionMonth.ToList();
                                                            _tempList.Add(_itemTotalsQSTCorrection);
                                                            _currentTaxAtSourceTotals.CorrectionMonth = _tempList;
                                                        }
                                                        else
                                                        {
                                                            _currentTaxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxableEarning = AOUTools.FormatDecimal2(_currentTaxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxableEarning + _itemTotalsQSTCorrection.TotalTaxableEarning);
                                                            _currentTaxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxAtSource = AOUTools.FormatDecimal2(_currentTaxAtSourceTotals.CorrectionMonth[_foundIndex].TotalTaxAtSource + _itemTotalsQSTCorrection.TotalTaxAtSource);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _currentTaxAtSourceTotals.CorrectionMonth = new List<TaxAtSourceTotalsCorrectionMonthType> { _itemTotalsQSTCorrection };
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The commission step runs once, after all persons are processed, over
                        // every tax-at-source institution. It reuses the settings list loaded at
                        // the start of this pass.
                        if (_listTaxAtSourceTotals != null && _listTaxAtSourceTotals.Count > 0)
                        {
                            double _commission = 0;

                            foreach (var totals in _listTaxAtSourceTotals)
                            {
                                // An institutionIDRef shorter than two characters throws in
                                // Substring and ends the method through the catch. For example, an
                                // ID ending in XY looks up settings and tariffs with canton code
                                // XY.
                                var _kantonCD = totals.institutionIDRef.Substring(totals.institutionIDRef.Length - 2, 2);   // Kantonskürzel aus letzten 2 Stelle des Strings

                                if (!String.IsNullOrEmpty(_kantonCD))
                                {
                                    // The first settings row with that canton code decides the
                                    // tariff code: PPA by default, or PEL when its
                                    // AMAMQBezugsprovisionTyp is 1. A canton with no settings row
                                    // gets no commission, and its placeholders remain.
                                    AMAMOLOMandantQST _QST = _listAmaimQST.Where(w => w.AMAMQQSTKantonCD == _kantonCD).FirstOrDefault();

                                    if (_QST != null)
                                    {
                                        var _qstCode = "PPA";

                                        if (_QST.AMAMQBezugsprovisionTyp == 1)
                                        {
                                            _qstCode = "PEL";
                                        }

                                        // The tariff is looked up for the reporting year, the
                                        // canton, the chosen code and a taxable income of 1. Only
                                        // its SteuerProzent is used, as a percentage.
                                        var _rsTarif = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN() { Kalenderjahr = pKalenderJahr, KantonCD = _kantonCD, QSTCode = _qstCode, SteuerbaresEinkommen = 1 });

                                        if (_rsTarif != null)
                                        {
                                            // _commission is reassigned for every institution that
                                            // has a tariff and is read only inside this block, so
                                            // a rate from an earlier institution is never applied
                                            // to a later one.
                                            _commission = _rsTarif.SteuerProzent;

                                            if (_commission > 0)
                                            {
                                                // Commission is TotalTaxAtSource / 100 times the
                                                // rate, rounded by AOUTools.Rundung and then
                                                // formatted. For example, tax at source of 1234.50
                                                // at a rate of 2 gives 24.69 before rounding. A zero
                                                // tax total or a rate that is not positive leaves
                                                // the commission at the placeholder.
                                                if (totals.TotalMonth.TotalTaxAtSource != 0)
                                                {
                                                    totals.TotalMonth.TotalCommission = AOUTools.FormatDecimal2(AOUTools.Rundung(totals.TotalMonth.TotalTaxAtSource / 100 * Convert.ToDecimal(_commission)));
                                                }

                                                // Each correction month with non-zero tax gets its
                                                // own commission from its own TotalTaxAtSource at
                                                // the same rate. Months with zero tax keep the
                                                // placeholder.
                                                if (totals.CorrectionMonth != null && totals.CorrectionMonth.Count() > 0)
                                                {
                                                    for (int _foo = 0; _foo < totals.CorrectionMonth.Count(); _foo++)
                                                    {
                                                        if (totals.CorrectionMonth[_foo].TotalTaxAtSource != 0)
                                                        {
                                                            totals.CorrectionMonth[_foo].TotalCommission = AOUTools.FormatDecimal2(AOUTools.Rundung(totals.CorrectionMonth[_foo].TotalTaxAtSource / 100 * Convert.ToDecimal(_commission)));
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

                // SalaryTotals is created only when at least one area produced an entry. Each
                // area's list is attached only when it is non-empty, so empty areas stay unset on
                // the result.
                if (_listAHVAVSTotals.Count > 0 || _listUVGLAATotals.Count > 0 || _listUVGZLAACTotals.Count > 0 || _listKTGAMCTotals.Count > 0 || _listFAKCAFTotals.Count > 0 || _listTaxAtSourceTotals.Count > 0)
                {
                    _result.SalaryTotals = new SalaryTotalsType();

                    if (_listAHVAVSTotals.Count > 0)
                    {
                        // The lists are copied into new List instances, but the entries are the
                        // same objects that were accumulated. They stay in the order in which each
                        // institution first appeared while walking the staff list.
                        _result.SalaryTotals.AHVAVSTotals = new List<AHVAVSTotalsType>(_listAHVAVSTotals);
                    }

                    if (_listUVGLAATotals.Count > 0)
                    {
                        _result.SalaryTotals.UVGLAATotals = new List<UVGLAATotalsType>(_listUVGLAATotals);
                    }

                    if (_listUVGZLAACTotals.Count > 0)
                    {
                        _result.SalaryTotals.UVGZLAACTotals = new List<UVGZLAACTotalsType>(_listUVGZLAACTotals);
                    }

                    if (_listKTGAMCTotals.Count > 0)
                    {
                        // Only the KTGAMC totals are reordered, by institutionIDRef. The category
                        // lists inside each entry are not reordered by this call.
                        _result.SalaryTotals.KTGAMCTotals = new List<KTGAMCTotalsType>(_listKTGAMCTotals.OrderBy(o => o.institutionIDRef).ThenBy(o => o.KTGAMCCategoryTotals.OrderBy(o1 => o1.CategoryCode)));
                    }

                    if (_listFAKCAFTotals.Count > 0)
                    {
                        _result.SalaryTotals.FAKCAFTotals = new List<FAKCAFTotalsType>(_listFAKCAFTotals);
                    }

                    if (_listTaxAtSourceTotals.Count > 0)
                    {
                        _result.SalaryTotals.TaxAtSourceTotals = new List<TaxAtSourceTotalsType>(_listTaxAtSourceTotals);
                    }
                }
            }
            catch (Exception e)
            {
                // The base exception is logged at error level and not rethrown. A failure
                // therefore returns the same shape of result as a staff list without salaries: an
                // object with no SalaryTotals.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false, "");
            }

            return _result;
        }
    }
}
