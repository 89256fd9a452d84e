/*
 * Reads and maintains IBAN country rows (ASYMOIBANLand) keyed by ASYILLandCD, using a context the
 * caller passes in, either through a newly built AOSystemRepositoryCore or through the context's
 * ASYMOIBANLand set. Lookups return the first matching row or null. The list methods return empty
 * collections when there is no context, and insert and delete skip rows that have no country code.
 * Each method logs an exception's message at error level and rethrows it.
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
    /// Datenbankklasse für ABIBANLand
    /// Alle Statements mit LINQ (Language Integrated Query)
    /// Als ORM-Mapper Entity Framework Core 6
    /// </summary>
    public class ASYDBIBANLand
    {
        /// <summary>
        /// IBANLand aufgrund Schlüssel IBANLandCD auswählen
        /// </summary>
        public static ASYMOIBANLand SelectOne(AOSystemContextCore pContextSystem, ASYMOIBANLand pIBANLand)
        {
            // Only ASYILLandCD of the passed object is used; the first row yielded is returned, or
            // null when an argument is null or no row matches.
            try
            {
                if (pContextSystem != null && pIBANLand != null)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    foreach (ASYMOIBANLand one in lSystemRepository.Select<ASYMOIBANLand>(one => one.ASYILLandCD == pIBANLand.ASYILLandCD))
                    {
                        // Returning inside the loop stops at the first element, so duplicate codes
                        // would be ignored after the first.
                        return one;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }
        /// <summary>
        /// Same lookup as the overload above but takes the code as a string; only the context is
        /// null-checked, so pLandCD goes into the query as given.
        /// </summary>
        public static ASYMOIBANLand SelectOne(AOSystemContextCore pContextSystem, string pLandCD)
        {
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    foreach (ASYMOIBANLand one in lSystemRepository.Select<ASYMOIBANLand>(one => one.ASYILLandCD == pLandCD))
                    {
                        return one;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }

        /// <summary>
        /// Alle IBANLand auswählen
        /// </summary>
        public static ObservableCollection<ASYMOIBANLand> SelectAll(AOSystemContextCore pContextSystem)
        {
            ObservableCollection<ASYMOIBANLand> lReturn = new ObservableCollection<ASYMOIBANLand>();
            try
            {
                if (pContextSystem != null)
                {
                    // Sorted by country code and untracked. Unlike SelectAllForXML, the query runs
                    // without a TableExist check first.
                    IQueryable<ASYMOIBANLand> lIBANLand = pContextSystem.ASYMOIBANLand.AsNoTracking().OrderBy(o => o.ASYILLandCD);
                    foreach (ASYMOIBANLand one in lIBANLand)
                    {
                        lReturn.Add(one);
                    }
                }
                return lReturn;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }
        public static List<ASYMOIBANLand> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            List<ASYMOIBANLand> lReturn = new List<ASYMOIBANLand>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    // Returns an empty list when the table is missing; rows come back untracked
                    // and in no particular order.
                    if (lSystemRepository.TableExist<ASYMOIBANLand>())
                    {
                        List<ASYMOIBANLand> lIBANLand = pContextSystem.ASYMOIBANLand.AsNoTracking().ToList();
                        foreach (ASYMOIBANLand one in lIBANLand)
                        {
                            lReturn.Add(one);
                        }
                    }
                }
                return lReturn;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }

        /// <summary>
        /// IBANLand einfügen
        /// </summary>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOIBANLand pIBANLand)
        {
            if (pContextSystem != null && pIBANLand != null)
            {
                try
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    // Rows with a null or empty country code are skipped without an error, so the
                    // caller gets no sign that nothing was inserted.
                    if (string.IsNullOrEmpty(pIBANLand.ASYILLandCD) == false)
                    {
                        lSystemRepository.Insert(pIBANLand);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                    throw e;
                }
            }
        }

        /// <summary>
        /// Liste IBANLand einfügen
        /// </summary>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOIBANLand> pListIBANLand)
        {
            try
            {
                // A null or empty list does nothing; unlike Insert, the country codes in the list
                // are not checked before they reach the repository.
                if (pContextSystem != null && pListIBANLand != null && pListIBANLand.Count > 0)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    lSystemRepository.InsertList(pListIBANLand);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }

        /// <summary>
        /// IBANLand löschen
        /// </summary>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOIBANLand pIBANLand)
        {
            if (pContextSystem != null && pIBANLand != null)
            {
                try
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    // The delete runs only for a non-empty country code; otherwise the call does
                    // nothing.
                    if (string.IsNullOrEmpty(pIBANLand.ASYILLandCD) == false)
                    {
                        lSystemRepository.Delete(pIBANLand);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                    throw e;
                }
            }
        }


    }
}
