/*
 * Static data-access methods read, count, insert and update rows of the
 * AMAMOLOTransmitterJobInstQSTResultPers set of an AOMandantLohnContextCore, either through the
 * context's set directly or through an AOMandantRepositoryCore built per call. Insert and
 * InsertList take new IDs from SelectHoechsteMID, so IDs are the current maximum plus one and
 * rising, and Update uses SelectOne to refill creation history fields that the caller left empty.
 * Several reads filter on the status value 10 in AMATRPStatusErledigt. Each method writes the base
 * exception to AALGlobalLog and then rethrows, so callers still see the failure.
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
    /// Holds no state; every member is static and takes the context as a parameter, so the caller
    /// controls the context's lifetime and whether calls share one.
    /// </summary>
    public class AMADBLOTransmitterJobInstQSTResultPers
    {

        /// <summary>
        /// Prüft, ob für den Meldelauf eine Datensatzvergangenheit vorhanden ist.<br></br>
        /// Liefert die Anzahl der erledigten Datensätze - 0 bedeutet, keine Datensatzvergangenheit vorhanden
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pTransmitterJobDetail"></param>
        /// <returns></returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobDetail pTransmitterJobDetail)
        {
            // Stays 0 when either argument is null, so a null input reads the same as no matching
            // rows.
            int lResult = 0;

            try
            {
                if (pContextMandantLohn != null && pTransmitterJobDetail != null)
                {
                    // Counts rows matching the detail's year, job ID and job detail ID that also
                    // have status 10; the projection to AMATRPID does not change the count, and
                    // AsNoTracking keeps the read from attaching entities to the context.
                    lResult = pContextMandantLohn.AMAMOLOTransmitterJobInstQSTResultPers.AsNoTracking().
                        Where(_transmitterInstQSTResultPers => _transmitterInstQSTResultPers.AMAKJJahr == pTransmitterJobDetail.AMAKJJahr
                                             && _transmitterInstQSTResultPers.AMATKJobID == pTransmitterJobDetail.AMATKJobID
                                             && _transmitterInstQSTResultPers.AMATDJobDetailID == pTransmitterJobDetail.AMATDJobDetailID
                                             && _transmitterInstQSTResultPers.AMATRPStatusErledigt == 10)
                        .Select(_transmitterInstQSTResultPers => _transmitterInstQSTResultPers.AMATRPID).Count();
                }

                return lResult;
            }
            catch (Exception _ex)
            {
                // The base exception is logged first, then the same exception object is thrown
                // again to the caller; the same pattern closes every method here.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        /// <summary>
        /// Liefert einen Datensatz anhand der ID
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pTransmitterJobInstQSTResultPers"></param>
        /// <returns></returns>
        public static AMAMOLOTransmitterJobInstQSTResultPers SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstQSTResultPers pTransmitterJobInstQSTResultPers)
        {
            try
            {
                // A null context yields null, the same result as an ID with no stored row.
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Only AMATRPID of the argument is used for the lookup; all other fields of
                    // the passed object are ignored.
                    foreach (AMAMOLOTransmitterJobInstQSTResultPers lOne in lRepository.Select<AMAMOLOTransmitterJobInstQSTResultPers>(one => one.AMATRPID == pTransmitterJobInstQSTResultPers.AMATRPID).ToList())
                    {
                        // Returns on the first element, so the loop runs at most once and yields
                        // the first match or falls through when the list is empty.
                        return lOne;
                    }
                }

                return null;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        /// <summary>
        /// Liefert alle Datensätze, der Tabelle TransmitterJobInstQSTResultPers
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Created up front so that a null context or a missing table returns an empty
            // collection instead of null.
            ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers> lList = new ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Checks that the table exists before querying, so a database without this
                    // table gives an empty result rather than a query error.
                    if(lRepository.TableExist<AMAMOLOTransmitterJobInstQSTResultPers>())
                    {
                        // Loads every row of the table untracked into a new collection; no filter
                        // or ordering is applied.
                        lList = new ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers>(pContextMandantLohn.AMAMOLOTransmitterJobInstQSTResultPers.AsNoTracking().ToList());
                    }
                }
                return lList;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw _ex;
            }
        }

        /// <summary>
        /// Liefert alle Datensätze, der Tabelle TransmitterJobInstQSTResultPers nach Filteransicht
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers> SelectAllNeu(AOMandantLohnContextCore pContextMandantLohn, int pAnsichtfilter, int pKalenderjahr)
        {
            // Empty by default; it is returned as is when the context is null, the table is
            // missing, or the chosen filter produces no query.
            ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers> lReturn = new ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (lRepository.TableExist<AMAMOLOTransmitterJobInstQSTResultPers>())
                    {
                        IEnumerable<AMAMOLOTransmitterJobInstQSTResultPers>? lQuery = null;
                        // Filter value 1 keeps only rows with status 10, value 2 keeps rows of one
                        // calendar year, and any other value, such as 0 or 3, returns all rows.
                        if (pAnsichtfilter == 1)
                        {
                            // Include loads the related TransmitterJobDetail of each row in the
                            // same untracked query.
                            lQuery = pContextMandantLohn.AMAMOLOTransmitterJobInstQSTResultPers.AsNoTracking().Where(w => w.AMATRPStatusErledigt == 10).Include(i => i.TransmitterJobDetail).ToList();
                        }
                        else if (pAnsichtfilter == 2)
                        {
                            // With filter 2 and a year of 0 or less lQuery stays null, so the
                            // result is an empty collection, not all rows.
                            if (pKalenderjahr > 0)
                            {
                                // Matches on AMATRPAktuellesJahr only, so a year of 5 returns
                                // exactly the rows whose current year field equals 5.
                                lQuery = pContextMandantLohn.AMAMOLOTransmitterJobInstQSTResultPers.AsNoTracking().Where(w => w.AMATRPAktuellesJahr == pKalenderjahr).Include(i => i.TransmitterJobDetail).ToList();
                            }
                        }
                        else
                        {
                            lQuery = pContextMandantLohn.AMAMOLOTransmitterJobInstQSTResultPers.AsNoTracking().Include(i => i.TransmitterJobDetail).ToList();
                        }

                        lReturn.Clear();
                        // Null only in the filter-2 case with a non-positive year; copying the
                        // list into the observable collection happens only when a query ran.
                        if (lQuery != null)
                        {
                            foreach (AMAMOLOTransmitterJobInstQSTResultPers lOne in lQuery)
                            {
                                lReturn.Add(lOne);
                            }
                        }
                    }
                }
                return lReturn;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw _ex;
            }
        }

        /// <summary>
        /// Liefert die Datensätze anhand der TransmitterJobDetail
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pTransmitterJobDetail"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobDetail pTransmitterJobDetail)
        {
            // A null context or a null job detail returns this empty collection.
            ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers> lReturn = new ObservableCollection<AMAMOLOTransmitterJobInstQSTResultPers>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lRepositoryCoreMandant = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pTransmitterJobDetail != null)
                    {
                        // ToList right after Select materializes every row the repository returns,
                        // so the key match and the sort run in memory rather than in the database.
                        List<AMAMOLOTransmitterJobInstQSTResultPers> lTransmitterJobInstQSTResultPersList = lRepositoryCoreMandant
                            .Select<AMAMOLOTransmitterJobInstQSTResultPers>().ToList()
                            .Where(w => w.AMAKJJahr == pTransmitterJobDetail.AMAKJJahr
                                     && w.AMATKJobID == pTransmitterJobDetail.AMATKJobID
                                     && w.AMATDJobDetailID == pTransmitterJobDetail.AMATDJobDetailID)
                            .OrderByDescending(o => o.AMATRPID).ToList();

                        lReturn.Clear();
                        foreach (AMAMOLOTransmitterJobInstQSTResultPers lTransmitterJobInstQSTPers in lTransmitterJobInstQSTResultPersList)
                        {
                            lReturn.Add(lTransmitterJobInstQSTPers);
                        }
                    }
                }
                return lReturn;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        /// <summary>
        /// Liefert die Datensätze nach der Periode 
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pPeriodeID"></param>
        /// <returns></returns>
        public static List<AMAMOLOTransmitterJobInstQSTResultPers> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID)
        {
             // Stays empty when the context is null or when the year or the period is 0 or below.
             List<AMAMOLOTransmitterJobInstQSTResultPers> llJobInstQSTResultPers = new List<AMAMOLOTransmitterJobInstQSTResultPers>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lRepositoryCoreMandant = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pJahr > 0 && pPeriodeID > 0)
                    {
                        // As in the job-detail overload, all rows are loaded first and filtered in
                        // memory.
                        List<AMAMOLOTransmitterJobInstQSTResultPers> lTransmitterJobInstQSTResultPersList = lRepositoryCoreMandant
                            .Select<AMAMOLOTransmitterJobInstQSTResultPers>().ToList()
                            .Where(w => w.AMATRPAktuellesJahr == pJahr
                                     && w.AMATRPAktuellerMonat <= pPeriodeID
                                     && w.AMATRPStatusErledigt == 10)
                            .OrderBy(o => o.AMATRPAktuellesJahr)
                            .ThenBy(o => o.AMATRPAktuellerMonat).ToList();

                        llJobInstQSTResultPers.Clear();
                        foreach (AMAMOLOTransmitterJobInstQSTResultPers lTransmitterJobInstQSTPers in lTransmitterJobInstQSTResultPersList)
                        {
                            llJobInstQSTResultPers.Add(lTransmitterJobInstQSTPers);
                        }
                    }
                }
                return llJobInstQSTResultPers;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        /// <summary>
        /// Liefert die höchste ID der Tabelle TransmitterJobInstQSTResultPers - liefert 0 wenn keinen Eintrag vorhanden ist
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static int SelectHoechsteMID(AOMandantLohnContextCore pContextMandantLohn)
        {
            // 0 is returned for a null context and for an empty table, so the first inserted row
            // gets ID 1.
            int lResult = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Counts before taking the maximum because Max over an empty sequence of int
                    // throws instead of returning 0; this costs two database queries.
                    if (pContextMandantLohn.AMAMOLOTransmitterJobInstQSTResultPers.Select(_transmitterJobInstQSTResultPers => _transmitterJobInstQSTResultPers.AMATRPID).Count() > 0)
                    {
                        // The highest AMATRPID; Insert and InsertList add one to it to form new
                        // IDs.
                        lResult = pContextMandantLohn.AMAMOLOTransmitterJobInstQSTResultPers.Select(_transmitterJobInstQSTResultPers => _transmitterJobInstQSTResultPers.AMATRPID).Max();
                    }
                }

                return lResult;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw _ex;
            }
        }


        /// <summary>
        /// Eintrag in die Datenbank einfügen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pTransmitterJobInstQSTResultPers"></param>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstQSTResultPers pTransmitterJobInstQSTResultPers)
        {    
            // With a null context or a null entity nothing happens and no exception is raised.
            if (pContextMandantLohn != null && pTransmitterJobInstQSTResultPers != null)
            {
                try
                {
                    AOMandantRepositoryCore lRepositoryCoreMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The new ID is derived from the stored maximum, e.g. a highest ID of 41 gives
                    // this row 42, and any ID already on the object is overwritten.
                    pTransmitterJobInstQSTResultPers.AMATRPID = SelectHoechsteMID(pContextMandantLohn) + 1;

                    // All four history fields come from one insert history object, so creator and
                    // changer, and creation and change date, start out equal.
                    ADBHistorie lDBHistorie = ADBHistorie.SetHistorieForInsert();

                    pTransmitterJobInstQSTResultPers.AHIErsteller = lDBHistorie.AHIErsteller;
                    pTransmitterJobInstQSTResultPers.AHIErstellDatum = lDBHistorie.AHIErstellDatum;
                    pTransmitterJobInstQSTResultPers.AHIAenderer = lDBHistorie.AHIAenderer;
                    pTransmitterJobInstQSTResultPers.AHIAenderungsDatum = lDBHistorie.AHIAenderungsDatum;

                    lDBHistorie = null;

                    // The entity passed in is modified in place, so after the call the caller's
                    // object carries its new ID and history values.
                    lRepositoryCoreMandant.Insert<AMAMOLOTransmitterJobInstQSTResultPers>(pTransmitterJobInstQSTResultPers);
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                    throw _ex;
                }
            }
        }

        /// <summary>
        /// Fügt eine Liste von Einträgen in die Datenbank ein.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOTransmitterJobInstQSTResultPers> pList, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null context, a null list or an empty list does nothing.
                if (pContextMandantLohn != null && pList != null && pList.Count > 0)
                {
                    // When pSetHistorieFelder is false, IDs and history fields are kept exactly as
                    // the caller set them.
                    if (pSetHistorieFelder)
                    {
                        // One history object serves the whole list, so every item gets the same
                        // creator and the same timestamps.
                        ADBHistorie lDBHistorie = ADBHistorie.SetHistorieForInsert();
                        // IDs are handed out in list order starting after the stored maximum: with
                        // a maximum of 41 and three items they get 42, 43 and 44.
                        int li = SelectHoechsteMID(pContextMandantLohn);
                        foreach (AMAMOLOTransmitterJobInstQSTResultPers lOne in pList)
                        {
                            li++;
                            lOne.AMATRPID = li;
                            lOne.AHIErsteller = lDBHistorie.AHIErsteller;
                            lOne.AHIErstellDatum = lDBHistorie.AHIErstellDatum;
                            lOne.AHIAenderer = lDBHistorie.AHIAenderer;
                            lOne.AHIAenderungsDatum = lDBHistorie.AHIAenderungsDatum;
                        }
                        lDBHistorie = null;
                    }

                    AOMandantRepositoryCore lRepositoryCoreMandant = new AOMandantRepositoryCore(pContextMandantLohn);
                    // If the table does not exist, no rows are written, even though the items may
                    // already have been given IDs and history values above.
                    if (lRepositoryCoreMandant.TableExist<AMAMOLOTransmitterJobInstQSTResultPers>())
                    {
                        lRepositoryCoreMandant.InsertList<AMAMOLOTransmitterJobInstQSTResultPers>(pList);
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw _ex;
            }
        }

        /// <summary>
        /// Eintrag in Datenbank aktualisieren
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pTransmitterJobInstQSTResultPers"></param>
        /// <param name="pAufrufAusMigrationDB"></param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstQSTResultPers pTransmitterJobInstQSTResultPers, bool pAufrufAusMigrationDB = false)
        {
            // With a null context or entity the update is skipped silently.
            if (pContextMandantLohn != null && pTransmitterJobInstQSTResultPers != null)
            {
                try
                {
                    AOMandantRepositoryCore lRepositoryCoreMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Rows with an ID of 0 or below are never updated, since such an object was
                    // never given an ID by Insert or InsertList.
                    if (pTransmitterJobInstQSTResultPers.AMATRPID > 0)
                    {
                        // A caller that lost the creation data, for example by building the object
                        // anew, gets creator and creation date back from the stored row found by
                        // ID; if no row is found they stay empty.
                        if(string.IsNullOrEmpty(pTransmitterJobInstQSTResultPers.AHIErsteller))
                        {
                            AMAMOLOTransmitterJobInstQSTResultPers lJobInstQSTResultPersOLd = SelectOne(pContextMandantLohn, pTransmitterJobInstQSTResultPers);
                            if(lJobInstQSTResultPersOLd != null)
                            {
                                pTransmitterJobInstQSTResultPers.AHIErsteller = lJobInstQSTResultPersOLd.AHIErsteller;
                                pTransmitterJobInstQSTResultPers.AHIErstellDatum = lJobInstQSTResultPersOLd.AHIErstellDatum;
                                lJobInstQSTResultPersOLd = null;
                            }
                        }

                        // Calls marked as coming from the database migration keep the changer and
                        // change date already on the object.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie lDBHistorie = ADBHistorie.SetHistorieForUpdate();
                            if (lDBHistorie != null)
                            {
                                pTransmitterJobInstQSTResultPers.AHIAenderer = lDBHistorie.AHIAenderer;
                                pTransmitterJobInstQSTResultPers.AHIAenderungsDatum = lDBHistorie.AHIAenderungsDatum;
                                lDBHistorie = null;
                            }
                        }

                        // The navigation property is cleared so that only this row, without the
                        // related detail object, is passed to the repository update; the caller's
                        // object loses the reference as well.
                        pTransmitterJobInstQSTResultPers.TransmitterJobDetail = null;

                        //Update
                        lRepositoryCoreMandant.Update<AMAMOLOTransmitterJobInstQSTResultPers>(pTransmitterJobInstQSTResultPers);
                    }
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                    throw _ex;
                }
            }
        }

    }

}
