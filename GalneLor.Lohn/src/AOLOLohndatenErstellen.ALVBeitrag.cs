/*
 * Computes one employee's unemployment insurance (ALV) and supplementary (ALVZ) deductions for one
 * payroll run, and turns them into wage-type lines, basis records and ceiling records. The method
 * first finds the employee's AHV/ALV insurance assignment and sums this run's liable gross wage.
 * It then gets the year's basis, the wages already charged and the ceilings, either from stored
 * after-exit records or from a cumulative lookup. It caps the ALV wage at its ceiling and puts the
 * part above it into ALVZ. The liability status may then zero both, and the contribution rates are
 * applied and rounded. Records are added to three lists only when they hold a nonzero value, and
 * those lists are copied into the returned structure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Lohn;

public static partial class AOLOLohndatenErstellen
{
    /// <summary>
    /// Inputs are the client context, the run header (year, period, run number, run type), the
    /// employee's run data, their insurance assignments, this run's wage-type lines, the after-exit
    /// basis records, and the entry and exit dates. The after-exit records are read only when the
    /// run type is LohnzahlungNachAustritt. The method reads the database only through the Get*
    /// helpers. The new ALV and ALVZ records come back inside AALStrukLohndatenBerechnung.
    /// </summary>
    private static AALStrukLohndatenBerechnung LohndatenALVBeitragBerechnen(
        AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOLohndatenKopf pLohndatenKopf,
        AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter,
        List<AMAMOLOLohndatenMitarbeiterVersicherung> pListLohndatenMitarbeiterVersicherung,
        List<AMAMOLOLohndatenLA> pListLohdatenLA,
        List<AMAMOLOLohndatenBasenNachAustritt>? pListMitarbeiterLohndatenBasenNachAustritt,
        DateTime? pEintritt,
        DateTime? pAustritt        
        )
    {
        // These three lists collect the new wage-type lines, basis records and ceiling records. At
        // the end they are copied into the result.
        List<AMAMOLOLohndatenLA> _listLohndatenLA = new List<AMAMOLOLohndatenLA>();
        List<AMAMOLOLohndatenBasen> _listLohndatenBasen = new List<AMAMOLOLohndatenBasen>();
        List<AMAMOLOLohndatenVersicherungHL> _listLohndatenVersicherungHL = new List<AMAMOLOLohndatenVersicherungHL>();
        // The result is returned even when no unemployment insurance applies. The caller then
        // gets empty lists and unset ALV/ALVZ wages. An exception is passed on instead.
        AALStrukLohndatenBerechnung  _strukLohndatenBerechnung = new AALStrukLohndatenBerechnung();
        // Each record is built in full before the check that decides whether it is kept, so a
        // record that is skipped is simply dropped.
        AMAMOLOLohndatenLA? _lohndatenLA = null;
        AMAMOLOLohndatenBasen? _lohndatenBasenLohn = null;
        AMAMOLOLohndatenBasen? _lohndatenBasenNichtPflichtig = null;
        AMAMOLOLohndatenBasen? _lohndatenBasenLohnSetzen = null;
        AMAMOLOLohndatenVersicherungHL? _lohndatenVersicherungHL = null;
        AMAMOLOLohndatenVersicherungHL? _lohndatenVersicherungHLZ = null;
        AMAMOLOLohndatenMitarbeiterVersicherung? _lohndatenMitarbeiterVersicherung = null;
        AALStrukAHVALVPflichtig? _strukAHVALVPflichtig = null;
        // This run's ALV-liable amount, summed from the current wage-type lines. It feeds the
        // cumulative basis, the basis record and the non-liable remainder.
        decimal _mengeBasisLohnALV = 0;
        // The cumulative ALV basis up to and including this run, once this run's amount has been
        // added.
        decimal _betragBasisALV = 0;
        // The wage already charged to ALV before this run. It is subtracted so that only the
        // remaining room under the ceiling is charged now.
        decimal _betragLohnALV = 0;
        // The wage already charged to ALVZ before this run. It is subtracted from the ALVZ
        // remainder.
        decimal _betragLohnALVZ = 0;
        Decimal _mengeBasisNichtPflichtig = 0;
        // These are the ALV and ALVZ wage ceilings that apply to the cumulative basis. They stay 0
        // when no ceiling is found, and then no ceiling record is written.
        decimal _hoechstlohnALV = 0;
        decimal _hoechstlohnALVZ = 0;
        // This run's ALV-liable wage and ALVZ-liable wage. They are the bases that the
        // contribution rates are applied to.
        decimal _betragLohnAbzugALV = 0;
        decimal _betragLohnAbzugALVZ = 0;
        // These hold the rounded employee and employer contributions for ALV and then for ALVZ.
        decimal _ansatzALVLa = 0;
        decimal _ansatzALVLaAG = 0;
        decimal _ansatzALVLaZ = 0;
        decimal _ansatzALVLaAGZ = 0;
        // The insured days, which end up on both ceiling records. They stay null for after-exit
        // runs, because that path sets only _versicherungstageNachAbmeldung.
        int? _versicherungstageALV = null;
        AMAMOLOLohnart? _lohnartALV = null;
        AMAMOLOLohnart? _lohnartALVZ = null;
        AMAMOLOLohndatenLA? _lohndatenLAALVZ = null;
        AMAMOLOLohndatenBasen? _lohndatenBasenLohnZ = null;
        AMAMOLOLohndatenBasenNachAustritt? _lohndatenBasisOhneAbmeldung = null;
        int? _versicherungstageNachAbmeldung = null;
        try
        {
            // With no employee data, nothing is computed and the result keeps empty lists.
            if (pLohndatenMitarbeiter != null)
            {
                if (pListLohndatenMitarbeiterVersicherung != null)
                {
                    // Only the first assignment of type AHVALV is used. Any further AHV/ALV
                    // assignments for the employee are ignored.
                    _lohndatenMitarbeiterVersicherung = pListLohndatenMitarbeiterVersicherung
                        .Where(w => w.AMALVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV)
                        .FirstOrDefault();
                }

                if (_lohndatenMitarbeiterVersicherung != null)
                {
                    // The insurance is loaded by the assignment's year and ID. If it is not found,
                    // no ALV or ALVZ records are produced.
                    var _ahvALVVersicherung = GetVersicherung(pContextMandantLohn, _lohndatenMitarbeiterVersicherung.AMAVEJahr, _lohndatenMitarbeiterVersicherung.AMAVEVersicherungID);
                    if (_ahvALVVersicherung != null)
                    {
                        // The liability status decides later whether the computed ALV and ALVZ
                        // wages are kept or set to zero. Its retirement date also drives the
                        // pro-rating for partly exempt employees. The run type and payment type
                        // default to 0 when null.
                        _strukAHVALVPflichtig = GetAHVPflichtigkeit(pLohndatenKopf.AMALKLohnlaufTyp ?? 0,
                                pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID,
                                pLohndatenMitarbeiter.AMALMArtDerLohnzahlung ?? 0,
                                pLohndatenMitarbeiter.AMALMGeburtsdatum,
                                pLohndatenMitarbeiter.AMALMGeschlecht, pLohndatenMitarbeiter.AMALMAHVSonderfall,
                                pLohndatenMitarbeiter.AMALMALVSonderfall, _ahvALVVersicherung, pAustritt, false);
                        decimal _beitragANALV;
                        decimal _beitragAGALV;
                        decimal _beitragANALVZ;
                        decimal _beitragAGALVZ;
                        // The four rates are percentages, because they are later applied as wage /
                        // 100 * rate. The employee (AN) and employer (AG) shares are kept apart
                        // for ALV and for ALVZ.
                        _beitragANALV = Convert.ToDecimal(_ahvALVVersicherung.AMAVEALVBeitragAN); 
                        _beitragAGALV = Convert.ToDecimal(_ahvALVVersicherung.AMAVEALVBeitragAG); 
                        _beitragANALVZ = Convert.ToDecimal(_ahvALVVersicherung.AMAVEALVZBeitragAN); 
                        _beitragAGALVZ = Convert.ToDecimal(_ahvALVVersicherung.AMAVEALVZBeitragAG); 
                        // This sums the amounts of wage-type lines whose type is Bruttolohn or
                        // SonstigeZulagen and that are flagged AHV/ALV-liable. Lines with no wage
                        // type are skipped. Example: gross 5000, a liable allowance of 300 and a
                        // non-liable allowance of 200 give 5300. An empty list gives 0.
                        _mengeBasisLohnALV = Convert.ToDecimal(pListLohdatenLA
                            .Where(x => x.Lohnart != null 
                                        && ((x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) 
                                            && x.Lohnart.AMALAAHVALVPflichtig == true)) 
                            .Sum(s => s.AMALLBetrag)); 
                        // These numbered info entries only trace progress through the calculation.
                        // They carry no values.
                        AALGlobalLog.Write(TraceLevel.Info, 
                            $"Start Mitarbeiter-ALV/ALVZ 1", false, "");
                        // The ALV and ALVZ wage types are looked up by the run year and the
                        // numbers set on the insurance, with 0 when a number is unset. A null
                        // result only leaves the wage-type fields and the derived numbers unset on
                        // the records below.
                        _lohnartALV = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, _ahvALVVersicherung.AMAVEALVLANr ?? 0);
                        AALGlobalLog.Write(TraceLevel.Info, 
                            $"Start Mitarbeiter-ALV/ALVZ 2", false, "");
                        _lohnartALVZ = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, _ahvALVVersicherung.AMAVEALVZLANr ?? 0);
                        AALGlobalLog.Write(TraceLevel.Info, 
                            $"Start Mitarbeiter-ALV/ALVZ 3", false, "");
                        AALStrukHoechstlohnALVundALVZ _strukHoechstlohnALVundALVZ;
                        // After-exit runs take their basis, charged wages and ceiling from stored
                        // records of the insured period. All other runs use the cumulative
                        // year-to-date lookup.
                        if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                        {
                            // The matching after-exit record must carry the ALV wage-type number
                            // and the same insurance ID. The first match is taken.
                            _lohndatenBasisOhneAbmeldung = pListMitarbeiterLohndatenBasenNachAustritt
                                .Where(w => w.AMALALohnartNr == (_ahvALVVersicherung.AMAVEALVLANr ?? 0) &&
                                            w.AMAVEVersicherungID == _ahvALVVersicherung.AMAVEVersicherungID).FirstOrDefault();
                            _betragBasisALV = _lohndatenBasisOhneAbmeldung?.AMALNBetragBasisRelevant ?? 0;
                            _betragLohnALV = _lohndatenBasisOhneAbmeldung?.AMALNBetragLohnRelevant ?? 0;
                            // The ALVZ wage already charged comes from a second record, matched by
                            // the ALVZ wage-type number. It is 0 when there is none.
                            _betragLohnALVZ = pListMitarbeiterLohndatenBasenNachAustritt
                                .Where(w => w.AMALALohnartNr == (_ahvALVVersicherung.AMAVEALVZLANr ?? 0) &&
                                            w.AMAVEVersicherungID == _ahvALVVersicherung.AMAVEVersicherungID).FirstOrDefault()?.AMALNBetragLohnRelevant ?? 0;
                            // Without a matching after-exit record, the basis and the wage already
                            // charged are 0 and the ceilings stay at 0.
                            if (_lohndatenBasisOhneAbmeldung != null)
                            {
                                // Stored days are passed on only when the record is flagged as an
                                // exception. Otherwise null is passed and the ceiling call gets
                                // only the period dates.
                                if (_lohndatenBasisOhneAbmeldung.AMALNVersicherungsTageAusnahme == true)
                                {
                                    _versicherungstageNachAbmeldung =  _lohndatenBasisOhneAbmeldung.AMALNVersicherungsPeriodeTage;
                                }
                                // The ceiling is computed for the year and period stored on the
                                // record, not the run header's, over the record's insured period.
                                // The payment type is passed as 0.
                                _strukHoechstlohnALVundALVZ = GetALVundALVZHoechstlohn(pContextMandantLohn,
                                    _lohndatenBasisOhneAbmeldung.AMAKJJahr, _lohndatenBasisOhneAbmeldung.AMAAPPeriodeID,
                                    0, _ahvALVVersicherung,
                                    _lohndatenBasisOhneAbmeldung.AMALNVersicherungsPeriodeVon,
                                    _lohndatenBasisOhneAbmeldung.AMALNVersicherungsPeriodeBis,
                                    _versicherungstageNachAbmeldung);
                                _hoechstlohnALV = _strukHoechstlohnALVundALVZ.HoechstlohnALV;
                                _hoechstlohnALVZ = _strukHoechstlohnALVundALVZ.HoechstlohnALVZ;
                            }
                        }
                        else
                        {
                            // In a regular run, the prior basis, the charged ALV and ALVZ wages,
                            // the cumulative ceilings and the insured days all come from one
                            // lookup. That lookup takes the employee, the entry/exit record, both
                            // wage types and the entry and exit dates.
                            var _strukSumBasenALVundALVZ = GetALVundALVZBasenKumuliert(pContextMandantLohn, 
                                pLohndatenKopf.AMAKJJahr, 
                                pLohndatenKopf.AMAAPPeriodeID,
                                pLohndatenMitarbeiter.AMALMArtDerLohnzahlung ?? 0, 
                                pLohndatenMitarbeiter.AMAMIMitarbeiterID, 
                                pLohndatenMitarbeiter.AMALMEinAustrittID ?? 0,
                                _ahvALVVersicherung, 
                                _lohnartALV, 
                                _lohnartALVZ, 
                                pEintritt, 
                                pAustritt
                                );
                            _betragBasisALV = _strukSumBasenALVundALVZ.BetragBasisALV;
                            _betragLohnALV = _strukSumBasenALVundALVZ.BetragLohnALV;
                            _betragLohnALVZ = _strukSumBasenALVundALVZ.BetragLohnALVZ;
                            _hoechstlohnALV = _strukSumBasenALVundALVZ.HoechstlohnKumuliertALV;
                            _hoechstlohnALVZ = _strukSumBasenALVundALVZ.HoechstlohnKumuliertALVZ;
                            _versicherungstageALV = _strukSumBasenALVundALVZ.VersicherungsTage;
                        }

                        // This adds this run's liable amount to the prior basis. Example: 40000
                        // earlier plus 5300 now gives a cumulative basis of 45300.
                        _betragBasisALV = _betragBasisALV + _mengeBasisLohnALV;
                        // For employees paid a Jahreslohn who are partly exempt, the basis and
                        // ceilings are cut down to the months before retirement.
                        if (pLohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn &&
                            _strukAHVALVPflichtig.AHVALVPlichtigkeit == AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.Teilweisebefreit)
                        {
                            // This applies only when retirement starts within the run year and
                            // after January. A null retirement date makes both lifted comparisons
                            // false, so the block is skipped.
                            if (pLohndatenKopf.AMAKJJahr == _strukAHVALVPflichtig.AHVALVRenteAbDatum?.Year &&
                                _strukAHVALVPflichtig.AHVALVRenteAbDatum?.Month > 1)
                            {
                                int monthStart = 1;
                                // An entry date in the run year moves the start month. An entry
                                // date in an earlier year keeps January.
                                if (pEintritt.HasValue && pEintritt.Value.Year == pLohndatenKopf.AMAKJJahr)
                                {
                                    monthStart = pEintritt.Value.Month;
                                }
                                // This is the number of months from the start month up to the
                                // retirement month. With no entry date in the run year the start is January.
                                // Example: retirement from April, no entry gives 4 - 1 = 3.
                                int monthEnd = _strukAHVALVPflichtig.AHVALVRenteAbDatum.Value.Month - monthStart;
                                // This pro-rates the basis by months. Example: a basis of 60000
                                // with 3 months gives 60000 / 12 * 3 = 15000. If the entry month
                                // equals the retirement month, monthEnd is 0 and the basis becomes
                                // 0.
                                _betragBasisALV = _betragBasisALV / 12 * monthEnd;
                                // Insurance ends the day before retirement starts. An earlier exit
                                // date ends it sooner.
                                DateTime pAustrittVersicherung = _strukAHVALVPflichtig.AHVALVRenteAbDatum.Value.AddDays(-1);
                                if (pAustritt != null  && pAustritt < pAustrittVersicherung)
                                {
                                        pAustrittVersicherung = pAustritt.Value;
                                }
                                // The ceilings and insured days are recomputed up to the end date
                                // above. The retirement month is passed as the period, and no day
                                // override is given.
                                var _strukHoechstlohnALVundALVZMA = GetALVundALVZHoechstlohn(pContextMandantLohn,
                                    pLohndatenKopf.AMAKJJahr, _strukAHVALVPflichtig.AHVALVRenteAbDatum.Value.Month, 
                                    pLohndatenMitarbeiter.AMALMArtDerLohnzahlung ?? 0,
                                    _ahvALVVersicherung, pEintritt, pAustrittVersicherung, null);
                                _hoechstlohnALV = _strukHoechstlohnALVundALVZMA.HoechstlohnALV;
                                _hoechstlohnALVZ = _strukHoechstlohnALVundALVZMA.HoechstlohnALVZ;
                                _versicherungstageALV = _strukHoechstlohnALVundALVZMA.VersicherungsTage;
                            }
                        }

                        // This caps the ALV wage. Example: basis 45300, ceiling 37050 and 31700
                        // already charged give 37050 - 31700 = 5350. A basis below the ceiling
                        // gives basis minus charged instead.
                        if (_betragBasisALV >= _hoechstlohnALV)
                        {
                            _betragLohnAbzugALV = _hoechstlohnALV - _betragLohnALV;
                        }
                        else
                        {
                            _betragLohnAbzugALV = _betragBasisALV - _betragLohnALV;
                        }

                        // The ALVZ wage is whatever part of the basis is not yet covered by ALV,
                        // earlier and now, or by earlier ALVZ. Example continued: 45300 - 31700 -
                        // 5350 - 0 = 8250.
                        if (_ahvALVVersicherung.AMAVEALVZBeitragAktiv == true)
                        {
                            _betragLohnAbzugALVZ = _betragBasisALV - _betragLohnALV - _betragLohnAbzugALV - _betragLohnALVZ;
                            // When the ALVZ upper limit is active and the basis reaches the ALVZ
                            // ceiling, the ceiling takes the basis's place. Example: with an ALVZ
                            // ceiling of 42000, the result is 42000 - 31700 - 5350 = 4950.
                            if (_ahvALVVersicherung.AMAVEALVZObergrenzeAktiv == true)
                            {
                                if (_betragBasisALV >= _hoechstlohnALVZ)
                                {
                                    _betragLohnAbzugALVZ = _hoechstlohnALVZ - _betragLohnALV - _betragLohnAbzugALV - _betragLohnALVZ;
                                }  
                            }                          
                        }
                        else
                        {
                            // When ALVZ is inactive, no ALVZ wage arises and the ALVZ line and
                            // basis are skipped later.
                            _betragLohnAbzugALVZ = 0;
                        }

                        AALGlobalLog.Write(TraceLevel.Info, 
                            $"Start Mitarbeiter-ALV/ALVZ 8", false, "");
                        // The liability status decides what is charged. Pflichtig keeps both wages
                        // and records the rest of this run's amount as non-liable. NichtPflichtig
                        // and OhneAbzug make the whole amount non-liable and clear both
                        // deductions. An unknown status clears everything.
                        switch (_strukAHVALVPflichtig.AHVALVPlichtigkeit)
                        {
                            case AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.Pflichtig:
                                // Example: a run amount of 5300, an ALV wage of 3000 and no ALVZ
                                // wage leave 2300 as non-liable. The result is negative when the
                                // wages charged exceed this run's amount.
                                _mengeBasisNichtPflichtig = _mengeBasisLohnALV - _betragLohnAbzugALV - _betragLohnAbzugALVZ;
                                break;
                            case AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.NichtPflichtig:
                                _mengeBasisNichtPflichtig = _mengeBasisLohnALV;
                                _betragLohnAbzugALV = 0;
                                _betragLohnAbzugALVZ = 0;
                                break;
                            case AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.Teilweisebefreit:
                                // A partly exempt employee paid with type 30 keeps contributions
                                // in the retirement year when retirement starts after January,
                                // based on the pro-rated basis above. Otherwise the whole wage is non-liable.
                                if (pLohndatenMitarbeiter.AMALMArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn &&
                                    pLohndatenKopf.AMAKJJahr == _strukAHVALVPflichtig.AHVALVRenteAbDatum?.Year &&
                                    _strukAHVALVPflichtig.AHVALVRenteAbDatum?.Month > 1)
                                {
                                    _mengeBasisNichtPflichtig = _mengeBasisLohnALV - _betragLohnAbzugALV - _betragLohnAbzugALVZ;
                                }
                                else
                                {
                                    _mengeBasisNichtPflichtig = _mengeBasisLohnALV;
                                    _betragLohnAbzugALV = 0;
                                    _betragLohnAbzugALVZ = 0;
                                }
                                break;
                            case AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.OhneAbzug:
                                _mengeBasisNichtPflichtig = _mengeBasisLohnALV;
                                _betragLohnAbzugALV = 0;
                                _betragLohnAbzugALVZ = 0;
                                break;
                            default:
                                _mengeBasisNichtPflichtig = 0;
                                _betragLohnAbzugALV = 0;
                                _betragLohnAbzugALVZ = 0;
                                break;
                        }
                            
                        AALGlobalLog.Write(TraceLevel.Info, 
                            $"Start Mitarbeiter-ALV/ALVZ 9", false, "");
                        // Each share is wage / 100 * rate, rounded by AOUTools.Rundung. Example:
                        // an ALV wage of 5350 at a rate of 1.1 gives 58.85 before rounding. With a
                        // zero wage, all four are 0.
                        _ansatzALVLa = AOUTools.Rundung(_betragLohnAbzugALV / 100 * _beitragANALV);
                        _ansatzALVLaAG = AOUTools.Rundung(_betragLohnAbzugALV / 100 * _beitragAGALV);
                        _ansatzALVLaZ = AOUTools.Rundung(_betragLohnAbzugALVZ / 100 * _beitragANALVZ);
                        _ansatzALVLaAGZ = AOUTools.Rundung(_betragLohnAbzugALVZ / 100 * _beitragAGALVZ);

                        AALGlobalLog.Write(TraceLevel.Info, 
                            $"Start Mitarbeiter-ALV/ALVZ 10", false, "");
                        // The ALV wage-type line stores the ALV wage as its quantity basis, plus
                        // both rates and both contribution amounts.
                        _lohndatenLA = new AMAMOLOLohndatenLA();
                        _lohndatenLA.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        _lohndatenLA.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        _lohndatenLA.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        _lohndatenLA.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        _lohndatenLA.AMALALohnartNr = _ahvALVVersicherung.AMAVEALVLANr ?? 0;
                        _lohndatenLA.LohndatenMitarbeiter =  pLohndatenMitarbeiter;
                        _lohndatenLA.Lohnart =  _lohnartALV;
                        if (_lohndatenLA.Lohnart != null)
                        {
                            _lohndatenLA.AMALALohnartTyp = _lohndatenLA.Lohnart.AMALALohnartTyp;
                        }

                        _lohndatenLA.AMALLMengeBasis = _betragLohnAbzugALV;
                        _lohndatenLA.AMALLAnsatz = _beitragANALV;
                        // The employee contribution is stored negative as a deduction, while the
                        // employer contribution stays positive.
                        _lohndatenLA.AMALLBetrag = _ansatzALVLa * -1;
                        _lohndatenLA.AMALLAnsatzAG = _beitragAGALV;
                        _lohndatenLA.AMALLBetragAG = _ansatzALVLaAG;
                        // The line is kept unless its basis, its amount and its employer amount
                        // are all zero. So a zero wage with no contributions adds no line.
                        if (!(_lohndatenLA.AMALLMengeBasis == 0 && _lohndatenLA.AMALLBetrag == 0 &&
                              _lohndatenLA.AMALLBetragAG == 0))
                        {
                            _listLohndatenLA.Add(_lohndatenLA);
                        }

                        // The basis record holds this run's liable amount under the ALV wage
                        // type's basis wage-type number. That number stays at its default when the
                        // ALV wage type is missing.
                        _lohndatenBasenLohn = new AMAMOLOLohndatenBasen();
                        _lohndatenBasenLohn.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        _lohndatenBasenLohn.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        _lohndatenBasenLohn.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        _lohndatenBasenLohn.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_lohndatenLA.Lohnart != null)
                        {
                            _lohndatenBasenLohn.AMALALohnartNr = _lohndatenLA.Lohnart.AMALABerechnungsBasisLANr ?? 0;
                        }
                        _lohndatenBasenLohn.AMAVEVersicherungID = _ahvALVVersicherung.AMAVEVersicherungID;
                        _lohndatenBasenLohn.AMAVEDVersicherungDetailID = null;
                        _lohndatenBasenLohn.AMALBUVGVersicherungsumfang = null;
                        _lohndatenBasenLohn.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        // Each record's wage type is reloaded by the year and the number just set
                        // on it.
                        _lohndatenBasenLohn.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenLohn.AMAKJJahr, _lohndatenBasenLohn.AMALALohnartNr);
                        _lohndatenBasenLohn.Versicherung = _ahvALVVersicherung;
                        _lohndatenBasenLohn.VersicherungDetail = null;
                        _lohndatenBasenLohn.AMALBBetrag = _mengeBasisLohnALV;
                        // The record is kept only for a nonzero liable amount.
                        if (_mengeBasisLohnALV != 0)
                        {
                            _listLohndatenBasen.Add(_lohndatenBasenLohn);
                        }
                        
                        // The wage record holds this run's ALV wage under the ALV wage type's wage
                        // wage-type number.
                        _lohndatenBasenLohnSetzen = new AMAMOLOLohndatenBasen();
                        _lohndatenBasenLohnSetzen.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        _lohndatenBasenLohnSetzen.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        _lohndatenBasenLohnSetzen.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        _lohndatenBasenLohnSetzen.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_lohndatenLA.Lohnart != null)
                        {
                            _lohndatenBasenLohnSetzen.AMALALohnartNr = _lohndatenLA.Lohnart.AMALABerechnungsLohnLANr ?? 0;
                        }
                        _lohndatenBasenLohnSetzen.AMAVEVersicherungID = _ahvALVVersicherung.AMAVEVersicherungID;
                        _lohndatenBasenLohnSetzen.AMAVEDVersicherungDetailID = null;
                        _lohndatenBasenLohnSetzen.AMALBUVGVersicherungsumfang = null;
                        _lohndatenBasenLohnSetzen.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        _lohndatenBasenLohnSetzen.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenLohnSetzen.AMAKJJahr, _lohndatenBasenLohnSetzen.AMALALohnartNr);
                        _lohndatenBasenLohnSetzen.Versicherung = _ahvALVVersicherung;
                        _lohndatenBasenLohnSetzen.VersicherungDetail = null;
                        _lohndatenBasenLohnSetzen.AMALBBetrag = _betragLohnAbzugALV;
                        // Only a nonzero ALV wage is recorded and reported in the result's
                        // ALVLohn, so ALVLohn stays unset otherwise.
                        if (_betragLohnAbzugALV != 0)
                        {
                            _listLohndatenBasen.Add(_lohndatenBasenLohnSetzen);
                            _strukLohndatenBerechnung.LohndatenBerechnungLohnBasis.ALVLohn = _betragLohnAbzugALV;
                        }


                        // The non-liable record holds the part of this run's liable amount not
                        // charged to ALV or ALVZ, under the ALV wage type's non-liable wage-type
                        // number.
                        _lohndatenBasenNichtPflichtig = new AMAMOLOLohndatenBasen();
                        _lohndatenBasenNichtPflichtig.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        _lohndatenBasenNichtPflichtig.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        _lohndatenBasenNichtPflichtig.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        _lohndatenBasenNichtPflichtig.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_lohndatenLA.Lohnart != null)
                        {
                            _lohndatenBasenNichtPflichtig.AMALALohnartNr = _lohndatenLA.Lohnart.AMALABerechnungsNichtPflichtigLANr ?? 0;
                        }
                        _lohndatenBasenNichtPflichtig.AMAVEVersicherungID = _ahvALVVersicherung.AMAVEVersicherungID;
                        _lohndatenBasenNichtPflichtig.AMAVEDVersicherungDetailID = null;
                        _lohndatenBasenNichtPflichtig.AMALBUVGVersicherungsumfang = null;
                        _lohndatenBasenNichtPflichtig.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        _lohndatenBasenNichtPflichtig.Lohnart = GetLohnart(pContextMandantLohn,  _lohndatenBasenNichtPflichtig.AMAKJJahr, _lohndatenBasenNichtPflichtig.AMALALohnartNr);
                        _lohndatenBasenNichtPflichtig.Versicherung = _ahvALVVersicherung;
                        _lohndatenBasenNichtPflichtig.VersicherungDetail = null;
                        _lohndatenBasenNichtPflichtig.AMALBBetrag = _mengeBasisNichtPflichtig;
                        // The record is skipped only at exactly zero, so a negative remainder is
                        // still stored.
                        if (_mengeBasisNichtPflichtig != 0)
                        {
                            _listLohndatenBasen.Add(_lohndatenBasenNichtPflichtig);
                        }

                        // The ALV ceiling record uses the same wage-type number as the ALV wage
                        // record, plus the insurance type and the insured days.
                        _lohndatenVersicherungHL = new AMAMOLOLohndatenVersicherungHL();
                        _lohndatenVersicherungHL.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        _lohndatenVersicherungHL.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        _lohndatenVersicherungHL.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        _lohndatenVersicherungHL.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_lohndatenLA.Lohnart != null)
                        {
                            _lohndatenVersicherungHL.AMALALohnartNr = _lohndatenLA.Lohnart.AMALABerechnungsLohnLANr ?? 0;
                        }
                        _lohndatenVersicherungHL.AMAVEVersicherungID = _ahvALVVersicherung.AMAVEVersicherungID;
                        _lohndatenVersicherungHL.AMAVEDVersicherungDetailID = null;
                        _lohndatenVersicherungHL.AMALHUVGVersicherungsumfang = null;
                        _lohndatenVersicherungHL.AMALHVersicherungsArt = _ahvALVVersicherung.AMAVEVersicherungsArt;
                        _lohndatenVersicherungHL.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        _lohndatenVersicherungHL.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenVersicherungHL.AMAKJJahr, _lohndatenVersicherungHL.AMALALohnartNr);
                        _lohndatenVersicherungHL.Versicherung = _ahvALVVersicherung;
                        _lohndatenVersicherungHL.VersicherungDetail = null;
                        _lohndatenVersicherungHL.AMALHVersicherungsTage = _versicherungstageALV;
                        // The ceiling record is kept only when an ALV ceiling exists. An
                        // after-exit run with no matching record therefore writes none.
                        if (_hoechstlohnALV != 0)
                        {
                            _lohndatenVersicherungHL.AMALHHoechstlohn = _hoechstlohnALV;
                            _listLohndatenVersicherungHL.Add(_lohndatenVersicherungHL);
                        }

                        // The ALVZ wage-type line mirrors the ALV line, using the ALVZ wage type,
                        // the ALVZ wage and the ALVZ rates.
                        _lohndatenLAALVZ = new AMAMOLOLohndatenLA();
                        _lohndatenLAALVZ.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        _lohndatenLAALVZ.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        _lohndatenLAALVZ.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        _lohndatenLAALVZ.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        _lohndatenLAALVZ.AMALALohnartNr = _ahvALVVersicherung.AMAVEALVZLANr ?? 0;
                        _lohndatenLAALVZ.LohndatenMitarbeiter =  pLohndatenMitarbeiter;
                        _lohndatenLAALVZ.Lohnart =  _lohnartALVZ;
                        if (_lohndatenLAALVZ.Lohnart != null)
                        {
                            _lohndatenLAALVZ.AMALALohnartTyp = _lohndatenLAALVZ.Lohnart.AMALALohnartTyp;
                        }

                        _lohndatenLAALVZ.AMALLMengeBasis = _betragLohnAbzugALVZ;
                        _lohndatenLAALVZ.AMALLAnsatz = _beitragANALVZ;
                        // As with ALV, the employee part is negative and the employer part is
                        // positive.
                        _lohndatenLAALVZ.AMALLBetrag = _ansatzALVLaZ * -1;
                        _lohndatenLAALVZ.AMALLAnsatzAG = _beitragAGALVZ;
                        _lohndatenLAALVZ.AMALLBetragAG = _ansatzALVLaAGZ;
                        // The line is kept unless its basis, its amount and its employer amount
                        // are all zero.
                        if (!(_lohndatenLAALVZ.AMALLMengeBasis == 0 && _lohndatenLAALVZ.AMALLBetrag == 0 &&
                              _lohndatenLAALVZ.AMALLBetragAG == 0))
                        {
                            _listLohndatenLA.Add(_lohndatenLAALVZ);
                        }

                        // The ALVZ wage record takes its number from the ALVZ wage type, not the
                        // ALV one.
                        _lohndatenBasenLohnZ = new AMAMOLOLohndatenBasen();
                        _lohndatenBasenLohnZ.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        _lohndatenBasenLohnZ.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        _lohndatenBasenLohnZ.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        _lohndatenBasenLohnZ.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_lohndatenLAALVZ.Lohnart != null)
                        {
                            _lohndatenBasenLohnZ.AMALALohnartNr = _lohndatenLAALVZ.Lohnart.AMALABerechnungsLohnLANr ?? 0;
                        }
                        _lohndatenBasenLohnZ.AMAVEVersicherungID = _ahvALVVersicherung.AMAVEVersicherungID;
                        _lohndatenBasenLohnZ.AMAVEDVersicherungDetailID = null;
                        _lohndatenBasenLohnZ.AMALBUVGVersicherungsumfang = null;
                        _lohndatenBasenLohnZ.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        _lohndatenBasenLohnZ.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenLohnZ.AMAKJJahr, _lohndatenBasenLohnZ.AMALALohnartNr);
                        _lohndatenBasenLohnZ.Versicherung = _ahvALVVersicherung;
                        _lohndatenBasenLohnZ.VersicherungDetail = null;
                        _lohndatenBasenLohnZ.AMALBBetrag = _betragLohnAbzugALVZ;
                        // Only a nonzero ALVZ wage is recorded and reported in the result's
                        // ALVZLohn.
                        if (_betragLohnAbzugALVZ != 0)
                        {
                            _listLohndatenBasen.Add(_lohndatenBasenLohnZ);
                            _strukLohndatenBerechnung.LohndatenBerechnungLohnBasis.ALVZLohn = _betragLohnAbzugALVZ;
                        }


                        // The ALVZ ceiling record mirrors the ALV ceiling record and carries the
                        // same insured days.
                        _lohndatenVersicherungHLZ = new AMAMOLOLohndatenVersicherungHL();
                        _lohndatenVersicherungHLZ.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        _lohndatenVersicherungHLZ.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        _lohndatenVersicherungHLZ.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        _lohndatenVersicherungHLZ.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                        if (_lohndatenLAALVZ.Lohnart != null)
                        {
                            _lohndatenVersicherungHLZ.AMALALohnartNr = _lohndatenLAALVZ.Lohnart.AMALABerechnungsLohnLANr ?? 0;
                        }
                        _lohndatenVersicherungHLZ.AMAVEVersicherungID = _ahvALVVersicherung.AMAVEVersicherungID;
                        _lohndatenVersicherungHLZ.AMAVEDVersicherungDetailID = null;
                        _lohndatenVersicherungHLZ.AMALHUVGVersicherungsumfang = null;
                        _lohndatenVersicherungHLZ.AMALHVersicherungsArt = _ahvALVVersicherung.AMAVEVersicherungsArt;
                        _lohndatenVersicherungHLZ.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                        _lohndatenVersicherungHLZ.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenVersicherungHLZ.AMAKJJahr, _lohndatenVersicherungHLZ.AMALALohnartNr);
                        _lohndatenVersicherungHLZ.Versicherung = _ahvALVVersicherung;
                        _lohndatenVersicherungHLZ.VersicherungDetail = null;
                        _lohndatenVersicherungHLZ.AMALHVersicherungsTage = _versicherungstageALV;
                        // The record is kept only when an ALVZ ceiling exists.
                        if (_hoechstlohnALVZ != 0)
                        {
                            _lohndatenVersicherungHLZ.AMALHHoechstlohn = _hoechstlohnALVZ;
                            _listLohndatenVersicherungHL.Add(_lohndatenVersicherungHLZ);
                        }
                    }
                }
            }
            
            // The collected lists are copied into the result. Where nothing applied, the result
            // gets empty lists.
            if (_listLohndatenLA != null)
            {
                _strukLohndatenBerechnung.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(_listLohndatenLA);
            }

            if (_listLohndatenBasen != null)
            {
                _strukLohndatenBerechnung.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(_listLohndatenBasen);
            }

            if (_listLohndatenVersicherungHL != null)
            {
                _strukLohndatenBerechnung.ListLohndatenVersicherungHL = new List<AMAMOLOLohndatenVersicherungHL>(_listLohndatenVersicherungHL);
            }
        }
        catch (Exception e)
        {
            // Any exception is logged and passed on, so the caller never continues with a result
            // missing the ALV/ALVZ lines.
            AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), false, "");
            throw;
        }
        // This final marker is written only on success, because a failure is rethrown before
        // reaching it.
        AALGlobalLog.Write(TraceLevel.Info, 
            $"Start Mitarbeiter-ALV/ALVZ 11", false, "");
        // The result carries the three lists and, when nonzero, the ALV and ALVZ wages for the
        // caller's later steps.
        return _strukLohndatenBerechnung;
    }

}
