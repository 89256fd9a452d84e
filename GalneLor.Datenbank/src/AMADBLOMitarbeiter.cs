/*
 * Reads and writes employee records of a payroll client database through an EF Core context that
 * every static method receives as a parameter. Single-employee selects load the row with its
 * entry/exit periods, children, tasks and advances. They then attach payouts, insurance, wage
 * types and wage-year data for the globally selected calendar year, and fill country, nationality
 * and canton objects from global lookup lists. List selects filter employees by entry/exit dates,
 * pre-entry data or existing payroll data, and set a display text. Insert numbers new rows from
 * the current highest ID, while update and delete clear the navigation properties of the passed
 * object before handing it to the repository.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Stateless holder of static data-access methods for the employee table. Each method builds
    /// its own AOMandantRepositoryCore from the given context when it needs one. Nothing is kept
    /// between calls except values read from AALGlobal, such as the calendar year GLLOKalenderJahr,
    /// the country and canton lookup lists and the client settings in GLMandantLohn.
    /// </summary>
    public class AMADBLOMitarbeiter
    {
        #region Check Exist
        /// <summary>
        /// Methode prüft ob in Tabelle Mitarbeiter Einträge vorhanden sind
        /// Rückgabewert -> Anzahl der gefundenen Einträge; 0 = nix gefunden
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn)
        {
            // The result is the row count, so 0 stands both for an empty table and for a null
            // context; callers cannot tell the two apart from the value alone.
            int _ret = 0;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // EF Core turns the projection followed by Count into a single COUNT query, so
                    // no employee rows are materialised to get the number.
                    _ret = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking().Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Count();
                }
                return _ret;
            }
            catch (Exception ex)
            {
                // Every catch block in this class logs the text of the innermost exception from
                // GetBaseException at error level and then rethrows it. Callers therefore still
                // receive the failure after it has been recorded. A null context never reaches
                // this point because it is handled before any query runs.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        /// <summary>
        /// Methode prüft ob in Tabelle Mitarbeiter ein bestimmter Eintrag vorhanden ist.
        /// Rückgabewert -> 0 = nix gefunden; 1 = ein Eintrag gefunden
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // IDs are compared for equality, so the result is 0 or 1 whenever the ID is unique in
            // the table; an unsaved employee with ID 0 normally finds nothing.
            var _ret = 0;
            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null)
                {
                    // A null employee or context returns 0 rather than throwing.
                    _ret = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking().Where(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Count();
                }
                return _ret;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        /// <summary>
        /// Methode prüft ob in Tabelle Mitarbeiter ein bestimmter Eintrag vorhanden ist auf Basis SozialversicherungsNr.
        /// Rückgabewert -> 0 = nix gefunden; 1 = ein Eintrag gefunden
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns>0 = nix gefunden; 1 = ein Eintrag gefunden</returns>
        public static int CheckExistSozialversicherungsNr(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, string pSozialversicherungsNr)
        {
            // Holds the normalised form of the number that both queries below compare against.
            string _sozilaversicherungsNr;
            var _ret = 0;
            try
            {
                // A null or empty number skips every query and yields 0, so an employee without a
                // number is never reported as a duplicate.
                if (pContextMandantLohn != null &&
                    !string.IsNullOrEmpty(pSozialversicherungsNr))
                {
                    // The number is normalised with EAN13SplitNummer before comparing, so the
                    // stored value must be in the same form for a match.
                    _sozilaversicherungsNr = AALGlobal.EAN13SplitNummer(pSozialversicherungsNr);
                    // ID 0 means a new employee: every record with the number counts. Otherwise
                    // the employee itself is excluded, so a count above 0 means another employee
                    // already uses the number.
                    if (pMitarbeiterID == 0)
                    {
                        // Example: a new employee (ID 0) enters a number that is already stored on
                        // two rows, so the result is 2. Any value above 0 therefore means the
                        // number is taken, not only exactly 1.
                        _ret = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking().Where(_mitarbeiter => _mitarbeiter.AMAMISozialversicherungsNr == _sozilaversicherungsNr).Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Count();
                    }
                    else
                    {
                        // Example: employee 12 saves its own record with an unchanged number. Its
                        // own row is excluded by the ID test, so the result stays 0 unless another
                        // employee stores the same normalised number.
                        _ret = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking().Where(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID != pMitarbeiterID &&
                                                                                         _mitarbeiter.AMAMISozialversicherungsNr == _sozilaversicherungsNr).Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Count();
                    }
                }
                return _ret;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion Check Exist

        #region CRUD
        // CRUD Create, Read (Retrieve), Update, Delete
        #region Select 

        public static AMAMOLOMitarbeiter SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Stays null until one of the two queries runs. Both queries end in ToList, so the
            // collections named in the Include calls are loaded together with the employee before
            // the loop starts.
            IEnumerable<AMAMOLOMitarbeiter> _listMitarbeiter = null;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // An ID above 0 selects by ID; otherwise the personnel number is used. Only
                    // the first match is completed and returned; null when nothing is found. A
                    // null pMitarbeiter throws here.
                    if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // AsNoTracking returns objects the context does not track. Neither the
                        // lists attached below nor later edits are saved automatically; they reach
                        // the database only when passed to a save method such as Update.
                        _listMitarbeiter = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking()
                                                                          .Include(l => l.AMAMOListEinAustritt)
                                                                          .Include(a => a.AMAMOListAufgaben)
                                                                          .Include(b => b.AMAMOListKinder)
                                                                          .Include(c => c.AMAMOListVorschuss)
                                                                          .Where(w => w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).ToList();
                    }
                    else
                    {
                        _listMitarbeiter = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking()
                                                                          .Include(l => l.AMAMOListEinAustritt)
                                                                          .Include(a => a.AMAMOListAufgaben)
                                                                          .Include(b => b.AMAMOListKinder)
                                                                          .Include(c => c.AMAMOListVorschuss)
                                                                          .Where(w => w.AMAMIPersonalnummer == pMitarbeiter.AMAMIPersonalnummer).ToList();
                    }
                    // The loop body ends with return, so only the first row is completed. When a
                    // lookup by personnel number matches several employees, the others are ignored
                    // in the order the query delivers them.
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _listMitarbeiter)
                    {
                        // Fills the country, nationality and canton objects from the global lookup
                        // lists before the related data is attached.
                        SelectNachbearbeitung(_mitarbeiter);
                        if (_mitarbeiter.AMAMOListKinder != null && _mitarbeiter.AMAMOListKinder.Count > 0)
                        {
                            // Children are returned sorted by birth date, oldest first.
                            _mitarbeiter.AMAMOListKinder = new List<AMAMOLOMitarbeiterKind>(_mitarbeiter.AMAMOListKinder.OrderBy(o => o.AMAMKGeburtsdatum));
                        }
                        // Payouts are read through the payout data class for this employee object.
                        // The List constructor copies the returned sequence into a new list that
                        // the employee then holds.
                        List<AMAMOLOMitarbeiterAuszahlung> _buf = new List<AMAMOLOMitarbeiterAuszahlung>(AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, _mitarbeiter, true));
                        if (_buf != null)
                        {
                            _mitarbeiter.AMAMOListAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(_buf);
                        }
                        // Insurance, wage types and wage-year data are loaded only for the
                        // globally selected calendar year.
                        List<AMAMOLOMitarbeiterVersicherung> _bufVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(AMADBLOMitarbeiterVersicherung.SelectAll(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        if (_bufVersicherung != null)
                        {
                            _mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(_bufVersicherung);
                        }
                        // Wage-type assignments are read together with their wage type
                        // definitions, limited to the same calendar year as the insurance data.
                        List<AMAMOLOMitarbeiterLA> _bufMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>(AMADBLOMitarbeiterLA.SelectAllIncludeLohnart(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        if (_bufMitarbeiterLA != null)
                        {
                            _mitarbeiter.AMAMOListMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>(_bufMitarbeiterLA);
                        }
                        // Only the wage-year entries of the current global calendar year are
                        // loaded, so entries of other years are not part of the returned object.
                        List<AMAMOLOMitarbeiterLohnjahr> _bufMitarbeiterHitorie = new List<AMAMOLOMitarbeiterLohnjahr>(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        if (_bufMitarbeiterHitorie != null)
                        {
                            _mitarbeiter.AMAMOListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>(_bufMitarbeiterHitorie);
                        }
                        // The year is not a parameter, so a caller that needs another year's
                        // insurance, wage types or wage-year data must change
                        // AALGlobal.GLLOKalenderJahr before calling.
                        return _mitarbeiter;
                    }
                }
                // Reached for a null context and when no employee matches the ID or personnel
                // number.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        #region SelectOneNeu
        /// <summary>
        /// Uses the same selection as SelectOne: an ID above 0 searches by ID, otherwise by
        /// personnel number. It only sets the system-table objects, leaves the children in database
        /// order, and assigns the four related lists without null checks.
        /// </summary>
        public static AMAMOLOMitarbeiter SelectOneNeu(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            short _buf;
            IEnumerable<AMAMOLOMitarbeiter> _listMitarbeiter = null;
            try
            {
                if (pContextMandantLohn != null)
                {
                    _buf = Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum);
                    // A null pMitarbeiter throws on this line, and the exception is logged and
                    // rethrown like every other failure.
                    if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        _listMitarbeiter = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking()
                                                                          .Include(l => l.AMAMOListEinAustritt)
                                                                          .Include(a => a.AMAMOListAufgaben)
                                                                          .Include(b => b.AMAMOListKinder)
                                                                          .Include(c => c.AMAMOListVorschuss)
                                                                          .Where(w => w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).ToList();
                    }
                    else
                    {
                        _listMitarbeiter = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking()
                                                                          .Include(l => l.AMAMOListEinAustritt)
                                                                          .Include(b => b.AMAMOListKinder)
                                                                          .Include(c => c.AMAMOListVorschuss)
                                                                          .Include(a => a.AMAMOListAufgaben)
                                                                          .Where(w => w.AMAMIPersonalnummer == pMitarbeiter.AMAMIPersonalnummer).ToList();
                    }
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _listMitarbeiter)
                    {
                        // Department, group, language and workplace are not in this query's
                        // includes, so unlike SelectOne only the country, nationality and canton
                        // objects are filled.
                        SelectNachbearbeitungSystemtabellen(_mitarbeiter);
                        _mitarbeiter.AMAMOListAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, _mitarbeiter, true));
                        _mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(AMADBLOMitarbeiterVersicherung.SelectAll(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        _mitarbeiter.AMAMOListMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>(AMADBLOMitarbeiterLA.SelectAllIncludeLohnart(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        _mitarbeiter.AMAMOListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        // As in SelectOne, the first matching row is returned and any further
                        // matches are ignored.
                        return _mitarbeiter;
                    }
                }
                // Null comes back for a null context or when nothing matches.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion SelectOneNeu

        #region SelectOneLohnberechnung

        /// <summary>
        /// Single-employee read by ID that also includes language, group and department. It
        /// refreshes payouts, insurance and wage types for the global calendar year but never loads
        /// the wage-year data.
        /// </summary>
        public static AMAMOLOMitarbeiter SelectOneLohnberechnung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            IEnumerable<AMAMOLOMitarbeiter> _listMitarbeiter = null;
            AOMandantRepositoryCore _repo;
            try
            {
                if (pContextMandantLohn != null)
                {
                    _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Only a lookup by ID is supported; with an ID of 0 or less the list stays
                    // null and the loop below throws.
                    if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // The query is not materialised with ToList here. The foreach below
                        // executes it, and returning from inside the loop stops reading after the
                        // first row.
                        _listMitarbeiter = pContextMandantLohn.AMAMOLOMitarbeiter
                                                                      .Include(l => l.AMAMOListEinAustritt)
                                                                      .Include(a => a.AMAMOListAufgaben)
                                                                      .Include(b => b.AMAMOListKinder)
                                                                      .Include(c => c.AMAMOListVorschuss)
                                                                      .Include(c => c.AMAMOSprache)
                                                                      .Include(c => c.AMAMOGruppe)
                                                                      .Include(a => a.AMAMOAbteilung)
                                                                      .AsNoTracking()
                                                                      .Where(w => w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
                    }
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _listMitarbeiter)
                    {
                        // Fills country, nationality and canton before the related lists are
                        // checked.
                        SelectNachbearbeitungSystemtabellen(_mitarbeiter);
                        // The related lists are reloaded only when already non-null after loading;
                        // since they are not part of the includes here they may stay unset.
                        if (_mitarbeiter.AMAMOListAuszahlung != null)
                        {
                            _mitarbeiter.AMAMOListAuszahlung = _mitarbeiter.AMAMOListAuszahlung;
                            _mitarbeiter.AMAMOListAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, _mitarbeiter, true));
                        }
                        if (_mitarbeiter.AMAMOListVersicherung != null)
                        {
                            _mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(AMADBLOMitarbeiterVersicherung.SelectAll(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        }
                        if (_mitarbeiter.AMAMOListMitarbeiterLA != null)
                        {
                            _mitarbeiter.AMAMOListMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>(AMADBLOMitarbeiterLA.SelectAllIncludeLohnart(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        }
                        // The first row found is returned with its included navigation data and
                        // whatever lists were refreshed above.
                        return _mitarbeiter;
                    }
                }
                // Reached only for a null context or when the ID matches no row.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion SelectOneLohnberechnung

        /// <summary>
        /// Loads the employees whose IDs appear in pListMitarbeiterID, with tasks and children, and
        /// attaches payouts, insurance and wage types for the global calendar year. No
        /// post-processing is called, so country, nationality and canton objects are not filled.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAllValidierung(AOMandantLohnContextCore pContextMandantLohn, List<int> pListMitarbeiterID)
        {
            ObservableCollection<AMAMOLOMitarbeiter> _lisDaten = new ObservableCollection<AMAMOLOMitarbeiter>();
            try
            {
                // Returns an empty collection when the employee table does not exist instead of
                // failing.
                if (pContextMandantLohn != null && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiter>())
                {

                    // EF Core translates Contains on the ID list into an IN condition. An empty
                    // list therefore gives an empty result, and IDs without a row are simply
                    // missing from the collection rather than reported.
                    _lisDaten = new ObservableCollection<AMAMOLOMitarbeiter>(pContextMandantLohn.AMAMOLOMitarbeiter
                                                               .Include(a => a.AMAMOListAufgaben)
                                                               .Include(b => b.AMAMOListKinder)
                                                               .AsNoTracking()
                                                               .Where(w => pListMitarbeiterID.Contains(w.AMAMIMitarbeiterID)).ToList());
                    // Three further reads run for each employee, so the number of queries grows
                    // with the number of IDs passed.
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _lisDaten)
                    {
                        _mitarbeiter.AMAMOListAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, _mitarbeiter, true));
                        _mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(AMADBLOMitarbeiterVersicherung.SelectAll(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        _mitarbeiter.AMAMOListMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>(AMADBLOMitarbeiterLA.SelectAllIncludeLohnart(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                    }
                }
                // Empty when the context is null, the table is missing or no ID matched; never
                // null.
                return _lisDaten;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Single-employee counterpart of SelectAllValidierung. The lookup is by ID only, so an
        /// employee with ID 0 is not found and null is returned. As there, the system-table objects
        /// are not filled.
        /// </summary>
        public static AMAMOLOMitarbeiter SelectOneValidierung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            IEnumerable<AMAMOLOMitarbeiter> _iEnunMitarbeiter;
            try
            {
                if (pContextMandantLohn != null)
                {
                    _iEnunMitarbeiter = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking()
                                                                          .Include(a => a.AMAMOListAufgaben)
                                                                          .Include(b => b.AMAMOListKinder)
                                                                          .Where(w => w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).ToList();

                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _iEnunMitarbeiter)
                    {
                        _mitarbeiter.AMAMOListAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, _mitarbeiter, true));
                        _mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(AMADBLOMitarbeiterVersicherung.SelectAll(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));
                        _mitarbeiter.AMAMOListMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>(AMADBLOMitarbeiterLA.SelectAllIncludeLohnart(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));

                        // Returns the first row with payouts, insurance and wage types for the
                        // global calendar year; wage-year data is not loaded.
                        return _mitarbeiter;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Lightweight lookup through the repository's Select that returns the row without related
        /// lists or system-table objects. Update uses it to read back the stored creator fields.
        /// </summary>
        public static AMAMOLOMitarbeiter SelectOneEinfach(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            AOMandantRepositoryCore _repo;
            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null)
                {
                    _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Uses the same rule as SelectOne: an ID above 0 searches by ID, otherwise the
                    // personnel number is used, so an unsaved employee can still be found by
                    // number.
                    if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // Only the first matching employee is returned, without related data; null
                        // when nothing matches or an argument is null.
                        foreach (AMAMOLOMitarbeiter one in _repo.Select<AMAMOLOMitarbeiter>(one => one.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).ToList())
                        {
                            return one;
                        }
                    }
                    else
                    {
                        foreach (AMAMOLOMitarbeiter one in _repo.Select<AMAMOLOMitarbeiter>(one => one.AMAMIPersonalnummer == pMitarbeiter.AMAMIPersonalnummer).ToList())
                        {
                            return one;
                        }
                    }
                }
                // Null comes back when an argument is null or no row matches.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the employee holding the given social insurance number under the same rules as
        /// CheckExistSozialversicherungsNr, or null when there is none or the number is empty.
        /// </summary>
        public static AMAMOLOMitarbeiter SelectOneAnhandSozialversicherungsNr(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, string pSozialversicherungsNr)
        {
            string _sozilaversicherungsNr;
            AOMandantRepositoryCore _repo;
            try
            {
                if (pContextMandantLohn != null &&
                    !string.IsNullOrEmpty(pSozialversicherungsNr))
                {
                    // Uses the same normalisation as the existence check, so both methods compare
                    // the same stored form.
                    _sozilaversicherungsNr = AALGlobal.EAN13SplitNummer(pSozialversicherungsNr);
                    _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pMitarbeiterID == 0)
                    {
                        // With ID 0 the first employee holding the number is returned; when
                        // several share it, which one comes first depends on the order the
                        // repository delivers.
                        foreach (AMAMOLOMitarbeiter one in _repo.Select<AMAMOLOMitarbeiter>(one => one.AMAMISozialversicherungsNr == _sozilaversicherungsNr).ToList())
                        {
                            return one;
                        }
                    }
                    else
                    {
                        // As in CheckExistSozialversicherungsNr, a non-zero ID finds another
                        // employee holding the same number, excluding itself.
                        foreach (AMAMOLOMitarbeiter one in _repo.Select<AMAMOLOMitarbeiter>(one => one.AMAMIMitarbeiterID != pMitarbeiterID &&
                                                                                                    one.AMAMISozialversicherungsNr == _sozilaversicherungsNr).ToList())
                        {
                            return one;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Liest alle gespeicherten Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts empty, so a null context or a missing table gives an empty collection rather
            // than null.
            ObservableCollection<AMAMOLOMitarbeiter> _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>();
            try
            {
                if (pContextMandantLohn != null && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiter>())
                {
                    // Plain rows only: no related lists, no system-table objects and no display
                    // text are set.
                    _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>(pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking().ToList());
                }
                return _dataReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Liest alle gespeicherten Mitarbeiter ohne Include Lohnarten, etc
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAllOhneInclude(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOMitarbeiter> _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>();
            try
            {
                if (pContextMandantLohn != null && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiter>())
                {
                    // The sort by personnel number runs in the database before the rows are
                    // loaded. No system-table objects are filled here, only the display text
                    // below.
                    _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>(pContextMandantLohn.AMAMOLOMitarbeiter.OrderBy(o=>o.AMAMIPersonalnummer)
                                                                                                                      .AsNoTracking().ToList());
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _dataReturn)
                    {
                        // The display text has the form "personnel number - name first name", e.g.
                        // "17 - Muster Hans".
                        _mitarbeiter.DisplayText = _mitarbeiter.AMAMIPersonalnummer.ToString() + " - " + _mitarbeiter.AMAMIName + " " + _mitarbeiter.AMAMIVorname;
                    }
                }
                return _dataReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Liest alle gespeicherten Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Always returned, and empty when the context is null.
            ObservableCollection<AMAMOLOMitarbeiter> _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    var _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // All employees are read through the repository, materialised with ToList and
                    // then sorted in memory by personnel number.
                    IOrderedEnumerable<AMAMOLOMitarbeiter> _dataList = _repo.Select<AMAMOLOMitarbeiter>().ToList().OrderBy(o => o.AMAMIPersonalnummer);
                    _dataReturn.Clear();
                    foreach(AMAMOLOMitarbeiter _row in _dataList)
                    {
                        // Each row gets its system-table objects and display text before it is
                        // added, so the collection holds completed objects only.
                        SelectNachbearbeitung(_row);
                        _row.DisplayText = _row.AMAMIPersonalnummer.ToString() + " - " + _row.AMAMIName + " " + _row.AMAMIVorname;
                        _dataReturn.Add(_row);
                    }
                }
                return _dataReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Liest alle Mitarbeiter die im Suchzeitraum berufstätig waren
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pAuswahlStatus"> 2= einzelner Tag; 3= ausgetreten vor Stichtag; 4= Zeitraum</param>
        /// <param name="pAuswahlPerDatum">pAuswahlStatus=2 bzw. 3 Stichtag</param>
        /// <param name="pAuswahlVonDatum">pAuswahlStatus=4 von</param>
        /// <param name="pAuswahlBisDatum">pAuswahlStatus=4 bis</param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAllMitAuswahlStatus(AOMandantLohnContextCore pContextMandantLohn, int pAuswahlStatus, DateTime? pAuswahlPerDatum, DateTime? pAuswahlVonDatum, DateTime? pAuswahlBisDatum)
        {
            ObservableCollection<AMAMOLOMitarbeiter> _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>();
            // True marks the current employee to be left out of the result; it is reset for every
            // employee.
            bool _ignorieren = false;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // One query loads every employee with workplace detail and its workplace,
                    // language, group, department and entry/exit periods. All filtering by status
                    // happens afterwards in memory.
                    var _mitarbeiterListe = pContextMandantLohn.AMAMOLOMitarbeiter
                                                                          .Include(h => h.AMAMOLOMandantArbeitsstaetteDetail)
                                                                          .ThenInclude(d => d.MandantArbeitsstaette)
                                                                          .Include(h => h.AMAMOSprache)
                                                                          .Include(h => h.AMAMOGruppe)
                                                                          .Include(h => h.AMAMOAbteilung)
                                                                          .Include(h => h.AMAMOListEinAustritt)
                                                                          .AsNoTracking().ToList();
                    _dataReturn.Clear();
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _mitarbeiterListe)
                    {
                        // Country, nationality and canton are filled for every loaded employee,
                        // including those dropped later.
                        SelectNachbearbeitungSystemtabellen(_mitarbeiter);
                        _ignorieren = false;
                        // Status 4 keeps an employee if any period overlaps the range [von, bis]:
                        // an open period overlaps when it starts on or before bis, a closed one
                        // when it also ends on or after von. Employees without periods are always
                        // kept, and an unknown status or a missing date keeps everyone.
                        if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktivenVovBis && pAuswahlVonDatum != null && pAuswahlBisDatum != null)
                        {
                            bool _gefunden = false;
                            if (_mitarbeiter.AMAMOListEinAustritt != null && _mitarbeiter.AMAMOListEinAustritt.Count > 0)
                            {
                                // Newest entry first only decides which matching period stops the
                                // loop. In the range and single-day branches any match keeps the
                                // employee, so the order does not change their result.
                                var _listEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(_mitarbeiter.AMAMOListEinAustritt.OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));
                                _gefunden = false;
                                foreach (AMAMOLOMitarbeiterEinAustritt _einAustritt in _listEinAustritt)
                                {
                                    if (_einAustritt.AMAAEDatumAustritt == null)
                                    {
                                        if (_einAustritt.AMAAEDatumEintritt <= pAuswahlBisDatum)
                                        {
                                            _gefunden = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Example: range 2023-01-01 to 2023-03-31 and a period
                                        // from 2022-05-01 to 2023-01-15. The entry is on or before
                                        // the end and the exit is on or after the start, so the
                                        // employee is kept.
                                        if (_einAustritt.AMAAEDatumEintritt <= pAuswahlBisDatum && _einAustritt.AMAAEDatumAustritt >= pAuswahlVonDatum)
                                        {
                                            _gefunden = true;
                                            break;
                                        }
                                    }
                                }
                                if (!_gefunden)
                                {
                                    _ignorieren = true;
                                }
                            }
                        }
                        else if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktiven && pAuswahlPerDatum != null)
                        {
                            // AlleAktiven keeps an employee when some period covers
                            // pAuswahlPerDatum: an open period counts from its entry date, a
                            // closed one from entry to exit inclusive. Employees without periods
                            // are kept.
                            bool _gefunden = false;
                            if (_mitarbeiter.AMAMOListEinAustritt != null && _mitarbeiter.AMAMOListEinAustritt.Count > 0)
                            {
                                var _listEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(_mitarbeiter.AMAMOListEinAustritt.OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));
                                _gefunden = false;
                                foreach (AMAMOLOMitarbeiterEinAustritt _einAustritt in _listEinAustritt)
                                {
                                    if (_einAustritt.AMAAEDatumAustritt == null)
                                    {
                                        if (_einAustritt.AMAAEDatumEintritt <= pAuswahlPerDatum)
                                        {
                                            _gefunden = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Example: periods 2015-01-01 to 2018-12-31 and open since
                                        // 2021-03-01, with reference date 2020-06-30. The open
                                        // period starts later and the closed one ended earlier, so
                                        // nothing matches and the employee is dropped.
                                        if (_einAustritt.AMAAEDatumEintritt <= pAuswahlPerDatum && _einAustritt.AMAAEDatumAustritt >= pAuswahlPerDatum)
                                        {
                                            _gefunden = true;
                                            break;
                                        }
                                    }
                                }
                                if (!_gefunden)
                                {
                                    _ignorieren = true;
                                }
                            }
                        }
                        else if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.NurEhemalige && pAuswahlPerDatum != null)
                        {
                            bool _gefunden = false;
                            if (_mitarbeiter.AMAMOListEinAustritt != null && _mitarbeiter.AMAMOListEinAustritt.Count > 0)
                            {
                                // Here the newest-first order matters, because an open period
                                // reached first ends the search without keeping the employee.
                                var _listEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(_mitarbeiter.AMAMOListEinAustritt.OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));
                                _gefunden = false;
                                foreach (AMAMOLOMitarbeiterEinAustritt _einAustritt in _listEinAustritt)
                                {
                                    // Example: reference date 2021-06-30, an open period since
                                    // 2022-01-01 and a closed one from 2010 to 2015. The open
                                    // period started after the reference date and is passed over,
                                    // then the period ending 2015 is found, so the employee is
                                    // kept.
                                    if (_einAustritt.AMAAEDatumAustritt == null)
                                    {
                                        if (_einAustritt.AMAAEDatumEintritt <= pAuswahlPerDatum)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Status 3 keeps the employee when, walking from the
                                        // newest entry, a period that ended strictly before the
                                        // reference date comes first; an open period already
                                        // started by then stops the walk and excludes the
                                        // employee. Employees with no periods are kept.
                                        if (_einAustritt.AMAAEDatumAustritt < pAuswahlPerDatum)
                                        {
                                            _gefunden = true;
                                            break;
                                        }
                                    }
                                }
                                if (!_gefunden)
                                {
                                    _ignorieren = true;
                                }
                            }
                        }
                        // Only employees that survive the chosen status filter are added.
                        if (!_ignorieren)
                        {
                            _dataReturn.Add(_mitarbeiter);
                            // QST data is read with one query per kept employee; dropped employees
                            // get none.
                            _mitarbeiter.AMAMOMitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, _mitarbeiter.AMAMIMitarbeiterID);
                        }
                    }
                }
                return _dataReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Liest alle Mitarbeiter die Lohndaten vorhanden sind für den übergebenen Zeitraum
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pPeriodeIDVon"></param>
        /// <param name="pPeriodeIDBis"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAllMitLohndaten(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pPeriodeIDVon, int pPeriodeIDBis)
        {
            ObservableCollection<AMAMOLOMitarbeiter> _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    var _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // All employees are read through the repository and sorted in memory by
                    // personnel number. No system-table objects are filled in this method.
                    IOrderedEnumerable<AMAMOLOMitarbeiter> _dataList = _repo.Select<AMAMOLOMitarbeiter>().ToList().OrderBy(o => o.AMAMIPersonalnummer);
                    _dataReturn.Clear();
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _dataList)
                    {
                        // Each employee is counted separately against the payroll data, so this
                        // issues one query per employee.
                        if (AMADBLOLohndatenMitarbeiter.Count(pContextMandantLohn, pKalenderJahr, _mitarbeiter.AMAMIMitarbeiterID, pPeriodeIDVon, pPeriodeIDBis) > 0)
                        {
                            // Only employees with payroll data in the year and period range get a
                            // display text and are added, keeping personnel number order.
                            _mitarbeiter.DisplayText = _mitarbeiter.AMAMIPersonalnummer.ToString() + " - " + _mitarbeiter.AMAMIName + " " + _mitarbeiter.AMAMIVorname;
                            _dataReturn.Add(_mitarbeiter);
                        }
                    }
                }
                return _dataReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Liest alle Mitarbeiter die QST Lohndaten vorhanden sind für den übergebenen Zeitraum
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pPeriodeIDVon"></param>
        /// <param name="pPeriodeIDBis"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAllMitLohndatenUndQSTRelevant(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pPeriodeIDVon, int pPeriodeIDBis)
        {
            ObservableCollection<AMAMOLOMitarbeiter> _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>();
            try
            {
                // The year and both period IDs must be positive; otherwise an empty collection is
                // returned.
                if (pContextMandantLohn != null && pKalenderJahr > 0 && pPeriodeIDVon > 0 && pPeriodeIDBis > 0)
                {
                    var _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Only employees flagged as QST-liable are considered, sorted by personnel
                    // number after loading.
                    IOrderedEnumerable<AMAMOLOMitarbeiter> _dataList = _repo.Select<AMAMOLOMitarbeiter>().Where(w=>w.AMAMIQSTPlichtig).ToList().OrderBy(o => o.AMAMIPersonalnummer);
                    _dataReturn.Clear();
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _dataList)
                    {
                        // QST payroll data is counted per employee for the year and the period
                        // range, so this issues one query for each QST-liable employee.
                        if (AMADBLOLohndatenMitarbeiter.CountQSTLohndaten(pContextMandantLohn, pKalenderJahr, _mitarbeiter.AMAMIMitarbeiterID, pPeriodeIDVon, pPeriodeIDBis) > 0)
                        {
                            _mitarbeiter.DisplayText = _mitarbeiter.AMAMIPersonalnummer.ToString() + " - " + _mitarbeiter.AMAMIName + " " + _mitarbeiter.AMAMIVorname;
                            _dataReturn.Add(_mitarbeiter);
                        }
                    }
                }
                return _dataReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Status-based employee list. AlleAktiven keeps employees employed at some point between
        /// the start and end dates, and NurEhemalige keeps those who left within that range; both
        /// copy the matching period onto the employee. Any other status returns every employee.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAllNEU(AOMandantLohnContextCore pContextMandantLohn, int pAuswahlStatus, DateTime? pAuswahlDatumVon, DateTime? pAuswahlDatumBis = null)
        {
            ObservableCollection<AMAMOLOMitarbeiter> _dataMitarbeiter = new ObservableCollection<AMAMOLOMitarbeiter>();
            IEnumerable<AMAMOLOMitarbeiter> _mitarbeiter = null;
            // Set to true when the current employee is to be dropped from the result.
            bool _eintritt;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // This result is replaced in every branch below, so the repository query only
                    // determines nothing about the returned list.
                    _mitarbeiter = new AOMandantRepositoryCore(pContextMandantLohn).Select<AMAMOLOMitarbeiter>();
                    // For AlleAktiven the database already removes employees whose last exit lies
                    // before the start date. For example, with a start of 2023-01-01, an employee
                    // whose last exit is 2022-12-31 never reaches the period checks.
                    if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktiven && pAuswahlDatumVon != null)
                    {
                        _mitarbeiter = pContextMandantLohn.AMAMOLOMitarbeiter
                                                                .Include(h => h.AMAMOLOMandantArbeitsstaetteDetail)
                                                                .Include(h => h.AMAMOSprache)
                                                                .Include(h => h.AMAMOGruppe)
                                                                .Include(h => h.AMAMOAbteilung)
                                                                .Include(h => h.AMAMOListEinAustritt)
                                                                .AsNoTracking().Where(i => i.AMAMILetzterAustritt == null ||
                                                                                           i.AMAMILetzterAustritt >= pAuswahlDatumVon).ToList();
                    }
                    else if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.NurEhemalige && pAuswahlDatumVon != null)
                    {
                        // For NurEhemalige all employees are loaded, and the exit-date range is
                        // applied per employee below.
                        _mitarbeiter = pContextMandantLohn.AMAMOLOMitarbeiter
                                                            .Include(h => h.AMAMOLOMandantArbeitsstaetteDetail)
                                                            .Include(h => h.AMAMOSprache)
                                                            .Include(h => h.AMAMOGruppe)
                                                            .Include(h => h.AMAMOAbteilung)
                                                            .Include(h => h.AMAMOListEinAustritt)
                                                            .AsNoTracking().ToList();
                    }
                    else
                    {
                        // Any other status, or a missing start date, loads everyone. The
                        // per-employee checks below only act on the two statuses, so every
                        // employee is kept.
                        _mitarbeiter = pContextMandantLohn.AMAMOLOMitarbeiter
                                                            .Include(h => h.AMAMOLOMandantArbeitsstaetteDetail)
                                                            .Include(h => h.AMAMOSprache)
                                                            .Include(h => h.AMAMOGruppe)
                                                            .Include(h => h.AMAMOAbteilung)
                                                            .Include(h => h.AMAMOListEinAustritt)
                                                            .AsNoTracking().ToList();
                    }
                    _dataMitarbeiter.Clear();
                    foreach (AMAMOLOMitarbeiter _mitarbeiterOne in _mitarbeiter)
                    {
                        // Country, nationality and canton are filled for every loaded employee
                        // before the status checks.
                        SelectNachbearbeitungSystemtabellen(_mitarbeiterOne);
                        _eintritt = false;
                        if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktiven && pAuswahlDatumVon != null &&
                            _mitarbeiterOne.AMAMOListEinAustritt != null && _mitarbeiterOne.AMAMOListEinAustritt.Count > 0)
                        {
                            // Only periods that started by pAuswahlDatumBis are considered, newest
                            // entry first. When pAuswahlDatumBis is null all periods are
                            // considered.
                            List<AMAMOLOMitarbeiterEinAustritt> _listEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(_mitarbeiterOne.AMAMOListEinAustritt.Where(w => pAuswahlDatumBis == null || w.AMAAEDatumEintritt <= pAuswahlDatumBis)
                                                                                                                                               .OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));
                            if (_listEinAustritt != null && _listEinAustritt.Count > 0)
                            {
                                // Example without an end date and a start of 2023-01-01: a newest
                                // entry of 2023-03-01 drops the employee, while a newest entry of
                                // 2022-05-01 keeps it with that period's dates.
                                if (pAuswahlDatumBis == null)
                                {
                                    // Without an end date the employee is dropped when the
                                    // newest period started after the start date.
                                    if (_listEinAustritt[0].AMAAEDatumEintritt > pAuswahlDatumVon)
                                    {
                                        _eintritt = true;
                                    }
                                }
                                else
                                {
                                    // The employee is dropped when the newest period that started
                                    // by the end date had already ended before the start date;
                                    // otherwise the period's dates and ID are copied onto the
                                    // employee for display.
                                    if (_listEinAustritt[0].AMAAEDatumAustritt != null)
                                    {
                                        // Example: start 2023-01-01, end 2023-12-31, newest period
                                        // started by the end ran from 2019-01-01 to 2022-06-30, so
                                        // it ended before the start and the employee is dropped.
                                        // An exit of 2023-02-28 would keep it, and an open newest
                                        // period always does.
                                        if (_listEinAustritt[0].AMAAEDatumAustritt < pAuswahlDatumVon)
                                        {
                                            _eintritt = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No period had started by the end date, for example only an entry
                                // on 2024-02-01 with an end of 2023-12-31, so the employee is
                                // dropped.
                                _eintritt = true;
                            }
                            if (_eintritt == false)
                            {
                                // Index 0 is the newest period that passed the end-date filter,
                                // the same entry the tests above examined.
                                _mitarbeiterOne.BeschaeftigungVon = _listEinAustritt[0].AMAAEDatumEintritt;
                                _mitarbeiterOne.BeschaeftigungBis = _listEinAustritt[0].AMAAEDatumAustritt;
                                _mitarbeiterOne.EinAustrittID     = _listEinAustritt[0].AMAAEEinAustrittID;
                            }
                        }
                        if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.NurEhemalige && pAuswahlDatumVon != null &&
                            _mitarbeiterOne.AMAMOListEinAustritt != null && _mitarbeiterOne.AMAMOListEinAustritt.Count > 0)
                        {
                            // Status 3 keeps only employees with an exit inside [von, bis]; the
                            // latest such exit supplies the employment dates shown. A null
                            // pAuswahlDatumBis makes the range test false and drops everyone with
                            // periods.
                            List<AMAMOLOMitarbeiterEinAustritt> _listEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(_mitarbeiterOne.AMAMOListEinAustritt.Where(w => w.AMAAEDatumAustritt != null && w.AMAAEDatumAustritt <= pAuswahlDatumBis && w.AMAAEDatumAustritt >= pAuswahlDatumVon)
                                                                                                                                               .OrderByDescending(orderBy => orderBy.AMAAEDatumAustritt));
                            // Example: range 2023-01-01 to 2023-12-31 with exits on 2023-04-30 and
                            // 2021-08-31. Only the first falls in the range, so its entry, exit
                            // and ID are copied onto the employee.
                            if (_listEinAustritt == null || _listEinAustritt.Count == 0)
                            {
                                _eintritt = true;
                            }
                            if (_eintritt == false)
                            {
                                _mitarbeiterOne.BeschaeftigungVon = _listEinAustritt[0].AMAAEDatumEintritt;
                                _mitarbeiterOne.BeschaeftigungBis = _listEinAustritt[0].AMAAEDatumAustritt;
                                _mitarbeiterOne.EinAustrittID     = _listEinAustritt[0].AMAAEEinAustrittID;
                            }
                        }
                        // Employees without any periods pass both checks and are kept without
                        // employment dates. No sort is applied, so the order is the one the query
                        // returned.
                        if (!_eintritt)
                        {
                            _mitarbeiterOne.DisplayText = _mitarbeiterOne.AMAMIPersonalnummer.ToString() + " - " + _mitarbeiterOne.AMAMIName + " " + _mitarbeiterOne.AMAMIVorname;
                            _dataMitarbeiter.Add(_mitarbeiterOne);
                        }
                    }
                }
                return _dataMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        public static ObservableCollection<string> SelectAllBerufe(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<string> _dataReturn = new ObservableCollection<string>();
            try
            {
                // The query runs when the ObservableCollection constructor enumerates it; a null
                // context returns the empty collection.
                if (pContextMandantLohn != null)
                {
                    // Blank job titles are dropped; each distinct title appears once.
                    _dataReturn = new ObservableCollection<string>(pContextMandantLohn.AMAMOLOMitarbeiter.Where(u => u.AMAMIBeruf.Trim() != "")
                                                                                                          .OrderBy(u => u.AMAMIBeruf)
                                                                                                          .Select(u => u.AMAMIBeruf).Distinct());
                }
                return _dataReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAllNotInVorerfassung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart, int pJahr, AMAMOLOAbrechnungsPeriode pPeriode)
        {
            ObservableCollection<AMAMOLOMitarbeiter> _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>();
            bool _ignorieren = false;
            try
            {
                // A null context, wage type or period returns an empty collection without
                // querying.
                if (pContextMandantLohn != null && pLohnart != null && pPeriode != null)
                {
                    // Keeps employees still employed at the end of the period who have no
                    // pre-entry for this wage type in this year and period, no employee wage type
                    // flagged for pre-entry in this year, and only when the client has not
                    // registered this wage type for pre-entry this year; the last test does not
                    // depend on the employee, so it either keeps or removes everyone.
                    var _dataList = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking()
                                                                          .Include(h => h.AMAMOListEinAustritt)
                                                                          .Where(mitarbeiter => (mitarbeiter.AMAMILetzterAustritt == null || mitarbeiter.AMAMILetzterAustritt >= pPeriode.AMAAPDatumBis) && 
                                                                                                !pContextMandantLohn.AMAMOLOVorerfassungLA
                                                                                                .Where(vorerfassungLA => vorerfassungLA.AMAKJJahr == pJahr &&
                                                                                                                                            vorerfassungLA.AMAAPPeriodeID == pPeriode.AMAAPPeriodeID && 
                                                                                                                                            vorerfassungLA.AMALALohnartNr == pLohnart.AMALALohnartNr)
                                                                                                .Select(vorerfassungLA => vorerfassungLA.AMAMIMitarbeiterID).Contains(mitarbeiter.AMAMIMitarbeiterID) && 
                                                                                                !pContextMandantLohn.AMAMOLOMitarbeiterLA
                                                                                                .Where(mitarbeiterLA => mitarbeiterLA.AMAKJJahr == pJahr && 
                                                                                                                        mitarbeiterLA.AMALALohnartNr == pLohnart.AMALALohnartNr &&
                                                                                                                        mitarbeiterLA.Lohnart.AMALAVorerfassung ==true)
                                                                                                .Select(mitarbeiterLA=>mitarbeiterLA.AMAMIMitarbeiterID)
                                                                                                .Contains(mitarbeiter.AMAMIMitarbeiterID) &&
                                                                                                !pContextMandantLohn.AMAMOLOMandantVorerfassungLA
                                                                                                .Where(mandantVorerfassungLA => mandantVorerfassungLA.AMAKJJahr == pJahr)
                                                                                                .Select(mandantVorerfassungLA=>mandantVorerfassungLA.AMALALohnartNr)
                                                                                                .Contains(pLohnart.AMALALohnartNr)).ToList();
                    // The last-exit condition in the query compares against the period end. For a
                    // period ending 2024-01-31, an employee whose last exit is 2024-01-31 stays
                    // and one who left on 2024-01-30 is removed.
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _dataList)
                    {
                        // Fills the system-table objects for each employee that passed the query.
                        SelectNachbearbeitung(_mitarbeiter);
                        _ignorieren = false;
                        // An employee with no exit recorded is still excluded when the newest
                        // entry date is after the period end, i.e. starts only later.
                        if (_mitarbeiter.AMAMILetzterAustritt == null && _mitarbeiter.AMAMOListEinAustritt!=null && _mitarbeiter.AMAMOListEinAustritt.Count>0)
                        {
                            // Example: no last exit recorded, newest entry 2024-02-01 and period
                            // end 2024-01-31, so the employee is left out.
                            var _dateEintritt = new List<AMAMOLOMitarbeiterEinAustritt>(_mitarbeiter.AMAMOListEinAustritt
                                                                                                    .OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt))[0].AMAAEDatumEintritt;
                            if (_dateEintritt>pPeriode.AMAAPDatumBis) 
                            {
                                _ignorieren = true;
                            }
                        }
                        if (_ignorieren == false)
                        { 
                            _dataReturn.Add(_mitarbeiter);
                        }
                    }
                }
                return _dataReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Variant of SelectAllNotInVorerfassung with the same three pre-entry exclusions in the
        /// query but without the last-exit filter. Date selection follows pAuswahlStatus and
        /// pAuswahlPerDatum in memory, and the result is sorted at the end.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiter> SelectAllNotInVorerfassungNEU(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart, int pJahr, AMAMOLOAbrechnungsPeriode pPeriode, int pAuswahlStatus, DateTime? pAuswahlPerDatum)
        {
            ObservableCollection<AMAMOLOMitarbeiter> _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>();
            bool _ignorieren = false;
            try
            {
                if (pContextMandantLohn != null && pLohnart != null && pPeriode != null)
                {
                    // Also loads workplace detail, language, group, department and periods, so the
                    // returned objects carry more related data than in the older variant.
                    var _dataList = pContextMandantLohn.AMAMOLOMitarbeiter
                                                       .Include(h => h.AMAMOLOMandantArbeitsstaetteDetail)
                                                       .Include(h => h.AMAMOSprache)
                                                       .Include(h => h.AMAMOGruppe)
                                                       .Include(h => h.AMAMOAbteilung)
                                                       .Include(h => h.AMAMOListEinAustritt)
                                                       .AsNoTracking()
                                                       .Where(mitarbeiter => !pContextMandantLohn.AMAMOLOVorerfassungLA
                                                                                                .Where(vorerfassungLA => vorerfassungLA.AMAKJJahr == pJahr &&
                                                                                                                                            vorerfassungLA.AMAAPPeriodeID == pPeriode.AMAAPPeriodeID &&
                                                                                                                                            vorerfassungLA.AMALALohnartNr == pLohnart.AMALALohnartNr)
                                                                                                .Select(vorerfassungLA => vorerfassungLA.AMAMIMitarbeiterID).Contains(mitarbeiter.AMAMIMitarbeiterID) &&
                                                                                                !pContextMandantLohn.AMAMOLOMitarbeiterLA
                                                                                                .Where(mitarbeiterLA => mitarbeiterLA.AMAKJJahr == pJahr &&
                                                                                                                        mitarbeiterLA.AMALALohnartNr == pLohnart.AMALALohnartNr &&
                                                                                                                        mitarbeiterLA.Lohnart.AMALAVorerfassung == true)
                                                                                                .Select(mitarbeiterLA => mitarbeiterLA.AMAMIMitarbeiterID)
                                                                                                .Contains(mitarbeiter.AMAMIMitarbeiterID) &&
                                                                                                !pContextMandantLohn.AMAMOLOMandantVorerfassungLA
                                                                                                .Where(mandantVorerfassungLA => mandantVorerfassungLA.AMAKJJahr == pJahr)
                                                                                                .Select(mandantVorerfassungLA => mandantVorerfassungLA.AMALALohnartNr)
                                                                                                .Contains(pLohnart.AMALALohnartNr)).ToList();
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in _dataList)
                    {
                        // Only the system-table objects are filled, not the department, group or
                        // language post-processing of SelectNachbearbeitung.
                        SelectNachbearbeitungSystemtabellen(_mitarbeiter);
                        _ignorieren = false;
                        if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktiven && pAuswahlPerDatum != null &&
                        _mitarbeiter.AMAMOListEinAustritt != null && _mitarbeiter.AMAMOListEinAustritt.Count > 0)
                        {
                            bool _eintritt = false;
                            // Status 2 keeps an employee only if some entry/exit period covers the
                            // reference date; an open period (no exit) counts from its entry date
                            // onward. Employees with no periods at all are never excluded.
                            List<AMAMOLOMitarbeiterEinAustritt> _listEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(_mitarbeiter.AMAMOListEinAustritt
                                                                                                                          .OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));
                            _eintritt = false;
                            // Example: reference date 2024-01-31 and a period open since
                            // 2023-02-01, so the entry lies before the reference and the employee
                            // is kept.
                            foreach (AMAMOLOMitarbeiterEinAustritt _einAustritt in _listEinAustritt)
                            {
                                if (_einAustritt.AMAAEDatumAustritt == null)
                                {
                                    if (_einAustritt.AMAAEDatumEintritt <= pAuswahlPerDatum)
                                    {
                                        _eintritt = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (_einAustritt.AMAAEDatumEintritt <= pAuswahlPerDatum && _einAustritt.AMAAEDatumAustritt >= pAuswahlPerDatum)
                                    {
                                        _eintritt = true;
                                        break;
                                    }
                                }
                            }
                            if (_eintritt == false)
                            {
                                _ignorieren = true;
                            }
                        }
                        // Status 3 keeps an employee only if, walking periods from newest entry, a
                        // closed period ending before the reference date is found before any open
                        // period that had started by then. Example: newest period open since
                        // 2020-01-01 with reference 2023-06-30 stops the walk and excludes the
                        // employee.
                        if (pAuswahlStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.NurEhemalige && pAuswahlPerDatum != null &&
                                _mitarbeiter.AMAMOListEinAustritt != null && _mitarbeiter.AMAMOListEinAustritt.Count > 0)
                        {
                            bool _eintritt = false;
                            List<AMAMOLOMitarbeiterEinAustritt> _listEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(_mitarbeiter.AMAMOListEinAustritt
                                                                                                                          .OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));
                            _eintritt = false;
                            foreach (AMAMOLOMitarbeiterEinAustritt _einAustritt in _listEinAustritt)
                            {
                                if (_einAustritt.AMAAEDatumAustritt == null)
                                {
                                    if (_einAustritt.AMAAEDatumEintritt <= pAuswahlPerDatum)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    if (_einAustritt.AMAAEDatumAustritt < pAuswahlPerDatum)
                                    {
                                        _eintritt = true;
                                        break;
                                    }
                                }
                            }
                            if (_eintritt == false)
                            {
                                _ignorieren = true;
                            }
                        }
                        // Employees without periods, and all employees when the status is neither
                        // of the two or no reference date is given, are kept.
                        if (_ignorieren == false)
                        {
                            _dataReturn.Add(_mitarbeiter);
                        }
                    }
                    // Sorted by name and first name by default; a client standard sort order of 2
                    // replaces this with sorting by personnel number.
                    if (_dataReturn != null && _dataReturn.Count() > 0)
                    {
                        // LINQ OrderBy is stable, so when sort order 2 re-sorts by personnel
                        // number, employees with equal numbers keep their name order.
                        _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>(_dataReturn.OrderBy(o => o.AMAMIName)
                                                                                              .ThenBy(o => o.AMAMIVorname));
                        // A missing client or a null sort setting keeps the name order.
                        if (AALGlobal.GLMandantLohn != null)
                        {
                            if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
                            {
                                if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == 2)
                                {
                                    _dataReturn = new ObservableCollection<AMAMOLOMitarbeiter>(_dataReturn.OrderBy(o => o.AMAMIPersonalnummer));
                                }
                            }
                        }
                    }
                }
                return _dataReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion Select
        #region SelectHoechsteMID
        public static int SelectHoechsteMID(AOMandantLohnContextCore pContextMandantLohn)
        {
            int _ret = 0;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // Counted first because Max over an empty set throws in EF Core; an empty
                    // table yields 0.
                    if (pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking().Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Count() > 0)
                    {
                        // A second query reads the maximum. For example, IDs 3, 7 and 40 give 40,
                        // from which Insert derives the next ID.
                        _ret = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking().Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Max();
                    }
                }
                return _ret;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion SelectHoechsteMID

        #region SelectPersonalNr
        /// <summary>
        /// Returns the highest personnel number itself, for example 205 for numbers 17 and 205, or
        /// 0 when the table is empty; nothing is added here.
        /// </summary>
        public static int SelectPersonalNr(AOMandantLohnContextCore pContextMandantLohn)
        {
            int _ret = 0;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // Same empty-table guard as for the highest ID; 0 is returned when no
                    // employees exist.
                    if (pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking().Select(_mitarbeiter => _mitarbeiter.AMAMIPersonalnummer).Count() > 0)
                    {
                        _ret = pContextMandantLohn.AMAMOLOMitarbeiter.AsNoTracking().Select(_mitarbeiter => _mitarbeiter.AMAMIPersonalnummer).Max();
                    }
                }
                return _ret;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion SelectPersonalNr  
        #region Update
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pAufrufAusMigrationDB = false)
        {
            // A null employee returns at once without logging.
            if (pMitarbeiter!=null)
            {
                try
                {
                    if (pContextMandantLohn != null)
                    {
                        AOMandantRepositoryCore _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                        // An unsaved employee (ID 0 or less) or one with an empty name is silently
                        // not updated.
                        if (pMitarbeiter.AMAMIMitarbeiterID > 0 && !string.IsNullOrEmpty(pMitarbeiter.AMAMIName))
                        {
                            // When the caller's object lacks creator data, it is copied from the
                            // stored row so the update does not blank the creation audit fields.
                            if (string.IsNullOrEmpty(pMitarbeiter.AHIErsteller))
                            {
                                // This extra read looks the employee up by ID and returns the
                                // stored row, whose creator fields are copied over.
                                AMAMOLOMitarbeiter _buf = SelectOneEinfach(pContextMandantLohn, pMitarbeiter);
                                if (_buf != null)
                                {
                                    pMitarbeiter.AHIErsteller = _buf.AHIErsteller;
                                    pMitarbeiter.AHIErstellDatum = _buf.AHIErstellDatum;
                                    _buf = null;
                                }
                            }
                            // A migration run keeps the change audit fields supplied by the caller
                            // instead of stamping the current user and time.
                            if (pAufrufAusMigrationDB == false)
                            {
                                // Both change fields come from one stamp taken at this moment.
                                ADBHistorie _history = ADBHistorie.SetHistorieForUpdate();
                                if (_history != null)
                                {
                                    pMitarbeiter.AHIAenderer = _history.AHIAenderer;
                                    pMitarbeiter.AHIAenderungsDatum = _history.AHIAenderungsDatum;
                                    _history = null;
                                }
                            }
                            // Related lists are cleared so the repository update writes only the
                            // employee row and does not also process the attached child records.
                            pMitarbeiter.AMAMOListVersicherung = null;
                            pMitarbeiter.AMAMOListMitarbeiterLA = null;
                            pMitarbeiter.AMAMOListEinAustritt = null;
                            pMitarbeiter.AMAMOListKinder = null;
                            pMitarbeiter.AMAMOListVorschuss = null;
                            pMitarbeiter.AMAMOListAuszahlung = null;
                            pMitarbeiter.AMAMOListAufgaben = null;
                            pMitarbeiter.AMAMOListMitarbeiterLohnjahr = null;  
                            // After the call the caller's object has all related lists set to
                            // null, so it must be reloaded before those lists are used again.
                            _repo.Update<AMAMOLOMitarbeiter>(pMitarbeiter);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }
        #endregion Update
        #region Insert 
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // A null context or employee, or an empty name, inserts nothing, raises no error and
            // leaves the employee's ID unchanged.
            if (pContextMandantLohn!=null && pMitarbeiter!=null && !string.IsNullOrEmpty(pMitarbeiter.AMAMIName))
            {
                try
                {
                    AOMandantRepositoryCore _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The new ID is the highest existing ID plus one, e.g. 41 when the largest is
                    // 40, or 1 on an empty table. Two inserts that read the maximum before either
                    // saves receive the same ID.
                    pMitarbeiter.AMAMIMitarbeiterID = AMADBLOMitarbeiter.SelectHoechsteMID(pContextMandantLohn) + 1;
                    // All four audit fields come from the same insert stamp, so creator and last
                    // changer start out equal.
                    ADBHistorie _history = ADBHistorie.SetHistorieForInsert();
                    pMitarbeiter.AHIErsteller = _history.AHIErsteller;
                    pMitarbeiter.AHIErstellDatum = _history.AHIErstellDatum;
                    pMitarbeiter.AHIAenderer = _history.AHIAenderer;
                    pMitarbeiter.AHIAenderungsDatum = _history.AHIAenderungsDatum;
                    _history = null;
                    _repo.Insert<AMAMOLOMitarbeiter>(pMitarbeiter);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// New mode inserts with a fresh ID; otherwise the existing record is updated. A null
        /// context does nothing.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                // Update is called with the migration flag left false, so the change audit fields
                // are always stamped with the current user and time.
                if (pNeuModus)
                {
                    AMADBLOMitarbeiter.Insert(pContextMandantLohn, pMitarbeiter);
                }
                else
                {
                    AMADBLOMitarbeiter.Update(pContextMandantLohn, pMitarbeiter);
                }
            }
        }
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiter> pListMitarbeiter, bool pSetHistorieFelder=true)
        {
            try
            {
                // A null context, a null list or an empty list does nothing.
                if (pContextMandantLohn != null && pListMitarbeiter != null && pListMitarbeiter.Count > 0)
                {
                    // When false, the audit fields supplied on each employee are inserted
                    // unchanged.
                    if (pSetHistorieFelder)
                    {
                        // One audit stamp is taken once and shared by every employee in the list,
                        // so all rows get the same creator and time.
                        ADBHistorie _history = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOMitarbeiter _mitarbeiter in pListMitarbeiter)
                        {
                            _mitarbeiter.AHIErsteller = _history.AHIErsteller;
                            _mitarbeiter.AHIErstellDatum = _history.AHIErstellDatum;
                            _mitarbeiter.AHIAenderer = _history.AHIAenderer;
                            _mitarbeiter.AHIAenderungsDatum = _history.AHIAenderungsDatum;
                        }
                        _history = null;
                    }
                    var _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Nothing is inserted when the employee table does not exist, and no error is
                    // raised.
                    if (_repo.TableExist<AMAMOLOMitarbeiter>())
                    {
                        // No IDs are assigned here, unlike Insert, so each employee keeps the ID
                        // it carries.
                        _repo.InsertList<AMAMOLOMitarbeiter>(pListMitarbeiter);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        #endregion Insert
        #region Delete
        /// <summary>
        /// Methode löscht die übergebenen Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pListMitarbeiter"></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, ObservableCollection<AMAMOLOMitarbeiter> pListMitarbeiter)
        {
            try
            {
                if(pContextMandantLohn!=null)
                {
                    AOMandantRepositoryCore _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Entries with ID 0 or less were never stored and are skipped. A null list
                    // throws here.
                    foreach (AMAMOLOMitarbeiter _mitarbeiter in pListMitarbeiter)
                    {
                        if (_mitarbeiter.AMAMIMitarbeiterID > 0)
                        {
                            // Unlike the single-employee Loeschen, this neither checks for payroll
                            // data nor deletes tasks or QST records first.
                            _repo.Delete<AMAMOLOMitarbeiter>(_mitarbeiter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Stays empty unless the payroll-data check blocks the delete.
            string _buf = string.Empty;
            AOMandantRepositoryCore _repo;
            try
            {
                if (pContextMandantLohn != null && pMitarbeiter!=null)
                {
                    _repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // An employee that already has payroll data is not deleted; the returned
                        // message text explains why, and an empty string means the delete was
                        // carried out or nothing applied.
                        int _count = _repo.Count<AMAMOLOLohndatenMitarbeiter>(one => one.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
                        if (_count > 0)
                        {
                            // The message comes from the application's resource texts.
                            _buf = AOResource.VAL_Mitarbeiter_InLohnabrechnnung_loeschen;
                        }
                        if (_count == 0)
                        {
                            // Tasks and QST records are deleted first and all navigation
                            // properties cleared, so that deleting the employee row does not also
                            // try to handle those related objects.
                            AMADBLOAufgabe.Loeschen(pContextMandantLohn, pMitarbeiter);
                            // Tasks and QST records are removed before the employee row, which is
                            // deleted last.
                            AMADBLOMitarbeiterQST.Loeschen(pContextMandantLohn, pMitarbeiter);
                            pMitarbeiter.AMAMOListEinAustritt = null;
                            pMitarbeiter.AMAMOListKinder = null;
                            pMitarbeiter.AMAMOListVorschuss = null;
                            pMitarbeiter.AMAMOListAuszahlung = null;
                            pMitarbeiter.AMAMOListVersicherung = null;
                            pMitarbeiter.AMAMOListMitarbeiterLA = null;
                            pMitarbeiter.AMAMOListAufgaben = null;
                            pMitarbeiter.AMAMOAbteilung = null;
                            pMitarbeiter.AMAMOGruppe = null;
                            pMitarbeiter.AMAMOSprache = null;
                            pMitarbeiter.AMAMOLOMandantArbeitsstaetteDetail = null;
                            pMitarbeiter.AMAMOListMitarbeiterLohnjahr = null;
                            _repo.Delete<AMAMOLOMitarbeiter>(pMitarbeiter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
            // A null context or employee, or an ID of 0 or less, also returns the empty string.
            return _buf;
        }
        #endregion
        #region Nachbearbeitungsmethoden
        /// <summary>
        /// Post-processing shared by SelectOne, SelectAll and SelectAllNotInVorerfassung; it ends
        /// by filling the system-table objects. A null employee throws, and the exception is logged
        /// and rethrown.
        /// </summary>
        private static void SelectNachbearbeitung(AMAMOLOMitarbeiter pMitarbeiter)
        {
            try
            {
                if (pMitarbeiter.AMAMOAbteilung != null)
                {
                    pMitarbeiter.AMAMOAbteilung = pMitarbeiter.AMAMOAbteilung;
                }
                if (pMitarbeiter.AMAMOGruppe != null)
                {
                    pMitarbeiter.AMAMOGruppe = pMitarbeiter.AMAMOGruppe;
                }
                if (pMitarbeiter.AMAMOSprache != null)
                {
                    pMitarbeiter.AMAMOSprache = pMitarbeiter.AMAMOSprache;
                }
                if (pMitarbeiter.AMAMOLOMandantArbeitsstaetteDetail != null)
                {
                    pMitarbeiter.AMAMOLOMandantArbeitsstaetteDetail = pMitarbeiter.AMAMOLOMandantArbeitsstaetteDetail;
                }
                SelectNachbearbeitungSystemtabellen(pMitarbeiter);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        /// <summary>
        /// Mitarbeiter mit den zugehörigen Systemdaten aktualisieren
        /// </summary>
        /// <param name="pMitarbeiter"></param>
        private static void SelectNachbearbeitungSystemtabellen(AMAMOLOMitarbeiter pMitarbeiter)
        {
            ASYMOStaaten _staat;
            try
            {
                // Country and canton objects are taken from the global lookup lists and
                // deep-cloned so that changes on the employee do not alter the shared list
                // entries.
                if (!string.IsNullOrEmpty(pMitarbeiter.AMAMILandCD) && AALGlobal.GLListLand != null && AALGlobal.GLListLand.Count>0)
                {
                    // The country code must match exactly. When nothing matches, ASYMOAdresseStaat
                    // keeps whatever value it already had.
                    _staat=AALGlobal.GLListLand.FirstOrDefault(f=>f.ASYSTStaatCode == pMitarbeiter.AMAMILandCD);
                    if (_staat!=null)
                    {
                        pMitarbeiter.ASYMOAdresseStaat = _staat.DeepClone<ASYMOStaaten>();
                    }
                }
                // The presence check is on the country list, but the lookup uses the nationality
                // list, so both must be loaded for the nationality to be set.
                if (pMitarbeiter.AMAMIStaatsangehoerigkeitCD!=null && AALGlobal.GLListLand != null && AALGlobal.GLListLand.Count>0)
                {
                    // The nationality is searched in GLListStaaten by the same kind of code
                    // comparison, and a miss also leaves ASYMOStaat unchanged.
                    _staat = AALGlobal.GLListStaaten.FirstOrDefault(f => f.ASYSTStaatCode == pMitarbeiter.AMAMIStaatsangehoerigkeitCD);
                    if (_staat!=null)
                    {
                        pMitarbeiter.ASYMOStaat = _staat.DeepClone<ASYMOStaaten>();
                    }
                }
                if (pMitarbeiter.AMAMIWohnkantonCD!=null && AALGlobal.GLListKantoneOhneEX != null && AALGlobal.GLListKantoneOhneEX.Count>0)
                {
                    // The canton of residence is looked up by canton code in GLListKantoneOhneEX,
                    // and only a match replaces ASYMOWohnkanton.
                    ASYMOKantone _kanton = AALGlobal.GLListKantoneOhneEX.FirstOrDefault(f => f.ASYKAKantonCode == pMitarbeiter.AMAMIWohnkantonCD);
                    if (_kanton!=null)
                    {
                        pMitarbeiter.ASYMOWohnkanton = _kanton.DeepClone<ASYMOKantone>();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion Nachbearbeitungsmethoden
        #endregion CRUD
    }
}
