/*
 * Reads and writes insurance records of a client payroll database context, where each record is
 * keyed by its year (AMAKJJahr) and an ID that is unique within that year. Reads either query the
 * context's AMAMOLOVersicherung set directly with AsNoTracking, or go through an
 * AOMandantRepositoryCore wrapped around the same context. Some reads also resolve the record's
 * AMAVELandCD to a state object and attach a deep clone of it. Insert takes the next ID from
 * SelectHoechsteVersicherungsID and stamps history fields; Update keeps the stored creator by
 * reading the row through SelectOne; Loeschen deletes only records that no employee or payroll row
 * references. Every catch block logs the base exception through AALGlobalLog and rethrows.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;

using Microsoft.EntityFrameworkCore;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using System.Collections.ObjectModel;
using System.Collections.ObjectModel;
using System.Collections.ObjectModel;
using GalneLor.Model;
using GalneLor.Resources.Resources;

namespace GalneLor.Datenbank
{
    public class AMADBLOVersicherung
    {
        /// <summary>
        /// Counts the records of one year that have the given insurance type. Selecting the ID
        /// before Count does not change the number counted. A null context or a year of zero or
        /// less skips the query and returns 0.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            int result = 0;
            try
            {
                if (pContextMandantLohn != null && pJahr > 0)
                {
                    result = pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Where(_versicherung => _versicherung.AMAKJJahr == pJahr 
                    && _versicherung.AMAVEVersicherungsArt == (int)pVersicherungsArt).Select(_versicherung => _versicherung.AMAVEVersicherungID).Count();
                }
                return result;
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), true, "");
                throw groesserexception;
            }
        }
        //*********************************************************************************
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pJahr, AMAMOLOVersicherung pVersicherung)
        {
            int result = 0;
            try
            {
                // Counts other records of the same year and type whose identifying numbers match
                // pVersicherung, so any result above 0 means a duplicate key. The ID inequality in
                // every query keeps an existing record from matching itself when it is saved
                // again. Which fields form the key depends on the type. A type handled by none of
                // the branches, such as Krankenkassen, runs no query and returns 0.
                if (pContextMandantLohn != null && pJahr > 0 && pVersicherung != null)
                {
                    //1	Krankenasen
                    //2	Pensionkassen
                    //3	Berufsgenossenschaft
                    //4	BVK
                    //5	SVA
                    //6	Andere
                    if (pVersicherung.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Pensionskassen)
                    {
                        // Pension funds are told apart by insurer number, member number and
                        // sub-number.
                        result = pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Where(_versicherung => _versicherung.AMAKJJahr == pJahr 
                        && _versicherung.AMAVEVersicherungsArt == pVersicherung.AMAVEVersicherungsArt
                        && _versicherung.AMAVEVersichererNr == pVersicherung.AMAVEVersichererNr
                        && _versicherung.AMAVEMitgliedNr == pVersicherung.AMAVEMitgliedNr
                        && _versicherung.AMAVESubNr == pVersicherung.AMAVESubNr
                        && _versicherung.AMAVEVersicherungID != pVersicherung.AMAVEVersicherungID).Select(_versicherung => _versicherung.AMAVEVersicherungID).Count();
                    }
                    else if (pVersicherung.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Berufsgenossenschaft
                    || pVersicherung.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVK
                    || pVersicherung.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.SVA)
                    {
                        // Berufsgenossenschaft, BVK and SVA records are told apart by insurer
                        // number, customer number and contract number.
                        result = pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Where(_versicherung => _versicherung.AMAKJJahr == pJahr
                        && _versicherung.AMAVEVersicherungsArt == pVersicherung.AMAVEVersicherungsArt
                        && _versicherung.AMAVEVersichererNr == pVersicherung.AMAVEVersichererNr
                        && _versicherung.AMAVEKundenNr == pVersicherung.AMAVEKundenNr
                        && _versicherung.AMAVEVertragsNr == pVersicherung.AMAVEVertragsNr
                        && _versicherung.AMAVEVersicherungID != pVersicherung.AMAVEVersicherungID).Select(_versicherung => _versicherung.AMAVEVersicherungID).Count(); ;
                    }
                    // Other insurances are told apart by insurer number, contract number and
                    // booking area. Andere matches none of the types above, so this plain if never
                    // overwrites a result that an earlier branch already set.
                    if (pVersicherung.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Andere)
                    {
                        result = pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Where(_versicherung => _versicherung.AMAKJJahr == pJahr
                        && _versicherung.AMAVEVersicherungsArt == pVersicherung.AMAVEVersicherungsArt
                        && _versicherung.AMAVEVersichererNr == pVersicherung.AMAVEVersichererNr
                        && _versicherung.AMAVEVertragsNr == pVersicherung.AMAVEVertragsNr
                        && _versicherung.AMAVEBuchungskreis == pVersicherung.AMAVEBuchungskreis
                        && _versicherung.AMAVEVersicherungID != pVersicherung.AMAVEVersicherungID).Select(_versicherung => _versicherung.AMAVEVersicherungID).Count(); ;
                    }



                    }
                return result;
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), true, "");
                throw groesserexception;
            }
        }
        //*********************************************************************************
        public static AMAMOLOVersicherung SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung)
        {
            try
            {

                // Looks up the record by year and ID and returns the first match, or null when
                // nothing matches or an argument is null. When the record has a country code, the
                // matching state is looked up in the user's language with no system context passed
                // in. A deep clone of that state is attached, so the record holds its own copy
                // rather than the instance the lookup returned.
                if (pContextMandantLohn != null && pVersicherung != null)
                {


                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The loop returns on its first element, so it works like FirstOrDefault: only
                    // one record is ever enriched and returned.
                    foreach (AMAMOLOVersicherung versicherung in mandantRepository.Select<AMAMOLOVersicherung>(one => one.AMAKJJahr == pVersicherung.AMAKJJahr && one.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID))
                    {
                        ASYMOStaaten staat = null;
                        if (!string.IsNullOrEmpty(versicherung.AMAVELandCD))
                        {
                            staat = ASYDBStaaten.SelectOneFromListOrDB(null, new ASYMOStaaten() { ASYSTStaatCode = versicherung.AMAVELandCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            if (staat != null)
                            {
                                versicherung.ASYMOAdresseStaat = staat.DeepClone<ASYMOStaaten>();
                            }
                        }

                        return versicherung;
                    }
                }

                return null;
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), true, "");
                throw groesserexception;
            }
        }
        //*********************************************************************************
        public static AMAMOLOVersicherung SelectOneEinfach(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung)
        {
            try
            {

                // Same year-and-ID lookup as SelectOne, but it returns the record as loaded, with
                // no state object resolved.
                if (pContextMandantLohn != null && pVersicherung != null)
                {

                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (AMAMOLOVersicherung versicherung in mandantRepository.Select<AMAMOLOVersicherung>(one => one.AMAKJJahr == pVersicherung.AMAKJJahr && one.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID))
                    {
                        return versicherung;
                    }
                }

                return null;
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), true, "");
                throw groesserexception;
            }
        }
        //*********************************************************************************
        public static ObservableCollection<AMAMOLOVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Returns every record of every year, with no child lists loaded. A null context or a
            // missing table gives an empty collection instead of an error.
            ObservableCollection<AMAMOLOVersicherung> observableErfassungsArt = new ObservableCollection<AMAMOLOVersicherung>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Checking for the table first means a database without this table yields an
                    // empty result instead of a failing query.
                    if (mandantRepository.TableExist<AMAMOLOVersicherung>())
                    {
                        List<AMAMOLOVersicherung> liste = mandantRepository.Select<AMAMOLOVersicherung>().ToList();
                        observableErfassungsArt.Clear();

                        foreach (AMAMOLOVersicherung versicherung in liste)
                        {
                            observableErfassungsArt.Add(versicherung);
                        }
                    }
                }
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), false, "");
                throw groesserexception;
            }
            return observableErfassungsArt;
        }
        //*********************************************************************************
        public static ObservableCollection<AMAMOLOVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            ObservableCollection<AMAMOLOVersicherung> observableErfassungsArt = new ObservableCollection<AMAMOLOVersicherung>();

            // Returns all records of one year, each with its detail list, each detail's BVG list
            // and the FAK rate list. A null context or a year of zero or less returns an empty
            // collection. Because this guard sits outside the try block, nothing is logged in that
            // case.
            if (pContextMandantLohn != null && pJahr > 0)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The Include and ThenInclude calls load the whole graph with the records.
                    // AsNoTracking leaves the entities detached, so this context does not track
                    // edits made to them.
                    List<AMAMOLOVersicherung> liste = pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Where(w => w.AMAKJJahr == pJahr).Include(i => i.AMAMOListVersicherungDetail).ThenInclude(i => i.AMAMOListVersicherungDetailBVG).Include(i => i.AMAMOListVersicherungFAKAnsatz).ToList();

                    observableErfassungsArt.Clear();

                    foreach (AMAMOLOVersicherung versicherung in liste)
                    {
                        if (versicherung.AMAVEVersicherungsArt == 6) 
                        {
                            if (versicherung.AMAMOListVersicherungDetail != null)
                            {
                                foreach (AMAMOLOVersicherungDetail versicherung_Detail in versicherung.AMAMOListVersicherungDetail)
                                {
                                    if (versicherung_Detail.AMAMOListVersicherungDetailBVG != null && versicherung_Detail.AMAMOListVersicherungDetailBVG.Count > 0)
                                    {
                                        versicherung_Detail.AMAMOListVersicherungDetailBVG = versicherung_Detail.AMAMOListVersicherungDetailBVG;
                                    }
                                }
                            }
                        }

                        observableErfassungsArt.Add(versicherung);
                    }
                }
                catch (Exception groesserexception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), true, "");
                    throw groesserexception;
                }
            }

            return observableErfassungsArt;
        }
        //*********************************************************************************
        public static ObservableCollection<AMAMOLOVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            IEnumerable<AMAMOLOVersicherung> liste = null;
            ObservableCollection<AMAMOLOVersicherung> observableVersicherungen = new ObservableCollection<AMAMOLOVersicherung>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // An insurance type of 0 means no type filter: every record of the year is
                    // returned.
                    if (pVersicherungsArt == 0)
                    {
                        // ToList runs the query first, so the descending sort by name happens in
                        // memory. For example, names "Alpha" and "Zeta" come back as Zeta, then
                        // Alpha.
                        liste = pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr == pJahr).ToList().OrderByDescending(orderby => orderby.AMAVEName);
                    }
                    else
                    {
                        liste = pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAVEVersicherungsArt == (int)pVersicherungsArt).ToList().OrderByDescending(orderby => orderby.AMAVEName);
                    }


                    observableVersicherungen.Clear();

                    // Opens one system-database context that all state lookups in the loop share.
                    // It is disposed as soon as the loop ends.
                    using (AOSystemContextCore pContextSystemdaten = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                    {
                        foreach (AMAMOLOVersicherung versicherung in liste)
                        {
                            if (!string.IsNullOrEmpty(versicherung.AMAVELandCD))
                            {
                                ASYMOStaaten staat = ASYDBStaaten.SelectOneFromListOrDB(pContextSystemdaten, new ASYMOStaaten() { ASYSTStaatCode = versicherung.AMAVELandCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                if (staat != null)
                                {
                                    versicherung.ASYMOAdresseStaat = staat.DeepClone<ASYMOStaaten>();
                                }
                            }

                            // Builds the list label from insurer number and name. For example,
                            // insurer number 123 and name "Muster" give "123 - Muster". A null
                            // part becomes empty text in the concatenation.
                            versicherung.DisplayText = versicherung.AMAVEVersichererNr + " - " +  versicherung.AMAVEName;
                            
                            observableVersicherungen.Add(versicherung);
                        }
                    }



                }
                return observableVersicherungen;
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), true, "");
                throw groesserexception;
            }
        }
        //*********************************************************************************
        public static ObservableCollection<AMAMOLOVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            IEnumerable<AMAMOLOVersicherung> liste = null;
            ObservableCollection<AMAMOLOVersicherung> observableVersicherungen = new ObservableCollection<AMAMOLOVersicherung>();

            try
            {
                // Unlike the other overloads, there is no year filter: records of every year with
                // the given type are returned, with their detail lists loaded but not the BVG or
                // FAK lists.
                liste = pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Include(i => i.AMAMOListVersicherungDetail).Where(w => w.AMAVEVersicherungsArt == (int)pVersicherungsArt).ToList();
                   
                if (liste != null)
                {
                    observableVersicherungen = new ObservableCollection<AMAMOLOVersicherung>(liste);
                }
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), false, "");
                throw groesserexception;
            }
            return observableVersicherungen;
        }
        //*********************************************************************************
        public static ObservableCollection<AMAMOLOVersicherung> SelectAllReport(AOMandantLohnContextCore pContextMandantLohn, int pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Builds the report list for one year and one type, sorted by name in descending
            // order. Child lists are then loaded record by record: pension funds get their FAK
            // rates, health insurances get nothing, and every other type gets its detail list.
            // Each record therefore costs one extra query.
            ObservableCollection<AMAMOLOVersicherung> observableErfassungsArt = new ObservableCollection<AMAMOLOVersicherung>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The filter and sort go through the repository, not through the context's set
                    // as in the other overloads.
                    IEnumerable<AMAMOLOVersicherung> liste = mandantRepository.Select<AMAMOLOVersicherung>(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAVEVersicherungsArt == (int)pVersicherungsArt).OrderByDescending(orderby => orderby.AMAVEName);
                    observableErfassungsArt.Clear();

                    foreach (AMAMOLOVersicherung versicherung in liste)
                    {
                        if (pVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Pensionskassen)
                        {
                            // Wrapping the result in a new List replaces any FAK list the record
                            // already held, rather than adding to it.
                            versicherung.AMAMOListVersicherungFAKAnsatz = new List<AMAMOLOVersicherungFAKAnsatz>(AMADBLOVersicherungFAKAnsatz.SelectAll(pContextMandantLohn, versicherung));
                        }
                        else if (pVersicherungsArt != AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Krankenkassen)
                        {
                            versicherung.AMAMOListVersicherungDetail = new List<AMAMOLOVersicherungDetail>(AMADBLOVersicherungDetail.SelectAll(pContextMandantLohn, versicherung));
                        }




                        observableErfassungsArt.Add(versicherung);
                    }
                }
                return observableErfassungsArt;
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), true, "");
                throw groesserexception;
            }
        }
        //*********************************************************************************
        public static int SelectHoechsteVersicherungsID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung)
        {
            // Returns the highest ID used in the record's year, or 0 when that year has no records
            // or an argument is null.
            int result = 0;
            try
            {
                if (pContextMandantLohn != null && pVersicherung != null)
                {
                    // Counting first is needed because Max over an empty sequence of non-nullable
                    // ints throws. With the guard, an empty year gives 0, and Insert then starts
                    // at ID 1.
                    int zaehler = pContextMandantLohn.AMAMOLOVersicherung.Where(_versicherung => _versicherung.AMAKJJahr == pVersicherung.AMAKJJahr).Select(_versicherung => _versicherung.AMAVEVersicherungID).Count();
                    if (zaehler > 0)
                    {
                        // Example: if the year already holds IDs 1, 2 and 5, this returns 5. The
                        // gap at 3 and 4 is never reused.
                        result = pContextMandantLohn.AMAMOLOVersicherung.Where(_versicherung => _versicherung.AMAKJJahr == pVersicherung.AMAKJJahr).Select(_versicherung => _versicherung.AMAVEVersicherungID).Max();
                    }
                }

                return result;
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), true, "");
                throw groesserexception;
            }
        }
        //*********************************************************************************
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung, Boolean pNeuModus)
        {
            // Chooses Insert in new mode and Update otherwise. A null context does nothing, and
            // the inserted record that Insert returns is discarded.
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    AMADBLOVersicherung.Insert(pContextMandantLohn, pVersicherung);
                }
                else
                {
                    AMADBLOVersicherung.Update(pContextMandantLohn, pVersicherung);
                }
            }
        }
        //*********************************************************************************
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung, Boolean pAufrufAusMigrationDB = false)
        {
            // Saves an existing record. Both the year and the ID must be positive; otherwise
            // nothing is written and no error is raised.
            if (pContextMandantLohn != null && pVersicherung != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pVersicherung.AMAKJJahr > 0 && pVersicherung.AMAVEVersicherungID > 0)
                    {
                        // A record built without its creator fields would overwrite them with
                        // empty values. Copying the creator and creation date from the stored row
                        // keeps them intact. If no stored row is found, they stay empty.
                        if (string.IsNullOrEmpty(pVersicherung.AHIErsteller))
                        {
                            AMAMOLOVersicherung versicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, pVersicherung);
                            if (versicherung != null)
                            {
                                pVersicherung.AHIErsteller = versicherung.AHIErsteller;
                                pVersicherung.AHIErstellDatum = versicherung.AHIErstellDatum;
                                versicherung = null;
                            }
                        }

                        // A call from database migration skips the change stamp, so the changer
                        // and change date the record already carries are written unchanged.
                        if (!pAufrufAusMigrationDB) 
                        {
                            ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();
                            if (historie != null)
                            {
                                pVersicherung.AHIAenderer = historie.AHIAenderer;
                                pVersicherung.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                                historie = null;
                            }
                        }

                        mandantRepository.Update<AMAMOLOVersicherung>(pVersicherung);
                    }
                }
                catch (Exception exceptionupdate)
                {
                    AALGlobalLog.Write(TraceLevel.Error, exceptionupdate.GetBaseException().ToString(), true, "");
                    throw exceptionupdate;
                }
            }
        }
        //*********************************************************************************
        public static AMAMOLOVersicherung Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung)
        {
            AMAMOLOVersicherung insertedVersicherung = null;

            // Inserts a new record and returns what the repository gives back, or null when either
            // argument is null.
            if (pContextMandantLohn != null && pVersicherung != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The new ID is the year's highest ID plus 1. For example, an existing maximum
                    // of 5 gives 6, and an empty year gives 1. The ID is computed per year, so the
                    // same number can appear again in another year.
                    pVersicherung.AMAVEVersicherungID = AMADBLOVersicherung.SelectHoechsteVersicherungsID(pContextMandantLohn, pVersicherung) + 1;

                    // A single history stamp fills both the creator and the changer fields, so a
                    // new record starts with identical creation and change data.
                    ADBHistorie historie =  ADBHistorie.SetHistorieForInsert();
                    pVersicherung.AHIErsteller = historie.AHIErsteller;
                    pVersicherung.AHIErstellDatum = historie.AHIErstellDatum;
                    pVersicherung.AHIAenderer = historie.AHIAenderer;
                    pVersicherung.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    historie = null;

                    insertedVersicherung = mandantRepository.Insert<AMAMOLOVersicherung>(pVersicherung);
                }
                catch (Exception exceptionupdate)
                {
                    AALGlobalLog.Write(TraceLevel.Error, exceptionupdate.GetBaseException().ToString(), true, "");
                    throw exceptionupdate;
                }
            }
            return insertedVersicherung;
        }
        //*********************************************************************************
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOVersicherung> pListVersicherung, Boolean pSetHistorieFelder = true)
        {
            try
            {
                // Inserts many records at once. Unlike Insert, no IDs are assigned here: each
                // entry is written with the AMAVEVersicherungID it already carries.
                if (pContextMandantLohn != null && pListVersicherung.Count > 0)
                {
                    // All entries share one history stamp. Passing false keeps whatever history
                    // values the entries already hold, for example when copying existing data.
                    if (pSetHistorieFelder)
                    {
                        ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOVersicherung versicherung in pListVersicherung)
                        {
                            versicherung.AHIErsteller = historie.AHIErsteller;
                            versicherung.AHIErstellDatum = historie.AHIErstellDatum;
                            versicherung.AHIAenderer = historie.AHIAenderer;
                            versicherung.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                        }
                        historie = null;
                    }

                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // When the table does not exist, the list is quietly not inserted.
                    if (mandantRepository.TableExist<AMAMOLOVersicherung>())
                    {
                        mandantRepository.InsertList<AMAMOLOVersicherung>(pListVersicherung);
                    }
                }
            }
            catch (Exception groesserexception)
            {
                AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), false, "");
                throw groesserexception;
            }
        }
        //*********************************************************************************
        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung)
        {
            string result = string.Empty;
            // Returns an empty string when the record was deleted or when nothing was done.
            // Otherwise it returns a resource message explaining why the record was kept.
            if (pContextMandantLohn != null && pVersicherung != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pVersicherung.AMAKJJahr > 0 && pVersicherung.AMAVEVersicherungID > 0)
                    {
                        // Records still assigned to employees in the same year are kept, and the
                        // message says so.
                        int zaehler = mandantRepository.Count<AMAMOLOMitarbeiterVersicherung>(one => one.AMAKJJahr == pVersicherung.AMAKJJahr && one.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID);
                        if (zaehler > 0)
                        {
                            result = AOResource.VAL_Versicherung_loeschen;
                        }

                        // The payroll check runs only when no employee uses the record. zaehler is
                        // reused, so the delete condition below sees whichever count ran last.
                        // Example: 0 employee assignments and 2 payroll rows give zaehler 2, and
                        // the payroll message is returned.
                        if (zaehler == 0)
                        {
                            // Note that payroll rows store the year in AMAVEJahr, not in
                            // AMAKJJahr.
                            zaehler = mandantRepository.Count<AMAMOLOLohndatenMitarbeiterVersicherung>(one => one.AMAVEJahr == pVersicherung.AMAKJJahr && one.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID);
                            if (zaehler > 0)
                            {
                                result = AOResource.VAL_Versicherung_InLohnabrechnunng_loeschen;
                            }
                        }

                        //Wenn es noch keine Lohnabrechnungen gibt dann lösche die Versicherung
                        if (zaehler == 0)
                        {
                            // Clearing the navigation references hands only the record itself to
                            // Delete, with no detail lists, FAK rates or year object attached.
                            pVersicherung.AMAMOListVersicherungDetail = null;
                            pVersicherung.AMAMOListVersicherungFAKAnsatz = null;
                            pVersicherung.Kalenderjahr = null;
                            mandantRepository.Delete(pVersicherung);
                        }
                    }
                }
                catch (Exception groesserexception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, groesserexception.GetBaseException().ToString(), true, "");
                    throw groesserexception;
                }
            }
            return result;
        }
    }
}
