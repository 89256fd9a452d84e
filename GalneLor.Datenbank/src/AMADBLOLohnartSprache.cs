/*
 * Reads, inserts and deletes AMAMOLOLohnartSprache rows, which are keyed by AMAKJJahr,
 * AMALALohnartNr and AMASPCode, through a tenant context of type AOMandantLohnContextCore. Each
 * method builds its own AOMandantRepositoryCore from the passed context and returns null, returns
 * an empty collection or does nothing when that context is null. Reads filter on the key fields.
 * Inserts first copy the four AHI history fields from ADBHistorie.SetHistorieForInsert. Deletes
 * work on one entity, on a collection, or on every row of one AMAKJJahr and AMALALohnartNr. Errors
 * are written to AALGlobalLog and rethrown, except in the collection delete, which only logs them.
 */
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{ 
    /// <summary>
    /// Stateless static helpers; nothing is cached between calls, so every call opens a fresh
    /// repository over the caller's context.
    /// </summary>
    public class AMADBLOLohnartSprache
    {
        /// <summary>
        /// Looks up the row whose AMAKJJahr, AMALALohnartNr and AMASPCode all equal those of
        /// pLohnartSprache; only these three fields of the argument are read. For example, year
        /// 2024, number 100 and code "DE" yields that single row, or null if none exists or the
        /// context is null.
        /// </summary>
        public static AMAMOLOLohnartSprache SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnartSprache pLohnartSprache)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                    IEnumerable<AMAMOLOLohnartSprache> lListLohnartSprache = lREPMandantLohn.Select<AMAMOLOLohnartSprache>(one => one.AMAKJJahr == pLohnartSprache.AMAKJJahr && one.AMALALohnartNr == pLohnartSprache.AMALALohnartNr && one.AMASPCode == pLohnartSprache.AMASPCode);

                    // Returning inside the loop yields the first match and stops enumerating, so
                    // any further rows with the same key are ignored.
                    foreach (var item in lListLohnartSprache)
                    {
                        return item;
                    }
                }
                return null;
            }
            catch (Exception lCodeEx)
            {
                // The base exception text is logged before the original exception is rethrown, so
                // callers still see the failure.
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw lCodeEx;
            }
        }

        /// <summary>
        /// Loads every row of the table, in the order the repository returns them, into a new
        /// ObservableCollection.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnartSprache> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOLohnartSprache>  lListLohnartSprache = new ObservableCollection<AMAMOLOLohnartSprache>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                    // If the table does not exist the query is skipped and the caller gets an
                    // empty collection rather than an error.
                    if (lREPMandantLohn.TableExist<AMAMOLOLohnartSprache>())
                    {
                        List<AMAMOLOLohnartSprache> lListLohnartSprachen = lREPMandantLohn.Select<AMAMOLOLohnartSprache>().ToList();
                        lListLohnartSprache.Clear();
                        foreach (var lLohnartSprache in lListLohnartSprachen)
                        {
                            lListLohnartSprache.Add(lLohnartSprache);
                        }
                    }
                }
                return lListLohnartSprache;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), false, "");
                throw lCodeEx;
            }
        }

        /// <summary>
        /// The year filter uses the global AALGlobal.GLLOKalenderJahr, not pLohnart.AMAKJJahr. Only
        /// AMALALohnartNr is taken from pLohnart, so with a global year of 2024 and number 100
        /// every language row for 2024/100 is returned.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnartSprache> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart)
        {
            ObservableCollection<AMAMOLOLohnartSprache> lListLohnartSprache = new ObservableCollection<AMAMOLOLohnartSprache>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                    IEnumerable<AMAMOLOLohnartSprache> lListLohnartSprachen = lREPMandantLohn.Select<AMAMOLOLohnartSprache>( whereClause => whereClause.AMAKJJahr == AALGlobal.GLLOKalenderJahr  && whereClause.AMALALohnartNr == pLohnart.AMALALohnartNr);
                    lListLohnartSprache.Clear();
                    foreach (var lLohnartSprache in lListLohnartSprachen)
                    {
                        if(lLohnartSprache.Sprache != null)
                        {
                            lLohnartSprache.Sprache = lLohnartSprache.Sprache;
                        }
                        if (lLohnartSprache.Lohnart != null)
                        {
                            lLohnartSprache.Lohnart = lLohnartSprache.Lohnart;
                        }
                        lListLohnartSprache.Add(lLohnartSprache);
                    }
                }
                return lListLohnartSprache;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw lCodeEx;
            }
        }

        /// <summary>
        /// Returns whatever the repository's Insert returns. It returns null without writing or
        /// throwing when the context or entity is null, when AMAKJJahr or AMALALohnartNr is not
        /// above zero, or when AMASPCode is null or empty.
        /// </summary>
        public static AMAMOLOLohnartSprache Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnartSprache pLohnartSprache)
        {
            AMAMOLOLohnartSprache lLohnartSpracheInserted = null;

            if (pContextMandantLohn != null && pLohnartSprache != null)
            {
                if (pLohnartSprache.AMAKJJahr > 0 && pLohnartSprache.AMALALohnartNr > 0 && !String.IsNullOrEmpty(pLohnartSprache.AMASPCode))
                {
                    try
                    {
                        AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                        // One SetHistorieForInsert result supplies all four history fields, so the
                        // creator and modifier values come from the same call; the passed entity
                        // is modified in place.
                        ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();
                        pLohnartSprache.AHIErsteller = lHistorie.AHIErsteller;
                        pLohnartSprache.AHIErstellDatum = lHistorie.AHIErstellDatum;
                        pLohnartSprache.AHIAenderer = lHistorie.AHIAenderer;
                        pLohnartSprache.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
                        lHistorie = null;

                        lLohnartSpracheInserted = lREPMandantLohn.Insert<AMAMOLOLohnartSprache>(pLohnartSprache);

                    }
                    catch (Exception lCodeEx)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                        throw lCodeEx;
                    }
                }
            }
            return lLohnartSpracheInserted;
        }


        /// <summary>
        /// Writes the whole list in one repository InsertList call. When pSetHistorieFelder is
        /// false, the history fields keep whatever the caller set. A null or empty list writes
        /// nothing, and unlike Insert the key fields are not checked here.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohnartSprache> pListLohnartSprache, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pListLohnartSprache != null)
                {
                    if(pListLohnartSprache.Count > 0)
                    {
                        if (pSetHistorieFelder == true)
                        {
                            // A single history value is shared by every item, so all rows in the
                            // batch carry identical creator and date stamps.
                            ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();
                            foreach (AMAMOLOLohnartSprache lItem in pListLohnartSprache)
                            {
                                lItem.AHIErsteller = lHistorie.AHIErsteller;
                                lItem.AHIErstellDatum = lHistorie.AHIErstellDatum;
                                lItem.AHIAenderer = lHistorie.AHIAenderer;
                                lItem.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
                            }
                            lHistorie = null;
                        }


                        AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                        // Stamping happens before this check, so the items are modified even when
                        // the table is missing and nothing is inserted.
                        if (lREPMandantLohn.TableExist<AMAMOLOLohnartSprache>())
                        {
                            lREPMandantLohn.InsertList<AMAMOLOLohnartSprache>(pListLohnartSprache);
                        }
                    }
                }
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), false, "");
                throw lCodeEx;
            }
        }

        /// <summary>
        /// Deletes each item of the collection that has AMALALohnartNr above zero and skips the
        /// rest. Exceptions are only logged, not rethrown, so the caller gets no signal that a
        /// delete failed.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, ObservableCollection<AMAMOLOLohnartSprache> pLohnartSprache)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    foreach (var item in pLohnartSprache)
                    {
                        AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                        if (item.AMALALohnartNr > 0)
                        {
                            lREPMandantLohn.Delete<AMAMOLOLohnartSprache>(item);
                        }
                    }
                }
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true,"");
            }
        }

        /// <summary>
        /// Removes every row for pLohnart's AMAKJJahr and AMALALohnartNr regardless of AMASPCode;
        /// for example, year 2024 and number 100 deletes all language rows of 2024/100. A number of
        /// zero or less deletes nothing.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart)
        {
            if (pContextMandantLohn != null && pLohnart != null)
            {
                try
                {
                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pLohnart.AMALALohnartNr > 0)
                    {
                        lREPMandantLohn.DeleteWhere<AMAMOLOLohnartSprache>(one => one.AMAKJJahr == pLohnart.AMAKJJahr && one.AMALALohnartNr == pLohnart.AMALALohnartNr);
                    }
                }
                catch (Exception lCodeEx)
                {
                    AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                    throw lCodeEx;
                }
            }
        }

        /// <summary>
        /// Deletes one row only when its full key is valid, that is year and number above zero and
        /// a non-empty code; otherwise nothing happens.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnartSprache pLohnartSprache)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pLohnartSprache.AMAKJJahr > 0 && pLohnartSprache.AMALALohnartNr > 0 && !String.IsNullOrEmpty(pLohnartSprache.AMASPCode))
                    {
                        // The Lohnart and Sprache references on the passed object are cleared
                        // before the delete, so they stay null after the call even if the delete
                        // throws.
                        pLohnartSprache.Lohnart = null;
                        pLohnartSprache.Sprache = null;

                        lREPMandantLohn.Delete<AMAMOLOLohnartSprache>(pLohnartSprache);
                    }
                }
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw lCodeEx;
            }
        }

    }
}
