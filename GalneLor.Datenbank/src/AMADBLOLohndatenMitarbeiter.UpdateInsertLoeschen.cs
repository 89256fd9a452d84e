/*
 * Reads, writes and deletes per-period employee payroll rows of type AMAMOLOLohndatenMitarbeiter,
 * using an AOMandantRepositoryCore built on the caller's context. One query folds a year's rows
 * for an employee and entry/exit record into date ranges of unchanged UVG coverage, taking each
 * period's dates from AMADBLOAbrechnungsPeriode.SelectOne. Update and Insert stamp the history
 * fields from ADBHistorie, then take MitarbeiterQST off the row for the repository call and put it
 * back afterwards. Loeschen allows a delete only for a paused payroll without payouts; it then
 * clears dependent data, saves the context and deletes the row. Methods with a try block log the
 * innermost exception and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;

namespace GalneLor.Datenbank
{
    public partial class AMADBLOLohndatenMitarbeiter
    {
        /// <summary>
        /// Returns an empty list when the context is null, any of the three numbers is not
        /// positive, or no rows match. Each run of consecutive periods with the same UVG coverage
        /// becomes one entry. Example: periods 1 to 3 with coverage A and period 4 with B give two
        /// entries. The first runs from period 1's DatumVon to period 3's DatumBis. The second runs
        /// from the day after that to period 4's DatumBis.
        /// </summary>
        public static List<AALStrukViewgenUVG> SelectAllUVGVersicherungumfang(AOMandantLohnContextCore pContextMandantLohn, int pJahr,
                                                                              int pEinAustrittID, int pMitarbeiterID)
        {
            List<AALStrukViewgenUVG> listUVG = new();


            try
            {
                if (pContextMandantLohn is not null && pJahr > 0 && pMitarbeiterID > 0 && pEinAustrittID > 0)
                {
                    // Rows are loaded first and then sorted by period ID in memory. The merge
                    // below relies on this order, because each row is compared only with the last
                    // range built.
                    List<AMAMOLOLohndatenMitarbeiter>? lstData = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Include(m => m.Mitarbeiter).AsNoTracking()
                                                                                        .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                                      && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                                      && whereClause.AMALMEinAustrittID == pEinAustrittID)
                                                                                        .ToList().OrderBy(orderBy => orderBy.AMAAPPeriodeID).ToList();
                    if (lstData is not null && lstData.Count > 0)
                    {
                        List<AALStrukViewgenUVG> lstTemp = new();
                        // Tracks how many ranges lstTemp holds, so iUVGCounter - 1 always indexes
                        // the most recent range.
                        int iUVGCounter = 0;
                        foreach (AMAMOLOLohndatenMitarbeiter itemLMD in lstData)
                        {
                            // The first range starts at the DatumVon of the period of lstData[0].
                            // If that period lookup returns null, nothing is added and the next
                            // row enters this branch again.
                            if (lstTemp.Count == 0)
                            {
                                AALStrukViewgenUVG itemSUVG = new();
                                AMAMOLOAbrechnungsPeriode? itemAP = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode
                                { AMAKJJahr = pJahr, AMAAPPeriodeID = lstData[0].AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                if (itemAP is not null)
                                {
                                    itemSUVG.EinAustritt.AMAAEDatumEintritt = itemAP.AMAAPDatumVon;
                                    itemSUVG.EinAustritt.AMAAEDatumAustritt = itemAP.AMAAPDatumBis;
                                    itemSUVG.UVGVersicherungsumfang = lstData[0].AMALMUVGVersicherungsumfang;
                                    lstTemp.Add(itemSUVG);
                                    iUVGCounter += 1;
                                }
                            }
                            else
                            {
                                // Same coverage as the current range: the range is extended to end
                                // at this period's DatumBis. A null period lookup leaves the range
                                // unchanged.
                                if (lstTemp[iUVGCounter - 1].UVGVersicherungsumfang == itemLMD.AMALMUVGVersicherungsumfang)
                                {
                                    AMAMOLOAbrechnungsPeriode? itemAP = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode
                                    { AMAKJJahr = pJahr, AMAAPPeriodeID = itemLMD.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    if (itemAP is not null)
                                    {
                                        lstTemp[iUVGCounter - 1].EinAustritt.AMAAEDatumAustritt = itemAP.AMAAPDatumBis;
                                    }
                                }
                                else
                                {
                                    AALStrukViewgenUVG itemSUVG = new();
                                    AMAMOLOAbrechnungsPeriode? itemAP = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode
                                    { AMAKJJahr = pJahr, AMAAPPeriodeID = itemLMD.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                    if (itemAP is not null)
                                    {
                                        // A new range starts one day after the previous range's
                                        // end rather than at the period's DatumVon. This keeps the
                                        // ranges back to back with no gap or overlap.
                                        itemSUVG.EinAustritt.AMAAEDatumEintritt = lstTemp[iUVGCounter - 1].EinAustritt.AMAAEDatumAustritt!.Value.AddDays(1);
                                        itemSUVG.EinAustritt.AMAAEDatumAustritt = itemAP.AMAAPDatumBis;
                                        itemSUVG.UVGVersicherungsumfang = itemLMD.AMALMUVGVersicherungsumfang;
                                        lstTemp.Add(itemSUVG);
                                        iUVGCounter += 1;
                                    }
                                }
                            }
                        }
                        // listUVG is replaced only when rows were found, so the empty list created
                        // above is returned otherwise.
                        listUVG = lstTemp;
                    }
                }
                return listUVG;
            }
            catch (Exception exc)
            {
                // Logs the innermost exception's text, then passes the exception on to the caller.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString());
                throw exc;
            }
        }

        /// <summary>
        /// Does nothing, without an error, when the context or row is null or any of year, period,
        /// run number or employee ID is not positive.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter,
                                  bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn is not null && pLohndatenMitarbeiter is not null)
            {
                try
                {
                    AOMandantRepositoryCore repo = new(pContextMandantLohn);

                    // Prüfung auf der Mindestinhalt
                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0
                        && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // A row arriving without a creator would overwrite the stored one. The
                        // creator and creation date are therefore copied from the stored row,
                        // found by SelectOne with this row's data.
                        if (string.IsNullOrEmpty(pLohndatenMitarbeiter.AHIErsteller))
                        {
                            AMAMOLOLohndatenMitarbeiter? itemLMD = SelectOne(pContextMandantLohn, pLohndatenMitarbeiter);
                            if (itemLMD is not null)
                            {
                                pLohndatenMitarbeiter.AHIErsteller = itemLMD.AHIErsteller;
                                pLohndatenMitarbeiter.AHIErstellDatum = itemLMD.AHIErstellDatum;
                                itemLMD = null;
                            }
                        }

                        // Historiefelder mit Standardwerte setzen
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie? itemHist = ADBHistorie.SetHistorieForUpdate();
                            if (itemHist is not null)
                            {
                                pLohndatenMitarbeiter.AHIAenderer = itemHist.AHIAenderer;
                                pLohndatenMitarbeiter.AHIAenderungsDatum = itemHist.AHIAenderungsDatum;
                                itemHist = null;
                            }
                        }

                        // The repository update receives the row without its MitarbeiterQST
                        // navigation. The clone keeps that value, so the caller's object gets
                        // MitarbeiterQST back from the clone after the update.
                        AMAMOLOLohndatenMitarbeiter itemLMDTemp = pLohndatenMitarbeiter.DeepClone<AMAMOLOLohndatenMitarbeiter>();
                        pLohndatenMitarbeiter.MitarbeiterQST = null;
                        repo.Update(pLohndatenMitarbeiter);
                        pLohndatenMitarbeiter.MitarbeiterQST = itemLMDTemp.MitarbeiterQST;
                    }
                }
                catch (Exception exc)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString());
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Update einer Liste von AMAMOLOLohndatenMitarbeiter.
        /// </summary>
        public static void UpdateList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenMitarbeiter> pListLohndatenMitarbeiter)
        {
            // A null or empty list is ignored. Unlike Update, the rows' key fields are not checked
            // here, and the creator fields are not filled from stored rows.
            if (pContextMandantLohn is not null && pListLohndatenMitarbeiter is not null && pListLohndatenMitarbeiter.Count > 0)
            {
                try
                {
                    // Historiefelder mit Standardwerte setzen
                    foreach (AMAMOLOLohndatenMitarbeiter itemLMD in pListLohndatenMitarbeiter)
                    {
                        // ADBHistorie.SetHistorieForUpdate is called once per row, so each row
                        // gets its own stamp. A null result leaves that row's change fields as
                        // they were.
                        ADBHistorie? itemHist = ADBHistorie.SetHistorieForUpdate();
                        if (itemHist is not null)
                        {
                            itemLMD.AHIAenderer = itemHist.AHIAenderer;
                            itemLMD.AHIAenderungsDatum = itemHist.AHIAenderungsDatum;
                            itemHist = null;
                        }
                    }
                    AOMandantRepositoryCore repo = new(pContextMandantLohn);
                    repo.UpdateList(pListLohndatenMitarbeiter);
                }
                catch (Exception exc)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString(), true);
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Returns null when the guard fails. Otherwise it returns the object given back by
        /// repo.Insert.
        /// </summary>
        public static AMAMOLOLohndatenMitarbeiter? Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            AMAMOLOLohndatenMitarbeiter? itemInsert = null;
            if (pContextMandantLohn is not null && pLohndatenMitarbeiter is not null && pLohndatenMitarbeiter.AMAKJJahr > 0
                && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
            {
                try
                {
                    AOMandantRepositoryCore repo = new(pContextMandantLohn);

                    // A new row gets the same user and timestamp as both creator and last changer.
                    ADBHistorie? itemHist = ADBHistorie.SetHistorieForInsert();
                    pLohndatenMitarbeiter.AHIErsteller = itemHist.AHIErsteller;
                    pLohndatenMitarbeiter.AHIErstellDatum = itemHist.AHIErstellDatum;
                    pLohndatenMitarbeiter.AHIAenderer = itemHist.AHIAenderer;
                    pLohndatenMitarbeiter.AHIAenderungsDatum = itemHist.AHIAenderungsDatum;
                    itemHist = null;

                    // As in Update, MitarbeiterQST is removed before the repository call. It is
                    // restored on the returned item, while pLohndatenMitarbeiter keeps null there
                    // unless the repository returns the same instance.
                    AMAMOLOLohndatenMitarbeiter itemLMDTemp = pLohndatenMitarbeiter.DeepClone<AMAMOLOLohndatenMitarbeiter>();
                    pLohndatenMitarbeiter.MitarbeiterQST = null;
                    itemInsert = repo.Insert(pLohndatenMitarbeiter);
                    itemInsert.MitarbeiterQST = itemLMDTemp.MitarbeiterQST;
                }
                catch (Exception exc)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString());
                    throw exc;
                }
            }
            return itemInsert;
        }

        /// <summary>
        /// When pSetHistorieFelder is false, the rows are inserted with whatever history values
        /// they already carry.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenMitarbeiter> pList,
                                      bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn is not null && pList is not null && pList.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        // A single stamp is fetched and shared by all rows, so the whole batch
                        // gets the same creator and timestamps.
                        ADBHistorie? itemHist = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOLohndatenMitarbeiter itemLM in pList)
                        {
                            itemLM.AHIErsteller = itemHist.AHIErsteller;
                            itemLM.AHIErstellDatum = itemHist.AHIErstellDatum;
                            itemLM.AHIAenderer = itemHist.AHIAenderer;
                            itemLM.AHIAenderungsDatum = itemHist.AHIAenderungsDatum;
                        }
                        itemHist = null;
                    }

                    AOMandantRepositoryCore repo = new(pContextMandantLohn);
                    // If the table does not exist, nothing is inserted and no error is raised.
                    if (repo.TableExist<AMAMOLOLohndatenMitarbeiter>() == true)
                        repo.InsertList(pList);
                }
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString());
                throw exc;
            }
        }

        /// <summary>
        /// Insert's return value is discarded. A null row or failed key check passes through to
        /// Insert or Update, which then do nothing.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, bool pNeuModus)
        {
            // Wenn Neu --> Insert, sonst Update
            if (pContextMandantLohn is not null)
            {
                if (pNeuModus)
                    AMADBLOLohndatenMitarbeiter.Insert(pContextMandantLohn, pLohndatenMitarbeiter);
                else
                    AMADBLOLohndatenMitarbeiter.Update(pContextMandantLohn, pLohndatenMitarbeiter);
            }
        }

        /// <summary>
        /// Flag true with an empty message means nothing blocked the delete. That is also the
        /// result when the context is null or the key fields are not positive, in which case
        /// nothing is deleted.
        /// </summary>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            AALStrukTest itemTest = new()
            {
                Count = null,
                Flag = true,
                Message = string.Empty
            };

            try
            {
                if (pContextMandantLohn is not null)
                {
                    AOMandantRepositoryCore repo = new(pContextMandantLohn);

                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0
                        && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // Only a payroll whose status equals Pausiert may be deleted.
                        if (pLohndatenMitarbeiter.AMALMLohnabrechnungStatus != (int)AALGlobal.AMELOHNSTATUS.Pausiert)
                        {
                            itemTest.Message = AOResource.VAL_Lohnabrechung_loeschen;
                            itemTest.Flag = false;
                        }
                        // The payout count is queried only if the status check passed. Existing
                        // payouts block the delete with the same message.
                        if (itemTest.Flag is true && AMADBLOLohndatenMitarbeiterAuszahlung.Count(pContextMandantLohn, pLohndatenMitarbeiter) > 0)
                        {
                            itemTest.Message = AOResource.VAL_Lohnabrechung_loeschen;
                            itemTest.Flag = false;
                        }

                        if (itemTest.Flag is true)
                        {
                            // The navigation properties are cleared so the following calls and
                            // repo.Delete work on this row alone, without the related entities it
                            // carried.
                            pLohndatenMitarbeiter.LohndatenKopf = null;
                            pLohndatenMitarbeiter.Mitarbeiter = null;
                            pLohndatenMitarbeiter.Gruppe = null;
                            pLohndatenMitarbeiter.Abteilung = null;
                            pLohndatenMitarbeiter.Sprache = null;
                            pLohndatenMitarbeiter.MitarbeiterQST = null;

                            // Dependent payroll data (LAKind, LAVorschuss, LA, insurance and
                            // payout rows) is removed through their own classes before the row
                            // itself is deleted.
                            AMADBLOLohndatenLAKind.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
                            AMADBLOLohndatenLAVorschuss.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
                            AMADBLOLohndatenLA.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
                            AMADBLOLohndatenMitarbeiterVersicherung.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
                            AMADBLOLohndatenMitarbeiterAuszahlung.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);

                            // Advances and QST corrections linked to this payroll are updated
                            // through these helpers. For QST corrections, the link is updated
                            // before they are deleted.
                            AMADBLOMitarbeiterVorschuss.MitarbeiterVorschussUpdateBeziehungUndStatus(pContextMandantLohn, null, pLohndatenMitarbeiter, false);

                            AMADBLOQSTKorrektur.UpdateBeziehungZuLohnabrechnung(pContextMandantLohn, true, pLohndatenMitarbeiter);
                            AMADBLOQSTKorrektur.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);

                            // Saves the changes tracked on the context by the steps above, then
                            // deletes the payroll row itself through the repository.
                            pContextMandantLohn.SaveChanges();
                            repo.Delete(pLohndatenMitarbeiter);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString());
                throw exc;
            }
            // When blocked, Flag is false and Message holds the validation text, and nothing has
            // been deleted.
            return itemTest;
        }
    }
}
