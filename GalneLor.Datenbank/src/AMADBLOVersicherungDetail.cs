/*
 * Reads, numbers, stamps, writes and deletes insurance detail rows of a payroll client database,
 * each row keyed by year, insurance ID and detail ID. Every method is static, takes the caller's
 * context and builds its own AOMandantRepositoryCore on it, so no state is held between calls.
 * Insert asks SelectHoechsteVersicherungDetailID for the next detail ID, and Update may call
 * SelectOne to carry creation fields over. InsertOderUpdate picks one of the two from a flag, and
 * Loeschen deletes only when no employee or payroll insurance row points at the detail. Failures
 * are logged through AALGlobalLog and rethrown to the caller.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Collections.ObjectModel;
using GalneLor.Resources;

namespace GalneLor.Datenbank
{
    //**************************************************
    //AODatum:		28.12.2018
    //AOBeschreibung:	Versicherungsdetail-DB-Logik
    //**************************************************
    public class AMADBLOVersicherungDetail
    {
        //**************************************************
        //AODatum:		28.12.2018
        //AOBeschreibung:	Versicherungsdetail selektieren
        //**************************************************
        public static AMAMOLOVersicherungDetail SelectOne(AOMandantLohnContextCore pContextMandantLohn,
                                     AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // Any error from the repository query is logged and rethrown; a null context or null
            // key object gives null without querying.
            try
            {
                if (pContextMandantLohn != null && pVersicherungDetail != null)
                {
                    // The repository wraps the passed context, so the query runs in the caller's
                    // database and client.
                    AOMandantRepositoryCore _solraToMandantLohnRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Matches on all three key parts; the loop returns on the first hit, so at
                    // most one row comes back even if the filter matched several.
                    foreach (AMAMOLOVersicherungDetail _dbVersicherungDetail in _solraToMandantLohnRepository.Select<AMAMOLOVersicherungDetail>(
                        one => one.AMAKJJahr == pVersicherungDetail.AMAKJJahr &&
                                one.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID &&
                                one.AMAVEDVersicherungDetailID == pVersicherungDetail.AMAVEDVersicherungDetailID))
                    {
                        return _dbVersicherungDetail;
                    }
                }

                // Reached when either argument is null or no row has this year, insurance ID and
                // detail ID.
                return null;
            }
            catch (Exception _ex)
            {
                // The base exception is logged, so the innermost cause of a wrapped database error
                // ends up in the log.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        //**************************************************
        //AODatum:		28.12.2018
        //AOBeschreibung:	Alle Versicherungsdetails selektieren
        //**************************************************
        public static ObservableCollection<AMAMOLOVersicherungDetail> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // The collection is created before the try, so a null context or a missing table still
            // yields an empty collection rather than null.
            ObservableCollection<AMAMOLOVersicherungDetail> _listVersicherungDetail = new ObservableCollection<AMAMOLOVersicherungDetail>();
            try
            {
                // TableExist is checked first, so a client database without this table gives an
                // empty list instead of a query error.
                if (pContextMandantLohn != null && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOVersicherungDetail>())
                {
                    // Loads every detail of every year and insurance without tracking, with no
                    // filter, no sort and no Versicherung navigation loaded.
                    List<AMAMOLOVersicherungDetail> _versicherungDetailList = pContextMandantLohn.AMAMOLOVersicherungDetail.AsNoTracking<AMAMOLOVersicherungDetail>().ToList<AMAMOLOVersicherungDetail>();
                    _listVersicherungDetail.Clear();
                    foreach (AMAMOLOVersicherungDetail _versicherungDetail in _versicherungDetailList)
                    {
                        _listVersicherungDetail.Add(_versicherungDetail);
                    }
                }

                // The result stays empty when the context is null or the table is absent.
                return _listVersicherungDetail;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw _ex;
            }
        }

        //**************************************************
        //AODatum:		28.12.2018
        //AOBeschreibung:	Versicherungsdetails selektieren
        //**************************************************
        public static ObservableCollection<AMAMOLOVersicherungDetail> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung)
        {
            // Returns an empty collection if the context or the insurance is null; otherwise the
            // result depends on whether a concrete insurance ID is given.
            ObservableCollection<AMAMOLOVersicherungDetail> _listVersicherungDetail = new ObservableCollection<AMAMOLOVersicherungDetail>();
            try
            {
                if (pContextMandantLohn != null && pVersicherung != null)
                {
                    // With a positive ID only the details of that one insurance in that year are
                    // listed; with ID 0 or less every detail of the year is considered.
                    if (pVersicherung.AMAVEVersicherungID > 0)
                    {
                        // The Include loads the parent Versicherung, which the switch below needs
                        // for its type and name.
                        List<AMAMOLOVersicherungDetail> _versicherungDetailList = pContextMandantLohn.AMAMOLOVersicherungDetail.AsNoTracking<AMAMOLOVersicherungDetail>().Where(whereClause => whereClause.AMAKJJahr == pVersicherung.AMAKJJahr && whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID).Include<AMAMOLOVersicherungDetail, AMAMOLOVersicherung>(i => i.Versicherung).ToList<AMAMOLOVersicherungDetail>();
                        // Sorting happens in memory after loading: first by UVG Betriebsteil, then
                        // by code within equal Betriebsteile.
                        _versicherungDetailList = _versicherungDetailList.OrderBy(o => o.AMAVEDUVGBetriebsteil).ThenBy(o => o.AMAVEDCode).ToList<AMAMOLOVersicherungDetail>();

                        _listVersicherungDetail.Clear();
                        foreach (AMAMOLOVersicherungDetail _versicherungDetail in _versicherungDetailList)
                        {
                            // DisplayText is built from the parent insurance type, e.g. a UVG
                            // detail with Betriebsteil "A" under an insurance named "Unfall" shows
                            // "A - Unfall".
                            switch (_versicherungDetail.Versicherung.AMAVEVersicherungsArt)
                            {
                                //UVG Beträge
                                case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG:
                                    _versicherungDetail.DisplayText = _versicherungDetail.AMAVEDUVGBetriebsteil + " - " + _versicherungDetail.Versicherung.AMAVEName;
                                    break;

                                //FAK Beträge
                                case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK:
                                    // For FAK the code is put in front without checking it, so a
                                    // code "ZH" under name "FAK" gives "ZH - FAK".
                                    _versicherungDetail.DisplayText = _versicherungDetail.AMAVEDCode + " - " + _versicherungDetail.Versicherung.AMAVEName;
                                    break;

                                // Any other insurance type shows only the insurance name.
                                default:
                                    _versicherungDetail.DisplayText = _versicherungDetail.Versicherung.AMAVEName;
                                    break;
                            }
                            // Every detail of the chosen insurance is added; this branch applies
                            // no further filter.
                            _listVersicherungDetail.Add(_versicherungDetail);
                        }
                    }
                    else
                    {
                        // Only the year is filtered in the database; the type filter is applied in
                        // the loop below.
                        List<AMAMOLOVersicherungDetail> _versicherungDetailList = pContextMandantLohn.AMAMOLOVersicherungDetail.AsNoTracking<AMAMOLOVersicherungDetail>().Where(whereClause => whereClause.AMAKJJahr == pVersicherung.AMAKJJahr).Include<AMAMOLOVersicherungDetail, AMAMOLOVersicherung>(i => i.Versicherung).ToList<AMAMOLOVersicherungDetail>();
                        // Sorted in memory in descending order, highest insurance ID first, then
                        // descending code within each insurance.
                        _versicherungDetailList = _versicherungDetailList.OrderByDescending(o => o.AMAVEVersicherungID).ThenByDescending(o => o.AMAVEDCode).ToList<AMAMOLOVersicherungDetail>();

                        _listVersicherungDetail.Clear();
                        foreach (AMAMOLOVersicherungDetail _versicherungDetail in _versicherungDetailList)
                        {
                            // An insurance type of 0 on the passed object acts as "any type"; any
                            // other value keeps only details whose parent has exactly that type.
                            if (_versicherungDetail.Versicherung.AMAVEVersicherungsArt == pVersicherung.AMAVEVersicherungsArt || pVersicherung.AMAVEVersicherungsArt == 0)
                            {
                                switch (_versicherungDetail.Versicherung.AMAVEVersicherungsArt)
                                {
                                    //UVG Beträge
                                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG:
                                        _versicherungDetail.DisplayText = _versicherungDetail.AMAVEDUVGBetriebsteil + " - " + _versicherungDetail.Versicherung.AMAVEName;
                                        break;

                                    //FAK Beträge
                                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK:
                                        // Here an empty or null code falls back to the bare name,
                                        // so no leading " - " appears.
                                        if (!string.IsNullOrEmpty(_versicherungDetail.AMAVEDCode))
                                            _versicherungDetail.DisplayText = _versicherungDetail.AMAVEDCode + " - " + _versicherungDetail.Versicherung.AMAVEName;
                                        else
                                            _versicherungDetail.DisplayText = _versicherungDetail.Versicherung.AMAVEName;
                                        break;

                                    // Types other than UVG and FAK again show only the insurance
                                    // name.
                                    default:
                                        _versicherungDetail.DisplayText = _versicherungDetail.Versicherung.AMAVEName;
                                        break;
                                }
                                // Only details that passed the type filter reach the result.
                                _listVersicherungDetail.Add(_versicherungDetail);
                            }
                        }
                    }
                }

                // Both branches return the collection in the order built above.
                return _listVersicherungDetail;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        //**************************************************
        //AODatum:		28.12.2018
        //AOBeschreibung:	Höchste Versicherung_Detail_ID selektieren
        //**************************************************
        public static int SelectHoechsteVersicherungDetailID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // Starts at 0, so a year and insurance with no details yields 0 and Insert then
            // assigns detail ID 1.
            int i_HoechsteVersicherungDetailID = 0;
            try
            {
                // Only the context is checked here; the detail's year and insurance ID are read
                // from pVersicherungDetail without a null check.
                if (pContextMandantLohn != null)
                {
                    // The count check comes first because Max over an empty sequence of int
                    // throws; both queries use the same year and insurance filter.
                    if (pContextMandantLohn.AMAMOLOVersicherungDetail.Where(_versicherungDetail => _versicherungDetail.AMAKJJahr == pVersicherungDetail.AMAKJJahr && _versicherungDetail.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID).Select(_versicherungDetail => _versicherungDetail.AMAVEDVersicherungDetailID).Count<int>() > 0)
                    {
                        // E.g. existing detail IDs 1, 2 and 5 for this year and insurance give 5,
                        // and Insert then uses 6.
                        i_HoechsteVersicherungDetailID = pContextMandantLohn.AMAMOLOVersicherungDetail.Where(_versicherungDetail => _versicherungDetail.AMAKJJahr == pVersicherungDetail.AMAKJJahr && _versicherungDetail.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID).Select(_versicherungDetail => _versicherungDetail.AMAVEDVersicherungDetailID).Max<int>();
                    }
                }

                // Returns 0 for a null context or when no matching detail exists.
                return i_HoechsteVersicherungDetailID;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        //**************************************************
        //AODatum:		29.01.2019
        //AOBeschreibung:	Versicherungsdetail einfügen oder ändern
        //**************************************************
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn,
                            AMAMOLOVersicherungDetail pVersicherungDetail, bool pNeuModus)
        {
            // With a null context nothing happens; the null check on the detail is left to Insert
            // and Update.
            if (pContextMandantLohn != null)
            {
                //Neuer Datensatz
                if (pNeuModus == true)
                {
                    //Insert
                    Insert(pContextMandantLohn, pVersicherungDetail);
                }
                //Bestehender Datensatz
                else
                {
                    //Update
                    Update(pContextMandantLohn, pVersicherungDetail);
                }
            }
        }

        //**************************************************
        //AODatum:		28.12.2018
        //AOBeschreibung:	Versicherung_Detail updaten
        //**************************************************
        public static void Update(AOMandantLohnContextCore pContextMandantLohn,
                                  AMAMOLOVersicherungDetail pVersicherungDetail, bool pAufrufAusMigrationDB=false)
        {
            // Null arguments make the call a silent no-op; nothing is thrown.
            if (pContextMandantLohn != null && pVersicherungDetail != null)
            {
                try
                {
                    AOMandantRepositoryCore _solraToMandantLohnRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // All three key parts must be positive, otherwise nothing is written and no
                    // error is raised.
                    if (pVersicherungDetail.AMAKJJahr > 0 && pVersicherungDetail.AMAVEVersicherungID > 0 && pVersicherungDetail.AMAVEDVersicherungDetailID > 0)
                    {
                        //Prüfen, ob Historie-Felder übergeben wurden
                        if (String.IsNullOrEmpty(pVersicherungDetail.AHIErsteller))
                        {
                            //Historie-Felder aus Datensatz selektieren und an Entität übergeben
                            AMAMOLOVersicherungDetail _dbVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, pVersicherungDetail);
                            // When the stored row is found, its creator and creation date are
                            // copied onto the passed entity, so the update does not overwrite them
                            // with empty values.
                            if (_dbVersicherungDetail != null)
                            {
                                pVersicherungDetail.AHIErsteller = _dbVersicherungDetail.AHIErsteller;
                                pVersicherungDetail.AHIErstellDatum = _dbVersicherungDetail.AHIErstellDatum;
                                // Only the local reference is cleared; the creation fields already
                                // copied onto the entity stay.
                                _dbVersicherungDetail = null;

                            }
                        }
                        // Calls flagged as coming from the migration keep whatever change fields
                        // the entity already holds instead of getting new ones.
                        if (pAufrufAusMigrationDB == false)
                        {
                            //Historisierungs-Felder an Einheit übergeben
                            ADBHistorie _dbHistorie = ADBHistorie.SetHistorieForUpdate();
                            // If SetHistorieForUpdate returns null, the change fields stay
                            // unchanged and the update still runs.
                            if (_dbHistorie != null)
                            {
                                pVersicherungDetail.AHIAenderer = _dbHistorie.AHIAenderer;
                                pVersicherungDetail.AHIAenderungsDatum = _dbHistorie.AHIAenderungsDatum;
                                _dbHistorie = null;
                            }
                        }
                        // The passed entity itself is handed to the repository with its key and
                        // the history fields set above.
                        _solraToMandantLohnRepository.Update<AMAMOLOVersicherungDetail>(pVersicherungDetail);
                    }
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                    throw _ex;
                }
            }
        }

        //**************************************************
        //AODatum:		28.12.2018
        //AOBeschreibung:	Versicherung_Detail einfügen
        //**************************************************
        public static AMAMOLOVersicherungDetail Insert(AOMandantLohnContextCore pContextMandantLohn,
                                                AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // Stays null when the guard fails, so callers receive null for a null context, null
            // detail, or year or insurance ID of 0 or less.
            AMAMOLOVersicherungDetail _dbVersicherungDetail = null;

            // The detail ID is not required here because it is assigned below.
            if (pContextMandantLohn != null && pVersicherungDetail != null && pVersicherungDetail.AMAKJJahr > 0 && pVersicherungDetail.AMAVEVersicherungID > 0)
            {
                try
                {
                    // The same context serves the ID lookup and the insert that follows.
                    AOMandantRepositoryCore _solraToMandantLohnRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    //Insert: Versicherung_Detail_ID setzen
                    pVersicherungDetail.AMAVEDVersicherungDetailID = AMADBLOVersicherungDetail.SelectHoechsteVersicherungDetailID(pContextMandantLohn, pVersicherungDetail) + 1;

                    //Historisierungs-Felder an Einheit übergeben
                    ADBHistorie _dbHistorie = ADBHistorie.SetHistorieForInsert();
                    // Creation and change fields all come from one insert stamp, so a new row
                    // starts with creator equal to changer.
                    pVersicherungDetail.AHIErsteller = _dbHistorie.AHIErsteller;
                    // The creation date comes from the same stamp object as the creator.
                    pVersicherungDetail.AHIErstellDatum = _dbHistorie.AHIErstellDatum;
                    pVersicherungDetail.AHIAenderer = _dbHistorie.AHIAenderer;
                    pVersicherungDetail.AHIAenderungsDatum = _dbHistorie.AHIAenderungsDatum;
                    _dbHistorie = null;

                    // The new detail ID written into pVersicherungDetail above is also visible to
                    // the caller through the passed object.
                    _dbVersicherungDetail = _solraToMandantLohnRepository.Insert(pVersicherungDetail);
                }
                catch (Exception _ex)
                {
                    // Errors from the ID lookup or from the insert itself are logged and rethrown.
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                    throw _ex;
                }
            }

            // Returns whatever the repository's Insert returned, or null when the guard failed.
            return _dbVersicherungDetail;
        }

        //**************************************************
        //AODatum: 14.11.2022
        //AOBeschreibung:       Listen von Versicherungsdetails speichern
        //**************************************************
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, 
                                            List<AMAMOLOVersicherungDetail> pListVersicherungDetail, 
                                            bool pSetHistorieFelder = true)
        {
            // Unlike Insert, no detail IDs are assigned here; each entity is inserted with the ID
            // it already carries.
            try
            {
                // A null context or a null or empty list ends the call without any write.
                if (pContextMandantLohn != null)
                {
                    // An empty list returns before any history stamp is created.
                    if (pListVersicherungDetail != null && pListVersicherungDetail.Count > 0)
                    {
                        //Historisierungs-Felder an Einheit übergeben
                        if (pSetHistorieFelder == true)
                        {
                            // One stamp is created for the whole batch, so every detail and every
                            // BVG child gets identical creator, changer and dates.
                            ADBHistorie _dbHistorie = ADBHistorie.SetHistorieForInsert();
                            // History fields are written into the caller's objects, so they stay
                            // set even if the table check below fails.
                            foreach (AMAMOLOVersicherungDetail _versicherungDetail in pListVersicherungDetail)
                            {
                                _versicherungDetail.AHIErsteller = _dbHistorie.AHIErsteller;
                                _versicherungDetail.AHIErstellDatum = _dbHistorie.AHIErstellDatum;
                                _versicherungDetail.AHIAenderer = _dbHistorie.AHIAenderer;
                                _versicherungDetail.AHIAenderungsDatum = _dbHistorie.AHIAenderungsDatum;

                                // BVG children are stamped only when their list exists and has
                                // entries.
                                if (_versicherungDetail.AMAMOListVersicherungDetailBVG is not null && _versicherungDetail.AMAMOListVersicherungDetailBVG.Count > 0)
                                {
                                    // Each child is stamped with the same four values as its
                                    // parent detail.
                                    foreach (AMAMOLOVersicherungDetailBVG _versicherungDetailBGG in _versicherungDetail.AMAMOListVersicherungDetailBVG)
                                    {
                                        _versicherungDetailBGG.AHIErsteller = _dbHistorie.AHIErsteller;
                                        _versicherungDetailBGG.AHIErstellDatum = _dbHistorie.AHIErstellDatum;
                                        _versicherungDetailBGG.AHIAenderer = _dbHistorie.AHIAenderer;
                                        _versicherungDetailBGG.AHIAenderungsDatum = _dbHistorie.AHIAenderungsDatum;
                                    }
                                }
                            }
                            // Only the local reference is cleared; the stamped values remain on
                            // the entities.
                            _dbHistorie = null;
                        }

                        // The repository is created only after stamping, wrapping the caller's
                        // context.
                        AOMandantRepositoryCore _solraToMandantLohnRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                        //Tabelle existiert
                        if (_solraToMandantLohnRepository.TableExist<AMAMOLOVersicherungDetail>())
                        {
                            // Runs only when the table exists; otherwise the list is skipped
                            // without an error or a return value saying so.
                            _solraToMandantLohnRepository.InsertList<AMAMOLOVersicherungDetail>(pListVersicherungDetail);
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                // Logged with an extra false argument, as in the parameterless SelectAll, and
                // rethrown.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw _ex;
            }
        }

        //**************************************************
        //AODatum:		28.12.2018
        //AOBeschreibung:	Versicherungsdetail löschen
        //**************************************************
        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn,
                                       AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // An empty message means the detail was deleted or nothing was attempted; a non-empty
            // one names why it was kept.
            string s_Meldung = String.Empty;
            // The count carries over between the two checks, so the second check and the delete
            // run only while it is still 0.
            int i_Anzahl = 0;
            // Null arguments return the empty message without touching the database.
            if (pContextMandantLohn != null && pVersicherungDetail != null)
            {
                try
                {
                    // One repository wraps the context for both reference counts and the delete.
                    AOMandantRepositoryCore _solraToMandantLohnRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // A key part of 0 or less returns the empty message without deleting, the same
                    // result as a successful delete.
                    if (pVersicherungDetail.AMAKJJahr > 0 && pVersicherungDetail.AMAVEVersicherungID > 0 && pVersicherungDetail.AMAVEDVersicherungDetailID > 0)
                    {
                        //Versicherung in AMAMOLOMitarbeiterVersicherung hinterlegt
                        i_Anzahl = _solraToMandantLohnRepository.Count<AMAMOLOMitarbeiterVersicherung>(
                            one => one.AMAKJJahr == pVersicherungDetail.AMAKJJahr &&
                                    one.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID &&
                                    one.AMAVEDVersicherungDetailID == pVersicherungDetail.AMAVEDVersicherungDetailID);
                        // Any employee insurance row with the same year, insurance and detail ID
                        // blocks the delete.
                        if (i_Anzahl > 0)
                            s_Meldung = AOResource.VAL_VersicherungDetail_loeschen;

                        //Versicherung in AMAMOLOLohndatenMitarbeiterVersicherung hinterlegt
                        if (i_Anzahl == 0)
                        {
                            // Payroll rows store the year as AMAVEJahr, which is compared with the
                            // detail's AMAKJJahr.
                            i_Anzahl = _solraToMandantLohnRepository.Count<AMAMOLOLohndatenMitarbeiterVersicherung>(
                            one => one.AMAVEJahr == pVersicherungDetail.AMAKJJahr &&
                                    one.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID &&
                                    one.AMAVEDVersicherungDetailID == pVersicherungDetail.AMAVEDVersicherungDetailID);
                            // A hit here sets the payroll message, which differs from the
                            // employee-assignment message above.
                            if (i_Anzahl > 0)
                                s_Meldung = AOResource.VAL_VersicherungDetail_InLohnabrechnnung_loeschen;
                        }

                        //Ist die Versicherung nirgends hinterlegt, so kann der Datensatz gelöscht werden
                        if (i_Anzahl == 0)
                        {
                            // The navigation properties are cleared on the caller's object before
                            // the delete, so after the call it no longer holds its loaded
                            // Versicherung or BVG list.
                            pVersicherungDetail.Versicherung = null;
                            pVersicherungDetail.AMAMOListVersicherungDetailBVG = null;
                            // Deletes the passed entity; the returned message stays empty.
                            _solraToMandantLohnRepository.Delete<AMAMOLOVersicherungDetail>(pVersicherungDetail);
                        }
                    }
                }
                catch (Exception _ex)
                {
                    // Errors from either count or from the delete are logged and rethrown, so no
                    // message is returned in that case.
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                    throw _ex;
                }
            }

            // Returns either the empty string or the first blocking validation message found.
            return s_Meldung;
        }
    }
}
