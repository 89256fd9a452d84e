/*
 * Reads and bulk-inserts license rows of the system database, keyed by ASYLIFeldNr. SelectAll and
 * SelectAllForXML first ask the repository whether the table exists. They return null, not an
 * empty list, when it does not exist or when no context is given. Errors are logged, mostly with
 * the innermost exception's full text, and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Datenbank
{
    #region class ASYDBLizenz
    public static class ASYDBLizenz
    {
        #region SelectOne
        /// <summary>
        /// SelectOne 
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pLizenz"></param>
        /// <returns></returns>
        public static ASYMOLizenz SelectOne(AOSystemContextCore pContextSystem, ASYMOLizenz pLizenz)
        {
            try
            {
                // Only the context is checked. The first row whose ASYLIFeldNr equals that of
                // pLizenz is returned, or null if there is none.
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    foreach (var oLizenz in repository.Select<ASYMOLizenz>
                          (one => one.ASYLIFeldNr == pLizenz.ASYLIFeldNr))
                    {
                        return oLizenz;
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                // GetBaseException yields the innermost exception, so the log holds the root cause
                // together with its stack trace.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                throw e;
            }
        }
        #endregion

        #region SelectAll
        /// <summary>
        /// SELECT all Lizenzen de dataabase
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <returns></returns>
        public static List<ASYMOLizenz> SelectAll(AOSystemContextCore pContextSystem)
        {
            List<ASYMOLizenz> oList = null;
            try
            {
                // When the table is missing, no query runs and null is returned.
                if (pContextSystem != null && new AOSystemRepositoryCore(pContextSystem).TableExist<ASYMOLizenz>())
                {
                    // Rows are read untracked and sorted by ASYLIFeldNr in ascending order.
                    oList = pContextSystem.ASYLizenz.AsNoTracking().OrderBy(orderby => orderby.ASYLIFeldNr).ToList();
                }
                return oList;
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false, "");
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
        public static List<ASYMOLizenz> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            List<ASYMOLizenz> oListLizenz = null;
            try
            {
                if (pContextSystem != null && new AOSystemRepositoryCore(pContextSystem).TableExist<ASYMOLizenz>())
                {
                    // Same as SelectAll, but the rows stay in database order.
                    oListLizenz = pContextSystem.ASYLizenz.AsNoTracking().ToList();
                }

                return oListLizenz;
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false, "");
                throw e;
            }
        }
        #endregion

        #region InsertList
        /// <summary>
        /// Insert ALLE laut der liste
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pListLizenz"></param>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOLizenz> pListLizenz)
        {

            try
            {
                // A null or empty list is skipped without error.
                if (pContextSystem != null && pListLizenz != null && pListLizenz.Count > 0)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    repository.InsertList<ASYMOLizenz>(pListLizenz);
                }
            }
            catch (System.Exception e)
            {
                // Only the message text is logged here, unlike the other methods in this class.
                AALGlobalLog.Write(TraceLevel.Error, e.Message);
                throw e;
            }
        }
        #endregion
    }
    #endregion
}
