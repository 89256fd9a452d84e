/*
 * Reads and writes module elements, each identified by the pair of its module ID and element ID,
 * through a repository built on the given context. Selects fill the display field AAPMEBezeichnung
 * from one of four language fields by the user's culture string, using the same mapping as
 * AAPDBModul. SelectAll returns the elements of one module and needs that module object for its
 * filter. Update and Loeschen need both IDs positive, Insert checks neither, and no audit fields
 * are stamped. A null context yields null, an empty collection or no action.
 */
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace GalneLor.Datenbank
{
    public static class AAPDBModulElement
    {
        #region Selects
        /// <summary>
        /// Selects one object from AAPMOModulElement object list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pModulEelemnt">AAPMOModulElement</param>
        /// <param name="pBenutzerSprache">String</param>
        public static AAPMOModulElement SelectOne(AOApplikationContextCore pContextApplikation, AAPMOModulElement pModulEelemnt, string pBenutzerSprache)
        {
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // The lookup needs both IDs to match, so the same element ID under another
                    // module is not returned. The first match is localised and returned, or null
                    // is returned when none matches.
                    foreach (AAPMOModulElement one in repo.Select<AAPMOModulElement>(one => one.AAPMOModulID == pModulEelemnt.AAPMOModulID && one.AAPMEModulElementID == pModulEelemnt.AAPMEModulElementID))
                    {
                        // fr-CH, it-CH and en-US select French, Italian and English text. Every
                        // other value, including null, selects German.
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH": one.AAPMEBezeichnung = one.AAPMEBezeichnungFR; break;
                            case "it-CH": one.AAPMEBezeichnung = one.AAPMEBezeichnungIT; break;
                            case "en-US": one.AAPMEBezeichnung = one.AAPMEBezeichnungEN; break;
                            default: one.AAPMEBezeichnung = one.AAPMEBezeichnungDE; break;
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
        /// <param name="pModul">AAPMOModul</param>
        /// <param name="pBenutzerSprache">String</param>
        public static ObservableCollection<AAPMOModulElement> SelectAll(AOApplikationContextCore pContextApplikation, AAPMOModul pModul, string pBenutzerSprache)
        {
            // Created outside the try, so a null context returns an empty collection rather than
            // null.
            ObservableCollection<AAPMOModulElement> _list = new ObservableCollection<AAPMOModulElement>();
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Only elements whose module ID equals pModul's are returned. For example, a
                    // module with ID 4 yields just the elements stored under 4, each localised
                    // before being added.
                    IEnumerable<AAPMOModulElement> res = repo.Select<AAPMOModulElement>(item => item.AAPMOModulID == pModul.AAPMOModulID);
                    _list.Clear();
                    foreach (AAPMOModulElement one in res)
                    {
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH": one.AAPMEBezeichnung = one.AAPMEBezeichnungFR; break;
                            case "it-CH": one.AAPMEBezeichnung = one.AAPMEBezeichnungIT; break;
                            case "en-US": one.AAPMEBezeichnung = one.AAPMEBezeichnungEN; break;
                            default: one.AAPMEBezeichnung = one.AAPMEBezeichnungDE; break;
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
        /// Update to AAPMOModulElement object list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pModulElement">AAPMOModulElement</param>
        public static void Update(AOApplikationContextCore pContextApplikation, AAPMOModulElement pModulElement)
        {
            // Both parts of the key must be positive, or the update is skipped without notice.
            if (pContextApplikation != null && pModulElement != null && pModulElement.AAPMOModulID > 0 && pModulElement.AAPMEModulElementID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.Update<AAPMOModulElement>(pModulElement);
                }
                catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
            }
        }

        /// <summary>
        /// Insert to AAPMOModulElement list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pModulElement">AAPMOModulElement</param>
        public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOModulElement pModulElement)
        {
            // Neither ID is checked, so an element is inserted with whatever IDs the caller set.
            if (pContextApplikation != null && pModulElement != null)
            {
                try
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.Insert<AAPMOModulElement>(pModulElement);
                }
                catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
            }
        }

        /// <summary>
        /// InsertList list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pList">List<AAPMOModulElement></param>
        public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOModulElement> pList)
        {
            try
            {
                // A null or empty list skips the repository call. Items go in unchanged, without
                // localisation or ID checks.
                if (pContextApplikation != null && pList != null && pList.Count > 0)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.InsertList<AAPMOModulElement>(pList);
                }
            }
            catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
        }

        /// <summary>
        /// Delete from AAPMOModulElement list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pModulElement">AAPMOModulElement</param>
        public static void Loeschen(AOApplikationContextCore pContextApplikation, AAPMOModulElement pModulElement)
        {
            // Same two-ID guard as Update: a zero in either part makes the delete a no-op.
            if (pContextApplikation != null && pModulElement != null && pModulElement.AAPMOModulID > 0 && pModulElement.AAPMEModulElementID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.Delete<AAPMOModulElement>(pModulElement);
                }
                catch (Exception ex) { AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString()); throw ex; }
            }
        }
        #endregion
    }
}
