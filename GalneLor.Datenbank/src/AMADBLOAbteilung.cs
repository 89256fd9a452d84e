/*
 * Reads, numbers, stamps, saves and deletes department rows of the payroll client database.
 * Callers pass an open context, and most methods wrap it in a new repository for the actual
 * select, insert, update or delete. SelectAllNeu and SelectHoechsteID instead open and dispose a
 * context of their own from the global connection string. Insert derives the next ID from both the
 * stored maximum and entries pending in the caller's context, then fills all four history fields,
 * while Update keeps the creation fields and restamps the change fields. Loeschen refuses to
 * delete a department still referenced by an employee or an employee payroll row, and errors
 * inside the try blocks are logged with their base exception and rethrown.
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
    ///     AgroManager Datenbank LOAbteilung Klasse
    /// </summary>
    public class AMADBLOAbteilung
    {
        #region LOAbteilung

        /// <summary>
        ///     SELECT One LOAbteilung per Context und LOAbteilung
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pAbteilung">AMAMOLOAbteilung (Model Table)</param>
        /// <returns>LOAbteilung (Klasse AMAMOLOAbteilung)</returns>
        public static AMAMOLOAbteilung SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbteilung pAbteilung)
        {
            try
            {
                if (pContextMandantLohn != null && pAbteilung != null)
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The lookup matches on the department ID alone, so no other field of the
                    // argument plays a part. The first match is returned at once; when the
                    // repository yields nothing, or either argument is null, the method falls
                    // through to null.
                    foreach (AMAMOLOAbteilung pkeAbteilung in keRepository.Select<AMAMOLOAbteilung>(one => one.AMAABAbteilungID == pAbteilung.AMAABAbteilungID))
                    {
                        return pkeAbteilung;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // The base exception text goes to the log before the exception is passed on, so
                // the caller still sees the failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        ///     SELECT All LOAbteilung per Context
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <returns>ObservableCollection < LOAbteilung ></returns>
        public static ObservableCollection<AMAMOLOAbteilung> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // The collection is created before the try, so an empty collection, not null, comes
            // back when the context is null or the table does not exist.
            ObservableCollection<AMAMOLOAbteilung> oc = new ObservableCollection<AMAMOLOAbteilung>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (keRepository.TableExist<AMAMOLOAbteilung>())
                    {
                        // ToList loads all rows first, so sorting by name happens in memory with
                        // the default string comparer and does not depend on how the database
                        // orders text.
                        var lo = from one in keRepository.Select<AMAMOLOAbteilung>().ToList()
                                 orderby one.AMAABBezeichnung
                                 select one;

                        oc.Clear();
                        foreach (AMAMOLOAbteilung pAbteilung in lo)
                            oc.Add(pAbteilung);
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
        ///     SELECT All LOAbteilung OHNE Context
        /// </summary>
        /// <returns>ObservableCollection < LOAbteilung ></returns>
        public static ObservableCollection<AMAMOLOAbteilung> SelectAllNeu()
        {
            try
            {
                // A separate context is opened on the global client connection string and disposed
                // on leaving the block, so the caller's context plays no part.
                using (AOMandantLohnContextCore keContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // AsNoTracking leaves the returned objects detached from the disposed context.
                    // No ordering is applied, so the sequence is whatever the database returns.
                    return new ObservableCollection<AMAMOLOAbteilung>(keContextMandantLohn.AMAMOLOAbteilung.AsNoTracking().ToList());
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        ///     SELECT Höchste ID LOAbteilung OHNE Context
        /// </summary>
        /// <returns>Int32 (LOAbteilungID)</returns>
        public static Int32 SelectHoechsteID()
        {
            Int32 iID = 0;
            try
            {
                // The method uses its own context, so only rows already stored in the database are
                // counted; Insert adds the pending local entries on top of this.
                using (AOMandantLohnContextCore keContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Max over an empty sequence of non-nullable integers throws, so the count
                    // check keeps an empty table at the default 0, and the first inserted
                    // department then gets ID 1.
                    if (keContextMandantLohn.AMAMOLOAbteilung.Select(_item => _item.AMAABAbteilungID).Count() > 0)
                    {
                        iID = keContextMandantLohn.AMAMOLOAbteilung.Select(_item => _item.AMAABAbteilungID).Max();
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
        ///     UPDATE LOAbteilung
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pAbteilung">LOAbteilung</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbteilung pAbteilung, Boolean pAufrufAusMigrationDB = false)
        {
            // Null arguments return without error and without touching the repository. This check
            // sits outside the try, so nothing is logged for them.
            if (pContextMandantLohn != null && pAbteilung != null)
            {
                try
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // A row without a positive ID or without a name is skipped silently and
                    // nothing is written.
                    if (pAbteilung.AMAABAbteilungID > 0 && !String.IsNullOrEmpty(pAbteilung.AMAABBezeichnung))
                    {
                        // An empty creator means the object arrived without its creation fields.
                        // They are copied back from the stored row so that the update does not
                        // overwrite them with blanks; if no stored row matches, they stay empty.
                        if (String.IsNullOrEmpty(pAbteilung.AHIErsteller))
                        {
                            AMAMOLOAbteilung keAbteilung = AMADBLOAbteilung.SelectOne(pContextMandantLohn, pAbteilung);
                            if (keAbteilung != null)
                            {
                                pAbteilung.AHIErsteller = keAbteilung.AHIErsteller;
                                pAbteilung.AHIErstellDatum = keAbteilung.AHIErstellDatum;
                                keAbteilung = null;
                            }
                        }

                        // During migration the change fields are left as supplied, so migrated
                        // rows keep their recorded modifier and date instead of being restamped
                        // with current values.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie keHis = ADBHistorie.SetHistorieForUpdate();
                            if (keHis != null)
                            {
                                pAbteilung.AHIAenderer = keHis.AHIAenderer;
                                pAbteilung.AHIAenderungsDatum = keHis.AHIAenderungsDatum;
                                keHis = null;
                            }
                        }

                        keRepository.Update<AMAMOLOAbteilung>(pAbteilung);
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
        ///     INSERT LOAbteilung
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pAbteilung">LOAbteilung</param>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbteilung pAbteilung)
        {
            // A null context, a null department or an empty name makes the call a no-op, and no ID
            // is consumed then.
            if (pContextMandantLohn != null && pAbteilung != null && !String.IsNullOrEmpty(pAbteilung.AMAABBezeichnung))
            {
                try
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The next number is the current maximum plus one, for example 7 when 6 is the
                    // highest. Any ID already set on the argument is overwritten.
                    // Entries still pending in the caller's context are counted as well.
                    Int32 iLocalID = pContextMandantLohn.AMAMOLOAbteilung.Local.Where(w => w != pAbteilung).Select(s => s.AMAABAbteilungID).DefaultIfEmpty(0).Max();
                    // Example: a stored maximum of 6 and another pending department with ID 8 give
                    // 9. The argument itself is left out of the local set, so an ID it already
                    // carries cannot raise the result.
                    pAbteilung.AMAABAbteilungID = Math.Max(SelectHoechsteID(), iLocalID) + 1;
                    // One history stamp fills both the creation and the change fields, so a new
                    // row starts with identical creator and modifier data.
                    ADBHistorie keHis = ADBHistorie.SetHistorieForInsert();
                    pAbteilung.AHIErsteller = keHis.AHIErsteller;
                    pAbteilung.AHIErstellDatum = keHis.AHIErstellDatum;
                    pAbteilung.AHIAenderer = keHis.AHIAenderer;
                    pAbteilung.AHIAenderungsDatum = keHis.AHIAenderungsDatum;
                    keHis = null;
                    keRepository.Insert<AMAMOLOAbteilung>(pAbteilung);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        ///     INSERT oder UPDATE LOAbteilung
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pAbteilung">LOAbteilung</param>
        /// <param name="pNeuModus">Boolean</param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbteilung pAbteilung, bool pNeuModus)
        {
            // Update is reached with its migration flag at the default false, so this path never
            // skips restamping the change fields for migration.
            if (pNeuModus)
                AMADBLOAbteilung.Insert(pContextMandantLohn, pAbteilung);
            else
                AMADBLOAbteilung.Update(pContextMandantLohn, pAbteilung);
        }

        /// <summary>
        ///     INSERT als Liste in DB
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pListAbteilung">List<AMAMOLOAbteilung></param>
        /// <param name="pSetHistorieFelder">Boolean (default true)</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOAbteilung> pListAbteilung, Boolean pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pListAbteilung != null && pListAbteilung.Count > 0)
                {
                    // When the flag is set, all items share one history stamp taken once before
                    // the loop; otherwise they keep whatever history values they carry. No IDs are
                    // assigned here, so each item goes in with the ID it already has.
                    if (pSetHistorieFelder)
                    {
                        ADBHistorie keHis = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOAbteilung _item in pListAbteilung)
                        {
                            _item.AHIErsteller = keHis.AHIErsteller;
                            _item.AHIErstellDatum = keHis.AHIErstellDatum;
                            _item.AHIAenderer = keHis.AHIAenderer;
                            _item.AHIAenderungsDatum = keHis.AHIAenderungsDatum;
                        }
                        keHis = null;
                    }

                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // If the table is missing, the list is not inserted and no error is raised.
                    if (keRepository.TableExist<AMAMOLOAbteilung>())
                    {
                        keRepository.InsertList<AMAMOLOAbteilung>(pListAbteilung);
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
        ///     DELETE LOAbteilung
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore (Datenbank Table)</param>
        /// <param name="pAbteilung">LOAbteilung</param>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbteilung pAbteilung)
        {
            // Count stays null and Flag false in every outcome; only Message changes. A non-empty
            // Message therefore marks a blocked delete, while an empty one also comes back when
            // nothing was deleted because an argument was null or the ID was not positive.
            AALStrukTest keDel = new AALStrukTest();
            keDel.Count = null;
            keDel.Flag = false;
            keDel.Message = string.Empty;

            try
            {
                if (pContextMandantLohn != null && pAbteilung != null)
                {
                    AOMandantRepositoryCore keRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pAbteilung.AMAABAbteilungID > 0)
                    {
                        // FirstOrDefault yields 0 when no employee points at this department, so 0
                        // is read as not referenced. The payroll rows are searched only if the
                        // employee table shows no reference.
                        Int32 iPersID = pContextMandantLohn.AMAMOLOMitarbeiter.
                                            Where(w => w.AMAMIAbteilungID == pAbteilung.AMAABAbteilungID).
                                            Select(s => s.AMAMIMitarbeiterID).
                                            FirstOrDefault();

                        if (iPersID == 0)
                        {
                            iPersID = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.
                                                Where(w => w.AMALMAbteilungID == pAbteilung.AMAABAbteilungID).
                                                Select(s => s.AMAMIMitarbeiterID).
                                                FirstOrDefault();
                        }

                        if (iPersID == 0)
                        {
                            // The department is deleted only when neither table references its ID.
                            keRepository.Delete<AMAMOLOAbteilung>(pAbteilung);
                        }
                        else
                        {
                            // A referenced department is kept, and the resource text explaining
                            // why is returned instead.
                            keDel.Message = VAL_Abteilung_loeschen;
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
