/*
 * Reads cantons from the system database or from two cached global lists, and writes them back
 * through the shared repository. SelectOneFromListOrDB and SelectAllFromListOrDB first look at
 * AALGlobal.GLListKantoneMitEX and GLListKantoneOhneEX. If those lists are empty, they fall back
 * to SelectOne or SelectAll, which fill the language-dependent ASYKABezeichnung and DisplayText
 * from the user's language code. SelectAll also sets QSTBerechnungsmodell from the canton code and
 * can leave out code EX. Every method that catches an exception logs it through AALGlobalLog and
 * rethrows it, so callers still see the failure.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Datenbank
{
    #region class ASYDBKantone
    /// <summary>
    /// A stateless helper: every member is static, and each call builds its own
    /// AOSystemRepositoryCore on the context passed in.
    /// </summary>
    public class ASYDBKantone
    {
        #region Leserroutinen

        #region SelectOneFromListOrDB
        /// <summary>
        /// SelectOne von der DB, zuerst wird einmal in der Liste geschaut.
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pKanton">Neue Kanton</param>
        /// <param name="pBenutzerSprache">Sprachcode für die Sprachenfelder</param>
        /// <returns></returns>
        public static ASYMOKantone SelectOneFromListOrDB(AOSystemContextCore pContextSystem, ASYMOKantone pKanton, string pBenutzerSprache)
        {
            // This stays null when pKanton is null, so the method then returns null without
            // touching the cache or the database.
            ASYMOKantone oKanton = null;

            try
            {
                if (pKanton != null)
                {
                    #region aus der Liste herauslesen

                    // The else below belongs to this if, so the database is read only when the
                    // cached list is null or empty. Once the list is filled, a code missing from
                    // it gives null with no database lookup.
                    if (AALGlobal.GLListKantoneMitEX != null && AALGlobal.GLListKantoneMitEX.Count > 0)
                    {
                        // The match uses exact, untrimmed equality of ASYKAKantonCode. The list
                        // that includes EX is searched, so code EX can be found here.
                        oKanton = AALGlobal.GLListKantoneMitEX.FirstOrDefault(f => f.ASYKAKantonCode == pKanton.ASYKAKantonCode);
                    }

                    #endregion
                    else
                    {
                        #region aus der DB lesen

                        // This uses the caller's context when one is given. Otherwise it opens a
                        // short-lived context on the global system connection string, which the
                        // using declaration disposes when this block ends.
                        if (pContextSystem != null)
                        {
                            oKanton = SelectOne(pContextSystem, pKanton, pBenutzerSprache);
                        }
                        else
                        {
                            using AOSystemContextCore oContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                            // Runs the context's connection check before any query goes through
                            // the new context.
                            AOSystemContextCore.CheckDbConnectionOpen(oContext);
                            oKanton = SelectOne(oContext, pKanton, pBenutzerSprache);
                        }

                        #endregion
                    }
                }

                // Cached entries are returned as they are, so their name and DisplayText follow
                // the language used when the list was filled, not pBenutzerSprache.
                return oKanton;
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message);
                // Only the message text was logged before the rethrow, not the inner exceptions.
                throw e;
            }
        }
        #endregion

        #region SelectOne
        /// <summary>
        /// SelectOne der Kanton mit der jeweiligen Bezeichung der Sprach.
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pKanton">Neue Kanton</param>
        /// <param name="pBenutzerSprache">Sprachcode für die Sprachenfelder</param>
        /// <returns></returns>
        public static ASYMOKantone SelectOne(AOSystemContextCore pContextSystem, ASYMOKantone pKanton, string pBenutzerSprache)
        {
            try
            {
                // Returns null when either argument is null or when no row has the requested code.
                if (pContextSystem != null && pKanton != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    // Only the first row with the code is used, because the return inside the loop
                    // ends the enumeration after it.
                    foreach (var oKanton in repository.Select<ASYMOKantone>
                          (one => one.ASYKAKantonCode == pKanton.ASYKAKantonCode))
                    {
                        // The language code must match exactly. "fr-CH", "it-CH" and "en-US" pick
                        // the French, Italian and English name. Anything else, including "fr-FR",
                        // "de-CH" or null, falls to the German name.
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                oKanton.ASYKABezeichnung = oKanton.ASYKABezeichnungFR;
                                break;
                            case "it-CH":
                                oKanton.ASYKABezeichnung = oKanton.ASYKABezeichnungIT;
                                break;
                            case "en-US":
                                oKanton.ASYKABezeichnung = oKanton.ASYKABezeichnungEN;
                                break;
                            default:
                                oKanton.ASYKABezeichnung = oKanton.ASYKABezeichnungDE;
                                break;
                        }
                        // Builds the name plus the code in brackets; for example, the German name
                        // Bern with code BE gives "Bern (BE)".
                        oKanton.DisplayText = oKanton.ASYKABezeichnung + " (" + oKanton.ASYKAKantonCode + ")";
                        return oKanton;
                    }
                }

                return null;
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message);
                throw e;
            }
        }
        #endregion

        #region SelectAllFromListOrDB
        /// <summary>
        /// SELECT alle Kantone von der Datenbank. ODER von der Liste aus dem Speicher, wenn dort gefüllt ist.
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pBenutzerSprache">Benutzerspracheinstellung. Bei: fr,it,en sind diese die Texte anzugeben.</param>
        /// <param name="pInklusivCodeEX">Wenn true, dann inklusiv Code EX (= kein Kanton)</param>
        /// <returns></returns>
        public static ObservableCollection<ASYMOKantone> SelectAllFromListOrDB(AOSystemContextCore pContextSystem, string pBenutzerSprache, bool pInklusivCodeEX = true)
        {
            ObservableCollection<ASYMOKantone> oList = new ObservableCollection<ASYMOKantone>();

            try
            {
                #region aus der Liste herauslesen

                // With pInklusivCodeEX true, the list that includes EX is tried; otherwise the
                // list without it. The cached collection instance itself is handed back, so a
                // caller that changes it changes what later callers receive.
                if (pInklusivCodeEX)
                {
                    if (AALGlobal.GLListKantoneMitEX != null && AALGlobal.GLListKantoneMitEX.Count > 0)
                    {
                        return AALGlobal.GLListKantoneMitEX;
                    }
                }
                else if (AALGlobal.GLListKantoneOhneEX != null && AALGlobal.GLListKantoneOhneEX.Count > 0)
                {
                    return AALGlobal.GLListKantoneOhneEX;
                }

                #endregion

                #region aus der DB lesen
                // Reached when the chosen cached list is null or empty. pBenutzerSprache only
                // takes effect on this path, because cached entries keep their stored names.
                return SelectAll(pContextSystem, pBenutzerSprache, pInklusivCodeEX);
                #endregion
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message);
                throw e;
            }
        }
        #endregion

        #region SelectAll
        /// <summary>
        /// SELECT alle Kantone von der Datenbank
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pBenutzerSprache">Benutzerspracheinstellung. Bei: fr,it,en sind diese die Texte anzugeben.</param>
        /// <param name="pInklusivCodeEX">Wenn true, dann inklusiv Code EX (= kein Kanton)</param>
        /// <returns></returns>
        public static ObservableCollection<ASYMOKantone> SelectAll(AOSystemContextCore pContextSystem, string pBenutzerSprache, bool pInklusivCodeEX = true)
        {
            ObservableCollection<ASYMOKantone> oList = new ObservableCollection<ASYMOKantone>();
            // Reset for each row; when it is true, the row is left out of the result.
            bool bAddCode = false;

            try
            {
                #region aus der DB lesen

                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    // Rows are sorted by the German name whatever the user's language, so French
                    // or Italian names appear in German-name order.
                    var rows = repository.Select<ASYMOKantone>(orderBy: orderBy => orderBy.ASYKABezeichnungDE);

                    oList.Clear();
                    foreach (ASYMOKantone one in rows)
                    {
                        // Same language choice as in SelectOne: the exact codes "fr-CH", "it-CH"
                        // and "en-US", otherwise German.
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                one.ASYKABezeichnung = one.ASYKABezeichnungFR;
                                break;
                            case "it-CH":
                                one.ASYKABezeichnung = one.ASYKABezeichnungIT;
                                break;
                            case "en-US":
                                one.ASYKABezeichnung = one.ASYKABezeichnungEN;
                                break;
                            default:
                                one.ASYKABezeichnung = one.ASYKABezeichnungDE;
                                break;
                        }
                        one.DisplayText = one.ASYKABezeichnung + " (" + one.ASYKAKantonCode + ")";
                        // Codes are trimmed before this comparison, so a padded code such as "TI "
                        // still matches. These five codes get model 20, and every other code,
                        // including EX, gets 10.
                        if (one.ASYKAKantonCode.Trim() == "FR" ||
                            one.ASYKAKantonCode.Trim() == "GE" ||
                            one.ASYKAKantonCode.Trim() == "TI" ||
                            one.ASYKAKantonCode.Trim() == "VD" ||
                            one.ASYKAKantonCode.Trim() == "VS")
                        {
                            one.QSTBerechnungsmodell = 20;
                        }
                        else
                        {
                            one.QSTBerechnungsmodell = 10;
                        }

                        bAddCode = false;
                        // Only when EX is excluded does code EX set the flag; with pInklusivCodeEX
                        // true, every row read is added.
                        if (!pInklusivCodeEX && one.ASYKAKantonCode == "EX")
                        {
                            bAddCode = true;
                        }
                        if (!bAddCode)
                        {
                            oList.Add(one);
                        }
                    }
                }

                #endregion
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message);
                throw e;
            }

            // The collection is empty when pContextSystem is null.
            return oList;
        }
        #endregion

        #region SelectAllForXML ok
        /// <summary>
        /// Holt die ganze Tabelle
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<ASYMOKantone> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            System.Collections.Generic.List<ASYMOKantone> oListKanton = new System.Collections.Generic.List<ASYMOKantone>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    // AsNoTracking loads the rows without the context tracking them, so edits to
                    // them are not picked up by SaveChanges on this context. Rows come in database
                    // order, with no language fields or DisplayText set.
                    var oListKantone = pContextSystem.ASYMOKantone.AsNoTracking().ToList();

                    oListKanton.Clear();
                    foreach (ASYMOKantone one in oListKantone)
                    {
                        oListKanton.Add(one);
                    }

                }
                // The list is empty when pContextSystem is null.
                return oListKanton;
            }
            catch (System.Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message);
                throw e;
            }
        }
        #endregion

        #endregion

        #region Insert/Loeschen

        #region Insert ok
        /// <summary>
        /// Insert in die Tabelle, wenn der Kantoncode angegeben ist
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pKanton"></param>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOKantone pKanton)
        {
            // Does nothing, without error, when the context or the canton is null or when the
            // canton code is null or empty.
            if (pContextSystem != null && pKanton != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(pKanton.ASYKAKantonCode))
                    {
                        AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                        
                        repository.Insert(pKanton);
                    }
                }
                catch (System.Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.Message);
                    throw e;
                }
            }
        }
        #endregion

        #region InsertList
        /// <summary>
        /// Insert einer ganzen Liste in die Tabelle
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pListKantone"></param>
        public static void InsertList(AOSystemContextCore pContextSystem, System.Collections.Generic.List<ASYMOKantone> pListKantone)
        {
            try
            {
                // A null or empty list is skipped without error. Otherwise the whole list goes to
                // the repository in one call.
                if (pContextSystem != null && pListKantone != null && pListKantone.Count > 0)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    repository.InsertList<ASYMOKantone>(pListKantone);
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
        /// Kanton löschen
        /// </summary>
        /// <param name="pContextSystem"></param>
        /// <param name="pKanton"></param>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOKantone pKanton)
        {
            if (pContextSystem != null && pKanton != null)
            {
                try
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);

                    // The same guard as in Insert applies, so a canton without a code is not
                    // passed to Delete.
                    if (!string.IsNullOrEmpty(pKanton.ASYKAKantonCode))
                    {
                        repository.Delete(pKanton);
                    }
                }
                catch (System.Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.Message);
                    throw e;
                }
            }
        }
        #endregion

        #endregion
    }
    #endregion
}
