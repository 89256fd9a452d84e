/*
 * Static helpers that read, filter, write and delete per-employee wage-type rows
 * (AMAMOLOMitarbeiterLA) in a mandant payroll EF Core context, keyed by year, employee ID and
 * wage-type number. Reads go either straight through the context's DbSet with AsNoTracking and
 * Include, or through an AOMandantRepositoryCore built over the same context. Most read paths then
 * fill DisplayBetrag from the related Lohnart and the stored amount via
 * AALGlobalLohn.LohnartBerechnenVorzeichen, so those paths need the Lohnart loaded. Writes stamp
 * history fields from ADBHistorie, and inserts clear the Mitarbeiter and Lohnart navigations
 * before handing rows to the repository.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using GalneLor.Model;
using GalneLor.Global;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Holds no fields, so every call works only on the context and objects passed in.
    /// </summary>
    public class AMADBLOMitarbeiterLA
    {
        /// <summary>
        /// Looks up the row whose year, employee ID and wage-type number equal those of pObject,
        /// loading Lohnart and Mitarbeiter untracked. Returns null when either argument is null or
        /// nothing matches. Update uses it to recover the stored creator fields.
        /// </summary>
        public static AMAMOLOMitarbeiterLA SelectOne(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOMitarbeiterLA? pObject)
        {
            try
            {
                if (pContextMandantLohn != null && pObject != null)
                {
                    // The loop returns on its first pass, so it behaves like FirstOrDefault over
                    // the materialized list. If several rows matched, only the first in query
                    // order is returned.
                    foreach (AMAMOLOMitarbeiterLA _objectData in pContextMandantLohn.AMAMOLOMitarbeiterLA.AsNoTracking()
                                                                                                          .Include(i => i.Lohnart)
                                                                                                          .Include(i => i.Mitarbeiter).Where(w => w.AMAKJJahr == pObject.AMAKJJahr && w.AMAMIMitarbeiterID == pObject.AMAMIMitarbeiterID && w.AMALALohnartNr == pObject.AMALALohnartNr).ToList())
                    {
                        if (_objectData.Lohnart != null)
                        {
                            _objectData.Lohnart = _objectData.Lohnart;
                            _objectData.Mitarbeiter = _objectData.Mitarbeiter;
                            // DisplayBetrag is filled only when the wage type was loaded. A row
                            // without Lohnart is returned with DisplayBetrag as it came from the
                            // query.
                            _objectData.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(_objectData.Lohnart, _objectData.AMAMLBetrag);
                        }
                        return _objectData;
                    }
                }
                return null;
            }
            catch (Exception _exp)
            {
                // Logs the text of the innermost exception at Error level, then lets the caller
                // see the failure by rethrowing.
                AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                throw _exp;
            }
        }
        /// <summary>
        /// Finds the row for one employee, wage-type number and year whose wage type carries the
        /// pre-entry flag AMALAVorerfassung. It returns that row only if
        /// IsLohnartInAbrechnungsperiode accepts the wage type for pPeriodeID. A null context or
        /// employee, pJahr of 0 or less, or pLohnartNr of 0 or less gives null without querying.
        /// </summary>
        public static AMAMOLOMitarbeiterLA SelectOneIncludeVorerfassung(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOMitarbeiter? pMitarbeiter, int pLohnartNr, int pJahr, int pPeriodeID)
        {
            bool _ok = false;
            if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiter != null && pLohnartNr > 0)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The condition on Lohnart.AMALAVorerfassung is part of the Where, so rows
                    // whose wage type is not flagged never leave the query.
                    foreach (AMAMOLOMitarbeiterLA _objectData in pContextMandantLohn.AMAMOLOMitarbeiterLA.AsNoTracking()
                                .Include(i => i.Mitarbeiter)
                                .Include(i => i.Lohnart).AsNoTracking()
                                .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                      && whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID
                                                      && whereClause.AMALALohnartNr == pLohnartNr
                                                      && whereClause.Lohnart.AMALAVorerfassung == true).ToList())
                    {
                        if (_objectData.Lohnart != null)
                        {
                            // _ok stays false when Lohnart is null, so such a row leads to a null
                            // result below.
                            _ok = AALGlobalLohn.IsLohnartInAbrechnungsperiode(_objectData.Lohnart, pPeriodeID);
                            if (_ok)
                            {
                                _objectData.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(_objectData.Lohnart, _objectData.AMAMLBetrag);
                            }
                        }
                        // Only the first row of the result is examined. It is returned when its
                        // wage type lies in the period, otherwise null is returned; no later row
                        // is tried.
                        if (_ok)
                        {
                            return _objectData;
                        }
                        return null;
                    }
                }
                catch (Exception _exp)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString(), false);
                    throw _exp;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads every row of the table untracked, without navigations and without computing
        /// DisplayBetrag. This happens only when the repository reports that the table exists. A
        /// null context or a missing table yields an empty collection, not null.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLA> SelectAll(AOMandantLohnContextCore? pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOMitarbeiterLA> lstReturn = new ObservableCollection<AMAMOLOMitarbeiterLA>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (_repository.TableExist<AMAMOLOMitarbeiterLA>() == true)
                    {
                        // No Include is used here, so Lohnart and Mitarbeiter are not loaded by
                        // this query.
                        List<AMAMOLOMitarbeiterLA> objectDatas = pContextMandantLohn.AMAMOLOMitarbeiterLA.AsNoTracking().ToList();
                        lstReturn = new ObservableCollection<AMAMOLOMitarbeiterLA>();
                        lstReturn.Clear();
                        foreach (AMAMOLOMitarbeiterLA _objectData in objectDatas)
                        {
                            lstReturn.Add(_objectData);
                        }
                    }
                }
                return lstReturn;
            }
            catch (Exception _exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString(), false);
                throw _exp;
            }
        }

        /// <summary>
        /// Returns all rows whose year and wage-type number match pLohnart, read through the
        /// repository's Select. A null context or null pLohnart yields an empty collection.
        /// DisplayBetrag is not computed here.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLA> SelectAll(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOLohnart? pLohnart)
        {
            ObservableCollection<AMAMOLOMitarbeiterLA> lstReturn = new ObservableCollection<AMAMOLOMitarbeiterLA>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pLohnart != null)
                    {
                        List<AMAMOLOMitarbeiterLA> objectDatas = _repository.Select<AMAMOLOMitarbeiterLA>()
                                                                            .Where(w => w.AMAKJJahr == pLohnart.AMAKJJahr && w.AMALALohnartNr == pLohnart.AMALALohnartNr)
                                                                            .ToList();
                        lstReturn.Clear();
                        foreach (AMAMOLOMitarbeiterLA _objectData in objectDatas)
                        {
                            lstReturn.Add(_objectData);
                        }
                    }
                }
                return lstReturn;
            }
            catch (Exception _exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                throw _exp;
            }
        }

        /// <summary>
        /// Loads all rows of pJahr with Mitarbeiter and Lohnart through SelectInclude2. pStatus 1
        /// keeps every employee. Any other value keeps only rows whose employee has no
        /// AMAMILetzterAustritt or left after 31 December of pJahr. Because that comparison is
        /// strict, an exit on 31 December of pJahr itself drops the employee, while an exit on 1
        /// January of the next year keeps them. A null context or pJahr of 0 or less returns an
        /// empty collection.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLA> SelectAllNurAktivInclude(AOMandantLohnContextCore? pContextMandantLohn, int pJahr, int pStatus)
        {
            ObservableCollection<AMAMOLOMitarbeiterLA> lstReturn = new ObservableCollection<AMAMOLOMitarbeiterLA>();
            IEnumerable<AMAMOLOMitarbeiterLA> _lstObjectDatas = null;
            if (pContextMandantLohn != null && pJahr > 0)
            {
                try
                {
                    // pJahr is already known to be positive. A year above 9999 would make the
                    // DateTime constructor throw, which the catch below logs and rethrows.
                    DateTime _letzterTagJahr = new DateTime(pJahr, 12, 31);
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pStatus == 1)
                    {
                        _lstObjectDatas = _repository.SelectInclude2<AMAMOLOMitarbeiterLA>(g => g.Mitarbeiter, g => g.Lohnart, whereClause => whereClause.AMAKJJahr == pJahr);
                    }
                    else
                    {
                        _lstObjectDatas = _repository.SelectInclude2<AMAMOLOMitarbeiterLA>(g => g.Mitarbeiter, g => g.Lohnart, whereClause => whereClause.AMAKJJahr == pJahr 
                                                                                                                               && (whereClause.Mitarbeiter.AMAMILetzterAustritt == null || whereClause.Mitarbeiter.AMAMILetzterAustritt > _letzterTagJahr));
                    }
                    lstReturn.Clear();
                    foreach (AMAMOLOMitarbeiterLA _objectData in _lstObjectDatas)
                    {
                        // DisplayBetrag is computed for every returned row from the Lohnart loaded
                        // by the include.
                        _objectData.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(_objectData.Lohnart, _objectData.AMAMLBetrag);
                        lstReturn.Add(_objectData);
                    }
                }
                catch (Exception _exp)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                    throw _exp;
                }
            }
            return lstReturn;
        }

        /// <summary>
        /// Loads one employee's rows for pJahr with both navigations. With pPeriodeID 0, every row
        /// that has a Lohnart is kept. Otherwise a row is kept when its wage type lies in the
        /// period, or failing that, when IsLohnart13MonatslohnUndAustritt accepts it for the year,
        /// period and pAustrittsDatum. Rows without Lohnart are always skipped.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLA> SelectAllInclude(AOMandantLohnContextCore? pContextMandantLohn, int pMitarbeiterID, int pJahr, int pPeriodeID = 0, DateTime? pAustrittsDatum = null)
        {
            ObservableCollection<AMAMOLOMitarbeiterLA> lstReturn = new ObservableCollection<AMAMOLOMitarbeiterLA>();
            bool ok = false;
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    IEnumerable<AMAMOLOMitarbeiterLA> _lstObjectDatas = _repository.SelectInclude2<AMAMOLOMitarbeiterLA>(g => g.Mitarbeiter, g => g.Lohnart, whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAMIMitarbeiterID == pMitarbeiterID);
                    lstReturn.Clear();
                    foreach (AMAMOLOMitarbeiterLA _objectData in _lstObjectDatas)
                    {
                        if (_objectData.Lohnart != null)
                        {
                            // ok is assigned on every path before it is read at the check below,
                            // so a result from an earlier row never carries over.
                            if (pPeriodeID == 0)
                            {
                                ok = true;
                            }
                            else
                            {
                                ok = AALGlobalLohn.IsLohnartInAbrechnungsperiode(_objectData.Lohnart, pPeriodeID);
                                if (!ok)
                                {
                                    // Acts as a second chance for wage types outside the period,
                                    // deciding from the year, period and exit date passed in.
                                    ok = AALGlobalLohn.IsLohnart13MonatslohnUndAustritt(_objectData.Lohnart, pJahr, pPeriodeID, pAustrittsDatum);
                                }
                            }
                            if (ok)
                            {
                                _objectData.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(_objectData.Lohnart, _objectData.AMAMLBetrag);
                                lstReturn.Add(_objectData);
                            }
                        }
                    }
                }
                return lstReturn;
            }
            catch (Exception _exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                throw _exp;
            }
        }

        /// <summary>
        /// Loads one employee's rows for pJahr with only Lohnart included; Mitarbeiter is not
        /// loaded. Rows without a Lohnart are dropped, and there is no period filter. A null
        /// context returns an empty collection.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLA> SelectAllIncludeLohnart(AOMandantLohnContextCore? pContextMandantLohn, int pMitarbeiterID, int pJahr)
        {
            ObservableCollection<AMAMOLOMitarbeiterLA> lstReturn = new ObservableCollection<AMAMOLOMitarbeiterLA>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    List<AMAMOLOMitarbeiterLA> _lstObjectDatas = pContextMandantLohn.AMAMOLOMitarbeiterLA.AsNoTracking()
                                                                                                    .Include(i => i.Lohnart)
                                                                                                    .Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).ToList();
                    lstReturn = new ObservableCollection<AMAMOLOMitarbeiterLA>();
                    lstReturn.Clear();
                    foreach (AMAMOLOMitarbeiterLA _objectData in _lstObjectDatas)
                    {
                        if (_objectData.Lohnart != null)
                        {
                            _objectData.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(_objectData.Lohnart, _objectData.AMAMLBetrag);
                            lstReturn.Add(_objectData);
                        }
                    }
                }
                return lstReturn;
            }
            catch (Exception _exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                throw _exp;
            }
        }

        /// <summary>
        /// Returns all pre-entry-flagged rows of one employee for pJahr whose wage type
        /// IsLohnartInAbrechnungsperiode accepts for pPeriodeID. Unlike
        /// SelectOneIncludeVorerfassung, every row is tested. A null context or employee, or pJahr
        /// of 0 or less, gives an empty collection.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLA> SelectAllIncludeVorerfassung(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOMitarbeiter? pMitarbeiter, int pJahr, int pPeriodeID)
        {
            ObservableCollection<AMAMOLOMitarbeiterLA> lstReturn = new ObservableCollection<AMAMOLOMitarbeiterLA>();
            if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    List<AMAMOLOMitarbeiterLA> _lstObjectDatas = pContextMandantLohn.AMAMOLOMitarbeiterLA.AsNoTracking()
                                .Include(i => i.Mitarbeiter)
                                .Include(i => i.Lohnart).AsNoTracking()
                                .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                      && whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID
                                                      && whereClause.Lohnart.AMALAVorerfassung == true).ToList();
                    lstReturn.Clear();
                    foreach (AMAMOLOMitarbeiterLA _objectData in _lstObjectDatas)
                    {
                        if (_objectData.Lohnart != null && AALGlobalLohn.IsLohnartInAbrechnungsperiode(_objectData.Lohnart, pPeriodeID) == true)
                        {
                            _objectData.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(_objectData.Lohnart, _objectData.AMAMLBetrag);
                            lstReturn.Add(_objectData);
                        }
                    }
                }
                catch (Exception _exp)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                    throw _exp;
                }
            }
            return lstReturn;
        }

        /// <summary>
        /// Loads the pre-entry-flagged rows of pJahr for pLohnart's wage-type number, with
        /// Mitarbeiter and Lohnart. When pAuswahlPerDatum has a value and the status is AlleAktiven
        /// or NurEhemalige, it keeps only employees whose entry/exit history fits that status on
        /// that date. Any other status, or no date, keeps every row.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLA> SelectAllIncludeVorerfassung(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOLohnart? pLohnart, int pJahr, int pAuswahlStatus, DateTime? pAuswahlPerDatum)
        {
            bool bNotOk = false;

            ObservableCollection<AMAMOLOMitarbeiterLA> lstReturn = new ObservableCollection<AMAMOLOMitarbeiterLA>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    List<AMAMOLOMitarbeiterLA> _lstObjectDatas = _repository.SelectInclude2<AMAMOLOMitarbeiterLA>(g => g.Mitarbeiter, g => g.Lohnart, whereClause => whereClause.AMAKJJahr == pJahr
                                                                                                                                             && whereClause.AMALALohnartNr == pLohnart.AMALALohnartNr
                                                                                                                                             && whereClause.Lohnart.AMALAVorerfassung == true).ToList();
                    lstReturn.Clear();
                    foreach (AMAMOLOMitarbeiterLA _objectData in _lstObjectDatas)
                    {
                        // bNotOk is reset for each row. A row is added only if neither status
                        // check below sets it.
                        bNotOk = false;
                        // Mitarbeiter muss bei Auswahl per Datum zum ausgewählten Datum mit Ein- und Austrittsdatum im Beschäftigungsverhältnis sein
                        bool bFound;
                        // AlleAktiven: the employee must be employed on pAuswahlPerDatum. Periods
                        // are scanned newest entry first. An open period qualifies if it began on
                        // or before the date; a closed one qualifies if the date lies between
                        // entry and exit inclusive. For periods February to 30 June and an open
                        // one from 1 September, 15 October matches the open period. For 15 July,
                        // the open period is skipped and the closed one ended before, so the row
                        // is dropped.
                        if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktiven && pAuswahlPerDatum.HasValue)
                        {
                            bFound = false;
                            // An employee with a null or empty entry/exit list is never flagged
                            // here, so the row stays in.
                            if (_objectData.Mitarbeiter.AMAMOListEinAustritt != null && _objectData.Mitarbeiter.AMAMOListEinAustritt.Count > 0)
                            {
                                List<AMAMOLOMitarbeiterEinAustritt> _listDatumRaum = new List<AMAMOLOMitarbeiterEinAustritt>(_objectData.Mitarbeiter.AMAMOListEinAustritt.OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));
                                bFound = false;
                                foreach (AMAMOLOMitarbeiterEinAustritt _objectDatum in _listDatumRaum)
                                {
                                    if (_objectDatum.AMAAEDatumAustritt == null)
                                    {
                                        if (_objectDatum.AMAAEDatumEintritt <= pAuswahlPerDatum)
                                        {
                                            bFound = true;
                                            break;
                                        }
                                        else
                                        {
                                            // An open period that starts after the chosen date
                                            // cannot cover it, so the scan moves on to older
                                            // periods.
                                            continue;
                                        }
                                    }
                                    if (_objectDatum.AMAAEDatumEintritt <= pAuswahlPerDatum)
                                    {
                                        if (_objectDatum.AMAAEDatumAustritt >= pAuswahlPerDatum)
                                        {
                                            bFound = true;
                                            break;
                                        }
                                    }
                                }
                                if (bFound == false)
                                {
                                    bNotOk = true;
                                }
                            }
                        }
                        // NurEhemalige: the row is kept only if the scan reaches a period that
                        // ended strictly before pAuswahlPerDatum. The scan stops without keeping
                        // the row when it first meets an open period already begun by that date.
                        // With periods February to 30 June and from 1 September open, 15 July
                        // keeps the row. For 15 October, the scan hits the open period first, so
                        // the row is dropped. As above, a null or empty history keeps the row.
                        if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.NurEhemalige && pAuswahlPerDatum.HasValue)
                        {
                            bool bFoundNotOk = false;
                            if (_objectData.Mitarbeiter.AMAMOListEinAustritt != null && _objectData.Mitarbeiter.AMAMOListEinAustritt.Count > 0)
                            {
                                List<AMAMOLOMitarbeiterEinAustritt> _listDatumRaum = new List<AMAMOLOMitarbeiterEinAustritt>(_objectData.Mitarbeiter.AMAMOListEinAustritt.OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));
                                bFoundNotOk = false;
                                foreach (AMAMOLOMitarbeiterEinAustritt _objectDatum in _listDatumRaum)
                                {
                                    if (_objectDatum.AMAAEDatumAustritt == null && _objectDatum.AMAAEDatumEintritt <= pAuswahlPerDatum)
                                    {
                                        break;
                                    }
                                    // For an open period starting after the date, the exit is
                                    // null. The lifted comparison is then false, so the scan
                                    // continues.
                                    if (_objectDatum.AMAAEDatumAustritt < pAuswahlPerDatum)
                                    {
                                        bFoundNotOk = true;
                                        break;
                                    }
                                }
                                if (bFoundNotOk == false)
                                {
                                    bNotOk = true;
                                }
                            }
                        }

                        if (bNotOk == false)
                        {
                            // The sign-adjusted display amount is computed only for rows that
                            // survived both status checks.
                            _objectData.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(_objectData.Lohnart, _objectData.AMAMLBetrag);
                            lstReturn.Add(_objectData);
                        }
                    }
                }
                return lstReturn;
            }
            catch (Exception _exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                throw _exp;
            }
        }

        /// <summary>
        /// Writes pObject through the repository, but only when all three key parts are positive;
        /// otherwise nothing happens. If the creator name is empty, the stored row is reloaded with
        /// SelectOne and its creator name and date are copied over, so the update keeps the stored
        /// values instead of empty ones. Unless called from migration, the changer name and date
        /// are stamped from ADBHistorie.SetHistorieForUpdate.
        /// </summary>
        public static void Update(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOMitarbeiterLA? pObject, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pObject != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pObject.AMAKJJahr > 0 && pObject.AMAMIMitarbeiterID > 0 && pObject.AMALALohnartNr > 0)
                    {
                        if (string.IsNullOrEmpty(pObject.AHIErsteller))
                        {
                            // This lookup must run before the repository update, since it reads
                            // the values still stored for this key.
                            AMAMOLOMitarbeiterLA objectDataTemp = SelectOne(pContextMandantLohn, pObject);
                            if (objectDataTemp != null)
                            {
                                pObject.AHIErsteller = objectDataTemp.AHIErsteller;
                                pObject.AHIErstellDatum = objectDataTemp.AHIErstellDatum;
                                objectDataTemp = null;
                            }
                        }
                        // On the migration path, the changer fields keep whatever the caller
                        // already set on pObject.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie _objectHistory = ADBHistorie.SetHistorieForUpdate();
                            if (_objectHistory != null)
                            {
                                pObject.AHIAenderer = _objectHistory.AHIAenderer;
                                pObject.AHIAenderungsDatum = _objectHistory.AHIAenderungsDatum;
                                _objectHistory = null;
                            }
                        }

                        _repository.Update<AMAMOLOMitarbeiterLA>(pObject);
                    }
                }
                catch (Exception _exp)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                    throw _exp;
                }
            }
        }

        /// <summary>
        /// Inserts pObject only when the context and object are non-null and year, employee ID and
        /// wage-type number are all positive. One snapshot from SetHistorieForInsert fills both the
        /// creator and the changer fields, so they start out equal.
        /// </summary>
        public static void Insert(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOMitarbeiterLA? pObject)
        {
            if (pContextMandantLohn != null && pObject != null && pObject.AMAKJJahr > 0 && pObject.AMAMIMitarbeiterID > 0 && pObject.AMALALohnartNr > 0)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    ADBHistorie _objectHistory = ADBHistorie.SetHistorieForInsert();
                    pObject.AHIErsteller = _objectHistory.AHIErsteller;
                    pObject.AHIErstellDatum = _objectHistory.AHIErstellDatum;
                    pObject.AHIAenderer = _objectHistory.AHIAenderer;
                    pObject.AHIAenderungsDatum = _objectHistory.AHIAenderungsDatum;
                    _objectHistory = null;

                    // Das Mitarbeiter-Objekt muss geleert werden, sonst wird der AMOLOMitarbeiter _auch_ Upgedated und verliert durch falsche Formatierung Werte im WIndows-Datum
                    // For avoiding this falsche update mitarbeiter will be set to null
                    pObject.Mitarbeiter = null;
                    // Lohnart is cleared like Mitarbeiter. After Insert returns, the caller's
                    // object has both navigations set to null, while its key values stay in place.
                    pObject.Lohnart = null;
                    _repository.Insert<AMAMOLOMitarbeiterLA>(pObject);
                }
                catch (Exception _exp)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                    throw _exp;
                }
            }
        }

        /// <summary>
        /// Dispatches on pNeuModus: true inserts, false updates with the migration flag at its
        /// default of false. A null pObject reaches the callee, and both callees do nothing for a
        /// null object.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOMitarbeiterLA pObject, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus == true)
                {
                    Insert(pContextMandantLohn, pObject);
                }
                else
                {
                    Update(pContextMandantLohn, pObject);
                }
            }
        }

        /// <summary>
        /// Prepares and inserts a batch. A null context, or a null or empty list, does nothing.
        /// With pSetHistorieFelder true, a single history snapshot is shared by every element, so
        /// all rows get the same creator, changer and timestamps. In both branches the navigations
        /// are cleared first. Unlike Insert, there is no per-element key check.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore? pContextMandantLohn, List<AMAMOLOMitarbeiterLA>? pListObject, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pListObject != null && pListObject.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        ADBHistorie objectHistory = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOMitarbeiterLA _listObject in pListObject)
                        {
                            // Das Mitarbeiter-Objekt muss geleert werden, sonst wird der AMOLOMitarbeiter _auch_ Upgedated und verliert durch falsche Formatierung Werte im WIndows-Datum
                            // For avoiding this falsche update mitarbeiter will be set to null
                            _listObject.Mitarbeiter = null;
                            _listObject.Lohnart = null;
                            _listObject.AHIErsteller = objectHistory.AHIErsteller;
                            _listObject.AHIErstellDatum = objectHistory.AHIErstellDatum;
                            _listObject.AHIAenderer = objectHistory.AHIAenderer;
                            _listObject.AHIAenderungsDatum = objectHistory.AHIAenderungsDatum;
                        }
                        objectHistory = null;
                    }
                    else
                    {
                        foreach (AMAMOLOMitarbeiterLA _listObject in pListObject)
                        {
                            // Das Mitarbeiter-Objekt muss geleert werden, sonst wird der AMOLOMitarbeiter _auch_ Upgedated und verliert durch falsche Formatierung Werte im WIndows-Datum
                            // For avoiding this falsche update mitarbeiter will be set to null
                            _listObject.Mitarbeiter = null;
                            _listObject.Lohnart = null;
                        }
                    }
                    // Elements have already been modified by this point. If the table does not
                    // exist, they stay modified but nothing is inserted.
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (_repository.TableExist<AMAMOLOMitarbeiterLA>())
                    {
                        _repository.InsertList<AMAMOLOMitarbeiterLA>(pListObject);
                    }
                }
            }
            catch (Exception _exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString(), false);
                throw _exp;
            }
        }

        /// <summary>
        /// Deletes every wage-type row of one employee for pJahr through DeleteWhere. The call is
        /// skipped for a null context or employee, or an employee ID of 0 or less; pJahr itself is
        /// not range-checked here.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOMitarbeiter? pMitarbeiter, int pJahr)
        {
            if (pContextMandantLohn != null && pMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        _repository.DeleteWhere<AMAMOLOMitarbeiterLA>(one => one.AMAKJJahr == pJahr && one.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
                    }
                }
                catch (Exception _exp)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                    throw _exp;
                }
            }
        }

        /// <summary>
        /// Deletes the wage-type rows of all employees for pJahr. A null context or pJahr of 0 or
        /// less does nothing.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore? pContextMandantLohn, int pJahr)
        {
            if (pContextMandantLohn != null && pJahr > 0)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    _repository.DeleteWhere<AMAMOLOMitarbeiterLA>(one => one.AMAKJJahr == pJahr);
                }
                catch (Exception _exp)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exp.GetBaseException().ToString());
                    throw _exp;
                }
            }
        }
    }
}
