/*
 * Runs read-only queries over the employee payroll rows (AMAMOLOLohndatenMitarbeiter) of one
 * client payroll context: a sum of working days over a range of periods, counts and lists of
 * distinct employees, and row counts that serve as existence checks. Each static method takes the
 * context as its first argument, checks its inputs, and builds one LINQ query (two for the sum)
 * that Entity Framework Core translates and runs on the database. No method saves changes. Invalid
 * input is not an error: the method skips the query and returns its starting value. A database
 * failure is logged through AALGlobalLog with the base exception text and then thrown again to the
 * caller.
 */
using GalneLor.Global;
using GalneLor.Model;

using Microsoft.EntityFrameworkCore;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    public partial class AMADBLOLohndatenMitarbeiter
    {
        #region public AALStrukQSTKumuliertAnzahlArbeitstageCH SumAnzahlEffArbeitstageCH(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        /// <summary>
        /// Summe der effektiven Arbeitstage
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static AALStrukQSTKumuliertAnzahlArbeitstageCH SumAnzahlEffArbeitstageCH(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            // The result object is created up front so that a call with invalid input still
            // returns an instance, holding whatever values its constructor sets, rather than null.
            AALStrukQSTKumuliertAnzahlArbeitstageCH _result = new AALStrukQSTKumuliertAnzahlArbeitstageCH();
            int? _anzahlEffArbeitstage = null;
            int? _anzahlMaxArbeitstage = null;

            try
            {
                // All five inputs must be set and positive, or no query runs. The period bounds
                // are inclusive, so von 1 and bis 3 covers periods 1, 2 and 3 of the given year.
                // If von is larger than bis, no row matches.
                if (pContextMandantLohn != null && pJahr > 0 && pVonPeriodeID > 0 && pBisPeriodeID > 0 && pMitarbeiterID > 0)
                {
                    {
                        // Effective and maximum days are summed in two separate database round
                        // trips that use the same filter on year, period range and employee. Any
                        // change to the filter has to be made in both queries.
                        _anzahlEffArbeitstage = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID >= pVonPeriodeID && whereClause.AMAAPPeriodeID <= pBisPeriodeID && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMALMQSTAnzahlEffArbeitstage);
                        _anzahlMaxArbeitstage = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID >= pVonPeriodeID && whereClause.AMAAPPeriodeID <= pBisPeriodeID && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMALMQSTAnzahlMaxArbeitstage);
                        // A null sum is stored as 0. For example, rows with 20 and 21 effective
                        // days in two periods give 41.
                        _result.AnzahlEffArbeitstage = _anzahlEffArbeitstage ?? 0;
                        _result.AnzahlMaxArbeitstage = _anzahlMaxArbeitstage ?? 0;
                    }
                }

                return _result;
            }
            catch (Exception ex)
            {
                // Logs the innermost exception's text at error level, then rethrows so the caller
                // still sees the failure. Every method below ends with the same pattern.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
        #endregion

        #region public int GetAnzahlAbgerechneteMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        /// <summary>
        /// Anzahl abgerechnete Mitarbeiter im entspr. Jahr ermitteln
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <returns></returns>
        public static int GetAnzahlAbgerechneteMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            // Stays 0 when the context is null or the year is not positive, so 0 here can mean
            // either no payroll data or an invalid call.
            int _anzahlAbgerechneteMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pJahr > 0)
                {
                    // Grouping by employee ID before counting yields distinct employees, not rows:
                    // an employee with twelve monthly rows counts once. Rows of all payroll run
                    // types are included. GetListAbgerechneteMitarbeiter keeps only run type 10,
                    // so the two results can differ.
                    _anzahlAbgerechneteMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                        .Where(w => w.AMAKJJahr == pJahr)
                        .GroupBy(g => g.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlAbgerechneteMitarbeiter;

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Returns the distinct IDs of employees who have rows in the given year whose payroll
        /// header has run type 10. An empty list, not null, comes back for invalid input or when
        /// nothing matches.
        /// </summary>
        public static List<int> GetListAbgerechneteMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            List<int> _listAbgerechneteMitarbeiter = new List<int>();

            try
            {
                if (pContextMandantLohn != null && pJahr > 0)
                {
                    // The filter on the header's run type goes through the LohndatenKopf
                    // navigation, which makes the query join the header table. The grouping then
                    // reduces the rows to one key per employee ID.
                    var _abgerechneteMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                        .Include(i => i.LohndatenKopf)
                        .Where(w => w.LohndatenKopf.AMALKLohnlaufTyp == 10 && w.AMAKJJahr == pJahr) // Abrechnung
                        .GroupBy(g => g.AMAMIMitarbeiterID)
                        .Select(s => new { s.Key });


                    // The query runs when it is enumerated here, and each group key is added to
                    // the list. No sort is applied, so the order is whatever the database returns.
                    foreach (var item in _abgerechneteMitarbeiter)
                    {
                        if (_listAbgerechneteMitarbeiter == null) { _listAbgerechneteMitarbeiter = new List<int>(); }

                        _listAbgerechneteMitarbeiter.Add(item.Key);
                    }
                }

                return _listAbgerechneteMitarbeiter;

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }

        #region public int Count(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID)
        /// <summary>
        /// prüft, ob für diesen Mitarbeiter bereits Lohndaten in der Tabelle AMAMOLOLohndatenMitarbeiter existieren.
        ///  Wird vor dem Löschen eines Mitarbeiters Stammdaten benötigt.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID)
        {
            // Counts every payroll row of the employee across all years and runs. The context must
            // be set and the ID positive, or the result is 0.
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // The count is of rows, not of distinct employees, so an employee with 24 rows
                    // over two years gives 24.
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereKlausel => whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

        }
        #endregion

        #region public int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pQSTKantonCD)
        /// <summary>
        /// Quellensteuermitarbeiter nach Kanton zählen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pQSTKantonCD"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pQSTKantonCD)
        {
            // The canton code must be non-empty, or 0 is returned without a query.
            int _anzahlQuellensteuerMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && !string.IsNullOrEmpty(pQSTKantonCD))
                {
                    // Matches rows of the year whose linked MitarbeiterQST record has exactly the
                    // given canton code. Rows are counted, so an employee with rows in several
                    // periods of that year counts once per row: twelve monthly rows give 12.
                    _anzahlQuellensteuerMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Include(i => i.MitarbeiterQST)
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr && whereKlausel.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlQuellensteuerMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
        #endregion

        #region public int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt)
        /// <summary>
        /// prüft, ob für diesen Mitarbeiter und Ein/Austritt bereits Lohndaten in der Tabelle AMAMOLOLohndatenMitarbeiter existieren.
        ///  Wird vor dem Löschen eines Mitarbeiters Stammdaten benötigt.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterEinAustritt"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt)
        {
            // Any non-null entry/exit record is accepted, and its IDs are not checked for being
            // positive.
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterEinAustritt != null)
                {
                    // Both the employee ID and the entry/exit ID must match. Rows of the same
                    // employee under another entry/exit are not counted.
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereKlausel => whereKlausel.AMAMIMitarbeiterID == pMitarbeiterEinAustritt.AMAMIMitarbeiterID && whereKlausel.AMALMEinAustrittID == pMitarbeiterEinAustritt.AMAAEEinAustrittID)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

        }
        #endregion

        #region public int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt, DateTime pAustrittsdatum)
        /// <summary>
        /// prüft, ob für diesen Mitarbeiter, Ein/Austritt-Datum bereits Lohndaten in der Tabelle AMAMOLOLohndatenMitarbeiter existieren.
        ///  Wird vor dem Löschen eines Mitarbeiters Stammdaten benötigt.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterEinAustritt"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt, DateTime pAustrittsdatum)
        {
            // Counts only rows that carry an exit value and whose payroll period contains the
            // given exit date.
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterEinAustritt != null)
                {
                    // The period is reached through the header navigation, and both date bounds
                    // are inclusive. For a period running from the 1st to the 31st of a month, an
                    // exit date on the 1st or on the 31st matches, while the 1st of the next month
                    // does not.
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Include(i=> i.LohndatenKopf.Periode)
                        .Where(whereKlausel => whereKlausel.AMAMIMitarbeiterID == pMitarbeiterEinAustritt.AMAMIMitarbeiterID && 
                                               whereKlausel.AMALMEinAustrittID == pMitarbeiterEinAustritt.AMAAEEinAustrittID &&
                                               whereKlausel.AMALMAustritt != null &&
                                               pAustrittsdatum >= whereKlausel.LohndatenKopf.Periode.AMAAPDatumVon &&
                                               pAustrittsdatum <= whereKlausel.LohndatenKopf.Periode.AMAAPDatumBis)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

        }
        #endregion

        #region public int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID)
        /// <summary>
        /// Counts all payroll rows of one employee in one year, over every period and run. It also
        /// returns 0 when any input is not positive.
        /// </summary>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID)
        {
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiterID > 0)
                {
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

        }
        #endregion

        #region public int CountRetner(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID)
        /// <summary>
        /// Retneranzahl nach AHV zählen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static int CountRetner(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID)
        {
            // Uses the same year and employee filter as the plain year count, narrowed to rows
            // whose AHVPflichtigkeit equals 3. Each matching row counts.
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiterID > 0)
                {
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID)
                        .Where(whereKlausel => whereKlausel.AMALMAHVPflichtigkeit == 3)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

        }
        #endregion

        #region public int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        /// <summary>
        /// Prüft, ob es zum aktuellen Mitarbeiter Lohndaten in einer grösseren Periode zu seinem aktuellen Ein/Austritt gibt.
        /// Werden Lohndaten des Mitarbeiters in einer Periode in die Zukunft (bis .12) gefunden, so können keine Ausdrucke vom Lohnkonto mehr vorgenommen werden.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Counts only rows that come later than the given row within its year, employee and
            // entry/exit. A result of 0 means no later row exists.
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    // A row is later when its period ID is higher, or when its period is the same
                    // and its run number is higher. For a given row in period 5 with run number 1,
                    // rows in period 6 and a row in period 5 with run number 2 count. A row in
                    // period 5 with run number 1, including the given row itself, does not.
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereKlausel.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereKlausel.AMALMEinAustrittID == pLohndatenMitarbeiter.AMALMEinAustrittID &&
                                                                                                            (whereKlausel.AMAAPPeriodeID > pLohndatenMitarbeiter.AMAAPPeriodeID || (whereKlausel.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereKlausel.AMALKLaufNr > pLohndatenMitarbeiter.AMALKLaufNr)))
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
        #endregion

        #region public int CountLohnabrechnungHoeherenPeriode(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        /// <summary>
        /// Prüft, ob es zum aktuellen Mitarbeiter Lohndaten in einer grösseren Periode zu seinem aktuellen Ein/Austritt gibt.
        /// Werden Lohndaten des Mitarbeiters in einer Periode in die Zukunft (bis .12) gefunden, so können keine Ausdrucke vom Lohnkonto mehr vorgenommen werden.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <returns></returns>
        public static int CountLohnabrechnungHoeherenPeriode(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Unlike the Count overload that takes the same row, this counts only rows with a
            // strictly higher period ID in the same year and entry/exit. Further runs in the same
            // period are not counted, so for a row in period 5 only periods 6 and up count.
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereKlausel.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereKlausel.AMALMEinAustrittID == pLohndatenMitarbeiter.AMALMEinAustrittID && whereKlausel.AMAAPPeriodeID > pLohndatenMitarbeiter.AMAAPPeriodeID)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
        #endregion

        #region public int CountLohnabrechnungNachzahlungHoeherenPeriode(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        /// <summary>
        /// Prüft, ob es zum aktuellen Mitarbeiter in einem grösserem Jahr und Ein/Austritt Lohndaten in der Nachzahlung gibt.
        /// Werden Lohndaten des Mitarbeiters in einem grösseren Jahr gefunden, so können keine Ausdrucke vom Lohnkonto mehr vorgenommen werden.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <returns></returns>
        public static int CountLohnabrechnungNachzahlungHoeherenPeriode(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    // Looks forward by year instead of by period. It counts only rows in a later
                    // year, for the same employee and entry/exit, whose header has run type 20.
                    // The header is reached through the LohndatenKopf navigation inside the
                    // filter, which joins the header table.
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereKlausel => whereKlausel.AMAKJJahr > pLohndatenMitarbeiter.AMAKJJahr && whereKlausel.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereKlausel.AMALMEinAustrittID == pLohndatenMitarbeiter.AMALMEinAustrittID && whereKlausel.LohndatenKopf.AMALKLohnlaufTyp == 20)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
        #endregion

        #region public int CountAlleAHVSonderfall(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt, int pMitarbeiterID)
        /// <summary>
        /// Prüft, ob der Mitarbeiter alle monatlich auf AHV-Sonderfall gesetzt ist
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderjahr"></param>
        /// <param name="pMitarbeiterEinAustritt"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static int CountAlleAHVSonderfall(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt, int pMitarbeiterID)
        {
            // Counts the rows that are not flagged, so the check the summary describes holds when
            // the result is 0.
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pKalenderjahr > 0 && pMitarbeiterEinAustritt != null && pMitarbeiterID > 0)
                {
                    // For example, twelve monthly rows in the year with the AHV special-case flag
                    // set on eleven of them give 1. With all twelve set, or with no rows at all
                    // for that year and entry/exit, the result is 0. The entry/exit is matched by
                    // its ID only, and the employee ID comes from its own parameter.
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereKlausel => whereKlausel.AMAKJJahr == pKalenderjahr && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID && whereKlausel.AMALMEinAustrittID == pMitarbeiterEinAustritt.AMAAEEinAustrittID && whereKlausel.AMALMAHVSonderfall == false)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
        #endregion

        #region public int CountAlleALVSonderfall(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt, int pMitarbeiterID)
        /// <summary>
        /// Prüft, ob der Mitarbeiter alle monatlich auf ALV-Sonderfall gesetzt ist
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderjahr"></param>
        /// <param name="pMitarbeiterEinAustritt"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static int CountAlleALVSonderfall(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt, int pMitarbeiterID)
        {
            int _anzahlLohndatenMitarbeiter = 0;

            try
            {
                if (pContextMandantLohn != null && pKalenderjahr > 0 && pMitarbeiterEinAustritt != null && pMitarbeiterID > 0)
                {
                    // Works like CountAlleAHVSonderfall, but for the ALV special-case flag. Each
                    // row with the flag false counts, so 0 means every row found for the year and
                    // entry/exit is flagged, or none exists.
                    _anzahlLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(whereKlausel => whereKlausel.AMAKJJahr == pKalenderjahr && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID && whereKlausel.AMALMEinAustrittID == pMitarbeiterEinAustritt.AMAAEEinAustrittID && whereKlausel.AMALMALVSonderfall == false)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return _anzahlLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
        #endregion
    }
}
