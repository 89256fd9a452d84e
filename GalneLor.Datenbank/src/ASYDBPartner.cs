/*
 * Reads and maintains partner rows of the system database, keyed by ASYTRPartnerNr. SelectOne
 * returns the first matching row, and SelectAllForXML returns the whole table untracked. Update,
 * Insert, InsertList and Loeschen pass entities to the repository after a guard. Single-row writes
 * need a positive partner number and skip anything else without error, while InsertList skips a
 * null or empty list. Errors are logged and rethrown.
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
    #region class ASYDBPartner
    public static class ASYDBPartner
    {
        #region SelectOne
        /// <summary>
        /// SelectOne 
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pPartner"></param>
        /// <returns></returns>
        public static ASYMOPartner SelectOne(AOSystemContextCore pContextSystem, ASYMOPartner pPartner)
        {
            try
            {
                // Only the context is checked. The first row with the same partner number is
                // returned, or null if there is none.
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    foreach (var oPartner in repository.Select<ASYMOPartner>
                          (one => one.ASYTRPartnerNr == pPartner.ASYTRPartnerNr))
                    {
                        return oPartner;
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

        #region SelectAllForXML ok
        /// <summary>
        /// Holt die ganze Tabelle
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <returns></returns>
        public static List<ASYMOPartner> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            List<ASYMOPartner> oListPartner = new List<ASYMOPartner>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // A missing table gives an empty list rather than null.
                    if (repository.TableExist<ASYMOPartner>())
                    {
                        // AsNoTracking means the context does not track these rows, so edits to
                        // them are not saved through it.
                        foreach (var oPartner in pContextSystem.ASYMOPartner.AsNoTracking().ToList())
                        {
                            oListPartner.Add(oPartner);
                        }
                    }
                }
                return oListPartner;
            }
            catch (System.Exception e)
            {
                // Only the message text is logged here, not the innermost exception.
                AALGlobalLog.Write(TraceLevel.Error, e.Message);
                throw e;
            }
        }
        #endregion

        #region Update/Insert/Loeschen

        #region Update ok

        /// <summary>
        /// Update des Partners in der Tabelle 
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pPartner"></param>
        public static void Update(AOSystemContextCore pContextSystem, ASYMOPartner pPartner)
        {
            // A partner number of zero or below makes Update a silent no-op. Insert and Loeschen
            // use the same guard.
            if (pContextSystem != null && pPartner != null && pPartner.ASYTRPartnerNr > 0)
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    // No history fields are set here, unlike the parameter Update.
                    repository.Update(pPartner);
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
        /// Insert in die Tabelle, wenn eine Partnernummer angegeben ist
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pPartner"></param>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOPartner pPartner)
        {
            // The partner is inserted with its number as given; this method assigns no number
            // itself.
            if (pContextSystem != null && pPartner != null && pPartner.ASYTRPartnerNr > 0)
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    repository.Insert(pPartner);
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
        /// Insert einer ganzen Liste in die Tabelle Partner
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pListPartner"></param>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOPartner> pListPartner)
        {
            try
            {
                // A null or empty list is skipped without error. Otherwise the list goes to the
                // repository in one call.
                if (pContextSystem != null && pListPartner != null 
                    && pListPartner.Count > 0)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    repository.InsertList<ASYMOPartner>(pListPartner);
                }
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message);
                throw e;
            }
        }
        #endregion

        #region Loeschen
        /// <summary>
        /// Partner löschen
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pPartner"></param>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOPartner pPartner)
        {
            // Only partners with a positive number are passed to Delete.
            if (pContextSystem != null && pPartner != null && pPartner.ASYTRPartnerNr > 0)
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    repository.Delete(pPartner);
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
