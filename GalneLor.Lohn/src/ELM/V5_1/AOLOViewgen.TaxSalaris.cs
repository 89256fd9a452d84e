/*
 * Builds the tax-salary part of a yearly statement for one employee and calendar year by summing
 * wage lines per Lohnausweis digit (Ziffer) and mapping the totals onto the Version_5_1
 * TaxSalariesType model. GetTAXSalaris first works out the employment period in the year and the
 * first month to include. It loads the wage lines once and passes that list to every
 * SumLohnausweis and GetListLohnartenBezeichnung call. The employee's AMAMILohnausweisRenten value
 * then selects one of two outputs: an annuity entry (value 2) or a salary entry (value 1) with
 * income, benefits, deductions, expenses, standard remarks and a free remark. Any other value, a
 * failed guard or any exception returns null.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Lohn.Version_5_1;
using GalneLor.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{
    public static partial class AOLOViewgen
    {
        #region Methoden-Felder
        /// <summary>
        /// <para>Methode zur Berechnung von Taxsalariestype</para>
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext</param>
        /// <param name="pKalenderJahr">Ausgewähltes Jahr</param>
        /// <param name="pMitarbeiter">Entsprechender MA</param>
        /// <param name="pLohnausweisQSTStandardtextZiffer15Ausgeben">Ob QST Standardtext ausgeben</param>
        /// <returns>Definierter Taxsalary-Wert -> TaxSalariesType()</returns>
        public static Version_5_1.TaxSalariesType? GetTAXSalaris(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, AMAMOLOMitarbeiter? pMitarbeiter, bool pLohnausweisQSTStandardtextZiffer15Ausgeben)
        {
            // Each branch assigns rTSL as its very last step. So an exception anywhere inside the
            // try returns null, and never a half-filled result.
            Version_5_1.TaxSalariesType? rTSL = null;
            // Holds the description text of the current Ziffer enum value and is overwritten
            // before each sum or text lookup. Every SumLohnausweis or GetListLohnartenBezeichnung
            // call must follow the EnumToDescription line for its own Ziffer, or it will read the
            // previous digit.
            string lkz = string.Empty;
            // Becomes true only when a GrantType for the expense regulation is built. While true,
            // neither Ziffer1311 nor Ziffer1312 is summed, yet the Effective block is still
            // entered so a text-only Other entry can be produced.
            bool lQSTFoerderlichVersand = false;
            // Becomes true when the Rz52 condition applies. Ziffer1311 travel, food and
            // accommodation expenses are then left out of the Effective block.
            bool lOhneDEPR = false;

            // Exceptions are logged in the catch below and never reach the caller, who only sees
            // the null result.
            try
            {
                // Guard: a positive year and an employee with a positive ID are required.
                // Otherwise nothing is read from the database and null is returned.
                if (pKalenderJahr > 0 && pMitarbeiter != null && pMitarbeiter.AMAMIMitarbeiterID > 0)
                {
                    // Reloads the employee by ID. All flags, texts and settings used below are
                    // read from this copy, except the language for the Ziffer-15 remark texts,
                    // which is taken from the pMitarbeiter argument.
                    AMAMOLOMitarbeiter? lTMPMa = AMADBLOMitarbeiter.SelectOneEinfach(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID });
                    // A missing employee record leaves rTSL null.
                    if (lTMPMa != null)
                    {
                        // First month included in every sum below. It stays 1 unless the entry
                        // date falls inside the chosen year.
                        int lVonMonat = 1; //  EintrittMonat wenn IN pKalenderJahr
                        // If no employment record is found, from and until keep the defaults of a
                        // new TimePeriodType.
                        TimePeriodType lTPT = new TimePeriodType();
                        // The employment record gives the entry and exit dates used to clip the
                        // period to the chosen year.
                        AMAMOLOMitarbeiterEinAustritt? lMEA = AMADBLOMitarbeiterEinAustritt.SelectGesammteBeschaeftigungNeu(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pKalenderJahr);
                        if (lMEA != null)
                        {
                            // Entry in an earlier year starts the period on 1 January. Entry in a
                            // later year matches neither branch and leaves from unchanged. A null
                            // entry date makes .Value throw, which ends in the catch with a null
                            // result.
                            if (lMEA.AMAAEDatumEintritt.Value.Year < pKalenderJahr)
                            {
                                lTPT.from = new DateTime(pKalenderJahr, 1, 1);
                            }
                            else if (lMEA.AMAAEDatumEintritt.Value.Year == pKalenderJahr)
                            {
                                // Example: entry on 15 March of the chosen year gives from = 15
                                // March and lVonMonat = 3, so every sum covers months 3 to 12.
                                lTPT.from = lMEA.AMAAEDatumEintritt.GetValueOrDefault();
                                lVonMonat = lMEA.AMAAEDatumEintritt.Value.Month;
                            }

                            // No exit date, or an exit in a later year, ends the period on 31
                            // December of the chosen year.
                            if (!lMEA.AMAAEDatumAustritt.HasValue || lMEA.AMAAEDatumAustritt.GetValueOrDefault().Year > pKalenderJahr)
                            {
                                lTPT.until = new DateTime(pKalenderJahr, 12, 31);
                            }
                            else if (lMEA.AMAAEDatumAustritt.GetValueOrDefault().Year == pKalenderJahr)
                            {
                                // An exit inside the chosen year ends the period on the exit date.
                                // The sums still run to month 12.
                                lTPT.until = lMEA.AMAAEDatumAustritt.GetValueOrDefault();
                            }
                            else
                            {
                                // Exit before the chosen year: the period is moved into the exit
                                // year instead of the chosen year.
                                lTPT.until = lMEA.AMAAEDatumAustritt.GetValueOrDefault();

                                // Example: entry in year Y−3, exit on 30 June of Y−1, chosen year
                                // Y gives from = 1 January Y−1, until = 30 June Y−1, and lVonMonat
                                // stays 1.
                                if (lMEA.AMAAEDatumEintritt.Value.Year < lMEA.AMAAEDatumAustritt.Value.Year)
                                {
                                    lTPT.from = new DateTime(lMEA.AMAAEDatumAustritt.Value.Year, 1, 1);
                                }
                                else
                                {
                                    lTPT.from = lMEA.AMAAEDatumEintritt.GetValueOrDefault();
                                }
                            }
                        }

                        // Loads the wage lines for months lVonMonat to 12 once. The same list
                        // feeds every sum below and later the Ziffer-15 remark texts.
                        List<AMAMOLOLohndatenLA> lLA = AMADBLOLohndatenLA.SelectAll(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID);

                        // Value 2 builds an annuity entry, value 1 a salary entry. Any other value
                        // adds nothing, so the result stays null.
                        if (lTMPMa.AMAMILohnausweisRenten == 2)
                        {
                            List<Version_5_1.TaxAnnuityType> lTATL = new List<Version_5_1.TaxAnnuityType>();

                            // A single annuity entry with DocID "1" that shares the period
                            // computed above.
                            Version_5_1.TaxAnnuityType lTAT = new Version_5_1.TaxAnnuityType();
                            lTAT.Period = lTPT;
                            lTAT.DocID = "1";

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer01);
                            // Annuity income is the Ziffer01 total alone; no other digits are read
                            // in this branch.
                            decimal ld01 = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                            if (ld01 != 0)
                            {
                                lTAT.Income = AOUTools.FormatDecimal2(ld01);
                            }
                            else
                            {
                                // A zero total uses the value parsed from GetNullString instead of
                                // a formatted sum.
                                lTAT.Income = decimal.Parse(AOUTools.GetNullString());
                            }

                            // Gross and net both copy Income, so the annuity branch applies no
                            // deductions.
                            lTAT.GrossIncome = AOUTools.FormatDecimal2(lTAT.Income);
                            lTAT.NetIncome = AOUTools.FormatDecimal2(lTAT.Income);
                            lTATL.Add(lTAT);

                            // Only TaxAnnuity is filled on this path, and TaxSalary stays unset.
                            if (rTSL == null) rTSL = new Version_5_1.TaxSalariesType();
                            // The result gets its own list built from the single-item local list.
                            rTSL.TaxAnnuity = new List<Version_5_1.TaxAnnuityType>(lTATL);
                        }

                        else if (lTMPMa.AMAMILohnausweisRenten == 1)
                        {
                            // Salary branch: one TaxSalary entry with DocID "1" over the same
                            // period.
                            List<Version_5_1.TaxSalaryType> lTASL_Version_5_1_TaxSalaryType = new List<Version_5_1.TaxSalaryType>();

                            Version_5_1.TaxSalaryType lTAS_Version_5_1_TaxSalaryType = new Version_5_1.TaxSalaryType();
                            lTAS_Version_5_1_TaxSalaryType.Period = lTPT;
                            lTAS_Version_5_1_TaxSalaryType.DocID = "1";
                            // Boolean employee flags become empty marker elements; a false flag
                            // leaves the element null.
                            if (lTMPMa.AMAMIUnentgeldlicheBefoerderung)
                            {
                                lTAS_Version_5_1_TaxSalaryType.FreeTransport = new Version_5_1.EmptyType();
                            }

                            if (lTMPMa.AMAMIKantinenverpflegung)
                            {
                                lTAS_Version_5_1_TaxSalaryType.CanteenLunchCheck = new Version_5_1.EmptyType();
                            }

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer01);
                            // The Ziffer01 total ld is reused in the gross sum below, so it must
                            // be computed before that line.
                            decimal ld = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                            if (ld != 0)
                            {
                                lTAS_Version_5_1_TaxSalaryType.Income = AOUTools.FormatDecimal2(ld);
                                lTAS_Version_5_1_TaxSalaryType.IncomeSpecified = true;
                            }
                            else
                            {
                                // IncomeSpecified is true in both cases, so Income is always
                                // emitted, even when the total is zero.
                                lTAS_Version_5_1_TaxSalaryType.Income = decimal.Parse(AOUTools.GetNullString());
                                lTAS_Version_5_1_TaxSalaryType.IncomeSpecified = true;
                            }

                            // 21, 22, 23
                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer21);
                            // Ziffer21, 22 and 23 are summed first. The FringeBenefits container
                            // is created only when at least one of them is non-zero.
                            decimal ldFBFF = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer22);
                            decimal ldFBGF = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer23);
                            decimal ldOAVFB = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);

                            if (ldFBFF != 0 || ldFBGF != 0 || ldOAVFB != 0)
                            {
                                lTAS_Version_5_1_TaxSalaryType.FringeBenefits = new Version_5_1.FringeBenefitsType();

                                if (ldFBFF != 0)
                                {
                                    // Each fringe value is set with its Specified flag only when
                                    // non-zero, so a zero stays out of the output.
                                    lTAS_Version_5_1_TaxSalaryType.FringeBenefits.FoodLodging = AOUTools.FormatDecimal2(ldFBFF);
                                    lTAS_Version_5_1_TaxSalaryType.FringeBenefits.FoodLodgingSpecified = true;
                                }

                                if (ldFBGF != 0)
                                {
                                    lTAS_Version_5_1_TaxSalaryType.FringeBenefits.CompanyCar = AOUTools.FormatDecimal2(ldFBGF);
                                    lTAS_Version_5_1_TaxSalaryType.FringeBenefits.CompanyCarSpecified = true;
                                }

                                if (ldOAVFB != 0)
                                {
                                    Version_5_1.SortSumType lOtherBenefits = new Version_5_1.SortSumType();
                                    lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer23);
                                    // The text lists the Lohnart names booked on Ziffer23 in the
                                    // employee's statement language.
                                    string lMemoText = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lTMPMa.AMAMILohnausweisSprache);
                                    lOtherBenefits.Text = lMemoText;
                                    lOtherBenefits.Sum = AOUTools.FormatDecimal2(ldOAVFB);

                                    // Other is attached only when the formatted sum is non-zero or
                                    // a text exists.
                                    if (lOtherBenefits.Sum != 0 || !string.IsNullOrEmpty(lOtherBenefits.Text))
                                    {
                                        lTAS_Version_5_1_TaxSalaryType.FringeBenefits.Other = lOtherBenefits;
                                    }
                                }
                            }

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer03);
                            // Ziffer03 gives the sporadic benefits. Its name text is looked up
                            // only when the total is non-zero.
                            decimal ldGKGV = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                            if (ldGKGV != 0)
                            {
                                string lMemoText = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lTMPMa.AMAMILohnausweisSprache);
                                Version_5_1.SortSumType lSporadicBenefits = new Version_5_1.SortSumType();
                                lSporadicBenefits.Text = lMemoText;
                                lSporadicBenefits.Sum = AOUTools.FormatDecimal2(ldGKGV);

                                if (lSporadicBenefits.Sum != 0 || !string.IsNullOrEmpty(lSporadicBenefits.Text))
                                {
                                    lTAS_Version_5_1_TaxSalaryType.SporadicBenefits = lSporadicBenefits;
                                }
                            }

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer04);
                            // Ziffer04 gives the capital payment, built the same way as the
                            // sporadic benefits.
                            decimal ldKL = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                            if (ldKL != 0)
                            {
                                string lMemoText = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lTMPMa.AMAMILohnausweisSprache);
                                Version_5_1.SortSumType lCapitalPayment = new Version_5_1.SortSumType();
                                lCapitalPayment.Text = lMemoText;
                                lCapitalPayment.Sum = AOUTools.FormatDecimal2(ldKL);

                                if (lCapitalPayment.Sum != 0 || !string.IsNullOrEmpty(lCapitalPayment.Text))
                                {
                                    lTAS_Version_5_1_TaxSalaryType.CapitalPayment = lCapitalPayment;
                                }
                            }

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer05);
                            // Ziffer05 ownership rights, emitted only when non-zero.
                            decimal ldBeteiligungen = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                            if (ldBeteiligungen != 0)
                            {
                                lTAS_Version_5_1_TaxSalaryType.OwnershipRight = AOUTools.FormatDecimal2(ldBeteiligungen);
                                lTAS_Version_5_1_TaxSalaryType.OwnershipRightSpecified = true;
                            }

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer06);
                            // Ziffer06 board remuneration, emitted only when non-zero.
                            decimal ldVsR = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                            if (ldVsR != 0)
                            {
                                lTAS_Version_5_1_TaxSalaryType.BoardOfDirectorsRemuneration = AOUTools.FormatDecimal2(ldVsR);
                                lTAS_Version_5_1_TaxSalaryType.BoardOfDirectorsRemunerationSpecified = true;
                            }

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer07);
                            // Ziffer07 other benefits. Unlike the Ziffer03 and Ziffer04 blocks,
                            // this one is attached without the sum-or-text check.
                            decimal ldAlBsR_4e = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                            if (ldAlBsR_4e != 0)
                            {
                                string lMemoText = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lTMPMa.AMAMILohnausweisSprache);
                                Version_5_1.SortSumType lOtherBenefits = new Version_5_1.SortSumType();
                                lOtherBenefits.Text = lMemoText;
                                lOtherBenefits.Sum = AOUTools.FormatDecimal2(ldAlBsR_4e);
                                lTAS_Version_5_1_TaxSalaryType.OtherBenefits = lOtherBenefits;
                            }
                            // Gross is the raw sum of Ziffer01, 21, 22, 23, 03, 04, 05, 06 and 07.
                            // Example: 80000 income plus 5000 company car, with the others zero,
                            // gives 85000.
                            decimal ldSumBrutto = ld + ldFBFF + ldFBGF + ldOAVFB + ldGKGV + ldKL + ldBeteiligungen + ldVsR + ldAlBsR_4e;
                            if (ldSumBrutto != 0)
                            {
                                lTAS_Version_5_1_TaxSalaryType.GrossIncome = AOUTools.FormatDecimal2(ldSumBrutto);
                            }
                            else
                            {
                                lTAS_Version_5_1_TaxSalaryType.GrossIncome = decimal.Parse(AOUTools.GetNullString());
                            }

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer09);
                            // Ziffer09 contributions are negated in place. The negated value is
                            // both emitted and subtracted in the net income below, so the negation
                            // must stay before that line.
                            decimal ldAHV = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                            if (ldAHV != 0)
                            {
                                // Example: a total of −6000 becomes 6000 here; a total of 0 stays
                                // 0 and is not emitted.
                                ldAHV *= decimal.MinusOne;
                                lTAS_Version_5_1_TaxSalaryType.AHVALVNBUVAVSACAANPContribution = AOUTools.FormatDecimal2(ldAHV);
                                lTAS_Version_5_1_TaxSalaryType.AHVALVNBUVAVSACAANPContributionSpecified = true;
                            }

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer101);
                            // Ziffer101 is the regular BVG/LPP contribution and Ziffer102 the
                            // purchase. Both feed the net income.
                            decimal ldBVGLPP = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer102);
                            decimal ldEK = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);

                            if (ldBVGLPP != 0 || ldEK != 0)
                            {
                                // The contribution container exists only when either value is
                                // non-zero. Each part is negated in place, just like the AHV
                                // total.
                                lTAS_Version_5_1_TaxSalaryType.BVGLPPContribution = new Version_5_1.TaxBVGLPPContributionType();

                                if (ldBVGLPP != 0)
                                {
                                    ldBVGLPP *= decimal.MinusOne;

                                    lTAS_Version_5_1_TaxSalaryType.BVGLPPContribution.Regular = AOUTools.FormatDecimal2(ldBVGLPP); lTAS_Version_5_1_TaxSalaryType.BVGLPPContribution.RegularSpecified = true;
                                }

                                if (ldEK != 0)
                                {
                                    ldEK *= decimal.MinusOne;
                                    lTAS_Version_5_1_TaxSalaryType.BVGLPPContribution.Purchase = AOUTools.FormatDecimal2(ldEK); lTAS_Version_5_1_TaxSalaryType.BVGLPPContribution.PurchaseSpecified = true;
                                }
                            }

                            // Net equals gross minus the three deductions after negation. Example:
                            // 85000 − 6000 − 4000 − 0 = 75000. A zero result uses the
                            // GetNullString value.
                            decimal lNetIncome = (ldSumBrutto - ldAHV - ldBVGLPP - ldEK);
                            if (lNetIncome != 0)
                            {
                                lTAS_Version_5_1_TaxSalaryType.NetIncome = AOUTools.FormatDecimal2(lNetIncome);
                            }
                            else
                            {
                                lTAS_Version_5_1_TaxSalaryType.NetIncome = decimal.Parse(AOUTools.GetNullString());
                            }

                            lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer12);
                            // Ziffer12 source tax is negated only when it is written out, and it
                            // is not part of the net income.
                            decimal ldSrcTax = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                            if (ldSrcTax != 0)
                            {
                                lTAS_Version_5_1_TaxSalaryType.DeductionAtSource = AOUTools.FormatDecimal2(ldSrcTax * decimal.MinusOne);
                                lTAS_Version_5_1_TaxSalaryType.DeductionAtSourceSpecified = true;
                            }

                            // Reads the mandant record with ID 1. If it is missing, the whole
                            // block from here to the remark is skipped, and the salary entry still
                            // gets income, benefits and deductions.
                            AMAMOLOMandantLohn? lMndtLhn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, new AMAMOLOMandantLohn { AMAMLMandantLohnID = 1 });

                            if (lMndtLhn != null)
                            {
                                // Spesen
                                bool lSpesenregelungAnzeigenJN = false;
                                // Definition 2 lets the employee's own Rz52 flag decide; any other
                                // value uses the mandant flag.
                                if (lTMPMa.AMAMIBedingungenRz52Definition == 2)
                                {
                                    // Mitarbeiterregel
                                    if (lTMPMa.AMAMIBedingungenRz52Eingehalten == 1) lSpesenregelungAnzeigenJN = true;
                                }
                                else if (lMndtLhn.AMAMLBedingungenRz52Eingehalten == 1) lSpesenregelungAnzeigenJN = true; //mandantenregel

                                // Reset per call so that only the decision below sets it.
                                lOhneDEPR = false;
                                if (lSpesenregelungAnzeigenJN)
                                {
                                    // When the Rz52 condition holds, the rule is an empty marker
                                    // with no grant, and Ziffer1311 is then skipped.
                                    lTAS_Version_5_1_TaxSalaryType.ChargesRule = new Version_5_1.ChargesRuleType();
                                    lTAS_Version_5_1_TaxSalaryType.ChargesRule.Item = new Version_5_1.EmptyType();
                                    lOhneDEPR = true;
                                }
                                else
                                {
                                    Version_5_1.GrantType? lGT = null;
                                    lQSTFoerderlichVersand = false;
                                    // Regulation 2 applies to every employee. Regulation 3 applies
                                    // only to employees whose own Spesenreglement flag is set.
                                    if (
                                        (lMndtLhn.AMAMLSpesenreglement == 2)
                                        || (lMndtLhn.AMAMLSpesenreglement == 3 && lTMPMa.AMAMISpesenreglement)
                                       )
                                    {
                                        lGT = new Version_5_1.GrantType();
                                        // ChargesRule is created only in this branch. This is why
                                        // the Item assignment below is guarded by lGT != null.
                                        lTAS_Version_5_1_TaxSalaryType.ChargesRule = new Version_5_1.ChargesRuleType();
                                        lGT.Allowed = lMndtLhn.AMAMLSpesenreglementDatum.GetValueOrDefault();
                                        // The grant carries the mandant's regulation date and its
                                        // canton code converted by GetKantonOhneEX.
                                        lGT.Canton = GetKantonOhneEX(lMndtLhn.AMAMLSpesenreglementKantonCD);
                                        lQSTFoerderlichVersand = true;
                                    }

                                    if (lGT != null)
                                    {
                                        lTAS_Version_5_1_TaxSalaryType.ChargesRule.Item = lGT;
                                    }
                                }

                                // Collects the effective, lump-sum and education parts. It is
                                // attached only if at least one of them ends up set.
                                Version_5_1.ChargesType lChrgTyp = new Version_5_1.ChargesType();

                                // Auslagen
                                decimal ldSrcTaxEffective_5_1441 = default;
                                // Ziffer1311 is summed only when there is neither an Rz52 rule nor
                                // a grant; otherwise it stays 0.
                                if (!lOhneDEPR && !lQSTFoerderlichVersand)
                                {
                                    lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer1311);
                                    ldSrcTaxEffective_5_1441 = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                                }

                                // Sonstige Spesen
                                decimal ldSrcTaxEffectiveOth_5_1442 = default;
                                // Ziffer1312 is summed whenever no grant exists, including the
                                // Rz52 case.
                                if (!lQSTFoerderlichVersand)
                                {
                                    lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer1312);
                                    ldSrcTaxEffectiveOth_5_1442 = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                                }

                                // With a grant both sums are 0, but the block is still entered so
                                // the Ziffer1312 name text alone can form Other.
                                if (ldSrcTaxEffective_5_1441 != 0 || ldSrcTaxEffectiveOth_5_1442 != 0 || lQSTFoerderlichVersand)
                                {
                                    Version_5_1.EffectiveType lEFF = new Version_5_1.EffectiveType();
                                    if (ldSrcTaxEffective_5_1441 != 0)
                                    {
                                        lEFF.TravelFoodAccommodation = AOUTools.FormatDecimal2(ldSrcTaxEffective_5_1441);
                                        lEFF.TravelFoodAccommodationSpecified = true;
                                    }

                                    if (ldSrcTaxEffectiveOth_5_1442 != 0 || lQSTFoerderlichVersand)
                                    {
                                        Version_5_1.SortSumOptionalType? lOXT = null;
                                        lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer1312);
                                        string lMemoText = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lTMPMa.AMAMILohnausweisSprache);

                                        // Other is created when the sum is non-zero or a name text
                                        // exists. With a grant and no text, Other stays null and
                                        // Effective is dropped.
                                        if (ldSrcTaxEffectiveOth_5_1442 != 0 || !string.IsNullOrEmpty(lMemoText))
                                        {
                                            lOXT = new Version_5_1.SortSumOptionalType();
                                            lOXT.Text = lMemoText;
                                            // Sum is set only when non-zero, so a text-only entry
                                            // is emitted with SumSpecified false.
                                            if (ldSrcTaxEffectiveOth_5_1442 != 0)
                                            {
                                                lOXT.Sum = AOUTools.FormatDecimal2(ldSrcTaxEffectiveOth_5_1442);
                                                lOXT.SumSpecified = true;
                                            }
                                        }
                                        if (lOXT != null)
                                        {
                                            lEFF.Other = lOXT;
                                        }
                                    }
                                    if (lEFF != null)
                                    {
                                        // Effective is attached only if the travel amount or Other
                                        // was actually set.
                                        if (lEFF.TravelFoodAccommodationSpecified || lEFF.Other != null)
                                        {
                                            lChrgTyp.Effective = lEFF;
                                        }
                                    }
                                }
                                // ENDE Spesen

                                // Pauschalspesen
                                lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer1321);
                                // Lump sums: Ziffer1321 representation, Ziffer1322 car, Ziffer1323
                                // other. They are read regardless of the charges rule.
                                decimal ldSrcTaxLumpsum_5_1411 = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);

                                lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer1322);
                                decimal ldSrcTaxLumpsum_5_1412 = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);

                                lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer1323);
                                decimal ldSrcTaxLumpsum_5_1413 = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);

                                if (ldSrcTaxLumpsum_5_1411 != 0 || ldSrcTaxLumpsum_5_1412 != 0 || ldSrcTaxLumpsum_5_1413 != 0)
                                {
                                    // lLS is always non-null here, so LumpSum is attached whenever
                                    // any of the three totals is non-zero.
                                    Version_5_1.LumpSumType lLS = new Version_5_1.LumpSumType();
                                    if (ldSrcTaxLumpsum_5_1411 != 0)
                                    {
                                        lLS.Representation = AOUTools.FormatDecimal2(ldSrcTaxLumpsum_5_1411);
                                        lLS.RepresentationSpecified = true;
                                    }

                                    if (ldSrcTaxLumpsum_5_1412 != 0)
                                    {
                                        lLS.Car = AOUTools.FormatDecimal2(ldSrcTaxLumpsum_5_1412);
                                        lLS.CarSpecified = true;
                                    }

                                    if (ldSrcTaxLumpsum_5_1413 != 0)
                                    {
                                        Version_5_1.SortSumType lSST = new Version_5_1.SortSumType();
                                        lSST.Sum = AOUTools.FormatDecimal2(ldSrcTaxLumpsum_5_1413);
                                        lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer1323);
                                        string lMemoText = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lTMPMa.AMAMILohnausweisSprache);
                                        lSST.Text = lMemoText;

                                        // Unlike the effective Other entry, the lump-sum Other
                                        // needs a non-zero sum; a name text alone is not enough.
                                        if (lSST != null && lSST.Sum != 0)
                                        {
                                            lLS.Other = lSST;
                                        }
                                    }
                                    if (lLS != null)
                                    {
                                        lChrgTyp.LumpSum = lLS;
                                    }
                                }
                                // ENDE Pauschalspesen

                                // Weiterbildung
                                lkz = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.Ziffer133);
                                // Ziffer133 education costs, emitted only when non-zero.
                                decimal ldSrcTaxEffectiveVZ = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lkz, lLA);
                                if (ldSrcTaxEffectiveVZ != 0)
                                {
                                    lChrgTyp.Education = AOUTools.FormatDecimal2(ldSrcTaxEffectiveVZ);
                                    lChrgTyp.EducationSpecified = true;
                                }

                                if (lChrgTyp != null)
                                {
                                    // Charges is attached only when education, Effective or
                                    // LumpSum is set.
                                    if (lChrgTyp.EducationSpecified || lChrgTyp.Effective != null || lChrgTyp.LumpSum != null)
                                    {
                                        lTAS_Version_5_1_TaxSalaryType.Charges = lChrgTyp;
                                    }
                                }
                                // ENDE Weiterbildung

                                // Bemerkung zur Steuerausscheidung
                                string lOFB = string.Empty;

                                // Mandant
                                if (lMndtLhn != null)
                                {
                                    if (!string.IsNullOrEmpty(lMndtLhn.AMAMLWeitereGehaltsnebenleistung1))
                                    {
                                        // The remark text combines the mandant's texts first and
                                        // then the employee's.
                                        lOFB = lMndtLhn.AMAMLWeitereGehaltsnebenleistung1;
                                    }
                                    if (!string.IsNullOrEmpty(lMndtLhn.AMAMLWeitereGehaltsnebenleistung2))
                                    {
                                        // Example: mandant texts "A" and "B" and employee texts
                                        // "C" and "D" give "A B, C D".
                                        lOFB = (lOFB + " " + lMndtLhn.AMAMLWeitereGehaltsnebenleistung2).Trim();
                                    }
                                }

                                // Mitarbeiter
                                if (!string.IsNullOrEmpty(lTMPMa.AMAMIWeitereGehaltsnebenleistung1))
                                {
                                    // A comma separates the employee's first text from any mandant
                                    // text; otherwise it starts the string.
                                    if (!string.IsNullOrEmpty(lOFB)) { lOFB = (lOFB + ", " + lTMPMa.AMAMIWeitereGehaltsnebenleistung1).Trim(); }
                                    else { lOFB = lTMPMa.AMAMIWeitereGehaltsnebenleistung1; }
                                }
                                if (!string.IsNullOrEmpty(lTMPMa.AMAMIWeitereGehaltsnebenleistung2))
                                {
                                    // The employee's second text is joined with a space, and Trim
                                    // removes the space if the string was empty.
                                    lOFB = (lOFB + " " + lTMPMa.AMAMIWeitereGehaltsnebenleistung2).Trim();
                                }
                                if (!string.IsNullOrEmpty(lOFB))
                                {
                                    lTAS_Version_5_1_TaxSalaryType.OtherFringeBenefits = lOFB;
                                }
                                // ENDE Bemerkung zur Steuerausscheidung

                                // StandardRemark
                                Version_5_1.StandardRemarkType lSRT = new Version_5_1.StandardRemarkType();
                                // Records whether any standard remark was set. The remark object
                                // is attached only when this is true.
                                bool lSRTSet = false;

                                // The child-allowance marker requires both the flag and a non-zero
                                // amount.
                                if (lTMPMa.AMAMIKinderzulagenDirektAusgleichskasse && lTMPMa.AMAMIKinderzulageBetrag != 0)
                                {
                                    lSRTSet = true;
                                    lSRT.ChildAllowancePerAHVAVS = new Version_5_1.EmptyType();
                                }

                                if (lTMPMa.AMAMIUmzugskostenDurchArbeitgeber)
                                {
                                    // Relocation costs are emitted only when the flag is set and
                                    // the amount is non-zero.
                                    decimal lUmzugskosten = lTMPMa.AMAMIUmzugskostenBetrag;

                                    if (lUmzugskosten != 0)
                                    {
                                        lSRTSet = true;
                                        lSRT.RelocationCosts = AOUTools.FormatDecimal2(lUmzugskosten);
                                        lSRT.RelocationCostsSpecified = true;
                                    }
                                }

                                // Mitarbeiterbeteiligung
                                Version_5_1.GrantType? lGT2 = null;
                                // Staff-share grant: value 2 applies to every employee, value 3
                                // only to flagged employees. Both build the same grant from the
                                // mandant's date and canton.
                                if (lMndtLhn.AMAMLMitarbeiterbeteiligung == 2)
                                {
                                    lGT2 = new Version_5_1.GrantType();
                                    lGT2.Allowed = lMndtLhn.AMAMLMitarbeiterbeteiligungDatum.GetValueOrDefault();
                                    lGT2.Canton = GetKantonOhneEX(lMndtLhn.AMAMLMitarbeiterbeteiligungKantonCD);
                                }
                                else if (lMndtLhn.AMAMLMitarbeiterbeteiligung == 3 && lTMPMa.AMAMIMitarbeiterbeteiligung)
                                {
                                    lGT2 = new Version_5_1.GrantType();
                                    lGT2.Allowed = lMndtLhn.AMAMLMitarbeiterbeteiligungDatum.GetValueOrDefault();
                                    lGT2.Canton = GetKantonOhneEX(lMndtLhn.AMAMLMitarbeiterbeteiligungKantonCD);
                                }
                                if (lGT2 != null) { lSRTSet = true; lSRT.StaffShareMarketValue = lGT2; }
                                // ENDE Mitarbeiterbeteiligung

                                if (lTMPMa.AMAMIOhneSteuerbaresEinkommen)
                                {
                                    // BlockedOptions is only set in this block when
                                    // AMAMIVeraeusserungssperre says so.
                                    lSRTSet = true;
                                    // Setting the flag creates the reason element and counts as a
                                    // set remark, even when none of the four sub-flags below is
                                    // true.
                                    lSRT.StaffShareWithoutTaxableIncome = new Version_5_1.ReasonType();

                                    if (lTMPMa.AMAMIAnwartschaftlicheRechte)
                                    {
                                        lSRT.StaffShareWithoutTaxableIncome.DeferredBenefitsStaffShares = new Version_5_1.EmptyType();
                                    }
                                    if (lTMPMa.AMAMIVeraeusserungssperre)
                                    {
                                        lSRT.StaffShareWithoutTaxableIncome.BlockedOptions = new Version_5_1.EmptyType();
                                    }
                                    if (lTMPMa.AMAMINichtBewertbareOptionen)
                                    {
                                        lSRT.StaffShareWithoutTaxableIncome.UnquotedOptions = new Version_5_1.EmptyType();
                                    }
                                    if (lTMPMa.AMAMIGesperrteOptionen)
                                    {
                                        lSRT.StaffShareWithoutTaxableIncome.FictitousStaffShare = new Version_5_1.EmptyType();
                                    }
                                }

                                // Privatanteil + bezahltenAnteil
                                if (lTMPMa.AMAMIPrivatanteilGeschaeftswagen)
                                {
                                    // The company-car clarification marker follows the employee's
                                    // private-share flag.
                                    lSRTSet = true; lSRT.CompanyCarClarify = new Version_5_1.EmptyType();
                                }

                                if (lTMPMa.AMAMIBezahltPrivatanteilGeschaeftswagen)
                                {
                                    lSRTSet = true;
                                    // The minimal employee car-share marker follows the flag for a
                                    // paid private share.
                                    lSRT.MinimalEmployeeCarPartPercentage = new Version_5_1.EmptyType();
                                }
                                // ENDE Privatanteil + bezahltenAnteil

                                // DEPR-QST
                                if (pLohnausweisQSTStandardtextZiffer15Ausgeben)
                                {
                                    // The objection marker is set only when the caller asks for it
                                    // and at least one matching record is counted for this
                                    // employee and year.
                                    if (AMADBLOLohndatenMitarbeiter.CountAlleQSTPflichtigAndNotSondervereinbarung(pContextMandantLohn, pKalenderJahr, pMitarbeiter.AMAMIMitarbeiterID) > 0)
                                    {
                                        lSRTSet = true; lSRT.TaxAtSourcePeriodForObjection = new Version_5_1.EmptyType();
                                    }
                                    else
                                    {
                                        lSRT.TaxAtSourcePeriodForObjection = null;
                                    }
                                }
                                else
                                {
                                    lSRT.TaxAtSourcePeriodForObjection = null;
                                }

                                // The null assignments above do not set lSRTSet, so they alone
                                // never attach a remark.
                                if (lSRT != null)
                                {
                                    if (lSRTSet)
                                    {
                                        lTAS_Version_5_1_TaxSalaryType.StandardRemark = lSRT;
                                    }
                                }
                                // ENDE DEPR-QST

                                // LA
                                string lLA_BemerkText = string.Empty;

                                if (lLA != null)
                                {
                                    if (lLA.Count > 0)
                                    {
                                        // Only wage lines whose Lohnart has the Ziffer-15 switch
                                        // on are taken, ordered by Lohnart number so that
                                        // duplicates end up adjacent.
                                        List<AMAMOLOLohndatenLA>? lLA_BemerkList = lLA.Where(w => w.Lohnart.AMALALohnAusweisZiffer15Aktiv == true).OrderBy(o => o.AMALALohnartNr).ToList();

                                        if (lLA_BemerkList != null)
                                        {
                                            if (lLA_BemerkList.Count > 0)
                                            {
                                                // lLa starts at 0, so a line with Lohnart number 0
                                                // would match it and be skipped.
                                                int lLa = 0;
                                                List<AMAMOLOLohndatenLA> lLA_BemerkList2 = new List<AMAMOLOLohndatenLA>();

                                                foreach (AMAMOLOLohndatenLA lDatLA in lLA_BemerkList)
                                                {
                                                    // Because the list is sorted, comparing with the
                                                    // previous number keeps exactly the first line of
                                                    // each Lohnart number.
                                                    if (lLa != lDatLA.AMALALohnartNr)
                                                    {
                                                        lLA_BemerkList2.Add(lDatLA);
                                                        lLa = lDatLA.AMALALohnartNr;
                                                    }
                                                }

                                                if (lLA_BemerkList2 != null)
                                                {
                                                    if (lLA_BemerkList2.Count > 0)
                                                    {
                                                        // The language comes from the pMitarbeiter argument,
                                                        // while the sum texts above use lTMPMa's language
                                                        // setting.
                                                        LanguageCodeType lLanguageCodeType = GetSprache(pMitarbeiter.AMAMILohnausweisSprache);

                                                        foreach (AMAMOLOLohndatenLA lDatLA in lLA_BemerkList2)
                                                        {
                                                            if (lDatLA.Lohnart != null)
                                                            {
                                                                // The default text is the Lohnart name. A non-empty
                                                                // text for the chosen language replaces it, and any
                                                                // other language keeps the default.
                                                                string lLA_BemerkText1 = lDatLA.Lohnart.AMALABezeichnung;

                                                                if (lLanguageCodeType == LanguageCodeType.de)
                                                                {
                                                                    if (!string.IsNullOrEmpty(lDatLA.Lohnart.AMALALohnAusweisZiffer15BezDE))
                                                                    {
                                                                        lLA_BemerkText1 = lDatLA.Lohnart.AMALALohnAusweisZiffer15BezDE;
                                                                    }
                                                                }
                                                                else if (lLanguageCodeType == LanguageCodeType.fr)
                                                                {
                                                                    if (!string.IsNullOrEmpty(lDatLA.Lohnart.AMALALohnAusweisZiffer15BezFR))
                                                                    {
                                                                        lLA_BemerkText1 = lDatLA.Lohnart.AMALALohnAusweisZiffer15BezFR;
                                                                    }
                                                                }
                                                                else if (lLanguageCodeType == LanguageCodeType.it)
                                                                {
                                                                    if (!string.IsNullOrEmpty(lDatLA.Lohnart.AMALALohnAusweisZiffer15BezIT))
                                                                    {
                                                                        lLA_BemerkText1 = lDatLA.Lohnart.AMALALohnAusweisZiffer15BezIT;
                                                                    }
                                                                }
                                                                else if (lLanguageCodeType == LanguageCodeType.en)
                                                                {
                                                                    if (!string.IsNullOrEmpty(lDatLA.Lohnart.AMALALohnAusweisZiffer15BezEN))
                                                                    {
                                                                        lLA_BemerkText1 = lDatLA.Lohnart.AMALALohnAusweisZiffer15BezEN;
                                                                    }
                                                                }

                                                                string lTMP_BemerkText = lLA_BemerkText1;

                                                                // Art 1 appends the amount. Art 2 appends only a
                                                                // period. Any other Art value leaves the plain label
                                                                // without a period.
                                                                if (lDatLA.Lohnart.AMALALohnAusweisZiffer15Art == 1) // "Summe aus Lohnart"
                                                                {
                                                                    // The amount comes from SumQSTBetragOhneInclude for
                                                                    // this Lohnart number over the same month range. A
                                                                    // zero result clears the text, so the entry is
                                                                    // dropped.
                                                                    decimal lTMP_QSTBetragOhneInclude = AMADBLOLohndatenLA.SumQSTBetragOhneInclude(pContextMandantLohn, pKalenderJahr, lVonMonat, 12, pMitarbeiter.AMAMIMitarbeiterID, lDatLA.AMALALohnartNr, lLA);

                                                                    if (lTMP_QSTBetragOhneInclude != 0)
                                                                    {
                                                                        // A negative amount is printed as its absolute
                                                                        // value.
                                                                        if (lTMP_QSTBetragOhneInclude < 0)
                                                                        {
                                                                            lTMP_QSTBetragOhneInclude *= decimal.MinusOne;
                                                                        }

                                                                        // Example: label "Bonus" and 1234.5 give "Bonus
                                                                        // 1,234.50." where the current culture groups digits
                                                                        // with commas.
                                                                        lTMP_BemerkText = lTMP_BemerkText + " " + lTMP_QSTBetragOhneInclude.ToString("###,###,###,###,###,###,##0.00;") + ".";
                                                                    }
                                                                    else lTMP_BemerkText = string.Empty;
                                                                }
                                                                else if (lDatLA.Lohnart.AMALALohnAusweisZiffer15Art == 2)
                                                                {
                                                                    lTMP_BemerkText = lTMP_BemerkText + ".";
                                                                }

                                                                if (!string.IsNullOrEmpty(lTMP_BemerkText))
                                                                {
                                                                    if (!string.IsNullOrEmpty(lLA_BemerkText))
                                                                    {
                                                                        // Entries are joined with single spaces in
                                                                        // Lohnart-number order.
                                                                        lLA_BemerkText = (lLA_BemerkText + " " + lTMP_BemerkText).Trim();
                                                                    }
                                                                    else
                                                                    {
                                                                        lLA_BemerkText = lTMP_BemerkText;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Mitarbeiter
                                if (!string.IsNullOrEmpty(lTMPMa.AMAMILohnausweisBemerkung1))
                                {
                                    if (!string.IsNullOrEmpty(lLA_BemerkText))
                                    {
                                        // A separating period is added only if the text does not
                                        // already end with one.
                                        if (lLA_BemerkText.Trim().Last<char>().ToString() == ".")
                                        {
                                            lLA_BemerkText = (lLA_BemerkText + " " + lTMPMa.AMAMILohnausweisBemerkung1).Trim();
                                        }
                                        else
                                        {
                                            // Example: "Bonus 1,234.50." plus "Note" gives "Bonus
                                            // 1,234.50. Note"; a following "X" then gives "Bonus
                                            // 1,234.50. Note. X".
                                            lLA_BemerkText = (lLA_BemerkText + ". " + lTMPMa.AMAMILohnausweisBemerkung1).Trim();
                                        }
                                    }
                                    else
                                    {
                                        lLA_BemerkText = lTMPMa.AMAMILohnausweisBemerkung1;
                                    }
                                }

                                // The second employee remark follows the same rule, appended after
                                // the first.
                                if (!string.IsNullOrEmpty(lTMPMa.AMAMILohnausweisBemerkung2))
                                {
                                    if (!string.IsNullOrEmpty(lLA_BemerkText))
                                    {

                                        if (lLA_BemerkText.Trim().Last<char>().ToString() == ".")
                                        {
                                            lLA_BemerkText = (lLA_BemerkText + " " + lTMPMa.AMAMILohnausweisBemerkung2).Trim();
                                        }
                                        else
                                        {
                                            lLA_BemerkText = (lLA_BemerkText + ". " + lTMPMa.AMAMILohnausweisBemerkung2).Trim();
                                        }
                                    }
                                    else
                                    {
                                        lLA_BemerkText = lTMPMa.AMAMILohnausweisBemerkung2;
                                    }
                                }

                                if (!string.IsNullOrEmpty(lLA_BemerkText))
                                {
                                    // The Remark stays unset when both the Ziffer-15 texts and the
                                    // employee remarks are empty.
                                    lTAS_Version_5_1_TaxSalaryType.Remark = lLA_BemerkText;
                                }
                            }
                            // ENDE LA

                            lTASL_Version_5_1_TaxSalaryType.Add(lTAS_Version_5_1_TaxSalaryType);

                            if (rTSL == null) rTSL = new Version_5_1.TaxSalariesType();
                            // Only TaxSalary is filled on this path, and TaxAnnuity stays unset.
                            rTSL.TaxSalary = new List<Version_5_1.TaxSalaryType>(lTASL_Version_5_1_TaxSalaryType);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Logs only the innermost exception. rTSL is still null here because it is
                // assigned only at the end of each branch.
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
            }
            // Returns null when the guards fail, the Renten value is neither 1 nor 2, or an
            // exception occurred.
            return rTSL;
        }

        #endregion Methoden-Felder
    }
}
