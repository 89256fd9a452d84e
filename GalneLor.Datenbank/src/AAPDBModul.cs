/*
 * Reads and writes module records through a repository built on the given context, with no audit
 * stamping. Both select methods fill the display field AAPMOBezeichnung from one of four
 * language-specific fields, chosen by the user's culture string, so callers read a single field.
 * Update and Loeschen require a positive module ID, while Insert accepts any ID. A null context
 * makes each method return null or an empty collection, or do nothing. Repository failures are
 * logged with their base exception and rethrown.
 */
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace GalneLor.Datenbank
{
    public static class AAPDBModul
    {
        #region Selects
        /// <summary>
        /// Selects one object from AAPMOModul object list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pModul">AAPMOModul</param>
        /// <param name="pBenutzerSprache">String</param>
        public static AAPMOModul SelectOne(AOApplikationContextCore pContextApplikation, AAPMOModul pModul, string pBenutzerSprache)
        {
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Filtered on AAPMOModulID alone; the first match is localised and returned,
                    // or null is returned when none matches.
                    foreach (AAPMOModul one in repo.Select<AAPMOModul>(one => one.AAPMOModulID == pModul.AAPMOModulID))
                    {
                        // Only the exact strings fr-CH, it-CH and en-US pick French, Italian or
                        // English. Any other value, including null, de-CH or fr-FR, falls back to
                        // German.
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH": one.AAPMOBezeichnung = one.AAPMOBezeichnungFR; break;
                            case "it-CH": one.AAPMOBezeichnung = one.AAPMOBezeichnungIT; break;
                            case "en-US": one.AAPMOBezeichnung = one.AAPMOBezeichnungEN; break;
                            default: one.AAPMOBezeichnung = one.AAPMOBezeichnungDE; break;
                        }
                        return one;
                    }
                }
                return null;
            }
            catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
        }

        /// <summary>
        /// Selects a List of all items
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pBenutzerSprache">String</param>
        public static ObservableCollection<AAPMOModul> SelectAll(AOApplikationContextCore pContextApplikation, string pBenutzerSprache)
        {
            // Created outside the try, so a null context returns an empty collection rather than
            // null.
            ObservableCollection<AAPMOModul> _list = new ObservableCollection<AAPMOModul>();
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Loads every module and sets each display name with the same culture rule as
                    // SelectOne before adding it.
                    IEnumerable<AAPMOModul> res = repo.Select<AAPMOModul>();
                    _list.Clear();
                    foreach (AAPMOModul one in res)
                    {
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH": one.AAPMOBezeichnung = one.AAPMOBezeichnungFR; break;
                            case "it-CH": one.AAPMOBezeichnung = one.AAPMOBezeichnungIT; break;
                            case "en-US": one.AAPMOBezeichnung = one.AAPMOBezeichnungEN; break;
                            default: one.AAPMOBezeichnung = one.AAPMOBezeichnungDE; break;
                        }
                        _list.Add(one);
                    }
                }
                return _list;
            }
            catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
        }
        #endregion


        #region Update, Insert, Delete
        /// <summary>
        /// Update to AAPMOModul object list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pModul">AAPMOModul</param>
        public static void Update(AOApplikationContextCore pContextApplikation, AAPMOModul pModul)
        {
            // A null context, a null module or a non-positive ID skips the update silently.
            if (pContextApplikation != null && pModul != null && pModul.AAPMOModulID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.Update<AAPMOModul>(pModul);
                }
                catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
            }
        }

        /// <summary>
        /// Insert to AAPMOModul list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pModul">AAPMOModul</param>
        public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOModul pModul)
        {
            // Unlike Update and Loeschen, there is no ID check here, so the module goes to the
            // repository with whatever ID the caller set.
            if (pContextApplikation != null && pModul != null)
            {
                try
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.Insert<AAPMOModul>(pModul);
                }
                catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
            }
        }

        /// <summary>
        /// InsertList list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pList">List<AAPMOModul></param>
        public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOModul> pList)
        {
            try
            {
                // A null or empty list skips the repository call. Items are passed on unchanged,
                // with no ID check and no localisation.
                if (pContextApplikation != null && pList != null && pList.Count > 0)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.InsertList<AAPMOModul>(pList);
                }
            }
            catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
        }

        /// <summary>
        /// Delete from AAPMOModul list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pModul">AAPMOModul</param>
        public static void Loeschen(AOApplikationContextCore pContextApplikation, AAPMOModul pModul)
        {
            // Same guard as Update: a non-positive ID makes the delete a no-op.
            if (pContextApplikation != null && pModul != null && pModul.AAPMOModulID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.Delete<AAPMOModul>(pModul);
                }
                catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
            }
        }
        #endregion
    }
}
