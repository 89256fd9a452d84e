/*
 * Reads, changes, inserts and deletes the rows that link a security group to a permission object
 * within a module and module element. Each method builds its own AOApplikationRepositoryCore on
 * the passed context, so all calls work against that one context's state. Update reads the stored
 * row through SelectOne to keep its creation stamp. AAPDBSicherheitsGruppe calls InsertList when a
 * group is created and Loeschen before a group is deleted. Failures are logged and then rethrown
 * to the caller.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Statische CRUD-Klasse betreffend Berechtigungsobjekten in Sicherheitsgruppen
    /// </summary>
    public static class AAPDBSicherheitsGrBerechtigungsObj
    {

        /// <summary>
        /// Finds the stored link row that matches the given row's group, module, module element and
        /// permission object IDs; the activity code is not part of the match. Returns the first
        /// match with its group, module, element, activity code and permission object loaded, or
        /// null when the context is null or nothing matches.
        /// </summary>
        public static AAPMOSicherheitsGrBerechtigungsObj SelectOne(
            AOApplikationContextCore pContextApplikation,
            AAPMOSicherheitsGrBerechtigungsObj pSicherheitsGrBerechtigungsObjekt)
        {

            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);

                    // AsNoTracking keeps the loaded rows out of the context's change tracker, so
                    // the copy Update reads here is not tracked next to the instance it then
                    // passes to the repository.
                    foreach (AAPMOSicherheitsGrBerechtigungsObj one in pContextApplikation.AAPMOSicherheitsGrBerechtigungsObj.AsNoTracking()
                                                                    .Include(i => i.AAPMOSicherheitsGruppe).AsNoTracking()
                                                                    .Include(i => i.AAPMOModul).AsNoTracking()
                                                                    .Include(i => i.AAPMOModulElement).AsNoTracking()
                                                                    .Include(i => i.AAPMOAktivitaetsCode).AsNoTracking()
                                                                    .Include(i => i.AAPMOBerechtigungsObjekt).AsNoTracking()
                                                                    .Where(one => one.AAPSGSicherheitsGrID == pSicherheitsGrBerechtigungsObjekt.AAPSGSicherheitsGrID &&
                                                                                                 one.AAPMOModulID == pSicherheitsGrBerechtigungsObjekt.AAPMOModulID &&
                                                                                                 one.AAPMEModulElementID == pSicherheitsGrBerechtigungsObjekt.AAPMEModulElementID &&
                                                                                                 one.AAPBEBerechtigungsObjID == pSicherheitsGrBerechtigungsObjekt.AAPBEBerechtigungsObjID))
                    {
                        if (one.AAPMOBerechtigungsObjekt.AAPBOGBerechtigungsObjGrID.HasValue)
                        {
                            AAPMOBerechtigungsObjektGruppe berechtigungsObjektGruppe = new AAPMOBerechtigungsObjektGruppe()
                            {
                                AAPBOGBerechtigungsObjGrID = one.AAPMOBerechtigungsObjekt.AAPBOGBerechtigungsObjGrID.Value,
                            };
                        }
                        // Returns inside the loop, so only the first row the query yields is used,
                        // even if several rows share the four IDs.
                        return one;
                    }
                }

                return null;

            }
            catch (Exception ex)
            {
                // GetBaseException walks down to the innermost inner exception, and ToString adds
                // its type and stack trace to the log entry.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }

        }

        /// <summary>
        /// Writes a changed link row, but only when the context and row are present and all four
        /// key IDs are above zero; otherwise it returns without doing anything.
        /// </summary>
        public static void Update(AOApplikationContextCore pContextApplikation,
            AAPMOSicherheitsGrBerechtigungsObj pSicherheitsGrBerechtigungsObjekt)
        {

            if (pContextApplikation != null && pSicherheitsGrBerechtigungsObjekt != null && pSicherheitsGrBerechtigungsObjekt.AAPSGSicherheitsGrID > 0 &&
                pSicherheitsGrBerechtigungsObjekt.AAPMOModulID > 0 && pSicherheitsGrBerechtigungsObjekt.AAPMEModulElementID > 0 && pSicherheitsGrBerechtigungsObjekt.AAPBEBerechtigungsObjID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    AAPMOSicherheitsGrBerechtigungsObj vorhandenesSicherheitsGrBerechtigungsObjkt = SelectOne(pContextApplikation, pSicherheitsGrBerechtigungsObjekt);
                    if (vorhandenesSicherheitsGrBerechtigungsObjkt != null)
                    {
                        // The creator and creation date are taken from the stored row, so an
                        // update never replaces them with whatever the caller's object carries.
                        pSicherheitsGrBerechtigungsObjekt.AHIErsteller = vorhandenesSicherheitsGrBerechtigungsObjkt.AHIErsteller;
                        pSicherheitsGrBerechtigungsObjekt.AHIErstellDatum = vorhandenesSicherheitsGrBerechtigungsObjkt.AHIErstellDatum;
                        vorhandenesSicherheitsGrBerechtigungsObjkt = null;
                    }
                    // Changer and change date are set only when a stamp comes back; otherwise the
                    // values already on the object are written as they are.
                    ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();
                    if (historie != null)
                    {
                        pSicherheitsGrBerechtigungsObjekt.AHIAenderer = historie.AHIAenderer;
                        pSicherheitsGrBerechtigungsObjekt.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                        historie = null;
                    }
                    appRepository.Update<AAPMOSicherheitsGrBerechtigungsObj>(pSicherheitsGrBerechtigungsObjekt);

                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Stamps a new link row with creator and changer from one insert stamp, so both names and
        /// both dates start out equal, then hands the row to the repository.
        /// </summary>
        public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOSicherheitsGrBerechtigungsObj pSicherheitsGrBerechtigungsObjekt)
        {
            if (pContextApplikation != null && pSicherheitsGrBerechtigungsObjekt != null)
            {
                try
                {
                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);

                    ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                    pSicherheitsGrBerechtigungsObjekt.AHIErsteller = historie.AHIErsteller;
                    pSicherheitsGrBerechtigungsObjekt.AHIErstellDatum = historie.AHIErstellDatum;
                    pSicherheitsGrBerechtigungsObjekt.AHIAenderer = historie.AHIAenderer;
                    pSicherheitsGrBerechtigungsObjekt.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    historie = null;
                    appRepository.Insert<AAPMOSicherheitsGrBerechtigungsObj>(pSicherheitsGrBerechtigungsObjekt);

                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Passes the whole list to the repository in one call without stamping history, so each
        /// entry must already carry its stamp, as AAPDBSicherheitsGruppe.Insert provides; a null or
        /// empty list is ignored.
        /// </summary>
        public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOSicherheitsGrBerechtigungsObj> pList)
        {
            try
            {
                if (pContextApplikation != null && pList != null && pList.Count > 0)
                {
                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    appRepository.InsertList<AAPMOSicherheitsGrBerechtigungsObj>(pList);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Removes every link row of the given group in one DeleteWhere call;
        /// AAPDBSicherheitsGruppe.Loeschen runs this before it deletes the group itself.
        /// </summary>
        public static void Loeschen(AOApplikationContextCore pContextApplikation, AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {
            if (pContextApplikation != null && pSicherheitsGruppe != null && pSicherheitsGruppe.AAPSGSicherheitsGrID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    appRepository.DeleteWhere<AAPMOSicherheitsGrBerechtigungsObj>(one => one.AAPSGSicherheitsGrID == pSicherheitsGruppe.AAPSGSicherheitsGrID);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }

            }
        }
    }
}
