/*
 * Builds the detail rows of the QST block for the Jahresmodell variant of the report. The static
 * builder loads the employee's QST lines and bases and picks a parent line by run type: the first
 * line of type 10 for a normal run, or of type 30 for a payment after exit. Without a parent line
 * it returns an empty list. Otherwise it may add a rate-determining wage row. For normal runs it
 * then adds one row per QST line of type 10 or 20, showing period and code, base × rate and
 * amount, and ends with the already-deducted total. Errors are logged, and whatever rows were
 * gathered are returned.
 */
#region ***Using***

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
    public partial class LohndatenZeileQSTAbzugDetailJahresmodell
    {
        #region ***Constructor***
        /// <summary>
        /// Starts with empty texts and no amount, so a row that sets only some columns, such as the
        /// rate-determining wage row, leaves the others empty rather than null.
        /// </summary>
        public LohndatenZeileQSTAbzugDetailJahresmodell()
        {
            Hinweistext_QST_Jahresmodell = string.Empty;
            QST_Lohn_und_Tarifsatz_Jahresmodell = string.Empty;
            QST_Betrag_Jahresmodell = default(Decimal?);
        }
        #endregion

        #region ***Properties***

        public string Hinweistext_QST_Jahresmodell
        {
            get;
            set;
        }

        public string QST_Lohn_und_Tarifsatz_Jahresmodell
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null on rows that carry only text, such as the rate-determining wage row; the
        /// per-line rows and the closing total set it.
        /// </summary>
        public Decimal? QST_Betrag_Jahresmodell
        {
            get; set;
        }
        #endregion
    }
    #endregion

    #region ***Report Klassen***
    public partial class LohndatenZeileQSTAbzugDetailJahresmodell
    {
        #region ***Public Methods***
        /// <summary>
        /// Rows come in a fixed order: at most one rate-determining wage row, then the per-line
        /// rows and the deducted total, both for Normal runs only. All three entity arguments must
        /// be set; if any is null, or there are no QST lines or no parent line, the empty list
        /// comes back. The context is only passed on to the data-layer calls.
        /// </summary>
        public static List<LohndatenZeileQSTAbzugDetailJahresmodell> GetDatenListLohndatenZeileQSTAbzugDetailJahresmodell(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOLOLohndatenLA pLohndatenLA)
        {

            // Created up front, so every path returns a list and never null, including the catch
            // path.
            List<LohndatenZeileQSTAbzugDetailJahresmodell> rlistLohndatenZeileQSTAbzugDetailJahresmodell = new List<LohndatenZeileQSTAbzugDetailJahresmodell>();
            string lSatzbestimmenderLohn = string.Empty;
            string lHinweistextQST = string.Empty;
            string lQSTLohnTarifsatz = string.Empty;
            // Declared outside the loop, but every row that gets added comes from a type 10 or 20
            // line, and those set it in the same iteration.
            Decimal? lQSTAbzug = default(Decimal?);

            try
            {
                if (pLohndatenKopf != null && pLohndatenMitarbeiter != null && pLohndatenLA != null)
                {
                    // All QST lines of this employee; the parent line, the per-line rows and the
                    // deducted total are all derived from this one set.
                    ObservableCollection<AMAMOLOLohndatenQST> localListLohndatenZeileQST = AMADBLOLohndatenQST.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter);

                    // Bases of this employee, searched below by wage-type number.
                    List<AMAMOLOLohndatenBasen> localListLohndatenZeileBasen = new List<AMAMOLOLohndatenBasen>(AMADBLOLohndatenBasen.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter));


                    if (localListLohndatenZeileQST != null && localListLohndatenZeileQST.Count > 0)
                    {
                        AMAMOLOLohndatenQST? MutterZeile = null;


                        // The parent line supplies the minimum-tax fields and the canton code. Any
                        // other run type leaves it null, so nothing is added and the empty list is
                        // returned.
                        if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            MutterZeile = localListLohndatenZeileQST.Where(w => w.AMALAZeilenTyp == 10).FirstOrDefault();
                        else if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                            MutterZeile = localListLohndatenZeileQST.Where(w => w.AMALAZeilenTyp == 30).FirstOrDefault();

                        if (MutterZeile != null)
                        {
                            if (localListLohndatenZeileBasen != null && localListLohndatenZeileBasen.Count > 0)
                            {
                                // Looks up the base for the wage type that the Lohnart names as
                                // its calculation wage, and next the one named for the QST rate
                                // income; if several bases share a number, FirstOrDefault takes
                                // the first.
                                AMAMOLOLohndatenBasen lohndatenBasenLohn = localListLohndatenZeileBasen.Where(w => w.AMALALohnartNr == pLohndatenLA.Lohnart.AMALABerechnungsLohnLANr).FirstOrDefault();

                                AMAMOLOLohndatenBasen lohndatenBasenSatz = localListLohndatenZeileBasen.Where(w => w.AMALALohnartNr == pLohndatenLA.Lohnart.AMALABerechnungsQSTSatzEinkommenLANr).FirstOrDefault();

                                // The rate-determining wage is only shown when it differs from the
                                // wage itself. Equal amounts, or a missing base, leave the text
                                // empty. Example: wage 5,000.00 and rate base 6,000.00 give the
                                // text 6,000.00.
                                if (lohndatenBasenLohn is not null && lohndatenBasenSatz is not null && lohndatenBasenLohn.AMALBBetrag != lohndatenBasenSatz.AMALBBetrag)
                                {
                                    lSatzbestimmenderLohn = lohndatenBasenSatz.AMALBBetrag.GetValueOrDefault().ToString("#,###,###,###,###,##0.00;");
                                }
                            }

                            // This row holds the resource label and the amount text but no amount,
                            // and it is added before the run-type check, so payment-after-exit
                            // runs can show it too.
                            if (!string.IsNullOrEmpty(lSatzbestimmenderLohn))
                            {
                                LohndatenZeileQSTAbzugDetailJahresmodell localLohndatenZeileQSTAbzugDetail = new LohndatenZeileQSTAbzugDetailJahresmodell();

                                localLohndatenZeileQSTAbzugDetail.Hinweistext_QST_Jahresmodell = AOResource.TXT_Satzbestimmender_Lohn;
                                localLohndatenZeileQSTAbzugDetail.QST_Lohn_und_Tarifsatz_Jahresmodell = lSatzbestimmenderLohn;
                                if (rlistLohndatenZeileQSTAbzugDetailJahresmodell == null)
                                {
                                    rlistLohndatenZeileQSTAbzugDetailJahresmodell = new List<LohndatenZeileQSTAbzugDetailJahresmodell>();
                                }
                                rlistLohndatenZeileQSTAbzugDetailJahresmodell.Add(localLohndatenZeileQSTAbzugDetail);
                            }



                            // Only normal runs list the individual QST lines and the deducted
                            // total; for a payment after exit the result holds at most the
                            // rate-determining row.
                            if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                foreach (AMAMOLOLohndatenQST localLohndatenZeile in localListLohndatenZeileQST)
                                {
                                    // Reset per line, so text from one line never carries into a
                                    // line of another type; such a line then stays empty and is
                                    // skipped by the check below.
                                    lHinweistextQST = string.Empty;
                                    lQSTLohnTarifsatz = string.Empty;
                                    decimal lQSTAbzugCalc = default(decimal);

                                    // The text is the due-QST label with a period, followed by " /
                                    // " and the code. The period only appears when both dates are
                                    // set; otherwise the text starts with " / ". Example: March to
                                    // May gives the label, then the March name, a dash and the May
                                    // name; one month shows that name alone.
                                    if (localLohndatenZeile.AMALAZeilenTyp == 10 || localLohndatenZeile.AMALAZeilenTyp == 20)
                                    {
                                        if (localLohndatenZeile.AMALAQSTDatumVon != null)
                                        {
                                            if (localLohndatenZeile.AMALAQSTDatumBis != null)
                                            {
                                                lHinweistextQST = AOResource.TXT_Geschuldete_QST + " ";

                                                // Periods are named by month number alone, and only
                                                // months are compared, so the years of the two dates
                                                // never enter the text.
                                                string lDatumVon = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(localLohndatenZeile.AMALAQSTDatumVon.Value.Month);

                                                string lDatumBis = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(localLohndatenZeile.AMALAQSTDatumBis.Value.Month);
                                                if (localLohndatenZeile.AMALAQSTDatumVon.Value.Month != localLohndatenZeile.AMALAQSTDatumBis.Value.Month)
                                                {
                                                    lHinweistextQST = lHinweistextQST + lDatumVon + "-" + lDatumBis;
                                                }
                                                else
                                                {
                                                    lHinweistextQST = lHinweistextQST + lDatumVon;
                                                }
                                            }
                                        }
                                        lHinweistextQST = lHinweistextQST + " / " + localLohndatenZeile.AMALAQSTCode;
                                    }


                                    // For type 10 the minimum-tax fields are read from
                                    // MutterZeile, the first type 10 line, while type 20 reads its
                                    // own fields. Both negate the stored amount for display, e.g.
                                    // -120.00 becomes 120.00.
                                    if (localLohndatenZeile.AMALAZeilenTyp == 10)
                                    {
                                        lQSTAbzugCalc = localLohndatenZeile.AMALAQSTBetrag.GetValueOrDefault() * (-1);
                                        // A non-zero minimum tax replaces the base × rate text
                                        // with the minimum-tax text, filled with the annual SV
                                        // days; a null or zero minimum tax falls through to base ×
                                        // rate.
                                        if (MutterZeile.AMALAQSTMindeststeuerBetrag != null && MutterZeile.AMALAQSTMindeststeuerBetrag != default(decimal))
                                        {
                                            lQSTLohnTarifsatz = string.Format(AOResource.TXT_Mindeststeuer_fuer_Tage, MutterZeile.AMALAQSTSVTageJahr.ToString());
                                        }
                                        else
                                        {
                                            if (localLohndatenZeile.AMALAQSTLohnKum != null)
                                            {

                                                lQSTLohnTarifsatz = localLohndatenZeile.AMALAQSTLohnKum.GetValueOrDefault().ToString("#,###,###,###,###,##0.00;");
                                            }
                                            else
                                            {
                                                // With no cumulative wage stored, it is worked back
                                                // from the amount and the rate, then written onto
                                                // the entity. Example: 120 / 4.5 × 100 = 2666.67. A
                                                // missing or zero rate leaves the cumulative wage
                                                // unset, so 0.00 is shown.
                                                if (localLohndatenZeile.AMALAQSTSatz.GetValueOrDefault() != default(decimal))
                                                    localLohndatenZeile.AMALAQSTLohnKum = AOUTools.Rundung((lQSTAbzugCalc / localLohndatenZeile.AMALAQSTSatz.GetValueOrDefault()) * 100);

                                                lQSTLohnTarifsatz = localLohndatenZeile.AMALAQSTLohnKum.GetValueOrDefault().ToString("#,###,###,###,###,##0.00;");
                                            }
                                            // Appends the rate, e.g. "2,666.67 x 4.5%"; the format
                                            // shows at least one and at most five decimals, so 4
                                            // prints as 4.0.
                                            lQSTLohnTarifsatz = lQSTLohnTarifsatz + " x " + localLohndatenZeile.AMALAQSTSatz.GetValueOrDefault().ToString("##0.0####;") + "%";
                                        }
                                        // Kept in lQSTAbzug and copied into the row added below in
                                        // this same iteration.
                                        lQSTAbzug = lQSTAbzugCalc;
                                    }
                                    else if (localLohndatenZeile.AMALAZeilenTyp == 20)
                                    {
                                        lQSTAbzugCalc = localLohndatenZeile.AMALAQSTBetrag.GetValueOrDefault() * (-1);

                                        if (localLohndatenZeile.AMALAQSTMindeststeuerBetrag != null && localLohndatenZeile.AMALAQSTMindeststeuerBetrag != default(decimal))
                                        {
                                            lQSTLohnTarifsatz = string.Format(AOResource.TXT_Mindeststeuer_fuer_Tage, localLohndatenZeile.AMALAQSTSVTageJahr.ToString());
                                        }
                                        else
                                        {
                                            // Type 20 lines show their own stored base instead of
                                            // a cumulative wage, with no fallback; a missing base
                                            // shows 0.00.
                                            lQSTLohnTarifsatz = localLohndatenZeile.AMALAQSTBasis.GetValueOrDefault().ToString("#,###,###,###,###,##0.00;");

                                            lQSTLohnTarifsatz = lQSTLohnTarifsatz + " x " + localLohndatenZeile.AMALAQSTSatz.GetValueOrDefault().ToString("##0.0####;") + "%";
                                        }
                                        lQSTAbzug = lQSTAbzugCalc;

                                    }

                                    // Lines of type 10 or 20 always have text here because " / "
                                    // and the code are appended; other types stay empty and add no
                                    // row.
                                    if (!string.IsNullOrEmpty(lHinweistextQST))
                                    {
                                        LohndatenZeileQSTAbzugDetailJahresmodell localLohndatenZeileQSTAbzugDetail = new LohndatenZeileQSTAbzugDetailJahresmodell();
                                        localLohndatenZeileQSTAbzugDetail.Hinweistext_QST_Jahresmodell = lHinweistextQST;
                                        localLohndatenZeileQSTAbzugDetail.QST_Lohn_und_Tarifsatz_Jahresmodell = lQSTLohnTarifsatz;
                                        localLohndatenZeileQSTAbzugDetail.QST_Betrag_Jahresmodell = lQSTAbzug;
                                        if (rlistLohndatenZeileQSTAbzugDetailJahresmodell == null)
                                        {
                                            rlistLohndatenZeileQSTAbzugDetailJahresmodell = new List<LohndatenZeileQSTAbzugDetailJahresmodell>();
                                        }
                                        rlistLohndatenZeileQSTAbzugDetailJahresmodell.Add(localLohndatenZeileQSTAbzugDetail);
                                    }
                                }

                                // The closing row is added for every normal run that has a parent
                                // line, even when the amount is zero.
                                LohndatenZeileQSTAbzugDetailJahresmodell localLohndatenZeileQSTAbzugDetaila = new LohndatenZeileQSTAbzugDetailJahresmodell();
                                // The data layer computes the already-deducted amount from the
                                // same QST lines, and it is shown as returned, whereas the
                                // per-line amounts above are negated.
                                decimal localBereitsAbgezogenerQSTBetrag = AMADBLOLohndatenQST.CalcBereitsAbgezogenerQSTBetrag(pContextMandantLohn, pLohndatenMitarbeiter, localListLohndatenZeileQST);
                                // The label carries the parent line's canton code in brackets;
                                // this row has no middle column text.
                                localLohndatenZeileQSTAbzugDetaila.Hinweistext_QST_Jahresmodell = AOResource.TXT_Bereits_abgezogene_QST + " (" + MutterZeile.AMALAQSTKantonCD + ")";
                                localLohndatenZeileQSTAbzugDetaila.QST_Betrag_Jahresmodell = localBereitsAbgezogenerQSTBetrag;
                                if (rlistLohndatenZeileQSTAbzugDetailJahresmodell == null)
                                {
                                    rlistLohndatenZeileQSTAbzugDetailJahresmodell = new List<LohndatenZeileQSTAbzugDetailJahresmodell>();
                                }
                                rlistLohndatenZeileQSTAbzugDetailJahresmodell.Add(localLohndatenZeileQSTAbzugDetaila);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Logs the innermost exception. The rows added before the failure are still
                // returned, so the report can show a partial block.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            return rlistLohndatenZeileQSTAbzugDetailJahresmodell;
        }
        #endregion

        #region ***Helper Methods***

        #endregion


        #region ***CRUD Methoden***

        #endregion
    }
    #endregion
}
