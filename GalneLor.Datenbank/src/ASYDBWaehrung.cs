/*
 * Reads, adds and deletes currency rows (ASYMOWaehrung) through an AOSystemRepositoryCore built on
 * the caller's system context. The lookup by ISO code and the full list sorted by ISO code both
 * fill the shown name ASYWRBezeichnung. They take it from the language column that matches the
 * user culture string, falling back to the German column, and the full list also builds
 * DisplayText. A separate read copies the raw table for XML export, and insert and delete act only
 * on rows with a non-empty ISO code. Exceptions are logged by message and rethrown.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Klasse ASYDBWaehrung
    /// </summary>
    public class ASYDBWaehrung
    {
        /// <summary>
        /// Währung von der Datenbank abholen.
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pWaehrung">ASYMOWaehrung</param>
        /// <param name="pBenutzerSprache"></param>
        /// <returns></returns>
        public static ASYMOWaehrung SelectOne(AOSystemContextCore pContextSystem, ASYMOWaehrung pWaehrung, string pBenutzerSprache)
        {
            try
            {
                // Only ASYWRISOCode of the template is used for matching. A null context or
                // template returns null.
                if (pContextSystem != null && pWaehrung != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // Matches are materialized into a list before the loop. The first one is
                    // returned once its label is set, and null follows when no row has that ISO
                    // code.
                    foreach (ASYMOWaehrung one in repository.Select<ASYMOWaehrung>(one => one.ASYWRISOCode == pWaehrung.ASYWRISOCode).ToList())
                    {
                        // The culture string must match exactly. "fr-CH", "it-CH" and "en-US" pick
                        // their column, while anything else, including null or "de-CH", takes
                        // ASYWRBezeichnungDE.
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                one.ASYWRBezeichnung = one.ASYWRBezeichnungFR;
                                break;
                            case "it-CH":
                                one.ASYWRBezeichnung = one.ASYWRBezeichnungIT;
                                break;
                            case "en-US":
                                one.ASYWRBezeichnung = one.ASYWRBezeichnungEN;
                                break;
                            default:
                                one.ASYWRBezeichnung = one.ASYWRBezeichnungDE;
                                break;
                        }

                        // Example: with "it-CH" and an empty ASYWRBezeichnungIT, the German label
                        // is used. If the German column is empty too, the label stays empty.
                        if (string.IsNullOrEmpty(one.ASYWRBezeichnung)) // Wurde in der jeweilgen Sprache nichts gefunden
                        {
                            one.ASYWRBezeichnung = one.ASYWRBezeichnungDE;
                        }

                        // The returned object carries the overwritten ASYWRBezeichnung, and the
                        // language columns themselves are left as loaded.
                        return one;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Holt alle Währungen von der Datenbank.
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pBenutzerSprache"></param>
        /// <returns></returns>
        public static ObservableCollection<ASYMOWaehrung> SelectAll(AOSystemContextCore pContextSystem, string pBenutzerSprache)
        {
            // Created before the try so that a null context yields an empty collection rather than
            // null.
            ObservableCollection<ASYMOWaehrung> collWaehrung = new ObservableCollection<ASYMOWaehrung>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // Rows are sorted by ASYWRISOCode and fully loaded before any label is
                    // changed. The collection keeps this order.
                    List<ASYMOWaehrung> waehrungenByBenutzerSprache = repository.Select<ASYMOWaehrung>(orderBy => orderBy.ASYWRISOCode).ToList();

                    collWaehrung.Clear();
                    foreach (ASYMOWaehrung one in waehrungenByBenutzerSprache)
                    {
                        // Uses the same culture mapping and German fallback as SelectOne, applied
                        // to every row.
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                one.ASYWRBezeichnung = one.ASYWRBezeichnungFR;
                                break;
                            case "it-CH":
                                one.ASYWRBezeichnung = one.ASYWRBezeichnungIT;
                                break;
                            case "en-US":
                                one.ASYWRBezeichnung = one.ASYWRBezeichnungEN;
                                break;
                            default:
                                one.ASYWRBezeichnung = one.ASYWRBezeichnungDE;
                                break;
                        }

                        if (string.IsNullOrEmpty(one.ASYWRBezeichnung)) // Wurde in der jeweilgen Sprache nichts gefunden
                        {
                            one.ASYWRBezeichnung = one.ASYWRBezeichnungDE;
                        }

                        // Example: ISO code "EUR" with label "Euro" gives "EUR - Euro". An empty
                        // label still leaves the code followed by " - ".
                        one.DisplayText = one.ASYWRISOCode + " - " + one.ASYWRBezeichnung;

                        collWaehrung.Add(one);
                    }
                }

                return collWaehrung;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Holt alle Währungen von der Datenbank.
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <returns></returns>
        public static List<ASYMOWaehrung> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            List<ASYMOWaehrung> Waehrungen = new List<ASYMOWaehrung>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // When TableExist reports false, the list is returned empty without querying.
                    if (repository.TableExist<ASYMOWaehrung>() == true)
                    {
                        // Reads the DbSet on the context directly, untracked and unfiltered, with
                        // the raw language columns and without the label or DisplayText filled in.
                        List<ASYMOWaehrung> queryWR = pContextSystem.ASYMOWaehrung
                                                                                            .AsNoTracking()
                                                                                            .ToList();

                        foreach (ASYMOWaehrung one in queryWR)
                        {
                            Waehrungen.Add(one);
                        }
                    }
                }
                return Waehrungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Währung in die Datenbank einfügen.
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pWaehrung">ASYMOWaehrung</param>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOWaehrung pWaehrung)
        {
            // A null context or currency returns quietly without logging. Only failures inside the
            // branch are logged and rethrown.
            if (pContextSystem != null && pWaehrung != null)
            {
                try
                {
                    // A currency without an ISO code is skipped silently.
                    if (string.IsNullOrEmpty(pWaehrung.ASYWRISOCode) == false)
                    {
                        AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                        repository.Insert(pWaehrung);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Mehrere Währungen in die Tabelle einfügen.
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pListWaehrungen">Liste aller Währungen</param>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOWaehrung> pListWaehrungen)
        {
            try
            {
                // A null or empty list does nothing. Items are passed on without the per-row ISO
                // code check that Insert applies.
                if (pContextSystem != null && pListWaehrungen != null && pListWaehrungen.Count > 0)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    repository.InsertList(pListWaehrungen);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Währung aus der Datenbank löschen.
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pWaehrung">ASYMOWaehrung</param>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOWaehrung pWaehrung)
        {
            AOSystemRepositoryCore repository;

            if (pContextSystem != null && pWaehrung != null)
            {
                try
                {
                    repository = new AOSystemRepositoryCore(pContextSystem);
                    // The repository is built first, but Delete runs only for a currency with a
                    // non-empty ISO code. Otherwise the call has no effect.
                    if (string.IsNullOrEmpty(pWaehrung.ASYWRISOCode) == false)
                    {
                        repository.Delete(pWaehrung);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                    throw ex;
                }
            }
        }
    }
}
