/*
 * Reads and writes correction detail rows through the payroll client context, where each row is
 * keyed by its correction ID together with a line number. Insert numbers a new row by asking
 * SelectHoechsteID for the highest line number already stored under the same correction and adding
 * one. Update calls SelectOne to copy the stored creation fields back onto the caller's object
 * when they are empty, and then stamps change fields unless the call comes from migration. Insert,
 * InsertList and the single-row Loeschen clear the QSTKorrektur navigation before handing the
 * entity to AOMandantRepositoryCore. Each method logs the base exception through AALGlobalLog and
 * rethrows it.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Stateless helper with only static methods; every call receives the context it works on, so
    /// nothing is shared between calls except what that context tracks.
    /// </summary>
    public class AMADBLOQSTKorrekturDetail
    {
        #region Funktionen

        /// <summary>
        /// Returns the stored row for the pair of correction ID and detail ID, or null if there is
        /// none or the context is null.
        /// </summary>
        public static AMAMOLOQSTKorrekturDetail SelectOne
        (
            AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrekturDetail pQSTKorrekturDetail
        )
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // AsNoTracking returns a detached copy, so Update can read creation fields
                    // from it without conflicting with the tracked entity it then saves. The
                    // lookup matches both the correction and the line number.
                    foreach
                    (
                        AMAMOLOQSTKorrekturDetail vOne in 
                        pContextMandantLohn.AMAMOLOQSTKorrekturDetail.AsNoTracking()
                            .Where
                            (
                                _one => _one.AMAQKDKorrekturDetailID == 
                                        pQSTKorrekturDetail.AMAQKDKorrekturDetailID &&
                                        _one.AMAQKKorrekturID == pQSTKorrekturDetail.AMAQKKorrekturID
                            ).ToList()
                    )
                    {
                        // Returning inside the loop yields the first match, so the loop acts as a
                        // first-or-null lookup.
                        return vOne;
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                // Logs the innermost exception's text, then rethrows so the caller still sees the
                // failure.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
                throw e;
            }
        }

        /// <summary>
        /// Returns all detail rows of every correction as detached objects. It returns an empty
        /// collection, not null, when the context is null or the table is reported missing.
        /// </summary>
        public static ObservableCollection<AMAMOLOQSTKorrekturDetail> SelectAllForXML
        (
            AOMandantLohnContextCore pContextMandantLohn
        )
        {
            ObservableCollection<AMAMOLOQSTKorrekturDetail> fQSTKorrekturDetail
                = new ObservableCollection<AMAMOLOQSTKorrekturDetail>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The existence check uses a repository built from the global client
                    // connection string rather than from the passed context, and the using block
                    // disposes it before returning.
                    using (AOMandantRepositoryCore vMandantRepo = 
                        new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        if (vMandantRepo.TableExist<AMAMOLOQSTKorrekturDetail>())
                        {
                            // Rows are loaded only after the table check, so a client database
                            // without this table yields an empty result instead of a query error.
                            fQSTKorrekturDetail = new ObservableCollection<AMAMOLOQSTKorrekturDetail>
                            (
                                pContextMandantLohn.AMAMOLOQSTKorrekturDetail.AsNoTracking().ToList()
                            );
                        }
                    }
                }

                return fQSTKorrekturDetail;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>Gibt die höchste ID einer Korrektur in der Tabelle zurück.</summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pQSTKorrektur"></param>
        /// <returns>Wenn keine QSTKorrekturDetail vorhanden sind, wird 0 zurück gegeben.</returns>
        public static int SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn, 
            AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            int hoechsteID = 0;

            try
            {
                // A null correction or null context leaves the result at 0, the same value as a
                // correction with no details.
                if (pContextMandantLohn != null && pQSTKorrektur != null)
                {
                    // The count comes first because Max on an empty sequence of non-nullable int
                    // throws in EF Core. For example, details 1, 2 and 5 under correction 7 give
                    // 5, and no details give 0.
                    if (pContextMandantLohn.AMAMOLOQSTKorrekturDetail
                        .Where(_qstKorrekturDetail =>
                           _qstKorrekturDetail.AMAQKKorrekturID == pQSTKorrektur.AMAQKKorrekturID)
                            .Select(_qstKorrekturDetail => _qstKorrekturDetail.AMAQKDKorrekturDetailID)
                        .Count() > 0)
                    {
                        hoechsteID =
                            pContextMandantLohn.AMAMOLOQSTKorrekturDetail
                                .Where(_qstKorrekturDetail =>
                                       _qstKorrekturDetail.AMAQKKorrekturID == pQSTKorrektur.AMAQKKorrekturID)
                                .Select(_qstKorrekturDetail => _qstKorrekturDetail.AMAQKDKorrekturDetailID)
                            .Max();
                    }
                }

                return hoechsteID;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
                throw e;
            }
        }

        /// <summary>
        /// Writes the caller's object as the new state of an existing row. A detail ID of 0 or
        /// less, a null detail or a null context makes the call do nothing, with no error.
        /// </summary>
        public static void Update
        (
            AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrekturDetail pQSTKorrekturDetail,
            bool pAufrufAusMigrationDB = false
        )
        {
            if (pQSTKorrekturDetail != null)
            {
                try
                {
                    AOMandantRepositoryCore vMandantRepo = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pContextMandantLohn != null && pQSTKorrekturDetail != null &&
                        pQSTKorrekturDetail.AMAQKDKorrekturDetailID > 0)
                    {
                        // Erstelldaten setzen
                        if (string.IsNullOrEmpty(pQSTKorrekturDetail.AHIErsteller))
                        {
                            // An empty creator means the caller's object came without creation
                            // fields, so they are taken from the stored row. This keeps the update
                            // from overwriting them with empty values.
                            AMAMOLOQSTKorrekturDetail? vQSTKorrekturDetail = SelectOne
                            (
                                pContextMandantLohn, pQSTKorrekturDetail
                            );

                            if (vQSTKorrekturDetail != null)
                            {
                                pQSTKorrekturDetail.AHIErsteller = vQSTKorrekturDetail.AHIErsteller;
                                pQSTKorrekturDetail.AHIErstellDatum = vQSTKorrekturDetail.AHIErstellDatum;
                                vQSTKorrekturDetail = null;
                            }
                        }

                        // Änderungsdaten setzen
                        if (pAufrufAusMigrationDB == false)
                        {
                            // Skipped when pAufrufAusMigrationDB is true, so migrated rows keep
                            // the change user and date they arrive with.
                            ADBHistorie? vHistorie = ADBHistorie.SetHistorieForUpdate();

                            if (vHistorie != null)
                            {
                                pQSTKorrekturDetail.AHIAenderer = vHistorie.AHIAenderer;
                                pQSTKorrekturDetail.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                                vHistorie = null;
                            }
                        }

                        // Update gets its creation fields from the detached copy read by
                        // SelectOne, while the caller's object is the one passed to the
                        // repository.
                        vMandantRepo.Update<AMAMOLOQSTKorrekturDetail>(pQSTKorrekturDetail);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Assigns the next line number and all four history fields, then inserts. It returns
        /// whatever the repository's Insert returns, or null when the context or the detail is
        /// null.
        /// </summary>
        public static AMAMOLOQSTKorrekturDetail Insert
        (
            AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrekturDetail pQSTKorrekturDetail
        )
        {
            AMAMOLOQSTKorrekturDetail fQSTKorrekturDetail = null;

            if (pContextMandantLohn != null && pQSTKorrekturDetail != null)
            {
                try
                {
                    AOMandantRepositoryCore vMandantRepo = new AOMandantRepositoryCore(pContextMandantLohn);
                    pQSTKorrekturDetail.AMAQKDKorrekturDetailID =
                        SelectHoechsteID(pContextMandantLohn, new AMAMOLOQSTKorrektur()
                            { AMAQKKorrekturID = pQSTKorrekturDetail.AMAQKKorrekturID }) + 1;

                    // Creation and change fields come from one history object, so a new row starts
                    // with the same user and time in both pairs.
                    ADBHistorie vHistorie = ADBHistorie.SetHistorieForInsert();
                    pQSTKorrekturDetail.AHIErsteller = vHistorie.AHIErsteller;
                    pQSTKorrekturDetail.AHIErstellDatum = vHistorie.AHIErstellDatum;
                    pQSTKorrekturDetail.AHIAenderer = vHistorie.AHIAenderer;
                    pQSTKorrekturDetail.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                    vHistorie = null;

                    // Fremdtabelle auf null setzen, da sonst error
                    pQSTKorrekturDetail.QSTKorrektur = null;

                    // The value returned by the repository is passed on, and the caller's object
                    // already holds the assigned ID.
                    fQSTKorrekturDetail = vMandantRepo.Insert<AMAMOLOQSTKorrekturDetail>
                        (pQSTKorrekturDetail);
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
                    throw e;
                }
            }

            return fQSTKorrekturDetail;
        }

        /// <summary>
        /// Inserts a batch without assigning line numbers, so every item must already carry its
        /// correction ID and detail ID. An empty or null list inserts nothing.
        /// </summary>
        public static void InsertList
        (
            AOMandantLohnContextCore pContextMandantLohn,
            List<AMAMOLOQSTKorrekturDetail> pListQSTKorrekturDetail, bool pSetHistorieFelder = true
        )
        {
            try
            {
                if (pContextMandantLohn != null &&
                    pListQSTKorrekturDetail != null && pListQSTKorrekturDetail.Count > 0)
                {
                    if (pSetHistorieFelder == true)
                    {
                        // One history object serves the whole batch, so all rows get the same
                        // creator, change user and timestamps.
                        ADBHistorie vHistorie = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOQSTKorrekturDetail pQSTKorrekturDetail in pListQSTKorrekturDetail)
                        {
                            // Fremdtabelle auf null setzen, da sonst error
                            pQSTKorrekturDetail.QSTKorrektur = null;

                            pQSTKorrekturDetail.AHIErsteller = vHistorie.AHIErsteller;
                            pQSTKorrekturDetail.AHIErstellDatum = vHistorie.AHIErstellDatum;
                            pQSTKorrekturDetail.AHIAenderer = vHistorie.AHIAenderer;
                            pQSTKorrekturDetail.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                        }

                        vHistorie = null;
                    }
                    else
                    {
                        // With pSetHistorieFelder false the history fields stay as given and only
                        // the navigation is cleared.
                        foreach (AMAMOLOQSTKorrekturDetail pQSTKorrekturDetail in pListQSTKorrekturDetail)
                        {
                            // Fremdtabelle auf null setzen, da sonst error
                            pQSTKorrekturDetail.QSTKorrektur = null;
                        }
                    }

                    AOMandantRepositoryCore vMandantRepo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // When the table is reported missing, nothing is inserted and no error is
                    // raised. By then the navigation has already been cleared on the caller's
                    // objects.
                    if (vMandantRepo.TableExist<AMAMOLOQSTKorrekturDetail>())
                    {
                        vMandantRepo.InsertList<AMAMOLOQSTKorrekturDetail>(pListQSTKorrekturDetail);
                    }
                }
            }
            catch (Exception e)
            {
                // This method and SelectAllForXML pass false as the third logging argument,
                // whereas the others pass true.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>Löscht alle QST-Korrekturen anhand der QSTKorrektur.</summary>
        /// <remarks>Wird die DB ohne cascade delete configuriert, dann muss die QST-Korrektur 
        /// als Parameter angegeben werden.</remarks>
        public static void Loeschen
        (
            AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrektur pQSTKorrektur
        )
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore vMandantRepo = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pContextMandantLohn != null && pQSTKorrektur != null && 
                        pQSTKorrektur.AMAQKKorrekturID > 0)
                    {
                        // Deletes every detail row of the given correction in one call. A
                        // correction ID of 0 or less, or a null correction, deletes nothing.
                        vMandantRepo.DeleteWhere<AMAMOLOQSTKorrekturDetail>
                            (_w => _w.AMAQKKorrekturID == pQSTKorrektur.AMAQKKorrekturID);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
                throw e;
            }
        }

        /// <summary>Löscht die QST-Korrektur anhand der QSTKorrekturDetail-ID.</summary>
        public static void Loeschen
        (
            AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrekturDetail pQSTKorrekturDetail
        )
        {
            // Deletes a single detail row given by the passed entity. A detail ID of 0 or less, a
            // null detail or a null context leaves the table unchanged.
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore vMandantRepo = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pContextMandantLohn != null && pQSTKorrekturDetail != null &&
                        pQSTKorrekturDetail.AMAQKDKorrekturDetailID > 0)
                    {
                        // Fremdtabelle auf null setzen, da sonst error
                        pQSTKorrekturDetail.QSTKorrektur = null;
                        // The entity passed in is handed directly to the repository, so it must
                        // carry the key of the row to delete.
                        vMandantRepo.Delete<AMAMOLOQSTKorrekturDetail>(pQSTKorrekturDetail);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
                throw e;
            }
        }
        #endregion
    }
}
