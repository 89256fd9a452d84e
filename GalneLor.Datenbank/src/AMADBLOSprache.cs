/*
 * Reads and writes language records of an AOMandantLohnContextCore, each one identified by its
 * AMASPCode. Reads go through AOMandantRepositoryCore or straight through the context's
 * AMAMOLOSprache set, and the list reads can leave out rows flagged AMASPHauptSprache. Insert
 * stamps all four history fields from ADBHistorie. Update first fetches missing creator fields
 * through SelectOne and then stamps only the change fields. Loeschen deletes a record only after
 * checking employee, payroll employee and AMAMOLOLohnartSprache references and the main-language
 * flag; each method with a try block logs the base exception before rethrowing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;


namespace GalneLor.Datenbank
{
    /// <summary>
    /// All members are static and the class keeps no state between calls; every call works on the
    /// context the caller passes in, except Count, which opens its own.
    /// </summary>
    public  class AMADBLOSprache
    {
        /// <summary>
        /// SelectOne
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <param Sprache="pSprache"></param>
        /// <returns></returns>
        public static AMAMOLOSprache SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOSprache pSprache)
        {
            try
            {
                // A null context or a null pSprache gives null without touching the database.
                if (pContextMandantLohn != null)
                {
                    if (pSprache != null)
                    {
                        AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                        // Only AMASPCode is used for the match, and the first matching row is
                        // returned from inside the loop; null is returned only when no row has
                        // that code.
                        foreach (AMAMOLOSprache _item in ValRep.Select<AMAMOLOSprache>(one => one.AMASPCode == pSprache.AMASPCode))
                        {
                            return _item;
                        }
                    }
                }
                return null;
            }
            catch (System.Exception ex)
            {
                // Logs the innermost exception's text at error level, then rethrows so the caller
                // still sees the failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

        }

        /// <summary>
        /// SelectAll
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOSprache> SelectAll(AOMandantLohnContextCore pContextMandantLohn, bool pInklHauptsprache = true)
        {
            // The collection is created before the try, so a null context or a missing table
            // returns an empty collection rather than null.
            ObservableCollection<AMAMOLOSprache> rListValue = new ObservableCollection<AMAMOLOSprache>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (ValRep.TableExist<AMAMOLOSprache>())
                    {
                        // ToList loads every row first, so the ordering by AMASPCode is done in
                        // memory and not by the database.
                        IOrderedEnumerable<AMAMOLOSprache> _list = ValRep.Select<AMAMOLOSprache>().ToList().OrderBy(orderBy => orderBy.AMASPCode);

                        rListValue.Clear();
                        foreach (AMAMOLOSprache _item in _list)
                        {
                            // With pInklHauptsprache true every row is kept; with false only rows
                            // whose AMASPHauptSprache is false are kept. Example: rows DE (main
                            // language), EN and FR give DE, EN, FR, or only EN, FR.
                            if (pInklHauptsprache == true)
                            {
                                rListValue.Add(_item);
                            }
                            else
                            {
                                if (_item.AMASPHauptSprache == false)
                                {
                                    rListValue.Add(_item);
                                }
                            }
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
        /// Uses the same main-language filter as SelectAll, but reads the context's set directly
        /// without change tracking, without the table existence check and without sorting, so the
        /// rows come in the order the database returns them.
        /// </summary>
        public static ObservableCollection<AMAMOLOSprache> SelectAllNeu(AOMandantLohnContextCore pContextMandantLohn, bool pInklHauptsprache = true)
        {
            ObservableCollection<AMAMOLOSprache> rListValue = new ObservableCollection<AMAMOLOSprache>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    foreach (AMAMOLOSprache _item in pContextMandantLohn.AMAMOLOSprache.AsNoTracking().ToList())
                    {
                        if (pInklHauptsprache == true)
                        {
                            rListValue.Add(_item);
                        }
                        else
                        {
                            if (_item.AMASPHauptSprache == false)
                            {
                                rListValue.Add(_item);
                            }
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
        /// Count
        /// </summary>
        /// <returns></returns>
        public static int Count()
        {
            int rValue = 0;
            try
            {
                // Opens its own context from the global mandant connection string and disposes it
                // when the using block ends; Count on the projected query is run by the database,
                // so no rows are loaded.
                using (AOMandantLohnContextCore zDbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    rValue = zDbContext.AMAMOLOSprache.Select(_object => _object.AMASPCode).Count();
                }
                return rValue;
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
        /// <param Sprache="pSprache"></param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOSprache pSprache, bool pAufrufAusMigrationDB = false)
        {
            // A null context or record, or an empty AMASPBezeichnung, ends the call quietly
            // without saving and without an exception.
            if (pContextMandantLohn != null)
            {
                if (pSprache != null)
                {
                    try
                    {
                        AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                        if (string.IsNullOrEmpty(pSprache.AMASPBezeichnung) == false)
                        {
                            if (string.IsNullOrEmpty(pSprache.AMASPBezeichnung) == false)
                            {
                                // When the caller's object has no creator, the stored row with the
                                // same code is read, so that the saved record keeps its
                                // AHIErsteller and AHIErstellDatum.
                                if (string.IsNullOrEmpty(pSprache.AHIErsteller) == true) //Ersteller nicht gefüllt dann in 2. Reader holen
                                {
                                    AMAMOLOSprache _modelsearch = SelectOne(pContextMandantLohn, pSprache);
                                    if (_modelsearch != null)
                                    {
                                        pSprache.AHIErsteller = _modelsearch.AHIErsteller;
                                        pSprache.AHIErstellDatum = _modelsearch.AHIErstellDatum;
                                        _modelsearch = null;
                                    }
                                }

                                // Calls from a migration keep whatever change fields the record
                                // already carries; all other calls take the changer and change
                                // date from SetHistorieForUpdate, provided it returns an object.
                                if (pAufrufAusMigrationDB == false)
                                {
                                    ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();
                                    if (_historie != null)
                                    {
                                        pSprache.AHIAenderer = _historie.AHIAenderer;
                                        pSprache.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                                        _historie = null;
                                    }
                                }
                                ValRep.Update<AMAMOLOSprache>(pSprache);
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

        /// <summary>
        /// Insert
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <param Sprache="pSprache"></param>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOSprache pSprache)
        {
            if (pContextMandantLohn != null)
            {
                if (pSprache != null)
                {
                    // A record without AMASPCode is ignored without an error.
                    if (string.IsNullOrEmpty(pSprache.AMASPCode) == false)
                    {
                        try
                        {
                            AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                            // All four history fields are copied from one ADBHistorie object
                            // before the insert, which overwrites any values the caller set.
                            ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();
                            pSprache.AHIErsteller = _historie.AHIErsteller;
                            pSprache.AHIErstellDatum = _historie.AHIErstellDatum;
                            pSprache.AHIAenderer = _historie.AHIAenderer;
                            pSprache.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                            _historie = null;
                            ValRep.Insert<AMAMOLOSprache>(pSprache);
                        }
                        catch (System.Exception ex)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                            throw ex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// pNeuModus true inserts and false updates; the update runs with pAufrufAusMigrationDB
        /// left at false, so the change fields come from ADBHistorie.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOSprache pSprache, bool pNeuModus)
        {
            if (pNeuModus == true)
            {
                Insert(pContextMandantLohn, pSprache);
            }
            else
            {
                Update(pContextMandantLohn, pSprache);
            }
        }


        /// <summary>
        /// InsertList
        /// </summary>
        /// <param Kontext="pContextMandantLohn"></param>
        /// <param ListSprache="pListSprache"></param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOSprache> pListSprache, bool pSetHistorieFelder = true)
        {
            try
            {
                // The list must not be null, because Count is read before any check; an empty list
                // does nothing.
                if (pListSprache.Count > 0)
                {
                    if (pSetHistorieFelder == true)
                    {
                        // One ADBHistorie object stamps every item, so all records in the batch
                        // share the same creator, changer and timestamps; with pSetHistorieFelder
                        // false the caller's values are kept.
                        ADBHistorie _histore = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOSprache _item in pListSprache)
                        {
                            _item.AHIErsteller = _histore.AHIErsteller;
                            _item.AHIErstellDatum = _histore.AHIErstellDatum;
                            _item.AHIAenderer = _histore.AHIAenderer;
                            _item.AHIAenderungsDatum = _histore.AHIAenderungsDatum;
                        }
                        _histore = null;
                    }

                    AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                    // When the table does not exist, nothing is inserted and no error is raised,
                    // although the items may already hold the new history values.
                    if (ValRep.TableExist<AMAMOLOSprache>())
                    {
                        ValRep.InsertList(pListSprache);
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
        /// <param Sprache="pSprache"></param>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOSprache pSprache)
        {
            // Flag starts true and Message empty. Each failed check sets Flag to false and
            // overwrites Message, so if several checks fail the caller sees only the last message,
            // in the order employee, AMAMOLOLohnartSprache, main language.
            AALStrukTest rValue = new AALStrukTest
            {
                Count = null,
                Flag = true,
                Message = string.Empty
            };
            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pSprache != null)
                    {
                        AOMandantRepositoryCore ValRep = new AOMandantRepositoryCore(pContextMandantLohn);
                        if(!string.IsNullOrEmpty(pSprache.AMASPCode))
                        {
                            // Reads the AMAMIMitarbeiterID of the first employee with this
                            // language code; FirstOrDefault yields 0 when none matches.
                            // AMAMOLOLohndatenMitarbeiter is queried only when that result is 0.
                            int _Count = pContextMandantLohn.AMAMOLOMitarbeiter.Where(w => w.AMAMISprachCode == pSprache.AMASPCode).Select(s => s.AMAMIMitarbeiterID).FirstOrDefault();
                            if (_Count == 0)
                            {
                                _Count = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Where(w => w.AMALMSprachCode == pSprache.AMASPCode).Select(s => s.AMAMIMitarbeiterID).FirstOrDefault();
                            }

                            if (_Count > 0)
                            {
                                rValue.Message = AOResource.VAL_Sprache_Mitarbeiter_loeschen;
                                rValue.Flag = false;

                            }
                            // Any AMAMOLOLohnartSprache row with the same code also blocks
                            // deletion.
                            if (ValRep.Count<AMAMOLOLohnartSprache>(one => one.AMASPCode == pSprache.AMASPCode) > 0)
                            {
                                rValue.Message = AOResource.VAL_Sprache_loeschen;
                                rValue.Flag = false;
                            }
                            // Uses the flag on the object that was passed in, not on a freshly
                            // read row.
                            if (pSprache.AMASPHauptSprache == true)
                            {
                                rValue.Message = AOResource.VAL_Sprache_DefaultSpracheNichtLoeschen;
                                rValue.Flag = false;
                            }

                            // The record is deleted only when every check left Flag true;
                            // otherwise it stays, and the caller reads the reason from Message.
                            if (rValue.Flag == true)
                            {
                                ValRep.Delete<AMAMOLOSprache>(pSprache);

                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
            // When the context, the record or its code is missing, the initial result with Flag
            // true is returned even though nothing was deleted.
            return rValue;
        }
    }
}
