/*
 * Static helpers read and write the payroll records that hold opening base amounts after an
 * employee's exit, using the given tenant payroll context. Each call wraps it in a new
 * AOMandantRepositoryCore. A record is identified by six fields: year, employee, wage type,
 * insurance, insurance detail and coverage scope. SelectOne is the lookup that InsertOderUpdate
 * uses to choose between Insert and Update, and Insert calls SelectHoechsteLaufNr when no running
 * number is supplied. Writes fill the history fields from ADBHistorie and null the four navigation
 * properties before handing the entity to the repository. Every method logs the base exception and
 * rethrows it.
 */
#region

using System;
using GalneLor.Global;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

#endregion

namespace GalneLor.Datenbank
{
    ///<summary>
    ///  Lohndaten Basen nach Austritt Eröffnung
    ///</summary>
    public class AMADBLOLohndatenBasenNachAustrittEroeffnung
    {
        #region SELECT

        /// <summary>
        ///   Lohndaten Basen nach Mitarbeiter Austritt Eröffnung für einen Vertrag (einen Eintrag) der gewünschten Lohnart selektieren
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenBasenNachAustrittEroeffnung"></param>
        /// <returns></returns>
        public static AMAMOLOLohndatenBasenNachAustrittEroeffnung SelectOne(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOLohndatenBasenNachAustrittEroeffnung pLohndatenBasenNachAustrittEroeffnung)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // A null context skips the query and the method returns null; no
                    // table-existence check is made here, unlike SelectAll and InsertList.
                    AOMandantRepositoryCore _repositoryLohn = new(pContextMandantLohn);
                    // The filter compares all six identifying fields, including insurance detail
                    // and coverage scope. ToList loads every match, and the loop returns the first
                    // one, so any further matches are ignored.
                    foreach (AMAMOLOLohndatenBasenNachAustrittEroeffnung _item in _repositoryLohn.Select<AMAMOLOLohndatenBasenNachAustrittEroeffnung>(one =>
                                 one.AMAKJJahr == pLohndatenBasenNachAustrittEroeffnung.AMAKJJahr &&
                                 one.AMAMIMitarbeiterID == pLohndatenBasenNachAustrittEroeffnung.AMAMIMitarbeiterID &&
                                 one.AMALALohnartNr == pLohndatenBasenNachAustrittEroeffnung.AMALALohnartNr &&
                                 one.AMAVEVersicherungID == pLohndatenBasenNachAustrittEroeffnung.AMAVEVersicherungID &&
                                 one.AMAVEDVersicherungDetailID == pLohndatenBasenNachAustrittEroeffnung.AMAVEDVersicherungDetailID &&
                                 one.AMALEUVGVersicherungsumfang == pLohndatenBasenNachAustrittEroeffnung.AMALEUVGVersicherungsumfang).ToList())
                    {
                        return _item;
                    }
                }
                // Reached when the context is null or no row matches; InsertOderUpdate treats this
                // null as "insert a new row".
                return null;
            }
            catch (Exception _e)
            {
                AALGlobalLog.Write(TraceLevel.Error, _e.GetBaseException().ToString());
                throw _e;
            }
        }

        /// <summary>
        ///   alle Lohndaten Basen nach Austritt Eröffnung selektieren
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenBasenNachAustrittEroeffnung> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts as an empty collection, so callers get an empty result rather than null when
            // the context is null or the table does not exist.
            ObservableCollection<AMAMOLOLohndatenBasenNachAustrittEroeffnung> _result = new();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repositoryLohn = new(pContextMandantLohn);
                    // Guards against tenant databases in which this table has not been created
                    // yet, so the query below is not run against a missing table.
                    if (_repositoryLohn.TableExist<AMAMOLOLohndatenBasenNachAustrittEroeffnung>())
                    {
                        // AsNoTracking returns detached entities, so changes made to them are not
                        // saved by the context unless they are passed back through Update.
                        _result = new ObservableCollection<AMAMOLOLohndatenBasenNachAustrittEroeffnung>(pContextMandantLohn.AMAMOLOLohndatenBasenNachAustrittEroeffnung
                            .AsNoTracking()
                            .ToList());
                    }
                }
                return _result;
            }
            catch (Exception _e)
            {
                AALGlobalLog.Write(TraceLevel.Error, _e.GetBaseException().ToString());
                throw _e;
            }
        }

        /// <summary>
        ///   Höchste Lfd Nr für ein Jahr und einen Mitarbeiter in den Datensätzen AMAMOLOLohndatenBasenNachAustrittEroeffnung selektieren
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenBasenNachAustrittEroeffnung"></param>
        /// <returns></returns>
        public static int SelectHoechsteLaufNr(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustrittEroeffnung pLohndatenBasenNachAustrittEroeffnung)
        {
            // Stays 0 when the context or template is null or no row exists for the year and
            // employee, so Insert then assigns running number 1.
            int _result = 0;
            try
            {
                if (pContextMandantLohn != null && pLohndatenBasenNachAustrittEroeffnung != null)
                {
                    // The Count check comes first because Max over an empty sequence of
                    // non-nullable int throws; this costs a second query. The filter uses only
                    // year and employee, so one running-number series spans all wage types and
                    // insurances of that employee in that year.
                    if (pContextMandantLohn.AMAMOLOLohndatenBasenNachAustrittEroeffnung.AsNoTracking()
                            .Where(_item => _item.AMAKJJahr == pLohndatenBasenNachAustrittEroeffnung.AMAKJJahr &&
                                            _item.AMAMIMitarbeiterID == pLohndatenBasenNachAustrittEroeffnung.AMAMIMitarbeiterID
                            )
                            .Select(_item => _item.AMALEBasenEroeffnungLaufNr).Count() > 0)
                    {
                        // Example: stored running numbers 1, 2 and 5 for the year and employee
                        // give 5, whatever their wage type.
                        _result = pContextMandantLohn.AMAMOLOLohndatenBasenNachAustrittEroeffnung.AsNoTracking()
                                          .Where(_item => _item.AMAKJJahr == pLohndatenBasenNachAustrittEroeffnung.AMAKJJahr &&
                                                          _item.AMAMIMitarbeiterID == pLohndatenBasenNachAustrittEroeffnung.AMAMIMitarbeiterID
                                          )
                                          .Select(_item => _item.AMALEBasenEroeffnungLaufNr)
                                          .Max();
                    }
                }
                return _result;
            }
            catch (Exception _e)
            {
                AALGlobalLog.Write(TraceLevel.Error, _e.GetBaseException().ToString());
                throw _e;
            }
        }

        #endregion SELECT

        #region INSERT UPDATE

        /// <summary>
        ///   Ein Lohdatum Basen nach Mitarbeiter Austritt Eröffnung für einen Mitarbeiter einfügen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenBasenNachAustrittEroeffnung"></param>
        /// <param name="pNaechsteLaufNr"></param>
        public static AMAMOLOLohndatenBasenNachAustrittEroeffnung InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustrittEroeffnung pLohndatenBasenNachAustrittEroeffnung, int pNaechsteLaufNr)
        {
            // Stays null when the context or entity is null, or when Insert's guard rejects the
            // key fields.
            AMAMOLOLohndatenBasenNachAustrittEroeffnung _result = null;
            if (pContextMandantLohn != null && pLohndatenBasenNachAustrittEroeffnung != null)
            {
                try
                {
                    // The lookup uses the six identifying fields; the running number and amounts
                    // play no part in whether a row counts as existing.
                    _result = SelectOne(pContextMandantLohn, pLohndatenBasenNachAustrittEroeffnung);

                    if (_result == null)
                    {
                        // pNaechsteLaufNr is passed through unchanged; 0 makes Insert compute the
                        // next number itself.
                        _result = Insert(pContextMandantLohn, pLohndatenBasenNachAustrittEroeffnung, pNaechsteLaufNr);
                    }
                    else
                    {
                        // Only the two opening amounts are compared. A matching row with equal
                        // amounts is returned without any write, so its history fields stay
                        // untouched.
                        if (_result.AMALEEroeffungsBetragBasis != pLohndatenBasenNachAustrittEroeffnung.AMALEEroeffungsBetragBasis ||
                            _result.AMALEEroeffungsBetragLohn != pLohndatenBasenNachAustrittEroeffnung.AMALEEroeffungsBetragLohn)
                        {
                            // Only the amounts are copied onto the stored row; every other field
                            // of the caller's object is not written.
                            _result.AMALEEroeffungsBetragBasis = pLohndatenBasenNachAustrittEroeffnung.AMALEEroeffungsBetragBasis;
                            _result.AMALEEroeffungsBetragLohn = pLohndatenBasenNachAustrittEroeffnung.AMALEEroeffungsBetragLohn;
                            // The stored row is passed, so its existing creator fields are kept by
                            // Update, and the modifier fields are stamped because the migration
                            // flag defaults to false.
                            Update(pContextMandantLohn, _result);
                        }
                    }
                }
                catch (Exception _e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _e.GetBaseException().ToString());
                    throw _e;
                }
            }
            return _result;
        }

        /// <summary>
        ///   Lohndaten Basen nach Austritt Eröffnung aktualisieren
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenBasenNachAustrittEroeffnung"></param>
        /// <param name="pAufrufAusMigrationDB"></param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustrittEroeffnung pLohndatenBasenNachAustrittEroeffnung, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pLohndatenBasenNachAustrittEroeffnung != null)
            {
                try
                {
                    AOMandantRepositoryCore _repositoryMandantLohn = new(pContextMandantLohn);
                    // Year, employee, wage type and insurance must be positive, or the call
                    // returns silently without writing. Insurance detail and coverage scope are
                    // not checked.
                    if (pLohndatenBasenNachAustrittEroeffnung.AMAKJJahr > 0 &&
                        pLohndatenBasenNachAustrittEroeffnung.AMAMIMitarbeiterID > 0 &&
                        pLohndatenBasenNachAustrittEroeffnung.AMALALohnartNr > 0 &&
                        pLohndatenBasenNachAustrittEroeffnung.AMAVEVersicherungID > 0)
                    {
                        // A caller's object that lacks creator data is completed from the stored
                        // row, so the update does not write an empty creator or creation date. If
                        // no stored row is found, the fields stay empty.
                        if (string.IsNullOrEmpty(pLohndatenBasenNachAustrittEroeffnung.AHIErsteller))
                        {
                            AMAMOLOLohndatenBasenNachAustrittEroeffnung _lohndatenBasenNachAustrittEroeffnung = SelectOne(pContextMandantLohn, pLohndatenBasenNachAustrittEroeffnung);
                            if (_lohndatenBasenNachAustrittEroeffnung != null)
                            {
                                pLohndatenBasenNachAustrittEroeffnung.AHIErsteller = _lohndatenBasenNachAustrittEroeffnung.AHIErsteller;
                                pLohndatenBasenNachAustrittEroeffnung.AHIErstellDatum = _lohndatenBasenNachAustrittEroeffnung.AHIErstellDatum;
                                _lohndatenBasenNachAustrittEroeffnung = null;
                            }
                        }

                        // A migration call keeps whatever modifier and change date the entity
                        // already carries; otherwise both are stamped from the current history
                        // identity.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie  _identity = ADBHistorie.SetHistorieForUpdate();
                            if (_identity != null)
                            {
                                pLohndatenBasenNachAustrittEroeffnung.AHIAenderer = _identity.AHIAenderer;
                                pLohndatenBasenNachAustrittEroeffnung.AHIAenderungsDatum = _identity.AHIAenderungsDatum;
                                _identity = null;
                            }
                        }

                        // The related objects are cleared on the caller's instance so that only
                        // this row is handed to the repository update, without the Lohnart,
                        // Mitarbeiter, Versicherung and VersicherungDetail objects attached to it.
                        // The caller's object keeps these nulls afterwards.
                        pLohndatenBasenNachAustrittEroeffnung.Lohnart = null;
                        pLohndatenBasenNachAustrittEroeffnung.Mitarbeiter = null;
                        pLohndatenBasenNachAustrittEroeffnung.Versicherung = null;
                        pLohndatenBasenNachAustrittEroeffnung.VersicherungDetail = null;
                        _repositoryMandantLohn.Update(pLohndatenBasenNachAustrittEroeffnung);
                    }
                }
                catch (Exception _e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _e.GetBaseException().ToString());
                    throw _e;
                }
            }
        }

        /// <summary>
        ///   Lohndaten Basen nach Austritt Eröffnung einfügen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenBasenNachAustrittEroeffnung"></param>
        /// <param name="pNaechsteLaufNr"></param>
        public static AMAMOLOLohndatenBasenNachAustrittEroeffnung Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustrittEroeffnung pLohndatenBasenNachAustrittEroeffnung, int pNaechsteLaufNr)
        {
            AMAMOLOLohndatenBasenNachAustrittEroeffnung _result = null;
            // Same key-field rule as Update. A null context or entity, or a non-positive year,
            // employee, wage type or insurance, returns null without inserting anything.
            if (pContextMandantLohn != null &&
                pLohndatenBasenNachAustrittEroeffnung != null &&
                pLohndatenBasenNachAustrittEroeffnung.AMAKJJahr > 0 && 
                pLohndatenBasenNachAustrittEroeffnung.AMAMIMitarbeiterID > 0 && 
                pLohndatenBasenNachAustrittEroeffnung.AMALALohnartNr > 0 && 
                pLohndatenBasenNachAustrittEroeffnung.AMAVEVersicherungID > 0)
            {
                try
                {
                    AOMandantRepositoryCore _repositoryMandantLohn = new(pContextMandantLohn);

                    // 0 means "next free number". Example: if the highest stored number for this
                    // year and employee is 3, the new row gets 4, and with no rows it gets 1. Any
                    // other value is stored as given without checking for collisions.
                    if (pNaechsteLaufNr == 0)
                    {
                        pLohndatenBasenNachAustrittEroeffnung.AMALEBasenEroeffnungLaufNr = SelectHoechsteLaufNr(pContextMandantLohn, pLohndatenBasenNachAustrittEroeffnung) + 1;
                    }
                    else
                    {
                        pLohndatenBasenNachAustrittEroeffnung.AMALEBasenEroeffnungLaufNr = pNaechsteLaufNr;
                    }

                    // All four history fields come from one insert identity, so the creator and
                    // modifier data are set together at creation.
                    ADBHistorie _identity = ADBHistorie.SetHistorieForInsert();
                    pLohndatenBasenNachAustrittEroeffnung.AHIErsteller = _identity.AHIErsteller;
                    pLohndatenBasenNachAustrittEroeffnung.AHIErstellDatum = _identity.AHIErstellDatum;
                    pLohndatenBasenNachAustrittEroeffnung.AHIAenderer = _identity.AHIAenderer;
                    pLohndatenBasenNachAustrittEroeffnung.AHIAenderungsDatum = _identity.AHIAenderungsDatum;
                    _identity = null;

                    // Navigation properties are cleared for the same reason as in Update, so only
                    // the row itself is passed to the repository insert.
                    pLohndatenBasenNachAustrittEroeffnung.Lohnart = null;
                    pLohndatenBasenNachAustrittEroeffnung.Mitarbeiter = null;
                    pLohndatenBasenNachAustrittEroeffnung.Versicherung = null;
                    pLohndatenBasenNachAustrittEroeffnung.VersicherungDetail = null;
                    // The result is whatever the repository's Insert returns; InsertOderUpdate
                    // passes it straight on to its caller.
                    _result = _repositoryMandantLohn.Insert(pLohndatenBasenNachAustrittEroeffnung);
                }
                catch (Exception _e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _e.GetBaseException().ToString());
                    throw _e;
                }
            }
            return _result;
        }

        /// <summary>
        ///   Eine Liste von Lohndaten Basen nach Austritt Eröffnung einfügen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pListLohndatenBasenNachAustrittEroeffnung"></param>
        /// <param name="pSetHistorieFelder"></param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenBasenNachAustrittEroeffnung> pListLohndatenBasenNachAustrittEroeffnung, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null or empty list does nothing. Unlike Insert, the items' key fields are not
                // validated and no running numbers are assigned, so each item must already carry
                // its own.
                if (pContextMandantLohn != null && pListLohndatenBasenNachAustrittEroeffnung != null &&
                    pListLohndatenBasenNachAustrittEroeffnung.Count > 0)
                {
                    // With pSetHistorieFelder true, one insert identity is taken once and shared
                    // by every item, so the whole batch gets the same creator, modifier and dates.
                    if (pSetHistorieFelder)
                    {
                        ADBHistorie _identity = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOLohndatenBasenNachAustrittEroeffnung _item in pListLohndatenBasenNachAustrittEroeffnung)
                        {
                            _item.Lohnart = null;
                            _item.Mitarbeiter = null;
                            _item.Versicherung = null;
                            _item.VersicherungDetail = null;
                            _item.AHIErsteller = _identity.AHIErsteller;
                            _item.AHIErstellDatum = _identity.AHIErstellDatum;
                            _item.AHIAenderer = _identity.AHIAenderer;
                            _item.AHIAenderungsDatum = _identity.AHIAenderungsDatum;
                        }
                        _identity = null;
                    }
                    else
                    {
                        // With the flag false, the history values already on the items are kept,
                        // and only the navigation properties are cleared.
                        foreach (AMAMOLOLohndatenBasenNachAustrittEroeffnung _item in pListLohndatenBasenNachAustrittEroeffnung)
                        {
                            _item.Lohnart = null;
                            _item.Mitarbeiter = null;
                            _item.Versicherung = null;
                            _item.VersicherungDetail = null;
                        }
                    }

                    AOMandantRepositoryCore _repositoryMandantLohn = new(pContextMandantLohn);
                    // If the table does not exist, nothing is inserted and no error is raised,
                    // although the items have already been changed above.
                    if (_repositoryMandantLohn.TableExist<AMAMOLOLohndatenBasenNachAustrittEroeffnung>())
                    {
                        _repositoryMandantLohn.InsertList(pListLohndatenBasenNachAustrittEroeffnung);
                    }
                }
            }
            catch (Exception _e)
            {
                AALGlobalLog.Write(TraceLevel.Error, _e.GetBaseException().ToString());
                throw _e;
            }
        }

        #endregion INSERT UPDATE

        #region DELETE

        /// <summary>
        ///   Lohndaten Basen nach Austritt Eröffnung für alle Jahre und Mitarbeiter aus der Liste löschen, sofern keine Lohndaten des Mitarbeiters mehr vorhanden sind
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pListLohndatenMitarbeiter"></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenMitarbeiter> pListLohndatenMitarbeiter)
        {
            if (pContextMandantLohn != null && pListLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore _repositoryMandantLohn = new(pContextMandantLohn);
                    foreach (AMAMOLOLohndatenMitarbeiter _itemLohndatenMitarbeiter in pListLohndatenMitarbeiter)
                    {
                        // Rows are removed only when CheckExist reports 0 payroll records for that
                        // employee and year. Employees who still have payroll data keep their
                        // opening bases. A year and employee listed twice are simply checked
                        // twice.
                        if (AMADBLOLohndatenMitarbeiter.CheckExist(pContextMandantLohn, _itemLohndatenMitarbeiter.AMAKJJahr, _itemLohndatenMitarbeiter.AMAMIMitarbeiterID) == 0)
                        {
                            // All rows for that year and employee are deleted, across every wage
                            // type and insurance.
                            _repositoryMandantLohn.DeleteWhere<AMAMOLOLohndatenBasenNachAustrittEroeffnung>(one =>
                                one.AMAKJJahr == _itemLohndatenMitarbeiter.AMAKJJahr &&
                                one.AMAMIMitarbeiterID == _itemLohndatenMitarbeiter.AMAMIMitarbeiterID);
                        }
                    }
                }
                catch (Exception _e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _e.GetBaseException().ToString());
                    throw _e;
                }
            }
        }

        /// <summary>
        ///   Lohndaten Basen nach Austritt Eröffnung für das Einem Jahr und einen Mitarbeiter löschen (wird nur verwendet, wenn keine Beiträge zu der/n Versicherung/en vorhanden sind)
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID)
        {
            // A null context, or a non-positive year or employee ID, skips the deletion entirely.
            if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiterID > 0)
            {
                try
                {
                    AOMandantRepositoryCore _repositoryMandantLohn = new(pContextMandantLohn);
                    // Same rule as the list overload: the opening bases are deleted only when
                    // CheckExist returns 0 for this year and employee.
                    if (AMADBLOLohndatenMitarbeiter.CheckExist(pContextMandantLohn, pJahr, pMitarbeiterID) == 0)
                    {
                        _repositoryMandantLohn.DeleteWhere<AMAMOLOLohndatenBasenNachAustrittEroeffnung>(one =>
                            one.AMAKJJahr == pJahr &&
                            one.AMAMIMitarbeiterID == pMitarbeiterID);
                    }
                }
                catch (Exception _e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _e.GetBaseException().ToString());
                    throw _e;
                }
            }
        }

        #endregion DELETE
    }
}
