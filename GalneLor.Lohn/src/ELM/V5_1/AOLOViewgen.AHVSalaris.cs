/*
 * Builds the AHV/ALV salary blocks of the ELM wage report for one employee and year, as lists of
 * AHVAVSSalaryType. GetAHVSalaris walks every AHV insurance of the employee and, for each
 * employment period from the entry/exit records, sets the accounting period and sums the AHV, ALV
 * and ALVZ wage types. It can split a period at the pension start date so both parts are summed
 * over their own month ranges. GetAHVEMASalaris needs no salary sums; it turns the latest entry
 * and withdrawal events into entry/withdrawal declarations per transmitting institution. Both
 * methods log any exception and return whatever list they had built by then, which may be null.
 */
namespace GalneLor.Lohn.ELM.V5_1
{
    using GalneLor.Datenbank;
    using GalneLor.Global;
    using GalneLor.Lohn.Version_5_1;
    using GalneLor.Lohn.Viewgen.Shared;
    using GalneLor.Model;
    using GalneLor.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    /*
    .███████..██...........██████..
    .██.......██..........██....██.
    .██.......██..........██....██.
    .█████....██..........██....██.
    .██.......██..........██....██.
    .██.......██..........██....██.
    .██.......█████████....██████..
    */
    /// <summary>
    /// Erstellt die Daten f√ºr das Modul Viewgen.
    /// <para>Version</para>
    /// <para>5.1 </para>
    /// </summary>
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Versandt Lohndaten AHV an ELM.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank Context (Einlesen oder Speichern von Daten)</param>
        /// <param name="pKalenderJahr">Kalender Jahr</param>
        /// <param name="pMitarbeiterID">Mitarbeiter ID</param>
        /// <param name="pGeburtsDatum">Geburts Datum</param>
        /// <param name="pGeschlecht">Mitarbeiter Geschlecht</param>
        public static List<AHVAVSSalaryType> GetAHVSalaris(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, AMAMOLOMitarbeiter pMitarbeiter, int pMitarbeiterID, DateTime pGeburtsDatum, int pGeschlecht)
        {
            // Stays null when the year or employee ID is not positive, or when there is no AHV
            // insurance, because the list is only created inside the insurance loop; callers must
            // handle a null result.
            List<AHVAVSSalaryType> retListReturn = null;
            try
            {
                // Zero or negative year or employee ID skips all work and returns null.
                if (pKalenderJahr > 0 && pMitarbeiterID > 0)
                {
                    // Only insurances of the kind AHV for this year and employee are loaded; each
                    // one yields its own set of salary entries, tagged with its own institution
                    // reference.
                    var listVersicherung = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAll(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV));
                    if (listVersicherung != null)
                    {
                        var isSalaryNull = false;
                        foreach (var busVersicherung in listVersicherung)
                        {
                            isSalaryNull = false;
                            // Computes the liability data for this insurance; only its
                            // AHVALVRenteAbDatum (pension start date) is used below, to decide
                            // whether a period must be split.
                            var strukAHVALVPflichtig = AOLOLohndatenErstellen.GetAHVPflichtigkeit(10, pKalenderJahr, 12, 0, pGeburtsDatum, pGeschlecht, false, false, busVersicherung, null, true);
                            // The entry/exit records are reloaded for every insurance, so the
                            // split and the open-end dates set below are applied to a fresh list
                            // each time.
                            var listMitarbeiterEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID}));
                            if(listMitarbeiterEinAustritt != null)
                            {
                                // Periods are split only when a pension start date exists and it
                                // falls in the reporting year; otherwise the records are used as
                                // loaded.
                                if(strukAHVALVPflichtig.AHVALVRenteAbDatum.HasValue)
                                {
                                    if(strukAHVALVPflichtig.AHVALVRenteAbDatum.GetValueOrDefault().Year == pKalenderJahr)                                        
                                    {
                                        AMAMOLOMitarbeiterEinAustritt buMitarbeiter = null;
                                        // Searches the first record whose period strictly contains
                                        // the pension start date; the break stops after one split,
                                        // so at most one extra record is added.
                                        foreach(var busMitarbeiter in listMitarbeiterEinAustritt)
                                        {
                                            // An open record is given 31 December of the reporting
                                            // year as its end so it can be compared; this change
                                            // stays on the object and the later period loop sees
                                            // it as an exit in this year.
                                            if(!busMitarbeiter.AMAAEDatumAustritt.HasValue)
                                            {
                                                busMitarbeiter.AMAAEDatumAustritt = new DateTime(pKalenderJahr,12, 31);
                                            }

                                            // Both comparisons are strict, so a pension start
                                            // exactly on the entry or exit date causes no split.
                                            if(strukAHVALVPflichtig.AHVALVRenteAbDatum > busMitarbeiter.AMAAEDatumEintritt)
                                            {
                                                if(strukAHVALVPflichtig.AHVALVRenteAbDatum < busMitarbeiter.AMAAEDatumAustritt)
                                                {
                                                    // Example: pension from 15.06.2024, record
                                                    // 01.01.2020 with open end (now 31.12.2024). The
                                                    // copy runs 15.06.2024 to 31.12.2024, the original
                                                    // is cut back to 14.06.2024.
                                                    buMitarbeiter = busMitarbeiter.DeepClone<AMAMOLOMitarbeiterEinAustritt>();
                                                    buMitarbeiter.AMAAEDatumEintritt = strukAHVALVPflichtig.AHVALVRenteAbDatum.GetValueOrDefault();
                                                    busMitarbeiter.AMAAEDatumAustritt = strukAHVALVPflichtig.AHVALVRenteAbDatum.GetValueOrDefault().AddDays(-1);
                                                    // The original part is also flagged as Rente, so
                                                    // both halves of a split period are summed with a
                                                    // month range rather than by period ID alone.
                                                    busMitarbeiter.Rente = true;
                                                    break;                                                    
                                                }
                                            }
                                        }
                                        
                                        if (buMitarbeiter != null)
                                        {
                                            // The copy is appended at the end; the sort below puts
                                            // it back in date order after the original part.
                                            buMitarbeiter.Rente = true;
                                            listMitarbeiterEinAustritt.Add(buMitarbeiter);
                                        }
                                    }
                                }

                                // Sorting by entry date matters: the loop stops at the first
                                // period starting after the year, and the last element keeps month
                                // 12 as its end. Missing entry dates sort as DateTime.MinValue.
                                var listSort = listMitarbeiterEinAustritt.OrderBy(o => o.AMAAEDatumEintritt.GetValueOrDefault());

                                // The list is created once and collects the entries of every
                                // fund in listVersicherung.
                                if (retListReturn == null) retListReturn = new List<AHVAVSSalaryType>();
                                // One salary entry is built per period; in the split example the
                                // original yields months 1 to 6 and the copy months 6 to 12.
                                foreach (var b in listSort)
                                {
                                    isSalaryNull = false;
                                    var busSalary = new AHVAVSSalaryType();
                                    busSalary.institutionIDRef = AOLOViewgenShared.IDRefConcat(busVersicherung.AMAVEVersicherungID.ToString());
                                    // Default month range is the full year; it is only passed to
                                    // the sums for Rente periods.
                                    var fromMonth = 1;
                                    var untilMonth = 12;
                                    busSalary.AccountingTime = new TimePeriodType();

                                    // A period that began before the year is counted from 1
                                    // January with fromMonth 1; one starting after the year ends
                                    // the loop, because all later periods in the sorted list start
                                    // even later. A null entry date throws here and ends the whole
                                    // method through the catch.
                                    if (b.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                                    {
                                        busSalary.AccountingTime.from = new DateTime(pKalenderJahr, 1, 1);
                                    }
                                    else if (b.AMAAEDatumEintritt.Value.Year > pKalenderJahr)
                                    {
                                        //Ignorieren
                                        break;
                                    }
                                    else
                                    {
                                        // Entry in the reporting year: the period and fromMonth
                                        // start at the entry date, e.g. entry 15.06 gives
                                        // fromMonth 6.
                                        busSalary.AccountingTime.from = b.AMAAEDatumEintritt.GetValueOrDefault();
                                        fromMonth = b.AMAAEDatumEintritt.Value.Month;
                                    }


                                    // A missing exit, or one after the year, closes the period on
                                    // 31 December with untilMonth 12.
                                    if (!b.AMAAEDatumAustritt.HasValue || b.AMAAEDatumAustritt.Value.Year > pKalenderJahr)
                                    {
                                        busSalary.AccountingTime.until = new DateTime(pKalenderJahr, 12, 31);
                                    }
                                    else if (b.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                    {
                                        // Exit within the year: the period ends on the exit date.
                                        busSalary.AccountingTime.until = b.AMAAEDatumAustritt.GetValueOrDefault();
                                        // For the last period in date order untilMonth stays 12,
                                        // so the sums of the final period run to the end of the
                                        // year; earlier periods stop at their exit month. The
                                        // comparison is by reference, which holds because the
                                        // sorted sequence yields the same objects each time.
                                        if (b != listSort.Last())
                                        {
                                            untilMonth = b.AMAAEDatumAustritt.Value.Month;
                                        }
                                    }
                                    else
                                    {
                                        // Exit before the reporting year: the entry is still
                                        // built, marked isSalaryNull, and kept further down only
                                        // if some amount is non-zero.
                                        isSalaryNull = true;
                                        busSalary.AccountingTime.until = b.AMAAEDatumAustritt.GetValueOrDefault();
                                        // The reported period is kept inside the exit year: from 1
                                        // January of that year if the entry was earlier, otherwise
                                        // from the entry date itself.
                                        if(b.AMAAEDatumEintritt.Value.Year < b.AMAAEDatumAustritt.Value.Year)
                                        {
                                            busSalary.AccountingTime.from = new DateTime(b.AMAAEDatumAustritt.Value.Year,1,1);
                                        }
                                        else
                                        {
                                            busSalary.AccountingTime.from = b.AMAAEDatumEintritt.GetValueOrDefault();
                                        }
                                        
                                        // untilMonth is not changed here, so such a period is
                                        // summed over months 1 to 12 if it is flagged Rente.
                                        fromMonth = 1;
                                    }
                                    

                                    // The AHV wage type is taken from the insurance and looked up
                                    // for the insurance's own year; if it is not found,
                                    // AHVAVSIncome and AHVAVSOpen stay at their defaults.
                                    var busLA = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = busVersicherung.AMAKJJahr, AMALALohnartNr = busVersicherung.AMAVEAHVLANr.GetValueOrDefault() });
                                    if (busLA != null)
                                    {
                                        decimal decAmount = 0;
                                        // Rente periods are summed with the month range; all
                                        // others use SumSalaryViewGenNeu, which gets only the year
                                        // and the entry/exit ID.
                                        if(b.Rente)
                                        {
                                            decAmount = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, fromMonth, untilMonth, busLA.AMALABerechnungsLohnLANr.GetValueOrDefault(), b.AMAAEEinAustrittID);
                                        }
                                        else
                                        {
                                            decAmount = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, busLA.AMALABerechnungsLohnLANr.GetValueOrDefault(),b.AMAAEEinAustrittID);
                                        }

                                        // A zero sum is written as the value parsed from
                                        // AOUTools.GetNullString() rather than formatted, so zero
                                        // income has one fixed representation.
                                        if (decAmount == 0)
                                        {
                                            busSalary.AHVAVSIncome = decimal.Parse(AOUTools.GetNullString());
                                        }
                                        else
                                        {
                                            busSalary.AHVAVSIncome = AOUTools.FormatDecimal2(decAmount);
                                        }

                                        // The second sum uses the wage type's non-liable part
                                        // (AMALABerechnungsNichtPflichtigLANr), chosen by the same
                                        // Rente rule.
                                        decimal decAmountNP = 0;
                                        if(b.Rente)
                                        {
                                            decAmountNP = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, fromMonth, untilMonth, busLA.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault(), b.AMAAEEinAustrittID);
                                        }
                                        else
                                        {
                                            decAmountNP = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, busLA.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault(), b.AMAAEEinAustrittID);
                                        }
                                           
