/*
 * Static access helpers for the ASYMOBankenZusatzInfo set of an AOSystemContextCore, looked up by
 * ASYBZHauptsitz. Lookups and writes go through an AOSystemRepositoryCore created for each call.
 * The two list reads first check that the table exists, then enumerate the context set directly
 * without tracking. Insert and Loeschen act only on a positive ASYBZHauptsitz, while InsertList
 * passes its list on without checking items. Caught exceptions are logged with their message only
 * and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Stateless: every call works only on the context it receives.
    /// </summary>
    public class ASYDBBankenZusatzInfo
    {
        /// <summary>
        /// BankenZusatzInfo anhand Schlüssel holen
        /// </summary>
        /// <param name="pContextSystem">AOSystemContextCore</param>
        /// <param name="pBankenZusatzInfo">ASYMOBankenZusatzInfo mit vorhandenem Schlüssel</param>
        /// <returns>ASYMOBankenZusatzInfo BankenZusatzInfo mit allen Daten oder null</returns>
        public static ASYMOBankenZusatzInfo? SelectOne(AOSystemContextCore pContextSystem, ASYMOBankenZusatzInfo pBankenZusatzInfo)
        {
            try
            {
                if (pContextSystem != null && pBankenZusatzInfo != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // Only ASYBZHauptsitz of the passed object is used. The first matching row is
                    // returned, or null when nothing matches or either argument is null.
                    foreach (ASYMOBankenZusatzInfo? _auszahlung in repository.Select<ASYMOBankenZusatzInfo>(one => one.ASYBZHauptsitz == pBankenZusatzInfo.ASYBZHauptsitz))
                    {
                        return _auszahlung;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged here, whereas AMADBLOAuszahlungStorno logs the full
                // text of the base exception.
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// BankenZusatzInfo anhand Schlüssel holen
        /// </summary>
        /// <param name="pContextSystem">AOSystemContextCore</param>
        /// <param name="pHauptsitz">int mit vorhandenem ASYBZHauptsitz</param>
        /// <returns>ASYMOBankenZusatzInfo BankenZusatzInfo mit allen Daten oder null</returns>
        public static ASYMOBankenZusatzInfo? SelectOne(AOSystemContextCore pContextSystem, Int32 pHauptsitz)
        {
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // Same lookup as the other overload, but taking the Hauptsitz value directly.
                    // There is no range check, so 0 is queried like any other value.
                    foreach (ASYMOBankenZusatzInfo? one in repository.Select<ASYMOBankenZusatzInfo>(one => one.ASYBZHauptsitz == pHauptsitz))
                    {
                        return one;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Liste mit allen BankenZusatzInfo holen ohne Navigation
        /// </summary>
        /// <param name="pContextSystem">AOSystemContextCore</param>
        /// <returns>ObservableCollection(ASYMOBankenZusatzInfo) Liste mit BankenZusatzInfo oder leere Liste</returns>
        public static ObservableCollection<ASYMOBankenZusatzInfo> SelectAll(AOSystemContextCore pContextSystem)
        {
            ObservableCollection<ASYMOBankenZusatzInfo> oReturn = new ObservableCollection<ASYMOBankenZusatzInfo>();
            try
            {
                // A null context or a missing table both give an empty collection, never null.
                if (pContextSystem != null && new AOSystemRepositoryCore(pContextSystem).TableExist<ASYMOBankenZusatzInfo>())
                {
                    // Rows are added one at a time while the untracked query is enumerated.
                    foreach (ASYMOBankenZusatzInfo _one in pContextSystem.ASYMOBankenZusatzInfo.AsNoTracking())
                    {
                        oReturn.Add(_one);
                    }
                }
                return oReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Liste mit allen BankenZusatzInfo für XML holen
        /// </summary>
        /// <param name="pContextSystem">AOSystemContextCore</param>
        /// <returns>List(ASYMOBankenZusatzInfo) Liste mit BankenZusatzInfo oder leere Liste</returns>
        public static List<ASYMOBankenZusatzInfo> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            // Same data and the same empty-result rules as SelectAll, but returned as a plain
            // List.
            List<ASYMOBankenZusatzInfo> oReturn = new List<ASYMOBankenZusatzInfo>();
            try
            {
                if (pContextSystem != null && new AOSystemRepositoryCore(pContextSystem).TableExist<ASYMOBankenZusatzInfo>())
                {
                    foreach (ASYMOBankenZusatzInfo _one in pContextSystem.ASYMOBankenZusatzInfo.AsNoTracking())
                    {
                        oReturn.Add(_one);
                    }
                }
                return oReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Einfügen einer BankenZusatzInfo in der Datenbank
        /// </summary>
        /// <param name="pContextSystem">AOSystemContextCore</param>
        /// <param name="pBankenZusatzInfo">ASYMOBankenZusatzInfo</param>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOBankenZusatzInfo pBankenZusatzInfo)
        {
            if (pContextSystem != null && pBankenZusatzInfo != null)
            {
                try
                {
                    AOSystemRepositoryCore repo = new AOSystemRepositoryCore(pContextSystem);
                    // A Hauptsitz of 0 or below is ignored without an error, so the caller gets no
                    // sign that nothing was inserted.
                    if (pBankenZusatzInfo.ASYBZHauptsitz > 0)
                    {
                        repo.Insert(pBankenZusatzInfo);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Einfügen einer Liste der BankenZusatzInfo in der Datenbank
        /// </summary>
        /// <param name="pContextSystem">AOSystemContextCore</param>
        /// <param name="pListBankenZusatzInfo">List(ASYMOBankenZusatzInfo) Liste der BankenZusatzInfo</param>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOBankenZusatzInfo> pListBankenZusatzInfo)
        {
            try
            {
                // A null or empty list does nothing. Unlike Insert, items are not checked for a
                // positive ASYBZHauptsitz, and the table's existence is not checked either.
                if (pContextSystem != null && pListBankenZusatzInfo != null && pListBankenZusatzInfo.Count > 0)
                {
                    AOSystemRepositoryCore repo = new AOSystemRepositoryCore(pContextSystem);
                    repo.InsertList(pListBankenZusatzInfo);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Löschen einer BankenZusatzInfo in der Datenbank
        /// </summary>
        /// <param name="pContextSystem">AOSystemContextCore</param>
        /// <param name="pBankenZusatzInfo">ASYMOBankenZusatzInfo mit vorhandenem Schlüssel</param>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOBankenZusatzInfo pBankenZusatzInfo)
        {
            // Deletion is skipped for a non-positive key. The whole entity, not just its key, is
            // handed to the repository.
            if (pContextSystem != null && pBankenZusatzInfo != null && pBankenZusatzInfo.ASYBZHauptsitz > 0)
            {
                try
                {
                    AOSystemRepositoryCore repo = new AOSystemRepositoryCore(pContextSystem);
                    // Exceptions from the repository are logged and rethrown like in every other
                    // method here.
                    repo.Delete(pBankenZusatzInfo);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                    throw ex;
                }
            }
        }
    }
}
