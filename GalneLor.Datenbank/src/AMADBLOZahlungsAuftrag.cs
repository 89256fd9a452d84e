/*
 * Reads and writes payment orders (AMAMOLOZahlungsAuftrag) in a client payroll context through
 * static methods. Some methods query the context's set directly with AsNoTracking, and others go
 * through an AOMandantRepositoryCore created for each call. Reads return counts, a single order or
 * observable collections, and some of these are filled with the order's payouts and employee
 * advances from AMADBLOLohndatenMitarbeiterAuszahlung and AMADBLOMitarbeiterVorschuss. Writes
 * stamp history fields from ADBHistorie: Insert derives the new key from SelectHoechsteID, and
 * Loeschen releases linked payouts and advances before deleting an open order. Every method except
 * InsertOderUpdate catches exceptions, logs them through AALGlobalLog and rethrows them, and a
 * null context makes each method return its default (0, null or an empty collection) or do
 * nothing.
 */
#pragma warning disable
using GalneLor.Global;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Holds no state; each method takes the context it works on, so the caller decides the
    /// context's lifetime and which changes share it.
    /// </summary>
    public class AMADBLOZahlungsAuftrag
    {
        /// <summary>
        /// Counts the stored orders whose key equals the given order's key, so 0 means the key is
        /// not stored yet. With a null context or a null order no query runs and 0 is returned.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, GalneLor.Model.AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            int result = 0;

            try
            {
                if (pContextMandantLohn != null && pZahlungsAuftrag != null)
                {
                    // Runs as a single count query, without loading or tracking any order.
                    result = pContextMandantLohn.AMAMOLOZahlungsAuftrag.AsNoTracking()
                        .Where(_zahlungsAuftrag => _zahlungsAuftrag.AMAZAZahlungsAuftragID == pZahlungsAuftrag.AMAZAZahlungsAuftragID)
                        .Select(_zahlungsAuftrag => _zahlungsAuftrag.AMAZAZahlungsAuftragID).Count();
                }
                
                return result;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Counts the orders that use the given financial institution account. The default status
        /// "NichtDefiniert" counts orders of every status, and any other status counts only orders
        /// with that status. An account key of 0 or less gives 0.
        /// </summary>
        public static int CheckExistFinanzInstitutKonto(AOMandantLohnContextCore pContextMandantLohn, int pFinanzInstitutKontoID, 
            GalneLor.Model.AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus pZahlungsAuftragStatus = GalneLor.Model.AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.NichtDefiniert)
        {
            int result = 0;

            try
            {
                if (pContextMandantLohn != null && pFinanzInstitutKontoID > 0)
                {
                    // Example: with account 7, NichtDefiniert counts every order on account 7,
                    // while offen counts only those whose stored AMAZAStatus equals the integer
                    // value of offen.
                    if (pZahlungsAuftragStatus == GalneLor.Model.AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.NichtDefiniert)
                    {
                        result = pContextMandantLohn.AMAMOLOZahlungsAuftrag.AsNoTracking()
                            .Where(_zahlungsAuftrag => _zahlungsAuftrag.AMAFIKID == pFinanzInstitutKontoID)
                            .Select(_zahlungsAuftrag => _zahlungsAuftrag.AMAZAZahlungsAuftragID).Count();
                    }
                    else
                    {
                        result = pContextMandantLohn.AMAMOLOZahlungsAuftrag.AsNoTracking()
                            .Where(_zahlungsAuftrag => _zahlungsAuftrag.AMAFIKID == pFinanzInstitutKontoID && _zahlungsAuftrag.AMAZAStatus == (int)pZahlungsAuftragStatus)
                            .Select(_zahlungsAuftrag => _zahlungsAuftrag.AMAZAZahlungsAuftragID).Count();
                    }                    
                }

                return result;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first order the repository yields for the given order's key, or null when
        /// nothing matches or the context is null. Only the key of pZahlungsAuftrag is read.
        /// </summary>
        public static GalneLor.Model.AMAMOLOZahlungsAuftrag SelectOne(AOMandantLohnContextCore pContextMandantLohn, GalneLor.Model.AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The loop returns on its first pass, so at most one order comes back and no
                    // ordering among matches is applied.
                    foreach (var one in _repository.Select<GalneLor.Model.AMAMOLOZahlungsAuftrag>(one => one.AMAZAZahlungsAuftragID == pZahlungsAuftrag.AMAZAZahlungsAuftragID))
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

        /// <summary>
        /// Newest here means highest key, not latest creation date. Because Insert assigns the
        /// highest key plus one, this is the order most recently added through Insert. Returns null
        /// for an empty table or a null context.
        /// </summary>
        public static GalneLor.Model.AMAMOLOZahlungsAuftrag SelectOneNeusterZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    return _repository.Select<GalneLor.Model.AMAMOLOZahlungsAuftrag>()
                        .OrderByDescending(o => o.AMAZAZahlungsAuftragID).FirstOrDefault();
                }

                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Loads one order by key and attaches its payouts and advances. A list is replaced only
        /// when its lookup finds entries; otherwise it stays as loaded, unlike the status overload
        /// of SelectAllInklusivAuszahlungsDetails, which then sets empty lists.
        /// </summary>
        public static GalneLor.Model.AMAMOLOZahlungsAuftrag SelectOneInklusivAuszahlungsDetails(AOMandantLohnContextCore pContextMandantLohn, GalneLor.Model.AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // ToList reads the order query completely before the loop, so the nested
                    // lookups below run their own queries on the same context only after this one
                    // has finished.
                    foreach (var one in _repository.Select<GalneLor.Model.AMAMOLOZahlungsAuftrag>(one => one.AMAZAZahlungsAuftragID == pZahlungsAuftrag.AMAZAZahlungsAuftragID).ToList())
                    {
                        // Lohndaten Mitarbeiter inklusive Kassendaten
                        List<GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung> _lohnData = new List<GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung>
                            (AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesZahlauftrag(pContextMandantLohn, one.AMAZAZahlungsAuftragID));

                        if (_lohnData != null && _lohnData.Count > 0)
                        {
                            one.ListLohndatenMitarbeiterAuszahlung = new List<GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung>(_lohnData);
                        }

                        // Forderungen/Vorschuss Mitarbeiter inklusive Kassendaten
                        List<GalneLor.Model.AMAMOLOMitarbeiterVorschuss> _vorschuss = new List<GalneLor.Model.AMAMOLOMitarbeiterVorschuss>
                            (AMADBLOMitarbeiterVorschuss.SelectAllVorschussEinesZahlauftrag(pContextMandantLohn, one.AMAZAZahlungsAuftragID));

                        if (_vorschuss != null && _vorschuss.Count > 0)
                        {
                            one.ListMitarbeiterVorschuss = new List<GalneLor.Model.AMAMOLOMitarbeiterVorschuss>(_vorschuss);
                        }

                        // Only the first matching order is filled and returned.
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

        /// <summary>
        /// Returns an empty collection rather than null when the context is null or TableExist
        /// reports the table as missing.
        /// </summary>
        public static ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag> result = new ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (_repository.TableExist<GalneLor.Model.AMAMOLOZahlungsAuftrag>())
                    {
                        // The whole table is loaded first and then sorted by AMAZABezeichnung in
                        // memory, because OrderBy follows ToList.
                        foreach (GalneLor.Model.AMAMOLOZahlungsAuftrag one in pContextMandantLohn.AMAMOLOZahlungsAuftrag.AsNoTracking()
                            .ToList().OrderBy(o => o.AMAZABezeichnung))
                        {
                            result.Add(one);
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns the orders in the given status sorted by AMAZABezeichnung.
        /// ListLohndatenMitarbeiterAuszahlung and ListMitarbeiterVorschuss are set on every order,
        /// as empty lists when nothing is found, so callers can iterate them without null checks.
        /// </summary>
        public static ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag> SelectAllInklusivAuszahlungsDetails(AOMandantLohnContextCore pContextMandantLohn,
            GalneLor.Model.AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus pZahlungsAuftragStatus)
        {
            ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag> result = new ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The status filter runs in the database, and the sort runs in memory after
                    // ToList. Each order then triggers two further lookups, so 10 orders lead to 1
                    // + 20 queries.
                    foreach (GalneLor.Model.AMAMOLOZahlungsAuftrag one in pContextMandantLohn.AMAMOLOZahlungsAuftrag.AsNoTracking()
                        .Where(w => w.AMAZAStatus == (int)pZahlungsAuftragStatus).ToList().OrderBy(o => o.AMAZABezeichnung))
                    {
                        // Lohndaten Mitarbeiter inklusive Kassendaten
                        List<GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung> _lohnData = new List<GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung>
                            (AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesZahlauftrag(pContextMandantLohn, one.AMAZAZahlungsAuftragID));

                        if (_lohnData != null && _lohnData.Count > 0)
                        {
                            one.ListLohndatenMitarbeiterAuszahlung = new List<GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung>(_lohnData);
                        }
                        else
                        {
                            one.ListLohndatenMitarbeiterAuszahlung = new List<GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung>();
                        }


                        // Forderungen/Vorschuss Mitarbeiter inklusive Kassendaten
                        List<GalneLor.Model.AMAMOLOMitarbeiterVorschuss> _vorschuss = new List<GalneLor.Model.AMAMOLOMitarbeiterVorschuss>
                            (AMADBLOMitarbeiterVorschuss.SelectAllVorschussEinesZahlauftrag(pContextMandantLohn, one.AMAZAZahlungsAuftragID));

                        if (_vorschuss != null && _vorschuss.Count > 0)
                        {
                            one.ListMitarbeiterVorschuss = new List<GalneLor.Model.AMAMOLOMitarbeiterVorschuss>(_vorschuss);
                        }
                        else
                        {
                            one.ListMitarbeiterVorschuss = new List<GalneLor.Model.AMAMOLOMitarbeiterVorschuss>();
                        }

                        result.Add(one);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Returns settled orders (status erledigt or gutschrift), newest AMAZAErstellungsDatum
        /// first. No payouts or advances are loaded here, so both lists stay as the query returns
        /// them.
        /// </summary>
        public static ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag> SelectAllInklusivAuszahlungsDetails(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag> result = new ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    foreach (GalneLor.Model.AMAMOLOZahlungsAuftrag one in pContextMandantLohn.AMAMOLOZahlungsAuftrag.AsNoTracking()
                        .Where(w => w.AMAZAStatus == (int)GalneLor.Model.AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.erledigt ||
                                    w.AMAZAStatus == (int)GalneLor.Model.AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.gutschrift).ToList()
                        .OrderByDescending(o => o.AMAZAErstellungsDatum))
                    {
                        result.Add(one);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the orders linked to the posting document key, ordered by their own key. A key
        /// with no linked orders gives an empty collection, but a null context gives null, unlike
        /// the other list methods.
        /// </summary>
        public static ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag> SelectAllZahlungsauftraegeEinesBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn, int pBuchungsbelegID)
        {
            ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag> result = null;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Orders whose AMABBBelegID is null never match any key passed in.
                    result = new ObservableCollection<GalneLor.Model.AMAMOLOZahlungsAuftrag>(pContextMandantLohn.AMAMOLOZahlungsAuftrag.AsNoTracking()
                        .Where(whereClause => whereClause.AMABBBelegID == pBuchungsbelegID).ToList().OrderBy(oderBy => oderBy.AMAZAZahlungsAuftragID));
                }

                return result;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns the largest stored key, or 0 when the table is empty or the context is null.
        /// </summary>
        public static int SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn)
        {
            int result = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Max over an empty sequence of int throws InvalidOperationException, so the
                    // count check comes first and the empty case keeps 0. This costs two queries.
                    if (pContextMandantLohn.AMAMOLOZahlungsAuftrag.Select(_item => _item.AMAZAZahlungsAuftragID).Count() > 0)
                    {
                        result = pContextMandantLohn.AMAMOLOZahlungsAuftrag.Select(_item => _item.AMAZAZahlungsAuftragID).Max();
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Dispatches on pNeuModus. Insert writes the new key into pZahlungsAuftrag itself, while
        /// Insert's return value is not passed on. There is no try block here, because Insert and
        /// Update log and rethrow on their own.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, GalneLor.Model.AMAMOLOZahlungsAuftrag pZahlungsAuftrag, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pZahlungsAuftrag);
                }
                else
                {
                    Update(pContextMandantLohn, pZahlungsAuftrag);
                }
            }
        }

        /// <summary>
        /// Writes an existing order back, and an order whose key is 0 or less is ignored without
        /// error. With pAufrufAusMigrationDB, the change fields are kept as they arrive instead of
        /// being stamped with the current change history.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, GalneLor.Model.AMAMOLOZahlungsAuftrag pZahlungsAuftrag, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pZahlungsAuftrag != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pZahlungsAuftrag.AMAZAZahlungsAuftragID > 0)
                    {
                        #region Historie

                        // An order without a creator gets the creator and creation date from the
                        // stored row, so the update does not overwrite them with empty values. If
                        // no stored row is found, these fields stay as they are.
                        if (string.IsNullOrEmpty(pZahlungsAuftrag.AHIErsteller))
                        {
                            GalneLor.Model.AMAMOLOZahlungsAuftrag _data = SelectOne(pContextMandantLohn, pZahlungsAuftrag);

                            if (_data != null)
                            {
                                pZahlungsAuftrag.AHIErsteller = _data.AHIErsteller;
                                pZahlungsAuftrag.AHIErstellDatum = _data.AHIErstellDatum;

                                _data = null;
                            }
                        }

                        if (!pAufrufAusMigrationDB)
                        {
                            // Update Änderungs-Historie
                            ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                            if (_historie != null)
                            {
                                pZahlungsAuftrag.AHIAenderer = _historie.AHIAenderer;
                                pZahlungsAuftrag.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                                _historie = null;
                            }

                        }

                        #endregion Historie

                        _repository.Update<GalneLor.Model.AMAMOLOZahlungsAuftrag>(pZahlungsAuftrag);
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
        /// Releases every order linked to the posting document. Each order goes back to status
        /// erledigt, loses its posting date and document link, and gets the current change stamp.
        /// The orders are read with AsNoTracking and written one by one through the repository.
        /// </summary>
        public static void UpdateStatusAndBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn, GalneLor.Model.AMAMOLOBuchungsbeleg pBuchungsbeleg)
        {
            if (pContextMandantLohn != null && pBuchungsbeleg != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (var one in new List<GalneLor.Model.AMAMOLOZahlungsAuftrag>(SelectAllZahlungsauftraegeEinesBuchungsbeleg(pContextMandantLohn, pBuchungsbeleg.AMABBBelegID)))
                    {
                        // The status is forced to erledigt whatever it was before, so an order in
                        // gutschrift also becomes erledigt.
                        one.AMAZAStatus = (int)GalneLor.Model.AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.erledigt;
                        one.AMAZAVerbuchungsDatum = null;
                        one.AMABBBelegID = null;
                        one.Buchungsbeleg = null;

                        // Update Änderungs-Historie
                        ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                        if (_historie != null)
                        {
                            one.AHIAenderer = _historie.AHIAenderer;
                            one.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                            _historie = null;
                        }

                        // The clone keeps the financial institution account so it can be put back
                        // after the update. FinanzInstitutKonto is null only while Update runs,
                        // and afterwards the in-memory order holds the account object taken from
                        // _clone.
                        GalneLor.Model.AMAMOLOZahlungsAuftrag _clone = one.DeepClone<GalneLor.Model.AMAMOLOZahlungsAuftrag>();
                        one.FinanzInstitutKonto = null;

                        _repository.Update<GalneLor.Model.AMAMOLOZahlungsAuftrag>(one);
                        one.FinanzInstitutKonto = _clone.FinanzInstitutKonto;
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
        /// Adds a new order and returns what the repository's Insert returns, or null when the
        /// context or the order is null. The caller's object is changed: it gets a new key, a new
        /// ISO 20022 payment id and all four history fields.
        /// </summary>
        public static GalneLor.Model.AMAMOLOZahlungsAuftrag Insert(AOMandantLohnContextCore pContextMandantLohn, GalneLor.Model.AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            GalneLor.Model.AMAMOLOZahlungsAuftrag _result = null;

            if (pContextMandantLohn != null && pZahlungsAuftrag != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The key is the highest stored key plus one: stored keys 3, 8 and 41 give 42,
                    // and an empty table gives 1.
                    pZahlungsAuftrag.AMAZAZahlungsAuftragID = SelectHoechsteID(pContextMandantLohn) + 1;

                    // Format "N" writes the GUID as 32 hexadecimal digits without hyphens or
                    // braces, and a new one is created on every insert.
                    pZahlungsAuftrag.AMAZAISO20022GuidZahlID = Guid.NewGuid().ToString("N");

                    // All four history fields come from this one stamp, and the result is used
                    // without a null check, unlike SetHistorieForUpdate in Update.
                    ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();

                    pZahlungsAuftrag.AHIErsteller = _historie.AHIErsteller;
                    pZahlungsAuftrag.AHIErstellDatum = _historie.AHIErstellDatum;
                    pZahlungsAuftrag.AHIAenderer = _historie.AHIAenderer;
                    pZahlungsAuftrag.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                    _historie = null;

                    _result = _repository.Insert<GalneLor.Model.AMAMOLOZahlungsAuftrag>(pZahlungsAuftrag);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }

            return _result;
        }

        /// <summary>
        /// Inserts the given orders as they are: unlike Insert, no keys or ISO 20022 ids are
        /// assigned, so whatever the orders carry is inserted unchanged. A null or empty list does
        /// nothing.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<GalneLor.Model.AMAMOLOZahlungsAuftrag> pList, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pList != null && pList.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        // One stamp is taken before the loop, so every order in the list gets
                        // identical creator and change values. With pSetHistorieFelder false, the
                        // history fields already on the orders are kept.
                        var _historie = ADBHistorie.SetHistorieForInsert();

                        foreach (var one in pList)
                        {
                            one.AHIErsteller = _historie.AHIErsteller;
                            one.AHIErstellDatum = _historie.AHIErstellDatum;
                            one.AHIAenderer = _historie.AHIAenderer;
                            one.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                        }

                        _historie = null;
                    }

                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // When TableExist reports the table as missing, nothing is inserted and no
                    // error is raised, although the history fields above have already been written
                    // into the orders in the list.
                    if (_repository.TableExist<GalneLor.Model.AMAMOLOZahlungsAuftrag>())
                    {
                        _repository.InsertList<GalneLor.Model.AMAMOLOZahlungsAuftrag>(pList);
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
        /// Deletes an order only when its key is above 0 and its status is offen. A null order, or
        /// an order in any other status, is left alone without error.
        /// </summary>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, GalneLor.Model.AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            // The returned values keep these initial settings on every path, so they do not show
            // whether a delete took place. Errors reach the caller only as the rethrown exception.
            AALStrukTest _result = new AALStrukTest
            {
                Count = null,
                Flag = false,
                Message = string.Empty,
            };

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pZahlungsAuftrag != null && pZahlungsAuftrag.AMAZAZahlungsAuftragID > 0 && 
                        pZahlungsAuftrag.AMAZAStatus == (int)GalneLor.Model.AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.offen)
                    {
                        #region Lohn-Mitarbeiter/Vorschuss

                        // Status und Zahlungsauftrag auf Null setzen damit der Lohndaten-Mitarbeiter bzw. der Vorschuss-Mitarbeiter bei der Neuerstellung mit aufgenommen wird
                        AMADBLOLohndatenMitarbeiterAuszahlung.UpdateStatusAndZahlungsauftrag(pContextMandantLohn, pZahlungsAuftrag);
                        // Both releases run before the delete and use the order passed in. The
                        // status checked above is the one on that object, not a value read again
                        // from the database.
                        AMADBLOMitarbeiterVorschuss.UpdateStatusAndZahlungsauftrag(pContextMandantLohn, pZahlungsAuftrag);

                        #endregion Lohn-Mitarbeiter/Vorschuss

                        // ZAHLUNGSAUFTRAG löschen
                        _repository.Delete<GalneLor.Model.AMAMOLOZahlungsAuftrag>(pZahlungsAuftrag);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }

            return _result;
        }
    }
}
#pragma warning restore
