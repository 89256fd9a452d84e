using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Report;
using System.Diagnostics;

namespace GalneLor.Lohn
    {
    public static partial class AOLOLohndatenErstellen
        {
        #region [BVG]

        public static AALStrukVersicherungBVGBerechnungGemaessTarifOUT CalcBVGBeitragArbeitnehmerAnhandTarifMitJahresAusgleich(AOMandantLohnContextCore pContextMandantLohn, AALStrukVersicherungBVGBerechnungGemaessTarifIN pStrukVersicherungBVGBerechnungGemaessTarifIN)
            {
            Int32 lOutCalcBVGMethode = -1;
            AALStrukVersicherungBVGBerechnungGemaessTarifOUT lOut = new AALStrukVersicherungBVGBerechnungGemaessTarifOUT();

            try
                {
                // If the input or any of the header, employee, insurance, detail or wage-type
                // objects is null, nothing is calculated and the default result object is
                // returned.
                if (
                    pStrukVersicherungBVGBerechnungGemaessTarifIN != null &&
                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf != null &&
                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter != null &&
                    pStrukVersicherungBVGBerechnungGemaessTarifIN.MitarbeiterVersicherung != null &&
                    pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail != null &&
                    pStrukVersicherungBVGBerechnungGemaessTarifIN.Lohnart != null
                   )
                    {
                    decimal? lOutBVGBeitragTotal = null;
                    decimal? lOutBVGBeitragAN = null;
                    decimal? lOutBVGBeitragAG = null;
                    double? lOutBVGBeitragTotalInProzent = null;

                    decimal? BVGEintrittsschwelleKumuliert = null;
                    decimal? BVGKoordinationsabzugKumuliert = null;
                    decimal? BVGMinVersicherterLohnKumuliert = null;
                    decimal? BVGMaxLohnKumuliert = null;
                    decimal? BVGMaxLohnSicherheitsfondsKumuliert = null;
                    decimal? BVGMaxHoeheVerwaltungskostenKumuliert = null;

                    decimal? lOutBVGVersicherten_Lohn = null;
                    decimal? lOutBVGVersicherten_Lohn_ANTeil = null;
                    decimal? lOutBVGVersicherter_Loh_AGTeil = null;

                    decimal? lInBVGBasis = null;
                    decimal? lInBVGBasisKumuliert = null;
                    decimal? lInBVGLohnKumuliert = null;

                    double? lInAN_VomTotal = pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail.AMAVEDBVGAnteilANVomTotal;
                    // The employer share is the complement of the employee percentage, e.g. AN 40
                    // gives AG 60. If the AN share is null, both shares are null and
                    // Convert.ToDecimal turns them into 0, so the split becomes zero.
                    double? lInAG_VomTotal = 100 - (pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail.AMAVEDBVGAnteilANVomTotal);

                    //Alter
                    Int32 lEmpfAlter = pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf.AMAKJJahr - pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMALMGeburtsdatum.GetValueOrDefault().Year;
                    AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau lEmpfGeschlecht;
                    // Only code 1 maps to Mann. Every other value, including 0, selects the Frau
                    // tariff.
                    if (pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMALMGeschlecht == 1)
                        {
                        lEmpfGeschlecht = AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.Mann;
                        }
                    else
                        {
                        lEmpfGeschlecht = AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.Frau;
                        }

                    //Lese das Versicherungsdetail anhand den Empfangsdaten
                    //wichtig, dass die Tarife auch in der Tarifvorlage parametriert sind...!
                    //sonst wird die entsprechende Lohnart nicht berechnet!
                    AMAMOLOVersicherungDetailBVG lEmpfVersicherungDetailBVG = AMADBLOVersicherungDetailBVG.SelectOne(
                        pContextMandantLohn,
                        pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail,
                        lEmpfGeschlecht,
                        lEmpfAlter);

                    //Wenn wir das Versicherungsdetail finden, dann
                    if (lEmpfVersicherungDetailBVG != null)
                        {
                        Boolean BVGIstPerSofortVersichert = false;

                        //Je nachdem ob für den Mitarbeiter Ausnahme-Grenzwerte gelten (z.B. temporäre Arbeiter) werden
                        //dessen Grenzwerte verwendet, ansonsten diejenigen aus dem Versicherungsdetail.
                        decimal? lEintrittsschwelle = null;
                        decimal? lKoordinationsabzug = null;
                        decimal? lMinVersicherterLohn = null;
                        decimal? lMinVersicherterLohnPM = null;
                        decimal? lMaxLohn = null;
                        decimal? lMaxLohnPM = null;
                        // A null flag counts as false, so the thresholds from the insurance detail
                        // are used.
                        if (pStrukVersicherungBVGBerechnungGemaessTarifIN.MitarbeiterVersicherung.AMAMVBVGAusnahmeGrenzwerte == true)
                            {
                            lEintrittsschwelle = pStrukVersicherungBVGBerechnungGemaessTarifIN.MitarbeiterVersicherung.AMAMVBVGEintrittsschwellePJ;
                            AOUTools.CalcMonatsBeitrag(lEintrittsschwelle, true);
                            lKoordinationsabzug = pStrukVersicherungBVGBerechnungGemaessTarifIN.MitarbeiterVersicherung.AMAMVBVGKoordinationsabzugPJ;
                            AOUTools.CalcMonatsBeitrag(lKoordinationsabzug, true);
                            lMinVersicherterLohn = pStrukVersicherungBVGBerechnungGemaessTarifIN.MitarbeiterVersicherung.AMAMVBVGMinVersicherterLohnPJ;
                            // Only the minimum wage and the maximum wage keep a monthly value.
                            // These are later used to decide whether a cap or floor applies at
                            // all.
                            lMinVersicherterLohnPM = AOUTools.CalcMonatsBeitrag(lMinVersicherterLohn, true);
                            lMaxLohn = pStrukVersicherungBVGBerechnungGemaessTarifIN.MitarbeiterVersicherung.AMAMVBVGMaxLohnPJ;
                            lMaxLohnPM = AOUTools.CalcMonatsBeitrag(lMaxLohn, true);
                            }
                        else
                            {
                            lEintrittsschwelle = pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail.AMAVEDBVGEintrittsschwellePJ;
                            AOUTools.CalcMonatsBeitrag(lEintrittsschwelle, true);
                            lKoordinationsabzug = pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail.AMAVEDBVGKoordinationsabzugPJ;
                            AOUTools.CalcMonatsBeitrag(lKoordinationsabzug, true);
                            lMinVersicherterLohn = pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail.AMAVEDBVGMinVersicherterLohnPJ;
                            lMinVersicherterLohnPM = AOUTools.CalcMonatsBeitrag(lMinVersicherterLohn, true);
                            lMaxLohn = pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail.AMAVEDBVGMaxLohnPJ;
                            lMaxLohnPM = AOUTools.CalcMonatsBeitrag(lMaxLohn, true);
                            }

                        //Die Tarife für Verwaltungskosten und die Sicherheitsfonds liegen auch im Versicherungsdetail.
                        decimal? lMaxLohnSicherheitsfonds = pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail.AMAVEDBVGMaxLohnSicherheitsfondsPJ;
                        decimal? lMaxLohnSicherheitsfondsPM = AOUTools.CalcMonatsBeitrag(lMaxLohnSicherheitsfonds, true);
                        decimal? lMaxVerwaltungskosten = pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail.AMAVEDBVGMaxVerwaltungskostenPJ;
                        AOUTools.CalcMonatsBeitrag(lMaxVerwaltungskosten, true);

                        //Nun muss ich aber die Pro Rata Berechnung anwenden.
                        AALStrukVersicherungBVGGrenzwerteProRataIN lInProRata = new AALStrukVersicherungBVGGrenzwerteProRataIN();
                        lInProRata.LohndatenKopf = pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf;
                        lInProRata.LohndatenMitarbeiter = pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter;
                        lInProRata.Mitarbeiter = new AMAMOLOMitarbeiter() {AMAMIMitarbeiterID = pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMAMIMitarbeiterID };
                        lInProRata.BVGProRataMethode = pStrukVersicherungBVGBerechnungGemaessTarifIN.VersicherungDetail.AMAVEDBVGProRataMethode;
                        lInProRata.BVGEintrittsschwellePJ = lEintrittsschwelle;
                        lInProRata.BVGKoordinationsabzugPJ = lKoordinationsabzug;
                        lInProRata.BVGMinVersicherterLohnPJ = lMinVersicherterLohn;
                        lInProRata.BVGMaxLohnPJ = lMaxLohn;
                        lInProRata.BVGMaxLohnSicherheitsfondsPJ = lMaxLohnSicherheitsfonds;
                        lInProRata.BVGMaxHoeheVerwaltungskostenPJ = lMaxVerwaltungskosten;
                        // Rounding of the limits is requested so that cumulated values are
                        // comparable with booked amounts.
                        lInProRata.BVGGrenzbetraegeRunden = true;
                        // If this returns null, all cumulated limits stay null. Caps are then
                        // compared against 0 and thresholds never block.
                        AALStrukVersicherungBVGGrenzwerteProRataOUT lOutProRata = CalcBVGProRata(pContextMandantLohn, lInProRata);
                        if (lOutProRata != null)
                            {
                            BVGEintrittsschwelleKumuliert = lOutProRata.BVGEintrittsschwelleKumuliert;
                            BVGKoordinationsabzugKumuliert = lOutProRata.BVGKoordinationsabzugKumuliert;
                            BVGMinVersicherterLohnKumuliert = lOutProRata.BVGMinVersicherterLohnKumuliert;
                            BVGMaxLohnKumuliert = lOutProRata.BVGMaxLohnKumuliert;
                            BVGMaxLohnSicherheitsfondsKumuliert = lOutProRata.BVGMaxLohnSicherheitsfondsKumuliert;
                            BVGMaxHoeheVerwaltungskostenKumuliert = lOutProRata.BVGMaxHoeheVerwaltungskostenKumuliert;
                            }

                        //Wir übergeben auch noch den altuellen Monatslohn BVG, aber auch das, was bisher kumuliert wurde.
                        lInBVGBasis = pStrukVersicherungBVGBerechnungGemaessTarifIN.BVGBasis;
                        lInBVGBasisKumuliert = pStrukVersicherungBVGBerechnungGemaessTarifIN.BVGBasisKumuliert;
                        lInBVGLohnKumuliert = pStrukVersicherungBVGBerechnungGemaessTarifIN.BVGLohnKumuliert;

                        //Kumulieren geht nun aber nur, wenn der Lohn pro Monat bestehen bleibt. Ändert sich der Lohn oder die Einstiegsdaten etc.
                        //dann muss mit dieser Methode nachgerechnet werden..
                        decimal? lInLohnProMonat = lInBVGBasis;
                        decimal? lInLohnProMonatKumuliert = lInBVGBasisKumuliert;
                        // If the basis or the cumulated basis is null, the total is null. Every
                        // lifted comparison with it is then false, so the threshold checks below
                        // treat the employee as insured at once.
                        decimal? lInLohnProMonatGesamt = lInLohnProMonat + lInLohnProMonatKumuliert;

                        //Zuerst prüfen, ob BVG Fixe oder Prozentuale Berechnung
                        if (lEmpfVersicherungDetailBVG.AMAVDBVGBeitragsart == (Int32)AMAMOLOVersicherungDetailBVG.AMAMOEnumBeitragsart.InProzent)
                            {
                            // Both sides are year-to-date values. The cumulated wage is compared
                            // with the threshold cumulated pro rata to this period, not with a
                            // monthly threshold.
                            if (lInLohnProMonatGesamt < BVGEintrittsschwelleKumuliert)
                                {
                                ///
                                ///Wenn der Monatslohn kleiner als die Eintrittschwelle ist....muss Korrektur angebracht werden, da schon beim letzten Verkauf die Lohnartennr -9 monatsweise verkauft wurde.
                                ///
                                BVGIstPerSofortVersichert = false;

                                //Uns interessieren hier nicht die BVG Lohnarten, sondern die Summen aller Verkaufsdaten in der Lohnart -9.
                                //Lohnart -9 wird verkauft mit Zufluss-01, Bezug-03 (hat Auswirkung auf die Pensionierung - Korrektur BVG-Lohn).
                                //Für die Korrektur interessieren uns nur die Lohnartendatensätze, welche in der Lohnart -9 verkauft wurden.
                                //So lese ich z.B. den BVG Zufluss und den BVG-Bezug im gleichen Monat...für die Aufrechnung.
                                //Beispiel: Mitarbeiter hat nur noch 10'000.- AHV Lohn. Bereits nach den 10'000 muss die BVG Versicherung signalisiert werden...daher gleiche Monatsberechnung.
                                //Lohnart -9 wird total im jeweiligen AHV rapportiert (Zufluss/Bezug), jedoch zweimal BVG. Daher ist für BVG-LohnMonat auch 2x (nicht pensioniert, pensioniert) BVG-Lohn AN+AG verkauft worden
                                //Daher muss die Berechnung sowohl für den BVG Zufluss-Monat wie auch den BVG Bezug Monat ausgeführt werden.

                                List<AMAMOLOLohndatenLA> lLSLohndatenLA = AMADBLOLohndatenLA.SelectAll(
                                    pContextMandantLohn,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf.AMAKJJahr,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.Eintritt.GetValueOrDefault().Month, 
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf.AMAAPPeriodeID,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMAMIMitarbeiterID, 
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.Lohnart.AMALALohnartNr, 
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault());

                                //Wenn GAV definierte BVG-Lohnart anhand manuell übergebene BVG-Lohnart anhand BVG GAV Tarif, dann
                                if (lLSLohndatenLA != null && lLSLohndatenLA.Count > 0)
                                    {
                                    //Der bisher kumulierte BVG-Lohn ist bekannt
                                    lOutBVGVersicherten_Lohn = lInBVGLohnKumuliert;

                                    //Von der L-Lohnart kommen ganz brav nach Global (aus Sicht AN, als Kreditor) positive (+) und negative(-) Beträge. Dies bedeutet, im Credit des AN werden die AN-AHV Beträge unter
                                    //der negativen(-) Tabelle geführt.
                                    //Im Gegensatz für den AG würde die AHV-AN-Zahlung jedoch unter positiver(+) Tabelle geführt werden, da dies eine Debitorbuchung wäre.
                                    decimal BVGSummeGesBetrag = lLSLohndatenLA.Sum(s => s.AMALLBetrag.GetValueOrDefault());
                                    decimal BVGSummeGesBetragAG = lLSLohndatenLA.Sum(s => s.AMALLBetragAG.GetValueOrDefault());
                                    //Korrektur NegativSaldo
                                    BVGSummeGesBetragAG *= -1;

                                    //Summe der bereits verbuchten BVG-Beiträge AN und AG
                                    lOutBVGBeitragTotal = Math.Abs(BVGSummeGesBetrag) + Math.Abs(BVGSummeGesBetragAG);

                                    if (lOutBVGBeitragTotal != 0)
                                        {
                                        // This is a percentage tariff, so the fixed flag is false
                                        // even for a pure correction.
                                        lOut.BVGDetail_FixerBeitrag = false;
                                        lOut.VersicherungDetailBVG = lEmpfVersicherungDetailBVG;
                                        // The reported wage is the cumulated BVG wage multiplied
                                        // by lOutCalcBVGMethode (-1), so it carries the opposite
                                        // sign.
                                        lOut.BVGLohn = lOutBVGVersicherten_Lohn * lOutCalcBVGMethode;
                                        lOut.BVGBeitragTotal = lOutBVGBeitragTotal;
                                        lOut.BVGBeitragAN = BVGSummeGesBetrag;
                                        lOut.BVGBeitragAG = BVGSummeGesBetragAG;
                                        if (lOutBVGVersicherten_Lohn.GetValueOrDefault() != 0)
                                            {
                                            // The percentage is booked amount over insured wage,
                                            // e.g. 150 / (3000 / 100) = 5. It is rounded to four
                                            // places and only computed for a non-zero wage, which
                                            // avoids division by zero.
                                            lOut.BVGBeitragANInProzent = Math.Round((Convert.ToDouble(Math.Abs(BVGSummeGesBetrag) / (lOutBVGVersicherten_Lohn.GetValueOrDefault() / 100))), 4);
                                            lOut.BVGBeitragAGInProzent = Math.Round((Convert.ToDouble(Math.Abs(BVGSummeGesBetragAG) / (lOutBVGVersicherten_Lohn.GetValueOrDefault() / 100))), 4);
                                            lOut.BVGBeitragTotalInProzent = lOut.BVGBeitragANInProzent + lOut.BVGBeitragAGInProzent;
                                            }
                                        }
                                    else
                                        {
                                        // When the bookings net to zero, there is nothing to
                                        // reverse, so an empty result is returned.
                                        lOut.BVGDetail_FixerBeitrag = null;
                                        lOut.VersicherungDetailBVG = null;
                                        lOut.BVGLohn = 0;
                                        lOut.BVGBeitragTotal = null;
                                        lOut.BVGBeitragAN = null;
                                        lOut.BVGBeitragAG = null;
                                        lOut.BVGBeitragTotalInProzent = null;
                                        lOut.BVGBeitragANInProzent = null;
                                        lOut.BVGBeitragAGInProzent = null;
                                        }
                                    }
                                else
                                    {
                                    //Sicherstellen, wir verkaufen keine falschen Daten
                                    lOut.BVGDetail_FixerBeitrag = null;
                                    lOut.VersicherungDetailBVG = null;
                                    lOut.BVGLohn = 0;
                                    lOut.BVGBeitragTotal = null;
                                    lOut.BVGBeitragAN = null;
                                    lOut.BVGBeitragAG = null;
                                    lOut.BVGBeitragTotalInProzent = null;
                                    lOut.BVGBeitragANInProzent = null;
                                    lOut.BVGBeitragAGInProzent = null;
                                    }
                                }
                            else
                                {
                                // When the threshold is reached, the contribution is computed from
                                // the cumulated wage in the block below.
                                BVGIstPerSofortVersichert = true;
                                }

                            if (BVGIstPerSofortVersichert == true)
                                {
                                //Der massgebende Lohn wird auf den kumulierten Maximallohn bzw. den maximalen Lohn für den Sicherheitsfonds begrenzt.
                                lOutBVGVersicherten_Lohn_ANTeil = lInLohnProMonatGesamt;
                                lOutBVGVersicherter_Loh_AGTeil = lInLohnProMonatGesamt;
                                // A cap applies only when the monthly limit is set and non-zero.
                                // The comparison itself uses the cumulated limit, so the cap grows
                                // with each period of the year.
                                if (lMaxLohnPM.HasValue && lMaxLohnPM != 0)
                                    {
                                    if (lOutBVGVersicherten_Lohn_ANTeil > BVGMaxLohnKumuliert.GetValueOrDefault())
                                        {
                                        lOutBVGVersicherten_Lohn_ANTeil = BVGMaxLohnKumuliert.GetValueOrDefault();
                                        }
                                    }
                                // The security fund has its own ceiling, so its base is capped
                                // separately from the wage used for savings, risk and
                                // administration.
                                if (lMaxLohnSicherheitsfondsPM.HasValue && lMaxLohnSicherheitsfondsPM != 0)
                                    {
                                    if (lOutBVGVersicherter_Loh_AGTeil > BVGMaxLohnSicherheitsfondsKumuliert.GetValueOrDefault())
                                        {
                                        lOutBVGVersicherter_Loh_AGTeil = BVGMaxLohnSicherheitsfondsKumuliert.GetValueOrDefault();
                                        }
                                    }

                                //Koordinationsabzug abziehen
                                decimal? lBVGKoordinierterLohn = lOutBVGVersicherten_Lohn_ANTeil - BVGKoordinationsabzugKumuliert;
                                // The security fund base is reduced by the same deduction as the
                                // main base.
                                decimal? lBVGKoordinierterLohnSicherheitsfonds = lOutBVGVersicherter_Loh_AGTeil.GetValueOrDefault() - BVGKoordinationsabzugKumuliert;

                                //Es wird mindestens der minimale versicherte Lohn angerechnet
                                if (lMinVersicherterLohnPM.HasValue && lMinVersicherterLohnPM != 0)
                                    {
                                    // The floor is applied to both bases together. After this
                                    // step, the security fund base equals the minimum insured wage
                                    // even if its own ceiling was lower.
                                    if (lBVGKoordinierterLohn < BVGMinVersicherterLohnKumuliert)
                                        {
                                        lBVGKoordinierterLohn = BVGMinVersicherterLohnKumuliert.GetValueOrDefault();
                                        lBVGKoordinierterLohnSicherheitsfonds = BVGMinVersicherterLohnKumuliert.GetValueOrDefault();
                                        }
                                    }

                                //Versicherter Lohn dieser Abrechnung: koordinierter Lohn abzüglich bisher kumulierter BVG-Lohn
                                lOutBVGVersicherten_Lohn = lBVGKoordinierterLohn - lInBVGLohnKumuliert;

                                // Missing rates count as 0 %, so a tariff without a component
                                // simply adds nothing.
                                double lBVGSatzSparen = lEmpfVersicherungDetailBVG.AMAVDBVGSparen.GetValueOrDefault();
                                double lBVGSatzRisiko = lEmpfVersicherungDetailBVG.AMAVDBVGRisiko.GetValueOrDefault();
                                double lBVGSatzVerwaltungskosten = lEmpfVersicherungDetailBVG.AMAVDBVGVerwaltungskosten.GetValueOrDefault();
                                double lBVGSatzSicherheitsfonds = lEmpfVersicherungDetailBVG.AMAVDBVGSicherheitsfonds.GetValueOrDefault();

                                /*
                                 * Die Berechnung ist konform mit Richtlinien für die BVG-Abrechnung anhand GAV Tarife.
                                 * Hintergrund: Ermittlung Risikoprämie => die in Rentenberechnung einbezogen wird
                                 *              und Altersguthaben Sparprämie, auf welche man ev. viele Jahre später Zugriff haben kann.
                                 */
                                decimal lBVGSparen = lBVGKoordinierterLohn.GetValueOrDefault() / 100 * System.Convert.ToDecimal(lBVGSatzSparen);
                                decimal lBVGRisiko = lBVGKoordinierterLohn.GetValueOrDefault() / 100 * System.Convert.ToDecimal(lBVGSatzRisiko);
                                decimal lBVGSicherheitsfonds = lBVGKoordinierterLohnSicherheitsfonds.GetValueOrDefault() / 100 * System.Convert.ToDecimal(lBVGSatzSicherheitsfonds);
                                decimal lBVGVerwaltungskosten = lBVGKoordinierterLohn.GetValueOrDefault() / 100 * System.Convert.ToDecimal(lBVGSatzVerwaltungskosten);

                                //Die Verwaltungskosten sind nach oben begrenzt
                                if (lMaxVerwaltungskosten.HasValue && lMaxVerwaltungskosten != 0 && lBVGVerwaltungskosten > BVGMaxHoeheVerwaltungskostenKumuliert)
                                    {
                                    lBVGVerwaltungskosten = BVGMaxHoeheVerwaltungskostenKumuliert.GetValueOrDefault();
                                    // The administration rate is derived back from the capped
                                    // amount, so the total percentage reflects the cap. It is
                                    // measured against the cumulated coordinated wage.
                                    lBVGSatzVerwaltungskosten = Convert.ToDouble(lBVGVerwaltungskosten / (lBVGKoordinierterLohn.GetValueOrDefault() / 100));
                                    }

                                lOutBVGBeitragTotal = lBVGSparen + lBVGRisiko + lBVGVerwaltungskosten + lBVGSicherheitsfonds;
                                // The total percentage is the plain sum of the four rates,
                                // including any recomputed administration rate.
                                lOutBVGBeitragTotalInProzent = lBVGSatzSparen + lBVGSatzRisiko + lBVGSatzVerwaltungskosten + lBVGSatzSicherheitsfonds;

                                //Die bereits verbuchten Beiträge abziehen, es darf nur die Differenz ausbezahlt werden
                                decimal? lBVGBeitragBisher = 0;
                                // This reads the same bookings as the below-threshold branch: same
                                // year, entry month, period, employee, wage type and entry/exit
                                // record.
                                List<AMAMOLOLohndatenLA> lLSLohndatenLA = AMADBLOLohndatenLA.SelectAll(
                                    pContextMandantLohn,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf.AMAKJJahr,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.Eintritt.GetValueOrDefault().Month,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf.AMAAPPeriodeID,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMAMIMitarbeiterID,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.Lohnart.AMALALohnartNr,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault());

                                if (lLSLohndatenLA != null && lLSLohndatenLA.Count > 0)
                                    {
                                    decimal BVGSummeGesBetrag = lLSLohndatenLA.Sum(s => s.AMALLBetrag.GetValueOrDefault());
                                    decimal BVGSummeGesBetragAG = lLSLohndatenLA.Sum(s => s.AMALLBetragAG.GetValueOrDefault());
                                    // Here the AG sum is not sign-flipped, because only its
                                    // absolute size is used for the deduction.
                                    lBVGBeitragBisher = Math.Abs(BVGSummeGesBetrag) + Math.Abs(BVGSummeGesBetragAG);
                                    }

                                // Only the difference between the year-to-date amount due and what
                                // is already booked is charged. It turns negative when earlier
                                // periods booked more, which yields a correction.
                                lOutBVGBeitragTotal = lOutBVGBeitragTotal - lBVGBeitragBisher;
                                lOutBVGBeitragTotalInProzent = Math.Round(lOutBVGBeitragTotalInProzent.GetValueOrDefault(), 4, MidpointRounding.AwayFromZero);

                                //Aufteilung AN/AG gemäss Definition im Versicherungsdetail.
                                lOutBVGBeitragAN = lOutBVGBeitragTotal.GetValueOrDefault() / 100 * System.Convert.ToDecimal(lInAN_VomTotal);
                                lOutBVGBeitragAG = lOutBVGBeitragTotal.GetValueOrDefault() / 100 * System.Convert.ToDecimal(lInAG_VomTotal);

                                lOut.BVGDetail_FixerBeitrag = false;
                                lOut.VersicherungDetailBVG = lEmpfVersicherungDetailBVG;
                                lOut.BVGLohn = lOutBVGVersicherten_Lohn;
                                lOut.BVGBeitragTotal = lOutBVGBeitragTotal;
                                lOut.BVGBeitragAN = lOutBVGBeitragAN;
                                lOut.BVGBeitragAG = lOutBVGBeitragAG;
                                lOut.BVGBeitragTotalInProzent = lOutBVGBeitragTotalInProzent;
                                if (lOutBVGVersicherten_Lohn.GetValueOrDefault() != 0)
                                    {
                                    // Per-party percentages are taken over this period's insured
                                    // wage and left unset when that wage is 0.
                                    lOut.BVGBeitragANInProzent = Math.Round(Convert.ToDouble(lOutBVGBeitragAN / (lOutBVGVersicherten_Lohn.GetValueOrDefault() / 100)), 4);
                                    lOut.BVGBeitragAGInProzent = Math.Round(Convert.ToDouble(lOutBVGBeitragAG / (lOutBVGVersicherten_Lohn.GetValueOrDefault() / 100)), 4);
                                    }
                                }
                            }
                        else if (lEmpfVersicherungDetailBVG.AMAVDBVGBeitragsart == (Int32)AMAMOLOVersicherungDetailBVG.AMAMOEnumBeitragsart.FixerBetrag)
                            {
                            if (lInLohnProMonatGesamt < BVGEintrittsschwelleKumuliert)
                                {
                                ///
                                ///Wenn der Monatslohn kleiner als die Eintrittschwelle ist....muss Korrektur angebracht werden, da schon beim letzten Verkauf die Lohnartennr -9 monatsweise verkauft wurde.
                                ///
                                BVGIstPerSofortVersichert = false;

                                //Uns interessieren hier nicht die BVG Lohnarten, sondern die Summen aller Verkaufsdaten in der Lohnart -9.
                                //Lohnart -9 wird verkauft mit Zufluss-01, Bezug-03 (hat Auswirkung auf die Pensionierung - Korrektur BVG-Lohn).
                                //Für die Korrektur interessieren uns nur die Lohnartendatensätze, welche in der Lohnart -9 verkauft wurden.
                                //So lese ich z.B. den BVG Zufluss und den BVG-Bezug im gleichen Monat...für die Aufrechnung.
                                //Beispiel: Mitarbeiter hat nur noch 10'000.- AHV Lohn. Bereits nach den 10'000 muss die BVG Versicherung signalisiert werden...daher gleiche Monatsberechnung.
                                //Lohnart -9 wird total im jeweiligen AHV rapportiert (Zufluss/Bezug), jedoch zweimal BVG. Daher ist für BVG-LohnMonat auch 2x (nicht pensioniert, pensioniert) BVG-Lohn AN+AG verkauft worden
                                //Daher muss die Berechnung sowohl für den BVG Zufluss-Monat wie auch den BVG Bezug Monat ausgeführt werden.

                                List<AMAMOLOLohndatenLA> lLSLohndatenLA = AMADBLOLohndatenLA.SelectAll(
                                    pContextMandantLohn,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf.AMAKJJahr,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.Eintritt.GetValueOrDefault().Month, 
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf.AMAAPPeriodeID, 
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMAMIMitarbeiterID, 
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.Lohnart.AMALALohnartNr, 
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault());

                                //Wenn GAV definierte BVG-Lohnart anhand manuell übergebene BVG-Lohnart anhand BVG GAV Tarif, dann
                                if (lLSLohndatenLA != null && lLSLohndatenLA.Count > 0)
                                    {
                                    //Von der L-Lohnart kommen ganz brav nach Global (aus Sicht AN, als Kreditor) positive (+) und negative(-) Beträge. Dies bedeutet, im Credit des AN werden die AN-AHV Beträge unter
                                    //der negativen(-) Tabelle geführt.
                                    //Im Gegensatz für den AG würde die AHV-AN-Zahlung jedoch unter positiver(+) Tabelle geführt werden, da dies eine Debitorbuchung wäre.
                                    decimal BVGSummeGesBetrag = lLSLohndatenLA.Sum(s => s.AMALLBetrag.GetValueOrDefault());
                                    decimal BVGSummeGesBetragAG = lLSLohndatenLA.Sum(s => s.AMALLBetragAG.GetValueOrDefault());
                                    //Korrektur NegativSaldo
                                    BVGSummeGesBetragAG *= -1;

                                    //Summe der bereits verbuchten BVG-Beiträge AN und AG
                                    lOutBVGBeitragTotal = Math.Abs(BVGSummeGesBetrag) + Math.Abs(BVGSummeGesBetragAG);

                                    if (lOutBVGBeitragTotal != 0)
                                        {
                                        // Below the threshold, a fixed tariff still reports the
                                        // fixed flag. The wage stays 0, so the percentage block
                                        // below never runs.
                                        lOut.BVGDetail_FixerBeitrag = true;
                                        lOut.VersicherungDetailBVG = lEmpfVersicherungDetailBVG;
                                        lOut.BVGLohn = 0;
                                        lOut.BVGBeitragTotal = lOutBVGBeitragTotal;
                                        lOut.BVGBeitragAN = BVGSummeGesBetrag;
                                        lOut.BVGBeitragAG = BVGSummeGesBetragAG;
                                        if (lOutBVGVersicherten_Lohn.GetValueOrDefault() != 0)
                                            {
                                            lOut.BVGBeitragANInProzent = Math.Round((Convert.ToDouble(Math.Abs(BVGSummeGesBetrag) / (lOutBVGVersicherten_Lohn.GetValueOrDefault() / 100))), 4);
                                            lOut.BVGBeitragAGInProzent = Math.Round((Convert.ToDouble(Math.Abs(BVGSummeGesBetragAG) / (lOutBVGVersicherten_Lohn.GetValueOrDefault() / 100))), 4);
                                            lOut.BVGBeitragTotalInProzent = lOut.BVGBeitragANInProzent + lOut.BVGBeitragAGInProzent;
                                            }
                                        }
                                    else
                                        {
                                        lOut.BVGDetail_FixerBeitrag = true;
                                        lOut.VersicherungDetailBVG = null;
                                        lOut.BVGLohn = 0;
                                        lOut.BVGBeitragTotal = null;
                                        lOut.BVGBeitragAN = null;
                                        lOut.BVGBeitragAG = null;
                                        lOut.BVGBeitragTotalInProzent = null;
                                        lOut.BVGBeitragANInProzent = null;
                                        lOut.BVGBeitragAGInProzent = null;
                                        }
                                    }
                                else
                                    {
                                    //Sicherstellen, wir verkaufen keine falschen Daten
                                    lOut.BVGDetail_FixerBeitrag = true;
                                    lOut.VersicherungDetailBVG = null;
                                    lOut.BVGLohn = 0;
                                    lOut.BVGBeitragTotal = null;
                                    lOut.BVGBeitragAN = null;
                                    lOut.BVGBeitragAG = null;
                                    lOut.BVGBeitragTotalInProzent = null;
                                    lOut.BVGBeitragANInProzent = null;
                                    lOut.BVGBeitragAGInProzent = null;
                                    }
                                }
                            else
                                {
                                BVGIstPerSofortVersichert = true;

                                //Beim Fix-Tarif wird der reine Betrag ohne BVG-Lohn, aber dafür mit definiertem Fixwert berechnet.
                                //Der BVG-Lohn muss explizit auf Null gesetzt werden.
                                lOutBVGBeitragTotal = lEmpfVersicherungDetailBVG.AMAVDBVGFixerBetrag;

                                //Vorhergehender Wert holen, da wir ja auch im Anschluss pro Rata die Differenzberechnung anstellen müssen....
                                decimal lOutBVGMaxLohnPJ = 0;
                                AALStrukVersicherungBVGGrenzwerteProRataIN lInProRataFix = new AALStrukVersicherungBVGGrenzwerteProRataIN();
                                lInProRataFix.LohndatenKopf = pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf;
                                lInProRataFix.LohndatenMitarbeiter = pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter;
                                lInProRataFix.Mitarbeiter = new AMAMOLOMitarbeiter() {AMAMIMitarbeiterID = pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMAMIMitarbeiterID };
                                // All other limits are passed as zero, so the pro-rata calculation
                                // only yields a cumulated version of the annual fixed amount.
                                lInProRataFix.BVGEintrittsschwellePJ = 0;
                                lInProRataFix.BVGKoordinationsabzugPJ = 0;
                                lInProRataFix.BVGMinVersicherterLohnPJ = 0;
                                // The monthly fixed amount is annualised and passed as the maximum
                                // wage, so its cumulated value is the fixed amount due so far this
                                // year. For example, 200 becomes 2400 per year.
                                lInProRataFix.BVGMaxLohnPJ = lOutBVGBeitragTotal.GetValueOrDefault() * 12;
                                lInProRataFix.BVGMaxLohnSicherheitsfondsPJ = 0;
                                lInProRataFix.BVGMaxHoeheVerwaltungskostenPJ = 0;
                                lInProRataFix.BVGGrenzbetraegeRunden = true;
                                AALStrukVersicherungBVGGrenzwerteProRataOUT lOutProRataFix = CalcBVGProRata(pContextMandantLohn, lInProRataFix);
                                if (lOutProRataFix != null)
                                    {
                                    // If the pro-rata calculation returns nothing, the amount due
                                    // stays 0. The difference below then reverses everything
                                    // already booked.
                                    lOutBVGMaxLohnPJ = lOutProRataFix.BVGMaxLohnKumuliert.GetValueOrDefault();
                                    }

                                //Anscheinend gibt es auch Taxvorlagen der BVG-Gesellschaften ohne Mindestlohn, daher das übergeben der Werte auf 0.00
                                //Nun muss vom fixen Beitrag der bereits geleistete Fixbeitrag abgezogen werden...es darf nur die Differenz ausbezahlt werden...
                                decimal? lInProRataKumuliertAusVorperiode = 0;

                                //Uns interessieren hier nicht die BVG Lohnarten, sondern die Summen aller Verkaufsdaten in der Lohnart -9.
                                //Lohnart -9 wird verkauft mit Zufluss-01, Bezug-03 (hat Auswirkung auf die Pensionierung - Korrektur BVG-Lohn).
                                //Für die Korrektur interessieren uns nur die Lohnartendatensätze, welche in der Lohnart -9 verkauft wurden.
                                //So lese ich z.B. den BVG Zufluss und den BVG-Bezug im gleichen Monat...für die Aufrechnung.
                                //Beispiel: Mitarbeiter hat nur noch 10'000.- AHV Lohn. Bereits nach den 10'000 muss die BVG Versicherung signalisiert werden...daher gleiche Monatsberechnung.
                                //Lohnart -9 wird total im jeweiligen AHV rapportiert (Zufluss/Bezug), jedoch zweimal BVG. Daher ist für BVG-LohnMonat auch 2x (nicht pensioniert, pensioniert) BVG-Lohn AN+AG verkauft worden
                                //Daher muss die Berechnung sowohl für den BVG Zufluss-Monat wie auch den BVG Bezug Monat ausgeführt werden.

                                List<AMAMOLOLohndatenLA> lLSLohndatenLA = AMADBLOLohndatenLA.SelectAll(
                                    pContextMandantLohn,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf.AMAKJJahr,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.Eintritt.GetValueOrDefault().Month, 
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenKopf.AMAAPPeriodeID, 
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMAMIMitarbeiterID,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.Lohnart.AMALALohnartNr,
                                    pStrukVersicherungBVGBerechnungGemaessTarifIN.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault());

                                //Wenn GAV definierte BVG-Lohnart anhand manuell übergebene BVG-Lohnart anhand BVG GAV Tarif, dann
                                if (lLSLohndatenLA != null && lLSLohndatenLA.Count > 0)
                                    {
                                    //Von der L-Lohnart kommen ganz brav nach Global (aus Sicht AN, als Kreditor) positive (+) und negative(-) Beträge. Dies bedeutet, im Credit des AN werden die AN-AHV Beträge unter
                                    //der negativen(-) Tabelle geführt.
                                    //Im Gegensatz für den AG würde die AHV-AN-Zahlung jedoch unter positiver(+) Tabelle geführt werden, da dies eine Debitorbuchung wäre.
                                    decimal BVGSummeGesBetrag = lLSLohndatenLA.Sum(s => s.AMALLBetrag.GetValueOrDefault());
                                    decimal BVGSummeGesBetragAG = lLSLohndatenLA.Sum(s => s.AMALLBetragAG.GetValueOrDefault());

                                    //Summe der bereits verbuchten BVG-Beiträge AN und AG
                                    lInProRataKumuliertAusVorperiode = Math.Abs(BVGSummeGesBetrag) + Math.Abs(BVGSummeGesBetragAG);
                                    }

                                //Prinzipell wird immer der ÄNDERUNGSBETRAG abgezogen => entweder positiv oder negativ.
                                lOutBVGBeitragTotal = lOutBVGMaxLohnPJ - (decimal)lInProRataKumuliertAusVorperiode;

                                //Den AN/AG Beitrag muss ich trotzdem noch ausfindig ermitteln...für die Rechnungsstellung...
                                lOutBVGBeitragAN = lOutBVGBeitragTotal.GetValueOrDefault() / 100 * System.Convert.ToDecimal(lInAN_VomTotal);
                                lOutBVGBeitragAG = lOutBVGBeitragTotal.GetValueOrDefault() / 100 * System.Convert.ToDecimal(lInAG_VomTotal);

                                lOut.BVGDetail_FixerBeitrag = true;
                                lOut.VersicherungDetailBVG = lEmpfVersicherungDetailBVG;
                                lOut.BVGLohn = 0;
                                lOut.BVGBeitragTotal = lOutBVGBeitragTotal;
                                lOut.BVGBeitragAN = lOutBVGBeitragAN;
                                lOut.BVGBeitragAG = lOutBVGBeitragAG;
                                // Percentages have no meaning without an insured wage and are left
                                // null for fixed tariffs.
                                lOut.BVGBeitragTotalInProzent = null;
                                lOut.BVGBeitragANInProzent = null;
                                lOut.BVGBeitragAGInProzent = null;
                                }
                            }
                        }
                    else
                        {
                        //Sicherstellen, wir verkaufen keine falschen Daten
                        lOut.BVGDetail_FixerBeitrag = null;
                        lOut.VersicherungDetailBVG = null;
                        lOut.BVGLohn = 0;
                        lOut.BVGBeitragTotal = null;
                        lOut.BVGBeitragAN = null;
                        lOut.BVGBeitragAG = null;
                        lOut.BVGBeitragTotalInProzent = null;
                        lOut.BVGBeitragANInProzent = null;
                        lOut.BVGBeitragAGInProzent = null;
                        }
                    }
                }
            catch (Exception ex)
                {
                // Exceptions are logged and passed on, so the caller never receives a partly
                // filled result.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw;
                }

            // The same result instance is returned on every path without an exception. Fields not
            // set above keep their defaults.
            return lOut;
            }
        #endregion
        }
    }
