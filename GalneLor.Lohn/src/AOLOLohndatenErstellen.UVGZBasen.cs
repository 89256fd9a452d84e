/*
 * Computes the cumulated UVGZ bases and the lower and upper salary limits for one employee,
 * insurance detail and period. GetUVGZBasenKumuliert sums the base and wage amounts itself, then
 * delegates the limit work to GetUVGZHoechstlohn and copies its results into one
 * AALStrukSumBetragBasen. GetUVGZHoechstlohn prorates the LohnAb and LohnBis limits with
 * CalcHoechstgrenzeKumuliert. For pLohnlaufTyp 10, unless pArtDerLohnzahlung is 30, it also adds
 * limit sums already stored for the year. Both methods catch and log every exception and return
 * whatever values were set before the failure.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Model;
using GalneLor.Global;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Returns zero amounts, an inactive limit and null periods if pBeitragZeileLohnart is null
        /// or the first query fails, because the catch keeps the initial defaults.
        /// </summary>
        public static AALStrukSumBetragBasen GetUVGZBasenKumuliert(AOMandantLohnContextCore pContextMandantLohn, int pLohnlaufTyp,
            int pJahr, int pPeriodeID, int pArtDerLohnzahlung, int pMitarbeiterID, int pEinAustittID,
            AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungDetail,
            AMAMOLOLohnart pBeitragZeileLohnart, DateTime? pEintritt, DateTime? pAustritt)
        {
            AALStrukSumBetragBasen lResult = new AALStrukSumBetragBasen();

            AALStrukHoechstlohnKTGundUVGZ lHoechstlohnDaten = new AALStrukHoechstlohnKTGundUVGZ();

            DateTime? lEintritt = pEintritt;
            DateTime? lAustritt = pAustritt;

            decimal lBetragBasis = 0;
            decimal lBetragLohn = 0;

            bool lHoechstLohnAktiv = false;
            decimal lVerterteKumuliertAktuell = 0;

            decimal lVerterteKumuliert = 0;
            decimal lHoechstlohnAktuell = 0;
            decimal lHoechstlohnKumuliert = 0;

            DateTime? lCodeWechselDatum = null;
            AALStrukUVGCodeWechsel lCodeWechsel = new AALStrukUVGCodeWechsel();
            // Passed unchanged as the kasse number argument of the code-change lookup, the same
            // value GetUVGZHoechstlohn uses.
            int lVersicherungsKasseNrLANull = 4;

            try
            {
                // Uses the month of the entry date as given, before any code-change adjustment; a
                // null entry yields month 1 through GetValueOrDefault. A missing lohnart number is
                // passed as 0.
                lBetragBasis = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustittID,
                    pVersicherung, pVersicherungDetail, null, pJahr, lEintritt.GetValueOrDefault().Month, pPeriodeID,
                       pBeitragZeileLohnart.AMALABerechnungsBasisLANr ?? 0);
                // Same query as above but keyed by the wage lohnart instead of the base lohnart.
                lBetragLohn = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustittID,
                    pVersicherung, pVersicherungDetail, null, pJahr, lEintritt.GetValueOrDefault().Month, pPeriodeID,
                       pBeitragZeileLohnart.AMALABerechnungsLohnLANr ?? 0);

                // The adjusted entry date affects only the limit calculation below, not the two
                // sums already taken.
                lCodeWechselDatum = AMADBLOLohndatenMitarbeiterVersicherung.GetLetzterVersicherungsCodeWechselDatum(pContextMandantLohn,
                    pJahr, pPeriodeID, pMitarbeiterID, pVersicherungDetail, lVersicherungsKasseNrLANull);
                // Moves the entry forward only, so a code change in March with an entry in January
                // gives a March start, while an entry after the change stays as it is.
                if (lCodeWechselDatum.HasValue && lEintritt is not null && lEintritt < lCodeWechselDatum.Value)
                {
                    lEintritt = lCodeWechselDatum;
                }

                // GetUVGZHoechstlohn looks up the code-change date again on its own input, so
                // passing the already adjusted date gives the same result there.
                lHoechstlohnDaten = GetUVGZHoechstlohn(pContextMandantLohn, pLohnlaufTyp, pJahr, pPeriodeID, pArtDerLohnzahlung,
                        pMitarbeiterID, pVersicherung, pVersicherungDetail, pBeitragZeileLohnart,
                        lEintritt, lAustritt);
                lHoechstLohnAktiv = lHoechstlohnDaten.HoechstLohnAktiv;
                lVerterteKumuliertAktuell = lHoechstlohnDaten.UntereGrenzeKumuliertAktuell;
                lVerterteKumuliert = lHoechstlohnDaten.UntereGrenzeKumuliert;
                lHoechstlohnAktuell = lHoechstlohnDaten.HoechstlohnAktuell;
                lHoechstlohnKumuliert = lHoechstlohnDaten.HoechstlohnKumuliert;
            }
            catch (Exception e)
            {
                // Logged without rethrowing; values assigned before the exception stay in the
                // result.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
            }

            // These fields come from the locals, so each keeps its zero or false default if the
            // step that sets it did not run.
            lResult.BetragBasis = lBetragBasis;
            lResult.BetragLohn = lBetragLohn;
            lResult.HoechstLohnAktiv = lHoechstLohnAktiv;
            lResult.UntereGrenzeKumuliertAktuell = lVerterteKumuliertAktuell;
            lResult.UntereGrenzeKumuliert = lVerterteKumuliert;
            lResult.HoechstlohnAktuell = lHoechstlohnAktuell;
            lResult.HoechstlohnKumuliert = lHoechstlohnKumuliert;

            // These come from lHoechstlohnDaten, so if the limit lookup failed they are the defaults of a new
            // AALStrukHoechstlohnKTGundUVGZ.
            lResult.VersicherungsPeriodeVon = lHoechstlohnDaten.Eintritt;
            lResult.VersicherungsPeriodeBis = lHoechstlohnDaten.Austritt;
            lResult.VersicherungsTage = lHoechstlohnDaten.VersicherungsTage;

            return lResult;
        }

        /// <summary>
        /// The limits are given as period amounts and as cumulated amounts. When the cumulation
        /// applies, the cumulated value is the prorated limit for this calculation plus the stored
        /// sum. For example, 10000 computed plus 30000 stored gives 40000.
        /// </summary>
        public static AALStrukHoechstlohnKTGundUVGZ GetUVGZHoechstlohn(AOMandantLohnContextCore pContextMandantLohn,
            int pLohnlaufTyp, int pJahr, int pPeriodeID, int pArtDerLohnzahlung, int pMitarbeiterID, AMAMOLOVersicherung pVersicherung,
            AMAMOLOVersicherungDetail pVersicherungDetail, AMAMOLOLohnart pBeitragZeileLohnart,
            DateTime? pEintritt, DateTime? pAustritt, int? pVersicherungsTage = null)
        {
            AALStrukHoechstlohnKTGundUVGZ lResult = new AALStrukHoechstlohnKTGundUVGZ();

            DateTime? lEintritt = pEintritt;

            // Two separate start dates: lEintrittEffectiv drives the prorated limit calculation,
            // while lEintritt only supplies the month for the stored-sum queries.
            DateTime? lEintrittEffectiv = pEintritt;
            DateTime? lAustritt = pAustritt;
            DateTime? lBettelfreierMonatAb = null;
            int lVersicherungsKasseNrLANull = 4;
            DateTime? lCodeWechselDatum = null;

            AALStrukUVGCodeWechsel lCodeWechsel = new AALStrukUVGCodeWechsel();

            AALStrukHoechstlohnBerechnung lBerechnungHoechstlohnAb = new AALStrukHoechstlohnBerechnung();
            decimal lHoechstlohnAb = 0;

            AALStrukHoechstlohnBerechnung lBerechnungHoechstlohnBis = new AALStrukHoechstlohnBerechnung();
            decimal lHoechstlohnBis = 0;

            bool lHoechstLohnAktiv = false;

            try
            {
                // Only in run type 10 with a payment type other than 30 does the prorating start
                // after the last final settlement.
                if (pLohnlaufTyp == 10 && pArtDerLohnzahlung != 30)
                {
                    lBettelfreierMonatAb = AMADBLOLohndatenMitarbeiter.GetLetztesEndAbrechungsdatumPlusEins(pContextMandantLohn,
                        pJahr, pPeriodeID, pMitarbeiterID);
                    // A null lEintrittEffectiv makes the lifted comparison false, so it is never
                    // replaced here.
                    if (lBettelfreierMonatAb.HasValue && lEintrittEffectiv < lBettelfreierMonatAb)
                    {
                        lEintrittEffectiv = lBettelfreierMonatAb;
                    }
                }

                lCodeWechselDatum = AMADBLOLohndatenMitarbeiterVersicherung.GetLetzterVersicherungsCodeWechselDatum(pContextMandantLohn,
                    pJahr, pPeriodeID, pMitarbeiterID, pVersicherungDetail, lVersicherungsKasseNrLANull);
                // Same forward-only move as in GetUVGZBasenKumuliert; with a null lEintritt the
                // comparison is false and nothing changes.
                if (lCodeWechselDatum.HasValue && lEintritt < lCodeWechselDatum)
                {
                    lEintritt = lCodeWechselDatum;
                }

                // A missing or zero LohnAb means no lower limit, and the cumulated lower limit
                // stays 0.
                if (pVersicherungDetail.AMAVEDLohnAb.GetValueOrDefault() > 0)
                {
                    // The lower limit is computed as the band from 0 to LohnAb over the effective
                    // insured period.
                    lBerechnungHoechstlohnAb = CalcHoechstgrenzeKumuliert(pContextMandantLohn, lEintrittEffectiv, lAustritt,
                        pJahr, pPeriodeID, pArtDerLohnzahlung, 0, pVersicherungDetail.AMAVEDLohnAb.GetValueOrDefault(),
                        pVersicherungsTage);
                    // The lower-limit and upper-limit blocks share the same run-type and
                    // payment-type branching, so the two cumulations stay consistent.
                    if (pLohnlaufTyp == 10)
                    {
                        if (pArtDerLohnzahlung == 30)
                        {
                            lHoechstlohnAb = lBerechnungHoechstlohnAb.Hoechstlohn;
                        }
                        else
                        {
                            // Adds the lower limits already stored for earlier periods of the
                            // year, starting at the month of the code-change-adjusted entry.
                            decimal lUntereGrenze = AMADBLOLohndatenVersicherungHL.SumUntereGrenze(pContextMandantLohn, pMitarbeiterID, pVersicherung,
                                pVersicherungDetail, null, pJahr, lEintritt.GetValueOrDefault().Month, pPeriodeID,
                                pBeitragZeileLohnart.AMALABerechnungsLohnLANr ?? 0);
                            lHoechstlohnAb = lBerechnungHoechstlohnAb.Hoechstlohn + lUntereGrenze;
                        }
                    }
                    else
                    {
                        lHoechstlohnAb = lBerechnungHoechstlohnAb.Hoechstlohn;
                    }
                }
                else
                {
                    lHoechstlohnAb = 0;
                }

                // HoechstLohnAktiv depends only on LohnBis, so a LohnAb without a LohnBis still
                // yields an inactive limit.
                if (pVersicherungDetail.AMAVEDLohnBis.GetValueOrDefault() > 0)
                {
                    // Set before the calculation, so an exception in it still leaves the limit
                    // active with a zero upper value.
                    lHoechstLohnAktiv = true;

                    // The upper band runs from LohnAb to LohnBis, where a missing LohnAb counts as
                    // 0.
                    lBerechnungHoechstlohnBis = CalcHoechstgrenzeKumuliert(pContextMandantLohn, lEintrittEffectiv, 
                    lAustritt, pJahr,
                        pPeriodeID, pArtDerLohnzahlung, pVersicherungDetail.AMAVEDLohnAb.GetValueOrDefault(),
                        pVersicherungDetail.AMAVEDLohnBis.GetValueOrDefault(), pVersicherungsTage);
                    if (pLohnlaufTyp == 10)
                    {
                        if (pArtDerLohnzahlung == 30)
                        {
                            lHoechstlohnBis = lBerechnungHoechstlohnBis.Hoechstlohn;
                        }
                        else
                        {
                            // Cumulates the upper limits already stored for the year, just as
                            // SumUntereGrenze does for the lower band.
                            decimal lHoechstlohn = AMADBLOLohndatenVersicherungHL.SumHoechstlohn(pContextMandantLohn, pMitarbeiterID,
                                pVersicherung, pVersicherungDetail, null, pJahr, lEintritt.GetValueOrDefault().Month, pPeriodeID,
                                pBeitragZeileLohnart.AMALABerechnungsLohnLANr ?? 0);
                            lHoechstlohnBis = lBerechnungHoechstlohnBis.Hoechstlohn + lHoechstlohn;
                        }
                    }
                    else
                    {
                        lHoechstlohnBis = lBerechnungHoechstlohnBis.Hoechstlohn;
                    }
                }
                else
                {
                    // Without LohnBis the upper band is not computed, so Eintritt, Austritt and
                    // VersicherungsTage below stay at their defaults.
                    lHoechstLohnAktiv = false;
                    lHoechstlohnBis = 0;
                }
            }
            catch (Exception e)
            {
                // Logged without rethrowing; the result is built from whatever was assigned before
                // the failure.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false);
            }

            lResult.HoechstLohnAktiv = lHoechstLohnAktiv;

            // The Aktuell fields hold only the prorated amount for this calculation; the fields
            // without the suffix include any stored cumulation.
            lResult.UntereGrenzeKumuliertAktuell = lBerechnungHoechstlohnAb.Hoechstlohn;
            lResult.UntereGrenzeKumuliert = lHoechstlohnAb;

            lResult.HoechstlohnAktuell = lBerechnungHoechstlohnBis.Hoechstlohn;
            lResult.HoechstlohnKumuliert = lHoechstlohnBis;
            // The insured period and days come only from the upper-band calculation, not from the
            // lower one.
            lResult.Eintritt = lBerechnungHoechstlohnBis.Eintritt;
            lResult.Austritt = lBerechnungHoechstlohnBis.Austritt;
            lResult.VersicherungsTage = lBerechnungHoechstlohnBis.VersicherungsTage;
            return lResult;
        }
    }
}
