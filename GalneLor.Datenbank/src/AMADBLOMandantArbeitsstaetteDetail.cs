/*
 * Static data-access helpers for the AMAMOLOMandantArbeitsstaetteDetail records, which are keyed
 * by the pair AMAASArbeitsstaetteID and AMAADDetailID. Reads go through an AOMandantRepositoryCore
 * built on the caller's payroll context, or straight through the context's set. The combobox read
 * also opens a system-database context, attaches postal-code and country records to each parent,
 * and builds a display text. Insert numbers new details per AMAASArbeitsstaetteID through
 * SelectHoechsteDetailID and stamps the audit fields. Update restores the creator fields from the
 * stored row, and deletion is refused while employee or payroll rows still reference the record.
 * Every method that catches an exception logs its base exception and rethrows it.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;

namespace GalneLor.Datenbank;

public class AMADBLOMandantArbeitsstaetteDetail
{
    #region Methods

    /// <summary>
    /// Looks up the stored row whose composite key matches pObject and returns the first match.
    /// Returns null when there is no match or when either argument is null. Update relies on this
    /// to recover the creator fields.
    /// </summary>
    public static AMAMOLOMandantArbeitsstaetteDetail SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaetteDetail pObject)
    {
        try
        {
            if (pContextMandantLohn != null && pObject != null)
            {
                var repository = new AOMandantRepositoryCore(pContextMandantLohn);
                foreach (var one in repository.Select<AMAMOLOMandantArbeitsstaetteDetail>(one => one.AMAASArbeitsstaetteID == pObject.AMAASArbeitsstaetteID && one.AMAADDetailID == pObject.AMAADDetailID).ToList())
                {
                    return one;
                }
            }
            return null;
        }
        catch (Exception ex)
        {
            // Logs the innermost exception text before rethrowing, so the caller still sees the
            // failure.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            throw ex;
        }
    }

    /// <summary>
    /// Returns an empty collection when the context is null or TableExist reports that the table is
    /// missing. Otherwise it returns every row, read with AsNoTracking, so the returned entities
    /// are not tracked by the caller's context.
    /// </summary>
    public static ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
    {
        ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> observableCollection = new ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail>();
        try
        {
            if (pContextMandantLohn != null)
            {
                AOMandantRepositoryCore service = new AOMandantRepositoryCore(pContextMandantLohn);
                if (service.TableExist<AMAMOLOMandantArbeitsstaetteDetail>())
                {
                    observableCollection = new ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail>(pContextMandantLohn.AMAMOLOMandantArbeitsstaetteDetail.AsNoTracking<AMAMOLOMandantArbeitsstaetteDetail>().ToList());
                }
            }
            return observableCollection;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Materializes every row through the repository, then copies the rows one by one into a fresh
    /// collection. A null context yields an empty collection.
    /// </summary>
    public static ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
    {
        ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> observableCollection = new ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail>();
        try
        {
            if (pContextMandantLohn != null)
            {
                AOMandantRepositoryCore service = new AOMandantRepositoryCore(pContextMandantLohn);
                var models = service.Select<AMAMOLOMandantArbeitsstaetteDetail>().ToList();
                observableCollection.Clear();
                using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                {
                    AOSystemContextCore.CheckDbConnectionOpen(contextSystem);
                    foreach (var model in models)
                    {
                        observableCollection.Add(model);
                    }
                }
            }
            return observableCollection;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            throw ex;
        }
    }

    /// <summary>
    /// Loads all details with their parent MandantArbeitsstaette included and untracked. It fills
    /// in the parent's postal-code and country objects from the system database, then builds
    /// ArbeitsstaetteDetailKeyCombobox and DisplayTextCombobox for each detail.
    /// </summary>
    public static ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> SelectAllForCombobox(AOMandantLohnContextCore pContextMandantLohn)
    {
        ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> observableCollection = new ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail>();
        try
        {
            if (pContextMandantLohn != null)
            {
                var models = pContextMandantLohn.AMAMOLOMandantArbeitsstaetteDetail.AsNoTracking<AMAMOLOMandantArbeitsstaetteDetail>().Include((AMAMOLOMandantArbeitsstaetteDetail i) => i.MandantArbeitsstaette).AsNoTracking<AMAMOLOMandantArbeitsstaetteDetail>().ToList();
                observableCollection.Clear();
                // One system context is opened and checked once, then shared by every postal-code
                // and country lookup in the loop.
                using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                {
                    AOSystemContextCore.CheckDbConnectionOpen(contextSystem);
                    foreach (AMAMOLOMandantArbeitsstaetteDetail model in models)
                    {
                        int? aMAASOrdnungsNrPlz = model.MandantArbeitsstaette.AMAASOrdnungsNrPlz;
                        // Comparing a nullable int with 0 is false for null, so the postal-code
                        // lookup runs only for positive values.
                        if (aMAASOrdnungsNrPlz > 0)
                        {
                            // The lookup receives a probe object that carries only ASYPZONrp. When
                            // the lookup returns null, the parent keeps whatever ASYMOPlz it
                            // already had.
                            ASYMOPlz pPlz = ASYDBPlz.SelectOneFromListOrDB(contextSystem, new ASYMOPlz
                            {
                                ASYPZONrp = model.MandantArbeitsstaette.AMAASOrdnungsNrPlz.GetValueOrDefault()
                            });
                            if (pPlz != null)
                            {
                                model.MandantArbeitsstaette.ASYMOPlz = pPlz.DeepClone<ASYMOPlz>();
                            }
                        }
                        // The country lookup is keyed by AMAASLandCD and the configured user
                        // language. It is skipped for a null or empty code.
                        if (!string.IsNullOrEmpty(model.MandantArbeitsstaette.AMAASLandCD))
                        {
                            ASYMOStaaten adressenstaat = ASYDBStaaten.SelectOneFromListOrDB(contextSystem, new ASYMOStaaten
                            {
                                ASYSTStaatCode = model.MandantArbeitsstaette.AMAASLandCD
                            }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            if (adressenstaat != null)
                            {
                                model.MandantArbeitsstaette.ASYMOAdresseStaat = adressenstaat.DeepClone<ASYMOStaaten>();
                            }
                        }
                        // The combobox key joins both parts of the composite key, so details of
                        // different AMAASArbeitsstaetteID values with the same AMAADDetailID stay
                        // distinct.
                        model.ArbeitsstaetteDetailKeyCombobox = AALGlobalLohn.ConcatArbeitsortUndDetailID(model.AMAASArbeitsstaetteID, model.AMAADDetailID);
                        // The display text is built from AMAASInterneNr, then " - " plus
                        // AMAASBURNummer, then a space plus the hours suffix, and any empty part
                        // is left out. Example: InterneNr "A1", BURNummer "123" and a working time
                        // of 42 give "A1 - 123 (Arbeitszeit: 42)".
                        model.DisplayTextCombobox = string.Empty;
                        if (!string.IsNullOrEmpty(model.MandantArbeitsstaette.AMAASInterneNr))
                        {
                            model.DisplayTextCombobox = model.MandantArbeitsstaette.AMAASInterneNr;
                        }
                        if (!string.IsNullOrEmpty(model.MandantArbeitsstaette.AMAASBURNummer))
                        {
                            if (!string.IsNullOrEmpty(model.DisplayTextCombobox))
                            {
                                model.DisplayTextCombobox = model.DisplayTextCombobox + " - " + model.MandantArbeitsstaette.AMAASBURNummer;
                            }
                            else
                            {
                                model.DisplayTextCombobox = model.MandantArbeitsstaette.AMAASBURNummer;
                            }
                        }
                        // Nullable decimal comparisons with 0 are false for null, so null and zero
                        // both count as absent. Example: 40 and 10 give "(Arbeitszeit: 40 ,
                        // Lektionen: 10)", while 0 and 10 give "(Lektionen: 10)". The decimal text
                        // follows the current culture.
                        decimal? arbeitsZeitProWoche = model.AMAADArbeitsZeitProWoche;
                        decimal? lektionenProWoche = model.AMAADLektionenProWoche;
                        string zusatz = null;
                        if (arbeitsZeitProWoche > 0 && lektionenProWoche > 0)
                        {
                            zusatz = "(Arbeitszeit: " + arbeitsZeitProWoche.ToString() + " , Lektionen: " + lektionenProWoche.ToString() + ")";
                        }
                        else if (arbeitsZeitProWoche > 0)
                        {
                            zusatz = "(Arbeitszeit: " + arbeitsZeitProWoche.ToString() + ")";
                        }
                        else if (lektionenProWoche > 0)
                        {
                            zusatz = "(Lektionen: " + lektionenProWoche.ToString() + ")";
                        }
                        // When neither value is positive, zusatz stays null and the display text
                        // is left as built from the two numbers.
                        if (zusatz != null)
                        {
                            if (!string.IsNullOrEmpty(model.DisplayTextCombobox))
                            {
                                model.DisplayTextCombobox = model.DisplayTextCombobox + " " + zusatz;
                            }
                            else
                            {
                                model.DisplayTextCombobox = zusatz;
                            }
                        }
                        observableCollection.Add(model);
                    }
                }
            }
            return observableCollection;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            throw ex;
        }
    }

    /// <summary>
    /// Returns the highest AMAADDetailID among rows that share the given AMAASArbeitsstaetteID. It
    /// returns 0 when the context is null or no such row exists. Example: stored detail IDs 1, 2
    /// and 5 give 5.
    /// </summary>
    public static int SelectHoechsteDetailID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaetteDetail pMandantArbeitsstaetteDetail)
    {
        int result = 0;
        try
        {
            // The Count query runs first because Max over an empty sequence of non-nullable values
            // throws. This costs two database queries when rows exist.
            if (pContextMandantLohn != null && pContextMandantLohn.AMAMOLOMandantArbeitsstaetteDetail.Where((AMAMOLOMandantArbeitsstaetteDetail _mandantArbeitsstaetteDetail) => _mandantArbeitsstaetteDetail.AMAASArbeitsstaetteID == pMandantArbeitsstaetteDetail.AMAASArbeitsstaetteID).Select((AMAMOLOMandantArbeitsstaetteDetail _mandantArbeitsstaetteDetail) => _mandantArbeitsstaetteDetail.AMAADDetailID).Count() > 0)
            {
                result = pContextMandantLohn.AMAMOLOMandantArbeitsstaetteDetail.Where((AMAMOLOMandantArbeitsstaetteDetail _mandantArbeitsstaetteDetail) => _mandantArbeitsstaetteDetail.AMAASArbeitsstaetteID == pMandantArbeitsstaetteDetail.AMAASArbeitsstaetteID).Select((AMAMOLOMandantArbeitsstaetteDetail _mandantArbeitsstaetteDetail) => _mandantArbeitsstaetteDetail.AMAADDetailID).Max();
            }
            return result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// pNeuModus true routes to Insert, which assigns a new AMAADDetailID. Otherwise the call goes
    /// to Update, which keeps the ID the caller passed. A null context does nothing.
    /// </summary>
    public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaetteDetail pMandantArbeitsstaetteDetail, bool pNeuModus)
    {
        if (pContextMandantLohn != null)
        {
            if (pNeuModus)
            {
                Insert(pContextMandantLohn, pMandantArbeitsstaetteDetail);
            }
            else
            {
                Update(pContextMandantLohn, pMandantArbeitsstaetteDetail);
            }
        }
    }

    /// <summary>
    /// Writes the detail only when both key parts are positive; otherwise the call returns without
    /// doing anything. pAufrufAusMigrationDB suppresses the changer stamp.
    /// </summary>
    public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaetteDetail pMandantArbeitsstaetteDetail, bool pAufrufAusMigrationDB = false)
    {
        if (pContextMandantLohn != null && pMandantArbeitsstaetteDetail != null)
        {
            try
            {
                AOMandantRepositoryCore service = new AOMandantRepositoryCore(pContextMandantLohn);
                if (pMandantArbeitsstaetteDetail.AMAASArbeitsstaetteID > 0 && pMandantArbeitsstaetteDetail.AMAADDetailID > 0)
                {
                    // An object whose AHIErsteller is empty gets both creator fields copied from
                    // the stored row, so the update does not overwrite them with empty values. If
                    // no stored row is found, the fields stay as passed.
                    if (string.IsNullOrEmpty(pMandantArbeitsstaetteDetail.AHIErsteller))
                    {
                        AMAMOLOMandantArbeitsstaetteDetail model = SelectOne(pContextMandantLohn, pMandantArbeitsstaetteDetail);
                        if (model != null)
                        {
                            pMandantArbeitsstaetteDetail.AHIErsteller = model.AHIErsteller;
                            pMandantArbeitsstaetteDetail.AHIErstellDatum = model.AHIErstellDatum;
                        }
                    }
                    // Migration calls keep the AHIAenderer and AHIAenderungsDatum they already
                    // carry. Other calls take both from SetHistorieForUpdate, unless it returns
                    // null.
                    if (!pAufrufAusMigrationDB)
                    {
                        ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();
                        if (historie != null)
                        {
                            pMandantArbeitsstaetteDetail.AHIAenderer = historie.AHIAenderer;
                            pMandantArbeitsstaetteDetail.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                        }
                    }
                    service.Update(pMandantArbeitsstaetteDetail);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
    }

    /// <summary>
    /// Overwrites any caller-set AMAADDetailID with the highest existing ID for the same
    /// AMAASArbeitsstaetteID plus one. Example: stored IDs 1, 2 and 5 give 6, and no stored rows
    /// give 1. Returns the repository's Insert result, or null when either argument is null.
    /// </summary>
    public static AMAMOLOMandantArbeitsstaetteDetail Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaetteDetail pMandantArbeitsstaetteDetail)
    {
        AMAMOLOMandantArbeitsstaetteDetail result = null;
        if (pContextMandantLohn != null && pMandantArbeitsstaetteDetail != null)
        {
            try
            {
                AOMandantRepositoryCore service = new AOMandantRepositoryCore(pContextMandantLohn);
                pMandantArbeitsstaetteDetail.AMAADDetailID = SelectHoechsteDetailID(pContextMandantLohn, pMandantArbeitsstaetteDetail) + 1;
                // All four audit fields come from a single history object, so the creator and
                // changer values are identical on a new row.
                ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                pMandantArbeitsstaetteDetail.AHIErsteller = historie.AHIErsteller;
                pMandantArbeitsstaetteDetail.AHIErstellDatum = historie.AHIErstellDatum;
                pMandantArbeitsstaetteDetail.AHIAenderer = historie.AHIAenderer;
                pMandantArbeitsstaetteDetail.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                result = service.Insert(pMandantArbeitsstaetteDetail);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
        return result;
    }

    /// <summary>
    /// Bulk insert that keeps the detail IDs as given, unlike Insert. A null or empty list does
    /// nothing. When pSetHistorieFelder is false, the audit fields already on the items are kept.
    /// </summary>
    public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMandantArbeitsstaetteDetail> pListArbeitsortDetail, bool pSetHistorieFelder = true)
    {
        try
        {
            if (pContextMandantLohn != null && pListArbeitsortDetail != null && pListArbeitsortDetail.Count > 0)
            {
                var service = new AOMandantRepositoryCore(pContextMandantLohn);
                if (pSetHistorieFelder)
                {
                    // One history object is shared by every item, so all items receive the same
                    // creator and changer values.
                    ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                    foreach (var one in pListArbeitsortDetail)
                    {
                        one.AHIErsteller = historie.AHIErsteller;
                        one.AHIErstellDatum = historie.AHIErstellDatum;
                        one.AHIAenderer = historie.AHIAenderer;
                        one.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                        // MandantArbeitsstaette is cleared on every item in both branches, so only
                        // the detail data itself is handed to the repository's InsertList.
                        one.MandantArbeitsstaette = null;
                    }
                    historie = null;
                }
                else
                {
                    foreach (var one in pListArbeitsortDetail)
                    {
                        one.MandantArbeitsstaette = null;
                    }
                }
                // The table check runs after the items have been changed, so the passed items lose
                // their MandantArbeitsstaette even when nothing is inserted.
                if (service.TableExist<AMAMOLOMandantArbeitsstaetteDetail>())
                {
                    service.InsertList(pListArbeitsortDetail);
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Returns an empty string when the row was deleted or when either argument is null. When the
    /// delete is blocked, it returns a resource message instead.
    /// </summary>
    public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaetteDetail pMandantArbeitsstaetteDetail)
    {
        string result = string.Empty;
        try
        {
            AOMandantRepositoryCore service = new AOMandantRepositoryCore(pContextMandantLohn);
            if (pContextMandantLohn != null && pMandantArbeitsstaetteDetail != null)
            {
                // The first check blocks the delete while any AMAMOLOMitarbeiter row references
                // this exact work-site and detail pair.
                if (service.Count((AMAMOLOMitarbeiter one) => one.AMAMIArbeitsstaetteID == pMandantArbeitsstaetteDetail.AMAASArbeitsstaetteID && one.AMAMIArbeitsstaetteDetailID == pMandantArbeitsstaetteDetail.AMAADDetailID) == 0)
                {
                    // The second check matches AMAMOLOLohndatenMitarbeiter on
                    // AMAASArbeitsstaetteID alone. Any payroll row for that work site blocks the
                    // delete, whatever its detail.
                    if (service.Count((AMAMOLOLohndatenMitarbeiter one) => one.AMALMArbeitsstaetteID == pMandantArbeitsstaetteDetail.AMAASArbeitsstaetteID) == 0)
                    {
                        service.Delete(pMandantArbeitsstaetteDetail);
                    }
                    else
                    {
                        result = AOResource.VAL_ArbeitstaetteDetail_loeschen_Lohnabrechnung;
                    }
                }
                else
                {
                    result = AOResource.VAL_ArbeitstaetteDetail_loeschen;
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            throw ex;
        }
        return result;
    }

    /// <summary>
    /// Deletes every listed item whose AMAASArbeitsstaetteID is positive. It skips the reference
    /// checks that the single-item overload performs.
    /// </summary>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> pListArbeitsortDetail)
    {
        try
        {
            if (pContextMandantLohn != null)
            {
                AOMandantRepositoryCore service = new AOMandantRepositoryCore(pContextMandantLohn);
                foreach (var one in pListArbeitsortDetail)
                {
                    if (one.AMAASArbeitsstaetteID > 0)
                    {
                        service.Delete(one);
                    }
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
    /// Deletes all details that belong to the given parent through one DeleteWhere on
    /// AMAASArbeitsstaetteID. A non-positive ID deletes nothing.
    /// </summary>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaette pArbeitsort)
    {
        if (pContextMandantLohn != null && pArbeitsort != null)
        {
            try
            {
                AOMandantRepositoryCore service = new AOMandantRepositoryCore(pContextMandantLohn);
                if (pArbeitsort.AMAASArbeitsstaetteID > 0)
                {
                    service.DeleteWhere<AMAMOLOMandantArbeitsstaetteDetail>((AMAMOLOMandantArbeitsstaetteDetail one) => one.AMAASArbeitsstaetteID == pArbeitsort.AMAASArbeitsstaetteID);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
    }
    #endregion
}
