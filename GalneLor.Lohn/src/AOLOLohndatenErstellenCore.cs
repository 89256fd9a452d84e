/*
 * Gathers the wage-type lines for one employee in a payroll run, prorates their amounts or
 * quantities for partial periods, filters lines by wage-type category, and loads wage types,
 * insurances, insurance details and accounting periods through cached lookups.
 * MitarbeiterLohnartenZusammenSuchen loads the employee's standing wage types for run type 10, or
 * for type 20 when the header asks for them. It passes them through LohnartenProRataBerechnen,
 * which calls CalcLohnartProRata per item, and then merges them with the period's pre-entered
 * items. The four Get methods share one pattern: search a static list held by the class, fall back
 * to a single database select, and append any hit to that list so later calls for the same key
 * skip the database. The collecting method and the four lookups log exceptions and return null,
 * while the two proration methods log and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Model;
using GalneLor.Datenbank;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Klasse für die Berechnung neuer Lohndaten.
    /// </summary>
    public static partial class AOLOLohndatenErstellen
    {
        #region Lohndaten für einen Mitarbeiter ermitteln

        /// <summary>
        /// Lohnartenzusammansuchen je Mitarbeiter.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenKopf"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <returns></returns>
        private static List<AMAMOLOLohndatenLA> MitarbeiterLohnartenZusammenSuchen(AOMandantLohnContextCore pContextMandantLohn,
                                                                                   AMAMOLOLohndatenKopf pLohndatenKopf,
                                                                                   AMAMOLOLohndatenMitarbeiter? pLohndatenMitarbeiter)
        {
            // All three lists start null, so the method returns null when no employee is passed or
            // when any step throws, because the exception is logged here and not rethrown.
            List<AMAMOLOMitarbeiterLA>? ListMitarbeiterLA = null;
            List<AMAMOLOVorerfassungLA>? ListLAVorerfassung = null;
            List<AMAMOLOLohndatenLA>? ListMitarbeiterLohndatenLA = null;

            try
            {
                // Without an employee record nothing is loaded and the caller receives null.
                if (pLohndatenMitarbeiter != null)
                {
                    //Mitarbeiter Lohnarten zsuammen suchen (gesamte Periode und monatliche Periode)
                    if (pLohndatenKopf.AMALKLohnlaufTyp == 10 || (pLohndatenKopf.AMALKLohnlaufTyp == 20 && pLohndatenKopf.AMALKInklMitarbeiterLohndaten == true))
                    {
                        // Standing wage types are read only for run type 10, or for run type 20
                        // when AMALKInklMitarbeiterLohndaten is true. The query is filtered by
                        // employee, by the header's year and period, and by the employee's exit
                        // date. The result is copied into a new list before proration changes its
                        // items in place.
                        ListMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>(AMADBLOMitarbeiterLA.SelectAllInclude(pContextMandantLohn, pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                                                                                          pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID, pLohndatenMitarbeiter.AMALMAustritt));

                        //Lohnarten ProRata berechnen.
                        ListMitarbeiterLA = LohnartenProRataBerechnen(pContextMandantLohn, pLohndatenKopf, pLohndatenMitarbeiter, ListMitarbeiterLA);
                    }
                    else
                    {
                        // For other run types the merge gets an empty standing list, so the result
                        // holds only the pre-entered items of the period.
                        ListMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>();
                    }

                    //Vorerfassung zsuammen suchen (monatliche Periode)
                    ListLAVorerfassung = new List<AMAMOLOVorerfassungLA>(AMADBLOVorerfassungLA.SelectAllByMitarbeiterInclude(pContextMandantLohn,
                                                                                                              pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID,
                                                                                                                 pLohndatenMitarbeiter.AMAMIMitarbeiterID));

                    //Lohnart Mitarbeitler und Lohnart mit Vorerfassung zsuammenführen
                    ListMitarbeiterLohndatenLA = MergeLohnartMitarbeiterVorerfassung(pLohndatenKopf, ListMitarbeiterLA, ListLAVorerfassung);
                }
            }
            catch (Exception e)
            {
                //Fehler in Log schreiben.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }

            // An exception rethrown by LohnartenProRataBerechnen is caught above, so it also turns
            // into a null result here.
            return ListMitarbeiterLohndatenLA;
        }

        /// <summary>
        /// Proratamässige Berechnung einer Lohnarten.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenKopf"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <param name="pListMitarbeiterLA"></param>
        /// <returns></returns>
        private static List<AMAMOLOMitarbeiterLA> LohnartenProRataBerechnen(AOMandantLohnContextCore pContextMandantLohn,
                                                                             AMAMOLOLohndatenKopf pLohndatenKopf,
                                                                             AMAMOLOLohndatenMitarbeiter? pLohndatenMitarbeiter,
                                                                             List<AMAMOLOMitarbeiterLA> pListMitarbeiterLA)
        {
            // The returned list is the same instance as the argument; its items are changed in
            // place, not copied.
            List<AMAMOLOMitarbeiterLA> ListMitarbeiterLA = pListMitarbeiterLA;
            try
            {
                // A null header, a null employee or an empty list returns the input unchanged.
                if (pLohndatenKopf != null && pLohndatenMitarbeiter != null && ListMitarbeiterLA != null && ListMitarbeiterLA.Count > 0)
                {
                    foreach (AMAMOLOMitarbeiterLA MitarbeiterLA in ListMitarbeiterLA)
                    {
                        // Items without a loaded Lohnart are skipped and keep their stored values.
                        if (MitarbeiterLA.Lohnart != null)
                        {
                            // Only a set proration method other than 0 or 1 triggers proration; a
                            // null method, 0 or 1 leaves the item as stored.
                            if (MitarbeiterLA.Lohnart.AMALAProRataMethodeTyp != null &&
                                   (MitarbeiterLA.Lohnart.AMALAProRataMethodeTyp != 0 && MitarbeiterLA.Lohnart.AMALAProRataMethodeTyp != 1))
                            {

                                //Berechnungsart Betrag
                                if (MitarbeiterLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag)
                                {
                                    // Fixed-amount type: the stored amount is prorated and
                                    // rounded, and a null prorated result is stored as 0.
                                    // DisplayBetrag then receives that amount after
                                    // LohnartBerechnenVorzeichen applies the wage type's sign.
                                    decimal? CalcBetrag = CalcLohnartProRata(pContextMandantLohn, pLohndatenKopf, pLohndatenMitarbeiter,
                                                                            MitarbeiterLA.AMAMLBetrag, MitarbeiterLA.Lohnart.AMALAProRataMethodeTyp);

                                    //Betrag in Mitarbeiter Lohndatenart kopieren
                                    MitarbeiterLA.AMAMLBetrag = AOUTools.Rundung(CalcBetrag ?? 0);

                                    //Kalkul Betrag auf Vorzeichen setzen.
                                    MitarbeiterLA.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(MitarbeiterLA.Lohnart,
                                                                                                           MitarbeiterLA.AMAMLBetrag ?? 0);
                                }
                                //Berechnungsart Menge mal Ansatz
                                else if (MitarbeiterLA.Lohnart.AMALABerechnungsTyp == 3)
                                {
                                    // Calculation type 3: the base quantity is prorated instead of
                                    // the amount, and the amount follows from it. Example: a
                                    // prorated quantity of 80 with a rate of 50 gives
                                    // DisplayBetrag 80 / 100 * 50 = 40, and AMAMLBetrag receives
                                    // 40 with the wage type's sign. Unlike the fixed-amount
                                    // branch, here the signed value goes to AMAMLBetrag and
                                    // DisplayBetrag stays unsigned.
                                    decimal? CalcMenge = CalcLohnartProRata(pContextMandantLohn, pLohndatenKopf, pLohndatenMitarbeiter,
                                                                            MitarbeiterLA.AMAMLMengeBasis, MitarbeiterLA.Lohnart.AMALAProRataMethodeTyp);

                                    //Menge in Mitarbeiter Lohndatenart kopieren
                                    MitarbeiterLA.AMAMLMengeBasis = AOUTools.Rundung(CalcMenge ?? 0);

                                    //Betrag berechnen
                                    MitarbeiterLA.DisplayBetrag = AOUTools.Rundung(((MitarbeiterLA.AMAMLMengeBasis ?? 0) / 100) * Convert.ToDecimal(MitarbeiterLA.AMAMLAnsatz ?? 0));

                                    //Kalkul Betrag auf Vorzeichen setzen.
                                    MitarbeiterLA.AMAMLBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(MitarbeiterLA.Lohnart,
                                                                                                           MitarbeiterLA.DisplayBetrag ?? 0);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                //Fehler in Log schreiben.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                // The error is logged and passed on, so the calling
                // MitarbeiterLohnartenZusammenSuchen catches it and returns null.
                throw;
            }

            return ListMitarbeiterLA;
        }

        /// <summary>
        /// Proratamässige Berechnung.
        /// </summary>
        /// <param name="pLohndatenKopf"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <param name="pWert"></param>
        /// <param name="pLAProRataMethodeTyp"></param>
        /// <returns></returns>
        public static decimal? CalcLohnartProRata(AOMandantLohnContextCore pContextMandantLohn,
                                                  AMAMOLOLohndatenKopf pLohndatenKopf,
                                                  AMAMOLOLohndatenMitarbeiter? pLohndatenMitarbeiter,
                                                  decimal? pWert,
                                                  int? pLAProRataMethodeTyp)
        {
            // Monthly divisor for proration method 2: a prorated month counts in units of 30 days
            // whatever its calendar length.
            int MadInMonat = 30;

            // Yearly divisor used by the branch for payment type 30, which prorates over the
            // calendar year instead of the period.
            int MadInJahr = 360; // 12 * 30

            decimal? Ergebnis = null;

            bool IsBreack = false;
            // Set when the entry date or the exit date lies inside the period, bounds included;
            // only then does the monthly branch change the value.
            bool IsProRata = false;

            try
            {
                // Ergebnis starts as the unprorated value. It comes back unchanged when the value
                // is null or zero, or when neither entry nor exit falls in the period.
                Ergebnis = pWert;
                if (pWert != null)
                {
                    // From here on the employee and the header's Periode must be non-null, because
                    // they are dereferenced without a check. A NullReferenceException would be
                    // logged and rethrown.
                    if (pWert != 0 && IsBreack == false)
                    {
                        //Fixer Monatslohn
                        if (pLohndatenMitarbeiter.AMALMArtDerLohnzahlung != 30)
                        {
                            //Eintritt in der Kalenderperiode 
                            if ((pLohndatenMitarbeiter.AMALMEintritt ?? new DateTime()) >= (pLohndatenKopf.Periode.AMAAPDatumVon ?? new DateTime()) &&
                                (pLohndatenMitarbeiter.AMALMEintritt ?? new DateTime()) <= (pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime()))
                            {
                                // A missing entry date becomes DateTime's default value in the
                                // year 1. That value does not fall inside a period with real
                                // dates, so it does not count as an entry.
                                IsProRata = true;
                            }

                            //Austritt in der Kalenderperiode
                            if (pLohndatenMitarbeiter.AMALMAustritt != null &&
                                (pLohndatenMitarbeiter.AMALMAustritt ?? new DateTime()) >= (pLohndatenKopf.Periode.AMAAPDatumVon ?? new DateTime()) &&
                                (pLohndatenMitarbeiter.AMALMAustritt ?? new DateTime()) <= (pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime()))
                            {
                                // The exit is checked separately, so an employee who enters and
                                // leaves in the same period also gets IsProRata; both dates then
                                // bound the counted days below.
                                IsProRata = true;
                            }

                            //Berechnung
                            if (IsProRata == true)
                            {
                                //DAT30-360
                                if (pLAProRataMethodeTyp == 2)
                                {
                                    // Proration method 2: the counted span runs from the later of
                                    // entry and period start to the earlier of exit and period
                                    // end. Both day numbers are passed through
                                    // AOUCalculateDate.SetDayTo30 together with their month. Any
                                    // method other than 2 or 3 leaves Ergebnis at the unprorated
                                    // value.
                                    int DayTo30Von = 0;
                                    int? DayTo30Bis = 0;

                                    // The day and the month are taken from the same date, the
                                    // later of entry and period start; on equal dates the period
                                    // start is used.
                                    DayTo30Von = (pLohndatenMitarbeiter.AMALMEintritt ?? new DateTime()) > (pLohndatenKopf.Periode.AMAAPDatumVon ?? new DateTime()) ?
                                                    (pLohndatenMitarbeiter.AMALMEintritt ?? new DateTime()).Day : (pLohndatenKopf.Periode.AMAAPDatumVon ?? new DateTime()).Day;
                                    int MonthVon = (pLohndatenMitarbeiter.AMALMEintritt ?? new DateTime()) > (pLohndatenKopf.Periode.AMAAPDatumVon ?? new DateTime()) ?
                                                    (pLohndatenMitarbeiter.AMALMEintritt ?? new DateTime()).Month : (pLohndatenKopf.Periode.AMAAPDatumVon ?? new DateTime()).Month;

                                    DayTo30Von = AOUCalculateDate.SetDayTo30(MonthVon, DayTo30Von);

                                    // Without an exit date the span ends on the period end.
                                    if (pLohndatenMitarbeiter.AMALMAustritt != null)
                                    {
                                        DayTo30Bis = (pLohndatenMitarbeiter.AMALMAustritt ?? new DateTime()) < (pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime()) ?
                                                        (pLohndatenMitarbeiter.AMALMAustritt ?? new DateTime()).Day :
                                                        (pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime()).Day;

                                        int MonthBis = (pLohndatenMitarbeiter.AMALMAustritt ?? new DateTime()) < (pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime()) ?
                                                        (pLohndatenMitarbeiter.AMALMAustritt ?? new DateTime()).Month :
                                                        (pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime()).Month;

                                        DayTo30Bis = AOUCalculateDate.SetDayTo30(MonthBis, DayTo30Bis ?? 0);
                                    }
                                    else
                                    {
                                        // The period end's day and month are used, just as when
                                        // the exit lies after the period end.
                                        DayTo30Bis = (pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime()).Day;

                                        int MonthBis = (pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime()).Month;

                                        DayTo30Bis = AOUCalculateDate.SetDayTo30(MonthBis, DayTo30Bis ?? 0);
                                    }

                                    // Both ends count, hence the + 1. Example: if SetDayTo30
                                    // yields 11 for the start and 30 for the end, the span is 30 -
                                    // 11 + 1 = 20 days.
                                    decimal? CalcDat30To360Tage = (DayTo30Bis ?? 0) - DayTo30Von + 1;

                                    // The value is divided by 30, not by the month's real length.
                                    // Continuing the example, 3000 / 30 * 20 = 2000.
                                    Ergebnis = (pWert / MadInMonat) * CalcDat30To360Tage;
                                }
                                //Tatsaechliche
                                else if (pLAProRataMethodeTyp == 3)
                                {
                                    int Tage;

                                    DateTime DatumVon;
                                    DateTime DatumBis;

                                    // Proration method 3 uses actual calendar days, and its start
                                    // is the later of entry and period start.
                                    DatumVon = (pLohndatenMitarbeiter.AMALMEintritt ?? new DateTime()) > (pLohndatenKopf.Periode.AMAAPDatumVon ?? new DateTime()) ?
                                                pLohndatenMitarbeiter.AMALMEintritt ?? new DateTime() : pLohndatenKopf.Periode.AMAAPDatumVon ?? new DateTime();

                                    // The end is the earlier of exit and period end; without an
                                    // exit it is the period end.
                                    DatumBis = pLohndatenMitarbeiter.AMALMAustritt != null && (pLohndatenMitarbeiter.AMALMAustritt ?? new DateTime()) < (pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime()) ?
                                                pLohndatenMitarbeiter.AMALMAustritt ?? new DateTime() : pLohndatenKopf.Periode.AMAAPDatumBis ?? new DateTime();

                                    int Month = DatumVon.Month;
                                    int DayTo30Von = DatumVon.Day;
                                    int DayTo30Bis = DatumBis.Day;

                                    // The divisor uses the header's year and AMAAPPeriodeID as a
                                    // month. A period ID outside 1..12 makes DaysInMonth throw.
                                    // The exception is passed on to the caller.
                                    int DaysInMonth = DateTime.DaysInMonth(pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID);

                                    // Only the day numbers are subtracted, so the count assumes
                                    // that start and end lie in the same month; both ends count.
                                    Tage = DayTo30Bis - DayTo30Von + 1;

                                    // Example: a value of 3100 in a 31-day month, with entry on
                                    // the 11th and the period ending on the 31st, gives Tage = 31
                                    // - 11 + 1 = 21 and Ergebnis = 3100 / 31 * 21 = 2100.
                                    Ergebnis = (pWert / DaysInMonth) * Tage;
                                }
                            }
                        }
                        //Stundenlohnlohnlohn
                        else
                        {

                            // Payment type 30: the value is prorated over the header's calendar
                            // year whenever it is non-zero, whether or not the entry or exit falls
                            // in the current period.
                            DateTime VonJahr = new DateTime(pLohndatenKopf.AMAKJJahr, 1, 1);
                            DateTime BisJahr = new DateTime(pLohndatenKopf.AMAKJJahr, 12, 31);

                            int MonthVon = 0;
                            int DayTo30Von = 0;
                            int DayTo30Bis = 0;

                            //wie viele Tage von Eintritt bis zum Ende des Jahres, wenn Eintritt grösser als Start Jahr
                            if (pLohndatenMitarbeiter.AMALMEintritt > VonJahr)
                            {
                                // An entry after 1 January moves the start. A null entry compares
                                // as false and keeps 1 January.
                                VonJahr = pLohndatenMitarbeiter.AMALMEintritt ?? new DateTime();
                            }

                            // The start month and day come from 1 January or from the later entry
                            // date.
                            MonthVon = VonJahr.Month;
                            DayTo30Von = VonJahr.Day;
                            //Zahlungstage auf 30 Tage setzen
                            DayTo30Von = AOUCalculateDate.SetDayTo30(MonthVon, DayTo30Von);

                            //wie viele Tage von anfang Jahr bis Austritt, wenn Austritt antdeckt ist, und der Austritt kleiner als das Jahresende ist
                            if (pLohndatenMitarbeiter.AMALMAustritt != null && pLohndatenMitarbeiter.AMALMAustritt < BisJahr)
                            {
                                // An exit before 31 December moves the end; without an exit the
                                // year end stays.
                                BisJahr = pLohndatenMitarbeiter.AMALMAustritt ?? new DateTime();
                            }

                            int MonthBis = BisJahr.Month;
                            DayTo30Bis = BisJahr.Day;
                            // The end day goes through SetDayTo30 with its month, as the start day
                            // did, before the 30-day month count below.
                            DayTo30Bis = AOUCalculateDate.SetDayTo30(MonthBis, DayTo30Bis);

                            //Tage
                            decimal? Days = ((MonthBis - MonthVon) * 30 + DayTo30Bis - DayTo30Von + 1);

                            // Days counts each whole month as 30 days plus the day difference,
                            // both ends included. Example: with start and end days of 1 April and
                            // 30 December, Days = (12 - 4) * 30 + 30 - 1 + 1 = 270. A value of
                            // 36000 then gives 36000 / 360 * 270 = 27000.
                            Ergebnis = (pWert / MadInJahr) * Days;

                        }
                    }
                }
            }
            catch (Exception e)
            {
                //Fehler in Log schreiben.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                // Errors are logged and rethrown, so a failed proration reaches
                // LohnartenProRataBerechnen, which rethrows it as well.
                throw;
            }

            // Ergebnis is not rounded here; LohnartenProRataBerechnen rounds it with
            // AOUTools.Rundung after the call.
            return Ergebnis;
        }

        /// <summary>
        /// Lohnartenliste ohne von den Libro Lohnarten eingefügte Lohnarten
        /// </summary>
        /// <param name="pListMitarbeiterLohndatenLA"></param>
        /// <returns></returns>
        private static List<AMAMOLOLohndatenLA> EingefuegteLohnartenEntfernen(List<AMAMOLOLohndatenLA> pListMitarbeiterLohndatenLA)
        {
            // The filter keeps three kinds of line. A gross wage is kept unless its type is the
            // automatic helper type, which is kept only with automatic subtype 3. A deduction is
            // kept unless it is AutoGenVersicherungQST, QSTKirchensteuer or QSTKorrektur, with the
            // listed subtype and BVG combinations kept as well. Other allowances are kept except
            // the automatic offset type. Lines of any other category are dropped, and the input
            // list is not modified. Every line must have its Lohnart loaded, because the filter
            // reads it.
            List<AMAMOLOLohndatenLA> ListMitarbeiterLohndatenLA = new List<AMAMOLOLohndatenLA>(new List<AMAMOLOLohndatenLA>(pListMitarbeiterLohndatenLA).
                Where(w => (w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn && (w.Lohnart.AMALABerechnungsTyp != (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutomatischHilfslohnart
                                                                || w.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutomatischHilfslohnart && w.Lohnart.AMALABerechnungsAutomatischSubTyp == 3))
                           || (w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege && ((w.Lohnart.AMALABerechnungsTyp != (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST && w.Lohnart.AMALABerechnungsTyp != (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.QSTKirchensteuer && w.Lohnart.AMALABerechnungsTyp != (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.QSTKorrektur)
                                                                   || w.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST && w.Lohnart.AMALABerechnungsAutoGenSubTyp == 7 && w.Lohnart.AMALABVGBeitragsArt == 1
                                                                   || w.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST && w.Lohnart.AMALABerechnungsAutoGenSubTyp == 6 && w.Lohnart.AMALABVGBeitragsArt == 3
                                                                   || w.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST && w.Lohnart.AMALABerechnungsAutoGenSubTyp == 5 && w.Lohnart.AMALABVGBeitragsArt == 3
                                                                   || w.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.QSTManuell && w.Lohnart.AMALABerechnungsAutoGenSubTyp == 8))
                           || (w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen && w.Lohnart.AMALABerechnungsTyp != (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoAusgleichGeldwerterLeistungen)));

            return ListMitarbeiterLohndatenLA;
        }

        #endregion Lohndaten für einen Mitarbeiter ermitteln

        #region Lohnart

        /// <summary>
        /// Lohnart holen.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderjahr"></param>
        /// <param name="pLohnartNr"></param>
        /// <returns></returns>
        private static AMAMOLOLohnart? GetLohnart(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, int pLohnartNr)
        {
            // The lookup is by year and wage-type number: the static MListLohnarten is searched
            // first, and only a miss goes to the database. A null context, or a year or number
            // that is not positive, returns null without a query.
            AMAMOLOLohnart? ALohnart = null;
            AMAMOLOLohnart? TempLohnart = null;

            try
            {
                if (pContextMandantLohn != null && pKalenderjahr > 0 && pLohnartNr > 0)
                {
                    //aus Liste holen, wenn in Liste vorhanden
                    if (MListLohnarten != null && MListLohnarten.Count > 0)
                    {
                        // The first match wins; duplicate entries in the list are not looked at.
                        TempLohnart = MListLohnarten.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMALALohnartNr == pLohnartNr).FirstOrDefault();
                    }

                    //wenn nicht in Liste vorhanden aus der Datenbank suchen
                    if (TempLohnart == null)
                    {
                        // A database miss is not remembered, so a number that does not exist is
                        // queried again on every call.
                        TempLohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pKalenderjahr, AMALALohnartNr = pLohnartNr });

                        //wenn Version gefunden, diese in die Liste hinzufügen
                        if (TempLohnart != null)
                        {
                            //wenn MListLohnarten nicht vorhanden , neue Liste erstellen
                            if (MListLohnarten == null)
                            {
                                // The shared list is created on the first database hit and then
                                // keeps its entries for later calls.
                                MListLohnarten = new List<AMAMOLOLohnart>();
                            }

                            MListLohnarten.Add(TempLohnart);
                        }
                    }

                    ALohnart = TempLohnart;
                }
            }
            catch (Exception e)
            {
                //Fehler in Log schreiben.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }

            // Exceptions are logged and swallowed, so callers see null both for a missing wage
            // type and for a failed query.
            return ALohnart;
        }

        #endregion Lohnart

        #region Versicherung

        /// <summary>
        /// Versicherung holen.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderjahr"></param>
        /// <param name="pVersicherungID"></param>
        /// <returns></returns>
        private static AMAMOLOVersicherung? GetVersicherung(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, int pVersicherungID)
        {
            // This follows the same cache-then-database pattern as GetLohnart, keyed by year and
            // insurance ID in MListVersicherungen. A year or ID that is not positive returns null.
            AMAMOLOVersicherung? AVersicherung = null;
            AMAMOLOVersicherung? TempVersicherung = null;

            try
            {
                if (pContextMandantLohn != null && pKalenderjahr > 0 && pVersicherungID > 0)
                {
                    //aus Liste holen, wenn in Liste vorhanden
                    if (MListVersicherungen != null && MListVersicherungen.Count > 0)
                    {
                        TempVersicherung = MListVersicherungen.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMAVEVersicherungID == pVersicherungID).FirstOrDefault();
                    }

                    //wenn nicht in Liste vorhanden aus der Datenbank suchen
                    if (TempVersicherung == null)
                    {
                        // Only found rows are appended to the list; misses reach the database on
                        // every call.
                        TempVersicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung { AMAKJJahr = pKalenderjahr, AMAVEVersicherungID = pVersicherungID });

                        //wenn Version gefunden, diese in die Liste hinzufügen
                        if (TempVersicherung != null)
                        {
                            //wenn MListVersicherungen nicht vorhanden , neue Liste erstellen
                            if (MListVersicherungen == null)
                            {
                                MListVersicherungen = new List<AMAMOLOVersicherung>();
                            }

                            MListVersicherungen.Add(TempVersicherung);
                        }
                    }

                    AVersicherung = TempVersicherung;
                }
            }
            catch (Exception e)
            {
                //Fehler in Log schreiben.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }

            // A logged exception also returns null.
            return AVersicherung;
        }

        #endregion Versicherung

        #region VersicherungDetail

        /// <summary>
        /// Versicherungsdetail holen.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderjahr"></param>
        /// <param name="pVersicherungID"></param>
        /// <param name="pVersicherungDetailID"></param>
        /// <returns></returns>
        private static AMAMOLOVersicherungDetail? GetVersicherungDetail(AOMandantLohnContextCore pContextMandantLohn,
                                                                        int pKalenderjahr,
                                                                        int pVersicherungID,
                                                                        int pVersicherungDetailID)
        {
            // The key is year, insurance ID and detail ID, and all three must be positive;
            // otherwise null is returned without a lookup.
            AMAMOLOVersicherungDetail? AVersicherungDetail = null;
            AMAMOLOVersicherungDetail? TempVersicherungDetail = null;

            try
            {
                if (pContextMandantLohn != null && pKalenderjahr > 0 && pVersicherungID > 0 && pVersicherungDetailID > 0)
                {
                    //aus Liste holen, wenn in Liste vorhanden
                    if (MListVersicherungenDetail != null && MListVersicherungenDetail.Count > 0)
                    {
                        TempVersicherungDetail = MListVersicherungenDetail.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMAVEVersicherungID == pVersicherungID && w.AMAVEDVersicherungDetailID == pVersicherungDetailID).FirstOrDefault();
                    }

                    //wenn nicht in Liste vorhanden aus der Datenbank suchen
                    if (TempVersicherungDetail == null)
                    {
                        // On a miss the row is fetched with the same three-part key and appended
                        // to MListVersicherungenDetail.
                        TempVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail { AMAKJJahr = pKalenderjahr,
                                                                                        AMAVEVersicherungID = pVersicherungID, AMAVEDVersicherungDetailID = pVersicherungDetailID });

                        //wenn Version gefunden, diese in die Liste hinzufügen
                        if (TempVersicherungDetail != null)
                        {
                            //wenn MListVersicherungenDetail nicht vorhanden , neue Liste erstellen
                            if (MListVersicherungenDetail == null)
                            {
                                MListVersicherungenDetail = new List<AMAMOLOVersicherungDetail>();
                            }

                            MListVersicherungenDetail.Add(TempVersicherungDetail);
                        }
                    }

                    AVersicherungDetail = TempVersicherungDetail;
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }

            // Null means either no row or a logged failure.
            return AVersicherungDetail;
        }

        #endregion VersicherungDetail

        #region AbrechnungsPeriode

        /// <summary>
        /// Abrechnungsperiode holen.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pKalenderjahr"></param>
        /// <param name="pPeriodeID"></param>
        /// <returns></returns>
        private static AMAMOLOAbrechnungsPeriode? GetAbrechnungsPeriode(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, int pPeriodeID)
        {
            // The key is year and period ID, and the cache list is MListAbrechnungsPeriode.
            AMAMOLOAbrechnungsPeriode? APeriode = null;
            AMAMOLOAbrechnungsPeriode? TempPeriode = null;

            try
            {
                if (pContextMandantLohn != null && pKalenderjahr > 0 && pPeriodeID > 0)
                {
                    //aus Liste holen, wenn in Liste vorhanden
                    if (MListAbrechnungsPeriode != null && MListAbrechnungsPeriode.Count > 0)
                    {
                        TempPeriode = MListAbrechnungsPeriode.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMAAPPeriodeID == pPeriodeID).FirstOrDefault();
                    }

                    //wenn nicht in Liste vorhanden aus der Datenbank suchen
                    if (TempPeriode == null)
                    {
                        // The database query also passes the user's configured language, but the
                        // list lookup above does not. A period cached once is therefore reused for
                        // later calls, whatever the language is then.
                        TempPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pKalenderjahr, AMAAPPeriodeID = pPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                        //wenn Version gefunden, diese in die Liste hinzufügen
                        if (TempPeriode != null)
                        {
                            //wenn MListAbrechnungsPeriode nicht vorhanden , neue Liste erstellen
                            if (MListAbrechnungsPeriode == null)
                            {
                                MListAbrechnungsPeriode = new List<AMAMOLOAbrechnungsPeriode>();
                            }

                            MListAbrechnungsPeriode.Add(TempPeriode);
                        }
                    }

                    APeriode = TempPeriode;
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }

            // Null means no period, invalid input or a logged failure.
            return APeriode;
        }

        #endregion AbrechnungsPeriode
    }
}
