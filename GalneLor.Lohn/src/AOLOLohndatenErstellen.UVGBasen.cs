/*
 * Computes the UVG base and wage sums for one employee and period, together with the UVG
 * Höchstlohn figures that go with them. GetUVGBasenKumuliert adds up stored base and wage amounts
 * from the entry month to the current period. It then asks UVGVersicherungsCodeWechsel whether a
 * code change date exists or whether the coverage switched between 1 and 2, and calls
 * GetUVGHoechstlohn for the Höchstlohn. GetUVGHoechstlohn runs the same change check itself, moves
 * entry dates forward, and combines a computed current Höchstlohn with amounts already stored for
 * earlier periods. Both public methods log and rethrow any exception.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        #region UVG
        /// <summary>
        /// Returns the cumulated UVG base and wage and copies the Höchstlohn figures and insured
        /// period from GetUVGHoechstlohn into the result. Both sums run from the month of pEintritt
        /// to pPeriodeID under the current coverage. A null pEintritt gives month 1, because
        /// GetValueOrDefault yields DateTime.MinValue. A code change date found later moves only
        /// the Eintritt handed to GetUVGHoechstlohn, not the sums.
        /// </summary>
        public static AALStrukSumBetragBasen GetUVGBasenKumuliert(
            AOMandantLohnContextCore pContextMandantLohn,
            int pLohnlaufTyp,
            int pJahr,
            int pPeriodeID,
            int pArtDerLohnzahlung,
            int pMitarbeiterID,
            int pEinAustrittID,
            AMAMOLOVersicherung pVersicherung,
            AMAMOLOVersicherungDetail pVersicherungDetail,
            int pAktuellerVersicherungsumfang,
            AMAMOLOLohnart pBeitragZeileLohnart,
            DateTime? pEintritt,
            DateTime? pAustritt)
        {
            AALStrukSumBetragBasen result = new AALStrukSumBetragBasen();
            AALStrukHoechstlohnUVG strukUVGHoechstLohn = new AALStrukHoechstlohnUVG();

            // Local copies, because Eintritt may be moved forward to the code change date before
            // GetUVGHoechstlohn receives it.
            DateTime? Eintritt = pEintritt;
            DateTime? Austritt = pAustritt;
            decimal summeLA2019Eintritt = 0;
            decimal summeLA2019Hoechslohn = 0;
            // Stays 0 unless the coverage switched between 1 and 2; the two other-coverage sums
            // then also stay 0.
            int anteiligerVersicherungsumfang = 0;
            AALStrukUVGCodeWechsel strukCodeWechsel = new AALStrukUVGCodeWechsel();
            decimal SummeBasis20AnteiligEintritt = 0;
            decimal SummeLohn20AnteiligEintritt = 0;
            decimal kumuliertHoechstlohnAktuellUVG = 0;
            decimal kumuliertHoechstlohnUVG = 0;
            bool HoechstlohnAktiv = false;
            try
            {
                // Sums the wage type named by AMALABerechnungsBasisLANr, which feeds BetragBasis;
                // a null wage type number becomes 0 through GetValueOrDefault.
                summeLA2019Eintritt = AMADBLOLohndatenBasen.Sum(
                    pContextMandantLohn,
                    pMitarbeiterID,
                    pEinAustrittID,
                    pVersicherung,
                    pVersicherungDetail,
                    pAktuellerVersicherungsumfang,
                    pJahr,
                    Eintritt.GetValueOrDefault().Month,
                    pPeriodeID,
                    pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault()
                    );

                // Same range and coverage, but sums the wage type named by
                // AMALABerechnungsLohnLANr, which feeds BetragLohn.
                summeLA2019Hoechslohn = AMADBLOLohndatenBasen.Sum(
                    pContextMandantLohn,
                    pMitarbeiterID,
                    pEinAustrittID,
                    pVersicherung,
                    pVersicherungDetail,
                    pAktuellerVersicherungsumfang,
                    pJahr,
                    Eintritt.GetValueOrDefault().Month,
                    pPeriodeID,
                    pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault()
                    );

                // Runs after the two sums, so a change date found here does not change the month
                // they start from.
                strukCodeWechsel = UVGVersicherungsCodeWechsel(
                    pContextMandantLohn,
                    pJahr,
                    pPeriodeID,
                    pMitarbeiterID,
                    pVersicherungDetail,
                    pAktuellerVersicherungsumfang
                    );

                if (strukCodeWechsel.DatumCodeWechsel != null)
                {
                    // A later change date replaces the entry date, for example entry 15 January
                    // and change 1 April pass 1 April to GetUVGHoechstlohn; a null Eintritt is
                    // never replaced.
                    if (Eintritt != null && Eintritt < strukCodeWechsel.DatumCodeWechsel)
                    {
                        Eintritt = strukCodeWechsel.DatumCodeWechsel;
                    }
                }
                else
                {
                    // Reached only when there is no change date. The flag is set when the first
                    // stored row has a coverage other than BUVNBUVmitNBUVAbzug or
                    // NichtUVGVersichert.
                    if (strukCodeWechsel.VersicherungsUmfangVon1Auf2 == true)
                    {
                        // Swaps coverage 1 and 2 so the sums below read the other coverage; any
                        // other value leaves anteiligerVersicherungsumfang at 0.
                        if (pAktuellerVersicherungsumfang == 1)
                        {
                            anteiligerVersicherungsumfang = 2;
                        }
                        else if (pAktuellerVersicherungsumfang == 2)
                        {
                            anteiligerVersicherungsumfang = 1;
                        }

                        // Example: with current coverage 1, a base of 800 stored under coverage 1
                        // and 200 under coverage 2 give BetragBasis 1000.
                        SummeBasis20AnteiligEintritt = AMADBLOLohndatenBasen.Sum(
                            pContextMandantLohn,
                            pMitarbeiterID,
                            pEinAustrittID,
                            pVersicherung,
                            pVersicherungDetail,
                            anteiligerVersicherungsumfang,
                            pJahr,
                            Eintritt.GetValueOrDefault().Month,
                            pPeriodeID,
                            pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault()
                            );

                        SummeLohn20AnteiligEintritt = AMADBLOLohndatenBasen.Sum(
                            pContextMandantLohn,
                            pMitarbeiterID,
                            pEinAustrittID,
                            pVersicherung,
                            pVersicherungDetail,
                            anteiligerVersicherungsumfang,
                            pJahr,
                            Eintritt.GetValueOrDefault().Month,
                            pPeriodeID,
                            pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault()
                            );
                    }
                }

                // Passes the possibly moved Eintritt and null for pVersicherungsTage, so
                // CalcHoechstgrenzeKumuliert receives no preset day count.
                strukUVGHoechstLohn = GetUVGHoechstlohn(
                        pContextMandantLohn,
                        pLohnlaufTyp,
                        pJahr,
                        pPeriodeID,
                        pArtDerLohnzahlung,
                        pMitarbeiterID,
                        pVersicherung,
                        pVersicherungDetail,
                        pAktuellerVersicherungsumfang,
                        pBeitragZeileLohnart,
                        Eintritt,
                        Austritt,
                        null
                        );
                // HoechstlohnAktuellUVG is the Höchstlohn computed for the current part alone, and
                // HoechstlohnUVG is that value plus stored amounts. Both are 0 when the insurance
                // has no positive yearly upper limit.
                HoechstlohnAktiv = strukUVGHoechstLohn.HoechstLohnAktiv;
                kumuliertHoechstlohnAktuellUVG = strukUVGHoechstLohn.HoechstlohnAktuellUVG;
                kumuliertHoechstlohnUVG = strukUVGHoechstLohn.HoechstlohnUVG;
            }
            catch (Exception msg)
            {
                // GetBaseException writes the innermost exception to the log; the bare throw keeps
                // the original stack trace for the caller.
                AALGlobalLog.Write(TraceLevel.Error, msg.GetBaseException().ToString());
                throw;
            }

            // The base and wage are the sums under the current coverage plus, only when coverage
            // changed between 1 and 2, the sums under the other coverage. An exception caught
            // above is logged and passed on to the caller.
            result.BetragBasis = summeLA2019Eintritt + SummeBasis20AnteiligEintritt;
            result.BetragLohn = summeLA2019Hoechslohn + SummeLohn20AnteiligEintritt;
            result.HoechstLohnAktiv = HoechstlohnAktiv;
            result.HoechstlohnAktuell = kumuliertHoechstlohnAktuellUVG;
            result.HoechstlohnKumuliert = kumuliertHoechstlohnUVG;
            // The insured period and day count come from the Höchstlohn calculation, not from
            // pEintritt and pAustritt, and keep their defaults when no yearly limit is set.
            result.VersicherungsPeriodeVon = strukUVGHoechstLohn.Eintritt;
            result.VersicherungsPeriodeBis = strukUVGHoechstLohn.Austritt;
            result.VersicherungsTage = strukUVGHoechstLohn.VersicherungsTage;

            return result;
        }

        /// <summary>
        /// Decides from which date UVG insurance counts in the year, or whether only the coverage
        /// switched between values. It returns an empty struct when the context is null. A change
        /// date stored with the employee insurance wins; only without one do the stored employee
        /// rows decide.
        /// </summary>
        private static AALStrukUVGCodeWechsel UVGVersicherungsCodeWechsel(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID, AMAMOLOVersicherungDetail pAktuellVersicherungsDetail, int pAktuellerVericherungsumfang)
        {
            AALStrukUVGCodeWechsel result = new AALStrukUVGCodeWechsel();
            // Fixed month count, passed unchanged to GetUVGVersicherungWechselDatum.
            int MonateVersicher = 3;

            try
            {
                if (pContextMandantLohn != null)
                {
                    result.DatumCodeWechsel = AMADBLOLohndatenMitarbeiterVersicherung.GetUVGVersicherungWechselDatum(pContextMandantLohn, pJahr, pPeriodeID, pMitarbeiterID, pAktuellVersicherungsDetail, MonateVersicher);

                    if (result.DatumCodeWechsel == null)
                    {
                        // Loaded with the current coverage as a filter; a null or empty list
                        // leaves both result fields at their defaults.
                        var LodatenListe = AMADBLOLohndatenMitarbeiter.SelectAll(pContextMandantLohn, pJahr, pPeriodeID, pMitarbeiterID, pAktuellerVericherungsumfang);
                        if (LodatenListe != null && LodatenListe.Count() > 0)
                        {
                            // If the current coverage is BUVNBUVmitNBUVAbzug or
                            // NichtUVGVersichert, the change date becomes the start of the current
                            // accounting period.
                            if (pAktuellerVericherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.BUVNBUVmitNBUVAbzug || pAktuellerVericherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.NichtUVGVersichert)
                            {
                                // Vorhandene + aktuelle Perioden waren oder sind Fremder. Start kann mit dem ersten
                                // Lohnabrechungsmonat des Jahres welcher nicht Versichert ist beginnen

                                // Rückgabe Monat beginn der Versicherung
                                var Periode = GetAbrechnungsPeriode(pContextMandantLohn, pJahr, pPeriodeID);
                                if (Periode != null)
                                {
                                    // A period without a start date yields DateTime.MinValue,
                                    // which callers still treat as a change date. A null period
                                    // leaves the date null.
                                    result.DatumCodeWechsel = Periode.AMAAPDatumVon.GetValueOrDefault();
                                }
                            }
                            else
                            {
                                // Aktuelle Periode war ein Bagatellfall. Das heist..
                                // Falls Prüfung Versichert "external" anomme Vorhandene Periode ist "external"
                                // Falls ja dann wie im Bagatellfall Start ab nächsten "NichtVersicherten" Monat
                                // Falls nein dann Start am nachfolgenden Tag nach letzter vorhandener "external" Periode
                                foreach (AMAMOLOLohndatenMitarbeiter LA in LodatenListe)
                                {
                                    // Every branch breaks, so only the first row of the list is
                                    // examined, and the list order decides the outcome.
                                    if (LA.AMALMUVGVersicherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.BUVNBUVmitNBUVAbzug || LA.AMALMUVGVersicherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.NichtUVGVersichert)
                                    {
                                        AMAMOLOAbrechnungsPeriode VersicherungsPeriodeEnde = GetAbrechnungsPeriode(pContextMandantLohn, LA.AMAKJJahr, LA.AMAAPPeriodeID);
                                        // With no period found for that row, the loop stops with
                                        // the date still null and the flag still false.
                                        if (VersicherungsPeriodeEnde == null)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            // The change date is the day after that row's period
                                            // ends, for example a period ending 31 March gives 1
                                            // April.
                                            result.DatumCodeWechsel = VersicherungsPeriodeEnde.AMAAPDatumBis.GetValueOrDefault().AddDays(1);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // The first row has another coverage. No date is set, only
                                        // the flag, which makes both callers add sums under the
                                        // swapped coverage.
                                        result.VersicherungsUmfangVon1Auf2 = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception msg)
            {
                AALGlobalLog.Write(TraceLevel.Error, msg.GetBaseException().ToString());
                throw msg;
            }

            return result;
        }

        /// <summary>
        /// Computes the UVG Höchstlohn for the period. It is active only when
        /// AMAVEUVGHoechstLohnBisProJahr is above 0. CalcHoechstgrenzeKumuliert then derives the
        /// current part from the yearly limits, the entry and exit dates and the optional
        /// pVersicherungsTage. Stored Höchstlohn amounts from the entry or change month onwards may
        /// be added to that part.
        /// </summary>
        public static AALStrukHoechstlohnUVG GetUVGHoechstlohn(
            AOMandantLohnContextCore pContextMandantLohn,
            int pLohnlaufTyp, 
            int pJahr, 
            int pPeriodeID, 
            int pArtDerLohnzahlung, 
            int pMitarbeiterID,
            AMAMOLOVersicherung pVersicherung,
            AMAMOLOVersicherungDetail pVersicherungDetail, 
            int pAktuellerVersicherungsumfang, 
            AMAMOLOLohnart pBeitragZeileLohnart, 
            DateTime? pEintritt, 
            DateTime? pAustritt,
            int? pVersicherungsTage = null)
        {
            AALStrukHoechstlohnUVG result = new AALStrukHoechstlohnUVG();

            DateTime? Eintritt = pEintritt;
            DateTime? Austritt = pAustritt;
            DateTime? DatumCodeWechsel;
            // Kept apart from Eintritt. Eintritt is moved to the last final settlement and goes to
            // CalcHoechstgrenzeKumuliert, while EintrittKodewchsel is moved only to the change
            // date and sets the first month of the stored sums.
            DateTime? EintrittKodewchsel = pEintritt;
            int anteiligerVersicherungsumfang = 0;
            DateTime? DatumLetztesEndabrechungsdatum;
            AALStrukUVGCodeWechsel strukCodeWechsel = new AALStrukUVGCodeWechsel();
            AALStrukHoechstlohnBerechnung strukHoechstlohnBerechnung = new AALStrukHoechstlohnBerechnung();
            decimal HoechstgrenzeKummuliert = 0;
            bool HoechstgrenzeKumuliertAktiv = false;

            try
            {
                // Monat des letzten Endabrechnungsdatum + 1 ist bei vorhandensein
                // der Eintritt. Wird aber erst nach berechnung des Monatssalärs berücksichtigt
                if (
                    pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal &&
                    pArtDerLohnzahlung != (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn
                    )
                {

                    // Only for normal runs without annual wage, a returned date later than
                    // Eintritt replaces it. A null Eintritt makes the lifted comparison false, so
                    // it stays null.
                    DatumLetztesEndabrechungsdatum =
                        AMADBLOLohndatenMitarbeiter.GetLetztesEndAbrechungsdatumPlusEins(
                            pContextMandantLohn,
                            pJahr,
                            pPeriodeID,
                            pMitarbeiterID
                            );

                    if (DatumLetztesEndabrechungsdatum != null)
                    {
                        if (Eintritt < DatumLetztesEndabrechungsdatum)
                        {
                            Eintritt = DatumLetztesEndabrechungsdatum;
                        }
                    }
                }

                // Verändert sich im Indiv --Kj nichts aber in der UVG Versicherung die anderen Variablen, dann führt
                // dies hier normalerweise zu einem falschen Hoechstlohn

                // Nicht bsp. pPeriodenID-1 (Letzten Monat wegen "letzes Schlusdatum"
                // sonst stimmt anwesenheit nicht.
                strukCodeWechsel = UVGVersicherungsCodeWechsel(pContextMandantLohn, pJahr, pPeriodeID, pMitarbeiterID, pVersicherungDetail, pAktuellerVersicherungsumfang);

                // Same check as in GetUVGBasenKumuliert, repeated here because this method does
                // not receive the caller's result.
                DatumCodeWechsel = strukCodeWechsel.DatumCodeWechsel;
                if (DatumCodeWechsel != null)
                {
                    // A null EintrittKodewchsel compares false and is not replaced; without a
                    // change date it keeps pEintritt.
                    if (EintrittKodewchsel < DatumCodeWechsel)
                    {
                        EintrittKodewchsel = DatumCodeWechsel;
                    }

                }
                else
                {
                    if (strukCodeWechsel.VersicherungsUmfangVon1Auf2 == true)
                    {

                        // Coverage 1 and 2 swap. Other values keep 0, which then becomes the
                        // coverage filter of the second stored sum.
                        if (pAktuellerVersicherungsumfang == 1)
                        {
                            anteiligerVersicherungsumfang = 2;
                        }
                        else if (pAktuellerVersicherungsumfang == 2)
                        {
                            anteiligerVersicherungsumfang = 1;
                        }
                    }
                }

                // Without a positive yearly upper limit, the else branch leaves the Höchstlohn
                // inactive and strukHoechstlohnBerechnung at its defaults, so all returned figures
                // are zero or null.
                if (pVersicherung.AMAVEUVGHoechstLohnBisProJahr.GetValueOrDefault() > 0)
                {
                    HoechstgrenzeKumuliertAktiv = true;
                    // This Eintritt already includes the move to the last final settlement, but
                    // not the code change date.
                    strukHoechstlohnBerechnung = CalcHoechstgrenzeKumuliert(
                        pContextMandantLohn,
                        Eintritt,
                        Austritt,
                        pJahr,
                        pPeriodeID,
                        pArtDerLohnzahlung,
                        pVersicherung.AMAVEUVGHoechstLohnVonProJahr.GetValueOrDefault(),
                        pVersicherung.AMAVEUVGHoechstLohnBisProJahr.GetValueOrDefault(),
                        pVersicherungsTage
                        );

                    // Non-normal runs and annual wages use only the computed current part. Normal
                    // runs of other wage types add the Höchstlohn stored from the
                    // EintrittKodewchsel month to pPeriodeID, for example computed 12350 plus
                    // stored 24700 gives 37050.
                    if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                    {
                        if (pArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                        {
                            // UVG Höchstlohn
                            HoechstgrenzeKummuliert = strukHoechstlohnBerechnung.Hoechstlohn;
                        }
                        else
                        {
                            // UVG Höchstlohn
                            decimal SummeLA2019Hoechslohn =
                                AMADBLOLohndatenVersicherungHL.SumHoechstlohn(
                                    pContextMandantLohn,
                                    pMitarbeiterID,
                                    pVersicherung,
                                    pVersicherungDetail,
                                    pAktuellerVersicherungsumfang,
                                    pJahr,
                                    EintrittKodewchsel.GetValueOrDefault().Month,
                                    pPeriodeID,
                                    pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault()
                                    );

                            HoechstgrenzeKummuliert = strukHoechstlohnBerechnung.Hoechstlohn + SummeLA2019Hoechslohn;
                        }
                    }
                    else
                    {
                        // UVG Höchstlohn
                        HoechstgrenzeKummuliert = strukHoechstlohnBerechnung.Hoechstlohn;
                    }

                    // On a coverage switch, annual wages are reset to the computed part. Otherwise
                    // the Höchstlohn stored under the swapped coverage is added on top, also for
                    // non-normal runs.
                    if (strukCodeWechsel.VersicherungsUmfangVon1Auf2 == true)
                    {
                        if (pArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                        {
                            // UVG Höchstlohn
                            HoechstgrenzeKummuliert = strukHoechstlohnBerechnung.Hoechstlohn;
                        }
                        else
                        {
                            // UVG Höchstlohn
                            decimal SummeLA2019HoechslohnAnteiligerVersicherungsumfang =
                                AMADBLOLohndatenVersicherungHL.SumHoechstlohn(
                                    pContextMandantLohn,
                                    pMitarbeiterID,
                                    pVersicherung,
                                    pVersicherungDetail,
                                    anteiligerVersicherungsumfang,
                                    pJahr,
                                    EintrittKodewchsel.GetValueOrDefault().Month,
                                    pPeriodeID,
                                    pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault()
                                    );
                            // UVG Höchstlohn
                            HoechstgrenzeKummuliert += SummeLA2019HoechslohnAnteiligerVersicherungsumfang;
                        }
                    }
                }
                else
                {

                    HoechstgrenzeKumuliertAktiv = false;
                    HoechstgrenzeKummuliert = 0;

                }
            }
            catch (Exception msg)
            {
                // Errors are logged and passed on to the caller.
                AALGlobalLog.Write(TraceLevel.Error, msg.GetBaseException().ToString());
                throw;
            }

            // HoechstlohnAktuellUVG holds only the computed part and HoechstlohnUVG the value
            // after any stored sums were added; the two are equal when nothing was added.
            result.HoechstLohnAktiv = HoechstgrenzeKumuliertAktiv;
            result.HoechstlohnAktuellUVG = strukHoechstlohnBerechnung.Hoechstlohn;
            result.HoechstlohnUVG = HoechstgrenzeKummuliert;
            // Dates and day count are taken from the CalcHoechstgrenzeKumuliert result, not from
            // the local Eintritt and Austritt.
            result.Eintritt = strukHoechstlohnBerechnung.Eintritt;
            result.Austritt = strukHoechstlohnBerechnung.Austritt;
            result.VersicherungsTage = strukHoechstlohnBerechnung.VersicherungsTage;

            return result;
        }
        #endregion

    }
}
