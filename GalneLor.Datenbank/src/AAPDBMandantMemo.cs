/*
 * Manages the memo record tied to a Mandant ID through a repository built on the given context.
 * The memo text is treated as RTF: Insert writes only when its plain-text conversion is non-empty,
 * and Update deletes the memo instead of saving when that conversion is empty. InsertOderUpdate
 * chooses between the two by checking through SelectOne whether a memo exists. Single inserts and
 * updates stamp audit fields from ADBHistorie, while InsertList does not. AAPDBMandant.Loeschen
 * calls Loeschen here when a Mandant is deleted.
 */
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Datenbank
{
    public static class AAPDBMandantMemo
    {
        #region Selects
        /// <summary>
        /// Exist the record
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pMandantID">int</param>
        public static bool Exist(AOApplikationContextCore pContextApplikation, int pMandantID)
        {
            // A null context or a non-positive ID returns false without querying.
            bool vResult = false;
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    if (pMandantID > 0)
                    {
                        // Counts rather than loads the rows, so any count above zero reports true.
                        if (repo.Count<AAPMOMandantMemo>(one => one.AAPMAMMandantID == pMandantID) > 0)
                        {
                            vResult = true;
                        }
                    }

                }
                return vResult;
            }
            catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
        }

        /// <summary>
        /// Selects one object from AAPMOMandantMemo object list
        /// </summary>
        /// <param name="pContextApplikation">pContextApplikation</param>
        /// <param name="pMandantMemo">AAPMOMandantMemo</param>
        public static AAPMOMandantMemo SelectOne(AOApplikationContextCore pContextApplikation, AAPMOMandantMemo pMandantMemo)
        {
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Matches on the Mandant ID only and returns the first memo found, or null.
                    // pMandantMemo is needed only for that ID.
                    foreach (AAPMOMandantMemo one in repo.Select<AAPMOMandantMemo>(one => one.AAPMAMMandantID == pMandantMemo.AAPMAMMandantID))
                    {
                        return one;
                    }
                }
                return null;
            }
            catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
        }
        #endregion


        #region Update, Insert, Delete
        /// <summary>
        /// Update to AAPMOMandantMemo object list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pMandantMemo">AAPMOMandantMemo</param>
        public static void Update(AOApplikationContextCore pContextApplikation, AAPMOMandantMemo pMandantMemo)
        {
            if (pMandantMemo != null)
            {
                try
                {
                    if (pContextApplikation != null && pMandantMemo != null)
                    {
                        AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                        if (pMandantMemo.AAPMAMMandantID > 0)
                        {
                            // The RTF is converted to plain text first. A memo whose markup holds
                            // no readable text is removed rather than stored.
                            if (String.IsNullOrEmpty(AALGlobal.ConvertRTFToPlainText(pMandantMemo.AAPMAMBemerkung)))
                            {
                                Loeschen(pContextApplikation, pMandantMemo);
                            }
                            else
                            {
                                // Creator fields come from the stored memo so an update keeps the
                                // original creator. The changer and change date come from the
                                // update history just below.
                                AAPMOMandantMemo prev = SelectOne(pContextApplikation, pMandantMemo);
                                if (prev != null)
                                {
                                    pMandantMemo.AHIErsteller = prev.AHIErsteller;
                                    pMandantMemo.AHIErstellDatum = prev.AHIErstellDatum;
                                    prev = null;
                                }

                                ADBHistorie history = ADBHistorie.SetHistorieForUpdate();
                                if (history != null)
                                {
                                    pMandantMemo.AHIAenderer = history.AHIAenderer;
                                    pMandantMemo.AHIAenderungsDatum = history.AHIAenderungsDatum;
                                    history = null;
                                }

                                repo.Update<AAPMOMandantMemo>(pMandantMemo);
                            }
                        }
                    }
                }
                catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
            }
        }

        /// <summary>
        /// Insert to AAPMOMandantMemo object list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pMandantMemo">AAPMOMandantMemo</param>
        public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOMandantMemo pMandantMemo)
        {
            if (pContextApplikation != null && pMandantMemo != null && pMandantMemo.AAPMAMMandantID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Memos with no plain text are never inserted, and the call returns without a
                    // write.
                    if (!String.IsNullOrEmpty(AALGlobal.ConvertRTFToPlainText(pMandantMemo.AAPMAMBemerkung)))
                    {
                        // All four audit fields come from one insert history, so creator and
                        // changer start equal.
                        ADBHistorie history = ADBHistorie.SetHistorieForInsert();
                        pMandantMemo.AHIErsteller = history.AHIErsteller;
                        pMandantMemo.AHIErstellDatum = history.AHIErstellDatum;
                        pMandantMemo.AHIAenderer = history.AHIAenderer;
                        pMandantMemo.AHIAenderungsDatum = history.AHIAenderungsDatum;
                        history = null;

                        repo.Insert<AAPMOMandantMemo>(pMandantMemo);
                    }
                }
                catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
            }
        }

        /// <summary>
        /// InsertOderUpdate to AAPMOMandantMemo object list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pMandantMemo">AAPMOMandantMemo</param>
        public static void InsertOderUpdate(AOApplikationContextCore pContextApplikation, AAPMOMandantMemo pMandantMemo)
        {
            // Existence decides the path: with no stored memo for the ID the call goes to Insert,
            // otherwise to Update, which may in turn delete when the text is empty. Update repeats
            // the lookup to copy the creator fields.
            if (SelectOne(pContextApplikation, pMandantMemo) == null)
            {
                Insert(pContextApplikation, pMandantMemo);
            }
            else
            {
                Update(pContextApplikation, pMandantMemo);
            }
        }

        /// <summary>
        /// InsertList to AAPMOMandantMemo object list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pList">List<AAPMOMandantMemo></param>
        public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOMandantMemo> pList)
        {
            try
            {
                // Entries are passed to the repository as they are, without the audit stamping or
                // the empty-text check that Insert applies.
                if (pContextApplikation != null && pList != null && pList.Count > 0)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.InsertList<AAPMOMandantMemo>(pList);
                }
            }
            catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
        }

        /// <summary>
        /// Deletes from AAPMOMandantMemo list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pMandantMemo">AAPMOMandantMemo</param>
        public static void Loeschen(AOApplikationContextCore pContextApplikation, AAPMOMandantMemo pMandantMemo)
        {
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Only the ID is checked here. AAPDBMandant.Loeschen passes a memo object
                    // holding nothing but the Mandant ID.
                    if (pMandantMemo.AAPMAMMandantID > 0)
                    {
                        repo.Delete<AAPMOMandantMemo>(pMandantMemo);
                    }
                }
            }
            catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
        }
        #endregion
    }
}
