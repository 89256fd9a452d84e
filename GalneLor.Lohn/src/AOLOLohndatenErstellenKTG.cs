/*
 * Computes the KTG contributions of one employee in one payroll run and returns them to the caller
 * as wage-type lines, basis records and limit (HL) records. For each of the employee's KTG
 * policies, LohndatenKTGAbzugBerechnen loads the policy and its detail and picks the rates by sex.
 * It takes the cumulative basis, the wage already recorded and the lower and maximum limits from
 * GetKTGBasenKumuliert in regular runs, or from the saved post-exit record. It then derives this
 * run's insured wage from the detail's contribution type, applies the percentage rates and builds
 * the records. The basis and insured-wage records use the wage-type numbers that
 * GetKTGBasenKumuliert sums in later periods, so each run only adds the difference between the new
 * cumulative figures and what earlier runs recorded.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Handles every KTG policy of one employee in one run and collects all resulting records
        /// into one result. pEintritt and pAustritt are used only for the regular-run cumulative
        /// sums. pListLohdatenLA supplies this run's allowance lines, and
        /// pListMitarbeiterLohndatenBasenNachAustritt supplies the saved figures for a post-exit
        /// run. pKorrektur only affects fixed-sum policies. When pLohndatenMitarbeiter is null, the
        /// result holds three empty lists.
        /// </summary>
        private static AALStrukLohndatenBerechnung LohndatenKTGAbzugBerechnen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenMitarbeiterVersicherung> pListLohndatenMitarbeiterVersicherung, List<AMAMOLOLohndatenLA> pListLohdatenLA, List<AMAMOLOLohndatenBasenNachAustritt> pListMitarbeiterLohndatenBasenNachAustritt, DateTime? pEintritt, DateTime? pAustritt, bool pKorrektur)
        {
            // The result is filled only after the loop, from copies of the three local lists
            // below.
            AALStrukLohndatenBerechnung _lohndatenBerechnung = new AALStrukLohndatenBerechnung();
            DateTime? _startDatum = pEintritt;
            DateTime? _endDatum = pAustritt;
            // These three lists collect records across all policies of the employee, not per
            // policy.
            List<AMAMOLOLohndatenLA> _lohndatenLAListKTG = new List<AMAMOLOLohndatenLA>();
            List<AMAMOLOLohndatenBasen> _lohndatenKTGBasen = new List<AMAMOLOLohndatenBasen>();
            List<AMAMOLOLohndatenVersicherungHL> _lohndatenKTGVersicherungHL = new List<AMAMOLOLohndatenVersicherungHL>();
            // The row variables are assigned a new object on each pass, so rows added in earlier
            // passes are not changed by later ones.
            AMAMOLOLohndatenLA _ktgZeile = null;
            AMAMOLOLohndatenBasen _ktgBasisZeile = null;
            AMAMOLOLohndatenBasen _ktglohnZeile = null;
            AMAMOLOLohndatenVersicherungHL _ktgHLZeile = null;
            bool _fixeLohnsummeAusgenommen = false;
            // Both day counts are declared outside the loop, so a value set for one policy is
            // still present when the next policy is processed.
            int? _tage = null;
            int? _tageNachAustritt = null;
            // The four sex-specific rates are read from the policy detail, and only the chosen
            // pair is used for the amounts.
            decimal _ktgAnsahtzAN_Maenner = 0;
            decimal _ktgAnsahtzAN_Frauen = 0;
            decimal _ktgAnsahtzAG_Maenner = 0;
            decimal _ktgAnsahtzAG_Frauen = 0;
            decimal _ktgAnsahtzAN = 0;
            decimal _ktgAnsahtzAG = 0;
            decimal _ktgBetrag = 0;
            decimal _ktgBetragAG = 0;
            decimal _ktgBasis = 0;
            decimal _ktgLohn = 0;
            decimal _ktgLohnZeileBetrag = 0;
            // Holds the detail's contribution type and selects how the insured wage is derived:
            // NichtVersichert, AbgerechneterLohn or FixeLohnsumme.
            int? _ktgVersicherungsRelevanteTage = null;
            AMAMOLOLohnart _lohnartKTG = null;
            var _hoechstLohnAktiv = false;

            IEnumerable<AMAMOLOLohndatenMitarbeiterVersicherung> _mitarbeiterVersicherungViewKTG = null;
            // This run's sum of KTG-liable allowance lines. It is added to the cumulative basis
            // and also written as its own basis record.
            decimal _ktgBetragBasenVorAT = 0;

            // The limit values are overwritten in each branch for every policy. The Aktuell values
            // end up on the HL record, and the Kumuliert values cap the insured wage.
            decimal _untereGrenzeKumuliertAktuell = 0;
            decimal _untereGrenzeKumuliert = 0;
            decimal _hoechstlohnAktuell = 0;
            decimal _hoechstlohnKumuliert = 0;

            // Filled only in the regular-run branch. Its day count is the source of _tage.
            AALStrukSumBetragBasen _sumBetragBasen = new AALStrukSumBetragBasen();
            try
            {
                // With no employee data nothing is computed, and the method returns empty lists.
                if (pLohndatenMitarbeiter != null)
                {
                    if (pListLohndatenMitarbeiterVersicherung != null)
                    {
                        // Keeps only the employee's policies whose insurance type is KTG. The lazy
                        // query is run once, by the foreach below.
                        _mitarbeiterVersicherungViewKTG = pListLohndatenMitarbeiterVersicherung.Where(w => w.AMALVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG);
                    }

                    // One pass per KTG policy. A policy whose detail lookup returns null adds no
                    // records at all.
                    foreach (var _mitarbeiterVersicherung in _mitarbeiterVersicherungViewKTG)
                    {
                        // This flag is reset for each policy, because a correction run sets it per
                        // policy.
                        _fixeLohnsummeAusgenommen = false;
                        // Policy and detail are looked up by the year and IDs stored on the
                        // employee's policy entry, not by the run's year.
                        var _ktgVersicherung = GetVersicherung(pContextMandantLohn, _mitarbeiterVersicherung.AMAVEJahr, _mitarbeiterVersicherung.AMAVEVersicherungID);
                        var _ktgVersicherungDetail = GetVersicherungDetail(pContextMandantLohn, _mitarbeiterVersicherung.AMAVEJahr, _mitarbeiterVersicherung.AMAVEVersicherungID, _mitarbeiterVersicherung.AMAVEDVersicherungDetailID);
                        if (_ktgVersicherungDetail != null)
                        {
                            // The detail's BVGBeitragsArt field is compared against the
                            // UVGZKTGBeitragsArt values below and decides which calculation branch
                            // is taken.
                            _ktgVersicherungsRelevanteTage = _ktgVersicherungDetail.AMAVEDBVGBeitragsArt;
                            // Rates are percentages. For example, a detail with 1.2 for men and
                            // 1.5 for women gives a woman an employee rate of 1.5.
                            _ktgAnsahtzAN_Maenner = Convert.ToDecimal(_ktgVersicherungDetail.AMAVEDBeitragANMann);
                            _ktgAnsahtzAN_Frauen = Convert.ToDecimal(_ktgVersicherungDetail.AMAVEDBeitragANFrau);
                            _ktgAnsahtzAG_Maenner = Convert.ToDecimal(_ktgVersicherungDetail.AMAVEDBeitragAGMann);
                            _ktgAnsahtzAG_Frauen = Convert.ToDecimal(_ktgVersicherungDetail.AMAVEDBeitragAGFrau);
                            // Any value other than woman, including unknown, uses the men's rates.
                            if (pLohndatenMitarbeiter.AMALMGeschlecht == (int)AMAMOLOMitarbeiter.AMAMOEnumGeschlecht.Weiblich)
                            {
                                _ktgAnsahtzAN = _ktgAnsahtzAN_Frauen;
                                _ktgAnsahtzAG = _ktgAnsahtzAG_Frauen;
                            }
                            else
                            {
                                _ktgAnsahtzAN = _ktgAnsahtzAN_Maenner;
                                _ktgAnsahtzAG = _ktgAnsahtzAG_Maenner;
                            }
                            // Allowances and expenses of this run that are subject to this
                            // insurance are not yet in the stored cumulative bases. They are added
                            // to the basis below and written as their own basis record.
                            _ktgBetragBasenVorAT = Convert.ToDecimal(pListLohdatenLA.Where(x => x.Lohnart is not null && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && x.Lohnart.AMALAKTGPflichtig == true).Sum(s => s.AMALLBetrag));

                            // The contribution wage type is looked up for the run's year, using
                            // the detail's wage-type number (0 when it has none).
                            _lohnartKTG = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, _ktgVersicherungDetail.AMAVEDLANr.GetValueOrDefault());

                            // A post-exit run takes its basis, wage and limits from the record
                            // saved for the policy. A fixed-annual-sum policy starts from zero
                            // there because its amount does not depend on wages.
                            if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                            {
                                if (_ktgVersicherungsRelevanteTage == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                                {
                                    _ktgBasis = 0;
                                    _ktgLohn = 0;
                                    _untereGrenzeKumuliert = 0;
                                    _hoechstlohnAktuell = 0;
                                    _hoechstlohnKumuliert = 0;
                                    _untereGrenzeKumuliertAktuell = 0;
                                }
                                else
                                {
                                    // Finds the saved post-exit record for this exact wage type,
                                    // policy and detail. If several match, the first one is used.
                                    var _bvgAusstieg = pListMitarbeiterLohndatenBasenNachAustritt.Where(w =>
                                            w.AMALALohnartNr == _ktgVersicherungDetail.AMAVEDLANr.GetValueOrDefault()
                                            && w.AMAVEVersicherungID == _ktgVersicherung.AMAVEVersicherungID
                                            && w.AMAVEDVersicherungDetailID == _ktgVersicherungDetail.AMAVEDVersicherungDetailID).FirstOrDefault();

                                    // A missing record gives 0 for both the cumulative basis and
                                    // the recorded wage, which with zero limits leads to the
                                    // negative-basis or basis-above-limit case below.
                                    _ktgBasis = _bvgAusstieg?.AMALNBetragBasisRelevant ?? 0;
                                    _ktgLohn = _bvgAusstieg?.AMALNBetragLohnRelevant ?? 0;

                                    // Without a matching record, the basis and the wage already recorded are 0
                                    // and no limits apply.
                                    if (_bvgAusstieg != null)
                                    {
                                        // Only when the stored record flags a day exception are its
                                        // period days passed on. Otherwise _tageNachAustritt keeps
                                        // whatever value it already had.
                                        if (_bvgAusstieg.AMALNVersicherungsTageAusnahme)
                                        {
                                            _tageNachAustritt = _bvgAusstieg.AMALNVersicherungsPeriodeTage;
                                        }

                                        // The limits are recomputed for the period range saved on
                                        // the post-exit record. The payment type is passed as 0,
                                        // and the day override is _tageNachAustritt, which may be
                                        // null.
                                        var _hoechstlohnKTGundUVGZ = GetKTGHoechstlohn(
                                            pContextMandantLohn,
                                            pLohndatenKopf.AMALKLohnlaufTyp.GetValueOrDefault(),
                                            _bvgAusstieg.AMAKJJahr,
                                            _bvgAusstieg.AMAAPPeriodeID,
                                            0,
                                            _bvgAusstieg.AMAMIMitarbeiterID,
                                            _ktgVersicherung,
                                            _ktgVersicherungDetail,
                                            _lohnartKTG,
                                            _bvgAusstieg.AMALNVersicherungsPeriodeVon,
                                            _bvgAusstieg.AMALNVersicherungsPeriodeBis,
                                            _tageNachAustritt);
                                        // Copies the limit flag and the four limit values into the
                                        // shared variables used by the calculation below.
                                        _hoechstLohnAktiv = _hoechstlohnKTGundUVGZ.HoechstLohnAktiv;
                                        _untereGrenzeKumuliertAktuell = _hoechstlohnKTGundUVGZ.UntereGrenzeKumuliertAktuell;
                                        _untereGrenzeKumuliert = _hoechstlohnKTGundUVGZ.UntereGrenzeKumuliert;
                                        _hoechstlohnAktuell = _hoechstlohnKTGundUVGZ.HoechstlohnAktuell;
                                        _hoechstlohnKumuliert = _hoechstlohnKTGundUVGZ.HoechstlohnKumuliert;
                                    }
                                    else
                                    {
                                        _hoechstLohnAktiv = false;
                                        _untereGrenzeKumuliertAktuell = 0;
                                        _untereGrenzeKumuliert = 0;
                                        _hoechstlohnAktuell = 0;
                                        _hoechstlohnKumuliert = 0;
                                    }
                                }
                            }
                            else
                            {
                                // Regular runs sum the stored basis and insured-wage records from
                                // the start date's month up to this period, for the employee's
                                // entry/exit span and this policy detail.
                                _sumBetragBasen = GetKTGBasenKumuliert(
                                    pContextMandantLohn,
                                    pLohndatenKopf.AMALKLohnlaufTyp.GetValueOrDefault(),
                                    pLohndatenKopf.AMAKJJahr,
                                    pLohndatenKopf.AMAAPPeriodeID,
                                    pLohndatenMitarbeiter.AMALMArtDerLohnzahlung.GetValueOrDefault(),
                                    pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                    pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault(),
                                    _ktgVersicherung,
                                    _ktgVersicherungDetail,
                                    _lohnartKTG,
                                    _startDatum,
                                    _endDatum);

                                // BetragBasis is the cumulative basis without this run's
                                // allowances. BetragLohn is the insured wage that earlier runs
                                // already recorded.
                                _ktgBasis = _sumBetragBasen.BetragBasis;
                                _ktgLohn = _sumBetragBasen.BetragLohn;
                                _hoechstLohnAktiv = _sumBetragBasen.HoechstLohnAktiv;
                                _untereGrenzeKumuliertAktuell = _sumBetragBasen.UntereGrenzeKumuliertAktuell;
                                _untereGrenzeKumuliert = _sumBetragBasen.UntereGrenzeKumuliert;
                                _hoechstlohnAktuell = _sumBetragBasen.HoechstlohnAktuell;
                                _hoechstlohnKumuliert = _sumBetragBasen.HoechstlohnKumuliert;
                                // _tage is only assigned here and later goes onto the HL record as
                                // the insured days.
                                _tage = _sumBetragBasen.VersicherungsTage;
                            }
                            // This runs after both branches, so post-exit runs also get this run's
                            // allowances and expenses on top.
                            _ktgBasis += _ktgBetragBasenVorAT;

                            // An uninsured policy gets an insured wage of zero, so both amounts
                            // are zero, and neither a wage-type line nor an insured-wage record is
                            // added.
                            if (_ktgVersicherungsRelevanteTage == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.NichtVersichert)
                            {
                                _ktgLohnZeileBetrag = 0;
                            }
                            else if (_ktgVersicherungsRelevanteTage == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.AbgerechneterLohn)
                            {
                                if (_ktgBasis < 0 && _untereGrenzeKumuliert == 0)
                                {
                                    // A negative cumulative basis with no lower limit, e.g. after
                                    // a reversal, is passed through in full, less what was
                                    // recorded before. Example: basis -300, recorded 200 gives
                                    // -500.
                                    _ktgLohnZeileBetrag = _ktgBasis - _ktgLohn;
                                }
                                else if (_ktgBasis >= _untereGrenzeKumuliert)
                                {
                                    // Only the part of the cumulative basis above the cumulative
                                    // lower limit is insured, less what earlier runs already
                                    // recorded as insured wage. Example: basis 9000, lower limit
                                    // 2000, already recorded 5000 gives 2000 for this run.
                                    _ktgLohnZeileBetrag = _ktgBasis - _untereGrenzeKumuliert - _ktgLohn;

                                    // With an active maximum wage, the cumulative insured wage may
                                    // not pass the cumulative maximum. Continuing the example with
                                    // a maximum of 6000: 2000 + 5000 reaches 6000, so the line
                                    // becomes 6000 - 5000 = 1000.
                                    if (_hoechstLohnAktiv == true && _ktgLohnZeileBetrag + _ktgLohn >= _hoechstlohnKumuliert)
                                    {
                                        _ktgLohnZeileBetrag = _hoechstlohnKumuliert - _ktgLohn;
                                    }
                                }
                                else
                                {
                                    // The cumulative basis has fallen below the lower limit, so
                                    // everything recorded earlier is reversed. Example: recorded
                                    // 500 gives -500.
                                    _ktgLohnZeileBetrag = _ktgLohn * (-1);
                                }
                            }
                            else if (_ktgVersicherungsRelevanteTage == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                            {
                                // In a correction run the fixed sum is neither recalculated nor
                                // written: the flag suppresses the wage line, the HL record and
                                // the reset below.
                                if (pKorrektur == false)
                                {
                                    if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                    {
                                        // Reads the employee's stored policy entry, keyed by the
                                        // policy year, employee, policy and detail, to get the
                                        // fixed annual sum.
                                        var _ktgMitarbeiterversicherung = AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterVersicherung()
                                        {
                                            AMAKJJahr = _mitarbeiterVersicherung.AMAVEJahr,
                                            AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                            AMAVEVersicherungID = _mitarbeiterVersicherung.AMAVEVersicherungID,
                                            AMAVEDVersicherungDetailID = _mitarbeiterVersicherung.AMAVEDVersicherungDetailID,
                                        });

                                        // Without a policy record the fixed sum is zero.
                                        _ktgLohnZeileBetrag = 0;
                                        if (_ktgMitarbeiterversicherung != null)
                                        {
                                            // A missing annual sum counts as 0, which gives a zero
                                            // line.
                                            decimal _ktgFixerBasisBetrag = _ktgMitarbeiterversicherung.AMAMVFixeLohnsummePJ.GetValueOrDefault();
                                            // An annually paid employee gets the annual sum passed
                                            // unchanged. Everyone else gets the monthly share. The
                                            // pro-rata routine applies only to the employee side,
                                            // since BeitragAG is zero.
                                            decimal _ktgFixerBasisBetragMonat = AOUTools.CalcMonatsBeitrag(_ktgFixerBasisBetrag).GetValueOrDefault();

                                            // Input for CalcFixerBetragProRata: run header,
                                            // employee data, the detail and the amount to prorate.
                                            // The employee object carries only the ID.
                                            AALStrukVersicherungFixerBetragProRataIN _ktgStrukVersFixBetragProRata = new AALStrukVersicherungFixerBetragProRataIN();
                                            _ktgStrukVersFixBetragProRata.LohndatenKopf = pLohndatenKopf;
                                            _ktgStrukVersFixBetragProRata.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                            _ktgStrukVersFixBetragProRata.Mitarbeiter = new AMAMOLOMitarbeiter
                                            {
                                                AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID
                                            };
                                            _ktgStrukVersFixBetragProRata.VersicherungDetail = _ktgVersicherungDetail;
                                            if (pLohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                                            {
                                                _ktgStrukVersFixBetragProRata.BeitragAN = _ktgFixerBasisBetrag;
                                            }
                                            else
                                            {
                                                _ktgStrukVersFixBetragProRata.BeitragAN = _ktgFixerBasisBetragMonat;
                                            }
                                            _ktgStrukVersFixBetragProRata.BeitragAG = 0;
                                            // A null result leaves the insured wage at the 0 set
                                            // before.
                                            AALStrukVersicherungFixerBetragProRataOUT _ktgFixerBetragOUT = CalcFixerBetragProRata(pContextMandantLohn, _ktgStrukVersFixBetragProRata);
                                            if (_ktgFixerBetragOUT != null)
                                            {
                                                // Without a pro-rata result the amount stays zero.
                                                _ktgLohnZeileBetrag = AOUTools.Rundung(_ktgFixerBetragOUT.BeitragAN.GetValueOrDefault());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Outside a regular run, a fixed-sum policy gets no amount
                                        // in a non-correction run.
                                        _ktgLohnZeileBetrag = 0;
                                    }
                                }
                                else
                                {
                                    // The flag stays set only for this policy, since it is reset
                                    // at the top of the next pass.
                                    _fixeLohnsummeAusgenommen = true;
                                }
                            }
                            // A fixed sum is charged at most once per period in a regular run. If
                            // a line for this wage type already exists for the employee, this run
                            // charges zero. In other run types it is never charged.
                            if (_fixeLohnsummeAusgenommen == false)
                            {
                                if (_ktgVersicherungsRelevanteTage == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                                {
                                    if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                    {
                                        // A count greater than zero means a line with this
                                        // contribution wage type already exists for the employee
                                        // under this run header.
                                        if (AMADBLOLohndatenLA.CheckExist(pContextMandantLohn, pLohndatenKopf, pLohndatenMitarbeiter, pLohndatenMitarbeiter.AMAMIMitarbeiterID, _lohnartKTG.AMALALohnartNr) > 0)
                                        {
                                            _ktgLohnZeileBetrag = 0;
                                        }
                                    }
                                    else
                                    {
                                        _ktgLohnZeileBetrag = 0;
                                    }
                                }
                            }
                            // Rates are percentages and the amount is rounded separately for each
                            // side. Example: 1000 / 100 * 1.5 = 15.
                            _ktgBetrag = AOUTools.Rundung(_ktgLohnZeileBetrag / (100) * _ktgAnsahtzAN);
                            // The employer amount uses the same insured wage and its own rate. A
                            // zero employer rate gives 0.
                            _ktgBetragAG = AOUTools.Rundung(_ktgLohnZeileBetrag / (100) * _ktgAnsahtzAG);

                            //zeile in lohndatenLA umfüllen
                            _ktgZeile = new AMAMOLOLohndatenLA();
                            // The contribution line carries the run's year, period and run number
                            // and the employee, so it belongs to this run.
                            _ktgZeile.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            _ktgZeile.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            _ktgZeile.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                            _ktgZeile.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                            // The line's wage-type number is the detail's contribution wage type,
                            // the same one used to look up _lohnartKTG.
                            _ktgZeile.AMALALohnartNr = _ktgVersicherungDetail.AMAVEDLANr.GetValueOrDefault();
                            _ktgZeile.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                            _ktgZeile.Lohnart = _lohnartKTG;
                            if (_ktgZeile.Lohnart != null)
                            {
                                // The wage-type category is copied only when the wage type was
                                // found. Otherwise it keeps the new object's default.
                                _ktgZeile.AMALALohnartTyp = _ktgZeile.Lohnart.AMALALohnartTyp;
                            }
                            // The quantity basis holds the insured wage the rates were applied to,
                            // so the amount can be traced as basis / 100 × rate.
                            _ktgZeile.AMALLMengeBasis = _ktgLohnZeileBetrag;
                            _ktgZeile.AMALLAnsatz = _ktgAnsahtzAN;
                            // The employee share is stored negative because it is a deduction. The
                            // employer share stays positive.
                            _ktgZeile.AMALLBetrag = _ktgBetrag * (-1);
                            _ktgZeile.AMALLAnsatzAG = _ktgAnsahtzAG;
                            _ktgZeile.AMALLBetragAG = _ktgBetragAG;

                            if (_fixeLohnsummeAusgenommen == false)
                            {
                                // Only the two insured contribution types can add a line.
                                // NichtVersichert and any other value add none.
                                if (_ktgVersicherungsRelevanteTage == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.AbgerechneterLohn)
                                {
                                    // Under month-start locking, an all-zero line is not written.
                                    // Under locking on a date, the line is always written, even at
                                    // zero, when it is not suppressed.
                                    if (_ktgZeile.AMALLMengeBasis == 0 && _ktgZeile.AMALLBetrag == 0 && _ktgZeile.AMALLBetragAG == 0) { }
                                    else
                                    {
                                        // A line is kept if any one of basis, employee amount or
                                        // employer amount is non-zero.
                                        _lohndatenLAListKTG.Add(_ktgZeile);
                                    }
                                }
                                else if (_ktgVersicherungsRelevanteTage == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                                {
                                    // Fixed-sum lines are added even at zero, unless the
                                    // correction flag is set.
                                    _lohndatenLAListKTG.Add(_ktgZeile);
                                }
                            }
                            //zeile in lohndatenbasen umfüllen
                            _ktgBasisZeile = new AMAMOLOLohndatenBasen();
                            // The allowance basis record uses the contribution wage type's basis
                            // wage-type number, which is the number GetKTGBasenKumuliert sums as
                            // basis in later periods.
                            _ktgBasisZeile.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            _ktgBasisZeile.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            _ktgBasisZeile.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                            _ktgBasisZeile.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                            if (_ktgZeile.Lohnart != null)
                            {
                                // Without a contribution wage type, this number keeps the new
                                // object's default.
                                _ktgBasisZeile.AMALALohnartNr = _ktgZeile.Lohnart.AMALABerechnungsBasisLANr.GetValueOrDefault();
                            }
                            _ktgBasisZeile.AMAVEVersicherungID = _ktgVersicherung.AMAVEVersicherungID;
                            _ktgBasisZeile.AMAVEDVersicherungDetailID = _ktgVersicherungDetail.AMAVEDVersicherungDetailID;
                            _ktgBasisZeile.AMALBUVGVersicherungsumfang = null;
                            _ktgBasisZeile.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                            // The wage type object is looked up again from the number just set,
                            // for the run's year.
                            _ktgBasisZeile.Lohnart = GetLohnart(pContextMandantLohn, _ktgBasisZeile.AMAKJJahr, _ktgBasisZeile.AMALALohnartNr);
                            _ktgBasisZeile.Versicherung = _ktgVersicherung;
                            _ktgBasisZeile.VersicherungDetail = _ktgVersicherungDetail;
                            // The record carries only this run's allowances, not the cumulative
                            // basis. Later runs add it to their sum.
                            _ktgBasisZeile.AMALBBetrag = _ktgBetragBasenVorAT;
                            // Only one allowance basis record is kept per policy and detail, and
                            // only when non-zero.
                            if (_lohndatenKTGBasen.FindIndex(x => x.AMAVEVersicherungID == _ktgBasisZeile.AMAVEVersicherungID && x.AMAVEDVersicherungDetailID == _ktgBasisZeile.AMAVEDVersicherungDetailID) < 0 && _ktgBetragBasenVorAT != 0)
                            {
                                // The check matches any record already in the list with the same
                                // policy and detail IDs, whether it is a basis or a wage record.
                                _lohndatenKTGBasen.Add(_ktgBasisZeile);
                            }

                            //zeile in lohndatenbasen umfüllen
                            _ktglohnZeile = new AMAMOLOLohndatenBasen();
                            // The insured-wage record uses the contribution wage type's wage
                            // wage-type number, which GetKTGBasenKumuliert sums as already
                            // recorded wage. For example, period 1 writes 3000. In period 2, with
                            // a cumulative basis of 10000 and a lower limit of 4000, the new line
                            // is 10000 - 4000 - 3000 = 3000.
                            _ktglohnZeile.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            _ktglohnZeile.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            _ktglohnZeile.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                            _ktglohnZeile.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                            if (_ktgZeile.Lohnart != null)
                            {
                                _ktglohnZeile.AMALALohnartNr = _ktgZeile.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();
                            }
                            _ktglohnZeile.AMAVEVersicherungID = _ktgVersicherung.AMAVEVersicherungID;
                            _ktglohnZeile.AMAVEDVersicherungDetailID = _ktgVersicherungDetail.AMAVEDVersicherungDetailID;
                            _ktglohnZeile.AMALBUVGVersicherungsumfang = null;
                            _ktglohnZeile.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                            _ktglohnZeile.Lohnart = GetLohnart(pContextMandantLohn, _ktglohnZeile.AMAKJJahr, _ktglohnZeile.AMALALohnartNr);
                            _ktglohnZeile.Versicherung = _ktgVersicherung;
                            _ktglohnZeile.VersicherungDetail = _ktgVersicherungDetail;
                            // Set to the insured wage of this run, not the cumulative value, so
                            // summing the records over periods gives the cumulative insured wage.
                            _ktglohnZeile.AMALBBetrag = _ktgLohnZeileBetrag;

                            // Under month-start locking the insured-wage record carries the amount
                            // so later runs can sum it. Under locking on a date it is written with
                            // zero, so fixed sums never add to the cumulative wage.
                            if (_ktgVersicherungsRelevanteTage == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.AbgerechneterLohn)
                            {
                                // A zero insured wage adds no record, and NichtVersichert policies
                                // never reach an add here.
                                if (_ktgLohnZeileBetrag != 0)
                                {
                                    _lohndatenKTGBasen.Add(_ktglohnZeile);
                                }
                            }
                            else if (_ktgVersicherungsRelevanteTage == (int)AMAMOLOVersicherungDetail.AMAMOEnumUVGZKTGBeitragsArt.FixeLohnsumme)
                            {
                                // Fixed-sum policies always add this record, with amount 0,
                                // including in a correction run.
                                _ktglohnZeile.AMALBBetrag = 0;
                                _lohndatenKTGBasen.Add(_ktglohnZeile);
                            }

                            //zeile in lohndatenHL umfüllen
                            _ktgHLZeile = new AMAMOLOLohndatenVersicherungHL();
                            // The HL record holds the per-period limits and insured days for this
                            // policy detail, keyed like the insured-wage record.
                            _ktgHLZeile.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            _ktgHLZeile.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            _ktgHLZeile.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                            _ktgHLZeile.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                            if (_ktgZeile.Lohnart != null)
                            {
                                // The HL record uses the same wage wage-type number as the
                                // insured-wage record.
                                _ktgHLZeile.AMALALohnartNr = _ktgZeile.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();
                            }
                            _ktgHLZeile.AMAVEVersicherungID = _ktgVersicherung.AMAVEVersicherungID;
                            _ktgHLZeile.AMAVEDVersicherungDetailID = _ktgVersicherungDetail.AMAVEDVersicherungDetailID;
                            _ktgHLZeile.AMALHUVGVersicherungsumfang = null;
                            // The insurance type is taken from the policy, which the filter above
                            // restricts to KTG.
                            _ktgHLZeile.AMALHVersicherungsArt = _ktgVersicherung.AMAVEVersicherungsArt;
                            _ktgHLZeile.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                            _ktgHLZeile.Lohnart = GetLohnart(pContextMandantLohn, _ktgHLZeile.AMAKJJahr, _ktgHLZeile.AMALALohnartNr);
                            _ktgHLZeile.Versicherung = _ktgVersicherung;
                            _ktgHLZeile.VersicherungDetail = _ktgVersicherungDetail;
                            // _tage is only set by the regular-run branch, so a post-exit run
                            // carries the value left from earlier policies.
                            _ktgHLZeile.AMALHVersicherungsTage = _tage;
                            // Limits are only set on the HL record when they apply this period. A
                            // record with neither limit is not kept.
                            if (_untereGrenzeKumuliertAktuell != 0)
                            {
                                // A limit of 0 leaves the field at the new object's default.
                                _ktgHLZeile.AMALHUntereGrenze = _untereGrenzeKumuliertAktuell;
                            }
                            if (_hoechstlohnAktuell != 0)
                            {
                                _ktgHLZeile.AMALHHoechstlohn = _hoechstlohnAktuell;
                            }

                            if (_fixeLohnsummeAusgenommen == false)
                            {
                                if (_untereGrenzeKumuliertAktuell != 0 || _hoechstlohnAktuell != 0)
                                {
                                    // Correction runs on fixed-sum policies add no HL record.
                                    _lohndatenKTGVersicherungHL.Add(_ktgHLZeile);
                                }
                            }
                        }
                    }
                }
                // The lists are copied into the result, so later changes to the local lists do not
                // reach the caller.
                if (_lohndatenLAListKTG != null)
                {
                    // These lists are created at the start and never set to null, so the null
                    // checks always pass. When nothing was added, the result holds empty lists.
                    _lohndatenBerechnung.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(_lohndatenLAListKTG);
                }
                if (_lohndatenKTGBasen != null)
                {
                    _lohndatenBerechnung.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(_lohndatenKTGBasen);
                }
                if (_lohndatenKTGVersicherungHL != null)
                {
                    _lohndatenBerechnung.ListLohndatenVersicherungHL = new List<AMAMOLOLohndatenVersicherungHL>(_lohndatenKTGVersicherungHL);
                }
            }
            catch (Exception ex)
            {
                // Logs the innermost exception. The bare throw passes the original exception on
                // with its stack trace.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw;
            }

            // Reached only when no exception was thrown.
            return _lohndatenBerechnung;
        }

        /// <summary>
        /// Sums the stored basis and insured wage for the employee's entry/exit span up to this
        /// period. It then takes the lower and upper limits from GetKTGHoechstlohn for the span
        /// starting at the later of entry and the last insurance code change.
        /// </summary>
        public static AALStrukSumBetragBasen GetKTGBasenKumuliert(AOMandantLohnContextCore pContextMandantLohn, int pLohnlaufTyp, int pJahr, int pPeriodeID, int pArtDerLohnzahlung, int pMitarbeiterID, int pEinAustrittID,
            AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungDetail, AMAMOLOLohnart pBeitragZeileLohnart, DateTime? pEintritt, DateTime? pAustritt)
        {
            // The result is filled after the try block, so an exception leaves it unused.
            AALStrukSumBetragBasen _sumBetragBasen = new AALStrukSumBetragBasen();
            AALStrukHoechstlohnKTGundUVGZ _hoechstlohnKTGundUVGZ = new AALStrukHoechstlohnKTGundUVGZ();
            DateTime? _startDatum = pEintritt;
            DateTime? _endDatum = pAustritt;
            decimal _ktgBasis = 0;
            decimal _ktgLohn = 0;
            // Stays null when the employee had no KTG code change.
            DateTime? _ktgWechselDatum = null;
            AALStrukUVGCodeWechsel _uvgCodeWechsel = new AALStrukUVGCodeWechsel();
            decimal _untereGrenzeKumuliertAktuell = 0;
            decimal _untereGrenzeKumuliert = 0;
            decimal _hoechstlohnAktuell = 0;
            decimal _hoechstlohnKumuliert = 0;
            bool _hoechstLohnAktiv = false;
            // Passed to the code-change lookup so that only KTG code changes are considered.
            int _versicherungsartKTG = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG;
            try
            {
                // The month of the start date bounds the sum. With no entry date,
                // GetValueOrDefault gives DateTime.MinValue, which is month 1.
                _ktgBasis = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, pVersicherungDetail, null, pJahr, _startDatum.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                // Both sums use the start date before any code-change adjustment, so a later code
                // change moves only the limit range, not the summed span.
                _ktgLohn = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, pVersicherungDetail, null, pJahr, _startDatum.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());

                // Looks up the last KTG code change for the employee up to this year and period,
                // for this policy detail.
                _ktgWechselDatum = AMADBLOLohndatenMitarbeiterVersicherung.GetLetzterVersicherungsCodeWechselDatum(pContextMandantLohn, pJahr, pPeriodeID, pMitarbeiterID, pVersicherungDetail, _versicherungsartKTG);
                // After a code change only the days from the change onward count for the limits.
                // An earlier entry date is moved forward, and a later one is kept.
                if (_ktgWechselDatum != null)
                {
                    // With no entry date, the start stays null even after a code change. If the
                    // entry date equals or follows the change date, it is kept.
                    if (_startDatum.HasValue && _ktgWechselDatum.HasValue && _startDatum < _ktgWechselDatum)
                    {
                        // Example: an entry date in January and a code change in April move the
                        // limit range start to April.
                        _startDatum = _ktgWechselDatum;
                    }
                }

                // Passes null as the day override, so the days come from the limit range itself.
                _hoechstlohnKTGundUVGZ = GetKTGHoechstlohn(
                        pContextMandantLohn,
                        pLohnlaufTyp,
                        pJahr,
                        pPeriodeID,
                        pArtDerLohnzahlung,
                        pMitarbeiterID,
                        pVersicherung,
                        pVersicherungDetail,
                        pBeitragZeileLohnart,
                        _startDatum,
                        _endDatum,
                        null);
                // Copies the limit flag and the four limit values that the caller uses to cap the
                // insured wage and to fill the HL record.
                _hoechstLohnAktiv = _hoechstlohnKTGundUVGZ.HoechstLohnAktiv;
                _untereGrenzeKumuliertAktuell = _hoechstlohnKTGundUVGZ.UntereGrenzeKumuliertAktuell;
                _untereGrenzeKumuliert = _hoechstlohnKTGundUVGZ.UntereGrenzeKumuliert;
                _hoechstlohnAktuell = _hoechstlohnKTGundUVGZ.HoechstlohnAktuell;
                _hoechstlohnKumuliert = _hoechstlohnKTGundUVGZ.HoechstlohnKumuliert;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw;
            }
            // The two cumulative sums are returned unchanged. The caller adds its current
            // allowances to the basis.
            _sumBetragBasen.BetragBasis = _ktgBasis;
            _sumBetragBasen.BetragLohn = _ktgLohn;
            _sumBetragBasen.HoechstLohnAktiv = _hoechstLohnAktiv;
            _sumBetragBasen.UntereGrenzeKumuliertAktuell = _untereGrenzeKumuliertAktuell;
            _sumBetragBasen.UntereGrenzeKumuliert = _untereGrenzeKumuliert;
            _sumBetragBasen.HoechstlohnAktuell = _hoechstlohnAktuell;
            _sumBetragBasen.HoechstlohnKumuliert = _hoechstlohnKumuliert;
            // The returned period bounds and days are those computed for the adjusted range, not
            // the raw entry and exit dates.
            _sumBetragBasen.VersicherungsPeriodeVon = _hoechstlohnKTGundUVGZ.Eintritt;
            _sumBetragBasen.VersicherungsPeriodeBis = _hoechstlohnKTGundUVGZ.Austritt;
            // This day count is what the caller writes to the HL record as insured days.
            _sumBetragBasen.VersicherungsTage = _hoechstlohnKTGundUVGZ.VersicherungsTage;

            // When no records match, both sums are whatever AMADBLOLohndatenBasen.Sum returns for
            // an empty set.
            return _sumBetragBasen;
        }
    }
}
