/*
 * Computes the withholding tax (QST) for one employee's payroll run under the monthly model. It
 * returns the new wage lines, basis rows and one QST record. The single method runs a fixed
 * sequence of stages, each guarded by one shared error flag: load the QST master data and canton,
 * pick the deduction wage type, derive the start date and SV day counts, build the QST code, split
 * wages by foreign working days, compute the rate-determining income, look up the tariff, then net
 * the amount against earlier deductions. Besides the returned struct, it changes the caller's
 * input struct and writes the employee's last rate to the database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Utilities;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Global;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {

        /// <summary>
        /// Reads the payroll header, employee and wage lines from pStrukINQSTBetragBerechnung and
        /// returns an AALStrukLohndatenBerechnung. Its lists hold the new deduction and church tax
        /// lines, the QST basis rows and the QST record. A failed precondition sets _error, and
        /// every later stage then skips its work. The input struct is also changed in place:
        /// MitarbeiterQST may be loaded, day-count and correction entries may be appended, and for
        /// corrections an existing wage line is rewritten.
        /// </summary>
        private static AALStrukLohndatenBerechnung LohndatenQSTBeitragBerechnenMonatsmodell(AOMandantLohnContextCore pContextMandantLohn, AALStrukINQSTBetragBerechnung pStrukINQSTBetragBerechnung)
        {
            // Fixed monthly hours for hourly-paid employees with payout type 20; the averaged
            // hourly rate is multiplied by it, e.g. 30 per hour times 180 gives 5400 before the
            // aperiodic part is added.
            int _qstNormMonatsstunden = 180;
            // Reference total grade for replacement-income type 10: the share at other employers
            // is this total minus the own grade, e.g. 100 minus 60 gives 40.
            int _qstBeschaeftigungsgradTotal = 100;

            // The lists are assigned to this object only at the end of the try block; if an
            // exception is thrown earlier, it is returned without them.
            AALStrukLohndatenBerechnung _strukLohndatenBerechnung = new AALStrukLohndatenBerechnung();

            // Collects the QST deduction line and, when church tax applies, the church tax line.
            List<AMAMOLOLohndatenLA> _listLohndatenBeitragLA = new List<AMAMOLOLohndatenLA>();
            // Collects up to four rows: QST basis, rate-determining income, periodic
            // rate-determining wage and aperiodic rate-determining wage.
            List<AMAMOLOLohndatenBasen> _listLohndatenBeitragBasen = new List<AMAMOLOLohndatenBasen>();
            // Receives the one QST record built in the monthly-model branch; it stays empty when
            // that branch is not reached.
            List<AMAMOLOLohndatenQST> _listLohndatenQST = new List<AMAMOLOLohndatenQST>();

            // Stage gate: once true, each following stage is skipped. The only assignment back to
            // false sits inside a block already guarded by !_error, so an earlier failure is never
            // cleared.
            bool _error = false;
            // True only for manual-rate procedures (QST code with manual entry, or open category)
            // when the input is a correction. The rate then comes from the existing deduction
            // line, and that line is updated instead of a new line being added.
            bool _beitragZeileKorr = false;

            // Start date of the QST calculation. Its month is the first period of the cumulative
            // sums, and its year selects the after-exit rule further down.
            DateTime? _dtmDatumVonQSTBerechnung = null;
            // Start date within the previous year; it bounds the previous year's SV days and the
            // month range of the previous year's CH working days.
            DateTime? _dtmDatumVJahrAustrittQSTBerechnung = null;
            // Taken from the employee's QST data, or from the municipality lookup when that is
            // empty; it keys the client QST settings, the tariff lookup and every cumulative sum.
            string _strKanton = string.Empty;
            AMAMOLOMandantQST _mandantQST = null;
            // Suffix returned by AOUTools.SetQSTKonfession for predefined categories; a fixed
            // prefix is put in front of it to form the QST code.
            string _strPersonCodeOhneAlter = string.Empty;
            // Stays empty for category 1, for open categories and for unhandled procedures. An
            // empty code skips both the tariff lookup and the stored-basis sum.
            string _strQSTCode = string.Empty;

            // SV days of the header period; they annualise the periodic wage to 30 days and scale
            // the minimum tax.
            int _anzSvTageMonat = 0;
            int _anzSvTageJahr = 0;
            int _anzSvTageVJahr = 0;
            // SV days of the exit period, used only in after-exit runs; the default is 30 when no
            // exit period is found.
            int _anzSvTageAustritt = 0;

            // Hourly figures come from LohndatenQSTAnzahlStunden or
            // LohndatenQSTEigenerBGBerechnen. They are only copied into the QST record and do not
            // enter the tax amount directly.
            decimal? _qstStundenansatz = null;
            decimal? _qstAnzahlStundenAktuelleLohnabrechnung = null;
            decimal? _qstAnzahlStundenKum = null;
            // Cumulative periodic rate-determining wage divided by cumulative hours, or the last
            // stored value when this run paid no hours.
            decimal? _qstGemittelterStundenansatz = null;
            decimal? _qstMonatsArbeitszeit = null;
            // Own employment grade. Together with the two values below it gives the share at other
            // employers and the total grade used to gross up replacement income.
            decimal? _qstBeschaeftigungsgrad = null;
            decimal? _qstBeschaeftigungsgradRentner = null;
            decimal? _qstBeschaeftigungsgradRentnerIN = null;
            // The income that selects the tariff rate. It differs from the wage the rate is
            // applied to.
            decimal? _qstSBEinkommen = null;
            // Sum of rate-determining items with type 100, plus type 110 unless the employee is
            // hourly-paid with payout 20. It may be grossed up to the total grade, and it is
            // stored as the periodic basis row.
            decimal? _betragErsatzeinkuenfte = null;
            decimal? _qstSBLohnPeriodischVH = null;
            // This run's aperiodic rate-determining items: type 300, plus type 310 unless the
            // employee is hourly-paid with payout 20. It is stored as the aperiodic basis row.
            decimal? _summeBerechnungsbasisVariable = null;

            // Deduction wage type. Its linked wage-type numbers name the calculation basis, the
            // rate-determining income and the periodic and aperiodic basis rows that are written
            // here and summed back in later runs.
            AMAMOLOLohnart _qstBeitragZeileLohnart = null;
            int _qstBeitragZeileLohnartNr = 0;
            //
            int _lohnArtNrKorrektur = 0;
            //
            AMAMOLOLohnart _lohnArtKirchensteuer = null;
            // Filled only when the client has church tax active.
            int _lohnArtNrKirchensteuer = 0;
            //
            decimal? _qstLohnAktuellerMonatCHTage_OUT = null;
            int? _qstAktuellerMonatEffCHTage_OUT = null;
            int? _qstAktuellerMonatMaxCHTage_OUT = null;
            decimal? _qstLohnAktuellesJahrCHTage_OUT = null;
            int? _qstAktuellesJahrEffCHTage_OUT = null;
            int? _qstAktuellesJahrMaxCHTage_OUT = null;
            decimal? _qstLohnVorjahrCHTage_OUT = null;
            int? _qstVorjahrEffCHTage_OUT = null;
            int? _qstVorjahrMaxCHTage_OUT = null;
            AALStrukSumBetragBasenQSTNeu _mitarbeiterStrukSumQSTBasen_OUT = new AALStrukSumBetragBasenQSTNeu();
            // QST basis: this run's taxable gross from gross-wage and other-allowance lines. It is
            // replaced by the rounded foreign-day split when day counts exist.
            decimal? _qstBerechnungsBasis_OUT = null;

            // Sum of the QST basis rows already stored for this employee, year, current period,
            // canton, code and calculation wage type. It stays 0 when the code is empty.
            decimal? _lqstBerechnungsBasis = 0;
            // Current basis plus that stored sum. It is the wage the rate applies to in normal
            // runs and the test income for further employment with an undeterminable workload.
            decimal _qstBerechnungssummeLohn = 0;
            // Wage the rate is multiplied by. It stays 0 for run types other than normal or
            // after-exit, which makes the tax 0.
            decimal _qstLohnKum = 0;
            // Cumulative periodic rate-determining wage. Depending on the employment situation and
            // run type, it is later increased, replaced or set from after-exit values.
            decimal? _qstSBLohnPeriodischKumNorm = 0;
            decimal? _qstSBLohnPeriodischVHKum = null;
            // Stored aperiodic rows plus this run's aperiodic items. It is added to the income
            // unscaled, after the periodic part has been annualised.
            decimal? _qstVariableLohnKumAperiodischNorm = 0;
            // Full tax due on _qstLohnKum before earlier deductions are netted out; it is also the
            // new amount in a correction entry.
            decimal _qstBetrag = 0;
            // Remaining deduction after netting. It is held positive here and negated when written
            // to the deduction line and the QST record.
            decimal _qstAbzugBetrag_OUT = 0;
            decimal _qstKirchensteuerBetrag = 0;
            // Rate in percent, from the tariff or from manual entry. It is also written back as
            // the employee's last rate, even when no rate was found.
            decimal _qstTarifSatz_OUT = 0;
            // Tariff minimum tax, scaled to the SV days before it is compared with the computed
            // tax.
            decimal _qstTarifMindestSteuer = 0;
            // Set when the minimum decided the amount. The deduction line then gets no basis or
            // rate, and the QST record keeps the minimum.
            bool _qstMindestSteuersatzFestgelegt = false;
            // Unscaled tariff minimum. It is stored in the QST record only when the flag above is
            // set.
            decimal? _qstTarifMindestSteuer_OUT = null;

            // Working values of the foreign-day split for the current month, current year and
            // previous year; each wage portion is scaled by effective over maximum CH working
            // days.
            decimal? _lohnAktuellerMonatCHTage = null;
            int _aktuellerMonatEffCHTage = 0;
            int _aktuellerMonatMaxCHTage = 0;
            decimal _lohnAktuellesJahrCHTage = 0;
            int _aktuellesJahrEffCHTage = 0;
            int _aktuellesJahrMaxCHTage = 0;
            decimal _lohnVorjahrCHTage = 0;
            int _vorjahrEffCHTage = 0;
            int _vorjahrMaxCHTage = 0;

            // Created fresh on each call; each is added to its list only when its condition holds.
            AMAMOLOLohndatenLA _lohndatenLANeu = null;
            AMAMOLOLohndatenLA _lohndatenLAKirchensteuer = null;
            AMAMOLOLohndatenBasen _lohndatenBasenNeu = null;
            AMAMOLOLohndatenBasen _lohndatenBasenNeuSatzBestimmend = null;
            AMAMOLOLohndatenBasen _lohndatenBasenNeuSBPeriodisch = null;
            AMAMOLOLohndatenBasen _lohndatenBasenNeuSBAperiodisch = null;

            // Exit period, looked up only in after-exit runs by the year and month of the exit
            // date; it stays null when not found.
            AMAMOLOAbrechnungsPeriode _abrechnungsPeriode = null;
            // Newest payroll of the employee in the exit period. It supplies the tariff year and
            // the old values of the correction entry.
            AMAMOLOLohndatenMitarbeiter _lohndatenMitarbeiterLetzte = null;

            // Values read from the caller's after-exit basis list. They stay 0 when no row
            // matches, and they feed the cumulative wage, the netting and the correction entry.
            decimal _nachAustrittBetragLohn = 0;
            decimal _nachAustrittSatzbestimmendLohn = 0;
            decimal _nachAustrittSBLohnPeriodisch = 0;
            decimal _nachAustrittSBLohnAperiodisch = 0;
            decimal _nachAustrittQSTAbzug = 0;

            // An exception anywhere below is logged in the catch block, and the result is returned
            // as built so far.
            try
            {
                //Prüfung auf Eingangsdaten
                if (pStrukINQSTBetragBerechnung == null || pStrukINQSTBetragBerechnung.LohndatenMitarbeiter == null || pStrukINQSTBetragBerechnung.LohndatenKopf == null)
                    _error = true;

                // Later stages test _error again instead of returning early, so every path ends at
                // the single return below.
                if (!_error)
                {
                    DateTime? _datumVon = pStrukINQSTBetragBerechnung.Eintritt;
                    DateTime? _datumBis = pStrukINQSTBetragBerechnung.Austritt;

                    // MitarbeiterQST is loaded lazily and stored back on the input, so a later use
                    // of the same struct finds it already set.
                    if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST == null )
                    {
                        // The period is resolved from the header's year and period ID. Without it,
                        // MitarbeiterQST stays null and the check below stops the calculation.
                        AMAMOLOAbrechnungsPeriode _abrechnungsPeriode_Tmp = GetAbrechnungsPeriode(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID);
                        if (_abrechnungsPeriode_Tmp != null)
                        {
                            // Only after-exit runs with entitlement type 20 ask SelectOne for the
                            // current QST rate.
                            bool _aktuellenQSTSatzErmitteln = false;
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 20)
                                _aktuellenQSTSatzErmitteln = true;

                            pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, _abrechnungsPeriode_Tmp, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, _aktuellenQSTSatzErmitteln);
                        }
                    }

                    // Without QST data there is no canton, code or procedure, so nothing further
                    // can be computed.
                    if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST == null )
                        _error = true;

                    if (!_error)
                    {
                        // Declaration category 300 in a normal run is accepted only together with
                        // exit reason 300; any other exit reason stops the calculation.
                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie == 300 && pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                        {
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund == 300)
                                _error = false;
                            else
                                _error = true;
                        }
                    }

                    if (!_error)
                    {
                        // A municipality number is required even when a canton code exists,
                        // because it is the fallback source of the canton; null and 0 both fail.
                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr == null || pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr == 0 )
                            _error = true;
                    }

                    //Kanton ermitteln
                    if (!_error)
                    {
                        // An explicit canton code on the employee takes precedence over the
                        // municipality lookup.
                        if (!string.IsNullOrEmpty(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD))
                            _strKanton = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD;
                        else
                        {
                            // A separate system-database context is opened here and disposed at
                            // the end of the using block.
                            using (AOSystemContextCore _contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                            {
                                AOSystemContextCore.CheckDbConnectionOpen(_contextSystem);

                                // The cast from the nullable number cannot fail here, because null
                                // and 0 were rejected above.
                                ASYMOStrukGemeinde _strukGemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(_contextSystem, new ASYMOStrukGemeinde() { GemeindeNr = (int)pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr} );
                                if (_strukGemeinde != null)
                                    _strKanton = _strukGemeinde.KantonCD ;
                                else
                                {
                                    // An unknown municipality leaves the canton empty and stops
                                    // the calculation.
                                    _strKanton = string.Empty;
                                    _error = true;
                                }
                            }

                        }
                    }

                    //MandantQST Eintrag lesen 
                    if (!_error)
                    {
                        //Mandant qst überprüfen
                        _mandantQST = AMADBLOMandantQST.SelectOne(pContextMandantLohn, new AMAMOLOMandantQST() { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAMQQSTKantonCD = _strKanton});
                        // The client settings are keyed by the global calendar year
                        // AALGlobal.GLLOKalenderJahr and the canton, not by the header year. A
                        // missing entry stops the calculation.
                        if (_mandantQST == null)
                            _error = true;
                    }

                    //lohnart für qstbetrag lesen (von Mandant QST)
                    if (!_error)
                    {
                        // The procedure chooses the deduction wage type. Automatic tariff and
                        // predefined categories use the automatic wage type; manual entry and open
                        // categories use the manual one. Any other combination leaves the number
                        // at 0.
                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle)
                            _qstBeitragZeileLohnartNr = _mandantQST.AMAMQAutoErmittlungLANr.GetValueOrDefault();
                        else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.ManuelleErfassung)
                        {
                            _qstBeitragZeileLohnartNr = _mandantQST.AMAMQManuelleErfassungLANr.GetValueOrDefault();
                            // Only the manual-rate procedures take the Korrektur flag into
                            // account.
                            if (pStrukINQSTBetragBerechnung.Korrektur == true)
                                _beitragZeileKorr = true;
                        }
                        else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                            _qstBeitragZeileLohnartNr = _mandantQST.AMAMQAutoErmittlungLANr.GetValueOrDefault();
                        else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                        {
                            _qstBeitragZeileLohnartNr = _mandantQST.AMAMQManuelleErfassungLANr.GetValueOrDefault();
                            if (pStrukINQSTBetragBerechnung.Korrektur == true)
                                _beitragZeileKorr = true;
                        }

                        // Read for the header year; the monthly branch takes the linked wage-type
                        // numbers from it.
                        _qstBeitragZeileLohnart = GetLohnart(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, _qstBeitragZeileLohnartNr);
                        //
                        _lohnArtNrKorrektur = _mandantQST.AMAMQKorrekturLANr.GetValueOrDefault();
                        GetLohnart(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, _lohnArtNrKorrektur);
                    }

                    //Abrechnungsperiode lesen
                    if (!_error)
                    {
                        // 20 = Austrittsabrechnung
                        // 10 = Monatsabrechnung
                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt )
                            _abrechnungsPeriode = GetAbrechnungsPeriode(pContextMandantLohn, pStrukINQSTBetragBerechnung.Austritt.GetValueOrDefault().Year, pStrukINQSTBetragBerechnung.Austritt.GetValueOrDefault().Month);

                        // Normal runs use the header period end to find the start date. After-exit
                        // runs use the exit period end when it was found, because the exit decides
                        // the tariff; otherwise they use the header period end.
                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal )
                        {
                            _dtmDatumVonQSTBerechnung = AOLOTools.StartDatumFuerQSTBerechnungErmitteln(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault() ); 
                        }
                        else if (_abrechnungsPeriode != null)
                            _dtmDatumVonQSTBerechnung = AOLOTools.StartDatumFuerQSTBerechnungErmitteln(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, _abrechnungsPeriode.AMAKJJahr, _abrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault()); // zur Entscheidung des Tarifs ist das Austrittsdatum massgebend.
                        else
                            _dtmDatumVonQSTBerechnung = AOLOTools.StartDatumFuerQSTBerechnungErmitteln(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault()); // zur Entscheidung des Tarifs ist das Austrittsdatum massgebend.

                        // Month SV days always come from the header period, even in after-exit
                        // runs.
                        _anzSvTageMonat = AOLOTools.CalcSVTageMonat(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault(), pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault());

                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt )
                        {
                            // After-exit runs start from 30 days and switch to the exit period's
                            // own SV days when that period exists.
                            _anzSvTageAustritt = 30;
                            if (_abrechnungsPeriode != null)
                                _anzSvTageAustritt = AOLOTools.CalcSVTageMonat(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, _abrechnungsPeriode.AMAAPDatumVon.GetValueOrDefault(), _abrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault());

                            //Find last Abrechnung
                            // The last payroll is only looked up when an exit period exists.
                            if (_abrechnungsPeriode != null)
                            {
                                // A probe object with year, period and employee is passed to the
                                // lookup, which returns the newest payroll in that period or null.
                                _lohndatenMitarbeiterLetzte = new AMAMOLOLohndatenMitarbeiter();
                                _lohndatenMitarbeiterLetzte.AMAKJJahr = _abrechnungsPeriode.AMAKJJahr;
                                _lohndatenMitarbeiterLetzte.AMAAPPeriodeID = _abrechnungsPeriode.AMAAPPeriodeID;
                                _lohndatenMitarbeiterLetzte.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                                _lohndatenMitarbeiterLetzte = AMADBLOLohndatenMitarbeiter.SelectNeusteLohnabrechnungInPeriode(pContextMandantLohn, _lohndatenMitarbeiterLetzte);
                            }
                        }

                        // Year SV days run from the QST start date to the header period end.
                        _anzSvTageJahr = AOLOTools.CalcSVTageJahr(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, _dtmDatumVonQSTBerechnung.GetValueOrDefault(), pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault());

                        //SV-Tage Vorjahr ermitteln
                        int _vJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr - 1;
                        // The previous year is the header year minus one, ending on 31 December.
                        // Its start date and SV days are derived in the same way as for the
                        // current year.
                        DateTime _datumVJahrEnde = new DateTime(_vJahr, 12, 31);
                        _dtmDatumVJahrAustrittQSTBerechnung = AOLOTools.StartDatumFuerQSTBerechnungErmitteln(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, _vJahr, _datumVJahrEnde);
                        _anzSvTageVJahr = AOLOTools.CalcSVTageJahr(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, _dtmDatumVJahrAustrittQSTBerechnung.GetValueOrDefault(), _datumVJahrEnde);
                    }

                    if (!_error)
                    {
                        // Reset so that an unhandled procedure or category leaves the code empty.
                        _strQSTCode = string.Empty;
                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            _strQSTCode = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTCode;
                        else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                        {
                            // The suffix depends on the header year, canton and confession.
                            // Categories 2 and 3 put different fixed prefixes in front of it;
                            // category 1 keeps the code empty.
                            _strPersonCodeOhneAlter = GalneLor.Utilities.AOUTools.SetQSTKonfession(pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, _strKanton, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKonfession.GetValueOrDefault());
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 2)
                                _strQSTCode = "HE" + _strPersonCodeOhneAlter;
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 3)
                                _strQSTCode = "ME" + _strPersonCodeOhneAlter;
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 1)
                                _strQSTCode = string.Empty;
                        }
                        else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                            _strQSTCode = string.Empty;
                    }

                    // Only the monthly model is handled; any other model type sets _error, and no
                    // record or line is produced.
                    if (!_error)
                    {
                        //Berechnungsmodell Monatsmethode
                        if (_mandantQST.AMAMQBerechnungsModellTyp == (int)AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Monatsmodell)
                        {
                            // The month of the start date is passed as the first period of the
                            // cumulative sums below, which run up to the current period ID.
                            int _monatPeriode = _dtmDatumVonQSTBerechnung.Value.Month;

                            //Summe Bruttolohn Basis
                            _qstBerechnungsBasis_OUT = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null) && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && x.Lohnart.AMALAQSTPflichtig == true).Sum(s => s.AMALLBetrag));

                            //LohnartNr vom Berechnungslohn
                            int _qstBetragLohnartNr = _qstBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();

                            // Reset before the conditional sum, so an empty code contributes 0.
                            _lqstBerechnungsBasis = 0;
                            if (!string.IsNullOrEmpty(_strQSTCode))
                                _lqstBerechnungsBasis = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, _strKanton, _strQSTCode, _qstBetragLohnartNr);

                            //Anzahl Arbeitstage CH im Austritt
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && _abrechnungsPeriode != null)
                            {
                                // Sums the effective and maximum CH working days of the exit
                                // period alone, so an after-exit payment can be split by the days
                                // of the last working month.
                                AALStrukQSTKumuliertAnzahlArbeitstageCH _arbeitstageEffMax_Struk = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, _abrechnungsPeriode.AMAKJJahr, _abrechnungsPeriode.AMAAPPeriodeID, _abrechnungsPeriode.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                // An entry is added when either count is positive. With only
                                // maximum days, the split later scales the month wage to 0.
                                if (_arbeitstageEffMax_Struk != null && (_arbeitstageEffMax_Struk.AnzahlEffArbeitstage > 0 || _arbeitstageEffMax_Struk.AnzahlMaxArbeitstage > 0))
                                {
                                    AALStrukQSTMitarbeiterAnzahlTage _anzahlTageStruk = new AALStrukQSTMitarbeiterAnzahlTage();
                                    _anzahlTageStruk.AnzahlEffektiveTage = _arbeitstageEffMax_Struk.AnzahlEffArbeitstage;
                                    _anzahlTageStruk.AnzahlTageMax = _arbeitstageEffMax_Struk.AnzahlMaxArbeitstage;
                                    _anzahlTageStruk.MitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                                    // The list belongs to the caller's struct, so entries appended
                                    // here remain there after the call.
                                    if (pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage == null)
                                        pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage = new List<AALStrukQSTMitarbeiterAnzahlTage>();

                                    pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Add(_anzahlTageStruk);
                                }
                            }

                            //Ausscheidung Auslandtage
                            if (pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage != null && pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Count > 0)
                            {
                                // Find returns the first entry for the employee, so an entry the
                                // caller already supplied takes precedence over one appended
                                // above.
                                AALStrukQSTMitarbeiterAnzahlTage _anzahlTageMitarbeiter = pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Find(f => f.MitarbeiterID == pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                // Without a day-count entry, the basis stays the plain taxable
                                // gross and all split values stay null.
                                if (_anzahlTageMitarbeiter != null)
                                {
                                    //Lohn aktueller Monat
                                    _lohnAktuellerMonatCHTage = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null) && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && (x.Lohnart.AMALAQSTPflichtig == true) && (x.Lohnart.AMALAQSTAusscheidungAuslandtageTyp == 10)).Sum(s => s.AMALLBetrag));

                                    // Both counts must be present; otherwise the basis keeps the
                                    // plain gross.
                                    if (_anzahlTageMitarbeiter.AnzahlTageMax != null && _anzahlTageMitarbeiter.AnzahlEffektiveTage != null)
                                    {
                                        // e.g. a month wage of 6000 with 15 effective of 20
                                        // maximum CH days gives 6000 / 20 * 15 = 4500.
                                        _aktuellerMonatEffCHTage = _anzahlTageMitarbeiter.AnzahlEffektiveTage.GetValueOrDefault();
                                        _aktuellerMonatMaxCHTage = _anzahlTageMitarbeiter.AnzahlTageMax.GetValueOrDefault();

                                        // Zero maximum days leaves nothing to share the month wage
                                        // over, so the month portion becomes 0 and the division
                                        // below is avoided.
                                        if (_aktuellerMonatMaxCHTage == 0)
                                        {
                                            _lohnAktuellerMonatCHTage = 0;
                                            _qstBerechnungsBasis_OUT = 0;
                                        }
                                        else if (_aktuellerMonatMaxCHTage > 0)
                                            _lohnAktuellerMonatCHTage = _lohnAktuellerMonatCHTage / _aktuellerMonatMaxCHTage * _aktuellerMonatEffCHTage;

                                        //Lohn aktuelles Jahr
                                        decimal? _betragAusscheidungJahr = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null) && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && (x.Lohnart.AMALAQSTPflichtig == true) && (x.Lohnart.AMALAQSTAusscheidungAuslandtageTyp == 20)).Sum(s => s.AMALLBetrag));
                                        // Reset, so that missing year items or day counts
                                        // contribute 0.
                                        _lohnAktuellesJahrCHTage = 0;
                                        _aktuellesJahrEffCHTage = 0;
                                        _aktuellesJahrMaxCHTage = 0;

                                        // The year split runs only when this run has items with
                                        // split type 20.
                                        if (_betragAusscheidungJahr != 0)
                                        {
                                            // The same filter as the sum above, kept as a list so
                                            // that each item can be split and updated on its own.
                                            List<AMAMOLOLohndatenLA> _listTmp = new List<AMAMOLOLohndatenLA>(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null) && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && (x.Lohnart.AMALAQSTPflichtig == true) && (x.Lohnart.AMALAQSTAusscheidungAuslandtageTyp == 20)));
                                            if (_listTmp != null && _listTmp.Count > 0)
                                            {
                                                AALStrukQSTKumuliertAnzahlArbeitstageCH _arbeitstageJahr_Struk = null;

                                                // Normal runs sum days in the header year and
                                                // after-exit runs in the exit period's year, both
                                                // from the start month up to the period ID.
                                                if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                    _arbeitstageJahr_Struk = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, _monatPeriode, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                                else
                                                    _arbeitstageJahr_Struk = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, _abrechnungsPeriode.AMAKJJahr, _monatPeriode, _abrechnungsPeriode.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);

                                                // Unlike the entry check above, both counts must be
                                                // positive here; otherwise nothing is added for the
                                                // year and the item lines are left unchanged.
                                                if (_arbeitstageJahr_Struk != null && _arbeitstageJahr_Struk.AnzahlEffArbeitstage > 0 && _arbeitstageJahr_Struk.AnzahlMaxArbeitstage > 0)
                                                {
                                                    _aktuellesJahrEffCHTage = _arbeitstageJahr_Struk.AnzahlEffArbeitstage;
                                                    _aktuellesJahrMaxCHTage = _arbeitstageJahr_Struk.AnzahlMaxArbeitstage;
                                                    decimal? _betragAusscheidung = 0;

                                                    // Each item is split separately, because the earlier
                                                    // amounts are summed per wage type number.
                                                    foreach (AMAMOLOLohndatenLA _l in _listTmp)
                                                    {
                                                        decimal _sumQSTBetrag = 0;

                                                        // Earlier QST-relevant amounts of the same wage
                                                        // type, from the start month up to the current
                                                        // period.
                                                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                            _sumQSTBetrag = AMADBLOLohndatenLA.SumQSTBetrag(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, _monatPeriode, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, _l.AMALALohnartNr);
                                                        else
                                                            _sumQSTBetrag = AMADBLOLohndatenLA.SumQSTBetrag(pContextMandantLohn, _abrechnungsPeriode.AMAKJJahr, _monatPeriode, _abrechnungsPeriode.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, _l.AMALALohnartNr);

                                                        // The cumulated amount is scaled by effective over
                                                        // maximum CH days of the year, e.g. 1000 earlier
                                                        // plus 500 now with 30 of 40 days gives 1125.
                                                        _betragAusscheidung = (_sumQSTBetrag + _l.AMALLBetrag) / _aktuellesJahrMaxCHTage * _aktuellesJahrEffCHTage;

                                                        decimal _summeAusscheidungAuslandtage = 0;
                                                        // Earlier split amounts of the same wage type over
                                                        // the same range.
                                                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                                            _summeAusscheidungAuslandtage = AMADBLOLohndatenLA.SumQSTAuscheidungAuslandtage(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, _monatPeriode, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, _l.AMALALohnartNr);
                                                        else
                                                            _summeAusscheidungAuslandtage = AMADBLOLohndatenLA.SumQSTAuscheidungAuslandtage(pContextMandantLohn, _abrechnungsPeriode.AMAKJJahr, _monatPeriode, _abrechnungsPeriode.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, _l.AMALALohnartNr);

                                                        // Subtracting what was split earlier leaves the
                                                        // share that falls to this run; with 800 already
                                                        // split, the example above gives 325.
                                                        _betragAusscheidung = _betragAusscheidung - _summeAusscheidungAuslandtage;
                                                        // The share is written onto the input wage line, so
                                                        // a later run can sum it as an earlier split amount.
                                                        _l.AMALLQSTLohnAusscheidungAuslandtage = _betragAusscheidung;
                                                        // The shares of all type-20 items together form the
                                                        // year portion of the basis.
                                                        _lohnAktuellesJahrCHTage += _betragAusscheidung.GetValueOrDefault();
                                                    }
                                                }
                                            }
                                        }

                                        //Lohn Vorjahr
                                        decimal? _betragAusscheidungVorjahr = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null) && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && (x.Lohnart.AMALAQSTPflichtig == true) && (x.Lohnart.AMALAQSTAusscheidungAuslandtageTyp == 30)).Sum(s => s.AMALLBetrag));
                                        decimal _tmpBetragZulage = 0;
                                        // Items with split type 30 form the previous-year portion;
                                        // _tmpBetragZulage adds 0.
                                        _lohnVorjahrCHTage = _betragAusscheidungVorjahr.GetValueOrDefault() + _tmpBetragZulage;
                                        _vorjahrEffCHTage = 0;
                                        _vorjahrMaxCHTage = 0;

                                        // Previous-year days are looked up only when such items
                                        // exist. Without positive counts, the amount stays
                                        // unscaled.
                                        if (_lohnVorjahrCHTage != 0)
                                        {
                                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                            {
                                                // Both run types sum the previous year's days from
                                                // the month of the previous-year start date through
                                                // period 12.
                                                int _vmonatJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr - 1;
                                                int _vmonatPeriode = _dtmDatumVJahrAustrittQSTBerechnung.Value.Month;
                                                AALStrukQSTKumuliertAnzahlArbeitstageCH _arbeitstageEffMax_DurchschnittVMonat_Struk = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, _vmonatJahr, _vmonatPeriode, 12, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                                if (_arbeitstageEffMax_DurchschnittVMonat_Struk != null && _arbeitstageEffMax_DurchschnittVMonat_Struk.AnzahlEffArbeitstage > 0 && _arbeitstageEffMax_DurchschnittVMonat_Struk.AnzahlMaxArbeitstage > 0)
                                                {
                                                    _vorjahrEffCHTage = _arbeitstageEffMax_DurchschnittVMonat_Struk.AnzahlEffArbeitstage;
                                                    _vorjahrMaxCHTage = _arbeitstageEffMax_DurchschnittVMonat_Struk.AnzahlMaxArbeitstage;
                                                    // e.g. 2400 with 110 of 220 days gives 2400 / 220 *
                                                    // 110 = 1200.
                                                    _lohnVorjahrCHTage = _lohnVorjahrCHTage / _vorjahrMaxCHTage * _vorjahrEffCHTage;
                                                }
                                            }
                                            else
                                            {
                                                int _monatJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr - 1;
                                                int _vMonatPeriodeAustritt = _dtmDatumVJahrAustrittQSTBerechnung.Value.Month;
                                                AALStrukQSTKumuliertAnzahlArbeitstageCH _arbeitstageEffMax_DurchschnittMonat_Struk = AMADBLOLohndatenMitarbeiter.SumAnzahlEffArbeitstageCH(pContextMandantLohn, _monatJahr, _vMonatPeriodeAustritt, 12, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                                if (_arbeitstageEffMax_DurchschnittMonat_Struk != null && _arbeitstageEffMax_DurchschnittMonat_Struk.AnzahlEffArbeitstage > 0 && _arbeitstageEffMax_DurchschnittMonat_Struk.AnzahlMaxArbeitstage > 0)
                                                {
                                                    _vorjahrEffCHTage = _arbeitstageEffMax_DurchschnittMonat_Struk.AnzahlEffArbeitstage;
                                                    _vorjahrMaxCHTage = _arbeitstageEffMax_DurchschnittMonat_Struk.AnzahlMaxArbeitstage;
                                                    _lohnVorjahrCHTage = _lohnVorjahrCHTage / _vorjahrMaxCHTage * _vorjahrEffCHTage;
                                                }
                                            }
                                        }

                                        // The basis becomes the rounded sum of the three portions
                                        // and replaces the plain taxable gross computed before the
                                        // split.
                                        _qstBerechnungsBasis_OUT = AOUTools.Rundung(_lohnAktuellerMonatCHTage.GetValueOrDefault() + _lohnAktuellesJahrCHTage + _lohnVorjahrCHTage);
                                        // The split values are kept for the QST record, even when
                                        // a portion is 0.
                                        _qstLohnAktuellerMonatCHTage_OUT = _lohnAktuellerMonatCHTage;
                                        _qstAktuellerMonatEffCHTage_OUT = _aktuellerMonatEffCHTage;
                                        _qstAktuellerMonatMaxCHTage_OUT = _aktuellerMonatMaxCHTage;
                                        _qstLohnAktuellesJahrCHTage_OUT = _lohnAktuellesJahrCHTage;
                                        _qstAktuellesJahrEffCHTage_OUT = _aktuellesJahrEffCHTage;
                                        _qstAktuellesJahrMaxCHTage_OUT = _aktuellesJahrMaxCHTage;
                                        _qstLohnVorjahrCHTage_OUT = _lohnVorjahrCHTage;
                                        _qstVorjahrEffCHTage_OUT = _vorjahrEffCHTage;
                                        _qstVorjahrMaxCHTage_OUT = _vorjahrMaxCHTage;
                                    }
                                }
                            }

                            // Combines this run's basis with the stored basis sum. Normal runs tax
                            // this amount, and the further-employment branch uses it as the test
                            // income.
                            _qstBerechnungssummeLohn = _qstBerechnungsBasis_OUT.GetValueOrDefault() + _lqstBerechnungsBasis.GetValueOrDefault();

                            // Nebeneinkuenfte
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == 20)
                                _betragErsatzeinkuenfte = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null) && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && (x.Lohnart.AMALAQSTPflichtig == true) && (x.Lohnart.AMALAQSTSatzbestimmungsTyp == 100)).Sum(s => s.AMALLBetrag));
                            else
                                _betragErsatzeinkuenfte = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null) && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && (x.Lohnart.AMALAQSTPflichtig == true) && (x.Lohnart.AMALAQSTSatzbestimmungsTyp == 100 || x.Lohnart.AMALAQSTSatzbestimmungsTyp == 110)).Sum(s => s.AMALLBetrag));

                            //SB period.
                            if (((pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == 10) || pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Monatslohn)
                                && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar == false)
                            {
                                // Employees with hourly payout 10 or a monthly wage who have a
                                // further employment with a determinable workload take the
                                // cumulative from stored QST records. All others take it from
                                // stored periodic basis rows of the linked wage type, with an
                                // empty code filter.
                                _qstSBLohnPeriodischKumNorm = AMADBLOLohndatenQST.SumQSTSBLohnPeriodischVHKum(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, _strKanton, _strQSTCode);
                            }
                            else
                            {
                                int _lohnArtNrSBPeriodisch = _qstBeitragZeileLohnart.AMALABerechnungsQSTSBPeriodischLANr.GetValueOrDefault();
                                // The periodic wage type linked to the deduction wage type names
                                // the rows summed here.
                                _qstSBLohnPeriodischKumNorm = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, _strKanton, "", _lohnArtNrSBPeriodisch);
                            }

                            //SB Lohn aperiodisch
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == 20)
                                _summeBerechnungsbasisVariable = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null) && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && (x.Lohnart.AMALAQSTPflichtig == true) && (x.Lohnart.AMALAQSTSatzbestimmungsTyp == 300)).Sum(s => s.AMALLBetrag));
                            else
                                _summeBerechnungsbasisVariable = Convert.ToDecimal(pStrukINQSTBetragBerechnung.ListLohdatenLA.Where(x => (x.Lohnart != null) && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && (x.Lohnart.AMALAQSTPflichtig == true) && (x.Lohnart.AMALAQSTSatzbestimmungsTyp == 300 || x.Lohnart.AMALAQSTSatzbestimmungsTyp == 310)).Sum(s => s.AMALLBetrag));

                            int _lohnArtNrSBAperiodisch = _qstBeitragZeileLohnart.AMALABerechnungsQSTSBAperiodischLANr.GetValueOrDefault();
                            // Stored aperiodic basis rows of the linked wage type, without a code
                            // filter.
                            _qstVariableLohnKumAperiodischNorm = AMADBLOLohndatenBasen.SumQSTBasen(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, _strKanton, "", _lohnArtNrSBAperiodisch);
                            // This run's aperiodic items are added, so the cumulative includes the
                            // current run.
                            _qstVariableLohnKumAperiodischNorm = _qstVariableLohnKumAperiodischNorm.GetValueOrDefault() + _summeBerechnungsbasisVariable.GetValueOrDefault();

                            //Berechnung satzbestimmendes Einkommen
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == 20)
                            {
                                // Hourly-paid employees with payout 20 get their income from an
                                // averaged hourly rate times the fixed 180 hours, plus the
                                // aperiodic part.
                                _qstMonatsArbeitszeit = _qstNormMonatsstunden;
                                _betragErsatzeinkuenfte = AOUTools.Rundung(_betragErsatzeinkuenfte.GetValueOrDefault());
                                // The rounded replacement income of this run is added to the
                                // cumulative periodic wage before the average is formed.
                                _qstSBLohnPeriodischKumNorm = _qstSBLohnPeriodischKumNorm.GetValueOrDefault() + _betragErsatzeinkuenfte.GetValueOrDefault();

                                // The hours input shares the header, employee and wage lines with
                                // this call and starts at the current period under the monthly
                                // model.
                                AALStrukINQSTAnzahlStunden _inQSTAnzahlStunden = new AALStrukINQSTAnzahlStunden();
                                _inQSTAnzahlStunden.LohndatenKopf = pStrukINQSTBetragBerechnung.LohndatenKopf;
                                _inQSTAnzahlStunden.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                                _inQSTAnzahlStunden.ListLohdatenLA = pStrukINQSTBetragBerechnung.ListLohdatenLA;
                                _inQSTAnzahlStunden.VonPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                                _inQSTAnzahlStunden.QSTKantonCD = _strKanton;
                                _inQSTAnzahlStunden.QSTBerechnungsModellTyp = AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Monatsmodell;

                                AALStrukOUTQSTAnzahlStunden _OUTQSTAnzahlStunden = LohndatenQSTAnzahlStunden(pContextMandantLohn, _inQSTAnzahlStunden);
                                // A null result leaves all hourly figures null, and the income
                                // below then becomes 0.
                                if (_OUTQSTAnzahlStunden != null)
                                {
                                    _qstStundenansatz = _OUTQSTAnzahlStunden.Stundenansatz;
                                    _qstAnzahlStundenAktuelleLohnabrechnung = _OUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung;
                                    _qstAnzahlStundenKum = _OUTQSTAnzahlStunden.AnzahlStundenKum;

                                    // Zero hours in this run means no new average can be formed,
                                    // so the last stored averaged rate is reused. Zero cumulative
                                    // hours leave the rate null.
                                    if (_qstAnzahlStundenAktuelleLohnabrechnung == 0 )
                                    {
                                        //Stundenansatz noch nicht bestimmt
                                        _qstGemittelterStundenansatz = AMADBLOLohndatenQST.GetLastGemittelterStundenansatz(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter);
                                    }
                                    else if (_qstSBLohnPeriodischKumNorm != null && _qstAnzahlStundenKum != 0)
                                        _qstGemittelterStundenansatz = _qstSBLohnPeriodischKumNorm.GetValueOrDefault() / _qstAnzahlStundenKum;
                                }
                                //
                                _qstSBEinkommen = _qstGemittelterStundenansatz * _qstMonatsArbeitszeit.GetValueOrDefault() + _qstVariableLohnKumAperiodischNorm.GetValueOrDefault();
                                // e.g. cumulative 4500 over 150 hours gives 30; 30 * 180 + 500
                                // aperiodic gives 5900 before rounding. A null averaged rate makes
                                // the product null, which rounds to 0.
                                _qstSBEinkommen = AOUTools.Rundung(_qstSBEinkommen.GetValueOrDefault());
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar == true)
                            {
                                //Umrechnung auf 30 Tage
                                AALStrukQSTTarifErmittlung_OUT _qstTarifErmittlung = AAPDBQuellensteuerTarife.SelectTarifSatz(new AALStrukQSTTarifErmittlung_IN() { Kalenderjahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, KantonCD = _strKanton, QSTCode = "MED", SteuerbaresEinkommen = _qstBerechnungssummeLohn});
                                // For further employment with an undeterminable workload, the
                                // tariff is read with a fixed code for the current wage sum, only
                                // to obtain a minimum tax for that income.
                                if (_qstTarifErmittlung != null)
                                {
                                    // The rate read here is overwritten by the main tariff lookup
                                    // when a QST code exists.
                                    _qstTarifSatz_OUT = Convert.ToDecimal(_qstTarifErmittlung.SteuerProzent);
                                    _qstTarifMindestSteuer = _qstTarifErmittlung.SteuerBetrag;
                                }

                                // Stays 0 when the tariff has no minimum; a positive wage sum then
                                // always wins the comparison below. e.g. a wage sum of 3000 over
                                // 20 SV days against a scaled minimum of 60 gives 3000 / 20 * 30 =
                                // 4500.
                                decimal _steuerBetragDurchschnitt = 0;

                                //Nur Min-Steuer nehmen oder berechneter Quellensteuersatz bei Lohnperiode
                                if (_qstTarifMindestSteuer > 0)
                                    _steuerBetragDurchschnitt = Math.Round(_qstTarifMindestSteuer / 30 * _anzSvTageMonat, 4, MidpointRounding.AwayFromZero);

                                // This branch scales by the month's social insurance days. With
                                // zero days the amount is taken unscaled.
                                if (_anzSvTageMonat == 0)
                                    _qstSBEinkommen = _qstBerechnungssummeLohn > _steuerBetragDurchschnitt ? _qstBerechnungssummeLohn : _steuerBetragDurchschnitt;
                                else if (_qstBerechnungssummeLohn > _steuerBetragDurchschnitt)
                                    _qstSBEinkommen = _qstBerechnungssummeLohn / _anzSvTageMonat * 30;
                                else
                                    _qstSBEinkommen = _steuerBetragDurchschnitt / _anzSvTageMonat * 30;

                                // The replacement income only enters the stored cumulative here;
                                // the income above is already fixed.
                                _qstSBLohnPeriodischKumNorm = _qstSBLohnPeriodischKumNorm.GetValueOrDefault() + _betragErsatzeinkuenfte.GetValueOrDefault();
                            }
                            else
                            {
                                // With a further employment and a determinable workload,
                                // replacement income is grossed up from the own grade to a total
                                // grade by one of three types. Without a further employment it is
                                // left as is.
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true)
                                {
                                    if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 10)
                                    {
                                        // Hourly payout 10 derives the own grade from hours
                                        // through LohndatenQSTEigenerBGBerechnen; all others take
                                        // the grade from the QST master data. If the helper
                                        // returns null, the grade stays null and the gross-up is
                                        // skipped.
                                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == 10)
                                        {
                                            AALStrukOUTQSTBeschaegtigungsgrad _OUTQSTBeschaegtigungsgrad = LohndatenQSTEigenerBGBerechnen(pContextMandantLohn, _strKanton, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung, _anzSvTageMonat);
                                            if (_OUTQSTBeschaegtigungsgrad != null && _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden != null)
                                            {
                                                _qstMonatsArbeitszeit = _OUTQSTBeschaegtigungsgrad.MonatsArbeitszeit;
                                                _qstStundenansatz = _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.Stundenansatz;
                                                _qstAnzahlStundenAktuelleLohnabrechnung = _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung;
                                                _qstAnzahlStundenKum = _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenKum;
                                                _qstBeschaeftigungsgrad = _OUTQSTBeschaegtigungsgrad.BeschaeftigungsGradAktuell;
                                            }
                                        }
                                        else
                                            _qstBeschaeftigungsgrad = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQBeschaeftigungsGrad.GetValueOrDefault();

                                        // e.g. own grade 60 and a cumulative of 3000 give 3000 /
                                        // 60 * 100 = 5000, with 40 at other employers.
                                        if (_qstBeschaeftigungsgrad > 0)
                                        {
                                            _qstBeschaeftigungsgradRentnerIN = _qstBeschaeftigungsgradTotal;
                                            _qstBeschaeftigungsgradRentner = _qstBeschaeftigungsgradRentnerIN - _qstBeschaeftigungsgrad;
                                            // This run's amount and the cumulative are kept for
                                            // the record before the amount is replaced by the
                                            // grossed-up value.
                                            _qstSBLohnPeriodischVH = _betragErsatzeinkuenfte;
                                            _qstSBLohnPeriodischVHKum = _qstSBLohnPeriodischKumNorm + _betragErsatzeinkuenfte;

                                            _betragErsatzeinkuenfte = _qstSBLohnPeriodischVHKum.GetValueOrDefault() / _qstBeschaeftigungsgrad * _qstBeschaeftigungsgradRentnerIN;
                                        }
                                    }
                                    else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 20)
                                    {
                                        // Type 20: the other employer's grade comes from master
                                        // data and is added to the own grade.
                                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == 10)
                                        {
                                            AALStrukOUTQSTBeschaegtigungsgrad _OUTQSTBeschaegtigungsgrad = LohndatenQSTEigenerBGBerechnen(pContextMandantLohn, _strKanton, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung, _anzSvTageMonat);
                                            if (_OUTQSTBeschaegtigungsgrad != null && _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden != null)
                                            {
                                                _qstMonatsArbeitszeit = _OUTQSTBeschaegtigungsgrad.MonatsArbeitszeit;
                                                _qstStundenansatz = _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.Stundenansatz;
                                                _qstAnzahlStundenAktuelleLohnabrechnung = _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung;
                                                _qstAnzahlStundenKum = _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenKum;
                                                _qstBeschaeftigungsgrad = _OUTQSTBeschaegtigungsgrad.BeschaeftigungsGradAktuell;
                                            }
                                        }
                                        else
                                            _qstBeschaeftigungsgrad = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQBeschaeftigungsGrad.GetValueOrDefault();

                                        // Read before the check, so it reaches the record even
                                        // when no gross-up happens.
                                        _qstBeschaeftigungsgradRentner = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGTotalBeschGrad.GetValueOrDefault();

                                        // e.g. own 60 plus other 30 gives 90, and a cumulative of
                                        // 3000 becomes 3000 / 60 * 90 = 4500.
                                        if (_qstBeschaeftigungsgrad > 0 && _qstBeschaeftigungsgradRentner > 0)
                                        {
                                            _qstBeschaeftigungsgradRentnerIN = _qstBeschaeftigungsgrad + _qstBeschaeftigungsgradRentner;
                                            _qstSBLohnPeriodischVH = _betragErsatzeinkuenfte;
                                            _qstSBLohnPeriodischVHKum = _qstSBLohnPeriodischKumNorm + _betragErsatzeinkuenfte;

                                            _betragErsatzeinkuenfte = _qstSBLohnPeriodischVHKum.GetValueOrDefault() / _qstBeschaeftigungsgrad * _qstBeschaeftigungsgradRentnerIN;
                                        }
                                    }
                                    else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 30)
                                    {
                                        // Type 30: the total grade follows from wages, as the own
                                        // grade times the total wage over the own wage.
                                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == 10)
                                        {
                                            AALStrukOUTQSTBeschaegtigungsgrad _OUTQSTBeschaegtigungsgrad = LohndatenQSTEigenerBGBerechnen(pContextMandantLohn, _strKanton, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung, _anzSvTageMonat);
                                            if (_OUTQSTBeschaegtigungsgrad != null && _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden != null)
                                            {
                                                _qstMonatsArbeitszeit = _OUTQSTBeschaegtigungsgrad.MonatsArbeitszeit;
                                                _qstStundenansatz = _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.Stundenansatz;
                                                _qstAnzahlStundenAktuelleLohnabrechnung = _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenAktuelleLohnabrechnung;
                                                _qstAnzahlStundenKum = _OUTQSTBeschaegtigungsgrad.StrukOUTQSTAnzahlStunden.AnzahlStundenKum;
                                                _qstBeschaeftigungsgrad = _OUTQSTBeschaegtigungsgrad.BeschaeftigungsGradAktuell;
                                            }
                                        }
                                        else
                                            _qstBeschaeftigungsgrad = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQBeschaeftigungsGrad.GetValueOrDefault();

                                        // Total wage at other employers, from the employee's QST
                                        // master data.
                                        decimal _qstBetragLohnRentner = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGTotalLohn.GetValueOrDefault();

                                        // A zero wage sum would make the ratio undefined, so no
                                        // gross-up happens.
                                        if (_qstBerechnungssummeLohn != 0)
                                        {
                                            if (_qstBeschaeftigungsgrad > 0 && _qstBetragLohnRentner > 0)
                                            {
                                                decimal _qstLohnTotal = _qstBerechnungssummeLohn + _qstBetragLohnRentner;
                                                // e.g. grade 60, own wage 3000 and other wage 2000
                                                // give 60 / 3000 * 5000 = 100 in total and 40 at
                                                // others.
                                                _qstBeschaeftigungsgradRentnerIN = _qstBeschaeftigungsgrad / _qstBerechnungssummeLohn * _qstLohnTotal;
                                                _qstBeschaeftigungsgradRentner = _qstBeschaeftigungsgradRentnerIN.GetValueOrDefault() - _qstBeschaeftigungsgrad.GetValueOrDefault();
                                                _qstSBLohnPeriodischVH = _betragErsatzeinkuenfte;
                                                _qstSBLohnPeriodischVHKum = _qstSBLohnPeriodischKumNorm + _betragErsatzeinkuenfte;

                                                _betragErsatzeinkuenfte = _qstSBLohnPeriodischVHKum.GetValueOrDefault() / _qstBeschaeftigungsgrad * _qstBeschaeftigungsgradRentnerIN;
                                            }
                                        }
                                    }
                                }

                                // Rounded after any gross-up, so the periodic basis row holds the
                                // rounded value.
                                _betragErsatzeinkuenfte = AOUTools.Rundung(_betragErsatzeinkuenfte.GetValueOrDefault());

                                // For the group that took its cumulative from stored QST records,
                                // a grossed-up amount already includes that cumulative, so it
                                // replaces it instead of being added. All others add this run's
                                // amount.
                                if (((pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerAuszahlung == 10) || pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Monatslohn)
                                    && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar == false)
                                    _qstSBLohnPeriodischKumNorm = _betragErsatzeinkuenfte.GetValueOrDefault();
                                else
                                    _qstSBLohnPeriodischKumNorm = _qstSBLohnPeriodischKumNorm.GetValueOrDefault() + _betragErsatzeinkuenfte.GetValueOrDefault();

                                // Normal runs annualise the periodic part to 30 SV days and add
                                // the aperiodic part unscaled.
                                if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                {
                                    // e.g. 4000 over 20 days gives 6000, plus 500 aperiodic gives
                                    // 6500. With 0 days the periodic part is used unscaled.
                                    if (_anzSvTageMonat > 0)
                                        _qstSBEinkommen = _qstSBLohnPeriodischKumNorm.GetValueOrDefault() / _anzSvTageMonat * 30 + _qstVariableLohnKumAperiodischNorm.GetValueOrDefault();
                                    else
                                        _qstSBEinkommen = _qstSBLohnPeriodischKumNorm.GetValueOrDefault() + _qstVariableLohnKumAperiodischNorm.GetValueOrDefault();

                                    _qstSBEinkommen = AOUTools.Rundung(_qstSBEinkommen.GetValueOrDefault());
                                }
                                else
                                {
                                    // Reset so that, without a matching after-exit row, no earlier
                                    // values enter the sums, the netting or the correction entry.
                                    _nachAustrittBetragLohn = 0;
                                    _nachAustrittSatzbestimmendLohn = 0;
                                    _nachAustrittSBLohnPeriodisch = 0;
                                    _nachAustrittSBLohnAperiodisch = 0;

                                    AMAMOLOLohndatenBasenNachAustritt _lohndatenBasenNachAustritt = null;
                                    // The after-exit row is matched first by the deduction wage
                                    // type number, then by any deduction wage type with
                                    // calculation type 6 or 12 and subtype 8.
                                    _lohndatenBasenNachAustritt = pStrukINQSTBetragBerechnung.ListMitarbeiterLohndatenBasenNachAustritt.Where(w => w.AMALALohnartNr == _qstBeitragZeileLohnartNr).FirstOrDefault();
                                    if (_lohndatenBasenNachAustritt == null)
                                        _lohndatenBasenNachAustritt = pStrukINQSTBetragBerechnung.ListMitarbeiterLohndatenBasenNachAustritt.Where(w => w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege && (w.Lohnart.AMALABerechnungsTyp == 6 || w.Lohnart.AMALABerechnungsTyp == 12) && w.Lohnart.AMALABerechnungsAutoGenSubTyp == 8).FirstOrDefault();

                                    if (_lohndatenBasenNachAustritt != null)
                                    {
                                        // Only the after-exit row's relevant amounts are taken,
                                        // each 0 when null.
                                        _nachAustrittBetragLohn = _lohndatenBasenNachAustritt.AMALNBetragLohnRelevant.GetValueOrDefault();
                                        _nachAustrittSatzbestimmendLohn = _lohndatenBasenNachAustritt.AMALNQSTSatzbestimmendLohnRelevant.GetValueOrDefault();
                                        _nachAustrittQSTAbzug = _lohndatenBasenNachAustritt.AMALNQSTAbzugRelevant.GetValueOrDefault();
                                        _nachAustrittSBLohnPeriodisch = _lohndatenBasenNachAustritt.AMALNQSTSBLohnPeriodischRelevant.GetValueOrDefault();
                                        _nachAustrittSBLohnAperiodisch = _lohndatenBasenNachAustritt.AMALNQSTSBLohnAperiodischRelevant.GetValueOrDefault();

                                        // From the year threshold checked here onward, the
                                        // after-exit periodic amount is added to the cumulative.
                                        // For earlier start years, the stored rate-determining
                                        // wage replaces the cumulative, or the wage amount when
                                        // that is 0.
                                        if (_dtmDatumVonQSTBerechnung.Value.Year >= 2021)
                                            _qstSBLohnPeriodischKumNorm = _qstSBLohnPeriodischKumNorm.GetValueOrDefault() + _nachAustrittSBLohnPeriodisch;
                                        else if (_nachAustrittSatzbestimmendLohn != 0)
                                            _qstSBLohnPeriodischKumNorm = _nachAustrittSatzbestimmendLohn;
                                        else
                                            _qstSBLohnPeriodischKumNorm = _nachAustrittBetragLohn;

                                        // Only entitlement type 10 adds the after-exit aperiodic
                                        // amount.
                                        if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 10)
                                            _qstVariableLohnKumAperiodischNorm = _qstVariableLohnKumAperiodischNorm.GetValueOrDefault() + _nachAustrittSBLohnAperiodisch;
                                    }

                                    // After-exit runs annualise to the exit period's SV days,
                                    // which are 30 when no exit period was found.
                                    if (_anzSvTageAustritt > 0)
                                        _qstSBEinkommen = _qstSBLohnPeriodischKumNorm.GetValueOrDefault() / _anzSvTageAustritt * 30 + _qstVariableLohnKumAperiodischNorm.GetValueOrDefault();
                                    else
                                        _qstSBEinkommen = _qstSBLohnPeriodischKumNorm.GetValueOrDefault() + _qstVariableLohnKumAperiodischNorm.GetValueOrDefault();

                                    // Rounded in both run types, so the rate-determining basis row
                                    // holds a rounded income.
                                    _qstSBEinkommen = AOUTools.Rundung(_qstSBEinkommen.GetValueOrDefault());
                                }
                            }

                            //Tarif ermitteln
                            if (!string.IsNullOrEmpty(_strQSTCode))
                            {
                                // The tariff is looked up only with a QST code; otherwise the rate
                                // is 0, and only the manual branches below can set one.
                                AALStrukQSTTarifErmittlung_IN _qstTarifErmittlung_IN = new AALStrukQSTTarifErmittlung_IN();
                                // For after-exit entitlement 10, the tariff year is the year of
                                // the newest payroll in the exit period, falling back to the
                                // header year.
                                if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 10)
                                {
                                    // Austritt Abrechnung Tarif aufgrund Lohnabrechnung
                                    if (_lohndatenMitarbeiterLetzte != null)
                                        _qstTarifErmittlung_IN.Kalenderjahr = _lohndatenMitarbeiterLetzte.AMAKJJahr;
                                    else
                                        _qstTarifErmittlung_IN.Kalenderjahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                                }
                                else
                                    _qstTarifErmittlung_IN.Kalenderjahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;

                                _qstTarifErmittlung_IN.KantonCD = _strKanton;
                                _qstTarifErmittlung_IN.QSTCode = _strQSTCode;
                                // The rate-determining income, not the taxed wage, selects the
                                // tariff row.
                                _qstTarifErmittlung_IN.SteuerbaresEinkommen = _qstSBEinkommen.GetValueOrDefault();

                                // A null result leaves the rate and minimum as they were before, 0
                                // unless the fixed-code lookup above set them.
                                AALStrukQSTTarifErmittlung_OUT _qstTarifErmittlung_OUT = AAPDBQuellensteuerTarife.SelectTarifSatz(_qstTarifErmittlung_IN);
                                if (_qstTarifErmittlung_OUT != null)
                                {
                                    _qstTarifSatz_OUT = Convert.ToDecimal(_qstTarifErmittlung_OUT.SteuerProzent);
                                    _qstTarifMindestSteuer = _qstTarifErmittlung_OUT.SteuerBetrag;

                                    // The minimum is scaled to the month's SV days, else to the
                                    // exit days, else left for 30 days, e.g. 90 over 20 days gives
                                    // 60.
                                    if (_qstTarifMindestSteuer > 0)
                                    {
                                        // The unscaled value is kept before scaling, for the
                                        // record.
                                        _qstTarifMindestSteuer_OUT = _qstTarifMindestSteuer;
                                        if (_anzSvTageMonat != 0)
                                            _qstTarifMindestSteuer = Math.Round(_qstTarifMindestSteuer / 30 * _anzSvTageMonat, 4, MidpointRounding.AwayFromZero);
                                        else if (_anzSvTageAustritt != 0)
                                            _qstTarifMindestSteuer = Math.Round(_qstTarifMindestSteuer / 30 * _anzSvTageAustritt, 4, MidpointRounding.AwayFromZero);
                                        else
                                            _qstTarifMindestSteuer = Math.Round(_qstTarifMindestSteuer / 30 * 30, 4, MidpointRounding.AwayFromZero);

                                        // Rounded again with AOUTools.Rundung after the four-place
                                        // rounding.
                                        _qstTarifMindestSteuer = AOUTools.Rundung(_qstTarifMindestSteuer);
                                    }
                                }
                            }
                            else
                                _qstTarifSatz_OUT = 0;

                            //Satz bei manueller Erfassung
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            {
                                // A manual rate replaces any tariff rate. It comes from master
                                // data, or, for corrections, from the existing deduction line.
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.ManuelleErfassung)
                                {
                                    if (!_beitragZeileKorr)
                                        _qstTarifSatz_OUT = Convert.ToDecimal(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzInProzent.GetValueOrDefault());
                                    else
                                    {
                                        // Without an existing line, the rate stays as set before.
                                        int _pos = pStrukINQSTBetragBerechnung.ListLohdatenLA.FindIndex(f => f.AMALALohnartNr == _qstBeitragZeileLohnartNr);
                                        if (_pos >= 0)
                                            _qstTarifSatz_OUT = pStrukINQSTBetragBerechnung.ListLohdatenLA[_pos].AMALLAnsatz.GetValueOrDefault();
                                    }
                                }
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                            {
                                // Predefined category 1 has no code, so its rate is forced to 0.
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 1)
                                    _qstTarifSatz_OUT = 0;
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                            {
                                // Open categories always take a manual rate, in the same way as
                                // manual entry above.
                                if (!_beitragZeileKorr)
                                    _qstTarifSatz_OUT = Convert.ToDecimal(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzInProzent.GetValueOrDefault());
                                else
                                {
                                    int _pos = pStrukINQSTBetragBerechnung.ListLohdatenLA.FindIndex(f => f.AMALALohnartNr == _qstBeitragZeileLohnartNr);
                                    if (_pos >= 0)
                                        _qstTarifSatz_OUT = pStrukINQSTBetragBerechnung.ListLohdatenLA[_pos].AMALLAnsatz.GetValueOrDefault();
                                }
                            }

                            //Lohn kumuliert
                            _qstLohnKum = 0;
                            // Normal runs tax the combined sum. After-exit entitlement 10 adds the
                            // earlier after-exit wage, and entitlement 20 taxes only this run's
                            // basis.
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                _qstLohnKum = _qstBerechnungssummeLohn;
                            else if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                            {
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 10)
                                    _qstLohnKum = _qstBerechnungssummeLohn + _nachAustrittBetragLohn;
                                else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 20)
                                    _qstLohnKum = _qstBerechnungsBasis_OUT.GetValueOrDefault();
                            }

                            //QST Betrag
                            if (_qstLohnKum == 0)
                                _qstBetrag = 0;
                            else if (_qstTarifSatz_OUT > 0)
                            {
                                // e.g. 5000 at 10.5 percent gives 525; a scaled minimum of 600
                                // raises it to 600 and sets the flag.
                                _qstBetrag = AOUTools.Rundung(_qstLohnKum / 100 * _qstTarifSatz_OUT);
                                if (_qstTarifMindestSteuer > 0 && _qstBetrag < _qstTarifMindestSteuer)
                                {
                                    _qstBetrag = _qstTarifMindestSteuer;
                                    _qstMindestSteuersatzFestgelegt = true;
                                }
                            }
                            else
                            {
                                // Without a positive rate, the amount is the scaled minimum, which
                                // is 0 when no minimum applies.
                                _qstBetrag = _qstTarifMindestSteuer;
                                // The flag is set here only for the automatic tariff, so a manual
                                // zero rate does not strip the basis and rate from the deduction
                                // line.
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle)
                                    _qstMindestSteuersatzFestgelegt = true;
                            }

                            //Abzug abzüglich bereits abgezogener Beträge
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                // Earlier deductions for this employee, canton and code, summed up
                                // to the current period.
                                decimal? _qstAbzugKum = AMADBLOLohndatenLA.SumQSTAbzugKum(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID, _strKanton, _strQSTCode);
                                // Earlier corrections summed for the employee's entry/exit ID.
                                decimal? _qstKorrekturKum = AMADBLOLohndatenLA.SumQSTKorrekturKum(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault(), pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                decimal _qstAbzugKorrekturKum = _qstAbzugKum.GetValueOrDefault() + _qstKorrekturKum.GetValueOrDefault();

                                // Multiplying by -1 and subtracting adds the sum, e.g. 525 due and
                                // -300 already deducted leave 225.
                                _qstAbzugBetrag_OUT = _qstBetrag - _qstAbzugKorrekturKum * (-1);
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                            {
                                // Entitlement 10 nets out the after-exit deduction, and
                                // entitlement 20 deducts the full amount; other types leave 0.
                                if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 10)
                                    _qstAbzugBetrag_OUT = _qstBetrag - _nachAustrittQSTAbzug;
                                else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 20)
                                    _qstAbzugBetrag_OUT = _qstBetrag;
                            }

                            // The QST record stores every intermediate figure of the calculation,
                            // together with the header's year, period and run number.
                            AMAMOLOLohndatenQST _lohndatenQSTNeu = new AMAMOLOLohndatenQST();
                            _lohndatenQSTNeu.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                            _lohndatenQSTNeu.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                            _lohndatenQSTNeu.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                            _lohndatenQSTNeu.AMALAQSTBerechnungsModellTyp = _mandantQST.AMAMQBerechnungsModellTyp;
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                // In normal runs the record ends at the period end, or at the exit
                                // date when that lies within the period.
                                _lohndatenQSTNeu.AMALAZeilenTyp = (int)AMAMOLOLohndatenQST.AMAMOEnumZeilenTyp.Normal;
                                _lohndatenQSTNeu.AMALAQSTDatumVon = _dtmDatumVonQSTBerechnung;
                                _lohndatenQSTNeu.AMALAQSTDatumBis = pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis;

                                if (pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis != null && AOUCalculateDate.Between(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMAustritt, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumVon, pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis))
                                    _lohndatenQSTNeu.AMALAQSTDatumBis = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMAustritt.GetValueOrDefault();
                            }
                            else
                            {
                                // After-exit records use line type 30 and end at the exit period
                                // end, or at the header period end when none was found.
                                _lohndatenQSTNeu.AMALAZeilenTyp = 30;
                                _lohndatenQSTNeu.AMALAQSTDatumVon = _dtmDatumVonQSTBerechnung;
                                if (_abrechnungsPeriode != null)
                                    _lohndatenQSTNeu.AMALAQSTDatumBis = _abrechnungsPeriode.AMAAPDatumBis;
                                else
                                    _lohndatenQSTNeu.AMALAQSTDatumBis = pStrukINQSTBetragBerechnung.LohndatenKopf.Periode.AMAAPDatumBis;
                            }
                            _lohndatenQSTNeu.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;

                            // Month SV days are stored only for normal runs; year, previous-year
                            // and exit days are always stored.
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                _lohndatenQSTNeu.AMALAQSTSVTage = _anzSvTageMonat;
                            else
                                _lohndatenQSTNeu.AMALAQSTSVTage = 0;

                            _lohndatenQSTNeu.AMALAQSTSVTageJahr = _anzSvTageJahr;
                            _lohndatenQSTNeu.AMALAQSTSVTageVorJahr = _anzSvTageVJahr;
                            _lohndatenQSTNeu.AMALAQSTSVTageAustritt = _anzSvTageAustritt;
                            _lohndatenQSTNeu.AMALAQSTKantonCD = _strKanton;
                            _lohndatenQSTNeu.AMALAQSTCode = _strQSTCode;
                            _lohndatenQSTNeu.AMALAQSTBasis = _qstBerechnungsBasis_OUT;
                            _lohndatenQSTNeu.AMALAQSTLohnKum = _qstLohnKum;
                            // The stored cumulatives are what the sums at the top of a later run
                            // read back.
                            _lohndatenQSTNeu.AMALAQSTSBLohnPeriodischKum = _qstSBLohnPeriodischKumNorm;
                            _lohndatenQSTNeu.AMALAQSTSBLohnPeriodischVH = _qstSBLohnPeriodischVH;
                            _lohndatenQSTNeu.AMALAQSTSBLohnPeriodischVHKum = _qstSBLohnPeriodischVHKum;
                            _lohndatenQSTNeu.AMALAQSTSBLohnAperiodischKum = _qstVariableLohnKumAperiodischNorm;
                            _lohndatenQSTNeu.AMALAQSTSBLohnJahr = null;

                            _lohndatenQSTNeu.AMALAQSTSatz = _qstTarifSatz_OUT;
                            // The minimum stays null unless it decided the amount; then the
                            // unscaled tariff minimum is stored.
                            _lohndatenQSTNeu.AMALAQSTMindeststeuerBetrag = null;
                            if (_qstMindestSteuersatzFestgelegt == true)
                                _lohndatenQSTNeu.AMALAQSTMindeststeuerBetrag = _qstTarifMindestSteuer_OUT;

                            // Negated so that the record carries the deduction with the sign of
                            // the wage lines; the total equals it, and no adjustment is set.
                            _lohndatenQSTNeu.AMALAQSTBetrag = _qstAbzugBetrag_OUT * (-1);
                            _lohndatenQSTNeu.AMALAQSTBetragTotal = _lohndatenQSTNeu.AMALAQSTBetrag;
                            _lohndatenQSTNeu.AMALAQSTAusgleich = null;
                            _lohndatenQSTNeu.AMALAQSTStundenansatz = _qstStundenansatz;
                            _lohndatenQSTNeu.AMALAQSTAnzahlStunden = _qstAnzahlStundenAktuelleLohnabrechnung;
                            _lohndatenQSTNeu.AMALAQSTAnzahlStundenKum = _qstAnzahlStundenKum;
                            _lohndatenQSTNeu.AMALAQSTGemittelterStundenansatz = _qstGemittelterStundenansatz;
                            _lohndatenQSTNeu.AMALAQSTStunden = _qstMonatsArbeitszeit;
                            _lohndatenQSTNeu.AMALAQSTBGArbeitgeber = _qstBeschaeftigungsgrad;
                            _lohndatenQSTNeu.AMALAQSTBGWeitereArbeitgeber = _qstBeschaeftigungsgradRentner;
                            _lohndatenQSTNeu.AMALAQSTBGTotal = _qstBeschaeftigungsgradRentnerIN;

                            _lohndatenQSTNeu.AMALAQSTLohnAktuellerMonatCHTage = _qstLohnAktuellerMonatCHTage_OUT;
                            _lohndatenQSTNeu.AMALAQSTAktuellerMonatEffCHTage = _qstAktuellerMonatEffCHTage_OUT;
                            _lohndatenQSTNeu.AMALAQSTAktuellerMonatMaxCHTage = _qstAktuellerMonatMaxCHTage_OUT;
                            _lohndatenQSTNeu.AMALAQSTLohnAktuellesJahrCHTage = _qstLohnAktuellesJahrCHTage_OUT;
                            _lohndatenQSTNeu.AMALAQSTAktuellesJahrEffCHTage = _qstAktuellesJahrEffCHTage_OUT;
                            _lohndatenQSTNeu.AMALAQSTAktuellesJahrMaxCHTage = _qstAktuellesJahrMaxCHTage_OUT;
                            _lohndatenQSTNeu.AMALAQSTLohnVorjahrCHTage = _qstLohnVorjahrCHTage_OUT;
                            _lohndatenQSTNeu.AMALAQSTVorjahrEffCHTage = _qstVorjahrEffCHTage_OUT;
                            _lohndatenQSTNeu.AMALAQSTVorjahrMaxCHTage = _qstVorjahrMaxCHTage_OUT;

                            if (_listLohndatenQST == null)
                                _listLohndatenQST = new List<AMAMOLOLohndatenQST>();

                            _listLohndatenQST.Add(_lohndatenQSTNeu);
                        }
                        else
                            _error = true;
                    }

                    // Lines and basis rows are produced only when the deduction wage type was
                    // found and no stage failed.
                    if (_qstBeitragZeileLohnart != null && !_error)
                    {
                        //Lohnart Quellensteuer Abzug
                        if (!(pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 10))
                        {
                            // Reached for all runs except after-exit entitlement 10, whose result
                            // goes into a correction entry below. Without a correction, a new
                            // deduction line is added; with one, the existing line is updated.
                            if (_beitragZeileKorr == false)
                            {
                                _lohndatenLANeu = new AMAMOLOLohndatenLA();
                                _lohndatenLANeu.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                                _lohndatenLANeu.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                                _lohndatenLANeu.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                                _lohndatenLANeu.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                                _lohndatenLANeu.AMALALohnartNr = _qstBeitragZeileLohnartNr;
                                _lohndatenLANeu.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                                _lohndatenLANeu.Lohnart = _qstBeitragZeileLohnart;
                                if (_lohndatenLANeu.Lohnart != null)
                                    _lohndatenLANeu.AMALALohnartTyp = _lohndatenLANeu.Lohnart.AMALALohnartTyp;

                                // In a normal run with the deduction type of calculation type 6
                                // and subtype 8, basis and rate go on the line only when no stored
                                // basis exists and the minimum did not decide. When the minimum
                                // decided, they are left empty for every wage type.
                                if ((_lohndatenLANeu.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege && _lohndatenLANeu.Lohnart.AMALABerechnungsTyp == 6 && _lohndatenLANeu.Lohnart.AMALABerechnungsAutoGenSubTyp == 8 && pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal) || _qstMindestSteuersatzFestgelegt)
                                {
                                    //nur wenn kein kumulierter Lohn vorhanden
                                    if (!_qstMindestSteuersatzFestgelegt && _lqstBerechnungsBasis.GetValueOrDefault() == 0)
                                    {
                                        _lohndatenLANeu.AMALLMengeBasis = _qstBerechnungsBasis_OUT;
                                        _lohndatenLANeu.AMALLAnsatz = _qstTarifSatz_OUT;
                                    }
                                }
                                else
                                {
                                    _lohndatenLANeu.AMALLMengeBasis = _qstBerechnungsBasis_OUT;
                                    _lohndatenLANeu.AMALLAnsatz = _qstTarifSatz_OUT;
                                }

                                // The line amount is the negated remaining deduction, e.g. 225
                                // becomes -225.
                                _lohndatenLANeu.AMALLBetrag = (_qstAbzugBetrag_OUT * (-1));
                                _lohndatenLANeu.AMALAQSTKantonCD = _strKanton;
                                _lohndatenLANeu.AMALAQSTCode = _strQSTCode;

                                _listLohndatenBeitragLA.Add(_lohndatenLANeu);
                            }
                            else
                            {
                                //Lohnart aktualisieren
                                int _pos = pStrukINQSTBetragBerechnung.ListLohdatenLA.FindIndex(f => f.AMALALohnartNr == _qstBeitragZeileLohnartNr);
                                // The existing line keeps its rate; only its basis and amount are
                                // refreshed.
                                if (_pos >= 0)
                                {
                                    pStrukINQSTBetragBerechnung.ListLohdatenLA[_pos].AMALLMengeBasis = _qstBerechnungsBasis_OUT;
                                    // e.g. a basis of 5000 at the line's 10 percent gives -500.
                                    pStrukINQSTBetragBerechnung.ListLohdatenLA[_pos].AMALLBetrag = (-1) * (AOUTools.Rundung((_qstBerechnungsBasis_OUT.GetValueOrDefault() / 100) * pStrukINQSTBetragBerechnung.ListLohdatenLA[_pos].AMALLAnsatz.GetValueOrDefault()));
                                    // Unless the recomputed value equals _qstAbzugBetrag_OUT, the
                                    // amount is set to the negated netted deduction, so that it
                                    // matches the QST record.
                                    if (_qstAbzugBetrag_OUT != pStrukINQSTBetragBerechnung.ListLohdatenLA[_pos].AMALLBetrag )
                                        pStrukINQSTBetragBerechnung.ListLohdatenLA[_pos].AMALLBetrag = _qstAbzugBetrag_OUT * (-1);
                                }
                            }
                        }

                        //Basis QST
                        _lohndatenBasenNeu = new AMAMOLOLohndatenBasen();
                        // The basis row is named by the calculation wage type linked to the
                        // deduction wage type, the same number the stored-basis sum reads.
                        _lohndatenBasenNeu.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                        _lohndatenBasenNeu.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                        _lohndatenBasenNeu.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                        _lohndatenBasenNeu.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_qstBeitragZeileLohnart != null)
                            _lohndatenBasenNeu.AMALALohnartNr = _qstBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();
                        _lohndatenBasenNeu.AMAVEVersicherungID = null;
                        _lohndatenBasenNeu.AMAVEDVersicherungDetailID = null;
                        _lohndatenBasenNeu.AMALBUVGVersicherungsumfang = null;
                        _lohndatenBasenNeu.AMALQSTKantonCD = _strKanton;
                        _lohndatenBasenNeu.AMALBQSTCode = _strQSTCode;
                        _lohndatenBasenNeu.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                        _lohndatenBasenNeu.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenNeu.AMAKJJahr, _lohndatenBasenNeu.AMALALohnartNr);
                        _lohndatenBasenNeu.Versicherung = null;
                        _lohndatenBasenNeu.VersicherungDetail = null;
                        _lohndatenBasenNeu.AMALBBetrag = _qstBerechnungsBasis_OUT;

                        // Added only for a nonzero basis.
                        if (_qstBerechnungsBasis_OUT != null && _qstBerechnungsBasis_OUT != 0)
                            _listLohndatenBeitragBasen.Add(_lohndatenBasenNeu);

                        //Basis Satzermittlung
                        _lohndatenBasenNeuSatzBestimmend = new AMAMOLOLohndatenBasen();
                        // The rate-determining income row is always added, even when the income is
                        // 0 or null.
                        _lohndatenBasenNeuSatzBestimmend.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                        _lohndatenBasenNeuSatzBestimmend.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                        _lohndatenBasenNeuSatzBestimmend.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                        _lohndatenBasenNeuSatzBestimmend.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_qstBeitragZeileLohnart != null)
                            _lohndatenBasenNeuSatzBestimmend.AMALALohnartNr = _qstBeitragZeileLohnart.AMALABerechnungsQSTSatzEinkommenLANr.GetValueOrDefault();
                        _lohndatenBasenNeuSatzBestimmend.AMAVEVersicherungID = null;
                        _lohndatenBasenNeuSatzBestimmend.AMAVEDVersicherungDetailID = null;
                        _lohndatenBasenNeuSatzBestimmend.AMALBUVGVersicherungsumfang = null;
                        _lohndatenBasenNeuSatzBestimmend.AMALQSTKantonCD = _strKanton;
                        _lohndatenBasenNeuSatzBestimmend.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                        _lohndatenBasenNeuSatzBestimmend.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenNeuSatzBestimmend.AMAKJJahr, _lohndatenBasenNeuSatzBestimmend.AMALALohnartNr);
                        _lohndatenBasenNeuSatzBestimmend.Versicherung = null;
                        _lohndatenBasenNeuSatzBestimmend.VersicherungDetail = null;
                        _lohndatenBasenNeuSatzBestimmend.AMALBBetrag = _qstSBEinkommen;
                        _listLohndatenBeitragBasen.Add(_lohndatenBasenNeuSatzBestimmend);

                        //Basis SB periodisch
                        _lohndatenBasenNeuSBPeriodisch = new AMAMOLOLohndatenBasen();
                        // Holds this run's replacement income after any gross-up and rounding; it
                        // is added only when nonzero.
                        _lohndatenBasenNeuSBPeriodisch.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                        _lohndatenBasenNeuSBPeriodisch.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                        _lohndatenBasenNeuSBPeriodisch.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                        _lohndatenBasenNeuSBPeriodisch.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_qstBeitragZeileLohnart != null)
                            _lohndatenBasenNeuSBPeriodisch.AMALALohnartNr = _qstBeitragZeileLohnart.AMALABerechnungsQSTSBPeriodischLANr.GetValueOrDefault();
                        _lohndatenBasenNeuSBPeriodisch.AMAVEVersicherungID = null;
                        _lohndatenBasenNeuSBPeriodisch.AMAVEDVersicherungDetailID = null;
                        _lohndatenBasenNeuSBPeriodisch.AMALBUVGVersicherungsumfang = null;
                        _lohndatenBasenNeuSBPeriodisch.AMALQSTKantonCD = _strKanton;
                        _lohndatenBasenNeuSBPeriodisch.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                        _lohndatenBasenNeuSBPeriodisch.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenNeuSBPeriodisch.AMAKJJahr, _lohndatenBasenNeuSBPeriodisch.AMALALohnartNr);
                        _lohndatenBasenNeuSBPeriodisch.Versicherung = null;
                        _lohndatenBasenNeuSBPeriodisch.VersicherungDetail = null;
                        _lohndatenBasenNeuSBPeriodisch.AMALBBetrag = _betragErsatzeinkuenfte;

                        if (_lohndatenBasenNeuSBPeriodisch.AMALBBetrag != null && _lohndatenBasenNeuSBPeriodisch.AMALBBetrag != 0)
                            _listLohndatenBeitragBasen.Add(_lohndatenBasenNeuSBPeriodisch);

                        //Basis SB aperiodisch
                        _lohndatenBasenNeuSBAperiodisch = new AMAMOLOLohndatenBasen();
                        // Holds this run's aperiodic items; it is added only when nonzero.
                        _lohndatenBasenNeuSBAperiodisch.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                        _lohndatenBasenNeuSBAperiodisch.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                        _lohndatenBasenNeuSBAperiodisch.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                        _lohndatenBasenNeuSBAperiodisch.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_qstBeitragZeileLohnart != null)
                            _lohndatenBasenNeuSBAperiodisch.AMALALohnartNr = _qstBeitragZeileLohnart.AMALABerechnungsQSTSBAperiodischLANr.GetValueOrDefault();
                        _lohndatenBasenNeuSBAperiodisch.AMAVEVersicherungID = null;
                        _lohndatenBasenNeuSBAperiodisch.AMAVEDVersicherungDetailID = null;
                        _lohndatenBasenNeuSBAperiodisch.AMALBUVGVersicherungsumfang = null;
                        _lohndatenBasenNeuSBAperiodisch.AMALQSTKantonCD = _strKanton;
                        _lohndatenBasenNeuSBAperiodisch.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                        _lohndatenBasenNeuSBAperiodisch.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenNeuSBAperiodisch.AMAKJJahr, _lohndatenBasenNeuSBAperiodisch.AMALALohnartNr);
                        _lohndatenBasenNeuSBAperiodisch.Versicherung = null;
                        _lohndatenBasenNeuSBAperiodisch.VersicherungDetail = null;
                        _lohndatenBasenNeuSBAperiodisch.AMALBBetrag = _summeBerechnungsbasisVariable;

                        if (_lohndatenBasenNeuSBAperiodisch.AMALBBetrag != null && _lohndatenBasenNeuSBAperiodisch.AMALBBetrag != 0)
                            _listLohndatenBeitragBasen.Add(_lohndatenBasenNeuSBAperiodisch);
                    }

                    // After-exit entitlement 10 records old and new figures as a correction
                    // instead of a deduction line.
                    if (!_error)
                    {
                        //QST Korrektur Position im Austritt mit Leistungsanspruch
                        if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 10)
                        {
                            // Wrapper for the caller's correction list; it is marked as selected
                            // and carries ID 0.
                            AALStrukQSTKorrektur _strukQSTKorrektur = new AALStrukQSTKorrektur();
                            _strukQSTKorrektur.Selektiert = true;
                            _strukQSTKorrektur.QSTKorrekturID = 0;
                            _strukQSTKorrektur.Mitarbeiter = null;
                            _strukQSTKorrektur.Mitarbeiter = new AMAMOLOMitarbeiter();
                            _strukQSTKorrektur.Mitarbeiter.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                            _strukQSTKorrektur.QSTKorrekturJahr = null;
                            _strukQSTKorrektur.QSTKorrekturPeriodeID = null;
                            _strukQSTKorrektur.QSTKorrekturPeriode = string.Empty;
                            _strukQSTKorrektur.QSTKorrekturMeldungsTyp = string.Empty;
                            _strukQSTKorrektur.QSTKorrekturBetrag = null;
                            _strukQSTKorrektur.QSTKorrekturBetragText = string.Empty;
                            _strukQSTKorrektur.QSTKorrekturQuelle = string.Empty;
                            _strukQSTKorrektur.QSTKorrekturGrund = string.Empty;
                            _strukQSTKorrektur.QSTKorrekturStatus = string.Empty;

                            AMAMOLOQSTKorrektur _qstKorrektur = new AMAMOLOQSTKorrektur();
                            _qstKorrektur.AMAQKKorrekturID = 0;
                            // The correction is filed under the exit period.
                            _qstKorrektur.AMAQKKorrekturJahr = _abrechnungsPeriode.AMAKJJahr;
                            _qstKorrektur.AMAQKKorrekturPeriodeID = _abrechnungsPeriode.AMAAPPeriodeID;
                            _qstKorrektur.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                            // Correction type, message type and creation type are all set to 10.
                            _qstKorrektur.AMAQKKorrekturTyp = 10;
                            _qstKorrektur.AMAQKKorrekturMeldungsTyp = 10;
                            _qstKorrektur.AMAQKKorrekturErstellTyp = 10;

                            // Old values come from the earlier after-exit row; the new wage and
                            // income include this run.
                            _qstKorrektur.AMAQKQSTLohnAlt = _nachAustrittBetragLohn;
                            _qstKorrektur.AMAQKQSTLohnNeu = _qstBerechnungssummeLohn + _nachAustrittBetragLohn;
                            _qstKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt = _nachAustrittSatzbestimmendLohn;
                            _qstKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu = _qstSBEinkommen;
                            _qstKorrektur.AMAQKQSTBetragAlt = _nachAustrittQSTAbzug;
                            // The new amount is the full tax on the combined wage, before netting.
                            _qstKorrektur.AMAQKQSTBetragNeu = _qstBetrag;

                            if (_lohndatenMitarbeiterLetzte != null && _lohndatenMitarbeiterLetzte.MitarbeiterQST != null)
                            {
                                // The old canton, rate and code or category come from the newest
                                // payroll in the exit period when it has QST data.
                                _qstKorrektur.AMAAQQSTKantonCDAlt = _lohndatenMitarbeiterLetzte.MitarbeiterQST.AMAMQSTKantonCD;
                                _qstKorrektur.AMAQKQSTSteuersatzAlt = Convert.ToDouble(_lohndatenMitarbeiterLetzte.AMALMQSTLetzterSatzInProzent);

                                // The code/category type is 1 for a code, 2 for a predefined
                                // category and 3 for an open category; the other two fields are
                                // cleared.
                                if (_lohndatenMitarbeiterLetzte.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                                {
                                    _qstKorrektur.AMAQSQSTCodeKategorieTypAlt = 1;
                                    _qstKorrektur.AMAQKQSTCodeAlt = _lohndatenMitarbeiterLetzte.MitarbeiterQST.AMAMQSTCode;
                                    _qstKorrektur.AMAQKQSTVordefinierteKategorieAlt = null;
                                    _qstKorrektur.AMAQKQSTOffeneKategorieAlt = string.Empty;
                                }
                                else if (_lohndatenMitarbeiterLetzte.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                                {
                                    _qstKorrektur.AMAQSQSTCodeKategorieTypAlt = 2;
                                    _qstKorrektur.AMAQKQSTVordefinierteKategorieAlt = _lohndatenMitarbeiterLetzte.MitarbeiterQST.AMAMQSTVordefinierteKategorie;
                                    _qstKorrektur.AMAQKQSTCodeAlt = string.Empty;
                                    _qstKorrektur.AMAQKQSTOffeneKategorieAlt = string.Empty;
                                }
                                else if (_lohndatenMitarbeiterLetzte.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                                {
                                    _qstKorrektur.AMAQSQSTCodeKategorieTypAlt = 3;
                                    _qstKorrektur.AMAQKQSTOffeneKategorieAlt = _lohndatenMitarbeiterLetzte.MitarbeiterQST.AMAMQSTOffeneKategorie;
                                    _qstKorrektur.AMAQKQSTCodeAlt = string.Empty;
                                    _qstKorrektur.AMAQKQSTVordefinierteKategorieAlt = null;
                                }
                            }

                            // The new side uses this run's canton, rate and code or category, with
                            // the same 1/2/3 typing.
                            _qstKorrektur.AMAAQQSTKantonCDNeu = _strKanton;
                            _qstKorrektur.AMAQKQSTSteuersatzNeu = Convert.ToDouble(_qstTarifSatz_OUT);

                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            {
                                _qstKorrektur.AMAQSQSTCodeKategorieTypNeu = 1;
                                _qstKorrektur.AMAQKQSTCodeNeu = _strQSTCode;
                                _qstKorrektur.AMAQKQSTVordefinierteKategorieNeu = null;
                                _qstKorrektur.AMAQKQSTOffeneKategorieNeu = string.Empty;
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                            {
                                _qstKorrektur.AMAQSQSTCodeKategorieTypNeu = 2;
                                _qstKorrektur.AMAQKQSTVordefinierteKategorieNeu = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie;
                                _qstKorrektur.AMAQKQSTCodeNeu = string.Empty;
                                _qstKorrektur.AMAQKQSTOffeneKategorieNeu = string.Empty;
                            }
                            else if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                            {
                                _qstKorrektur.AMAQSQSTCodeKategorieTypNeu = 3;
                                _qstKorrektur.AMAQKQSTOffeneKategorieNeu = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTOffeneKategorie;
                                _qstKorrektur.AMAQKQSTCodeNeu = string.Empty;
                                _qstKorrektur.AMAQKQSTVordefinierteKategorieNeu = null;
                            }

                            // e.g. old 400 and new 525 give -125.
                            _qstKorrektur.AMAQKQSTBetragDifferenz = _qstKorrektur.AMAQKQSTBetragAlt.GetValueOrDefault() - _qstKorrektur.AMAQKQSTBetragNeu.GetValueOrDefault();

                            _qstKorrektur.AMAQKQSTAnzahlEffArbeitstageAlt = null;
                            _qstKorrektur.AMAQKQSTAnzahlEffArbeitstageNeu = null;
                            // Old and new effective days are both taken from the same day-count
                            // entry.
                            if (pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage != null && pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Count > 0)
                            {
                                AALStrukQSTMitarbeiterAnzahlTage _anzahlTageKorrektur = pStrukINQSTBetragBerechnung.ListQSTMitarbeiterAnzahlTage.Find(f => f.MitarbeiterID == pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID);
                                if (_anzahlTageKorrektur != null)
                                {
                                    _qstKorrektur.AMAQKQSTAnzahlEffArbeitstageAlt = _anzahlTageKorrektur.AnzahlEffektiveTage;
                                    _qstKorrektur.AMAQKQSTAnzahlEffArbeitstageNeu = _anzahlTageKorrektur.AnzahlEffektiveTage;
                                }
                            }

                            // Detail amounts are left null.
                            _qstKorrektur.AMAQKKirchensteuer = null;
                            _qstKorrektur.AMAQKAbgangsentschaedigung = null;
                            _qstKorrektur.AMAQKUnregelmaessigeLeistung = null;
                            _qstKorrektur.AMAQKBeteiligungsrechte = null;
                            _qstKorrektur.AMAQKVerwaltungsratEntschaedigung = null;
                            _qstKorrektur.AMAQKFAKFamilienzulage = null;
                            _qstKorrektur.AMAQKEffektiveSpesen = null;
                            _qstKorrektur.AMAQKPauschalSpesen = null;

                            _qstKorrektur.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                            _qstKorrektur.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                            _qstKorrektur.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                            _qstKorrektur.AMATRPID = null;

                            _strukQSTKorrektur.QSTKorrektur = _qstKorrektur;
                            _strukQSTKorrektur.ListQSTKorrekturDetail = null;

                            // The list belongs to the caller's struct, so the entry outlives this
                            // call.
                            if (pStrukINQSTBetragBerechnung.ListQSTKorrektur == null)
                                pStrukINQSTBetragBerechnung.ListQSTKorrektur = new List<AALStrukQSTKorrektur>();

                            pStrukINQSTBetragBerechnung.ListQSTKorrektur.Add(_strukQSTKorrektur);
                        }
                    }
                }

                // Church tax is computed only when no stage failed, independently of the deduction
                // wage type.
                if (!_error)
                {
                    // Requires the client switch, an existing church tax wage type and the
                    // employee switch.
                    if (_mandantQST.AMAMQKirchensteuerAktiv == true)
                    {
                        //Lohnart Kirchensteuer
                        _lohnArtNrKirchensteuer = _mandantQST.AMAMQKirchensteuerLANr.GetValueOrDefault();
                        _lohnArtKirchensteuer = GetLohnart(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr, _lohnArtNrKirchensteuer);
                        if (_lohnArtKirchensteuer != null)
                        {
                            if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKirchensteuerAktiv == true)
                            {
                                decimal _qstKirchensteuerSatz = Convert.ToDecimal(_mandantQST.AMAMIQSTKirchensteuerSatz.GetValueOrDefault());
                                // e.g. a QST basis of 5000 at 1.2 percent gives 60, stored as -60.
                                _qstKirchensteuerBetrag = AOUTools.Rundung(_qstBerechnungsBasis_OUT.GetValueOrDefault() / 100 * _qstKirchensteuerSatz);

                                _lohndatenLAKirchensteuer = new AMAMOLOLohndatenLA();
                                _lohndatenLAKirchensteuer.AMAKJJahr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr;
                                _lohndatenLAKirchensteuer.AMAAPPeriodeID = pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID;
                                _lohndatenLAKirchensteuer.AMALKLaufNr = pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLaufNr;
                                _lohndatenLAKirchensteuer.AMAMIMitarbeiterID = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                                _lohndatenLAKirchensteuer.AMALALohnartNr = _lohnArtNrKirchensteuer;
                                _lohndatenLAKirchensteuer.LohndatenMitarbeiter = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter;
                                _lohndatenLAKirchensteuer.Lohnart = _lohnArtKirchensteuer;
                                if (_lohndatenLAKirchensteuer.Lohnart != null)
                                    _lohndatenLAKirchensteuer.AMALALohnartTyp = _lohndatenLAKirchensteuer.Lohnart.AMALALohnartTyp;

                                _lohndatenLAKirchensteuer.AMALLMengeBasis = _qstBerechnungsBasis_OUT;
                                // The line carries the QST basis and the church tax rate.
                                _lohndatenLAKirchensteuer.AMALLAnsatz = _qstKirchensteuerSatz;
                                _lohndatenLAKirchensteuer.AMALLBetrag = (_qstKirchensteuerBetrag * (-1));

                                _listLohndatenBeitragLA.Add(_lohndatenLAKirchensteuer);
                            }
                        }
                    }
                }

                //Update zusätzlich erforderliche Mitarbeiterdaten in der DB
                pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLetzterSatzInProzent = Convert.ToDouble(_qstTarifSatz_OUT);
                // This update runs outside the _error checks. The rate written is
                // _qstTarifSatz_OUT as it stands, which is 0 unless a rate was determined.
                AMADBLOLohndatenMitarbeiter.Update(pContextMandantLohn, pStrukINQSTBetragBerechnung.LohndatenMitarbeiter, false);

                // The lists are copied into new lists on the result.
                if (_listLohndatenBeitragLA != null)
                    _strukLohndatenBerechnung.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(_listLohndatenBeitragLA);

                if (_listLohndatenBeitragBasen != null)
                    _strukLohndatenBerechnung.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(_listLohndatenBeitragBasen);

                if (_listLohndatenQST != null)
                    _strukLohndatenBerechnung.ListLohndatenQST = new List<AMAMOLOLohndatenQST>(_listLohndatenQST);
            }
            catch (Exception Ex)
            {
                // Only the base exception is logged; the method then returns normally.
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), false, "");
            }

            // After an error or exception, the result holds only what was assigned before the
            // failure.
            return _strukLohndatenBerechnung;
        }
    }
}
