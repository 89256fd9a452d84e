/*
 * Calculates one employee's withholding tax for a payroll run under the annual model. It builds a
 * cumulative taxable wage, projects a rate-determining income to a year, looks up a tariff rate
 * and minimum tax, and subtracts the tax already withheld in the window. Data comes from the input
 * structure (header, employee, wage lines, correction list, Swiss-day list) and from database sums
 * of stored bases, wage lines and QST records for the months from the QST start date to the
 * current period. The results are new tax and church-tax wage lines, up to four bases and the QST
 * records, copied into a fresh result object. The method also changes shared state: it caches
 * MitarbeiterQST on the input, appends to the input's day and correction lists, rewrites amounts
 * on input wage lines, and saves the employee record with the last rate.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Computes withholding tax under the annual model for one employee in one payroll run. It
        /// returns the tax and church-tax wage lines, the bases and the QST records. The steps run
        /// in a fixed order: canton, tenant settings, wage types, start date and days, code, basis,
        /// rate-determining income, rate, amount, settlement and records. Every step is guarded by
        /// lcAbbruch, so the first failed lookup skips all the remaining steps.
        /// </summary>
        private static AALStrukLohndatenBerechnung LohndatenQSTBeitragBerechnenJahresmodell(AOMandantLohnContextCore pContextMandantLohn, AALStrukINQSTBetragBerechnung pStrukINQSTBetragBerechnung)
        {
            // Hours per year used to annualise the average hourly rate of hourly-paid staff.
            int STUNDENPROJAHR = 2160;
            // Days per year used to annualise a cumulative wage over its SV days.
            int APPERIODEINJAHR = 360;
            // Employment degree that counts as full time, in percent.
            int BERECHNUNGSBASIS_QST = 100;
            // Divisor that turns the annualised income into the monthly rate-determining income.
            int MONAT = 12;
            // Factor that flips the sign of a stored deduction sum.
            int VORZEICHENWECHSEL = -1;

            // The result object is filled only after all steps have run, by copying the three
            // local lists below into it. Nothing is written to it while the calculation is in
            // progress, so a rethrown exception leaves no partial result behind.
            AALStrukLohndatenBerechnung lcResult = new AALStrukLohndatenBerechnung();
            // Collects the wage lines this run adds: at most one QST line and one church-tax line.
            // In manual correction mode the QST amount is written into the caller's existing line
            // instead, so then this list can hold only the church-tax line.
            List<AMAMOLOLohndatenLA> lcListLohndatenLA = new List<AMAMOLOLohndatenLA>();
            // Collects the QST bases of this run, keyed by wage types that the tax line's wage
            // type points to. The wage, periodic and aperiodic bases are added only when non-zero;
            // the rate-determining income base is added without that check.
            List<AMAMOLOLohndatenBasen> lcListLohndatenBasen = new List<AMAMOLOLohndatenBasen>();
            // This list is replaced by the settlement result in monthly runs, and the new record
            // of this run is always appended last.
            List<AMAMOLOLohndatenQST>? lcListLohndatenQST = new List<AMAMOLOLohndatenQST>();

            // Single guard flag for the whole pipeline. Each block below checks it first, and once
            // it is true nothing later resets it. The assignment of false in the liability check
            // only runs while the flag is still false, so it never undoes an abort.
            bool lcAbbruch = false;
            // Set only for manual rate or open-category employees in correction mode. In that case
            // the existing tax line in the input is adjusted instead of a new one being generated.
            bool lcKorrekturHand = false;
            // True when a carnet run reaches back into the previous year. The cumulative sums then
            // cover periods up to 12 of the start year.
            bool lcIstJahreswechsel = false;

            // QST start as determined by AOLOTools for the relevant period end. Its year and month
            // open the cumulative window, and it is read with .Value in the annual-model block, so
            // it must be set by the time that block runs.
            DateTime? lcStartDatum = null;
            // QST start within the previous year, computed as of 31 December of that year. It
            // supplies the previous-year SV days and the month from which previous-year Swiss days
            // are summed.
            DateTime? lcStartDatumVorjahr = null;

            // Canton used as the key for the tenant settings, the tariff lookups, every cumulative
            // sum and every record and line written by this run.
            string lcQSTKantonCD = string.Empty;

            // Tenant QST settings for the canton. They supply the wage type numbers, the
            // calculation model and the church-tax settings, and they are non-null whenever
            // lcAbbruch is still false after their lookup.
            AMAMOLOMandantQST? lcLOMandantQST = null;

            // Confession-dependent suffix that is appended to the fixed prefixes of the predefined
            // categories.
            string lcQSTCodeZusatz = string.Empty;
            // Tariff code. It stays empty for categories without a code, which turns off the
            // code-keyed sums and the tariff lookup and leaves the rate at 0 unless a manual rate
            // replaces it.
            string lcQSTCode = string.Empty;

            // SV days of the header period. They are stored on the monthly QST record and passed
            // to the own-degree calculation of monthly-paid hourly staff.
            int lcSVTageMonat = 0;
            // SV days from the QST start date to the header period end. They are the divisor for
            // projecting a cumulative to 360 days and the factor for scaling the minimum tax, in
            // every run type.
            int lcSVTageJahr = 0;
            // SV days of the previous year; they are only stored on the QST record.
            int lcSVTageVorJahr = 0;
            // SV days up to the exit period end, used as the projection divisor in after-exit
            // runs. It stays 0 in monthly runs.
            int lcSVTageAustritt = 0;

            // Hour figures reported by the hours calculation or the own-degree calculation. They
            // are copied to the QST record unchanged.
            decimal? lcStundenansatz = null;
            decimal? lcAnzahlStundenAktuell = null;
            decimal? lcAnzahlStundenKum = null;
            // Average hourly rate, equal to the cumulative periodic wage divided by the cumulative
            // hours. It stays null when the cumulative hours are zero or the hours calculation
            // returns nothing.
            decimal? lcGemittelterStundenansatz = null;
            decimal? lcStunden = null;
            // Employment degrees in percent: own, at other employers, and the total used to scale
            // the periodic wage to full time or to the combined degree.
            decimal? lcBeschaeftigungsGradAktuell = null;
            decimal? lcBeschaeftigungsGradWeitere = null;
            decimal? lcBeschaeftigungsGradTotal = null;
            // Monthly rate-determining income: the projected annual income divided by MONAT and
            // then rounded. It is the income used for the tariff lookup.
            decimal? lcSatzbestimmendesEinkommen = null;
            // Periodic rate-determining wage of this run. After degree scaling it holds the scaled
            // value, and that value is stored as the periodic base.
            decimal? lcSBLohnPeriodisch = null;
            // Unscaled periodic wage of this run. It is kept only when one of the degree-scaling
            // branches runs.
            decimal? lcSBLohnPeriodischVH = null;
            // Aperiodic rate-determining wage of this run. It is added once to the annual income
            // and stored as the aperiodic base.
            decimal? lcSBLohnAperiodisch = null;
            // Projected annual rate-determining income. Lifted decimal arithmetic makes it null
            // when an operand such as the average hourly rate is null.
            decimal? lcSBLohnJahr = null;

            // Wage type number of the tax line, taken from the tenant settings according to
            // procedure and rate type. It is 0 when the setting is missing or no branch matches.
            int lcQSTBeitragZeileLohnartNr = 0;
            AMAMOLOLohnart? lcQSTBeitragZeileLohnart = null;

            int lcQSTKorrekturLohnartNr = 0;
            AMAMOLOLohnart? lcQSTKorrekturZeileLohnart = null;

            // Church-tax wage type number. It is only resolved when church tax is active for the
            // tenant.
            int lcKirchensteuerLohnartNr = 0;
            AMAMOLOLohnart? lcKirchensteuerZeileLohnart = null;

            AALStrukSumBetragBasenQSTNeu lcSumBasenQSTNeu = new AALStrukSumBetragBasenQSTNeu();

            // Taxable QST basis of this run. It is the sum of QST-liable gross wage and other
            // allowance lines, and it is replaced by the Swiss-day share when day data exists for
            // the employee.
            decimal? lcBerechnungBasis = null;
            // Swiss-day apportionment figures for current-month items, current-year items and
            // previous-year items. They are kept only for the QST record and stay null unless the
            // apportionment block runs.
            decimal? lcLohnAktuellerMonatCHTage = null;
            int? lcAktuellerMonatEffCHTage = null;
            int? lcAktuellerMonatMaxCHTage = null;
            decimal? lcLohnAktuellesJahrCHTage = null;
            int? lcAktuellesJahrEffCHTage = null;
            int? lcAktuellesJahrMaxCHTage = null;
            decimal? lcLohnVorjahrCHTage = null;
            int? lcVorjahrEffCHTage = null;
            int? lcVorjahrMaxCHTage = null;

            // Cumulative QST wage over the window after corrections. It is the wage taxed in
            // monthly runs and in manual after-exit recalculations.
            decimal lcQSTLohnKum = 0;
            // QST wage of the current period: earlier runs of this period plus this run's basis.
            // It feeds only the degree derivation from the other employer's wage.
            decimal lcQSTLohnPeriode = 0;
            // Wage actually taxed, chosen by run type and after-exit entitlement. It is 0 when no
            // branch matches, and then the tax is 0.
            decimal lcQSTLohnBerechnung = 0;

            // Cumulative periodic and aperiodic rate-determining wages over the window, both
            // including this run once the branches below have run.
            decimal? lcSBLohnPeriodischKum = 0;
            decimal? lcSBLohnPeriodischVHKum = null;
            decimal? lcSBLohnAperiodischKum = 0;

            // Cumulative tax on lcQSTLohnBerechnung, before the tax already withheld is
            // subtracted.
            decimal lcQSTBetrag = 0;
            // Tax of this run's line: lcQSTBetrag minus the withheld tax, adjusted by corrections,
            // plus the settlement amount in monthly runs.
            decimal lcQSTBetragZeile = 0;
            // Same as the line amount but without settlement. It is stored negative on the QST
            // record.
            decimal lcQSTBetragTotal = 0;
            decimal lcKirchensteuerBetrag = 0;
            decimal lcQSTSatz = 0;
            // Minimum tax. It first holds the tariff's monthly amount and is then overwritten with
            // the amount scaled to the SV days of the year.
            decimal lcQSTMindeststeuerBetrag = 0;
            // Set when the minimum tax was charged. It suppresses basis and rate on the tax line
            // and puts the monthly minimum on the record.
            bool lcMindeststeuer = false;
            // Unscaled monthly minimum from the code tariff. This is the amount the QST record
            // stores, not the scaled one.
            decimal? lcQSTMindeststeuerMonat = null;
            // Sum of the settlement amounts of the records returned by the settlement. It is added
            // to the line amount in monthly runs and to the recomputed line in correction mode.
            decimal lcQSTAusgleich = 0;

            AMAMOLOLohndatenLA? lcQuellensteuerZeileLohn = null;
            AMAMOLOLohndatenLA? lcKirchensteuerZeileLohn = null;

            // Output of the settlement calculation; it is only set in monthly runs.
            AALStrukQSTBerechnungAusgleichOUT? lcQSTAusgleichOUT = null;
            // Period of the exit date. After-exit runs use it for SV days, cumulative windows,
            // withheld sums and the correction record.
            AMAMOLOAbrechnungsPeriode? lcAMOAbrechnungsPeriode = null;
            // Latest payslip of the exit period. It is the source of the old values of the
            // after-exit correction and of the tariff year for manual recalculations.
            AMAMOLOLohndatenMitarbeiter? lcLOLohndatenMitarbeiterOLD = null;

            try
            {
                // A missing employee or header makes the whole calculation a no-op and returns the
                // empty result.
                if (pStrukINQSTBetragBerechnung == null
                    || pStrukINQSTBetragBerechnung.LohndatenMitarbeiter == null || pStrukINQSTBetragBerechnung.LohndatenKopf == null)
                {
                    lcAbbruch = true;
                }

                if (!lcAbbruch)
                {
                    // The QST master data is loaded on demand for the period of the run and then
                    // cached on the input object, so later calls with the same input skip this
                    // lookup.
                    if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST == null)
                    {
                        // The header's year and period ID identify the period whose QST master
                        // data applies.
                        AMAMOLOAbrechnungsPeriode? lcAbrechnungsPeriode = GetAbrechnungsPeriode(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr
                                                                                                , pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID);

                        // If no period is found, MitarbeiterQST stays null and the check right
                        // after the lookup aborts.
                        if (lcAbrechnungsPeriode != null)
                        {
                            // Carnet runs with the "summed after exit" entitlement ask the lookup
                            // for the converted exit situation.
                            bool lcAustrittUmgewandelt = false;
                            //Austritt Monatscarnet
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt
                                && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittSummiert20Tage)
                            {
                                // Only this combination of run type and entitlement sets the flag;
                                // all other runs ask for the normal situation.
                                lcAustrittUmgewandelt = true;
                            }

                            // The result is stored on the input's employee object. Every later
                            // step reads the QST data from there, and so does any later call that
                            // receives the same employee object.
                            pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, lcAbrechnungsPeriode
                                                                                                            , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcAustrittUmgewandelt);
                        }
                    }

                    // Covers both a failed period lookup and an employee with no QST data for the
                    // period.
                    if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST == null)
                    {
                        lcAbbruch = true;
                    }

                    //QST Pflicht
                    if (!lcAbbruch)
                    {
                        // An employee not liable for QST is only kept in a monthly run when the
                        // exit reason is ordinary. In every other run type the flag is left
                        // unchanged, so those runs still continue.
                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt)
                        {
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.AustrittUnternehmen)
                                {
                                    lcAbbruch = false;
                                }
                                else
                                {
                                    lcAbbruch = true;
                                }
                            }
                        }
                    }

                    if (!lcAbbruch)
                    {
                        // A missing or zero municipality number is not usable for the canton
                        // lookup, so the calculation stops.
                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr == null
                                    || pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr == 0)
                        {
                            lcAbbruch = true;
                        }
                    }

                    //Kanton Ermitteln
                    if (!lcAbbruch)
                    {
                        // An explicit canton on the employee wins over the canton derived from the
                        // municipality number.
                        if (!string.IsNullOrEmpty(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD))
                        {
                            // The explicit canton is taken as stored; the municipality number then
                            // only has to pass the non-zero check above.
                            lcQSTKantonCD = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD;
                        }
                        else
                        {
                            // The municipality table lives in the system database, so a separate
                            // short-lived context is opened just for this lookup.
                            using (AOSystemContextCore context = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                            {
                                // Makes sure the system connection is open before the municipality
                                // query runs.
                                AOSystemContextCore.CheckDbConnectionOpen(context);

                                // GetValueOrDefault cannot hit the null case here, because the
                                // check above already rejected a null or zero municipality number.
                                ASYMOStrukGemeinde? lcStrukGemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(context, new ASYMOStrukGemeinde()
                                {
                                    GemeindeNr = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault()
                                });
                                if (lcStrukGemeinde != null)
                                {
                                    // The municipality's canton code is used from here on wherever
                                    // lcQSTKantonCD appears.
                                    lcQSTKantonCD = lcStrukGemeinde.KantonCD;
                                }
                                else
                                {
                                    // When the municipality is unknown, the canton stays empty and
                                    // the run aborts, because the tenant settings are keyed by
                                    // canton.
                                    lcQSTKantonCD = string.Empty;

                                    lcAbbruch = true;
                                }
                            }
                        }
                    }

                    if (!lcAbbruch)
                    {
                        // Tenant settings are looked up for the global calendar year, not for the
                        // year of the payroll header.
                        lcLOMandantQST = AMADBLOMandantQST.SelectOne(pContextMandantLohn, new AMAMOLOMandantQST() { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAMQQSTKantonCD = lcQSTKantonCD });
                        // With no tenant QST row for this canton in the global year, the run
                        // aborts. Every later step reads wage types, model and church-tax settings
                        // from this row.
                        if (lcLOMandantQST == null)
                        {
                            lcAbbruch = true;
                        }
                    }

                    if (!lcAbbruch)
                    {
                        //QST Beitrag Lohnart
                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                        {
                            // The procedure and the rate type choose between the automatic and the
                            // manual wage type. QST_CodeMax always uses the automatic one.
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle)
                            {
                                // GetValueOrDefault turns a missing tenant setting into wage type
                                // 0, which is then passed to GetLohnart unchanged.
                                lcQSTBeitragZeileLohnartNr = lcLOMandantQST.AMAMQAutoErmittlungLANr.GetValueOrDefault();
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.ManuelleErfassung)
                            {
                                // Manual rate entry uses the tenant's manual wage type. With
                                // Korrektur set, the existing line is edited later instead of a
                                // new one being created.
                                lcQSTBeitragZeileLohnartNr = lcLOMandantQST.AMAMQManuelleErfassungLANr.GetValueOrDefault();

                                if (pStrukINQSTBetragBerechnung.Korrektur)
                                {
                                    lcKorrekturHand = true;
                                }
                            }
                        }
                        else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                        {
                            // Predefined categories always use the automatic wage type, whatever
                            // their rate type.
                            lcQSTBeitragZeileLohnartNr = lcLOMandantQST.AMAMQAutoErmittlungLANr.GetValueOrDefault();
                        }
                        else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                        {
                            lcQSTBeitragZeileLohnartNr = lcLOMandantQST.AMAMQManuelleErfassungLANr.GetValueOrDefault();

                            if (pStrukINQSTBetragBerechnung.Korrektur)
                            {
                                lcKorrekturHand = true;
                            }
                        }

                        // The tax line's wage type definition also supplies the wage type numbers
                        // of the four bases: BerechnungsLohnLANr, SatzEinkommenLANr,
                        // SBPeriodischLANr and SBAperiodischLANr. Those numbers drive both the
                        // sums and the new bases.
                        lcQSTBeitragZeileLohnart = GetLohnart(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, lcQSTBeitragZeileLohnartNr);

                        // The correction wage type is resolved here but is not used further in
                        // this method.
                        lcQSTKorrekturLohnartNr = lcLOMandantQST.AMAMQKorrekturLANr.GetValueOrDefault();

                        //QST Korrektur Lohnart
                        lcQSTKorrekturZeileLohnart = GetLohnart(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, lcQSTKorrekturLohnartNr);
                    }

                    if (!lcAbbruch)
                    {
                        // A carnet run is settled against the period of the exit date, not against
                        // the period of the header.
                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                        {
                            // The input's exit date picks the period. GetValueOrDefault turns a
                            // missing exit date into year 1, month 1 for this lookup.
                            lcAMOAbrechnungsPeriode = GetAbrechnungsPeriode(pContextMandantLohn, pStrukINQSTBetragBerechnung.Austritt.GetValueOrDefault().Year
                                                                                                        , pStrukINQSTBetragBerechnung.Austritt.GetValueOrDefault().Month);
                        }

                        // Monthly runs take the start date as of the header period end.
                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                        {
                            lcStartDatum = AOLOTools.StartDatumFuerQSTBerechnungErmitteln(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter
                                                                                                , pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault());
                        }
                        else if (lcAMOAbrechnungsPeriode != null)
                        {
                            // After-exit runs with a found exit period take it as of the exit
                            // period end, so the window can lie in an earlier year than the
                            // header.
                            lcStartDatum = AOLOTools.StartDatumFuerQSTBerechnungErmitteln(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter
                                                                                                , lcAMOAbrechnungsPeriode.AMAKJJahr, lcAMOAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault());
                        }
                        else
                        {
                            // Fallback when no exit period was found: the header period is used as
                            // in a monthly run.
                            lcStartDatum = AOLOTools.StartDatumFuerQSTBerechnungErmitteln(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter
                                                                                                , pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault());
                        }

                        // Month SV days are always counted over the header period, also in
                        // after-exit runs.
                        lcSVTageMonat = AOLOTools.CalcSVTageMonat(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault()
                                    , pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault());

                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                        {
                            // The default is a full year of SV days when no exit period is found.
                            lcSVTageAustritt = 360;

                            if (lcAMOAbrechnungsPeriode != null)
                            {
                                // Counted from the QST start to the exit period end; this is the
                                // projection divisor of after-exit runs.
                                lcSVTageAustritt = AOLOTools.CalcSVTageJahr(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, lcStartDatum.GetValueOrDefault()
                                            , lcAMOAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault());
                            }

                            if (lcAMOAbrechnungsPeriode != null)
                            {
                                // Key object for the payslip query: exit period year and ID, plus
                                // the employee.
                                AMAMOLOLohndatenMitarbeiter lcLohnabrechnungVJ = new AMAMOLOLohndatenMitarbeiter();
                                lcLohnabrechnungVJ.AMAKJJahr = lcAMOAbrechnungsPeriode.AMAKJJahr;
                                lcLohnabrechnungVJ.AMAAPPeriodeID = lcAMOAbrechnungsPeriode.AMAAPPeriodeID;
                                lcLohnabrechnungVJ.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                                // The most recent payslip in the exit period supplies the old values
                                // for the correction record built further down.
                                lcLOLohndatenMitarbeiterOLD = AMADBLOLohndatenMitarbeiter.SelectNeusteLohnabrechnungInPeriode(pContextMandantLohn, lcLohnabrechnungVJ);
                            }
                        }

                        // Counted to the header period end in every run type. In after-exit runs
                        // this value still scales the minimum tax and feeds the MED projection.
                        lcSVTageJahr = AOLOTools.CalcSVTageJahr(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, lcStartDatum.GetValueOrDefault()
                                    , pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault());

                        // Previous-year SV days are always computed up to 31 December of the year
                        // before the header year.
                        int lcVorjahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr - 1;
                        // The previous year's window always ends on 31 December of the header year
                        // minus one.
                        DateTime lcVorjahrDatumBis = new DateTime(lcVorjahr, 12, 31);

                        // Start date within the previous year, computed the same way as
                        // lcStartDatum but as of that 31 December.
                        lcStartDatumVorjahr = AOLOTools.StartDatumFuerQSTBerechnungErmitteln(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, lcVorjahr, lcVorjahrDatumBis);

                        // Stored on the record only. The previous-year Swiss-day apportionment
                        // uses the month of lcStartDatumVorjahr instead of this count.
                        lcSVTageVorJahr = AOLOTools.CalcSVTageJahr(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, lcStartDatumVorjahr.GetValueOrDefault(), lcVorjahrDatumBis);
                    }

                    //QST Code
                    if (!lcAbbruch)
                    {
                        // The QST code stays empty for open categories and for Code_TaxInHouse. An
                        // empty code skips every code-keyed cumulative sum and sets the rate to 0.
                        lcQSTCode = string.Empty;

                        // Standard code procedure: the code is taken from the QST master data as
                        // stored, with no suffix.
                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                        {
                            lcQSTCode = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTCode;
                        }
                        else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                        {
                            // The code suffix comes from the canton's confession mapping for the
                            // year. For example HE plus the suffix gives the full code.
                            lcQSTCodeZusatz = AOUTools.SetQSTKonfession(pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr
                                                                   , lcQSTKantonCD, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKonfession.GetValueOrDefault());

                            // Only these two categories get a code here; any other predefined
                            // category leaves it empty.
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTKategorie.VRHonorarWohnsitzAusland)
                            {
                                lcQSTCode = "HE" + lcQSTCodeZusatz;
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTKategorie.GeldwertLeistungWohnsitzAusland)
                            {
                                lcQSTCode = "ME" + lcQSTCodeZusatz;
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTKategorie.Sondervereinbarung)
                            {
                                // The code stays empty for this category, and the rate is forced
                                // to 0 further down.
                                lcQSTCode = string.Empty;
                            }
                        }
                        else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                        {
                            // Open categories carry no tariff code. Their rate comes from the
                            // manual percentage or from the existing line.
                            lcQSTCode = string.Empty;
                        }
                    }

                    // A non-annual model ends in the else branch of this block by setting
                    // lcAbbruch. That also stops the line and base block, the after-exit
                    // correction and the church tax.
                    if (!lcAbbruch)
                    {
                        // Only the annual model is handled here. Any other tenant model sets
                        // lcAbbruch, and then no lines or bases are created.
                        if (lcLOMandantQST.AMAMQBerechnungsModellTyp == (int)AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Jahresmodell)
                        {
                            //QST Berechnungsbasis
                            lcBerechnungBasis = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null
                                                        && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                                        && x.Lohnart.AMALAQSTPflichtig == true)).Sum(s => s.AMALLBetrag));

                            #region Basen in bisheriger Abrechnung
                            // Wage type under which QST wage bases are stored. The same number is
                            // used for the period sum, the cumulative sum, the MED sum and the
                            // settlement input.
                            int lcQSTLohnLANr = lcQSTBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();

                            // Reset so that, with an empty code, the earlier-runs share of the
                            // period stays 0.
                            lcQSTLohnPeriode = 0;
                            // Without a code there is no code-keyed sum, so the period figure is
                            // then only this run's basis.
                            if (!string.IsNullOrEmpty(lcQSTCode))
                            {
                                // This sums only the bases already booked in the current period,
                                // because earlier runs of the same period add to the period
                                // income.
                                lcQSTLohnPeriode = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID
                                                            , pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID
                                                            , pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, lcQSTKantonCD, lcQSTCode
                                                            , lcQSTLohnLANr);
                            }

                            // The cumulative window runs from the month of the QST start date to
                            // the current period.
                            int lcVonPeriodNr = lcStartDatum.Value.Month;
                            // In monthly runs the window ends at the header period.
                            int lcBisPeriodNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;

                            lcIstJahreswechsel = false;

                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                            {
                                // When the start date lies in an earlier year, the window is
                                // closed at period 12 of that year.
                                if (lcStartDatum.Value.Year != pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr)
                                {
                                    // Closing the window at 12 sums the rest of the start year.
                                    // The flag is passed on to the highest-run-number sums below.
                                    lcBisPeriodNr = 12;
                                    lcIstJahreswechsel = true;
                                }
                            }

                            lcQSTLohnLANr = lcQSTBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();

                            // Stays 0 without a code, so the cumulative QST wage is then this
                            // run's basis plus corrections.
                            decimal? lcQSTLohnKumBisher = 0;
                            if (!string.IsNullOrEmpty(lcQSTCode))
                            {
                                // Sums the stored QST wage bases of this employee, canton and code
                                // from lcVonPeriodNr to lcBisPeriodNr in the start year. For
                                // example, a start in March and header period 6 sum periods 3 to
                                // 6.
                                lcQSTLohnKumBisher = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID
                                                            , lcStartDatum.Value.Year, lcVonPeriodNr
                                                            , lcBisPeriodNr, lcQSTKantonCD, lcQSTCode
                                                            , lcQSTLohnLANr);
                            }

                            // The correction query gets the same year, window, canton and code as
                            // the cumulative sum, plus the correction mode flag and the caller's
                            // correction list, so its totals refer to the same periods.
                            AALStrukQSTSummenKorrekturenIN lcQSTSummenKorrekturenIN = new AALStrukQSTSummenKorrekturenIN();

                            lcQSTSummenKorrekturenIN.Jahr = lcStartDatum.Value.Year;
                            lcQSTSummenKorrekturenIN.MitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                            lcQSTSummenKorrekturenIN.VonPeriodeID = lcVonPeriodNr;
                            lcQSTSummenKorrekturenIN.BisPeriodeID = lcBisPeriodNr;
                            lcQSTSummenKorrekturenIN.QSTKantonCD = lcQSTKantonCD;
                            lcQSTSummenKorrekturenIN.QSTCode = lcQSTCode;
                            lcQSTSummenKorrekturenIN.KorrekturModus = pStrukINQSTBetragBerechnung.Korrektur;
                            lcQSTSummenKorrekturenIN.ListQSTKorrektur = pStrukINQSTBetragBerechnung.ListQSTKorrektur;

                            // Corrections in the window supply old and new wage and tax totals.
                            // These are swapped into the cumulative values below so that corrected
                            // periods are not counted twice.
                            AALStrukQSTSummenKorrekturenOUT lcQSTSummenKorrekturenOUT = GetQSTSummenKorrkturen(pContextMandantLohn, lcQSTSummenKorrekturenIN);
                            #endregion

                            #region CH Tage
                            // For carnet runs, the Swiss working days of the exit period are added
                            // to the shared day list so that the apportionment below can find
                            // them.
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && lcAMOAbrechnungsPeriode != null)
                            {
                                // Sums effective and maximum Swiss working days of the exit period
                                // only, since the from-period and to-period are the same.
                                AALStrukQSTKumuliertAnzahlArbeitstageCH? lcAnzahlTage = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, lcAMOAbrechnungsPeriode.AMAKJJahr, lcAMOAbrechnungsPeriode.AMAAPPeriodeID, lcAMOAbrechnungsPeriode.AMAAPPeriodeID
                                                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                if (lcAnzahlTage != null)
                                {
                                    // An entry is added only when at least one of the two counts
                                    // is positive.
                                    if (lcAnzahlTage.AnzahlEffArbeitstage > 0 || lcAnzahlTage.AnzahlMaxArbeitstage > 0)
                                    {
                                        AALStrukQSTMitarbeiterAnzahlTage lcAnzahlTageMitarbeiter = new AALStrukQSTMitarbeiterAnzahlTage();

                                        lcAnzahlTageMitarbeiter.AnzahlEffektiveTage = lcAnzahlTage.AnzahlEffArbeitstage;
                                        lcAnzahlTageMitarbeiter.AnzahlTageMax = lcAnzahlTage.AnzahlMaxArbeitstage;
                                        lcAnzahlTageMitarbeiter.MitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                                        // The day list belongs to the caller's input object and
                                        // can be shared across employees. Entries are matched by
                                        // employee ID.
                                        if (pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage == null)
                                        {
                                            pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage = new List<AALStrukQSTMitarbeiterAnzahlTage>();
                                        }

                                        // Add puts the entry at the end. List.Find below returns
                                        // the first entry for this employee, so an older entry
                                        // already in the list for the same ID is the one used.
                                        pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Add(lcAnzahlTageMitarbeiter);
                                    }
                                }
                            }

                            // Apportionment runs only when the input carries day data for this
                            // employee. In monthly runs that data comes entirely from the caller.
                            if (pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage != null
                                && pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Count > 0)
                            {
                                AALStrukQSTMitarbeiterAnzahlTage? lcAnzahlTageMitarbeiter = pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Find(
                                                            f => f.MitarbeiterID == pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);

                                if (lcAnzahlTageMitarbeiter != null)
                                {
                                    // Sum of this run's QST-liable gross and allowance lines that
                                    // are marked for apportionment by the current month.
                                    decimal? lcLohnChTageAktuellerMonat = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null
                                                            && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                                            && x.Lohnart.AMALAQSTPflichtig == true
                                                            && x.Lohnart.AMALAQSTAusscheidungAuslandtageTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTAusscheidungAuslandtageTyp.AktuellerMonat)).Sum(s => s.AMALLBetrag));

                                    // Both counts must be present; otherwise the basis keeps its
                                    // plain sum and no Swiss-day values are recorded.
                                    if (lcAnzahlTageMitarbeiter.AnzahlTageMax != null && lcAnzahlTageMitarbeiter.AnzahlEffektiveTage != null)
                                    {
                                        int lcAnzahlEffektiveTage = lcAnzahlTageMitarbeiter.AnzahlEffektiveTage.GetValueOrDefault();
                                        int lcAnzahlMaxTageMonat = lcAnzahlTageMitarbeiter.AnzahlTageMax.GetValueOrDefault();

                                        // Zero maximum days means no Swiss share, so both the
                                        // month wage and the whole basis are set to 0.
                                        if (lcAnzahlMaxTageMonat == 0)
                                        {
                                            // A basis of 0 also zeroes this run's share of the
                                            // cumulative QST wage and the church-tax basis. The
                                            // Swiss-day trace fields then stay null.
                                            lcLohnChTageAktuellerMonat = 0;
                                            lcBerechnungBasis = 0;
                                        }
                                        else if (lcAnzahlMaxTageMonat > 0)
                                        {
                                            // The month wage is prorated by the effective Swiss
                                            // days. For example 9000 / 22 * 11 = 4500.
                                            lcLohnChTageAktuellerMonat = lcLohnChTageAktuellerMonat / lcAnzahlMaxTageMonat * lcAnzahlEffektiveTage;

                                            //SBEinkommen Prozent
                                            decimal? lcLohnSBeinkommenAuslandtageProzent = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null
                                                   && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                                   && x.Lohnart.AMALAQSTPflichtig == true
                                                   && x.Lohnart.AMALAQSTAusscheidungAuslandtageTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTAusscheidungAuslandtageTyp.AktuellesJahr)).Sum(s => s.AMALLBetrag));

                                            // Running total of the current-year shares of all
                                            // items in this run.
                                            decimal lcSBeinkommenAuslandtage = 0;
                                            int lcProzenTageInMonat = 0;
                                            int lcMaxTageInMonat = 0;

                                            // Percent-apportioned items are only processed when
                                            // any such amount exists in this run.
                                            if (lcLohnSBeinkommenAuslandtageProzent != 0)
                                            {
                                                // The new list holds the same line objects as the
                                                // input, so the write-back below changes the
                                                // caller's lines.
                                                List<AMAMOLOLohndatenLA>? lcListLOLohndatenLA = new List<AMAMOLOLohndatenLA>(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null
                                                        && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                                        && x.Lohnart.AMALAQSTPflichtig == true
                                                        && x.Lohnart.AMALAQSTAusscheidungAuslandtageTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTAusscheidungAuslandtageTyp.AktuellesJahr)));

                                                if (lcListLOLohndatenLA != null && lcListLOLohndatenLA.Count > 0)
                                                {
                                                    AALStrukQSTKumuliertAnzahlArbeitstageCH? lcLOArbeitstageInMonat = null;

                                                    if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                    {
                                                        // Monthly runs count Swiss days from the window
                                                        // start month to the header period, in the header
                                                        // year.
                                                        lcLOArbeitstageInMonat = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, lcVonPeriodNr
                                                                , pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                                    }
                                                    else
                                                    {
                                                        // After-exit runs count the Swiss days in the exit
                                                        // period's year, from the window start month to the
                                                        // exit period.
                                                        lcLOArbeitstageInMonat = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, lcAMOAbrechnungsPeriode.AMAKJJahr, lcVonPeriodNr
                                                                , lcAMOAbrechnungsPeriode.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                                    }

                                                    // Apportionment needs both effective and maximum
                                                    // days greater than 0. Otherwise this share stays 0.
                                                    if (lcLOArbeitstageInMonat != null && lcLOArbeitstageInMonat.AnzahlEffArbeitstage > 0 && lcLOArbeitstageInMonat.AnzahlMaxArbeitstage > 0)
                                                    {
                                                        // Cumulative effective Swiss days; the numerator of
                                                        // each item's share.
                                                        lcProzenTageInMonat = lcLOArbeitstageInMonat.AnzahlEffArbeitstage;

                                                        lcMaxTageInMonat = lcLOArbeitstageInMonat.AnzahlMaxArbeitstage;

                                                        decimal? lcSBeinkommenAuslandtageFromGeneration = 0;
                                                        foreach (var lcLOLohndatenLA in lcListLOLohndatenLA)
                                                        {
                                                            decimal lcSBLohnBetragInMonat = 0;

                                                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                            {
                                                                // Amount already booked for this wage type from the
                                                                // window start to the header period. Together with
                                                                // this run's amount it forms the year-to-date total
                                                                // that is apportioned.
                                                                lcSBLohnBetragInMonat = AMADBLOLohndatenLA.SumQSTBetrag(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, lcVonPeriodNr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID
                                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcLOLohndatenLA.AMALALohnartNr);
                                                            }
                                                            else
                                                            {
                                                                lcSBLohnBetragInMonat = AMADBLOLohndatenLA.SumQSTBetrag(pContextMandantLohn, lcAMOAbrechnungsPeriode.AMAKJJahr, lcVonPeriodNr, lcAMOAbrechnungsPeriode.AMAAPPeriodeID
                                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcLOLohndatenLA.AMALALohnartNr);
                                                            }

                                                            // The year-to-date amount plus the current amount is
                                                            // prorated by days. For example (6000 + 2000) / 20 *
                                                            // 15 = 6000.
                                                            lcSBeinkommenAuslandtageFromGeneration = (lcSBLohnBetragInMonat + lcLOLohndatenLA.AMALLBetrag) / lcMaxTageInMonat * lcProzenTageInMonat;

                                                            decimal lcSBLohnBetragAuslandtageInMonat = 0;

                                                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                            {
                                                                // Share already apportioned for this wage type in
                                                                // the same window, as returned by
                                                                // SumQSTAuscheidungAuslandtage.
                                                                lcSBLohnBetragAuslandtageInMonat = AMADBLOLohndatenLA.SumQSTAuscheidungAuslandtage(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, lcVonPeriodNr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID
                                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcLOLohndatenLA.AMALALohnartNr);
                                                            }
                                                            else
                                                            {
                                                                lcSBLohnBetragAuslandtageInMonat = AMADBLOLohndatenLA.SumQSTAuscheidungAuslandtage(pContextMandantLohn, lcAMOAbrechnungsPeriode.AMAKJJahr, lcVonPeriodNr, lcAMOAbrechnungsPeriode.AMAAPPeriodeID
                                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcLOLohndatenLA.AMALALohnartNr);
                                                            }

                                                            // What was already apportioned in earlier runs is
                                                            // subtracted, so each run adds only the new share.
                                                            // With 4000 earlier, the example above leaves 2000.
                                                            lcSBeinkommenAuslandtageFromGeneration = lcSBeinkommenAuslandtageFromGeneration - lcSBLohnBetragAuslandtageInMonat;

                                                            // The apportioned share is written back to the input
                                                            // line, so the caller's line data changes here.
                                                            lcLOLohndatenLA.AMALLQSTLohnAusscheidungAuslandtage = lcSBeinkommenAuslandtageFromGeneration;

                                                            // A share can be negative when earlier runs
                                                            // apportioned more than the new year-to-date share;
                                                            // it then lowers the basis.
                                                            lcSBeinkommenAuslandtage = lcSBeinkommenAuslandtage + lcSBeinkommenAuslandtageFromGeneration.GetValueOrDefault();
                                                        }
                                                    }
                                                }
                                            }

                                            //SBEinkommen Vorjahr
                                            decimal? lcLohnSBeinkommenAuslandtage = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null
                                                    && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                                    && x.Lohnart.AMALAQSTPflichtig == true
                                                    && x.Lohnart.AMALAQSTAusscheidungAuslandtageTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTAusscheidungAuslandtageTyp.Vorjahr)).Sum(s => s.AMALLBetrag));

                                            // Fixed at 0 here, so the previous-year share starts
                                            // as the plain sum of the previous-year items.
                                            decimal lcOtherCodeSBEinkommenAuslandtage = 0;
                                            decimal lcLohnSBeinkommenAuslandtageAnteil = lcLohnSBeinkommenAuslandtage.GetValueOrDefault() + lcOtherCodeSBEinkommenAuslandtage;

                                            int lcEffAnzahlTageFromMonat = 0;
                                            int lcMaxAnzahlTageFromMonat = 0;

                                            // Previous-year items are prorated by the Swiss days
                                            // from the previous-year start month to December.
                                            if (lcLohnSBeinkommenAuslandtageAnteil != 0)
                                            {
                                                // Both run types query the same previous-year
                                                // window: header year minus one, from the
                                                // previous-year start month to 12.
                                                if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                {
                                                    AALStrukQSTKumuliertAnzahlArbeitstageCH? lcLOArbeitstage = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr - 1
                                                        , lcStartDatumVorjahr.Value.Month, 12
                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);

                                                    // Without positive day counts the previous-year
                                                    // items count in full, unapportioned.
                                                    if (lcLOArbeitstage != null && lcLOArbeitstage.AnzahlEffArbeitstage > 0 && lcLOArbeitstage.AnzahlMaxArbeitstage > 0)
                                                    {
                                                        lcEffAnzahlTageFromMonat = lcLOArbeitstage.AnzahlEffArbeitstage;

                                                        lcMaxAnzahlTageFromMonat = lcLOArbeitstage.AnzahlMaxArbeitstage;

                                                        // For example 12000 / 240 * 180 = 9000.
                                                        lcLohnSBeinkommenAuslandtageAnteil = lcLohnSBeinkommenAuslandtageAnteil / lcMaxAnzahlTageFromMonat * lcEffAnzahlTageFromMonat;
                                                    }
                                                }
                                                else
                                                {
                                                    AALStrukQSTKumuliertAnzahlArbeitstageCH? lcLOArbeitstage = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr - 1
                                                        , lcStartDatumVorjahr.Value.Month, 12
                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);

                                                    if (lcLOArbeitstage != null && lcLOArbeitstage.AnzahlEffArbeitstage > 0 && lcLOArbeitstage.AnzahlMaxArbeitstage > 0)
                                                    {
                                                        lcEffAnzahlTageFromMonat = lcLOArbeitstage.AnzahlEffArbeitstage;

                                                        lcMaxAnzahlTageFromMonat = lcLOArbeitstage.AnzahlMaxArbeitstage;

                                                        lcLohnSBeinkommenAuslandtageAnteil = lcLohnSBeinkommenAuslandtageAnteil / lcMaxAnzahlTageFromMonat * lcEffAnzahlTageFromMonat;
                                                    }
                                                }
                                            }

                                            // When day data exists, the basis is replaced by the
                                            // sum of the three Swiss shares, rounded. Without day
                                            // data the plain sum from above stays.
                                            lcBerechnungBasis = AOUTools.Rundung(lcLohnChTageAktuellerMonat.GetValueOrDefault() + lcSBeinkommenAuslandtage + lcLohnSBeinkommenAuslandtageAnteil);

                                            // These values are only copied into the QST record for
                                            // traceability. They do not feed the tax amount.
                                            lcLohnAktuellerMonatCHTage = lcLohnChTageAktuellerMonat;
                                            // The recorded current-month counts are those of the
                                            // input's day entry, not cumulative counts.
                                            lcAktuellerMonatEffCHTage = lcAnzahlEffektiveTage;
                                            lcAktuellerMonatMaxCHTage = lcAnzahlMaxTageMonat;
                                            lcLohnAktuellesJahrCHTage = lcSBeinkommenAuslandtage;
                                            // The current-year and previous-year counts stay 0
                                            // when their items were absent or the day sums were
                                            // not positive.
                                            lcAktuellesJahrEffCHTage = lcProzenTageInMonat;
                                            lcAktuellesJahrMaxCHTage = lcMaxTageInMonat;
                                            lcLohnVorjahrCHTage = lcLohnSBeinkommenAuslandtageAnteil;
                                            lcVorjahrEffCHTage = lcEffAnzahlTageFromMonat;
                                            lcVorjahrMaxCHTage = lcMaxAnzahlTageFromMonat;
                                        }
                                    }
                                }
                            }
                            #endregion

                            // Cumulative QST wage = this run + earlier bases − corrected old wage
                            // + corrected new wage. For example 5000 + 20000 − 3000 + 3500 =
                            // 25500.
                            lcQSTLohnKum = lcBerechnungBasis.GetValueOrDefault() + lcQSTLohnKumBisher.GetValueOrDefault() - lcQSTSummenKorrekturenOUT.QSTLohnAlt + lcQSTSummenKorrekturenOUT.QSTLohnNeu;
                            // The period wage adds this run to earlier runs of the same period and
                            // is used for the employment-degree derivation below.
                            lcQSTLohnPeriode = lcQSTLohnPeriode + lcBerechnungBasis.GetValueOrDefault();

                            // Hourly pay with hourly payout takes the average-hourly-rate path.
                            // Hourly pay paid monthly is treated like a monthly wage with its own
                            // degree calculation.
                            bool lcStundenlohnStundenweise = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn
                                                            && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerAuszahlung.Unregelmaessig;

                            // Hourly wage paid regularly. The degree branches treat it like a
                            // monthly wage, but with the own degree calculated from hours.
                            bool lcStundenlohnMonatlich = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn
                                                            && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerAuszahlung.Regelmaessig;

                            // Monthly wage, whatever the payout type.
                            bool lcMonatslohn = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Monatslohn;

                            #region SB Lohn periodisch
                            // Hourly-paid staff count only type 100 items as periodic. Everyone
                            // else also counts type 110.
                            if (lcStundenlohnStundenweise)
                            {
                                // Hourly staff paid irregularly count only the plain periodic
                                // type.
                                lcSBLohnPeriodisch = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null
                                                && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                                && x.Lohnart.AMALAQSTPflichtig == true
                                                && x.Lohnart.AMALAQSTSatzbestimmungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTSatzbestimmungsTyp.Periodisch)).Sum(s => s.AMALLBetrag));
                            }
                            else
                            {
                                // Everyone else also counts periodic replacement income.
                                lcSBLohnPeriodisch = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null
                                                && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                                && x.Lohnart.AMALAQSTPflichtig == true
                                                && (x.Lohnart.AMALAQSTSatzbestimmungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTSatzbestimmungsTyp.Periodisch
                                                    || x.Lohnart.AMALAQSTSatzbestimmungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTSatzbestimmungsTyp.PeriodischErsatzeinkuenfte))).Sum(s => s.AMALLBetrag));
                            }

                            // From start year 2021 the periodic cumulative comes from stored
                            // bases. Before that, the cumulative QST wage is used.
                            if (lcStartDatum.Value.Year >= 2021)
                            {
                                // When a known degree at another employer exists, the previous
                                // prorated cumulative is read from the QST records of the current
                                // period only.
                                if ((lcStundenlohnMonatlich || lcMonatslohn)
                                    && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true
                                    && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar == false)
                                {
                                    // Reads the VH cumulative stored on the QST records for the
                                    // header period alone, since the from-period and to-period are
                                    // the same.
                                    lcSBLohnPeriodischKum = AMADBLOLohndatenQST.SumQSTSBLohnPeriodischVHKum(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID
                                                , pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcQSTKantonCD, lcQSTCode);
                                }
                                else
                                {
                                    int lcSBPeriodischLANr = lcQSTBeitragZeileLohnart.AMALABerechnungsQSTSBPeriodischLANr.GetValueOrDefault();

                                    // Sums the stored periodic bases of the window via
                                    // SumQSTBasenHoechsteLaufNr and passes lcIstJahreswechsel
                                    // along.
                                    lcSBLohnPeriodischKum = AMADBLOLohndatenBasen.SumQSTBasenHoechsteLaufNr(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcStartDatum.Value.Year
                                                            , lcVonPeriodNr, lcBisPeriodNr, lcQSTKantonCD, lcSBPeriodischLANr, lcIstJahreswechsel);
                                }
                            }
                            else
                            {
                                // Before 2021 the periodic cumulative starts from the cumulative
                                // QST wage of earlier runs.
                                lcSBLohnPeriodischKum = lcQSTLohnKumBisher.GetValueOrDefault();
                            }
                            #endregion

                            #region SB Lohn aperiodisch
                            // Aperiodic items (300, plus 310 for non-hourly staff) are added once
                            // to the annual income, not annualised.
                            if (lcStundenlohnStundenweise)
                            {
                                lcSBLohnAperiodisch = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null
                                                && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                                && x.Lohnart.AMALAQSTPflichtig == true
                                                && x.Lohnart.AMALAQSTSatzbestimmungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTSatzbestimmungsTyp.Aperiodisch)).Sum(s => s.AMALLBetrag));
                            }
                            else
                            {
                                lcSBLohnAperiodisch = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null
                                                && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                                                && x.Lohnart.AMALAQSTPflichtig == true
                                                && (x.Lohnart.AMALAQSTSatzbestimmungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTSatzbestimmungsTyp.Aperiodisch
                                                    || x.Lohnart.AMALAQSTSatzbestimmungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartQSTSatzbestimmungsTyp.AperiodischErsatzeinkuenfte))).Sum(s => s.AMALLBetrag));
                            }

                            // Wage type number under which the aperiodic bases are stored.
                            int lcSBAperiodischLANr = lcQSTBeitragZeileLohnart.AMALABerechnungsQSTSBAperiodischLANr.GetValueOrDefault();

                            // The empty code makes this sum include aperiodic bases of every code
                            // in the canton.
                            lcSBLohnAperiodischKum = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcStartDatum.Value.Year
                                                    , lcVonPeriodNr, lcBisPeriodNr, lcQSTKantonCD, "", lcSBAperiodischLANr);
                            // This run's aperiodic amount is added, so the cumulative includes
                            // this run. For example, 1500 stored plus 500 now gives 2000.
                            lcSBLohnAperiodischKum = lcSBLohnAperiodischKum.GetValueOrDefault() + lcSBLohnAperiodisch.GetValueOrDefault();
                            #endregion

                            #region Beschäftigungsgrad & Stunden
                            // Branch order matters: hourly staff paid irregularly never reach the
                            // other-employer branches, even when they have another employment.
                            if (lcStundenlohnStundenweise)
                            {
                                // Hourly staff are annualised as average hourly rate ×
                                // STUNDENPROJAHR. For example 25 × 2160 = 54000.
                                lcStunden = STUNDENPROJAHR;

                                // Rounded before it is added to the cumulative and stored as the
                                // periodic base.
                                lcSBLohnPeriodisch = AOUTools.Rundung(lcSBLohnPeriodisch.GetValueOrDefault());
                                lcSBLohnPeriodischKum = lcSBLohnPeriodischKum.GetValueOrDefault() + lcSBLohnPeriodisch.GetValueOrDefault();

                                // Input for LohndatenQSTAnzahlStunden: the same header, employee
                                // and lines, together with the window start and the canton.
                                AALStrukINQSTAnzahlStunden lcStrukINQSTAnzahlStunden = new AALStrukINQSTAnzahlStunden();
                                lcStrukINQSTAnzahlStunden.LohndatenKopf = pStrukINQSTBetragBerechnung.LohndatenKopf;
                                lcStrukINQSTAnzahlStunden.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                                lcStrukINQSTAnzahlStunden.ListLohdatenLA = pStrukINQSTBetragBerechnung.ListLohdatenLA;
                                lcStrukINQSTAnzahlStunden.VonPeriodeID = lcVonPeriodNr;
                                lcStrukINQSTAnzahlStunden.QSTKantonCD = lcQSTKantonCD;
                                lcStrukINQSTAnzahlStunden.QSTBerechnungsModellTyp = AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Jahresmodell;

                                // A null result leaves all hour figures null, and the annual
                                // income then becomes null.
                                AALStrukOUTQSTAnzahlStunden? lcStrukOUTQSTAnzahlStunden = LohndatenQSTAnzahlStunden(pContextMandantLohn, lcStrukINQSTAnzahlStunden);
                                if (lcStrukOUTQSTAnzahlStunden != null)
                                {
                                    lcStundenansatz = lcStrukOUTQSTAnzahlStunden.Stundenansatz;
                                    lcAnzahlStundenAktuell = lcStrukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung;
                                    lcAnzahlStundenKum = lcStrukOUTQSTAnzahlStunden.AnzahlStundenKum;

                                    if (lcSBLohnPeriodischKum.HasValue)
                                    {
                                        // With zero cumulative hours, the average rate stays null,
                                        // which makes lcSBLohnJahr null and the rate-determining
                                        // income 0.
                                        if (lcAnzahlStundenKum != 0)
                                        {
                                            // For example, a cumulative 27000 over 1080 hours
                                            // gives an average rate of 25.
                                            lcGemittelterStundenansatz = lcSBLohnPeriodischKum.GetValueOrDefault() / lcAnzahlStundenKum;
                                        }
                                    }
                                }

                                // For example, 25 × 2160 + 2000 aperiodic = 56000. A null average
                                // makes the whole expression null.
                                lcSBLohnJahr = lcGemittelterStundenansatz * lcStunden.GetValueOrDefault() + lcSBLohnAperiodischKum.GetValueOrDefault();
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true
                                        && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar == true)
                            {
                                //Weitere Beschäftigung, Arbeitspensum nicht bestimmbar
                                AALStrukQSTTarifErmittlung_OUT? lcTarifMED = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN()
                                {
                                    Kalenderjahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr,
                                    KantonCD = lcQSTKantonCD,
                                    QSTCode = "MED",
                                    SteuerbaresEinkommen = lcQSTLohnKum
                                });

                                // The MED tariff is looked up with the cumulative QST wage as
                                // taxable income. A null result leaves rate and minimum at 0.
                                if (lcTarifMED != null)
                                {
                                    // These values can be overwritten later by the code tariff
                                    // lookup when a code exists and that lookup returns a result.
                                    lcQSTSatz = Convert.ToDecimal(lcTarifMED.SteuerProzent);
                                    lcQSTMindeststeuerBetrag = lcTarifMED.SteuerBetrag;
                                }

                                decimal lcMindeststeuerJahr = 0;
                                if (lcQSTMindeststeuerBetrag > 0)
                                {
                                    // The monthly minimum tax is scaled to the SV days. For
                                    // example 20 × 12 / 360 × 180 = 120.
                                    lcMindeststeuerJahr = lcQSTMindeststeuerBetrag * 12;
                                    // Rounded to 4 decimals, away from zero, and then compared
                                    // with the MED cumulative below.
                                    lcMindeststeuerJahr = Math.Round(lcMindeststeuerJahr / 360 * lcSVTageJahr, 4, MidpointRounding.AwayFromZero);
                                }

                                // The empty code makes this sum include MED bases across codes.
                                decimal? lcQSTLohnKumMED = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcStartDatum.Value.Year
                                                        , lcVonPeriodNr, lcBisPeriodNr, lcQSTKantonCD, "", lcQSTLohnLANr);
                                // Applies the same correction adjustment as the cumulative QST
                                // wage, but to the sum taken across codes.
                                lcQSTLohnKumMED = lcBerechnungBasis.GetValueOrDefault() + lcQSTLohnKumMED.GetValueOrDefault() - lcQSTSummenKorrekturenOUT.QSTLohnAlt + lcQSTSummenKorrekturenOUT.QSTLohnNeu;

                                // The annual income uses the cumulative wage only while it exceeds
                                // the scaled minimum tax. Otherwise the minimum is annualised.
                                if (lcQSTLohnKumMED > lcMindeststeuerJahr)
                                {
                                    // For example 30000 / 180 × 360 = 60000. With 0 SV days, the
                                    // cumulative is used unprojected.
                                    if (lcSVTageJahr > 0)
                                    {
                                        lcSBLohnJahr = lcQSTLohnKumMED / lcSVTageJahr * APPERIODEINJAHR;
                                    }
                                    else
                                    {
                                        lcSBLohnJahr = lcQSTLohnKumMED;
                                    }
                                }
                                else
                                {
                                    if (lcSVTageJahr > 0)
                                    {
                                        // For example, a minimum of 120 over 180 SV days gives 120
                                        // / 180 × 360 = 240.
                                        lcSBLohnJahr = lcMindeststeuerJahr / lcSVTageJahr * 360;
                                    }
                                    else
                                    {
                                        lcSBLohnJahr = lcMindeststeuerJahr;
                                    }
                                }

                                // This branch does no degree scaling. The cumulative just adds
                                // this run's unrounded periodic sum.
                                lcSBLohnPeriodischKum = lcSBLohnPeriodischKum.GetValueOrDefault() + lcSBLohnPeriodisch.GetValueOrDefault();
                            }
                            else
                            {
                                // Without another employment none of the scalings apply, and this
                                // run's periodic wage stays unscaled.
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true)
                                {
                                    // Other employment with an unknown additional workload: the
                                    // periodic wage is scaled to a degree of 100 %.
                                    if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == (int)AMAMOLOMitarbeiterQST.AMAMOEnumWeitereAGErsatzeinkuenfteTyp.WeitereAGZusaetzlichesPensumNichtBekannt)
                                    {
                                        if (lcStundenlohnMonatlich)
                                        {
                                            // Monthly-paid hourly staff get their own degree
                                            // calculated from their hours in the header period,
                                            // and its hour figures are also kept for the record.
                                            AALStrukOUTQSTBeschaegtigungsgrad? lcStrukOUTBeschaeftigungsgrad = LohndatenQSTEigenerBGBerechnen(pContextMandantLohn, lcQSTKantonCD, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung, lcSVTageMonat);
                                            // Without a result or hour data the own degree stays
                                            // null, and null > 0 is false, so the scaling below is
                                            // skipped.
                                            if (lcStrukOUTBeschaeftigungsgrad != null && lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden != null)
                                            {
                                                lcStunden = lcStrukOUTBeschaeftigungsgrad.MonatsArbeitszeit;
                                                lcStundenansatz = lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden.Stundenansatz;
                                                lcAnzahlStundenAktuell = lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung;
                                                lcAnzahlStundenKum = lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenKum;
                                                lcBeschaeftigungsGradAktuell = lcStrukOUTBeschaeftigungsgrad.BeschaeftigungsGradAktuell;
                                            }
                                        }
                                        else
                                        {
                                            // Other staff use the degree stored in the QST master
                                            // data. A missing value counts as 0 and skips the
                                            // scaling.
                                            lcBeschaeftigungsGradAktuell = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQBeschaeftigungsGrad.GetValueOrDefault();
                                        }

                                        // Full-time scaling applies only with a positive own
                                        // degree. For example cumulative 3000 at 60 % gives 3000 /
                                        // 60 × 100 = 5000.
                                        if (lcBeschaeftigungsGradAktuell > 0)
                                        {
                                            lcBeschaeftigungsGradTotal = BERECHNUNGSBASIS_QST;
                                            // For example, an own degree of 60 leaves 100 − 60 =
                                            // 40 for the other employers.
                                            lcBeschaeftigungsGradWeitere = lcBeschaeftigungsGradTotal - lcBeschaeftigungsGradAktuell;

                                            lcSBLohnPeriodischVH = lcSBLohnPeriodisch;
                                            // The VH cumulative is the cumulative read above plus
                                            // this run's periodic wage, and it is the amount that
                                            // gets scaled.
                                            lcSBLohnPeriodischVHKum = lcSBLohnPeriodischKum + lcSBLohnPeriodisch;

                                            lcSBLohnPeriodisch = lcSBLohnPeriodischVHKum.GetValueOrDefault() / lcBeschaeftigungsGradAktuell * lcBeschaeftigungsGradTotal;
                                        }
                                    }
                                    else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == (int)AMAMOLOMitarbeiterQST.AMAMOEnumWeitereAGErsatzeinkuenfteTyp.WeitereAGBeschaeftigungsgradBekannt)
                                    {
                                        if (lcStundenlohnMonatlich)
                                        {
                                            AALStrukOUTQSTBeschaegtigungsgrad? lcStrukOUTBeschaeftigungsgrad = LohndatenQSTEigenerBGBerechnen(pContextMandantLohn, lcQSTKantonCD, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung, lcSVTageMonat);
                                            if (lcStrukOUTBeschaeftigungsgrad != null && lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden != null)
                                            {
                                                lcStunden = lcStrukOUTBeschaeftigungsgrad.MonatsArbeitszeit;
                                                lcStundenansatz = lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden.Stundenansatz;
                                                lcAnzahlStundenAktuell = lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung;
                                                lcAnzahlStundenKum = lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenKum;
                                                lcBeschaeftigungsGradAktuell = lcStrukOUTBeschaeftigungsgrad.BeschaeftigungsGradAktuell;
                                            }
                                        }
                                        else
                                        {
                                            lcBeschaeftigungsGradAktuell = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQBeschaeftigungsGrad.GetValueOrDefault();
                                        }

                                        // The other employers' total degree comes from the master
                                        // data. A value of 0 or a missing value skips the scaling.
                                        lcBeschaeftigungsGradWeitere = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGTotalBeschGrad.GetValueOrDefault();

                                        // Scaling needs both degrees greater than 0. For example
                                        // 3000 / 50 × (50 + 30) = 4800.
                                        if (lcBeschaeftigungsGradAktuell > 0 && lcBeschaeftigungsGradWeitere > 0)
                                        {
                                            lcBeschaeftigungsGradTotal = lcBeschaeftigungsGradAktuell + lcBeschaeftigungsGradWeitere;

                                            lcSBLohnPeriodischVH = lcSBLohnPeriodisch;
                                            lcSBLohnPeriodischVHKum = lcSBLohnPeriodischKum + lcSBLohnPeriodisch;

                                            lcSBLohnPeriodisch = lcSBLohnPeriodischVHKum.GetValueOrDefault() / lcBeschaeftigungsGradAktuell * lcBeschaeftigungsGradTotal;
                                        }
                                    }
                                    else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == (int)AMAMOLOMitarbeiterQST.AMAMOEnumWeitereAGErsatzeinkuenfteTyp.WeitereAGBruttolohnsummeBekannt)
                                    {
                                        if (lcStundenlohnMonatlich)
                                        {
                                            AALStrukOUTQSTBeschaegtigungsgrad? lcStrukOUTBeschaeftigungsgrad = LohndatenQSTEigenerBGBerechnen(pContextMandantLohn, lcQSTKantonCD, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung, lcSVTageMonat);
                                            if (lcStrukOUTBeschaeftigungsgrad != null && lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden != null)
                                            {
                                                lcStunden = lcStrukOUTBeschaeftigungsgrad.MonatsArbeitszeit;
                                                lcStundenansatz = lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden.Stundenansatz;
                                                lcAnzahlStundenAktuell = lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung;
                                                lcAnzahlStundenKum = lcStrukOUTBeschaeftigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenKum;
                                                lcBeschaeftigungsGradAktuell = lcStrukOUTBeschaeftigungsgrad.BeschaeftigungsGradAktuell;
                                            }
                                        }
                                        else
                                        {
                                            lcBeschaeftigungsGradAktuell = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQBeschaeftigungsGrad.GetValueOrDefault();
                                        }

                                        // Gross wage at the other employers, taken from the master
                                        // data.
                                        decimal lcWeitereAGTotalLohn = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGTotalLohn.GetValueOrDefault();

                                        // A zero period wage would divide by zero, so the
                                        // derivation from the other employer's total wage is
                                        // skipped.
                                        if (lcQSTLohnPeriode != 0)
                                        {
                                            if (lcBeschaeftigungsGradAktuell > 0 && lcWeitereAGTotalLohn > 0)
                                            {
                                                // Combined wage of this period, here and at the
                                                // other employers.
                                                decimal lcLohnTotal = lcQSTLohnPeriode + lcWeitereAGTotalLohn;

                                                // The total degree is derived from the wage ratio.
                                                // For example 50 / 4000 × (4000 + 2000) = 75, which
                                                // leaves 25 for the other employer.
                                                lcBeschaeftigungsGradTotal = lcBeschaeftigungsGradAktuell / lcQSTLohnPeriode * lcLohnTotal;
                                                lcBeschaeftigungsGradWeitere = lcBeschaeftigungsGradTotal.GetValueOrDefault() - lcBeschaeftigungsGradAktuell.GetValueOrDefault();

                                                lcSBLohnPeriodischVH = lcSBLohnPeriodisch;
                                                lcSBLohnPeriodischVHKum = lcSBLohnPeriodischKum + lcSBLohnPeriodisch;

                                                // For example, a VH cumulative of 4000 at 50 % with
                                                // a total of 75 gives 4000 / 50 × 75 = 6000.
                                                lcSBLohnPeriodisch = lcSBLohnPeriodischVHKum.GetValueOrDefault() / lcBeschaeftigungsGradAktuell * lcBeschaeftigungsGradTotal;
                                            }
                                        }
                                    }
                                }

                                // When no scaling applied, lcSBLohnPeriodisch still holds the
                                // unscaled sum of this run.
                                lcSBLohnPeriodisch = AOUTools.Rundung(lcSBLohnPeriodisch.GetValueOrDefault());

                                // Same condition as in the 2021 branch above, but with no year
                                // check, so the cumulative is rebuilt here from stored bases for
                                // every start year.
                                if ((lcStundenlohnMonatlich || lcMonatslohn)
                                    && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true
                                    && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar == false)
                                {
                                    int lcSBPeriodischLANr = lcQSTBeitragZeileLohnart.AMALABerechnungsQSTSBPeriodischLANr.GetValueOrDefault();

                                    // The cumulative is reloaded from the highest run number and
                                    // this run is added on top, so the figures from earlier
                                    // scaling are replaced.
                                    lcSBLohnPeriodischKum = AMADBLOLohndatenBasen.SumQSTBasenHoechsteLaufNr(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcStartDatum.Value.Year
                                                            , lcVonPeriodNr, lcBisPeriodNr, lcQSTKantonCD, lcSBPeriodischLANr, lcIstJahreswechsel);
                                    // For example, 12000 stored plus this run's scaled 6000 gives
                                    // 18000.
                                    lcSBLohnPeriodischKum = lcSBLohnPeriodischKum.GetValueOrDefault() + lcSBLohnPeriodisch.GetValueOrDefault();
                                }
                                else
                                {
                                    // Every other case adds this run's periodic wage to the
                                    // cumulative set earlier.
                                    lcSBLohnPeriodischKum = lcSBLohnPeriodischKum.GetValueOrDefault() + lcSBLohnPeriodisch.GetValueOrDefault();
                                }

                                //Hochrechnung auf ein Jahr
                                if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                {
                                    // This projects to a year. For example 30000 / 180 × 360 +
                                    // 2000 = 62000. With 0 SV days, the cumulative is used
                                    // unprojected.
                                    if (lcSVTageJahr > 0)
                                    {
                                        lcSBLohnJahr = lcSBLohnPeriodischKum.GetValueOrDefault() / lcSVTageJahr * 360 + lcSBLohnAperiodischKum.GetValueOrDefault();
                                    }
                                    else
                                    {
                                        lcSBLohnJahr = lcSBLohnPeriodischKum.GetValueOrDefault() + lcSBLohnAperiodischKum.GetValueOrDefault();
                                    }
                                }
                                else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittManuelleBerechnung1510)
                                {
                                    // A manual after-exit recalculation projects over the SV days
                                    // up to the exit period end. After-exit runs with any other
                                    // entitlement type match none of these branches, and the
                                    // annual income then stays null.
                                    if (lcSVTageAustritt > 0)
                                    {
                                        // For example, 24000 / 120 × 360 + 1000 = 73000.
                                        lcSBLohnJahr = lcSBLohnPeriodischKum.GetValueOrDefault() / lcSVTageAustritt * 360 + lcSBLohnAperiodischKum.GetValueOrDefault();
                                    }
                                    else
                                    {
                                        lcSBLohnJahr = lcSBLohnPeriodischKum.GetValueOrDefault() + lcSBLohnAperiodischKum.GetValueOrDefault();
                                    }
                                }
                                else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittSummiert20Tage)
                                {
                                    // The summed-after-exit variant adds only the aperiodic amount
                                    // of this run, not the aperiodic cumulative.
                                    if (lcSVTageAustritt > 0)
                                    {
                                        // For example, 10000 / 100 × 360 + 800 = 36800.
                                        lcSBLohnJahr = lcSBLohnPeriodischKum.GetValueOrDefault() / lcSVTageAustritt * 360 + lcSBLohnAperiodisch;
                                    }
                                    else
                                    {
                                        lcSBLohnJahr = lcSBLohnPeriodischKum.GetValueOrDefault() + lcSBLohnAperiodisch;
                                    }
                                }
                            }
                            #endregion

                            // The monthly rate-determining income is the annual income divided by
                            // 12. For example 62000 / 12 ≈ 5166.67 before rounding.
                            lcSatzbestimmendesEinkommen = lcSBLohnJahr / MONAT;
                            // AOUTools.Rundung receives the value, or 0 when the projection gave
                            // null.
                            lcSatzbestimmendesEinkommen = AOUTools.Rundung(lcSatzbestimmendesEinkommen.GetValueOrDefault());

                            #region QST Satz
                            // Without a code no tariff is looked up, so the minimum tax stays as
                            // set earlier, which is 0 outside the MED branch.
                            if (!string.IsNullOrEmpty(lcQSTCode))
                            {
                                AALStrukQSTTarifErmittlung_IN lcTarifErmittlungIN = new AALStrukQSTTarifErmittlung_IN();

                                // A manual recalculation after exit looks up the tariff of the
                                // year of the payslip being corrected when that payslip exists.
                                if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt
                                    && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittManuelleBerechnung1510)
                                {
                                    // Without an earlier payslip in the exit period the header
                                    // year is used.
                                    if (lcLOLohndatenMitarbeiterOLD != null)
                                    {
                                        lcTarifErmittlungIN.Kalenderjahr = lcLOLohndatenMitarbeiterOLD.AMAKJJahr;
                                    }
                                    else
                                    {
                                        lcTarifErmittlungIN.Kalenderjahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                                    }
                                }
                                else
                                {
                                    lcTarifErmittlungIN.Kalenderjahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                                }

                                lcTarifErmittlungIN.KantonCD = lcQSTKantonCD;
                                lcTarifErmittlungIN.QSTCode = lcQSTCode;
                                // The tariff is looked up with the rounded monthly
                                // rate-determining income.
                                lcTarifErmittlungIN.SteuerbaresEinkommen = lcSatzbestimmendesEinkommen.GetValueOrDefault();

                                // A null result keeps the earlier rate and minimum, which are 0
                                // unless the MED branch set them.
                                AALStrukQSTTarifErmittlung_OUT? lcTarifErmittlungOUT = AAPDBQuellensteuerTarife.SelectTarifSatz(lcTarifErmittlungIN);
                                if (lcTarifErmittlungOUT != null)
                                {
                                    lcQSTSatz = Convert.ToDecimal(lcTarifErmittlungOUT.SteuerProzent);
                                    lcQSTMindeststeuerBetrag = lcTarifErmittlungOUT.SteuerBetrag;

                                    // The tariff's monthly minimum tax is kept for the record and
                                    // scaled to the SV days of the year. For example 20 → 240 /
                                    // 360 × 270 = 180.
                                    if (lcQSTMindeststeuerBetrag > 0)
                                    {
                                        lcQSTMindeststeuerMonat = lcQSTMindeststeuerBetrag;

                                        lcQSTMindeststeuerBetrag = lcQSTMindeststeuerBetrag * 12;
                                        lcQSTMindeststeuerBetrag = Math.Round(lcQSTMindeststeuerBetrag / 360 * lcSVTageJahr, 4, MidpointRounding.AwayFromZero);
                                        // Math.Round keeps 4 decimals, and AOUTools.Rundung then
                                        // rounds the scaled amount. For example, 30 monthly gives
                                        // 360 yearly, and 360 / 360 × 90 = 90.
                                        lcQSTMindeststeuerBetrag = AOUTools.Rundung(lcQSTMindeststeuerBetrag);
                                    }
                                }
                            }
                            else
                            {
                                // An empty code means rate 0 here; a manual rate below can still
                                // replace it.
                                lcQSTSatz = 0;
                            }

                            // A manual rate overrides the tariff. In correction mode the rate
                            // comes from the existing tax line of the input, and if that line is
                            // missing the tariff rate stays.
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            {
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.ManuelleErfassung)
                                {
                                    if (!lcKorrekturHand)
                                    {
                                        // Outside correction mode the percentage entered on the
                                        // employee wins over the tariff.
                                        lcQSTSatz = Convert.ToDecimal(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzInProzent.GetValueOrDefault());
                                    }
                                    else
                                    {
                                        // Finds the first input line with the tax wage type and
                                        // reuses its stored rate.
                                        int lcIndexQSTBeitragLohnart = pStrukINQSTBetragBerechnung.ListLohdatenLA.FindIndex(f => f.AMALALohnartNr == lcQSTBeitragZeileLohnartNr);
                                        if (lcIndexQSTBeitragLohnart >= 0)
                                        {
                                            lcQSTSatz = pStrukINQSTBetragBerechnung.ListLohdatenLA[lcIndexQSTBeitragLohnart].AMALLAnsatz.GetValueOrDefault();
                                        }
                                    }
                                }
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                            {
                                // Tax-in-house employees are always taxed at rate 0 here.
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTKategorie.Sondervereinbarung)
                                {
                                    lcQSTSatz = 0;
                                }
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                            {
                                if (!lcKorrekturHand)
                                {
                                    lcQSTSatz = Convert.ToDecimal(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzInProzent.GetValueOrDefault());
                                }
                                else
                                {
                                    int lcIndexQSTBeitragLohnart = pStrukINQSTBetragBerechnung.ListLohdatenLA.FindIndex(f => f.AMALALohnartNr == lcQSTBeitragZeileLohnartNr);
                                    if (lcIndexQSTBeitragLohnart >= 0)
                                    {
                                        lcQSTSatz = pStrukINQSTBetragBerechnung.ListLohdatenLA[lcIndexQSTBeitragLohnart].AMALLAnsatz.GetValueOrDefault();
                                    }
                                }
                            }
                            #endregion

                            #region QST Betrag
                            lcQSTLohnBerechnung = 0;

                            // Monthly runs and manual after-exit recalculations tax the cumulative
                            // wage. The summed-after-exit variant taxes only this run's basis.
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                lcQSTLohnBerechnung = lcQSTLohnKum;
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                            {
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittManuelleBerechnung1510)
                                {
                                    lcQSTLohnBerechnung = lcQSTLohnKum;
                                }
                                else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittSummiert20Tage)
                                {
                                    lcQSTLohnBerechnung = lcBerechnungBasis.GetValueOrDefault();
                                }
                            }

                            // A zero taxable wage gives a zero tax even when a minimum tax exists.
                            if (lcQSTLohnBerechnung == 0)
                            {
                                lcQSTBetrag = 0;
                            }
                            else if (lcQSTSatz > 0)
                            {
                                // For example 25500 / 100 × 8.5 = 2167.50 before rounding.
                                lcQSTBetrag = AOUTools.Rundung(lcQSTLohnBerechnung / 100 * lcQSTSatz);

                                //Mindeststeuer
                                if (lcQSTMindeststeuerBetrag > 0 && lcQSTBetrag < lcQSTMindeststeuerBetrag)
                                {
                                    // The scaled cumulative minimum is compared with the
                                    // cumulative tax. For example, a tax of 150 below a minimum of
                                    // 180 becomes 180.
                                    lcQSTBetrag = lcQSTMindeststeuerBetrag;
                                    lcMindeststeuer = true;
                                }
                            }
                            else
                            {
                                // Without a rate, the minimum tax (0 if none) is charged. Only
                                // automatic standard-code employees are flagged as minimum-tax
                                // cases.
                                lcQSTBetrag = lcQSTMindeststeuerBetrag;

                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode
                                    && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle)
                                {
                                    lcMindeststeuer = true;
                                }
                            }
                            #endregion

                            #region Ausgleich
                            lcQSTAusgleich = 0;

                            // Settlement runs only in monthly runs. Its QST records replace the
                            // list, and their settlement amounts add to the line.
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                // The settlement receives the header, employee, window start,
                                // entry/exit ID, canton, code, rate-determining income and the QST
                                // wage type.
                                AALStrukQSTBerechnungAusgleichIN lcAusgleichIN = new AALStrukQSTBerechnungAusgleichIN();
                                lcAusgleichIN.LohndatenKopf = pStrukINQSTBetragBerechnung.LohndatenKopf;
                                lcAusgleichIN.MitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                                lcAusgleichIN.VonPeriodeID = lcVonPeriodNr;
                                lcAusgleichIN.EinAustrittID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault();
                                // Canton taken from the tenant settings row, which was selected
                                // with lcQSTKantonCD.
                                lcAusgleichIN.QSTKantonCD = lcLOMandantQST.AMAMQQSTKantonCD;
                                lcAusgleichIN.QSTCode = lcQSTCode;
                                lcAusgleichIN.QSTSBLohn = lcSatzbestimmendesEinkommen.GetValueOrDefault();
                                lcAusgleichIN.LohnartNrQSTLohn = lcQSTLohnLANr;
                                lcAusgleichIN.KorrekturModus = pStrukINQSTBetragBerechnung.Korrektur;
                                lcAusgleichIN.ListQSTKorrektur = pStrukINQSTBetragBerechnung.ListQSTKorrektur;

                                // LohndatenQSTAusgleichBerechnen returns QST records whose
                                // AMALAQSTAusgleich values are summed below.
                                lcQSTAusgleichOUT = LohndatenQSTAusgleichBerechnen(pContextMandantLohn, lcAusgleichIN);

                                if (lcQSTAusgleichOUT != null && lcQSTAusgleichOUT.ListLohndatenQST != null)
                                {
                                    lcQSTAusgleich = lcQSTAusgleichOUT.ListLohndatenQST.Sum(s => s.AMALAQSTAusgleich.GetValueOrDefault());

                                    // The settlement's records become the list that this run's own
                                    // record is appended to, so they are returned together with
                                    // it.
                                    lcListLohndatenQST = new List<AMAMOLOLohndatenQST>(lcQSTAusgleichOUT.ListLohndatenQST);
                                }
                            }

                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                decimal? lcQSTAbzugKum = 0;

                                // Once settlement records exist, the tax already withheld is read
                                // from the QST records instead of the wage lines.
                                if (lcListLohndatenQST != null && lcListLohndatenQST.Count > 0)
                                {
                                    // Sums the withheld tax over the window in the header year.
                                    lcQSTAbzugKum = AMADBLOLohndatenQST.SumQSTBetragKum(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, lcVonPeriodNr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID
                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcQSTKantonCD, lcQSTCode);
                                }
                                else
                                {
                                    lcQSTAbzugKum = AMADBLOLohndatenLA.SumQSTAbzugKum(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, lcVonPeriodNr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID
                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcQSTKantonCD, lcQSTCode);
                                }

                                // Stored deductions are negative, so the cumulative is made
                                // positive before it is subtracted.
                                if (lcQSTAbzugKum.GetValueOrDefault() < 0)
                                {
                                    lcQSTAbzugKum = lcQSTAbzugKum.GetValueOrDefault() * -1;
                                }

                                // The remaining tax of this run is the cumulative tax minus tax
                                // already withheld, adjusted by corrections. The total excludes
                                // the settlement amount; the line includes it. For example 2167.50
                                // − 1800 = 367.50.
                                lcQSTBetragTotal = lcQSTBetrag - lcQSTAbzugKum.GetValueOrDefault() + lcQSTSummenKorrekturenOUT.QSTBetragAlt - lcQSTSummenKorrekturenOUT.QSTBetragNeu;
                                lcQSTBetragZeile = lcQSTBetrag - lcQSTAbzugKum.GetValueOrDefault() + lcQSTSummenKorrekturenOUT.QSTBetragAlt - lcQSTSummenKorrekturenOUT.QSTBetragNeu + lcQSTAusgleich;
                            }
                            else
                            {
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittManuelleBerechnung1510)
                                {
                                    decimal? lcQSTAbzugKum = AMADBLOLohndatenLA.SumQSTAbzugKum(pContextMandantLohn, lcStartDatum.Value.Year, lcVonPeriodNr, lcAMOAbrechnungsPeriode.AMAAPPeriodeID
                                                        , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, lcQSTKantonCD, lcQSTCode);

                                    if (lcQSTAbzugKum.GetValueOrDefault() < 0)
                                    {
                                        lcQSTAbzugKum = lcQSTAbzugKum.GetValueOrDefault() * -1;
                                    }

                                    // For example, a cumulative tax of 900 minus 750 withheld
                                    // gives 150 when there are no corrections.
                                    lcQSTBetragZeile = lcQSTBetrag - lcQSTAbzugKum.GetValueOrDefault() + lcQSTSummenKorrekturenOUT.QSTBetragAlt - lcQSTSummenKorrekturenOUT.QSTBetragNeu;
                                }
                                else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittSummiert20Tage)
                                {
                                    // The summed-after-exit variant charges the tax of this run
                                    // alone, with no deduction of earlier amounts.
                                    lcQSTBetragZeile = lcQSTBetrag;
                                }

                                // In after-exit runs total and line amount are equal, because the
                                // settlement only runs in monthly runs.
                                lcQSTBetragTotal = lcQSTBetragZeile;
                            }
                            #endregion

                            #region Lohndaten QST
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                AMAMOLOLohndatenQST lcLohndatenQST = new AMAMOLOLohndatenQST();

                                // The record is keyed by header year, period and run number.
                                lcLohndatenQST.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                                lcLohndatenQST.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                                lcLohndatenQST.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                                // Model type copied from the tenant settings; it is the annual
                                // model here.
                                lcLohndatenQST.AMALAQSTBerechnungsModellTyp = lcLOMandantQST.AMAMQBerechnungsModellTyp;
                                // Monthly runs write row type 10, carnet runs row type 30.
                                lcLohndatenQST.AMALAZeilenTyp = (int)AMAMOLOLohndatenQST.AMAMOEnumZeilenTyp.Normal;
                                lcLohndatenQST.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                                // Without settlement records the record starts at the QST start
                                // date.
                                if (lcListLohndatenQST == null || lcListLohndatenQST.Count == 0)
                                {
                                    lcLohndatenQST.AMALAQSTDatumVon = lcStartDatum;
                                }
                                else
                                {
                                    // With settlement records present, the record starts at the
                                    // month where the same code first applies instead of at the
                                    // QST start date.
                                    DateTime lcLetzteQSTDatumBis = lcListLohndatenQST.Last().AMALAQSTDatumBis.GetValueOrDefault();

                                    // Looks for a payslip with the same code, using the month of
                                    // the last settlement record's end date and the period of the
                                    // QST master data.
                                    AMAMOLOLohndatenMitarbeiter? lcLohnabrechnungGleicherCode = AMADBLOLohndatenMitarbeiter.SelecLohnabrechnungtMitGleichemQSTCode(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter
                                                                    , lcLetzteQSTDatumBis.Month, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault(), lcQSTCode);

                                    if (lcLohnabrechnungGleicherCode != null && lcLohnabrechnungGleicherCode.MitarbeiterQST != null)
                                    {
                                        // Builds the first of the month from the found payslip's
                                        // QST year and period; the period ID is used as the month
                                        // number.
                                        lcLohndatenQST.AMALAQSTDatumVon = new DateTime(lcLohnabrechnungGleicherCode.MitarbeiterQST.AMAMQJJahr.GetValueOrDefault()
                                                                            , lcLohnabrechnungGleicherCode.MitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault(), 1);
                                    }
                                    else
                                    {
                                        // Without a matching payslip the current QST master data's
                                        // year and period give the start.
                                        lcLohndatenQST.AMALAQSTDatumVon = new DateTime(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQJJahr.GetValueOrDefault()
                                                                            , pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault(), 1);
                                    }
                                }

                                // The default end is the header period end.
                                lcLohndatenQST.AMALAQSTDatumBis = pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis;

                                // In the exit month the record ends on the exit date rather than
                                // on the period end.
                                if (pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis.HasValue
                                    && AOUCalculateDate.Between(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMAustritt, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumVon, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis))
                                {
                                    lcLohndatenQST.AMALAQSTDatumBis = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMAustritt.GetValueOrDefault();
                                }

                                lcLohndatenQST.AMALAQSTSVTage = lcSVTageMonat;
                                lcLohndatenQST.AMALAQSTSVTageJahr = lcSVTageJahr;
                                lcLohndatenQST.AMALAQSTSVTageVorJahr = lcSVTageVorJahr;
                                lcLohndatenQST.AMALAQSTSVTageAustritt = lcSVTageAustritt;
                                lcLohndatenQST.AMALAQSTKantonCD = lcQSTKantonCD;
                                lcLohndatenQST.AMALAQSTCode = lcQSTCode;
                                lcLohndatenQST.AMALAQSTBasis = lcBerechnungBasis;
                                // Stores the wage actually taxed, which in monthly runs is the
                                // cumulative QST wage.
                                lcLohndatenQST.AMALAQSTLohnKum = lcQSTLohnBerechnung;
                                lcLohndatenQST.AMALAQSTSBLohnPeriodischKum = lcSBLohnPeriodischKum;
                                lcLohndatenQST.AMALAQSTSBLohnPeriodischVH = lcSBLohnPeriodischVH;
                                lcLohndatenQST.AMALAQSTSBLohnPeriodischVHKum = lcSBLohnPeriodischVHKum;
                                lcLohndatenQST.AMALAQSTSBLohnAperiodischKum = lcSBLohnAperiodischKum;
                                lcLohndatenQST.AMALAQSTSBLohnJahr = lcSBLohnJahr;
                                lcLohndatenQST.AMALAQSTSatz = lcQSTSatz;
                                lcLohndatenQST.AMALAQSTMindeststeuerBetrag = null;

                                if (lcMindeststeuer)
                                {
                                    // The record keeps the unscaled monthly minimum, not the
                                    // amount that was charged.
                                    lcLohndatenQST.AMALAQSTMindeststeuerBetrag = lcQSTMindeststeuerMonat;
                                }

                                // Amounts are stored negative, like deductions in the wage lines.
                                lcLohndatenQST.AMALAQSTBetrag = lcQSTBetrag * -1;
                                lcLohndatenQST.AMALAQSTBetragTotal = lcQSTBetragTotal * -1;
                                // The new record carries no settlement amount of its own.
                                lcLohndatenQST.AMALAQSTAusgleich = null;
                                lcLohndatenQST.AMALAQSTStundenansatz = lcStundenansatz;
                                lcLohndatenQST.AMALAQSTAnzahlStunden = lcAnzahlStundenAktuell;
                                lcLohndatenQST.AMALAQSTAnzahlStundenKum = lcAnzahlStundenKum;
                                lcLohndatenQST.AMALAQSTGemittelterStundenansatz = lcGemittelterStundenansatz;
                                lcLohndatenQST.AMALAQSTStunden = lcStunden;
                                lcLohndatenQST.AMALAQSTBGArbeitgeber = lcBeschaeftigungsGradAktuell;
                                lcLohndatenQST.AMALAQSTBGWeitereArbeitgeber = lcBeschaeftigungsGradWeitere;
                                lcLohndatenQST.AMALAQSTBGTotal = lcBeschaeftigungsGradTotal;
                                lcLohndatenQST.AMALAQSTLohnAktuellerMonatCHTage = lcLohnAktuellerMonatCHTage;
                                lcLohndatenQST.AMALAQSTAktuellerMonatEffCHTage = lcAktuellerMonatEffCHTage;
                                lcLohndatenQST.AMALAQSTAktuellerMonatMaxCHTage = lcAktuellerMonatMaxCHTage;
                                lcLohndatenQST.AMALAQSTLohnAktuellesJahrCHTage = lcLohnAktuellesJahrCHTage;
                                lcLohndatenQST.AMALAQSTAktuellesJahrEffCHTage = lcAktuellesJahrEffCHTage;
                                lcLohndatenQST.AMALAQSTAktuellesJahrMaxCHTage = lcAktuellesJahrMaxCHTage;
                                lcLohndatenQST.AMALAQSTLohnVorjahrCHTage = lcLohnVorjahrCHTage;
                                lcLohndatenQST.AMALAQSTVorjahrEffCHTage = lcVorjahrEffCHTage;
                                lcLohndatenQST.AMALAQSTVorjahrMaxCHTage = lcVorjahrMaxCHTage;

                                if (lcListLohndatenQST == null)
                                {
                                    lcListLohndatenQST = new List<AMAMOLOLohndatenQST>();
                                }

                                // Appended after any settlement records.
                                lcListLohndatenQST.Add(lcLohndatenQST);
                            }
                            else
                            {
                                // After-exit runs write a record with their own row type, with no
                                // month SV days and no VH values.
                                AMAMOLOLohndatenQST lcLohndatenQST = new AMAMOLOLohndatenQST();

                                lcLohndatenQST.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                                lcLohndatenQST.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                                lcLohndatenQST.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                                lcLohndatenQST.AMALAQSTBerechnungsModellTyp = lcLOMandantQST.AMAMQBerechnungsModellTyp;
                                lcLohndatenQST.AMALAZeilenTyp = 30;
                                lcLohndatenQST.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                                // Starts at the QST start date with no adjustment from settlement
                                // records.
                                lcLohndatenQST.AMALAQSTDatumVon = lcStartDatum;

                                if (lcAMOAbrechnungsPeriode != null)
                                {
                                    // Ends at the exit period end when that period was found.
                                    lcLohndatenQST.AMALAQSTDatumBis = lcAMOAbrechnungsPeriode.AMAAPDatumBis;
                                }
                                else
                                {
                                    lcLohndatenQST.AMALAQSTDatumBis = pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis;
                                }

                                lcLohndatenQST.AMALAQSTSVTage = 0;
                                lcLohndatenQST.AMALAQSTSVTageJahr = lcSVTageJahr;
                                lcLohndatenQST.AMALAQSTSVTageVorJahr = lcSVTageVorJahr;
                                lcLohndatenQST.AMALAQSTSVTageAustritt = lcSVTageAustritt;
                                lcLohndatenQST.AMALAQSTKantonCD = lcQSTKantonCD;
                                lcLohndatenQST.AMALAQSTCode = lcQSTCode;
                                lcLohndatenQST.AMALAQSTBasis = lcBerechnungBasis;
                                lcLohndatenQST.AMALAQSTLohnKum = lcQSTLohnBerechnung;
                                lcLohndatenQST.AMALAQSTSBLohnPeriodischKum = lcSBLohnPeriodischKum;
                                lcLohndatenQST.AMALAQSTSBLohnPeriodischVH = null;
                                lcLohndatenQST.AMALAQSTSBLohnPeriodischVHKum = null;
                                lcLohndatenQST.AMALAQSTSBLohnAperiodischKum = lcSBLohnAperiodischKum;
                                lcLohndatenQST.AMALAQSTSBLohnJahr = lcSBLohnJahr;
                                lcLohndatenQST.AMALAQSTSatz = lcQSTSatz;
                                lcLohndatenQST.AMALAQSTMindeststeuerBetrag = null;

                                if (lcMindeststeuer)
                                {
                                    lcLohndatenQST.AMALAQSTMindeststeuerBetrag = lcQSTMindeststeuerMonat;
                                }

                                lcLohndatenQST.AMALAQSTBetrag = lcQSTBetrag * -1;
                                lcLohndatenQST.AMALAQSTBetragTotal = lcQSTBetragTotal * -1;
                                lcLohndatenQST.AMALAQSTAusgleich = null;
                                lcLohndatenQST.AMALAQSTStundenansatz = lcStundenansatz;
                                lcLohndatenQST.AMALAQSTAnzahlStunden = lcAnzahlStundenAktuell;
                                lcLohndatenQST.AMALAQSTAnzahlStundenKum = lcAnzahlStundenKum;
                                lcLohndatenQST.AMALAQSTGemittelterStundenansatz = lcGemittelterStundenansatz;
                                lcLohndatenQST.AMALAQSTStunden = lcStunden;
                                lcLohndatenQST.AMALAQSTBGArbeitgeber = lcBeschaeftigungsGradAktuell;
                                lcLohndatenQST.AMALAQSTBGWeitereArbeitgeber = lcBeschaeftigungsGradWeitere;
                                lcLohndatenQST.AMALAQSTBGTotal = lcBeschaeftigungsGradTotal;
                                lcLohndatenQST.AMALAQSTLohnAktuellerMonatCHTage = lcLohnAktuellerMonatCHTage;
                                lcLohndatenQST.AMALAQSTAktuellerMonatEffCHTage = lcAktuellerMonatEffCHTage;
                                lcLohndatenQST.AMALAQSTAktuellerMonatMaxCHTage = lcAktuellerMonatMaxCHTage;
                                lcLohndatenQST.AMALAQSTLohnAktuellesJahrCHTage = lcLohnAktuellesJahrCHTage;
                                lcLohndatenQST.AMALAQSTAktuellesJahrEffCHTage = lcAktuellesJahrEffCHTage;
                                lcLohndatenQST.AMALAQSTAktuellesJahrMaxCHTage = lcAktuellesJahrMaxCHTage;
                                lcLohndatenQST.AMALAQSTLohnVorjahrCHTage = lcLohnVorjahrCHTage;
                                lcLohndatenQST.AMALAQSTVorjahrEffCHTage = lcVorjahrEffCHTage;
                                lcLohndatenQST.AMALAQSTVorjahrMaxCHTage = lcVorjahrMaxCHTage;

                                if (lcListLohndatenQST == null)
                                {
                                    lcListLohndatenQST = new List<AMAMOLOLohndatenQST>();
                                }

                                lcListLohndatenQST.Add(lcLohndatenQST);
                            }
                            #endregion
                        }
                        else
                        {
                            lcAbbruch = true;
                        }
                    }

                    #region QST Beitrag Zeile und Basen
                    // Lines and bases are built only for a resolved tax wage type and a completed
                    // annual calculation. The church tax further down does not depend on this wage
                    // type check.
                    if (lcQSTBeitragZeileLohnart != null && !lcAbbruch)
                    {
                        // Manual after-exit recalculations create no tax line. Their effect is
                        // booked only through the correction record below.
                        if (!(pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt
                            && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittManuelleBerechnung1510))
                        {
                            if (!lcKorrekturHand)
                            {
                                lcQuellensteuerZeileLohn = new AMAMOLOLohndatenLA();

                                lcQuellensteuerZeileLohn.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                                lcQuellensteuerZeileLohn.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                                lcQuellensteuerZeileLohn.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;

                                lcQuellensteuerZeileLohn.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                                lcQuellensteuerZeileLohn.AMALALohnartNr = lcQSTBeitragZeileLohnartNr;

                                // The line references the input's employee object and the resolved
                                // wage type definition.
                                lcQuellensteuerZeileLohn.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                                lcQuellensteuerZeileLohn.Lohnart = lcQSTBeitragZeileLohnart;

                                if (lcQuellensteuerZeileLohn.Lohnart != null)
                                {
                                    lcQuellensteuerZeileLohn.AMALALohnartTyp = lcQuellensteuerZeileLohn.Lohnart.AMALALohnartTyp;
                                }

                                // Basis and rate are shown on the line except for automatically
                                // generated QST lines of monthly runs, and never when the minimum
                                // tax applied.
                                if (!(lcQuellensteuerZeileLohn.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                        && lcQuellensteuerZeileLohn.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST
                                        && lcQuellensteuerZeileLohn.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.QST
                                        && pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal))
                                {
                                    if (!lcMindeststeuer)
                                    {
                                        lcQuellensteuerZeileLohn.AMALLMengeBasis = lcBerechnungBasis;
                                        lcQuellensteuerZeileLohn.AMALLAnsatz = lcQSTSatz;
                                    }
                                }

                                // Stored negative as a deduction; in monthly runs it includes the
                                // settlement amount. For example, 367.50 becomes −367.50.
                                lcQuellensteuerZeileLohn.AMALLBetrag = lcQSTBetragZeile * -1;
                                lcQuellensteuerZeileLohn.AMALAQSTKantonCD = lcQSTKantonCD;
                                lcQuellensteuerZeileLohn.AMALAQSTCode = lcQSTCode;

                                lcListLohndatenLA.Add(lcQuellensteuerZeileLohn);
                            }
                            else
                            {
                                // Only the first line with this wage type is updated; when there
                                // is no such line, nothing is written.
                                int lcMASAblageSearchQSTBeitragLohnart = pStrukINQSTBetragBerechnung.ListLohdatenLA.FindIndex(f => f.AMALALohnartNr == lcQSTBeitragZeileLohnartNr);
                                if (lcMASAblageSearchQSTBeitragLohnart >= 0)
                                {
                                    pStrukINQSTBetragBerechnung.ListLohdatenLA[lcMASAblageSearchQSTBeitragLohnart].AMALLMengeBasis = lcBerechnungBasis;
                                    // In correction mode the existing line is recomputed from
                                    // basis × its own rate plus settlement, and then forced to the
                                    // computed line amount (settlement included) when the two differ.
                                    pStrukINQSTBetragBerechnung.ListLohdatenLA[lcMASAblageSearchQSTBeitragLohnart].AMALLBetrag = -1 * AOUTools.Rundung(lcBerechnungBasis.GetValueOrDefault() / 100
                                                            * pStrukINQSTBetragBerechnung.ListLohdatenLA[lcMASAblageSearchQSTBeitragLohnart].AMALLAnsatz.GetValueOrDefault() + lcQSTAusgleich);

                                    // After this check the line amount always equals
                                    // −lcQSTBetragZeile, and the line's rate is left as it was.
                                    if (lcQSTBetragZeile * -1 != pStrukINQSTBetragBerechnung.ListLohdatenLA[lcMASAblageSearchQSTBeitragLohnart].AMALLBetrag)
                                    {
                                        pStrukINQSTBetragBerechnung.ListLohdatenLA[lcMASAblageSearchQSTBeitragLohnart].AMALLBetrag = lcQSTBetragZeile * -1;
                                    }
                                }
                            }
                        }

                        // QST wage base of this run under the BerechnungsLohnLANr wage type. It
                        // carries the code, which the code-keyed cumulative sums filter on.
                        AMAMOLOLohndatenBasen? lcLohndatenBasenLohn = new AMAMOLOLohndatenBasen();

                        lcLohndatenBasenLohn.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                        lcLohndatenBasenLohn.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                        lcLohndatenBasenLohn.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;

                        lcLohndatenBasenLohn.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                        if (lcQSTBeitragZeileLohnart != null)
                        {
                            lcLohndatenBasenLohn.AMALALohnartNr = lcQSTBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();
                        }

                        lcLohndatenBasenLohn.AMAVEVersicherungID = null;
                        lcLohndatenBasenLohn.AMAVEDVersicherungDetailID = null;

                        lcLohndatenBasenLohn.AMALBUVGVersicherungsumfang = null;
                        lcLohndatenBasenLohn.AMALQSTKantonCD = lcQSTKantonCD;
                        lcLohndatenBasenLohn.AMALBQSTCode = lcQSTCode;

                        lcLohndatenBasenLohn.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                        lcLohndatenBasenLohn.Lohnart = GetLohnart(pContextMandantLohn, lcLohndatenBasenLohn.AMAKJJahr, lcLohndatenBasenLohn.AMALALohnartNr);
                        lcLohndatenBasenLohn.Versicherung = null;
                        lcLohndatenBasenLohn.VersicherungDetail = null;
                        lcLohndatenBasenLohn.AMALBBetrag = lcBerechnungBasis;

                        // The QST wage basis is stored only when non-zero. The rate-determining
                        // income basis is always stored, even when it is 0 or null.
                        if (lcBerechnungBasis != null)
                        {
                            if (lcBerechnungBasis != 0)
                            {
                                lcListLohndatenBasen.Add(lcLohndatenBasenLohn);
                            }
                        }

                        // Rate-determining income base under the SatzEinkommen wage type. Like the
                        // next two bases, it gets no AMALBQSTCode.
                        AMAMOLOLohndatenBasen? lcLohndatenBasenSatzEinkommen = new AMAMOLOLohndatenBasen();

                        lcLohndatenBasenSatzEinkommen.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                        lcLohndatenBasenSatzEinkommen.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                        lcLohndatenBasenSatzEinkommen.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;

                        lcLohndatenBasenSatzEinkommen.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                        if (lcQSTBeitragZeileLohnart != null)
                        {
                            lcLohndatenBasenSatzEinkommen.AMALALohnartNr = lcQSTBeitragZeileLohnart.AMALABerechnungsQSTSatzEinkommenLANr.GetValueOrDefault();
                        }

                        lcLohndatenBasenSatzEinkommen.AMAVEVersicherungID = null;
                        lcLohndatenBasenSatzEinkommen.AMAVEDVersicherungDetailID = null;

                        lcLohndatenBasenSatzEinkommen.AMALBUVGVersicherungsumfang = null;
                        lcLohndatenBasenSatzEinkommen.AMALQSTKantonCD = lcQSTKantonCD;

                        lcLohndatenBasenSatzEinkommen.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                        lcLohndatenBasenSatzEinkommen.Lohnart = GetLohnart(pContextMandantLohn, lcLohndatenBasenSatzEinkommen.AMAKJJahr, lcLohndatenBasenSatzEinkommen.AMALALohnartNr);
                        lcLohndatenBasenSatzEinkommen.Versicherung = null;
                        lcLohndatenBasenSatzEinkommen.VersicherungDetail = null;
                        // Stores the rounded monthly rate-determining income.
                        lcLohndatenBasenSatzEinkommen.AMALBBetrag = lcSatzbestimmendesEinkommen;
                        lcListLohndatenBasen.Add(lcLohndatenBasenSatzEinkommen);

                        AMAMOLOLohndatenBasen? lcLohndatenBasenPeriodisch = new AMAMOLOLohndatenBasen();

                        lcLohndatenBasenPeriodisch.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                        lcLohndatenBasenPeriodisch.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                        lcLohndatenBasenPeriodisch.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;

                        lcLohndatenBasenPeriodisch.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                        if (lcQSTBeitragZeileLohnart != null)
                        {
                            lcLohndatenBasenPeriodisch.AMALALohnartNr = lcQSTBeitragZeileLohnart.AMALABerechnungsQSTSBPeriodischLANr.GetValueOrDefault();
                        }

                        lcLohndatenBasenPeriodisch.AMAVEVersicherungID = null;
                        lcLohndatenBasenPeriodisch.AMAVEDVersicherungDetailID = null;

                        lcLohndatenBasenPeriodisch.AMALBUVGVersicherungsumfang = null;
                        lcLohndatenBasenPeriodisch.AMALQSTKantonCD = lcQSTKantonCD;

                        lcLohndatenBasenPeriodisch.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                        lcLohndatenBasenPeriodisch.Lohnart = GetLohnart(pContextMandantLohn, lcLohndatenBasenPeriodisch.AMAKJJahr, lcLohndatenBasenPeriodisch.AMALALohnartNr);
                        lcLohndatenBasenPeriodisch.Versicherung = null;
                        lcLohndatenBasenPeriodisch.VersicherungDetail = null;
                        // Stores this run's periodic wage after any degree scaling; in the MED
                        // branch it is the unrounded sum.
                        lcLohndatenBasenPeriodisch.AMALBBetrag = lcSBLohnPeriodisch;

                        if (lcLohndatenBasenPeriodisch.AMALBBetrag != null)
                        {
                            if (lcLohndatenBasenPeriodisch.AMALBBetrag != 0)
                            {
                                lcListLohndatenBasen.Add(lcLohndatenBasenPeriodisch);
                            }
                        }

                        AMAMOLOLohndatenBasen? lcLohndatenBasenAperiodisch = new AMAMOLOLohndatenBasen();

                        lcLohndatenBasenAperiodisch.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                        lcLohndatenBasenAperiodisch.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                        lcLohndatenBasenAperiodisch.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;

                        lcLohndatenBasenAperiodisch.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                        if (lcQSTBeitragZeileLohnart != null)
                        {
                            lcLohndatenBasenAperiodisch.AMALALohnartNr = lcQSTBeitragZeileLohnart.AMALABerechnungsQSTSBAperiodischLANr.GetValueOrDefault();
                        }

                        lcLohndatenBasenAperiodisch.AMAVEVersicherungID = null;
                        lcLohndatenBasenAperiodisch.AMAVEDVersicherungDetailID = null;

                        lcLohndatenBasenAperiodisch.AMALBUVGVersicherungsumfang = null;
                        lcLohndatenBasenAperiodisch.AMALQSTKantonCD = lcQSTKantonCD;

                        lcLohndatenBasenAperiodisch.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                        lcLohndatenBasenAperiodisch.Lohnart = GetLohnart(pContextMandantLohn, lcLohndatenBasenAperiodisch.AMAKJJahr, lcLohndatenBasenAperiodisch.AMALALohnartNr);
                        lcLohndatenBasenAperiodisch.Versicherung = null;
                        lcLohndatenBasenAperiodisch.VersicherungDetail = null;
                        // Stores only this run's aperiodic amount, not the cumulative.
                        lcLohndatenBasenAperiodisch.AMALBBetrag = lcSBLohnAperiodisch;

                        if (lcLohndatenBasenAperiodisch.AMALBBetrag != null)
                        {
                            if (lcLohndatenBasenAperiodisch.AMALBBetrag != 0)
                            {
                                lcListLohndatenBasen.Add(lcLohndatenBasenAperiodisch);
                            }
                        }
                    }
                    #endregion

                    #region QST Korrektur nach Austritt
                    if (!lcAbbruch)
                    {
                        // A manual after-exit recalculation produces a correction entry. It is
                        // appended to the caller's correction list, not to the result.
                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt
                            && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == (int)AMAMOLOLohndatenBasenNachAustritt.AMAMOEnumQSTLeistungsanspruchNachAustrittTyp.NachAustrittManuelleBerechnung1510)
                        {
                            // Wrapper entry for the caller's correction list, marked as selected
                            // and with empty display fields.
                            AALStrukQSTKorrektur lcQSTKorrektur = new AALStrukQSTKorrektur();

                            lcQSTKorrektur.Selektiert = true;
                            lcQSTKorrektur.QSTKorrekturID = 0;
                            lcQSTKorrektur.Mitarbeiter = null;
                            lcQSTKorrektur.Mitarbeiter = new AMAMOLOMitarbeiter();
                            lcQSTKorrektur.Mitarbeiter.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                            lcQSTKorrektur.QSTKorrekturJahr = null;
                            lcQSTKorrektur.QSTKorrekturPeriodeID = null;
                            lcQSTKorrektur.QSTKorrekturPeriode = string.Empty;
                            lcQSTKorrektur.QSTKorrekturMeldungsTyp = string.Empty;
                            lcQSTKorrektur.QSTKorrekturBetrag = null;
                            lcQSTKorrektur.QSTKorrekturBetragText = string.Empty;
                            lcQSTKorrektur.QSTKorrekturQuelle = string.Empty;
                            lcQSTKorrektur.QSTKorrekturGrund = string.Empty;
                            lcQSTKorrektur.QSTKorrekturStatus = string.Empty;

                            AMAMOLOQSTKorrektur lcAMOQSTKorrektur = new AMAMOLOQSTKorrektur();

                            lcAMOQSTKorrektur.AMAQKKorrekturID = 0;
                            // The exit period's year and period become the corrected period.
                            lcAMOQSTKorrektur.AMAQKKorrekturJahr = lcAMOAbrechnungsPeriode.AMAKJJahr;
                            lcAMOQSTKorrektur.AMAQKKorrekturPeriodeID = lcAMOAbrechnungsPeriode.AMAAPPeriodeID;
                            lcAMOQSTKorrektur.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                            lcAMOQSTKorrektur.AMAQKKorrekturTyp = 10;
                            lcAMOQSTKorrektur.AMAQKKorrekturMeldungsTyp = 10;
                            lcAMOQSTKorrektur.AMAQKKorrekturErstellTyp = 10;

                            lcAMOQSTKorrektur.AMAQKQSTLohnAlt = 0;
                            // The old wage is read only when a payslip exists and a code is set,
                            // because the sum is keyed by code.
                            if (lcLOLohndatenMitarbeiterOLD != null && !string.IsNullOrEmpty(lcQSTCode))
                            {
                                int lcQSTLohnLANrAlt = lcQSTBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();

                                lcAMOQSTKorrektur.AMAQKQSTLohnAlt = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID
                                                                    , lcLOLohndatenMitarbeiterOLD.AMAKJJahr, lcLOLohndatenMitarbeiterOLD.AMAAPPeriodeID, lcLOLohndatenMitarbeiterOLD.AMAAPPeriodeID
                                                                    , lcQSTKantonCD, lcQSTCode, lcQSTLohnLANrAlt);
                            }
                            // New wage = old booked wage of the corrected period + this run's
                            // basis. For example 4000 + 5300 = 9300.
                            lcAMOQSTKorrektur.AMAQKQSTLohnNeu = lcBerechnungBasis + lcAMOQSTKorrektur.AMAQKQSTLohnAlt;

                            lcAMOQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt = 0;
                            if (lcLOLohndatenMitarbeiterOLD != null)
                            {
                                int lcSatzEinkommenLANrAlt = lcQSTBeitragZeileLohnart.AMALABerechnungsQSTSatzEinkommenLANr.GetValueOrDefault();

                                // Old rate-determining income from the corrected period's bases,
                                // queried with an empty code.
                                lcAMOQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID
                                                                    , lcLOLohndatenMitarbeiterOLD.AMAKJJahr, lcLOLohndatenMitarbeiterOLD.AMAAPPeriodeID, lcLOLohndatenMitarbeiterOLD.AMAAPPeriodeID
                                                                    , lcQSTKantonCD, "", lcSatzEinkommenLANrAlt);
                            }
                            // The new rate-determining income is this run's rounded value, not
                            // added to the old one.
                            lcAMOQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu = lcSatzbestimmendesEinkommen;

                            lcAMOQSTKorrektur.AMAQKQSTBetragAlt = 0;
                            if (lcLOLohndatenMitarbeiterOLD != null)
                            {
                                // Withheld tax of the corrected period, read with the old
                                // payslip's employee ID.
                                lcAMOQSTKorrektur.AMAQKQSTBetragAlt = AMADBLOLohndatenLA.SumQSTAbzugKum(pContextMandantLohn, lcLOLohndatenMitarbeiterOLD.AMAKJJahr, lcLOLohndatenMitarbeiterOLD.AMAAPPeriodeID
                                                                    , lcLOLohndatenMitarbeiterOLD.AMAAPPeriodeID, lcLOLohndatenMitarbeiterOLD.AMAMIMitarbeiterID, lcQSTKantonCD, lcQSTCode);

                                if (lcAMOQSTKorrektur.AMAQKQSTBetragAlt != null)
                                {
                                    if (lcAMOQSTKorrektur.AMAQKQSTBetragAlt != 0)
                                    {
                                        // The stored deduction is negative, so the sign is flipped
                                        // to compare it with the positive new amount.
                                        lcAMOQSTKorrektur.AMAQKQSTBetragAlt = lcAMOQSTKorrektur.AMAQKQSTBetragAlt * VORZEICHENWECHSEL;
                                    }
                                }
                            }
                            // New tax = this run's amount + old tax. The difference below is old −
                            // new, so a higher new tax gives a negative difference.
                            lcAMOQSTKorrektur.AMAQKQSTBetragNeu = lcQSTBetragZeile + lcAMOQSTKorrektur.AMAQKQSTBetragAlt;

                            if (lcLOLohndatenMitarbeiterOLD != null && lcLOLohndatenMitarbeiterOLD.MitarbeiterQST != null)
                            {
                                lcAMOQSTKorrektur.AMAAQQSTKantonCDAlt = lcLOLohndatenMitarbeiterOLD.MitarbeiterQST.AMAMQSTKantonCD;
                                // The old rate is the last rate saved on the old payslip; this
                                // method sets that same field at its end for the current payslip.
                                lcAMOQSTKorrektur.AMAQKQSTSteuersatzAlt = Convert.ToDouble(lcLOLohndatenMitarbeiterOLD.AMALMQSTLetzterSatzInProzent);

                                if (lcLOLohndatenMitarbeiterOLD.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                                {
                                    // The category types 1, 2 and 3 follow the procedure order
                                    // standard code, CodeMax and open category, for both the old
                                    // and new sides.
                                    lcAMOQSTKorrektur.AMAQSQSTCodeKategorieTypAlt = 1;
                                    lcAMOQSTKorrektur.AMAQKQSTCodeAlt = lcLOLohndatenMitarbeiterOLD.MitarbeiterQST.AMAMQSTCode;
                                    lcAMOQSTKorrektur.AMAQKQSTVordefinierteKategorieAlt = null;
                                    lcAMOQSTKorrektur.AMAQKQSTOffeneKategorieAlt = string.Empty;
                                }
                                else if (lcLOLohndatenMitarbeiterOLD.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                                {
                                    lcAMOQSTKorrektur.AMAQSQSTCodeKategorieTypAlt = 2;
                                    lcAMOQSTKorrektur.AMAQKQSTVordefinierteKategorieAlt = lcLOLohndatenMitarbeiterOLD.MitarbeiterQST.AMAMQSTVordefinierteKategorie;
                                    lcAMOQSTKorrektur.AMAQKQSTCodeAlt = string.Empty;
                                    lcAMOQSTKorrektur.AMAQKQSTOffeneKategorieAlt = string.Empty;
                                }
                                else if (lcLOLohndatenMitarbeiterOLD.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                                {
                                    lcAMOQSTKorrektur.AMAQSQSTCodeKategorieTypAlt = 3;
                                    lcAMOQSTKorrektur.AMAQKQSTOffeneKategorieAlt = lcLOLohndatenMitarbeiterOLD.MitarbeiterQST.AMAMQSTOffeneKategorie;
                                    lcAMOQSTKorrektur.AMAQKQSTCodeAlt = string.Empty;
                                    lcAMOQSTKorrektur.AMAQKQSTVordefinierteKategorieAlt = null;
                                }
                            }

                            lcAMOQSTKorrektur.AMAAQQSTKantonCDNeu = lcQSTKantonCD;
                            lcAMOQSTKorrektur.AMAQKQSTSteuersatzNeu = Convert.ToDouble(lcQSTSatz);

                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            {
                                lcAMOQSTKorrektur.AMAQSQSTCodeKategorieTypNeu = 1;
                                lcAMOQSTKorrektur.AMAQKQSTCodeNeu = lcQSTCode;
                                lcAMOQSTKorrektur.AMAQKQSTVordefinierteKategorieNeu = null;
                                lcAMOQSTKorrektur.AMAQKQSTOffeneKategorieNeu = string.Empty;
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                            {
                                lcAMOQSTKorrektur.AMAQSQSTCodeKategorieTypNeu = 2;
                                lcAMOQSTKorrektur.AMAQKQSTVordefinierteKategorieNeu = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie;
                                lcAMOQSTKorrektur.AMAQKQSTCodeNeu = string.Empty;
                                lcAMOQSTKorrektur.AMAQKQSTOffeneKategorieNeu = string.Empty;
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                            {
                                lcAMOQSTKorrektur.AMAQSQSTCodeKategorieTypNeu = 3;
                                lcAMOQSTKorrektur.AMAQKQSTOffeneKategorieNeu = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTOffeneKategorie;
                                lcAMOQSTKorrektur.AMAQKQSTCodeNeu = string.Empty;
                                lcAMOQSTKorrektur.AMAQKQSTVordefinierteKategorieNeu = null;
                            }

                            // For example, an old tax of 400 and a run amount of 150 give a new
                            // tax of 550 and a difference of −150. The difference is the negated
                            // line amount whenever both values are present.
                            lcAMOQSTKorrektur.AMAQKQSTBetragDifferenz = lcAMOQSTKorrektur.AMAQKQSTBetragAlt.GetValueOrDefault() - lcAMOQSTKorrektur.AMAQKQSTBetragNeu.GetValueOrDefault();

                            lcAMOQSTKorrektur.AMAQKQSTAnzahlEffArbeitstageAlt = null;
                            lcAMOQSTKorrektur.AMAQKQSTAnzahlEffArbeitstageNeu = null;

                            // Effective days come from the shared day list, from the same entry
                            // that was added for the exit period above.
                            if (pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage != null && pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Count > 0)
                            {
                                AALStrukQSTMitarbeiterAnzahlTage? lcAnzahlTageMitarbeiter = pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Find(
                                                            f => f.MitarbeiterID == pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);

                                if (lcAnzahlTageMitarbeiter != null)
                                {
                                    // Both the old and new effective days take the same value from
                                    // the shared day list.
                                    lcAMOQSTKorrektur.AMAQKQSTAnzahlEffArbeitstageAlt = lcAnzahlTageMitarbeiter.AnzahlEffektiveTage;
                                    lcAMOQSTKorrektur.AMAQKQSTAnzahlEffArbeitstageNeu = lcAnzahlTageMitarbeiter.AnzahlEffektiveTage;
                                }
                            }

                            // The detailed breakdown fields are left empty.
                            lcAMOQSTKorrektur.AMAQKKirchensteuer = null;
                            lcAMOQSTKorrektur.AMAQKAbgangsentschaedigung = null;
                            lcAMOQSTKorrektur.AMAQKUnregelmaessigeLeistung = null;
                            lcAMOQSTKorrektur.AMAQKBeteiligungsrechte = null;
                            lcAMOQSTKorrektur.AMAQKVerwaltungsratEntschaedigung = null;
                            lcAMOQSTKorrektur.AMAQKFAKFamilienzulage = null;
                            lcAMOQSTKorrektur.AMAQKEffektiveSpesen = null;
                            lcAMOQSTKorrektur.AMAQKPauschalSpesen = null;

                            // Stamps the correction with the run that produced it.
                            lcAMOQSTKorrektur.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                            lcAMOQSTKorrektur.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                            lcAMOQSTKorrektur.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                            lcAMOQSTKorrektur.AMATRPID = null;

                            lcQSTKorrektur.QSTKorrektur = lcAMOQSTKorrektur;
                            lcQSTKorrektur.ListQSTKorrekturDetail = null;

                            if (pStrukINQSTBetragBerechnung.ListQSTKorrektur == null)
                            {
                                pStrukINQSTBetragBerechnung.ListQSTKorrektur = new List<AALStrukQSTKorrektur>();
                            }

                            // The entry goes into the input's list, which is the list passed as
                            // ListQSTKorrektur to the correction totals and to the settlement
                            // whenever this input is used again.
                            pStrukINQSTBetragBerechnung.ListQSTKorrektur.Add(lcQSTKorrektur);
                        }
                    }
                    #endregion
                }

                #region Kirchensteuer
                // lcLOMandantQST is always set when lcAbbruch is false here, so it is read without
                // a null check.
                if (!lcAbbruch)
                {
                    // Church tax needs it enabled for both the tenant and the employee. It is
                    // charged on the same basis as QST. For example 5300 / 100 × 0.6 = 31.80.
                    if (lcLOMandantQST.AMAMQKirchensteuerAktiv == true)
                    {
                        lcKirchensteuerLohnartNr = lcLOMandantQST.AMAMQKirchensteuerLANr.GetValueOrDefault();
                        lcKirchensteuerZeileLohnart = GetLohnart(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, lcKirchensteuerLohnartNr);

                        // No church-tax line is created when the wage type cannot be resolved.
                        if (lcKirchensteuerZeileLohnart != null)
                        {
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKirchensteuerAktiv == true)
                            {
                                // The church-tax rate comes from the tenant settings, not from the
                                // employee.
                                decimal lcKirchensteuerSatz = Convert.ToDecimal(lcLOMandantQST.AMAMIQSTKirchensteuerSatz.GetValueOrDefault());

                                // Uses only this run's basis, not the cumulative wage, and no
                                // minimum applies. For example, 4200 / 100 × 0.5 = 21.
                                lcKirchensteuerBetrag = AOUTools.Rundung(lcBerechnungBasis.GetValueOrDefault() / 100 * lcKirchensteuerSatz);

                                lcKirchensteuerZeileLohn = new AMAMOLOLohndatenLA();

                                lcKirchensteuerZeileLohn.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                                lcKirchensteuerZeileLohn.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                                lcKirchensteuerZeileLohn.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;

                                lcKirchensteuerZeileLohn.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                                lcKirchensteuerZeileLohn.AMALALohnartNr = lcKirchensteuerLohnartNr;

                                lcKirchensteuerZeileLohn.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                                lcKirchensteuerZeileLohn.Lohnart = lcKirchensteuerZeileLohnart;

                                if (lcKirchensteuerZeileLohn.Lohnart != null)
                                {
                                    lcKirchensteuerZeileLohn.AMALALohnartTyp = lcKirchensteuerZeileLohn.Lohnart.AMALALohnartTyp;
                                }

                                // Basis and rate are always shown on the church-tax line.
                                lcKirchensteuerZeileLohn.AMALLMengeBasis = lcBerechnungBasis;
                                lcKirchensteuerZeileLohn.AMALLAnsatz = lcKirchensteuerSatz;
                                lcKirchensteuerZeileLohn.AMALLBetrag = lcKirchensteuerBetrag * -1;

                                // Added also in manual after-exit recalculations, which create no
                                // QST line.
                                lcListLohndatenLA.Add(lcKirchensteuerZeileLohn);
                            }
                        }
                    }
                }
                #endregion

                // This runs after an abort too, so the stored last rate becomes whatever lcQSTSatz
                // holds at that point (0 when no rate was determined), and the employee record is
                // written back either way.
                pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLetzterSatzInProzent = Convert.ToDouble(lcQSTSatz);

                // The last rate is persisted because a later carnet correction reads
                // AMALMQSTLetzterSatzInProzent from the previous payslip as its old rate (see
                // AMAQKQSTSteuersatzAlt below).
                AMADBLOLohndatenMitarbeiter.Update(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, false);

                // These local lists are created at the start and never set to null, so the result
                // always receives fresh copies of them, which are empty after an abort.
                if (lcListLohndatenLA != null)
                {
                    lcResult.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(lcListLohndatenLA);
                }

                if (lcListLohndatenBasen != null)
                {
                    lcResult.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(lcListLohndatenBasen);
                }

                if (lcListLohndatenQST != null)
                {
                    lcResult.ListLohndatenQST = new List<AMAMOLOLohndatenQST>(lcListLohndatenQST);
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged and passed on, so callers never take a failed
                // calculation for one without withholding tax.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                // A throw without an argument rethrows the same exception with its original stack
                // trace.
                throw;
            }

            // On an abort the result keeps its null lists, so callers must treat a null list as
            // "nothing produced".
            return lcResult;
        }
    }
}
