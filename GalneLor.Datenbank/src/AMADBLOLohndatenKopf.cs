/*
 * Reads and writes payroll run header rows (AMAMOLOLohndatenKopf) of a client payroll context,
 * each identified by year, period ID and run number. All members are static and take the context
 * as a parameter. Most of them return an empty or default result, or do nothing, when the context
 * is null or a key value is not positive. Every method with a catch block logs the base exception
 * and rethrows it. Several reads fill the period's label through AMADBLOAbrechnungsPeriode in the
 * user's configured language. Insert takes the next run number from SelectHoechsteLaufNr; the
 * update methods stamp change history and detach Periode around the repository call; the per-run
 * Loeschen checks employee, payout and later-run data before it removes child rows and then the
 * header.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Datenbankklasse für die Lohndaten Tabelle AMAMOLOLohndatenKopf
    /// </summary>
    public class AMADBLOLohndatenKopf
    {
        #region MSSD-Methoden

        #region Public Methoden

        /// <summary>
        /// Queries without tracking the AMALKLaufNr of the first header found for the given year
        /// and returns it. It returns 0 when the context is null, the year is not positive or no
        /// row exists.
        /// </summary>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr)
        {
            int _countLohnlauf = 0;
            try
            {
                // Both conditions must hold for the query to run; otherwise the initial 0 is
                // returned unchanged.
                if (pContextMandantLohn != null && pKalenderjahr > 0)
                {
                    _countLohnlauf = pContextMandantLohn.AMAMOLOLohndatenKopf.Where(whereKlausel => whereKlausel.AMAKJJahr == pKalenderjahr).AsNoTracking().Select(s => s.AMALKLaufNr).FirstOrDefault();

                }
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), false);
                throw _err;
            }

            return _countLohnlauf;
        }

        /// <summary>
        /// Tells whether at least one header exists for the calendar year, using a single Any
        /// query. It returns false for a null context or a year of 0 or less.
        /// </summary>
        public static bool Check(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr)
        {
            bool _check = false;
            try
            {
                if (pContextMandantLohn != null && pKalenderjahr > 0)
                {
                    _check = pContextMandantLohn.AMAMOLOLohndatenKopf.Any(o => o.AMAKJJahr == pKalenderjahr);
                }
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), false);
                throw _err;
            }

            return _check;
        }

        /// <summary>
        /// Looks up the header that matches all three key parts of the given object (year, period
        /// ID and run number), with its Periode loaded. It returns the first match, or null when
        /// there is no match or an argument is null.
        /// </summary>
        public static AMAMOLOLohndatenKopf SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            try
            {
                if (pContextMandantLohn != null && pLohndatenKopf != null)
                {
                    // The loop only serves to take the first element of the materialized result,
                    // because the body returns on its first pass. The key triple should identify
                    // at most one row.
                    foreach (AMAMOLOLohndatenKopf _itemData in pContextMandantLohn.AMAMOLOLohndatenKopf.AsNoTracking().Where(one => one.AMAKJJahr == pLohndatenKopf.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr).Include(i => i.Periode).ToList())
                    {
                        // The label is filled only when the period was actually loaded, so a
                        // header without a period is returned as it is.
                        if (_itemData.Periode != null)
                        {
                            _itemData.Periode.Bezeichnung = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_itemData.Periode, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                        }

                        return _itemData;
                    }
                }

                return null;
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                throw _err;
            }
        }

        /// <summary>
        /// Returns the latest run of a year: the highest period ID and, within it, the highest run
        /// number. Example: rows (period 3, run 1), (3, 2) and (5, 1) give (5, 1), because the
        /// period order comes before the run order. It returns null for a null context, a year of 0
        /// or less, or a year with no rows.
        /// </summary>
        public static AMAMOLOLohndatenKopf SelectNeusterLohnlaufImJahr(AOMandantLohnContextCore pContextMandantLohn, int pJahr, bool pLazyLoadingEnabled)
        {
            try
            {
                if (pContextMandantLohn != null && pJahr > 0)
                {
                    AOMandantRepositoryCore _mandantenRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // retrieve the data and sort in memory
                    AMAMOLOLohndatenKopf _lohndatenKopf = _mandantenRepository.Select<AMAMOLOLohndatenKopf>(one => one.AMAKJJahr == pJahr).OrderBy(o => o.AMAKJJahr)
                                                                                                            .ThenByDescending(o => o.AMAAPPeriodeID)
                                                                                                            .ThenByDescending(o => o.AMALKLaufNr)
                                                                                                            .FirstOrDefault();
                    if (_lohndatenKopf != null)
                    {
                        return _lohndatenKopf;
                    }
                }

                return null;
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                throw _err;
            }
        }

        /// <summary>
        /// Loads every header row without a year filter or a sort. The result is an empty
        /// collection, never null, when the context is null or the table does not exist.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohndatenKopf> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOLohndatenKopf> _collectionLohndatenKopf = new ObservableCollection<AMAMOLOLohndatenKopf>();

            try
            {
                // The table check runs only when the context is not null, because &&
                // short-circuits, so no repository is created for a null context.
                if (pContextMandantLohn != null &&
                    new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOLohndatenKopf>())
                {
                    foreach (AMAMOLOLohndatenKopf _item in (pContextMandantLohn.AMAMOLOLohndatenKopf.AsNoTracking()).ToList())
                    {
                        _collectionLohndatenKopf.Add(_item);
                    }
                }

                return _collectionLohndatenKopf;
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), false);
                throw _err;
            }
        }

        /// <summary>
        /// Nur kompletter kontrollierte Lohnläufe, keine in Bearbeitung, nicht Gesperrt
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenKopf> SelectAlleKontrollierte(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            // The first collection is what the method returns; it stays empty unless the year
            // branch replaces it with a copy of the filtered list below.
            ObservableCollection<AMAMOLOLohndatenKopf> _collectionLohndatenKopf = new ObservableCollection<AMAMOLOLohndatenKopf>();
            ObservableCollection<AMAMOLOLohndatenKopf> _collectionLohndatenKopfSortInMemory = new ObservableCollection<AMAMOLOLohndatenKopf>();

            try
            {
                if (pContextMandantLohn != null && pJahr > 0)
                {
                    // The status filter (30) and the year filter run in the database. The sort
                    // runs after ToList in memory: period ID descending, then run number
                    // descending, so the newest run comes first.
                    foreach (AMAMOLOLohndatenKopf _item in (pContextMandantLohn.AMAMOLOLohndatenKopf.AsNoTracking().Include(p => p.Periode)
                                                                                                             .Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMALKVerarbeitungsStatus == 30))
                                                                                                             .ToList().OrderByDescending(orderBy1 => orderBy1.AMAAPPeriodeID).ThenByDescending(orderBy2 => orderBy2.AMALKLaufNr))
                    {
                        // A run is kept only when its count of employee payslips not yet checked
                        // is zero. This costs one count query per candidate run.
                        if (AMADBLOLohndatenMitarbeiter.CountNochNichtKontrollierteLohnabrechnungen(pContextMandantLohn, _item) == 0)
                        {
                            // Periode is used here without a null check, so every run that reaches
                            // this line needs its period loaded by the Include above.
                            _item.Periode.Bezeichnung = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_item.Periode, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            // db sortiert die Lohnläufe immer aufsteigend
                            _collectionLohndatenKopfSortInMemory.Add(_item);
                        }
                    }

                    // The filtered, sorted items are copied into a new ObservableCollection, which
                    // keeps their order.
                    _collectionLohndatenKopf = new ObservableCollection<AMAMOLOLohndatenKopf>(_collectionLohndatenKopfSortInMemory);
                }

                return _collectionLohndatenKopf;
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                throw _err;
            }
        }

        /// <summary>
        /// Loads all headers of all years with their periods, newest year first and then the
        /// highest period ID. It fills each period's label and a display text made of the year and
        /// the label.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohndatenKopf> SelectAllInklPeriode(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOLohndatenKopf> _collectionLohndatenKopf = new ObservableCollection<AMAMOLOLohndatenKopf>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // ToList loads the rows once. OrderByDescending stays deferred, so each
                    // enumeration sorts the same loaded instances again, and the changes made in
                    // the loop below show up in the collection built from it.
                    var _lohnlauf = (pContextMandantLohn.AMAMOLOLohndatenKopf.AsNoTracking().Include(p => p.Periode)).ToList().OrderByDescending(orderBy1 => orderBy1.AMAKJJahr).ThenByDescending(orderBy2 => orderBy2.AMAAPPeriodeID);

                    foreach (AMAMOLOLohndatenKopf _item in _lohnlauf)
                    {
                        if (_item.Periode != null)
                        {
                            _item.Periode.Bezeichnung = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_item.Periode, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            // Example: a period with AMAKJJahr 2023 and label "X" gets Displaytext
                            // "2023 - X".
                            _item.Periode.Displaytext = _item.Periode.AMAKJJahr.ToString() + " - " + _item.Periode.Bezeichnung;
                        }
                    }

                    // Enumerating _lohnlauf again re-sorts the same objects, so the collection
                    // holds the items whose labels were just set.
                    _collectionLohndatenKopf = new ObservableCollection<AMAMOLOLohndatenKopf>(_lohnlauf);
                }

                return _collectionLohndatenKopf;
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                throw _err;
            }
        }

        /// <summary>
        /// Same as the parameterless SelectAll, but only for one year, with periods included,
        /// labelled and sorted by period ID and then run number, both descending. The result is
        /// empty when the context is null or the year is 0 or less.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohndatenKopf> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            ObservableCollection<AMAMOLOLohndatenKopf> _collectionLohndatenKopf = new ObservableCollection<AMAMOLOLohndatenKopf>();

            try
            {
                if (pContextMandantLohn != null && pJahr > 0)
                {
                    var _lohnlauf = (pContextMandantLohn.AMAMOLOLohndatenKopf.AsNoTracking().Include(p => p.Periode)
                                                                             .Where(whereClause => whereClause.AMAKJJahr == pJahr)).ToList().OrderByDescending(orderBy1 => orderBy1.AMAAPPeriodeID).ThenByDescending(orderBy2 => orderBy2.AMALKLaufNr);

                    foreach (AMAMOLOLohndatenKopf _item in _lohnlauf)
                    {
                        // Unlike SelectAllInklPeriode, this line has no null check on Periode, so
                        // each row of the year needs a loaded period.
                        _item.Periode.Bezeichnung = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_item.Periode, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                    }

                    _collectionLohndatenKopf = new ObservableCollection<AMAMOLOLohndatenKopf>(_lohnlauf);
                }

                return _collectionLohndatenKopf;
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                throw _err;
            }
        }

        /// <summary>
        /// Returns the runs linked to one booking voucher, in ascending run number order. Unlike
        /// the other list reads, it returns null, not an empty collection, when the context is
        /// null.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohndatenKopf> SelectAllLohnlaeufeEinesBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn, int pBuchungsbelegID)
        {
            ObservableCollection<AMAMOLOLohndatenKopf> _collectionLohndatenKopf = null;

            try
            {
                if (pContextMandantLohn != null)
                {
                    _collectionLohndatenKopf = new ObservableCollection<AMAMOLOLohndatenKopf>(pContextMandantLohn.AMAMOLOLohndatenKopf.AsNoTracking().Where(whereClause => whereClause.AMABBBelegID == pBuchungsbelegID).ToList().OrderBy(o => o.AMALKLaufNr));
                }

                return _collectionLohndatenKopf;
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), false);
                throw _err;
            }
        }

        /// <summary>
        /// Returns the highest run number for a year and period, or 0 when none exists, so that
        /// Insert can number the first run of a period as 1. Example: runs 1 and 2 exist, the
        /// method returns 2 and Insert assigns 3.
        /// </summary>
        public static int SelectHoechsteLaufNr(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID)
        {
            int _hoechstelaufNr = 0;

            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && pPeriodeID > 0)
                {
                    // The existence check comes first because Max over an empty sequence of
                    // non-nullable int throws. Without it, the first run of a new period would
                    // fail.
                    if (pContextMandantLohn.AMAMOLOLohndatenKopf.Where(_item => _item.AMAKJJahr == pJahr && _item.AMAAPPeriodeID == pPeriodeID).Select(_item => _item.AMALKLaufNr).Count() > 0)
                    {
                        _hoechstelaufNr = pContextMandantLohn.AMAMOLOLohndatenKopf.Where(_item => _item.AMAKJJahr == pJahr && _item.AMAAPPeriodeID == pPeriodeID).Select(_item => _item.AMALKLaufNr).Max();
                    }
                }

                return _hoechstelaufNr;
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                throw _err;
            }
        }

        /// <summary>
        /// Saves changes to an existing header. The change is skipped without an error when any key
        /// part (year, period ID, run number) is 0 or less. pAufrufAusMigrationDB set to true
        /// leaves the change-history fields as the caller set them.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pLohndatenKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore _repositoryMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0 && pLohndatenKopf.AMALKLaufNr > 0)
                    {
                        // When the caller's object has no creator, the creator and creation date
                        // are read back from the stored row. This keeps the update from writing
                        // empty creation fields over the stored values.
                        if (String.IsNullOrEmpty(pLohndatenKopf.AHIErsteller))
                        {
                            AMAMOLOLohndatenKopf _lohndatenKopf = SelectOne(pContextMandantLohn, pLohndatenKopf);
                            if (_lohndatenKopf != null)
                            {
                                pLohndatenKopf.AHIErsteller = _lohndatenKopf.AHIErsteller;
                                pLohndatenKopf.AHIErstellDatum = _lohndatenKopf.AHIErstellDatum;
                            }
                        }

                        if (!pAufrufAusMigrationDB)
                        {
                            // The modifier fields are set only when the history helper returns an
                            // object; otherwise the values already on the object are kept.
                            ADBHistorie _aDBHistorie = ADBHistorie.SetHistorieForUpdate();
                            if (_aDBHistorie != null)
                            {
                                pLohndatenKopf.AHIAenderer = _aDBHistorie.AHIAenderer;
                                pLohndatenKopf.AHIAenderungsDatum = _aDBHistorie.AHIAenderungsDatum;
                            }
                        }

                        // Before the update, a deep clone is taken so that the Periode reference
                        // can be put back afterwards. Periode is null during the repository call,
                        // so the related period is not part of the update.
                        var _tempLohndatenKopf = pLohndatenKopf.DeepClone<AMAMOLOLohndatenKopf>();
                        pLohndatenKopf.Periode = null;
                        _repositoryMandant.Update(pLohndatenKopf);
                        // After the call, the caller's object holds the clone's Periode again, not
                        // null.
                        pLohndatenKopf.Periode = _tempLohndatenKopf.Periode;
                    }
                }
                catch (Exception _err)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                    throw _err;
                }
            }
        }

        /// <summary>
        /// Resets every run linked to the given booking voucher: status back to 30, the value
        /// SelectAlleKontrollierte filters on, and the voucher link removed. Each run is then saved
        /// with fresh modifier history.
        /// </summary>
        public static void UpdateStatusAndBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOBuchungsbeleg pBuchungsbeleg)
        {
            if (pContextMandantLohn != null && pBuchungsbeleg != null)
            {
                try
                {
                    AOMandantRepositoryCore _repositoryMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The runs come from SelectAllLohnlaeufeEinesBuchungsbeleg through the
                    // voucher's ID. They are copied into a List before the loop changes and saves
                    // each one.
                    foreach (AMAMOLOLohndatenKopf _itemLohndatenKopf in new List<AMAMOLOLohndatenKopf>(SelectAllLohnlaeufeEinesBuchungsbeleg(pContextMandantLohn, pBuchungsbeleg.AMABBBelegID)))
                    {
                        _itemLohndatenKopf.AMALKVerarbeitungsStatus = 30;
                        // Both the foreign key and the navigation property are cleared, so neither
                        // one still points to the voucher when the row is saved.
                        _itemLohndatenKopf.AMABBBelegID = null;
                        _itemLohndatenKopf.Buchungsbeleg = null;

                        // The history snapshot is taken again for each run, so each run gets its
                        // own modification timestamp.
                        ADBHistorie _aDBHistorie = ADBHistorie.SetHistorieForUpdate();
                        if (_aDBHistorie != null)
                        {
                            _itemLohndatenKopf.AHIAenderer = _aDBHistorie.AHIAenderer;
                            _itemLohndatenKopf.AHIAenderungsDatum = _aDBHistorie.AHIAenderungsDatum;
                        }

                        // The same detach-and-restore of Periode as in Update, so the period is
                        // not part of the saved run.
                        var _tempLohndatenKopf = _itemLohndatenKopf.DeepClone<AMAMOLOLohndatenKopf>();
                        _itemLohndatenKopf.Periode = null;
                        _repositoryMandant.Update(_itemLohndatenKopf);
                        _itemLohndatenKopf.Periode = _tempLohndatenKopf.Periode;
                    }
                }
                catch (Exception _err)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), false);
                    throw _err;
                }
            }
        }

        /// <summary>
        /// Inserts a new run as the next run number of its year and period, with all four history
        /// fields set. It returns what the repository's Insert returns, or null when the context or
        /// object is null, or the year or period ID is 0 or less.
        /// </summary>
        public static AMAMOLOLohndatenKopf Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            AMAMOLOLohndatenKopf _lohndatenKopf = null;

            if (pContextMandantLohn != null && pLohndatenKopf != null && pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0)
            {
                try
                {
                    AOMandantRepositoryCore _repositoryMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Any run number the caller set is overwritten. Example: with runs 1 to 3 in
                    // the period, the new run gets 4; in an empty period it gets 1.
                    pLohndatenKopf.AMALKLaufNr = SelectHoechsteLaufNr(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID) + 1;

                    ADBHistorie _aDBHistorie = ADBHistorie.SetHistorieForInsert();
                    // Creator and modifier fields both come from the insert snapshot, so a new row
                    // starts with the same creator and modifier values.
                    pLohndatenKopf.AHIErsteller = _aDBHistorie.AHIErsteller;
                    pLohndatenKopf.AHIErstellDatum = _aDBHistorie.AHIErstellDatum;
                    pLohndatenKopf.AHIAenderer = _aDBHistorie.AHIAenderer;
                    pLohndatenKopf.AHIAenderungsDatum = _aDBHistorie.AHIAenderungsDatum;

                    _lohndatenKopf = _repositoryMandant.Insert(pLohndatenKopf);
                    // After the insert, the licensing entry for the current client ID is updated
                    // with this run.
                    AAPDBLizenzierungLohn.LizenzierungLohnEintragNachfuehren(AALGlobal.GLAktuelleMandantenID, pLohndatenKopf);
                }
                catch (Exception _err)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), false);
                    throw _err;
                }
            }

            return _lohndatenKopf;
        }

        /// <summary>
        /// Inserts many headers in one repository call. Unlike Insert, it assigns no run numbers,
        /// so the items must already carry their keys.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenKopf> pList, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null or empty list does nothing and throws nothing.
                if (pContextMandantLohn != null && pList != null && pList.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        // One snapshot is taken for the whole list, so every item gets the same
                        // creator, modifier and timestamps.
                        ADBHistorie _aDBHistorie = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOLohndatenKopf _item in pList)
                        {
                            _item.AHIErsteller = _aDBHistorie.AHIErsteller;
                            _item.AHIErstellDatum = _aDBHistorie.AHIErstellDatum;
                            _item.AHIAenderer = _aDBHistorie.AHIAenderer;
                            _item.AHIAenderungsDatum = _aDBHistorie.AHIAenderungsDatum;
                        }
                    }

                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The table check comes after the history stamping. When the table is missing,
                    // nothing is inserted, but the items still carry the new history values.
                    if (repository.TableExist<AMAMOLOLohndatenKopf>())
                    {
                        repository.InsertList(pList);
                    }
                }
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), false);
                throw _err;
            }
        }

        /// <summary>
        /// Calls Insert in new mode and Update otherwise. Update runs with its default,
        /// non-migration history handling, and Insert's return value is dropped.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pLohndatenKopf);
                }
                else
                {
                    Update(pContextMandantLohn, pLohndatenKopf);
                }
            }
        }

        /// <summary>
        /// Deletes all header rows of a calendar year in one DeleteWhere call. No checks run and no
        /// child tables are handled here, unlike the per-run Loeschen.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            if (pContextMandantLohn != null && pJahr > 0)
            {
                try
                {
                    AOMandantRepositoryCore _repositoryMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    _repositoryMandant.DeleteWhere<AMAMOLOLohndatenKopf>(one => one.AMAKJJahr == pJahr);
                }
                catch (Exception _err)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                    throw _err;
                }
            }
        }

        /// <summary>
        /// Deletes one run after validation. The returned AALStrukTest has Flag true and an empty
        /// message when the deletion went through; otherwise Flag is false and Message gives the
        /// reason. Flag starts as true, so a head with a key part of 0 or less comes back with Flag
        /// true, and nothing is deleted.
        /// </summary>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            AALStrukTest _aALStrukTest = new AALStrukTest
            {
                Count = null,
                Flag = true,
                Message = string.Empty
            };

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repositoryMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0 && pLohndatenKopf.AMALKLaufNr > 0)
                    {
                        // The first blocking rule: any employee payslip of this run that has
                        // already been checked prevents deletion.
                        if (AMADBLOLohndatenMitarbeiter.CountBereitsKontrollierteLohnabrechnungen(pContextMandantLohn, pLohndatenKopf) > 0)
                        {
                            _aALStrukTest.Message = AOResource.VAL_Lohnlauf_loeschen_Lohnabrechungen_Freigegeben;
                            _aALStrukTest.Flag = false;
                        }
                        else if (AMADBLOLohndatenMitarbeiterAuszahlung.Count(pContextMandantLohn, pLohndatenKopf) > 0)
                        {
                            _aALStrukTest.Message = AOResource.VAL_Lohnlauf_loeschen_Lohnabrechungen_Freigegeben;
                            _aALStrukTest.Flag = false;
                        }

                        // The later-run check runs only when the first two checks passed, so
                        // Message holds a single reason.
                        if (_aALStrukTest.Flag == true)
                        {
                            // Employees who also appear in a later run of the same year block the
                            // deletion. Their list is built into the message.
                            List<AMAMOLOLohndatenMitarbeiter> _mitarbeiter = MitarbeiterInHoeheremLohnlauf(pContextMandantLohn, pLohndatenKopf);
                            if (_mitarbeiter != null && _mitarbeiter.Count > 0)
                            {
                                System.Text.StringBuilder _sb = new System.Text.StringBuilder();
                                _sb.AppendLine(AOResource.VAL_Lohnlauf_loeschen);
                                _sb.AppendLine();

                                foreach (AMAMOLOLohndatenMitarbeiter _itemLohndatenMitarbeiter in _mitarbeiter)
                                {
                                    // Each blocking employee becomes one line such as "- 123 -
                                    // Name Vorname", below the general message and a blank line.
                                    _sb.AppendLine("- " + _itemLohndatenMitarbeiter.AMALMPersonalnummer.ToString() + " - " +
                                                           _itemLohndatenMitarbeiter.AMALMName + " " +
                                                           _itemLohndatenMitarbeiter.AMALMVorname);
                                }

                                _aALStrukTest.Message = _sb.ToString();
                                _aALStrukTest.Flag = false;
                            }
                        }

                        if (_aALStrukTest.Flag == true)
                        {
                            if (AALGlobal.GLDatenbankSystemEnum == AALGlobal.GLEnumDatenbankSystem.MSSD || AALGlobal.GLDatenbankSystemEnum == AALGlobal.GLEnumDatenbankSystem.SLTE)
                            {
                                // Nur diese Kindertabellen wegen Performance nicht per Fremdschlüsselunktion persen Cascade Deleten Remove In SqlServer - kann bei anderen DB nicht verwendet werden, weil Deadlock entsteht   
                                AMADBLOLohndatenLAKind.Loeschen(pContextMandantLohn, pLohndatenKopf);
                                AMADBLOLohndatenLAVorschuss.Loeschen(pContextMandantLohn, pLohndatenKopf);
                                AMADBLOLohndatenMitarbeiterVersicherung.Loeschen(pContextMandantLohn, pLohndatenKopf);
                                AMADBLOLohndatenMitarbeiterAuszahlung.Loeschen(pContextMandantLohn, pLohndatenKopf);
                            }

                            // The advance payments tied to this run get their relation and status
                            // updated, with null and false passed.
                            AMADBLOMitarbeiterVorschuss.MitarbeiterVorschussUpdateBeziehungUndStatus(pContextMandantLohn, pLohndatenKopf, null, false);

                            // The link between QST corrections and this run is updated first, and
                            // then the corrections for the run are deleted.
                            AMADBLOQSTKorrektur.UpdateBeziehungZuLohnlauf(pContextMandantLohn, true, pLohndatenKopf);
                            AMADBLOQSTKorrektur.Loeschen(pContextMandantLohn, pLohndatenKopf);

                            // The pending context changes are saved before the header is deleted
                            // through the repository.
                            pContextMandantLohn.SaveChanges();

                            _repositoryMandant.Delete(pLohndatenKopf);
                        }
                    }
                }
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                throw _err;
            }

            return _aALStrukTest;
        }

        /// <summary>
        /// Lists the employee rows of the given run for which the same employee, with the same
        /// EinAustrittID, has a row in a later run of the same year. Example: for period 4, run 2,
        /// a row in period 4, run 3 or period 5, run 1 counts, but a row in period 4, run 1 does
        /// not.
        /// </summary>
        public static List<AMAMOLOLohndatenMitarbeiter> MitarbeiterInHoeheremLohnlauf(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            List<AMAMOLOLohndatenMitarbeiter> _mitarbeiterLohn = new List<AMAMOLOLohndatenMitarbeiter>();

            try
            {
                // The run's employee rows are loaded before the null check on the context, so
                // SelectAll is called even when the context is null.
                List<AMAMOLOLohndatenMitarbeiter> _collectionLohndatenMitarbeiterTmp = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAll(pContextMandantLohn, pLohndatenKopf));

                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repositoryMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (AMAMOLOLohndatenMitarbeiter _itemLohndatenMitarbeiter in _collectionLohndatenMitarbeiterTmp)
                    {
                        // "Later" means a higher period ID, or the same period ID with a higher
                        // run number. Each employee costs one count query.
                        if (_repositoryMandant.Count<AMAMOLOLohndatenMitarbeiter>(one => one.AMAKJJahr == pLohndatenKopf.AMAKJJahr && one.AMAMIMitarbeiterID == _itemLohndatenMitarbeiter.AMAMIMitarbeiterID && one.AMALMEinAustrittID == _itemLohndatenMitarbeiter.AMALMEinAustrittID && (one.AMAAPPeriodeID > pLohndatenKopf.AMAAPPeriodeID || (one.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && one.AMALKLaufNr > pLohndatenKopf.AMALKLaufNr))) > 0)
                        {
                            _mitarbeiterLohn.Add(_itemLohndatenMitarbeiter);
                        }
                    }
                }
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), true);
                throw _err;
            }

            return _mitarbeiterLohn;
        }

        #endregion

        #endregion
    }
}
