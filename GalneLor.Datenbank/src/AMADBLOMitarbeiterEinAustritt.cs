/*
 * Reads and writes the employment entry/exit records of employees, each row identified by an
 * employee ID plus a per-employee AMAAEEinAustrittID. Most methods build a fresh
 * AOMandantRepositoryCore on the passed context for each call, though a few query the context's
 * set directly. The date queries treat a period as relevant when its entry date is on or before
 * the boundary and its exit date is null or on or after it. SelectGesammteBeschaeftigungNeu builds
 * a yearly span from the range query and falls back to SelectGesammteBeschaeftigung. Insert gets
 * its ID from SelectHoechsteEinAustrittID, Update reads the stored row through SelectOne, and most
 * methods log the base exception and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

using Microsoft.EntityFrameworkCore;

using GalneLor.Global;
using GalneLor.Model;


namespace GalneLor.Datenbank
{
    /// <summary>Die Klasse implementiert die Datenbankzugriffe auf DataTable AMAMOLOMitarbeiterEinAustritt</summary>    
    public class AMADBLOMitarbeiterEinAustritt
    {
        #region Methoden

        #region Methoden Select

        /// <summary>Read One</summary>
        public static AMAMOLOMitarbeiterEinAustritt SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt)
        {
            // Matches on both key parts; the loop returns its first item, so this acts like
            // FirstOrDefault and yields null when nothing matches or either argument is null.
            try
            {
                if (pContextMandantLohn != null && pMitarbeiterEinAustritt != null)
                {
                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (AMAMOLOMitarbeiterEinAustritt _mitarbeiterEinAustritt in _mandantRepository.Select<AMAMOLOMitarbeiterEinAustritt>(one => one.AMAMIMitarbeiterID == pMitarbeiterEinAustritt.AMAMIMitarbeiterID && one.AMAAEEinAustrittID == pMitarbeiterEinAustritt.AMAAEEinAustrittID))
                    {
                        return _mitarbeiterEinAustritt;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // Logging the base exception records the innermost cause, and the rethrow still
                // hands the failure to the caller; every catch block in this class follows the
                // same pattern.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }


        /// <summary> Abfrage der letzten Zeile auf der Tabelle AMAMOLOMitarbeiterEinAustritt sortiert nach Datum</summary>
        public static AMAMOLOMitarbeiterEinAustritt SelectOneNeusteBeschaeftigungsDauer(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Stays null when either argument is null, so callers must handle null for both
            // missing input and an employee without records.
            AMAMOLOMitarbeiterEinAustritt _res = null;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null)
                {
                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Descending entry date makes the first row the most recently started period,
                    // whether or not it has an exit date; past periods with later exits are not
                    // preferred.
                    _res = _mandantRepository.Select<AMAMOLOMitarbeiterEinAustritt>(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID)
                                .OrderByDescending(orderby => orderby.AMAAEDatumEintritt)
                                .FirstOrDefault();
                }

                return _res;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }


        /// <summary>Abfrage der eine Zeile auf der tabelle AMAMOLOMitarbeiterEinAustritt anhand von Datum (Stichtag)</summary>
        public static AMAMOLOMitarbeiterEinAustritt SelectOneBeschaeftigungsAnhandDatum(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, DateTime? pDatum)
        {
            List<AMAMOLOMitarbeiterEinAustritt> _res = null;
            AMAMOLOMitarbeiterEinAustritt _resOne = null;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null && pDatum != null)
                {
                    AOMandantRepositoryCore _DBrepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Keeps only periods started on or before pDatum, newest first, and returns
                    // the first without checking the exit date. Example: periods from 2019-01-01
                    // (exit 2019-06-30) and 2021-03-01 with pDatum 2020-01-01 give the 2019 row,
                    // although it had already ended.
                    _res = new List<AMAMOLOMitarbeiterEinAustritt>(_DBrepository.Select<AMAMOLOMitarbeiterEinAustritt>(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID && whereClause.AMAAEDatumEintritt <= pDatum).OrderByDescending(orderby => orderby.AMAAEDatumEintritt));

                    if (_res != null && _res.Count > 0)
                    {
                        return _res[0];
                    }
                }
                // _resOne is never assigned in this method, so every path that does not return
                // _res[0] returns null, including a null pDatum.
                return _resOne;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }


        /// <summary>Abfrage der eine Zeile auf der tabelle AMAMOLOMitarbeiterEinAustritt anhand von Datum (Stichtag)</summary>
        public static AMAMOLOMitarbeiterEinAustritt SelectOneBeschaeftigungsDauerAnhandDatum(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, DateTime pDatum)
        {
            List<AMAMOLOMitarbeiterEinAustritt> _res = null;
            AMAMOLOMitarbeiterEinAustritt _resOne = null;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null)
                {
                    AOMandantRepositoryCore _DBrepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Uses the same query as SelectOneBeschaeftigungsAnhandDatum but then requires
                    // the period to still cover pDatum, checked in the loop below from the newest
                    // start backwards.
                    _res = new List<AMAMOLOMitarbeiterEinAustritt>(_DBrepository.Select<AMAMOLOMitarbeiterEinAustritt>(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID && whereClause.AMAAEDatumEintritt <= pDatum).OrderByDescending(orderby => orderby.AMAAEDatumEintritt));

                    if (_res != null && _res.Count > 0)
                    {
                        foreach (AMAMOLOMitarbeiterEinAustritt _anstellung in _res)
                        {
                            // An open period with no exit date covers every date from its start
                            // on, so it is taken at once.
                            if (_anstellung.AMAAEDatumAustritt == null)
                            {
                                _resOne = _anstellung;
                                return _resOne;
                            }
                            // The comparison includes the exit day itself. With the 2019 example
                            // and pDatum 2020-01-01, the exit 2019-06-30 is earlier, so nothing
                            // matches and null is returned.
                            if (_anstellung.AMAAEDatumAustritt >= pDatum)
                            {
                                _resOne = _anstellung;
                                return _resOne;
                            }
                        }
                    }
                }
                return _resOne;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }


        /// <summary>Abfrage alle Beschäftigungsdaten anhang von Datum</summary>
        public static List<AMAMOLOMitarbeiterEinAustritt> SelectAlleBeschaeftigungsDauerAnhandDatum(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, DateTime pVonDatum, DateTime pBisDatum)
        {
            List<AMAMOLOMitarbeiterEinAustritt> _res = null;
            // Created before the try block, so callers get an empty list rather than null when the
            // arguments are null or nothing overlaps.
            List<AMAMOLOMitarbeiterEinAustritt> _resList = new List<AMAMOLOMitarbeiterEinAustritt>();

            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null)
                {
                    AOMandantRepositoryCore _DBrepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Together with the exit check below, this is an overlap test against
                    // pVonDatum to pBisDatum. Example for 2020-01-01 to 2020-12-31: a period from
                    // 2019-05-01 to 2020-02-15 is kept, one starting 2021-01-01 is dropped here,
                    // and one ending 2019-12-31 is dropped below. The result keeps the descending
                    // entry order.
                    _res = new List<AMAMOLOMitarbeiterEinAustritt>(_DBrepository.Select<AMAMOLOMitarbeiterEinAustritt>(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID && whereClause.AMAAEDatumEintritt <= pBisDatum).OrderByDescending(orderby => orderby.AMAAEDatumEintritt));

                    if (_res != null && _res.Count > 0)
                    {
                        foreach (AMAMOLOMitarbeiterEinAustritt _anstellung in _res)
                        {
                            if (_anstellung.AMAAEDatumAustritt == null)
                            {
                                _resList.Add(_anstellung);
                            }
                            else
                            {
                                if (_anstellung.AMAAEDatumAustritt >= pVonDatum)
                                {
                                    _resList.Add(_anstellung);
                                }
                            }
                        }
                    }
                }
                return _resList;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }


        /// <summary>Abfrage der gesamtte Beschäftigungsdauer für Lohndatenermittlung u.s.w(Kalenderjahr)</summary>
        public static AMAMOLOMitarbeiterEinAustritt SelectGesammteBeschaeftigungNeu(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pKalenderJahr)
        {
            // Returned as a new, empty record when the context is null, so callers never receive
            // null from this method on that path.
            AMAMOLOMitarbeiterEinAustritt _MitarbeiterEinAustritt = new AMAMOLOMitarbeiterEinAustritt();
            List<AMAMOLOMitarbeiterEinAustritt> _MitarbeiterEinAustrittList = new List<AMAMOLOMitarbeiterEinAustritt>();
            DateTime _minDatum;
            DateTime _maxDatum;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // These bounds cover the calendar year pKalenderJahr. A year outside the
                    // DateTime range makes the constructor throw, and the catch below logs and
                    // rethrows that.
                    _minDatum = new DateTime(pKalenderJahr, 1, 1);
                    _maxDatum = new DateTime(pKalenderJahr, 12, 31);

                    // A stub employee holding only the ID is enough, because the range query reads
                    // nothing but AMAMIMitarbeiterID from it.
                    var _MitarbeiterEinAustrittList1 = SelectAlleBeschaeftigungsDauerAnhandDatum(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID }, _minDatum, _maxDatum);
                    if (_MitarbeiterEinAustrittList1 != null && _MitarbeiterEinAustrittList1.Count > 0)
                    {
                        // Re-sorted ascending, so First below is the earliest start and Last is
                        // the latest start among the periods touching the year.
                        _MitarbeiterEinAustrittList1 = new List<AMAMOLOMitarbeiterEinAustritt>(_MitarbeiterEinAustrittList1.OrderBy(o => o.AMAAEDatumEintritt));

                        foreach (AMAMOLOMitarbeiterEinAustritt _einAustritt in _MitarbeiterEinAustrittList1)
                        {
                            if(_einAustritt.AMAAEDatumAustritt == null)
                            {
                                _MitarbeiterEinAustrittList.Add(_einAustritt);
                            }
                            else
                            {
                                if(_einAustritt.AMAAEDatumAustritt >= _minDatum)
                                {
                                    _MitarbeiterEinAustrittList.Add(_einAustritt);
                                }
                            }


                        }
                    }

                    if (_MitarbeiterEinAustrittList != null && _MitarbeiterEinAustrittList.Count > 0) // das Datum vom ersten Tag und letzten Tag
                    {
                        // The span runs from the earliest entry to the exit of the latest-started
                        // period, which is null if that period is still open. Example for 2020:
                        // periods 2019-05-01 to 2020-02-15 and 2020-04-01 with no exit give entry
                        // 2019-05-01 and a null exit. Gaps between periods are not represented,
                        // and only these two fields are set.
                        _MitarbeiterEinAustritt.AMAAEDatumEintritt = _MitarbeiterEinAustrittList.First().AMAAEDatumEintritt;
                        _MitarbeiterEinAustritt.AMAAEDatumAustritt = _MitarbeiterEinAustrittList.Last().AMAAEDatumAustritt;
                    }
                    else
                    {
                        // When no period touches the year, the span over the employee's whole
                        // history is used instead, and it may lie entirely outside the requested
                        // year.
                        _MitarbeiterEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectGesammteBeschaeftigung(pContextMandantLohn, pMitarbeiterID);
                    }

                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
            return _MitarbeiterEinAustritt;
        }


        /// <summary>Abfrage der gesamtte Beschäftigungsdauer für Lohndatenermittlung u.s.w</summary>
        public static AMAMOLOMitarbeiterEinAustritt SelectGesammteBeschaeftigung(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID)
        {
            // Only the two date fields are filled below; without any rows the returned record
            // keeps its default values.
            AMAMOLOMitarbeiterEinAustritt _Mitarbeiter = new AMAMOLOMitarbeiterEinAustritt();
            IOrderedEnumerable<AMAMOLOMitarbeiterEinAustritt> _MitarbeiterEinAustrittList = null;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Reads the set directly without tracking. ToList loads all of the employee's
                    // rows before OrderBy, so the sorting happens in memory.
                    _MitarbeiterEinAustrittList = pContextMandantLohn.AMAMOLOMitarbeiterEinAustritt
                                                                     .AsNoTracking()
                                                                     .Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID)
                                                                     .ToList()
                                                                     .OrderBy(orderBy => orderBy.AMAAEDatumEintritt);

                    if (_MitarbeiterEinAustrittList != null && _MitarbeiterEinAustrittList.Any()) // das Datum vom ersten Tag und letzten Tag
                    {
                        // As in the yearly method, the exit comes from the latest-started row, not
                        // from the largest exit date; an open last period yields a null exit.
                        _Mitarbeiter.AMAAEDatumEintritt = _MitarbeiterEinAustrittList.First().AMAAEDatumEintritt;
                        _Mitarbeiter.AMAAEDatumAustritt = _MitarbeiterEinAustrittList.Last().AMAAEDatumAustritt;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
            return _Mitarbeiter;
        }
        #endregion Methoden Select


        #region Methoden Read

        /// <summary>Read All</summary>        
        public static ObservableCollection<AMAMOLOMitarbeiterEinAustritt> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOMitarbeiterEinAustritt> _listMitarbeiterEinAustritt = new ObservableCollection<AMAMOLOMitarbeiterEinAustritt>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // If the table does not exist, an empty collection is returned and no query is
                    // issued.
                    if (_mandantRepository.TableExist<AMAMOLOMitarbeiterEinAustritt>())
                    {
                        List<AMAMOLOMitarbeiterEinAustritt> _listLMitarbeiterEinAustritt = _mandantRepository.Select<AMAMOLOMitarbeiterEinAustritt>().ToList();
                        _listMitarbeiterEinAustritt.Clear();
                        foreach (AMAMOLOMitarbeiterEinAustritt _item in _listLMitarbeiterEinAustritt)
                        {
                            _listMitarbeiterEinAustritt.Add(_item);
                        }
                    }
                }
                return _listMitarbeiterEinAustritt;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>Read All</summary>        
        public static ObservableCollection<AMAMOLOMitarbeiterEinAustritt> SelectAllELMAHV(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOMitarbeiterEinAustritt> _listMitarbeiterEinAustritt = new ObservableCollection<AMAMOLOMitarbeiterEinAustritt>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (_mandantRepository.TableExist<AMAMOLOMitarbeiterEinAustritt>())
                    {
                        List<AMAMOLOMitarbeiterEinAustritt> _listMitarbeiterEinAustrittAux;

                        // Selects rows where AMAAEEintrittAnAHVMelden is true and
                        // AMAAEEintrittAHVGemeldetAm is still null, or the same pair holds for the
                        // exit fields. Both Includes load the employee and its
                        // AMAMOListVersicherung along with each row.
                        IQueryable<AMAMOLOMitarbeiterEinAustritt> _where = pContextMandantLohn.AMAMOLOMitarbeiterEinAustritt
                            .AsNoTracking()
                            .Include(i => i.Mitarbeiter)
                            .Include(i => i.Mitarbeiter.AMAMOListVersicherung)
                            .Where(w => (w.AMAAEEintrittAnAHVMelden == true && w.AMAAEEintrittAHVGemeldetAm == null) ||
                                        (w.AMAAEAustrittAnAHVMelden == true && w.AMAAEAustrittAHVGemeldetAm == null));

                        // The rows are untracked, so changes to them reach the database only
                        // through an explicit call such as Update, which clears the loaded
                        // Mitarbeiter before saving.
                        _listMitarbeiterEinAustrittAux = _where.ToList();

                        _listMitarbeiterEinAustritt.Clear();
                        foreach (AMAMOLOMitarbeiterEinAustritt _item in _listMitarbeiterEinAustrittAux)
                        {
                            _listMitarbeiterEinAustritt.Add(_item);
                        }
                    }
                }
                return _listMitarbeiterEinAustritt;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }


        /// <summary>Read AMAMOLOMitarbeiterEinAustritt</summary>        
        public static ObservableCollection<AMAMOLOMitarbeiterEinAustritt> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            ObservableCollection<AMAMOLOMitarbeiterEinAustritt> _listMitarbeiterEinAustritt = new ObservableCollection<AMAMOLOMitarbeiterEinAustritt>();

            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null)
                {
                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The employee's periods are returned newest first; unlike the parameterless
                    // SelectAll, there is no table existence check here.
                    var _MitarbeiterEinAustritt1 = _mandantRepository.Select<AMAMOLOMitarbeiterEinAustritt>(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).OrderByDescending(orderby => orderby.AMAAEDatumEintritt);

                    _listMitarbeiterEinAustritt.Clear();
                    foreach (AMAMOLOMitarbeiterEinAustritt _item in _MitarbeiterEinAustritt1)
                    {
                        _listMitarbeiterEinAustritt.Add(_item);
                    }
                }
                return _listMitarbeiterEinAustritt;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion Methode Read


        #region Methoden SelectCount

        /// <summary>Ermittelt die höchste EinAustritt ID</summary>
        public static int SelectHoechsteEinAustrittID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt)
        {
            int _einAustrittID = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterEinAustritt != null)
                {
                    // Checking the count first avoids Max on an empty sequence, which throws in
                    // LINQ. The method therefore returns 0 for an employee with no rows, and that
                    // employee's first insert gets ID 1. The check and the Max run as two separate
                    // queries.
                    if (pContextMandantLohn.AMAMOLOMitarbeiterEinAustritt.Where(_mitarbeiterEinAustritt => _mitarbeiterEinAustritt.AMAMIMitarbeiterID == pMitarbeiterEinAustritt.AMAMIMitarbeiterID).Select(_mitarbeiterEinAustritt => _mitarbeiterEinAustritt.AMAAEEinAustrittID).Count() > 0)
                    {
                        _einAustrittID = pContextMandantLohn.AMAMOLOMitarbeiterEinAustritt.Where(_mitarbeiterEinAustritt => _mitarbeiterEinAustritt.AMAMIMitarbeiterID == pMitarbeiterEinAustritt.AMAMIMitarbeiterID).Select(_mitarbeiterEinAustritt => _mitarbeiterEinAustritt.AMAAEEinAustrittID).Max();
                    }
                }
                return _einAustrittID;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion Methoden SelectCount


        #region Methoden Write

        /// <summary>INS or UPD CommandType AMAMOLOMitarbeiterEinAustritt.</summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt, bool pNeuModus)
        {
            // A null context does nothing and gives no error. pNeuModus chooses between Insert,
            // which assigns a new ID, and Update, which needs both key parts to be positive. The
            // inserted record Insert returns is discarded here.
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pMitarbeiterEinAustritt);
                }
                else
                {
                    Update(pContextMandantLohn, pMitarbeiterEinAustritt);
                }
            }
        }


        /// <summary>Update CommandType AMAMOLOMitarbeiterEinAustritt.</summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pMitarbeiterEinAustritt != null)
            {
                try
                {
                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // A non-positive key part or a null entry date makes the update a silent
                    // no-op, with no exception and no message.
                    if (pMitarbeiterEinAustritt.AMAMIMitarbeiterID > 0 && pMitarbeiterEinAustritt.AMAAEEinAustrittID > 0)
                    {
                        if (pMitarbeiterEinAustritt.AMAAEDatumEintritt != null)
                        {
                            // When the incoming object has no creator, the creator and creation
                            // date are copied from the stored row so the update does not blank
                            // them; this reads the database before writing.
                            if (String.IsNullOrEmpty(pMitarbeiterEinAustritt.AHIErsteller))
                            {
                                var _mitarbeiterEinAustritt = SelectOne(pContextMandantLohn, pMitarbeiterEinAustritt);
                                if (_mitarbeiterEinAustritt != null)
                                {
                                    pMitarbeiterEinAustritt.AHIErsteller = _mitarbeiterEinAustritt.AHIErsteller;
                                    pMitarbeiterEinAustritt.AHIErstellDatum = _mitarbeiterEinAustritt.AHIErstellDatum;
                                    _mitarbeiterEinAustritt = null;
                                }
                            }
                            // The migration path skips the stamp and keeps whatever change fields
                            // the incoming object already carries.
                            if (pAufrufAusMigrationDB == false)
                            {
                                ADBHistorie _aHistorie = ADBHistorie.SetHistorieForUpdate();
                                if (_aHistorie != null)
                                {
                                    pMitarbeiterEinAustritt.AHIAenderer = _aHistorie.AHIAenderer;
                                    pMitarbeiterEinAustritt.AHIAenderungsDatum = _aHistorie.AHIAenderungsDatum;
                                    _aHistorie = null;
                                }
                            }
                            // Clearing the navigation keeps the linked employee object from being
                            // passed along with the row to the repository update.
                            pMitarbeiterEinAustritt.Mitarbeiter = null;
                            _mandantRepository.Update(pMitarbeiterEinAustritt);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }


        /// <summary>Insert CommandType AMAMOLOMitarbeiterEinAustritt.</summary>
        public static AMAMOLOMitarbeiterEinAustritt Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt)
        {
            AMAMOLOMitarbeiterEinAustritt _dbReturn = null;

            if (pContextMandantLohn != null && pMitarbeiterEinAustritt != null)
            {
                if (pMitarbeiterEinAustritt.AMAAEDatumEintritt != null)
                {
                    try
                    {
                        AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                        // The new ID is the employee's highest existing ID plus one, read in a
                        // separate query before the insert. Example: existing IDs 1, 2 and 5 give
                        // 6. IDs are counted per employee, not across the table.
                        pMitarbeiterEinAustritt.AMAAEEinAustrittID = SelectHoechsteEinAustrittID(pContextMandantLohn, pMitarbeiterEinAustritt) + 1;

                        // All four history fields come from one insert stamp, so creator and
                        // changer match right after insertion.
                        var _historie = ADBHistorie.SetHistorieForInsert();
                        pMitarbeiterEinAustritt.AHIErsteller = _historie.AHIErsteller;
                        pMitarbeiterEinAustritt.AHIErstellDatum = _historie.AHIErstellDatum;
                        pMitarbeiterEinAustritt.AHIAenderer = _historie.AHIAenderer;
                        pMitarbeiterEinAustritt.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                        _historie = null;
                        // Receives the repository's result; it stays null when the context, the
                        // record or the entry date is null.
                        _dbReturn = _mandantRepository.Insert(pMitarbeiterEinAustritt);
                    }
                    catch (Exception ex)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                        throw ex;
                    }
                }
            }
            return _dbReturn;
        }


        /// <summary>Insert Liste mit Mitarbeiter </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiterEinAustritt> pListMitarbeiterEinAustritt, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null or empty list does nothing.
                if (pContextMandantLohn != null && pListMitarbeiterEinAustritt != null && pListMitarbeiterEinAustritt.Count > 0)
                {
                    // With pSetHistorieFelder true, one stamp is shared by the whole batch, so
                    // every row gets the same creator and time. With false, the history values the
                    // caller supplied are kept.
                    if (pSetHistorieFelder == true)
                    {
                        ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOMitarbeiterEinAustritt _anstellung in pListMitarbeiterEinAustritt)
                        {
                            _anstellung.AHIErsteller = _historie.AHIErsteller;
                            _anstellung.AHIErstellDatum = _historie.AHIErstellDatum;
                            _anstellung.AHIAenderer = _historie.AHIAenderer;
                            _anstellung.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                            // The navigation is cleared in both branches, so only the rows
                            // themselves are handed to the repository.
                            _anstellung.Mitarbeiter = null;
                        }
                        _historie = null;
                    }
                    else
                    {
                        foreach (AMAMOLOMitarbeiterEinAustritt _anstellung in pListMitarbeiterEinAustritt)
                        {
                            _anstellung.Mitarbeiter = null;
                        }
                    }

                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // If the table is missing, nothing is inserted, but the list's entities have
                    // already been changed above.
                    if (_mandantRepository.TableExist<AMAMOLOMitarbeiterEinAustritt>())
                    {
                        _mandantRepository.InsertList(pListMitarbeiterEinAustritt);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }


        /// <summary>Delete Field CommandType AMAMOLOMitarbeiterEinAustritt where PK and TK.</summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, ObservableCollection<AMAMOLOMitarbeiterEinAustritt> pMitarbeiterEinAustritt)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // A null collection throws here and is logged and rethrown. Rows whose
                    // employee ID is not positive are skipped. Unlike the single-record overload,
                    // nothing is checked against payroll data.
                    foreach (AMAMOLOMitarbeiterEinAustritt _MitarbeiterEinAustritt in pMitarbeiterEinAustritt)
                    {
                        if (_MitarbeiterEinAustritt.AMAMIMitarbeiterID > 0)
                        {
                            _mandantRepository.Delete(_MitarbeiterEinAustritt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }


        /// <summary>Delete Field CommandType AMAMOLOMitarbeiterEinAustritt where TK.</summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            if (pContextMandantLohn != null && pMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // Removes all of the employee's entry/exit rows with one predicate delete;
                        // an employee ID of zero or less deletes nothing.
                        _mandantRepository.DeleteWhere<AMAMOLOMitarbeiterEinAustritt>(one => one.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }


        /// <summary>Delete Field CommandType AMAMOLOMitarbeiterEinAustritt where PK.</summary>
        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterEinAustritt pMitarbeiterEinAustritt)
        {
            string _strMessage = string.Empty;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterEinAustritt != null)
                {
                    AOMandantRepositoryCore _mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pMitarbeiterEinAustritt.AMAMIMitarbeiterID > 0 && pMitarbeiterEinAustritt.AMAAEEinAustrittID > 0)
                    {
                        // Counts the payroll data linked to this record. Any positive count blocks
                        // the deletion and returns the resource message; a count of zero deletes
                        // the row.
                        int _Count = AMADBLOLohndatenMitarbeiter.Count(pContextMandantLohn, pMitarbeiterEinAustritt);
                        if (_Count > 0)
                        {
                            _strMessage = GalneLor.Resources.Resources.AOResource.VAL_EinAustritt_InLohnabrechnnung_loeschen;
                        }
                        if (_Count == 0)
                        {
                            pMitarbeiterEinAustritt.Mitarbeiter = null;
                            _mandantRepository.Delete(pMitarbeiterEinAustritt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
            // The message stays at its initial value when the record was deleted and also when the
            // arguments or keys were invalid, so it does not prove that a deletion happened.
            return _strMessage;
        }

        #endregion Methoden Write

        #endregion Methoden
    }
}
