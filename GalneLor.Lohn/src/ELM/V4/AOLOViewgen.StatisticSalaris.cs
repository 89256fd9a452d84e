/*
 * Builds one employee's salary statistics for one calendar year, with one entry per employment
 * spell (an entry/exit record) that starts no later than that year and has at least one non-zero
 * amount. GetStatisticSalaris loads the employee and their spells and orders the spells by entry
 * date. For each spell it derives a date period and a month range, then fills October values and
 * values for the whole range from summed payroll types. Each sum is keyed by a description string
 * taken from a statistics enum, and only non-zero results are written. Education, position,
 * contract and job title from the employee record are copied into each entry when set. Any
 * exception is logged and rethrown.
 */
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Lohn.ELM.V4
{
    /// <summary>
    /// ELM 4.3
    /// </summary>
    public static partial class AOLOViewgen
    {

        // Version 4.3 - https://www.brirelio.ch/fileadmin/user_upload/XMLschema/BrireLio-ELM-4.3-Online-doc.pdf

        // Schemas: 4.4-05
        //          https://www.brirelio.ch/fileadmin/user_upload/XMLschema/V4.4/





        #region Get Statistik Salaris
        /// <summary>
        /// ELM 4.3
        /// Get Statistik Salaris
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static List<GalneLor.Lohn.Version_4.StatisticSalaryType> GetStatisticSalaris(GalneLor.Datenbank.AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID)
        {
            List<GalneLor.Lohn.Version_4.StatisticSalaryType> retval = null;
            List<Model.AMAMOLOMitarbeiterEinAustritt> _ein_austritte = new List<Model.AMAMOLOMitarbeiterEinAustritt>();
            // Holds the description string of the current statistics enum member. It is reassigned
            // before every sum call and passed to that call as the payroll type key.
            string lohnart;

            // Argument checks and every database call run inside this block, so a failure anywhere
            // reaches the logging catch at the end.
            try
            {

                #region /* Argumente prüfen */ 

                // A year of zero or below returns null before any database access.
                if (pKalenderJahr <= 0)
                {
                    return retval;
                }

                // An employee ID of zero or below also returns null without querying.
                if (pMitarbeiterID <= 0)
                {
                    return retval;
                }

                #endregion /* Argumente prüfen */


                // Vars
                Model.AMAMOLOMitarbeiter _ma = GalneLor.Datenbank.AMADBLOMitarbeiter.SelectOneEinfach(pContextMandantLohn, new Model.AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID });

                // An unknown employee leaves the result null. No spells are loaded in that case.
                if (_ma != null)
                {
                    // Copies every entry/exit record of the employee into a list, which is then
                    // ordered without being changed.
                    List<Model.AMAMOLOMitarbeiterEinAustritt> _ein_austritte_temp = new List<Model.AMAMOLOMitarbeiterEinAustritt>(Datenbank.AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, new Model.AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID }));
                    // Spells without an entry date sort as DateTime.MinValue, ahead of all dated
                    // spells. The loop below reads the entry date with .Value, so such a spell
                    // throws, and the catch logs and rethrows. The ordered sequence is lazy and is
                    // evaluated again by the Last() call further down.
                    IEnumerable<Model.AMAMOLOMitarbeiterEinAustritt> _ein_austritte_temp_ordered = _ein_austritte_temp.OrderBy(o => o.AMAAEDatumEintritt.GetValueOrDefault());

                    foreach (Model.AMAMOLOMitarbeiterEinAustritt _ein_austritt in _ein_austritte_temp_ordered)
                    {
                        // Per-spell state is reset on each pass. The flag becomes true only when a
                        // sum is non-zero, and it decides whether this spell is returned.
                        bool _salary_has_sallaries = false;
                        // The month range defaults to 1..12, which covers a spell spanning the
                        // whole year. The date branches below narrow it to the entry or exit
                        // month.
                        int _period_from = 1;
                        int _period_until = 12;
                        // A fresh statistics entry and period object are made for each spell, so
                        // nothing carries over between spells.
                        GalneLor.Lohn.Version_4.StatisticSalaryType _statistic_salary = new GalneLor.Lohn.Version_4.StatisticSalaryType();
                        GalneLor.Lohn.Version_4.TimePeriodType _statistic_salary_period = new GalneLor.Lohn.Version_4.TimePeriodType();


                        // Period

                        // Von
                        if (_ein_austritt.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                        {
                            // The spell started before the year, so the period opens on 1 January
                            // and the month range keeps starting at 1.
                            _statistic_salary_period.from = new DateTime(pKalenderJahr, 1, 1);
                        }
                        else if (_ein_austritt.AMAAEDatumEintritt.Value.Year == pKalenderJahr)
                        {
                            // The spell started in the year, so the period opens on the entry date
                            // and the range starts at the entry month. For example, an entry on 15
                            // March gives months 3..12 for an open spell.
                            _statistic_salary_period.from = _ein_austritt.AMAAEDatumEintritt.GetValueOrDefault();
                            _period_from = _ein_austritt.AMAAEDatumEintritt.Value.Month;
                        }
                        else
                        {
                            // The spell starts after the year. The spells are ordered by entry
                            // date, so every later spell does too, and the loop ends here.
                            break;
                        }


                        // Bis
                        if (_ein_austritt.AMAAEDatumAustritt == null || _ein_austritt.AMAAEDatumAustritt.GetValueOrDefault().Year > pKalenderJahr)
                        {
                            // An open spell, or one that ends after the year, closes the period on
                            // 31 December and keeps the month range ending at 12.
                            _statistic_salary_period.until = new DateTime(pKalenderJahr, 12, 31);
                        }
                        else if (_ein_austritt.AMAAEDatumAustritt.GetValueOrDefault().Year == pKalenderJahr)
                        {
                            // The spell ends in the year, so the period closes on the exit date
                            // and the range ends at the exit month.
                            _statistic_salary_period.until = _ein_austritt.AMAAEDatumAustritt.GetValueOrDefault();
                            _period_until = _ein_austritt.AMAAEDatumAustritt.Value.Month;

                            // The last spell by entry date widens its range back to 12, so payroll
                            // months after its exit in that year are still summed. For example, an
                            // exit in May gives months from..12 rather than from..5. An earlier
                            // spell keeps its exit month, and the next spell's range starts at
                            // that spell's own entry month.
                            if (_ein_austritt == _ein_austritte_temp_ordered.Last())
                            {
                                _period_until = 12;
                            }
                        }
                        else 
                        {
                            // The spell ended before the year. The period is set to the spell's
                            // part of its exit year: from 1 January of that year, or from the
                            // entry date if entry and exit fall in the same year.
                            _statistic_salary_period.until = _ein_austritt.AMAAEDatumAustritt.GetValueOrDefault();

                            if (_ein_austritt.AMAAEDatumEintritt.Value.Year < _ein_austritt.AMAAEDatumAustritt.Value.Year)
                            {
                                _statistic_salary_period.from = new DateTime(_ein_austritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                            }
                            else
                            {
                                _statistic_salary_period.from = _ein_austritt.AMAAEDatumEintritt.GetValueOrDefault();
                            }

                            // In this branch the month range for the requested year stays 1..12.
                            // The earlier "from" branch has already set the period start, and it
                            // is overwritten here.
                            _period_from = 1;
                        }

                        // The period object is attached now and is not changed afterwards.
                        _statistic_salary.Period = _statistic_salary_period;



                        // Arbeitsstätte - IDRef
                        List<Model.AMAMOLOLohndatenMitarbeiter> _ma_periods = new List<Model.AMAMOLOLohndatenMitarbeiter>(GalneLor.Datenbank.AMADBLOLohndatenMitarbeiter.SelectAll(pContextMandantLohn, pKalenderJahr, _period_until, pMitarbeiterID));

                        // The workplace reference comes from the first payroll employee row loaded
                        // for the year, with _period_until passed as the period. For example, a
                        // spell ending in May reads the period 5 row. When no row is returned, the
                        // workplace ID on the employee record is used instead. Both go through
                        // IDRefConcat.
                        if (_ma_periods != null && _ma_periods.Count > 0)
                        {
                            _statistic_salary.workplaceIDRef = GalneLor.Lohn.Viewgen.Shared.AOLOViewgenShared.IDRefConcat(_ma_periods[0].AMALMArbeitsstaetteID.ToString());
                        }
                        else
                        {
                            _statistic_salary.workplaceIDRef = GalneLor.Lohn.Viewgen.Shared.AOLOViewgenShared.IDRefConcat(_ma.AMAMIArbeitsstaetteID.ToString());
                        }





                        // The same value 10 serves as the month in the October date bounds and as
                        // the period ID in the payroll queries below.
                        int _periodeIDOkt = 10;

                        // Prüfung ob Mitarbeiter in dieser Periode gearbeitet hat
                        bool _inP10 = true;
                        // Starts as an empty list so it is always assigned. It is indexed only
                        // when _inP10 stays true, which happens only after a non-empty load in the
                        // else branch below.
                        var _ma_periods10 = new List<Model.AMAMOLOLohndatenMitarbeiter>();

                        // A spell whose period ends before 1 October has no October values. For
                        // example, an exit on 30 September gives no October block.
                        if (_statistic_salary_period.until < new DateTime(pKalenderJahr, _periodeIDOkt, 1))
                        {
                            _inP10 = false;
                        }
                        else if (_statistic_salary_period.from > new DateTime(pKalenderJahr, _periodeIDOkt, 31))
                        {
                            // A spell whose period starts after 31 October, such as an entry on 1
                            // November, also has no October values.
                            _inP10 = false;
                        } 
                        else
                        {
                            // Loads the payroll employee rows for period 10. October counts only
                            // if at least one returned row carries period ID 10. An empty result,
                            // or rows for other periods only, clears the flag.
                            _ma_periods10 = new List<Model.AMAMOLOLohndatenMitarbeiter>(GalneLor.Datenbank.AMADBLOLohndatenMitarbeiter.SelectAll(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, pMitarbeiterID));

                            if ((_ma_periods10 != null) && (_ma_periods10.Count > 0))
                            {
                                // Prüfung ob Mitarbeiter in dieser Periode gearbeitet hat dann Oktober
                                if (_ma_periods10.FindIndex(w => w.AMAAPPeriodeID == _periodeIDOkt) < 0)
                                {
                                    _inP10 = false;
                                }
                            }
                            else
                            {
                                _inP10 = false;
                            }
                        }


                        // Prüfung ob Mitarbeiter in dieser Periode gearbeitet hat - 10 - Oktober
                        if (_inP10)
                        {
                            // Alle Lohnarten im Oktober die bezahlt wurden
                            List<GalneLor.Model.AMAMOLOLohndatenLA> _lohndaten_la_p10_c = GalneLor.Datenbank.AMADBLOLohndatenLA.SelectAll(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, _periodeIDOkt, pMitarbeiterID);

                            // The October block starts from the payroll rows of period 10 loaded
                            // just above. The activity rate comes from the first period 10 row and
                            // is set only when it is above zero. It does not set the flag, so an
                            // activity rate alone does not keep a spell.
                            GalneLor.Lohn.Version_4.MonthValuesType _statistic_salary_p10 = new GalneLor.Lohn.Version_4.MonthValuesType();

                            // Beschäftigungsgrad
                            if (_ma_periods10[0].AMALMBeschaeftigungsGrad > 0)
                            {
                                _statistic_salary_p10.ActivityRate = Convert.ToString(_ma_periods10[0].AMALMBeschaeftigungsGrad);
                            }


                            // 10.0
                            // Statistik-Arbeitszeit Arbeitsstd.
                            lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikArbeitszeit.Arbeitsstunden);
                            // Working hours for October are summed with the spell's entry/exit ID
                            // and the employee ID, for period 10 to 10.
                            decimal _decimal_p10_10_0 = Datenbank.AMADBLOLohndatenLA.SumStatistikArbeitszeit(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, _periodeIDOkt, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart);

                            // A zero sum leaves the value and its Specified flag unset. Under the
                            // XmlSerializer convention for Specified properties, the element is
                            // then omitted. The same pattern holds for every amount below.
                            if (_decimal_p10_10_0 != 0)
                            {
                                _salary_has_sallaries = true;
                                _statistic_salary_p10.TotalHoursOfWork = AOUTools.FormatDecimal2(_decimal_p10_10_0);
                                _statistic_salary_p10.TotalHoursOfWorkSpecified = true;
                            }



                            // 10.1
                            // Statistik-Arbeitszeit Lektionenstd.
                            lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikArbeitszeit.Lektionenstunden);
                            decimal _decimal_p10_10_1 = Datenbank.AMADBLOLohndatenLA.SumStatistikArbeitszeit(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, _periodeIDOkt, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart);

                            if (_decimal_p10_10_1 != 0)
                            {
                                _salary_has_sallaries = true;

                                // Lesson hours are reported as a whole number. Convert.ToInt32
                                // rounds half to even, so 12.5 becomes 12 and 13.5 becomes 14.
                                int _temp_i = Convert.ToInt32(_decimal_p10_10_1);
                                _statistic_salary_p10.TotalLessonsOfWork = Convert.ToString(_temp_i);
                            }
                            else
                            {
                                // Lessons have no Specified flag, so a null string is what keeps
                                // this value out when the sum is zero.
                                _statistic_salary_p10.TotalLessonsOfWork = null;
                            }



                            // 10.3
                            // Statistik-Oktober - Bruttolohn
                            lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikOktober.BruttolohnDaumen);
                            // The October money sums pass false together with the payroll type
                            // rows loaded for period 10. The annual sums further down pass true
                            // together with the rows for the spell's month range.
                            decimal _decimal_p10_10_3 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, _periodeIDOkt, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, false, _lohndaten_la_p10_c);

                            if (_decimal_p10_10_3 != 0)
                            {
                                _salary_has_sallaries = true;
                                _statistic_salary_p10.GrossEarnings = AOUTools.FormatDecimal2(_decimal_p10_10_3);
                                _statistic_salary_p10.GrossEarningsSpecified = true;
                            }



                            // 10.4
                            // Statistik-Oktober - Sozialversicherung
                            lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikOktober.Sozialversicherung);
                            // Social insurance contributions for October use the same call pattern
                            // as gross earnings, keyed by the October statistics enum.
                            decimal _decimal_p10_10_4 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, _periodeIDOkt, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, false, _lohndaten_la_p10_c);

                            if (_decimal_p10_10_4 != 0)
                            {
                                _salary_has_sallaries = true;
                                _statistic_salary_p10.SocialContributions = AOUTools.FormatDecimal2(_decimal_p10_10_4);
                                _statistic_salary_p10.SocialContributionsSpecified = true;
                            }



                            // 10.5
                            // Statistik-Oktober - Ausbezahlte Spesen
                            lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikOktober.AusbezahlteSpesen);
                            // Paid-out expenses for October are written to Allowances, but only
                            // when the sum is non-zero.
                            decimal _decimal_p10_10_5 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, _periodeIDOkt, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, false, _lohndaten_la_p10_c);

                            if (_decimal_p10_10_5 != 0)
                            {
                                _salary_has_sallaries = true;
                                _statistic_salary_p10.Allowances = AOUTools.FormatDecimal2(_decimal_p10_10_5);
                                _statistic_salary_p10.AllowancesSpecified = true;
                            }



                            // 10.6
                            // Statistik-Oktober - Auslagenersatz
                            lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikOktober.Auslagenersatz);
                            // Expense reimbursements for October are written to PaymentsByThird.
                            decimal _decimal_p10_10_6 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, _periodeIDOkt, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, false, _lohndaten_la_p10_c);

                            if (_decimal_p10_10_6 != 0)
                            {
                                _salary_has_sallaries = true;
                                _statistic_salary_p10.PaymentsByThird = AOUTools.FormatDecimal2(_decimal_p10_10_6);
                                _statistic_salary_p10.PaymentsByThirdSpecified = true;
                            }



                            // 10.7
                            // Statistik-Oktober - Familien-Einkommenszulage
                            lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikOktober.FamilienEinkommenzulage);
                            // The family income supplement for October uses the same period 10
                            // rows and the same flag as the other October sums.
                            decimal _decimal_p10_10_7 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, _periodeIDOkt, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, false, _lohndaten_la_p10_c);

                            if (_decimal_p10_10_7 != 0)
                            {
                                _salary_has_sallaries = true;
                                _statistic_salary_p10.FamilyIncomeSupplement = AOUTools.FormatDecimal2(_decimal_p10_10_7);
                                _statistic_salary_p10.FamilyIncomeSupplementSpecified = true;
                            }



                            // 10.8
                            // Statistik-Oktober - Reguläre BVG/LPP-Beiträge
                            lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikOktober.BVGLPPBeitraege);
                            // Regular BVG/LPP contributions for October fill the October block's
                            // regular contribution field.
                            decimal _decimal_p10_10_8 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _periodeIDOkt, _periodeIDOkt, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, false, _lohndaten_la_p10_c);

                            if (_decimal_p10_10_8 != 0)
                            {
                                _salary_has_sallaries = true;
                                _statistic_salary_p10.BVGLPPRegularContribution = AOUTools.FormatDecimal2(_decimal_p10_10_8);
                                _statistic_salary_p10.BVGLPPRegularContributionSpecified = true;
                            }



                            // The October block is attached only when the spell covers October and
                            // period 10 data exist. Otherwise October stays unset on the entry.
                            _statistic_salary.October = _statistic_salary_p10;
                        }
                        
                        

                        

                        // Alle Lohnarten im Zeitraum die bezahlt wurden
                        List<GalneLor.Model.AMAMOLOLohndatenLA> _lohndaten_la = GalneLor.Datenbank.AMADBLOLohndatenLA.SelectAll(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, pMitarbeiterID);




                        // 11.0
                        // Statistik-Arbeitszeit Arbeitsstd.
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikArbeitszeit.Arbeitsstunden);
                        // Annual working hours are summed over the spell's months
                        // _period_from.._period_until in the requested year. For example, an open
                        // spell entered in March sums months 3..12.
                        decimal _decimal_10_11_0 = Datenbank.AMADBLOLohndatenLA.SumStatistikArbeitszeit(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart);

                        if (_decimal_10_11_0 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.TotalHoursOfWork = AOUTools.FormatDecimal2(_decimal_10_11_0);
                            _statistic_salary.TotalHoursOfWorkSpecified = true;
                        }
                        

                        // 11.1
                        // Statistik-Arbeitszeit Lektionenstd.
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikArbeitszeit.Lektionenstunden);
                        // Annual lesson hours are treated like the October lessons. They are
                        // rounded to a whole number, and a zero sum sets the value to null.
                        decimal _decimal_10_11_1 = Datenbank.AMADBLOLohndatenLA.SumStatistikArbeitszeit(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart);

                        if (_decimal_10_11_1 != 0)
                        {
                            _salary_has_sallaries = true;

                            // Same half-to-even rounding as the October lessons. For example, a
                            // sum of 7.5 is written as "8".
                            int _temp_i = Convert.ToInt32(_decimal_10_11_1);
                            _statistic_salary.TotalLessonsOfWork = Convert.ToString(_temp_i);
                        } 
                        else
                        {
                            _statistic_salary.TotalLessonsOfWork = null;
                        }


                        // 11.3
                        // Statistik-Jahr - Bruttolohn
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.BruttolohnDpFrTotal);
                        // Annual gross earnings use the Statistik-Jahr enum, the flag true and the
                        // rows for the spell's month range loaded just before the annual sums.
                        decimal _decimal_10_11_3 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_3 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.GrossEarnings = AOUTools.FormatDecimal2(_decimal_10_11_3);
                            _statistic_salary.GrossEarningsSpecified = true;
                        }



                        // 11.4
                        // Statistik-Jahr - Sozialversicherung
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.Sozialversicherung);
                        // Annual social insurance contributions are summed over the same month
                        // range and spell.
                        decimal _decimal_10_11_4 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_4 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.SocialContributions = AOUTools.FormatDecimal2(_decimal_10_11_4);
                            _statistic_salary.SocialContributionsSpecified = true;
                        }



                        // 11.5
                        // Statistik-Jahr - Ausbezahlte Spesen
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.AusbezahlteSpesen);
                        // Annual paid-out expenses go to Allowances, as in the October block, but
                        // are taken from the annual enum member.
                        decimal _decimal_10_11_5 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_5 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.Allowances = AOUTools.FormatDecimal2(_decimal_10_11_5);
                            _statistic_salary.AllowancesSpecified = true;
                        }



                        // 11.6
                        // Statistik-Jahr - Überstunden
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.Ueberstunden);
                        // Overtime exists only in the annual block. There is no October
                        // counterpart.
                        decimal _decimal_10_11_6 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_6 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.Overtime = AOUTools.FormatDecimal2(_decimal_10_11_6);
                            _statistic_salary.OvertimeSpecified = true;
                        }


                        // 11.7
                        // Statistik-Jahr - 13. Monatslohn
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.EChartaMonatslohn);
                        // The 13th monthly salary is summed into Earnings13th. This also exists
                        // only in the annual block.
                        decimal _decimal_10_11_7 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_7 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.Earnings13th = AOUTools.FormatDecimal2(_decimal_10_11_7);
                            _statistic_salary.Earnings13thSpecified = true;
                        }


                        // 11.8
                        // Statistik-Jahr - Sporadische Leistungen
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.SporadischeLeistungen);
                        // Sporadic benefits are written to SporadicBenefits when their sum for the
                        // spell's months is non-zero.
                        decimal _decimal_10_11_8 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_8 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.SporadicBenefits = AOUTools.FormatDecimal2(_decimal_10_11_8);
                            _statistic_salary.SporadicBenefitsSpecified = true;
                        }



                        // 11.9
                        // Statistik-Jahr - Auslagenersatz
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.Auslagenersatz);
                        // Annual expense reimbursements fill PaymentsByThird on the entry itself.
                        // The October block keeps its own value separately.
                        decimal _decimal_10_11_9 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_9 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.PaymentsByThird = AOUTools.FormatDecimal2(_decimal_10_11_9);
                            _statistic_salary.PaymentsByThirdSpecified = true;
                        }



                        // 11.10
                        // Statistik-Jahr - Familien Einkommenszulage
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.FamilienEinkommenzulage);
                        // The annual family income supplement goes to FamilyIncomeSupplement on
                        // the entry.
                        decimal _decimal_10_11_10 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_10 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.FamilyIncomeSupplement = AOUTools.FormatDecimal2(_decimal_10_11_10);
                            _statistic_salary.FamilyIncomeSupplementSpecified = true;
                        }



                        // 11.11
                        // Statistik-Jahr - Arbeitgeberleistungen
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.Arbeitgeberleistungen);
                        // Employer benefits are written to FringeBenefits.
                        decimal _decimal_10_11_11 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_11 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.FringeBenefits = AOUTools.FormatDecimal2(_decimal_10_11_11);
                            _statistic_salary.FringeBenefitsSpecified = true;
                        }



                        // 11.12
                        // Statistik-Jahr - Kapitalleistung
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.BVGLPPKapitalleistung);
                        // BVG/LPP capital payments are written to CapitalPayment.
                        decimal _decimal_10_11_12 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_12 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.CapitalPayment = AOUTools.FormatDecimal2(_decimal_10_11_12);
                            _statistic_salary.CapitalPaymentSpecified = true;
                        }



                        // 11.13
                        // Statistik-Jahr - Sonstige Bezüge
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.SonstigeBezueger);
                        // Other benefits from the Sonstige Bezüge type are written to
                        // OtherBenefits.
                        decimal _decimal_10_11_13 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_13 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.OtherBenefits = AOUTools.FormatDecimal2(_decimal_10_11_13);
                            _statistic_salary.OtherBenefitsSpecified = true;
                        }



                        // 11.14
                        // Statistik-Jahr - Beiträge an obligatorische BVG/LPP
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.BVGLPPGesetzlicheBeitraege);
                        // Mandatory BVG/LPP contributions fill the entry's regular contribution
                        // field.
                        decimal _decimal_10_11_14 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_14 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.BVGLPPRegularContribution = AOUTools.FormatDecimal2(_decimal_10_11_14);
                            _statistic_salary.BVGLPPRegularContributionSpecified = true;
                        }



                        // 11.15
                        // Statistik-Jahr - Beiträge an zusätzl. BVG/LPP
                        lohnart = GalneLor.Utilities.AOUTools.EnumToDescription(Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr.BVGLPPZusatzbeitraege);
                        // Additional BVG/LPP contributions are written to the purchase
                        // contribution field.
                        decimal _decimal_10_11_15 = Datenbank.AMADBLOLohndatenLA.SumStatistikNEU(pContextMandantLohn, pKalenderJahr, _period_from, _period_until, _ein_austritt.AMAAEEinAustrittID, pMitarbeiterID, lohnart, true, _lohndaten_la);

                        if (_decimal_10_11_15 != 0)
                        {
                            _salary_has_sallaries = true;
                            _statistic_salary.BVGLPPPurchaseContribution = AOUTools.FormatDecimal2(_decimal_10_11_15);
                            _statistic_salary.BVGLPPPurchaseContributionSpecified = true;
                        }




                        // Education, position and contract are stored as numeric codes on the
                        // employee record. Each is mapped only when the code is above zero.
                        if (_ma.AMAMIAusbildung > 0)
                        {
                            _statistic_salary.Education = GetAusbildung(_ma.AMAMIAusbildung);
                        }



                        if (_ma.AMAMIBeruflicheStellung > 0)
                        {
                            _statistic_salary.Position = GetBeruflicheStellung(_ma.AMAMIBeruflicheStellung);
                        }



                        // These attribute fields do not set the amounts flag. A spell that has
                        // only attributes and no non-zero sum is therefore not returned.
                        if (_ma.AMAMIArbeitsvertrag > 0)
                        {
                            _statistic_salary.Contract = GetArbeitsvertrag(_ma.AMAMIArbeitsvertrag);
                        }



                        // The job title is copied as is when present. An empty or null title is
                        // left out.
                        if (!String.IsNullOrEmpty(_ma.AMAMIBeruf))
                        {
                            _statistic_salary.JobTitle = _ma.AMAMIBeruf;
                        }


                        


                        
                        // Only spells with at least one non-zero hour, lesson or amount value,
                        // from October or from the annual block, are added. They are added in
                        // entry date order.
                        if (_salary_has_sallaries)
                        {
                            // The list is created lazily, so the caller gets null, not an empty
                            // list, when no spell has amounts, when arguments are invalid, or
                            // when the employee is not found.
                            if (retval == null)
                            {
                                retval = new List<GalneLor.Lohn.Version_4.StatisticSalaryType>();
                            }

                            retval.Add(_statistic_salary);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and passed on to the caller, so no partial result is
                // returned.
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }

            // Returns the collected entries, or null under the conditions noted where the list is
            // created.
            return retval;
        }
        #endregion /* Get Statistik Salaris */
    }
}
