/*
 * Reads and maintains logo rows of the system database, where a logo is identified by ASYLOLogoNr
 * together with ASYLOFontSize. SelectAll fills an ObservableCollection sorted by number and then
 * font size. SelectAllForXML returns the whole table only if the repository reports that the table
 * exists. Update, Insert and Loeschen act only on logos with a positive number and silently do
 * nothing otherwise. Errors are logged and rethrown.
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
    #region class ASYDBLogo
    public static class ASYDBLogo
    {
        #region SelectOne
        /// <summary>
        /// SelectOne 
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pLogo"></param>
        /// <returns></returns>
        public static ASYMOLogo SelectOne(AOSystemContextCore pContextSystem, ASYMOLogo pLogo)
        {
            try
            {
                // Both number and font size must match, so one logo number can have several rows,
                // one per font size. The first match is returned, or null when an argument is null
                // or nothing matches.
                if (pContextSystem != null && pLogo != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    foreach (var oLogo in repository.Select<ASYMOLogo>
                          (one => one.ASYLOLogoNr == pLogo.ASYLOLogoNr && one.ASYLOFontSize == pLogo.ASYLOFontSize))
                    {
                        return oLogo;
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                // Logs the innermost exception with its stack trace before rethrowing.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                throw e;
            }
        }
        #endregion

        #region SelectAll

        #region SelectAll ohne FontEigenschaften
        /// <summary>
        /// SELECT all Logos im Dropdown mit Name
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <returns></returns>
        public static ObservableCollection<ASYMOLogo> SelectAll(AOSystemContextCore pContextSystem)
        {
            ObservableCollection<ASYMOLogo> oList = new ObservableCollection<ASYMOLogo>();
            try
            {
                if (pContextSystem != null)
                {
                    // Rows are read untracked and ordered by number, then font size; for example,
                    // (1, 10), (1, 12), (2, 10).
                    foreach (var oLogo in pContextSystem.ASYMOLogo.AsNoTracking().
                        OrderBy(o => o.ASYLOLogoNr).ThenBy(o => o.ASYLOFontSize)
                    )
                    {
                        oList.Add(oLogo);
                    }

                }
                // The collection is empty when pContextSystem is null.
                return oList;
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                throw e;
            }
        }
        #endregion

        #region SelectAllForXML ok
        /// <summary>
        /// Holt die ganze Tabelle
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <returns></returns>
        public static List<ASYMOLogo> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            List<ASYMOLogo> oListLogo = new List<ASYMOLogo>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // A missing table yields an empty list, whereas the license class returns null
                    // in that case.
                    if (repository.TableExist<ASYMOLogo>())
                    {
                        foreach (var oLogo in pContextSystem.ASYMOLogo.AsNoTracking().ToList())
                        {
                            oListLogo.Add(oLogo);
                        }
                    }
                }
                return oListLogo;
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                throw e;
            }
        }
        #endregion

        #endregion

        #region Update/Insert/Loeschen

        #region Update ok

        /// <summary>
        /// Update des Logos in der Tabelle 
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pLogo"></param>
        public static void Update(AOSystemContextCore pContextSystem, ASYMOLogo pLogo)
        {
            // A null logo, or a number of zero or below, is ignored without error. Insert and
            // Loeschen use the same guard.
            if (pContextSystem != null && pLogo != null && pLogo.ASYLOLogoNr > 0)
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    repository.Update(pLogo);
                }
                catch (System.Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                    throw e;
                }
            }
        }
        #endregion

        #region Insert ok
        /// <summary>
        /// Insert in die Tabelle, wenn eine Logonummer angegeben ist
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pLogo"></param>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOLogo pLogo)
        {
            // Only the logo number is checked; the font size is passed on as given.
            if (pContextSystem != null && pLogo != null && pLogo.ASYLOLogoNr > 0)
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    repository.Insert(pLogo);
                }
                catch (System.Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                    throw e;
                }
            }
        }
        #endregion

        #region InsertList
        /// <summary>
        /// Insert einer ganzen Liste in die Tabelle Logo
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pListLogo"></param>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOLogo> pListLogo)
        {
            try
            {
                // A null or empty list is skipped. Otherwise the list goes to the repository in
                // one call.
                if (pContextSystem != null && pListLogo != null && pListLogo.Count > 0)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    repository.InsertList<ASYMOLogo>(pListLogo);
                }
            }
            catch (System.Exception e)
            {
                // Only the message text is logged here, not the innermost exception as in the
                // other methods of this class.
                AALGlobalLog.Write(TraceLevel.Error, e.Message);
                throw e;
            }
        }
        #endregion

        #region Loeschen
        /// <summary>
        /// Logo löschen
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pLogo"></param>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOLogo pLogo)
        {
            // The same guard as in Update, so a logo without a positive number is never passed to
            // Delete.
            if (pContextSystem != null && pLogo != null && pLogo.ASYLOLogoNr > 0)
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    repository.Delete(pLogo);
                }
                catch (System.Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                    throw e;
                }
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
