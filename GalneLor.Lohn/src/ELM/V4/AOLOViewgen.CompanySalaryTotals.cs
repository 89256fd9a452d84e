/*
 * Builds company-wide salary totals by merging each person's AHV, UVG, UVGZ, KTG, FAK/CAF and
 * tax-at-source salary entries into one total per institutionIDRef. Inside an institution, amounts
 * are merged again by a finer key: branch letter, category code, workplace canton or correction
 * month. Each section makes its own pass over the staff list and works only on its own accumulator
 * list, so the sections can be read on their own. The database is read for UVG head counts, and
 * for tax at source it supplies the client rows, the accounting period and a commission rate per
 * canton. Any exception is logged and the result object is still returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalneLor.Global;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Utilities;

namespace GalneLor.Lohn.ELM.V4
{
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// pListStaff holds the per-person salary records to aggregate. pKalenderJahr sets the
        /// head-count reference date, selects the client and tariff rows, and starts the yearly tax
        /// period. When pPeriodeID is null the tax-at-source section is skipped. The returned
        /// object is never null. Its SalaryTotals is filled only after every section has finished
        /// without an exception.
        /// </summary>
        public static AALTestGetCompanySalaryTotals GetCompanySalaryTotals(
            AOMandantLohnContextCore pContextMandantLohn,
            int pKalenderJahr,
            int? pPeriodeID,
            List<PersonType> pListStaff)
        {
            // Created before the try block so the catch path can still return it. When pListStaff
            // is null, when every section stays empty, or when any step throws before the final
            // assembly, the object is returned with SalaryTotals never assigned.
            AALTestGetCompanySalaryTotals _companySalaryTotals = new AALTestGetCompanySalaryTotals();
            // Each accumulator gets at most one entry per institutionIDRef, because every section
            // searches by that key before it adds. Entries keep the order in which their
            // institution first appears across persons and their salary arrays. Only the KTG list
            // is reordered later.
            List<AHVAVSTotalsType> _ahvTotalsList = new List<AHVAVSTotalsType>();
            List<UVGLAATotalsType> _uvgTotalsList = new List<UVGLAATotalsType>();
            List<UVGZLAACTotalsType> _uvgzTotalsList = new List<UVGZLAACTotalsType>();
            List<KTGAMCTotalsType> _ktgTotalsList = new List<KTGAMCTotalsType>();
            List<FAKCAFTotalsType> _fakTotalsList = new List<FAKCAFTotalsType>();
            List<TaxAtSourceTotalsType> _QSTTotalsList = new List<TaxAtSourceTotalsType>();

            try
            {
                // With a null staff list no section runs. All six lists stay empty, so the final
                // assembly step is skipped as well.
                if (pListStaff != null)
                {
                    // Shared by the AHV, UVG, UVGZ, KTG and FAK/CAF passes. Each pass reassigns it
                    // from FindIndex before reading it, so no value carries from one section into
                    // the next. The tax-at-source pass uses its own index variable.
                    int _tmpIndex = 0;

                    #region AHV
                    // AHV pass. Only one level of merging happens here: all of a person's
                    // AHVAVSSalaries entries are folded into one totals entry per institution, and
                    // the five amounts are summed field by field.
                    foreach (PersonType _itemStaff in pListStaff)
                    {
                        // A person with a null or empty salary array contributes nothing to this
                        // section. The same guard opens every later section for its own array.
                        if (_itemStaff.AHVAVSSalaries != null && _itemStaff.AHVAVSSalaries.Length > 0)
                        {
                            foreach (AHVAVSSalaryType _ahvSalary in _itemStaff.AHVAVSSalaries.ToList())
                            {
                                // A linear search over the totals built so far, so the cost grows
                                // with the number of institutions times the number of salary
                                // entries. FindIndex returns -1 when no entry has the key, and
                                // that case creates a new entry.
                                _tmpIndex = _ahvTotalsList.FindIndex(x => x.institutionIDRef == _ahvSalary.institutionIDRef);

                                if (_tmpIndex < 0)
                                {
                                    // First salary for this institution. Each of the five amounts
                                    // is copied through FormatDecimal2 when it is non-zero. A zero
                                    // amount is replaced by the value parsed from
                                    // AOUTools.GetNullString(). A parse failure throws and ends in
                                    // the catch, which discards the whole result.
                                    AHVAVSTotalsType _itemAHVSalaryTotal = new AHVAVSTotalsType();

                                    if (_ahvSalary.AHVAVSIncome != 0)
                                    {
                                        _itemAHVSalaryTotal.TotalAHVAVSIncomes = AOUTools.FormatDecimal2(_ahvSalary.AHVAVSIncome);
                                    }
                                    else
                                    {
                                        _itemAHVSalaryTotal.TotalAHVAVSIncomes = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    if (_ahvSalary.AHVAVSOpen != 0)
                                    {
                                        _itemAHVSalaryTotal.TotalAHVAVSOpen = AOUTools.FormatDecimal2(_ahvSalary.AHVAVSOpen);
                                    }
                                    else
                                    {
                                        _itemAHVSalaryTotal.TotalAHVAVSOpen = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    if (_ahvSalary.ALVACIncome != 0)
                                    {
                                        _itemAHVSalaryTotal.TotalALVACIncomes = AOUTools.FormatDecimal2(_ahvSalary.ALVACIncome);
                                    }
                                    else
                                    {
                                        _itemAHVSalaryTotal.TotalALVACIncomes = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    if (_ahvSalary.ALVACOpen != 0)
                                    {
                                        _itemAHVSalaryTotal.TotalALVACOpen = AOUTools.FormatDecimal2(_ahvSalary.ALVACOpen);
                                    }
                                    else
                                    {
                                        _itemAHVSalaryTotal.TotalALVACOpen = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    if (_ahvSalary.ALVZACSIncome != 0)
                                    {
                                        _itemAHVSalaryTotal.TotalALVZACSIncomes = AOUTools.FormatDecimal2(_ahvSalary.ALVZACSIncome);
                                    }
                                    else
                                    {
                                        _itemAHVSalaryTotal.TotalALVZACSIncomes = decimal.Parse(AOUTools.GetNullString());
                                    }

                                    // The key is set last, but it must be set before the entry is
                                    // added. Every later salary for the same institution is found
                                    // through this key.
                                    _itemAHVSalaryTotal.institutionIDRef = _ahvSalary.institutionIDRef;

                                    _ahvTotalsList.Add(_itemAHVSalaryTotal);
                                }
                                else
                                {
                                    // A later salary for a known institution adds all five amounts
                                    // with no zero check. Example: incomes of 5000 and 3000 on the
                                    // same institution give TotalAHVAVSIncomes = 8000, passed
                                    // through FormatDecimal2 after each addition.
                                    _ahvTotalsList[_tmpIndex].TotalAHVAVSIncomes = AOUTools.FormatDecimal2(_ahvTotalsList[_tmpIndex].TotalAHVAVSIncomes + _ahvSalary.AHVAVSIncome);
                                    _ahvTotalsList[_tmpIndex].TotalAHVAVSOpen = AOUTools.FormatDecimal2(_ahvTotalsList[_tmpIndex].TotalAHVAVSOpen + _ahvSalary.AHVAVSOpen);
                                    _ahvTotalsList[_tmpIndex].TotalALVACIncomes = AOUTools.FormatDecimal2(_ahvTotalsList[_tmpIndex].TotalALVACIncomes + _ahvSalary.ALVACIncome);
                                    _ahvTotalsList[_tmpIndex].TotalALVACOpen = AOUTools.FormatDecimal2(_ahvTotalsList[_tmpIndex].TotalALVACOpen + _ahvSalary.ALVACOpen);
                                    _ahvTotalsList[_tmpIndex].TotalALVZACSIncomes = AOUTools.FormatDecimal2(_ahvTotalsList[_tmpIndex].TotalALVZACSIncomes + _ahvSalary.ALVZACSIncome);
                                }
                            }
                        }
                    }
                    #endregion

                    #region UVG
                    // UVG pass. Salaries are merged first by institution and then by branch, which
                    // is the first character of UVGLAACode. Inside a branch, the second character
                    // chooses which female or male total receives the amount.
                    foreach (PersonType _itemStaff in pListStaff)
                    {
                        if (_itemStaff.UVGLAASalaries != null && _itemStaff.UVGLAASalaries.Length > 0)
                        {
                            foreach (UVGLAASalaryType _uvgSalary in _itemStaff.UVGLAASalaries.ToList())
                            {
                                _tmpIndex = _uvgTotalsList.FindIndex(x => x.institutionIDRef == _uvgSalary.institutionIDRef);

                                if (_tmpIndex < 0)
                                {
                                    // New institution entry. The master total is seeded from the
                                    // parsed GetNullString value, and both person counts start as
                                    // the string "0". The counts may be replaced below by the
                                    // result of a database query.
                                    UVGLAATotalsType _uvgTotals = new UVGLAATotalsType();
                                    _uvgTotals.UVGLAAMasterTotal = decimal.Parse(AOUTools.GetNullString());
                                    _uvgTotals.NumberOfMalePersons = "0";
                                    _uvgTotals.NumberOfFemalePersons = "0";
                                    _uvgTotals.institutionIDRef = _uvgSalary.institutionIDRef;

                                    List<UVGLAABranchTotalType> _listBranchTotals = new List<UVGLAABranchTotalType>();
                                    // The first branch total for a new institution. All four split
                                    // amounts start from the parsed GetNullString value, so a
                                    // branch whose code never matches a split still carries
                                    // defined amounts.
                                    UVGLAABranchTotalType _tmpBranchTotals = new UVGLAABranchTotalType();

                                    // The branch identifier is the first character of UVGLAACode.
                                    // A code shorter than two characters makes the later
                                    // Substring(1, 1) throw, and this ends the whole method in the
                                    // catch.
                                    _tmpBranchTotals.BranchIdentifier = _uvgSalary.UVGLAACode.Substring(0, 1);
                                    _tmpBranchTotals.FemaleTotals = new UVGLAAGenericTotalType();
                                    _tmpBranchTotals.FemaleTotals.NBUBUANPAPTotal = decimal.Parse(AOUTools.GetNullString());
                                    _tmpBranchTotals.FemaleTotals.BUAPTotal = decimal.Parse(AOUTools.GetNullString());
                                    _tmpBranchTotals.MaleTotals = new UVGLAAGenericTotalType();
                                    _tmpBranchTotals.MaleTotals.NBUBUANPAPTotal = decimal.Parse(AOUTools.GetNullString());
                                    _tmpBranchTotals.MaleTotals.BUAPTotal = decimal.Parse(AOUTools.GetNullString());

                                    if (_uvgSalary.UVGLAAContributorySalary != 0)
                                    {
                                        // SexType.F feeds the female totals. Every other
                                        // value, including unset ones, is counted as male. The
                                        // same split is used in every section below.
                                        if (_itemStaff.Particulars.Sex == SexType.F)
                                        {
                                            // Second character "1" or "2" goes to NBUBUANPAPTotal
                                            // and "3" goes to BUAPTotal. Any other character
                                            // leaves both amounts at their seed. Example: code
                                            // "A3" with 4000 for a female person sets branch "A"
                                            // FemaleTotals.BUAPTotal to 4000.
                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                            {
                                                _tmpBranchTotals.FemaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }

                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                            {
                                                _tmpBranchTotals.FemaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }
                                        }
                                        else
                                        {
                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                            {
                                                _tmpBranchTotals.MaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }

                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                            {
                                                _tmpBranchTotals.MaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }
                                        }
                                    }

                                    _listBranchTotals.Add(_tmpBranchTotals);

                                    // The branch list is turned into the array the totals type
                                    // holds. Later salaries for this institution rebuild this
                                    // array through a list whenever they add a branch.
                                    _uvgTotals.UVGLAABranchTotals = _listBranchTotals.ToArray();

                                    // Here the master total takes the salary only when it is
                                    // non-zero. It takes it whatever the second code character is,
                                    // so the master total can include amounts that no branch split
                                    // shows.
                                    if (_uvgSalary.UVGLAAContributorySalary != 0)
                                    {
                                        _uvgTotals.UVGLAAMasterTotal = AOUTools.FormatDecimal2(_uvgTotals.UVGLAAMasterTotal + _uvgSalary.UVGLAAContributorySalary);
                                    }

                                    // The reference date for the head count is built from
                                    // pKalenderJahr with a fixed day and month. A year outside
                                    // DateTime's range throws ArgumentOutOfRangeException and ends
                                    // in the catch.
                                    DateTime _abrechnungJahr = new DateTime(pKalenderJahr, 09, 30);

                                    // This query runs once for each new UVG institution, not once
                                    // per salary. Its arguments contain no institution, so every
                                    // UVG institution entry gets counts from the same employee
                                    // selection.
                                    List<AMAMOLOMitarbeiter>? _listMitarbeiters = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllMitAuswahlStatus(pContextMandantLohn, 2, _abrechnungJahr, null, null));

                                    int _numberOfMale = 0;
                                    int _numberOfFemale = 0;

                                    if (_listMitarbeiters != null)
                                    {
                                        // Rows with AMAMIGeschlecht equal to 1 are counted as male
                                        // and rows equal to 2 as female, but only when
                                        // AMAMIUVGVersicherungsumfang is non-zero. Rows with any
                                        // other value fall into neither count.
                                        _numberOfMale = _listMitarbeiters.Where(w => w.AMAMIGeschlecht == 1 && w.AMAMIUVGVersicherungsumfang != 0).Count();
                                        _numberOfFemale = _listMitarbeiters.Where(w => w.AMAMIGeschlecht == 2 && w.AMAMIUVGVersicherungsumfang != 0).Count();
                                    }

                                    // When both counts are zero the "0" strings seeded above stay
                                    // in place. Otherwise both counts are written as decimal
                                    // strings, and this includes a zero on one side.
                                    if (_numberOfMale > 0 || _numberOfFemale > 0)
                                    {
                                        _uvgTotals.NumberOfMalePersons = _numberOfMale.ToString();
                                        _uvgTotals.NumberOfFemalePersons = _numberOfFemale.ToString();
                                    }

                                    _uvgTotalsList.Add(_uvgTotals);
                                }
                                else
                                {
                                    // A known institution. Its branch array is copied into a list
                                    // so that a new branch can be appended, and the list is
                                    // written back as an array afterwards.
                                    List<UVGLAABranchTotalType> _listBranchTotals = _uvgTotalsList[_tmpIndex].UVGLAABranchTotals.ToList();

                                    // The branch is matched by the first character of UVGLAACode.
                                    // Two codes that share a first character therefore feed the
                                    // same branch, even when their second characters differ.
                                    int _tmpBranchTotalIndex = _listBranchTotals.FindIndex(x => x.BranchIdentifier == _uvgSalary.UVGLAACode.Substring(0, 1));

                                    if (_tmpBranchTotalIndex < 0)
                                    {
                                        // A new branch for a known institution. Unlike the
                                        // first-entry path, the salary is put into the female or
                                        // male split without a zero check. The master total is
                                        // also increased unconditionally.
                                        UVGLAABranchTotalType _tmpBranchTotals = new UVGLAABranchTotalType();

                                        _tmpBranchTotals.BranchIdentifier = _uvgSalary.UVGLAACode.Substring(0, 1);
                                        _tmpBranchTotals.FemaleTotals = new UVGLAAGenericTotalType();
                                        _tmpBranchTotals.FemaleTotals.NBUBUANPAPTotal = decimal.Parse(AOUTools.GetNullString());
                                        _tmpBranchTotals.FemaleTotals.BUAPTotal = decimal.Parse(AOUTools.GetNullString());
                                        _tmpBranchTotals.MaleTotals = new UVGLAAGenericTotalType();
                                        _tmpBranchTotals.MaleTotals.NBUBUANPAPTotal = decimal.Parse(AOUTools.GetNullString());
                                        _tmpBranchTotals.MaleTotals.BUAPTotal = decimal.Parse(AOUTools.GetNullString());

                                        if (_itemStaff.Particulars.Sex == SexType.F)
                                        {
                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                            {
                                                _tmpBranchTotals.FemaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }

                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                            {
                                                _tmpBranchTotals.FemaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }
                                        }
                                        else
                                        {
                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                            {
                                                _tmpBranchTotals.MaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }

                                            if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                            {
                                                _tmpBranchTotals.MaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_uvgSalary.UVGLAAContributorySalary);
                                            }
                                        }

                                        _listBranchTotals.Add(_tmpBranchTotals);

                                        // The rebuilt array must replace the stored one, because
                                        // the new branch exists only in the local list until this
                                        // assignment.
                                        _uvgTotalsList[_tmpIndex].UVGLAABranchTotals = _listBranchTotals.ToArray();

                                        _uvgTotalsList[_tmpIndex].UVGLAAMasterTotal = AOUTools.FormatDecimal2(_uvgTotalsList[_tmpIndex].UVGLAAMasterTotal + _uvgSalary.UVGLAAContributorySalary);
                                    }
                                    else
                                    {
                                        // An existing branch. The split amount grows only for a
                                        // non-zero salary. The master total below still has the
                                        // salary added either way, so adding zero changes only the
                                        // formatting pass.
                                        if (_uvgSalary.UVGLAAContributorySalary != 0)
                                        {
                                            if (_itemStaff.Particulars.Sex == SexType.F)
                                            {
                                                if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                                {
                                                    // A running sum for the female side of the branch.
                                                    // Example: 1500 already stored plus a new 500 with
                                                    // second character "2" gives NBUBUANPAPTotal = 2000.
                                                    _listBranchTotals[_tmpBranchTotalIndex].FemaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_listBranchTotals[_tmpBranchTotalIndex].FemaleTotals.NBUBUANPAPTotal + _uvgSalary.UVGLAAContributorySalary);
                                                }

                                                if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                                {
                                                    _listBranchTotals[_tmpBranchTotalIndex].FemaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_listBranchTotals[_tmpBranchTotalIndex].FemaleTotals.BUAPTotal + _uvgSalary.UVGLAAContributorySalary);
                                                }
                                            }
                                            else
                                            {
                                                if (_uvgSalary.UVGLAACode.Substring(1, 1) == "1" || _uvgSalary.UVGLAACode.Substring(1, 1) == "2")
                                                {
                                                    _listBranchTotals[_tmpBranchTotalIndex].MaleTotals.NBUBUANPAPTotal = AOUTools.FormatDecimal2(_listBranchTotals[_tmpBranchTotalIndex].MaleTotals.NBUBUANPAPTotal + _uvgSalary.UVGLAAContributorySalary);
                                                }

                                                if (_uvgSalary.UVGLAACode.Substring(1, 1) == "3")
                                                {
                                                    _listBranchTotals[_tmpBranchTotalIndex].MaleTotals.BUAPTotal = AOUTools.FormatDecimal2(_listBranchTotals[_tmpBranchTotalIndex].MaleTotals.BUAPTotal + _uvgSalary.UVGLAAContributorySalary);
                                                }
                                            }
                                        }

                                        _uvgTotalsList[_tmpIndex].UVGLAAMasterTotal = AOUTools.FormatDecimal2(_uvgTotalsList[_tmpIndex].UVGLAAMasterTotal + _uvgSalary.UVGLAAContributorySalary);
                                        // Writes the list back into the institution entry so that
                                        // the branch array and the master total stay in step after
                                        // every salary.
                                        _uvgTotalsList[_tmpIndex].UVGLAABranchTotals = _listBranchTotals.ToArray();
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region UVGZ
                    // UVGZ pass. Salaries are merged by institution, then by category, which is
                    // the full UVGZLAACCode, with one female and one male amount per category. The
                    // master total sums every salary of the institution.
                    foreach (PersonType _itemStaff in pListStaff)
                    {
                        if (_itemStaff.UVGZLAACSalaries != null && _itemStaff.UVGZLAACSalaries.Length > 0)
                        {
                            foreach (UVGZLAACSalaryType _uvgzSalary in _itemStaff.UVGZLAACSalaries.ToList())
                            {
                                _tmpIndex = _uvgzTotalsList.FindIndex(x => x.institutionIDRef == _uvgzSalary.institutionIDRef);

                                if (_tmpIndex < 0)
                                {
                                    UVGZLAACTotalsType _uvgzTotals = new UVGZLAACTotalsType();

                                    // The master total and both category amounts start from the
                                    // parsed GetNullString value. Only the sex-matching side is
                                    // then overwritten with the salary.
                                    _uvgzTotals.UVGZLAACMasterTotal = decimal.Parse(AOUTools.GetNullString());
                                    _uvgzTotals.institutionIDRef = _uvgzSalary.institutionIDRef;

                                    List<GenericCategoryTotalType> _listCategoriesTotals = new List<GenericCategoryTotalType>();
                                    GenericCategoryTotalType _tmpCategoryTotal = new GenericCategoryTotalType();

                                    _tmpCategoryTotal.FemaleTotal = decimal.Parse(AOUTools.GetNullString());
                                    _tmpCategoryTotal.MaleTotal = decimal.Parse(AOUTools.GetNullString());

                                    _tmpCategoryTotal.CategoryCode = _uvgzSalary.UVGZLAACCode;

                                    if (_itemStaff.Particulars.Sex == SexType.F)
                                    {
                                        // A person whose sex is F puts the whole salary into
                                        // FemaleTotal. In this first-entry path a zero salary is
                                        // still written through FormatDecimal2 and replaces the
                                        // seed.
                                        _tmpCategoryTotal.FemaleTotal = AOUTools.FormatDecimal2(_uvgzSalary.UVGZLAACContributorySalary);
                                    }
                                    else
                                    {
                                        _tmpCategoryTotal.MaleTotal = AOUTools.FormatDecimal2(_uvgzSalary.UVGZLAACContributorySalary);
                                    }

                                    // On the first entry the master total has the salary added
                                    // even when it is zero. Example: seed plus 3200 gives a master
                                    // total built from 3200.
                                    _uvgzTotals.UVGZLAACMasterTotal = AOUTools.FormatDecimal2(_uvgzTotals.UVGZLAACMasterTotal + _uvgzSalary.UVGZLAACContributorySalary);

                                    _listCategoriesTotals.Add(_tmpCategoryTotal);

                                    _uvgzTotals.UVGZLAACCategoryTotals = _listCategoriesTotals.ToArray();

                                    _uvgzTotalsList.Add(_uvgzTotals);
                                }
                                else
                                {
                                    // A known institution. Its category array is copied into a
                                    // list so a new category can be appended, and it is written
                                    // back below.
                                    List<GenericCategoryTotalType> _listCategoriesTotals = _uvgzTotalsList[_tmpIndex].UVGZLAACCategoryTotals.ToList();

                                    // Category codes are compared as whole strings. Codes that
                                    // differ only in case or padding therefore become separate
                                    // category totals.
                                    int _tmpCategoryTotalIndex = _listCategoriesTotals.FindIndex(x => x.CategoryCode == _uvgzSalary.UVGZLAACCode);

                                    if (_tmpCategoryTotalIndex < 0)
                                    {
                                        // A new category for a known institution. Both sides are
                                        // seeded, the sex-matching side takes the salary, and the
                                        // master total is increased with no zero check.
                                        GenericCategoryTotalType _tmpCategoryTotals = new GenericCategoryTotalType();

                                        _tmpCategoryTotals.FemaleTotal = decimal.Parse(AOUTools.GetNullString());
                                        _tmpCategoryTotals.MaleTotal = decimal.Parse(AOUTools.GetNullString());
                                        _tmpCategoryTotals.CategoryCode = _uvgzSalary.UVGZLAACCode;

                                        if (_itemStaff.Particulars.Sex == SexType.F)
                                        {
                                            _tmpCategoryTotals.FemaleTotal = AOUTools.FormatDecimal2(_uvgzSalary.UVGZLAACContributorySalary);
                                        }
                                        else
                                        {
                                            _tmpCategoryTotals.MaleTotal = AOUTools.FormatDecimal2(_uvgzSalary.UVGZLAACContributorySalary);
                                        }

                                        _listCategoriesTotals.Add(_tmpCategoryTotals);

                                        _uvgzTotalsList[_tmpIndex].UVGZLAACCategoryTotals = _listCategoriesTotals.ToArray();

                                        _uvgzTotalsList[_tmpIndex].UVGZLAACMasterTotal = AOUTools.FormatDecimal2(_uvgzTotalsList[_tmpIndex].UVGZLAACMasterTotal + _uvgzSalary.UVGZLAACContributorySalary);
                                    }
                                    else
                                    {
                                        // An existing category changes only when the salary is
                                        // non-zero. In that case the category side and the master
                                        // total grow together. Example: 2000 stored plus 800
                                        // female gives FemaleTotal 2800, and the master total also
                                        // rises by 800.
                                        if (_uvgzSalary.UVGZLAACContributorySalary != 0)
                                        {
                                            if (_itemStaff.Particulars.Sex == SexType.F)
                                            {
                                                _listCategoriesTotals[_tmpCategoryTotalIndex].FemaleTotal = AOUTools.FormatDecimal2(_listCategoriesTotals[_tmpCategoryTotalIndex].FemaleTotal + _uvgzSalary.UVGZLAACContributorySalary);
                                            }
                                            else
                                            {
                                                _listCategoriesTotals[_tmpCategoryTotalIndex].MaleTotal = AOUTools.FormatDecimal2(_listCategoriesTotals[_tmpCategoryTotalIndex].MaleTotal + _uvgzSalary.UVGZLAACContributorySalary);
                                            }

                                            _uvgzTotalsList[_tmpIndex].UVGZLAACMasterTotal = AOUTools.FormatDecimal2(_uvgzTotalsList[_tmpIndex].UVGZLAACMasterTotal + _uvgzSalary.UVGZLAACContributorySalary);
                                        }

                                        // The category array is reassigned even when nothing was
                                        // added. This keeps the stored array matched to the list
                                        // in every path.
                                        _uvgzTotalsList[_tmpIndex].UVGZLAACCategoryTotals = _listCategoriesTotals.ToArray();
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region KTG
                    // KTG pass. It mirrors the UVGZ pass: totals per institution, then per
                    // KTGAMCCode category, each with one female and one male amount, plus a master
                    // total per institution.
                    foreach (PersonType _itemStaff in pListStaff)
                    {
                        if (_itemStaff.KTGAMCSalaries != null && _itemStaff.KTGAMCSalaries.Length > 0)
                        {
                            foreach (KTGAMCSalaryType _ktgSalary in _itemStaff.KTGAMCSalaries.ToList())
                            {
                                _tmpIndex = _ktgTotalsList.FindIndex(x => x.institutionIDRef == _ktgSalary.institutionIDRef);

                                if (_tmpIndex < 0)
                                {
                                    KTGAMCTotalsType _ktgTotal = new KTGAMCTotalsType();

                                    // The master total and both category sides start from the
                                    // parsed GetNullString value before the first salary is
                                    // applied.
                                    _ktgTotal.KTGAMCMasterTotal = decimal.Parse(AOUTools.GetNullString());
                                    _ktgTotal.institutionIDRef = _ktgSalary.institutionIDRef;

                                    List<GenericCategoryTotalType> _listCategoriesTotals = new List<GenericCategoryTotalType>();
                                    GenericCategoryTotalType _tmpCategoryTotal = new GenericCategoryTotalType();

                                    _tmpCategoryTotal.FemaleTotal = decimal.Parse(AOUTools.GetNullString());
                                    _tmpCategoryTotal.MaleTotal = decimal.Parse(AOUTools.GetNullString());

                                    _tmpCategoryTotal.CategoryCode = _ktgSalary.KTGAMCCode;

                                    if (_itemStaff.Particulars.Sex == SexType.F)
                                    {
                                        // The first KTG salary for an institution is written to
                                        // the sex-matching side without a zero check, so a zero
                                        // salary still replaces the seed through FormatDecimal2.
                                        _tmpCategoryTotal.FemaleTotal = AOUTools.FormatDecimal2(_ktgSalary.KTGAMCContributorySalary);
                                    }
                                    else
                                    {
                                        _tmpCategoryTotal.MaleTotal = AOUTools.FormatDecimal2(_ktgSalary.KTGAMCContributorySalary);
                                    }

                                    // The master total takes the first salary unconditionally, the
                                    // same way the UVGZ first entry does.
                                    _ktgTotal.KTGAMCMasterTotal = AOUTools.FormatDecimal2(_ktgTotal.KTGAMCMasterTotal + _ktgSalary.KTGAMCContributorySalary);

                                    _listCategoriesTotals.Add(_tmpCategoryTotal);

                                    _ktgTotal.KTGAMCCategoryTotals = _listCategoriesTotals.ToArray();

                                    _ktgTotalsList.Add(_ktgTotal);
                                }
                                else
                                {
                                    // A known institution. The category array becomes a list so a
                                    // missing KTGAMCCode can be appended and stored back.
                                    List<GenericCategoryTotalType> _listCategoriesTotals = _ktgTotalsList[_tmpIndex].KTGAMCCategoryTotals.ToList();

                                    int _tmpCategoryTotalIndex = _listCategoriesTotals.FindIndex(x => x.CategoryCode == _ktgSalary.KTGAMCCode);

                                    if (_tmpCategoryTotalIndex < 0)
                                    {
                                        // A new category inside a known institution. It takes the
                                        // salary on one side, and the master total grows without a
                                        // zero check.
                                        GenericCategoryTotalType _tmpCategoryTotals = new GenericCategoryTotalType();

                                        _tmpCategoryTotals.FemaleTotal = decimal.Parse(AOUTools.GetNullString());
                                        _tmpCategoryTotals.MaleTotal = decimal.Parse(AOUTools.GetNullString());
                                        _tmpCategoryTotals.CategoryCode = _ktgSalary.KTGAMCCode;

                                        if (_itemStaff.Particulars.Sex == SexType.F)
                                        {
                                            _tmpCategoryTotals.FemaleTotal = AOUTools.FormatDecimal2(_ktgSalary.KTGAMCContributorySalary);
                                        }
                                        else
                                        {
                                            _tmpCategoryTotals.MaleTotal = AOUTools.FormatDecimal2(_ktgSalary.KTGAMCContributorySalary);
                                        }

                                        _listCategoriesTotals.Add(_tmpCategoryTotals);

                                        _ktgTotalsList[_tmpIndex].KTGAMCCategoryTotals = _listCategoriesTotals.ToArray();

                                        _ktgTotalsList[_tmpIndex].KTGAMCMasterTotal = AOUTools.FormatDecimal2(_ktgTotalsList[_tmpIndex].KTGAMCMasterTotal + _ktgSalary.KTGAMCContributorySalary);
                                    }
                                    else
                                    {
                                        // An existing category is updated only for a non-zero
                                        // salary. The category side and the master total are then
                                        // both increased by the same amount, keeping them in step.
                                        if (_ktgSalary.KTGAMCContributorySalary != 0)
                                        {
                                            if (_itemStaff.Particulars.Sex == SexType.F)
                                            {
                                                _listCategoriesTotals[_tmpCategoryTotalIndex].FemaleTotal = AOUTools.FormatDecimal2(_listCategoriesTotals[_tmpCategoryTotalIndex].FemaleTotal + _ktgSalary.KTGAMCContributorySalary);
                                            }
                                            else
                                            {
                                                _listCategoriesTotals[_tmpCategoryTotalIndex].MaleTotal = AOUTools.FormatDecimal2(_listCategoriesTotals[_tmpCategoryTotalIndex].MaleTotal + _ktgSalary.KTGAMCContributorySalary);
                                            }

                                            _ktgTotalsList[_tmpIndex].KTGAMCMasterTotal = AOUTools.FormatDecimal2(_ktgTotalsList[_tmpIndex].KTGAMCMasterTotal + _ktgSalary.KTGAMCContributorySalary);
                                        }

                                        _ktgTotalsList[_tmpIndex].KTGAMCCategoryTotals = _listCategoriesTotals.ToArray();
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region FAK/CAF
                    // FAK/CAF pass. Salaries are merged by institution and then by
                    // FAKCAFWorkplaceCanton. Each canton entry sums the contributory salary and,
                    // when one is present, the family income supplement.
                    foreach (PersonType _itemStaff in pListStaff)
                    {
                        if (_itemStaff.FAKCAFSalaries != null && _itemStaff.FAKCAFSalaries.Length > 0)
                        {
                            foreach (FAKCAFSalaryType _fakSalary in _itemStaff.FAKCAFSalaries.ToList())
                            {
                                _tmpIndex = _fakTotalsList.FindIndex(x => x.institutionIDRef == _fakSalary.institutionIDRef);

                                if (_tmpIndex < 0)
                                {
                                    FAKCAFTotalsType _fakTotals = new FAKCAFTotalsType();

                                    _fakTotals.institutionIDRef = _fakSalary.institutionIDRef;

                                    List<TotalFAKCAFPerCantonType> _listTotalFAKCAFPerCanton = new List<TotalFAKCAFPerCantonType>();
                                    TotalFAKCAFPerCantonType _tmpTotalFAKCAFPerCanton = new TotalFAKCAFPerCantonType();

                                    _tmpTotalFAKCAFPerCanton.Canton = _fakSalary.FAKCAFWorkplaceCanton;
                                    // The contributory salary of the first entry for a canton is
                                    // copied through FormatDecimal2, even when it is zero.
                                    _tmpTotalFAKCAFPerCanton.TotalFAKCAFContributorySalary = AOUTools.FormatDecimal2(_fakSalary.FAKCAFContributorySalary);

                                    if (_fakSalary.FAKCAFFamilyIncomeSupplement != null)
                                    {
                                        decimal _tmpTotalFamilyIncomeSupplement = 0;

                                        decimal _tmpTotalFamilyIncomeSupplementSingular = 0;
                                        decimal _tmpTotalFamilyIncomeSupplementRepetitive = 0;

                                        FAKCAFFamilyIncomeSupplementDetailType _tmpFamilyIncomeSupplementDetail = new FAKCAFFamilyIncomeSupplementDetailType();

                                        if (_fakSalary.FAKCAFFamilyIncomeSupplement.Item != null)
                                        {
                                            // A direct cast. An Item of any type other than
                                            // FAKCAFFamilyIncomeSupplementDetailType throws
                                            // InvalidCastException, and that ends the method in
                                            // the catch.
                                            _tmpFamilyIncomeSupplementDetail = (FAKCAFFamilyIncomeSupplementDetailType)_fakSalary.FAKCAFFamilyIncomeSupplement.Item;

                                            if (_tmpFamilyIncomeSupplementDetail != null && _tmpFamilyIncomeSupplementDetail.FamilyIncomePerChildren != null)
                                            {
                                                // The supplement is the sum over all children of
                                                // FamilyIncome and FamilyIncomeSupplementSingular,
                                                // plus FamilyIncomeSupplementRepetitive when it is
                                                // flagged as specified. Example: children with 200+0
                                                // and 250+100 and a repetitive 50 give 600.
                                                _tmpTotalFamilyIncomeSupplement = _tmpFamilyIncomeSupplementDetail.FamilyIncomePerChildren.Sum(s => s.FamilyIncome);
                                                _tmpTotalFamilyIncomeSupplementSingular = _tmpFamilyIncomeSupplementDetail.FamilyIncomePerChildren.Sum(s => s.FamilyIncomeSupplementSingular);
                                            }

                                            // The repetitive amount counts only when its Specified
                                            // flag is true. Otherwise it stays 0 and adds nothing.
                                            if (_tmpFamilyIncomeSupplementDetail != null && _tmpFamilyIncomeSupplementDetail.FamilyIncomeSupplementRepetitiveSpecified == true)
                                            {
                                                _tmpTotalFamilyIncomeSupplementRepetitive = _tmpFamilyIncomeSupplementDetail.FamilyIncomeSupplementRepetitive;
                                            }

                                            decimal _tmpFamilyIncomeSupplementSum = _tmpTotalFamilyIncomeSupplement + _tmpTotalFamilyIncomeSupplementSingular + _tmpTotalFamilyIncomeSupplementRepetitive;

                                            // A zero sum leaves both the amount and its Specified
                                            // flag unset. The canton entry then carries a
                                            // contributory salary only.
                                            if (_tmpFamilyIncomeSupplementSum != 0)
                                            {
                                                _tmpTotalFAKCAFPerCanton.TotalFAKCAFFamilyIncomeSupplement = AOUTools.FormatDecimal2(_tmpFamilyIncomeSupplementSum);
                                                _tmpTotalFAKCAFPerCanton.TotalFAKCAFFamilyIncomeSupplementSpecified = true;
                                            }
                                        }
                                    }

                                    _listTotalFAKCAFPerCanton.Add(_tmpTotalFAKCAFPerCanton);

                                    _fakTotals.TotalFAKCAFPerCanton = _listTotalFAKCAFPerCanton.ToArray();

                                    _fakTotalsList.Add(_fakTotals);
                                }
                                else
                                {
                                    // A known institution. Its per-canton array becomes a list so
                                    // a new canton can be appended and stored back.
                                    List<TotalFAKCAFPerCantonType> _listTotalFAKCAFPerCanton = _fakTotalsList[_tmpIndex].TotalFAKCAFPerCanton.ToList();

                                    // Cantons are matched by equality of FAKCAFWorkplaceCanton.
                                    // Each distinct workplace canton of an institution gets its
                                    // own entry.
                                    int _tmpTotalFAKCAFPerCantonIndex = _listTotalFAKCAFPerCanton.FindIndex(x => x.Canton == _fakSalary.FAKCAFWorkplaceCanton);

                                    if (_tmpTotalFAKCAFPerCantonIndex < 0)
                                    {
                                        // A new canton inside a known institution. It is built
                                        // exactly like the first-entry case, and the supplement is
                                        // set, not added.
                                        TotalFAKCAFPerCantonType _tmpTotalFAKCAFPerCanton = new TotalFAKCAFPerCantonType();

                                        _tmpTotalFAKCAFPerCanton.Canton = _fakSalary.FAKCAFWorkplaceCanton;
                                        _tmpTotalFAKCAFPerCanton.TotalFAKCAFContributorySalary = AOUTools.FormatDecimal2(_fakSalary.FAKCAFContributorySalary);

                                        if (_fakSalary.FAKCAFFamilyIncomeSupplement != null)
                                        {
                                            decimal _tmpTotalFamilyIncomeSupplement = 0;
                                            decimal _tmpTotalFamilyIncomeSupplementSingular = 0;
                                            decimal _tmpTotalFamilyIncomeSupplementRepetitive = 0;

                                            FAKCAFFamilyIncomeSupplementDetailType _tmpFamilyIncomeSupplementDetail = new FAKCAFFamilyIncomeSupplementDetailType();

                                            if (_fakSalary.FAKCAFFamilyIncomeSupplement.Item != null)
                                            {
                                                _tmpFamilyIncomeSupplementDetail = (FAKCAFFamilyIncomeSupplementDetailType)_fakSalary.FAKCAFFamilyIncomeSupplement.Item;

                                                if (_tmpFamilyIncomeSupplementDetail != null && _tmpFamilyIncomeSupplementDetail.FamilyIncomePerChildren != null)
                                                {
                                                    _tmpTotalFamilyIncomeSupplement = _tmpFamilyIncomeSupplementDetail.FamilyIncomePerChildren.Sum(s => s.FamilyIncome);
                                                    _tmpTotalFamilyIncomeSupplementSingular = _tmpFamilyIncomeSupplementDetail.FamilyIncomePerChildren.Sum(s => s.FamilyIncomeSupplementSingular);
                                                }

                                                if (_tmpFamilyIncomeSupplementDetail != null && _tmpFamilyIncomeSupplementDetail.FamilyIncomeSupplementRepetitiveSpecified == true)
                                                {
                                                    _tmpTotalFamilyIncomeSupplementRepetitive = _tmpFamilyIncomeSupplementDetail.FamilyIncomeSupplementRepetitive;
                                                }

                                                decimal _tmpFamilyIncomeSupplementSum = _tmpTotalFamilyIncomeSupplement + _tmpTotalFamilyIncomeSupplementSingular + _tmpTotalFamilyIncomeSupplementRepetitive;

                                                if (_tmpFamilyIncomeSupplementSum != 0)
                                                {
                                                    _tmpTotalFAKCAFPerCanton.TotalFAKCAFFamilyIncomeSupplement = AOUTools.FormatDecimal2(_tmpFamilyIncomeSupplementSum);
                                                    _tmpTotalFAKCAFPerCanton.TotalFAKCAFFamilyIncomeSupplementSpecified = true;
                                                }
                                            }
                                        }

                                        _listTotalFAKCAFPerCanton.Add(_tmpTotalFAKCAFPerCanton);

                                        _fakTotalsList[_tmpIndex].TotalFAKCAFPerCanton = _listTotalFAKCAFPerCanton.ToArray();
                                    }
                                    else
                                    {
                                        // An existing canton. All three parts start at 0 for this
                                        // salary, so a salary with no supplement, or with a null
                                        // Item, leaves the sum at 0 and the stored supplement
                                        // untouched.
                                        decimal _tmpTotalFamilyIncomeSupplement = 0;
                                        decimal _tmpTotalFamilyIncomeSupplementSingular = 0;
                                        decimal _tmpTotalFamilyIncomeSupplementRepetitive = 0;
                                        decimal _tmpTotalFamilyIncomeSupplementSum = 0;

                                        // The contributory salary is always added, with no zero
                                        // check. Example: 6000 stored plus 4500 gives 10500.
                                        _listTotalFAKCAFPerCanton[_tmpTotalFAKCAFPerCantonIndex].TotalFAKCAFContributorySalary = AOUTools.FormatDecimal2(_listTotalFAKCAFPerCanton[_tmpTotalFAKCAFPerCantonIndex].TotalFAKCAFContributorySalary + _fakSalary.FAKCAFContributorySalary);

                                        if (_fakSalary.FAKCAFFamilyIncomeSupplement != null)
                                        {
                                            if (_fakSalary.FAKCAFFamilyIncomeSupplement.Item != null)
                                            {
                                                FAKCAFFamilyIncomeSupplementDetailType _tmpFamilyIncomeSupplementDetail = (FAKCAFFamilyIncomeSupplementDetailType)_fakSalary.FAKCAFFamilyIncomeSupplement.Item;

                                                if (_tmpFamilyIncomeSupplementDetail != null && _tmpFamilyIncomeSupplementDetail.FamilyIncomePerChildren != null)
                                                {
                                                    _tmpTotalFamilyIncomeSupplement = _tmpFamilyIncomeSupplementDetail.FamilyIncomePerChildren.Sum(s => s.FamilyIncome);
                                                    _tmpTotalFamilyIncomeSupplementSingular = _tmpFamilyIncomeSupplementDetail.FamilyIncomePerChildren.Sum(s => s.FamilyIncomeSupplementSingular);
                                                }

                                                if (_tmpFamilyIncomeSupplementDetail != null && _tmpFamilyIncomeSupplementDetail.FamilyIncomeSupplementRepetitiveSpecified == true)
                                                {
                                                    _tmpTotalFamilyIncomeSupplementRepetitive = _tmpFamilyIncomeSupplementDetail.FamilyIncomeSupplementRepetitive;
                                                }

                                                _tmpTotalFamilyIncomeSupplementSum = _tmpTotalFamilyIncomeSupplement + _tmpTotalFamilyIncomeSupplementSingular + _tmpTotalFamilyIncomeSupplementRepetitive;
                                            }
                                        }
                                        // A non-zero sum is added to the stored supplement and
                                        // marks it as specified. This also covers a canton whose
                                        // earlier salaries had no supplement.
                                        if (_tmpTotalFamilyIncomeSupplementSum != 0)
                                        {
                                            _listTotalFAKCAFPerCanton[_tmpTotalFAKCAFPerCantonIndex].TotalFAKCAFFamilyIncomeSupplement = AOUTools.FormatDecimal2(_listTotalFAKCAFPerCanton[_tmpTotalFAKCAFPerCantonIndex].TotalFAKCAFFamilyIncomeSupplement + _tmpTotalFamilyIncomeSupplementSum);
                                            _listTotalFAKCAFPerCanton[_tmpTotalFAKCAFPerCantonIndex].TotalFAKCAFFamilyIncomeSupplementSpecified = true;
                                        }

                                        _fakTotalsList[_tmpIndex].TotalFAKCAFPerCanton = _listTotalFAKCAFPerCanton.ToArray();
                                    }
                                }

                            }
                        }
                    }
                    #endregion

                    #region QST

                    // Tax-at-source pass. It runs only when a period ID is given, because the
                    // period end date is needed for the yearly totals.
                    if (pListStaff != null && pPeriodeID.HasValue)
                    {
                        // Client tax rows for the year. They are used only in the commission step
                        // below, to find each canton's commission type.
                        List<AMAMOLOMandantQST>? _listMandantQSTs = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAll(pContextMandantLohn, pKalenderJahr));

                        // The period is looked up by year and ID in the configured user language.
                        // Since HasValue was checked, the ?? 0 fallback is never taken here.
                        AMAMOLOAbrechnungsPeriode? _periode = AMADBLOAbrechnungsPeriode.SelectOne
                            (pContextMandantLohn,
                            new AMAMOLOAbrechnungsPeriode()
                            {
                                AMAKJJahr = pKalenderJahr,
                                AMAAPPeriodeID = pPeriodeID ?? 0
                            },
                            AALGlobal.GLBenutzerKonfigurationen.Sprache);

                        // When the period or the client rows are missing, the whole section is
                        // skipped. _QSTTotalsList then stays empty and no tax-at-source totals are
                        // produced.
                        if (_listMandantQSTs != null && _periode != null)
                        {
                            foreach (PersonType _itemStaff in pListStaff)
                            {
                                if (_itemStaff.TaxAtSourceSalaries != null && _itemStaff.TaxAtSourceSalaries.Length > 0)
                                {
                                    foreach (TaxAtSourceSalaryType _itemQSTSalary in _itemStaff.TaxAtSourceSalaries.ToList())
                                    {
                                        // Find institution ID in totals List
                                        int _tmpTotalsIndex = _QSTTotalsList.FindIndex(x => x.institutionIDRef == _itemQSTSalary.institutionIDRef);

                                        // First salary for an institution. A totals entry is
                                        // created with a monthly total, optional correction months
                                        // and a yearly total. Later salaries for this institution
                                        // add into all three.
                                        if (_tmpTotalsIndex < 0)
                                        {
                                            TaxAtSourceTotalsType _tmpTotalIndex = new TaxAtSourceTotalsType();

                                            _tmpTotalIndex.institutionIDRef = _itemQSTSalary.institutionIDRef;

                                            TaxAtSourceTotalsMonthType _tmpTotalCurrentMonth = new TaxAtSourceTotalsMonthType();

                                            // CurrentMonth is taken from the first salary seen for
                                            // the institution. Later salaries add their amounts to
                                            // this monthly total but never change its month.
                                            _tmpTotalCurrentMonth.CurrentMonth = _itemQSTSalary.CurrentMonth;
                                            _tmpTotalCurrentMonth.TotalTaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            _tmpTotalCurrentMonth.TotalTaxAtSource = decimal.Parse(AOUTools.GetNullString());
                                            _tmpTotalCurrentMonth.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                            // Without Current, the monthly amounts keep their seed
                                            // from GetNullString. The commission is always reset
                                            // here and is computed later in the commission step.
                                            if (_itemQSTSalary.Current != null)
                                            {
                                                _tmpTotalCurrentMonth.TotalTaxableEarning = AOUTools.FormatDecimal2(_itemQSTSalary.Current.TaxableEarning);
                                                _tmpTotalCurrentMonth.TotalTaxAtSource = AOUTools.FormatDecimal2(_itemQSTSalary.Current.TaxAtSource);
                                                _tmpTotalCurrentMonth.TotalCommission = decimal.Parse(AOUTools.GetNullString());
                                            }

                                            _tmpTotalIndex.TotalMonth = _tmpTotalCurrentMonth;

                                            // Corrections and confirmed corrections are merged
                                            // into one CorrectionMonth array keyed by Month. A
                                            // plain and a confirmed correction for the same month
                                            // therefore end up in the same entry.
                                            if ((_itemQSTSalary.Correction != null && _itemQSTSalary.Correction.Count() > 0) || (_itemQSTSalary.CorrectionConfirmed != null && _itemQSTSalary.CorrectionConfirmed.Count() > 0))
                                            {
                                                if (_itemQSTSalary.Correction != null && _itemQSTSalary.Correction.Count() > 0)
                                                {
                                                    foreach (TaxAtSourceCorrectionType _itemQSTKorrektur in _itemQSTSalary.Correction.ToList())
                                                    {
                                                        TaxAtSourceTotalsCorrectionMonthType _itemQSTKorrekturTotal = new TaxAtSourceTotalsCorrectionMonthType();

                                                        TaxAtSourceCorrectionOldType _itemQSTKorrekturOld = new TaxAtSourceCorrectionOldType();
                                                        TaxAtSourceCorrectionNewType _itemQSTKorrekturNew = new TaxAtSourceCorrectionNewType();

                                                        _itemQSTKorrekturTotal.Month = _itemQSTKorrektur.Month;
                                                        // The old values come from Item through an as cast,
                                                        // and the new values come from New. Each month total
                                                        // is their sum. Example: old earning 1000 and new
                                                        // earning 1200 give TotalTaxableEarning 2200.
                                                        _itemQSTKorrekturOld = _itemQSTKorrektur.Item as TaxAtSourceCorrectionOldType;
                                                        _itemQSTKorrekturNew = _itemQSTKorrektur.New;

                                                        _itemQSTKorrekturTotal.TotalTaxableEarning = AOUTools.FormatDecimal2(_itemQSTKorrekturOld.TaxableEarning + _itemQSTKorrekturNew.TaxableEarning);
                                                        _itemQSTKorrekturTotal.TotalTaxAtSource = AOUTools.FormatDecimal2(_itemQSTKorrekturOld.TaxAtSource + _itemQSTKorrekturNew.TaxAtSource);
                                                        _itemQSTKorrekturTotal.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                                        // Merge by month. A null array becomes a one-element
                                                        // array. A missing month is appended by rebuilding
                                                        // the array through a list, since arrays have a
                                                        // fixed size. A known month has its earning and tax
                                                        // added.
                                                        if (_tmpTotalIndex.CorrectionMonth != null)
                                                        {
                                                            int _tmpTotalCorrectionIndex = Array.FindIndex(_tmpTotalIndex.CorrectionMonth, x => x.Month == _itemQSTKorrektur.Month);

                                                            if (_tmpTotalCorrectionIndex < 0)
                                                            {
                                                                List<TaxAtSourceTotalsCorrectionMonthType> _tmpCorrectionMonth = _tmpTotalIndex.CorrectionMonth.ToList();

                                                                _tmpCorrectionMonth.Add(_itemQSTKorrekturTotal);

                                                                _tmpTotalIndex.CorrectionMonth = _tmpCorrectionMonth.ToArray();
                                                            }
                                                            else
                                                            {
                                                                // Only the earning and the tax are summed for a
                                                                // repeated month. The commission of the stored entry
                                                                // is left as it is until the commission step
                                                                // overwrites it.
                                                                _tmpTotalIndex.CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxableEarning = AOUTools.FormatDecimal2(_tmpTotalIndex.CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxableEarning + _itemQSTKorrekturTotal.TotalTaxableEarning);
                                                                _tmpTotalIndex.CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxAtSource = AOUTools.FormatDecimal2(_tmpTotalIndex.CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxAtSource + _itemQSTKorrekturTotal.TotalTaxAtSource);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            _tmpTotalIndex.CorrectionMonth = new TaxAtSourceTotalsCorrectionMonthType[1];

                                                            _tmpTotalIndex.CorrectionMonth[0] = _itemQSTKorrekturTotal;
                                                        }
                                                    }
                                                }

                                                if (_itemQSTSalary.CorrectionConfirmed != null && _itemQSTSalary.CorrectionConfirmed.Count() > 0)
                                                {
                                                    // Confirmed corrections supply their own
                                                    // TaxableEarning and TaxAtSource directly. They are
                                                    // merged with the same month logic, so they add to
                                                    // any correction already stored for that month.
                                                    foreach (CorrectionConfirmedType _itemQSTKorrekturBestaetigung in _itemQSTSalary.CorrectionConfirmed.ToList())
                                                    {
                                                        TaxAtSourceTotalsCorrectionMonthType _itemQSTKorrekturTotal = new TaxAtSourceTotalsCorrectionMonthType();

                                                        _itemQSTKorrekturTotal.Month = _itemQSTKorrekturBestaetigung.Month;
                                                        _itemQSTKorrekturTotal.TotalTaxableEarning = AOUTools.FormatDecimal2(_itemQSTKorrekturBestaetigung.TaxableEarning);
                                                        _itemQSTKorrekturTotal.TotalTaxAtSource = AOUTools.FormatDecimal2(_itemQSTKorrekturBestaetigung.TaxAtSource);
                                                        _itemQSTKorrekturTotal.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                                        if (_tmpTotalIndex.CorrectionMonth != null)
                                                        {
                                                            int _tmpTotalCorrectionIndex = Array.FindIndex(_tmpTotalIndex.CorrectionMonth, x => x.Month == _itemQSTKorrekturBestaetigung.Month);

                                                            if (_tmpTotalCorrectionIndex < 0)
                                                            {
                                                                List<TaxAtSourceTotalsCorrectionMonthType> _tmpCorrectionMonth = _tmpTotalIndex.CorrectionMonth.ToList();

                                                                _tmpCorrectionMonth.Add(_itemQSTKorrekturTotal);

                                                                _tmpTotalIndex.CorrectionMonth = _tmpCorrectionMonth.ToArray();
                                                            }
                                                            else
                                                            {
                                                                _tmpTotalIndex.CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxableEarning = AOUTools.FormatDecimal2(_tmpTotalIndex.CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxableEarning + _itemQSTKorrekturTotal.TotalTaxableEarning);
                                                                _tmpTotalIndex.CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxAtSource = AOUTools.FormatDecimal2(_tmpTotalIndex.CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxAtSource + _itemQSTKorrekturTotal.TotalTaxAtSource);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            _tmpTotalIndex.CorrectionMonth = new TaxAtSourceTotalsCorrectionMonthType[1];

                                                            _tmpTotalIndex.CorrectionMonth[0] = _itemQSTKorrekturTotal;
                                                        }
                                                    }
                                                }
                                            }

                                            // The yearly period runs from 1 January of
                                            // pKalenderJahr to the period's AMAAPDatumBis. A null
                                            // end date becomes default(DateTime).
                                            TaxAtSourceTotalsPeriodType _tmpTotalPeriod = new TaxAtSourceTotalsPeriodType();

                                            _tmpTotalPeriod.Period = new TimePeriodType();
                                            _tmpTotalPeriod.Period.from = new DateTime(pKalenderJahr, 1, 1);
                                            _tmpTotalPeriod.Period.until = _periode.AMAAPDatumBis.GetValueOrDefault();
                                            _tmpTotalPeriod.TotalTaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            _tmpTotalPeriod.TotalTaxAtSource = decimal.Parse(AOUTools.GetNullString());
                                            _tmpTotalPeriod.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                            if (_itemQSTSalary.Recapitulation != null && _itemQSTSalary.Recapitulation.Count() > 0)
                                            {
                                                // The cumulative values of every recapitulation
                                                // entry are added together. Example: two entries
                                                // with TaxAtSourceCumulative 300 and 450 give
                                                // TotalYear.TotalTaxAtSource 750.
                                                foreach (TaxAtSourceRecapitulationType _itemQSTKorrektur in _itemQSTSalary.Recapitulation.ToList())
                                                {
                                                    _tmpTotalPeriod.TotalTaxableEarning = AOUTools.FormatDecimal2(_tmpTotalPeriod.TotalTaxableEarning + _itemQSTKorrektur.TaxableEarningCumulative);
                                                    _tmpTotalPeriod.TotalTaxAtSource = AOUTools.FormatDecimal2(_tmpTotalPeriod.TotalTaxAtSource + _itemQSTKorrektur.TaxAtSourceCumulative);
                                                    _tmpTotalPeriod.TotalCommission = decimal.Parse(AOUTools.GetNullString());
                                                }
                                            }

                                            // The yearly total is attached before the entry is
                                            // added. The existing-institution branch below reads
                                            // TotalYear without a null check, and this ordering
                                            // keeps that read valid.
                                            _tmpTotalIndex.TotalYear = _tmpTotalPeriod;

                                            _QSTTotalsList.Add(_tmpTotalIndex);
                                        }
                                        else
                                        {
                                            // A known institution. Its Current amounts are added
                                            // to the stored monthly total, and the commission is
                                            // reset so the later commission step starts from the
                                            // summed amounts.
                                            if (_itemQSTSalary.Current != null)
                                            {
                                                _QSTTotalsList[_tmpTotalsIndex].TotalMonth.TotalTaxableEarning = AOUTools.FormatDecimal2(_QSTTotalsList[_tmpTotalsIndex].TotalMonth.TotalTaxableEarning + _itemQSTSalary.Current.TaxableEarning);
                                                _QSTTotalsList[_tmpTotalsIndex].TotalMonth.TotalTaxAtSource = AOUTools.FormatDecimal2(_QSTTotalsList[_tmpTotalsIndex].TotalMonth.TotalTaxAtSource + _itemQSTSalary.Current.TaxAtSource);
                                                _QSTTotalsList[_tmpTotalsIndex].TotalMonth.TotalCommission = decimal.Parse(AOUTools.GetNullString());
                                            }

                                            // The same merge-by-month logic as above, but it
                                            // writes into the stored institution entry. Months
                                            // already present from earlier persons have their
                                            // amounts added.
                                            if ((_itemQSTSalary.Correction != null && _itemQSTSalary.Correction.Count() > 0) || (_itemQSTSalary.CorrectionConfirmed != null && _itemQSTSalary.CorrectionConfirmed.Count() > 0))
                                            {
                                                if (_itemQSTSalary.Correction != null && _itemQSTSalary.Correction.Count() > 0)
                                                {
                                                    foreach (TaxAtSourceCorrectionType _itemQSTKorrektur in _itemQSTSalary.Correction.ToList())
                                                    {
                                                        TaxAtSourceTotalsCorrectionMonthType _itemQSTKorrekturTotal = new TaxAtSourceTotalsCorrectionMonthType();

                                                        TaxAtSourceCorrectionOldType _itemQSTKorrekturOld = new TaxAtSourceCorrectionOldType();
                                                        TaxAtSourceCorrectionNewType _itemQSTKorrekturNew = new TaxAtSourceCorrectionNewType();

                                                        _itemQSTKorrekturTotal.Month = _itemQSTKorrektur.Month;
                                                        _itemQSTKorrekturOld = _itemQSTKorrektur.Item as TaxAtSourceCorrectionOldType;
                                                        _itemQSTKorrekturNew = _itemQSTKorrektur.New;

                                                        _itemQSTKorrekturTotal.TotalTaxableEarning = AOUTools.FormatDecimal2(_itemQSTKorrekturOld.TaxableEarning + _itemQSTKorrekturNew.TaxableEarning);
                                                        _itemQSTKorrekturTotal.TotalTaxAtSource = AOUTools.FormatDecimal2(_itemQSTKorrekturOld.TaxAtSource + _itemQSTKorrekturNew.TaxAtSource);
                                                        _itemQSTKorrekturTotal.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                                        if (_QSTTotalsList[_tmpTotalsIndex].CorrectionMonth != null)
                                                        {
                                                            int _tmpTotalCorrectionIndex = Array.FindIndex(_QSTTotalsList[_tmpTotalsIndex].CorrectionMonth, x => x.Month == _itemQSTKorrektur.Month);

                                                            if (_tmpTotalCorrectionIndex < 0)
                                                            {
                                                                List<TaxAtSourceTotalsCorrectionMonthType> _tmpCorrectionMonth = _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth.ToList();

                                                                _tmpCorrectionMonth.Add(_itemQSTKorrekturTotal);

                                                                _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth = _tmpCorrectionMonth.ToArray();
                                                            }
                                                            else
                                                            {
                                                                _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxableEarning = AOUTools.FormatDecimal2(_QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxableEarning + _itemQSTKorrekturTotal.TotalTaxableEarning);
                                                                _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxAtSource = AOUTools.FormatDecimal2(_QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxAtSource + _itemQSTKorrekturTotal.TotalTaxAtSource);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth = new TaxAtSourceTotalsCorrectionMonthType[1];

                                                            _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[0] = _itemQSTKorrekturTotal;
                                                        }
                                                    }
                                                }

                                                if (_itemQSTSalary.CorrectionConfirmed != null && _itemQSTSalary.CorrectionConfirmed.Count() > 0)
                                                {
                                                    foreach (CorrectionConfirmedType _itemQSTKorrekturBestaetigung in _itemQSTSalary.CorrectionConfirmed.ToList())
                                                    {
                                                        TaxAtSourceTotalsCorrectionMonthType _itemQSTKorrekturTotal = new TaxAtSourceTotalsCorrectionMonthType();

                                                        _itemQSTKorrekturTotal.Month = _itemQSTKorrekturBestaetigung.Month;
                                                        _itemQSTKorrekturTotal.TotalTaxableEarning = AOUTools.FormatDecimal2(_itemQSTKorrekturBestaetigung.TaxableEarning);
                                                        _itemQSTKorrekturTotal.TotalTaxAtSource = AOUTools.FormatDecimal2(_itemQSTKorrekturBestaetigung.TaxAtSource);
                                                        _itemQSTKorrekturTotal.TotalCommission = decimal.Parse(AOUTools.GetNullString());

                                                        if (_QSTTotalsList[_tmpTotalsIndex].CorrectionMonth != null)
                                                        {
                                                            int _tmpTotalCorrectionIndex = Array.FindIndex(_QSTTotalsList[_tmpTotalsIndex].CorrectionMonth, x => x.Month == _itemQSTKorrekturBestaetigung.Month);

                                                            if (_tmpTotalCorrectionIndex < 0)
                                                            {
                                                                List<TaxAtSourceTotalsCorrectionMonthType> _tmpCorrectionMonth = _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth.ToList();

                                                                _tmpCorrectionMonth.Add(_itemQSTKorrekturTotal);

                                                                _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth = _tmpCorrectionMonth.ToArray();
                                                            }
                                                            else
                                                            {
                                                                _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxableEarning = AOUTools.FormatDecimal2(_QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxableEarning + _itemQSTKorrekturTotal.TotalTaxableEarning);
                                                                _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxAtSource = AOUTools.FormatDecimal2(_QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[_tmpTotalCorrectionIndex].TotalTaxAtSource + _itemQSTKorrekturTotal.TotalTaxAtSource);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth = new TaxAtSourceTotalsCorrectionMonthType[1];

                                                            _QSTTotalsList[_tmpTotalsIndex].CorrectionMonth[0] = _itemQSTKorrekturTotal;
                                                        }
                                                    }
                                                }
                                            }

                                            // Recapitulation amounts from this salary are added to
                                            // the institution's running yearly total. The
                                            // commission is reset again for the commission step.
                                            if (_itemQSTSalary.Recapitulation != null && _itemQSTSalary.Recapitulation.Count() > 0)
                                            {
                                                foreach (TaxAtSourceRecapitulationType _itemQSTKorrektur in _itemQSTSalary.Recapitulation.ToList())
                                                {
                                                    _QSTTotalsList[_tmpTotalsIndex].TotalYear.TotalTaxableEarning = AOUTools.FormatDecimal2(_QSTTotalsList[_tmpTotalsIndex].TotalYear.TotalTaxableEarning + _itemQSTKorrektur.TaxableEarningCumulative);
                                                    _QSTTotalsList[_tmpTotalsIndex].TotalYear.TotalTaxAtSource = AOUTools.FormatDecimal2(_QSTTotalsList[_tmpTotalsIndex].TotalYear.TotalTaxAtSource + _itemQSTKorrektur.TaxAtSourceCumulative);
                                                    _QSTTotalsList[_tmpTotalsIndex].TotalYear.TotalCommission = decimal.Parse(AOUTools.GetNullString());
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            #region Calculate Commissions

                            // Commissions are computed only after every salary has been merged, so
                            // each commission comes from the final monthly, yearly and correction
                            // totals of its institution.
                            if (_QSTTotalsList != null && _QSTTotalsList.Count > 0)
                            {
                                double _canton_QSTSatzWert = 0;

                                foreach (TaxAtSourceTotalsType _itemQST in _QSTTotalsList)
                                {
                                    // The canton code is the last two characters of
                                    // institutionIDRef. Example: an ID ending in "QR" gives "QR".
                                    // An ID shorter than two characters throws and ends the method
                                    // in the catch.
                                    string _kantonCD = _itemQST.institutionIDRef.Substring(_itemQST.institutionIDRef.Length - 2, 2);

                                    if (!String.IsNullOrEmpty(_kantonCD))
                                    {
                                        // The first client tax row whose canton code matches is
                                        // used. With no match, this institution keeps the reset
                                        // commission values.
                                        AMAMOLOMandantQST? _itemMandant = _listMandantQSTs.Where(w => w.AMAMQQSTKantonCD == _kantonCD).FirstOrDefault();

                                        if (_itemMandant != null)
                                        {
                                            // AMAMQBezugsprovisionTyp 1 selects code "PEL". Any
                                            // other value keeps "PPA".
                                            string _qstCD = "PPA"; // Default

                                            if (_itemMandant.AMAMQBezugsprovisionTyp == 1)
                                            {
                                                _qstCD = "PEL";
                                            }

                                            // The tariff lookup passes a taxable income of 1
                                            // together with the year, the canton and the chosen
                                            // code. Its SteuerProzent becomes the commission rate
                                            // for every total of this institution.
                                            AALStrukQSTTarifErmittlung_OUT _foundQST = AAPDBQuellensteuerTarife.SelectTarifSatz(
                                                new AALStrukQSTTarifErmittlung_IN()
                                                {
                                                    Kalenderjahr = pKalenderJahr,
                                                    KantonCD = _kantonCD,
                                                    QSTCode = _qstCD,
                                                    SteuerbaresEinkommen = 1
                                                });

                                            if (_foundQST != null)
                                            {
                                                // The rate variable is declared outside the loop but
                                                // is overwritten before each use. A missing tariff,
                                                // or a rate of zero or less, leaves this
                                                // institution's commissions unchanged.
                                                _canton_QSTSatzWert = _foundQST.SteuerProzent;

                                                if (_canton_QSTSatzWert > 0)
                                                {
                                                    if (_itemQST.TotalMonth.TotalTaxAtSource != 0)
                                                    {
                                                        // Commission = TaxAtSource / 100 * rate. The double
                                                        // rate is first converted to decimal, then the
                                                        // result goes through Rundung and FormatDecimal2.
                                                        // Example: 1250 tax at rate 2 gives 25 before
                                                        // rounding.
                                                        _itemQST.TotalMonth.TotalCommission = AOUTools.FormatDecimal2(AOUTools.Rundung((_itemQST.TotalMonth.TotalTaxAtSource / 100) * Convert.ToDecimal(_canton_QSTSatzWert)));
                                                    }

                                                    // The yearly total gets its own commission from the
                                                    // yearly TaxAtSource at the same canton rate. A zero
                                                    // tax leaves the reset value in place.
                                                    if (_itemQST.TotalYear.TotalTaxAtSource != 0)
                                                    {
                                                        _itemQST.TotalYear.TotalCommission = AOUTools.FormatDecimal2(AOUTools.Rundung((_itemQST.TotalYear.TotalTaxAtSource / 100) * Convert.ToDecimal(_canton_QSTSatzWert)));
                                                    }

                                                    // Each correction month gets a commission from its
                                                    // own TaxAtSource. Months with zero tax keep the
                                                    // value set when they were built.
                                                    if (_itemQST.CorrectionMonth != null && _itemQST.CorrectionMonth.Count() > 0)
                                                    {
                                                        for (int _c = 0; _c < _itemQST.CorrectionMonth.Count(); _c++)
                                                        {
                                                            if (_itemQST.CorrectionMonth[_c].TotalTaxAtSource != 0)
                                                            {
                                                                _itemQST.CorrectionMonth[_c].TotalCommission = AOUTools.FormatDecimal2(AOUTools.Rundung((_itemQST.CorrectionMonth[_c].TotalTaxAtSource / 100) * Convert.ToDecimal(_canton_QSTSatzWert)));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion
                        }
                    }

                    #endregion
                }

                // The SalaryTotals container is created only when at least one section produced an
                // entry. With no data at all it is never assigned.
                if ((_ahvTotalsList != null && _ahvTotalsList.Count > 0) ||
                    (_uvgTotalsList != null && _uvgTotalsList.Count > 0) ||
                    (_uvgzTotalsList != null && _uvgzTotalsList.Count > 0) ||
                    (_ktgTotalsList != null && _ktgTotalsList.Count > 0) ||
                    (_fakTotalsList != null && _fakTotalsList.Count > 0) ||
                    (_QSTTotalsList != null && _QSTTotalsList.Count > 0))
                {
                    _companySalaryTotals.SalaryTotals = new SalaryTotalsType();

                    // Each section array is set only when its list is non-empty, so a section with
                    // no salaries stays unset in the result.
                    if (_ahvTotalsList != null && _ahvTotalsList.Count > 0)
                    {
                        _companySalaryTotals.SalaryTotals.AHVAVSTotals = new AHVAVSTotalsType[_ahvTotalsList.Count()];
                        _companySalaryTotals.SalaryTotals.AHVAVSTotals = _ahvTotalsList.ToArray();
                    }

                    if (_uvgTotalsList != null && _uvgTotalsList.Count > 0)
                    {
                        _companySalaryTotals.SalaryTotals.UVGLAATotals = new UVGLAATotalsType[_uvgTotalsList.Count()];
                        _companySalaryTotals.SalaryTotals.UVGLAATotals = _uvgTotalsList.ToArray();
                    }

                    if (_uvgzTotalsList != null && _uvgzTotalsList.Count > 0)
                    {
                        _companySalaryTotals.SalaryTotals.UVGZLAACTotals = new UVGZLAACTotalsType[_uvgzTotalsList.Count()];
                        _companySalaryTotals.SalaryTotals.UVGZLAACTotals = _uvgzTotalsList.ToArray();
                    }

                    if (_ktgTotalsList != null && _ktgTotalsList.Count > 0)
                    {
                        _companySalaryTotals.SalaryTotals.KTGAMCTotals = new KTGAMCTotalsType[_ktgTotalsList.Count()];
                        // KTG entries are ordered by institutionIDRef, while all other sections
                        // keep first-appearance order. The list holds one entry per
                        // institutionIDRef, so the first key alone fixes the order.
                        _companySalaryTotals.SalaryTotals.KTGAMCTotals = _ktgTotalsList.OrderBy(o => o.institutionIDRef).ThenBy(o => o.KTGAMCCategoryTotals.OrderBy(o1 => o1.CategoryCode)).ToArray();
                    }

                    if (_fakTotalsList != null && _fakTotalsList.Count > 0)
                    {
                        _companySalaryTotals.SalaryTotals.FAKCAFTotals = new FAKCAFTotalsType[_fakTotalsList.Count()];
                        _companySalaryTotals.SalaryTotals.FAKCAFTotals = _fakTotalsList.ToArray();
                    }

                    if (_QSTTotalsList != null && _QSTTotalsList.Count > 0)
                    {
                        _companySalaryTotals.SalaryTotals.TaxAtSourceTotals = new TaxAtSourceTotalsType[_QSTTotalsList.Count()];
                        _companySalaryTotals.SalaryTotals.TaxAtSourceTotals = _QSTTotalsList.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                // The base exception is logged at error level and the method carries on to return.
                // Because assembly happens last, an exception in any section discards every total
                // built so far.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }

            // The same object is returned on success and after an exception. Callers tell the two
            // apart only by whether SalaryTotals and its sections were assigned.
            return _companySalaryTotals;
        }
    }
}
