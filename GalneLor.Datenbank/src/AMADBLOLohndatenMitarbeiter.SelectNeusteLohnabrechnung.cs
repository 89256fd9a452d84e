/*
 * Reads rows of AMAMOLOLohndatenMitarbeiter from the AOMandantLohnContextCore passed in. It
 * returns the single latest row for an employee, the latest row per period up to a given period,
 * or whole sets of rows by payroll run or by period. Every query uses AsNoTracking, so the
 * returned rows are detached from the context. Every query calls ToList before any ordering, so
 * filtering runs in the database while sorting and FirstOrDefault run in memory. "Latest" means
 * highest AMAKJJahr, then AMAAPPeriodeID, then AMALKLaufNr. Each method returns null or an empty
 * collection on invalid arguments, and on any exception it logs the base exception through
 * AALGlobalLog at error level and rethrows it.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    public partial class AMADBLOLohndatenMitarbeiter
    {
        /// <summary>
        /// Es werden die neusten Lohnabrechnung des Mitarbeiter geholt
        /// Wird verwendet für den MDI-Infoscreen "Lohnabrechnung Mitarbeiter"
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pMitarbeiterID">Int32</param>
        /// <returns>AMAMOLOLohndatenMitarbeiter</returns>
        public static AMAMOLOLohndatenMitarbeiter SelectNeusteLohnabrechnungMitarbeier(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID)
        {
            // Stays null when the arguments fail the check below or the employee has no rows, so
            // callers must handle a null result.
            AMAMOLOLohndatenMitarbeiter _reponse = null;
            try
            {
                // A MitarbeiterID of zero or below is treated as no employee and skips the query.
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    if (pContextMandantLohn != null)
                    {
                        // All rows of the employee are loaded, then sorted in memory by year,
                        // period and run number, all descending, and the first row is taken.
                        // Example: rows (year 7, period 12, run 1), (year 8, period 1, run 1) and
                        // (year 8, period 1, run 2) give (8, 1, 2). The year decides first, and
                        // the run number only breaks ties within the same year and period.
                        _reponse = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                            .Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID)
                            .ToList()
                            .OrderByDescending(orderBy => orderBy.AMAKJJahr)
                            .ThenByDescending(orderBy => orderBy.AMAAPPeriodeID)
                            .ThenByDescending(orderBy => orderBy.AMALKLaufNr)
                            .FirstOrDefault();
                    }
                }
                return _reponse;
            }
            catch (Exception ex)
            {
                // The full text of the innermost exception of a wrapped chain is logged; the
                // caller still receives the exception.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        /// <summary>
        /// Es werden die neusten Lohnabrechnung im Lohnjahr des Mitarbeiter geholt
        /// Wird verwendet für den MDI-Infoscreen "Lohnabrechnung Mitarbeiter"
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pKalenderjahr">Int32</param>
        /// <param name="pMitarbeiterID">Int32</param>
        /// <returns>AMAMOLOLohndatenMitarbeiter</returns>
        public static AMAMOLOLohndatenMitarbeiter SelectNeusteLohnabrechnungMitarbeierImLohnjahr(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, int pMitarbeiterID)
        {
            // Null unless a row of that employee exists in the given year.
            AMAMOLOLohndatenMitarbeiter _reponse = null;
            try
            {
                // pKalenderjahr is not range-checked; a year with no rows for the employee yields
                // null.
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    if (pContextMandantLohn != null)
                    {
                        // The year is filtered in the query, so only period and run number are
                        // sorted. Example: in year 8, rows (period 2, run 1) and (period 3, run 1)
                        // give period 3. Two runs in period 3 would give the one with the higher
                        // AMALKLaufNr.
                        _reponse = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                            .Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAKJJahr == pKalenderjahr)
                            .ToList()
                            .OrderByDescending(orderBy => orderBy.AMAAPPeriodeID)
                            .ThenByDescending(orderBy => orderBy.AMALKLaufNr)
                            .FirstOrDefault();
                    }
                }
                return _reponse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        /// <summary>
        /// Die letzte & neuste Lohnabrechnungsdaten holen einer einzelen Abrechnungsperiode holen. Wichtig, die Periode darf nicht zum Datum gehören
        /// sondern zur zugehörigen Periode und zum Lohnjahr, somit erhält man immer die richtige Periode
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="plohndatenMitarbeiter">AMAMOLOLohndatenMitarbeiter</param>
        /// <returns>AMAMOLOLohndatenMitarbeiter</returns>
        public static AMAMOLOLohndatenMitarbeiter SelectNeusteLohnabrechnungVorPeriode(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter plohndatenMitarbeiter)
        {
            AMAMOLOLohndatenMitarbeiter _reponse = null;
            try
            {
                // Only AMAKJJahr, AMAAPPeriodeID and AMAMIMitarbeiterID of the given row are read.
                // Its run number is not part of the filter, so every run of the same period
                // qualifies, and the result can be the given row itself or a later run of that
                // period. Example: for a row of year 8, period 3, a row of year 8 period 4 is
                // excluded, year 7 period 12 qualifies, and year 8 period 3 run 2 wins over both.
                if (pContextMandantLohn != null && plohndatenMitarbeiter != null)
                {
                    // Candidate rows must lie in an earlier year, or in the same year with a period
                    // no greater than the given payslip's. Among them, the latest by year, period and run number is
                    // returned, with its withholding-tax data included.
                    _reponse = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                       .Include(i => i.MitarbeiterQST)
                       .Where(whereClause => (whereClause.AMAKJJahr < plohndatenMitarbeiter.AMAKJJahr
                           || (whereClause.AMAKJJahr == plohndatenMitarbeiter.AMAKJJahr && whereClause.AMAAPPeriodeID <= plohndatenMitarbeiter.AMAAPPeriodeID))
                           && whereClause.AMAMIMitarbeiterID == plohndatenMitarbeiter.AMAMIMitarbeiterID)
                       .ToList()
                        .OrderByDescending(o => o.AMAKJJahr)
                        .ThenByDescending(o => o.AMAAPPeriodeID)
                        .ThenByDescending(orderBy => orderBy.AMALKLaufNr)
                        .FirstOrDefault();
                }
                // Null when an argument is missing or no qualifying row exists.
                return _reponse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        /// <summary>
        /// Alle neusten Lohnabrechnungsdaten holen dann bis einer Abrechnungsperiode holen. Grundsätzlich holt er immer das neuste Data aus jeder Periode
        /// bis Periode X. Es können aber auch mehrere pro Periode vorhanden sein.
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pMitarbeiterID">int32</param>
        /// <param name="pKalenderjahr">Int32</param>
        /// <param name="pBisPeriodeID">Int32</param>
        /// <returns>List<AMAMOLOLohndatenMitarbeiter></returns>
        public static List<AMAMOLOLohndatenMitarbeiter> SelectAlleNeustenLohnabrechnungProPeriode(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pKalenderjahr, int pBisPeriodeID)
        {
            // Holds the chosen row of the current period; it is reassigned on each pass of the
            // loop.
            AMAMOLOLohndatenMitarbeiter _lnkAMAMOLOLohndatenMitarbeiter = null;
            List<AMAMOLOLohndatenMitarbeiter> _reponse = new List<AMAMOLOLohndatenMitarbeiter>();
            // Nullable because AMAMQSTGemeindeNr is read as Int32?; a null value fails the
            // greater-than-zero test below.
            Int32? _gemeindeNr;
            try
            {
                // Unlike the other single-employee reads, the year must also be positive. Failing
                // any check returns the empty list rather than null.
                if (pContextMandantLohn != null && pKalenderjahr > 0 && pMitarbeiterID > 0)
                {
                    // Runs one database query per period, from 1 to pBisPeriodeID inclusive; a
                    // pBisPeriodeID below 1 runs no query. Example: pBisPeriodeID 3 queries
                    // periods 1, 2 and 3 and adds at most one row for each.
                    for (int _perioden = 1; _perioden <= pBisPeriodeID; _perioden++)
                    {
                        // Candidates are only rows flagged AMALMQSTPlichtig whose MitarbeiterQST
                        // has a positive AMAMQSTGemeindeNr. Of those, the highest AMALKLaufNr of
                        // the period is kept. Filtering comes before ordering, so if the latest
                        // run of a period fails these conditions, an earlier qualifying run of
                        // that period is taken, or the period is skipped. LohndatenKopf is loaded
                        // with the row as well.
                        _lnkAMAMOLOLohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                            .Include(m => m.MitarbeiterQST)
                            .Include(k => k.LohndatenKopf)
                            .Where(whereClause => whereClause.AMAKJJahr == pKalenderjahr
                             && whereClause.AMAAPPeriodeID == _perioden
                             && whereClause.AMAMIMitarbeiterID == pMitarbeiterID)
                            .Where(whereClause => whereClause.MitarbeiterQST.AMAMQSTGemeindeNr > 0 && whereClause.AMALMQSTPlichtig == true)
                            .ToList()
                            .OrderByDescending(orderBy => orderBy.AMALKLaufNr)
                            .FirstOrDefault();
                        // A period with no qualifying row adds nothing, so the list can have gaps
                        // and hold fewer entries than periods.
                        if (_lnkAMAMOLOLohndatenMitarbeiter != null)
                        {
                            if (_lnkAMAMOLOLohndatenMitarbeiter.MitarbeiterQST != null)
                            {
                                _gemeindeNr = _lnkAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr;
                                // The municipality number is checked again in memory before the
                                // lookup.
                                if (_gemeindeNr > 0)
                                {
                                    // A temporary ASYMOStrukGemeinde carrying only GemeindeNr
                                    // serves as the lookup key for
                                    // ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB, which is
                                    // called with null as its first argument. The result is
                                    // assigned to QSTGemeinde only when found. Because the row is
                                    // untracked, this changes only the returned object.
                                    ASYMOStrukGemeinde _tmpASYMOStrukGemeinde = new ASYMOStrukGemeinde();
                                    _tmpASYMOStrukGemeinde.GemeindeNr = _lnkAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault();
                                    var _dataGemeinder = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(null, _tmpASYMOStrukGemeinde);
                                    if (_dataGemeinder != null)
                                    {
                                        _lnkAMAMOLOLohndatenMitarbeiter.QSTGemeinde = _dataGemeinder;
                                    }
                                }
                            }
                            // The row is added even when the municipality lookup finds nothing.
                            _reponse.Add(_lnkAMAMOLOLohndatenMitarbeiter);
                        }
                    }
                    // Sortieren nach Periode
                    if (_reponse != null && _reponse.Count > 0) _reponse = _reponse.ToList().OrderBy(o => o.AMAAPPeriodeID).ToList();
                }
                // Ordered by AMAAPPeriodeID ascending when not empty.
                return _reponse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        /// <summary>
        /// Alle Lohnabrechnungsdaten holen aus der Tabelle AMAMOLOLohndaten
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <returns>ObservableCollection<AMAMOLOLohndatenMitarbeiter></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiter> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts as an empty collection, so unlike the other SelectAll overloads, a null
            // context or a missing table returns empty rather than null.
            ObservableCollection<AMAMOLOLohndatenMitarbeiter> _reponse = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    // The table is only read when TableExist on AOMandantRepositoryCore reports it
                    // present.
                    AOMandantRepositoryCore pRepMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pRepMandantLohn.TableExist<AMAMOLOLohndatenMitarbeiter>() == true)
                    {
                        // Loads every row of the table into memory, without filter or order.
                        _reponse = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(
                          pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking().ToList()
                          );
                    }
                }
                return _reponse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        /// <summary>
        /// Alle Lohnabrechnungsdaten holen aus der Tabelle AMAMOLOLohndaten
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenKopf">AMAMOLOLohndatenKopf</param>
        /// <returns>ObservableCollection<AMAMOLOLohndatenMitarbeiter></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiter> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            // Null when the context or header is missing, or when any of its year, period and run
            // number is zero or below.
            ObservableCollection<AMAMOLOLohndatenMitarbeiter> _reponse = null;
            try
            {
                if (pContextMandantLohn != null && pLohndatenKopf != null && pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0 && pLohndatenKopf.AMALKLaufNr > 0)
                {
                    if (pContextMandantLohn != null)
                    {
                        // Selects the rows of all employees for exactly one payroll run,
                        // identified by year, period and run number from the header. The rows are
                        // sorted in memory by the employee's AMAMIPersonalnummer, ascending. The
                        // Include loads Mitarbeiter so the sort key can be read.
                        _reponse = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(
                            pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                            .Include(m => m.Mitarbeiter)
                            .Where(whereClause => whereClause.AMAKJJahr == pLohndatenKopf.AMAKJJahr
                                && whereClause.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID
                                && whereClause.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr)
                           .ToList().OrderBy(orderBy => orderBy.Mitarbeiter.AMAMIPersonalnummer));
                    }
                }
                return _reponse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        /// <summary>
        /// TMP-Alle Lohnabrechnungsdaten holen aus der Tabelle AMAMOLOLohndaten
        /// !ACHTUNG! Wird nur im temp Modus verwendet zum Hinzufügen eines Mitarbeiters für eine Lohnabrechnung in der Funktion
        ///  LMIAUCTMPAddMitarbeiterLohnabrechnung() - Nur im OnPage verwenden
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenKopf">AMAMOLOLohndatenKopf</param>
        /// <returns>ObservableCollection<AMAMOLOLohndatenMitarbeiter></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiter> SelectAllNurTmpHinzugefuegt(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            // Null under the same conditions as the header-based SelectAll.
            ObservableCollection<AMAMOLOLohndatenMitarbeiter> _reponse = null;
            try
            {
                if (pContextMandantLohn != null && pLohndatenKopf != null && pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0 && pLohndatenKopf.AMALKLaufNr > 0)
                {
                    if (pContextMandantLohn != null)
                    {
                        // The same selection and order as SelectAll with a header, further limited
                        // to rows whose AMALMLohnabrechnungKennzeichnung equals 10.
                        _reponse = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(
                            pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                            .Include(m => m.Mitarbeiter)
                            .Where(whereClause => whereClause.AMAKJJahr == pLohndatenKopf.AMAKJJahr
                                && whereClause.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID
                                && whereClause.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr
                                && whereClause.AMALMLohnabrechnungKennzeichnung == 10)
                           .ToList().OrderBy(orderBy => orderBy.Mitarbeiter.AMAMIPersonalnummer));
                    }
                }
                return _reponse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        /// <summary>
        /// Alle Lohnabrechnungsdaten holen aus der Tabelle AMAMOLOLohndaten vom ausgewählten Mitarbeiter & Lohnabrechnungsjahr
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pAbrechnungsPeriode">AMAMOLOAbrechnungsPeriode</param>
        /// <param name="pMitarbeiterID">Int32</param>
        /// <returns>ObservableCollection<AMAMOLOLohndatenMitarbeiter></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiter> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, int pMitarbeiterID)
        {
            // Null when the context or period is missing or pMitarbeiterID is zero or below.
            ObservableCollection<AMAMOLOLohndatenMitarbeiter> _reponse = null;
            try
            {
                if (pContextMandantLohn != null && pAbrechnungsPeriode != null && pMitarbeiterID > 0)
                {
                    if (pContextMandantLohn != null)
                    {
                        // Returns every run of one employee in one period, not just the latest,
                        // ordered by AMALKLaufNr descending so the newest run comes first;
                        // MitarbeiterQST is loaded with each row. Example: runs 1, 2 and 3 come
                        // back as 3, 2, 1.
                        _reponse = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                            .Include(i => i.MitarbeiterQST)
                            .Where(whereClause => whereClause.AMAKJJahr == pAbrechnungsPeriode.AMAKJJahr &&
                                 whereClause.AMAAPPeriodeID == pAbrechnungsPeriode.AMAAPPeriodeID &&
                                 whereClause.AMAMIMitarbeiterID == pMitarbeiterID)
                             .ToList().OrderByDescending(orderBy => orderBy.AMALKLaufNr));
                    }
                }
                // An existing period with no rows for the employee gives an empty collection, not
                // null.
                return _reponse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

    }
}
