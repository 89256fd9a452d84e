/*
 * Derives an employer pension contribution from the employee contribution and the employee's
 * percentage share, and scales fixed employee and employer contribution amounts by the days an
 * employee is employed. CalcFixerBetragProRata loads the employee's entry/exit record, then picks
 * a path from the pay type and, when entry or exit falls in the pay period, from the configured
 * calculation method. Method 1 delegates to IsBVGProRataBeitragspflichtig, which loads the same
 * record again and decides liability by a 15th-of-month rule. All three methods catch every
 * exception, write it to the global log and return the result they held at that point instead of
 * throwing.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Diagnostics;

namespace GalneLor.Lohn

{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// berechnen den BVG - Beitrag des AG
        /// </summary>
        public static Decimal? CalcBVGBeitragArbeitgeber(Decimal? pBeitragArbeitnehmen, AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // Null is the result both for missing input and for a calculation that throws, so
            // callers must handle a null result.
            Decimal? zBeitragArbeitgeber = null;
            try
            {
                if (pBeitragArbeitnehmen != null && pVersicherungDetail != null)
                {
                    // A zero employee share would divide by zero, so it yields an employer
                    // contribution of 0 instead.
                    if (pVersicherungDetail.AMAVEDBVGAnteilANVomTotal != 0)
                    {
                        // The employee amount is scaled from its percentage to the remaining
                        // percentage of the total: with 200 as the employee amount and a 40
                        // percent share, 200 / 40 × 60 = 300. The arithmetic runs in double and is
                        // converted back to decimal.
                        zBeitragArbeitgeber = Convert.ToDecimal(Convert.ToDouble(pBeitragArbeitnehmen) / pVersicherungDetail.AMAVEDBVGAnteilANVomTotal.GetValueOrDefault() * (100 - pVersicherungDetail.AMAVEDBVGAnteilANVomTotal.GetValueOrDefault()));
                    }
                    else
                    {
                        zBeitragArbeitgeber = 0;
                    }
                }
            }
            catch(Exception zException)
            {
                // Only the logging is done here; the result stays as it was before the exception,
                // normally null.
                AALGlobalLog.Write(TraceLevel.Error, zException.GetBaseException().ToString(), false, "");
            }

            return zBeitragArbeitgeber;
        }

        /// <summary>
        /// calucliert den BVG-Lohnbetrag pro Rata
        /// </summary>
        public static AALStrukVersicherungFixerBetragProRataOUT CalcFixerBetragProRata(AOMandantLohnContextCore pContextMandantLohn, AALStrukVersicherungFixerBetragProRataIN pStrukVersicherungBVGFixerBetragProRataIN)
        {
            // Pay type value that selects the yearly path below, and also the day count of one
            // month on the 30-day basis.
            const int _cint30 = 30;
            // Twelve months of 30 days; a full year on the yearly path counts 360 days and so
            // returns the input amounts unchanged.
            const int _cint12M360 = 360;
            bool zPruefe = false;

            // Both amounts start at 0 so that missing input returns zero contributions.
            AALStrukVersicherungFixerBetragProRataOUT zStrukVersicherungBVGFixerBetragProRataOUT = new AALStrukVersicherungFixerBetragProRataOUT() { BeitragAG = 0, BeitragAN = 0 };

            AMAMOLOMitarbeiterEinAustritt zMitarbeiterEinAustritt = null;
            bool zPruefePeriodeInVerb = false;
            try
            {
                // Any missing input skips all calculation and returns the zero amounts.
                if (pContextMandantLohn == null || pStrukVersicherungBVGFixerBetragProRataIN == null || pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf == null || pStrukVersicherungBVGFixerBetragProRataIN.LohndatenMitarbeiter == null || pStrukVersicherungBVGFixerBetragProRataIN.Mitarbeiter == null || pStrukVersicherungBVGFixerBetragProRataIN.VersicherungDetail == null)
                {
                    zPruefe = true;
                }

                if (!zPruefe)
                {
                    // Copying the full input amounts first makes them the result for every path
                    // below that does not change them: a missing entry/exit record, no entry or
                    // exit in the period, method 3, method 1 when liable, and any other method
                    // value.
                    zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAN = pStrukVersicherungBVGFixerBetragProRataIN.BeitragAN;
                    zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAG = pStrukVersicherungBVGFixerBetragProRataIN.BeitragAG;

                    // Looks up the entry/exit record by employee ID and the entry/exit ID of the
                    // pay data; a null ID is looked up as 0.
                    zMitarbeiterEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pStrukVersicherungBVGFixerBetragProRataIN.LohndatenMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pStrukVersicherungBVGFixerBetragProRataIN.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault() });

                    // Without a record no pro rata can be worked out, so the full amounts copied
                    // above are returned.
                    if (zMitarbeiterEinAustritt == null)
                    {
                        zPruefe = true;
                    }

                    if (!zPruefe)
                    {
                        // ist es pro rata 
                        if (pStrukVersicherungBVGFixerBetragProRataIN.LohndatenMitarbeiter.AMALMArtDerLohnzahlung != _cint30) //wenn es pro rata ist
                        {
                            // The period counts as affected only if the entry date or the exit
                            // date lies within the period start and end, both ends inclusive;
                            // otherwise the full amounts stay.
                            if (zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault() >= pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault() && zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault() <= pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault())
                            {
                                zPruefePeriodeInVerb = true;
                            }
                            if (zMitarbeiterEinAustritt.AMAAEDatumAustritt != null && zMitarbeiterEinAustritt.AMAAEDatumAustritt.GetValueOrDefault() >= pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault() && zMitarbeiterEinAustritt.AMAAEDatumAustritt.GetValueOrDefault() <= pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault())
                            {
                                zPruefePeriodeInVerb = true;
                            }

                            if (zPruefePeriodeInVerb)
                            {
                                //prüfe die Berechnungsart 
                                if (pStrukVersicherungBVGFixerBetragProRataIN.VersicherungDetail.AMAVEDBVGBerechnungsmethode == 4) //impliziert nicht, sofern hohes Altersguthaben
                                {
                                    // Method 4 charges nothing for a period with entry or exit.
                                    zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAG = 0;
                                    zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAN = 0;
                                }
                                else if (pStrukVersicherungBVGFixerBetragProRataIN.VersicherungDetail.AMAVEDBVGBerechnungsmethode == 3)
                                {
                                    // Method 3 keeps the full amounts even in a period with entry
                                    // or exit.
                                    zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAG = pStrukVersicherungBVGFixerBetragProRataIN.BeitragAG;
                                    zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAN = pStrukVersicherungBVGFixerBetragProRataIN.BeitragAN;
                                }
                                else if (pStrukVersicherungBVGFixerBetragProRataIN.VersicherungDetail.AMAVEDBVGBerechnungsmethode == 2)
                                {
                                    // Method 2 counts days on a 30-day-month basis using only the
                                    // day of the month of the start and end dates, so both are
                                    // expected to lie in one month.
                                    int zvontag = 0;
                                    int zbistag = 0;

                                    if (zMitarbeiterEinAustritt != null)
                                    {
                                        //Lohnperiode neu, wenn der Eintritt nach dem Periodenbeginn liegt
                                        DateTime zPeriodeVon;

                                        // The counted span starts at the later of entry date and
                                        // period start.
                                        if (zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault() > pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault())
                                        {
                                            zPeriodeVon = zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                        }
                                        else
                                        {
                                            zPeriodeVon = pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault();

                                        }
                                        int zvonMonat = zPeriodeVon.Month;
                                        zvontag = zPeriodeVon.Day;

                                        // The start day is passed with its month through
                                        // AOUCalculateDate.SetDayTo30 before counting; the end day
                                        // gets the same treatment below.
                                        zvontag = AOUCalculateDate.SetDayTo30(zvonMonat, zvontag);

                                       //bis tag von Austritt, wenn der Austritt VOR dem Monatsende ist
                                        DateTime zPeriodeBis;

                                        // The span ends at the exit date if it lies before the
                                        // period end, otherwise at the period end; a null exit
                                        // date never moves it, since a lifted comparison with null
                                        // is false.
                                        if (zMitarbeiterEinAustritt.AMAAEDatumAustritt != null && zMitarbeiterEinAustritt.AMAAEDatumAustritt < pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumBis)
                                        {
                                            zPeriodeBis = zMitarbeiterEinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                        }
                                        else
                                        {
                                            zPeriodeBis = pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault();
                                        }

                                        int zbisMonat = zPeriodeBis.Month;
                                        zbistag = zPeriodeBis.Day;

                                        zbistag = AOUCalculateDate.SetDayTo30(zbisMonat, zbistag);

                                        // Adjusted end day minus start day plus one counts both
                                        // ends, times a thirtieth of each amount: with adjusted
                                        // days 11 and 30, the result is 20 × amount / 30, two
                                        // thirds of the input.
                                        zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAN = (zbistag - zvontag + 1) * (pStrukVersicherungBVGFixerBetragProRataIN.BeitragAN / (decimal)_cint30);
                                        zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAG = (zbistag - zvontag + 1) * (pStrukVersicherungBVGFixerBetragProRataIN.BeitragAG / (decimal)_cint30);
                                    }
                                }
                                else if (pStrukVersicherungBVGFixerBetragProRataIN.VersicherungDetail.AMAVEDBVGBerechnungsmethode == 5)
                                {
                                    // Method 5 uses the same span as method 2 but with the raw
                                    // calendar days and the actual length of the month.
                                    int zvontag = 0;
                                    int zbistag = 0;
                                    if (zMitarbeiterEinAustritt != null)
                                    {
                                        //Lohnperiode neu, wenn der Eintritt nach dem Periodenbeginn liegt
                                        DateTime zPeriodeVon;

                                        if (zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault() > pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault())
                                        {
                                            zPeriodeVon = zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                                        }
                                        else
                                        {
                                            zPeriodeVon = pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault();

                                        }
                                        int zvonMonat = zPeriodeVon.Month;
                                        zvontag = zPeriodeVon.Day;

                                       //bis tag von Austritt, wenn der Austritt VOR dem Monatsende ist
                                        DateTime zPeriodeBis;

                                        if (zMitarbeiterEinAustritt.AMAAEDatumAustritt != null && zMitarbeiterEinAustritt.AMAAEDatumAustritt < pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumBis)
                                        {
                                            zPeriodeBis = zMitarbeiterEinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                        }
                                        else
                                        {
                                            zPeriodeBis = pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault();
                                        }

                                        int zbisMonat = zPeriodeBis.Month;
                                        zbistag = zPeriodeBis.Day;
                                        // The month length comes from the year and the period ID
                                        // taken as month number; a period ID outside 1 to 12 makes
                                        // DaysInMonth throw, and the catch then returns the full
                                        // amounts copied earlier.
                                        int zMehrereTageImMonat = DateTime.DaysInMonth(pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.AMAKJJahr, pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.AMAAPPeriodeID);
                                        // Example: for a period ending on the 29th of a 29-day
                                        // February and entry on the 10th, 29 − 10 + 1 = 20 days,
                                        // so each amount becomes 20/29 of the input.
                                        zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAN = (zbistag - zvontag + 1) * (pStrukVersicherungBVGFixerBetragProRataIN.BeitragAN / (decimal)zMehrereTageImMonat);
                                        zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAG = (zbistag - zvontag + 1) * (pStrukVersicherungBVGFixerBetragProRataIN.BeitragAG / (decimal)zMehrereTageImMonat);
                                    }
                                }
                                else if (pStrukVersicherungBVGFixerBetragProRataIN.VersicherungDetail.AMAVEDBVGBerechnungsmethode == 1) //im allgemeinen
                                {
                                    // Method 1 keeps the full amounts unless
                                    // IsBVGProRataBeitragspflichtig reports the period as not
                                    // liable, in which case both become 0.
                                    if (IsBVGProRataBeitragspflichtig(pContextMandantLohn, pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf, pStrukVersicherungBVGFixerBetragProRataIN.LohndatenMitarbeiter, pStrukVersicherungBVGFixerBetragProRataIN.Mitarbeiter)==false)
                                    {
                                        zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAG = 0;
                                        zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAN = 0;
                                    }
                                }

                            }
                        }
                        //monatlich
                        else
                        {
                            // This path, taken when the pay type equals 30, prorates over the
                            // calendar year of the pay data on a 360-day basis and does not check
                            // whether entry or exit fall in the current period.
                            DateTime zCompareVon = new DateTime(pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.AMAKJJahr, 01, 01);
                            DateTime zCompareBis = new DateTime(pStrukVersicherungBVGFixerBetragProRataIN.LohndatenKopf.AMAKJJahr, 12, 31);
                            int zvonMonat = 0;
                            int zvontag = 0;
                            int zbisTag = 0;
                            //0030/056 <27. April 1998 - Checklistenpunkt BVG-Versicherung 
                             if (zMitarbeiterEinAustritt.AMAAEDatumEintritt  > zCompareVon)
                            {
                                // A later entry date moves the start; a null entry date compares
                                // as false and keeps 1 January.
                                zCompareVon = zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                            }
                            // Only month and day are used; the year of the start and end is not
                            // part of the day count.
                            zvonMonat = zCompareVon.Month;
                            zvontag = zCompareVon.Day;
                            zvontag = AOUCalculateDate.SetDayTo30(zvonMonat, zvontag);

                            // An exit before 31 December moves the end; no exit keeps 31 December.
                            if ( zMitarbeiterEinAustritt.AMAAEDatumAustritt != null)
                            {
                                if (zMitarbeiterEinAustritt.AMAAEDatumAustritt < zCompareBis)
                                {
                                    zCompareBis = zMitarbeiterEinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                }
                            }
                            int zbisMonat = zCompareBis.Month;
                            zbisTag = zCompareBis.Day;
                            zbisTag = AOUCalculateDate.SetDayTo30(zbisMonat, zbisTag);
                            // Whole months between start and end count 30 days each, plus the
                            // adjusted day difference, both ends inclusive: entry on 1 April with
                            // no exit and adjusted days 1 and 30 gives 8 × 30 + 30 − 1 + 1 = 270
                            // days.
                            int zTage = ((zbisMonat - zvonMonat) * _cint30) + zbisTag - zvontag + 1;

                            // Each amount is spread over 360 days, so 270 days return three
                            // quarters of the input amount.
                            zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAN = zTage * (pStrukVersicherungBVGFixerBetragProRataIN.BeitragAN / (decimal)(_cint12M360));
                            zStrukVersicherungBVGFixerBetragProRataOUT.BeitragAG = zTage * (pStrukVersicherungBVGFixerBetragProRataIN.BeitragAG / (decimal)(_cint12M360));
                        }
                    }
                }
            }
            catch (Exception zException)
            {
                // After logging, the result holds whatever amounts were set before the exception.
                AALGlobalLog.Write(TraceLevel.Error, zException.GetBaseException().ToString(), false, "");
            }

            return zStrukVersicherungBVGFixerBetragProRataOUT;
        }

        /// <summary>
        /// Returns whether a period with entry or exit is liable: an entry on or after the 15th
        /// inside the period, or an exit on or before the 14th inside the period, makes it not
        /// liable. Every other case, including a missing record or a null pay data head or
        /// employee, returns true.
        /// </summary>
        public static bool IsBVGProRataBeitragspflichtig(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOLOMitarbeiter pMitarbeiter)
        {
            bool zPflichtig = true;

            AMAMOLOMitarbeiterEinAustritt zMitarbeiterEinAustritt = null;
            try
            {
                if (pLohndatenKopf != null && pMitarbeiter != null)
                {
                    // Same lookup as in CalcFixerBetragProRata, made again here.
                    zMitarbeiterEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault() });

                    if (zMitarbeiterEinAustritt != null)
                    {
                        // Entry counts only when it lies within the period, both ends inclusive.
                        if (zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault() >= pLohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault() && zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault() <= pLohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault())
                        {
                            DateTime dEintritt = zMitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                            // Example: entry on the 15th makes the period not liable; entry on the
                            // 14th leaves it liable.
                            if (dEintritt.Day >= 15)
                            {
                                zPflichtig = false;
                            }
                        }

                        // Either condition alone is enough to return false; a liable exit does not
                        // reset a not liable entry.
                        if (zMitarbeiterEinAustritt.AMAAEDatumAustritt != null)
                        {
                            if (zMitarbeiterEinAustritt.AMAAEDatumAustritt.GetValueOrDefault() >= pLohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault() && zMitarbeiterEinAustritt.AMAAEDatumAustritt.GetValueOrDefault() <= pLohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault())
                            {
                               DateTime dAustritt = zMitarbeiterEinAustritt.AMAAEDatumAustritt.GetValueOrDefault();
                                // Exit on the 14th makes the period not liable; exit on the 15th
                                // leaves it liable.
                                if (dAustritt.Day <= 14)
                                {
                                    zPflichtig = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception zException)
            {
                // A logged exception leaves the result at its last value, which is true unless a
                // rule above already set false.
                AALGlobalLog.Write(TraceLevel.Error, zException.GetBaseException().ToString(), false, "");
            }

            return zPflichtig;
        }
    }
}
