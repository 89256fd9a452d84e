/*
 * Computes withholding-tax figures for a payroll run: an hourly employee's current employment
 * rate, and compensation lines for when the employee's tax code changed within a correction range.
 * LohndatenQSTEigenerBGBerechnen gets the monthly target hours from LohndatenQSTMonatsArbeitszeit
 * and the payslip hours from LohndatenQSTAnzahlStunden, then relates the two.
 * LohndatenQSTAusgleichBerechnen works separately. It groups the stored payslips of a period range
 * into blocks with the same tax code and builds one compensation line per block whose code differs
 * from the current one. Each method catches and logs its own exceptions, and returns what it has
 * built so far instead of throwing.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        #region "QST Berechnung des Korrekturfaktors"

        /// <summary>
        /// Works out the current employment rate for withholding tax. The rate is the current
        /// payslip's hours times 100, divided by the standard monthly working time. It is computed only for
        /// employees on an hourly wage who are paid net, as its callers ask for. In every other case the result keeps its
        /// defaults. Any exception is logged, and whatever has been filled in so far is returned.
        /// </summary>
        private static AALStrukOUTQSTBeschaegtigungsgrad LohndatenQSTEigenerBGBerechnen(AOMandantLohnContextCore pContextMandantLohn, string pKantonCD, int pVonPeriode, AALStrukINQSTBetragBerechnung pStrukINQSTBetragBerechnung, int pAnzahlSVTageMonat)
        {
            // Created before the try so the caller gets an object back even when the employee
            // doesn't qualify or an exception occurs. Its fields then keep their defaults.
            AALStrukOUTQSTBeschaegtigungsgrad strukOUTQSTBeschaegtigungsgrad = new AALStrukOUTQSTBeschaegtigungsgrad();
            // This factor is passed on as the working days per month. Convert.ToDecimal on a
            // double keeps at most 15 significant digits, so the decimal used later is
            // 21.6666666666667, not the longer literal.
            double QSTNormMonatsstunde = 21.666666666666666666666666667;

            try
            {
                //Nur bei QST MA die im Netto bezahlt werden
                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (short)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn &&
                    pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == (short)AMAMOLOMitarbeiter.AMAMOEnumArtDerAuszahlung.Regelmaessig)
                {
                    // Target monthly hours come from the employee's own weekly hours, or from the
                    // workplace detail, scaled by the social-insurance days. A result of 0 means
                    // no usable weekly hours were found.
                    decimal QSTMonatsArbeitszeit = LohndatenQSTMonatsArbeitszeit(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST, QSTNormMonatsstunde, pAnzahlSVTageMonat);
                    // Stored even when it is 0, so the caller can see that the rate was skipped
                    // because no target hours exist.
                    strukOUTQSTBeschaegtigungsgrad.MonatsArbeitszeit = QSTMonatsArbeitszeit;
                    //QST Pensum muss vorhanden sein und grösser als Null sein
                    if (QSTMonatsArbeitszeit > 0)
                    {
                        //Pensum Aktuell und Kumuliert ermitteln
                        AALStrukINQSTAnzahlStunden strIN = new AALStrukINQSTAnzahlStunden();
                        // The hours helper needs the payslip header and employee for the
                        // cumulative database sum, and the wage lines for the current-payslip
                        // hours.
                        strIN.LohndatenKopf = pStrukINQSTBetragBerechnung.LohndatenKopf;
                        strIN.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                        strIN.ListLohdatenLA = pStrukINQSTBetragBerechnung.ListLohdatenLA;
                        // VonPeriodeID is the first period of the cumulative hours range, and the
                        // header's period is the last.
                        strIN.VonPeriodeID = pVonPeriode;
                        strIN.QSTKantonCD = pKantonCD;
                        // The model type is fixed to the monthly model here, so the helper always
                        // adds the stored hours of earlier periods to the cumulative total.
                        strIN.QSTBerechnungsModellTyp = AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Monatsmodell;
                        // The helper returns null when the payslip has no wage lines, so the rate
                        // is left at its default in that case.
                        AALStrukOUTQSTAnzahlStunden strAnzahlStundenAktuelleLohnabrechnung = LohndatenQSTAnzahlStunden(pContextMandantLohn, strIN);
                        if (strAnzahlStundenAktuelleLohnabrechnung != null)
                        {
                            // The hourly rate and cumulative hours are passed through for the
                            // caller. Only the current payslip's hours enter the rate below.
                            strukOUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.Stundenansatz = strAnzahlStundenAktuelleLohnabrechnung.Stundenansatz;
                            strukOUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung = strAnzahlStundenAktuelleLohnabrechnung.AnzahlStundenAktuelleLohnabrechnung;
                            strukOUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenKum = strAnzahlStundenAktuelleLohnabrechnung.AnzahlStundenKum;
                            // Example: 91 hours in this payslip against 182 monthly hours gives 50.
                            strukOUTQSTBeschaegtigungsgrad.BeschaeftigungsGradAktuell = strukOUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung.GetValueOrDefault() * 100 / QSTMonatsArbeitszeit;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost cause. The partly filled result is still
                // returned below.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            return strukOUTQSTBeschaegtigungsgrad;
        }

        //pQSTNormMonatsstunde = 21.6666666666666666666666666666666666666
        private static decimal LohndatenQSTMonatsArbeitszeit(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST, double pQSTAnzahlArbeitstageProMonat, int pAnzahlSVTageProMonat)
        {
            // Both stay 0 unless a rule below applies, so any missing input yields a monthly
            // working time of 0.
            decimal monatsArbeitszeit = 0;
            decimal pensum = 0;

            try
            {
                // Without a context or the employee's tax data there is nothing to read, and the
                // result stays 0.
                if (pContextMandantLohn != null && pMitarbeiterQST != null)
                {
                    // The branches are tried in order. An individual weekly time with a positive
                    // employment rate comes first, then the individual weekly time alone, then the
                    // workplace's weekly time.
                    if (pMitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche > 0 && pMitarbeiterQST.AMAMQBeschaeftigungsGrad != null && pMitarbeiterQST.AMAMQBeschaeftigungsGrad > 0)
                    {
                        // Converts part-time hours to full-time weekly hours. Example: 20 hours
                        // per week at a rate of 50 gives 20 / 50 * 100 = 40.
                        pensum = ((decimal)pMitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche / (int)pMitarbeiterQST.AMAMQBeschaeftigungsGrad) * 100;
                    }
                    else if (pMitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche > 0)
                    {
                        // With no employment rate, the individual weekly hours are taken as the
                        // full weekly time.
                        pensum = (decimal)pMitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche;
                    }
                    else if (pMitarbeiterQST.AMAMQArbeitsstaetteID != null && pMitarbeiterQST.AMAMQArbeitsstaetteID > 0 &&
                             pMitarbeiterQST.AMAMQArbeitsstaetteDetailID != null && pMitarbeiterQST.AMAMQArbeitsstaetteDetailID > 0)
                    {
                        // The workplace detail is looked up by both its workplace ID and detail
                        // ID. Both must be set and positive, as checked above.
                        AMAMOLOMandantArbeitsstaetteDetail arbeitsstaettedetail_FILTER = new AMAMOLOMandantArbeitsstaetteDetail();
                        arbeitsstaettedetail_FILTER.AMAASArbeitsstaetteID = (int)pMitarbeiterQST.AMAMQArbeitsstaetteID;
                        arbeitsstaettedetail_FILTER.AMAADDetailID = (int)pMitarbeiterQST.AMAMQArbeitsstaetteDetailID;
                        AMAMOLOMandantArbeitsstaetteDetail arbeitsstaetteDetail = AMADBLOMandantArbeitsstaetteDetail.SelectOne(pContextMandantLohn, arbeitsstaettedetail_FILTER);
                        if (arbeitsstaetteDetail != null)
                        {
                            // A detail without weekly hours leaves the value at 0, so the method
                            // returns 0.
                            if (arbeitsstaetteDetail.AMAADArbeitsZeitProWoche != null)
                            {
                                pensum = (decimal)arbeitsstaetteDetail.AMAADArbeitsZeitProWoche;
                            }
                        }
                    }

                    if (pensum > 0)
                    {
                        // Weekly hours are split over five days and multiplied by the days per
                        // month. Example: 40 / 5 = 8, and 8 * 21.6666666666667 ≈ 173.33 hours.
                        monatsArbeitszeit = (pensum / 5) * Convert.ToDecimal(pQSTAnzahlArbeitstageProMonat);
                        //Wenn SV Tage im Monat nicht gleich 30 ist wird das Pensum noch durch die SV Tage reduziert.
                        if (pAnzahlSVTageProMonat > 0 && pAnzahlSVTageProMonat != 30)
                        {
                            // Prorates to the month's social-insurance days on a 30-day basis.
                            // Example: 173.33 / 30 * 15 ≈ 86.67. With 0 or exactly 30 days the
                            // full monthly value is kept.
                            monatsArbeitszeit = (monatsArbeitszeit / 30) * pAnzahlSVTageProMonat;
                        }                            
                    }
                }
            }
            catch (Exception ex)
            {
                // On an error, whatever value was reached so far is returned, which is 0 if the
                // failure came before the final calculation.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            return monatsArbeitszeit;
        }

        //Analyse aktuelle Lohnabreichung des MA und Ermittlung der summierten Stunden
        private static AALStrukOUTQSTAnzahlStunden LohndatenQSTAnzahlStunden(AOMandantLohnContextCore pContextMandantLohn, AALStrukINQSTAnzahlStunden pStrukINQSTAnzahlStunden)
        {
            // Stays null when the input is null or there are no wage lines, so a null return tells
            // the caller that no hours were determined.
            AALStrukOUTQSTAnzahlStunden strukOUTQSTAnzahlStunden = null;
            decimal summStundenAbrechnung = 0;
            decimal summStundenKum = 0;
            // The flag stands in for an early return, so every path ends at the single return
            // below.
            bool bbreak = false;

            try
            {
                if (pStrukINQSTAnzahlStunden == null)
                {
                    bbreak = true;
                }
                if (!bbreak)
                {
                    // A payslip without wage lines produces no result object at all, not one
                    // filled with zeros.
                    if (pStrukINQSTAnzahlStunden.ListLohdatenLA != null && pStrukINQSTAnzahlStunden.ListLohdatenLA.Count > 0)
                    {
                        if (strukOUTQSTAnzahlStunden == null)
                        {
                            strukOUTQSTAnzahlStunden = new AALStrukOUTQSTAnzahlStunden();
                        }
                        // Picks the hourly rate from the first tax-liable gross wage line that
                        // uses quantity times rate with the hourly subtype and has a non-zero
                        // rate. Lines are ordered by wage type number, so with several candidates
                        // the lowest number wins.
                        AMAMOLOLohndatenLA lohnzeileStundenlohn = pStrukINQSTAnzahlStunden.ListLohdatenLA.Where(x => x.Lohnart != null &&
                                                                                                     x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn &&
                                                                                                     x.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz &&
                                                                                                     x.Lohnart.AMALABerechnungsMengeAnsatzSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsMengeAnsatzSubTyp.Stundenlohn &&
                                                                                                     x.AMALLAnsatz != 0 &&
                                                                                                     x.Lohnart.AMALAQSTPflichtig == true)
                                                                                                     .OrderBy(o => o.AMALALohnartNr).FirstOrDefault();
                        if (lohnzeileStundenlohn != null)
                        {
                            strukOUTQSTAnzahlStunden.Stundenansatz = lohnzeileStundenlohn.AMALLAnsatz;
                        }
                        else
                        {
                            // No matching line means the rate is reported as 0, while the hours
                            // below may still be summed.
                            strukOUTQSTAnzahlStunden.Stundenansatz = 0;
                        }

                        // Sums the quantity of every tax-liable hourly gross line, including lines
                        // whose rate is 0, unlike the rate lookup above. With no matching lines
                        // the sum is 0.
                        summStundenAbrechnung = Convert.ToDecimal(pStrukINQSTAnzahlStunden.ListLohdatenLA.Where(x => x.Lohnart != null &&
                                                                  x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn &&
                                                                  x.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz &&
                                                                  x.Lohnart.AMALABerechnungsMengeAnsatzSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsMengeAnsatzSubTyp.Stundenlohn &&
                                                                  x.Lohnart.AMALAQSTPflichtig == true)
                                                                  .Sum(s => s.AMALLMengeBasis));
                        strukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung = summStundenAbrechnung;

                        //Bestimmung QST-Beschäftigungsgrad über die letzten mit DE abgeschlossenen Lohnperioden
                        if (pStrukINQSTAnzahlStunden.QSTBerechnungsModellTyp == AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Monatsmodell)
                        {
                            // Covers periods VonPeriodeID up to the header's period of the
                            // header's year, for this employee and canton.
                            summStundenKum = AMADBLOLohndatenLA.SumAnzahlStunden(pContextMandantLohn, pStrukINQSTAnzahlStunden.QSTKantonCD, pStrukINQSTAnzahlStunden.LohndatenKopf.AMAKJJahr, pStrukINQSTAnzahlStunden.VonPeriodeID, pStrukINQSTAnzahlStunden.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTAnzahlStunden.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                        }
                        else if (pStrukINQSTAnzahlStunden.QSTBerechnungsModellTyp == AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Jahresmodell)
                        {
                            summStundenKum = AMADBLOLohndatenLA.SumAnzahlStunden(pContextMandantLohn, pStrukINQSTAnzahlStunden.QSTKantonCD, pStrukINQSTAnzahlStunden.LohndatenKopf.AMAKJJahr, pStrukINQSTAnzahlStunden.VonPeriodeID, pStrukINQSTAnzahlStunden.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTAnzahlStunden.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                        }
                        // The cumulative total is the current payslip's hours plus the stored
                        // hours. Example: 80 current and 320 stored give 400.
                        strukOUTQSTAnzahlStunden.AnzahlStundenKum = summStundenAbrechnung + summStundenKum;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            return strukOUTQSTAnzahlStunden;
        }
        #endregion

        #region "Berechnung QST Korrektur und Storno bei Lohnabrechnung Korrekturlohn"

        //Analysiert die Lohnabrechnungen im Korrekturlohn nach QSTCodes. Im Jahreslohnausweis muss nachträglich ein Ausgleich gemacht werden, falls die QSTCodes verändert wurden.
        //Falls Jahreslohnausweis in der Vergangenheit berechnet wurde, muss seinerzeit für die Berechnung vom Lohnmonat bis Jahresende der QSTCode vom Lohnmonat verwendet werden.
        private static AALStrukQSTBerechnungAusgleichOUT LohndatenQSTAusgleichBerechnen(AOMandantLohnContextCore pContextMandantLohn, AALStrukQSTBerechnungAusgleichIN pStrukQSTBerechnungAusgleichIN)
        {
            // Stays null unless at least one compensation line is built, so null tells the caller
            // that no compensation is needed.
            AALStrukQSTBerechnungAusgleichOUT strukQSTBerechnungAusgleichOUT = null;
            bool bbreak = false;
            List<AALStrukMonatQSTCode> listLohnabrechnung = null;
            // These per-block values are reset at the start of each block in the loop below, so no
            // amount carries over from one code to the next.
            decimal qstBetragBeiGleicherTarifierung = 0;
            decimal qstBetragStandard = 0;
            decimal qstBetragBerechnet = 0;
            bool bQSTBetragMindestsatz = false;
            decimal? qstMindestBetrag = null;

            try
            {
                if (pStrukQSTBerechnungAusgleichIN == null)
                {
                    bbreak = true;
                }
                //Nur bei normaler QST Berechnungmethode den Ausgleich in Korrekturlohn berechnen
                if (!bbreak)
                {
                    // Loads the employee's payslips for the header's year, from VonPeriodeID up to
                    // the current period, for one canton, one entry per period and tax code.
                    listLohnabrechnung = AMADBLOLohndatenMitarbeiter.SelectAlleLohnabrechnungGroupByQSTCode(pContextMandantLohn, pStrukQSTBerechnungAusgleichIN.MitarbeiterID, pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAKJJahr, pStrukQSTBerechnungAusgleichIN.VonPeriodeID, pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAAPPeriodeID, pStrukQSTBerechnungAusgleichIN.QSTKantonCD).ToList();
                    // Without stored payslips there is nothing to compare, and the method returns
                    // null.
                    if (listLohnabrechnung == null || listLohnabrechnung.Count == 0)
                    {
                        bbreak = true;
                    }
                }
                if (!bbreak)
                {
                    // Sorting by year and then period makes months with the same code next to each
                    // other, which the block grouping below relies on.
                    listLohnabrechnung = listLohnabrechnung.OrderBy(o => o.Lohnjahr).ThenBy(o => o.PeriodeID).ToList();

                    List<AALStrukMonatQSTCode> lohnabrechnungBereinigt = new List<AALStrukMonatQSTCode>();
                    AALStrukMonatQSTCode strukMonatQSTCode = new AALStrukMonatQSTCode();
                    // Merges consecutive months with the same code into date blocks. Example:
                    // codes A in March, A in April, B in May and A in June, with VonPeriodeID 1,
                    // give A 1 Jan–30 Apr, B 1 May–31 May and A 1 Jun–30 Jun. A code that comes
                    // back later forms a new block.
                    for (int i = 0; i < listLohnabrechnung.Count(); i++)
                    {
                        // The first entry opens the first block. Its from-date is taken from the
                        // month of VonPeriodeID in that entry's year, and its to-date from the
                        // entry's own period. Later months with the same code push
                        // the to-date forward.
                        if (String.IsNullOrEmpty(strukMonatQSTCode.QSTCode))
                        {
                            strukMonatQSTCode = listLohnabrechnung[i];
                            strukMonatQSTCode.DatumVon = new DateTime(listLohnabrechnung[i].Lohnjahr, pStrukQSTBerechnungAusgleichIN.VonPeriodeID, 1); ;
                            int tage = DateTime.DaysInMonth(listLohnabrechnung[i].Lohnjahr, listLohnabrechnung[i].PeriodeID);
                            strukMonatQSTCode.DatumBis = new DateTime(listLohnabrechnung[i].Lohnjahr, listLohnabrechnung[i].PeriodeID, tage);
                        }
                        else if (strukMonatQSTCode.QSTCode == listLohnabrechnung[i].QSTCode.Trim())
                        {
                            int tage = DateTime.DaysInMonth(listLohnabrechnung[i].Lohnjahr, listLohnabrechnung[i].PeriodeID);
                            strukMonatQSTCode.DatumBis = new DateTime(listLohnabrechnung[i].Lohnjahr, listLohnabrechnung[i].PeriodeID, tage);
                        }
                        else if (strukMonatQSTCode.QSTCode != listLohnabrechnung[i].QSTCode.Trim())
                        {
                            // A code change closes the current block. The new block starts on the
                            // first day of the changed month.
                            lohnabrechnungBereinigt.Add(strukMonatQSTCode);
                            strukMonatQSTCode = new AALStrukMonatQSTCode();
                            strukMonatQSTCode = listLohnabrechnung[i];
                            strukMonatQSTCode.DatumVon = new DateTime(listLohnabrechnung[i].Lohnjahr, listLohnabrechnung[i].PeriodeID, 1);
                            int tage = DateTime.DaysInMonth(listLohnabrechnung[i].Lohnjahr, listLohnabrechnung[i].PeriodeID);
                            strukMonatQSTCode.DatumBis = new DateTime(listLohnabrechnung[i].Lohnjahr, listLohnabrechnung[i].PeriodeID, tage);
                        }
                    }
                    // The last open block is only added here, after the loop.
                    lohnabrechnungBereinigt.Add(strukMonatQSTCode);
                    // A single block means the code never changed in the range, so no compensation
                    // is built and the result stays null.
                    if (lohnabrechnungBereinigt == null || lohnabrechnungBereinigt.Count() <= 1)
                    {
                        bbreak = true;
                    }
                    if (!bbreak)
                    {
                        //Die SV Tage pro QST Code werden zusammengerechnet, damit der Mindestbetrag im Monat für den Ausgleich berechnet werden kann.
                        foreach (AALStrukMonatQSTCode strukMonatQSTCodeBereinigt in lohnabrechnungBereinigt)
                        {
                            qstBetragStandard = 0;
                            qstBetragBeiGleicherTarifierung = 0;
                            qstBetragBerechnet = 0;
                            bQSTBetragMindestsatz = false;
                            qstMindestBetrag = null;

                            // Blocks carrying the employee's current code get no line. Only months
                            // taxed under another code are compensated.
                            if (pStrukQSTBerechnungAusgleichIN.QSTCode != strukMonatQSTCodeBereinigt.QSTCode)
                            {
                                //Mindestbetrag im Monat ermitteln.
                                int svTageJahr = AOLOTools.CalcSVTageJahr(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter() { AMAMIMitarbeiterID = pStrukQSTBerechnungAusgleichIN.MitarbeiterID }, (DateTime)strukMonatQSTCodeBereinigt.DatumVon, (DateTime)strukMonatQSTCodeBereinigt.DatumBis);
                                //Summe der Basisbeträge kalkulieren - Basisbeträge mit der LA.Nr 11200 "QST Listenlohn" korrigieren - d.h. zusammenrechnen
                                qstBetragStandard = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukQSTBerechnungAusgleichIN.MitarbeiterID, pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAKJJahr, pStrukQSTBerechnungAusgleichIN.VonPeriodeID, pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAAPPeriodeID, pStrukQSTBerechnungAusgleichIN.QSTKantonCD, strukMonatQSTCodeBereinigt.QSTCode, pStrukQSTBerechnungAusgleichIN.LohnartNrQSTLohn);
                                AALStrukQSTSummenKorrekturenIN strIN = new AALStrukQSTSummenKorrekturenIN(); //Korrekturen bei den Summen der Lohnabrechnung
                                strIN.Jahr = pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAKJJahr;
                                strIN.MitarbeiterID = pStrukQSTBerechnungAusgleichIN.MitarbeiterID;
                                strIN.VonPeriodeID = pStrukQSTBerechnungAusgleichIN.VonPeriodeID;
                                strIN.BisPeriodeID = pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAAPPeriodeID;
                                strIN.QSTKantonCD = pStrukQSTBerechnungAusgleichIN.QSTKantonCD;
                                strIN.QSTCode = strukMonatQSTCodeBereinigt.QSTCode;
                                strIN.KorrekturModus = pStrukQSTBerechnungAusgleichIN.KorrekturModus;
                                strIN.ListQSTKorrektur = pStrukQSTBerechnungAusgleichIN.ListQSTKorrektur;
                                AALStrukQSTSummenKorrekturenOUT qstKorrekturen = GetQSTSummenKorrkturen(pContextMandantLohn, strIN);
                                // Swaps the old correction amount for the new one. Example: a base
                                // of 5000 with an old amount of 400 and a new one of 600 becomes
                                // 5200.
                                qstBetragStandard = qstBetragStandard - qstKorrekturen.QSTLohnAlt + qstKorrekturen.QSTLohnNeu;
                                decimal? qstBetragStandardKum = AMADBLOLohndatenQST.SumQSTBetragKum(pContextMandantLohn, pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAKJJahr,
                                                                                                                          pStrukQSTBerechnungAusgleichIN.VonPeriodeID, pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAAPPeriodeID,
                                                                                                                          pStrukQSTBerechnungAusgleichIN.MitarbeiterID, pStrukQSTBerechnungAusgleichIN.QSTKantonCD, strukMonatQSTCodeBereinigt.QSTCode);
                                // The correction signs are the reverse of those for the base,
                                // matching the tax being held as a negative amount. If the stored
                                // sum is null, the result stays null and counts as 0 below.
                                qstBetragStandardKum = (qstBetragStandardKum + qstKorrekturen.QSTBetragAlt) - qstKorrekturen.QSTBetragNeu;
                                decimal? qstAusgleichStandardKum = AMADBLOLohndatenQST.SumQSTAusgleichKum(pContextMandantLohn, pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAKJJahr,
                                                                                                                            pStrukQSTBerechnungAusgleichIN.VonPeriodeID, pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAAPPeriodeID,
                                                                                                                            pStrukQSTBerechnungAusgleichIN.MitarbeiterID, strukMonatQSTCodeBereinigt.QSTCode);
                                // Turns the negative stored tax into a positive amount and adds
                                // earlier compensations. Example: stored tax -300 and earlier
                                // compensation 20 give 320 already deducted under this code.
                                qstBetragBeiGleicherTarifierung = ((qstBetragStandardKum ?? 0) * -1) + (qstAusgleichStandardKum ?? 0);

                                //Tarifbestimmung mittels SB Lohn Basis Standard/ GL-Monate
                                decimal qstMindestBetragSVTage = 0;
                                // Looks up the tariff for the header's year, the canton and the
                                // block's code, using the taxable wage given in the input.
                                AALStrukQSTTarifErmittlung_OUT tarifSatz = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN() { Kalenderjahr = pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAKJJahr, KantonCD = pStrukQSTBerechnungAusgleichIN.QSTKantonCD, QSTCode = strukMonatQSTCodeBereinigt.QSTCode, SteuerbaresEinkommen = pStrukQSTBerechnungAusgleichIN.QSTSBLohn });
                                if (tarifSatz != null)
                                {
                                    // SteuerProzent is used as a percentage and SteuerBetrag as a
                                    // monthly minimum. A missing tariff leaves both at 0.
                                    qstBetragBerechnet = Convert.ToDecimal(tarifSatz.SteuerProzent);
                                    qstMindestBetragSVTage = Convert.ToDecimal(tarifSatz.SteuerBetrag);
                                    if (qstMindestBetragSVTage > 0)
                                    {
                                        // The unscaled monthly minimum is kept, so it can be
                                        // written to the line if it ends up being applied.
                                        qstMindestBetrag = qstMindestBetragSVTage;
                                        //Korrektur des Monatsbetraages (bei Jahreslöhne über 12 Monate verteilt) auf SV Tage Monat
                                        qstMindestBetragSVTage *= 12;
                                        // Turns the monthly minimum into a yearly figure and
                                        // prorates it on a 360-day basis. Example: 50 * 12 = 600,
                                        // and 600 / 360 * 60 days = 100.
                                        qstMindestBetragSVTage = Math.Round(qstMindestBetragSVTage / 360 * svTageJahr, 4, MidpointRounding.AwayFromZero);
                                        qstMindestBetragSVTage = AOUTools.Rundung(qstMindestBetragSVTage);
                                    }
                                }
                                decimal QSTNeuberechnung = 0;
                                // With a rate, tax is base / 100 * rate, raised to the scaled
                                // minimum if lower. Example: 4000 at 5% gives 200, above a minimum
                                // of 100. 1000 at 5% gives 50, so 100 is used and the flag is set.
                                if (qstBetragBerechnet != 0)
                                {
                                    QSTNeuberechnung = qstBetragStandard / 100 * qstBetragBerechnet;
                                    if (qstMindestBetragSVTage > 0)
                                    {
                                        if (QSTNeuberechnung < qstMindestBetragSVTage)
                                        {
                                            QSTNeuberechnung = qstMindestBetragSVTage;
                                            bQSTBetragMindestsatz = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without a rate the scaled minimum alone is the tax, which
                                    // can be 0. The flag is set either way.
                                    QSTNeuberechnung = qstMindestBetragSVTage;
                                    bQSTBetragMindestsatz = true;
                                }
                                QSTNeuberechnung = AOUTools.Rundung(QSTNeuberechnung);

                                // A positive difference means more tax is due under this code than
                                // was deducted. Example: 200 recalculated against 320 deducted
                                // gives -120.
                                decimal? diffQSTBetrag = QSTNeuberechnung - qstBetragBeiGleicherTarifierung;
                                diffQSTBetrag = AOUTools.Rundung((decimal)diffQSTBetrag);
                                // Created on the first line that is built, so the output holds one
                                // line per block whose code differs.
                                if (strukQSTBerechnungAusgleichOUT == null)
                                {
                                    strukQSTBerechnungAusgleichOUT = new AALStrukQSTBerechnungAusgleichOUT();
                                    strukQSTBerechnungAusgleichOUT.ListLohndatenQST = new List<AMAMOLOLohndatenQST>();
                                }
                                AMAMOLOLohndatenQST lohndatenQSTAusgleich = new AMAMOLOLohndatenQST();
                                lohndatenQSTAusgleich.AMAKJJahr = pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAKJJahr;
                                lohndatenQSTAusgleich.AMAAPPeriodeID = pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMAAPPeriodeID;
                                lohndatenQSTAusgleich.AMALKLaufNr = pStrukQSTBerechnungAusgleichIN.LohndatenKopf.AMALKLaufNr;
                                lohndatenQSTAusgleich.AMALAQSTBerechnungsModellTyp = (int)AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Jahresmodell; //20 VarFakt
                                lohndatenQSTAusgleich.AMALAZeilenTyp = (int)AMAMOLOLohndatenQST.AMAMOEnumZeilenTyp.Augleich; //B-Zeilen in DAS90-13 Korrekturen
                                lohndatenQSTAusgleich.AMAMIMitarbeiterID = pStrukQSTBerechnungAusgleichIN.MitarbeiterID;
                                // The line carries the block's date range, so each compensation
                                // can be matched to the months it covers.
                                lohndatenQSTAusgleich.AMALAQSTDatumVon = strukMonatQSTCodeBereinigt.DatumVon;
                                lohndatenQSTAusgleich.AMALAQSTDatumBis = strukMonatQSTCodeBereinigt.DatumBis;
                                // Fields that have no meaning for a compensation line are set to
                                // null explicitly, including the canton code.
                                lohndatenQSTAusgleich.AMALAQSTSVTage = null;
                                lohndatenQSTAusgleich.AMALAQSTSVTageJahr = svTageJahr;
                                lohndatenQSTAusgleich.AMALAQSTSVTageVorJahr = null;
                                lohndatenQSTAusgleich.AMALAQSTSVTageAustritt = null;
                                lohndatenQSTAusgleich.AMALAQSTKantonCD = null;
                                lohndatenQSTAusgleich.AMALAQSTCode = strukMonatQSTCodeBereinigt.QSTCode;
                                lohndatenQSTAusgleich.AMALAQSTBasis = qstBetragStandard; //Berechnete Basis wird in den Abrechnungen B-Zeile geschrieben später in die Summary C-Zeile
                                lohndatenQSTAusgleich.AMALAQSTLohnKum = qstBetragStandard; //Korrigierte Summe der Basisbeträge in der B-Zeile = Basis
                                lohndatenQSTAusgleich.AMALAQSTSBLohnPeriodischKum = null;
                                lohndatenQSTAusgleich.AMALAQSTSBLohnPeriodischVH = null;
                                lohndatenQSTAusgleich.AMALAQSTSBLohnPeriodischVHKum = null;
                                lohndatenQSTAusgleich.AMALAQSTSBLohnAperiodischKum = null;
                                lohndatenQSTAusgleich.AMALAQSTSBLohnJahr = null;
                                lohndatenQSTAusgleich.AMALAQSTSatz = qstBetragBerechnet;
                                lohndatenQSTAusgleich.AMALAQSTMindeststeuerBetrag = null;
                                // The minimum amount is written only when it actually set the tax,
                                // so a line taxed purely by percentage keeps null here.
                                if (bQSTBetragMindestsatz)
                                {
                                    lohndatenQSTAusgleich.AMALAQSTMindeststeuerBetrag = qstMindestBetrag;
                                }
                                // Stored as a negative value, matching the sign of the stored tax
                                // sums read above.
                                lohndatenQSTAusgleich.AMALAQSTBetrag = (QSTNeuberechnung * -1); //Mit der Basis berechneter Betrag in der B-Zeile
                                lohndatenQSTAusgleich.AMALAQSTBetragTotal = null;
                                lohndatenQSTAusgleich.AMALAQSTAusgleich = diffQSTBetrag; //Korrektur der bisher in den Summen berechneten QST wird in der B-Zeile geschrieben
                                strukQSTBerechnungAusgleichOUT.ListLohndatenQST.Add(lohndatenQSTAusgleich);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Lines already added for earlier blocks are kept and returned, and the output
                // stays null if the error came before the first line.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            return strukQSTBerechnungAusgleichOUT;
        }
        #endregion
    }
}
