/*
 * Builds the version-4 tax salary section of an annual wage statement for one employee and one
 * calendar year. It returns null when the guard fails, when the employee cannot be reloaded, or
 * when any exception is caught and logged. The method reloads the employee and works out the
 * reported period and start month from the entry/exit record. It then loads the year's pay records
 * once and hands that list to each per-code sum call. Depending on the employee's pension setting
 * it fills either one TaxAnnuity or one TaxSalary; the salary path adds income, fringe benefits,
 * gross and net totals, deductions, expenses, standard remarks and a free-text remark. The local
 * vBemerkung serves first as the lookup key for the sum and label calls and later as the text
 * being built, so each text block resets it before use.
 */
namespace GalneLor.Lohn.ELM.V4
{
    // Using
    using GalneLor.Datenbank;
    using GalneLor.Global;
    using GalneLor.Model;
    using GalneLor.Resources.Resources;
    using GalneLor.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    public static partial class AOLOViewgen
    {
        /// <summary>
        /// ELMViewgen
        /// </summary>
        public static Version_4.TaxSalariesType GetTAXSalaris(AOMandantLohnContextCore pContextMandantLohn,
                                                              int pKalenderJahr,
                                                              AMAMOLOMitarbeiter pMitarbeiter,
                                                              bool pLohnausweisQSTStandardtextZiffer15Ausgeben)
        {
            // The result stays null until one of the two branches reaches its end; it is created
            // only there. So an early return path, a failed guard or a caught exception all hand
            // null to the caller, and callers cannot tell "nothing to report" from "failed".
            Version_4.TaxSalariesType vViewgenResult = null;

            // vBemerkung holds the enum description used as the key for each SumLohnausweis and
            // GetListLohnartenBezeichnung call, and later the accumulated OtherFringeBenefits and
            // Remark text. Any new code placed between a key assignment and the call that uses it
            // would query the wrong code, so keep each assignment directly before its call.
            string vBemerkung = string.Empty;
            // Set to true only when the Rz52 check below writes the empty ChargesRule marker;
            // while true, the travel-cost sum (key 1311) is not read and stays zero.
            bool vStandardTextAktiv = false;
            // Set to true only when a grant (approval date plus canton) becomes the ChargesRule
            // item; while true, neither the 1311 nor the 1312 sums are read, but the Effective
            // expense block is still built so the 1312 label text can appear.
            bool vGrundsatz = false;

            // Every failure inside this block, including database errors, missing dates read
            // through .Value, or an unparseable null string, ends in the catch at the bottom,
            // which logs it and returns null.
            try
            {
                // The guard needs a positive year and an employee object with a positive ID;
                // otherwise nothing is queried and null is returned. The passed object supplies
                // only the ID and, in the Ziffer 15 part, the certificate language; all other
                // flags are read from the reloaded record.
                if (pKalenderJahr > 0 && pMitarbeiter != null && pMitarbeiter.AMAMIMitarbeiterID > 0)
                {
                    // The employee is looked up again by ID alone, so flag values on the passed-in
                    // object that differ from the stored ones are ignored. A null lookup skips
                    // everything and yields null.
                    AMAMOLOMitarbeiter vMitarbeiter = AMADBLOMitarbeiter.SelectOneEinfach(pContextMandantLohn!, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID });

                    if (vMitarbeiter != null)
                    {
                        // Variable Integer
                        int vVonMonat = 1;
                        // Variable Integer
                        int vBisMonat = 12;

                        // The month range handed to every pay query starts as 1 to 12. Only
                        // vVonMonat is narrowed, to the entry month when entry falls in the
                        // reporting year; vBisMonat stays 12 whatever the exit date, so queries
                        // always run through December.
                        Version_4.TimePeriodType vTimePeriods = new Version_4.TimePeriodType();

                        // If no entry/exit record comes back, the period keeps the default values
                        // of TimePeriodType and the months stay 1 to 12. The entry date is read
                        // with .Value below, so a record without an entry date throws and the
                        // method returns null.
                        AMAMOLOMitarbeiterEinAustritt? vEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectGesammteBeschaeftigungNeu(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pKalenderJahr);

                        if (vEinAustritt != null)
                        {
                            // Entry in an earlier year means the period starts on 1 January of the
                            // reporting year and vVonMonat stays 1. If the entry year is later
                            // than the reporting year, neither branch runs and from keeps its
                            // default unless the exit branch further down sets it.
                            if (vEinAustritt.AMAAEDatumEintritt!.Value.Year < pKalenderJahr)
                            {
                                vTimePeriods.from = new DateTime(pKalenderJahr, 1, 1);
                            }
                            else if (vEinAustritt.AMAAEDatumEintritt!.Value.Year == pKalenderJahr)
                            {
                                // Entry inside the reporting year uses the exact entry date and
                                // that month as the first queried month. Example: entry on 15
                                // March gives from = that date and vVonMonat = 3, so pay records
                                // are summed for months 3 to 12.
                                vTimePeriods.from = vEinAustritt.AMAAEDatumEintritt!.Value;
                                vVonMonat = vEinAustritt.AMAAEDatumEintritt!.Value.Month;
                            }
                            // The short-circuit || means the exit date is read only when it has a
                            // value. No exit, or exit after the reporting year, ends the period on
                            // 31 December of the reporting year.
                            if (!vEinAustritt.AMAAEDatumAustritt.HasValue || vEinAustritt.AMAAEDatumAustritt!.Value.Year > pKalenderJahr)
                            {
                                vTimePeriods.until = new DateTime(pKalenderJahr, 12, 31);
                            }
                            else if (vEinAustritt.AMAAEDatumAustritt!.Value.Year == pKalenderJahr)
                            {
                                // Exit inside the reporting year ends the period on the exit date;
                                // the month range is not shortened, so months after the exit still
                                // take part in the sums.
                                vTimePeriods.until = vEinAustritt.AMAAEDatumAustritt!.Value;
                            }
                            else
                            {
                                // The remaining case is an exit before the reporting year. Here
                                // the period is rebuilt for the exit year and overwrites any from
                                // set above: until becomes the exit date, and from becomes 1
                                // January of the exit year when entry was earlier, else the entry
                                // date itself. The pay queries still use the reporting year and
                                // the month range computed above.
                                vTimePeriods.until = vEinAustritt.AMAAEDatumAustritt!.Value;

                                if (vEinAustritt.AMAAEDatumEintritt!.Value.Year < vEinAustritt.AMAAEDatumAustritt!.Value.Year)
                                {
                                    vTimePeriods.from = new DateTime(vEinAustritt.AMAAEDatumAustritt!.Value.Year, 1, 1);
                                }
                                else
                                {
                                    vTimePeriods.from = vEinAustritt.AMAAEDatumEintritt!.Value;
                                }
                            }
                        }

                        // All pay records for the year, month range and employee are loaded once.
                        // The same list is passed to every SumLohnausweis call, to
                        // SumQSTBetragOhneInclude, and is filtered for Ziffer 15 entries further
                        // down. GetListLohnartenBezeichnung does not receive it and runs its own
                        // query.
                        List<AMAMOLOLohndatenLA> vLDLAAlleAusgaben = AMADBLOLohndatenLA.SelectAll(pContextMandantLohn,
                                                                                                  pKalenderJahr,
                                                                                                  vVonMonat,
                                                                                                  vBisMonat,
                                                                                                  pMitarbeiter.AMAMIMitarbeiterID);

                        // A value of 2 selects the pension form and fills only TaxAnnuity; every
                        // other value takes the salary branch and fills only TaxSalary, so a
                        // result never carries both.
                        if (vMitarbeiter.AMAMILohnausweisRenten == 2)
                        {
                            // Rente
                            List<Version_4.TaxAnnuityType> vTaxAnnuitys = new List<Version_4.TaxAnnuityType>();

                            // Rente
                            Version_4.TaxAnnuityType vTaxAnnuity = new Version_4.TaxAnnuityType();

                            // Zeitspanne
                            vTaxAnnuity.Period = vTimePeriods;

                            // Rente Summe
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)1);
                            // The pension income is the sum for Ziffer 1, the same key the salary
                            // branch uses for its Income.
                            decimal vRenteSumme = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                    pKalenderJahr,
                                                                                    vVonMonat,
                                                                                    vBisMonat,
                                                                                    pMitarbeiter.AMAMIMitarbeiterID,
                                                                                    vBemerkung,
                                                                                    vLDLAAlleAusgaben);

                            // A nonzero sum is formatted with FormatDecimal2. A zero sum is not
                            // left out; instead the string from AOUTools.GetNullString is parsed
                            // with the current culture, and if it does not parse the exception
                            // ends in the catch and the result is null.
                            if (vRenteSumme != Decimal.Zero)
                            {
                                vTaxAnnuity.Income = AOUTools.FormatDecimal2(vRenteSumme);
                            }
                            else
                            {
                                vTaxAnnuity.Income = Decimal.Parse(AOUTools.GetNullString());
                            }

                            // Rente im Brutto-Salar verrechnen
                            vTaxAnnuity.GrossIncome = AOUTools.FormatDecimal2(vTaxAnnuity.Income);

                            // Rente im Netto-Salar verrechnen
                            vTaxAnnuity.NetIncome = AOUTools.FormatDecimal2(vTaxAnnuity.Income);

                            // Gross and net above are copies of Income passed through
                            // FormatDecimal2, so all three fields carry the same amount. The list
                            // is wrapped into a one-element TaxAnnuity array.
                            vTaxAnnuitys.Add(vTaxAnnuity);

                            if (vViewgenResult == null)
                            {
                                vViewgenResult = new Version_4.TaxSalariesType();
                            }

                            vViewgenResult.TaxAnnuity = vTaxAnnuitys.ToArray();
                        }
                        else
                        {
                            // Scoial Benefit
                            List<Version_4.TaxSalaryType> vTaxSalarys = new List<Version_4.TaxSalaryType>();

                            // Scoial Benefit
                            Version_4.TaxSalaryType vTaxSalary = new Version_4.TaxSalaryType();

                            // Zeitspanne
                            vTaxSalary.Period = vTimePeriods;

                            // Both flags are compared with == true, so a null value counts as
                            // false. A set flag adds an empty EmptyType1 element whose presence
                            // alone is the information.
                            if (vMitarbeiter.AMAMIUnentgeldlicheBefoerderung == true)
                            {
                                // Kostenlose Beförderung grundsätzlich besteuert
                                vTaxSalary.FreeTransport = new Version_4.EmptyType1();
                            }

                            if (vMitarbeiter.AMAMIKantinenverpflegung == true)
                            {
                                // Kantinenessen Coupons
                                vTaxSalary.CanteenLunchCheck = new Version_4.EmptyType1();
                            }

                            // Nettolohn
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)1);
                            // Income uses the Ziffer 1 sum. IncomeSpecified is set in both
                            // branches below, so Income is always serialized, unlike the optional
                            // amounts further down, which keep their Specified flag false when the
                            // sum is zero.
                            decimal vNettoLohn = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                   pKalenderJahr,
                                                                                   vVonMonat,
                                                                                   vBisMonat,
                                                                                   pMitarbeiter.AMAMIMitarbeiterID,
                                                                                   vBemerkung,
                                                                                    vLDLAAlleAusgaben);
                            // Zero income takes the parsed GetNullString value, the same rule used
                            // for the pension branch and for the gross and net totals.
                            if (vNettoLohn != Decimal.Zero)
                            {
                                vTaxSalary.Income = AOUTools.FormatDecimal2(vNettoLohn);
                                vTaxSalary.IncomeSpecified = true;
                            }
                            else
                            {
                                vTaxSalary.Income = Decimal.Parse(AOUTools.GetNullString());
                                vTaxSalary.IncomeSpecified = true;
                            }

                            // Vr.VerpflReberKost
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)21);
                            // The three fringe-benefit sums (keys 21, 22 and 23) are all read
                            // before deciding whether a FringeBenefits element is created at all.
                            decimal vILUViewgenVrVerpflReberKost = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                                     pKalenderJahr,
                                                                                                     vVonMonat,
                                                                                                     vBisMonat,
                                                                                                     pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                     vBemerkung,
                                                                                                     vLDLAAlleAusgaben);

                            // Vr.EigenVerw
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)22);
                            decimal vILUViewgenVrEigenVerw = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                               pKalenderJahr,
                                                                                               vVonMonat,
                                                                                               vBisMonat,
                                                                                               pMitarbeiter.AMAMIMitarbeiterID,
                                                                                               vBemerkung,
                                                                                               vLDLAAlleAusgaben);

                            // Vr.GeschFzg
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)23);
                            decimal vILUViewgenVrGeschFzg = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                              pKalenderJahr,
                                                                                              vVonMonat,
                                                                                              vBisMonat,
                                                                                              pMitarbeiter.AMAMIMitarbeiterID,
                                                                                              vBemerkung,
                                                                                              vLDLAAlleAusgaben);
                            
                            // FringeBenefits exists only when at least one of the three sums is
                            // nonzero, and each child field is filled only for its own nonzero
                            // sum. Example: food 3000, car 0, other 0 gives FringeBenefits with
                            // FoodLodging 3000 and CompanyCarSpecified left false.
                            if (vILUViewgenVrVerpflReberKost != Decimal.Zero || vILUViewgenVrEigenVerw != Decimal.Zero || vILUViewgenVrGeschFzg != Decimal.Zero)
                            {
                                vTaxSalary.FringeBenefits = new Version_4.FringeBenefitsType();

                                if (vILUViewgenVrVerpflReberKost != Decimal.Zero)
                                {
                                    vTaxSalary.FringeBenefits.FoodLodging = AOUTools.FormatDecimal2(vILUViewgenVrVerpflReberKost);
                                    vTaxSalary.FringeBenefits.FoodLodgingSpecified = true;
                                }

                                if (vILUViewgenVrEigenVerw != Decimal.Zero)
                                {
                                    vTaxSalary.FringeBenefits.CompanyCar = AOUTools.FormatDecimal2(vILUViewgenVrEigenVerw);
                                    vTaxSalary.FringeBenefits.CompanyCarSpecified = true;
                                }

                                if (vILUViewgenVrGeschFzg != Decimal.Zero)
                                {
                                    // For the other fringe benefits, the key for 23 is computed
                                    // again (same value as above). Its label comes from
                                    // GetListLohnartenBezeichnung in the reloaded employee's
                                    // certificate language, and it is combined with the formatted
                                    // sum.
                                    Version_4.SortSumType vILUSortSumTypeOther = new Version_4.SortSumType();

                                    vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)23);

                                    string vILUBemerkung = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn,
                                                                                                          pKalenderJahr,
                                                                                                          vVonMonat,
                                                                                                          vBisMonat,
                                                                                                          pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                          vBemerkung,
                                                                                                          vMitarbeiter.AMAMILohnausweisSprache);

                                    vILUSortSumTypeOther.Text = vILUBemerkung;
                                    vILUSortSumTypeOther.Sum = AOUTools.FormatDecimal2(vILUViewgenVrGeschFzg);

                                    // The element is attached when either the formatted sum is
                                    // nonzero or the label text is not empty.
                                    if (vILUSortSumTypeOther.Sum != Decimal.Zero || !string.IsNullOrEmpty(vILUSortSumTypeOther.Text))
                                    {
                                        vTaxSalary.FringeBenefits.Other = vILUSortSumTypeOther;
                                    }
                                }
                            }

                            // Vr.EgBverErf
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)3);
                            // Key 3 feeds SporadicBenefits. It is summed unconditionally because
                            // the value also enters the gross total below, even when no element is
                            // written.
                            decimal vILUViewgenVrEgBverErf = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                              pKalenderJahr,
                                                                                              vVonMonat,
                                                                                              vBisMonat,
                                                                                              pMitarbeiter.AMAMIMitarbeiterID,
                                                                                              vBemerkung,
                                                                                              vLDLAAlleAusgaben);

                            // Only a nonzero sum triggers the label lookup and the SortSumType; a
                            // zero sum leaves SporadicBenefits null.
                            if (vILUViewgenVrEgBverErf != Decimal.Zero)
                            {
                                string vILUBemerkung = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn,
                                                                                                          pKalenderJahr,
                                                                                                          vVonMonat,
                                                                                                          vBisMonat,
                                                                                                          pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                          vBemerkung,
                                                                                                          vMitarbeiter.AMAMILohnausweisSprache);

                                Version_4.SortSumType vILUSortSumTypeSporadicBenefits = new Version_4.SortSumType();
                                vILUSortSumTypeSporadicBenefits.Text = vILUBemerkung;

                                vILUSortSumTypeSporadicBenefits.Sum = AOUTools.FormatDecimal2(vILUViewgenVrEgBverErf);

                                if (vILUSortSumTypeSporadicBenefits.Sum != Decimal.Zero || !string.IsNullOrEmpty(vILUSortSumTypeSporadicBenefits.Text))
                                {
                                    vTaxSalary.SporadicBenefits = vILUSortSumTypeSporadicBenefits;
                                }
                            }

                            // Vr.EgBverErfGenutzt
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)4);
                            // Key 4 feeds CapitalPayment with the same pattern: sum always read
                            // for the gross total, label and element only for a nonzero sum.
                            decimal vViewgenVrEgBverErfGenut = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                                 pKalenderJahr,
                                                                                                 vVonMonat,
                                                                                                 vBisMonat,
                                                                                                 pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                 vBemerkung,
                                                                                                 vLDLAAlleAusgaben);

                            if (vViewgenVrEgBverErfGenut != Decimal.Zero)
                            {
                                string vILUBemerkung = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn,
                                                                                                          pKalenderJahr,
                                                                                                          vVonMonat,
                                                                                                          vBisMonat,
                                                                                                          pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                          vBemerkung,
                                                                                                          vMitarbeiter.AMAMILohnausweisSprache);

                                Version_4.SortSumType vILUSortSumTypeCapitalPayment = new Version_4.SortSumType();
                                vILUSortSumTypeCapitalPayment.Text = vILUBemerkung;

                                vILUSortSumTypeCapitalPayment.Sum = AOUTools.FormatDecimal2(vViewgenVrEgBverErfGenut);

                                if (vILUSortSumTypeCapitalPayment.Sum != Decimal.Zero || !string.IsNullOrEmpty(vILUSortSumTypeCapitalPayment.Text))
                                {
                                    vTaxSalary.CapitalPayment = vILUSortSumTypeCapitalPayment;
                                }
                            }

                            // Vr.Beteil.
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)5);
                            // Key 5 feeds OwnershipRight as a plain amount without label; the
                            // Specified flag is set only for a nonzero sum.
                            decimal vViewgenVrBet = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                      pKalenderJahr,
                                                                                      vVonMonat,
                                                                                      vBisMonat,
                                                                                      pMitarbeiter.AMAMIMitarbeiterID,
                                                                                      vBemerkung,
                                                                                      vLDLAAlleAusgaben);

                            if (vViewgenVrBet != Decimal.Zero)
                            {
                                vTaxSalary.OwnershipRight = AOUTools.FormatDecimal2(vViewgenVrBet);
                                vTaxSalary.OwnershipRightSpecified = true;
                            }

                            // Vr.VergüRenM.
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)6);
                            // Key 6 feeds BoardOfDirectorsRemuneration, again as a plain amount
                            // whose Specified flag is set only when the sum is nonzero.
                            decimal vViewgenVrVerguentM = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                            pKalenderJahr,
                                                                                            vVonMonat,
                                                                                            vBisMonat,
                                                                                            pMitarbeiter.AMAMIMitarbeiterID,
                                                                                            vBemerkung,
                                                                                            vLDLAAlleAusgaben);
                            if (vViewgenVrVerguentM != Decimal.Zero)
                            {
                                vTaxSalary.BoardOfDirectorsRemuneration = AOUTools.FormatDecimal2(vViewgenVrVerguentM);
                                vTaxSalary.BoardOfDirectorsRemunerationSpecified = true;
                            }

                            // Vr.Uebr.
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)7);
                            // Key 7 feeds OtherBenefits with a label. Unlike the other labelled
                            // elements, it is assigned whenever the sum is nonzero, with no extra
                            // check on the formatted sum or the text.
                            decimal vViewgenVrUebr = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                       pKalenderJahr,
                                                                                       vVonMonat,
                                                                                       vBisMonat,
                                                                                       pMitarbeiter.AMAMIMitarbeiterID,
                                                                                       vBemerkung,
                                                                                       vLDLAAlleAusgaben);

                            if (vViewgenVrUebr != Decimal.Zero)
                            {
                                string vILUBemerkung = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn,
                                                                                                          pKalenderJahr,
                                                                                                          vVonMonat,
                                                                                                          vBisMonat,
                                                                                                          pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                          vBemerkung,
                                                                                                          vMitarbeiter.AMAMILohnausweisSprache);

                                Version_4.SortSumType vILUSortSumTypeOther = new Version_4.SortSumType();
                                vILUSortSumTypeOther.Text = vILUBemerkung;

                                vILUSortSumTypeOther.Sum = AOUTools.FormatDecimal2(vViewgenVrUebr);
                                vTaxSalary.OtherBenefits = vILUSortSumTypeOther;
                            }

                            // Total


                            decimal vILUViewgenTotalTgSalSum = vNettoLohn +
                                                               vILUViewgenVrVerpflReberKost +
                                                               vILUViewgenVrEigenVerw +
                                                               vILUViewgenVrGeschFzg +
                                                               vILUViewgenVrEgBverErf +
                                                               vViewgenVrEgBverErfGenut +
                                                               vViewgenVrBet +
                                                               vViewgenVrVerguentM +
                                                               vViewgenVrUebr;

                            // Gross is the sum of the raw, unformatted amounts for keys 1, 21, 22,
                            // 23, 3, 4, 5, 6 and 7, including those whose elements were not
                            // written. Example: income 60000 + food 3000 + car 5400 = 68400. A
                            // zero total takes the parsed GetNullString value.
                            if (vILUViewgenTotalTgSalSum != Decimal.Zero)
                            {
                                vTaxSalary.GrossIncome = AOUTools.FormatDecimal2(vILUViewgenTotalTgSalSum);
                            }
                            else
                            {
                                vTaxSalary.GrossIncome = Decimal.Parse(AOUTools.GetNullString());
                            }

                            // AHV, ALV, NBU,UVG-P, AVS/ACA  AN-Anteil
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)9);
                            // Key 9 holds the employee share of the social contributions.
                            decimal vViewgenAVSAP = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                      pKalenderJahr,
                                                                                      vVonMonat,
                                                                                      vBisMonat,
                                                                                      pMitarbeiter.AMAMIMitarbeiterID,
                                                                                      vBemerkung,
                                                                                      vLDLAAlleAusgaben);
                            if (vViewgenAVSAP != Decimal.Zero)
                            {
                                // A nonzero sum is negated in place before being written. Example:
                                // a stored sum of -4200 becomes 4200 in the output. The negated
                                // variable is what the net calculation below subtracts.
                                vViewgenAVSAP = vViewgenAVSAP * Decimal.MinusOne;
                                vTaxSalary.AHVALVNBUVAVSACAANPContribution = AOUTools.FormatDecimal2(vViewgenAVSAP);
                                vTaxSalary.AHVALVNBUVAVSACAANPContributionSpecified = true;
                            }

                            // BVG - LPP  AN-Anteil

                            // BVG-LPP  AN-Beitrag Basis
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)101);
                            // The two pension-fund contribution sums (keys 101 and 102) are read
                            // separately.
                            decimal vViewgenBVGBasis = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                         pKalenderJahr,
                                                                                         vVonMonat,
                                                                                         vBisMonat,
                                                                                         pMitarbeiter.AMAMIMitarbeiterID,
                                                                                         vBemerkung,
                                                                                         vLDLAAlleAusgaben);

                            // BVG-LPP  AN-Beitrag Einkauf
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)102);
                            decimal vViewgenBVGEinkauf = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                           pKalenderJahr,
                                                                                           vVonMonat,
                                                                                           vBisMonat,
                                                                                           pMitarbeiter.AMAMIMitarbeiterID,
                                                                                           vBemerkung,
                                                                                           vLDLAAlleAusgaben);
                            // The contribution container is created only when one of the two sums
                            // is nonzero. Each nonzero sum is negated in place and written to its
                            // own field with its Specified flag, so zero parts stay unserialized.
                            if (vViewgenBVGBasis != Decimal.Zero || vViewgenBVGEinkauf != Decimal.Zero)
                            {
                                vTaxSalary.BVGLPPContribution = new Version_4.TaxBVGLPPContributionType();

                                if (vViewgenBVGBasis != Decimal.Zero)
                                {
                                    vViewgenBVGBasis = vViewgenBVGBasis * Decimal.MinusOne;
                                    vTaxSalary.BVGLPPContribution.Regular = AOUTools.FormatDecimal2(vViewgenBVGBasis);
                                    vTaxSalary.BVGLPPContribution.RegularSpecified = true;
                                }

                                if (vViewgenBVGEinkauf != Decimal.Zero)
                                {
                                    vViewgenBVGEinkauf = vViewgenBVGEinkauf * Decimal.MinusOne;
                                    vTaxSalary.BVGLPPContribution.Purchase = AOUTools.FormatDecimal2(vViewgenBVGEinkauf);
                                    vTaxSalary.BVGLPPContribution.PurchaseSpecified = true;
                                }
                            }

                            // Netto-Lohn
                            decimal vILUViewgenTotalNettoSalSum = vILUViewgenTotalTgSalSum -
                                                                            vViewgenAVSAP -
                                                                            vViewgenBVGBasis -
                                                                            vViewgenBVGEinkauf;

                            // Net is gross minus the three contribution variables after their sign
                            // flips above. Example: 68400 - 4200 - 2500 - 0 = 61700. Moving the
                            // flips after this point would change the net. The source-tax amount
                            // is not subtracted. A zero net takes the parsed GetNullString value.
                            if (vILUViewgenTotalNettoSalSum != Decimal.Zero)
                            {
                                vTaxSalary.NetIncome = AOUTools.FormatDecimal2(vILUViewgenTotalNettoSalSum);
                            }
                            else
                            {
                                vTaxSalary.NetIncome = Decimal.Parse(AOUTools.GetNullString());
                            }

                            // Quellensteuer
                            vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)12);
                            // Key 12 is the source tax.
                            decimal vViewgenQST = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                    pKalenderJahr,
                                                                                    vVonMonat,
                                                                                    vBisMonat,
                                                                                    pMitarbeiter.AMAMIMitarbeiterID,
                                                                                    vBemerkung,
                                                                                    vLDLAAlleAusgaben);
                            // The sign is flipped only inside the output expression, so
                            // vViewgenQST keeps its stored sign; a stored -1500 is written as
                            // 1500.
                            if (vViewgenQST != Decimal.Zero)
                            {
                                vTaxSalary.DeductionAtSource = AOUTools.FormatDecimal2(vViewgenQST * Decimal.MinusOne);
                                vTaxSalary.DeductionAtSourceSpecified = true;
                            }

                            // The payroll parameters are always read from the record with ID 1,
                            // whatever the employee. If that record is missing, the whole block
                            // below is skipped: the charges rule, expenses, other fringe benefits,
                            // standard remarks and free-text remark. TaxSalary is still returned
                            // with the amounts built so far.
                            AMAMOLOMandantLohn? vLohnParameter = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, new AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });

                            if (vLohnParameter != null)
                            {
                                bool vError = false;

                                // The source of the Rz52 setting is chosen first. When the
                                // employee's definition is 2, only the employee's own Eingehalten
                                // value counts; otherwise the client parameter does. A value of 1
                                // sets vError. Example: employee definition 2 with Eingehalten 0
                                // gives false even if the client value is 1.
                                if (vMitarbeiter.AMAMIBedingungenRz52Definition == 2)
                                {
                                    if (vMitarbeiter.AMAMIBedingungenRz52Eingehalten == 1)
                                    {
                                        vError = true;
                                    }
                                    else
                                    {
                                        vError = false;
                                    }
                                }
                                else if (vLohnParameter.AMAMLBedingungenRz52Eingehalten == 1)
                                {
                                    vError = true;
                                }
                                else
                                {
                                    vError = false;
                                }

                                // This flag is reset here; it is set again only in the vError
                                // branch.
                                vStandardTextAktiv = false;

                                if (vError)
                                {
                                    // With vError set, ChargesRule carries only an empty marker
                                    // item, and no grant is considered. vStandardTextAktiv then
                                    // suppresses the travel-cost sum, while the 1312 sum is still
                                    // read because vGrundsatz stays false.
                                    vTaxSalary.ChargesRule = new Version_4.ChargesRuleType();
                                    vTaxSalary.ChargesRule.Item = new Version_4.EmptyType1();
                                    vStandardTextAktiv = true;
                                }
                                else
                                {
                                    Version_4.GrantType vGrantType = null;
                                    vGrundsatz = false;

                                    // A value of 2 applies the grant for every employee, and 3
                                    // applies it only to employees with their own flag set; any
                                    // other value writes no ChargesRule. The approval date uses
                                    // GetValueOrDefault, so an unset date becomes
                                    // DateTime.MinValue, and the canton code is converted through
                                    // GetKanton.
                                    if (vLohnParameter.AMAMLSpesenreglement == 2)
                                    {
                                        vGrantType = new Version_4.GrantType();

                                        vTaxSalary.ChargesRule = new Version_4.ChargesRuleType();

                                        vGrantType.Allowed = vLohnParameter.AMAMLSpesenreglementDatum.GetValueOrDefault();
                                        vGrantType.Canton = GetKanton(vLohnParameter.AMAMLSpesenreglementKantonCD);
                                        vGrundsatz = true;
                                    }
                                    else if (vLohnParameter.AMAMLSpesenreglement == 3 && vMitarbeiter.AMAMISpesenreglement == true)
                                    {
                                        vGrantType = new Version_4.GrantType();

                                        vTaxSalary.ChargesRule = new Version_4.ChargesRuleType();

                                        vGrantType.Allowed = vLohnParameter.AMAMLSpesenreglementDatum.GetValueOrDefault();
                                        vGrantType.Canton = GetKanton(vLohnParameter.AMAMLSpesenreglementKantonCD);
                                        vGrundsatz = true;
                                    }

                                    // ChargesRule is created in the same branch that creates the
                                    // grant, so it is never null when this assignment runs.
                                    if (vGrantType != null)
                                    {
                                        vTaxSalary.ChargesRule.Item = vGrantType;
                                    }
                                }

                                // Spesen
                                Version_4.ChargesType vSpesen = new Version_4.ChargesType();

                                // Beruf.Reise/Parkplatzkosten
                                decimal vILUViewgenWorkTravelCosts = 0;

                                // The travel-cost sum (key 1311) is read only when neither the
                                // standard-text marker nor a grant is active; otherwise it stays 0
                                // and TravelFoodAccommodation is omitted.
                                if (vStandardTextAktiv == false && vGrundsatz == false)
                                {
                                    vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)1311);
                                    vILUViewgenWorkTravelCosts = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                                   pKalenderJahr,
                                                                                                   vVonMonat,
                                                                                                   vBisMonat,
                                                                                                   pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                   vBemerkung,
                                                                                                   vLDLAAlleAusgaben);
                                }

                                // pauschalenSpesenzuzüglSBGHily
                                decimal vILUViewgenSpesenzuzuglSBGHily = 0;
                                // The 1312 sum is read only when no grant is active.
                                if (vGrundsatz == false)
                                {
                                    vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)1312);
                                    vILUViewgenSpesenzuzuglSBGHily = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                                       pKalenderJahr,
                                                                                                       vVonMonat,
                                                                                                       vBisMonat,
                                                                                                       pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                       vBemerkung,
                                                                                                       vLDLAAlleAusgaben);
                                }

                                // The Effective block is also built when a grant is active, even
                                // though both sums are then 0. In that case, Other appears only if
                                // the 1312 label text is not empty, and it carries no amount.
                                if (vILUViewgenWorkTravelCosts != Decimal.Zero ||
                                    vILUViewgenSpesenzuzuglSBGHily != Decimal.Zero ||
                                    vGrundsatz            == true)
                                {
                                    Version_4.EffectiveType vEffectiveType = new Version_4.EffectiveType();

                                    if (vILUViewgenWorkTravelCosts != Decimal.Zero)
                                    {
                                        vEffectiveType.TravelFoodAccommodation = AOUTools.FormatDecimal2(vILUViewgenWorkTravelCosts);
                                        vEffectiveType.TravelFoodAccommodationSpecified = true;
                                    }

                                    if (vILUViewgenSpesenzuzuglSBGHily != Decimal.Zero || vGrundsatz == true)
                                    {
                                        Version_4.SortSumOptionalType vSortSumOptionalType = null;

                                        // The 1312 label is fetched through
                                        // GetListLohnartenBezeichnung in the employee's
                                        // certificate language. Text is always set, while Sum and
                                        // its Specified flag are set only when the 1312 sum is
                                        // nonzero.
                                        vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)1312);
                                        string vILUBemerkung = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn,
                                                                                                              pKalenderJahr,
                                                                                                              vVonMonat,
                                                                                                              vBisMonat,
                                                                                                              pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                              vBemerkung,
                                                                                                              vMitarbeiter.AMAMILohnausweisSprache);

                                        if (vILUViewgenSpesenzuzuglSBGHily != Decimal.Zero || !String.IsNullOrEmpty(vILUBemerkung))
                                        {
                                            vSortSumOptionalType = new Version_4.SortSumOptionalType();

                                            vSortSumOptionalType.Text = vILUBemerkung;

                                            if (vILUViewgenSpesenzuzuglSBGHily != Decimal.Zero)
                                            {
                                                vSortSumOptionalType.Sum = AOUTools.FormatDecimal2(vILUViewgenSpesenzuzuglSBGHily);
                                                vSortSumOptionalType.SumSpecified = true;
                                            }
                                        }

                                        if (vSortSumOptionalType != null)
                                        {
                                            vEffectiveType.Other = vSortSumOptionalType;
                                        }
                                    }

                                    if (vEffectiveType != null)
                                    {
                                        // Effective is attached only when it has content, meaning
                                        // a travel amount or an Other entry; an empty block built
                                        // under a grant with no label is dropped.
                                        if (vEffectiveType.TravelFoodAccommodationSpecified || vEffectiveType.Other != null)
                                        {
                                            vSpesen.Effective = vEffectiveType;
                                        }
                                    }
                                }

                                // Vertretung Repr.
                                vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)1321);
                                // The three lump-sum amounts (keys 1321, 1322 and 1323) are read
                                // regardless of the charges rule or the grant.
                                decimal vILUViewgenVertretung = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                                  pKalenderJahr,
                                                                                                  vVonMonat,
                                                                                                  vBisMonat,
                                                                                                  pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                  vBemerkung,
                                                                                                  vLDLAAlleAusgaben);

                                // Berufswagen Car
                                vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)1322);
                                decimal vILUViewgenBerufswagen = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                                   pKalenderJahr,
                                                                                                   vVonMonat,
                                                                                                   vBisMonat,
                                                                                                   pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                   vBemerkung,
                                                                                                   vLDLAAlleAusgaben);

                                // pauschaleEntschäddpauschaleEntschädigungungen
                                vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)1323);
                                decimal vILUViewgenPauschaleEntschaedigung = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                                               pKalenderJahr,
                                                                                                               vVonMonat,
                                                                                                               vBisMonat,
                                                                                                               pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                               vBemerkung,
                                                                                                               vLDLAAlleAusgaben);

                                // LumpSum is created only when one of the three sums is nonzero,
                                // and once created it is always attached. Representation and Car
                                // carry their Specified flags only for nonzero sums.
                                if (vILUViewgenVertretung != Decimal.Zero ||
                                    vILUViewgenBerufswagen != Decimal.Zero ||
                                    vILUViewgenPauschaleEntschaedigung != Decimal.Zero)
                                {
                                    Version_4.LumpSumType vLumpSumType = new Version_4.LumpSumType();

                                    if (vILUViewgenVertretung != Decimal.Zero)
                                    {
                                        vLumpSumType.Representation = AOUTools.FormatDecimal2(vILUViewgenVertretung);
                                        vLumpSumType.RepresentationSpecified = true;
                                    }

                                    if (vILUViewgenBerufswagen != Decimal.Zero)
                                    {
                                        vLumpSumType.Car = AOUTools.FormatDecimal2(vILUViewgenBerufswagen);
                                        vLumpSumType.CarSpecified = true;
                                    }

                                    if (vILUViewgenPauschaleEntschaedigung != Decimal.Zero)
                                    {
                                        Version_4.SortSumType vSortSumType = new Version_4.SortSumType();

                                        // For the other lump sum, the formatted amount and its
                                        // label form a SortSumType. It is attached only when the
                                        // formatted sum is not 0, so a label without an amount is
                                        // dropped here, unlike the Effective Other entry above.
                                        vSortSumType.Sum = AOUTools.FormatDecimal2(vILUViewgenPauschaleEntschaedigung);

                                        vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)1323);
                                        string vILUBemerkung = AMADBLOLohndatenLA.GetListLohnartenBezeichnung(pContextMandantLohn,
                                                                                                              pKalenderJahr,
                                                                                                              vVonMonat,
                                                                                                              vBisMonat,
                                                                                                              pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                              vBemerkung,
                                                                                                              vMitarbeiter.AMAMILohnausweisSprache);

                                        vSortSumType.Text = vILUBemerkung;

                                        if (vSortSumType != null && vSortSumType.Sum != 0)
                                        {
                                            vLumpSumType.Other = vSortSumType;
                                        }
                                    }

                                    if (vLumpSumType != null)
                                    {
                                        vSpesen.LumpSum = vLumpSumType;
                                    }
                                }

                                // weiterbildungen
                                vBemerkung = AOUTools.EnumToDescription((AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer)133);
                                // Key 133 feeds Education, which is set with its Specified flag
                                // only when nonzero.
                                decimal vILUViewgenWeiterbildungen = AMADBLOLohndatenLA.SumLohnausweis(pContextMandantLohn,
                                                                                                       pKalenderJahr,
                                                                                                       vVonMonat,
                                                                                                       vBisMonat,
                                                                                                       pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                       vBemerkung,
                                                                                                       vLDLAAlleAusgaben);

                                if (vILUViewgenWeiterbildungen != Decimal.Zero)
                                {
                                    vSpesen.Education = AOUTools.FormatDecimal2(vILUViewgenWeiterbildungen);
                                    vSpesen.EducationSpecified = true;
                                }

                                // Spesen prüfen
                                if (vSpesen != null)
                                {
                                    // Charges is attached only when at least one part exists
                                    // (education, effective or lump sum); otherwise the element is
                                    // left out entirely.
                                    if (vSpesen.EducationSpecified || vSpesen.Effective != null || vSpesen.LumpSum != null)
                                    {
                                        vTaxSalary.Charges = vSpesen;
                                    }
                                }

                                // sonstigenGehaltsnebenleistungen
                                vBemerkung = string.Empty;

                                // The client texts 1 and 2 are joined with a space. The employee's
                                // text 1 follows with ", " (or stands alone), and the employee's
                                // text 2 follows with a space. Trim removes the leading space when
                                // earlier parts are empty. Example: client "A", "B" and employee
                                // "C", "D" give "A B, C D".
                                if (vLohnParameter != null)
                                {
                                    if (!string.IsNullOrEmpty(vLohnParameter.AMAMLWeitereGehaltsnebenleistung1))
                                    {
                                        vBemerkung = vLohnParameter.AMAMLWeitereGehaltsnebenleistung1;
                                    }

                                    if (!string.IsNullOrEmpty(vLohnParameter.AMAMLWeitereGehaltsnebenleistung2))
                                    {
                                        vBemerkung = (vBemerkung + " " + vLohnParameter.AMAMLWeitereGehaltsnebenleistung2).Trim();
                                    }
                                }

                                if (!string.IsNullOrEmpty(vMitarbeiter.AMAMIWeitereGehaltsnebenleistung1))
                                {
                                    if (!string.IsNullOrEmpty(vBemerkung))
                                    {
                                        vBemerkung = (vBemerkung + ", " + vMitarbeiter.AMAMIWeitereGehaltsnebenleistung1).Trim();
                                    }
                                    else
                                    {
                                        vBemerkung = vMitarbeiter.AMAMIWeitereGehaltsnebenleistung1;
                                    }
                                }

                                if (!string.IsNullOrEmpty(vMitarbeiter.AMAMIWeitereGehaltsnebenleistung2))
                                {
                                    vBemerkung = (vBemerkung + " " + vMitarbeiter.AMAMIWeitereGehaltsnebenleistung2).Trim();
                                }

                                if (!string.IsNullOrEmpty(vBemerkung))
                                {
                                    vTaxSalary.OtherFringeBenefits = vBemerkung;
                                }

                                // NF_SalaryAdditionalInformation
                                Version_4.StandardRemarkType vStandardRemarkType = new Version_4.StandardRemarkType();
                                // Each standard-remark part that is actually filled sets this
                                // flag, and StandardRemark is attached only when it is true.
                                // Setting TaxAtSourcePeriodForObjection to null does not touch the
                                // flag.
                                bool vStandardRemarkType_Check = false;

                                // Drittgesellschaft
                                if (vMitarbeiter.AMAMIBeteiligungDrittgesellschaft)
                                {
                                    string vILUDrittgesellBemerkung = vMitarbeiter.AMAMINameDrittgesellschaft;
                                    // A third-company share needs both the flag and a non-empty
                                    // company name; the flag alone adds nothing.
                                    if (vMitarbeiter.AMAMIBeteiligungDrittgesellschaft && !string.IsNullOrEmpty(vILUDrittgesellBemerkung))
                                    {
                                        vStandardRemarkType_Check = true;
                                        vStandardRemarkType.StaffShareThirdCompany = vILUDrittgesellBemerkung;
                                    }
                                }

                                // Kinderzulage
                                if (vMitarbeiter.AMAMIKinderzulagenDirektAusgleichskasse)
                                {
                                    // Kinderzulage
                                    Version_4.ChildAllowancePerAHVAVSType vILUChildAllowancePerAHVAVSType = new Version_4.ChildAllowancePerAHVAVSType();
                                    decimal vILUKinderzulageBetrag = vMitarbeiter.AMAMIKinderzulageBetrag;

                                    // The child allowance needs the flag and a nonzero stored
                                    // amount; the amount comes from the employee record, not from
                                    // the pay sums.
                                    if (vILUChildAllowancePerAHVAVSType != null && vILUKinderzulageBetrag != 0)
                                    {
                                        vILUChildAllowancePerAHVAVSType.FamilyIncome = AOUTools.FormatDecimal2(vILUKinderzulageBetrag);
                                        vILUChildAllowancePerAHVAVSType.FamilyIncomeSpecified = true;

                                        vStandardRemarkType_Check = true;

                                        vStandardRemarkType.ChildAllowancePerAHVAVS = vILUChildAllowancePerAHVAVSType;
                                    }
                                }

                                // Umzugskosten
                                if (vMitarbeiter.AMAMIUmzugskostenDurchArbeitgeber)
                                {
                                    // Relocation costs likewise come from the employee record and
                                    // are written with their Specified flag only when nonzero.
                                    decimal vILUViewgenUmzugskosten = vMitarbeiter.AMAMIUmzugskostenBetrag;
                                    if (vILUViewgenUmzugskosten != Decimal.Zero)
                                    {
                                        vStandardRemarkType_Check = true;

                                        vStandardRemarkType.RelocationCosts = AOUTools.FormatDecimal2(vILUViewgenUmzugskosten);
                                        vStandardRemarkType.RelocationCostsSpecified = true;
                                    }
                                }

                                // Vermögensb.
                                Version_4.GrantType vILUViewgenVermoegensbet = null;

                                // The employee-share grant follows the same 2/3 rule as the
                                // expense rule: 2 applies to all employees, 3 only to employees
                                // with their own flag. The date falls back to DateTime.MinValue
                                // and the canton is converted through GetKanton.
                                if (vLohnParameter.AMAMLMitarbeiterbeteiligung == 2)
                                {
                                    vILUViewgenVermoegensbet = new Version_4.GrantType();

                                    vILUViewgenVermoegensbet.Allowed = vLohnParameter.AMAMLMitarbeiterbeteiligungDatum.GetValueOrDefault();
                                    vILUViewgenVermoegensbet.Canton = GetKanton(vLohnParameter.AMAMLMitarbeiterbeteiligungKantonCD);
                                }
                                else if (vLohnParameter.AMAMLMitarbeiterbeteiligung == 3 && vMitarbeiter.AMAMIMitarbeiterbeteiligung == true)
                                {
                                    vILUViewgenVermoegensbet = new Version_4.GrantType();

                                    vILUViewgenVermoegensbet.Allowed = vLohnParameter.AMAMLMitarbeiterbeteiligungDatum.GetValueOrDefault();
                                    vILUViewgenVermoegensbet.Canton = GetKanton(vLohnParameter.AMAMLMitarbeiterbeteiligungKantonCD);
                                }

                                if (vILUViewgenVermoegensbet != null)
                                {
                                    vStandardRemarkType_Check = true;
                                    vStandardRemarkType.StaffShareMarketValue = vILUViewgenVermoegensbet;
                                }

                                // Vermögensbeteiligung ohne Besteuerung
                                if (vMitarbeiter.AMAMIOhneSteuerbaresEinkommen == true)
                                {
                                    // The texts for the set flags are joined with ", " in a fixed
                                    // order: expectant rights, sale block, non-valuable options,
                                    // blocked options. Example: only the first and third flags set
                                    // gives TXT_AnwartschaftlicheRechte + ", " +
                                    // TXT_AusgabeNichtBewertbareOptionen. With no flag set,
                                    // nothing is written.
                                    string vBemerkungVBOSE = string.Empty;
                                    if (vMitarbeiter.AMAMIAnwartschaftlicheRechte)
                                    {
                                        vBemerkungVBOSE = AOResource.TXT_AnwartschaftlicheRechte;
                                    }
                                    if (vMitarbeiter.AMAMIVeraeusserungssperre)
                                    {
                                        if (!string.IsNullOrEmpty(vBemerkungVBOSE))
                                        {
                                            vBemerkungVBOSE = vBemerkungVBOSE + ", " + AOResource.TXT_Veraeusserungssperre;
                                        }
                                        else
                                        {
                                            vBemerkungVBOSE = AOResource.TXT_Veraeusserungssperre;
                                        }
                                    }
                                    if (vMitarbeiter.AMAMINichtBewertbareOptionen)
                                    {
                                        if (!string.IsNullOrEmpty(vBemerkungVBOSE))
                                        {
                                            vBemerkungVBOSE = vBemerkungVBOSE + ", " + AOResource.TXT_AusgabeNichtBewertbareOptionen;
                                        }
                                        else
                                        {
                                            vBemerkungVBOSE = AOResource.TXT_AusgabeNichtBewertbareOptionen;
                                        }
                                    }
                                    if (vMitarbeiter.AMAMIGesperrteOptionen)
                                    {
                                        if (!string.IsNullOrEmpty(vBemerkungVBOSE))
                                        {
                                            vBemerkungVBOSE = vBemerkungVBOSE + ", " + AOResource.TXT_GesperrteMitarbeiteroptioen;
                                        }
                                        else
                                        {
                                            vBemerkungVBOSE = AOResource.TXT_GesperrteMitarbeiteroptioen;
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(vBemerkungVBOSE))
                                    {
                                        vStandardRemarkType_Check = true;
                                        vStandardRemarkType.StaffShareWithoutTaxableIncome = vBemerkungVBOSE;
                                    }
                                }

                                // Geschäftswagen
                                Version_4.GrantType vViewgenGeschwagen = null;

                                // The company-car grant uses the same 2/3 pattern, based on the
                                // private company-car parameter and the employee flag.
                                if (vLohnParameter.AMAMLPrivatGeschaeftswagen == 2)
                                {
                                    vViewgenGeschwagen = new Version_4.GrantType();

                                    vViewgenGeschwagen.Allowed = vLohnParameter.AMAMLPrivatGeschaeftswagenDatum.GetValueOrDefault();
                                    vViewgenGeschwagen.Canton = GetKanton(vLohnParameter.AMAMLPrivatGeschaeftswagenKantonCD);
                                }
                                else if (vLohnParameter.AMAMLPrivatGeschaeftswagen == 3 && vMitarbeiter.AMAMIPrivatGeschaeftswagen == true)
                                {
                                    vViewgenGeschwagen = new Version_4.GrantType();

                                    vViewgenGeschwagen.Allowed = vLohnParameter.AMAMLPrivatGeschaeftswagenDatum.GetValueOrDefault();
                                    vViewgenGeschwagen.Canton = GetKanton(vLohnParameter.AMAMLPrivatGeschaeftswagenKantonCD);
                                }

                                if (vViewgenGeschwagen != null)
                                {
                                    vStandardRemarkType_Check = true;

                                    vStandardRemarkType.PrivatePartCompanyCar = vViewgenGeschwagen;
                                }

                                // Privatanteil Geschäftswagen
                                if (vMitarbeiter.AMAMIPrivatanteilGeschaeftswagen)
                                {
                                    // Both car markers are empty elements driven directly by
                                    // employee flags, and each one alone is enough to attach
                                    // StandardRemark.
                                    vStandardRemarkType_Check = true;
                                    vStandardRemarkType.CompanyCarClarify = new Version_4.EmptyType1();
                                }

                                // Bezahlter Privatanteil Geschäftswagen logikbrockenPrivatanteildesGeschäftswagens
                                if (vMitarbeiter.AMAMIBezahltPrivatanteilGeschaeftswagen)
                                {
                                    vStandardRemarkType_Check = true;
                                    vStandardRemarkType.MinimalEmployeeCarPartPercentage = new Version_4.EmptyType1();
                                }

                                // Ziffer15 QST Berechnung
                                if (pLohnausweisQSTStandardtextZiffer15Ausgeben)
                                {
                                    // The marker is written only when the caller asks for it and
                                    // the count of source-tax records without a special agreement
                                    // for this employee and year is above zero; in all other cases
                                    // the field is set to null.
                                    if (AMADBLOLohndatenMitarbeiter.CountAlleQSTPflichtigAndNotSondervereinbarung(pContextMandantLohn,
                                                                                                                  pKalenderJahr,
                                                                                                                  pMitarbeiter.AMAMIMitarbeiterID) > 0)
                                    {
                                        vStandardRemarkType_Check = true;
                                        vStandardRemarkType.TaxAtSourcePeriodForObjection = new Version_4.EmptyType1();
                                    }
                                    else
                                    {
                                        vStandardRemarkType.TaxAtSourcePeriodForObjection = null;
                                    }
                                }
                                else
                                {
                                    vStandardRemarkType.TaxAtSourcePeriodForObjection = null;
                                }

                                if (vStandardRemarkType != null)
                                {
                                    if (vStandardRemarkType_Check)
                                    {
                                        vTaxSalary.StandardRemark = vStandardRemarkType;
                                    }
                                }

                                // sonstigem Ausweismerkmalen
                                vBemerkung = string.Empty;

                                // The filter reads Lohnart through !, so every loaded record needs
                                // its Lohnart here; a missing one throws and the method returns
                                // null. Matching records are ordered by wage-type number.
                                if (vLDLAAlleAusgaben != null && vLDLAAlleAusgaben.Count > 0)
                                {
                                    // Löhne filtern die auch Ziffern 15 ausgeben
                                    List<AMAMOLOLohndatenLA> vLznFilt = new List<AMAMOLOLohndatenLA>(vLDLAAlleAusgaben.Where(w => w.Lohnart!.AMALALohnAusweisZiffer15Aktiv == true).OrderBy(o => o.AMALALohnartNr));

                                    if (vLznFilt != null && vLznFilt.Count > 0)
                                    {
                                        // Variable Integer
                                        int vBreak = 0;

                                        // Liste der Ziffer 15 Felder
                                        List<AMAMOLOLohndatenLA> vLZnFiltOhneDopp = new List<AMAMOLOLohndatenLA>();

                                        // Because the list is sorted, comparing with the previous
                                        // number keeps only the first record of each wage type.
                                        // Example: numbers 1200, 1200, 1310 give 1200, 1310.
                                        // vBreak starts at 0, so a wage type numbered 0 is never
                                        // kept.
                                        foreach (AMAMOLOLohndatenLA vLCzn in vLznFilt)
                                        {
                                            if (vBreak != vLCzn.AMALALohnartNr)
                                            {
                                                vLZnFiltOhneDopp.Add(vLCzn);
                                                vBreak = vLCzn.AMALALohnartNr;
                                            }
                                        }

                                        if (vLZnFiltOhneDopp != null && vLZnFiltOhneDopp.Count > 0)
                                        {
                                            // The language here comes from the passed-in employee
                                            // object, while the label lookups above use the
                                            // reloaded record, so both must carry the same
                                            // language for consistent output.
                                            Version_4.LanguageCodeType1 vLohnausweisSprache = GetSprache(pMitarbeiter.AMAMILohnausweisSprache);

                                            foreach (AMAMOLOLohndatenLA vLCzn in vLZnFiltOhneDopp)
                                            {
                                                if (vLCzn.Lohnart != null)
                                                {
                                                    // The general wage-type name is the default. It is
                                                    // replaced by the Ziffer 15 label for the
                                                    // certificate language when that label is not empty,
                                                    // and any language other than de, fr, it or en keeps
                                                    // the default.
                                                    string vILUBemerkung = vLCzn.Lohnart.AMALABezeichnung;

                                                    if (vLohnausweisSprache == Version_4.LanguageCodeType1.de)
                                                    {
                                                        if (!string.IsNullOrEmpty(vLCzn.Lohnart.AMALALohnAusweisZiffer15BezDE))
                                                        {
                                                            vILUBemerkung = vLCzn.Lohnart.AMALALohnAusweisZiffer15BezDE;
                                                        }
                                                    }
                                                    else if (vLohnausweisSprache == Version_4.LanguageCodeType1.fr)
                                                    {
                                                        if (!string.IsNullOrEmpty(vLCzn.Lohnart.AMALALohnAusweisZiffer15BezFR))
                                                        {
                                                            vILUBemerkung = vLCzn.Lohnart.AMALALohnAusweisZiffer15BezFR;
                                                        }
                                                    }
                                                    else if (vLohnausweisSprache == Version_4.LanguageCodeType1.it)
                                                    {
                                                        if (!string.IsNullOrEmpty(vLCzn.Lohnart.AMALALohnAusweisZiffer15BezIT))
                                                        {
                                                            vILUBemerkung = vLCzn.Lohnart.AMALALohnAusweisZiffer15BezIT;
                                                        }
                                                    }
                                                    else if (vLohnausweisSprache == Version_4.LanguageCodeType1.en)
                                                    {
                                                        if (!string.IsNullOrEmpty(vLCzn.Lohnart.AMALALohnAusweisZiffer15BezEN))
                                                        {
                                                            vILUBemerkung = vLCzn.Lohnart.AMALALohnAusweisZiffer15BezEN;
                                                        }
                                                    }

                                                    string vBemerkung1 = vILUBemerkung;

                                                    // Kind 1 appends an amount: the source-tax-related
                                                    // sum for this wage type, taken as an absolute
                                                    // value. A zero sum empties the text, so the wage
                                                    // type is dropped. Kind 2 appends only a period, and
                                                    // any other kind keeps the bare label.
                                                    if (vLCzn.Lohnart.AMALALohnAusweisZiffer15Art == 1)
                                                    {
                                                        // Summe der ILU über alles
                                                        decimal vSum = AMADBLOLohndatenLA.SumQSTBetragOhneInclude(pContextMandantLohn,
                                                                                                                  pKalenderJahr,
                                                                                                                  vVonMonat,
                                                                                                                  vBisMonat,
                                                                                                                  pMitarbeiter.AMAMIMitarbeiterID,
                                                                                                                  vLCzn.AMALALohnartNr,
                                                                                                                  vLDLAAlleAusgaben);

                                                        if (vSum != Decimal.Zero)
                                                        {
                                                            if (vSum < Decimal.Zero)
                                                            {
                                                                vSum = vSum * Decimal.MinusOne;
                                                            }

                                                            // The format groups thousands and shows two decimals
                                                            // using the current culture's separators. Example:
                                                            // 1234.5 under an English culture gives "Label
                                                            // 1,234.50.". The trailing period lets the remark
                                                            // logic below join with a space only.
                                                            vBemerkung1 = vBemerkung1 + " " + vSum.ToString("###,###,###,###,###,###,##0.00;") + ".";
                                                        }
                                                        else
                                                        {
                                                            vBemerkung1 = string.Empty;
                                                        }
                                                    }
                                                    else if (vLCzn.Lohnart.AMALALohnAusweisZiffer15Art == 2)
                                                    {
                                                        vBemerkung1 = vBemerkung1 + ".";
                                                    }

                                                    // Non-empty parts are joined with single spaces in
                                                    // wage-type order.
                                                    if (!string.IsNullOrEmpty(vBemerkung1))
                                                    {
                                                        if (!string.IsNullOrEmpty(vBemerkung))
                                                        {
                                                            vBemerkung = (vBemerkung + " " + vBemerkung1).Trim();
                                                        }
                                                        else
                                                        {
                                                            vBemerkung = vBemerkung1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // MA-Daten
                                if (!string.IsNullOrEmpty(vMitarbeiter.AMAMILohnausweisBemerkung1))
                                {
                                    // Employee remark 1 is appended with a plain space when the
                                    // text so far ends with a period, and with ". " otherwise.
                                    // Example: "Bonus 1,234.50." + "Note" gives "Bonus 1,234.50.
                                    // Note", while "Bonus" + "Note" gives "Bonus. Note".
                                    if (!string.IsNullOrEmpty(vBemerkung))
                                    {
                                        if (vBemerkung.Trim().Last().ToString() == ".")
                                        {
                                            vBemerkung = (vBemerkung + " " + vMitarbeiter.AMAMILohnausweisBemerkung1).Trim();
                                        }
                                        else
                                        {
                                            vBemerkung = (vBemerkung + ". " + vMitarbeiter.AMAMILohnausweisBemerkung1).Trim();
                                        }
                                    }
                                    else
                                    {
                                        vBemerkung = vMitarbeiter.AMAMILohnausweisBemerkung1;
                                    }
                                }

                                // MA-Daten
                                if (!string.IsNullOrEmpty(vMitarbeiter.AMAMILohnausweisBemerkung2))
                                {
                                    // Employee remark 2 follows the same period rule, now checking
                                    // the text that includes remark 1.
                                    if (!string.IsNullOrEmpty(vBemerkung))
                                    {
                                        if (vBemerkung.Trim().Last().ToString() == ".")
                                        {
                                            vBemerkung = (vBemerkung + " " + vMitarbeiter.AMAMILohnausweisBemerkung2).Trim();
                                        }
                                        else
                                        {
                                            vBemerkung = (vBemerkung + ". " + vMitarbeiter.AMAMILohnausweisBemerkung2).Trim();
                                        }
                                    }
                                    else
                                    {
                                        vBemerkung = vMitarbeiter.AMAMILohnausweisBemerkung2;
                                    }
                                }

                                // Remark is written only when some part produced text.
                                if (!string.IsNullOrEmpty(vBemerkung))
                                {
                                    vTaxSalary.Remark = vBemerkung;
                                }
                            }

                            // Vermögensbeteiligung
                            // Mitarbeiterbeteiligungen
                            List<Version_4.OwnershipRightDetailType> vAMAMOLOMitarbeiterbeteiligungens = new List<Version_4.OwnershipRightDetailType>();
                            Version_4.OwnershipRightDetailType vVermoegensbeteiligung = new Version_4.OwnershipRightDetailType();

                            if (vAMAMOLOMitarbeiterbeteiligungens != null && vAMAMOLOMitarbeiterbeteiligungens.Count > 0)
                            {
                                vTaxSalary.OwnershipRightDetails = vAMAMOLOMitarbeiterbeteiligungens.ToArray();
                            }

                            // The salary result is always a one-element array built from this
                            // single TaxSalary.
                            vTaxSalarys.Add(vTaxSalary);

                            if (vViewgenResult == null)
                            {
                                vViewgenResult = new Version_4.TaxSalariesType();
                            }

                            vViewgenResult.TaxSalary = vTaxSalarys.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The innermost exception's full text is logged at error level, and the method
                // then returns the still-null result, since the result is created only at the end
                // of each branch.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return vViewgenResult;
        }
    }
}
