/*
 * Computes QST figures for one employee and returns them in result structs. Correction totals
 * combine selected corrections from an in-memory list with sums stored in the database. Cumulated
 * bases are summed for a single period, using lohnart numbers taken from a contribution line and a
 * correction line. A pro-rata rate-determining income is derived for employment that starts or
 * ends inside the pay period. Each method catches every exception, logs it and still returns its
 * result object, so callers receive defaults or partial values instead of an exception.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Utilities;
using System;
using System.Linq;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Adds up five QST correction totals for one employee, code and canton: the selected, not
        /// yet booked entries of ListQSTKorrektur plus the stored sums from SumQSTKorrekturen over
        /// the input year and period range. The database sums are fetched and added even when the
        /// list is null or empty.
        /// </summary>
        public static AALStrukQSTSummenKorrekturenOUT GetQSTSummenKorrkturen(AOMandantLohnContextCore pContextMandantLohn, AALStrukQSTSummenKorrekturenIN pStrukQSTSummenKorrekturenIN)
        {
          AALStrukQSTSummenKorrekturenOUT lStrukQSTSummenKorrekturenOUT = new AALStrukQSTSummenKorrekturenOUT();

            try
            {
                // A null input skips everything, including the database call, and returns a
                // default-constructed struct.
                if (pStrukQSTSummenKorrekturenIN != null)
                {
                    decimal decTotalQSTLohnNeu = 0;
                    decimal decTotalQSTLohnAlt = 0;
                    decimal decTotalQSTBetragNeu = 0;
                    decimal decTotalQSTBetragAlt = 0;
                    decimal decTotalQSTBetragDifferenz = 0;

                    // Only entries with Selektiert set count, and only those with year, period and
                    // run number all null, i.e. not yet tied to a run. Neu totals match on the new
                    // code and canton, Alt totals on the old ones, so a correction moving from
                    // code A to code B adds its new values under B and its old values under A.
                    if (pStrukQSTSummenKorrekturenIN.ListQSTKorrektur != null && pStrukQSTSummenKorrekturenIN.ListQSTKorrektur.Count > 0)
                    {
                        // Both wage sums leave out entries whose KorrekturErstellTyp is 10; the
                        // three amount sums below keep them.
                        decTotalQSTLohnNeu = pStrukQSTSummenKorrekturenIN.ListQSTKorrektur.Where(w =>
                            w.QSTKorrektur.AMAMIMitarbeiterID == pStrukQSTSummenKorrekturenIN.MitarbeiterID
                            && w.QSTKorrektur.AMAQKQSTCodeNeu == pStrukQSTSummenKorrekturenIN.QSTCode
                            && w.QSTKorrektur.AMAAQQSTKantonCDNeu == pStrukQSTSummenKorrekturenIN.QSTKantonCD
                            && w.QSTKorrektur.AMAQKKorrekturErstellTyp != 10 && w.Selektiert == true && ((w.QSTKorrektur.AMAKJJahr == null && w.QSTKorrektur.AMAAPPeriodeID == null && w.QSTKorrektur.AMALKLaufNr == null))).Sum(s => s.QSTKorrektur.AMAQKQSTLohnNeu) ?? 0;

                        decTotalQSTLohnAlt = pStrukQSTSummenKorrekturenIN.ListQSTKorrektur.Where(w =>
                            w.QSTKorrektur.AMAMIMitarbeiterID == pStrukQSTSummenKorrekturenIN.MitarbeiterID
                            && w.QSTKorrektur.AMAQKQSTCodeAlt == pStrukQSTSummenKorrekturenIN.QSTCode
                            && w.QSTKorrektur.AMAAQQSTKantonCDAlt == pStrukQSTSummenKorrekturenIN.QSTKantonCD
                            && w.QSTKorrektur.AMAQKKorrekturErstellTyp != 10 && w.Selektiert == true && ((w.QSTKorrektur.AMAKJJahr == null && w.QSTKorrektur.AMAAPPeriodeID == null && w.QSTKorrektur.AMALKLaufNr == null))).Sum(s => s.QSTKorrektur.AMAQKQSTLohnAlt) ?? 0;

                        decTotalQSTBetragNeu = pStrukQSTSummenKorrekturenIN.ListQSTKorrektur.Where(w =>
                            w.QSTKorrektur.AMAMIMitarbeiterID == pStrukQSTSummenKorrekturenIN.MitarbeiterID
                            && w.QSTKorrektur.AMAQKQSTCodeNeu == pStrukQSTSummenKorrekturenIN.QSTCode
                            && w.QSTKorrektur.AMAAQQSTKantonCDNeu == pStrukQSTSummenKorrekturenIN.QSTKantonCD
                            && w.Selektiert == true && ((w.QSTKorrektur.AMAKJJahr == null && w.QSTKorrektur.AMAAPPeriodeID == null && w.QSTKorrektur.AMALKLaufNr == null))).Sum(s => s.QSTKorrektur.AMAQKQSTBetragNeu) ?? 0;

                        decTotalQSTBetragAlt = pStrukQSTSummenKorrekturenIN.ListQSTKorrektur.Where(w =>
                            w.QSTKorrektur.AMAMIMitarbeiterID == pStrukQSTSummenKorrekturenIN.MitarbeiterID
                            && w.QSTKorrektur.AMAQKQSTCodeAlt == pStrukQSTSummenKorrekturenIN.QSTCode
                            && w.QSTKorrektur.AMAAQQSTKantonCDAlt == pStrukQSTSummenKorrekturenIN.QSTKantonCD
                            && w.Selektiert == true && ((w.QSTKorrektur.AMAKJJahr == null && w.QSTKorrektur.AMAAPPeriodeID == null && w.QSTKorrektur.AMALKLaufNr == null))).Sum(s => s.QSTKorrektur.AMAQKQSTBetragAlt) ?? 0;

                        // The difference is filtered by the old code and canton, the same as
                        // BetragAlt, not by the new ones.
                        decTotalQSTBetragDifferenz = pStrukQSTSummenKorrekturenIN.ListQSTKorrektur.Where(w =>
                            w.QSTKorrektur.AMAMIMitarbeiterID == pStrukQSTSummenKorrekturenIN.MitarbeiterID
                            && w.QSTKorrektur.AMAQKQSTCodeAlt == pStrukQSTSummenKorrekturenIN.QSTCode
                            && w.QSTKorrektur.AMAAQQSTKantonCDAlt == pStrukQSTSummenKorrekturenIN.QSTKantonCD
                            && w.Selektiert == true && ((w.QSTKorrektur.AMAKJJahr == null && w.QSTKorrektur.AMAAPPeriodeID == null && w.QSTKorrektur.AMALKLaufNr == null))).Sum(s => s.QSTKorrektur.AMAQKQSTBetragDifferenz) ?? 0;
                    }

                    AALStrukQSTSummenKorrekturenOUT lStrukObjQSTCodeKstSum = new AALStrukQSTSummenKorrekturenOUT();
                    // These sums use the same employee, code and canton as the list filters, plus
                    // year and period bounds. Example: a selected list total LohnNeu of 1000 plus
                    // a stored QSTLohnNeu of 4000 gives 5000.
                    lStrukObjQSTCodeKstSum = AMADBLOQSTKorrektur.SumQSTKorrekturen(pContextMandantLohn, pStrukQSTSummenKorrekturenIN.Jahr, pStrukQSTSummenKorrekturenIN.QSTKantonCD, pStrukQSTSummenKorrekturenIN.QSTCode, pStrukQSTSummenKorrekturenIN.VonPeriodeID, pStrukQSTSummenKorrekturenIN.BisPeriodeID, pStrukQSTSummenKorrekturenIN.MitarbeiterID);

                    // All five output fields are set only here, after both sources are read, so a
                    // failure in any query leaves every field at its default.
                    lStrukQSTSummenKorrekturenOUT.QSTLohnNeu = decTotalQSTLohnNeu + lStrukObjQSTCodeKstSum.QSTLohnNeu;
                    lStrukQSTSummenKorrekturenOUT.QSTLohnAlt = decTotalQSTLohnAlt + lStrukObjQSTCodeKstSum.QSTLohnAlt;
                    lStrukQSTSummenKorrekturenOUT.QSTBetragNeu =  decTotalQSTBetragNeu + lStrukObjQSTCodeKstSum.QSTBetragNeu;
                    lStrukQSTSummenKorrekturenOUT.QSTBetragAlt = decTotalQSTBetragAlt + lStrukObjQSTCodeKstSum.QSTBetragAlt;
                    lStrukQSTSummenKorrekturenOUT.QSTBetragDifferenz = decTotalQSTBetragDifferenz + lStrukObjQSTCodeKstSum.QSTBetragDifferenz;
                }

            }
            catch (Exception lException)
            {
                // Only the base exception is logged; the possibly empty output struct is still
                // returned.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, lException.GetBaseException().ToString());

            }

            return lStrukQSTSummenKorrekturenOUT;

        }


        /// <summary>
        /// Sums QST amounts for exactly one period (start and end period are both pPeriodeID) for
        /// the employee's entry/exit record and canton. The contribution line supplies the lohnart
        /// numbers for basis, wage and rate-determining income, and the correction line is summed
        /// under its own lohnart number.
        /// </summary>
        public static AALStrukSumBetragBasenQST GetQSTBasenKumuliert(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID, int pEInAustrittID, string pQSTKantonCD, AMAMOLOLohnart pBeitragZeileLohnart, AMAMOLOLohnart pKorrekturZeileLohnart, DateTime? pEintritt, DateTime? pAustritt)
        {
            AALStrukSumBetragBasenQST lStrukSumBetragBasenQST = new AALStrukSumBetragBasenQST();

            decimal decBetragBasis = 0;
            decimal decBetragLohn = 0;
            decimal decBetragLohnKorrekturen = 0;
            decimal decBetragSatzbestimmendesEinkommen = 0;

            try
            {
                if (pBeitragZeileLohnart != null)
                {
                    // A missing lohnart number on the contribution line is passed as 0.
                    decBetragBasis = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiterID, pEInAustrittID, pQSTKantonCD, pJahr, pPeriodeID, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsBasisLANr ?? 0);

                    decBetragLohn = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiterID, pEInAustrittID, pQSTKantonCD, pJahr, pPeriodeID, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsLohnLANr ?? 0);
                    // Rate-determining income goes through SumQSTSatzbestimmenderLohn instead of
                    // SumQST.
                    decBetragSatzbestimmendesEinkommen = AMADBLOLohndatenBasen.SumQSTSatzbestimmenderLohn(pContextMandantLohn, pMitarbeiterID, pEInAustrittID, pQSTKantonCD, pJahr, pPeriodeID, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsQSTSatzEinkommenLANr ?? 0);
                }

                // The correction line is independent of the contribution line; a null one leaves
                // BetragLohnKorrekturen at 0.
                if (pKorrekturZeileLohnart != null)
                {
                    decBetragLohnKorrekturen = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiterID, pEInAustrittID, pQSTKantonCD, pJahr, pPeriodeID, pPeriodeID, pKorrekturZeileLohnart.AMALALohnartNr);
                }


            }
            catch (Exception lException)
            {
                // The struct is filled after the try block, so values summed before a failure are
                // kept. Example: if the rate-determining query throws, Basis and Lohn keep their
                // sums while the two remaining fields stay 0.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, lException.GetBaseException().ToString());


            }

            lStrukSumBetragBasenQST.BetragBasis = decBetragBasis;
            lStrukSumBetragBasenQST.BetragLohn = decBetragLohn;
            lStrukSumBetragBasenQST.BetragLohnKorrekturen = decBetragLohnKorrekturen;
            lStrukSumBetragBasenQST.BetragSatzbestimmendesEinkommen = decBetragSatzbestimmendesEinkommen;



            return lStrukSumBetragBasenQST;

        }

        /// <summary>
        /// Same one-period summation as GetQSTBasenKumuliert but without a basis amount. It also
        /// splits rate-determining income into periodic and aperiodic parts, each read with SumQST
        /// under its own lohnart number.
        /// </summary>
        public static AALStrukSumBetragBasenQSTNeu GetQSTBasenKumuliertNeu(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID, int pEInAustrittID, string pQSTKantonCD, AMAMOLOLohnart pBeitragZeileLohnart, AMAMOLOLohnart pKorrekturZeileLohnart, DateTime? pEintritt, DateTime? pAustritt)
        {
            AALStrukSumBetragBasenQSTNeu lStrukSumBetragBasenQST = new AALStrukSumBetragBasenQSTNeu();

            decimal decBetragLohn = 0;
            decimal decBetragLohnKorrekturen = 0;
            decimal decBetragSatzbestimmendesEinkommen = 0;
            decimal decBetragSatzbestimmendesEinkommenPeriodisch = 0;
            decimal decBetragSatzbestimmendesEinkommenAperiodisch = 0;

            try
            {
                if (pBeitragZeileLohnart != null)
                {
                    decBetragLohn = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiterID, pEInAustrittID, pQSTKantonCD, pJahr, pPeriodeID, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsLohnLANr ?? 0 );
                    decBetragSatzbestimmendesEinkommen = AMADBLOLohndatenBasen.SumQSTSatzbestimmenderLohn(pContextMandantLohn, pMitarbeiterID, pEInAustrittID, pQSTKantonCD, pJahr, pPeriodeID, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsQSTSatzEinkommenLANr ?? 0);
                    decBetragSatzbestimmendesEinkommenPeriodisch = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiterID, pEInAustrittID, pQSTKantonCD, pJahr, pPeriodeID, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsQSTSBPeriodischLANr ?? 0);
                    decBetragSatzbestimmendesEinkommenAperiodisch = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiterID, pEInAustrittID, pQSTKantonCD, pJahr, pPeriodeID, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsQSTSBAperiodischLANr ?? 0);
                }
                // As in the older variant, a failure inside the try leaves later amounts at 0,
                // while earlier ones are still copied into the result.
                if (pKorrekturZeileLohnart != null)
                {
                    decBetragLohnKorrekturen = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiterID, pEInAustrittID, pQSTKantonCD, pJahr, pPeriodeID, pPeriodeID, pKorrekturZeileLohnart.AMALALohnartNr);
                }


            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, lException.GetBaseException().ToString());


            }
            lStrukSumBetragBasenQST.BetragLohn = decBetragLohn;
            lStrukSumBetragBasenQST.BetragLohnKorrekturen = decBetragLohnKorrekturen;
            lStrukSumBetragBasenQST.BetragSatzbestimmendesEinkommen = decBetragSatzbestimmendesEinkommen;
            lStrukSumBetragBasenQST.BetragSatzbestimmendesEinkommenPeriodisch = decBetragSatzbestimmendesEinkommenPeriodisch;
            lStrukSumBetragBasenQST.BetragSatzbestimmendesEinkommenAperiodisch = decBetragSatzbestimmendesEinkommenAperiodisch;


            return lStrukSumBetragBasenQST;

        }

        /// <summary>
        /// Returns null when required input is missing, no entry/exit record is found, the list of
        /// lohnart lines is null, or an exception occurs. Returns QSTBetrag unchanged when
        /// employment covers the whole period, and otherwise a pro-rata amount built from the
        /// period's QST-liable wage lines.
        /// </summary>
        private static decimal? CalcQSTProRata(AOMandantLohnContextCore pContextMandantLohn, AALStrukQSTSatzbestimmendesEinkommenProRataIN pQSTSatzbestimmendesEinkommenProRataIN)
        {
            decimal? decQSTProRata = null;
            bool lboolProRata = false;
            AMAMOLOMitarbeiterEinAustritt lEMitarbeiterEinAustritt = null;

            DateTime ldatEintritt;
            DateTime ldatAustritt;

            int iTageVon30Tag = 0;
            int iTageBis30Tag = 0;
            int iMonatVon30Tag = 0;
            int iMonatBis30Tag = 0;
            int iLohnberechnungTage = 0;

            try
            {
                // Head, employee wage data, employee and the client QST settings must all be
                // present; otherwise the result stays null.
                if (pQSTSatzbestimmendesEinkommenProRataIN != null && pQSTSatzbestimmendesEinkommenProRataIN.LohndatenKopf != null && pQSTSatzbestimmendesEinkommenProRataIN.LohndatenMitarbeiter != null && pQSTSatzbestimmendesEinkommenProRataIN.Mitarbeiter != null && pQSTSatzbestimmendesEinkommenProRataIN.MandantQst != null)
                {
                    //Eintritt / Austritt des Mitarbeiters anschauen
                    lEMitarbeiterEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt { AMAMIMitarbeiterID = pQSTSatzbestimmendesEinkommenProRataIN.LohndatenMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pQSTSatzbestimmendesEinkommenProRataIN.LohndatenMitarbeiter.AMALMEinAustrittID ?? 0 });
                    if (lEMitarbeiterEinAustritt != null)
                    {
                        // Pro rata applies when entry falls after the period start. A null entry
                        // date compares as DateTime.MinValue, so it never triggers pro rata and
                        // the period start is used instead.
                        if ((lEMitarbeiterEinAustritt.AMAAEDatumEintritt ?? DateTime.MinValue) > (pQSTSatzbestimmendesEinkommenProRataIN.LohndatenKopf.Periode.AMAAPDatumVon ?? DateTime.MinValue))
                        {
                            lboolProRata = true;
                            ldatEintritt = (lEMitarbeiterEinAustritt.AMAAEDatumEintritt ?? DateTime.MinValue);
                        }
                        else
                        {
                            ldatEintritt = pQSTSatzbestimmendesEinkommenProRataIN.LohndatenKopf.Periode.AMAAPDatumVon ?? DateTime.MinValue;
                        }

                        iMonatVon30Tag = ldatEintritt.Month;
                        iTageVon30Tag = ldatEintritt.Day;

                        AALStrukAnzahlTageProRataOUT lStrukAnzahlTageProRata = new AALStrukAnzahlTageProRataOUT();
                        // SetDayTo30 turns the start month and day into a day number under the
                        // client's pro-rata method type. Its day count for the month is
                        // overwritten by the second call, so only the end month's count reaches
                        // the formula.
                        lStrukAnzahlTageProRata = AOUCalculateDate.SetDayTo30(pQSTSatzbestimmendesEinkommenProRataIN.LohndatenKopf.AMAKJJahr, iMonatVon30Tag, iTageVon30Tag, pQSTSatzbestimmendesEinkommenProRataIN.MandantQst.AMAMQProRataMethodenTyp ?? 0);
                        iTageVon30Tag = lStrukAnzahlTageProRata.AnzahlTage ?? 0;
                        iLohnberechnungTage = lStrukAnzahlTageProRata.AnzahlTageImMonat ?? 0;

                        // An exit date before the period end also makes the period pro rata; a
                        // null exit date keeps the period end.
                        if (lEMitarbeiterEinAustritt.AMAAEDatumAustritt != null && lEMitarbeiterEinAustritt.AMAAEDatumAustritt < (pQSTSatzbestimmendesEinkommenProRataIN.LohndatenKopf.Periode.AMAAPDatumBis ?? DateTime.MinValue))
                        {
                            lboolProRata = true;
                            ldatAustritt = (lEMitarbeiterEinAustritt.AMAAEDatumAustritt ?? DateTime.MinValue);
                        }
                        else
                        {
                            ldatAustritt = pQSTSatzbestimmendesEinkommenProRataIN.LohndatenKopf.Periode.AMAAPDatumBis ?? DateTime.MinValue;
                        }

                        iMonatBis30Tag = ldatAustritt.Month;
                        iTageBis30Tag = ldatAustritt.Day;

                        AALStrukAnzahlTageProRataOUT lStrukAnzahlTageProRata1 = new AALStrukAnzahlTageProRataOUT();
                        lStrukAnzahlTageProRata1 = AOUCalculateDate.SetDayTo30(pQSTSatzbestimmendesEinkommenProRataIN.LohndatenKopf.AMAKJJahr, iMonatBis30Tag, iTageBis30Tag, pQSTSatzbestimmendesEinkommenProRataIN.MandantQst.AMAMQProRataMethodenTyp ?? 0);
                        iTageBis30Tag = lStrukAnzahlTageProRata1.AnzahlTage ?? 0;
                        iLohnberechnungTage = lStrukAnzahlTageProRata1.AnzahlTageImMonat ?? 0;
                        // Entry and exit are only evaluated when an entry/exit record exists, so
                        // pro rata can only be set inside this block.
                        if (lboolProRata)
                        {


                            if (pQSTSatzbestimmendesEinkommenProRataIN.ListLohndatenLA != null)
                            {

                                // Steady QST-liable gross wage and other allowance lines that
                                // belong to the wage basis are scaled by days. The next sum takes
                                // the same lines flagged as non-steady, which are added unscaled.
                                decimal decKorrekturen = Convert.ToDecimal(pQSTSatzbestimmendesEinkommenProRataIN.ListLohndatenLA.Where(x => x.Lohnart != null && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && x.Lohnart.AMALAQSTPflichtig == true && x.Lohnart.AMALAQSTNichtInLohnbasis == false && x.Lohnart.AMALAQSTNichtStetigerLohnbestanteil == false).Sum(s => s.AMALLBetrag) ?? 0);

                                decimal decPerioden = Convert.ToDecimal(pQSTSatzbestimmendesEinkommenProRataIN.ListLohndatenLA.Where(x => x.Lohnart != null && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && x.Lohnart.AMALAQSTPflichtig == true && x.Lohnart.AMALAQSTNichtInLohnbasis == false && x.Lohnart.AMALAQSTNichtStetigerLohnbestanteil == true).Sum(s => s.AMALLBetrag) ?? 0);

                                // The steady amount is divided by the counted days, inclusive, and
                                // multiplied by the month's day count. Example: steady 3000 with
                                // start day 16 and end day 30 gives 15 days, so 3000 / 15 * 30 =
                                // 6000, plus 500 non-steady gives 6500. A divisor of zero throws,
                                // the exception is caught and null is returned.
                                decQSTProRata = decKorrekturen / ((iTageBis30Tag - iTageVon30Tag) + 1) * iLohnberechnungTage + decPerioden;

                                if (pQSTSatzbestimmendesEinkommenProRataIN.Runden)
                                {
                                    // Rounding applies only when the caller sets Runden; otherwise
                                    // the full decimal result is returned.
                                    decQSTProRata = AOUTools.Rundung(decQSTProRata ?? 0);
                                }
                            }


                        }
                        else
                        {
                            // Without pro rata the caller's own QSTBetrag is passed through
                            // unchanged, even if it is null.
                            decQSTProRata = pQSTSatzbestimmendesEinkommenProRataIN.QSTBetrag;
                        }


                    }

                }

            }
            catch (Exception lException)
            {
                // The exception is logged and the method returns whatever decQSTProRata held when
                // it was thrown, usually null.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, lException.GetBaseException().ToString());


            }


            return decQSTProRata;
        }
    }
}
