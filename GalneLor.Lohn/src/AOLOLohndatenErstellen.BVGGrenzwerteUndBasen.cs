/*
 * Scales each per-year BVG limit on the input (the fields ending in PJ) to the part of the payroll
 * year an employee is employed, and reads single-period sums of stored payroll bases for a BVG
 * contribution line. CalcBVGProRata loads the employee's entry/exit record, clamps entry to the
 * year start and exit to the year end or the period end, counts employed days, and multiplies each
 * limit by employed days divided by days in the year. Method 1 counts days on a 30/360 grid;
 * method 2 counts actual calendar days. Rounding is applied afterwards when the input asks for it.
 * GetBVGBasenKumuliert runs two sum queries that differ only in the wage type number and returns
 * both results.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn;

public static partial class AOLOLohndatenErstellen
{
    #region Methoden

    /// <summary>
    /// Returns the prorated limits. A limit is only filled when its PJ input is non-null, the guard
    /// below passes, the method is 1 or 2, and an entry/exit record is found.
    /// </summary>
    private static AALStrukVersicherungBVGGrenzwerteProRataOUT CalcBVGProRata(AOMandantLohnContextCore pContextMandantLohn, AALStrukVersicherungBVGGrenzwerteProRataIN pBVGGrenzwerteProRataIN)
    {
        // The 360-day year pairs with the 30-day months used by method 1; method 2 uses its own
        // actual count instead.
        int tageImJahr = 360;
        AMAMOLOMitarbeiterEinAustritt? einAustritt = null;
        AALStrukVersicherungBVGGrenzwerteProRataOUT tmpOutput = new AALStrukVersicherungBVGGrenzwerteProRataOUT();

        // Default-Berechnung
        int tmpBVGProRataMethode = 1;

        // If any of these four parts is null, no amount is computed and tmpOutput keeps its
        // default values.
        if (pBVGGrenzwerteProRataIN is not null && pBVGGrenzwerteProRataIN.LohndatenKopf is not null && pBVGGrenzwerteProRataIN.Mitarbeiter is not null && pBVGGrenzwerteProRataIN.LohndatenMitarbeiter is not null)
        {
            // A null method keeps the default 1; any value other than 1 or 2 falls through both
            // branches and computes nothing.
            tmpBVGProRataMethode = pBVGGrenzwerteProRataIN.BVGProRataMethode ?? tmpBVGProRataMethode;
            // 1 == Pensum pro Rata temporis auf Jahresbasis 
            // 2 == Pensum pro Rata temporis auf Monatsbasis 

            // Bis einschliesslich 2022   Berechnung pro rata temporis auf Monatsbasis 
            // Ab 2023                    Berechnung pro rata temporis auf Jahresbasis 

            if (tmpBVGProRataMethode == 1)
            {
                // January 1 of the payroll year is the earliest start counted; tmpPeriodeEnde is
                // not read again in this branch.
                DateTime? tmpPeriodeBeginn = new DateTime(pBVGGrenzwerteProRataIN.LohndatenKopf.AMAKJJahr, 1, 1);
                DateTime? tmpPeriodeEnde = new DateTime(pBVGGrenzwerteProRataIN.LohndatenKopf.AMAKJJahr, 12, 31);

                // The record is looked up by employee ID and entry/exit ID, with 0 sent when the
                // employee has no entry/exit ID; a null result skips the whole computation.
                einAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pBVGGrenzwerteProRataIN.LohndatenMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pBVGGrenzwerteProRataIN.LohndatenMitarbeiter.AMALMEinAustrittID ?? 0 });

                //Verwertung Ein- und Austrittsdatum
                if (einAustritt is not null)
                {
                    //Prüfung Eintrittsdatum:
                    DateTime tmpPeriodeEintrittPersonenIntern;
                    // A null entry date makes this lifted comparison false, so the year start is
                    // used.
                    if (einAustritt.AMAAEDatumEintritt > tmpPeriodeBeginn)
                    {
                        //Eintritt ist innerhalb abzurechnenden Jahres
                        tmpPeriodeEintrittPersonenIntern = (DateTime)einAustritt.AMAAEDatumEintritt;
                    }
                    else
                    {
                        //Eintritt ist früher als beginn des abzurechnenden Jahres => Rechnung mit Jahresbeginn
                        tmpPeriodeEintrittPersonenIntern = (DateTime)tmpPeriodeBeginn;
                    }

                    // Tag für Berechnung auf 30 Tage festlegen (im Normalfall entspricht der Tag des Eintrittsdatums dem Tag im Beginn der Abrechnungsperiode.
                    int tmpEintrittsmonat = tmpPeriodeEintrittPersonenIntern.Month;
                    // The day is mapped onto the 30-day month grid so that differing month lengths
                    // do not change the count.
                    int tmpEintrittstag = AOUCalculateDate.SetDayTo30(tmpPeriodeEintrittPersonenIntern.Month, tmpPeriodeEintrittPersonenIntern.Day);

                    //Prüfung Austrittsdatum
                    DateTime tmpPeriodeAustrittPersonenIntern;
                    // For annual pay the upper bound is December 31 of the payroll year, cut short
                    // only by an earlier exit date; every other pay type is bounded by the period
                    // end AMAAPDatumBis instead.
                    if (pBVGGrenzwerteProRataIN.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                    {
                        //Stundenlohn wird bis Ende Jahr gerechnet, auch wenn Austritt im Abrechnungsjahr stattfand!

                        //Austrittsdatum im Personal
                        tmpPeriodeAustrittPersonenIntern = new DateTime(pBVGGrenzwerteProRataIN.LohndatenKopf.AMAKJJahr, 12, 31);
                        // A missing exit date keeps December 31.
                        if (einAustritt.AMAAEDatumAustritt is not null)
                            if (einAustritt.AMAAEDatumAustritt < tmpPeriodeAustrittPersonenIntern)
                                tmpPeriodeAustrittPersonenIntern = (DateTime)einAustritt.AMAAEDatumAustritt;
                    }
                    else
                    {
                        // An exit before the period end replaces it; a null exit date or one on or
                        // after the period end uses the period end.
                        if (einAustritt.AMAAEDatumAustritt is not null && einAustritt.AMAAEDatumAustritt < pBVGGrenzwerteProRataIN.LohndatenKopf.Periode.AMAAPDatumBis)
                        {
                            //Austritt ist innerhalb abzurechnenden Jahres
                            tmpPeriodeAustrittPersonenIntern = (DateTime)einAustritt.AMAAEDatumAustritt;
                        }
                        else
                        {
                            //Austritt ist später als Ende des abzurechnenden Jahres => Rechnung mit Jahresende
                            tmpPeriodeAustrittPersonenIntern = (DateTime)pBVGGrenzwerteProRataIN.LohndatenKopf.Periode.AMAAPDatumBis;
                        }
                    }

                    // Tag für Berechnung auf 30 Tage festlegen (im Normalfall entspricht der Tag des Austrittsdatums dem Tag im Ende der Abrechnungsperiode.
                    int tmpAustrittsmonat = tmpPeriodeAustrittPersonenIntern.Month;
                    // The exit day goes through the same 30-day mapping as the entry day, so both
                    // ends are counted the same way.
                    int tmpAustrittstag = AOUCalculateDate.SetDayTo30(tmpPeriodeAustrittPersonenIntern.Month, tmpPeriodeAustrittPersonenIntern.Day);

                    //Anzahl Tage für Berechnung der pro rata Grenzbeträge
                    int tageAngestellt;
                    // Inclusive count on the 30-day grid: entry month 4 day 1 and exit month 12
                    // day 30 give (12-4)*30 + 30 - 1 + 1 = 270 days. Months are compared without
                    // the year, so both dates are expected to lie in the payroll year.
                    tageAngestellt = (tmpAustrittsmonat - tmpEintrittsmonat) * 30 + tmpAustrittstag - tmpEintrittstag + 1;

                    // The decimal cast keeps the division from truncating, and the nullable
                    // operand keeps the result nullable. With a limit of 12000 and 270 days: 270 *
                    // 12000 / 360 = 9000.
                    if (pBVGGrenzwerteProRataIN.BVGEintrittsschwellePJ is not null)
                        tmpOutput.BVGEintrittsschwelleKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGEintrittsschwellePJ - 0) / tageImJahr;
                    if (pBVGGrenzwerteProRataIN.BVGKoordinationsabzugPJ is not null)
                        tmpOutput.BVGKoordinationsabzugKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGKoordinationsabzugPJ - 0) / tageImJahr;
                    if (pBVGGrenzwerteProRataIN.BVGMinVersicherterLohnPJ is not null)
                        tmpOutput.BVGMinVersicherterLohnKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGMinVersicherterLohnPJ - 0) / tageImJahr;
                    if (pBVGGrenzwerteProRataIN.BVGMaxLohnPJ is not null)
                        tmpOutput.BVGMaxLohnKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGMaxLohnPJ - 0) / tageImJahr;
                    if (pBVGGrenzwerteProRataIN.BVGMaxLohnSicherheitsfondsPJ is not null)
                        tmpOutput.BVGMaxLohnSicherheitsfondsKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGMaxLohnSicherheitsfondsPJ - 0) / tageImJahr;
                    if (pBVGGrenzwerteProRataIN.BVGMaxHoeheVerwaltungskostenPJ is not null)
                        tmpOutput.BVGMaxHoeheVerwaltungskostenKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGMaxHoeheVerwaltungskostenPJ - 0) / tageImJahr;
                }
            }
            else if (tmpBVGProRataMethode == 2)
            {
                // In this branch tmpPeriodeBeginn and tmpPeriodeEnde start as the year bounds and
                // are then overwritten with the effective entry and exit dates.
                DateTime? tmpPeriodeBeginn = new DateTime(pBVGGrenzwerteProRataIN.LohndatenKopf.AMAKJJahr, 1, 1);
                DateTime? tmpPeriodeEnde = new DateTime(pBVGGrenzwerteProRataIN.LohndatenKopf.AMAKJJahr, 12, 31);

                //Tage im Jahr (für Berechnung pro Rata temporis)
                int tageImJahrBVGProRata;
                // Computed from the unclamped year bounds, so it is 365, or 366 in a leap year.
                tageImJahrBVGProRata = (((DateTime)tmpPeriodeEnde).Date - ((DateTime)tmpPeriodeBeginn).Date).Days + 1;

                // Same lookup as in method 1; a null result leaves every limit uncomputed.
                einAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pBVGGrenzwerteProRataIN.LohndatenMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pBVGGrenzwerteProRataIN.LohndatenMitarbeiter.AMALMEinAustrittID ?? 0 });

                //Verwertung Ein- und Austrittsdatum
                if (einAustritt is not null)
                {
                    //Prüfung Eintrittsdatum:
                    if (einAustritt.AMAAEDatumEintritt > tmpPeriodeBeginn)
                    {
                        //Eintritt ist innerhalb abzurechnenden Jahres
                        tmpPeriodeBeginn = (DateTime)einAustritt.AMAAEDatumEintritt;
                    }
                    else
                    {
                        //Eintritt ist früher als beginn des abzurechnenden Jahres => Rechnung mit Jahresbeginn
                        tmpPeriodeBeginn = tmpPeriodeBeginn;
                    }

                    //Prüfung Austrittsdatum
                    if (pBVGGrenzwerteProRataIN.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                    {
                        //Stundenlohn wird bis Ende Jahr gerechnet, auch wenn Austritt im Abrechnungsjahr stattfand!

                        //Austrittsdatum im Personal
                        tmpPeriodeEnde = new DateTime(pBVGGrenzwerteProRataIN.LohndatenKopf.AMAKJJahr, 12, 31);
                        // As in method 1, a null exit date keeps December 31 and only an earlier
                        // exit shortens it.
                        if (einAustritt.AMAAEDatumAustritt is not null)
                            if (einAustritt.AMAAEDatumAustritt < tmpPeriodeEnde)
                                tmpPeriodeEnde = (DateTime)einAustritt.AMAAEDatumAustritt;
                    }
                    else
                    {
                        // Same period-end rule as in method 1 for pay types other than annual pay.
                        if (einAustritt.AMAAEDatumAustritt is not null && einAustritt.AMAAEDatumAustritt < pBVGGrenzwerteProRataIN.LohndatenKopf.Periode.AMAAPDatumBis)
                        {
                            //Austritt ist innerhalb abzurechnenden Jahres
                            tmpPeriodeEnde = (DateTime)einAustritt.AMAAEDatumAustritt;
                        }
                        else
                        {
                            //Rechnung ist später als abzurechnendes Jahres => Rechnung mit Jahresende
                            tmpPeriodeEnde = (DateTime)pBVGGrenzwerteProRataIN.LohndatenKopf.Periode.AMAAPDatumBis;
                        }
                    }

                    //Anzahl Tage für Berechnung der pro rata Grenzbeträge                 
                    int tageAngestellt;
                    // Actual days inclusive, with time of day dropped: 2024-07-01 to 2024-12-31
                    // gives 183 + 1 = 184 days, so each limit is scaled by 184/366.
                    tageAngestellt = (((DateTime)tmpPeriodeEnde).Date - ((DateTime)tmpPeriodeBeginn).Date).Days + 1;

                    // Same formula as in method 1, with the actual year length as divisor.
                    if (pBVGGrenzwerteProRataIN.BVGEintrittsschwellePJ is not null)
                        tmpOutput.BVGEintrittsschwelleKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGEintrittsschwellePJ - 0) / tageImJahrBVGProRata;
                    if (pBVGGrenzwerteProRataIN.BVGKoordinationsabzugPJ is not null)
                        tmpOutput.BVGKoordinationsabzugKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGKoordinationsabzugPJ - 0) / tageImJahrBVGProRata;
                    if (pBVGGrenzwerteProRataIN.BVGMinVersicherterLohnPJ is not null)
                        tmpOutput.BVGMinVersicherterLohnKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGMinVersicherterLohnPJ - 0) / tageImJahrBVGProRata;
                    if (pBVGGrenzwerteProRataIN.BVGMaxLohnPJ is not null)
                        tmpOutput.BVGMaxLohnKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGMaxLohnPJ - 0) / tageImJahrBVGProRata;
                    if (pBVGGrenzwerteProRataIN.BVGMaxLohnSicherheitsfondsPJ is not null)
                        tmpOutput.BVGMaxLohnSicherheitsfondsKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGMaxLohnSicherheitsfondsPJ - 0) / tageImJahrBVGProRata;
                    if (pBVGGrenzwerteProRataIN.BVGMaxHoeheVerwaltungskostenPJ is not null)
                        tmpOutput.BVGMaxHoeheVerwaltungskostenKumuliert = (decimal)tageAngestellt * (pBVGGrenzwerteProRataIN.BVGMaxHoeheVerwaltungskostenPJ - 0) / tageImJahrBVGProRata;

                }
            }
        }

        // Rounding runs after either method and only for limits whose PJ input is set; a field
        // left uncomputed is replaced by the rounded value of 0.
        if (pBVGGrenzwerteProRataIN.BVGGrenzbetraegeRunden)
        {
            if (pBVGGrenzwerteProRataIN.BVGEintrittsschwellePJ is not null)
                tmpOutput.BVGEintrittsschwelleKumuliert = AOUTools.Rundung(tmpOutput.BVGEintrittsschwelleKumuliert ?? 0);
            if (pBVGGrenzwerteProRataIN.BVGKoordinationsabzugPJ is not null)
                tmpOutput.BVGKoordinationsabzugKumuliert = AOUTools.Rundung(tmpOutput.BVGKoordinationsabzugKumuliert ?? 0);
            if (pBVGGrenzwerteProRataIN.BVGMinVersicherterLohnPJ is not null)
                tmpOutput.BVGMinVersicherterLohnKumuliert = AOUTools.Rundung(tmpOutput.BVGMinVersicherterLohnKumuliert ?? 0);
            if (pBVGGrenzwerteProRataIN.BVGMaxLohnPJ is not null)
                tmpOutput.BVGMaxLohnKumuliert = AOUTools.Rundung(tmpOutput.BVGMaxLohnKumuliert ?? 0);
            if (pBVGGrenzwerteProRataIN.BVGMaxLohnSicherheitsfondsPJ is not null)
                tmpOutput.BVGMaxLohnSicherheitsfondsKumuliert = AOUTools.Rundung(tmpOutput.BVGMaxLohnSicherheitsfondsKumuliert ?? 0);
            if (pBVGGrenzwerteProRataIN.BVGMaxHoeheVerwaltungskostenPJ is not null)
                tmpOutput.BVGMaxHoeheVerwaltungskostenKumuliert = AOUTools.Rundung(tmpOutput.BVGMaxHoeheVerwaltungskostenKumuliert ?? 0);
        }

        // Fields whose PJ input is null are never assigned, so they keep their default value.
        return tmpOutput;
    }

    /// <summary>
    /// Returns the period sums for the contribution line's base wage type and wage type. Both
    /// queries use the same employee, entry/exit, insurance and detail filters.
    /// </summary>
    public static AALStrukSumBetragBasenBVG GetBVGBasenKumuliert(AOMandantLohnContextCore pContextMandantLohn, int pLohnlaufTyp, int pJahr, int pPeriodeID, int pMitarbeiterID, int pEinAustrittID, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungDetail, AMAMOLOLohnart pBeitragZeileLohnart, DateTime? pEintritt, DateTime? pAustritt)
    {
        // Nothing is assigned to the result until both queries have succeeded.
        AALStrukSumBetragBasenBVG tmpOutput = new AALStrukSumBetragBasenBVG();
        // The two accumulators start at zero and each receives exactly one query result.
        decimal tmpPeriodeBasis = decimal.Zero;
        decimal tmpPeriodeBasis1 = decimal.Zero;
        try
        {
            // pPeriodeID is passed as both the first and the last period, so only that period is
            // summed; a missing base wage type number is sent as 0.
            tmpPeriodeBasis = tmpPeriodeBasis +
                                AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, pVersicherungDetail, null, pJahr, pPeriodeID, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsBasisLANr ?? 0);

            // Identical query except for the wage type number, which comes from
            // AMALABerechnungsLohnLANr, again sent as 0 when missing.
            tmpPeriodeBasis1 = tmpPeriodeBasis1 +
                                AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, pVersicherungDetail, null, pJahr, pPeriodeID, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsLohnLANr ?? 0);

        }
        catch (Exception e)
        {
            // The error is logged and passed on, so the caller never receives partial amounts.
            AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            // A bare throw rethrows the same exception with its original stack trace, after the
            // base exception has been logged.
            throw;
        }

        // The sum for the base wage type goes to BetragBasis.
        tmpOutput.BetragBasis = tmpPeriodeBasis;
        // The sum for the wage type goes to BetragLohn.
        tmpOutput.BetragLohn = tmpPeriodeBasis1;


        return tmpOutput;
    }
    #endregion
}
