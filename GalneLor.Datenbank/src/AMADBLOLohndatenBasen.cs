/*
 * Reads, totals and writes rows of the payroll basis table AMAMOLOLohndatenBasen, keyed by year,
 * period, payroll run, employee and a per-run basis number. The select methods load single rows,
 * collections or a report list grouped by pay type and period. The many Sum variants add up
 * AMALBBetrag for one pay type under different filters: insurance, entry/exit, source-tax canton,
 * run type or period range. A few return the amount of the latest run instead of a sum. Insert,
 * InsertList, Update and the Loeschen overloads clear the related navigation objects and fill the
 * history fields before going through AOMandantRepositoryCore.
 */
namespace GalneLor.Datenbank;

#region USING

using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;

#endregion USING

/// <summary>
/// Klasse dient dem Transfer von Daten geholt aus der DB Koordinieren, es ist eine Abstraktionsschicht von der DB isoliert.
/// </summary>
public class AMADBLOLohndatenBasen
{
    #region PUBLIC STATIC METHODS

    /// <summary>
    /// Methode dient dem holen eines Lohndatenbasen Datensatz,
    /// holt aus der Erweiterungstabelle AMAMOLOLohndatenBasen gezielt einen Datensatz.
    /// </summary>
    /// <param name="pContextMandantLohn">Uebergabe der Kontextfactory an die Methode</param>
    /// <param name="pLohndatenBasen">Uebergabe eines Lohndatenbasen</param>
    /// <returns>Lohndatenbasen</returns>
    public static AMAMOLOLohndatenBasen SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasen pLohndatenBasen)
    {
        try
        {
            if (pContextMandantLohn != null)
            {
                // The repository wraps the same context that was passed in, so the lookup sees the
                // same database as the caller's other operations.
                AOMandantRepositoryCore repository = new(pContextMandantLohn);

                // The filter matches all five key parts, including AMALBBasenLaufNr, so at most
                // one row is expected. The result is materialised with ToList and the loop returns
                // on its first element, so if several rows matched only the first in database
                // order would come back.
                foreach (AMAMOLOLohndatenBasen item in repository.Select<AMAMOLOLohndatenBasen>(one => one.AMAKJJahr == pLohndatenBasen.AMAKJJahr &&
                                                                                          one.AMAAPPeriodeID == pLohndatenBasen.AMAAPPeriodeID &&
                                                                                          one.AMALKLaufNr == pLohndatenBasen.AMALKLaufNr &&
                                                                                          one.AMAMIMitarbeiterID == pLohndatenBasen.AMAMIMitarbeiterID &&
                                                                                          one.AMALBBasenLaufNr == pLohndatenBasen.AMALBBasenLaufNr).ToList())
                {
                    return item;
                }
            }
            // Null is the result both for a null context and for a key that matches no row. Update
            // relies on this null to decide whether history fields can be copied.
            return null;
        }
        catch (Exception ex)
        {
            // Every method here follows the same pattern: it writes the innermost exception text
            // to the global log at error level and then rethrows, so callers still see the
            // failure. The boolean third argument is false here and in most methods. It is true
            // only in the SelectAll overload for one employee and in SelectLohnkonto.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen von allen Datensätzen aus AMADBLOLohndatenBasen.
    /// </summary>
    /// <param name="pContextMandantLohn">Uebergabe der Kontextfactory an die Methode</param>
    /// <returns>Lohndatenbasen</returns> 
    public static ObservableCollection<AMAMOLOLohndatenBasen> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
    {
        // The collection starts empty, so a null context or a missing table gives an empty
        // collection, not null.
        ObservableCollection<AMAMOLOLohndatenBasen> oAMAMOLOLohndatenBasen = new();
        try
        {
            if (pContextMandantLohn != null)
            {
                AOMandantRepositoryCore repository = new(pContextMandantLohn);

                // TableExist is checked before the query, so a database without this table yields
                // an empty result instead of a query error. The rows are loaded without change
                // tracking, so edits to them are not saved by this context.
                if (repository.TableExist<AMAMOLOLohndatenBasen>())
                    oAMAMOLOLohndatenBasen = new(pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().ToList<AMAMOLOLohndatenBasen>());
            }

            return oAMAMOLOLohndatenBasen;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen von allen Datensätzen aus AMADBLOLohndatenBasen nach Jahr, Abrechnung und MitarbeiterID,
    /// einschliesslich der Lohnart.
    /// </summary>
    /// <param name="pContextMandantLohn">Uebergabe der Kontextfactory an die Methode</param>
    /// <param name="pLohndatenMitarbeiter">Uebergabe von AMAMOLOLohndatenMitarbeiter mit den Schlüsselmerkmalen KJahr, Periode und MitarbeiberID</param>
    /// <returns>Lohndatenbasen</returns> 
    public static ObservableCollection<AMAMOLOLohndatenBasen> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
    {
        // Holds at most one row per pay type number for the given employee run.
        ObservableCollection<AMAMOLOLohndatenBasen> oAMAMOLOLohndatenBasen = [];
        // Remembers the pay type number of the last row added. Because it starts at 0, a row whose
        // AMALALohnartNr is 0 would compare equal on the first pass and be left out.
        int intANRLohnartNrVorher = 0;
        try
        {
            // All four key parts must be positive; otherwise no query runs and the empty
            // collection is returned.
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null &&
                pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
            {
                // Lohnart, Versicherung and VersicherungDetail are loaded with each row so callers
                // can read them directly. The rows are filtered by year, period, run and employee
                // in the database. They are then sorted in memory by the related pay type's
                // number, so equal numbers end up next to each other.
                foreach (var item in pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                        .Include(l => l.Lohnart).Include(v => v.Versicherung).Include(vd => vd.VersicherungDetail)
                                                        .Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr &&
                                                                              whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID &&
                                                                              whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr &&
                                                                              whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID)
                                                        .ToList<AMAMOLOLohndatenBasen>()
                                                        .OrderBy(orderBy => orderBy.Lohnart.AMALALohnartNr))
                {
                    // nur die erste Lohnart mit derselben Nr holen
                    if (intANRLohnartNrVorher != item.AMALALohnartNr) // solange es diese noch nicht gibt - fuegen hinzu
                    {
                        // The loop keeps a row only when its AMALALohnartNr differs from the
                        // previous kept row. With sorted numbers 100, 100, 200, the first 100 and
                        // the 200 are kept and the second 100 is dropped. The sort is stable, so
                        // the row kept for a number is the first one the database returned.
                        oAMAMOLOLohndatenBasen.Add(item);
                        intANRLohnartNrVorher = item.AMALALohnartNr;
                    }
                }
            }

            return oAMAMOLOLohndatenBasen;
        }
        catch (Exception ex)
        {
            // Only this method and SelectLohnkonto pass true as the third logging argument.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen von allen gefragten Datensätzen aus AMADBLOLohndatenBasen für Rekapitulation, in Surrogat-Tabelle schreiben.
    /// </summary>
    /// <param name="pContextMandantLohn">Uebergabe der Kontextfactory an die Methode</param>
    /// <param name="pMitarbeiterID">MitarbeiterID, bei 0 alle Mitarbeitenden</param>
    /// <param name="pListLohnart">Lohnarten, bei null werden die Lohnarten des Kalenderjahres geholt</param>
    /// <param name="pStrukRepSelektionLohnartenRekap">Selektion der Rekapitulation</param>
    /// <returns>Liste der Lohnarten mit Totalbetrag je Periode</returns> 
    public static List<AALStrukLohndatenLA> SelectLohnkonto(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, List<AMAMOLOLohnart> pListLohnart, AALStrukRepSelektionLohnartenRekap pStrukRepSelektionLohnartenRekap)
    {
        // These three values hold the pay type, period and insurance of the last group that was
        // added. They let the loop below skip a group that repeats those three values. They start
        // at 0, which matches no group that gets this far, because groups with pay type number 0
        // or less are filtered out first.
        int intANRLohnartVorher = 0;
        int intPeriodeIDVorher = 0;
        int? intVersIDVorher = 0;

        List<AMAMOLOLohndatenBasen> list;
        List<AALStrukLohndatenLA> oStrukLohndatenLohnart = [];
        try
        {
            // A calendar year above 0 is required. Without it, or without a context or selection,
            // an empty list is returned.
            if (pContextMandantLohn != null && pStrukRepSelektionLohnartenRekap != null && pStrukRepSelektionLohnartenRekap.Kalenderjahr > 0)
            {
                // An employee ID of 0 means all employees. Then the selection flag decides whether
                // the period range alone is used, or whether the rows must also fall inside the
                // billing date range of the related LohndatenMitarbeiter.
                if (pMitarbeiterID == 0)
                {
                    // Without the date restriction, every row of the year with a period inside
                    // PeriodeIDVon..PeriodeIDBis (both ends included) is loaded.
                    if (pStrukRepSelektionLohnartenRekap.NurBestimmteLohnabrechnungen == false)
                    {
                        list = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                  .Where(whereClause => whereClause.AMAKJJahr == pStrukRepSelektionLohnartenRekap.Kalenderjahr &&
                                                                        whereClause.AMAAPPeriodeID >= pStrukRepSelektionLohnartenRekap.PeriodeIDVon &&
                                                                        whereClause.AMAAPPeriodeID <= pStrukRepSelektionLohnartenRekap.PeriodeIDBis)
                                                  .ToList<AMAMOLOLohndatenBasen>();
                    }
                    else
                    {
                        // Join ueber Tabelle MitarbeiterKopfdaten wegen der Bezugsdaten Abrechnung
                        list = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Include(i => i.LohndatenMitarbeiter)
                                                  .Where(whereClause => whereClause.AMAKJJahr == pStrukRepSelektionLohnartenRekap.Kalenderjahr &&
                                                                        whereClause.AMAAPPeriodeID >= pStrukRepSelektionLohnartenRekap.PeriodeIDVon &&
                                                                        whereClause.AMAAPPeriodeID <= pStrukRepSelektionLohnartenRekap.PeriodeIDBis &&
                                                                        whereClause.LohndatenMitarbeiter.AMALMAbrechnungsdatum >= pStrukRepSelektionLohnartenRekap.AbrechungsdatumVon &&
                                                                        whereClause.LohndatenMitarbeiter.AMALMAbrechnungsdatum <= pStrukRepSelektionLohnartenRekap.AbrechungsdatumBis)
                                                  .ToList<AMAMOLOLohndatenBasen>();
                    }
                }
                else
                {
                    // For a single employee, the same year and period range filter is used with
                    // the employee ID added. The billing date range is not applied on this path.
                    list = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                              .Where(whereClause => whereClause.AMAKJJahr == pStrukRepSelektionLohnartenRekap.Kalenderjahr &&
                                                                    whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                    whereClause.AMAAPPeriodeID >= pStrukRepSelektionLohnartenRekap.PeriodeIDVon &&
                                                                    whereClause.AMAAPPeriodeID <= pStrukRepSelektionLohnartenRekap.PeriodeIDBis)
                                              .ToList<AMAMOLOLohndatenBasen>();
                }

                // When no pay type list is passed, all pay types of the calendar year are loaded.
                // Otherwise a copy of the passed list is used, so the caller's list is not
                // changed.
                List<AMAMOLOLohnart> listLohnart = null;
                if (pListLohnart == null)
                    listLohnart = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAllIncludeNoTracking(pContextMandantLohn, pStrukRepSelektionLohnartenRekap.Kalenderjahr));
                else
                    listLohnart = new List<AMAMOLOLohnart>(pListLohnart);

                // The grouping runs in memory on the loaded rows. One group is made per employee,
                // insurance detail, insurance, pay type, period and QST code, and each group's
                // AMALBBetrag values are summed (null amounts are ignored). The groups are then
                // sorted by employee, period, pay type, insurance and detail. For example, two
                // rows of pay type 1000 in period 3 with 2500 and 300 and the same other keys give
                // one group with total 2800.
                foreach (var item in list.OrderBy(orderBy => orderBy.AMALALohnartNr)
                                         .GroupBy(g => new
                {
                    g.AMAMIMitarbeiterID,
                    g.AMAVEDVersicherungDetailID,
                    g.AMAVEVersicherungID,
                    g.AMALALohnartNr,
                    g.AMAAPPeriodeID,
                    g.AMALBQSTCode
                })
                                         .Select(s => new { s.Key, Total = s.Sum(y => y.AMALBBetrag) })
                                         .ToList()
                                         .OrderBy(obj => obj.Key.AMAMIMitarbeiterID)
                                         .ThenBy(obj => obj.Key.AMAAPPeriodeID).ThenBy(obj => obj.Key.AMALALohnartNr).ThenBy(obj => obj.Key.AMAVEVersicherungID).ThenBy(obj => obj.Key.AMAVEDVersicherungDetailID))
                {
                    // A group whose pay type number is 0 or less is skipped. A group that has the
                    // same pay type, period and insurance as the group just added is also skipped,
                    // even if its detail or QST code differs. Its total is then not part of the
                    // result.
                    if (item.Key != null && item.Key.AMALALohnartNr > 0)
                    {
                        // Behandlung der Doppelten Datensätze, wenn ein GminiBonus in der Periode sowie eine Bonusauszahlung in der Folgemonat stattgefunden haben
                        if (intANRLohnartVorher == item.Key.AMALALohnartNr && intPeriodeIDVorher == item.Key.AMAAPPeriodeID && intVersIDVorher == item.Key.AMAVEVersicherungID)
                            continue;

                        decimal? decTotal = null;
                        AMAMOLOLohnart oAMAMOLOLohnart = null;

                        if (listLohnart != null)
                        {
                            // The pay type definition is found by number. Find returns the first
                            // match, or null when the list does not contain that number.
                            oAMAMOLOLohnart = listLohnart.Find(f => f.AMALALohnartNr == item.Key.AMALALohnartNr);
                        }

                        // By default the group's summed amount is used. It may be replaced below.
                        decTotal = item.Total;

                        if (oAMAMOLOLohnart != null)
                        {
                            // Behandlung im Falle einer veränderten QST-basierenden Lohnart
                            if (oAMAMOLOLohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege &&
                                oAMAMOLOLohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST)
                            {
                                // For a deduction pay type that is generated from QST insurance
                                // with the QST sub-type and the basis sub-type, the summed total
                                // is replaced. The replacement is the amount of the row with the
                                // highest run number in that employee's period. For example, runs
                                // 1 and 2 in period 4 with 5000 and 5200 group to 10200, but 5200
                                // is reported.
                                if (oAMAMOLOLohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.QST &&
                                    oAMAMOLOLohnart.AMALABerechnungsBasenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsBasenSubTyp.Basis)
                                {
                                    decTotal = SumQSTSatzbestimmenderLohn(pContextMandantLohn, item.Key.AMAMIMitarbeiterID, pStrukRepSelektionLohnartenRekap.Kalenderjahr, item.Key.AMAAPPeriodeID, item.Key.AMALALohnartNr);
                                }
                            }
                        }

                        if (oAMAMOLOLohnart != null)
                        {
                            // The output row carries the pay type, period, QST code and total. The
                            // employee ID is not carried, so when all employees are selected,
                            // their groups appear as separate rows without an employee.
                            oStrukLohndatenLohnart.Add(new AALStrukLohndatenLA { Lohnart = oAMAMOLOLohnart, PeriodeID = item.Key.AMAAPPeriodeID, QSTCode = item.Key.AMALBQSTCode, TotalBetrag = decTotal });
                        }
                        else
                        {   // eigentlich unmöglich
                            // When the number is not in the pay type list, a minimal pay type with
                            // only year and number is created, so the total still appears in the
                            // result.
                            oStrukLohndatenLohnart.Add(new AALStrukLohndatenLA { Lohnart = new AMAMOLOLohnart { AMAKJJahr = pStrukRepSelektionLohnartenRekap.Kalenderjahr, AMALALohnartNr = item.Key.AMALALohnartNr }, PeriodeID = item.Key.AMAAPPeriodeID, QSTCode = item.Key.AMALBQSTCode, TotalBetrag = decTotal });
                        }

                        // These values are updated only for groups that were added. The duplicate
                        // check above therefore always compares with the last group that produced
                        // an output row.
                        intANRLohnartVorher = item.Key.AMALALohnartNr;
                        intPeriodeIDVorher = item.Key.AMAAPPeriodeID;
                        intVersIDVorher = item.Key.AMAVEVersicherungID;
                    }
                }
            }

            // The list is in the group sort order: employee, period, pay type, insurance, detail.
            return oStrukLohndatenLohnart;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen von allen weitere Datensätze für den Report UVG Zeitwechsel aus AMADBLOLohndatenBasen für Rekapitulation, in Surrogat-Tabelle schreiben.
    /// </summary>
    /// <param name="pContextMandantLohn">Uebergabe der Kontextfactory an die Methode</param>
    /// <param name="pJahr">neben der Uebergabe sind keine weitere Bezugsdaten vorhanden im Gegensatz zu SelectAll</param>
    /// <param name="pVersicherungsID">neben der Uebergabe sind keine weitere Bezugsdaten vorhanden im Gegensatz zu SelectAll</param>
    /// <param name="pVersicherungsDetailID">neben der Uebergabe sind keine weitere Bezugsdaten vorhanden im Gegensatz zu SelectAll</param>
    /// <param name="pEinAustrittID">neben der Uebergabe sind keine weitere Bezugsdaten vorhanden im Gegensatz zu SelectAll</param>
    /// <param name="pMitarbeiterID">neben der Uebergabe sind keine weitere Bezugsdaten vorhanden im Gegensatz zu SelectAll</param>
    /// <returns>Liste der Versicherungszeiträume</returns> 
    public static List<AALStrukViewgenUVGZKTG> SelectAllUVGZKTGWechsel(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVersicherungsID, int pVersicherungsDetailID, int pEinAustrittID, int pMitarbeiterID)
    {
        // An empty list is returned when no rows match or the parameters are not valid.
        List<AALStrukViewgenUVGZKTG> oStrukViewgenUVGZKTGWechsel = [];
        try
        {
            // Year, employee and entry/exit ID must all be positive. The insurance and detail IDs
            // are used as given, including 0.
            if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiterID > 0 && pEinAustrittID > 0)
            {
                // Only rows of this employee for the given insurance, detail and entry/exit record
                // are loaded, sorted by period. They are sorted in the database before ToList, so
                // the loop below walks the periods in ascending order.
                List<AMAMOLOLohndatenBasen> listLohndBasen = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Include(m => m.LohndatenMitarbeiter)
                    .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                          whereClause.AMAVEVersicherungID == pVersicherungsID &&
                                          whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetailID &&
                                          whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                          whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID)
                    .OrderBy(orderBy => orderBy.AMAAPPeriodeID).ToList<AMAMOLOLohndatenBasen>();

                if (listLohndBasen != null && listLohndBasen.Count > 0)
                {
                    // i counts the entries in oTempList. The entry i - 1 is the one that later
                    // rows extend.
                    List<AALStrukViewgenUVGZKTG> oTempList = [];
                    int i = 0;

                    foreach (var item in listLohndBasen)
                    {
                        // The first entry is built from the first row's period. Its entry date is
                        // the period's start date, its exit date is the period's end date, and the
                        // detail ID comes from the first row. If the period is not found, nothing
                        // is added and i stays 0.
                        if (oTempList.Count == 0)
                        {
                            AALStrukViewgenUVGZKTG oViewgen = new();

                            // The period is looked up for the given year using the user's
                            // configured language. A null result leaves the list empty.
                            AMAMOLOAbrechnungsPeriode oAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode
                                                                                                                                      {
                                                                                                                                          AMAKJJahr = pJahr,
                                                                                                                                          AMAAPPeriodeID = listLohndBasen[0].AMAAPPeriodeID
                                                                                                                                      },
                                                                                                                                      AALGlobal.GLBenutzerKonfigurationen.Sprache);

                            if (oAbrechnungsPeriode != null)
                            {
                                // The entry date is set to the first period's start date. Together
                                // with the exit date below, this marks the span the insurance
                                // detail was used.
                                oViewgen.EinAustritt.AMAAEDatumEintritt = oAbrechnungsPeriode.AMAAPDatumVon; // gilt nur für Personen welche Versicherungwechsel gehabt haben, ansonsten das Datum im Adresspanel benutzen
                                oViewgen.EinAustritt.AMAAEDatumAustritt = oAbrechnungsPeriode.AMAAPDatumBis;
                                oViewgen.VersicherungsDetailID = listLohndBasen[0].AMAVEDVersicherungDetailID;

                                oTempList.Add(oViewgen);
                                i += 1;
                            }
                        }
                        else
                        {
                            // The query already fixes the detail ID, so every later row has the
                            // same detail as the entry. Each later row therefore moves the exit
                            // date forward.
                            if (oTempList[i - 1].VersicherungsDetailID == item.AMAVEDVersicherungDetailID)
                            {
                                // One period lookup is made for each later row, including repeated
                                // rows of the same period. For rows in periods 3, 3, 4 and 7, the
                                // entry ends up running from the start of period 3 to the end of
                                // period 7.
                                AMAMOLOAbrechnungsPeriode oAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pJahr, AMAAPPeriodeID = item.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                if (oAbrechnungsPeriode != null)
                                {
                                    // letztes Element, ueberschreiben mit letztem Datum Austritt
                                    oTempList[i - 1].EinAustritt.AMAAEDatumAustritt = oAbrechnungsPeriode.AMAAPDatumBis; // gilt nur für Personen welche Versicherungwechsel gehabt haben, ansonsten das Datum im Adresspanel benutzen
                                }
                            }
                        }
                    }

                    // The result holds at most one entry, because later rows only extend the
                    // existing one.
                    oStrukViewgenUVGZKTGWechsel = oTempList;
                }
            }

            return oStrukViewgenUVGZKTGWechsel;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Definieren die Summe des Lohnart im aktuellen Jahr bis zu einer bestimmten Periode, 
    /// basierend auf Versicherung und Ein-/Austritt.
    /// Zum lohnartschluss gelangt man indem die gewnuetschte Summe ermittelt wird.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pEinAustrittID">EinAustrittID</param>
    /// <param name="pVersicherung">Versicherung</param>
    /// <param name="pVersicherungsDetail">VersicherungsDetail</param>
    /// <param name="pUVGVersicherungsumfang">UVGVersicherungsumfang in Stunden</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pPeriodeID">PeriodeID</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    public static decimal Sum(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pEinAustrittID, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungsDetail, int? pUVGVersicherungsumfang, int pJahr, int pPeriodeID, int pLohnartNr)
    {
        // The result starts at 0, so a null context or an employee ID of 0 or less returns 0.
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                if (pMitarbeiterID > 0)
                {
                    // There are three cases. Without a UVG scope, the filter uses insurance and
                    // detail, or insurance alone when no detail is given. With a UVG scope,
                    // insurance, detail and scope are all filtered, so pVersicherungsDetail must
                    // then be set. pVersicherung is read in every case and must not be null.
                    if (pUVGVersicherungsumfang == null)
                    {
                        if (pVersicherungsDetail != null)
                        {
                            // All periods up to and including pPeriodeID are added, so this is a
                            // year-to-date total. For example, 1000 in each of periods 1 to 4 with
                            // pPeriodeID 3 gives 3000. The entry/exit ID is matched through the
                            // related LohndatenMitarbeiter.
                            dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                     .Include(i => i.LohndatenMitarbeiter)
                                                     .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                           whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                           whereClause.AMAAPPeriodeID <= pPeriodeID &&
                                                                           whereClause.AMALALohnartNr == pLohnartNr &&
                                                                           whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                           whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                           whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID)
                                                     .Sum(s => s.AMALBBetrag);
                        }
                        else
                        {
                            // Same year-to-date total as above, but across all details of the
                            // insurance.
                            dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                     .Include(i => i.LohndatenMitarbeiter)
                                                     .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                           whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                           whereClause.AMAAPPeriodeID <= pPeriodeID &&
                                                                           whereClause.AMALALohnartNr == pLohnartNr &&
                                                                           whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                           whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID)
                                                     .Sum(s => s.AMALBBetrag);
                        }
                    }
                    else
                    {
                        // This case also matches the UVG scope stored on each row. Rows with
                        // another scope or no scope are not counted.
                        dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                .Include(i => i.LohndatenMitarbeiter)
                                                .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                      whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                      whereClause.AMAAPPeriodeID <= pPeriodeID &&
                                                                      whereClause.AMALALohnartNr == pLohnartNr &&
                                                                      whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                      whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                      whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                      whereClause.AMALBUVGVersicherungsumfang == pUVGVersicherungsumfang)
                                                .Sum(s => s.AMALBBetrag);
                    }
                }
            }

            // GetValueOrDefault turns a null sum into 0, so callers always get a number.
            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Summieren einer Lohnart in einer Periode bis zu einer Lohnlaufnummer,
    /// berücksichtigt werden laufende Lohnläufe sowie Austrittsläufe mit Quellensteuer.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pPeriodeID">PeriodeID</param>
    /// <param name="pLaufNr">höchste Lohnlaufnummer</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    public static decimal SumBasis(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pJahr, int pPeriodeID, int pLaufNr, int pLohnartNr)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                // Only the single period pPeriodeID is read, with every run number up to pLaufNr.
                // For example, with run 1 normal, run 2 an exit run settled with the exit, and run
                // 3 normal, pLaufNr 2 adds runs 1 and 2. An exit run whose QST entitlement type is
                // different is never added.
                if (pMitarbeiterID > 0)
                {
                    // Normal runs are counted up to the given run number. Exit runs are counted
                    // only when entitlement after exit is settled with the exit (QST computed in the run), so other payouts
                    // after exit stay out.
                    dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                             .Include(i => i.LohndatenMitarbeiter.LohndatenKopf)
                                             .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                   whereClause.AMAAPPeriodeID == pPeriodeID &&
                                                                   whereClause.AMALKLaufNr <= pLaufNr &&
                                                                   whereClause.AMALALohnartNr == pLohnartNr &&
                                                                   whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                   (whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal ||
                                                                    (whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && whereClause.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.LeistungsanspruchMitAustritt)))
                                             .Sum(s => s.AMALBBetrag);
                }
            }

            // 0 is returned for a null context, an employee ID of 0 or less, or no matching rows.
            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Summieren einer Lohnart für einen Mitarbeitenden und Quellensteuerkanton innerhalb eines Periodenbereichs.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pQSTKantonCD">Quellensteuerkanton</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID von</param>
    /// <param name="pBisPeriodeID">PeriodeID bis</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <returns>Summe</returns>
    public static decimal SumQST(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, string pQSTKantonCD, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                if (pMitarbeiterID > 0)
                {
                    // The canton is compared with AMALQSTKantonCD stored on the basis row itself.
                    // Rows of the same employee under another canton in the same period range are
                    // not counted. Both ends of the period range are included.
                    dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                             .Include(i => i.LohndatenMitarbeiter)
                                             .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                   whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                   whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                   whereClause.AMALALohnartNr == pLohnartNr &&
                                                                   whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                   whereClause.AMALQSTKantonCD == pQSTKantonCD)
                                             .Sum(s => s.AMALBBetrag);
                }
            }

            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Summieren einer Lohnart für einen Mitarbeitenden, Ein-/Austritt und Quellensteuerkanton innerhalb eines Periodenbereichs.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pEinAustrittID">EinAustrittID</param>
    /// <param name="pQSTKantonCD">Quellensteuerkanton</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID von</param>
    /// <param name="pBisPeriodeID">PeriodeID bis</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <returns>Summe</returns>
    public static decimal SumQST(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pEinAustrittID, string pQSTKantonCD, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                if (pMitarbeiterID > 0)
                {
                    // This is the same range and canton sum, narrowed to one entry/exit record
                    // through the related LohndatenMitarbeiter.
                    dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                             .Include(i => i.LohndatenMitarbeiter)
                                             .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                   whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                   whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                   whereClause.AMALALohnartNr == pLohnartNr &&
                                                                   whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                   whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                   whereClause.AMALQSTKantonCD == pQSTKantonCD)
                                             .Sum(s => s.AMALBBetrag);
                }
            }

            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen des Betrags mit der höchsten Lohnlaufnummer einer Lohnart für einen Mitarbeitenden, Ein-/Austritt und Quellensteuerkanton innerhalb eines Periodenbereichs.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pEinAustrittID">EinAustrittID</param>
    /// <param name="pQSTKantonCD">Quellensteuerkanton</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID von</param>
    /// <param name="pBisPeriodeID">PeriodeID bis</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <returns>Betrag</returns>
    public static decimal SumQSTSatzbestimmenderLohn(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pEinAustrittID, string pQSTKantonCD, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                if (pMitarbeiterID > 0)
                {
                    // All matching rows of the range are loaded in descending run number order so
                    // that the first one can be read.
                    List<AMAMOLOLohndatenBasen> lst = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                                         .Include(m => m.LohndatenMitarbeiter)
                                                                         .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                                               whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                                               whereClause.AMALALohnartNr == pLohnartNr &&
                                                                                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                                               whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                                               whereClause.AMALQSTKantonCD == pQSTKantonCD)
                                                                         .OrderByDescending(orderBy => orderBy.AMALKLaufNr)
                                                                         .ToList();

                    if (lst != null && lst.Count > 0)
                    {
                        // Only the amount of that one row is returned; nothing is added. The order
                        // uses the run number alone, across all periods in the range. For example,
                        // period 1 run 1 with 4000 and period 2 run 2 with 4100 gives 4100. When
                        // several rows share the highest run number, the database order decides.
                        dec = lst[0].AMALBBetrag;
                    }
                }
            }

            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen des Betrags mit der höchsten Lohnlaufnummer einer Lohnart für einen Mitarbeitenden und Quellensteuerkanton innerhalb eines Periodenbereichs.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pQSTKantonCD">Quellensteuerkanton</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID von</param>
    /// <param name="pBisPeriodeID">PeriodeID bis</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <returns>Betrag</returns>
    public static decimal SumQSTSatzbestimmenderLohn(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, string pQSTKantonCD, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                if (pMitarbeiterID > 0)
                {
                    // This is the same latest-run lookup without the entry/exit filter, so rows of
                    // all entry/exit records of the employee in the range are considered.
                    List<AMAMOLOLohndatenBasen> lst = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                                         .Include(m => m.LohndatenMitarbeiter)
                                                                         .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                                               whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                                               whereClause.AMALALohnartNr == pLohnartNr &&
                                                                                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                                               whereClause.AMALQSTKantonCD == pQSTKantonCD)
                                                                         .OrderByDescending(orderBy => orderBy.AMALKLaufNr)
                                                                         .ToList();

                    if (lst != null && lst.Count > 0)
                    {
                        dec = lst[0].AMALBBetrag;
                    }
                }
            }

            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen des Betrags mit der höchsten Lohnlaufnummer einer Lohnart für einen Mitarbeitenden in einer Periode.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pPeriodeID">PeriodeID</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    public static decimal SumQSTSatzbestimmenderLohn(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pJahr, int pPeriodeID, int pLohnartNr)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                if (pMitarbeiterID > 0)
                {
                    // This overload reads one period only, with no canton or entry/exit filter.
                    // SelectLohnkonto uses it to replace a QST basis total.
                    List<AMAMOLOLohndatenBasen> lst = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                                         .Include(m => m.LohndatenMitarbeiter)
                                                                         .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                               whereClause.AMAAPPeriodeID == pPeriodeID &&
                                                                                               whereClause.AMALALohnartNr == pLohnartNr &&
                                                                                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID)
                                                                         .OrderByDescending(orderBy => orderBy.AMALKLaufNr)
                                                                         .ToList();

                    if (lst != null && lst.Count > 0)
                    {
                        // The amount of the highest-run row is returned. If that row's amount is
                        // null, the result is 0.
                        dec = lst[0].AMALBBetrag;
                    }
                }
            }

            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen der Summe aus den Lohndaten Basen für Quellesteuerabzüge,
    /// die Methode wird für den Jahreslohnausweis gebraucht.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID von</param>
    /// <param name="pBisPeriodeID">PeriodeID bis</param>
    /// <param name="pQSTKantonCD">Quellensteuerkanton</param>
    /// <param name="pQSTCode">Quellensteuercode, leer für alle</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <returns>Summe</returns>
    public static decimal SumQSTBasen(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pJahr, int pVonPeriodeID, int pBisPeriodeID, string pQSTKantonCD, string pQSTCode, int pLohnartNr)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                if (pMitarbeiterID > 0)
                {
                    // Trim is called on pQSTCode before the check, so a null code is not accepted
                    // here. A code that is empty or only spaces selects the branch without a code
                    // filter.
                    if (!string.IsNullOrEmpty(pQSTCode.Trim()))
                    {
                        // The code and canton are compared with the employee's QST record reached
                        // through LohndatenMitarbeiter.MitarbeiterQST, not with the canton stored
                        // on the basis row as in SumQST.
                        dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking() // mit nachstehender Join in Tabelle Lohdatenmitarbeiter nach der gewollten Kombination
                                                 .Include(m => m.LohndatenMitarbeiter.MitarbeiterQST)
                                                 .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                       whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                       whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTCode == pQSTCode &&
                                                                       whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                       whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                       whereClause.AMALALohnartNr == pLohnartNr &&
                                                                       whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD)
                                                 .Sum(s => s.AMALBBetrag);
                    }
                    else
                    {
                        // Without a code, all QST codes of the employee's QST record in that
                        // canton are added over the period range.
                        dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking() // mit nachstehender Join in Tabelle Lohdatenmitarbeiter nach der gewollten Kombination
                                                 .Include(m => m.LohndatenMitarbeiter.MitarbeiterQST)
                                                 .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                       whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                       whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                       whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                       whereClause.AMALALohnartNr == pLohnartNr &&
                                                                       whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD)
                                                 .Sum(s => s.AMALBBetrag);
                    }
                }
            }

            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen der Summe aus den Lohndaten Basen für Quellesteuerabzüge,
    /// die Methode wird für den Jahreslohnausweis gebraucht.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID von</param>
    /// <param name="pBisPeriodeID">PeriodeID bis</param>
    /// <param name="pQSTKantonCD">Quellensteuerkanton</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <param name="pAustrittImVorjahr">Indikator, der besagt, ob der Austritt im Vorjahr war, wegen der Nachzahllungen im Jahreswechsel</param>
    /// <returns>Summe</returns>
    public static decimal SumQSTBasenHoechsteLaufNr(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pJahr, int pVonPeriodeID, int pBisPeriodeID, string pQSTKantonCD, int pLohnartNr, bool pAustrittImVorjahr)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                // With an employee ID of 0 or less, or a null context, 0 is returned without a
                // query.
                if (pMitarbeiterID > 0)
                {
                    // alle Datensätze holen, sortiert nach Ak-Periode
                    List<AMAMOLOLohndatenBasen> lstLohndatenBasen = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking() // mit nachstehender Join in Tabelle Lohdatenmitarbeiter nach der gewollten Kombination
                                                                                       .Include(m => m.LohndatenMitarbeiter.MitarbeiterQST)
                                                                                       .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                                             whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                                                             whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                                                             whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                                                             whereClause.AMALALohnartNr == pLohnartNr &&
                                                                                                             whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD)
                                                                                       .OrderBy(orderBy => orderBy.AMAAPPeriodeID)
                                                                                       .ToList();
                    // All matching rows of the range are loaded once, sorted by period. The loop
                    // below then works on this list in memory.
                    if (lstLohndatenBasen != null && lstLohndatenBasen.Count() > 0)
                    {
                        #region Wegen der IndividuellAbrechung (Periodedifferenz) und anderen Bonusmonaten, darf nicht nur die letzt Abrechnung im Jahr betrachtet werden.
                        // Each period from pVonPeriodeID to pBisPeriodeID is looked at separately.
                        // A period without rows adds nothing.
                        for (int i = pVonPeriodeID; i <= pBisPeriodeID; i++)
                        {
                            // The row with the highest run number in the period decides how the
                            // period is counted. Different periods can therefore take different
                            // routes.
                            AMAMOLOLohndatenBasen objLBasenSprung = lstLohndatenBasen.Where(w => w.AMAAPPeriodeID == i)
                                                                                    .OrderByDescending(o => o.AMALKLaufNr).FirstOrDefault();

                            if (objLBasenSprung != null)
                            {
                                // Regular hourly pay or monthly pay, together with a further
                                // employment whose workload is determinable, takes the latest-run
                                // route. Any other combination adds every row of the period. For
                                // example, a period with runs of 3000 and 3200 adds 3200 on the
                                // latest-run route and 6200 otherwise.
                                if ((objLBasenSprung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn && objLBasenSprung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerAuszahlung.Regelmaessig) ||
                                     (objLBasenSprung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Monatslohn))
                                {
                                    // Dasselbe gilt für neben der WeitereBeschäftigung (QuellensteuerCodeZusatz ist 2) auch NichtBestimmbar
                                    if (objLBasenSprung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true &&
                                        objLBasenSprung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar == false)
                                    {
                                        // On the latest-run route without an exit in the previous
                                        // year, the last period pBisPeriodeID adds nothing. For
                                        // periods 1 to 3, each with runs of 3000 and 3200, the
                                        // result is 3200 + 3200 = 6400.
                                        if (pAustrittImVorjahr == false)
                                        {   // i in If-Klausel dient wegen der Periodedifferenz (IndividuellAbrechung) und anderen Bonusmonaten, darf nicht nur die letzt Abrechnung im Jahr betrachtet werden.
                                            // Jahr-AK-Periode kann von Anfang bis ebenfalls letzt sein, es könnte auch nur für einen einzigen Monat gelten.
                                            if (i >= pBisPeriodeID)
                                                continue;

                                            // This lookup is the same one as objLBasenSprung
                                            // above, so it adds the amount of that period's
                                            // highest run. A null amount counts as 0.
                                            AMAMOLOLohndatenBasen objLBasenMax = lstLohndatenBasen.Where(w => w.AMAAPPeriodeID == i)
                                                                                                  .OrderByDescending(o => o.AMALKLaufNr).FirstOrDefault();

                                            if (objLBasenMax == null)
                                                continue;
                                            else
                                                dec += objLBasenMax.AMALBBetrag.GetValueOrDefault();
                                        }
                                        else
                                        {   // i Indikator entweder am BisPeriodeID oder automatisch am Ende des Jahres
                                            // With an exit in the previous year, every period up
                                            // to and including pBisPeriodeID is counted on the
                                            // latest-run route. The example above then gives 9600.
                                            if (i > pBisPeriodeID)
                                                continue;

                                            // As in the other branch, only the highest run of the
                                            // period is added.
                                            AMAMOLOLohndatenBasen objLBasenMax = lstLohndatenBasen.Where(w => w.AMAAPPeriodeID == i)
                                                                                                  .OrderByDescending(o => o.AMALKLaufNr).FirstOrDefault();
                                            if (objLBasenMax == null)
                                                continue;
                                            else
                                                dec += objLBasenMax.AMALBBetrag.GetValueOrDefault();
                                        }

                                        // This continue skips the add-all step below, so a period
                                        // on the latest-run route is never counted twice.
                                        continue;
                                    }
                                }

                                // wegen der Eventualität von AMALArtDerLohnzahlung.Variabelaufspalten, welche bei Versicherung.Ktg aufgespalten ist, sollen die Versicherungen Ktg maximal auf die Summe beschränkt werden
                                if (lstLohndatenBasen.Where(w => w.AMAAPPeriodeID == i).FirstOrDefault() != null)
                                    dec += lstLohndatenBasen.Where(w => w.AMAAPPeriodeID == i).Sum(s => s.AMALBBetrag);
                            }
                        }
                        #endregion
                    }
                }
            }

            // The total of all periods is returned, or 0 if none had rows.
            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Definieren die Summe einer Lohnart innerhalb eines Periodenbereichs.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pEinAustrittID">Akuell immer 0, ab Lohnlaufjahr 2024 immer >0</param>
    /// <param name="pVersicherung">Versicherung</param>
    /// <param name="pVersicherungsDetail">VersicherungsDetail</param>
    /// <param name="pUVGVersicherungsumfang">UVGVersicherungsumfang in Stunden</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID</param>
    /// <param name="pBisPeriodeID">PeriodeID</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    public static decimal Sum(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pEinAustrittID, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungsDetail, int? pUVGVersicherungsumfang, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                if (pMitarbeiterID > 0)
                {
                    // The branches mirror the year-to-date Sum, but use a from/to period range,
                    // and pEinAustrittID 0 drops the entry/exit filter entirely. Any other value
                    // adds a match on the related LohndatenMitarbeiter.
                    if (pUVGVersicherungsumfang == null)
                    {
                        if (pVersicherungsDetail != null)
                        {
                            // With entry/exit ID 0, no join to LohndatenMitarbeiter is needed, and
                            // rows of all entry/exit records of the employee are added.
                            if (pEinAustrittID == 0)
                            {
                                // Periods pVonPeriodeID to pBisPeriodeID are added, both included.
                                // For example, periods 2 to 4 with 500 each give 1500.
                                dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                         .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                               whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                               whereClause.AMALALohnartNr == pLohnartNr &&
                                                                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                               whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                               whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID)
                                                         .Sum(s => s.AMALBBetrag);
                            }
                            else
                            {
                                // The same range sum, limited to rows whose employee run belongs
                                // to the given entry/exit record.
                                dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                         .Include(i => i.LohndatenMitarbeiter)
                                                         .Where(whereClause => whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                               whereClause.AMAKJJahr == pJahr &&
                                                                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                               whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                               whereClause.AMALALohnartNr == pLohnartNr &&
                                                                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                               whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                               whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID)
                                                         .Sum(s => s.AMALBBetrag);
                            }
                        }
                        else
                        {
                            // No detail was given, so all details of the insurance are added. The
                            // same split on entry/exit ID 0 applies.
                            if (pEinAustrittID == 0)
                            {
                                dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                         .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                               whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                               whereClause.AMALALohnartNr == pLohnartNr &&
                                                                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                               whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID)
                                                         .Sum(s => s.AMALBBetrag);
                            }
                            else
                            {
                                dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                         .Include(i => i.LohndatenMitarbeiter)
                                                         .Where(whereClause => whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                               whereClause.AMAKJJahr == pJahr &&
                                                                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                               whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                               whereClause.AMALALohnartNr == pLohnartNr &&
                                                                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                               whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID)
                                                         .Sum(s => s.AMALBBetrag);
                            }
                        }
                    }
                    else
                    {
                        // With a UVG scope, detail and scope are both part of the filter, so
                        // pVersicherungsDetail must be set. The entry/exit split works the same
                        // way as above.
                        if (pEinAustrittID == 0)
                        {
                            dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                     .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                           whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                           whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                           whereClause.AMALALohnartNr == pLohnartNr &&
                                                                           whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                           whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                           whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                           whereClause.AMALBUVGVersicherungsumfang == pUVGVersicherungsumfang)
                                                     .Sum(s => s.AMALBBetrag);
                        }
                        else
                        {
                            dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                     .Include(i => i.LohndatenMitarbeiter)
                                                     .Where(whereClause => whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                           whereClause.AMAKJJahr == pJahr &&
                                                                           whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                           whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                           whereClause.AMALALohnartNr == pLohnartNr &&
                                                                           whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                           whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                           whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                           whereClause.AMALBUVGVersicherungsumfang == pUVGVersicherungsumfang)
                                                     .Sum(s => s.AMALBBetrag);
                        }
                    }
                }
            }

            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem holen der individuelle Summe aus den Lohndaten Basen für den faksichen Gutschriftenanteil bezogen auf Firma und Versicherunngstyp,
    /// spezieell konstruiert für den MitarbeiterLoView
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pEinAustrittID">EinAustrittID</param>
    /// <param name="pVersicherung">Versicherung</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID von</param>
    /// <param name="pBisPeriodeID">PeriodeID bis</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <returns>Summe der Vergütungen und der Auszahlungen nach Austritt</returns>
    public static decimal SumFAK(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pEinAustrittID, AMAMOLOVersicherung pVersicherung, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr)
    {
        decimal? decReturn = 0;
        decimal? decVerg = 0;
        decimal? decAuszahl = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                // Two totals are built and added together. The first adds rows from normal runs
                // inside the period range. The second adds rows from after-exit runs anywhere in
                // the year, without a period limit. Both leave out employee runs marked as exempt
                // from FAK. For example, 600 from normal runs in periods 1 to 6 and 100 from an
                // after-exit run in period 9 give 700 for the range 1 to 6.
                if (pMitarbeiterID > 0)
                {
                    // vergütung Summe
                    decVerg = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                 .Include(i => i.LohndatenMitarbeiter.LohndatenKopf)
                                                 .Where(whereClause => whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                       whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal &&
                                                                       whereClause.LohndatenMitarbeiter.AMALMFAKBefreitePerson == false &&
                                                                       whereClause.AMAKJJahr == pJahr &&
                                                                       whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                       whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                       whereClause.AMALALohnartNr == pLohnartNr &&
                                                                       whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                       whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID)
                                                 .Sum(s => s.AMALBBetrag);

                    // auszahlungen Summe
                    decAuszahl = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                    .Include(i => i.LohndatenMitarbeiter.LohndatenKopf)
                                                    .Where(whereClause => whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                          whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt &&
                                                                          whereClause.LohndatenMitarbeiter.AMALMFAKBefreitePerson == false &&
                                                                          whereClause.AMAKJJahr == pJahr &&
                                                                          whereClause.AMALALohnartNr == pLohnartNr &&
                                                                          whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                          whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID)
                                                    .Sum(s => s.AMALBBetrag);
                }
                // Null sums count as 0. With an employee ID of 0 or less, both parts stay 0 and so
                // does the result.
                decReturn = decVerg.GetValueOrDefault() + decAuszahl.GetValueOrDefault();
            }

            return decReturn.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Definieren die Summe einer Lohnart innerhalb eines Periodenbereichs für einen Ein-/Austritt.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pVersicherung">Versicherung</param>
    /// <param name="pVersicherungsDetail">VersicherungsDetail</param>
    /// <param name="pUVGVersicherungsumfang">UVGVersicherungsumfang in Stunden</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID</param>
    /// <param name="pBisPeriodeID">PeriodeID</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <param name="pEinAustrittID">EinAustrittID</param>
    public static decimal SumSalaryViewGen(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungsDetail, int? pUVGVersicherungsumfang, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr, int pEinAustrittID)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                if (pMitarbeiterID > 0)
                {
                    // The entry/exit filter is always applied here, even when pEinAustrittID is 0.
                    // In that case only rows whose LohndatenMitarbeiter carries entry/exit ID 0
                    // are added. With a UVG scope, pVersicherungDetail must be set.
                    if (pUVGVersicherungsumfang == null)
                    {
                        if (pVersicherungsDetail != null)
                        {
                            // Range sum for one insurance detail and one entry/exit record, over
                            // every run type.
                            dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Include(m => m.LohndatenMitarbeiter)
                                                     .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                           whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                           whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                           whereClause.AMALALohnartNr == pLohnartNr &&
                                                                           whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                           whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                           whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                           whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID)
                                                    .Sum(s => s.AMALBBetrag);
                        }
                        else
                        {
                            // Same range sum across all details of the insurance.
                            dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Include(m => m.LohndatenMitarbeiter)
                                                     .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                           whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                           whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                           whereClause.AMALALohnartNr == pLohnartNr &&
                                                                           whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                           whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                           whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID)
                                                    .Sum(s => s.AMALBBetrag);
                        }
                    }
                    else
                    {
                        // This branch also requires the UVG scope stored on the row to equal
                        // pUVGVersicherungsumfang.
                        dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Include(m => m.LohndatenMitarbeiter)
                                                 .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                       whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                       whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                       whereClause.AMALALohnartNr == pLohnartNr &&
                                                                       whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                       whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                       whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                       whereClause.AMALBUVGVersicherungsumfang == pUVGVersicherungsumfang &&
                                                                       whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID)
                                                .Sum(s => s.AMALBBetrag);
                    }
                }
            }

            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Definieren die Summe der UVG.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pVersicherung">Versicherung</param>
    /// <param name="pVersicherungsDetail">VersicherungsDetail</param>
    /// <param name="pUVGVersicherungsumfang">UVGVersicherungsumfang in Stunden</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <param name="pEinAustrittID">EinAustrittID</param>
    public static decimal SumSalaryViewGenNeu(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungsDetail, int? pUVGVersicherungsumfang, int pJahr, int pLohnartNr, int pEinAustrittID)
    {
        decimal? dec = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                // Unlike SumSalaryViewGen, there is no period range: every row of the year for
                // this entry/exit record is added, whatever its period. A positive entry/exit ID
                // is required, otherwise 0 is returned.
                if (pMitarbeiterID > 0 && pEinAustrittID > 0)
                {
                    // neues Gesetzt, kein VonPeriodeID, kein BisPeriodeID, dafür auch ausserhalb von Von- und Bis Bereich aber mit Stunden auf den Abrechnungen
                    if (pUVGVersicherungsumfang == null)
                    {
                        if (pVersicherungsDetail != null)
                        {
                            // Whole-year sum for one insurance detail. For example, 2000 in each
                            // of twelve periods gives 24000.
                            dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Include(m => m.LohndatenMitarbeiter)
                                                     .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                           whereClause.AMALALohnartNr == pLohnartNr &&
                                                                           whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                           whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                           whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                           whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID)
                                                     .Sum(s => s.AMALBBetrag);
                        }
                        else
                        {
                            // Whole-year sum across all details of the insurance.
                            dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Include(m => m.LohndatenMitarbeiter)
                                                     .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                           whereClause.AMALALohnartNr == pLohnartNr &&
                                                                           whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                           whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                           whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID)
                                                     .Sum(s => s.AMALBBetrag);
                        }
                    }
                    else
                    {
                        // Whole-year sum limited to one UVG scope, so pVersicherungsDetail must be
                        // set here.
                        dec = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Include(m => m.LohndatenMitarbeiter)
                                                 .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                       whereClause.AMALALohnartNr == pLohnartNr &&
                                                                       whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                       whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                       whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                       whereClause.AMALBUVGVersicherungsumfang == pUVGVersicherungsumfang &&
                                                                       whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID)
                                                .Sum(s => s.AMALBBetrag);
                    }
                }
            }

            return dec.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Definieren die Summe der KTG/UVG/UVGZ.
    /// {D:Beträge der Monate, welche den Versicherungswechsel im Jahr innerhalb haben, werden doppelt ausgewiesen}
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pMitarbeiterID">MitarbeiterID</param>
    /// <param name="pVersicherung">Versicherung</param>
    /// <param name="pVersicherungsDetail">VersicherungsDetail</param>
    /// <param name="pUVGVersicherungsumfang">UVGVersicherungsumfang in Stunden</param>
    /// <param name="pJahr">Abrechungsjahr</param>
    /// <param name="pVonPeriodeID">PeriodeID</param>
    /// <param name="pBisPeriodeID">PeriodeID</param>
    /// <param name="pLohnartNr">LohnartNr</param>
    /// <param name="pEinAustrittID">EinAustrittID</param>
    /// <param name="pInklAuszahlungenNachAustritt">Auszahlungen nach dem Austritt mitsummieren</param>
    public static decimal SumSalaryViewGenKTGUVGUVGZ(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungsDetail, int? pUVGVersicherungsumfang, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr, int pEinAustrittID, bool pInklAuszahlungenNachAustritt)
    {
        decimal? decReturn = 0;
        decimal? decVerg = 0;
        decimal? decAuszahl = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                // Both the employee ID and the entry/exit ID must be positive. Normal runs are
                // added within the period range. After-exit runs are added only on request and
                // then over the whole year, regardless of period.
                if (pMitarbeiterID > 0 && pEinAustrittID > 0)
                {
                    if (pUVGVersicherungsumfang == null)
                    {
                        if (pVersicherungsDetail != null)
                        {
                            // Only rows from normal runs in the period range are added for this
                            // insurance detail and entry/exit record.
                            decVerg = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                          .Include(m => m.LohndatenMitarbeiter.LohndatenKopf)
                                                          .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                                whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                                whereClause.AMALALohnartNr == pLohnartNr &&
                                                                                whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                                whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                                whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                                whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                                whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                          .Sum(s => s.AMALBBetrag);

                            // With the flag set, rows from after-exit runs of the year are added.
                            // For example, 12000 from normal runs and 400 paid after exit give
                            // 12400, or 12000 without the flag.
                            if (pInklAuszahlungenNachAustritt)
                            {
                                decAuszahl = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                                .Include(m => m.LohndatenMitarbeiter.LohndatenKopf)
                                                                .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                      whereClause.AMALALohnartNr == pLohnartNr &&
                                                                                      whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                                      whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                                      whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                                      whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                                      whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                                                                .Sum(s => s.AMALBBetrag);
                            }

                        }
                        else
                        {
                            // Same split by run type as above, across all details of the
                            // insurance.
                            decVerg = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                         .Include(m => m.LohndatenMitarbeiter.LohndatenKopf)
                                                         .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                               whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                               whereClause.AMALALohnartNr == pLohnartNr &&
                                                                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                               whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                               whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                               whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                         .Sum(s => s.AMALBBetrag);

                            if (pInklAuszahlungenNachAustritt)
                            {
                                decAuszahl = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                                .Include(m => m.LohndatenMitarbeiter.LohndatenKopf)
                                                                .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                      whereClause.AMALALohnartNr == pLohnartNr &&
                                                                                      whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                                      whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                                      whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                                      whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                                                                .Sum(s => s.AMALBBetrag);
                            }
                        }
                    }
                    else
                    {
                        // With a UVG scope, both parts also match the scope stored on the row, so
                        // pVersicherungsDetail must be set.
                        decVerg = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                     .Include(m => m.LohndatenMitarbeiter.LohndatenKopf)
                                                     .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                           whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                                                           whereClause.AMAAPPeriodeID <= pBisPeriodeID &&
                                                                           whereClause.AMALALohnartNr == pLohnartNr &&
                                                                           whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                           whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                           whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                           whereClause.AMALBUVGVersicherungsumfang == pUVGVersicherungsumfang &&
                                                                           whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                           whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                     .Sum(s => s.AMALBBetrag);

                        if (pInklAuszahlungenNachAustritt)
                        {
                            decAuszahl = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking()
                                                            .Include(m => m.LohndatenMitarbeiter.LohndatenKopf)
                                                            .Where(whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                  whereClause.AMALALohnartNr == pLohnartNr &&
                                                                                  whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                                                                  whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                                                                  whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                                                                  whereClause.AMALBUVGVersicherungsumfang == pUVGVersicherungsumfang &&
                                                                                  whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID &&
                                                                                  whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                                                            .Sum(s => s.AMALBBetrag);
                        }
                    }
                }
                // Null parts count as 0. If the entry/exit or employee check failed, both parts
                // are still 0.
                decReturn = decVerg.GetValueOrDefault() + decAuszahl.GetValueOrDefault();
            }

            return decReturn.GetValueOrDefault();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Bestimmen der höchste Lohndaten-Basenlaufnummer, sodass der nächsten Insert eine Basislaufnr erhält.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pLohndatenBasen">Laufnr wird nicht ausgelesen, sondern die restlichen Schlüssel</param>
    public static int SelectHoechsteLaufNr(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasen pLohndatenBasen)
    {
        int iHoechsteLaufNr = 0;

        try
        {
            if (pContextMandantLohn != null && pLohndatenBasen != null)
            {
                // The first query counts the existing basis numbers for this year, period, run and
                // employee. Max on an empty set of non-nullable values fails in the database
                // query, so it is only run when rows exist.
                if (pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Where(_item => _item.AMAKJJahr == pLohndatenBasen.AMAKJJahr &&
                                                                                            _item.AMAAPPeriodeID == pLohndatenBasen.AMAAPPeriodeID &&
                                                                                            _item.AMALKLaufNr == pLohndatenBasen.AMALKLaufNr &&
                                                                                            _item.AMAMIMitarbeiterID == pLohndatenBasen.AMAMIMitarbeiterID).Select(_item => _item.AMALBBasenLaufNr).Count() > 0)
                {
                    // The largest AMALBBasenLaufNr for the same four keys. The basis number passed
                    // in is not read.
                    iHoechsteLaufNr = pContextMandantLohn.AMAMOLOLohndatenBasen.AsNoTracking().Where(_item => _item.AMAKJJahr == pLohndatenBasen.AMAKJJahr &&
                                                                                                              _item.AMAAPPeriodeID == pLohndatenBasen.AMAAPPeriodeID &&
                                                                                                              _item.AMALKLaufNr == pLohndatenBasen.AMALKLaufNr &&
                                                                                                              _item.AMAMIMitarbeiterID == pLohndatenBasen.AMAMIMitarbeiterID).Select(_item => _item.AMALBBasenLaufNr).Max();
                }
            }

            // 0 when no rows exist, so the first insert for a run gets basis number 1.
            return iHoechsteLaufNr;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Methode dient dem Update eines Datensatz der Tabelle AMAMOLOLohndatenBasen.
    /// Vor dem Speichern werden die Historiefelder aktualisiert.
    /// </summary>
    /// <param name="pContextMandantLohn">Uebergabe der Kontextfactory an die Methode</param>
    /// <param name="pLohndatenBasen">Uebergabe eines Lohndatenbasen (LohndatenBasen.AMAMOLOLohndatenBasen)</param>
    /// <param name="pAufrufAusMigrationDB">bei Aufruf aus der Migration werden die Änderungsfelder nicht gesetzt</param>
    public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasen pLohndatenBasen, bool pAufrufAusMigrationDB = false)
    {
        if (pContextMandantLohn != null && pLohndatenBasen != null)
        {
            try
            {
                // Nothing is written if the context or the row is null, or if any of the four key
                // parts is 0 or less.
                AOMandantRepositoryCore repository = new(pContextMandantLohn);

                #region historie, Historiefelder lesen vor dem Update
                if (pLohndatenBasen.AMAKJJahr > 0 && pLohndatenBasen.AMAAPPeriodeID > 0 && pLohndatenBasen.AMALKLaufNr > 0 && pLohndatenBasen.AMAMIMitarbeiterID > 0)
                {
                    // When the row comes without a creator, the stored row is loaded so that the
                    // creator and creation date are kept and not overwritten with empty values. If
                    // no stored row exists, the fields stay as they are.
                    if (string.IsNullOrEmpty(pLohndatenBasen.AHIErsteller))
                    {
                        // The five-part key of the passed row, including its basis number, is used
                        // for this lookup.
                        AMAMOLOLohndatenBasen loDatenBasen = SelectOne(pContextMandantLohn, pLohndatenBasen);
                        if (loDatenBasen != null)
                        {
                            pLohndatenBasen.AHIErsteller = loDatenBasen.AHIErsteller;
                            pLohndatenBasen.AHIErstellDatum = loDatenBasen.AHIErstellDatum;
                            loDatenBasen = null;
                        }
                    }

                    // In a migration call the change user and change date are left as the row
                    // brings them. Otherwise they are taken from the history helper, and only when
                    // it returns an object.
                    if (pAufrufAusMigrationDB == false)
                    {
                        #region historie
                        ADBHistorie oADBHistorie = ADBHistorie.SetHistorieForUpdate();
                        if (oADBHistorie != null)
                        {
                            pLohndatenBasen.AHIAenderer = oADBHistorie.AHIAenderer;
                            pLohndatenBasen.AHIAenderungsDatum = oADBHistorie.AHIAenderungsDatum;
                            oADBHistorie = null;
                        }
                        #endregion
                    }

                    // The related pay type and employee run objects are removed from the passed
                    // row before the update, so only the row itself is handed to the repository.
                    // The caller's object is changed by this. Versicherung and VersicherungDetail
                    // are left in place here, unlike in Insert.
                    pLohndatenBasen.Lohnart = null;
                    pLohndatenBasen.LohndatenMitarbeiter = null;
                    // The update uses the key values on the passed row.
                    repository.Update<AMAMOLOLohndatenBasen>(pLohndatenBasen);
                }
                #endregion
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
    }

    /// <summary>
    /// Methode dient dem speichern eines neuen Datensatz der Tabelle AMAMOLOLohndatenBasen.
    /// Vor dem Speichern werden die Historienfelder aktualisiert.
    /// </summary>
    /// <param name="pContextMandantLohn">Uebergabe der Kontextfactory an die Methode</param>
    /// <param name="pLohndatenBasen">Uebergabe eines Lohndatenbasen (LohndatenBasen.AMAMOLOLohndatenBasen)</param>
    public static AMAMOLOLohndatenBasen Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasen pLohndatenBasen)
    {
        AMAMOLOLohndatenBasen oAMAMOLOLohndatenBasen = null;

        // Null is returned without writing when the context or row is null or any of the four key
        // parts is 0 or less.
        if (pContextMandantLohn != null && pLohndatenBasen != null && pLohndatenBasen.AMAKJJahr > 0 && pLohndatenBasen.AMAAPPeriodeID > 0 && pLohndatenBasen.AMALKLaufNr > 0 && pLohndatenBasen.AMAMIMitarbeiterID > 0)
        {
            try
            {
                AOMandantRepositoryCore repository = new(pContextMandantLohn);

                // The basis number is always recalculated, replacing any value the caller set. For
                // example, existing numbers 1, 2 and 3 give 4, and no existing rows give 1.
                pLohndatenBasen.AMALBBasenLaufNr = SelectHoechsteLaufNr(pContextMandantLohn, pLohndatenBasen) + 1;

                #region historie
                // All four history fields, creator and changer alike, are filled from the insert
                // history object, so a new row starts with equal creation and change data.
                ADBHistorie oADBHistorie = ADBHistorie.SetHistorieForInsert();

                pLohndatenBasen.AHIErsteller = oADBHistorie.AHIErsteller;
                pLohndatenBasen.AHIErstellDatum = oADBHistorie.AHIErstellDatum;
                pLohndatenBasen.AHIAenderer = oADBHistorie.AHIAenderer;
                pLohndatenBasen.AHIAenderungsDatum = oADBHistorie.AHIAenderungsDatum;
                oADBHistorie = null;
                #endregion

                // All four related objects are cleared so that only the basis row itself is handed
                // to the repository. The caller's object is changed by this.
                pLohndatenBasen.Lohnart = null;
                pLohndatenBasen.LohndatenMitarbeiter = null;
                pLohndatenBasen.Versicherung = null;
                pLohndatenBasen.VersicherungDetail = null;
                // The repository's result is returned to the caller. InsertOderUpdate does not use
                // it.
                oAMAMOLOLohndatenBasen = repository.Insert<AMAMOLOLohndatenBasen>(pLohndatenBasen);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        // Null unless the insert ran.
        return oAMAMOLOLohndatenBasen;
    }

    /// <summary>
    /// Methode dient dem speichern von Datensätze der Tabelle AMAMOLOLohndatenBasen.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pListLohndatenBasen">zu speichernde Lohndatenbasen</param>
    /// <param name="pSetHistorieFelder">ist für JahresWechsel wichtig, wenn true, wird bei jedem eines Insert Datum überschrieben, sollte bei dem Jahreswechsel wird die Historiefelder extern gesetzt und nachher zurückgesetzt, deshalb ist der Übergabeindikator hier wichtig</param>
    public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenBasen> pListLohndatenBasen, bool pSetHistorieFelder = true)
    {
        try
        {
            // A null or empty list writes nothing. Unlike Insert, no basis numbers are calculated
            // here, so every row must already carry its full key.
            if (pContextMandantLohn != null && pListLohndatenBasen != null && pListLohndatenBasen.Count > 0)
            {
                // With the flag set, one history object is created for the whole list, so every
                // row in the batch gets the same creator, changer and timestamps.
                if (pSetHistorieFelder)
                {
                    #region historie
                    // Any history values already set on the rows are replaced.
                    ADBHistorie objADBHistorie = ADBHistorie.SetHistorieForInsert();

                    foreach (AMAMOLOLohndatenBasen loDatenBasen in pListLohndatenBasen)
                    {
                        loDatenBasen.Lohnart = null;
                        loDatenBasen.LohndatenMitarbeiter = null;
                        loDatenBasen.Versicherung = null;
                        loDatenBasen.VersicherungDetail = null;
                        loDatenBasen.AHIErsteller = objADBHistorie.AHIErsteller;
                        loDatenBasen.AHIErstellDatum = objADBHistorie.AHIErstellDatum;
                        loDatenBasen.AHIAenderer = objADBHistorie.AHIAenderer;
                        loDatenBasen.AHIAenderungsDatum = objADBHistorie.AHIAenderungsDatum;
                    }

                    objADBHistorie = null;
                    #endregion
                }
                else
                {
                    // With the flag off, the history fields set by the caller are kept. Only the
                    // related objects are cleared, as in the other branch.
                    foreach (AMAMOLOLohndatenBasen loDatenBasen in pListLohndatenBasen)
                    {
                        loDatenBasen.Lohnart = null;
                        loDatenBasen.LohndatenMitarbeiter = null;
                        loDatenBasen.Versicherung = null;
                        loDatenBasen.VersicherungDetail = null;
                    }
                }

                AOMandantRepositoryCore repository = new(pContextMandantLohn);

                // When the table does not exist, the list is silently not written.
                if (repository.TableExist<AMAMOLOLohndatenBasen>())
                {
                    // All rows are passed to the repository in one call.
                    repository.InsertList<AMAMOLOLohndatenBasen>(pListLohndatenBasen);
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
    /// Methode dient dem speichern oder updateen eines Datensatz der Tabelle AMAMOLOLohndatenBasen.
    /// Vor dem speichern/Updaten werden die Historienfelder aktualisiert.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pLohndatenBasen">Lohndatenbasen</param>
    /// <param name="pNeuModus">true für Insert, false für Update</param>
    public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasen pLohndatenBasen, bool pNeuModus)
    {
        if (pContextMandantLohn != null)
        {
            // The flag alone decides the action. The row is not looked up first, and the result of
            // Insert is dropped.
            if (pNeuModus == true)
                Insert(pContextMandantLohn, pLohndatenBasen);
            else
                Update(pContextMandantLohn, pLohndatenBasen);
        }
    }

    /// <summary>
    /// Methode dient dem löschen von Einträgen in der Tabelle AMAMOLohndatenBasen der MasterTabelle AMAMOLohndatenBasen.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pLohndatenMitarbeiter">Lohndaten des Mitarbeitenden mit den Schlüsselmerkmalen</param>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
    {
        if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
        {
            try
            {
                AOMandantRepositoryCore repository = new(pContextMandantLohn);

                if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                {
                    // Deletes every basis row of this employee in this year, period and run,
                    // whatever its basis number. The four key parts must be positive, otherwise
                    // nothing is deleted.
                    repository.DeleteWhere<AMAMOLOLohndatenBasen>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr &&
                                                                         one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID &&
                                                                         one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr &&
                                                                         one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
    }

    /// <summary>
    /// Methode dient dem löschen von mehrere Einträgen in der Tabelle AMAMOLohndatenBasen anhand der Übergabeliste.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pListLohndatenBasen">zu löschende Lohndatenbasen</param>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenBasen> pListLohndatenBasen)
    {
        try
        {
            if (pContextMandantLohn != null)
            {
                AOMandantRepositoryCore repository = new(pContextMandantLohn);

                // Each row is deleted on its own, after its related objects are cleared, so the
                // passed rows are changed. A row's key must match a stored row for the delete to
                // find it.
                foreach (AMAMOLOLohndatenBasen objAMAMOLOLohndatenBasen in pListLohndatenBasen)
                {
                    objAMAMOLOLohndatenBasen.Lohnart = null;
                    objAMAMOLOLohndatenBasen.LohndatenMitarbeiter = null;
                    objAMAMOLOLohndatenBasen.Versicherung = null;
                    objAMAMOLOLohndatenBasen.VersicherungDetail = null;
                    // One repository call per row.
                    repository.Delete<AMAMOLOLohndatenBasen>(objAMAMOLOLohndatenBasen);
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
    /// Methode dient dem löschen von Einträgen in der Tabelle AMAMOLohndatenBasen der MasterTabelle AMAMOLohndatenBasen.
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext</param>
    /// <param name="pLohndatenBasen">zu löschende Lohndatenbasen</param>
    public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasen pLohndatenBasen)
    {
        // The result object is returned unchanged in every path: Count null, Flag false and an
        // empty message. It does not show whether a row was deleted.
        AALStrukTest oStrukTest = new()
        {
            Count = null,
            Flag = false,
            Message = string.Empty
        };

        try
        {
            if (pContextMandantLohn != null)
            {
                AOMandantRepositoryCore repository = new(pContextMandantLohn);

                // All five key parts, including the basis number, must be positive. Otherwise the
                // row is left in place and nothing is reported.
                if (pLohndatenBasen.AMAKJJahr > 0 && pLohndatenBasen.AMAAPPeriodeID > 0 && pLohndatenBasen.AMALKLaufNr > 0 &&
                    pLohndatenBasen.AMAMIMitarbeiterID > 0 && pLohndatenBasen.AMALBBasenLaufNr > 0)
                {
                    pLohndatenBasen.Lohnart = null;
                    pLohndatenBasen.LohndatenMitarbeiter = null;
                    pLohndatenBasen.Versicherung = null;
                    pLohndatenBasen.VersicherungDetail = null;
                    repository.Delete<AMAMOLOLohndatenBasen>(pLohndatenBasen);
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }

        // Failures do not reach this return, because the catch block above rethrows.
        return oStrukTest;
    }
    #endregion PUBLIC STATIC METHODS
}
