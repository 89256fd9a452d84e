/*
 * Builds the AHV/AVS salary elements of a yearly payroll declaration for one employee, and
 * separately the entry and withdrawal declarations for the same element type. GetAHVSalaris reads
 * the employee's AHV insurance records, the pension start date and the entry/exit periods. It
 * splits a period where the pension starts inside the year, then emits one element per period with
 * AHV, ALV and supplementary ALV sums read from the payroll database. GetAHVEMASalaris works only
 * on the transaction lists it is given. It matches the newest entry and exit transaction of the
 * employee to the AHV insurances marked for transmission, and merges them into one element per
 * institution reference. Both methods log any exception and rethrow it.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Lohn.ELM.V4
{
    public static partial class AOLOViewgen
    {
        #region AHV AVS Salaries
        /// <summary>
        /// AHV Lohninformationen erstellen
        /// </summary>
        /// <param name="pKalenderJahr">Kalenderjahr (Filter)</param>
        /// <param name="pMitarbeiterID">Mitarbeiter ID (Filter)</param>
        /// <param name="pContextMandantLohn">Lohndatencontext des Mandanten</param>
        /// <returns>AHV-Liste</returns>
        public static List<AHVAVSSalaryType> GetAHVSalaris(AOMandantLohnContextCore pContextMandantLohn,
                                                           Int32 pKalenderJahr,
                                                           Int32 pMitarbeiterID,
                                                           DateTime pGeburtsDatum,
                                                           Int32 pGeschlecht)
        {
            // Stays null when the year or employee id is not positive, or when no AHV insurance
            // record comes back for them.
            List<AHVAVSSalaryType> lstRetVal = null;

            try
            {
                // Marks a period whose exit lies in a year before pKalenderJahr; such a period is
                // only kept further down if it carries a nonzero amount. It is reset for every
                // insurance and for every period.
                bool blnIstPerAustritt = false;

                if (pKalenderJahr > 0
                   && pMitarbeiterID > 0)
                {
                    // Loads the employee's AHV insurance records for the calendar year; every
                    // later sum is computed per insurance record.
                    List<AMAMOLOVersicherung> lstMitarbeiterAHVVersicherung = new List<AMAMOLOVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAll(pContextMandantLohn, pKalenderJahr, pMitarbeiterID, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV));

                    if (lstMitarbeiterAHVVersicherung != null)
                    {
                        foreach (AMAMOLOVersicherung versicherung in lstMitarbeiterAHVVersicherung)
                        {
                            blnIstPerAustritt = false;

                            // Of the returned structure only AHVALVRenteAbDatum is used below, to
                            // decide whether a period has to be split at the pension start.
                            AALStrukAHVALVPflichtig trkAHVPflichtigkeit = AOLOLohndatenErstellen.GetAHVPflichtigkeit(10, pKalenderJahr, 12, 0, pGeburtsDatum, pGeschlecht, false, false, versicherung,null,true);

                            // The query gets only the employee id and no calendar year, so all
                            // entry/exit periods are loaded; the loop further down drops or clips
                            // them to pKalenderJahr.
                            List<AMAMOLOMitarbeiterEinAustritt> lstDaten = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID }));
                            if (lstDaten != null)
                            {
                                //Alter per Kalenderjahr prüfen
                                if (trkAHVPflichtigkeit.AHVALVRenteAbDatum!=null
                                    && trkAHVPflichtigkeit.AHVALVRenteAbDatum.Value.Year == pKalenderJahr)
                                {
                                    // Pro Mitarbeiter-Austritt-Eintritt einen AHVAVSSalaryType-Eintrag erstellen
                                    AMAMOLOMitarbeiterEinAustritt _MitarbeiterEinAustritt = null;
                                    // Looks for the period that contains the pension start date,
                                    // so that the part before and the part from the pension start
                                    // can be summed separately.
                                    foreach (AMAMOLOMitarbeiterEinAustritt austritt in lstDaten)
                                    {
                                        // An open period gets 31 December of the calendar year as
                                        // its exit on the loaded object itself. Periods visited
                                        // here therefore no longer reach the null-exit branch
                                        // further down. Periods after the break keep their null
                                        // exit.
                                        if (austritt.AMAAEDatumAustritt == null)
                                        {
                                            austritt.AMAAEDatumAustritt = new DateTime(pKalenderJahr, 12, 31);
                                        }
                                        // Both comparisons are strict, so a pension start on
                                        // exactly the entry or exit date does not split the
                                        // period. With an open exit, a pension start on 31
                                        // December does not split it either.
                                        if (trkAHVPflichtigkeit.AHVALVRenteAbDatum > austritt.AMAAEDatumEintritt
                                            && trkAHVPflichtigkeit.AHVALVRenteAbDatum < austritt.AMAAEDatumAustritt)
                                        {
                                            // Example: entry 01.03.2015, open exit and pension
                                            // from 01.06.2024 in year 2024. The clone covers
                                            // 01.06.2024 to 31.12.2024, and the original is cut to
                                            // 01.03.2015 to 31.05.2024.
                                            _MitarbeiterEinAustritt = austritt.DeepClone<AMAMOLOMitarbeiterEinAustritt>();
                                            _MitarbeiterEinAustritt.AMAAEDatumEintritt = trkAHVPflichtigkeit.AHVALVRenteAbDatum.GetValueOrDefault();
                                            austritt.AMAAEDatumAustritt = trkAHVPflichtigkeit.AHVALVRenteAbDatum.GetValueOrDefault().AddDays(-1);
                                            austritt.Rente = true;
                                            // Only the first matching period is split, and both
                                            // halves are flagged as pension periods so their sums
                                            // are read by month range below.
                                            break;
                                        }
                                    }
                                    // The clone is only created on a split, so without a split the
                                    // list stays as it was loaded.
                                    if (_MitarbeiterEinAustritt != null)
                                    {
                                        _MitarbeiterEinAustritt.Rente = true;
                                        lstDaten.Add(_MitarbeiterEinAustritt);
                                    }
                                }

                                // Sorted ascending by entry date, with a missing entry date
                                // sorting first as DateTime.MinValue. The query is deferred and is
                                // enumerated again by each Last() call below; the stable sort
                                // makes Last() return the same object each time.
                                var lstMitarbeiterEinAustrittSorted = lstDaten.OrderBy(o => o.AMAAEDatumEintritt.GetValueOrDefault());

                                // AHV-AVS-Salaries erstellen
                                lstRetVal = new List<AHVAVSSalaryType>();
                                foreach (AMAMOLOMitarbeiterEinAustritt einAustritt in lstMitarbeiterEinAustrittSorted)
                                {
                                    blnIstPerAustritt = false;

                                    // One salary element per period. All elements of this
                                    // insurance point to the same institution through the
                                    // insurance id.
                                    AHVAVSSalaryType salaryT = new AHVAVSSalaryType();
                                    salaryT.institutionIDRef = AOLOViewgenShared.IDRefConcat(versicherung.AMAVEVersicherungID.ToString());


                                    // Wenn ein Austritt vorhanden ist = austritt
                                    Int32 intMonatVon = 1;
                                    // The month range only feeds the sums of pension periods.
                                    // Non-pension periods are summed by their period id alone.
                                    Int32 intMonatBis = 12;

                                    // Accounting time
                                    salaryT.AccountingTime = new TimePeriodType();
                                    // Example for year 2024: entry 01.03.2015 gives from =
                                    // 01.01.2024 and month 1, and entry 01.06.2024 gives from =
                                    // 01.06.2024 and month 6.
                                    if (einAustritt.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                                    {
                                        salaryT.AccountingTime.from = new DateTime(pKalenderJahr, 1, 1);
                                    }
                                    else if (einAustritt.AMAAEDatumEintritt.Value.Year == pKalenderJahr)
                                    {
                                        salaryT.AccountingTime.from = einAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                        intMonatVon = einAustritt.AMAAEDatumEintritt.Value.Month;
                                    }
                                    else
                                    {
                                        // The periods are sorted by entry date, so once one starts
                                        // after the calendar year every following one does too,
                                        // and the loop can stop.
                                        break;
                                    }

                                    // An open exit or one in a later year clips the period to 31
                                    // December and keeps the end month at 12.
                                    if (einAustritt.AMAAEDatumAustritt == null || einAustritt.AMAAEDatumAustritt.Value.Year > pKalenderJahr)
                                    {
                                        salaryT.AccountingTime.until = new DateTime(pKalenderJahr, 12, 31);
                                        //Default intMonatBis ist 12
                                    }
                                    else if (einAustritt.AMAAEDatumAustritt.Value.Year == pKalenderJahr)
                                    {
                                        // An exit inside the year ends the period on that date.
                                        // Only a period that is not the last in the sorted list
                                        // narrows its end month. The last one keeps 12, so its sum
                                        // reaches to the year end.
                                        salaryT.AccountingTime.until = einAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                        //Prüfen ob der letze Eintrag der Liste ist
                                        if (einAustritt != lstMitarbeiterEinAustrittSorted.Last())
                                        {
                                            // Example: the first half of a split ending 31.05.2024
                                            // gets month range 1 to 5, and the second half keeps 6
                                            // to 12.
                                            intMonatBis = einAustritt.AMAAEDatumAustritt.Value.Month;
                                        }
                                        //Default intMonatBis ist 12
                                    }
                                    else
                                    {
                                        //Es wird nur im Kalenderjahr ausgewertet
                                        blnIstPerAustritt = true;
                                        // The exit lies in an earlier year, so the period is
                                        // reported in its own exit year. It starts on 1 January of
                                        // that year, or on the entry date if entry and exit share
                                        // the year.
                                        salaryT.AccountingTime.until = einAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                        if (einAustritt.AMAAEDatumEintritt.Value.Year < einAustritt.AMAAEDatumAustritt.Value.Year)
                                        {
                                            salaryT.AccountingTime.from = new DateTime(einAustritt.AMAAEDatumAustritt.Value.Year, 1, 1);
                                        }
                                        else
                                        {
                                            salaryT.AccountingTime.from = einAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                        }
                                        // Resets the start month to 1 for a period lying wholly in
                                        // an earlier year.
                                        intMonatVon = 1;
                                    }


                                    /*******************************
                                    * AHV/AVS - Lohnart
                                    *******************************/
                                    AMAMOLOLohnart tmpLohnartAHV = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = versicherung.AMAKJJahr, AMALALohnartNr = versicherung.AMAVEAHVLANr.GetValueOrDefault()});

                                    // The AHV wage type is looked up with the insurance's own
                                    // year. If it is missing, the AHV income and open amount stay
                                    // at their defaults.
                                    if (tmpLohnartAHV != null)
                                    {
                                        // Salary - AHV/AVS - Lohnart -  income (100, AHV)                  
                                        // Salary Lohnbetrag - Total
                                        Decimal decAHVSummeLohn = 0;
                                        // Pension periods use the month-bounded sum. Other periods
                                        // use the variant that sums by year and period id without
                                        // a month range.
                                        if (einAustritt.Rente)
                                        {
                                            decAHVSummeLohn = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, intMonatVon, intMonatBis, tmpLohnartAHV.AMALABerechnungsLohnLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                        }
                                        else
                                        {
                                            decAHVSummeLohn = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, tmpLohnartAHV.AMALABerechnungsLohnLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                        }

                                        // A zero sum is not written as a formatted zero; the value
                                        // parsed from AOUTools.GetNullString is stored instead, as
                                        // the existing comment requires.
                                        if (decAHVSummeLohn == 0.0m)
                                        {
                                            //Wenn 0 dann muss NULL angegeben werden
                                            salaryT.AHVAVSIncome = decimal.Parse(AOUTools.GetNullString());

                                        }
                                        else
                                        {
                                            // A nonzero sum is stored in the form
                                            // AOUTools.FormatDecimal2 returns.
                                            salaryT.AHVAVSIncome = AOUTools.FormatDecimal2(decAHVSummeLohn);
                                        }

                                        // Salary Ausrechnung - Total - optional
                                        Decimal decAHVSummeAbrechnung = 0;
                                        if (einAustritt.Rente)
                                        {
                                            decAHVSummeAbrechnung = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, intMonatVon, intMonatBis, tmpLohnartAHV.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                        }
                                        else
                                        {
                                            decAHVSummeAbrechnung = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, tmpLohnartAHV.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                        }

                                        // The non-liable part is optional. It and its Specified
                                        // flag are only set for a nonzero sum, so a zero leaves
                                        // the element without it.
                                        if (decAHVSummeAbrechnung != 0.0m)
                                        {
                                            salaryT.AHVAVSOpen = AOUTools.FormatDecimal2(decAHVSummeAbrechnung);
                                            salaryT.AHVAVSOpenSpecified = true;
                                        }
                                    }


                                    /*******************************
                                    * ALV/AC-Lohnart
                                    *******************************/
                                    AMAMOLOLohnart tmpLohnartALV = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = versicherung.AMAKJJahr, AMALALohnartNr = versicherung.AMAVEALVLANr.GetValueOrDefault() });
                                    // Same pattern as the AHV block, with the ALV wage type of the
                                    // insurance and the insurance's year. A missing ALV wage type
                                    // leaves all ALV fields at their defaults.
                                    if (tmpLohnartALV != null)
                                    {
                                        // Salary - ALV/AC - Lohnart - employment income (LOG-I-210.2)                  
                                        // Salary Lohnbetrag - Total                                      
                                        Decimal decALVSummeLohn = 0;
                                        if (einAustritt.Rente)
                                        {
                                            decALVSummeLohn = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, intMonatVon, intMonatBis, tmpLohnartALV.AMALABerechnungsLohnLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                        }
                                        else
                                        {
                                            decALVSummeLohn = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, tmpLohnartALV.AMALABerechnungsLohnLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                        }


                                        // As for AHV, a zero ALV income is replaced by the value
                                        // parsed from AOUTools.GetNullString.
                                        if (decALVSummeLohn == 0.0m)
                                        {
                                            //Wenn 0 dann muss NULL angegeben werden
                                            salaryT.ALVACIncome = decimal.Parse(AOUTools.GetNullString());
                                        }
                                        else
                                        {
                                            salaryT.ALVACIncome = AOUTools.FormatDecimal2(decALVSummeLohn);
                                        }

                                        // Salary - ALV/AC - Lohnart -  liable to payment (Unterstellung)
                                        // Salary Ausrechnung -  Total - optional
                                        Decimal decALVSummeAbrechnung = 0;
                                        if (einAustritt.Rente)
                                        {
                                            decALVSummeAbrechnung = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, intMonatVon, intMonatBis, tmpLohnartALV.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                        }
                                        else
                                        {
                                            decALVSummeAbrechnung = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, tmpLohnartALV.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                        }

                                        // The optional ALV open amount and its Specified flag are
                                        // only set when nonzero.
                                        if (decALVSummeAbrechnung != 0.0m)
                                        {
                                            salaryT.ALVACOpen = AOUTools.FormatDecimal2(decALVSummeAbrechnung);
                                            salaryT.ALVACOpenSpecified = true;
                                        }
                                    }

                                    /*******************************
                                    * AUSKOMMEN ALV/AC-Lohnart
                                    *******************************/

                                    AMAMOLOLohnart tmpLohnartALV_Auskommen = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = pKalenderJahr, AMALALohnartNr = versicherung.AMAVEALVZLANr.GetValueOrDefault() });

                                    // Salary - ALV/AC - Lohnart - liable to payment (Unterstellung)
                                    // Salary Ausrechnung -  Total - optional
                                    Decimal decALVSummeAbrechnungAuskommen = 0;
                                    // The supplementary ALV wage type is looked up with
                                    // pKalenderJahr, not the insurance's year. Its sum is only
                                    // read when both the ALV and the supplementary wage type
                                    // exist, and only its calculation-wage number is summed.
                                    if (tmpLohnartALV != null)
                                    {
                                        if (tmpLohnartALV_Auskommen != null)
                                        {
                                            if (einAustritt.Rente)
                                            {
                                                decALVSummeAbrechnungAuskommen = AMADBLOLohndatenBasen.SumSalaryViewGen(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, intMonatVon, intMonatBis, tmpLohnartALV_Auskommen.AMALABerechnungsLohnLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                            }
                                            else
                                            {
                                                decALVSummeAbrechnungAuskommen = AMADBLOLohndatenBasen.SumSalaryViewGenNeu(pContextMandantLohn, pMitarbeiterID, versicherung, null, null, pKalenderJahr, tmpLohnartALV_Auskommen.AMALABerechnungsLohnLANr.GetValueOrDefault(), einAustritt.AMAAEEinAustrittID);
                                            }

                                            // Like the other optional amounts, the supplementary
                                            // income is only marked as specified when nonzero.
                                            if (decALVSummeAbrechnungAuskommen != 0.0m)
                                            {
                                                salaryT.ALVZACSIncome = AOUTools.FormatDecimal2(decALVSummeAbrechnungAuskommen);
                                                salaryT.ALVZACSIncomeSpecified = true;
                                            }
                                        }
                                    }

                                    // Nur hinzufügen, wenn Beträge vorhanden sind                                

                                    Boolean blnHasOwnLines = true;
                                    //Prüfen ob ein Austritt
                                    if (blnIstPerAustritt)
                                    {
                                        // A period from an earlier year is dropped unless at least
                                        // one amount is nonzero. Periods within or after the year
                                        // are always kept.
                                        blnHasOwnLines = false;
                                        if (salaryT.AHVAVSIncome != 0.0m
                                            || salaryT.ALVACIncome != 0.0m)
                                        {
                                            blnHasOwnLines = true;
                                        }
                                        if (salaryT.AHVAVSOpenSpecified && salaryT.AHVAVSOpen != 0.0m)
                                        {
                                            blnHasOwnLines = true;
                                        }
                                        if (salaryT.ALVACOpenSpecified && salaryT.ALVACOpen != 0.0m)
                                        {
                                            blnHasOwnLines = true;
                                        }
                                        if (salaryT.ALVZACSIncomeSpecified && salaryT.ALVZACSIncome != 0.0m)
                                        {
                                            blnHasOwnLines = true;
                                        }
                                    }

                                    // Elements are added in the sorted period order.
                                    if (blnHasOwnLines)
                                    {
                                        lstRetVal.Add(salaryT);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown to the caller.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                // The base exception is logged and the original exception is rethrown with its
                // stack trace, so the caller never gets a partial list.
                throw;
            }
            // Returns null when the input checks fail or no insurance was found.
            return lstRetVal;
        }

        #endregion

        #region AHV/EMA-Meldung
        /// <summary>
        /// Builds entry and withdrawal declaration elements for one employee from the given
        /// transactions and recipient institutions. It reads no payroll sums, so both incomes carry
        /// the value parsed from AOUTools.GetNullString. Returns null when an input is missing, the
        /// employee has no entry or exit transaction, or no transmitted AHV insurance matches one.
        /// </summary>
        public static List<AHVAVSSalaryType> GetAHVEMASalaris(AOMandantLohnContextCore pContextMandantLohn,
                                                              Int32 pKalenderJahr,
                                                              Int32 pMitarbeiterID,
                                                              List<AALStrukEmpfaengerInstitution> pListInstitution,
                                                              List<AALStrukTransELMAHV> pListELMAHV)
        {
            // Stays null until the first matching transaction is processed.
            List<AHVAVSSalaryType> lstRetVal = null;
            // Any failed check skips all further steps, and the method returns null without
            // throwing.
            Boolean blnError = false;
            Boolean blnExists = false;
            // Position of an existing element with the same institution reference. It is only read
            // in the same iteration that set it through FindIndex.
            Int32 intFoundPosi = -1;
            List<AALStrukTransELMAHV> lstMitarbeiterELM = null;
            List<AALStrukTransELMAHV> lstMitarbeiterELMAHV = null;

            try
            {
                // Only zero is rejected here, not negative values.
                if (pKalenderJahr == 0
                || pMitarbeiterID == 0
                || pListInstitution == null
                || pListELMAHV == null)
                {
                    blnError = true;
                }

                //ELM - aufbereiten
                if (!blnError)
                {
                    // Newest transactions first, so the FirstOrDefault calls below pick the latest
                    // entry and the latest exit. Transactions without a validity date sort last.
                    lstMitarbeiterELM = new List<AALStrukTransELMAHV>(pListELMAHV.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID)
                                                                       .OrderByDescending(o => o.GueltigAb));
                    // The list is never null after construction; this check only catches an
                    // employee without transactions.
                    if (lstMitarbeiterELM == null || lstMitarbeiterELM.Count == 0)
                    {
                        blnError = true;
                    }
                }

                //Verwendeste ELM - an/abmelden aufbereiten
                if (!blnError)
                {
                    // At most two transactions are kept: the newest entry and the newest exit. The
                    // entry is added first, so it is processed first for each insurance.
                    AALStrukTransELMAHV _transELMAnmeldung = lstMitarbeiterELM.Where(w => w.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Eintritt).FirstOrDefault();
                    if (_transELMAnmeldung != null)
                    {
                        if (lstMitarbeiterELMAHV == null)
                        {
                            lstMitarbeiterELMAHV = new List<AALStrukTransELMAHV>();
                        }

                        lstMitarbeiterELMAHV.Add(_transELMAnmeldung);
                    }

                    AALStrukTransELMAHV _transELMAbmeldung = lstMitarbeiterELM.Where(w => w.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Austritt).FirstOrDefault();
                    if (_transELMAbmeldung != null)
                    {
                        if (lstMitarbeiterELMAHV == null)
                        {
                            lstMitarbeiterELMAHV = new List<AALStrukTransELMAHV>();
                        }

                        lstMitarbeiterELMAHV.Add(_transELMAbmeldung);
                    }

                    // Without an entry or exit transaction there is nothing to declare.
                    if (lstMitarbeiterELMAHV == null || lstMitarbeiterELMAHV.Count == 0)
                    {
                        blnError = true;
                    }
                }

                if (!blnError)
                {
                    // Institution - Empfänger
                    foreach (AALStrukEmpfaengerInstitution _empfaenger in pListInstitution)
                    {
                        // Versicherung
                        foreach (AALStrukEmpfaengerInstitutionDetail _versicherung in _empfaenger.ListEmpfaengerDetail)
                        {
                            // nur AHV aufbereiten
                            if (_versicherung.VersicherungArt == (Int32)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV)
                            {
                                // Insurances not marked for transmission or without an insurance
                                // record produce no element.
                                if (!_versicherung.Uebermitteln)
                                {
                                    continue;
                                }
                                if (_versicherung.Versicherung == null)
                                {
                                    continue;
                                }

                                {

                                    //ELM an- und abmelden
                                    foreach (AALStrukTransELMAHV _transELM in lstMitarbeiterELMAHV)
                                    {
                                        // nur Transaktion-ELM für Versicherung
                                        if (_transELM.Versicherung.AMAVEVersicherungID != _versicherung.Versicherung.AMAVEVersicherungID)
                                        {
                                            // A transaction only applies to the insurance it was
                                            // recorded for.
                                            continue;
                                        }

                                        // The institution reference is built from the insurance
                                        // id, the same way GetAHVSalaris builds it.
                                        String _institutionIDRef = AOLOViewgenShared.IDRefConcat(Convert.ToString(_versicherung.Versicherung.AMAVEVersicherungID));

                                        blnExists = false;
                                        //Wenn zweiter Eintrag vorhanden ist - ignore
                                        if (lstRetVal != null && lstRetVal.Count > 0)
                                        {
                                            //Prüfen ob dieser Vorhanden ist
                                            intFoundPosi = lstRetVal.FindIndex(w => w.institutionIDRef == _institutionIDRef);
                                            // The reference is the merge key. Example: the entry
                                            // and exit of the same insurance end up as Entry and
                                            // Withdrawal of one element. The same insurance listed
                                            // under a second recipient updates that element again.
                                            blnExists = intFoundPosi >= 0;
                                        }

                                        AHVAVSSalaryType _salaryT = null;
                                        // Only a new element gets a fresh declaration category. An
                                        // existing one keeps the category created for it, and only
                                        // its Entry or Withdrawal is replaced.
                                        if (!blnExists)
                                        {
                                            _salaryT = new AHVAVSSalaryType();
                                            _salaryT.institutionIDRef = _institutionIDRef;
                                            //Anmeldung, Abmeldung
                                            _salaryT.DeclarationCategory = new AHVAVSDeclarationCategoryType();
                                        }


                                        //Anmeldung
                                        if (_transELM.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Eintritt)
                                        {
                                            if (!blnExists)
                                            {
                                                _salaryT.DeclarationCategory.Entry = new DeclarationCategoryDetailBaseType();
                                                // A transaction without a validity date yields
                                                // DateTime.MinValue as ValidAsOf.
                                                _salaryT.DeclarationCategory.Entry.ValidAsOf = _transELM.GueltigAb.GetValueOrDefault();
                                            }
                                            else
                                            {
                                                // Overwrites the Entry of the already listed
                                                // element. Its accounting time and incomes stay as
                                                // first set.
                                                lstRetVal[intFoundPosi].DeclarationCategory.Entry = new DeclarationCategoryDetailBaseType();
                                                lstRetVal[intFoundPosi].DeclarationCategory.Entry.ValidAsOf = _transELM.GueltigAb.GetValueOrDefault();
                                            }
                                        }
                                        //Abmeldung
                                        else if (_transELM.ELMAHVTyp == AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Austritt)
                                        {
                                            if (!blnExists)
                                            {
                                                _salaryT.DeclarationCategory.Withdrawal = new DeclarationCategoryDetailBaseType();
                                                // A transaction without a validity date yields
                                                // DateTime.MinValue here as well.
                                                _salaryT.DeclarationCategory.Withdrawal.ValidAsOf = _transELM.GueltigAb.GetValueOrDefault();
                                            }
                                            else
                                            {
                                                // Overwrites the Withdrawal of the already listed
                                                // element.
                                                lstRetVal[intFoundPosi].DeclarationCategory.Withdrawal = new DeclarationCategoryDetailBaseType();
                                                lstRetVal[intFoundPosi].DeclarationCategory.Withdrawal.ValidAsOf = _transELM.GueltigAb.GetValueOrDefault();
                                            }
                                        }

                                        // The accounting time comes from the first transaction
                                        // processed for this reference, normally the entry. It
                                        // starts at the entry date of the transaction's entry/exit
                                        // period.
                                        if (!blnExists)
                                        {
                                            // Accounting time
                                            _salaryT.AccountingTime = new TimePeriodType();
                                            _salaryT.AccountingTime.from = _transELM.MitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                            // A future entry date gives a period that starts and
                                            // ends on that date. Otherwise the period runs to the
                                            // current system time, so the result depends on when
                                            // the method runs.
                                            if (_transELM.MitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault() > DateTime.Now)
                                            {
                                                _salaryT.AccountingTime.until = _transELM.MitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                            }
                                            else
                                            {
                                                _salaryT.AccountingTime.until = DateTime.Now;
                                            }

                                            // No sums are read for these declarations; both
                                            // incomes get the value parsed from
                                            // AOUTools.GetNullString.
                                            _salaryT.AHVAVSIncome = decimal.Parse(AOUTools.GetNullString());
                                            _salaryT.ALVACIncome = decimal.Parse(AOUTools.GetNullString());
                                        }

                                        // The list is created lazily, so the result stays null
                                        // when no transaction matches a transmitted AHV insurance.
                                        if (lstRetVal == null)
                                        {
                                            lstRetVal = new List<AHVAVSSalaryType>();
                                        }

                                        if (!blnExists)
                                        {
                                            // Only new elements are added; merged ones were
                                            // already changed in place through their index.
                                            lstRetVal.Add(_salaryT);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown to the caller.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw;
            }
            // Returns null for failed checks or when nothing matched, otherwise one element per
            // institution reference.
            return lstRetVal;
        }

        #endregion
    }
}
