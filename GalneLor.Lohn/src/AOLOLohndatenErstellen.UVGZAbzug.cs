/*
 * Builds, for one employee in one pay run, the UVGZ wage-type rows, basis rows and Hoechstlohn
 * rows for each UVGZ insurance assignment of that employee. For each assignment it loads the
 * insurance and its detail, picks the AN and AG rates by Geschlecht, and sums this run's
 * UVGZ-liable Bruttolohn and SonstigeZulagen amounts. It then takes the amounts already recorded
 * and the limits, either from the stored after-exit records or from GetUVGZBasenKumuliert. From
 * these it derives the amount to charge now, according to the detail's contribution kind. The rows
 * from every assignment collect in three local lists, which are copied into the returned structure
 * only after the loop. If an exception is raised, it is logged and the structure is returned
 * without those lists assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Lohn;

public static partial class AOLOLohndatenErstellen
{
    #region UVGZ

    /// <summary>
    /// pEintritt and pAustritt reach only GetUVGZBasenKumuliert, and
    /// pListMitarbeiterLohndatenBasenNachAustritt is read only in LohnzahlungNachAustritt runs.
    /// pKorrektur matters only for the FixeLohnsumme kind: there it skips the fixed-sum calculation
    /// and holds back the wage-type and Hoechstlohn rows.
    /// </summary>
    private static AALStrukLohndatenBerechnung LohndatenUVGZAbzugBerechnen(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOLohndatenKopf pLohndatenKopf,
        AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter,
        List<AMAMOLOLohndatenMitarbeiterVersicherung> pListLohndatenMitarbeiterVersicherung,
        List<AMAMOLOLohndatenLA> pListLohdatenLA,
        List<AMAMOLOLohndatenBasenNachAustritt> pListMitarbeiterLohndatenBasenNachAustritt,
        DateTime? pEintritt,
        DateTime? pAustritt,
        bool pKorrektur)
    {
        DateTime? lEintritt = pEintritt;
        DateTime? lAustritt = pAustritt;
        // These three lists are declared outside the loop, so they collect the rows of every UVGZ
        // assignment before being copied into the result.
        List<AMAMOLOLohndatenLA> lListLA = new List<AMAMOLOLohndatenLA>();
        List<AMAMOLOLohndatenBasen> lListLOBasen = new List<AMAMOLOLohndatenBasen>();
        List<AMAMOLOLohndatenVersicherungHL> lListLOVersicherungHL = new List<AMAMOLOLohndatenVersicherungHL>();
        AALStrukLohndatenBerechnung lStrukLohndatenBerechnung = new AALStrukLohndatenBerechnung();
        AMAMOLOLohndatenLA? lLOUVGZAbzugZeile = null;
        AMAMOLOLohndatenBasen? lUVGZBasisZeile = null;
        AMAMOLOLohndatenBasen? lUVGZBetragZeile = null;
        AMAMOLOLohndatenVersicherungHL? lLOUVGZHoechstlohnZeile = null;
        IEnumerable<AMAMOLOLohndatenMitarbeiterVersicherung> lDialogViewListVersicherungUVGZRechnen = null;
        // Reset to false for each assignment at the top of the loop. It becomes true only for
        // FixeLohnsumme with pKorrektur. While true, the existing-row check is skipped and neither
        // the wage-type row nor the Hoechstlohn row is added, but the basis rows still are.
        bool lKorrekturAusfuehren = false;

        // Aktuell
        decimal lUVGZBetragAN = 0;
        decimal lUVGZBetragAG = 0;
        decimal lLOBetrag = 0;
        // The Aktuell limits are written onto the Hoechstlohn row, while the Kumuliert limits
        // drive the calculation of the additive amount.
        decimal lUHGUntereGrenzeAktuell = 0;
        decimal lUHGHoechstlohnAktuell = 0;
        // FixANMA holds the yearly fixed sum from the employee insurance record, and FixANMI holds
        // the monthly value that CalcMonatsBeitrag derives from it.
        decimal lUVGZFixANMA = 0;
        decimal lUVGZFixANMI = 0;
        // Set only in the branch that is not after-exit. The run type is the same for every
        // assignment, so in LohnzahlungNachAustritt runs it stays null on every Hoechstlohn row.
        int? lVersicherungsTage = null;

        // Kumuliert
        decimal lUHGUntereGrenzeKumuliert = 0;
        decimal lUHGHoechstlohnKumuliert = 0;

        // Parameter
        int? lUVGZBerechnungsart = 0;
        decimal lUVGZAnsatz1MAN = 0;
        decimal lUVGZAnsatz1FAN = 0;
        decimal lUVGZAnsatz1MAG = 0;
        decimal lUVGZAnsatz1FAG = 0;
        // Both 1M and 1F are filled at the Geschlecht check. 1M receives an AN rate and 1F
        // receives an AG rate, whatever the letters suggest.
        decimal lUVGZAnsatz1M = 0;
        decimal lUVGZAnsatz1F = 0;
        // Passed to GetUVGZHoechstlohn. It is only assigned when an after-exit record has
        // AMALNVersicherungsTageAusnahme set.
        int? lVersicherungsPeriodeTage = null;

        // Receives HoechstLohnAktiv from the limit lookup. When true, the additive amount is
        // capped so that it and the amount already charged reach at most the cumulative
        // Hoechstlohn.
        bool lNoHl = false;

        // The wage type named by the detail's AMAVEDLANr for the run's year. It becomes the
        // Lohnart of the wage-type row and supplies the wage-type numbers of the basis and
        // Hoechstlohn rows.
        AMAMOLOLohnart lLOKTGAbzugLP = null;

        // BetragBasis is the liable basis already accumulated before this run, and BetragLohn is
        // the amount already charged against it.
        AALStrukSumBetragBasen lSumAlleMonatlichenBezuegeALV = new AALStrukSumBetragBasen();

        // Basis is the accumulated basis plus this run's liable sum, Lohn is the amount already
        // charged, and Additiv is the difference that is charged in this run.
        decimal lLOBetragBasis = 0;
        decimal lLOBetragLohn = 0;
        decimal lLOBetragAdditiv = 0;

        try
        {
            if (pLohndatenMitarbeiter != null)
            {
                // Keeps only assignments of insurance type UVGZ. Where is deferred, so the filter
                // runs when the foreach enumerates it.
                if (pListLohndatenMitarbeiterVersicherung != null)
                    lDialogViewListVersicherungUVGZRechnen = pListLohndatenMitarbeiterVersicherung.Where(w => w.AMALVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ);

                foreach (AMAMOLOLohndatenMitarbeiterVersicherung item in lDialogViewListVersicherungUVGZRechnen)
                {
                    lKorrekturAusfuehren = false;
                    AMAMOLOVersicherung lUVGZVersicherung = GetVersicherung(pContextMandantLohn, item.AMAVEJahr, item.AMAVEVersicherungID);
                    // When the detail cannot be found, the assignment is skipped entirely and
                    // produces no rows.
                    AMAMOLOVersicherungDetail lUVGZVersicherungDetail = GetVersicherungDetail(pContextMandantLohn, item.AMAVEJahr, item.AMAVEVersicherungID, item.AMAVEDVersicherungDetailID);

                    if (lUVGZVersicherungDetail != null)
                    {
                        lUVGZBerechnungsart = lUVGZVersicherungDetail.AMAVEDBVGBeitragsArt;
                        lUVGZAnsatz1MAN = Convert.ToDecimal(lUVGZVersicherungDetail.AMAVEDBeitragANMann);
                        lUVGZAnsatz1FAN = Convert.ToDecimal(lUVGZVersicherungDetail.AMAVEDBeitragANFrau);
                        lUVGZAnsatz1MAG = Convert.ToDecimal(lUVGZVersicherungDetail.AMAVEDBeitragAGMann);
                        lUVGZAnsatz1FAG = Convert.ToDecimal(lUVGZVersicherungDetail.AMAVEDBeitragAGFrau);

                        // Weiblich takes the Frau rates. Any other Geschlecht value takes the Mann
                        // rates.
                        if (pLohndatenMitarbeiter.AMALMGeschlecht == (int)AMAMOLOMitarbeiter.AMAMOEnumGeschlecht.Weiblich)
                        {
                            lUVGZAnsatz1M = lUVGZAnsatz1FAN;
                            lUVGZAnsatz1F = lUVGZAnsatz1FAG;
                        }
                        else
                        {
                            lUVGZAnsatz1M = lUVGZAnsatz1MAN;
                            lUVGZAnsatz1F = lUVGZAnsatz1MAG;
                        }

                        // Sums AMALLBetrag over this run's rows whose Lohnart is Bruttolohn or
                        // SonstigeZulagen and flagged AMALAUVGZPflichtig. Rows without a Lohnart
                        // are left out. The list does not change inside the loop, so every
                        // assignment gets the same sum.
                        lLOBetrag = Convert.ToDecimal(pListLohdatenLA.Where(x => x.Lohnart != null &&
                                                                                    (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn ||
                                                                                     x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) &&
                                                                                    x.Lohnart.AMALAUVGZPflichtig == true)
                                                                        .Sum(s => s.AMALLBetrag));

                        // A missing AMAVEDLANr looks up wage type 0.
                        lLOKTGAbzugLP = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, lUVGZVersicherungDetail.AMAVEDLANr ?? 0);

                        // A run after exit does not recompute accumulated values. It reads the
                        // record stored for this insurance and detail instead.
                        if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                        {
                            // For FixeLohnsumme after exit, everything is zeroed. The fixed-sum
                            // branch later sets the additive amount to 0 too, because this run
                            // type is not Normal.
                            if (lUVGZVersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                            {
                                lSumAlleMonatlichenBezuegeALV.BetragBasis = 0;
                                lSumAlleMonatlichenBezuegeALV.BetragLohn = 0;
                                lUHGUntereGrenzeAktuell = 0;
                                lUHGUntereGrenzeKumuliert = 0;
                                lUHGHoechstlohnAktuell = 0;
                                lUHGHoechstlohnKumuliert = 0;
                            }
                            else
                            {
                                // The record must match the detail's wage-type number, the
                                // insurance ID and the detail ID. When several match, the first
                                // one is used.
                                AMAMOLOLohndatenBasenNachAustritt lBasenNachAustritt = pListMitarbeiterLohndatenBasenNachAustritt.Where(w => w.AMALALohnartNr == (lUVGZVersicherungDetail.AMAVEDLANr ?? 0) &&
                                                                                                                                            w.AMAVEVersicherungID == lUVGZVersicherung.AMAVEVersicherungID &&
                                                                                                                                            w.AMAVEDVersicherungDetailID == lUVGZVersicherungDetail.AMAVEDVersicherungDetailID).FirstOrDefault();

                                lSumAlleMonatlichenBezuegeALV.BetragBasis = lBasenNachAustritt?.AMALNBetragBasisRelevant ?? 0;
                                lSumAlleMonatlichenBezuegeALV.BetragLohn = lBasenNachAustritt?.AMALNBetragLohnRelevant ?? 0;

                                // Without a matching record, the basis and the wage already recorded are 0
                                // and no limits apply.
                                if (lBasenNachAustritt != null)
                                {
                                    if (lBasenNachAustritt.AMALNVersicherungsTageAusnahme)
                                        lVersicherungsPeriodeTage = lBasenNachAustritt.AMALNVersicherungsPeriodeTage;

                                    // The limits are fetched for the year, period, employee and
                                    // insurance period stored on the after-exit record, not for
                                    // the current run header.
                                    AALStrukHoechstlohnKTGundUVGZ lUHGHoechstlohn = GetUVGZHoechstlohn(pContextMandantLohn,
                                                                                                       pLohndatenKopf.AMALKLohnlaufTyp ?? 0,
                                                                                                       lBasenNachAustritt.AMAKJJahr,
                                                                                                       lBasenNachAustritt.AMAAPPeriodeID,
                                                                                                       0,
                                                                                                       lBasenNachAustritt.AMAMIMitarbeiterID,
                                                                                                       lUVGZVersicherung,
                                                                                                       lUVGZVersicherungDetail,
                                                                                                       lLOKTGAbzugLP,
                                                                                                       lBasenNachAustritt.AMALNVersicherungsPeriodeVon,
                                                                                                       lBasenNachAustritt.AMALNVersicherungsPeriodeBis,
                                                                                                       lVersicherungsPeriodeTage);
                                    lNoHl = lUHGHoechstlohn.HoechstLohnAktiv;
                                    lUHGUntereGrenzeAktuell = lUHGHoechstlohn.UntereGrenzeKumuliertAktuell;
                                    lUHGUntereGrenzeKumuliert = lUHGHoechstlohn.UntereGrenzeKumuliert;
                                    lUHGHoechstlohnAktuell = lUHGHoechstlohn.HoechstlohnAktuell;
                                    lUHGHoechstlohnKumuliert = lUHGHoechstlohn.HoechstlohnKumuliert;
                                }
                                else
                                {
                                    lNoHl = false;
                                    lUHGUntereGrenzeAktuell = 0;
                                    lUHGUntereGrenzeKumuliert = 0;
                                    lUHGHoechstlohnAktuell = 0;
                                    lUHGHoechstlohnKumuliert = 0;
                                }
                            }
                        }
                        else
                        {
                            // All other run types accumulate the values up to this run's period,
                            // using the employee's ArtDerLohnzahlung, EinAustrittID and the entry
                            // and exit dates.
                            AALStrukSumBetragBasen lBasenKumuliert = GetUVGZBasenKumuliert(pContextMandantLohn,
                                                                                           pLohndatenKopf.AMALKLohnlaufTyp ?? 0,
                                                                                           pLohndatenKopf.AMAKJJahr,
                                                                                           pLohndatenKopf.AMAAPPeriodeID,
                                                                                           pLohndatenMitarbeiter.AMALMArtDerLohnzahlung ?? 0,
                                                                                           pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                                                                           pLohndatenMitarbeiter.AMALMEinAustrittID ?? 0,
                                                                                           lUVGZVersicherung,
                                                                                           lUVGZVersicherungDetail,
                                                                                           lLOKTGAbzugLP,
                                                                                           lEintritt,
                                                                                           lAustritt);
                            lSumAlleMonatlichenBezuegeALV.BetragBasis = lBasenKumuliert.BetragBasis;
                            lSumAlleMonatlichenBezuegeALV.BetragLohn = lBasenKumuliert.BetragLohn;
                            lNoHl = lBasenKumuliert.HoechstLohnAktiv;
                            lUHGUntereGrenzeAktuell = lBasenKumuliert.UntereGrenzeKumuliertAktuell;
                            lUHGUntereGrenzeKumuliert = lBasenKumuliert.UntereGrenzeKumuliert;
                            lUHGHoechstlohnAktuell = lBasenKumuliert.HoechstlohnAktuell;
                            lUHGHoechstlohnKumuliert = lBasenKumuliert.HoechstlohnKumuliert;
                            lVersicherungsTage = lBasenKumuliert.VersicherungsTage;
                        }

                        // For example, 9000 already accumulated plus 1000 in this run gives a
                        // basis of 10000. If 6000 has already been charged, that 6000 becomes
                        // lLOBetragLohn.
                        lLOBetragBasis = lSumAlleMonatlichenBezuegeALV.BetragBasis + lLOBetrag;
                        lLOBetragLohn = lSumAlleMonatlichenBezuegeALV.BetragLohn;
                        // NichtVersichert gives an additive amount of 0. A kind not named in this
                        // chain leaves the variable as it was.
                        if (lUVGZBerechnungsart == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.NichtVersichert)
                        {
                            lLOBetragAdditiv = default;
                        }
                        else if (lUVGZBerechnungsart == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.AbgerechneterLohn)
                        {
                            // A negative basis is passed through, less the amount already charged.
                            // For example, a basis of -500 with 200 charged gives -700.
                            if (lLOBetragBasis < 0)
                            {
                                lLOBetragAdditiv = lLOBetragBasis - lLOBetragLohn;
                            }
                            else if (lLOBetragBasis >= lUHGUntereGrenzeKumuliert)
                            {
                                lLOBetragAdditiv = lLOBetragBasis - lUHGUntereGrenzeKumuliert - lLOBetragLohn;

                                if (lNoHl == true && (lLOBetragAdditiv + lLOBetragLohn) >= lUHGHoechstlohnKumuliert)
                                {
                                    lLOBetragAdditiv = lUHGHoechstlohnKumuliert - lLOBetragLohn;
                                }
                            }
                            else
                            {
                                // While the basis is below the cumulative UntereGrenze, everything
                                // charged so far is reversed. For example, with 300 charged the
                                // additive amount is -300.
                                lLOBetragAdditiv = lLOBetragLohn * -1;
                            }
                        }
                        else if (lUVGZBerechnungsart == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                        {
                            // In a correction, no fixed sum is calculated. The flag set in the
                            // else branch suppresses the wage-type and Hoechstlohn rows further
                            // down.
                            if (!pKorrektur)
                            {
                                if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                {
                                    // Loads the employee's own insurance record for the
                                    // assignment's year, the insurance and the detail. That record
                                    // holds the yearly fixed sum.
                                    AMAMOLOMitarbeiterVersicherung lMAVersicherung = AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterVersicherung()
                                    {
                                        AMAKJJahr = item.AMAVEJahr,
                                        AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                        AMAVEVersicherungID = item.AMAVEVersicherungID,
                                        AMAVEDVersicherungDetailID = item.AMAVEDVersicherungDetailID
                                    });

                                    lLOBetragAdditiv = 0;
                                    if (lMAVersicherung != null)
                                    {
                                        // The fixed sum is stored per year for each employee and
                                        // insurance. The monthly share is derived from it. If no
                                        // employee record exists, the additive is zero.
                                        lUVGZFixANMA = lMAVersicherung.AMAMVFixeLohnsummePJ ?? 0;
                                        // A null result from CalcMonatsBeitrag becomes 0.
                                        lUVGZFixANMI = AOUTools.CalcMonatsBeitrag(lUVGZFixANMA) ?? 0;

                                        AALStrukVersicherungFixerBetragProRataIN lCalcFixerBetragProRataIN = new AALStrukVersicherungFixerBetragProRataIN();
                                        lCalcFixerBetragProRataIN.LohndatenKopf = pLohndatenKopf;
                                        lCalcFixerBetragProRataIN.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                        lCalcFixerBetragProRataIN.Mitarbeiter = new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID };
                                        lCalcFixerBetragProRataIN.VersicherungDetail = lUVGZVersicherungDetail;

                                        // Employees on Jahreslohn pass the yearly sum as
                                        // BeitragAN, and all others pass the monthly value.
                                        if (pLohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                                            lCalcFixerBetragProRataIN.BeitragAN = lUVGZFixANMA;
                                        else
                                            lCalcFixerBetragProRataIN.BeitragAN = lUVGZFixANMI;

                                        // BeitragAG is passed as 0, and only BeitragAN is read
                                        // back from the prorated result.
                                        lCalcFixerBetragProRataIN.BeitragAG = 0;

                                        // The prorated BeitragAN is rounded and becomes the
                                        // additive amount. A null result, or a null BeitragAN,
                                        // leaves it at 0.
                                        AALStrukVersicherungFixerBetragProRataOUT lCalcFixerBetragProRataOUT = CalcFixerBetragProRata(pContextMandantLohn, lCalcFixerBetragProRataIN);

                                        if (lCalcFixerBetragProRataOUT != null)
                                            lLOBetragAdditiv = AOUTools.Rundung(lCalcFixerBetragProRataOUT.BeitragAN ?? 0);
                                    }
                                }
                                else
                                    lLOBetragAdditiv = 0;
                            }
                            else
                            {
                                lKorrekturAusfuehren = true;
                            }
                        }

                        // For FixeLohnsumme, the amount is charged only when CheckExist reports no
                        // existing row for this employee and wage type in this run. A positive
                        // count zeroes it. Non-Normal runs always get 0.
                        if (!lKorrekturAusfuehren)
                        {
                            if (lUVGZBerechnungsart == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                            {
                                if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                {
                                    if (AMADBLOLohndatenLA.CheckExist(pContextMandantLohn, pLohndatenKopf, pLohndatenMitarbeiter, pLohndatenMitarbeiter.AMAMIMitarbeiterID, lLOKTGAbzugLP.AMALALohnartNr) > 0)
                                        lLOBetragAdditiv = 0;
                                }
                                else
                                    lLOBetragAdditiv = 0;
                            }
                        }

                        // The rates are percentages applied to the additive amount. For example,
                        // 1500 / 100 * 1.2 = 18, which is then rounded by Rundung.
                        lUVGZBetragAN = AOUTools.Rundung(lLOBetragAdditiv / 100 * lUVGZAnsatz1M);
                        lUVGZBetragAG = AOUTools.Rundung(lLOBetragAdditiv / 100 * lUVGZAnsatz1F);

                        // The row is always built, because its Lohnart also provides the wage-type
                        // numbers for the basis and Hoechstlohn rows, even when the row itself is
                        // not added.
                        lLOUVGZAbzugZeile = new AMAMOLOLohndatenLA();
                        lLOUVGZAbzugZeile.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        lLOUVGZAbzugZeile.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        lLOUVGZAbzugZeile.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        lLOUVGZAbzugZeile.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        lLOUVGZAbzugZeile.AMALALohnartNr = lUVGZVersicherungDetail.AMAVEDLANr ?? 0;
                        lLOUVGZAbzugZeile.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        lLOUVGZAbzugZeile.Lohnart = lLOKTGAbzugLP;
                        if (lLOUVGZAbzugZeile.Lohnart != null)
                            lLOUVGZAbzugZeile.AMALALohnartTyp = lLOUVGZAbzugZeile.Lohnart.AMALALohnartTyp;
                        // MengeBasis holds the additive amount the rates were applied to. The AN
                        // amount is stored negated, and the AG amount keeps its sign.
                        lLOUVGZAbzugZeile.AMALLMengeBasis = lLOBetragAdditiv;
                        lLOUVGZAbzugZeile.AMALLAnsatz = lUVGZAnsatz1M;
                        lLOUVGZAbzugZeile.AMALLBetrag = lUVGZBetragAN * -1;
                        lLOUVGZAbzugZeile.AMALLAnsatzAG = lUVGZAnsatz1F;
                        lLOUVGZAbzugZeile.AMALLBetragAG = lUVGZBetragAG;

                        // AbgerechneterLohn rows are added unless the base and both amounts are
                        // all zero. FixeLohnsumme rows are always added, even with amount 0.
                        // NichtVersichert rows are never added, and in a correction no row is
                        // added.
                        if (!lKorrekturAusfuehren)
                        {
                            if (lUVGZBerechnungsart == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.AbgerechneterLohn)
                            {
                                if ((lLOUVGZAbzugZeile.AMALLMengeBasis == 0) &&
                                    (lLOUVGZAbzugZeile.AMALLBetrag == 0) &&
                                    (lLOUVGZAbzugZeile.AMALLBetragAG == 0))
                                { }
                                else
                                {
                                    lListLA.Add(lLOUVGZAbzugZeile);
                                }
                            }
                            else if (lUVGZBerechnungsart == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                            {
                                lListLA.Add(lLOUVGZAbzugZeile);
                            }
                        }

                        // Basis
                        lUVGZBasisZeile = new AMAMOLOLohndatenBasen();
                        // The basis row carries the Lohnart's AMALABerechnungsBasisLANr and this
                        // run's liable sum lLOBetrag. Without a Lohnart, its wage-type number
                        // stays unset.
                        lUVGZBasisZeile.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        lUVGZBasisZeile.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        lUVGZBasisZeile.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        lUVGZBasisZeile.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (lLOUVGZAbzugZeile.Lohnart != null)
                            lUVGZBasisZeile.AMALALohnartNr = lLOUVGZAbzugZeile.Lohnart.AMALABerechnungsBasisLANr ?? 0;
                        lUVGZBasisZeile.AMAVEVersicherungID = lUVGZVersicherung.AMAVEVersicherungID;
                        lUVGZBasisZeile.AMAVEDVersicherungDetailID = lUVGZVersicherungDetail.AMAVEDVersicherungDetailID;
                        lUVGZBasisZeile.AMALBUVGVersicherungsumfang = null;
                        lUVGZBasisZeile.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        lUVGZBasisZeile.Lohnart = GetLohnart(pContextMandantLohn, lUVGZBasisZeile.AMAKJJahr, lUVGZBasisZeile.AMALALohnartNr);
                        lUVGZBasisZeile.Versicherung = lUVGZVersicherung;
                        lUVGZBasisZeile.VersicherungDetail = lUVGZVersicherungDetail;
                        lUVGZBasisZeile.AMALBBetrag = lLOBetrag;

                        // Only one basis row per insurance and detail pair is kept, so a second
                        // assignment with the same pair adds nothing. A zero liable sum adds no
                        // row either.
                        if (lListLOBasen.FindIndex(x => x.AMAVEVersicherungID == lUVGZBasisZeile.AMAVEVersicherungID &&
                                                        x.AMAVEDVersicherungDetailID == lUVGZBasisZeile.AMAVEDVersicherungDetailID) < 0)
                        {
                            if (lLOBetrag != 0)
                                lListLOBasen.Add(lUVGZBasisZeile);
                        }

                        // The second row records the additive amount under the Lohnart's
                        // AMALABerechnungsLohnLANr. That is the amount that accumulates as already
                        // charged.
                        lUVGZBetragZeile = new AMAMOLOLohndatenBasen();
                        lUVGZBetragZeile.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        lUVGZBetragZeile.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        lUVGZBetragZeile.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        lUVGZBetragZeile.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (lLOUVGZAbzugZeile != null && lLOUVGZAbzugZeile.Lohnart != null)
                            lUVGZBetragZeile.AMALALohnartNr = lLOUVGZAbzugZeile.Lohnart.AMALABerechnungsLohnLANr ?? 0;
                        lUVGZBetragZeile.AMAVEVersicherungID = lUVGZVersicherung.AMAVEVersicherungID;
                        lUVGZBetragZeile.AMAVEDVersicherungDetailID = lUVGZVersicherungDetail.AMAVEDVersicherungDetailID;
                        lUVGZBetragZeile.AMALBUVGVersicherungsumfang = null;
                        lUVGZBetragZeile.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        lUVGZBetragZeile.Lohnart = GetLohnart(pContextMandantLohn, lUVGZBetragZeile.AMAKJJahr, lUVGZBetragZeile.AMALALohnartNr);
                        lUVGZBetragZeile.Versicherung = lUVGZVersicherung;
                        lUVGZBetragZeile.VersicherungDetail = lUVGZVersicherungDetail;
                        lUVGZBetragZeile.AMALBBetrag = lLOBetragAdditiv;

                        // For AbgerechneterLohn the row is added only when the additive amount is
                        // not zero. For FixeLohnsumme it is always added, with its amount forced
                        // to 0. Other kinds add nothing.
                        if (lUVGZBerechnungsart == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.AbgerechneterLohn)
                        {
                            if (lLOBetragAdditiv != 0)
                                lListLOBasen.Add(lUVGZBetragZeile);
                        }
                        else if (lUVGZBerechnungsart == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                        {
                            lUVGZBetragZeile.AMALBBetrag = 0;
                            lListLOBasen.Add(lUVGZBetragZeile);
                        }

                        // The Hoechstlohn row uses the same AMALABerechnungsLohnLANr and stores
                        // the insurance days and the current limits.
                        lLOUVGZHoechstlohnZeile = new AMAMOLOLohndatenVersicherungHL();
                        lLOUVGZHoechstlohnZeile.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        lLOUVGZHoechstlohnZeile.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        lLOUVGZHoechstlohnZeile.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        lLOUVGZHoechstlohnZeile.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (lLOUVGZAbzugZeile.Lohnart != null)
                            lLOUVGZHoechstlohnZeile.AMALALohnartNr = lLOUVGZAbzugZeile.Lohnart.AMALABerechnungsLohnLANr ?? 0;
                        lLOUVGZHoechstlohnZeile.AMAVEVersicherungID = lUVGZVersicherung.AMAVEVersicherungID;
                        lLOUVGZHoechstlohnZeile.AMAVEDVersicherungDetailID = lUVGZVersicherungDetail.AMAVEDVersicherungDetailID;
                        lLOUVGZHoechstlohnZeile.AMALHUVGVersicherungsumfang = null;
                        lLOUVGZHoechstlohnZeile.AMALHVersicherungsArt = lUVGZVersicherung.AMAVEVersicherungsArt;
                        lLOUVGZHoechstlohnZeile.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        lLOUVGZHoechstlohnZeile.Lohnart = GetLohnart(pContextMandantLohn, lLOUVGZHoechstlohnZeile.AMAKJJahr, lLOUVGZHoechstlohnZeile.AMALALohnartNr);
                        lLOUVGZHoechstlohnZeile.Versicherung = lUVGZVersicherung;
                        lLOUVGZHoechstlohnZeile.VersicherungDetail = lUVGZVersicherungDetail;
                        lLOUVGZHoechstlohnZeile.AMALHVersicherungsTage = lVersicherungsTage;

                        // A zero limit leaves the field at its default instead of writing 0.
                        if (lUHGUntereGrenzeAktuell != 0)
                            lLOUVGZHoechstlohnZeile.AMALHUntereGrenze = lUHGUntereGrenzeAktuell;

                        if (lUHGHoechstlohnAktuell != 0)
                            lLOUVGZHoechstlohnZeile.AMALHHoechstlohn = lUHGHoechstlohnAktuell;

                        if (!lKorrekturAusfuehren)
                        {
                            // The row is kept only when at least one current limit is non-zero,
                            // and never in a correction.
                            if ((lUHGUntereGrenzeAktuell != 0) || (lUHGHoechstlohnAktuell != 0))
                            {
                                lListLOVersicherungHL.Add(lLOUVGZHoechstlohnZeile);
                            }
                        }
                    }
                }
            }

            // The three lists are created at declaration and never set to null, so these checks
            // always pass, and the result receives new list objects.
            if (lListLA != null)
                lStrukLohndatenBerechnung.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(lListLA);

            if (lListLOBasen != null)
                lStrukLohndatenBerechnung.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(lListLOBasen);

            if (lListLOVersicherungHL != null)
                lStrukLohndatenBerechnung.ListLohndatenVersicherungHL = new List<AMAMOLOLohndatenVersicherungHL>(lListLOVersicherungHL);
        }
        catch (Exception ex)
        {
            // Only the base exception is logged. The method still returns the structure, without
            // the lists from this call.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

        return lStrukLohndatenBerechnung;
    }

    #endregion
}
