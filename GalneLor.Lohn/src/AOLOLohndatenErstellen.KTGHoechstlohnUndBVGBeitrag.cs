/*
 * Builds two parts of an employee's payroll run: the cumulated lower and upper salary limits of an
 * insurance detail, and the BVG contribution lines with their base records. GetKTGHoechstlohn
 * moves the entry date past the last final settlement, and separately past the last insurance-code
 * change. It then calls CalcHoechstgrenzeKumuliert once for the band from zero to LohnAb and once
 * for LohnAb to LohnBis, adding amounts already stored for earlier months in regular runs without
 * annual pay. LohndatenBVGBeitragBerechnen walks the employee's BVG insurance lines and sums the
 * run's BVG-liable pay as basis. It takes fixed amounts from the employee's insurance record or
 * from a tariff calculation, then emits at most one pay line per insurance line and, for
 * calculated contributions, basis and salary records. The first method logs errors and returns
 * what it has computed, while the second logs them and rethrows.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Returns the cumulated lower limit (band from zero to LohnAb) and upper limit (band from
        /// LohnAb to LohnBis) for one employee and insurance detail, with the entry, exit and
        /// insured days of the upper-limit calculation. In regular runs without annual pay, the
        /// stored sums for earlier months are added to the current limits, so the result is a
        /// running total. Otherwise the current calculation is returned as is. pVersicherungsTage
        /// goes unchanged to both limit calculations.
        /// </summary>
        public static AALStrukHoechstlohnKTGundUVGZ GetKTGHoechstlohn(AOMandantLohnContextCore pContextMandantLohn, int pLohnlaufTyp, int pJahr, int pPeriodeID, int pArtDerLohnzahlung,
                                                                      int pMitarbeiterID, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungDetail,
                                                                      AMAMOLOLohnart pBeitragZeileLohnart, DateTime? pEintritt, DateTime? pAustritt, int? pVersicherungsTage = null)
        {
            // This object is filled only after the try block, so even after a logged exception the
            // caller gets an object built from the variables below.
            var hoechstLohndaten = new AALStrukHoechstlohnKTGundUVGZ();

            // Two start dates are kept. eintritt is moved past the last final settlement and
            // drives both limit calculations. eintrittOriginal is moved past the last
            // insurance-code change and only picks the month for the stored sums.
            var eintritt = pEintritt;
            var eintrittOriginal = pEintritt;
            var austritt = pAustritt;
            DateTime? letztesEndAbschlussDatum = null;
            DateTime? versicherungCodeWechselDatum = null;
            var versicherungCodeWechsel = new AALStrukUVGCodeWechsel();
            // Holds the result for the band from zero to LohnAb. It stays the freshly created
            // object when LohnAb is not positive, and its Hoechstlohn is still written to
            // UntereGrenzeKumuliertAktuell.
            var hoechstlohnberechnungUntereGrenzekumuliertAktuell = new AALStrukHoechstlohnBerechnung();
            var untereGrenze = 0.0M;
            // Holds the result for the band from LohnAb to LohnBis. Its Eintritt, Austritt and
            // VersicherungsTage are the ones returned, so they come from this object's initial
            // state when LohnBis is not positive.
            var hoechstlohnberechnung = new AALStrukHoechstlohnBerechnung();
            var hoechstlohnberechnungSummeHoechstlohn = 0.0M;
            bool hoechstLohnAktiv = false;
            // Passed unchanged to the code-change lookup below.
            var anzeigeCodeChangeAktiv = 5;

            // Every lookup and calculation runs inside this try, so a failure in any of them ends
            // the steps that follow it.
            try
            {
                // Es muss immer die UVG-Abrechnungsperiode abgefragt werden, weil Monatslohn und Stundenlohn bereits bei diesem Eintritt
                // ermittelt wird
                if (pLohnlaufTyp == (short)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                {
                    // In a regular run (10) with non-annual pay, the start date is moved to the day
                    // after the last final settlement, so periods already settled are not counted
                    // twice.
                    if (pArtDerLohnzahlung != (short)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                    {
                        // Letztes UVG-End-Abrechnungsdatum aus MA-Lohndaten holen
                        letztesEndAbschlussDatum = AMADBLOLohndatenMitarbeiter.GetLetztesEndAbrechungsdatumPlusEins(pContextMandantLohn, pJahr, pPeriodeID, pMitarbeiterID);                       
                        if (letztesEndAbschlussDatum != null)
                        {
                            if (eintritt != null && letztesEndAbschlussDatum != null)
                            {
                                if (eintritt < letztesEndAbschlussDatum)
                                {                                    
                                    // Only a later date replaces the entry. For example, an entry
                                    // earlier than the day after the last final settlement becomes
                                    // that day, while an entry after it is kept. A null entry
                                    // stays null.
                                    eintritt = letztesEndAbschlussDatum;
                                }
                            }
                        }
                    }
                }

                // VersicherungCodeWechsel: Abfragen ob es ein Endabrechnungsdatum für pVersicherungDetail.AMAVEDCodeNr gibt.
                versicherungCodeWechselDatum = AMADBLOLohndatenMitarbeiterVersicherung.GetLetzterVersicherungsCodeWechselDatum(pContextMandantLohn, pJahr, pPeriodeID, pMitarbeiterID, pVersicherungDetail, anzeigeCodeChangeAktiv);
                // The code-change date is looked up for every run type and pay kind, unlike the
                // settlement date above.
                if (versicherungCodeWechselDatum != null)
                {
                    if (eintrittOriginal != null && versicherungCodeWechselDatum != null)
                    {
                        if (eintrittOriginal < versicherungCodeWechselDatum)
                        {   
                            // The same rule applies as for eintritt: the later of the original
                            // entry and the code-change date wins.
                            eintrittOriginal = versicherungCodeWechselDatum;
                        }
                    }
                }

                // A null or non-positive LohnAb means there is no lower limit, so untereGrenze
                // becomes 0.
                if (pVersicherungDetail.AMAVEDLohnAb.GetValueOrDefault() > 0)
                {
                    // The lower band runs from 0 to LohnAb, using the possibly moved eintritt and
                    // the given exit.
                    hoechstlohnberechnungUntereGrenzekumuliertAktuell = CalcHoechstgrenzeKumuliert(pContextMandantLohn, eintritt, austritt
                                                                                       , pJahr, pPeriodeID, pArtDerLohnzahlung, 0, pVersicherungDetail.AMAVEDLohnAb.GetValueOrDefault(), pVersicherungsTage);

                    // In a regular run without annual pay, the stored lower-limit sum up to the
                    // month of eintrittOriginal is added. For example, a current cumulated limit
                    // of 1,000 plus a stored sum of 2,000 gives untereGrenze 3,000. A null
                    // eintrittOriginal becomes default(DateTime), so month 1 is used. Annual pay
                    // in a regular run, and every other run type, take the current value alone.
                    if (pLohnlaufTyp == (short)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                    { 
                        // Es geht hier um den 10er Korrektur-Lohnlauf, wir dürfen nicht von monatlich auf Jahreslohn hochrechnen,
                        // Stundenlohn kann im 10er ohnehin nicht  
                        if (pArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                        {
                            untereGrenze = hoechstlohnberechnungUntereGrenzekumuliertAktuell.Hoechstlohn;
                        }
                        else
                        {
                            // Ermitteln ob es für die UVG nötig ist eine Korrektur bei der Höchstgrenze zu berücksichtigen,
                            // denn auch dann werden noch Wechselkorrekturen ausgerechnet.
                            var summeUntereGrenzeBisUndMitAktuellenMonat = AMADBLOLohndatenVersicherungHL.SumUntereGrenze(pContextMandantLohn, pMitarbeiterID, pVersicherung
                                                                                                                           , pVersicherungDetail, null, pJahr, eintrittOriginal.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());
                            // Jetzt wird abgeglichen, ob es vorher schon Korrekturen gab
                            untereGrenze = hoechstlohnberechnungUntereGrenzekumuliertAktuell.Hoechstlohn + summeUntereGrenzeBisUndMitAktuellenMonat;
                        }
                    }
                    else
                    {
                        untereGrenze = hoechstlohnberechnungUntereGrenzekumuliertAktuell.Hoechstlohn;
                    }
                }
                else
                {
                    untereGrenze = 0;
                }

                // A null or non-positive LohnBis switches the maximum off: HoechstLohnAktiv is
                // false and the cumulated maximum is 0.
                if (pVersicherungDetail.AMAVEDLohnBis.GetValueOrDefault() > 0)
                {
                    hoechstLohnAktiv = true;
                    // The upper band starts at LohnAb (0 when unset) and ends at LohnBis, so it
                    // begins where the lower band computed above ends.
                    hoechstlohnberechnung = CalcHoechstgrenzeKumuliert(pContextMandantLohn, eintritt, austritt
                                                                       , pJahr, pPeriodeID, pArtDerLohnzahlung, pVersicherungDetail.AMAVEDLohnAb.GetValueOrDefault(), pVersicherungDetail.AMAVEDLohnBis.GetValueOrDefault(), pVersicherungsTage);

                    // This mirrors the lower-limit branch. Only regular runs without annual pay
                    // add the stored maximum-salary sum up to the month of eintrittOriginal, keyed
                    // by the calculation-salary pay type of the contribution line's pay type.
                    if (pLohnlaufTyp == (short)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                    {                        
                        if (pArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                        {
                            hoechstlohnberechnungSummeHoechstlohn = hoechstlohnberechnung.Hoechstlohn;
                        }
                        else
                        {
                            // Ermitteln ob es für die UVG nötig ist eine Korrektur bei der Höchstgrenze zu berücksichtigen,
                            // denn auch dann werden noch Wechselkorrekturen ausgerechnet.
                            var summeHoechstlohnBisUndMitAktuellenMonat = AMADBLOLohndatenVersicherungHL.SumHoechstlohn(pContextMandantLohn, pMitarbeiterID, pVersicherung
                                                                                                                           , pVersicherungDetail, null, pJahr, eintrittOriginal.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());
                            // Jetzt wird abgeglichen, ob es vorher schon Korrekturen gab
                            hoechstlohnberechnungSummeHoechstlohn = hoechstlohnberechnung.Hoechstlohn + summeHoechstlohnBisUndMitAktuellenMonat;
                        }
                    }
                    else
                    {
                        hoechstlohnberechnungSummeHoechstlohn = hoechstlohnberechnung.Hoechstlohn;
                    }
                }
                else
                {
                    hoechstLohnAktiv = false;
                    hoechstlohnberechnungSummeHoechstlohn = 0;
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown. The result is still assembled from
                // whatever the variables held when the exception happened, so a failed lookup
                // yields initial values rather than an exception.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }
            // UntereGrenzeKumuliertAktuell is the current lower band alone, while
            // UntereGrenzeKumuliert includes the stored earlier sums. HoechstlohnAktuell and
            // HoechstlohnKumuliert follow the same split for the upper band.
            hoechstLohndaten.HoechstLohnAktiv = hoechstLohnAktiv;
            hoechstLohndaten.UntereGrenzeKumuliertAktuell = hoechstlohnberechnungUntereGrenzekumuliertAktuell.Hoechstlohn;
            hoechstLohndaten.UntereGrenzeKumuliert = untereGrenze;
            hoechstLohndaten.HoechstlohnAktuell = hoechstlohnberechnung.Hoechstlohn;
            hoechstLohndaten.HoechstlohnKumuliert = hoechstlohnberechnungSummeHoechstlohn;
            // Entry, exit and insured days come only from the upper-band calculation, never from
            // the lower one.
            hoechstLohndaten.Eintritt = hoechstlohnberechnung.Eintritt;
            hoechstLohndaten.Austritt = hoechstlohnberechnung.Austritt;
            hoechstLohndaten.VersicherungsTage = hoechstlohnberechnung.VersicherungsTage;

            return hoechstLohndaten;
        }

        /// <summary>
        /// Builds the BVG contribution pay lines of one employee in one run and, for calculated
        /// contributions, the BVG basis and BVG salary base records. Each BVG insurance line is
        /// handled on its own: fixed contributions come from the employee's insurance record, and
        /// calculated ones come from the tariff calculation with cumulated bases. pKorrektur only
        /// affects fixed contributions, which then produce no line. Returns copies of the collected
        /// lists and rethrows exceptions.
        /// </summary>
        private static AALStrukLohndatenBerechnung LohndatenBVGBeitragBerechnen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter
                                                                              , List<AMAMOLOLohndatenMitarbeiterVersicherung> pListLohndatenMitarbeiterVersicherung, List<AMAMOLOLohndatenLA> pListLohdatenLA
                                                                              , DateTime? pEintritt, DateTime? pAustritt, bool pKorrektur)
        {
            // Used as the 100 percent total: the employer share is 100 minus the employee share,
            // so an employee share of 40 gives an employer share of 60.
            var pRundungsmultiplikator = 100;

            var eintritt = pEintritt;
            var austritt = pAustritt;
            // Collected across all BVG insurance lines and copied into the result at the end.
            var listLohndatenLA = new List<AMAMOLOLohndatenLA>();
            var listLohndatenBasen = new List<AMAMOLOLohndatenBasen>();
            var result = new AALStrukLohndatenBerechnung();
            IEnumerable<AMAMOLOLohndatenMitarbeiterVersicherung> filteredLohndatenMitarbeiterVersicherung = null;
            AMAMOLOLohndatenBasen tempLohndatenBVGBasis = null;
            AMAMOLOLohndatenBasen tempLohndatenLohn = null;
            AMAMOLOLohnart versicherungLohnart = null;
            var tempBerechnungBetragAN = 0.0M;
            var tempBerechnungAnsatzAN = 0.0M as decimal?;
            decimal? bvgAnteilANVomTotal = null;
            decimal? bvgAnteilAGVomTotal = null;
            var tempBerechnungBetragAG = 0.0M;
            var tempBerechnungAnsatzAG = 0.0M as decimal?;

            var tempBerechnungBVGBeitragsArt = 0;
            // Set by the tariff calculation. True means the tariff resolved to a fixed amount,
            // which is then treated like a fixed contribution for BVGLohn, base quantity and
            // rates.
            bool? tempBerechnungBVGDetail_FixerBeitrag = null;
            decimal? tempberechnungBetragAN = null;
            decimal? tempberechnungBetragAG = null;
            decimal? tempberechnungBetragDritte = null;
            decimal? tempBerechnungberechnungBeitragAN = null;
            decimal? tempBerechnungberechnungBeitragAG = null;
            var tempBerechnungBVGBasis = 0.0M;
            var tempberechnungBetragBasis = 0.0M;
            decimal? tempBerechnungBVGLohn = null;
            var tempBerechnungBVGLohnKumuliert = 0.0M;

            // korrektur marks a fixed contribution in a correction call, and
            // gleichOderUeberBurgergrenze zeroes the booked amounts of a fixed contribution line.
            // Both are reset for each insurance line.
            bool korrektur = false;
            bool gleichOderUeberBurgergrenze = false;

            try
            {
                // Without employee payroll data no BVG line is processed, and the result gets
                // empty lists.
                if (pLohndatenMitarbeiter != null)
                {
                    // Versicherungsart BVG holen um die genaue Versicherungszeile heranzuziehen
                    if (pListLohndatenMitarbeiterVersicherung != null)
                    {
                        // Only insurance lines of type BVG are processed. A null list leaves the
                        // filter null, and the loop below then runs over an empty sequence.
                        filteredLohndatenMitarbeiterVersicherung = pListLohndatenMitarbeiterVersicherung.Where(w => w.AMALVVersicherungsArt == (byte)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG);
                    }

                    foreach (var versicherung in filteredLohndatenMitarbeiterVersicherung ?? Enumerable.Empty<AMAMOLOLohndatenMitarbeiterVersicherung>())
                    {
                        // Per-line amounts, rates and bases are reset so that values from one BVG
                        // insurance line do not add to the next.
                        korrektur = false;
                        gleichOderUeberBurgergrenze = false;
                        tempBerechnungBVGBasis = 0.0M;
                        tempberechnungBetragBasis = 0.0M;
                        tempBerechnungBVGLohnKumuliert = 0.0M;
                        tempberechnungBetragAN = null;
                        tempberechnungBetragAG = null;
                        tempberechnungBetragDritte = null;
                        tempBerechnungAnsatzAN = 0.0M;
                        tempBerechnungAnsatzAG = 0.0M;
                        tempBerechnungBetragAN = 0.0M;
                        tempBerechnungBetragAG = 0.0M;

                        // Insurance and insurance detail are loaded by the line's year and IDs.
                        // The line is skipped unless both the detail and the employee record below
                        // exist.
                        var versicherungsTmp = GetVersicherung(pContextMandantLohn, versicherung.AMAVEJahr, versicherung.AMAVEVersicherungID);
                        var versicherungsDetailTmp = GetVersicherungDetail(pContextMandantLohn, versicherung.AMAVEJahr, versicherung.AMAVEVersicherungID, versicherung.AMAVEDVersicherungDetailID);
                        // The employee's insurance record is looked up by year, employee ID,
                        // insurance ID and detail ID. It supplies the fixed amounts and is passed
                        // into the tariff input.
                        var mitarbeiterVersicherungTmp = AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterVersicherung()
                                                                                                                       {
                                                                                                                           AMAKJJahr = versicherung.AMAVEJahr,
                                                                                                                           AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                                                                                                           AMAVEVersicherungID = versicherung.AMAVEVersicherungID,
                                                                                                                           AMAVEDVersicherungDetailID = versicherung.AMAVEDVersicherungDetailID
                                                                                                                       });

                        if (versicherungsDetailTmp != null && mitarbeiterVersicherungTmp != null)
                        {
                            // A missing BeitragsArt counts as 0.
                            tempBerechnungBVGBeitragsArt = versicherungsDetailTmp.AMAVEDBVGBeitragsArt ?? 0;
                            // The BVG basis is the sum of the run's pay lines whose pay type is
                            // gross pay or other supplement and is flagged BVG-liable. Lines
                            // without a pay type are left out, and an empty selection gives 0. The
                            // same basis is computed for every BVG insurance line.
                            tempBerechnungBVGBasis = Convert.ToDecimal(pListLohdatenLA.Where(x => (x.Lohnart != null && ((x.Lohnart.AMALALohnartTyp == (byte)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (byte)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && x.Lohnart.AMALABVGPflichtig == true)))
                                                                                                     .Sum(s => s.AMALLBetrag));

                            // The contribution pay type comes from the detail's LANr for the run's
                            // year. It is used for the emitted line, the existence check and the
                            // cumulated bases.
                            versicherungLohnart = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, versicherungsDetailTmp.AMAVEDLANr ?? 0);

                            // Berechnung nach Satztabelle
                            if (tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag)
                            {
                                // In a correction call a fixed contribution is not recalculated:
                                // korrektur is set, and no rounding, zeroing or pay line follows
                                // for it.
                                if (pKorrektur == false)
                                {
                                    // Fixed contributions carry no percentage rate, so both rates
                                    // are shown empty.
                                    tempBerechnungAnsatzAN = null;
                                    tempBerechnungAnsatzAG = null;
                                    bvgAnteilANVomTotal = Convert.ToDecimal(versicherungsDetailTmp.AMAVEDBVGAnteilANVomTotal);
                                    bvgAnteilAGVomTotal = pRundungsmultiplikator - bvgAnteilANVomTotal;

                                    // Only the regular run (10) takes the fixed amounts from the
                                    // employee's insurance record; every other run type sets all
                                    // three amounts to zero.
                                    if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                    {
                                        if (tempBerechnungAnsatzAN == 0)
                                        {
                                            tempberechnungBetragAN = 0.0M;
                                            tempberechnungBetragAG = mitarbeiterVersicherungTmp.AMAMVBVGFixerBetragAG;
                                            tempberechnungBetragDritte = mitarbeiterVersicherungTmp.AMAMVBVGFixerBetragDritte;
                                        }
                                        else
                                        {
                                            // Takes the employee's fixed AN amount and derives the
                                            // employer amount from it through
                                            // CalcBVGBeitragArbeitgeber with the detail. The
                                            // third-party amount is taken as stored.
                                            tempberechnungBetragAN = mitarbeiterVersicherungTmp.AMAMVBVGFixerBetragAN;
                                            tempberechnungBetragAG = CalcBVGBeitragArbeitgeber(mitarbeiterVersicherungTmp.AMAMVBVGFixerBetragAN, versicherungsDetailTmp);
                                            tempberechnungBetragDritte = mitarbeiterVersicherungTmp.AMAMVBVGFixerBetragDritte;
                                        }

                                        // Ist der MA-Lohndaten-Kopf im Jahreslohn muss an dieser Stelle in den Monatslohn verdichtet werden
                                        // WICHTIG!!!Reihenfolge ist wichtig, hier in den Monatslohn wandeln
                                        if (pLohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                                        {
                                            // For annual pay, all three amounts go through
                                            // CalcJahresBeitrag before the pro-rata step, so
                                            // CalcFixerBetragProRata receives the converted AN and
                                            // AG amounts.
                                            tempberechnungBetragAN = AOUTools.CalcJahresBeitrag(tempberechnungBetragAN);
                                            tempberechnungBetragAG = AOUTools.CalcJahresBeitrag(tempberechnungBetragAG);
                                            tempberechnungBetragDritte = AOUTools.CalcJahresBeitrag(tempberechnungBetragDritte);
                                        }

                                        // Evtl gibt es von Anfang Jahr den BVG-Abzug noch nicht, er ist aber auf einen fixen Betrag
                                        // Aufteilung auf einzelne Personen gegeben, wenn hier dann ein Fehltag stattgefunden hat
                                        // muss proRata berechnet werden
                                        var berecnungFixerBeitragProRataIN = new AALStrukVersicherungFixerBetragProRataIN()
                                        {
                                            LohndatenKopf = pLohndatenKopf,
                                            LohndatenMitarbeiter = pLohndatenMitarbeiter,
                                            Mitarbeiter = new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID },
                                            VersicherungDetail = versicherungsDetailTmp,
                                            BeitragAN = tempberechnungBetragAN,
                                            BeitragAG = tempberechnungBetragAG
                                        };

                                        // The pro-rata step gets the run header, the employee
                                        // payroll data, a Mitarbeiter object carrying only the
                                        // employee ID, the detail, and the current AN and AG
                                        // amounts. The third-party amount is not passed.
                                        var berechnungVersicherungFixerBeitragProRata = CalcFixerBetragProRata(pContextMandantLohn, berecnungFixerBeitragProRataIN);

                                        // When the pro-rata result exists, it replaces both
                                        // amounts, and a null part becomes 0. A null result keeps
                                        // the amounts from above.
                                        if (berechnungVersicherungFixerBeitragProRata != null)
                                        {
                                            tempberechnungBetragAN = berechnungVersicherungFixerBeitragProRata.BeitragAN ?? 0;
                                            tempberechnungBetragAG = berechnungVersicherungFixerBeitragProRata.BeitragAG ?? 0;
                                        }
                                    }
                                    else
                                    {
                                        // Non-regular runs book zero fixed amounts, and the check
                                        // further down also marks these lines so both booked
                                        // amounts stay 0.
                                        tempberechnungBetragAN = 0.0M;
                                        tempberechnungBetragAG = 0.0M;
                                        tempberechnungBetragDritte = 0.0M;
                                    }
                                }
                                else
                                {
                                    korrektur = true;
                                }
                            }
                            // Berechnung nach "Versicherungstarif"
                            else if (tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                            {
                                // in Ergänzung zur "SatzTabelle" ist in diesem Modus noch ein "BVGBasisKumuliert" Sum(BVGBasis) mitzugeben, da der
                                // MA ja vielleicht mehre Anstellungen hat und da das aliquotierte Total!! gerechnet wird muss die Basis total pro Kumuliert abgefragt werden
                                var bvgBasenKumuliert = GetBVGBasenKumuliertNEU(pContextMandantLohn, pLohndatenKopf.AMALKLohnlaufTyp ?? 0, pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID
                                                                                , pLohndatenMitarbeiter.AMAMIMitarbeiterID, pLohndatenMitarbeiter.AMALMEinAustrittID ?? 0
                                                                                , versicherungsTmp, versicherungsDetailTmp, versicherungLohnart, eintritt, austritt);

                                // GetBVGBasenKumuliertNEU supplies the cumulated basis and salary.
                                // These go into the tariff input next to the current run's basis
                                // computed above.
                                tempberechnungBetragBasis = bvgBasenKumuliert.BetragBasis;
                                tempBerechnungBVGLohnKumuliert = bvgBasenKumuliert.BetragLohn;

                                var vdiBerechnungIN = new AALStrukVersicherungBVGBerechnungGemaessTarifIN()
                                {
                                    Eintritt = eintritt,
                                    Austritt = austritt,
                                    LohndatenKopf = pLohndatenKopf,
                                    LohndatenMitarbeiter = pLohndatenMitarbeiter,
                                    MitarbeiterVersicherung = mitarbeiterVersicherungTmp,
                                    Lohnart = versicherungLohnart,
                                    VersicherungDetail = versicherungsDetailTmp,
                                    BVGBasis = tempBerechnungBVGBasis,
                                    BVGBasisKumuliert = tempberechnungBetragBasis,
                                    BVGLohnKumuliert = tempBerechnungBVGLohnKumuliert
                                };

                                // The tariff calculation returns the employee and employer
                                // contributions, the BVG salary, the percentage rates, and whether
                                // the tariff resolved to a fixed amount.
                                var vdiBerechnung = CalcBVGBeitragArbeitnehmerAnhandTarifMitJahresAusgleich(pContextMandantLohn, vdiBerechnungIN);
                                tempBerechnungBVGDetail_FixerBeitrag = vdiBerechnung.BVGDetail_FixerBeitrag;
                                tempBerechnungBVGLohn = vdiBerechnung.BVGLohn;
                                tempBerechnungberechnungBeitragAN = vdiBerechnung.BVGBeitragAN;
                                tempBerechnungberechnungBeitragAG = vdiBerechnung.BVGBeitragAG;

                                // Rates are shown only for a percentage tariff. A fixed tariff
                                // amount shows none, as a fixed contribution does.
                                if (tempBerechnungBVGDetail_FixerBeitrag == false)
                                {
                                    tempBerechnungAnsatzAN = Convert.ToDecimal(vdiBerechnung.BVGBeitragANInProzent);
                                    tempBerechnungAnsatzAG = Convert.ToDecimal(vdiBerechnung.BVGBeitragAGInProzent);
                                }
                                else
                                {
                                    tempBerechnungAnsatzAN = null;
                                    tempBerechnungAnsatzAG = null;
                                }

                                // Uses the same 100-minus split as for fixed contributions.
                                bvgAnteilANVomTotal = Convert.ToDecimal(versicherungsDetailTmp.AMAVEDBVGAnteilANVomTotal);
                                bvgAnteilAGVomTotal = pRundungsmultiplikator - bvgAnteilANVomTotal;
                            }

                            if (korrektur == false)
                            {
                                // For fixed contributions, and for tariffs resolved to a fixed
                                // amount, the BVG salary shown is the run's basis itself.
                                if (tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag || tempBerechnungBVGDetail_FixerBeitrag == true)
                                {
                                    tempBerechnungBVGLohn = tempBerechnungBVGBasis;
                                }

                                // Rounding uses the amounts from the branch that produced them:
                                // fixed amounts from the employee record or pro-rata step,
                                // calculated amounts from the tariff result. Null becomes 0 first.
                                if (tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag)
                                {
                                    tempBerechnungBetragAN = AOUTools.Rundung(tempberechnungBetragAN ?? 0.0M);
                                    tempBerechnungBetragAG = AOUTools.Rundung(tempberechnungBetragAG ?? 0.0M);
                                }
                                else if (tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                                {
                                    tempBerechnungBetragAN = AOUTools.Rundung(tempBerechnungberechnungBeitragAN ?? 0.0M);
                                    tempBerechnungBetragAG = AOUTools.Rundung(tempBerechnungberechnungBeitragAG ?? 0.0M);
                                }
                            }

                            // For fixed contributions in a regular run, the booked amounts are
                            // zeroed when CheckExist reports an existing pay line with this pay
                            // type for the employee in the run. In every other run type they are
                            // always zeroed.
                            if (korrektur == false && tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag)
                            {
                                if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                {
                                    if (AMADBLOLohndatenLA.CheckExist(pContextMandantLohn, pLohndatenKopf, pLohndatenMitarbeiter, pLohndatenMitarbeiter.AMAMIMitarbeiterID, versicherungLohnart.AMALALohnartNr) > 0)
                                    {
                                        gleichOderUeberBurgergrenze = true;
                                    }
                                }
                                else
                                {
                                    gleichOderUeberBurgergrenze = true;
                                }
                            }

                            // Erstellen der Lohndatenzellen wenn korrektur nicht aktiv ist
                            if (versicherungLohnart != null && korrektur == false)
                            {
                                // One pay line is built per insurance line when a contribution pay
                                // type exists and no correction is pending. Its keys come from the
                                // run header and the employee.
                                var lohndatenMitarbeiterVersicherung = new AMAMOLOLohndatenLA();

                                lohndatenMitarbeiterVersicherung.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                lohndatenMitarbeiterVersicherung.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                lohndatenMitarbeiterVersicherung.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                lohndatenMitarbeiterVersicherung.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                                // The pay-type number is taken from the detail's LANr directly, or
                                // 0 when unset.
                                lohndatenMitarbeiterVersicherung.AMALALohnartNr = versicherungsDetailTmp.AMAVEDLANr ?? 0;
                                lohndatenMitarbeiterVersicherung.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                lohndatenMitarbeiterVersicherung.Lohnart = versicherungLohnart;

                                if (lohndatenMitarbeiterVersicherung.Lohnart != null)
                                {
                                    lohndatenMitarbeiterVersicherung.AMALALohnartTyp = lohndatenMitarbeiterVersicherung.Lohnart.AMALALohnartTyp;
                                }

                                // The base quantity is left empty for fixed contributions and for
                                // a zero BVG salary. For example, a tariff BVG salary of 0 shows
                                // no base, while 5,000 is shown as the base.
                                if (tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag || tempBerechnungBVGDetail_FixerBeitrag == true)
                                {
                                    lohndatenMitarbeiterVersicherung.AMALLMengeBasis = null;
                                }
                                else
                                {
                                    if (tempBerechnungBVGLohn == 0.0M)
                                    {
                                        lohndatenMitarbeiterVersicherung.AMALLMengeBasis = null;
                                    }
                                    else
                                    {
                                        lohndatenMitarbeiterVersicherung.AMALLMengeBasis = tempBerechnungBVGLohn;
                                    }
                                }

                                // Darstellung
                                lohndatenMitarbeiterVersicherung.AMALLAnsatz = tempBerechnungAnsatzAN;
                                // Both shares of the total are stored on the line as double
                                // values, next to the rates.
                                lohndatenMitarbeiterVersicherung.AMALLBVGAnteilANVomTotal = Convert.ToDouble(bvgAnteilANVomTotal);

                                // A zeroed fixed line keeps its rates and shares but books 0 for
                                // the employee. Otherwise the rounded employee contribution is
                                // booked negated as a deduction, so 250.00 becomes -250.00.
                                if (tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag && gleichOderUeberBurgergrenze == true)
                                {
                                    lohndatenMitarbeiterVersicherung.AMALLBetrag = 0.0M;
                                }
                                else
                                {
                                    lohndatenMitarbeiterVersicherung.AMALLBetrag = tempBerechnungBetragAN * -1;
                                }

                                lohndatenMitarbeiterVersicherung.AMALLAnsatzAG = tempBerechnungAnsatzAG;
                                lohndatenMitarbeiterVersicherung.AMALLBVGAnteilAGVomTotal = Convert.ToDouble(bvgAnteilAGVomTotal);

                                if (tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag && gleichOderUeberBurgergrenze == true)
                                {
                                    lohndatenMitarbeiterVersicherung.AMALLBetragAG = 0.0M;
                                }
                                else
                                {
                                    // The employer amount is booked with a positive sign, unlike
                                    // the employee amount.
                                    lohndatenMitarbeiterVersicherung.AMALLBetragAG = tempBerechnungBetragAG;
                                }

                                // Lines other than calculated contributions are always kept, even
                                // with zero amounts. A calculated line is dropped only when it has
                                // no base and both amounts are 0.
                                if (tempBerechnungBVGBeitragsArt != (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                                {
                                    listLohndatenLA.Add(lohndatenMitarbeiterVersicherung);
                                }
                                else
                                {
                                    // Es muss geprüft werden ob die LA-Lohnart Betrag = 0 aufweist dann wird nichts gemacht
                                    if (lohndatenMitarbeiterVersicherung.AMALLMengeBasis == null
                                        && lohndatenMitarbeiterVersicherung.AMALLBetrag == 0.0M
                                        && lohndatenMitarbeiterVersicherung.AMALLBetragAG == 0.0M)
                                    {
                                        // todos nix
                                    }
                                    else
                                    {
                                        listLohndatenLA.Add(lohndatenMitarbeiterVersicherung);
                                    }
                                }

                                // Only calculated contributions produce base records. One holds
                                // the BVG basis under the pay type's calculation-basis pay type,
                                // and one holds the BVG salary under its calculation-salary pay
                                // type.
                                if (tempBerechnungBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                                {
                                    tempLohndatenBVGBasis = new AMAMOLOLohndatenBasen();
                                    tempLohndatenBVGBasis.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                    tempLohndatenBVGBasis.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                    tempLohndatenBVGBasis.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                    tempLohndatenBVGBasis.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                                    if (lohndatenMitarbeiterVersicherung.Lohnart != null)
                                    {
                                        tempLohndatenBVGBasis.AMALALohnartNr = lohndatenMitarbeiterVersicherung.Lohnart.AMALABerechnungsBasisLANr ?? 0;
                                    }
                                    tempLohndatenBVGBasis.AMAVEVersicherungID = versicherungsTmp.AMAVEVersicherungID;
                                    tempLohndatenBVGBasis.AMAVEDVersicherungDetailID = versicherungsDetailTmp.AMAVEDVersicherungDetailID;
                                    // UVG scope is left empty on BVG base records.
                                    tempLohndatenBVGBasis.AMALBUVGVersicherungsumfang = null;
                                    tempLohndatenBVGBasis.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                    tempLohndatenBVGBasis.Lohnart = GetLohnart(pContextMandantLohn, tempLohndatenBVGBasis.AMAKJJahr, tempLohndatenBVGBasis.AMALALohnartNr);
                                    tempLohndatenBVGBasis.Versicherung = versicherungsTmp;
                                    tempLohndatenBVGBasis.VersicherungDetail = versicherungsDetailTmp;
                                    // The basis record carries the run's BVG basis, not the
                                    // cumulated one.
                                    tempLohndatenBVGBasis.AMALBBetrag = tempBerechnungBVGBasis;

                                    // Once any base record for the same insurance and detail pair
                                    // is in the list, no further basis record is added for that
                                    // pair. A zero basis is never added.
                                    if (listLohndatenBasen.FindIndex(x => x.AMAVEVersicherungID == tempLohndatenBVGBasis.AMAVEVersicherungID && x.AMAVEDVersicherungDetailID == tempLohndatenBVGBasis.AMAVEDVersicherungDetailID) < 0)
                                    {
                                        if (tempBerechnungBVGBasis != 0.0M)
                                        {
                                            listLohndatenBasen.Add(tempLohndatenBVGBasis);
                                        }
                                    }

                                    tempLohndatenLohn = new AMAMOLOLohndatenBasen();
                                    tempLohndatenLohn.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                    tempLohndatenLohn.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                    tempLohndatenLohn.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                    tempLohndatenLohn.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                                    if (lohndatenMitarbeiterVersicherung.Lohnart != null)
                                    {
                                        tempLohndatenLohn.AMALALohnartNr = lohndatenMitarbeiterVersicherung.Lohnart.AMALABerechnungsLohnLANr ?? 0;
                                    }
                                    tempLohndatenLohn.AMAVEVersicherungID = versicherungsTmp.AMAVEVersicherungID;
                                    tempLohndatenLohn.AMAVEDVersicherungDetailID = versicherungsDetailTmp.AMAVEDVersicherungDetailID;
                                    tempLohndatenLohn.AMALBUVGVersicherungsumfang = null;
                                    tempLohndatenLohn.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                    tempLohndatenLohn.Lohnart = GetLohnart(pContextMandantLohn, tempLohndatenLohn.AMAKJJahr, tempLohndatenLohn.AMALALohnartNr);
                                    tempLohndatenLohn.Versicherung = versicherungsTmp;
                                    tempLohndatenLohn.VersicherungDetail = versicherungsDetailTmp;
                                    // The salary record carries the BVG salary from the tariff
                                    // calculation or, for a tariff resolved to a fixed amount, the
                                    // run's basis.
                                    tempLohndatenLohn.AMALBBetrag = tempBerechnungBVGLohn;

                                    // Salary records are added without a duplicate check, but only
                                    // for a non-null, non-zero BVG salary.
                                    if (tempBerechnungBVGLohn != null)
                                    {
                                        if (tempBerechnungBVGLohn != 0.0M)
                                        {
                                            listLohndatenBasen.Add(tempLohndatenLohn);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (listLohndatenLA != null)
                {
                    // The result gets new list instances holding the collected entries.
                    result.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(listLohndatenLA);
                }

                if (listLohndatenBasen != null)
                {
                    result.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(listLohndatenBasen);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and passed on, so an error never yields empty or
                // partial lists.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                // A throw without an operand keeps the original stack trace for the caller.
                throw;
            }

            return result;
        }
    }
}
