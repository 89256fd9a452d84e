/*
 * Builds and finishes the pay lines (AMAMOLOLohndatenLA) of one employee in one run.
 * LohndatenQSTKorrekturBerechnen turns the employee's open QST corrections into one correction pay
 * line. Where the two correction kinds differ, it also adds one base row, and it hands the
 * corrections on to AMADBLOQSTKorrektur through the mandant context. LohndatenTotalzeileEinfuegen
 * creates an empty total line for a sub type, and LohndatenTotalzeilenBerechnen later fills only
 * total lines already in the list, so they must be inserted first. LohndatenzeileMemoTextKopieren
 * carries memo texts over from an older set of lines, and each method logs its exceptions rather
 * than throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Utilities;


namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Runs a chain of guard steps, each of which can set lCancelledTrigger and so skip every
        /// later step; a failed precondition returns the empty result created below. To get a line,
        /// the method needs an employee and a visible correction of kind IstBarBezahlt or
        /// IstAbLohnBezahlt. It also needs a nonzero QST municipality number, a known canton, a
        /// mandant QST row and the correction wage type. pLohndatenKopf is read without a check, so
        /// a null header ends in the catch block.
        /// </summary>
        private static  AALStrukLohndatenBerechnung LohndatenQSTKorrekturBerechnen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf? pLohndatenKopf, AMAMOLOLohndatenMitarbeiter? pLohndatenMitarbeiter, List<AMAMOLOLohndatenLA>? pListLohdatenLA, List<AALStrukQSTKorrektur> pListQSTKorrektur, bool pKorrektur)
        {
            AMAMOLOLohndatenMitarbeiter? lLohndatenMitarbeiter = pLohndatenMitarbeiter;

            AALStrukLohndatenBerechnung? lLohndatenBerechnung = new AALStrukLohndatenBerechnung();

            List<AMAMOLOLohndatenLA>? lListLohndatenLA = new List<AMAMOLOLohndatenLA>();

            List<AMAMOLOLohndatenBasen>? lListLohndatenBasen = new List<AMAMOLOLohndatenBasen>();

            bool lCancelledTrigger = false;

            List<AALStrukQSTKorrektur>? lListQSTKorrektur = null;

            string? lKantonCD = string.Empty;

            AMAMOLOMandantQST? lMandantQST = null;

            int lQSTKorrekturLANr = default(int);

            AMAMOLOLohnart? lLohnart = null;

            AMAMOLOLohndatenLA? lLohndatenLA = null;

            AMAMOLOLohndatenBasen? lLohndatenLABasen = null;

            decimal lSummeQST = default(decimal);

            try
            {
                if(lLohndatenMitarbeiter == null)
                {
                    lCancelledTrigger = true;
                }

                if(!lCancelledTrigger)
                {
                    if(pListQSTKorrektur == null || pListQSTKorrektur.Count == 0)
                    {
                        lCancelledTrigger = true;
                    }
                }

                if(!lCancelledTrigger)
                {
                    // Corrections flagged AusblendungInExcel are dropped before any check or sum,
                    // so they neither count toward the amount nor get handed on below; if all are
                    // flagged, the method stops here.
                    lListQSTKorrektur = new List<AALStrukQSTKorrektur>(pListQSTKorrektur.Where(x => x.AusblendungInExcel == false).ToList());

                    if (lListQSTKorrektur == null || lListQSTKorrektur.Count == 0)
                    {
                        lCancelledTrigger = true;
                    }
                }

                if(!lCancelledTrigger)
                {
                    // Only these two kinds are booked; a list holding other kinds alone produces
                    // no line.
                    if(lListQSTKorrektur.Where(x => x.QSTKorrektur.AMAQKKorrekturErstellTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.IstBarBezahlt || x.QSTKorrektur.AMAQKKorrekturErstellTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.IstAbLohnBezahlt).FirstOrDefault() == null)
                    {
                        lCancelledTrigger = true;
                    }
                }

                if (!lCancelledTrigger)
                {
                    // Both null and 0 count as no municipality, so employees without a QST
                    // municipality get no correction line.
                    if (lLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr == null || lLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr == 0)
                    {
                        lCancelledTrigger = true;
                    }
                }

                if (!lCancelledTrigger)
                {
                    // The canton on the employee's QST data wins; only when it is null or empty is
                    // it derived from the municipality number through the system database, and an
                    // unknown municipality cancels the run.
                    if (!string.IsNullOrEmpty(lLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD))
                    {
                        lKantonCD = lLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD;
                    }
                    else
                    {
                        // This system context is opened and disposed just for the municipality
                        // lookup and is separate from pContextMandantLohn.
                        using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            AOSystemContextCore.CheckDbConnectionOpen(contextSystem);

                            ASYMOStrukGemeinde? lGemeindeGrund = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(contextSystem, new ASYMOStrukGemeinde {GemeindeNr = (int)lLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr});

                            if (lGemeindeGrund != null)
                            {
                                lKantonCD = lGemeindeGrund.KantonCD;
                            }
                            else
                            {
                                lKantonCD = string.Empty;

                                lCancelledTrigger = true;
                            }
                        }
                    }
                }

                if (!lCancelledTrigger)
                {
                    // The mandant QST settings are looked up by the global calendar year
                    // AALGlobal.GLLOKalenderJahr and the canton, while the wage type below is read
                    // for the header's year AMAKJJahr.
                    lMandantQST = AMADBLOMandantQST.SelectOne(pContextMandantLohn, new AMAMOLOMandantQST { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAMQQSTKantonCD = lKantonCD });

                    if (lMandantQST == null)
                    {
                        lCancelledTrigger = true;
                    }
                }

                if (!lCancelledTrigger)
                {
                    // The booked amount is the sum of the differences of both kinds, e.g.
                    // IstBarBezahlt 100.00 and IstAbLohnBezahlt 30.00 give 130.00, then rounded
                    // with AOUTools.Rundung.
                    lSummeQST = (decimal)lListQSTKorrektur.Where(x => x.QSTKorrektur.AMAQKKorrekturErstellTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.IstBarBezahlt || x.QSTKorrektur.AMAQKKorrekturErstellTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.IstAbLohnBezahlt).Sum(x => x.QSTKorrektur.AMAQKQSTBetragDifferenz);

                    lSummeQST = AOUTools.Rundung(lSummeQST);

                    // An unset correction wage type number on the mandant is passed on as 0; if
                    // GetLohnart returns null for it, the run is cancelled.
                    lQSTKorrekturLANr = lMandantQST.AMAMQKorrekturLANr.GetValueOrDefault();
                    
                    lLohnart = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, lQSTKorrekturLANr);

                    if (lLohnart == null)
                    {
                        lCancelledTrigger = true;
                    }
                }

                if (!lCancelledTrigger)
                {
                    // The correction line carries no quantity or rate, only the rounded amount,
                    // and its AMALALohnartTyp is taken from the wage type found above.
                    lLohndatenLA = new AMAMOLOLohndatenLA();
                    {
                        lLohndatenLA.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        lLohndatenLA.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        lLohndatenLA.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        lLohndatenLA.AMAMIMitarbeiterID = lLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        lLohndatenLA.AMALALohnartNr = lQSTKorrekturLANr;
                        lLohndatenLA.LohndatenMitarbeiter = lLohndatenMitarbeiter;

                        lLohndatenLA.Lohnart = lLohnart;
                        if (lLohndatenLA.Lohnart != null)
                        {
                            lLohndatenLA.AMALALohnartTyp = lLohndatenLA.Lohnart.AMALALohnartTyp;
                        }

                        lLohndatenLA.AMALLMengeBasis = null;
                        lLohndatenLA.AMALLAnsatz = null;
                        lLohndatenLA.AMALLBetrag = lSummeQST;
                    }

                    lListLohndatenLA.Add(lLohndatenLA);

                    // The base row uses the difference instead of the sum: with the numbers above,
                    // 100.00 - 30.00 = 70.00. If both kinds add up to the same amount, the rounded
                    // difference is 0 and no base row is written.
                    decimal lSummeIstAbLohnBezahltQSTKorrektur = (decimal)lListQSTKorrektur.Where(x => x.QSTKorrektur.AMAQKKorrekturErstellTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.IstAbLohnBezahlt).Sum(x => x.QSTKorrektur.AMAQKQSTBetragDifferenz);

                    decimal lSummeIstBarBezahltQSTKorrektur = (decimal)lListQSTKorrektur.Where(x => x.QSTKorrektur.AMAQKKorrekturErstellTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.IstBarBezahlt).Sum(x => x.QSTKorrektur.AMAQKQSTBetragDifferenz);

                    decimal lSummeIstZuBezahltQSTKorrektur = lSummeIstBarBezahltQSTKorrektur - lSummeIstAbLohnBezahltQSTKorrektur;

                    lSummeIstZuBezahltQSTKorrektur = AOUTools.Rundung(lSummeIstZuBezahltQSTKorrektur);

                    if (lSummeIstZuBezahltQSTKorrektur != 0)
                    {
                        lLohndatenLABasen = new AMAMOLOLohndatenBasen();
                        {
                            lLohndatenLABasen.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            lLohndatenLABasen.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            lLohndatenLABasen.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                            lLohndatenLABasen.AMAMIMitarbeiterID = lLohndatenMitarbeiter.AMAMIMitarbeiterID;
                            if (lLohndatenLABasen != null)
                            {
                                // The base row is booked on the wage type's
                                // AMALABerechnungsLohnLANr, or 0 when that is unset, and carries
                                // the canton found above.
                                lLohndatenLABasen.AMALALohnartNr = lLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();
                            }
                            lLohndatenLABasen.AMAVEVersicherungID = null;
                            lLohndatenLABasen.AMAVEDVersicherungDetailID = null;
                            lLohndatenLABasen.AMALBUVGVersicherungsumfang = null;
                            lLohndatenLABasen.AMALQSTKantonCD = lKantonCD;
                            lLohndatenLABasen.LohndatenMitarbeiter = lLohndatenMitarbeiter;
                            // Its wage type is loaded again by that number for the header's year;
                            // unlike the correction line, a null here does not cancel.
                            lLohndatenLABasen.Lohnart = GetLohnart(pContextMandantLohn, lLohndatenLABasen.AMAKJJahr, lLohndatenLABasen.AMALALohnartNr);
                            lLohndatenLABasen.Versicherung = null;
                            lLohndatenLABasen.VersicherungDetail = null;

                            lLohndatenLABasen.AMALBBetrag = lSummeIstZuBezahltQSTKorrektur;
                        }

                        lListLohndatenBasen.Add(lLohndatenLABasen);
                    }

                    // The result gets copies of the local lists: exactly one correction line and
                    // at most one base row.
                    if (lListLohndatenLA != null)
                    {
                        lLohndatenBerechnung.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(lListLohndatenLA);
                    }
                    if (lListLohndatenBasen != null)
                    {
                        lLohndatenBerechnung.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(lListLohndatenBasen);
                    }

                    // Corrections of the two summed kinds go to UpdateBeziehungZuLohnabrechnung
                    // with false and the employee's pay data, so the set handed on is the set that
                    // makes up the amount. This runs after the result is filled, and an exception
                    // here still replaces it with an empty result in the catch block.
                    foreach (var item in new List<AALStrukQSTKorrektur>(lListQSTKorrektur.Where(x => x.QSTKorrektur.AMAQKKorrekturErstellTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.IstAbLohnBezahlt || x.QSTKorrektur.AMAQKKorrekturErstellTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.IstBarBezahlt).ToList()))
                    {
                        if (item.QSTKorrektur.AMAQKKorrekturErstellTyp != (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.AutomatischNachzahlung)
                        {
                            AMADBLOQSTKorrektur.UpdateBeziehungZuLohnabrechnung(pContextMandantLohn, false, item.QSTKorrektur, lLohndatenMitarbeiter);
                        }
                        else if (item.QSTKorrektur.AMAQKKorrekturErstellTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturErstellTyp.AutomatischNachzahlung)
                        {
                            AMADBLOQSTKorrektur.Insert(pContextMandantLohn, item.QSTKorrektur);
                        }
                    }
                }
            }
            catch (Exception lException)
            {
                // Errors are logged and an empty result is returned, so no partly built result
                // is booked; corrections already linked in the loop are not saved either.
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString());

                lLohndatenBerechnung = new AALStrukLohndatenBerechnung();
                // The list is still null when the failure came before filtering, so an empty list
                // stands in; entries without a QSTKorrektur are skipped because Entry needs an
                // entity.
                foreach (var item in (lListQSTKorrektur ?? new List<AALStrukQSTKorrektur>()).Where(x => x.QSTKorrektur != null))
                    pContextMandantLohn.Entry(item.QSTKorrektur).State = Microsoft.EntityFrameworkCore.EntityState.Detached;
            }

            return lLohndatenBerechnung;
        }

        /// <summary>
        /// Creates an empty total line whose wage type AMADBLOLohnart.SelectOneTotalzeile picks for
        /// the header's year and pBerechnungsTotaleSubTyp; its amount stays null until
        /// LohndatenTotalzeilenBerechnen sets it.
        /// </summary>
        private static AMAMOLOLohndatenLA? LohndatenTotalzeileEinfuegen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf? pLohndatenKopf, AMAMOLOLohndatenMitarbeiter? pLohndatenMitarbeiter, List<AMAMOLOLohndatenLA>? pListLohdatenLA, int pBerechnungsTotaleSubTyp)
        {
            AMAMOLOLohndatenLA? lLohndatenLA = null;

            try
            {
                lLohndatenLA = new AMAMOLOLohndatenLA();

                lLohndatenLA.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                lLohndatenLA.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                lLohndatenLA.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                lLohndatenLA.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                lLohndatenLA.LohndatenMitarbeiter = pLohndatenMitarbeiter;

                lLohndatenLA.Lohnart = AMADBLOLohnart.SelectOneTotalzeile(pContextMandantLohn, lLohndatenLA.AMAKJJahr, pBerechnungsTotaleSubTyp);

                // Without a total wage type for the sub type, the line is still returned with
                // Lohnart null and number and type at their defaults.
                // LohndatenTotalzeilenBerechnen only looks at lines with a Lohnart, so it never
                // fills such a line.
                if (lLohndatenLA.Lohnart != null)
                {
                    lLohndatenLA.AMALALohnartNr = lLohndatenLA.Lohnart.AMALALohnartNr;
                    lLohndatenLA.AMALALohnartTyp = lLohndatenLA.Lohnart.AMALALohnartTyp;
                }

                lLohndatenLA.AMALLMengeBasis = null;
                lLohndatenLA.AMALLAnsatz = null;
                lLohndatenLA.AMALLBetrag = null;
            }
            catch (Exception lException)
            {
                // The object exists before any input is read, so an exception, e.g. from a null
                // header or employee, returns the partly filled line, not null.
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString());
            }

            return lLohndatenLA;
        }        

        /// <summary>
        /// Fills the first total line of each sub type, Bruttolohn, Nettolohn and Auszahlung, in
        /// that order, because each total builds on the one before. Total lines are recognised by
        /// type Hilfszeilen, calculation type Totale and the sub type. Null or empty input returns
        /// null.
        /// </summary>
        private static List<AMAMOLOLohndatenLA>? LohndatenTotalzeilenBerechnen(List<AMAMOLOLohndatenLA>? pListLohdatenLA)
        {
            List<AMAMOLOLohndatenLA>? lListLohdatenLA = null;

            int lLohnartIndex = -1;

            decimal lSummeBruttolohn = default(decimal);

            decimal lSummeNettolohn = default(decimal);

            decimal lSummeAuszahlungslohn = default(decimal);

            decimal lSummeBasislohn = default(decimal);

            try
            {
                if (pListLohdatenLA != null && pListLohdatenLA.Count > 0)
                {
                    // Only the list is copied; the line objects are shared, so setting AMALLBetrag
                    // here also changes the lines in pListLohdatenLA.
                    lListLohdatenLA = new List<AMAMOLOLohndatenLA>(pListLohdatenLA);

                    //Bruttolohn
                    lLohnartIndex = lListLohdatenLA.FindIndex(_lohnart => _lohnart.Lohnart != null && _lohnart.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Hilfszeilen && _lohnart.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale && _lohnart.Lohnart.AMALABerechnungsTotaleSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTotaleSubTyp.Bruttolohn);

                    if (lLohnartIndex >= 0)
                    {
                        // Sums every line of type Bruttolohn unless AMALANichtInBruttolohn is
                        // true, so null counts as included; lines with a null amount add nothing.
                        lSummeBruttolohn = Convert.ToDecimal(pListLohdatenLA.Where(x => x.Lohnart != null  && x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn && x.Lohnart.AMALANichtInBruttolohn != true).Sum(s => s.AMALLBetrag));

                        lListLohdatenLA[lLohnartIndex].AMALLBetrag = lSummeBruttolohn;
                    }

                    //Nettolohn, erst kalkulieren, dann hinzubuchen
                    lLohnartIndex = lListLohdatenLA.FindIndex(_lohnart => _lohnart.Lohnart != null && _lohnart.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Hilfszeilen && _lohnart.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale && _lohnart.Lohnart.AMALABerechnungsTotaleSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTotaleSubTyp.Nettolohn);

                    if (lLohnartIndex >= 0)
                    {
                        lSummeNettolohn = Convert.ToDecimal(pListLohdatenLA.Where(x => x.Lohnart != null && x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege).Sum(s => s.AMALLBetrag));

                        // Deductions are expected as negative amounts: brutto 5000.00 and
                        // deductions summing to -600.00 give 5000.00 - 600.00 = 4400.00. Without a
                        // Bruttolohn total line, lSummeBruttolohn stays 0 and the net is just the
                        // deductions.
                        lSummeNettolohn = lSummeBruttolohn - (-1 * lSummeNettolohn);

                        lListLohdatenLA[lLohnartIndex].AMALLBetrag = lSummeNettolohn;
                    }

                    //Auszahlungslohn
                    lLohnartIndex = lListLohdatenLA.FindIndex(_lohnart => _lohnart.Lohnart != null && _lohnart.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Hilfszeilen && _lohnart.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale && _lohnart.Lohnart.AMALABerechnungsTotaleSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTotaleSubTyp.Auszahlung);

                    if (lLohnartIndex >= 0)
                    {
                        lSummeAuszahlungslohn = Convert.ToDecimal(pListLohdatenLA.Where(x => x.Lohnart != null && x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen).Sum(s => s.AMALLBetrag));

                        // The payout is net plus the SonstigeZulagen lines, e.g. 4400.00 + 200.00
                        // = 4600.00; without a Nettolohn total line the net part is 0.
                        lSummeBasislohn = lSummeNettolohn + lSummeAuszahlungslohn;

                        lListLohdatenLA[lLohnartIndex].AMALLBetrag = lSummeBasislohn;
                    }
                }
            }
            catch (Exception lException)
            {
                // After an exception, the copied list is returned with whatever totals were set
                // before it.
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString());
            }

            return lListLohdatenLA;
        }

        /// <summary>
        /// Copies memo texts from the older lines in pListLohdatenLAALT onto the new lines with the
        /// same wage type number. A new line keeps its memo unless that memo is null or empty, so a
        /// whitespace-only memo there is kept; old whitespace-only memos are never copied.
        /// </summary>
        private static List<AMAMOLOLohndatenLA>? LohndatenzeileMemoTextKopieren(List<AMAMOLOLohndatenLA>? pListLohdatenLA, List<AMAMOLOLohndatenLA>? pListLohdatenLAALT)
        {
            List<AMAMOLOLohndatenLA>? lListLohdatenLA = new List<AMAMOLOLohndatenLA>();

            List<AMAMOLOLohndatenLA>? lListLohdatenLAALT = null;

            try
            {
                // A null pListLohdatenLA makes this List constructor throw ArgumentNullException,
                // which is logged and leaves the empty list created above as the result.
                lListLohdatenLA = new List<AMAMOLOLohndatenLA>(pListLohdatenLA);

                if (pListLohdatenLA != null && pListLohdatenLA.Count > 0 && pListLohdatenLAALT != null && pListLohdatenLAALT.Count > 0)
                {
                    lListLohdatenLAALT = new List<AMAMOLOLohndatenLA>(pListLohdatenLAALT.Where(w => w.AMALLMemoText != null && !string.IsNullOrEmpty(w.AMALLMemoText) && !string.IsNullOrWhiteSpace(w.AMALLMemoText)));

                    if (lListLohdatenLAALT != null && lListLohdatenLAALT.Count > 0)
                    {
                        foreach (var _item in lListLohdatenLAALT)
                        {
                            // Only the first new line with the number gets the memo; with several
                            // old lines of one number, the first in old order wins, since the
                            // target is no longer empty afterwards.
                            AMAMOLOLohndatenLA? lLohdatenLA = lListLohdatenLA.Where(w => w.AMALALohnartNr == _item.AMALALohnartNr).FirstOrDefault();

                            if (lLohdatenLA != null && string.IsNullOrEmpty(lLohdatenLA.AMALLMemoText))
                            {
                                // The line objects are shared with pListLohdatenLA, so the memo
                                // also appears on the caller's lines.
                                lLohdatenLA.AMALLMemoText = _item.AMALLMemoText;
                            }
                        }
                    }
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString());
            }

            return lListLohdatenLA;
        }
    }
}
