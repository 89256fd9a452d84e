/*
 * Static data-access helpers for the per-mandant QST canton rows (AMAMOLOMandantQST) in the
 * MandantLohn context, keyed by year (AMAKJJahr) and canton code (AMAMQQSTKantonCD). The read
 * methods return untracked rows, and SelectAll and SelectOne attach to each row a deep-cloned
 * canton record looked up through a separate system context, opened from
 * AALGlobal.GLDatenbankSystemConnectionString, in the current user's language. The write methods
 * stamp history fields from ADBHistorie and then pass the entity to AOMandantRepositoryCore.
 * Update reuses SelectOne to keep the creator fields, InsertOderUpdate dispatches to Insert or
 * Update, and the single-row Loeschen refuses to delete a canton that payroll data or QST
 * corrections still count. Most methods log the base exception through AALGlobalLog and rethrow
 * it; Count instead logs and returns 0.
 */
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// DB-Layer QST-Kantone Shared-Methoden
    /// </summary>
    public class AMADBLOMandantQST
    {
        /// <summary>
        /// Liste der AMAMOLOMandantQST aus der DB mit dem Context für das XML holen
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <returns>die QST-Kantone im ObservableCollection</returns>
        public static ObservableCollection<AMAMOLOMandantQST> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts empty, so a null context or a missing table gives the caller an empty
            // collection rather than null.
            ObservableCollection<AMAMOLOMandantQST> rListAMAMOLOMandantQST = new ObservableCollection<AMAMOLOMandantQST>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore rMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // When the table does not exist in this mandant database, no query is run and
                    // the empty collection is returned.
                    if (rMandantRepository.TableExist<AMAMOLOMandantQST>())
                    {
                        // Unlike SelectAll, there is no year filter and no canton lookup, so every
                        // year's rows come back exactly as stored, and AsNoTracking leaves them
                        // detached from the context.
                        rListAMAMOLOMandantQST = new ObservableCollection<AMAMOLOMandantQST>(pContextMandantLohn.AMAMOLOMandantQST.AsNoTracking().ToList()); 
                    }
                }        

                return rListAMAMOLOMandantQST;
            }
            catch (Exception e)
            {
                // The error is logged with the text of the innermost exception and then rethrown,
                // so callers still see the failure.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Liste der AMAMOLOMandantQST aus der DB mit dem Context holen
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <param name="pKalenderjahr">Jahr</param>
        /// <returns>die QST-Kantone im ObservableCollection</returns>
        public static ObservableCollection<AMAMOLOMandantQST> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr)
        {
            // Returned unchanged, and therefore empty, when the context is null.
            ObservableCollection<AMAMOLOMandantQST> rListMandantQST = new ObservableCollection<AMAMOLOMandantQST>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore rMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // DB Kanton-Spracheinträge von Server holen
                    using (AOSystemContextCore pContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                    {
                        // Called once on the system context before the loop that looks up every
                        // canton through it.
                        AOSystemContextCore.CheckDbConnectionOpen(pContextSystem);
                        // The year filter runs in the database, while the sort runs in memory
                        // after the first ToList. For example, rows stored as ZH, BE, AG for the
                        // requested year come back ordered AG, BE, ZH.
                        List<AMAMOLOMandantQST> rL = pContextMandantLohn.AMAMOLOMandantQST.AsNoTracking()
                                                                                         .Where(w => w.AMAKJJahr == pKalenderjahr)
                                                                                         .ToList()
                                                                                         .OrderBy(o => o.AMAMQQSTKantonCD)
                                                                                         .ToList();

                        rListMandantQST.Clear(); // erst wenn die Daten von Server verfügbar sind, dann löschen und neu hinzufügen
                        foreach (AMAMOLOMandantQST rMandantQST in rL)
                        {
                            // Each returned row gets a fresh empty tariff list, so callers can add
                            // tariffs without a null check, and nothing loaded earlier for that
                            // property is kept.
                            rMandantQST.AAPMOQuellensteuerTarife = new List<AAPMOQuellensteuerTarife>();
                            if (rMandantQST.AMAMQQSTKantonCD != null)
                            {
                                // The lookup key is only the canton code plus the user's language.
                                // If no canton is found, the row keeps whatever ASYMOQSTKanton the
                                // query gave it.
                                ASYMOKantone rASYMOKanton = ASYDBKantone.SelectOneFromListOrDB(pContextSystem, new ASYMOKantone { ASYKAKantonCode = rMandantQST.AMAMQQSTKantonCD}, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                if (rASYMOKanton != null)
                                {
                                    // Deep-cloned, so each row owns its canton object instead of
                                    // sharing the instance the lookup returned.
                                    rMandantQST.ASYMOQSTKanton = rASYMOKanton.DeepClone<ASYMOKantone>();
                                }
                            }        
                            // Rows with a null canton code are still added, only without canton
                            // details.
                            rListMandantQST.Add(rMandantQST);
                        }
                    }
                }        

                return rListMandantQST;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                throw e;
            }
        }

        /// <summary>
        /// Einen AMAMOLOMandantQST aus der DB mit dem Context holen
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <param name="pMandantQST">AMAMOLOMandantQST</param>
        /// <returns>ein AMAMOLOMandantQST oder null</returns>
        public static AMAMOLOMandantQST SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantQST pMandantQST)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore rMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Matches on the full key of year and canton code, so pMandantQST must be
                    // non-null because its key values are read.
                    IEnumerable<AMAMOLOMandantQST> rL = rMandantRepository.Select<AMAMOLOMandantQST>
                    (
                        one => one.AMAKJJahr == pMandantQST.AMAKJJahr &&
                            one.AMAMQQSTKantonCD == pMandantQST.AMAMQQSTKantonCD
                    ).ToList();
                    using AOSystemContextCore pContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                    // The system context is opened even when no rows matched.
                    AOSystemContextCore.CheckDbConnectionOpen(pContextSystem);
                    // The loop returns on its first iteration, so only the first matching row is
                    // enriched and returned; any further matches are ignored.
                    foreach (AMAMOLOMandantQST rMQQST in rL)
                    {
                        if (rMQQST.AMAMQQSTKantonCD != null)
                        {
                            ASYMOKantone rASYMOKanton = ASYDBKantone.SelectOneFromListOrDB(pContextSystem, new ASYMOKantone { ASYKAKantonCode = rMQQST.AMAMQQSTKantonCD}, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            if (rASYMOKanton != null)
                            {
                                rMQQST.ASYMOQSTKanton = rASYMOKanton.DeepClone<ASYMOKantone>();
                            }
                        }        
                        return rMQQST;
                    }
                    // No row exists for this year and canton code.
                    return null;
                }
                // A null context also yields null, the same as when no row is found.
                return null;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                throw e;
            }
        }

        /// <summary>
        /// Anzahl der AMAMOLOMandantQST aus der DB mit dem Context holen
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <param name="pKalenderjahr">Jahr</param>
        /// <param name="pKantonCD">Kanton</param>
        /// <returns>Anzahl AMAMOLOMandantQST</returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, string pKantonCD)
        {
            // Stays 0 for a null context, an empty canton code or a caught error.
            int rAnzahl = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore pRepoMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                    // An empty or null canton code returns 0 without querying.
                    if (!String.IsNullOrEmpty(pKantonCD))
                    {
                        rAnzahl = pRepoMandantLohn.Count<AMAMOLOMandantQST>(one => one.AMAKJJahr == pKalenderjahr && one.AMAMQQSTKantonCD == pKantonCD);
                    }
                }
            }
            catch (Exception e)
            {
                // Unlike the other methods, the error is not rethrown and only its message is
                // logged, so callers receive 0 and cannot tell a failure from an absence of rows.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.Message, true);
            }
            return rAnzahl;
        }

        /// <summary>
        /// AMAMOLOMandantQST in der DB ändern
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <param name="pMandantQST">AMAMOLOMandantQST</param>
        /// <param name="pAufrufAusMigrationDB">false normal (Standard), true Migration</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantQST pMandantQST, bool pAufrufAusMigrationDB = false)
        {
            // Null arguments are ignored silently; nothing is written and no error is raised.
            if (pContextMandantLohn != null && pMandantQST != null)
            {
                try
                {
                    AOMandantRepositoryCore rMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Rows with a year of 0 or less, or with an empty canton code, are skipped
                    // without any error.
                    if (pMandantQST.AMAKJJahr > 0 && !String.IsNullOrEmpty(pMandantQST.AMAMQQSTKantonCD))
                    {
                        // An object without a creator, such as one built from scratch, would
                        // otherwise overwrite the stored creator fields with empty values. The
                        // stored row is therefore loaded through SelectOne, which also opens the
                        // system context and looks up the canton.
                        if (String.IsNullOrEmpty(pMandantQST.AHIErsteller)) // die historie-Felder überschreiben
                        {
                            AMAMOLOMandantQST rMandantQSTPC = SelectOne(pContextMandantLohn, pMandantQST);
                            if (rMandantQSTPC != null)
                            {
                                pMandantQST.AHIErsteller = rMandantQSTPC.AHIErsteller;
                                pMandantQST.AHIErstellDatum = rMandantQSTPC.AHIErstellDatum;
                                rMandantQSTPC = null;    // Garbage Collector freigeben
                            }
                        }
                        // Migration calls skip the changer stamp and keep whatever AHIAenderer and
                        // AHIAenderungsDatum the object already carries.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie rADBHistorie = ADBHistorie.SetHistorieForUpdate();   // Historie Felder setzen
                            if (rADBHistorie != null)
                            {
                                pMandantQST.AHIAenderer = rADBHistorie.AHIAenderer;
                                pMandantQST.AHIAenderungsDatum = rADBHistorie.AHIAenderungsDatum;
                                rADBHistorie = null;   // Garbage Collector freigeben
                            }
                        }
                        // The whole object is written, so every field the caller left unset is
                        // written as it stands.
                        rMandantRepository.Update<AMAMOLOMandantQST>(pMandantQST);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                    throw e;
                }
            }
        }

        /// <summary>
        /// AMAMOLOMandantQST in die DB speichern
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <param name="pMandantQST">AMAMOLOMandantQST</param>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantQST pMandantQST)
        {
            // As in Update, null arguments and invalid keys below are skipped silently.
            if (pContextMandantLohn != null && pMandantQST != null)
            {
                if (pMandantQST.AMAKJJahr > 0 && !String.IsNullOrEmpty(pMandantQST.AMAMQQSTKantonCD))
                {
                    try
                    {
                        AOMandantRepositoryCore rMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                        // All four history fields come from one ADBHistorie instance, so a new
                        // row's creator and changer values are identical.
                        ADBHistorie rADBHistorie = ADBHistorie.SetHistorieForInsert();
                        pMandantQST.AHIErsteller = rADBHistorie.AHIErsteller;
                        pMandantQST.AHIErstellDatum = rADBHistorie.AHIErstellDatum;
                        pMandantQST.AHIAenderer = rADBHistorie.AHIAenderer;
                        pMandantQST.AHIAenderungsDatum = rADBHistorie.AHIAenderungsDatum;
                        rADBHistorie = null;	 // Garbage Collector freigeben

                        // The caller's object is inserted after its history fields have been set.
                        rMandantRepository.Insert<AMAMOLOMandantQST>(pMandantQST);
                    }
                    catch (Exception e)
                    {
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                        throw e;
                    }      
                }
            }
        }

        /// <summary>
        /// AMAMOLOMandantQST in die DB speichern oder ändern
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <param name="pMandantQST">AMAMOLOMandantQST</param>
        /// <param name="pNeuModus">1 : neu [Insert], 0 : Ändern [Update]</param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantQST pMandantQST, bool pNeuModus)
        {
           // The two conditions are complementary, so exactly one of Insert and Update runs. The
           // null check for pMandantQST is left to those methods.
           if (pContextMandantLohn != null)
           {
               if (pNeuModus) Insert(pContextMandantLohn, pMandantQST);
               if (!pNeuModus) Update(pContextMandantLohn, pMandantQST);
          } 
        }

        /// <summary>
        /// QST-Kantone in die DB als Liste einfügen
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <param name="pListMandantQST">List AMAMOLOMandantQST</param>
        /// <param name="pSetHistorieFelder">true: die Historie-Felder setzen</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMandantQST> pListMandantQST, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null or empty list does nothing.
                if (pContextMandantLohn != null && pListMandantQST != null && (pListMandantQST.Count > 0))
                {
                    if (pSetHistorieFelder)
                    {
                        // One ADBHistorie is created for the whole batch, so every row gets the
                        // same stamps. With pSetHistorieFelder false, the history fields on the
                        // rows are left as passed.
                        ADBHistorie rADBHistorie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOMandantQST rMandanQSTt in pListMandantQST)
                        {
                            rMandanQSTt.AHIErsteller = rADBHistorie.AHIErsteller;
                            rMandanQSTt.AHIErstellDatum = rADBHistorie.AHIErstellDatum;
                            rMandanQSTt.AHIAenderer = rADBHistorie.AHIAenderer;
                            rMandanQSTt.AHIAenderungsDatum = rADBHistorie.AHIAenderungsDatum;
                        }
                        rADBHistorie = null;     // Garbage Collector freigeben
                    }
                    AOMandantRepositoryCore rMandantRepo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // If the table is missing, nothing is inserted and no error is raised,
                    // although the history fields on the caller's objects have already been
                    // changed.
                    if (rMandantRepo.TableExist<AMAMOLOMandantQST>())
                    {
                        rMandantRepo.InsertList<AMAMOLOMandantQST>(pListMandantQST);                    
                    }
                }
            }
            catch (Exception e)
            {
                // Logged and rethrown in the same way as in SelectAllForXML.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// einen QST-Kanton in der DB löschen, wenn dieser in keiner Lohnabrechnung und keiner QST-Korrektur verwendet wird
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <param name="pMandantQST">AMAMOLOMandantQST</param>
        /// <returns>Fehlerhinweis</returns>
        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantQST pMandantQST)
        {
            // An empty string means the row was deleted or the request was skipped; a non-empty
            // value is the resource message that explains why the row was kept.
            string rRC = String.Empty;
            int nAnzahl = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore rMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // pMandantQST is read without a null check, so the caller must pass an object;
                    // rows without a valid year or canton code return an empty string without
                    // deleting anything.
                    if (pMandantQST.AMAKJJahr > 0 && !String.IsNullOrEmpty(pMandantQST.AMAMQQSTKantonCD))
                    {
                        // prüfen ob der Schlüssel in den Lohnabrechnungen existiert
                        nAnzahl = AMADBLOLohndatenMitarbeiter.Count(pContextMandantLohn, pMandantQST.AMAKJJahr, pMandantQST.AMAMQQSTKantonCD);
                        // The payroll check runs first. For example, 3 matching payroll rows set
                        // the payroll message, skip the correction check and prevent the delete.
                        if (nAnzahl > 0) rRC = AOResource.VAL_QSTKanton_InLohnabrechnnung_loeschen;
                        // QST corrections are counted only when no payroll row uses the canton.
                        if (nAnzahl == 0)
                        {
                            // prüfen ob der Schlüssel in den QSTKorrekturen existiert
                            nAnzahl = AMADBLOQSTKorrektur.Count(pContextMandantLohn, pMandantQST.AMAKJJahr, pMandantQST.AMAMQQSTKantonCD);
                            if (nAnzahl > 0) rRC = AOResource.VAL_QSTKanton_InQSTKorrektur_loeschen;
                        }

                        // nAnzahl holds the count that ran last, so it is zero only when both
                        // checks found nothing.
                        if (nAnzahl == 0)
                        {
                            // Löschung ausführen
                            rMandantRepository.Delete<AMAMOLOMandantQST>(pMandantQST);
                        }
                   }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                throw e;
            }
            return rRC;
        }

        /// <summary>
        /// die QST-Kantone eines Jahres in der DB löschen
        /// </summary>
        /// <param name="pContextMandantLohn">DB-Kontext MandantLohn</param>
        /// <param name="pJahr">betroffenes Jahr</param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            // Unlike the single-row overload, this one performs no usage check against payroll
            // data or QST corrections.
            if (pContextMandantLohn != null)
            {
                if (pJahr > 0)
                {
                    try
                    {
                        AOMandantRepositoryCore rMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                        // Removes every canton row of the given year in one call, and a year of 0
                        // or less deletes nothing.
                        rMandantRepository.DeleteWhere<AMAMOLOMandantQST>(one => one.AMAKJJahr == pJahr);
                    }
                    catch (Exception e)
                    {
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                        throw e;
                    }
                }
            }
        }
    }
}
