/*
 * Stores key/value settings in the system database, one row per ASYPACode with its value in
 * ASYPAWert. GetSystemDBParameter reads a value as a string. SetSystemDBParameter upserts one
 * through SelectOne, Update or Insert on a context of its own and commits it with SaveChanges.
 * Update keeps the creator fields from the stored row, and Insert fills all history fields from
 * ADBHistorie. The CRUD methods log and rethrow errors, while the get and set helpers have no
 * handler of their own.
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
    #region class ASYDBParameter
    public class ASYDBParameter
    {
        #region Leserroutinen

        #region GetSystemDBParameter
        /// <summary>
        /// Liest einen bestimmten Parameter aus
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetSystemDBParameter(AOSystemContextCore pContextSystem, string key)
        {
            // This default is returned when the key is missing or its value is empty, so callers
            // cannot tell the two cases apart.
            string sValue = "";

            // A probe object: SelectOne only compares ASYPACode.
            ASYMOParameter oParameter = new ASYMOParameter();
            oParameter.ASYPACode = key;
            oParameter.ASYPAWert = "";

            // Without a caller's context, a temporary one is opened on the global system
            // connection string and disposed at the end of this block.
            if (pContextSystem == null)
            {
                using AOSystemContextCore oContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                AOSystemContextCore.CheckDbConnectionOpen(oContext);

                ASYMOParameter parameter = SelectOne(oContext, oParameter);
                // A value of length zero is treated like a missing row, so "" is returned.
                if (parameter != null && parameter.ASYPAWert.Length > 0)
                {
                    sValue = parameter.ASYPAWert;
                }
            }
            else
            {
                ASYMOParameter parameter = SelectOne(pContextSystem, oParameter);
                if (parameter != null && parameter.ASYPAWert.Length > 0)
                {
                    sValue = parameter.ASYPAWert;
                }
            }

            return sValue;
        }
        #endregion

        #endregion

        #region Set DB

        /// <summary>
        /// Upserts wert under key. It always uses its own context, never a caller's, and saves that
        /// context before disposing it.
        /// </summary>
        public static void SetSystemDBParameter(string key, string wert)
        {
            ASYMOParameter oParameter = new ASYMOParameter();
            oParameter.ASYPACode = key;
            oParameter.ASYPAWert = wert;

            using (AOSystemContextCore oContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
            {
                AOSystemContextCore.CheckDbConnectionOpen(oContext);

                // The existing-row check decides the path: a stored code goes to Update and an
                // absent one to Insert. For example, a new key is inserted with fresh history
                // fields, and a second call with another value updates it while keeping the
                // original creator.
                if (SelectOne(oContext, oParameter) != null)
                {
                    Update(oContext, oParameter);
                }
                else
                {
                    Insert(oContext, oParameter);
                }
                // Commits this context's pending changes before the using block disposes it.
                oContext.SaveChanges();
            }

            // Logs at Info level the resource text, the new value and the key in brackets; for
            // example, value 5 for key K gives "<text> 5 (K)".
            AALGlobalLog.Write(TraceLevel.Info, GalneLor.Resources.Resources.AOResource.TRC_DBSystem_UpgradeVersion + " " + wert + " (" + key + ")", false, "");
        }

        #endregion

        #region SelectOne
        /// <summary>
        /// SelectOne 
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pParameter"></param>
        /// <returns></returns>
        public static ASYMOParameter SelectOne(AOSystemContextCore pContextSystem, ASYMOParameter pParameter)
        {
            try
            {
                // Returns the first row with the given code, or null when an argument is null or
                // no row matches.
                if (pContextSystem != null && pParameter != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    foreach (var oParameter in repository.Select<ASYMOParameter>
                          (one => one.ASYPACode == pParameter.ASYPACode))
                    {
                        return oParameter;
                    }
                }

                return null;
            }
            catch (Exception e)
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
        public static List<ASYMOParameter> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            List<ASYMOParameter> oListParameter = new List<ASYMOParameter>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // A missing table yields an empty list, not null.
                    if (repository.TableExist<ASYMOParameter>())
                    {
                        foreach (var oParameter in pContextSystem.ASYMOParameter.AsNoTracking().ToList())
                        {
                            oListParameter.Add(oParameter);
                        }
                    }
                }
                return oListParameter;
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
        /// Update des Parameters in der Tabelle 
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pParameter"></param>
        public static void Update(AOSystemContextCore pContextSystem, ASYMOParameter pParameter)
        {
            // A null parameter or an empty code makes Update a silent no-op.
            if (pContextSystem != null && pParameter != null && !string.IsNullOrEmpty(pParameter.ASYPACode) )
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    // Reads the stored row so that the creator and creation date survive the
                    // update even if pParameter lacks them.
                    var selectOne = SelectOne(pContextSystem, pParameter);
                    if (selectOne != null)
                    {
                        pParameter.AHIErsteller = selectOne.AHIErsteller;
                        pParameter.AHIErstellDatum = selectOne.AHIErstellDatum;
                        selectOne = null;
                    }

                    // The changing user and date come from ADBHistorie. If it returns null, these
                    // fields stay as they were passed in.
                    ADBHistorie oHistorie = ADBHistorie.SetHistorieForUpdate();
                    if (oHistorie != null)
                    {
                        pParameter.AHIAenderer = oHistorie.AHIAenderer;
                        pParameter.AHIAenderungsDatum = oHistorie.AHIAenderungsDatum;
                        oHistorie = null;
                    }

                    repository.Update(pParameter);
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
        /// Insert in die Tabelle, wenn ein Parametercode angegeben ist
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pParameter"></param>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOParameter pParameter)
        {
            // The same guard as in Update: a parameter without a code is not inserted.
            if (pContextSystem != null && pParameter != null && !string.IsNullOrEmpty(pParameter.ASYPACode))
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    // All four history fields are filled from one history object, overwriting
                    // whatever pParameter held.
                    ADBHistorie oHistorie = ADBHistorie.SetHistorieForInsert();
                    pParameter.AHIErsteller = oHistorie.AHIErsteller;
                    pParameter.AHIErstellDatum = oHistorie.AHIErstellDatum;
                    pParameter.AHIAenderer = oHistorie.AHIAenderer;
                    pParameter.AHIAenderungsDatum = oHistorie.AHIAenderungsDatum;
                    oHistorie = null;

                    repository.Insert(pParameter);
                }
                catch (System.Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                    throw e;
                }
            }
        }
        #endregion

        #region Loeschen
        /// <summary>
        /// Parameter löschen
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pParameter"></param>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOParameter pParameter)
        {
            // Deletes only when a code is present; otherwise it does nothing, without error.
            if (pContextSystem != null && pParameter != null && ! string.IsNullOrEmpty(pParameter.ASYPACode))
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    repository.Delete(pParameter);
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
