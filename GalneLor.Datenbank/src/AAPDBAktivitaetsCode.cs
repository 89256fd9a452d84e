/*
 * Reads, writes and deletes records of the activity code model through the application repository,
 * building a fresh repository on the passed context in every call. The two read methods copy one
 * of four stored language variants of the description into the display description field, chosen
 * by the user language string. Any language other than fr-CH, it-CH or en-US gets the German text.
 * Update, Insert, InsertList and Loeschen pass entities straight to the repository. Every method
 * logs the innermost exception through the global log and rethrows it, so callers still see the
 * failure.
 */
using GalneLor.Global;
using GalneLor.Model;
using System.Collections.ObjectModel;
using System.Diagnostics;

// -------------------------
// +++ Namespace
// -------------------------
namespace GalneLor.Datenbank
{
    /// <summary>
    /// Tabelle
    /// <para> Datei:     AAPDBAktivitaetsCode.cs </para>
    /// <para> Version:   23.1.1.1  </para>
    /// <para> Datum:     18.04.2023 </para>
    /// </summary>
    public static class AAPDBAktivitaetsCode
    {
        /// <summary>
        /// Einen Datensatz selektieren
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pAktivitaetsCode"></param>
        /// <param name="pBenutzerSprache"></param>
        /// <returns></returns>
        public static AAPMOAktivitaetsCode? SelectOne(AOApplikationContextCore? pContextApplikation, AAPMOAktivitaetsCode pAktivitaetsCode, string pBenutzerSprache)
        {
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);

                    // Only the ID of the passed object is read for the filter; its other fields
                    // play no part. A null context or no matching row gives null.
                    foreach (AAPMOAktivitaetsCode item in rep.Select<AAPMOAktivitaetsCode>(one => one.AAPACAktivitaetsCodeID == pAktivitaetsCode.AAPACAktivitaetsCodeID))
                    {
                        // The language string must match exactly, case included: "fr-FR" or
                        // "FR-CH" fall through to the default and show the German text.
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                item.AAPACBezeichnung = item.AAPACBezeichnungFR;
                                break;

                            case "it-CH":
                                item.AAPACBezeichnung = item.AAPACBezeichnungIT;
                                break;

                            case "en-US":
                                item.AAPACBezeichnung = item.AAPACBezeichnungEN;
                                break;

                            default:
                                item.AAPACBezeichnung = item.AAPACBezeichnungDE;
                                break;
                        };

                        // Returning inside the loop ends the enumeration at the first match, so
                        // with duplicate IDs only the first row the repository delivers is
                        // returned.
                        return item;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception, such as a database error wrapped
                // in an outer one. The bare throw rethrows the original exception with its stack
                // trace intact.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Alle Datensätze selektieren
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pBenutzerSprache"></param>
        /// <returns></returns>
        public static ObservableCollection<AAPMOAktivitaetsCode>? SelectAll(AOApplikationContextCore? pContextApplikation, string pBenutzerSprache)
        {
            // The collection is created before the try, so a null context returns an empty
            // collection rather than null, even though the return type allows null.
            ObservableCollection<AAPMOAktivitaetsCode> collection = new();

            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);

                    // Unfiltered select; every row gets the same language choice as in SelectOne
                    // before it is added.
                    foreach (AAPMOAktivitaetsCode item in rep.Select<AAPMOAktivitaetsCode>())
                    {
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                item.AAPACBezeichnung = item.AAPACBezeichnungFR;
                                break;

                            case "it-CH":
                                item.AAPACBezeichnung = item.AAPACBezeichnungIT;
                                break;

                            case "en-US":
                                item.AAPACBezeichnung = item.AAPACBezeichnungEN;
                                break;

                            default:
                                item.AAPACBezeichnung = item.AAPACBezeichnungDE;
                                break;
                        };

                        collection.Add(item);
                    }
                }

                return collection;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Einen Datensatz aktualisieren
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pAktivitaetsCode"></param>
        public static void Update(AOApplikationContextCore? pContextApplikation, AAPMOAktivitaetsCode? pAktivitaetsCode)
        {
            // Null arguments or an ID of zero or less make the call a silent no-op, with no
            // exception and no log entry. This check sits outside the try, so nothing it rejects
            // is logged.
            if (pContextApplikation != null && pAktivitaetsCode != null && pAktivitaetsCode.AAPACAktivitaetsCodeID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);
                    rep.Update(pAktivitaetsCode);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    throw;
                }
            }
        }

        /// <summary>
        /// Einen Datensatz einfügen
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pAktivitaetsCode"></param>
        public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOAktivitaetsCode pAktivitaetsCode)
        {
            try
            {
                // There are no null or ID checks here; both arguments go to the repository as
                // given.
                AOApplikationRepositoryCore rep = new(pContextApplikation);
                rep.Insert(pAktivitaetsCode);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Liste von Datensätzen einfügen
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pList"></param>
        public static void InsertList(AOApplikationContextCore? pContextApplikation, List<AAPMOAktivitaetsCode>? pList)
        {
            try
            {
                // A null context, a null list or an empty list is skipped, so the repository is
                // never called with zero items.
                if (pContextApplikation != null && pList != null && pList.Count > 0)
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);
                    rep.InsertList(pList);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Einen Datensatz löschen
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pAktivitaetsCode"></param>
        public static void Loeschen(AOApplikationContextCore? pContextApplikation, AAPMOAktivitaetsCode? pAktivitaetsCode)
        {
            // Same guard as Update: null arguments or an ID of zero or less delete nothing and
            // raise nothing.
            if (pContextApplikation != null && pAktivitaetsCode != null && pAktivitaetsCode.AAPACAktivitaetsCodeID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);
                    rep.Delete(pAktivitaetsCode);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    throw;
                }
            }
        }
    }
}
