/*
 * Helpers for payroll data: checking that a year has both an insurance entry and salary data,
 * deriving sort settings and sorting employee lists from the client's standard sort setting,
 * filtering employees by salary data for a year, looking up an employment period by date, and
 * computing a holiday surcharge percentage. The database helpers either use a context passed in or
 * open their own from AALGlobal.GLDatenbankMandantConnectionString and dispose it afterwards. The
 * sort helpers read AALGlobal.GLMandantLohn.AMAMLStandardSortierung, where 2 selects the personnel
 * number and null, 0, 1 or any other value keeps name order. Each method catches exceptions, logs
 * the base exception and returns its current result value.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {
        /// <summary>
        /// Returns true only when the insurance count and the salary data count for the year are
        /// both above zero. A year of zero or less, or any exception, gives false.
        /// </summary>
        public static bool CheckVersicherungUndLohndaten(int pKalenderjahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            bool _returnExistVersicherung = false;
            Int32 _antVersicherung = 0;
            Int32 _antLohndaten = 0;
            try
            {
                if (pKalenderjahr > 0)
                {
                    using (AOMandantLohnContextCore _contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_contextMandantLohn);

                        // Versicherung überprüfungen
                        _antVersicherung = AMADBLOVersicherung.CheckExist(_contextMandantLohn, pKalenderjahr, pVersicherungsArt);

                        // The salary data query runs only when an insurance entry exists, so a
                        // missing insurance skips the second database call.
                        if (_antVersicherung > 0)
                        {
                            // es muss auch Lohndaten vorhanden sein
                            _antLohndaten = AMADBLOLohndatenMitarbeiter.CheckExistLohndaten(_contextMandantLohn, pKalenderjahr);
                        }

                        // nur wenn Versicherung und Lohndaten exist dann Ok
                        if (_antVersicherung > 0 && _antLohndaten > 0)
                        {
                            _returnExistVersicherung = true;
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
            }

            return _returnExistVersicherung;
        }

        /// <summary>
        /// Builds the sort indexes from the client's standard sort setting and returns them to the
        /// caller.
        /// </summary>
        public static AALStrukStandardSortierung SetSortIndexStandardSortierung()
        {
            AALStrukStandardSortierung _return = new AALStrukStandardSortierung();

            try
            {
                // These defaults are set before the null checks, so a missing client or a null
                // setting still yields PersonalNr -1, Name 10 and Vorname 20.
                _return.SortIndexPeronalNr = -1;
                _return.SortIndexName = 10;
                _return.SortIndexVorname = 20;
                                
                if (AALGlobal.GLMandantLohn != null)
                {
                    if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
                    {
                        // Default Sorierung ist nach Namen enthält aber auch Standartsorierung 1 und 2 wegen DevExpress
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == 0 || AALGlobal.GLMandantLohn.AMAMLStandardSortierung == 1)
                        {
                            // ist standard schon aktiviert
                            _return.SortIndexPeronalNr = -1;
                            _return.SortIndexName = 10;
                            _return.SortIndexVorname = 20;
                        }
                        else if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == 2)
                        {
                            // Setting 2 turns the order around: the personnel number gets index 10
                            // and both name fields get -1. Any value other than 0, 1 or 2 leaves
                            // the defaults.
                            _return.SortIndexPeronalNr = 10;
                            _return.SortIndexName = -1;
                            _return.SortIndexVorname = -1;
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
            }

            return _return;
        }

        /// <summary>
        /// Sorts the given collection in place and returns the same instance, so the caller's bound
        /// collection changes directly. A null or empty collection is returned untouched.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiter> MitarbeiterListeSortiertAnhandEinstellung(ObservableCollection<AMAMOLOMitarbeiter> pListMitarbeiter)
        {
            ObservableCollection<AMAMOLOMitarbeiter> _returnListMitarbeiter = pListMitarbeiter;
            List<AMAMOLOMitarbeiter> _testMitarbeiter = null;

            try
            {
                if (_returnListMitarbeiter != null && _returnListMitarbeiter.Count > 0)
                {
                    // Name then first name is computed first as the fallback order, and it stays
                    // in effect unless the setting is 2.
                    _testMitarbeiter = _returnListMitarbeiter.OrderBy(o => o.AMAMIName).ThenBy(o => o.AMAMIVorname).ToList();

                    if (AALGlobal.GLMandantLohn != null)
                    {
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
                        {
                            // Default Sorierung ist nach Namen enthält aber auch Standartsorierung 1 und 2 wegen DevExpress
                            if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == 0 || AALGlobal.GLMandantLohn.AMAMLStandardSortierung == 1)
                            {
                                
                            }
                            else if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == 2)
                            {
                                // With setting 2 the order is by personnel number alone and the
                                // name order computed above is discarded.
                                _testMitarbeiter = _returnListMitarbeiter.OrderBy(o => o.AMAMIPersonalnummer).ToList();
                            }
                        }
                    }

                    // ToList has already copied the sorted items into a separate list, so clearing
                    // the source here does not empty _testMitarbeiter. The items are then re-added
                    // one by one in sorted order.
                    _returnListMitarbeiter.Clear();

                    _testMitarbeiter.ToList().ForEach(item =>
                    {
                        _returnListMitarbeiter.Add(item);
                    });
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
            }

            return _returnListMitarbeiter;
        }

        /// <summary>
        /// Returns the employees that have at least one salary data record for the given year. It
        /// runs one CheckExist query per employee and uses the given context or, when it is null, a
        /// context of its own.
        /// </summary>
        public static List<AMAMOLOMitarbeiter>? GetMitarbeiterMitLohndaten(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr)
        {
            // The list is created before the try block and filled step by step, so an exception
            // during the loop returns the employees found up to that point.
            List<AMAMOLOMitarbeiter>? _returnListMitarbeiterMaLohndaten = new List<AMAMOLOMitarbeiter>();
            Int32 _antLohndatenVorhanden = 0;

            try
            {
                if (pContextMandantLohn == null)
                {
                    using (AOMandantLohnContextCore _contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_contextMandantLohn);

                        var _listMitarbeiter = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAll(_contextMandantLohn));

                        foreach (var _item in _listMitarbeiter)
                        {
                            _antLohndatenVorhanden = AMADBLOLohndatenLA.CheckExist(_contextMandantLohn, _item.AMAMIMitarbeiterID, pKalenderjahr);

                            if (_antLohndatenVorhanden > 0)
                            {
                                _returnListMitarbeiterMaLohndaten.Add(_item);
                            }
                        }
                    }
                }
                else
                {
                    var _listMitarbeiter = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAll(pContextMandantLohn));

                    foreach (var _item in _listMitarbeiter)
                    {
                        _antLohndatenVorhanden = AMADBLOLohndatenLA.CheckExist(pContextMandantLohn, _item.AMAMIMitarbeiterID, pKalenderjahr);

                        if (_antLohndatenVorhanden > 0)
                        {
                            _returnListMitarbeiterMaLohndaten.Add(_item);
                        }
                    }
                }

            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
            }

            return _returnListMitarbeiterMaLohndaten;
        }

        /// <summary>
        /// Returns the entry/exit record whose employment period matches pDatum, as chosen by
        /// SelectOneBeschaeftigungsDauerAnhandDatum. A null employee or an exception gives null.
        /// </summary>
        public static AMAMOLOMitarbeiterEinAustritt? GetMitarbeiterEinAustritt(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, DateTime pDatum)
        {
            AMAMOLOMitarbeiterEinAustritt? _returnEinAustritt = null;

            try
            {
                if (pMitarbeiter != null)
                {
                    if (pContextMandantLohn == null)
                    {
                        using (AOMandantLohnContextCore _contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(_contextMandantLohn);

                            _returnEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectOneBeschaeftigungsDauerAnhandDatum(_contextMandantLohn, pMitarbeiter, pDatum);
                        }
                    }
                    else
                    {
                        _returnEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectOneBeschaeftigungsDauerAnhandDatum(pContextMandantLohn, pMitarbeiter, pDatum);
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
            }

            return _returnEinAustritt;
        }

        /// <summary>
        /// Computes the holiday surcharge as a percentage of the remaining days and rounds it to
        /// three decimals. Null input gives null.
        /// </summary>
        public static double? CalcFerienzuschlagStundenlohn(int? pAnzahlFerientag)
        {
            double? _return = null;

            try
            {
                if (pAnzahlFerientag.HasValue)
                {
                    // The holiday days are subtracted from a base of 260 days. For 20 holiday
                    // days, 20 / (260 - 20) * 100 = 8.3333…, which is rounded to 8.333.
                    double _jahrestage = 260 - Convert.ToDouble(pAnzahlFerientag);
                    double _zuschlag = Convert.ToDouble(pAnzahlFerientag) / _jahrestage * 100;
                    _return = Math.Round(_zuschlag, 3);
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
            }

            return _return;
        }
    }
}
