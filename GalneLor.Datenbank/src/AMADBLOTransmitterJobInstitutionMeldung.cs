/*
 * Static data-access helpers for the message rows belonging to a transmitter job institution in
 * the per-client payroll EF Core context. A row is keyed by year, job ID, job-institution ID and
 * message ID. Some reads query the context's DbSet directly with AsNoTracking; the others, and all
 * writes, go through an AOMandantRepositoryCore created fresh for each call. Insert asks
 * SelectHoechsteMID for the next message ID, so IDs count up separately within each
 * year/job/institution triple. Update may call SelectOne to restore the creator fields. A caught
 * exception has its innermost cause logged through AALGlobalLog and is then thrown again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Holds no state; every method receives the context it works on, so calls can be made in any
    /// order.
    /// </summary>
    public class AMADBLOTransmitterJobInstitutionMeldung
    {
        /// <summary>
        /// Returns how many messages of the given type exist for the institution's year, job and
        /// job-institution. The result is a count, not a flag, and is 0 when the context or
        /// institution is null. The message type enum is compared as its int value, so it must
        /// match the stored column.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp pMeldungsTyp)
        {
            int lRetValue = 0;
            try
            {
                if (pContextMandantLohn != null && pTransmitterJobInstitution != null)
                {
                    // The Select before Count does not change the number; the count is computed by
                    // the database.
                    lRetValue = pContextMandantLohn.AMAMOLOTransmitterJobInstitutionMeldung.
                            AsNoTracking()
                            .Where(_transmitterInstitutionMeldung =>
                                _transmitterInstitutionMeldung.AMAKJJahr == pTransmitterJobInstitution.AMAKJJahr &&
                                _transmitterInstitutionMeldung.AMATKJobID == pTransmitterJobInstitution.AMATKJobID &&
                                _transmitterInstitutionMeldung.AMATIJobInstitutionID ==
                                pTransmitterJobInstitution.AMATIJobInstitutionID &&
                                _transmitterInstitutionMeldung.AMATKMMeldungsTyp == (int)pMeldungsTyp)
                            .Select(_transmitterInstitutionMeldung => _transmitterInstitutionMeldung.AMATKMMeldungID)
                            .Count()
                        ;
                }

                return lRetValue;
            }
            catch (Exception ePException)
            {
                // GetBaseException puts the innermost exception's text in the log, while the
                // exception caught at the top is the one thrown on.
                AALGlobalLog.Write(TraceLevel.Error, ePException.GetBaseException().ToString(), true);
                throw ePException;
            }
        }

        /// <summary>
        /// Looks up one row by the full four-part key of the passed record. Its other fields are
        /// ignored. Returns null when nothing matches or either argument is null.
        /// </summary>
        public static AMAMOLOTransmitterJobInstitutionMeldung SelectOne(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOTransmitterJobInstitutionMeldung pTransmitterJobInstitutionMeldung)
        {
            try
            {
                if (pContextMandantLohn != null && pTransmitterJobInstitutionMeldung != null)
                {
                    AOMandantRepositoryCore lContextMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (var lOne in lContextMandantRepository.Select<AMAMOLOTransmitterJobInstitutionMeldung>(one =>
                                 one.AMAKJJahr == pTransmitterJobInstitutionMeldung.AMAKJJahr &&
                                 one.AMATKJobID == pTransmitterJobInstitutionMeldung.AMATKJobID &&
                                 one.AMATIJobInstitutionID ==
                                 pTransmitterJobInstitutionMeldung.AMATIJobInstitutionID &&
                                 one.AMATKMMeldungID == pTransmitterJobInstitutionMeldung.AMATKMMeldungID).ToList())
                    {
                        // Returning inside the first loop pass yields the first match, like
                        // FirstOrDefault. With a unique key there is at most one.
                        return lOne;
                    }
                }

                return null;
            }
            catch (Exception ePException)
            {
                AALGlobalLog.Write(TraceLevel.Error, ePException.GetBaseException().ToString(), true);
                throw ePException;
            }
        }

        /// <summary>
        /// Returns every row untracked, so edits to the returned objects are not saved by the
        /// context. If TableExist reports the table missing, an empty collection comes back instead
        /// of a query error.
        /// </summary>
        public static ObservableCollection<AMAMOLOTransmitterJobInstitutionMeldung> SelectAll(
            AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOTransmitterJobInstitutionMeldung> lListe =
                new ObservableCollection<AMAMOLOTransmitterJobInstitutionMeldung>();
            try
            {
                if (pContextMandantLohn != null &&
                    new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOTransmitterJobInstitutionMeldung>())
                {
                    lListe = new ObservableCollection<AMAMOLOTransmitterJobInstitutionMeldung>(
                        pContextMandantLohn.AMAMOLOTransmitterJobInstitutionMeldung.AsNoTracking().ToList());
                }

                return lListe;
            }
            catch (Exception ePException)
            {
                AALGlobalLog.Write(TraceLevel.Error, ePException.GetBaseException().ToString());
                throw ePException;
            }
        }

        /// <summary>
        /// Returns all messages of one job institution, newest first.
        /// </summary>
        public static ObservableCollection<AMAMOLOTransmitterJobInstitutionMeldung> SelectAll(
            AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            ObservableCollection<AMAMOLOTransmitterJobInstitutionMeldung> lListe =
                new ObservableCollection<AMAMOLOTransmitterJobInstitutionMeldung>();
            try
            {
                if (pContextMandantLohn != null && pTransmitterJobInstitution != null)
                {
                    AOMandantRepositoryCore lContextMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                            
                    if (pTransmitterJobInstitution != null)
                    {
                        // ToList runs before Where, so the whole table is loaded and filtered in
                        // memory. The cost grows with all rows, not only this institution's.
                        List<AMAMOLOTransmitterJobInstitutionMeldung> lWhereList =
                            lContextMandantRepository.Select<AMAMOLOTransmitterJobInstitutionMeldung>().ToList()
                                .Where(w => w.AMAKJJahr == pTransmitterJobInstitution.AMAKJJahr &&
                                            w.AMATKJobID == pTransmitterJobInstitution.AMATKJobID &&
                                            w.AMATIJobInstitutionID == pTransmitterJobInstitution.AMATIJobInstitutionID
                                ).ToList();
    
                        // Sorts by creation date descending, then by AMATKMCode ascending. For
                        // example, two rows with the same date and codes "B" and "A" come out as
                        // A, then B.
                        var lOrderAndThenOrder = lWhereList.OrderByDescending(o => o.AHIErstellDatum).ThenBy(o => o.AMATKMCode);
                        // The collection is still empty at this point, so Clear only guarantees
                        // the result holds just the sorted rows.
                        lListe.Clear();
    
                        foreach (var lOne in lOrderAndThenOrder)
                        {
                            lListe.Add(lOne);
                        }
                    }
                }

                return lListe;
            }
            catch (Exception ePException)
            {
                AALGlobalLog.Write(TraceLevel.Error, ePException.GetBaseException().ToString(), true);
                throw ePException;
            }
        }

        /// <summary>
        /// Returns the highest message ID stored for the year, job and job-institution of the
        /// passed record, or 0 when there are none. Example: stored IDs 1, 2 and 5 give 5.
        /// </summary>
        public static int SelectHoechsteMID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstitutionMeldung pTransmitterJobInstitutionMeldung)
        {
            int lRetValue = 0;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // Max over an empty sequence of non-nullable ints throws, so the existence
                    // check must come first. This costs two round trips with the same filter.
                    if (pContextMandantLohn.AMAMOLOTransmitterJobInstitutionMeldung
                            .Where(_transmitterJobInstitutionMeldung =>
                                _transmitterJobInstitutionMeldung.AMAKJJahr == pTransmitterJobInstitutionMeldung.AMAKJJahr &&
                                _transmitterJobInstitutionMeldung.AMATKJobID == pTransmitterJobInstitutionMeldung.AMATKJobID &&
                                _transmitterJobInstitutionMeldung.AMATIJobInstitutionID == pTransmitterJobInstitutionMeldung.AMATIJobInstitutionID)
                            .Select(_transmitterJobInstitutionMeldung => _transmitterJobInstitutionMeldung.AMATKMMeldungID).Count() > 0)
                    {
                        lRetValue = pContextMandantLohn.AMAMOLOTransmitterJobInstitutionMeldung
                            .Where(_transmitterJobInstitutionMeldung =>
                                _transmitterJobInstitutionMeldung.AMAKJJahr == pTransmitterJobInstitutionMeldung.AMAKJJahr &&
                                _transmitterJobInstitutionMeldung.AMATKJobID == pTransmitterJobInstitutionMeldung.AMATKJobID &&
                                _transmitterJobInstitutionMeldung.AMATIJobInstitutionID == pTransmitterJobInstitutionMeldung.AMATIJobInstitutionID)
                            .Select(_transmitterJobInstitutionMeldung => _transmitterJobInstitutionMeldung.AMATKMMeldungID).Max();
                    }
                }

                return lRetValue;
            }
            catch (Exception ePException)
            {
                AALGlobalLog.Write(TraceLevel.Error, ePException.GetBaseException().ToString());
                throw ePException;
            }
        }

        /// <summary>
        /// Adds a new message and returns what the repository's Insert returns. With a null context
        /// or record nothing is written and null is returned.
        /// </summary>
        public static AMAMOLOTransmitterJobInstitutionMeldung Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstitutionMeldung pTransmitterJobInstitutionMeldung)
        {
            AMAMOLOTransmitterJobInstitutionMeldung lRetValue = null;
            if (pContextMandantLohn != null && pTransmitterJobInstitutionMeldung != null)
            {
                try
                {
                    AOMandantRepositoryCore lContextMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Takes the next free ID within the triple: the IDs 1, 2, 5 give 6, and a
                    // first message gets 1. Two inserts for the same triple running at once could
                    // both read the same maximum.
                    pTransmitterJobInstitutionMeldung.AMATKMMeldungID = SelectHoechsteMID(pContextMandantLohn, pTransmitterJobInstitutionMeldung) + 1;
                    // The description is passed through AALGlobal.TextAbschneiden with the limit
                    // 250 before saving.
                    pTransmitterJobInstitutionMeldung.AMATKMBeschreibung = AALGlobal.TextAbschneiden(pTransmitterJobInstitutionMeldung.AMATKMBeschreibung, 250);
                    // A single history snapshot fills all four history fields, so creator and last
                    // modifier start out the same.
                    ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();
                    pTransmitterJobInstitutionMeldung.AHIErsteller = lHistorie.AHIErsteller;
                    pTransmitterJobInstitutionMeldung.AHIErstellDatum = lHistorie.AHIErstellDatum;
                    pTransmitterJobInstitutionMeldung.AHIAenderer = lHistorie.AHIAenderer;
                    pTransmitterJobInstitutionMeldung.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
                    lHistorie = null;
                    lRetValue = lContextMandantRepository.Insert(pTransmitterJobInstitutionMeldung);
                }
                catch (Exception ePException)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ePException.GetBaseException().ToString());
                    throw ePException;
                }
            }

            return (lRetValue);
        }

        /// <summary>
        /// Bulk-inserts the list. Unlike Insert, it assigns no message IDs and leaves descriptions
        /// unchanged, so each item goes in with the ID and text it already carries. A null or empty
        /// list does nothing.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn,
            List<AMAMOLOTransmitterJobInstitutionMeldung> pList, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pList != null && pList.Count > 0)
                {
                    // One snapshot is shared by all items, so they all get the same creator and
                    // timestamps. Passing false keeps whatever history values the caller set.
                    if (pSetHistorieFelder)
                    {
                        ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();

                        foreach (var lOne in pList)
                        {
                            lOne.AHIErsteller = lHistorie.AHIErsteller;
                            lOne.AHIErstellDatum = lHistorie.AHIErstellDatum;
                            lOne.AHIAenderer = lHistorie.AHIAenderer;
                            lOne.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
                        }

                        lHistorie = null;
                    }

                    AOMandantRepositoryCore lContextMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // When the table does not exist the list is not saved and no error is raised.
                    // The history fields on the items have been overwritten by then all the same.
                    if (lContextMandantRepository.TableExist<AMAMOLOTransmitterJobInstitutionMeldung>())
                    {
                        lContextMandantRepository.InsertList(pList);
                    }
                }
            }
            catch (Exception ePException)
            {
                AALGlobalLog.Write(TraceLevel.Error, ePException.GetBaseException().ToString());
                throw ePException;
            }
        }

        /// <summary>
        /// Saves changes to an existing message. Nothing happens unless all four key parts are
        /// greater than zero.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOTransmitterJobInstitutionMeldung pTransmitterJobInstitutionMeldung, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pTransmitterJobInstitutionMeldung != null)
            {
                try
                {
                    AOMandantRepositoryCore lContextMandantRepository =
                        new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pTransmitterJobInstitutionMeldung.AMAKJJahr > 0 &&
                        pTransmitterJobInstitutionMeldung.AMATKJobID > 0 &&
                        pTransmitterJobInstitutionMeldung.AMATIJobInstitutionID > 0 &&
                        pTransmitterJobInstitutionMeldung.AMATKMMeldungID > 0)
                    {
                        // An empty creator would otherwise be written back as empty. The stored
                        // row is read to copy its creator and creation date onto the incoming
                        // object. If no stored row is found, the fields stay empty.
                        if (string.IsNullOrEmpty(pTransmitterJobInstitutionMeldung.AHIErsteller))
                        {
                            AMAMOLOTransmitterJobInstitutionMeldung _MeldungDb = SelectOne(pContextMandantLohn,
                                pTransmitterJobInstitutionMeldung);

                            if (_MeldungDb != null)
                            {
                                pTransmitterJobInstitutionMeldung.AHIErsteller = _MeldungDb.AHIErsteller;
                                pTransmitterJobInstitutionMeldung.AHIErstellDatum = _MeldungDb.AHIErstellDatum;
                                _MeldungDb = null;
                            }
                        }

                        // Migration calls skip the update stamp and keep the modifier and change
                        // date they arrive with.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie lHistorie = ADBHistorie.SetHistorieForUpdate();

                            // A null snapshot leaves the modifier fields as they came in instead
                            // of failing.
                            if (lHistorie != null)
                            {
                                pTransmitterJobInstitutionMeldung.AHIAenderer = lHistorie.AHIAenderer;
                                pTransmitterJobInstitutionMeldung.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
                                lHistorie = null;
                            }
                        }

                        // The whole object is handed to the repository, so every field it carries
                        // is written, including any left at default values.
                        lContextMandantRepository.Update(pTransmitterJobInstitutionMeldung);
                    }
                }
                catch (Exception ePException)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ePException.GetBaseException().ToString(), true);
                    throw ePException;
                }
            }
        }
    }
}