                                        // The open (non-liable) amount is written and flagged as
                                        // specified only when non-zero, so a zero amount leaves
                                        // the element out.
                                        if (decAmountNP != 0)
                                        {
                                            busSalary.AHVAVSOpen = AOUTools.FormatDecimal2(decAmountNP);
                                            busSalary.AHVAVSOpenSpecified = true;
                                        }
                                    }

                                    // Same two sums for the ALV wage type of the insurance,
                                    // filling ALVACIncome and ALVACOpen under the same zero rules
                                    // as AHV.
                                    busLA = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = busVersicherung.AMAKJJahr, AMALALohnartNr = busVersicherung.AMAVEALVLANr.GetValueOrDefault() });
                                    if (busLA != null)
                                    {
                                        decimal decAmount = 0;
                                        if(b.Rente)
                                        {
                                            decAmount = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, fromMonth,  untilMonth, busLA.AMALABerechnungsLohnLANr.GetValueOrDefault(),b.AMAAEEinAustrittID);
                                        }
                                        else
                                        {
                                            decAmount = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, busLA.AMALABerechnungsLohnLANr.GetValueOrDefault(),b.AMAAEEinAustrittID);
                                        }

                                        if (decAmount == 0)
                                        {
                                            busSalary.ALVACIncome = decimal.Parse(AOUTools.GetNullString());
                                        }
                                        else
                                        {
                                            busSalary.ALVACIncome = AOUTools.FormatDecimal2(decAmount);
                                        }

                                        decimal decAmountNP = 0;

                                        if(b.Rente)
                                        {
                                            decAmountNP = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, fromMonth, untilMonth, busLA.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault() , b.AMAAEEinAustrittID);
                                        }
                                        else
                                        {
                                            decAmountNP = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, busLA.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault(), b.AMAAEEinAustrittID);
                                        }

                                        if (decAmountNP != 0)
                                        {
                                            busSalary.ALVACOpen = AOUTools.FormatDecimal2(decAmountNP);
                                            busSalary.ALVACOpenSpecified = true;
                                        }
                                    }

                                    // The ALVZ wage type is looked up with the reporting year, not
                                    // the insurance's year as for AHV and ALV; only its liable sum
                                    // is used.
                                    busLA = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderJahr, AMALALohnartNr = busVersicherung.AMAVEALVZLANr.GetValueOrDefault() });
                                    if (busLA != null)
                                    {
                                        decimal decAmount = 0;

                                        if(b.Rente)
                                        {
                                            decAmount = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, fromMonth, untilMonth,busLA.AMALABerechnungsLohnLANr.GetValueOrDefault(), b.AMAAEEinAustrittID);
                                        }
                                        else
                                        {
                                            decAmount = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, busVersicherung, null, null, pKalenderJahr, busLA.AMALABerechnungsLohnLANr.GetValueOrDefault(), b.AMAAEEinAustrittID);
                                        }

                                        // ALVZACSIncome has no zero replacement: it is only
                                        // written, and flagged as specified, when the sum is
                                        // non-zero.
                                        if (decAmount != 0)
                                        {
                                            busSalary.ALVZACSIncome = AOUTools.FormatDecimal2(decAmount);
                                            busSalary.ALVZACSIncomeSpecified = true;
                                        }
                                    }
                                    if (busVersicherung != null)
                                    {
                                        // A degree of relationship above zero is written for every
                                        // period; a null pMitarbeiter throws here and ends the
                                        // method through the catch.
                                        if(pMitarbeiter.AMAMIVerwandschaftsgradInhaber > 0)
                                        {
                                            busSalary.DegreeOfRelationship = GetVerwandschaftsGrad(pMitarbeiter.AMAMIVerwandschaftsgradInhaber);
                                            busSalary.DegreeOfRelationshipSpecified = true;
                                        }
                                    }

                                    //Wenn nicht vollständig AHV und ALV = 0 Lohn, dann keinen Eintrag erstellen.
                                    var noAdd = true;
                                    // Despite its name, noAdd true means the entry is added; only
                                    // periods that ended before the year can be dropped.
                                    if (isSalaryNull)
                                    {
                                        noAdd = false;
                                        // Any non-zero AHV or ALV income, or any specified
                                        // non-zero open or ALVZ amount, keeps the entry; a period
                                        // with all sums zero is left out.
                                        if (busSalary.AHVAVSIncome != 0 || busSalary.ALVACIncome != 0)
                                        {
                                            noAdd = true;
                                        }

                                        if (busSalary.AHVAVSOpenSpecified && busSalary.AHVAVSOpen != 0)
                                        {
                                            noAdd = true;
                                        }

                                        if (busSalary.ALVACOpenSpecified && busSalary.ALVACOpen != 0)
                                        {
                                            noAdd = true;
                                        }

                                        if (busSalary.ALVZACSIncomeSpecified && busSalary.ALVZACSIncome != 0)
                                        {
                                            noAdd = true;
                                        }
                                    }

                                    if (noAdd)
                                    {
                                        retListReturn.Add(busSalary);
                                    }
                                }                          
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged with their base exception; the caller gets the partly
                // filled list or null and cannot tell it from a normal result.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
            }
            // Holds one entry per kept period and insurance, in insurance order and within that in
            // entry date order.
            return retListReturn;
        }



        /// <summary>
        /// Versandt Meldung AHV Eristritt/Austritt an ELM.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank Context (Einlesen oder Speichern von Daten)</param>
        /// <param name="pKalenderJahr">Kalender Jahr</param>
        /// <param name="pMitarbeiterID">Mitarbeiter ID</param>
        /// <param name="pListInstitution">Liste Institutionen</param>
        /// <param name="pListELMAHV">Liste ELM AHV</param>
        public static List<AHVAVSSalaryType> GetAHVEMASalaris(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, int pMitarbeiterID, List<AALStrukEmpfaengerInstitution> pListInstitution, List<AALStrukTransELMAHV> pListELMAHV)
        {
            // Collects one declaration per institution reference; stays null when nothing matches.
            List<AHVAVSSalaryType> retList = null;
            // Set when an input is missing or no event qualifies; each later stage is skipped once
            // it is true.
            bool noAdd = false;
            // Despite its name, true means an entry for this institution already exists in retList
            // and is updated in place.
            bool isNewInstitution = false;
            // Index in retList of the existing entry; only read when isNewInstitution is true.
            int institutionIndex = -1;
            List<AALStrukTransELMAHV> retListELM = null;
            List<AALStrukTransELMAHV> retListELMandE = null;

            try
            {
                // A zero year or employee ID or a null list makes the method return null;
                // pKalenderJahr is not used beyond this check.
                if ((pKalenderJahr == 0) || (pMitarbeiterID == 0) || (pListInstitution == null) || (pListELMAHV == null))
                {
                    noAdd = true;
                }

                if (!noAdd)
                {
                    // Keeps this employee's events, newest GueltigAb first, so the FirstOrDefault
                    // calls below pick the latest entry and latest withdrawal; events without
                    // GueltigAb sort last.
                    retListELM = new List<AALStrukTransELMAHV>(pListELMAHV.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID).OrderByDescending(o => o.GueltigAb));

                    if (retListELM == null || retListELM.Count == 0)
                    {
                        noAdd = true;
                    }
                }

                if (!noAdd)
                {
                    // At most one entry event and one withdrawal event are used, and the entry is
                    // added first.
                    var entry = retListELM.Where(w => w.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Eintritt).FirstOrDefault();
                    if (entry != null)
                    {
                        if (retListELMandE == null)
                        {
                            retListELMandE = new List<AALStrukTransELMAHV>();
                        }
                        retListELMandE.Add(entry);
                    }

                    var withdrawal = retListELM.Where(w => w.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Austritt).FirstOrDefault();
                    if (withdrawal != null)
                    {
                        if (retListELMandE == null)
                        {
                            retListELMandE = new List<AALStrukTransELMAHV>();
                        }
                        retListELMandE.Add(withdrawal);
                    }

                    // With neither event present there is nothing to declare and the method
                    // returns null.
                    if (retListELMandE == null || retListELMandE.Count == 0)
                    {
                        noAdd = true;
                    }
                }

                if (!noAdd)
                {
                    // Only receiver details of insurance kind 1 that are marked for transmission
                    // and have an insurance are considered.
                    foreach (var fListEmpfaenger in pListInstitution)
                    {
                        foreach (var busEmpfaenger in fListEmpfaenger.ListEmpfaengerDetail)
                        {
                            //Kassen von ELM senden
                            if (busEmpfaenger.VersicherungArt == 1 && busEmpfaenger.Uebermitteln && busEmpfaenger.Versicherung != null)
                            {
                                foreach (var busELMError in retListELMandE)
                                {
                                    // An event is declared for a receiver only when both refer to
                                    // the same insurance ID.
                                    if (busELMError.Versicherung.AMAVEVersicherungID == busEmpfaenger.Versicherung.AMAVEVersicherungID)
                                    {
                                        var instID = busEmpfaenger.Versicherung.AMAVEVersicherungID;
                                        var institutionIDRef = AOLOViewgenShared.IDRefConcat(instID.ToString());
                                        isNewInstitution = false;
                                        // Looks for an entry already built for this institution
                                        // reference, so an entry and a withdrawal for one
                                        // insurance end up in one AHVAVSSalaryType.
                                        if (retList != null && retList.Count > 0)
                                        {
                                            institutionIndex = retList.FindIndex(w => w.institutionIDRef == institutionIDRef);
                                            isNewInstitution = institutionIndex >= 0;
                                        }

                                        AHVAVSSalaryType busSalaryAHV = null;
                                        // Only a new entry gets a fresh object and
                                        // DeclarationCategory; an existing one is reused through
                                        // retList[institutionIndex].
                                        if (isNewInstitution == false)
                                        {
                                            busSalaryAHV = new AHVAVSSalaryType();
                                            busSalaryAHV.institutionIDRef = institutionIDRef;
                                            busSalaryAHV.DeclarationCategory = new AHVAVSDeclarationCategoryType();
                                        }

                                        // The event type decides whether Entry or Withdrawal is
                                        // set; its ValidAsOf is the event's GueltigAb, or
                                        // DateTime.MinValue when missing.
                                        if (busELMError.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Eintritt)
                                        {
                                            if (isNewInstitution == false)
                                            {
                                                busSalaryAHV.DeclarationCategory.Entry = new DeclarationCategoryDetailBaseType();
                                                busSalaryAHV.DeclarationCategory.Entry.ValidAsOf = busELMError.GueltigAb.GetValueOrDefault();
                                            }
                                            else
                                            {
                                                retList[institutionIndex].DeclarationCategory.Entry = new DeclarationCategoryDetailBaseType();
                                                retList[institutionIndex].DeclarationCategory.Entry.ValidAsOf = busELMError.GueltigAb.GetValueOrDefault();
                                            }
                                        }
                                        else if (busELMError.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Austritt)
                                        {
                                            if (isNewInstitution == false)
                                            {
                                                busSalaryAHV.DeclarationCategory.Withdrawal = new DeclarationCategoryDetailBaseType();
                                                busSalaryAHV.DeclarationCategory.Withdrawal.ValidAsOf = busELMError.GueltigAb.GetValueOrDefault();
                                            }
                                            else
                                            {
                                                retList[institutionIndex].DeclarationCategory.Withdrawal = new DeclarationCategoryDetailBaseType();
                                                retList[institutionIndex].DeclarationCategory.Withdrawal.ValidAsOf = busELMError.GueltigAb.GetValueOrDefault();
                                            }
                                        }

                                        // Accounting time and incomes are set only when the entry
                                        // is created, so they come from the first matching event,
                                        // which is the entry event when both exist.
                                        if (isNewInstitution == false)
                                        {
                                            busSalaryAHV.AccountingTime = new TimePeriodType();
                                            busSalaryAHV.AccountingTime.from = busELMError.MitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault();

                                            // The period runs from the employment entry date to
                                            // now; a future entry date gives a period of that
                                            // single day. The result therefore depends on the
                                            // current clock.
                                            if (busELMError.MitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault() > DateTime.Now)
                                            {
                                                busSalaryAHV.AccountingTime.until = busELMError.MitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                            }
                                            else
                                            {
                                                busSalaryAHV.AccountingTime.until = DateTime.Now;
                                            }

                                            // Both incomes get the value parsed from
                                            // AOUTools.GetNullString(), as these declarations
                                            // carry no salary sums.
                                            busSalaryAHV.AHVAVSIncome = decimal.Parse(AOUTools.GetNullString());
                                            busSalaryAHV.ALVACIncome = decimal.Parse(AOUTools.GetNullString());
                                        }

                                        if (retList == null)
                                        {
                                            retList = new List<AHVAVSSalaryType>();
                                        }

                                        // Only new entries are appended; an existing one was
                                        // changed in place. Example: entry and withdrawal for the
                                        // same insurance give one item with both Entry and
                                        // Withdrawal set.
                                        if (isNewInstitution == false)
                                        {
                                            retList.Add(busSalaryAHV);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // As above, errors are only logged and the partly built list is returned.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
            }
            // Null when inputs were missing or no event matched a transmitting receiver.
            return retList;
        }
    }
}
