/*
 * Reads and writes financial-institution contract records, each identified by the pair of
 * head-office BC number (AMAFIBCNrHauptsitz) and contract ID (AMAFIVID). All work runs through a
 * caller-supplied Lohn context, either directly on its DbSet or through an AOMandantRepositoryCore
 * built on it. Writes stamp the audit fields from ADBHistorie before passing the entity to the
 * repository. Insert gets the next contract ID from SelectHoechsteID, and Update restores a
 * missing creator through SelectOne. Apart from InsertOderUpdate, each method logs the innermost
 * exception at error level and rethrows it.
 */
using GalneLor.Model;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    public class AMADBLOFinanzInstitutVertrag
    {
        #region SELECT
        /// <summary>
        /// Looks up the stored contract that matches both key parts of the given entity and ignores
        /// its other fields. Returns null when the context is null or no row matches.
        /// </summary>
        public static AMAMOLOFinanzInstitutVertrag? SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitutVertrag pFinanzInstitutVertrag)
        {
            AMAMOLOFinanzInstitutVertrag? _vertrag = null;

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore? _rep = new(pContextMandantLohn);
                    // The result is materialized with ToList before FirstOrDefault, so if several
                    // rows matched, the first one the repository returned is used.
                    _vertrag = _rep.Select<AMAMOLOFinanzInstitutVertrag>(one => one.AMAFIBCNrHauptsitz == pFinanzInstitutVertrag.AMAFIBCNrHauptsitz && one.AMAFIVID == pFinanzInstitutVertrag.AMAFIVID).ToList().FirstOrDefault();
                }
                return _vertrag;
            }
            catch (Exception _ex)
            {
                // Logs only the innermost exception text, then rethrows so the caller still sees
                // the failure.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        /// <summary>Sucht nach Finanzinstitut-Verträgen</summary>
        /// <returns>Gibt eine Liste mit Finanzinstitut-Verträgen zurück.</returns>
        public static ObservableCollection<AMAMOLOFinanzInstitutVertrag> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts empty, so a null context or a missing table gives an empty collection, never
            // null.
            ObservableCollection<AMAMOLOFinanzInstitutVertrag>? _liste = new();

            try
            {
                if (pContextMandantLohn != null)
                {
                    using AOMandantRepositoryCore? _rep = new(AALGlobal.GLDatenbankMandantConnectionString);
                    // The table-existence check uses a separate repository opened from the global
                    // mandant connection string, not the passed context. That repository is
                    // disposed when the block ends. If the table is absent, nothing is read.
                    if (_rep.TableExist<AMAMOLOFinanzInstitutVertrag>() == true)
                    {
                        // AsNoTracking returns entities that are not attached to the context, so
                        // editing them does not mark them modified there.
                        foreach (AMAMOLOFinanzInstitutVertrag item in pContextMandantLohn.AMAMOLOFinanzInstitutVertrag.AsNoTracking().ToList())
                        {
                            _liste.Add(item);
                        }
                    }
                }

                return _liste;

            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw _ex;
            }
        }

        /// <summary>Sucht alle Verträge für ein Finanzinstitut (via BCNrHauptsitz)</summary>
        /// <returns>Gibt eine Liste mit Finanzinstitut-Verträgen zurück.</returns>
        public static ObservableCollection<AMAMOLOFinanzInstitutVertrag> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pBCNrHauptsitz)
        {
            // Unlike the overload above, this one makes no table-existence check before querying.
            ObservableCollection<AMAMOLOFinanzInstitutVertrag>? _liste = new();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // For example, pBCNrHauptsitz 1234 returns every contract of that head office,
                    // whatever its contract ID.
                    foreach (AMAMOLOFinanzInstitutVertrag item in pContextMandantLohn.AMAMOLOFinanzInstitutVertrag.AsNoTracking().Where(w => w.AMAFIBCNrHauptsitz == pBCNrHauptsitz).ToList())
                    {
                        _liste.Add(item);
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }

            return _liste;
        }
        #endregion

        #region INSERT, UPDATE
        /// <summary>Schreibt ein DB-Datensatz</summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitutVertrag pFinanzInstitutVertrag, bool pNeuModus)
        {
            // Nothing happens on a null context. The value returned by Insert is discarded here.
            if (pContextMandantLohn != null)
            {
                // pNeuModus picks Insert, which assigns a new ID and all four audit stamps, or
                // Update, which keeps the entity's ID.
                if (pNeuModus == true)
                    Insert(pContextMandantLohn, pFinanzInstitutVertrag);
                else
                    Update(pContextMandantLohn, pFinanzInstitutVertrag);
            }
        }

        /// <summary>
        /// Writes only when the head-office number is positive, and otherwise returns silently.
        /// With pAufrufAusMigrationDB true, the modifier fields are left as supplied.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitutVertrag pFinanzInstitutVertrag, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pFinanzInstitutVertrag != null)
            {
                try
                {
                    AOMandantRepositoryCore? _rep = new(pContextMandantLohn);
                    if (pFinanzInstitutVertrag.AMAFIBCNrHauptsitz > 0)
                    {
                        // An empty creator means the entity lacks its creation stamp. The creator
                        // and creation date are copied from the stored row so the update does not
                        // blank them. If no stored row matches, they stay empty.
                        if (string.IsNullOrEmpty(pFinanzInstitutVertrag.AHIErsteller))
                        {
                            AMAMOLOFinanzInstitutVertrag? _finanzInstitutVertrag = AMADBLOFinanzInstitutVertrag.SelectOne(pContextMandantLohn, pFinanzInstitutVertrag);
                            if (_finanzInstitutVertrag != null)
                            {
                                pFinanzInstitutVertrag.AHIErsteller = _finanzInstitutVertrag.AHIErsteller;
                                pFinanzInstitutVertrag.AHIErstellDatum = _finanzInstitutVertrag.AHIErstellDatum;
                                _finanzInstitutVertrag = null;
                            }
                        }
                        // Only ordinary calls get a new modifier stamp. Migration calls keep the
                        // values they bring.
                        if (pAufrufAusMigrationDB == false)
                        {
                            ADBHistorie? _historie = ADBHistorie.SetHistorieForUpdate();
                            if (_historie != null)
                            {
                                pFinanzInstitutVertrag.AHIAenderer = _historie.AHIAenderer;
                                pFinanzInstitutVertrag.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                                _historie = null;
                            }
                        }

                        // The repository's return value is discarded.
                        _ = _rep.Update(pFinanzInstitutVertrag);
                    }
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                    throw _ex;
                }
            }
        }

        /// <summary>
        /// Returns the highest contract ID under the entity's head office, or 0 when it has none.
        /// Only AMAFIBCNrHauptsitz of the argument is used.
        /// </summary>
        public static int SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitutVertrag pFinanzInstitutVertrag)
        {
            int _ret = 0;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // The count check comes first because Max over an empty int sequence throws.
                    // For example, IDs 1, 2 and 5 give 5, so Insert assigns 6. No rows give 0, so
                    // the first contract gets ID 1. Gaps are never refilled.
                    if (pContextMandantLohn.AMAMOLOFinanzInstitutVertrag.Where(_vertrag => _vertrag.AMAFIBCNrHauptsitz == pFinanzInstitutVertrag.AMAFIBCNrHauptsitz).Select(_vertrag => _vertrag.AMAFIVID).Count() > 0)
                        _ret = pContextMandantLohn.AMAMOLOFinanzInstitutVertrag.Where(_vertrag => _vertrag.AMAFIBCNrHauptsitz == pFinanzInstitutVertrag.AMAFIBCNrHauptsitz).Select(_vertrag => _vertrag.AMAFIVID).Max();
                }
                return _ret;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }


        /// <summary>Schreibt ein DB-Datensatz</summary>
        /// <returns>Der geschriebene Datensatz, bzw. null</returns>
        public static AMAMOLOFinanzInstitutVertrag? Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitutVertrag pFinanzInstitutVertrag)
        {
            AMAMOLOFinanzInstitutVertrag? _finanzInstitutVertrag = null;
            // Returns null without writing when the context or entity is null or the head-office
            // number is not positive.
            if (pContextMandantLohn != null && pFinanzInstitutVertrag != null && pFinanzInstitutVertrag.AMAFIBCNrHauptsitz > 0)
            {
                try
                {
                    AOMandantRepositoryCore? _rep = new(pContextMandantLohn);
                    // Overwrites any ID the caller set. The new ID is one above the current
                    // maximum for the same head office.
                    pFinanzInstitutVertrag.AMAFIVID = AMADBLOFinanzInstitutVertrag.SelectHoechsteID(pContextMandantLohn, pFinanzInstitutVertrag) + 1;

                    // All four audit fields come from one insert stamp, so a new record starts
                    // with creator and modifier equal.
                    ADBHistorie? _historie = ADBHistorie.SetHistorieForInsert();
                    pFinanzInstitutVertrag.AHIErsteller = _historie.AHIErsteller;
                    pFinanzInstitutVertrag.AHIErstellDatum = _historie.AHIErstellDatum;
                    pFinanzInstitutVertrag.AHIAenderer = _historie.AHIAenderer;
                    pFinanzInstitutVertrag.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                    _historie = null;

                    // The returned record is whatever the repository's Insert gives back.
                    _finanzInstitutVertrag = _rep.Insert(pFinanzInstitutVertrag);
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                    throw _ex;
                }
            }
            return _finanzInstitutVertrag;
        }

        /// <summary>Schreibt ein Liste der DB-Datensatz</summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOFinanzInstitutVertrag> pList, bool pSetHistorieFelder = true)
        {
            // No IDs are assigned here, so each entry keeps the AMAFIVID it already carries.
            try
            {
                if (pContextMandantLohn != null && pList != null && pList.Count > 0)
                {
                    // Passing false keeps the audit values already in the entries.
                    if (pSetHistorieFelder == true)
                    {
                        // One stamp is taken and shared, so every entry in the list gets the same
                        // user and time.
                        ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOFinanzInstitutVertrag? one in pList)
                        {
                            one.AHIErsteller = _historie.AHIErsteller;
                            one.AHIErstellDatum = _historie.AHIErstellDatum;
                            one.AHIAenderer = _historie.AHIAenderer;
                            one.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                        }
                        _historie = null;
                    }

                    AOMandantRepositoryCore _rep = new(pContextMandantLohn);
                    // If the table does not exist, the list is not written and no error is raised.
                    // Entries stamped above keep their new audit values.
                    if (_rep.TableExist<AMAMOLOFinanzInstitutVertrag>() == true)
                        _rep.InsertList(pList);
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw _ex;
            }
        }
        #endregion

        #region DELETE
        /// <summary>
        /// Deletes the given contract through the repository. Null arguments are ignored.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitutVertrag pFinanzInstitutVertrag)
        {
            try
            {
                if (pContextMandantLohn != null && pFinanzInstitutVertrag != null)
                {
                    AOMandantRepositoryCore _rep = new(pContextMandantLohn);
                    // Both key parts must be positive. An entity with ID 0, such as one not yet
                    // inserted, is not deleted.
                    if (pFinanzInstitutVertrag.AMAFIBCNrHauptsitz > 0 && pFinanzInstitutVertrag.AMAFIVID > 0)
                        _rep.Delete(pFinanzInstitutVertrag);
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }
        #endregion

    }
}
