/*
 * Reads and writes rows of the AMAMOLOTransmitterJobDetail table in a client payroll database.
 * Each row is keyed by calendar year, job ID and a detail ID. Every method receives the EF Core
 * context and either wraps it in an AOMandantRepositoryCore or queries its DbSet directly. A null
 * context makes reads return null, an empty collection or 0, and makes writes do nothing. Insert
 * asks SelectHoechsteMID for the highest detail ID of the same year and job and stores the next
 * number, while Update calls SelectOne to restore the creator fields. Errors are logged with their
 * innermost exception and then rethrown.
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
    /// Mandantenbezogene Datenbankmethoden (Table AMAMOLOTransmitterJobDetail)
    /// </summary>
    public class AMADBLOTransmitterJobDetail
    {
        //  -----------------------------------------------------   S E L E C T
        //  -------------------------------------------------------------------
        /// <summary>
        /// Holt einen einzelnen AMAMOLOTransmitterJobDetail.
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <param name="pTransmitterJobDetail">AMAMOLOTransmitterJobDetail</param>
        /// <returns>AMAMOLOTransmitterJobDetail</returns>
        public static AMAMOLOTransmitterJobDetail SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobDetail pTransmitterJobDetail)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore xMandantContext = new(pContextMandantLohn);

                    // Matches on the full key of year, job ID and detail ID, so at most one row is
                    // expected. The loop returns the first element of the materialized list, and
                    // an empty result falls through to null.
                    foreach (AMAMOLOTransmitterJobDetail one in xMandantContext.Select<AMAMOLOTransmitterJobDetail>(one => one.AMAKJJahr == pTransmitterJobDetail.AMAKJJahr && one.AMATKJobID == pTransmitterJobDetail.AMATKJobID && one.AMATDJobDetailID == pTransmitterJobDetail.AMATDJobDetailID).ToList())
                    {
                        return one;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // Logs the innermost exception's text, then rethrows so callers still receive the
                // failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        //  -------------------------------------------------------------------
        /// <summary>
        /// holt einen Jahreslohn
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <param name="pKalenderjahr">Kalenderjahr</param>
        /// <param name="pJobID">JobID</param>
        /// <returns>AMAMOLOTransmitterJobDetail</returns>
        public static AMAMOLOTransmitterJobDetail SelectJahreslohnmeldung(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, int pJobID)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore xMandantContext = new(pContextMandantLohn);

                    // Rows are selected by year, job and AMATDBrirelioFunktion equal to 3. When
                    // several match, the first one the query returns wins, because no order is
                    // applied.
                    foreach (AMAMOLOTransmitterJobDetail one in xMandantContext.Select<AMAMOLOTransmitterJobDetail>(one => one.AMAKJJahr == pKalenderjahr && one.AMATKJobID == pJobID && one.AMATDBrirelioFunktion == 3).ToList())
                    {
                        return one;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        //  -------------------------------------------------------------------
        /// <summary>
        /// holt einen Lohnmeldungsstatus
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <param name="pKalenderjahr">Kalenderjahr</param>
        /// <param name="pJobID">JobID</param>
        /// <returns>AMAMOLOTransmitterJobDetail</returns>
        public static AMAMOLOTransmitterJobDetail SelectLohnmeldungStatus(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, int pJobID)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore xMandantContext = new(pContextMandantLohn);

                    // The descending sort on AMATDJobDetailID runs in memory after ToList, so the
                    // row with the highest detail ID is returned. For matching IDs 2, 5 and 7 the
                    // result is 7. Because Insert numbers details upward, this is the most
                    // recently inserted matching row.
                    foreach (AMAMOLOTransmitterJobDetail one in xMandantContext.Select<AMAMOLOTransmitterJobDetail>(one => one.AMAKJJahr == pKalenderjahr && one.AMATKJobID == pJobID && one.AMATDBrirelioFunktion == 4).ToList().OrderByDescending(o => o.AMATDJobDetailID))
                    {
                        return one;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        //  -------------------------------------------------------------------
        /// <summary>
        /// holt ein Lohnmeldungsergebnis
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <param name="pKalenderjahr">Kalenderjahr</param>
        /// <param name="pJobID">JobID</param>
        /// <param name="pJobInstitutionID">JobInstitutionID</param>
        /// <returns>AMAMOLOTransmitterJobDetail</returns>
        public static AMAMOLOTransmitterJobDetail SelectLohnmeldungResult(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, int pJobID, int pJobInstitutionID)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore xMandantContext = new(pContextMandantLohn);

                    // Follows the same pattern as SelectLohnmeldungStatus, additionally restricted
                    // to one job institution and to function value 5. The highest detail ID wins.
                    foreach (AMAMOLOTransmitterJobDetail one in xMandantContext.Select<AMAMOLOTransmitterJobDetail>(one => one.AMAKJJahr == pKalenderjahr && one.AMATKJobID == pJobID && one.AMATIJobInstitutionID == pJobInstitutionID && one.AMATDBrirelioFunktion == 5).ToList().OrderByDescending(o => o.AMATDJobDetailID))
                    {
                        return one;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        //  ------------------------------------------------------------------
        /// <summary>
        /// Holt alle AMAMOLOTransmitterJobDetail.
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <returns>AMAMOLOTransmitterJobDetails</returns>
        public static ObservableCollection<AMAMOLOTransmitterJobDetail> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts empty, so a null context or a missing table yields an empty collection rather
            // than null.
            ObservableCollection<AMAMOLOTransmitterJobDetail> xList = new();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore xMandantContext = new(pContextMandantLohn);

                    // TableExist guards against databases where the table has not been created;
                    // the query is skipped in that case.
                    if (xMandantContext.TableExist<AMAMOLOTransmitterJobDetail>())
                    {
                        // AsNoTracking returns entities the context does not track, so the
                        // context's change tracker does not see later edits to them.
                        xList = new ObservableCollection<AMAMOLOTransmitterJobDetail>(pContextMandantLohn.AMAMOLOTransmitterJobDetail.AsNoTracking().ToList());
                    }
                }

                return xList;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        //  ------------------------------------------------------------------
        /// <summary>
        /// holt alle AMAMOLOTransmitterJobDetail eines Job-Kopfs
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <param name="pTransmitterJobKopf">AMAMOLOTransmitterJobKopf</param>
        /// <returns>AMAMOLOTransmitterJobDetails</returns>
        public static ObservableCollection<AMAMOLOTransmitterJobDetail> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf)
        {
            // Stays empty when the context or the job header is null.
            ObservableCollection<AMAMOLOTransmitterJobDetail> xList = new();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore xMandantContext = new(pContextMandantLohn);

                    if (pTransmitterJobKopf != null)
                    {
                        // The unfiltered Select is materialized with ToList before Where runs.
                        // Every row of the table is therefore loaded and then filtered in memory
                        // by the header's year and job ID. Results come with the newest
                        // AMATDJobStart first.
                        IEnumerable<AMAMOLOTransmitterJobDetail> xDetails = xMandantContext.Select<AMAMOLOTransmitterJobDetail>().ToList().Where(w => w.AMAKJJahr == pTransmitterJobKopf.AMAKJJahr && w.AMATKJobID == pTransmitterJobKopf.AMATKJobID).OrderByDescending(o => o.AMATDJobStart);
                        xList.Clear();
                        foreach(AMAMOLOTransmitterJobDetail detail in xDetails)
                        {
                            xList.Add(detail);
                        }
                    }
                }

                return xList;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        //  ------------------------------------------------------------------
        /// <summary>
        /// Höchste AMATDJobDetailID in Table AMAMOLOTransmitterJobDetails finden.
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <param name="pTransmitterJobDetail">AMAMOLOTransmitterJobDetail</param>
        /// <returns>0 / Max. AMATDJobDetailID</returns>
        public static int SelectHoechsteMID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobDetail pTransmitterJobDetail)
        {
            // Remains 0 when the context is null or the year and job have no details yet, which
            // makes Insert start numbering at 1.
            int xMax = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The count check comes first because Max over an empty integer sequence
                    // throws instead of returning 0.
                    if (pContextMandantLohn.AMAMOLOTransmitterJobDetail.Where(_transmitterJobDetail => _transmitterJobDetail.AMAKJJahr == pTransmitterJobDetail.AMAKJJahr && _transmitterJobDetail.AMATKJobID == pTransmitterJobDetail.AMATKJobID).Select(_transmitterJobDetail => _transmitterJobDetail.AMATDJobDetailID).Count() > 0)
                    {
                        // Detail IDs are numbered per year and job, so the maximum is taken only
                        // within that pair. For existing IDs 1, 2 and 4 this yields 4.
                        xMax = pContextMandantLohn.AMAMOLOTransmitterJobDetail.Where(_transmitterJobDetail => _transmitterJobDetail.AMAKJJahr == pTransmitterJobDetail.AMAKJJahr && _transmitterJobDetail.AMATKJobID == pTransmitterJobDetail.AMATKJobID).Select(_transmitterJobDetail => _transmitterJobDetail.AMATDJobDetailID).Max();
                    }
                }

                return xMax;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
        //  -----------------------------------------------------   I N S E R T
        //  -------------------------------------------------------------------
        /// <summary>
        /// fügt AMAMOLOTransmitterJobDetail in die Table AMAMOLOTransmitterJobDetails ein.
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <param name="pTransmitterJobDetail">AMAMOLOTransmitterJobDetail</param>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobDetail pTransmitterJobDetail)
        {
            // A null context or detail makes the call a silent no-op. These checks sit outside the
            // try, so nothing is logged for them.
            if (pContextMandantLohn != null && pTransmitterJobDetail != null)
            {
                try
                {
                    AOMandantRepositoryCore xMandantContext = new(pContextMandantLohn);

                    // Any detail ID the caller set is overwritten with the next number for the
                    // same year and job. For an existing maximum of 4, the new row gets 5.
                    int xMax = SelectHoechsteMID(pContextMandantLohn, pTransmitterJobDetail);
                    ++xMax;
                    pTransmitterJobDetail.AMATDJobDetailID = xMax;

                    // All four history fields, creator and modifier alike, come from one insert
                    // snapshot.
                    ADBHistorie slHisto = ADBHistorie.SetHistorieForInsert();
                    pTransmitterJobDetail.AHIErsteller = slHisto.AHIErsteller;
                    pTransmitterJobDetail.AHIErstellDatum = slHisto.AHIErstellDatum;
                    pTransmitterJobDetail.AHIAenderer = slHisto.AHIAenderer;
                    pTransmitterJobDetail.AHIAenderungsDatum = slHisto.AHIAenderungsDatum;
                    slHisto = null;

                    xMandantContext.Insert(pTransmitterJobDetail);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }
        //  ------------------------------------------------------------------
        /// <summary>
        /// fügt eine Liste in die Table AMAMOLOTransmitterJobDetails ein.
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <param name="pList">Liste</param>
        /// <param name="pSetHistorieFelder">soll Historie gefüllt werden?</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOTransmitterJobDetail> pList, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // A null or empty list does nothing.
                    if (pList != null && pList.Count > 0)
                    {
                        if (pSetHistorieFelder == true)
                        {
                            // One snapshot is shared by every item, so all rows of the batch carry
                            // identical creator and change values. With pSetHistorieFelder false,
                            // the caller's values are kept unchanged.
                            ADBHistorie slHisto = ADBHistorie.SetHistorieForInsert();
                            foreach (AMAMOLOTransmitterJobDetail ld in pList)
                            {
                                ld.AHIErsteller = slHisto.AHIErsteller;
                                ld.AHIErstellDatum = slHisto.AHIErstellDatum;
                                ld.AHIAenderer = slHisto.AHIAenderer;
                                ld.AHIAenderungsDatum = slHisto.AHIAenderungsDatum;
                            }
                            slHisto = null;
                        }

                        // Unlike Insert, no detail IDs are assigned here, so each item must
                        // already carry its full key.
                        AOMandantRepositoryCore xMandantContext = new(pContextMandantLohn);

                        // The history fields have already been written onto the caller's objects,
                        // even if the table is missing and nothing is inserted.
                        if (xMandantContext.TableExist<AMAMOLOTransmitterJobDetail>())
                        {
                            xMandantContext.InsertList(pList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
        //  -----------------------------------------------------   U P D A T E
        /// <summary>
        ///  aktualisiert AMAMOLOTransmitterJobDetail
        /// !! hier wird nicht protokolliert oder migriert !!
        /// </summary>
        /// <param name="pContextMandantLohn">Mandantendatenbank-Kontext Lohn</param>
        /// <param name="pTransmitterJobDetail">AMAMOLOTransmitterJobDetail</param>
        /// <param name="pAufrufAusMigrationDB">Historie wird nicht gefüllt (Einstellungen) - default = false</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobDetail pTransmitterJobDetail, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pTransmitterJobDetail != null)
            {
                try
                {
                    AOMandantRepositoryCore xMandantContext = new(pContextMandantLohn);

                    // Each part of the key must be positive; otherwise the update is skipped
                    // without any error.
                    if (pTransmitterJobDetail.AMAKJJahr > 0 && pTransmitterJobDetail.AMATKJobID > 0 && pTransmitterJobDetail.AMATDJobDetailID > 0)
                    {
                        if (string.IsNullOrEmpty(pTransmitterJobDetail.AHIErsteller))
                        {
                            // Code wird nur in der Testinstallation gebraucht
                            AMAMOLOTransmitterJobDetail xDetail = SelectOne(pContextMandantLohn, pTransmitterJobDetail);

                            // Reloading the stored row by the same key keeps the original creator
                            // and creation date, which would otherwise be written back empty.
                            if (xDetail != null)
                            {
                                pTransmitterJobDetail.AHIErsteller = xDetail.AHIErsteller;
                                pTransmitterJobDetail.AHIErstellDatum = xDetail.AHIErstellDatum;
                                xDetail = null;
                            }
                        }

                        // Migration calls leave the modifier fields as they arrive; all other
                        // calls stamp them from an update snapshot.
                        if (pAufrufAusMigrationDB == false)
                        {
                            ADBHistorie slHisto = ADBHistorie.SetHistorieForUpdate();
                            // If no snapshot is returned, the modifier fields keep the values they
                            // arrived with.
                            if (slHisto != null)
                            {
                                pTransmitterJobDetail.AHIAenderer = slHisto.AHIAenderer;
                                pTransmitterJobDetail.AHIAenderungsDatum = slHisto.AHIAenderungsDatum;
                                slHisto = null;
                            }
                        }

                        // sonst kriegt man Zuweisungsfehler
                        pTransmitterJobDetail.TransmitterJobInstitution = null;
                        // Both navigation properties remain null on the caller's object after
                        // Update, so they must be reloaded if still needed.
                        pTransmitterJobDetail.JobHeader = null;

                        xMandantContext.Update(pTransmitterJobDetail);
                    }
                }
                catch (Exception ex)
                {
                    // Logged and rethrown like the other methods; the null checks above it sit
                    // outside this handler.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }
    }
}
