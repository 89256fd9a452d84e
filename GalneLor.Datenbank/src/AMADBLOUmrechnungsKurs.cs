/*
 * Reads and writes conversion-rate records of an AOMandantLohnContextCore, keyed by AMAUKISOCode,
 * and attaches the matching ASYMOWaehrung to the records it reads. Currency data comes from
 * AALGlobal.GLListWaehrung when that list is set. Otherwise it comes from ASYDBWaehrung.SelectOne,
 * run on an AOSystemContextCore opened with the system connection string and the user's configured
 * language. Insert and InsertList stamp history fields from ADBHistorie, and Update recovers
 * missing creator fields through SelectOne before stamping change fields. Loeschen relies on
 * SelectOne to confirm that the row exists, and every try block logs the base exception and
 * rethrows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// All members are static and the class keeps no state; apart from the global currency list and
    /// connection strings, each call works only on its arguments.
    /// </summary>
    public  class AMADBLOUmrechnungsKurs
    {
        /// <summary>
        /// SelectOne
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <param UmrechnungsKurs="pUmrechnungsKurs"></param>
        /// <returns></returns>
        public static AMAMOLOUmrechnungsKurs SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOUmrechnungsKurs pUmrechnungsKurs)
        {
            // Declared outside the loop, but the loop returns on its first row, so it only ever
            // holds the currency for that one record.
            ASYMOWaehrung _modelwaehrung = null;
            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pUmrechnungsKurs != null)
                    {
                        AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                        // Matching uses only AMAUKISOCode and the first matching row is returned;
                        // null comes back when an argument is null or no row matches.
                        foreach (AMAMOLOUmrechnungsKurs _item in ValRep.Select<AMAMOLOUmrechnungsKurs>(one => one.AMAUKISOCode == pUmrechnungsKurs.AMAUKISOCode))
                        {
                            if (string.IsNullOrEmpty(_item.AMAUKISOCode) == false)
                            {
                                // The cached global list is preferred. The system database is
                                // asked only when the list itself is null, not when the list lacks
                                // the code.
                                if (AALGlobal.GLListWaehrung != null)
                                {
                                    _modelwaehrung = AALGlobal.GLListWaehrung.FirstOrDefault(f => f.ASYWRISOCode == _item.AMAUKISOCode);
                                }
                                else
                                {
                                    using (AOSystemContextCore ValRepSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                                    {
                                        // The connection is checked before the lookup, and the
                                        // system context is disposed at the end of the using
                                        // block.
                                        AOSystemContextCore.CheckDbConnectionOpen(ValRepSystem);
                                        _modelwaehrung = ASYDBWaehrung.SelectOne(ValRepSystem, new ASYMOWaehrung() {ASYWRISOCode = _item.AMAUKISOCode }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    }
                                }

                                if (_modelwaehrung != null)
                                {
                                    // A deep clone is attached whichever source supplied the
                                    // currency, so later changes to _item.Waehrung do not affect
                                    // the cached list entry.
                                    _item.Waehrung = _modelwaehrung.DeepClone<ASYMOWaehrung>();
                                }
                            }
                            // A record with an empty code is returned without a currency.
                            return _item;
                        }
                    }
                }
                return null;
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// SelectAllForXML
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOUmrechnungsKurs> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOUmrechnungsKurs> rListValue = new ObservableCollection<AMAMOLOUmrechnungsKurs>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    // This separate repository, opened on the global mandant connection string, is
                    // used only for the table existence check; the rows themselves are read from
                    // the context that was passed in.
                    using (AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        if(ValRep.TableExist<AMAMOLOUmrechnungsKurs>())
                        {
                            // Rows are read without change tracking and without sorting, and
                            // Waehrung is not filled in here.
                            rListValue = new ObservableCollection<AMAMOLOUmrechnungsKurs>(pContextMandantLohn.AMAMOLOUmrechnungsKurs.AsNoTracking().ToList());
                        }
                    }
                }
                return rListValue;
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAll
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOUmrechnungsKurs> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOUmrechnungsKurs> rListValue = new ObservableCollection<AMAMOLOUmrechnungsKurs>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                    // All rows are loaded and then sorted by AMAUKISOCode in memory.
                    IEnumerable<AMAMOLOUmrechnungsKurs> _list = ValRep.Select<AMAMOLOUmrechnungsKurs>().ToList().OrderBy(orderBy => orderBy.AMAUKISOCode);
                    // One system context is opened before the loop and shared by every currency
                    // lookup inside it.
                    using (AOSystemContextCore ValRepSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                    {
                        AOSystemContextCore.CheckDbConnectionOpen(ValRepSystem);
                        rListValue.Clear();
                        foreach (AMAMOLOUmrechnungsKurs _item in _list)
                        {
                            if (string.IsNullOrEmpty(_item.AMAUKISOCode) == false)
                            {
                                if (AALGlobal.GLListWaehrung != null)
                                {
                                    // Unlike the database branch, the cached entry is attached
                                    // without DeepClone; a code missing from the cache leaves
                                    // Waehrung at FirstOrDefault's default.
                                    _item.Waehrung = AALGlobal.GLListWaehrung.FirstOrDefault(f => f.ASYWRISOCode == _item.AMAUKISOCode);
                                }
                                else
                                {
                                    // Example: a record with code CHF and no cache asks the system
                                    // database for CHF in the user's language, and a deep clone of
                                    // the result is attached when one is found.
                                    ASYMOWaehrung _modelwaehrung = ASYDBWaehrung.SelectOne(ValRepSystem, new ASYMOWaehrung() { ASYWRISOCode = _item.AMAUKISOCode }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    if (_modelwaehrung != null)
                                    {
                                        _item.Waehrung = _modelwaehrung.DeepClone<ASYMOWaehrung>();
                                    }
                                }
                            }
                            // Every row is added, including rows with an empty code or with no
                            // currency found.
                            rListValue.Add(_item);
                        }
                    }
                }
                return rListValue;
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <param UmrechnungsKurs="pUmrechnungsKurs"></param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOUmrechnungsKurs pUmrechnungsKurs, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null)
            {
                if (pUmrechnungsKurs != null)
                {
                    try
                    {
                        AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                        // A record without AMAUKISOCode is not saved and raises no error; unlike
                        // the language Update, no description is required.
                        if (string.IsNullOrEmpty(pUmrechnungsKurs.AMAUKISOCode) == false)
                        {
                            // When no creator is set, the stored row is read through SelectOne,
                            // which also loads its currency, so the saved record keeps its
                            // AHIErsteller and AHIErstellDatum.
                            if (string.IsNullOrEmpty(pUmrechnungsKurs.AHIErsteller) == true) //Ersteller nicht gefüllt dann in 2. Reader holen
                            {
                                AMAMOLOUmrechnungsKurs _modelsearch = SelectOne(pContextMandantLohn, pUmrechnungsKurs);
                                if (_modelsearch != null)
                                {
                                    pUmrechnungsKurs.AHIErsteller = _modelsearch.AHIErsteller;
                                    pUmrechnungsKurs.AHIErstellDatum = _modelsearch.AHIErstellDatum;
                                    _modelsearch = null;
                                }
                            }
                            // Migration calls keep the change fields the record already has; other
                            // calls take the changer and change date from SetHistorieForUpdate,
                            // provided it returns an object.
                            if (pAufrufAusMigrationDB == false)
                            {
                                ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();
                                if (_historie != null)
                                {
                                    pUmrechnungsKurs.AHIAenderer = _historie.AHIAenderer;
                                    pUmrechnungsKurs.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                                    _historie = null;
                                }
                            }
                            // Runs on the same context that SelectOne used just before, when the
                            // creator had to be recovered.
                            ValRep.Update(pUmrechnungsKurs);
                        }
                    }
                    catch (Exception ex)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Insert
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <param UmrechnungsKurs="pUmrechnungsKurs"></param>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOUmrechnungsKurs pUmrechnungsKurs)
        {
            if (pContextMandantLohn != null)
            {
                if (pUmrechnungsKurs != null)
                {
                    // Records with an empty AMAUKISOCode are skipped without an error.
                    if (string.IsNullOrEmpty(pUmrechnungsKurs.AMAUKISOCode) == false)
                    {
                        try
                        {
                            AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                            // The creator and change fields are all filled from the same
                            // ADBHistorie object, replacing any values the caller set.
                            ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();
                            pUmrechnungsKurs.AHIErsteller = _historie.AHIErsteller;
                            pUmrechnungsKurs.AHIErstellDatum = _historie.AHIErstellDatum;
                            pUmrechnungsKurs.AHIAenderer = _historie.AHIAenderer;
                            pUmrechnungsKurs.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                            _historie = null;
                            ValRep.Insert(pUmrechnungsKurs);
                        }
                        catch (Exception ex)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                            throw ex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// pNeuModus true inserts and false updates; the update always runs as a non-migration
        /// call, so the change fields come from ADBHistorie.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOUmrechnungsKurs pUmrechnungsKurs, bool pNeuModus)
        {
            if (pNeuModus == true)
            {
                Insert(pContextMandantLohn, pUmrechnungsKurs);
            }
            else
            {
                Update(pContextMandantLohn, pUmrechnungsKurs);
            }

        }

        /// <summary>
        /// InsertList
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <param ListUmrechnungsKurs="pListUmrechnungsKurs"></param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOUmrechnungsKurs> pListUmrechnungsKurs, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null context, a null list or an empty list ends the call without inserting
                // anything.
                if (pContextMandantLohn != null)
                {
                    if (pListUmrechnungsKurs != null)
                    {
                        if (pListUmrechnungsKurs.Count > 0)
                        {
                            if (pSetHistorieFelder == true)
                            {
                                // One ADBHistorie object stamps every item, so the whole batch
                                // shares the same history values; with pSetHistorieFelder false
                                // the caller's values are kept.
                                ADBHistorie _histore = ADBHistorie.SetHistorieForInsert();
                                foreach (AMAMOLOUmrechnungsKurs _item in pListUmrechnungsKurs)
                                {
                                    _item.AHIErsteller = _histore.AHIErsteller;
                                    _item.AHIErstellDatum = _histore.AHIErstellDatum;
                                    _item.AHIAenderer = _histore.AHIAenderer;
                                    _item.AHIAenderungsDatum = _histore.AHIAenderungsDatum;
                                }
                                _histore = null;
                            }

                            AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                            // A missing table skips the insert without an error, but the items
                            // already carry the stamped history fields.
                            if (ValRep.TableExist<AMAMOLOUmrechnungsKurs>())
                            {
                                ValRep.InsertList(pListUmrechnungsKurs);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Löschen
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <param UmrechnungsKurs="pUmrechnungsKurs"></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOUmrechnungsKurs pUmrechnungsKurs)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pUmrechnungsKurs != null)
                    {

                        AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                        // Deletes only when a row with the same AMAUKISOCode exists; if none
                        // exists, the call ends quietly without reporting anything to the caller.
                        if (SelectOne(pContextMandantLohn, pUmrechnungsKurs) != null)
                        {
                            // The object passed in is handed to Delete, not the row that SelectOne
                            // found.
                            ValRep.Delete<AMAMOLOUmrechnungsKurs>(pUmrechnungsKurs);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
    }
}
