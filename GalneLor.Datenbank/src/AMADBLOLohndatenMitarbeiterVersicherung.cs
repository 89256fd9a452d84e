/*
 * Static data-access helpers read, count, insert, update and delete
 * AMAMOLOLohndatenMitarbeiterVersicherung rows through an AOMandantLohnContextCore that the caller
 * supplies and keeps owning, and the class itself holds no state. Count and CheckExist methods
 * turn their filters into database counts. The lookup methods group rows by key and fetch each
 * matching AMAMOLOVersicherung or AMAMOLOVersicherungDetail, and the FAK and UVG methods merge
 * period rows, sorted by AMAAPPeriodeID, into date blocks. Writes go through
 * AOMandantRepositoryCore after the history fields are stamped and the navigations are cleared.
 * Every catch logs the base exception and rethrows it.
 */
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
    /// <summary>
    /// All members are static and take the context as their first argument, so the caller decides
    /// which context the queries run in and how long it lives. Only
    /// GetLetzterVersicherungsCodeWechselDatum opens a second context of its own.
    /// </summary>
    public class AMADBLOLohndatenMitarbeiterVersicherung
    {
        /// <summary>
        /// Anzahl Datensätze Tabelle Lohndaten Mitarbeiter Versicherung Liste
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVEJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pVersicherungID"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVEJahr, int pMitarbeiterID, int pVersicherungID)
        {
            // Stays 0 when the guard fails, so a null context or a non-positive pJahr,
            // pMitarbeiterID or pVersicherungID gives 0 instead of a query or an exception.
            int result = 0;
            try
            {
                // pVEJahr is not part of the guard. A zero pVEJahr still runs the query and
                // matches only rows whose AMAVEJahr is zero.
                if (pContextMandantLohn != null && pJahr > 0 && pJahr > 0 && pMitarbeiterID > 0 && pVersicherungID > 0)
                {
                    // Where, Select and Count stay on IQueryable, so EF Core sends one COUNT query
                    // and loads no entity. The number covers one employee and one insurance in one
                    // payroll year and insurance year, across all periods, run numbers and detail
                    // IDs.
                    result = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr
                            && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereKlausel.AMAVEJahr == pVEJahr
                            && whereKlausel.AMAVEVersicherungID == pVersicherungID)
                        .AsNoTracking()
                        .Select(_lohndatenVersicherung => _lohndatenVersicherung.AMAMIMitarbeiterID)
                        .Count();
                }
            }
            catch (Exception e)
            {
                // Logs the innermost exception text at error level with false as the third
                // argument, then hands the exception back to the caller. The same pattern recurs
                // in every catch of the class, except in the header and employee Loeschen
                // overloads, which pass true.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                // Rethrowing means callers see the failure too, and the return below is never
                // reached on error.
                throw e;
            }

            // Number of matching rows, with every period and run of the payroll year included.
            return result;
        }

        /// <summary>
        /// Anzahl Datensätze Tabelle Lohndaten Mitarbeiter Versicherung Liste
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVEJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pVersicherungID"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVEJahr, int pMitarbeiterID, int pVersicherungID, int pVersicherungsDetailID)
        {
            // Same default as the first overload, so a failed guard also yields 0 here.
            int result = 0;
            try
            {
                // Same guard as the first overload, with pVersicherungsDetailID added, so a zero
                // or negative detail ID returns 0 without touching the database.
                if (pContextMandantLohn != null && pJahr > 0 && pJahr > 0 && pMitarbeiterID > 0 && pVersicherungID > 0 && pVersicherungsDetailID > 0)
                {
                    // Narrows the first overload's count to one detail ID.
                    // GetLetzterVersicherungsCodeWechselDatum compares this number with the
                    // employee's payroll row count to decide whether it searches for a change date
                    // at all.
                    result = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr
                            && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereKlausel.AMAVEJahr == pVEJahr
                            && whereKlausel.AMAVEVersicherungID == pVersicherungID
                            && whereKlausel.AMAVEDVersicherungDetailID == pVersicherungsDetailID)
                        .AsNoTracking()
                        .Select(_lohndatenVersicherung => _lohndatenVersicherung.AMAMIMitarbeiterID)
                        .Count();
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }

            return result;
        }
        /// <summary>
        /// Kontrolle, ob Datensatz existiert in Tabelle Lohndaten Mitarbeiter Versicherung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pVersicherungID"></param>
        /// <param name="pVersicherungsDetailID"></param>
        /// <returns></returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID, int pVEJahr, int pVersicherungID, int pVersicherungsDetailID)
        {
            // CheckExist returns the count itself, not a bool, so 0 means that no earlier row
            // exists.
            int result = 0;

            try
            {
                // Only the context is checked. Zero or negative keys still run the query and
                // simply match rows that carry those values.
                if (pContextMandantLohn != null)
                {
                    // AMAAPPeriodeID < pPeriodeID restricts the count to periods before the given
                    // one, so a row in pPeriodeID itself is not counted. Example: rows for periods
                    // 2, 5 and 7 with otherwise equal keys and pPeriodeID 5 give 1.
                    result = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr
                            && whereKlausel.AMAAPPeriodeID < pPeriodeID
                            && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereKlausel.AMAVEJahr == pVEJahr
                            && whereKlausel.AMAVEVersicherungID == pVersicherungID
                            && whereKlausel.AMAVEDVersicherungDetailID == pVersicherungsDetailID)
                        .AsNoTracking()
                        .Select(_lohndatenVersicherung => _lohndatenVersicherung.AMAMIMitarbeiterID)
                        .Count();
                }

                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }


        /// <summary>
        /// Kontrolle, ob Datensatz existiert in Tabelle Lohndaten Mitarbeiter Versicherung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVersicherungID"></param>
        /// <returns></returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVersicherungID)
        {
            // Counts across every employee and period of the payroll year, not for one employee.
            int result = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Matches on payroll year and insurance ID only. AMAVEJahr and the detail ID
                    // are ignored, so rows that point at any insurance year or any detail of that
                    // insurance all count.
                    result = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr
                            && whereKlausel.AMAVEVersicherungID == pVersicherungID)
                        .AsNoTracking()
                        .Select(_lohndatenVersicherung => _lohndatenVersicherung.AMAVEVersicherungID)
                        .Count();
                }

                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Kontrolle, ob Datensatz existiert in Tabelle Lohndaten Mitarbeiter Versicherung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVersicherungID"></param>
        /// <returns></returns>
        public static int CheckExistNichtFAKBefreit(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVersicherungID)
        {
            int result = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The condition on LohndatenMitarbeiter.AMALMFAKBefreitePerson makes EF Core
                    // join the employee payroll row in SQL, and the Include adds nothing because
                    // the query ends in a Count. Rows whose flag is true are left out, so only
                    // rows of persons whose flag is false are counted.
                    result = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Include(i => i.LohndatenMitarbeiter)
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr
                            && whereKlausel.AMAVEVersicherungID == pVersicherungID
                            && whereKlausel.LohndatenMitarbeiter.AMALMFAKBefreitePerson == false)
                        .AsNoTracking()
                        .Select(_lohndatenVersicherung => _lohndatenVersicherung.AMAVEVersicherungID)
                        .Count();
                }

                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Kontrolle, ob Datensatz existiert in Tabelle Lohndaten Mitarbeiter Versicherung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVersicherungID"></param>
        /// <param name="pVersicherungsDetailID"></param>
        /// <returns></returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVersicherungID, int pVersicherungsDetailID)
        {
            // As in the other CheckExist overloads, a null context returns 0.
            int result = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Same as the three-argument CheckExist but limited to one detail ID.
                    // AMAVEJahr is still not compared, so the insurance year of the row plays no
                    // part.
                    result = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr
                            && whereKlausel.AMAVEVersicherungID == pVersicherungID
                            && whereKlausel.AMAVEDVersicherungDetailID == pVersicherungsDetailID)
                        .AsNoTracking()
                        .Select(_lohndatenVersicherung => _lohndatenVersicherung.AMAVEVersicherungID)
                        .Count();
                }

                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Eintrag einlesen in Tabelle Lohndaten Mitarbeiter Versicherung
        /// </summary>
        /// <param name="pContextMandantLohn">Mandanten-Datenbank</param>
        /// <param name="pLohndatenVersicherung">Datensatz mit den Schlüsselfeldern</param>
        /// <returns></returns>
        public static AMAMOLOLohndatenMitarbeiterVersicherung SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterVersicherung pLohndatenVersicherung)
        {
            try
            {
                // A row is looked up only when payroll year, period, run number and employee are
                // positive. The insurance year, insurance ID and detail ID are compared but not
                // checked, so the caller must set them to the stored values for a hit.
                if (pContextMandantLohn != null && pLohndatenVersicherung != null && pLohndatenVersicherung.AMAKJJahr > 0 && pLohndatenVersicherung.AMAAPPeriodeID > 0 && pLohndatenVersicherung.AMALKLaufNr > 0 && pLohndatenVersicherung.AMAMIMitarbeiterID > 0)
                {
                    // The repository is built around the caller's context rather than a new one.
                    AOMandantRepositoryCore repositoryMandantLohndaten = new AOMandantRepositoryCore(pContextMandantLohn);
                    // All matches are loaded with ToList and the loop returns the first of them.
                    // With several matches, the first in the repository's result order wins. With
                    // none, the loop falls through to the null return.
                    foreach (AMAMOLOLohndatenMitarbeiterVersicherung one in repositoryMandantLohndaten.Select<AMAMOLOLohndatenMitarbeiterVersicherung>(one => one.AMAKJJahr == pLohndatenVersicherung.AMAKJJahr
                        && one.AMAAPPeriodeID == pLohndatenVersicherung.AMAAPPeriodeID
                        && one.AMALKLaufNr == pLohndatenVersicherung.AMALKLaufNr
                        && one.AMAMIMitarbeiterID == pLohndatenVersicherung.AMAMIMitarbeiterID
                        && one.AMAVEJahr == pLohndatenVersicherung.AMAVEJahr
                        && one.AMAVEVersicherungID == pLohndatenVersicherung.AMAVEVersicherungID
                        && one.AMAVEDVersicherungDetailID == pLohndatenVersicherung.AMAVEDVersicherungDetailID).ToList())
                    {
                        return one;
                    }
                }

                // Reached when the guard fails or nothing matches. Update relies on this null to
                // skip copying the creator fields.
                return null;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Auslesen der Tabelle AMAMOLOLohndatenMitarbeiterVersicherung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts empty so that callers get an empty collection, not null, when the context is
            // null or the table check fails.
            var collection = new ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore repositoryMandantesen = new AOMandantRepositoryCore(pContextMandantLohn);

                    // TableExist is asked before the query, so a database for which it reports
                    // false yields the empty collection instead of being queried.
                    if (repositoryMandantesen.TableExist<AMAMOLOLohndatenMitarbeiterVersicherung>())
                    {
                        // Loads the whole table, untracked, into memory. Every payroll year and
                        // employee is included, so the size of the result grows with the data.
                        collection = new ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung.AsNoTracking().ToList());
                    }
                }
                return collection;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Auslesen der Tabelle AMAMOLOLohndatenMitarbeiterVersicherung nach Lohndaten Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Unlike the other collection methods this one starts with null, so a failed guard
            // returns null rather than an empty collection, and callers must check for it.
            ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung> result = null;
            try
            {
                // The employee ID is used in the filter but not in the guard. An employee payroll
                // row with AMAMIMitarbeiterID 0 only finds rows that carry that ID.
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null && pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0)
                {
                    // Include loads each row's Versicherung navigation together with the row.
                    // AsNoTracking keeps the returned objects out of the context's change tracker,
                    // so edits to them only reach the database when they are passed to Update.
                    result = new ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung.Include(i => i.Versicherung)
                        .Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                            && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                            && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                            && whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .AsNoTracking().ToList());
                }

                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Auslesen der Tabelle AMAMOLOLohndatenMitarbeiterVersicherung nach Lohndaten Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOVersicherungDetail> SelectAllDetail(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID, int pVersicherungsID)
        {
            // Stays empty when the guard fails or no row matches. It receives only detail records
            // that AMADBLOVersicherungDetail.SelectOne actually returns.
            ObservableCollection<AMAMOLOVersicherungDetail> resultCollection = new ObservableCollection<AMAMOLOVersicherungDetail>();
            try
            {
                if (pContextMandantLohn != null && pKalenderJahr > 0 && pMitarbeiterID > 0 && pVersicherungsID > 0)
                {
                    // The query is only composed here and runs at the ToList below. EF Core drops
                    // the Include because the later projection returns only group keys.
                    var queryable = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung.Include(i => i.Versicherung)
                        .Where(whereClause => whereClause.AMAKJJahr == pKalenderJahr
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMAVEVersicherungID == pVersicherungsID)
                        .AsNoTracking();


                    // GroupBy followed by a Select of the key produces the distinct pairs of
                    // insurance year and detail ID in SQL. OrderBy then runs in memory on the
                    // detail ID alone and keeps ties in database order. Example: keys (Y1, 3),
                    // (Y2, 1), (Y1, 1) come out with both detail 1 keys first, then (Y1, 3).
                    var resultCollectionGroup = queryable
                        .GroupBy(g => new { g.AMAVEJahr, g.AMAVEDVersicherungDetailID })
                        .Select(s => new { s.Key }).ToList().OrderBy(o => o.Key.AMAVEDVersicherungDetailID);

                    if (resultCollectionGroup != null)
                    {
                        foreach (var group in resultCollectionGroup)
                        {
                            // Each detail is looked up in AMAVEJahr, the insurance year stored on
                            // the payroll row, which may differ from pKalenderJahr. One database
                            // call is made per distinct key, and a key whose detail is not found
                            // is skipped without notice.
                            AMAMOLOVersicherungDetail one = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail { AMAKJJahr = group.Key.AMAVEJahr, AMAVEVersicherungID = pVersicherungsID, AMAVEDVersicherungDetailID = group.Key.AMAVEDVersicherungDetailID });
                            if (one != null)
                                resultCollection.Add(one);
                        }
                    }
                }
                return resultCollection;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }
        /// <summary>
        /// Auslesen der Tabelle AMAMOLOLohndatenMitarbeiterVersicherung nach Lohndaten Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pVersicherungsID"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOVersicherungDetail> SelectAllDetailNEU(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID, int pVersicherungsID)
        {
            // Same empty default and guard as SelectAllDetail above.
            ObservableCollection<AMAMOLOVersicherungDetail> resultCollection = new ObservableCollection<AMAMOLOVersicherungDetail>();
            try
            {
                if (pContextMandantLohn != null && pKalenderJahr > 0 && pMitarbeiterID > 0 && pVersicherungsID > 0)
                {
                    var queryable = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung.Include(i => i.Versicherung)
                        .Where(whereClause => whereClause.AMAKJJahr == pKalenderJahr
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMAVEVersicherungID == pVersicherungsID)
                        .AsNoTracking();


                    // Differs from SelectAllDetail only in grouping by AMAKJJahr instead of
                    // AMAVEJahr. Because the filter fixes AMAKJJahr to pKalenderJahr, the keys
                    // collapse to distinct detail IDs. Example: rows with insurance years Y1 and
                    // Y2 for detail 4 cause two lookups in SelectAllDetail but only one lookup, in
                    // pKalenderJahr, here.
                    var resultCollectionGroup = queryable
                        .GroupBy(g => new { g.AMAKJJahr, g.AMAVEDVersicherungDetailID })
                        .Select(s => new { s.Key }).ToList().OrderBy(o => o.Key.AMAVEDVersicherungDetailID);

                    if (resultCollectionGroup != null)
                    {
                        foreach (var group in resultCollectionGroup)
                        {
                            // The year of the lookup is therefore always pKalenderJahr.
                            AMAMOLOVersicherungDetail one = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail { AMAKJJahr = group.Key.AMAKJJahr, AMAVEVersicherungID = pVersicherungsID, AMAVEDVersicherungDetailID = group.Key.AMAVEDVersicherungDetailID });
                            if (one != null)
                                resultCollection.Add(one);
                        }
                    }
                }
                return resultCollection;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Auslesen der Tabelle AMAMOLOLohndatenVersicherung nach Mandanten-Datenbank, Lohndaten Kopf und Versicherung Haupt
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pVersicherungsArt"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Returned empty when the guard fails. pVersicherungsArt is not validated and is
            // compared as its integer value.
            ObservableCollection<AMAMOLOVersicherung> resultCollection = new ObservableCollection<AMAMOLOVersicherung>();
            try
            {
                if (pContextMandantLohn != null && pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // Filters on AMALVVersicherungsArt, the art stored on the payroll row itself,
                    // so no join to the insurance table is needed to pick one insurance type.
                    var queryable = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Where(whereClause => whereClause.AMAKJJahr == pKalenderJahr
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMALVVersicherungsArt == (int)pVersicherungsArt)
                        .AsNoTracking();


                    // Builds the distinct pairs of insurance year and insurance ID, sorted in
                    // memory by insurance ID. An insurance used under two insurance years appears
                    // twice, once for each year.
                    var resultCollectionGroup = queryable
                        .GroupBy(g => new { g.AMAVEJahr, g.AMAVEVersicherungID })
                        .Select(s => new { s.Key }).ToList().OrderBy(o => o.Key.AMAVEVersicherungID);

                    if (resultCollectionGroup != null)
                    {
                        foreach (var group in resultCollectionGroup)
                        {
                            // Each pair costs one AMADBLOVersicherung.SelectOne call, and pairs
                            // without a stored insurance are dropped.
                            AMAMOLOVersicherung one = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung { AMAKJJahr = group.Key.AMAVEJahr, AMAVEVersicherungID = group.Key.AMAVEVersicherungID });
                            if (one != null)
                                resultCollection.Add(one);
                        }
                    }
                }
                return resultCollection;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }
        /// <summary>
        /// Auslesen der Tabelle AMAMOLOVersicherung nach Mandanten-Datenbank, Lohndaten Kopf und Versicherung Haupt
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pVersicherungsArt"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOVersicherung> SelectAllNEU(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Same empty default and guard as the SelectAll overload above.
            ObservableCollection<AMAMOLOVersicherung> resultCollection = new ObservableCollection<AMAMOLOVersicherung>();
            try
            {
                if (pContextMandantLohn != null && pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    var queryable = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Where(whereClause => whereClause.AMAKJJahr == pKalenderJahr
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMALVVersicherungsArt == (int)pVersicherungsArt)
                        .AsNoTracking();


                    // Groups by AMAKJJahr, which the filter fixes to pKalenderJahr. Each insurance
                    // ID therefore occurs once and is looked up in the payroll year rather than in
                    // the insurance year of the row.
                    var resultCollectionGroup = queryable
                        .GroupBy(g => new { g.AMAKJJahr, g.AMAVEVersicherungID })
                        .Select(s => new { s.Key }).ToList().OrderBy(o => o.Key.AMAVEVersicherungID);

                    if (resultCollectionGroup != null)
                    {
                        foreach (var group in resultCollectionGroup)
                        {
                            // The lookup year is always pKalenderJahr here.
                            AMAMOLOVersicherung one = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung { AMAKJJahr = group.Key.AMAKJJahr, AMAVEVersicherungID = group.Key.AMAVEVersicherungID });
                            if (one != null)
                                resultCollection.Add(one);
                        }
                    }
                }
                return resultCollection;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Auslesen der Tabelle AMAMOLOVersicherung nach Mandanten-Datenbank, Lohndaten Kopf und Versicherung Haupt
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pVersicherungsArt"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOVersicherungDetail> SelectAllDetail(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Empty when the guard fails or when no detail is found for any key.
            ObservableCollection<AMAMOLOVersicherungDetail> resultCollection = new ObservableCollection<AMAMOLOVersicherungDetail>();
            try
            {
                if (pContextMandantLohn != null && pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    var queryable = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Where(whereClause => whereClause.AMAKJJahr == pKalenderJahr
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMALVVersicherungsArt == (int)pVersicherungsArt)
                        .AsNoTracking();


                    // Keys are distinct triples of insurance year, insurance ID and detail ID.
                    // They are sorted in memory by insurance ID and then by detail ID, so the
                    // details of one insurance stay together in the result.
                    var resultCollectionGroup = queryable
                        .GroupBy(g => new { g.AMAVEJahr, g.AMAVEVersicherungID, g.AMAVEDVersicherungDetailID })
                        .Select(s => new { s.Key }).ToList()
                        .OrderBy(o => o.Key.AMAVEVersicherungID).ThenBy(t => t.Key.AMAVEDVersicherungDetailID);

                    if (resultCollectionGroup != null)
                    {
                        foreach (var group in resultCollectionGroup)
                        {
                            // Two lookups run per key: the detail first, then its parent insurance
                            // for the same year and ID.
                            AMAMOLOVersicherungDetail versicherungsDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail { AMAKJJahr = group.Key.AMAVEJahr, AMAVEVersicherungID = group.Key.AMAVEVersicherungID, AMAVEDVersicherungDetailID = group.Key.AMAVEDVersicherungDetailID });
                            if (versicherungsDetail != null)
                            {
                                // The parent insurance is fetched again for every detail of the
                                // same insurance. Example: with three details of one insurance,
                                // the same SelectOne runs three times.
                                AMAMOLOVersicherung versicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung { AMAKJJahr = group.Key.AMAVEJahr, AMAVEVersicherungID = group.Key.AMAVEVersicherungID });
                                if (versicherung != null)
                                    versicherungsDetail.Versicherung = versicherung.DeepClone<AMAMOLOVersicherung>();
                                // The detail is added even when no insurance was found. Its
                                // Versicherung navigation then stays as
                                // AMADBLOVersicherungDetail.SelectOne delivered it.
                                resultCollection.Add(versicherungsDetail);
                            }
                        }
                    }
                }
                return resultCollection;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }
        /// <summary>
        /// Auslesen der Tabelle AMAMOLOVersicherung nach Mandanten-Datenbank, Lohndaten Kopf und Versicherung Haupt
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pVersicherungsArt"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOVersicherungDetail> SelectAllDetailNEU(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Same empty default and guard as the SelectAllDetail overload above.
            ObservableCollection<AMAMOLOVersicherungDetail> resultCollection = new ObservableCollection<AMAMOLOVersicherungDetail>();
            try
            {
                if (pContextMandantLohn != null && pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    var queryable = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Where(whereClause => whereClause.AMAKJJahr == pKalenderJahr
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMALVVersicherungsArt == (int)pVersicherungsArt)
                        .AsNoTracking();


                    // As in the SelectAllDetail overload above, but keyed on AMAKJJahr, so both
                    // lookups use pKalenderJahr as their year.
                    var resultCollectionGroup = queryable
                        .GroupBy(g => new { g.AMAKJJahr, g.AMAVEVersicherungID, g.AMAVEDVersicherungDetailID })
                        .Select(s => new { s.Key }).ToList()
                        .OrderBy(o => o.Key.AMAVEVersicherungID).ThenBy(t => t.Key.AMAVEDVersicherungDetailID);

                    if (resultCollectionGroup != null)
                    {
                        foreach (var group in resultCollectionGroup)
                        {
                            // The detail and then its insurance are looked up exactly as above,
                            // only with the payroll year.
                            AMAMOLOVersicherungDetail versicherungsDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail { AMAKJJahr = group.Key.AMAKJJahr, AMAVEVersicherungID = group.Key.AMAVEVersicherungID, AMAVEDVersicherungDetailID = group.Key.AMAVEDVersicherungDetailID });
                            if (versicherungsDetail != null)
                            {
                                AMAMOLOVersicherung versicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung { AMAKJJahr = group.Key.AMAKJJahr, AMAVEVersicherungID = group.Key.AMAVEVersicherungID });
                                if (versicherung != null)
                                    versicherungsDetail.Versicherung = versicherung.DeepClone<AMAMOLOVersicherung>();
                                resultCollection.Add(versicherungsDetail);
                            }
                        }
                    }
                }
                return resultCollection;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }
        /// <summary>
        /// Auslesen der Tabelle AMAMOLOVersicherung nach Mandanten-Datenbank, Lohndaten Kopf und Versicherung Haupt für FAK
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pVersicherungsArt"></param>
        /// <returns></returns>
        public static List<AALStrukViewgenFAK> SelectAllDetailFAK(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID, int pEinAustrittID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Returned as an empty list when the guard fails or no row matches. Otherwise it is
            // replaced by the list of blocks built below.
            List<AALStrukViewgenFAK> resultCollection = new List<AALStrukViewgenFAK>();
            try
            {
                // pEinAustrittID is not guarded. It is compared with the nullable
                // AMALMEinAustrittID, so rows where that ID is null never match.
                if (pContextMandantLohn != null && pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // Loads the matching rows together with their employee payroll row and sorts
                    // them by period in memory. The block merge below depends on this ascending
                    // period order.
                    List<AMAMOLOLohndatenMitarbeiterVersicherung> _lohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Include(i => i.LohndatenMitarbeiter)
                        .Where(whereClause => whereClause.AMAKJJahr == pKalenderJahr
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                            && whereClause.AMALVVersicherungsArt == (int)pVersicherungsArt)
                        .AsNoTracking().ToList().OrderBy(orderBy => orderBy.AMAAPPeriodeID).ToList();


                    // Without any row, the empty list from above is returned.
                    if (_lohndatenMitarbeiter != null && _lohndatenMitarbeiter.Count > 0)
                    {
                        List<AALStrukViewgenFAK> listEinAustritt = new List<AALStrukViewgenFAK>();

                        // i mirrors listEinAustritt.Count, because it is raised only together with
                        // an Add. listEinAustritt[i - 1] is therefore always the last block.
                        int i = 0;
                        foreach (AMAMOLOLohndatenMitarbeiterVersicherung lohndatenMitarbeiterVersicherung in _lohndatenMitarbeiter)
                        {
                            // Rows whose LohndatenMitarbeiter is not loaded are skipped, since the
                            // block values come from it.
                            if (lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter != null)
                            {
                                // The first block is opened from the first row of the sorted list.
                                // It spans that period's start and end dates and takes the
                                // insurance ID, AMALMArbeitsstaetteID and AMALMFAKBefreitePerson
                                // as the values later rows are compared with.
                                if (listEinAustritt.Count == 0)
                                {
                                    AALStrukViewgenFAK einAustritt = new AALStrukViewgenFAK();
                                    // Period dates come from AMADBLOAbrechnungsPeriode.SelectOne
                                    // with the user's configured language. If that call returns
                                    // null, no block is added and listEinAustritt stays empty for
                                    // the next row.
                                    AMAMOLOAbrechnungsPeriode _abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = _lohndatenMitarbeiter[0].AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    if (_abrechnungsPeriode != null)
                                    {
                                        einAustritt.EinAustritt.AMAAEDatumEintritt = _abrechnungsPeriode.AMAAPDatumVon;
                                        einAustritt.EinAustritt.AMAAEDatumAustritt = _abrechnungsPeriode.AMAAPDatumBis;
                                        // These three values are stored on the block so that the
                                        // else branch can compare each later row with them.
                                        einAustritt.VersicherungsID = _lohndatenMitarbeiter[0].AMAVEVersicherungID;
                                        einAustritt.ArbeitsstaetteID = _lohndatenMitarbeiter[0].LohndatenMitarbeiter.AMALMArbeitsstaetteID;
                                        einAustritt.FAKBefreitePerson = _lohndatenMitarbeiter[0].LohndatenMitarbeiter.AMALMFAKBefreitePerson;
                                        listEinAustritt.Add(einAustritt);
                                        i++;
                                    }
                                }
                                else
                                {
                                    // A row continues the last block when its insurance ID,
                                    // AMALMArbeitsstaetteID and AMALMFAKBefreitePerson all equal
                                    // the block's values, and then only the end date moves.
                                    // Example: periods 1 to 3 with equal values yield one block
                                    // from the start of period 1 to the end of period 3.
                                    if (listEinAustritt[i - 1].VersicherungsID == lohndatenMitarbeiterVersicherung.AMAVEVersicherungID
                                        && listEinAustritt[i - 1].ArbeitsstaetteID == lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMArbeitsstaetteID
                                        && listEinAustritt[i - 1].FAKBefreitePerson == lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMFAKBefreitePerson)
                                    {
                                        // The block end is pushed to the end of this period. A
                                        // period gap between rows is absorbed: rows for periods 2
                                        // and 4 with equal values give one block that ends with
                                        // period 4.
                                        AMAMOLOAbrechnungsPeriode _abrechnungsPeriodeBlock = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = lohndatenMitarbeiterVersicherung.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                        if (_abrechnungsPeriodeBlock != null)
                                        {
                                            listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt = _abrechnungsPeriodeBlock.AMAAPDatumBis;
                                        }
                                        // continue skips opening a new block, even when the period
                                        // lookup returned null.
                                        continue;
                                    }

                                    // Any difference in the three compared values opens a new
                                    // block.
                                    AALStrukViewgenFAK einAustritt = new AALStrukViewgenFAK();
                                    AMAMOLOAbrechnungsPeriode _abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = lohndatenMitarbeiterVersicherung.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    if (_abrechnungsPeriode != null)
                                    {
                                        // The new block starts on the day after the previous block
                                        // ends, not at this period's start, so the blocks touch
                                        // without a gap. Example: block 1 ends with period 3,
                                        // period 5 has another AMALMArbeitsstaetteID, and no row
                                        // exists for period 4. Block 2 then starts on the day
                                        // after period 3 ends and runs to the end of period 5.
                                        einAustritt.EinAustritt.AMAAEDatumEintritt = listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt.Value.AddDays(1);
                                        einAustritt.EinAustritt.AMAAEDatumAustritt = _abrechnungsPeriode.AMAAPDatumBis;
                                        einAustritt.VersicherungsID = lohndatenMitarbeiterVersicherung.AMAVEVersicherungID;
                                        einAustritt.ArbeitsstaetteID = lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMArbeitsstaetteID;
                                        einAustritt.FAKBefreitePerson = lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMFAKBefreitePerson;
                                        listEinAustritt.Add(einAustritt);
                                        i++;
                                    }
                                }
                            }
                        }
                        // When every row was skipped or every period lookup failed, this is an
                        // empty list.
                        resultCollection = listEinAustritt;
                    }
                }
                return resultCollection;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Builds UVG blocks for one employee and payroll year. One row per period is kept,
        /// consecutive periods with the same insurance, detail, AMALMUVGVersicherungsumfang and
        /// AMALMEinAustrittID are merged, and each block is clamped to the employee's
        /// AMAMOLOMitarbeiterEinAustritt dates. Block dates go into EinAustritt and months into
        /// PeriodeVon and PeriodeBis. InklAuszahlungenNachAustritt is set where a block's end comes
        /// from a stored exit date under the rules below.
        /// </summary>
        public static List<AALStrukViewgenUVGNEU01> SelectAllUVGVersicherungumfang(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID)
        {
            // Empty when the guard fails, when no UVG row exists, or when the first block cannot
            // be opened.
            List<AALStrukViewgenUVGNEU01> resultCollection = new List<AALStrukViewgenUVGNEU01>();

            try
            {
                if (pContextMandantLohn != null && pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // Only rows with the UVG art are loaded, together with the employee payroll
                    // row and the header, and they are then sorted by period in memory.
                    List<AMAMOLOLohndatenMitarbeiterVersicherung> _lohndatenMitarbeiter = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Include(i => i.LohndatenMitarbeiter)
                        .Include(i => i.LohndatenKopf)
                        .Where(whereClause => whereClause.AMAKJJahr == pKalenderJahr
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMALVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG)
                        .AsNoTracking().ToList().OrderBy(orderBy => orderBy.AMAAPPeriodeID).ToList();

                    if (_lohndatenMitarbeiter != null && _lohndatenMitarbeiter.Count > 0)
                    {
                        // Listen Bereinigung, damit keine Fehleinträge nach In-Kraft-Treten der OU oder fehlende Einträge bei Eintritt/Austritt nach In-Krat-Treten des Versicherungswechsels erscheinen.
                        List<AMAMOLOLohndatenMitarbeiterVersicherung> listLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiterVersicherung>();
                        // Example: rows for period 3 with AMALKLaufNr 1 and 2 leave only the run 2
                        // row, while period 4 with a single row keeps that row.
                        foreach (var group in _lohndatenMitarbeiter.GroupBy(g => g.AMAAPPeriodeID).Select(s => new { Key = s.Key }).ToList())
                        {
                            //Wird nach der Periode gefiltert und erhält man ein Ergebnis, dann kann dies bedenkenlos übernommen werden.
                            //Kommt innerhalb der Periode mehrmals die gleiche Periode vor, dann werden zwei Ergebnisse erscheinen. Diese erhält man in vertauschter Reihenfolge.
                            //Sortiert man anschließend absteigend nach der Laufnummer, dann wird der erste Treffer ausgeliefert. Man erhält als Periode den aktuellen Datensatz.
                            //Im nächsten Versicherungsblock wird dann der andere bzw. ältere Versicherungsblock dazu addiert.
                            if (_lohndatenMitarbeiter.Where(w => w.AMAAPPeriodeID == group.Key).Count() == 1)
                                listLohndatenMitarbeiter.Add(_lohndatenMitarbeiter.Where(w => w.AMAAPPeriodeID == group.Key).FirstOrDefault());
                            else
                                listLohndatenMitarbeiter.Add(_lohndatenMitarbeiter.Where(w => w.AMAAPPeriodeID == group.Key).OrderByDescending(o => o.AMALKLaufNr).FirstOrDefault());
                        }
                        // The surviving rows are sorted by period again because the block logic
                        // below needs ascending periods. From here on, the reduced list replaces
                        // the loaded one.
                        _lohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiterVersicherung>(listLohndatenMitarbeiter.OrderBy(o => o.AMAAPPeriodeID));

                        List<AALStrukViewgenUVGNEU01> listEinAustritt = new List<AALStrukViewgenUVGNEU01>();

                        // i tracks listEinAustritt.Count, so listEinAustritt[i - 1] is the block
                        // that the current row may extend or close.
                        int i = 0;

                        // All AMAMOLOMitarbeiterEinAustritt records of the employee are loaded
                        // once and matched to rows in memory by AMAAEEinAustrittID. Which record
                        // counts as Last() below depends on the order in which this SelectAll
                        // returns them.
                        List<AMAMOLOMitarbeiterEinAustritt> _mitarbeiterEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID }));

                        if (_mitarbeiterEinAustritt != null)
                        {
                            foreach (AMAMOLOLohndatenMitarbeiterVersicherung lohndatenMitarbeiterVersicherung in _lohndatenMitarbeiter)
                            {
                                // The first row opens the first block from its period dates and
                                // months and from the AMALMEinAustrittID of its employee row.
                                if (listEinAustritt.Count == 0)
                                {
                                    AALStrukViewgenUVGNEU01 einAustritt = new AALStrukViewgenUVGNEU01();
                                    AMAMOLOAbrechnungsPeriode _abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = _lohndatenMitarbeiter[0].AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    if (_abrechnungsPeriode != null)
                                    {
                                        einAustritt.EinAustritt.AMAAEDatumEintritt = _abrechnungsPeriode.AMAAPDatumVon;
                                        einAustritt.EinAustritt.AMAAEDatumAustritt = _abrechnungsPeriode.AMAAPDatumBis;
                                        // GetValueOrDefault turns a null AMALMEinAustrittID into 0
                                        // for the ID stored on the block.
                                        einAustritt.EinAustritt.AMAAEEinAustrittID = lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault();
                                        einAustritt.PeriodeVon = _abrechnungsPeriode.AMAAPDatumVon.Value.Month;
                                        einAustritt.PeriodeBis = _abrechnungsPeriode.AMAAPDatumBis.Value.Month;
                                        // The record with the same ID overrides the period dates.
                                        // Without such a record, the block keeps the period's own
                                        // dates and months.
                                        AMAMOLOMitarbeiterEinAustritt mitarbeiterEinAustritt = _mitarbeiterEinAustritt.Where(w => w.AMAAEEinAustrittID == lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMEinAustrittID).FirstOrDefault();
                                        if (mitarbeiterEinAustritt != null)
                                        {
                                            // This is the start clamp. An entry before
                                            // pKalenderJahr starts the block on 1 January of that
                                            // year with PeriodeVon 1, and an entry inside the year
                                            // starts it on the entry date and month; example: an
                                            // entry on the 15th of month 4 gives PeriodeVon 4. An
                                            // entry after the year leaves the whole loop through
                                            // break, so no block is built and the list stays
                                            // empty.
                                            if (mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                                            {
                                                einAustritt.EinAustritt.AMAAEDatumEintritt = new DateTime(pKalenderJahr, 1, 1);
                                                einAustritt.PeriodeVon = 1;
                                            }
                                            else if (mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Year == pKalenderJahr)
                                            {
                                                einAustritt.EinAustritt.AMAAEDatumEintritt = mitarbeiterEinAustritt.AMAAEDatumEintritt.Value;
                                                einAustritt.PeriodeVon = mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Month;
                                            }
                                            else { break; }

                                            // This is the end clamp. No exit, or an exit after the
                                            // year, ends the block on 31 December with PeriodeBis
                                            // 12. An exit inside the year ends it on the exit date
                                            // and month and sets InklAuszahlungenNachAustritt only
                                            // when this record is the last one in the list.
                                            if (!mitarbeiterEinAustritt.AMAAEDatumAustritt.HasValue || mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year > pKalenderJahr)
                                            {
                                                einAustritt.EinAustritt.AMAAEDatumAustritt = new DateTime(pKalenderJahr, 12, 31);
                                                einAustritt.PeriodeBis = 12;
                                            }
                                            else if (mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                            {
                                                einAustritt.EinAustritt.AMAAEDatumAustritt = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value;
                                                einAustritt.PeriodeBis = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Month;
                                                if (mitarbeiterEinAustritt == _mitarbeiterEinAustritt.Last())
                                                {
                                                    einAustritt.InklAuszahlungenNachAustritt = true;
                                                }
                                            }
                                            else
                                            {
                                                // For an exit before pKalenderJahr, the block ends
                                                // on that old exit date. It starts on 1 January of
                                                // the exit year if the entry came earlier, otherwise
                                                // on the entry date, and it gets PeriodeVon 1 and
                                                // InklAuszahlungenNachAustritt true, while
                                                // PeriodeBis keeps the period month.
                                                einAustritt.EinAustritt.AMAAEDatumAustritt = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value;
                                                if (mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Year < mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year)
                                                    einAustritt.EinAustritt.AMAAEDatumEintritt = new DateTime(mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                                                else
                                                    einAustritt.EinAustritt.AMAAEDatumEintritt = mitarbeiterEinAustritt.AMAAEDatumEintritt.Value;

                                                einAustritt.PeriodeVon = 1;
                                                einAustritt.InklAuszahlungenNachAustritt = true;
                                            }
                                        }

                                        // These values, together with the AMAAEEinAustrittID set
                                        // above, are what the merge test below compares.
                                        einAustritt.VersicherungID = lohndatenMitarbeiterVersicherung.AMAVEVersicherungID;
                                        einAustritt.VersicherungDetailID = lohndatenMitarbeiterVersicherung.AMAVEDVersicherungDetailID;
                                        einAustritt.UVGVersicherungsumfang = lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMUVGVersicherungsumfang;
                                        listEinAustritt.Add(einAustritt);
                                        // i rises only here and at the other Add, so it never runs
                                        // ahead of the list. A null period lookup adds nothing.
                                        i++;
                                    }
                                }
                                else
                                {
                                    // A row extends the last block only when insurance ID, detail
                                    // ID, AMALMUVGVersicherungsumfang and AMALMEinAustrittID all
                                    // match the block.
                                    if (listEinAustritt[i - 1].VersicherungID == lohndatenMitarbeiterVersicherung.AMAVEVersicherungID
                                        && listEinAustritt[i - 1].VersicherungDetailID == lohndatenMitarbeiterVersicherung.AMAVEDVersicherungDetailID
                                        && listEinAustritt[i - 1].UVGVersicherungsumfang == lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMUVGVersicherungsumfang
                                        && listEinAustritt[i - 1].EinAustritt.AMAAEEinAustrittID == lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMEinAustrittID)
                                    {
                                        // Extending first moves the end date and PeriodeBis to
                                        // this period. The AMAMOLOMitarbeiterEinAustritt record
                                        // may then override them below.
                                        AMAMOLOAbrechnungsPeriode _abrechnungsPeriodeBlock = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = lohndatenMitarbeiterVersicherung.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                        if (_abrechnungsPeriodeBlock != null)
                                        {
                                            listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt = _abrechnungsPeriodeBlock.AMAAPDatumBis;
                                            listEinAustritt[i - 1].PeriodeBis = _abrechnungsPeriodeBlock.AMAAPDatumBis.Value.Month;
                                        }

                                        // The end is clamped again with the same rules as for the
                                        // first block, because the earlier clamp to 31 December or
                                        // to the exit date was just replaced by the period end.
                                        // Example: a block already ending on 31 December is cut
                                        // back to the period end above and set to 31 December
                                        // again here.
                                        AMAMOLOMitarbeiterEinAustritt mitarbeiterEinAustritt = _mitarbeiterEinAustritt.Where(w => w.AMAAEEinAustrittID == lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMEinAustrittID).FirstOrDefault();
                                        if (mitarbeiterEinAustritt != null)
                                        {
                                            if (!mitarbeiterEinAustritt.AMAAEDatumAustritt.HasValue || mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year > pKalenderJahr)
                                            {
                                                listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt = new DateTime(pKalenderJahr, 12, 31);
                                                listEinAustritt[i - 1].PeriodeBis = 12;
                                            }
                                            else if (mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                            {
                                                listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value;
                                                listEinAustritt[i - 1].PeriodeBis = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Month;
                                                if (mitarbeiterEinAustritt == _mitarbeiterEinAustritt.Last())
                                                {
                                                    listEinAustritt[i - 1].InklAuszahlungenNachAustritt = true;
                                                }
                                            }
                                            else
                                            {
                                                listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value;
                                                if (mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Year < mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year)
                                                    listEinAustritt[i - 1].EinAustritt.AMAAEDatumEintritt = new DateTime(mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                                                else
                                                    listEinAustritt[i - 1].EinAustritt.AMAAEDatumEintritt = mitarbeiterEinAustritt.AMAAEDatumEintritt.Value;

                                                listEinAustritt[i - 1].PeriodeVon = 1;
                                                listEinAustritt[i - 1].InklAuszahlungenNachAustritt = true;
                                            }
                                        }

                                        // continue keeps the row from also opening a new block.
                                        continue;
                                    }

                                    // Reached when at least one compared value differs. The new
                                    // block is added only if the period lookup succeeds.
                                    AALStrukViewgenUVGNEU01 einAustritt = new AALStrukViewgenUVGNEU01();
                                    AMAMOLOAbrechnungsPeriode _abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = lohndatenMitarbeiterVersicherung.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    if (_abrechnungsPeriode != null)
                                    {
                                        // Kommt ein Wechsel im EinAustritt auf einmal ohne gravierende UVG-Änderungen vor, dann soll der Block innerhalb der OU nicht unterbrochen werden.
                                        if (listEinAustritt[i - 1].EinAustritt.AMAAEEinAustrittID == lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMEinAustrittID)
                                        {
                                            // An equal AMAAEEinAustrittID means that the
                                            // insurance, the detail or AMALMUVGVersicherungsumfang
                                            // changed within one employment. The previous block
                                            // must be closed first, since it may still carry the
                                            // 31 December end from its clamp. The latest earlier
                                            // row of the reduced list marks the last period of the
                                            // old block.
                                            AMAMOLOLohndatenMitarbeiterVersicherung lohndatenMitarbeiterVersicherungVorperiode = _lohndatenMitarbeiter.Where(w => w.AMAKJJahr == lohndatenMitarbeiterVersicherung.AMAKJJahr && w.AMAAPPeriodeID < lohndatenMitarbeiterVersicherung.AMAAPPeriodeID).OrderByDescending(o => o.AMAAPPeriodeID).FirstOrDefault();

                                            if (lohndatenMitarbeiterVersicherungVorperiode != null)
                                            {
                                                // The old block ends with that earlier period's end
                                                // date, and PeriodeBis takes that period's
                                                // AMAAPPeriodeID. Example: insurance A in periods 1
                                                // to 4 and B from period 5 close block A at the end
                                                // of period 4 with PeriodeBis 4.
                                                AMAMOLOAbrechnungsPeriode _abrechnungsPeriodeVorperiode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = lohndatenMitarbeiterVersicherungVorperiode.AMAKJJahr, AMAAPPeriodeID = lohndatenMitarbeiterVersicherungVorperiode.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                                if (_abrechnungsPeriodeVorperiode != null)
                                                {
                                                    listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt = _abrechnungsPeriodeVorperiode.AMAAPDatumBis;
                                                    listEinAustritt[i - 1].PeriodeBis = _abrechnungsPeriodeVorperiode.AMAAPPeriodeID;
                                                }
                                            }
                                            else
                                            {
                                                // Without an earlier row, the old block ends on the
                                                // day before this period starts, and PeriodeBis
                                                // becomes the month of that day.
                                                listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt = _abrechnungsPeriode.AMAAPDatumVon.Value.AddDays(-1);
                                                listEinAustritt[i - 1].PeriodeBis = listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt.Value.Month;
                                            }

                                            // The new block begins on the day after the closed
                                            // block ends, so the two blocks meet without a gap.
                                            // Its start keeps this date unless the exit lies
                                            // before pKalenderJahr.
                                            einAustritt.EinAustritt.AMAAEDatumEintritt = listEinAustritt[i - 1].EinAustritt.AMAAEDatumAustritt.Value.AddDays(1);
                                            einAustritt.EinAustritt.AMAAEDatumAustritt = _abrechnungsPeriode.AMAAPDatumBis;
                                            einAustritt.EinAustritt.AMAAEEinAustrittID = lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault();
                                            einAustritt.PeriodeVon = _abrechnungsPeriode.AMAAPDatumVon.Value.Month;
                                            einAustritt.PeriodeBis = _abrechnungsPeriode.AMAAPDatumBis.Value.Month;
                                            // Only the end side of the record is applied here, so
                                            // a block that continues an employment is not pushed
                                            // back to the entry date.
                                            AMAMOLOMitarbeiterEinAustritt mitarbeiterEinAustritt = _mitarbeiterEinAustritt.Where(w => w.AMAAEEinAustrittID == lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMEinAustrittID).FirstOrDefault();
                                            if (mitarbeiterEinAustritt != null)
                                            {
                                                if (!mitarbeiterEinAustritt.AMAAEDatumAustritt.HasValue || mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year > pKalenderJahr)
                                                {
                                                    einAustritt.EinAustritt.AMAAEDatumAustritt = new DateTime(pKalenderJahr, 12, 31);
                                                    einAustritt.PeriodeBis = 12;
                                                }
                                                else if (mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                                {
                                                    einAustritt.EinAustritt.AMAAEDatumAustritt = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value;
                                                    einAustritt.PeriodeBis = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Month;
                                                    if (mitarbeiterEinAustritt == _mitarbeiterEinAustritt.Last())
                                                    {
                                                        einAustritt.InklAuszahlungenNachAustritt = true;
                                                    }
                                                }
                                                else
                                                {
                                                    einAustritt.EinAustritt.AMAAEDatumAustritt = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value;
                                                    if (mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Year < mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year)
                                                        einAustritt.EinAustritt.AMAAEDatumEintritt = new DateTime(mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                                                    else
                                                        einAustritt.EinAustritt.AMAAEDatumEintritt = mitarbeiterEinAustritt.AMAAEDatumEintritt.Value;
                                                    einAustritt.PeriodeVon = 1;
                                                    einAustritt.InklAuszahlungenNachAustritt = true;
                                                }
                                            }

                                            einAustritt.VersicherungID = lohndatenMitarbeiterVersicherung.AMAVEVersicherungID;
                                            einAustritt.VersicherungDetailID = lohndatenMitarbeiterVersicherung.AMAVEDVersicherungDetailID;
                                            einAustritt.UVGVersicherungsumfang = lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMUVGVersicherungsumfang;
                                        }
                                        else
                                        {
                                            // A different AMAAEEinAustrittID starts a block for
                                            // another employment. The block opens at this period's
                                            // own dates and gets the full start and end clamp,
                                            // while the previous block keeps its end.
                                            einAustritt.EinAustritt.AMAAEDatumEintritt = _abrechnungsPeriode.AMAAPDatumVon;
                                            einAustritt.EinAustritt.AMAAEDatumAustritt = _abrechnungsPeriode.AMAAPDatumBis;
                                            einAustritt.EinAustritt.AMAAEEinAustrittID = lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault();
                                            einAustritt.PeriodeVon = _abrechnungsPeriode.AMAAPDatumVon.Value.Month;
                                            einAustritt.PeriodeBis = _abrechnungsPeriode.AMAAPDatumBis.Value.Month;
                                            AMAMOLOMitarbeiterEinAustritt mitarbeiterEinAustritt = _mitarbeiterEinAustritt.Where(w => w.AMAAEEinAustrittID == lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMEinAustrittID).FirstOrDefault();
                                            if (mitarbeiterEinAustritt != null)
                                            {
                                                // As for the first block, an entry after
                                                // pKalenderJahr ends the whole loop through break.
                                                // Blocks built up to that point are still returned.
                                                if (mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                                                {
                                                    einAustritt.EinAustritt.AMAAEDatumEintritt = new DateTime(pKalenderJahr, 1, 1);
                                                    einAustritt.PeriodeVon = 1;
                                                }
                                                else if (mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Year == pKalenderJahr)
                                                {
                                                    einAustritt.EinAustritt.AMAAEDatumEintritt = mitarbeiterEinAustritt.AMAAEDatumEintritt.Value;
                                                    einAustritt.PeriodeVon = mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Month;
                                                }
                                                else { break; }

                                                if (!mitarbeiterEinAustritt.AMAAEDatumAustritt.HasValue || mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year > pKalenderJahr)
                                                {
                                                    einAustritt.EinAustritt.AMAAEDatumAustritt = new DateTime(pKalenderJahr, 12, 31);
                                                    einAustritt.PeriodeBis = 12;
                                                }
                                                else if (mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                                {
                                                    einAustritt.EinAustritt.AMAAEDatumAustritt = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value;
                                                    einAustritt.PeriodeBis = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Month;
                                                    if (mitarbeiterEinAustritt == _mitarbeiterEinAustritt.Last())
                                                    {
                                                        einAustritt.InklAuszahlungenNachAustritt = true;
                                                    }
                                                }
                                                else
                                                {
                                                    einAustritt.EinAustritt.AMAAEDatumAustritt = mitarbeiterEinAustritt.AMAAEDatumAustritt.Value;
                                                    if (mitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Year < mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year)
                                                        einAustritt.EinAustritt.AMAAEDatumEintritt = new DateTime(mitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                                                    else
                                                        einAustritt.EinAustritt.AMAAEDatumEintritt = mitarbeiterEinAustritt.AMAAEDatumEintritt.Value;
                                                    einAustritt.PeriodeVon = 1;
                                                    einAustritt.InklAuszahlungenNachAustritt = true;
                                                }
                                            }

                                            einAustritt.VersicherungID = lohndatenMitarbeiterVersicherung.AMAVEVersicherungID;
                                            einAustritt.VersicherungDetailID = lohndatenMitarbeiterVersicherung.AMAVEDVersicherungDetailID;
                                            einAustritt.UVGVersicherungsumfang = lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter.AMALMUVGVersicherungsumfang;
                                        }

                                        // Added for both branches, and i follows so that the next
                                        // row is compared with this block.
                                        listEinAustritt.Add(einAustritt);
                                        i++;
                                    }
                                }
                            }
                            // Assigned after the loop, including when break ended it early.
                            resultCollection = listEinAustritt;
                        }
                    }
                }
                return resultCollection;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }
        /// <summary>
        /// Prüft bei Wechsel des Versicherungs-Code auf FAK-Ja, ob sich dieser innerhalb des Jahres davor schonmal geändert hat
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pAktuellVersicherung"></param>
        /// <param name="pVersicherungsArt"></param>
        /// <returns></returns>
        public static DateTime? GetUVGVersicherungWechselDatum(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID, AMAMOLOVersicherungDetail pAktuellVersicherung, int pVersicherungsArt)
        {
            ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung> resultCollection = new ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung>();
            // Stays null when the guard fails or when no earlier row with another insurance
            // exists.
            DateTime? datum = null;

            try
            {
                // pVersicherungsArt is not checked and is compared as given with
                // AMALVVersicherungsArt.
                if (pContextMandantLohn != null && pAktuellVersicherung != null && pMitarbeiterID > 0 && pJahr > 0 && pPeriodeID > 0)
                {
                    // Streams rows of earlier periods in the same payroll year whose insurance
                    // year equals the current detail's AMAKJJahr but whose insurance ID differs,
                    // newest period first. Only the insurance ID is compared, so a change between
                    // details of one insurance does not count. The Include loads the header and
                    // its period for the date.
                    foreach (AMAMOLOLohndatenMitarbeiterVersicherung versicherung in pContextMandantLohn.AMAMOLOLohndatenMitarbeiterVersicherung
                        .Include(p => p.LohndatenKopf.Periode)
                        .Where(whereClause => whereClause.AMAKJJahr == pJahr
                            && whereClause.AMAAPPeriodeID < pPeriodeID
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMAVEJahr == pAktuellVersicherung.AMAKJJahr
                            && whereClause.AMAVEVersicherungID != pAktuellVersicherung.AMAVEVersicherungID
                            && whereClause.AMALVVersicherungsArt == pVersicherungsArt)
                        .AsNoTracking().OrderByDescending(orderBy => orderBy.AMAAPPeriodeID))
                    {
                        if (versicherung != null)
                        {
                            // The change date is the day after the end of that latest period.
                            // Example: pPeriodeID 7, the current insurance in periods 5 and 6 and
                            // another insurance in periods 1 to 4 give the day after period 4
                            // ends. A missing end date falls back to DateTime's default value plus
                            // one day.
                            datum = versicherung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault().AddDays(1);
                            // break disposes the query enumerator, so only the newest matching row
                            // is read.
                            break;
                        }
                    }

                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
            // Returned outside the try block, and null unless a row was found.
            return datum;
        }

        /// <summary>
        /// Prüft bei Wechsel des Versicherungs-Code auf FAK-Ja, ob sich dieser innerhalb des Jahres davor schonmal geändert hat
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pAktuellVersicherungsDetail"></param>
        /// <param name="pVersicherungsArt"></param>
        public static DateTime? GetLetzterVersicherungsCodeWechselDatum(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID, AMAMOLOVersicherungDetail pAktuellVersicherungsDetail, int pVersicherungsArt)
        {
            ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung> resultCollection = new ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung>();
            // Null unless the count check below finds a difference and an earlier row supplies a
            // date.
            DateTime? datum = null;
            int countGesamt = 0;
            bool checkReset = false;

            try
            {
                if (pContextMandantLohn != null && pAktuellVersicherungsDetail != null && pMitarbeiterID > 0 && pJahr > 0 && pPeriodeID > 0)
                {
                    // countLohndaten is whatever AMADBLOLohndatenMitarbeiter.Count returns for the
                    // employee and year. countGesamt counts this employee's rows for the current
                    // insurance and detail in its insurance year, over the whole payroll year.
                    int countLohndaten = AMADBLOLohndatenMitarbeiter.Count(pContextMandantLohn, pJahr, pMitarbeiterID);
                    countGesamt = AMADBLOLohndatenMitarbeiterVersicherung.Count(pContextMandantLohn, pJahr, pAktuellVersicherungsDetail.AMAKJJahr, pMitarbeiterID, pAktuellVersicherungsDetail.AMAVEVersicherungID, pAktuellVersicherungsDetail.AMAVEDVersicherungDetailID);

                    // Equal counts end the method with null, and only a difference leads to a
                    // search. Example: 12 and 12 give null, while 12 and 9 start the search.
                    if (countLohndaten != countGesamt)
                    {
                        checkReset = true;
                    }

                    if (checkReset)
                    {
                        // A second context is opened on
                        // AALGlobal.GLDatenbankMandantConnectionString and disposed by using. It
                        // reads only what is already saved in that database, so changes still
                        // pending in pContextMandantLohn are not seen.
                        using (AOMandantLohnContextCore pFrameworkAbLo = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // The first search finds rows of periods before pPeriodeID that
                            // already use the current insurance ID and detail ID in the same
                            // insurance year, newest period first.
                            ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung> lohndatenVersicherung = new ObservableCollection<AMAMOLOLohndatenMitarbeiterVersicherung>(pFrameworkAbLo.AMAMOLOLohndatenMitarbeiterVersicherung.Include(p => p.LohndatenKopf.Periode)
                                .Where(whereClause => whereClause.AMAKJJahr == pJahr
                            && whereClause.AMAAPPeriodeID < pPeriodeID
                            && whereClause.AMALVVersicherungsArt == pVersicherungsArt
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMAVEJahr == pAktuellVersicherungsDetail.AMAKJJahr
                            && whereClause.AMAVEVersicherungID == pAktuellVersicherungsDetail.AMAVEVersicherungID
                            && whereClause.AMAVEDVersicherungDetailID == pAktuellVersicherungsDetail.AMAVEDVersicherungDetailID)
                                .AsNoTracking().ToList().OrderByDescending(orderBy => orderBy.AMAAPPeriodeID));

                            // No earlier row with the current detail means the date is taken from
                            // the latest earlier row that used another insurance or detail.
                            if (lohndatenVersicherung == null || lohndatenVersicherung.Count() == 0)
                            {
                                // The condition keeps the same insurance year but requires the
                                // insurance ID or the detail ID to differ. ToList loads all such
                                // rows before the loop takes the newest.
                                foreach (AMAMOLOLohndatenMitarbeiterVersicherung versicherung in pFrameworkAbLo.AMAMOLOLohndatenMitarbeiterVersicherung.Include(p => p.LohndatenKopf.Periode)
                                .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                        && whereClause.AMAAPPeriodeID < pPeriodeID
                                        && whereClause.AMALVVersicherungsArt == pVersicherungsArt
                                        && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                        && whereClause.AMAVEJahr == pAktuellVersicherungsDetail.AMAKJJahr
                                        && (whereClause.AMAVEVersicherungID != pAktuellVersicherungsDetail.AMAVEVersicherungID
                                        || whereClause.AMAVEDVersicherungDetailID != pAktuellVersicherungsDetail.AMAVEDVersicherungDetailID))
                                    .AsNoTracking().OrderByDescending(orderBy => orderBy.AMAAPPeriodeID).ToList())
                                {
                                    if (versicherung != null)
                                    {
                                        // The date is the day after the end of that period.
                                        // Example: detail D used from pPeriodeID 6 and detail E in
                                        // periods 1 to 5 give the day after period 5 ends.
                                        datum = versicherung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault().AddDays(1);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Rows come newest first and each one overwrites datum, so the
                                // last assignment, from the earliest period, wins. Example: detail
                                // D in periods 1, 2, 4 and 5, another detail in period 3, and
                                // pPeriodeID 6 make the loop visit 5, 4, 2 and 1 and return the
                                // start date of period 1.
                                foreach (AMAMOLOLohndatenMitarbeiterVersicherung versicherung in lohndatenVersicherung)
                                {
                                    if (versicherung != null && versicherung.AMAVEVersicherungID == pAktuellVersicherungsDetail.AMAVEVersicherungID &&
                                        versicherung.AMAVEDVersicherungDetailID == pAktuellVersicherungsDetail.AMAVEDVersicherungDetailID)
                                    {
                                        // A missing start date falls back to DateTime's default
                                        // value.
                                        datum = versicherung.LohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
            return datum;
        }

        /// <summary>
        /// Update von Datensatz in Tabelle Lohndaten Mitarbeiter Versicherung
        /// </summary>
        /// <param name="pContextMandantLohn">Mandanten-Datenbank</param>
        /// <param name="pLohndatenVersicherung">Datensatz</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterVersicherung pLohndatenVersicherung, bool pAufrufAusMigrationDB = false)
        {
            // A null context or record returns without any action; nothing is thrown and nothing
            // is logged.
            if (pContextMandantLohn != null && pLohndatenVersicherung != null)
            {
                try
                {
                    AOMandantRepositoryCore repositoryMandantLohndaten = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Records without a positive payroll year, period, run number, employee ID or
                    // insurance ID are ignored without any message.
                    if (pLohndatenVersicherung.AMAKJJahr > 0 && pLohndatenVersicherung.AMAAPPeriodeID > 0 && pLohndatenVersicherung.AMALKLaufNr > 0
                        && pLohndatenVersicherung.AMAMIMitarbeiterID > 0 && pLohndatenVersicherung.AMAVEVersicherungID > 0)
                    {
                        // When the caller's record has no creator, the stored record is read
                        // through SelectOne on the same context, and its creator and creation date
                        // are copied over, so the record passed to Update carries the stored
                        // creator values.
                        if (String.IsNullOrEmpty(pLohndatenVersicherung.AHIErsteller))
                        {
                            AMAMOLOLohndatenMitarbeiterVersicherung lohndatenVersicherung = AMADBLOLohndatenMitarbeiterVersicherung.SelectOne(pContextMandantLohn, pLohndatenVersicherung);
                            if (lohndatenVersicherung != null)
                            {
                                pLohndatenVersicherung.AHIErsteller = lohndatenVersicherung.AHIErsteller;
                                pLohndatenVersicherung.AHIErstellDatum = lohndatenVersicherung.AHIErstellDatum;
                                lohndatenVersicherung = null;
                            }
                        }

                        // With pAufrufAusMigrationDB true, the changer fields stay as the caller
                        // set them.
                        if (!pAufrufAusMigrationDB)
                        {
                            // Changer and change date come from ADBHistorie.SetHistorieForUpdate.
                            // If that call returns null, both fields stay unchanged.
                            ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();
                            if (_historie != null)
                            {
                                pLohndatenVersicherung.AHIAenderer = _historie.AHIAenderer;
                                pLohndatenVersicherung.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                                _historie = null;
                            }
                        }

                        // The caller's object itself is handed to the repository, with its
                        // navigations left as they are.
                        repositoryMandantLohndaten.Update(pLohndatenVersicherung);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Einfügen von Datensatz in Tabelle Lohndaten Mitarbeiter Versicherung an Mandanten-Datenbank
        /// </summary>
        /// <param name="pContextMandantLohn">Mandanten-Datenbank</param>
        /// <param name="pLohndatenVersicherung">Datensatz</param>
        public static AMAMOLOLohndatenMitarbeiterVersicherung Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterVersicherung pLohndatenVersicherung)
        {
            // Null is returned when the guard fails, so callers can tell a skipped insert from an
            // inserted record.
            AMAMOLOLohndatenMitarbeiterVersicherung lohndatenVersicherung = null;

            if (pContextMandantLohn != null && pLohndatenVersicherung != null && pLohndatenVersicherung.AMAKJJahr > 0 && pLohndatenVersicherung.AMAAPPeriodeID > 0
                 && pLohndatenVersicherung.AMALKLaufNr > 0 && pLohndatenVersicherung.AMAMIMitarbeiterID > 0 && pLohndatenVersicherung.AMAVEVersicherungID > 0)
            {
                try
                {
                    AOMandantRepositoryCore repositoryMandantLohndaten = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All four history fields are stamped from SetHistorieForInsert, replacing any
                    // values the caller had set.
                    ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();
                    pLohndatenVersicherung.AHIErsteller = _historie.AHIErsteller;
                    pLohndatenVersicherung.AHIErstellDatum = _historie.AHIErstellDatum;
                    pLohndatenVersicherung.AHIAenderer = _historie.AHIAenderer;
                    pLohndatenVersicherung.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                    _historie = null;

                    // The three navigations are cleared on the caller's object, so no related
                    // header, employee or insurance object travels to the repository with the row.
                    // The caller sees them cleared afterwards.
                    pLohndatenVersicherung.LohndatenKopf = null;
                    pLohndatenVersicherung.LohndatenMitarbeiter = null;
                    pLohndatenVersicherung.Versicherung = null;

                    // The repository's result is returned as given.
                    lohndatenVersicherung = repositoryMandantLohndaten.Insert(pLohndatenVersicherung);
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                    throw e;
                }
            }

            return lohndatenVersicherung;
        }

        /// <summary>
        /// Einfügen von Liste von Tabelle Lohndaten Mitarbeiter Versicherung an Mandanten-Datenbank
        /// </summary>
        /// <param name="pContextMandantLohn">Mandanten-Datenbank</param>
        /// <param name="pListLohndatenVersicherung">Datensatz</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenMitarbeiterVersicherung> pListLohndatenVersicherung, bool pSetHistorieFelder = true)
        {
            try
            {
                // An empty list does nothing.
                if (pContextMandantLohn != null && pListLohndatenVersicherung.Count > 0)
                {
                    
                    // With pSetHistorieFelder true, every item gets the same creator, creation,
                    // changer and change values from one SetHistorieForInsert call. With false,
                    // the items keep the history values they already carry.
                    if (pSetHistorieFelder)
                    {
                        ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOLohndatenMitarbeiterVersicherung item in pListLohndatenVersicherung)
                        {
                            item.LohndatenKopf = null;
                            item.LohndatenMitarbeiter = null;
                            item.Versicherung = null;
                            item.AHIErsteller = _historie.AHIErsteller;
                            item.AHIErstellDatum = _historie.AHIErstellDatum;
                            item.AHIAenderer = _historie.AHIAenderer;
                            item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                        }
                        _historie = null;
                    }
                    else
                    {
                        // The navigations are cleared in both branches, as in Insert.
                        foreach (AMAMOLOLohndatenMitarbeiterVersicherung einErsatz in pListLohndatenVersicherung)
                        {
                            einErsatz.LohndatenKopf = null;
                            einErsatz.LohndatenMitarbeiter = null;
                            einErsatz.Versicherung = null;
                        }
                    }

                    AOMandantRepositoryCore repositoryMandantLohndaten = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The items are already changed before TableExist is asked. When it reports
                    // false, they stay changed but nothing is inserted.
                    if (repositoryMandantLohndaten.TableExist<AMAMOLOLohndatenMitarbeiterVersicherung>())
                    {
                        // All items go to the repository in a single InsertList call.
                        repositoryMandantLohndaten.InsertList(pListLohndatenVersicherung);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Loeschen eines Datensätzes Tabelle Lohndaten Mitarbeiter Versicherung mit Abschreibung in AuditTrail
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenKopf"></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            // A null context or header returns without action.
            if (pContextMandantLohn != null && pLohndatenKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore repositoryMandantLohndaten = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The header key needs a positive year, period and run number.
                    if (pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0 && pLohndatenKopf.AMALKLaufNr > 0)
                    {
                        // Deletes every row of that header's payroll run, for all employees and
                        // insurances, in one DeleteWhere call.
                        repositoryMandantLohndaten.DeleteWhere<AMAMOLOLohndatenMitarbeiterVersicherung>(one => one.AMAKJJahr == pLohndatenKopf.AMAKJJahr
                            && one.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID
                            && one.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr);
                    }
                }
                catch (Exception e)
                {
                    // This overload and the employee overload log with true as the third argument,
                    // unlike the rest of the class.
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Loeschen eines Datensätzes Tabelle Lohndaten Mitarbeiter Versicherung mit Abschreibung in AuditTrail
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // A null context or employee payroll row returns without action.
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore repositoryMandantLohndaten = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The employee ID joins the key, so only that employee's insurance rows in the
                    // run are removed.
                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        repositoryMandantLohndaten.DeleteWhere<AMAMOLOLohndatenMitarbeiterVersicherung>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                            && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                            && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                            && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                    }
                }
                catch (Exception e)
                {
                    // Logs with true as the third argument, as the header overload does.
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
                    throw e;
                }
            }
        }
        /// <summary>
        /// Loeschen eines Datensätzes Tabelle Lohndaten Mitarbeiter Versicherung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenVersicherung"></param>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterVersicherung pLohndatenVersicherung)
        {
            // The AALStrukTest starts with a null Count, a false Flag and an empty Message, and
            // the method returns it with these values.
            AALStrukTest resultStruk = new AALStrukTest();
            resultStruk.Count = null;
            resultStruk.Flag = false;
            resultStruk.Message = string.Empty;

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore repositoryMandantLohndaten = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The key check covers payroll year, period, run number, insurance year,
                    // employee and insurance ID, but not the detail ID.
                    if (pLohndatenVersicherung.AMAKJJahr > 0 && pLohndatenVersicherung.AMAAPPeriodeID > 0
                        && pLohndatenVersicherung.AMALKLaufNr > 0 && pLohndatenVersicherung.AMAVEJahr > 0
                        && pLohndatenVersicherung.AMAMIMitarbeiterID > 0 && pLohndatenVersicherung.AMAVEVersicherungID > 0)
                    {
                        // The navigations are cleared before Delete, as in Insert, which also
                        // changes the caller's object.
                        pLohndatenVersicherung.LohndatenKopf = null;
                        pLohndatenVersicherung.LohndatenMitarbeiter = null;
                        pLohndatenVersicherung.Versicherung = null;
                        // Delete receives the caller's object, and the repository decides from it
                        // which row is removed.
                        repositoryMandantLohndaten.Delete(pLohndatenVersicherung);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
            // Returned after a delete and equally when the guard skipped it.
            return resultStruk;
        }
    }
}
