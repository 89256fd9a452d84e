/*
 * Provides static read queries over the AMAMOLOLohndatenMitarbeiter set of a payroll context,
 * filtered by employee, year, period or a range of years. Each query loads rows with AsNoTracking,
 * turns them into a list, and then sorts them in memory. Two of the queries also load
 * LohndatenKopf.Periode and fill its display fields: Bezeichnung in the user's language,
 * Displaytext and JahrMonatID. SelectAllFAKArbeitsstaette looks up each row's period and merges
 * the rows into date ranges, one range per run of the same Arbeitsstaette. Every method writes the
 * base exception to AALGlobalLog and then rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank;

public partial class AMADBLOLohndatenMitarbeiter
{
    #region --Methoden--
    #region SELECT
    /// <summary>
    /// Returns every row of one employee across all years, with the period of the header loaded.
    /// The result is null when the context is null or pMitarbeiterID is 0 or less.
    /// </summary>
    public static ObservableCollection<AMAMOLOLohndatenMitarbeiter>? SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID)
    {
        ObservableCollection<AMAMOLOLohndatenMitarbeiter>? oResult = null;
        try
        {
            if (pContextMandantLohn != null && pMitarbeiterID > 0)
            {
                // The OrderByDescending after ToList is lazy, so it runs again in the foreach and
                // again in the collection constructor. Each run sorts the same list of entity
                // instances, so the display values set in the loop are still on the objects that
                // end up in the result.
                var orderedCollection = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Include(p => p.LohndatenKopf.Periode).Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID).ToList().OrderByDescending(orderBy => orderBy.AMALKLaufNr);
                foreach (var entryLohndatenMitarbeiter in orderedCollection)
                {
                    // Rows without a header or period are kept in the result, but their display
                    // fields are not filled.
                    if (entryLohndatenMitarbeiter.LohndatenKopf != null)
                    {
                        if (entryLohndatenMitarbeiter.LohndatenKopf.Periode != null)
                        {
                            // The period name comes from the language stored in the global user
                            // configuration. The name has to be set first, because Displaytext on
                            // the next line is built from it.
                            entryLohndatenMitarbeiter.LohndatenKopf.Periode.Bezeichnung = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(entryLohndatenMitarbeiter.LohndatenKopf.Periode, AALGlobal.GLBenutzerKonfigurationen.Sprache); 
                            entryLohndatenMitarbeiter.LohndatenKopf.Periode.Displaytext = entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAKJJahr + " - " + entryLohndatenMitarbeiter.LohndatenKopf.Periode.Bezeichnung; 
                            #region || JahrMonatID ||
                            // Pads the period to two digits so that JahrMonatID sorts in year and
                            // period order. For example, year 2023 and period 4 give
                            // "2023"+"0"+"4" = 202304, and period 11 gives "2023"+""+"11" =
                            // 202311.
                            if (entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAAPPeriodeID <= 9)
                            {
                                entryLohndatenMitarbeiter.LohndatenKopf.Periode.JahrMonatID = Convert.ToInt32(entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAKJJahr + "0" + entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAAPPeriodeID);
                            }
                            else
                            {
                                entryLohndatenMitarbeiter.LohndatenKopf.Periode.JahrMonatID = Convert.ToInt32(entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAKJJahr + "" + entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAAPPeriodeID);
                            }    
                            #endregion
                        }                    
                    }
                }
                oResult = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(orderedCollection);
            }
            // Null here means the input failed the check. This is different from an empty
            // collection, which means a valid query found no rows.
            return oResult;
        }
        catch (Exception pEx)
        {
            // GetBaseException logs the innermost exception, which is usually the database error
            // rather than its wrapper. The caller still receives the exception.
            AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString());
            throw pEx;
        }
    }
    /// <summary>
    /// Returns one employee's rows in pJahr up to and including pPeriodeID, with the newest period
    /// first. Navigations are not included, so LohndatenKopf and Mitarbeiter are not loaded.
    /// </summary>
    public static ObservableCollection<AMAMOLOLohndatenMitarbeiter>? SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID)
    {
        ObservableCollection<AMAMOLOLohndatenMitarbeiter>? oResult = null;
        try
        {
            if (pJahr > 0 && pPeriodeID > 0 && pMitarbeiterID > 0 && pContextMandantLohn != null)
            {
                oResult = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID <= pPeriodeID && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).ToList().OrderByDescending(orderBy => orderBy.AMAAPPeriodeID));
            }
            return oResult;
        }
        catch (Exception pEx)
        {
            AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString());
            throw pEx;
        }
    }
    /// <summary>
    /// Returns all employees' rows for exactly one year and period, sorted by Abrechnungsdatum from
    /// oldest to newest. The result is null if the year, the period or the context is invalid.
    /// </summary>
    public static List<AMAMOLOLohndatenMitarbeiter>? SelectAllEinerPeriode(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID)
    {
        List<AMAMOLOLohndatenMitarbeiter>? oResult = null;
        try
        {
            if (pJahr > 0 && pPeriodeID > 0 && pContextMandantLohn != null)
            {
                oResult = new  List<AMAMOLOLohndatenMitarbeiter>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID == pPeriodeID).ToList().OrderBy(orderBy => orderBy.AMALMAbrechnungsdatum)); 
            }
            return oResult;
        }
        catch (Exception pEx)
        {
            AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString());
            throw pEx;
        }
    }
    /// <summary>
    /// Returns the employee's rows in periods strictly before pPeriodeID of the same year, leaving
    /// out rows whose AMALMUVGVersicherungsumfang equals pVersicherungsumfang. pMitarbeiterID is
    /// not part of the check, so it is used as a filter value whatever it is.
    /// </summary>
    public static List<AMAMOLOLohndatenMitarbeiter>? SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID, int pVersicherungsumfang)
    {
        List<AMAMOLOLohndatenMitarbeiter>? oResult = null;
        try
        {
            if (pJahr > 0 && pPeriodeID > 0 && pContextMandantLohn != null)
            {
                // The comparison uses < rather than <=, so the period passed in is itself left
                // out. For pPeriodeID 5, only periods 1 to 4 can match.
                oResult = new  List<AMAMOLOLohndatenMitarbeiter>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID < pPeriodeID && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMALMUVGVersicherungsumfang != pVersicherungsumfang).ToList().OrderByDescending(orderBy => orderBy.AMAAPPeriodeID));
            }
            return oResult;
        }
        catch (Exception pEx)
        {
            AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString());
            throw pEx;
        }
    }
    /// <summary>
    /// Returns one employee's rows of a single year with Mitarbeiter loaded. The rows are sorted by
    /// period, newest first, and within a period by AMALKLaufNr, also descending.
    /// </summary>
    public static ObservableCollection<AMAMOLOLohndatenMitarbeiter>? SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID)
    {
        ObservableCollection<AMAMOLOLohndatenMitarbeiter>? oResult = null;
        try
        {
            if (pJahr > 0 && pMitarbeiterID > 0 && pContextMandantLohn != null)
            {
                oResult = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Include(m => m.Mitarbeiter).Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).ToList().OrderByDescending(o => o.AMAAPPeriodeID).ThenByDescending(o => o.AMALKLaufNr)); 
            }
            return oResult;
        }
        catch (Exception pEx)
        {
            AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString());
            throw pEx;
        }
    }
    /// <summary>
    /// Same as the first overload, but limited to years pJahrVon to pJahrBis, both inclusive. The
    /// year bounds are not checked: if pJahrVon is greater than pJahrBis, no row matches and the
    /// result is an empty collection, not null.
    /// </summary>
    public static ObservableCollection<AMAMOLOLohndatenMitarbeiter>? SelectAllInklVJ(AOMandantLohnContextCore pContextMandantLohn, int pJahrVon, int pJahrBis, int pMitarbeiterID)
    {
        ObservableCollection<AMAMOLOLohndatenMitarbeiter>? oResult = null;
        try
        {
            if (pContextMandantLohn != null && pMitarbeiterID > 0)
            {
                // As in the first overload, the lazy sort is enumerated twice over the same
                // materialized instances. This is what keeps the changes made in the loop.
                var orderedCollection = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Include(p => p.LohndatenKopf.Periode).Where(whereClause => whereClause.AMAKJJahr >= pJahrVon && whereClause.AMAKJJahr <= pJahrBis && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).ToList().OrderByDescending(orderBy => orderBy.AMALKLaufNr);
                foreach (var entryLohndatenMitarbeiter in orderedCollection)
                {
                    if (entryLohndatenMitarbeiter.LohndatenKopf != null)
                    {
                        if (entryLohndatenMitarbeiter.LohndatenKopf.Periode != null)
                        {
                            entryLohndatenMitarbeiter.LohndatenKopf.Periode.Bezeichnung = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(entryLohndatenMitarbeiter.LohndatenKopf.Periode, AALGlobal.GLBenutzerKonfigurationen.Sprache); ;
                            entryLohndatenMitarbeiter.LohndatenKopf.Periode.Displaytext = entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAKJJahr + " - " + entryLohndatenMitarbeiter.LohndatenKopf.Periode.Bezeichnung;
                            // Displaytext1 gets the same "year - name" text as Displaytext.
                            entryLohndatenMitarbeiter.LohndatenKopf.Periode.Displaytext1 = entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAKJJahr + " - " + entryLohndatenMitarbeiter.LohndatenKopf.Periode.Bezeichnung;
                            #region || JahrMonatID ||
                            if (entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAAPPeriodeID <= 9)
                            {
                                entryLohndatenMitarbeiter.LohndatenKopf.Periode.JahrMonatID = Convert.ToInt32(entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAKJJahr + "0" + entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAAPPeriodeID);
                            }
                            else
                            {
                                entryLohndatenMitarbeiter.LohndatenKopf.Periode.JahrMonatID = Convert.ToInt32(entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAKJJahr + "" + entryLohndatenMitarbeiter.LohndatenKopf.Periode.AMAAPPeriodeID);
                            }    
                            #endregion                              
                        }                               
                    }
                }
                oResult = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(orderedCollection);
            }
            return oResult;
        }
        catch (Exception pEx)
        {
            AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString());
            throw pEx;
        }
    }
    /// <summary>
    /// Splits the periods of one employee's entry or exit record in a year into consecutive ranges,
    /// one per run of the same ArbeitsstaetteID. oResult starts as an empty list, so failed checks
    /// or no matching rows give an empty list, not null.
    /// </summary>
    public static List<AALStrukViewgenFAK>? SelectAllFAKArbeitsstaette(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pEinAustrittID, int pMitarbeiterID)
    {
        List<AALStrukViewgenFAK> oResult = new List<AALStrukViewgenFAK>();
        try
        {
            if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiterID > 0 && pEinAustrittID > 0)
            {
                // Sorting ascending by period is required: each row either extends the last range
                // or starts a new one after it.
                List<AMAMOLOLohndatenMitarbeiter> oLohndatenMitarbeiter1 = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Include(m => m.Mitarbeiter).Where(whereClause => whereClause.AMAKJJahr == pJahr && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMALMEinAustrittID == pEinAustrittID).ToList().OrderBy(o => o.AMAAPPeriodeID).ToList();
                if (oLohndatenMitarbeiter1 != null && oLohndatenMitarbeiter1.Count > 0)
                {
                    List<AALStrukViewgenFAK> oViewgenFAK = new List<AALStrukViewgenFAK>();
                    // Zaehler always equals the number of ranges added, so Zaehler - 1 is the
                    // index of the last range.
                    int Zaehler = 0;
                    foreach (AMAMOLOLohndatenMitarbeiter entry in oLohndatenMitarbeiter1)
                    {
                        // The first range starts on the DatumVon of the first row's period and,
                        // for now, ends on its DatumBis. If the period lookup returns null,
                        // nothing is added and Zaehler stays 0.
                        if (oViewgenFAK.Count == 0)
                        {
                            AALStrukViewgenFAK oViewgenFAKEintrag = new AALStrukViewgenFAK(); 
                            // SelectOne receives a template holding the year and period number,
                            // plus the user's language.
                            AMAMOLOAbrechnungsPeriode? oAbrechnungsperiode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() {AMAKJJahr = pJahr, AMAAPPeriodeID = oLohndatenMitarbeiter1[0].AMAAPPeriodeID}, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            if(oAbrechnungsperiode != null)
                            {   
                                oViewgenFAKEintrag.EinAustritt.AMAAEDatumEintritt = oAbrechnungsperiode.AMAAPDatumVon;
                                oViewgenFAKEintrag.EinAustritt.AMAAEDatumAustritt = oAbrechnungsperiode.AMAAPDatumBis;
                                oViewgenFAKEintrag.ArbeitsstaetteID = oLohndatenMitarbeiter1[0].AMALMArbeitsstaetteID;
                                oViewgenFAK.Add(oViewgenFAKEintrag);
                                Zaehler += 1;
                            }  
                        }
                        else
                        {
                            // Consecutive periods at the same Arbeitsstaette only move the end
                            // date of the last range. For example, periods 1 to 3 at site 7 give
                            // one range that ends on period 3's DatumBis.
                            if (oViewgenFAK[Zaehler - 1].ArbeitsstaetteID == entry.AMALMArbeitsstaetteID)
                            {
                                AMAMOLOAbrechnungsPeriode? oAbrechnungsperiode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() {AMAKJJahr = pJahr, AMAAPPeriodeID = entry.AMAAPPeriodeID}, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                if(oAbrechnungsperiode != null)
                                {   
                                    oViewgenFAK[Zaehler - 1].EinAustritt.AMAAEDatumAustritt = oAbrechnungsperiode.AMAAPDatumBis; 
                                }  
                            }    
                            else
                            {
                                // A change of Arbeitsstaette starts a new range on the day after
                                // the previous range ended. For example, a range ending on 31
                                // March followed by period 4 at another site gives a range from 1
                                // April to period 4's DatumBis.
                                AALStrukViewgenFAK oViewgenFAKEintrag = new AALStrukViewgenFAK(); 
                                AMAMOLOAbrechnungsPeriode? oAbrechnungsperiode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() {AMAKJJahr = pJahr, AMAAPPeriodeID = entry.AMAAPPeriodeID}, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                if(oAbrechnungsperiode != null)
                                {   
                                    // .Value requires the previous range to have an end date.
                                    // Every branch that adds or extends a range sets it from
                                    // AMAAPDatumBis.
                                    oViewgenFAKEintrag.EinAustritt.AMAAEDatumEintritt = oViewgenFAK[Zaehler - 1].EinAustritt.AMAAEDatumAustritt.Value.AddDays(1);
                                    oViewgenFAKEintrag.EinAustritt.AMAAEDatumAustritt = oAbrechnungsperiode.AMAAPDatumBis; 
                                    oViewgenFAKEintrag.ArbeitsstaetteID = entry.AMALMArbeitsstaetteID; 
                                    oViewgenFAK.Add(oViewgenFAKEintrag);  
                                    Zaehler += 1;
                                }  
                            }       
                        }                   
                    }
                    // Ranges are only returned when at least one row was found. Otherwise the
                    // initial empty list stays in place.
                    oResult = oViewgenFAK;
                }
            }
            // The caller gets either the ranges or the empty list. Null is not returned on this
            // path, despite the nullable return type.
            return oResult;
        }
        catch (Exception pEx)
        {
            AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString());
            throw pEx;
        }
    }
    #endregion
    #endregion
    #region --Felder--
    #endregion
}
