/*
 * Sums an employee's recorded ALV and ALVZ bases for the year and pairs them with the cumulated
 * yearly caps, and builds the UVG/NBUV deduction line, base records and cap record for one
 * employee in one pay run. GetALVundALVZBasenKumuliert reads three sums through
 * AMADBLOLohndatenBasen.Sum and then calls GetALVundALVZHoechstlohn, which runs
 * CalcHoechstgrenzeKumuliert once for ALV and, when enabled, once for ALVZ. The UVG method takes
 * its cumulated base either from records saved for pay after exit or from GetUVGBasenKumuliert. It
 * adds this run's UVG-liable amounts, limits the result by the cap and turns the charged amount
 * into employee and employer amounts using the percentage rates of the insurance detail. The two
 * ALV methods log errors and return what they have, while the UVG method logs and rethrows.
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
    /// Any sum whose contribution wage type argument is null stays 0, so a caller can pass only the
    /// ALV line or only the ALVZ line. The three sums and the cap lookup all use the same employee,
    /// entry/exit record, insurance, year and period.
    /// </summary>
    public static AALStrukSumBetragBasenALVundALVZ GetALVundALVZBasenKumuliert(AOMandantLohnContextCore pContextMandantLohn, 
                                                                                int pJahr, 
                                                                                int pPeriodeID, 
                                                                                int pArtDerLohnzahlung,
                                                                                int pMitarbeiterID,
                                                                                int pEinAustrittID, 
                                                                                AMAMOLOVersicherung pVersicherung,
                                                                                AMAMOLOLohnart pBeitragZeileLohnartALV,
                                                                                AMAMOLOLohnart pBeitragZeileLohnartALVZ,
                                                                                DateTime? pEintritt,
                                                                                DateTime? pAustritt)
        {
            // The result fields are filled after the try block, so a failure still returns a
            // result. Sums reached before the failure keep their value, the others stay 0, and the
            // cap fields come from the freshly created cap result.
            AALStrukSumBetragBasenALVundALVZ _basen = new AALStrukSumBetragBasenALVundALVZ();
            AALStrukHoechstlohnALVundALVZ _hoechstlohn = new AALStrukHoechstlohnALVundALVZ();
            decimal _sumBasisALV = 0;
            decimal _sumLohnALV = 0;
            decimal _sumLohnALVZ = 0;
            try
                {
                // BetragBasisALV sums the wage type named by AMALABerechnungsBasisLANr of the ALV
                // line, and BetragLohnALV sums the one named by AMALABerechnungsLohnLANr. A null
                // number becomes wage type 0.
                if (pBeitragZeileLohnartALV != null)
                    {
                    // A null pEintritt gives DateTime.MinValue through GetValueOrDefault, so month
                    // 1 is passed; an entry on 15 March passes month 3.
                    _sumBasisALV = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, null, null, pJahr, pEintritt.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnartALV.AMALABerechnungsBasisLANr.GetValueOrDefault());
                    _sumLohnALV = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, null, null, pJahr, pEintritt.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnartALV.AMALABerechnungsLohnLANr.GetValueOrDefault());
                    }

                // For ALVZ only the charged-wage sum is read; no ALVZ base sum is kept.
                if (pBeitragZeileLohnartALVZ != null)
                    _sumLohnALVZ = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, null, null, pJahr, pEintritt.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnartALVZ.AMALABerechnungsLohnLANr.GetValueOrDefault());

                // Cap, insured period and insurance days come from GetALVundALVZHoechstlohn
                // without a days override, so its optional parameter stays null.
                _hoechstlohn = GetALVundALVZHoechstlohn(pContextMandantLohn, pJahr, pPeriodeID, pArtDerLohnzahlung, pVersicherung, pEintritt, pAustritt);
                }
            catch (Exception _ex)
                {
                // The innermost exception is logged and then swallowed, unlike the UVG method
                // below.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                }
            _basen.BetragBasisALV = _sumBasisALV;
            _basen.BetragLohnALV = _sumLohnALV;
            _basen.BetragLohnALVZ = _sumLohnALVZ;
            // Caps, insured period and insurance days are passed through from the cap result
            // unchanged.
            _basen.HoechstlohnKumuliertALV = _hoechstlohn.HoechstlohnALV;
            _basen.HoechstlohnKumuliertALVZ = _hoechstlohn.HoechstlohnALVZ;
            _basen.VersicherungsPeriodeVon = _hoechstlohn.Eintritt;
            _basen.VersicherungsPeriodeBis = _hoechstlohn.Austritt;
            _basen.VersicherungsTage = _hoechstlohn.VersicherungsTage;
            return _basen;
            }

        /// <summary>
        /// Returns default cap results when pVersicherung is null or an exception is logged.
        /// pVersicherungsTage is handed unchanged to both cap calculations.
        /// </summary>
        public static AALStrukHoechstlohnALVundALVZ GetALVundALVZHoechstlohn(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, 
                                                                              int pArtDerLohnzahlung, 
                                                                              AMAMOLOVersicherung pVersicherung, 
                                                                              DateTime? pEintritt, 
                                                                              DateTime? pAustritt,
                                                                              int? pVersicherungsTage = null)
            {
            AALStrukHoechstlohnALVundALVZ _hoechstlohn = new AALStrukHoechstlohnALVundALVZ();
            AALStrukHoechstlohnBerechnung _hoechstlohnBerechnungALV = new AALStrukHoechstlohnBerechnung();
            AALStrukHoechstlohnBerechnung _hoechstlohnBerechnungALVZ = new AALStrukHoechstlohnBerechnung();
            try
                {
                if (pVersicherung != null)
                    {
                    // The ALV cap uses the insurance's yearly lower and upper wage limits; a null
                    // limit becomes 0.
                    _hoechstlohnBerechnungALV = CalcHoechstgrenzeKumuliert(pContextMandantLohn, pEintritt, pAustritt, pJahr, pPeriodeID, pArtDerLohnzahlung, pVersicherung.AMAVEALVHoechstLohnVonProJahr.GetValueOrDefault(), pVersicherung.AMAVEALVHoechstLohnBisProJahr.GetValueOrDefault(), pVersicherungsTage);
                    // The ALVZ cap runs only when AMAVEALVZObergrenzeAktiv is true, so a null or
                    // false flag leaves HoechstlohnALVZ at the default of a new calculation
                    // result. Its lower limit is fixed at 0 and only the ALVZ upper limit is used.
                    if (pVersicherung.AMAVEALVZObergrenzeAktiv == true)
                        _hoechstlohnBerechnungALVZ = CalcHoechstgrenzeKumuliert(pContextMandantLohn, pEintritt, pAustritt, pJahr, pPeriodeID, pArtDerLohnzahlung, 0, pVersicherung.AMAVEALVZHoechstLohnBisProJahr.GetValueOrDefault(), pVersicherungsTage);
                    }
                }
            catch (Exception _ex)
                {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                }
            _hoechstlohn.HoechstlohnALV = _hoechstlohnBerechnungALV.Hoechstlohn;
            _hoechstlohn.HoechstlohnALVZ = _hoechstlohnBerechnungALVZ.Hoechstlohn;
            // Entry, exit and insurance days are taken from the ALV calculation only, even when
            // the ALVZ cap was computed as well.
            _hoechstlohn.Eintritt = _hoechstlohnBerechnungALV.Eintritt;
            _hoechstlohn.Austritt = _hoechstlohnBerechnungALV.Austritt;
            _hoechstlohn.VersicherungsTage = _hoechstlohnBerechnungALV.VersicherungsTage;
            return _hoechstlohn;
            }

        /// <summary>
        /// Builds the accident insurance deduction line, the surcharge and charged bases and the
        /// cap record for one employee in one pay run. An error is logged and passed on, so no
        /// partial lists are returned.
        /// </summary>
        private static AALStrukLohndatenBerechnung LohndatenUVGNBUVAbzugBerechnen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter,
                                                                                   List<AMAMOLOLohndatenMitarbeiterVersicherung> pListLohndatenMitarbeiterVersicherung, List<AMAMOLOLohndatenLA> pListLohdatenLA,
                                                                                   List<AMAMOLOLohndatenBasenNachAustritt> pListMitarbeiterLohndatenBasenNachAustritt, DateTime? pEintritt, DateTime? pAustritt)
            {
            AMAMOLOVersicherungDetail _uvgVersicherungDetail;
            AMAMOLOVersicherung _uvgVersicherung;
            DateTime? _eintritt = pEintritt;
            DateTime? _austritt = pAustritt;
            List<AMAMOLOLohndatenLA> _lstMitarbeiterLohndatenLA = new List<AMAMOLOLohndatenLA>();
            List<AMAMOLOLohndatenBasen> _lstMitarbeiterLohndatenBasen = new List<AMAMOLOLohndatenBasen>();
            List<AMAMOLOLohndatenVersicherungHL> _lstMitarbeiterLohndatenVersHL = new List<AMAMOLOLohndatenVersicherungHL>();
            AMAMOLOLohndatenMitarbeiterVersicherung _mitarbeiterVersicherung = null;
            AMAMOLOLohnart _uvgLohnART = null;
            AMAMOLOLohndatenLA _MitarbeiterLohndatenLA = null;
            AMAMOLOLohndatenBasen _MitarbeiterLohndatenBasen = null;
            AMAMOLOLohndatenBasen _MitarbeiterLohndatenBasenNBUV = null;
            AMAMOLOLohndatenVersicherungHL _MitarbeiterVersicherungHL = null;
            // This is the single result. Its three lists are set at the end of the try block, and
            // its UVGLohn is set only for a non-zero NBUV charge.
            AALStrukLohndatenBerechnung _lohndatenBerechUVG = new AALStrukLohndatenBerechnung();
            decimal _uvgAnsatzAGBruttoKMV = 0;
            decimal _uvgAnsatzAGBU = 0;
            decimal _uvgAnsatzANBU = 0;
            decimal _uvgBetragAGBruttoKMV = 0;
            decimal _uvgBetragAGBU = 0;
            decimal _uvgBetragANBU = 0;
            // _versicherungsTage is filled only on the cumulation path, and
            // _versicherungsTageAusnahme only on the pay-after-exit path.
            int? _versicherungsTage = null;
            int? _versicherungsTageAusnahme = null;
            // The cap starts inactive. A pay-after-exit run with no matching recorded entry
            // therefore charges just this run's surcharge base, without any limit.
            bool _uvgHoechstlohnAktiv = false;
            decimal _uvgMengeBasen = 0;
            decimal _uvgMengeLohn = 0;
            decimal _uvgHoechstlohnAktuell = 0;
            decimal _uvgHoechstlohn = 0;
            new AALStrukSumBetragBasen();
            decimal _zuSchlagsbasenLohnart = 0;
            decimal _uvgMengeLohnberechnung = 0;
            new AALStrukUVGCodeWechsel();
            try
                {
                // With no employee, or no UVG entry in the insurance list, the method returns
                // three empty lists and leaves UVGLohn unset.
                if (pLohndatenMitarbeiter != null)
                    {
                    // Only the first entry whose insurance kind is UVG is used; any further UVG
                    // entries are ignored.
                    if (pListLohndatenMitarbeiterVersicherung != null)
                        _mitarbeiterVersicherung = pListLohndatenMitarbeiterVersicherung.Where(w => w.AMALVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG).FirstOrDefault();
                    if (_mitarbeiterVersicherung != null)
                        {
                        // Insurance and detail are read for the year and IDs stored on the
                        // employee's UVG entry, not for the year of the run header.
                        _uvgVersicherung = GetVersicherung(pContextMandantLohn, _mitarbeiterVersicherung.AMAVEJahr, _mitarbeiterVersicherung.AMAVEVersicherungID);
                        _uvgVersicherungDetail = GetVersicherungDetail(pContextMandantLohn, _mitarbeiterVersicherung.AMAVEJahr, _mitarbeiterVersicherung.AMAVEVersicherungID, _mitarbeiterVersicherung.AMAVEDVersicherungDetailID);
                        // A missing insurance detail skips the whole calculation, just like a
                        // missing UVG entry.
                        if (_uvgVersicherungDetail != null)
                            {
                            // The three rates are percentages, as the division by 100 below shows.
                            // They are the BUV employer rate, the NBUV employer rate and the NBUV
                            // employee rate, held in _uvgAnsatzAGBruttoKMV, _uvgAnsatzAGBU and
                            // _uvgAnsatzANBU.
                            _uvgAnsatzAGBruttoKMV = Convert.ToDecimal(_uvgVersicherungDetail.AMAVEDUVGBUVAnsatzAG);
                            _uvgAnsatzAGBU = Convert.ToDecimal(_uvgVersicherungDetail.AMAVEDUVGNBUVAnsatzAG);
                            _uvgAnsatzANBU = Convert.ToDecimal(_uvgVersicherungDetail.AMAVEDUVGNBUVAnsatzAN);
                            // The surcharge base for this run is the sum of AMALLBetrag over wage
                            // lines whose wage type is UVG-liable and of type gross wage or other
                            // allowances. Lines without a wage type are skipped. A null
                            // pListLohdatenLA makes Where throw here, and the catch rethrows.
                            _zuSchlagsbasenLohnart = Convert.ToDecimal(pListLohdatenLA.Where(x => x.Lohnart != null && (x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || x.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen) && x.Lohnart.AMALAUVGPflichtig == true).Sum(s => s.AMALLBetrag));
                            // This is the deduction wage type of the detail. Its
                            // AMALABerechnungsBasisLANr and AMALABerechnungsLohnLANr later name
                            // the two base records, so a null result makes those later accesses
                            // throw.
                            _uvgLohnART = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, _uvgVersicherungDetail.AMAVEDLANr.GetValueOrDefault());
                            // For pay after exit, the base, the amount already charged and the cap
                            // come from a recorded entry instead of a fresh cumulation.
                            // _versicherungsTage stays null on this path, so the cap record gets
                            // no days.
                            if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                                {
                                if (pListMitarbeiterLohndatenBasenNachAustritt != null)
                                    {
                                    // The recorded entry must match the wage type, insurance,
                                    // insurance detail and the employee's current UVG scope; the
                                    // first match is used.
                                    var _lohndatenBasenAustritt = pListMitarbeiterLohndatenBasenNachAustritt.Where(w => 
                                                                                                            w.AMALALohnartNr == _uvgVersicherungDetail.AMAVEDLANr.GetValueOrDefault()
                                                                                                            && w.AMAVEVersicherungID == _uvgVersicherung.AMAVEVersicherungID
                                                                                                            && w.AMAVEDVersicherungDetailID == _uvgVersicherungDetail.AMAVEDVersicherungDetailID
                                                                                                            && w.AMALBUVGVersicherungsumfang == pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang).FirstOrDefault();

                                    // If no recorded entry matches, FirstOrDefault yields null and
                                    // the recorded base, charged amount and cap stay at 0.
                                    if (_lohndatenBasenAustritt != null)
                                        {
                                    _uvgMengeBasen = _lohndatenBasenAustritt.AMALNBetragBasisRelevant.GetValueOrDefault();
                                    _uvgMengeLohn = _lohndatenBasenAustritt.AMALNBetragLohnRelevant.GetValueOrDefault();
                                    // The entry's period days are passed to GetUVGHoechstlohn only
                                    // when the entry is flagged as an exception; otherwise null is
                                    // passed.
                                    if (_lohndatenBasenAustritt.AMALNVersicherungsTageAusnahme)
                                        _versicherungsTageAusnahme = _lohndatenBasenAustritt.AMALNVersicherungsPeriodeTage;
                                    // The cap is recomputed for the recorded entry's year, period,
                                    // employee, scope and insured period, not for those of the
                                    // current run.
                                    var _hoechstlohnUVG = GetUVGHoechstlohn(pContextMandantLohn, pLohndatenKopf.AMALKLohnlaufTyp.GetValueOrDefault(), _lohndatenBasenAustritt.AMAKJJahr, 
                                                                            _lohndatenBasenAustritt.AMAAPPeriodeID, 0, _lohndatenBasenAustritt.AMAMIMitarbeiterID, _uvgVersicherung, _uvgVersicherungDetail, _lohndatenBasenAustritt.AMALBUVGVersicherungsumfang.GetValueOrDefault() ,
                                                                            _uvgLohnART, _lohndatenBasenAustritt.AMALNVersicherungsPeriodeVon, _lohndatenBasenAustritt.AMALNVersicherungsPeriodeBis, _versicherungsTageAusnahme);
                                    _uvgHoechstlohnAktiv = _hoechstlohnUVG.HoechstLohnAktiv;
                                    _uvgHoechstlohnAktuell = _hoechstlohnUVG.HoechstlohnAktuellUVG;
                                    _uvgHoechstlohn = _hoechstlohnUVG.HoechstlohnUVG;
                                        }
                                    }
                                }
                            else
                                {
                                // On the cumulation path, the base, the amount already charged,
                                // the cap state and the insurance days all come from
                                // GetUVGBasenKumuliert. It is called for this run's year, period,
                                // payment kind, entry/exit record and UVG scope.
                                var _sumBasen = GetUVGBasenKumuliert(pContextMandantLohn, pLohndatenKopf.AMALKLohnlaufTyp.GetValueOrDefault(), pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID,
                                                                     pLohndatenMitarbeiter.AMALMArtDerLohnzahlung.GetValueOrDefault(), pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                                                     pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault(), _uvgVersicherung, _uvgVersicherungDetail,
                                                                     pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang, _uvgLohnART, _eintritt, _austritt);
                                _uvgMengeBasen = _sumBasen.BetragBasis;
                                _uvgMengeLohn = _sumBasen.BetragLohn;
                                _uvgHoechstlohnAktiv = _sumBasen.HoechstLohnAktiv;
                                _uvgHoechstlohnAktuell = _sumBasen.HoechstlohnAktuell;
                                _uvgHoechstlohn = _sumBasen.HoechstlohnKumuliert;
                                _versicherungsTage = _sumBasen.VersicherungsTage;
                                }
                            //Zuschlagsbasen zu Berechnungsbasen hinzufügen
                            _uvgMengeBasen = _uvgMengeBasen + _zuSchlagsbasenLohnart;

                            // The base here already includes this run's surcharge base. With an
                            // active cap, the charged amount is that base limited to the cap,
                            // minus what was already charged. Example: cap 148200, base 150000 and
                            // 140000 already charged give 8200; base 100000 with 90000 charged
                            // gives 10000. Without a cap, the first case gives 10000. The result
                            // is negative when more was already charged than the limited base.
                            if (_uvgHoechstlohnAktiv)
                                {
                                if (_uvgMengeBasen >= _uvgHoechstlohn)
                                    _uvgMengeLohnberechnung = _uvgHoechstlohn - _uvgMengeLohn;
                                else
                                    _uvgMengeLohnberechnung = _uvgMengeBasen - _uvgMengeLohn;
                                }
                            else
                                {
                                _uvgMengeLohnberechnung = _uvgMengeBasen - _uvgMengeLohn;
                                }
                            //Linie interne Berechnung
                            _uvgBetragANBU = AOUTools.Rundung((_uvgMengeLohnberechnung / 100) * _uvgAnsatzANBU);
                            // Each amount, including the employee amount just above, is charged
                            // amount / 100 * rate, rounded by AOUTools.Rundung. For example, 8200
                            // at a rate of 1.5 gives 123 before rounding.
                            _uvgBetragAGBruttoKMV = AOUTools.Rundung((_uvgMengeLohnberechnung / 100) * _uvgAnsatzAGBruttoKMV);
                            _uvgBetragAGBU = AOUTools.Rundung((_uvgMengeLohnberechnung / 100) * _uvgAnsatzAGBU);
                            //Abzug UVG/NBUV
                            if (pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang != (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.NichtUVGVersichert)
                                {
                                // The deduction line is built only for an employee with UVG cover.
                                // Its base quantity is the charged amount, and it carries the UVG
                                // wage type of the detail together with that wage type's type
                                // code.
                                _MitarbeiterLohndatenLA = new AMAMOLOLohndatenLA();
                                _MitarbeiterLohndatenLA.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                _MitarbeiterLohndatenLA.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                _MitarbeiterLohndatenLA.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                _MitarbeiterLohndatenLA.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                                _MitarbeiterLohndatenLA.AMALALohnartNr = _uvgVersicherungDetail.AMAVEDLANr.GetValueOrDefault();
                                _MitarbeiterLohndatenLA.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                _MitarbeiterLohndatenLA.Lohnart = _uvgLohnART;
                                if (_MitarbeiterLohndatenLA.Lohnart != null)
                                    _MitarbeiterLohndatenLA.AMALALohnartTyp = _MitarbeiterLohndatenLA.Lohnart.AMALALohnartTyp;
                                _MitarbeiterLohndatenLA.AMALLMengeBasis = _uvgMengeLohnberechnung;
                                // Only the scope with NBUV deduction charges the employee. The
                                // line gets the NBUV employee rate and the amount negated, so 123
                                // becomes -123. Every other scope stores rate 0 and amount 0.
                                if (pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.BUVNBUVmitNBUVAbzug)
                                    {
                                    _MitarbeiterLohndatenLA.AMALLAnsatz = _uvgAnsatzANBU;
                                    _MitarbeiterLohndatenLA.AMALLBetrag = _uvgBetragANBU * -1;
                                    }
                                else
                                    {
                                    _MitarbeiterLohndatenLA.AMALLAnsatz = 0;
                                    _MitarbeiterLohndatenLA.AMALLBetrag = 0;
                                    }
                                // With NBUV deduction, the employer line adds the BUV and NBUV
                                // employer rates and adds their separately rounded amounts.
                                if (pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.BUVNBUVmitNBUVAbzug)
                                    {
                                    _MitarbeiterLohndatenLA.AMALLAnsatzAG = _uvgAnsatzAGBruttoKMV + _uvgAnsatzAGBU;
                                    _MitarbeiterLohndatenLA.AMALLBetragAG = _uvgBetragAGBruttoKMV + _uvgBetragAGBU;
                                    }
                                else if (pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.BUVNBUVohneNBUVAbzug)
                                    {
                                    // Without NBUV deduction, the employer also carries the
                                    // employee's NBUV share. When the NBUV employer rate is 0, the
                                    // BUV employer rate and the employee rate are added. Otherwise
                                    // all three rates are added and the amount is recomputed from
                                    // the summed rate with a single rounding. Example: 0.5 + 1.2 +
                                    // 0.3 = 2.0 on 10000 gives 200.
                                    if (_uvgAnsatzAGBU == 0)
                                        {
                                        _MitarbeiterLohndatenLA.AMALLAnsatzAG = _uvgAnsatzAGBruttoKMV + _uvgAnsatzANBU;
                                        _MitarbeiterLohndatenLA.AMALLBetragAG = _uvgBetragAGBruttoKMV + _uvgBetragANBU;
                                        }
                                    else
                                        {
                                        var _ansatzAGBruttoBU = _uvgAnsatzAGBruttoKMV + _uvgAnsatzANBU + _uvgAnsatzAGBU;
                                        _uvgBetragAGBruttoKMV = AOUTools.Rundung((_uvgMengeLohnberechnung / 100) * _ansatzAGBruttoBU);
                                        _MitarbeiterLohndatenLA.AMALLAnsatzAG = _ansatzAGBruttoBU;
                                        _MitarbeiterLohndatenLA.AMALLBetragAG = _uvgBetragAGBruttoKMV;
                                        }
                                    }
                                else if (pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.NurBUVVersichert)
                                    {
                                    // With BUV cover only, the employer pays just the BUV employer
                                    // share. A scope value not handled in these branches leaves
                                    // the employer fields at their defaults.
                                    _MitarbeiterLohndatenLA.AMALLAnsatzAG = _uvgAnsatzAGBruttoKMV;
                                    _MitarbeiterLohndatenLA.AMALLBetragAG = _uvgBetragAGBruttoKMV;
                                    }
                                // A line whose base, employee amount and employer amount are all 0
                                // is dropped, so a period with nothing to charge adds no deduction
                                // line.
                                if (_MitarbeiterLohndatenLA.AMALLMengeBasis == 0 && _MitarbeiterLohndatenLA.AMALLBetrag == 0 && _MitarbeiterLohndatenLA.AMALLBetragAG == 0)
                                    { }
                                else
                                    _lstMitarbeiterLohndatenLA.Add(_MitarbeiterLohndatenLA);
                                }

                            // The surcharge base record is built under the base wage type of
                            // _uvgLohnART even for employees without UVG cover. It is kept only
                            // when the surcharge base is non-zero. A null _uvgLohnART throws a
                            // NullReferenceException here, which the catch logs and rethrows.
                            _MitarbeiterLohndatenBasen = new AMAMOLOLohndatenBasen();
                            _MitarbeiterLohndatenBasen.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            _MitarbeiterLohndatenBasen.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            _MitarbeiterLohndatenBasen.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                            _MitarbeiterLohndatenBasen.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                            _MitarbeiterLohndatenBasen.AMALALohnartNr = _uvgLohnART.AMALABerechnungsBasisLANr.GetValueOrDefault();
                            _MitarbeiterLohndatenBasen.AMAVEVersicherungID = _uvgVersicherung.AMAVEVersicherungID;
                            _MitarbeiterLohndatenBasen.AMAVEDVersicherungDetailID = _uvgVersicherungDetail.AMAVEDVersicherungDetailID;
                            _MitarbeiterLohndatenBasen.AMALBUVGVersicherungsumfang = pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang;
                            _MitarbeiterLohndatenBasen.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                            // The wage type object is loaded again for the record's own number, so
                            // the record carries the base wage type rather than the deduction wage
                            // type.
                            _MitarbeiterLohndatenBasen.Lohnart = GetLohnart(pContextMandantLohn, _MitarbeiterLohndatenBasen.AMAKJJahr, _MitarbeiterLohndatenBasen.AMALALohnartNr);
                            _MitarbeiterLohndatenBasen.Versicherung = _uvgVersicherung;
                            _MitarbeiterLohndatenBasen.VersicherungDetail = _uvgVersicherungDetail;
                            _MitarbeiterLohndatenBasen.AMALBBetrag = _zuSchlagsbasenLohnart;
                            if (_zuSchlagsbasenLohnart != 0)
                                    _lstMitarbeiterLohndatenBasen.Add(_MitarbeiterLohndatenBasen);

                            // For employees with UVG cover, the NBUV base record stores the
                            // charged amount under the charged-wage wage type. Only a non-zero
                            // amount is stored and copied to UVGLohn, so a zero charge leaves
                            // UVGLohn at its default.
                            if (pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang != (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.NichtUVGVersichert)
                                {
                                _MitarbeiterLohndatenBasenNBUV = new AMAMOLOLohndatenBasen();
                                _MitarbeiterLohndatenBasenNBUV.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                _MitarbeiterLohndatenBasenNBUV.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                _MitarbeiterLohndatenBasenNBUV.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                _MitarbeiterLohndatenBasenNBUV.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                                _MitarbeiterLohndatenBasenNBUV.AMALALohnartNr = _uvgLohnART.AMALABerechnungsLohnLANr.GetValueOrDefault();
                                _MitarbeiterLohndatenBasenNBUV.AMAVEVersicherungID = _uvgVersicherung.AMAVEVersicherungID;
                                _MitarbeiterLohndatenBasenNBUV.AMAVEDVersicherungDetailID = _uvgVersicherungDetail.AMAVEDVersicherungDetailID;
                                _MitarbeiterLohndatenBasenNBUV.AMALBUVGVersicherungsumfang = pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang;
                                _MitarbeiterLohndatenBasenNBUV.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                _MitarbeiterLohndatenBasenNBUV.Lohnart = GetLohnart(pContextMandantLohn, _MitarbeiterLohndatenBasenNBUV.AMAKJJahr, _MitarbeiterLohndatenBasenNBUV.AMALALohnartNr);
                                _MitarbeiterLohndatenBasenNBUV.Versicherung = _uvgVersicherung;
                                _MitarbeiterLohndatenBasenNBUV.VersicherungDetail = _uvgVersicherungDetail;
                                _MitarbeiterLohndatenBasenNBUV.AMALBBetrag = _uvgMengeLohnberechnung;
                                if (_uvgMengeLohnberechnung != 0)
                                    {
                                    _lstMitarbeiterLohndatenBasen.Add(_MitarbeiterLohndatenBasenNBUV);
                                    _lohndatenBerechUVG.LohndatenBerechnungLohnBasis.UVGLohn = _uvgMengeLohnberechnung;
                                    }
                                }

                            // The cap record stores the cap currently in force and the insurance
                            // days from the cumulation, which are null for pay after exit. It is
                            // kept only when that cap is non-zero.
                            if (pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang != (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.NichtUVGVersichert)
                                {
                                _MitarbeiterVersicherungHL = new AMAMOLOLohndatenVersicherungHL();
                                _MitarbeiterVersicherungHL.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                _MitarbeiterVersicherungHL.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                _MitarbeiterVersicherungHL.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                _MitarbeiterVersicherungHL.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                                _MitarbeiterVersicherungHL.AMALALohnartNr = _uvgLohnART.AMALABerechnungsLohnLANr.GetValueOrDefault();
                                _MitarbeiterVersicherungHL.AMAVEVersicherungID = _uvgVersicherung.AMAVEVersicherungID;
                                _MitarbeiterVersicherungHL.AMAVEDVersicherungDetailID = _uvgVersicherungDetail.AMAVEDVersicherungDetailID;
                                _MitarbeiterVersicherungHL.AMALHUVGVersicherungsumfang = pLohndatenMitarbeiter.AMALMUVGVersicherungsumfang;
                                // The insurance kind is copied from the insurance master record,
                                // not set to the UVG enum value directly.
                                _MitarbeiterVersicherungHL.AMALHVersicherungsArt = _uvgVersicherung.AMAVEVersicherungsArt;
                                _MitarbeiterVersicherungHL.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                _MitarbeiterVersicherungHL.Lohnart = GetLohnart(pContextMandantLohn, _MitarbeiterVersicherungHL.AMAKJJahr, _MitarbeiterVersicherungHL.AMALALohnartNr);
                                _MitarbeiterVersicherungHL.Versicherung = _uvgVersicherung;
                                _MitarbeiterVersicherungHL.VersicherungDetail = _uvgVersicherungDetail;
                                _MitarbeiterVersicherungHL.AMALHVersicherungsTage = _versicherungsTage;
                                if (_uvgHoechstlohnAktuell != 0)
                                    {
                                    _MitarbeiterVersicherungHL.AMALHHoechstlohn = _uvgHoechstlohnAktuell;
                                    _lstMitarbeiterLohndatenVersHL.Add(_MitarbeiterVersicherungHL);
                                    }
                                }
                            }
                        }
                    }
                //wenn lohndatenmitarbeiterla nicht null dann in return liste einfügen
                if (_lstMitarbeiterLohndatenLA != null)
                    _lohndatenBerechUVG.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(_lstMitarbeiterLohndatenLA);
                //wenn _lstMitarbeiterLohndatenBasen nicht null dann in return liste einfügen
                if (_lstMitarbeiterLohndatenBasen != null)
                    _lohndatenBerechUVG.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(_lstMitarbeiterLohndatenBasen);
                // Like the two lists above, the cap records are copied into a new list, so the
                // result does not share the local list instances.
                if (_lstMitarbeiterLohndatenVersHL != null)
                    _lohndatenBerechUVG.ListLohndatenVersicherungHL = new List<AMAMOLOLohndatenVersicherungHL>(_lstMitarbeiterLohndatenVersHL);
                }
            catch (Exception _ex)
                {
                // The error is rethrown with throw, which keeps the original stack trace; the ALV
                // methods above swallow their errors instead.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw;
                }
            // This return is reached only when no exception occurred. When no UVG cover applies,
            // the result holds three empty lists.
            return _lohndatenBerechUVG;
            }
                            
            }
            }
