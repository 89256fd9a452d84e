/*
 * Reads, inserts, updates and deletes BVG detail rows for the payroll client context, where each
 * row is identified by year, AMAVEVersicherungID, AMAVEDVersicherungDetailID and
 * AMAVEDVersicherungDetailBVGID. Most methods build an AOMandantRepositoryCore around the passed
 * context; the collection reads and the ID lookup query the context's DbSet directly instead.
 * Insert numbers a new row as the current highest BVG ID within its detail plus one, then stamps
 * the creation and change history fields from ADBHistorie. Update first reloads the stored row
 * through the key-based SelectOne so creator data survives when the incoming object lacks it. Each
 * method with a try block logs the exception through AALGlobalLog and rethrows it.
 */
#region NAMESPACES

using ADBHistorie = GalneLor.Datenbank.ADBHistorie;
using GalneLor.Global;
using AMAMOLOVersicherungDetail = GalneLor.Model.AMAMOLOVersicherungDetail;
using AMAMOLOVersicherungDetailBVG = GalneLor.Model.AMAMOLOVersicherungDetailBVG;
using AOMandantRepositoryCore = GalneLor.Datenbank.AOMandantRepositoryCore;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
#endregion

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Holds no fields; every member is static and receives the context on each call, so one
    /// context can be used for a sequence of calls.
    /// </summary>
    public class AMADBLOVersicherungDetailBVG
    {
        #region SELECT

        /// <summary>
        /// Matches on all four key parts, so at most the stored row with that exact key is
        /// expected. The loop returns on its first element. The result is null when the context or
        /// parameter is null or nothing matches.
        /// </summary>
        public static AMAMOLOVersicherungDetailBVG SelectOne (AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetailBVG pVersicherungDetailBVG)
        {
            try
            {
                // Either argument being null yields null instead of an exception.
                if (pContextMandantLohn != null && pVersicherungDetailBVG != null)
                {
                    AOMandantRepositoryCore manAndRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (AMAMOLOVersicherungDetailBVG eins in manAndRepoCore.Select<AMAMOLOVersicherungDetailBVG>(one => one.AMAKJJahr == pVersicherungDetailBVG.AMAKJJahr && one.AMAVEVersicherungID == pVersicherungDetailBVG.AMAVEVersicherungID && one.AMAVEDVersicherungDetailID == pVersicherungDetailBVG.AMAVEDVersicherungDetailID && one.AMAVEDVersicherungDetailBVGID == pVersicherungDetailBVG.AMAVEDVersicherungDetailBVGID))
                    {
                        return eins;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception's text. The exception is then
                // rethrown, so callers still see the failure after it has been logged.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Finds the BVG row of the given detail whose sex code equals pGeschlecht and whose age
        /// range contains pAlter, with both bounds inclusive. Example: a row with AMAVDBVGAlterVon
        /// 25 and AMAVDBVGAlterBis 34 matches pAlter 25 and 34, but not 35. If ranges overlap, the
        /// first row the repository yields is returned. The parameter named pVersicherungDetailBVG
        /// is the parent detail type, not a BVG row.
        /// </summary>
        public static AMAMOLOVersicherungDetailBVG SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetail pVersicherungDetailBVG, AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau pGeschlecht, int pAlter)
        {
            try
            {
                if (pContextMandantLohn != null && pVersicherungDetailBVG != null)
                {
                    AOMandantRepositoryCore manAndRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The enum is cast to int because AMAVDBVGMannFrau is compared as an int code
                    // in the predicate.
                    foreach (AMAMOLOVersicherungDetailBVG eins in manAndRepoCore.Select<AMAMOLOVersicherungDetailBVG>(one => one.AMAKJJahr == pVersicherungDetailBVG.AMAKJJahr && one.AMAVEVersicherungID == pVersicherungDetailBVG.AMAVEVersicherungID && one.AMAVEDVersicherungDetailID == pVersicherungDetailBVG.AMAVEDVersicherungDetailID && one.AMAVDBVGMannFrau == (int)pGeschlecht && (one.AMAVDBVGAlterVon <= pAlter && one.AMAVDBVGAlterBis >= pAlter)))
                    {
                        return eins;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns every row of the table regardless of year or detail. The collection is empty
        /// when the context is null or TableExist reports the table as absent. In that case no
        /// query is issued.
        /// </summary>
        public static ObservableCollection<AMAMOLOVersicherungDetailBVG> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOVersicherungDetailBVG> error = new ObservableCollection<AMAMOLOVersicherungDetailBVG>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore manAndRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (manAndRepoCore.TableExist<AMAMOLOVersicherungDetailBVG>())
                    {
                        // AsNoTracking means the loaded rows are not tracked by this context.
                        // Changes made to them must be persisted explicitly, for example through
                        // Update.
                        List<AMAMOLOVersicherungDetailBVG> erg = pContextMandantLohn.AMAMOLOVersicherungDetailBVG.AsNoTracking().ToList();

                        // The collection is newly created and still empty here, so Clear has no
                        // effect on the result.
                        error.Clear();
                        foreach (AMAMOLOVersicherungDetailBVG eins in erg)
                        {
                            error.Add(eins);
                        }
                    }
                }
                return error;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the rows of one detail, identified by year, Versicherung ID and detail ID. With
        /// NichtDefiniert, rows of every sex code are returned, ordered by code and then by lower
        /// age bound. Any other value keeps only rows with that code, ordered by lower age bound.
        /// The result is empty when the context or detail is null or the table is absent.
        /// </summary>
        public static ObservableCollection<AMAMOLOVersicherungDetailBVG> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetail pVersicherungsDetail, AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau pMannOderFrau = 0)
        {
            ObservableCollection<AMAMOLOVersicherungDetailBVG> error = new ObservableCollection<AMAMOLOVersicherungDetailBVG>();
            try
            {
                if (pContextMandantLohn != null && pVersicherungsDetail != null)
                {
                    IEnumerable<AMAMOLOVersicherungDetailBVG> listVersicherungDetailBVG = null;

                    AOMandantRepositoryCore manAndRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (manAndRepoCore.TableExist<AMAMOLOVersicherungDetailBVG>())
                    {
                        if (pMannOderFrau == AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.NichtDefiniert)
                        {
                            // ToList runs the query before OrderBy, so the sort is done in memory
                            // on the loaded rows, not by the database.
                            listVersicherungDetailBVG = pContextMandantLohn.AMAMOLOVersicherungDetailBVG.AsNoTracking().Where(w => w.AMAKJJahr == pVersicherungsDetail.AMAKJJahr && w.AMAVEVersicherungID == pVersicherungsDetail.AMAVEVersicherungID && w.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID).ToList().OrderBy(o=>o.AMAVDBVGMannFrau).ThenBy(o=>o.AMAVDBVGAlterVon);
                        }
                        else
                        {
                            // This branch filters on the cast sex code, so each returned row
                            // shares one AMAVDBVGMannFrau value.
                            listVersicherungDetailBVG = pContextMandantLohn.AMAMOLOVersicherungDetailBVG.AsNoTracking().Where(w => w.AMAKJJahr == pVersicherungsDetail.AMAKJJahr && w.AMAVEVersicherungID == pVersicherungsDetail.AMAVEVersicherungID && w.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID && w.AMAVDBVGMannFrau == (int)pMannOderFrau).ToList().OrderBy(o => o.AMAVDBVGAlterVon);
                        }

                        error.Clear();
                        // The sorted sequence is copied in order, so the ObservableCollection
                        // keeps the ordering chosen above.
                        foreach (AMAMOLOVersicherungDetailBVG eins in listVersicherungDetailBVG)
                        {
                            error.Add(eins);
                        }
                    }
                }
                return error;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the largest AMAVEDVersicherungDetailBVGID among rows with the same year,
        /// Versicherung ID and detail ID as the argument, or 0 if there are none or the context is
        /// null. Only the context is checked for null, so callers pass a non-null row, as Insert
        /// does after its own check.
        /// </summary>
        public static int SelectHoechsteVersicherungDetailID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetailBVG pVersicherungDetailBVG)
        {
            int error = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The Count check runs first because Max over an empty sequence of
                    // non-nullable int throws InvalidOperationException. The separate branch keeps
                    // an empty detail at the default 0.
                    if (pContextMandantLohn.AMAMOLOVersicherungDetailBVG.Where(_versicherungDetailBVG => _versicherungDetailBVG.AMAKJJahr == pVersicherungDetailBVG.AMAKJJahr &&
                                                                         _versicherungDetailBVG.AMAVEVersicherungID == pVersicherungDetailBVG.AMAVEVersicherungID &&
                                                                         _versicherungDetailBVG.AMAVEDVersicherungDetailID == pVersicherungDetailBVG.AMAVEDVersicherungDetailID)
                                                              .Select(_versicherungDetailBVG => _versicherungDetailBVG.AMAVEDVersicherungDetailBVGID)
                                                              .Count() > 0)
                    {
                        // Example: existing BVG IDs 1, 2 and 5 for this detail give 5 here; Insert
                        // then assigns 6. Gaps left by deletions are not reused.
                        error = pContextMandantLohn.AMAMOLOVersicherungDetailBVG.Where(_versicherungDetailBVG => _versicherungDetailBVG.AMAKJJahr == pVersicherungDetailBVG.AMAKJJahr &&
                                                                                                           _versicherungDetailBVG.AMAVEVersicherungID == pVersicherungDetailBVG.AMAVEVersicherungID &&
                                                                                                           _versicherungDetailBVG.AMAVEDVersicherungDetailID == pVersicherungDetailBVG.AMAVEDVersicherungDetailID)
                                                                                                .Select(_versicherungDetailBVG => _versicherungDetailBVG.AMAVEDVersicherungDetailBVGID)
                                                                                                .Max();
                    }
                }
                return error;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
        #endregion

        #region INSERT

        /// <summary>
        /// Dispatches on pNeuModus. True calls Insert, which assigns a new BVG ID onto the passed
        /// object. False calls Update, which expects the object's full key to be set already.
        /// Insert's return value is dropped, so callers read the assigned ID from the object they
        /// passed. A null context does nothing.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetailBVG pVersicherungDetailBVG, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pVersicherungDetailBVG);
                }
                else
                {
                    Update(pContextMandantLohn, pVersicherungDetailBVG);
                }
            }
        }
        #endregion
        #region UPDATE

        /// <summary>
        /// Writes the row only when the context and row are non-null and all four key parts are
        /// greater than zero. Otherwise it returns without writing and without an exception.
        /// pAufrufAusMigrationDB controls whether the change-history fields are stamped.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetailBVG pVersicherungDetailBVG, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pVersicherungDetailBVG != null)
            {
                try
                {
                    AOMandantRepositoryCore manAndRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pVersicherungDetailBVG.AMAKJJahr > 0 && pVersicherungDetailBVG.AMAVEVersicherungID > 0 && pVersicherungDetailBVG.AMAVEDVersicherungDetailID > 0 && pVersicherungDetailBVG.AMAVEDVersicherungDetailBVGID > 0)
                    {
                        // An empty creator means the incoming object does not carry the stored
                        // creation data. The stored values are copied in so the update does not
                        // overwrite them with blanks. If no stored row exists, the creator fields
                        // stay as passed.
                        if (String.IsNullOrEmpty(pVersicherungDetailBVG.AHIErsteller))
                        {
                            AMAMOLOVersicherungDetailBVG erg = SelectOne(pContextMandantLohn, pVersicherungDetailBVG);
                            if (erg != null)
                            {
                                pVersicherungDetailBVG.AHIErsteller = erg.AHIErsteller;
                                pVersicherungDetailBVG.AHIErstellDatum = erg.AHIErstellDatum;
                            }
                        }

                        // When called from migration, the change user and date stay as provided
                        // instead of being replaced by the current history values.
                        if (!pAufrufAusMigrationDB)
                        {
                            //Historierung
                            ADBHistorie hist;
                            hist = ADBHistorie.SetHistorieForUpdate();
                            // If SetHistorieForUpdate yields null, the change fields keep whatever
                            // values the object already had.
                            if (hist != null)
                            {
                                pVersicherungDetailBVG.AHIAenderer = hist.AHIAenderer;
                                pVersicherungDetailBVG.AHIAenderungsDatum = hist.AHIAenderungsDatum;
                            }
                        }
                        // Persists the prepared object through the repository, after both history
                        // adjustments have been applied.
                        manAndRepoCore.Update(pVersicherungDetailBVG);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }   
        }
        #endregion

        #region INSERT
        /// <summary>
        /// Requires a non-null context and row plus a year, Versicherung ID and detail ID greater
        /// than zero. Any incoming AMAVEDVersicherungDetailBVGID is ignored and replaced. Returns
        /// the repository's Insert result, or null when the preconditions fail.
        /// </summary>
        public static AMAMOLOVersicherungDetailBVG Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetailBVG pVersicherungDetailBVG)
        {
            AMAMOLOVersicherungDetailBVG error = null;
            if (pContextMandantLohn != null && pVersicherungDetailBVG != null && pVersicherungDetailBVG.AMAKJJahr > 0 && pVersicherungDetailBVG.AMAVEVersicherungID > 0 && pVersicherungDetailBVG.AMAVEDVersicherungDetailID > 0)
            {
                try
                {
                    AOMandantRepositoryCore manAndRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The new ID is one above the current highest ID within the same detail, so
                    // numbering restarts at 1 for each detail. Example: a detail without rows gets
                    // 0 + 1 = 1.
                    pVersicherungDetailBVG.AMAVEDVersicherungDetailBVGID = SelectHoechsteVersicherungDetailID(pContextMandantLohn, pVersicherungDetailBVG) + 1;
                    //Historierung
                    ADBHistorie hist = ADBHistorie.SetHistorieForInsert();
                    // All four history fields come from a single ADBHistorie instance. A new row
                    // therefore starts with the same values for creator and last changer.
                    pVersicherungDetailBVG.AHIErsteller = hist.AHIErsteller;
                    pVersicherungDetailBVG.AHIErstellDatum = hist.AHIErstellDatum;
                    pVersicherungDetailBVG.AHIAenderer = hist.AHIAenderer;
                    pVersicherungDetailBVG.AHIAenderungsDatum = hist.AHIAenderungsDatum;
                    
                    error = manAndRepoCore.Insert(pVersicherungDetailBVG);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
            return error;
        }

        /// <summary>
        /// Fügt alle VersicherungenDetailBVG in einem Rutsch hinzu
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOVersicherungDetailBVG> pListVersicherungDetailBVG, bool pSetHistorieFelder=true)
        {
            try
            {
                // An empty list does nothing. Entries are inserted with the BVG IDs they already
                // carry, because no ID numbering happens here, unlike in Insert.
                if (pContextMandantLohn != null && pListVersicherungDetailBVG.Count>0)
                {
                    // With pSetHistorieFelder false, the history fields of each entry are left
                    // exactly as passed.
                    if (pSetHistorieFelder)
                    {
                        //Historierung
                        ADBHistorie hist = ADBHistorie.SetHistorieForInsert();
                        // One ADBHistorie instance is shared across the loop, so every entry in
                        // the batch gets identical creator and change values.
                        foreach (AMAMOLOVersicherungDetailBVG versDetail in pListVersicherungDetailBVG)
                        {
                            versDetail.AHIErsteller = hist.AHIErsteller;
                            versDetail.AHIErstellDatum = hist.AHIErstellDatum;
                            versDetail.AHIAenderer = hist.AHIAenderer;
                            versDetail.AHIAenderungsDatum = hist.AHIAenderungsDatum;
                        }
                    }
                    AOMandantRepositoryCore oMandantRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The history fields are assigned before this check. If the table is absent,
                    // the passed objects are still modified, but nothing is inserted.
                    if(oMandantRepoCore.TableExist<AMAMOLOVersicherungDetailBVG>())
                    {
                        oMandantRepoCore.InsertList<AMAMOLOVersicherungDetailBVG>(pListVersicherungDetailBVG);
                    }  
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        #endregion

        #region LOESCHEN

        /// <summary>
        /// Deletes every BVG row of the given detail, across all sex codes and age ranges, through
        /// a single DeleteWhere. Nothing is deleted unless year, Versicherung ID and detail ID are
        /// all greater than zero.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            try
            {
                if (pContextMandantLohn != null && pVersicherungDetail != null)
                {
                    AOMandantRepositoryCore manAndRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pVersicherungDetail.AMAKJJahr > 0 && pVersicherungDetail.AMAVEVersicherungID > 0 && pVersicherungDetail.AMAVEDVersicherungDetailID > 0)
                    {
                        manAndRepoCore.DeleteWhere<AMAMOLOVersicherungDetailBVG>(w => w.AMAKJJahr == pVersicherungDetail.AMAKJJahr && w.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID && w.AMAVEDVersicherungDetailID == pVersicherungDetail.AMAVEDVersicherungDetailID);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Like the detail-wide overload, but only rows whose AMAVDBVGMannFrau equals the cast
        /// pMannOderFrau are deleted. Rows of the other sex codes for the same detail remain.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetail pVersicherungDetail, AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau pMannOderFrau)
        {
            try
            {
                if (pContextMandantLohn != null && pVersicherungDetail != null)
                {
                    AOMandantRepositoryCore manAndRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pVersicherungDetail.AMAKJJahr > 0 && pVersicherungDetail.AMAVEVersicherungID > 0 && pVersicherungDetail.AMAVEDVersicherungDetailID > 0)
                    {
                        manAndRepoCore.DeleteWhere<AMAMOLOVersicherungDetailBVG>(w => w.AMAKJJahr == pVersicherungDetail.AMAKJJahr && w.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID && w.AMAVEDVersicherungDetailID == pVersicherungDetail.AMAVEDVersicherungDetailID && w.AMAVDBVGMannFrau == (int)pMannOderFrau);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the single row passed in. Only AMAVEDVersicherungDetailBVGID is checked here,
        /// and it must be greater than zero; the other key parts are not checked before the
        /// repository's Delete is called.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetailBVG pVersicherungDetailBVG)
        {
            try
            {
                if (pContextMandantLohn != null && pVersicherungDetailBVG != null)
                {
                    AOMandantRepositoryCore manAndRepoCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pVersicherungDetailBVG.AMAVEDVersicherungDetailBVGID > 0)
                    {
                        manAndRepoCore.Delete(pVersicherungDetailBVG);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion
    }
}
