/*
 * Builds the text-only detail rows of the QST block for the Monatsmodell variant of the report.
 * The static builder loads the employee's QST lines and bases and picks a parent line by run type,
 * as the Jahresmodell builder does. It may then add one combined row holding the QST wage total
 * and the rate-determining wage. For normal runs it goes on to add notes on an adjusted QST wage,
 * on a minimum tax, and on the total due and the amount already deducted, in that order. Each row
 * holds a single text; errors are logged and the rows gathered so far are returned.
 */
#region ***Using***

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Model;
using GalneLor.Datenbank;

#endregion

namespace GalneLor.Report.Lohn.Lohndaten
{
    #region ***Constructor - Description***
    public partial class LohndatenZeileQSTAbzugDetailMonatsmodell
    {
        #region ***Constructor***
        /// <summary>
        /// Starts with an empty text; every row the builder adds sets it before the row goes into
        /// the list.
        /// </summary>
        public LohndatenZeileQSTAbzugDetailMonatsmodell()
        {           
            Hinweistext_QST_Monatsmodell = string.Empty;
        }
        #endregion

        #region ***Properties***

        public string Hinweistext_QST_Monatsmodell
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region ***Report Klassen***
    public partial class LohndatenZeileQSTAbzugDetailMonatsmodell
    {
        #region ***Public Methods***
        /// <summary>
        /// Header, employee and wage line must all be set. A missing one, no QST lines, or a run
        /// type other than Normal or LohnzahlungNachAustritt (which leaves no parent line) returns
        /// an empty list. For payment-after-exit runs only the combined wage row can appear.
        /// </summary>
        public static List<LohndatenZeileQSTAbzugDetailMonatsmodell> GetDatenListLohndatenZeileQSTAbzugDetailMonatsmodell(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOLOLohndatenLA pLohndatenLA)
        {

            // Created here and returned from every path, the catch included, so callers always get
            // a list.
            List<LohndatenZeileQSTAbzugDetailMonatsmodell> rlistLohndatenZeileQSTAbzugDetailMonatsmodell = new List<LohndatenZeileQSTAbzugDetailMonatsmodell>();
            string lSatzbestimmenderLohn = string.Empty;
            string lHinweistextQSTGeschuldet = string.Empty;
            string lHinweistextQSTBereitsAbgezogen = string.Empty;

            try
            {
                if (pLohndatenKopf != null && pLohndatenMitarbeiter != null && pLohndatenLA != null)
                {
                    // All QST lines of this employee; only the parent line taken from them feeds
                    // the notes below.
                    List<AMAMOLOLohndatenQST> localListLohndatenZeileQST = new List<AMAMOLOLohndatenQST>(AMADBLOLohndatenQST.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter));

                    List<AMAMOLOLohndatenBasen> localListLohndatenZeileBasen = new List<AMAMOLOLohndatenBasen>(AMADBLOLohndatenBasen.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter));


                    if (localListLohndatenZeileQST != null && localListLohndatenZeileQST.Count > 0)
                    {
                        AMAMOLOLohndatenQST? MutterZeile = null;


                        if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            MutterZeile = localListLohndatenZeileQST.Where(w => w.AMALAZeilenTyp == 10).FirstOrDefault();
                        else if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                            MutterZeile = localListLohndatenZeileQST.Where(w => w.AMALAZeilenTyp == 30).FirstOrDefault();

                        if (MutterZeile != null)
                        {
                            // First half of the combined row: this wage line's base is compared
                            // with SumBasis over the same wage type for the employee's year,
                            // period and run number.
                            if (localListLohndatenZeileBasen != null && localListLohndatenZeileBasen.Count > 0)
                            {
                                // Stays 0 when there is no base for the calculation wage type, so
                                // any non-zero total then adds the total text.
                                decimal lBasisLohn = default(decimal);

                                AMAMOLOLohndatenBasen  lohndatenBasenLohn = localListLohndatenZeileBasen.Where(w => w.AMALALohnartNr == pLohndatenLA.Lohnart.AMALABerechnungsLohnLANr).FirstOrDefault();

                                if (lohndatenBasenLohn is not null)
                                {
                                    lBasisLohn = lohndatenBasenLohn.AMALBBetrag.GetValueOrDefault();
                                }
                            

                                // A null calculation wage type number becomes 0 here and is passed
                                // to SumBasis as 0.
                                int lAMALALohnartNr = pLohndatenLA.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();
                                decimal lGesamtspesesRouter = AMADBLOLohndatenBasen.SumBasis(pContextMandantLohn, pLohndatenMitarbeiter.AMAMIMitarbeiterID, pLohndatenMitarbeiter.AMAKJJahr,
                                    pLohndatenMitarbeiter.AMAAPPeriodeID, pLohndatenMitarbeiter.AMALKLaufNr, lAMALALohnartNr);

                                // Example: base 4,000.00 and total 5,500.00 give the total label
                                // followed by ": 5,500.00"; equal amounts add nothing.
                                if (lBasisLohn != lGesamtspesesRouter)
                                {                                    
                                    lSatzbestimmenderLohn = AOResource.TXT_QST_Lohn_Total  + ": " + lGesamtspesesRouter.ToString("#,###,###,###,###,##0.00;");

                                }
                            }
                            

                            // Second half: the same wage-base against rate-base comparison as in
                            // the Jahresmodell builder, but here the parent line's rate follows an
                            // arrow.
                            if (localListLohndatenZeileBasen != null && localListLohndatenZeileBasen.Count > 0)
                            {
                                AMAMOLOLohndatenBasen lohndatenBasenSatz = localListLohndatenZeileBasen.Where(w => w.AMALALohnartNr == pLohndatenLA.Lohnart.AMALABerechnungsQSTSatzEinkommenLANr).FirstOrDefault();

                                AMAMOLOLohndatenBasen lohndatenBasenLohn = localListLohndatenZeileBasen.Where(w => w.AMALALohnartNr == pLohndatenLA.Lohnart.AMALABerechnungsLohnLANr).FirstOrDefault();

                                if (lohndatenBasenSatz is not null && lohndatenBasenLohn is not null)
                                {                                    
                                    if (lohndatenBasenLohn.AMALBBetrag != lohndatenBasenSatz.AMALBBetrag)
                                    {
                                        // A comma joins both halves into one row. Example: total
                                        // label ": 5,500.00, " then rate label ": 6,000.00 →
                                        // 4.5%".
                                        if (!string.IsNullOrEmpty(lSatzbestimmenderLohn))
                                        {
                                            lSatzbestimmenderLohn += ", ";
                                        }
                                        lSatzbestimmenderLohn += AOResource.TXT_Satzbestimmender_Lohn + ": " + lohndatenBasenSatz.AMALBBetrag.GetValueOrDefault().ToString("#,###,###,###,###,##0.00;");
                                        lSatzbestimmenderLohn += " → " + MutterZeile.AMALAQSTSatz.GetValueOrDefault().ToString("##0.0####;") + "%";
                                    }
                                }
                            }
                            // At most one row holds both halves, and it is added before the
                            // run-type check, so both run types can show it.
                            if (!string.IsNullOrEmpty(lSatzbestimmenderLohn))
                            {
                                LohndatenZeileQSTAbzugDetailMonatsmodell localLohndatenZeileQSTAbzugDetail = new LohndatenZeileQSTAbzugDetailMonatsmodell();
                                localLohndatenZeileQSTAbzugDetail.Hinweistext_QST_Monatsmodell = lSatzbestimmenderLohn;
                                if (rlistLohndatenZeileQSTAbzugDetailMonatsmodell == null)
                                {
                                    rlistLohndatenZeileQSTAbzugDetailMonatsmodell = new List<LohndatenZeileQSTAbzugDetailMonatsmodell>();
                                }
                                rlistLohndatenZeileQSTAbzugDetailMonatsmodell.Add(localLohndatenZeileQSTAbzugDetail);
                            }


                            // The notes below, the deducted total and the total due only appear
                            // for normal runs.
                            if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {          
                                #region Effektive Arbeitstage
                                // The parent-line check passes when any one of its day counts is
                                // set; the employee must also carry both working-day counts, or
                                // the check is skipped.
                                if (MutterZeile.AMALAQSTAktuellerMonatEffCHTage != null ||
                                    MutterZeile.AMALAQSTAktuellerMonatMaxCHTage != null ||
                                    MutterZeile.AMALAQSTAktuellesJahrEffCHTage != null ||
                                    MutterZeile.AMALAQSTAktuellesJahrMaxCHTage != null ||
                                    MutterZeile.AMALAQSTVorjahrEffCHTage != null || MutterZeile.AMALAQSTVorjahrMaxCHTage != null)
                                {
                                    if (pLohndatenMitarbeiter.AMALMQSTAnzahlEffArbeitstage != null &&
                                        pLohndatenMitarbeiter.AMALMQSTAnzahlMaxArbeitstage != null)
                                    {

                                        // Sums the amounts of all the employee's wage lines whose
                                        // wage type is of type 10 or 30 and marked QST-liable; the
                                        // value is an amount total, and the three flags are passed
                                        // to SelectAll as given.
                                        decimal lEffektiveArbeitstageLaufende = Convert.ToDecimal(new List<AMAMOLOLohndatenLA>(AMADBLOLohndatenLA.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter, true, true, true)).Where(x => x.Lohnart != null
                                        && (x.Lohnart.AMALALohnartTyp == 10 || x.Lohnart.AMALALohnartTyp == 30) //Lohn bei QST
                                        && (x.Lohnart.AMALAQSTPflichtig == true)//Check Lohn bei QST
                                        ).Sum(s => s.AMALLBetrag));

                                        // Adds the parent line's wage for current-month,
                                        // current-year and prior-year days; a null part counts as
                                        // 0.
                                        decimal lEffektiveArbeitstageGesamtMonat = Convert.ToDecimal(MutterZeile.AMALAQSTLohnAktuellerMonatCHTage.GetValueOrDefault() +
                                        MutterZeile.AMALAQSTLohnAktuellesJahrCHTage.GetValueOrDefault() +
                                        MutterZeile.AMALAQSTLohnVorjahrCHTage.GetValueOrDefault());

                                        // When the QST-liable wage and the parent line's day-based
                                        // wage differ, the resource note on the adjusted QST wage
                                        // is added. Example: 6,000.00 against 5,400.00 adds it;
                                        // equal sums add nothing.
                                        if (lEffektiveArbeitstageLaufende != lEffektiveArbeitstageGesamtMonat)
                                        {
                                            LohndatenZeileQSTAbzugDetailMonatsmodell localLohndatenZeileQSTAbzugDetail = new LohndatenZeileQSTAbzugDetailMonatsmodell();
                                            localLohndatenZeileQSTAbzugDetail.Hinweistext_QST_Monatsmodell = AOResource.TXT_QST_Lohn_infolge_Ausscheidung_Auslandtage_angepasst;
                                            if (rlistLohndatenZeileQSTAbzugDetailMonatsmodell == null)
                                            {
                                                rlistLohndatenZeileQSTAbzugDetailMonatsmodell = new List<LohndatenZeileQSTAbzugDetailMonatsmodell>();
                                            }
                                            rlistLohndatenZeileQSTAbzugDetailMonatsmodell.Add(localLohndatenZeileQSTAbzugDetail);
                                        }
                                    }
                                }
                                #endregion

                                #region Mindeststeuer

                                // A non-zero minimum tax on the parent line adds its text, filled
                                // with AMALAQSTSVTage rather than the annual day count the
                                // Jahresmodell builder uses.
                                if (MutterZeile.AMALAQSTMindeststeuerBetrag != null && MutterZeile.AMALAQSTMindeststeuerBetrag != default(decimal))
                                {
                                    LohndatenZeileQSTAbzugDetailMonatsmodell localLohndatenZeileQSTAbzugDetail = new LohndatenZeileQSTAbzugDetailMonatsmodell();
                                    localLohndatenZeileQSTAbzugDetail.Hinweistext_QST_Monatsmodell = string.Format(AOResource.TXT_Mindeststeuer_fuer_Tage, MutterZeile.AMALAQSTSVTage);
                                    if (rlistLohndatenZeileQSTAbzugDetailMonatsmodell == null)
                                    {
                                        rlistLohndatenZeileQSTAbzugDetailMonatsmodell = new List<LohndatenZeileQSTAbzugDetailMonatsmodell>();
                                    }
                                    rlistLohndatenZeileQSTAbzugDetailMonatsmodell.Add(localLohndatenZeileQSTAbzugDetail);
                                }
                                #endregion

                                // The data layer returns the cumulated QST deduction for this
                                // employee, year, period and run; a result of exactly 0 leaves
                                // both closing texts empty, so neither row is added.
                                decimal lQSTAbzugKum = AMADBLOLohndatenLA.SumQSTAbzugKum(pContextMandantLohn, pLohndatenMitarbeiter.AMAKJJahr, pLohndatenMitarbeiter.AMAAPPeriodeID, pLohndatenMitarbeiter.AMALKLaufNr,
                                    pLohndatenMitarbeiter.AMAMIMitarbeiterID);

                                if (lQSTAbzugKum != 0)
                                {
                                    // The total due is the cumulated deduction plus this wage
                                    // line's amount, negated. Example: -300.00 and -120.00 give
                                    // -420.00, shown as 420.00, while the deducted row shows
                                    // -300.00 unchanged.
                                    decimal lBereitsAbgezogenerQSTBetrag = lQSTAbzugKum + pLohndatenLA.AMALLBetrag.GetValueOrDefault();

                                    lBereitsAbgezogenerQSTBetrag *= -1;

                                    lHinweistextQSTBereitsAbgezogen = AOResource.TXT_Bereits_abgezogene_QST + " (" + MutterZeile.AMALAQSTKantonCD + "): " + lQSTAbzugKum.ToString("#,###,###,###,###,##0.00;");
                                    lHinweistextQSTGeschuldet = AOResource.TXT_Total_geschuldete_QST + ": " + lBereitsAbgezogenerQSTBetrag.ToString("#,###,###,###,###,##0.00;");

                                }

                                // Both texts are built together, but the total-due row goes into
                                // the list before the already-deducted row.
                                if (!string.IsNullOrEmpty(lHinweistextQSTGeschuldet))
                                {
                                    LohndatenZeileQSTAbzugDetailMonatsmodell localLohndatenZeileQSTAbzugDetail = new LohndatenZeileQSTAbzugDetailMonatsmodell();
                                    localLohndatenZeileQSTAbzugDetail.Hinweistext_QST_Monatsmodell = lHinweistextQSTGeschuldet;
                                    if (rlistLohndatenZeileQSTAbzugDetailMonatsmodell == null)
                                    {
                                        rlistLohndatenZeileQSTAbzugDetailMonatsmodell = new List<LohndatenZeileQSTAbzugDetailMonatsmodell>();
                                    }
                                    rlistLohndatenZeileQSTAbzugDetailMonatsmodell.Add(localLohndatenZeileQSTAbzugDetail);

                                }
                                //Check für bereits abgezogene QST
                                if (!string.IsNullOrEmpty(lHinweistextQSTBereitsAbgezogen))
                                {
                                    LohndatenZeileQSTAbzugDetailMonatsmodell localLohndatenZeileQSTAbzugDetail = new LohndatenZeileQSTAbzugDetailMonatsmodell();
                                    localLohndatenZeileQSTAbzugDetail.Hinweistext_QST_Monatsmodell = lHinweistextQSTBereitsAbgezogen;
                                    if (rlistLohndatenZeileQSTAbzugDetailMonatsmodell == null)
                                    {
                                        rlistLohndatenZeileQSTAbzugDetailMonatsmodell = new List<LohndatenZeileQSTAbzugDetailMonatsmodell>();
                                    }
                                    rlistLohndatenZeileQSTAbzugDetailMonatsmodell.Add(localLohndatenZeileQSTAbzugDetail);

                                }
                            }

                         
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Logs the innermost exception and returns the rows gathered so far, which may be
                // only part of the block.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            return rlistLohndatenZeileQSTAbzugDetailMonatsmodell;
        }
        #endregion

        #region ***Helper Methods***

        #endregion


        #region ***CRUD Methoden***

        #endregion
    }
    #endregion
}
