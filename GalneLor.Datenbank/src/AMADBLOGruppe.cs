/*
 * Reads, numbers, stamps, saves and deletes group rows of the payroll client database, working
 * only on the context the caller passes. Most methods wrap that context in a new repository for
 * reading and writing, while SelectAllNeu, SelectHoechsteID and the reference checks in Loeschen
 * query the context's sets directly. Insert takes the stored maximum ID plus one, then fills the
 * creation and change fields from one history stamp. Update restores missing creation fields from
 * the stored row and restamps the change fields unless it is called from migration. Loeschen
 * deletes a group only when no employee or employee payroll row refers to it, and errors inside
 * the try blocks are logged and rethrown.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using static GalneLor.Resources.Resources.AOResource;

namespace GalneLor.Datenbank
{
    /// <summary>
    ///     AgroManager Datenbank LOGruppe Klasse
    /// </summary>
    public class AMADBLOGruppe
    {
        #region LOGruppe

        /// <summary>
        ///     SELECT One LOGruppe per Context und LOGruppe
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pGruppe">AMAMOLOGruppe (Model Table)</param>
        /// <returns>LOGruppe (Klasse AMAMOLOGruppe)</returns>
        public static AMAMOLOGruppe SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOGruppe pGruppe)
        {
            try
            {
                // A null context or group returns null without any query.
                if (pContextMandantLohn != null && pGruppe != null)
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The method returns the first row the repository yields for the group ID;
                    // with no match the loop ends and null follows.
                    foreach (AMAMOLOGruppe pkeGruppe in keRepository.Select<AMAMOLOGruppe>(one => one.AMAGRGruppeID == pGruppe.AMAGRGruppeID))
                    {
                        return pkeGruppe;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // The base exception is logged before rethrowing, so a record exists even if a
                // caller catches the exception further up.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        ///     SELECT All LOGruppe per Context
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <returns>ObservableCollection < LOGruppe ></returns>
        public static ObservableCollection<AMAMOLOGruppe> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // The collection starts empty, so a null context or a missing table yields an empty
            // collection rather than null.
            ObservableCollection<AMAMOLOGruppe> oc = new ObservableCollection<AMAMOLOGruppe>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (keRepository.TableExist<AMAMOLOGruppe>())
                    {
                        // ToList pulls all rows before the orderby, so sorting by name happens in
                        // memory with the default string comparer.
                        var lo = from one in keRepository.Select<AMAMOLOGruppe>().ToList()
                                 orderby one.AMAGRBezeichnung
                                 select one;

                        oc.Clear();
                        foreach (AMAMOLOGruppe pGruppe in lo)
                            oc.Add(pGruppe);
                    }
                }
                return oc;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        ///     SELECT All LOGruppe per Context ohne Tracking
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <returns>ObservableCollection < LOGruppe ></returns>
        public static ObservableCollection<AMAMOLOGruppe> SelectAllNeu(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                // The read goes through the caller's context without tracking, so the returned
                // groups are not attached to it and come back unsorted.
                return new ObservableCollection<AMAMOLOGruppe>(pContextMandantLohn.AMAMOLOGruppe.AsNoTracking().ToList());
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        ///     SELECT Höchste ID LOGruppe per Context
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <returns>Int32 (LOGruppeID)</returns>
        public static Int32 SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn)
        {
            Int32 iID = 0;
            try
            {
                // A null context returns 0, the same value as an empty table.
                if (pContextMandantLohn != null)
                {
                    // Max on an empty integer sequence throws, so the count guard leaves 0 in
                    // place and the first group receives ID 1.
                    if (pContextMandantLohn.AMAMOLOGruppe.Select(_item => _item.AMAGRGruppeID).Count() > 0)
                    {
                        // The query runs against the database, so groups added to the context but
                        // not yet saved are not counted.
                        iID = pContextMandantLohn.AMAMOLOGruppe.Select(_item => _item.AMAGRGruppeID).Max();
                    }
                }
                return iID;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        ///     UPDATE LOGruppe
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pGruppe">LOGruppe</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOGruppe pGruppe, Boolean pAufrufAusMigrationDB = false)
        {
            // Null arguments return quietly, and because the guard sits outside the try, no log
            // entry results.
            if (pContextMandantLohn != null && pGruppe != null)
            {
                try
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Without a positive ID and a name the update is skipped and no error is
                    // raised.
                    if (pGruppe.AMAGRGruppeID > 0 && !String.IsNullOrEmpty(pGruppe.AMAGRBezeichnung))
                    {
                        // Creation fields missing on the incoming object are restored from the
                        // stored row so that the write keeps the original creator and date. If no
                        // row is found, they remain empty.
                        if (String.IsNullOrEmpty(pGruppe.AHIErsteller))
                        {
                            AMAMOLOGruppe keGruppe = AMADBLOGruppe.SelectOne(pContextMandantLohn, pGruppe);
                            if (keGruppe != null)
                            {
                                pGruppe.AHIErsteller = keGruppe.AHIErsteller;
                                pGruppe.AHIErstellDatum = keGruppe.AHIErstellDatum;
                                keGruppe = null;
                            }
                        }

                        // Migration calls keep the supplied change fields; all other calls stamp
                        // the current modifier and date, provided a history object comes back.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie keHis = ADBHistorie.SetHistorieForUpdate();
                            if (keHis != null)
                            {
                                pGruppe.AHIAenderer = keHis.AHIAenderer;
                                pGruppe.AHIAenderungsDatum = keHis.AHIAenderungsDatum;
                                keHis = null;
                            }
                        }

                        keRepository.Update<AMAMOLOGruppe>(pGruppe);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        ///     INSERT LOGruppe
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pGruppe">LOGruppe</param>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOGruppe pGruppe)
        {
            // A null context, a null group or an empty name ends the call with nothing written.
            if (pContextMandantLohn != null && pGruppe != null && !String.IsNullOrEmpty(pGruppe.AMAGRBezeichnung))
            {
                try
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The next ID is the stored maximum plus one, for example 5 when 4 is highest,
                    // and it replaces any ID the group already carries. Only rows already in the
                    // database are counted.
                    pGruppe.AMAGRGruppeID = SelectHoechsteID(pContextMandantLohn) + 1;
                    // The creation and change fields come from one stamp, so they match on a new
                    // row.
                    ADBHistorie keHis = ADBHistorie.SetHistorieForInsert();
                    pGruppe.AHIErsteller = keHis.AHIErsteller;
                    pGruppe.AHIErstellDatum = keHis.AHIErstellDatum;
                    pGruppe.AHIAenderer = keHis.AHIAenderer;
                    pGruppe.AHIAenderungsDatum = keHis.AHIAenderungsDatum;
                    keHis = null;
                    keRepository.Insert<AMAMOLOGruppe>(pGruppe);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        ///     INSERT oder UPDATE LOGruppe
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pGruppe">LOGruppe</param>
        /// <param name="pNeuModus">Boolean</param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOGruppe pGruppe, bool pNeuModus)
        {
            // The update path passes no migration flag, so the change fields are restamped.
            if (pNeuModus)
                AMADBLOGruppe.Insert(pContextMandantLohn, pGruppe);
            else
                AMADBLOGruppe.Update(pContextMandantLohn, pGruppe);
        }

        /// <summary>
        ///     INSERT als Liste in DB
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pListGruppe">List<AMAMOLOGruppe></param>
        /// <param name="pSetHistorieFelder">Boolean (default true)</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOGruppe> pListGruppe, Boolean pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pListGruppe != null && pListGruppe.Count > 0)
                {
                    // The stamp is taken before the flag check but applied only when
                    // pSetHistorieFelder is true, and then all items share it.
                    ADBHistorie keHis = ADBHistorie.SetHistorieForInsert();
                    if (pSetHistorieFelder)
                    {
                        foreach (AMAMOLOGruppe _item in pListGruppe)
                        {
                            _item.AHIErsteller = keHis.AHIErsteller;
                            _item.AHIErstellDatum = keHis.AHIErstellDatum;
                            _item.AHIAenderer = keHis.AHIAenderer;
                            _item.AHIAenderungsDatum = keHis.AHIAenderungsDatum;
                        }
                        keHis = null;
                    }

                    // No IDs are set here, so each list item is inserted with the ID it already
                    // has; a missing table means nothing is inserted and no error is raised.
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (keRepository.TableExist<AMAMOLOGruppe>())
                    {
                        keRepository.InsertList<AMAMOLOGruppe>(pListGruppe);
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
        ///     DELETE LOGruppe
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pGruppe">LOGruppe</param>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOGruppe pGruppe)
        {
            // Count stays null and Flag false in every outcome; only Message changes, so a
            // non-empty Message means the group is still in use. An empty one does not prove a
            // delete, because null arguments or a non-positive ID also leave it empty.
            AALStrukTest keDel = new AALStrukTest();
            keDel.Count = null;
            keDel.Flag = false;
            keDel.Message = string.Empty;

            try
            {
                if (pContextMandantLohn != null && pGruppe != null)
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pGruppe.AMAGRGruppeID > 0)
                    {
                        // The employee table is checked first. A 0 from FirstOrDefault means no
                        // employee uses this group, and only then are the payroll rows searched.
                        Int32 iPersID = pContextMandantLohn.AMAMOLOMitarbeiter.
                                            Where(w => w.AMAMIGruppeID == pGruppe.AMAGRGruppeID).
                                            Select(s => s.AMAMIMitarbeiterID).
                                            FirstOrDefault();

                        if (iPersID == 0)
                        {
                            iPersID = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.
                                                Where(w => w.AMALMGruppeID == pGruppe.AMAGRGruppeID).
                                                Select(s => s.AMAMIMitarbeiterID).
                                                FirstOrDefault();
                        }

                        // The group is removed only when both lookups found no referencing row.
                        if (iPersID == 0)
                        {
                            keRepository.Delete<AMAMOLOGruppe>(pGruppe);
                        }
                        else
                        {
                            // A group still in use is kept, and the caller gets the resource
                            // message instead.
                            keDel.Message = VAL_Gruppe_loeschen;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
            return keDel;
        }

        #endregion
    }
}
