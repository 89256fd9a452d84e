/*
 * Builds the payment side of a payroll run. It splits an employee's computed net pay into payout
 * records, turns selected open advances into payout records, prorates a wage ceiling over the
 * insured days, inserts a run header and walks the employees of a run. LohndatenMitarbeiterInsert
 * opens one database context and, for each employee, picks that employee's after-exit bases,
 * after-exit withholding-tax setting and open advances from the run start structure. It passes
 * them, with the shared exchange rates, to LohndatenMitarbeiterErstellen. The two payout methods
 * use the caller's context and return their records without inserting them. Every method catches
 * any exception, logs its base exception and returns what it has built so far.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Splits the amount still to pay for one employee across the employee's stored payment
        /// instructions, or into one CHF cash record when there are none. The start amount is the
        /// line of the total line type chosen by pBerechnungsTotaleSubTyp for the run's year, found
        /// in pListLohdatenLA, less payouts already recorded for this employee's run data.
        /// Instructions are visited in the order SelectAll returns them, and each takes a fixed,
        /// percentage or remaining share. Returns an empty list when the inputs are null, the
        /// remaining amount is not positive, or an error occurs.
        /// </summary>
        private static List<AMAMOLOLohndatenMitarbeiterAuszahlung> LohndatenAuszahlungenBerechnen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf
            , AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenLA> pListLohdatenLA, int pBerechnungsTotaleSubTyp, ObservableCollection<AALStrukKursFW> pListFremwaehrungKurs)
        {
            // _porto is used as the exchange rate 1 for amounts that need no conversion, both as
            // the default rate and in the cash record.
            int _porto = 1;
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> _lohndatenMitarbeiterAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
            decimal _auszahlungsbetrag = 0;
            decimal _auszahlungsbetragLA = 0;
            decimal _auszahlungsbetragRest = 0;
            decimal _zuAuszahlen = 0;
            decimal _auszahlung = 0;
            decimal _summeAnAuszahlungenInDieserBerechnung = 0;
            string _wrgISOCode = string.Empty;
            bool _verlassen = false;
            List<AMAMOLOMitarbeiterAuszahlung> _mitarbeiterAuszahlungen = null;
            AMAMOLOLohndatenMitarbeiterAuszahlung _lohndatenMitarbeiterAuszahlung = null;
            try
            {
                // Both the line amounts and the employee row are needed; without them the method
                // returns the empty list.
                if (pListLohdatenLA != null && pLohndatenMitarbeiter != null)
                {
                    //Auszahlungsbetrag aus LA in Berechnung
                    var _lohnartAuszahlung = AMADBLOLohnart.SelectOneTotalzeile(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, pBerechnungsTotaleSubTyp);
                    if (_lohnartAuszahlung != null)
                    {
                        // Only the first line with the total line type's number is used; if the
                        // type or the line is missing, the LA amount stays 0 and no record is
                        // produced.
                        var _itemLohdatenLA = pListLohdatenLA.Where(w => w.AMALALohnartNr == _lohnartAuszahlung.AMALALohnartNr).FirstOrDefault();
                        if (_itemLohdatenLA != null)
                        {
                            // A null line amount counts as 0.
                            _auszahlungsbetragLA = _itemLohdatenLA.AMALLBetrag ?? 0;
                        }
                    }
                    //Summe der Auszahlungen für diesen Mitarbeiter, von der LA-Berechnung abziehen (Übertrag, Vertragsabrechnung von Vorgängerlohnlauf, bereits ausbezahlte Vorschüsse)
                    _summeAnAuszahlungenInDieserBerechnung = AMADBLOLohndatenMitarbeiterAuszahlung.Sum(pContextMandantLohn, pLohndatenMitarbeiter);
                    // Only a positive existing sum is deducted. Example: LA amount 4000 and 1500
                    // already recorded give a rest of 2500; a sum of 0 or below leaves 4000.
                    if (_summeAnAuszahlungenInDieserBerechnung > 0)
                    {
                        _auszahlungsbetragRest = _auszahlungsbetragLA - _summeAnAuszahlungenInDieserBerechnung;
                    }
                    else
                    {
                        _auszahlungsbetragRest = _auszahlungsbetragLA;
                    }
                    // A rest of 0 or less, for example when earlier payouts already cover the LA
                    // amount, produces no records at all.
                    if (_auszahlungsbetragRest > 0)
                    {
                        // A new employee object carrying only the ID selects this employee's
                        // instructions; the list constructor gives the loop its own list.
                        _mitarbeiterAuszahlungen = new List<AMAMOLOMitarbeiterAuszahlung>(AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter()
                        {
                            AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID
                        }, true));
                        if (_mitarbeiterAuszahlungen != null && _mitarbeiterAuszahlungen.Count > 0)
                        {
                            // _zuAuszahlen is the amount not yet assigned. Each pass subtracts
                            // what it assigned, and the loop stops at the first instruction that
                            // finds it at 0 or below.
                            _zuAuszahlen = _auszahlungsbetragRest;
                            foreach (var itemMitarbeiterAuszahlung in _mitarbeiterAuszahlungen)
                            {
                                if (_zuAuszahlen <= 0)
                                {
                                    _verlassen = true;
                                }
                                if (!_verlassen)
                                {
                                    // One new record per instruction, stamped with the header's
                                    // year, period and run number and the employee ID, and typed
                                    // as a normal payout.
                                    _lohndatenMitarbeiterAuszahlung = new AMAMOLOLohndatenMitarbeiterAuszahlung();
                                    _lohndatenMitarbeiterAuszahlung.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                    _lohndatenMitarbeiterAuszahlung.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                    _lohndatenMitarbeiterAuszahlung.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                    _lohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                                    _lohndatenMitarbeiterAuszahlung.AMALMATyp = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.NormaleAuszahlung;  //Typ Lohndatenkopf
                                    // The payout date must lie after the latest payout date
                                    // already recorded for this employee. A later employee payout
                                    // date is kept; otherwise the day after the latest date is
                                    // used and written back to the employee row. Example: latest
                                    // recorded date the 25th and employee date the 25th give the
                                    // 26th.
                                    var _letztesAuszahlungsDatum = AMADBLOLohndatenMitarbeiterAuszahlung.GetLetztesAuszahlungsdatum(pContextMandantLohn, pLohndatenMitarbeiter);
                                    if (_letztesAuszahlungsDatum.HasValue)
                                    {
                                        //Auszahlungsdatum immer ein Tag nach letztem Auszahlungsdatum setzen
                                        if (pLohndatenMitarbeiter.AMALMAuszahlungsdatum > _letztesAuszahlungsDatum)
                                        {
                                            _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = pLohndatenMitarbeiter.AMALMAuszahlungsdatum;
                                        }
                                        else
                                        {
                                            _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = _letztesAuszahlungsDatum.Value.AddDays(1);
                                            pLohndatenMitarbeiter.AMALMAuszahlungsdatum = _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum;
                                            AMADBLOLohndatenMitarbeiter.Update(pContextMandantLohn, pLohndatenMitarbeiter, false);
                                        }
                                    }
                                    else
                                    {
                                        _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = pLohndatenMitarbeiter.AMALMAuszahlungsdatum;
                                    }
                                    // New normal payouts start in the status awaiting control.
                                    _lohndatenMitarbeiterAuszahlung.AMALMAStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.KontrolleAusstehend;  //01.02.2017
                                }
                                if (!_verlassen)
                                {
                                    // FixerBetrag pays up to the instruction's fixed amount less
                                    // what is already recorded for this instruction, capped by the
                                    // amount left. Example: fixed 1500, 500 recorded and 3000 left
                                    // give 1000; with only 600 left it gives 600.
                                    if (itemMitarbeiterAuszahlung.AMAMAVerteilmodus == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumVerteilmodus.FixerBetrag)
                                    {
                                        var _summeAnAuszahlungen = AMADBLOLohndatenMitarbeiterAuszahlung.Sum(pContextMandantLohn, pLohndatenMitarbeiter, itemMitarbeiterAuszahlung.AMAMAAuszahlungsID);
                                        // When the instruction has already reached its fixed
                                        // amount, _auszahlung stays 0 so nothing is paid to it;
                                        // a maintainer adding modes or reordering must keep this
                                        // in mind.
                                        _auszahlung = 0;
                                        if (_summeAnAuszahlungen < (itemMitarbeiterAuszahlung.AMAMAFixerBetrag ?? 0))
                                        {
                                            if (_zuAuszahlen > (itemMitarbeiterAuszahlung.AMAMAFixerBetrag - _summeAnAuszahlungen))
                                            {
                                                _auszahlung = (itemMitarbeiterAuszahlung.AMAMAFixerBetrag ?? 0) - _summeAnAuszahlungen;
                                            }
                                            else
                                            {
                                                _auszahlung = _zuAuszahlen;
                                            }
                                        }
                                    }
                                    else if (itemMitarbeiterAuszahlung.AMAMAVerteilmodus == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumVerteilmodus.Prozent)
                                    {
                                        // Prozent takes the percentage of the whole rest computed
                                        // before the loop, not of the amount left, and is capped
                                        // by the amount left. Example: rest 5000 and 20 percent
                                        // give 5000 / 100 * 20 = 1000; if only 800 is left, 800 is
                                        // paid.
                                        decimal _prozentual = Convert.ToDecimal(itemMitarbeiterAuszahlung.AMAMAProzentWert ?? 0);
                                        decimal _auszahlungsbetragProzentual = (_auszahlungsbetragRest / 100) * _prozentual;
                                        if (_zuAuszahlen > _auszahlungsbetragProzentual)
                                        {
                                            _auszahlung = _auszahlungsbetragProzentual;
                                        }
                                        else
                                        {
                                            _auszahlung = _zuAuszahlen;
                                        }
                                    }
                                    else if (itemMitarbeiterAuszahlung.AMAMAVerteilmodus == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumVerteilmodus.Rest)
                                    {
                                        // Rest takes everything still left, so _zuAuszahlen
                                        // reaches 0 and the next instruction ends the loop.
                                        _auszahlung = _zuAuszahlen;
                                    }
                                    // The rounded amount is both stored and subtracted from
                                    // _zuAuszahlen, so the remainder follows the rounded figures.
                                    _auszahlung = AOUTools.Rundung(_auszahlung);
                                    _lohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID = itemMitarbeiterAuszahlung.AMAMAAuszahlungsID;
                                    _lohndatenMitarbeiterAuszahlung.AMAFIKID = null;
                                    // The currency comes from the instruction itself when it has
                                    // no account ID, otherwise from the linked account. If that
                                    // account is not found, _wrgISOCode keeps the value it held
                                    // before this pass.
                                    if (itemMitarbeiterAuszahlung.AMAFIKID == null)
                                    {
                                        _wrgISOCode = itemMitarbeiterAuszahlung.AMAMAWrgISOCode;
                                    }
                                    else
                                    {
                                        var _finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto()
                                        {
                                            AMAFIKID = itemMitarbeiterAuszahlung.AMAFIKID ?? 0
                                        });
                                        if (_finanzInstitutKonto != null)
                                        {
                                            _wrgISOCode = _finanzInstitutKonto.AMAFIKWrgISOCode;
                                        }
                                    }
                                    // CHF keeps rate 1. Any other code, including an empty one,
                                    // takes the first matching rate from pListFremwaehrungKurs,
                                    // and only when none matches asks AOUTools.GetUmrechnungsKurs.
                                    decimal? _umrechnungsKurs = _porto;
                                    if (_wrgISOCode != "CHF")
                                    {
                                        bool _fwKursAusFenster = false;
                                        if (pListFremwaehrungKurs != null && pListFremwaehrungKurs.Count > 0)
                                        {
                                            //Kurs aus Fenster holen
                                            var _itemFWK = pListFremwaehrungKurs.Where(w => w.WrgISOCode == _wrgISOCode).FirstOrDefault();
                                            if (_itemFWK != null)
                                            {
                                                _umrechnungsKurs = _itemFWK.Kurs;
                                                _fwKursAusFenster = true;
                                            }
                                        }
                                        if (!_fwKursAusFenster)
                                        {
                                            _umrechnungsKurs = AOUTools.GetUmrechnungsKurs(pContextMandantLohn, _wrgISOCode);
                                        }
                                    }
                                    // AOUTools.CalcFremdwaehrung gets the amount and rate, with
                                    // BetragFW 0 and BerechnungsArt 0. The amount, rate and
                                    // foreign amount it returns are copied onto the record.
                                    AALStrukBetragFW _calcFW = new AALStrukBetragFW();
                                    var _struckBetrag = new AALStrukBetragFW();
                                    _calcFW.BerechnungsArt = 0;
                                    _calcFW.Betrag = _auszahlung;
                                    _calcFW.Kurs = _umrechnungsKurs;
                                    _calcFW.BetragFW = 0;
                                    _struckBetrag = AOUTools.CalcFremdwaehrung(_calcFW);
                                    _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag = _struckBetrag.Betrag;
                                    _lohndatenMitarbeiterAuszahlung.AMALMAKurs = _struckBetrag.Kurs;
                                    _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW = _struckBetrag.BetragFW;
                                    _lohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode = _wrgISOCode;
                                    // Only records with a positive amount are kept; a fixed
                                    // instruction already filled yields 0 and is skipped, though
                                    // its pass still runs.
                                    if (_auszahlung > 0)
                                    {
                                        _lohndatenMitarbeiterAuszahlungen.Add(_lohndatenMitarbeiterAuszahlung);
                                    }
                                }
                                // _verlassen is set only at the top of a pass, so once nothing is
                                // left the loop breaks before building another record.
                                if (_verlassen)
                                {
                                    break;
                                }
                                // When an instruction yields 0, the amount left carries over
                                // unchanged to the next instruction.
                                _zuAuszahlen = _zuAuszahlen - _auszahlung;
                            }
                        }
                        else
                        {
                            //Keine Mitarbeiter Zahlungsbedingung
                            //Nur bargeldauszahlung
                            if (_auszahlungsbetragRest > 0)
                            {
                                // Without instructions the whole rest goes into one CHF record
                                // with no instruction or account, rate 1 and a foreign amount
                                // equal to the amount, following the same date and status rules as
                                // above.
                                _lohndatenMitarbeiterAuszahlung = new AMAMOLOLohndatenMitarbeiterAuszahlung();
                                _lohndatenMitarbeiterAuszahlung.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                _lohndatenMitarbeiterAuszahlung.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                _lohndatenMitarbeiterAuszahlung.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                _lohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                                _lohndatenMitarbeiterAuszahlung.AMALMATyp = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.NormaleAuszahlung;  //Typ Lohndatenkopf
                                var _letztesAuszahlungsDatum = AMADBLOLohndatenMitarbeiterAuszahlung.GetLetztesAuszahlungsdatum(pContextMandantLohn, pLohndatenMitarbeiter);
                                if (_letztesAuszahlungsDatum.HasValue)
                                {
                                    //Auszahlungsdatum immer ein Tag nach letztem Auszahlungsdatum setzen
                                    if (pLohndatenMitarbeiter.AMALMAuszahlungsdatum > _letztesAuszahlungsDatum)
                                    {
                                        _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = pLohndatenMitarbeiter.AMALMAuszahlungsdatum;
                                    }
                                    else
                                    {
                                        _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = _letztesAuszahlungsDatum.Value.AddDays(1);
                                        pLohndatenMitarbeiter.AMALMAuszahlungsdatum = _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum;
                                        AMADBLOLohndatenMitarbeiter.Update(pContextMandantLohn, pLohndatenMitarbeiter, false);
                                    }
                                }
                                else
                                {
                                    _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = pLohndatenMitarbeiter.AMALMAuszahlungsdatum;
                                }
                                _lohndatenMitarbeiterAuszahlung.AMALMAStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.KontrolleAusstehend;  //01.02.2017
                                _lohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID = null;
                                _lohndatenMitarbeiterAuszahlung.AMAFIKID = null;
                                _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag = _auszahlungsbetragRest;
                                _lohndatenMitarbeiterAuszahlung.AMALMAKurs = _porto;
                                _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW = _auszahlungsbetragRest;
                                _lohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode = "CHF";
                                _lohndatenMitarbeiterAuszahlungen.Add(_lohndatenMitarbeiterAuszahlung);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, and the records built before the error are still returned.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }
            return _lohndatenMitarbeiterAuszahlungen;
        }

        /// <summary>
        /// Turns the selected open advances of one employee into advance-type payout records and
        /// links each advance to this run. Only details that have an advance object, are selected
        /// and have the advance type Vorschuss are used; all others are skipped. Amount, rate,
        /// foreign amount, currency and date are taken over from the stored advance without
        /// recalculation. Returns an empty list when pMitarbeiterOffeneVorschuesse or its detail
        /// list is null or empty.
        /// </summary>
        private static List<AMAMOLOLohndatenMitarbeiterAuszahlung> LohndatenAuszahlungenOffeneVorschuss(AOMandantLohnContextCore pContextMandantLohn
            , AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AALStrukMitarbeiterOffeneVorschuesse pMitarbeiterOffeneVorschuesse)
        {
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> _lohndatenMitarbeiterAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
            AMAMOLOLohndatenMitarbeiterAuszahlung _lohndatenMitarbeiterAuszahlung = null;
            try
            {
                if (pMitarbeiterOffeneVorschuesse != null && pMitarbeiterOffeneVorschuesse.ListAALStrukMitarbeiterOffeneVorschuesseDetail != null
                    && pMitarbeiterOffeneVorschuesse.ListAALStrukMitarbeiterOffeneVorschuesseDetail.Count > 0)
                {
                    foreach (var item in pMitarbeiterOffeneVorschuesse.ListAALStrukMitarbeiterOffeneVorschuesseDetail)
                    {
                        if (item.MitarbeiterVorschuss != null && item.Selektiert && item.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss)  //Vorschüsse
                        {
                            _lohndatenMitarbeiterAuszahlung = new AMAMOLOLohndatenMitarbeiterAuszahlung();
                            _lohndatenMitarbeiterAuszahlung.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            _lohndatenMitarbeiterAuszahlung.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            _lohndatenMitarbeiterAuszahlung.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                            _lohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                            _lohndatenMitarbeiterAuszahlung.AMALMATyp = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Vorschuss;  //Typ Vorschuss
                            _lohndatenMitarbeiterAuszahlung.AMAMVVorschussID = item.MitarbeiterVorschuss.AMAMVVorschussID;
                            _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = item.MitarbeiterVorschuss.AMAMVAusRueckZahlungdatum;
                            _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag = item.MitarbeiterVorschuss.AMAMVBetrag;
                            _lohndatenMitarbeiterAuszahlung.AMALMAKurs = item.MitarbeiterVorschuss.AMAMVKurs;
                            _lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW = item.MitarbeiterVorschuss.AMAMVBetragFW;
                            _lohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode = item.MitarbeiterVorschuss.AMAMVKWrgISOCode;
                            // The record refers to the advance's payment instruction when one is
                            // set, otherwise to its account; with neither, both stay null.
                            if (item.MitarbeiterVorschuss.AMAMAAuszahlungsID != null)
                            {
                                _lohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID = item.MitarbeiterVorschuss.AMAMAAuszahlungsID;
                            }
                            else if (item.MitarbeiterVorschuss.AMAFIKID != null)
                            {
                                _lohndatenMitarbeiterAuszahlung.AMAFIKID = item.MitarbeiterVorschuss.AMAFIKID;
                            }
                            // Unlike normal payouts, advance records start in the status
                            // controlled and released for payment.
                            _lohndatenMitarbeiterAuszahlung.AMALMAStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.KontrolliertZahlungsfreigabe;  //22.02.2017
                            // The record is added before the advance is updated. If
                            // UpdateBeziehungZuLohndatenKopfUndStatus throws, this record is still
                            // returned but later advances are not processed.
                            _lohndatenMitarbeiterAuszahlungen.Add(_lohndatenMitarbeiterAuszahlung);

                            //20.02.2017 - Status von Vorschuss aktualisieren und AMAKJJahr, AMAAPPeriodeID AMALKLaufNr aktualisieren
                            AMADBLOMitarbeiterVorschuss.UpdateBeziehungZuLohndatenKopfUndStatus(pContextMandantLohn, false, item.MitarbeiterVorschuss, pLohndatenKopf);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }
            return _lohndatenMitarbeiterAuszahlungen;
        }

        /// <summary>
        /// Prorates the range between pHoechstlohnVon and pHoechstlohnBis to the insured days,
        /// using a 360-day year with 30-day months. The period comes from GetAbrechnungsPeriode;
        /// without a context or a period the result stays a new, unfilled structure. Exit is capped
        /// at 31 December of pJahr for yearly pay and at the period end otherwise.
        /// pAnzahlVersicherungsTage, when given, replaces the counted days.
        /// </summary>
        private static AALStrukHoechstlohnBerechnung CalcHoechstgrenzeKumuliert(AOMandantLohnContextCore pContextMandantLohn, DateTime? pEintritt, DateTime? pAustritt
            , int pJahr, int pPeriodeID, int pArtDerLohnzahlung, decimal pHoechstlohnVon, decimal pHoechstlohnBis, int? pAnzahlVersicherungsTage = null)
        {
            AALStrukHoechstlohnBerechnung _hoechstlohnBerechnung = new AALStrukHoechstlohnBerechnung();
            AMAMOLOAbrechnungsPeriode _abrechnungsPeriode = null;
            DateTime _eintritt;
            DateTime _austritt;
            int _eintrittmonat = 0;
            int _eintrittstag = 0;
            int _eintrittstagKorrigiert = 0;
            int _austrittmonat = 0;
            int _austrittstag = 0;
            int _austrittstagKorrigiert = 0;
            int _versicherungstage = 0;
            try
            {
                if (pContextMandantLohn != null)
                {
                    _abrechnungsPeriode = GetAbrechnungsPeriode(pContextMandantLohn, pJahr, pPeriodeID);
                    if (_abrechnungsPeriode != null)
                    {
                        // A null entry date becomes DateTime's default, 1 January of year 1, so
                        // counting starts at month 1. Only the month and day of the entry are
                        // used, never its year.
                        _eintritt = pEintritt ?? default;
                        _eintrittmonat = _eintritt.Month;
                        _eintrittstag = _eintritt.Day;
                        // Both ends pass through AOUCalculateDate.SetDayTo30 before the
                        // 30-day-month count.
                        _eintrittstagKorrigiert = AOUCalculateDate.SetDayTo30(_eintrittmonat, _eintrittstag);
                        if (pArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn)
                        {
                            _austritt = new DateTime(pJahr, 12, 31);
                            // A null pAustritt makes the lifted comparison false, so the exit
                            // stays 31 December.
                            if (pAustritt < _austritt)
                            {
                                _austritt = pAustritt ?? default;
                            }
                        }
                        else
                        {
                            // A null pAustritt or a null period end makes this comparison false,
                            // so the period end is used; if that end is null too, _austritt
                            // becomes DateTime's default.
                            if (pAustritt <= _abrechnungsPeriode.AMAAPDatumBis)
                            {
                                _austritt = pAustritt ?? default;
                            }
                            else
                            {
                                _austritt = _abrechnungsPeriode.AMAAPDatumBis ?? default;
                            }
                        }
                        _austrittmonat = _austritt.Month;
                        _austrittstag = _austritt.Day;
                        _austrittstagKorrigiert = AOUCalculateDate.SetDayTo30(_austrittmonat, _austrittstag);
                        // Days are counted only when the entry month is not after the exit month.
                        // Otherwise Hoechstlohn keeps its initial value and VersicherungsTage is
                        // 0.
                        if (_eintrittmonat <= _austrittmonat)
                        {
                            //UVZ, ALV
                            if (pAnzahlVersicherungsTage == null)
                            {
                                // Each full month counts 30 days, plus the corrected day
                                // difference with both ends included. Example: with corrected days
                                // 1 and 30, months 1 to 12 give 11 * 30 + (30 - 1 + 1) = 360 days,
                                // so the whole range from Von to Bis.
                                _versicherungstage = ((_austrittmonat - _eintrittmonat) * 30) + (_austrittstagKorrigiert - _eintrittstagKorrigiert + 1);
                            }
                            else
                            {
                                _versicherungstage = pAnzahlVersicherungsTage ?? 0;
                            }
                            // Example: 180 days with Von 0 and Bis 148200 give 180 * 148200 / 360
                            // = 74100.
                            _hoechstlohnBerechnung.Hoechstlohn = _versicherungstage * (pHoechstlohnBis - pHoechstlohnVon) / 360;
                        }
                        _hoechstlohnBerechnung.Hoechstlohn = AOUTools.Rundung(_hoechstlohnBerechnung.Hoechstlohn);
                        _hoechstlohnBerechnung.Eintritt = _eintritt;
                        _hoechstlohnBerechnung.Austritt = _austritt;
                        _hoechstlohnBerechnung.VersicherungsTage = _versicherungstage;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }
            return _hoechstlohnBerechnung;
        }

        /// <summary>
        /// Copies the caller's header fields into a fresh object and sets the processing date to
        /// the current local time. It inserts the header in its own context, saves at once, then
        /// reads the stored header back with SelectOne and returns it. The caller's context is not
        /// used, so the header is saved apart from any later work. Returns null when the insert,
        /// the save or the read fails.
        /// </summary>
        private static AMAMOLOLohndatenKopf LohndatenKopfInsert(AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            AMAMOLOLohndatenKopf _newLohndatenKopf = new AMAMOLOLohndatenKopf();
            AMAMOLOLohndatenKopf _lohndatenKopfInsert = new AMAMOLOLohndatenKopf();
            AMAMOLOLohndatenKopf _lohndatenKopf = null;
            try
            {
                _newLohndatenKopf.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                _newLohndatenKopf.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                _newLohndatenKopf.AMALKLohnlaufTyp = pLohndatenKopf.AMALKLohnlaufTyp;
                _newLohndatenKopf.AMALKInklMitarbeiterLohndaten = pLohndatenKopf.AMALKInklMitarbeiterLohndaten;
                _newLohndatenKopf.AMALKAbrechnungsdatum = pLohndatenKopf.AMALKAbrechnungsdatum;
                _newLohndatenKopf.AMALKAuszahlungsdatum = pLohndatenKopf.AMALKAuszahlungsdatum;
                _newLohndatenKopf.AMALKVerarbeitungsdatum = DateTime.Now;
                _newLohndatenKopf.AMALKBezeichnung = pLohndatenKopf.AMALKBezeichnung;
                _newLohndatenKopf.AMALKHinweisLohnabrechnung = pLohndatenKopf.AMALKHinweisLohnabrechnung;
                _newLohndatenKopf.AMALKVerarbeitungsStatus = pLohndatenKopf.AMALKVerarbeitungsStatus;
                using (AOMandantLohnContextCore _contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Same connection check as in LohndatenMitarbeiterInsert, done before any
                    // database call.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_contextMandantLohn);
                    _lohndatenKopfInsert = AMADBLOLohndatenKopf.Insert(_contextMandantLohn, _newLohndatenKopf);
                    _contextMandantLohn.SaveChanges();
                    // The returned header comes from the database lookup, not from the object
                    // built above.
                    _lohndatenKopf = AMADBLOLohndatenKopf.SelectOne(_contextMandantLohn, _lohndatenKopfInsert);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }
            return _lohndatenKopf;
        }

        /// <summary>
        /// Creates the payroll data for each employee in pStructLohnlaufStart.ListMitarbeiter,
        /// calling LohndatenMitarbeiterErstellen once per employee inside one shared database
        /// context. Does nothing when the run has no header. Any exception ends the loop, so
        /// employees after the failing one are not processed, and the error is only logged.
        /// </summary>
        private static void LohndatenMitarbeiterInsert(AALGlobalLohn.StructLohnlaufStart pStructLohnlaufStart, BackgroundWorker pBackgroundWorker)
        {
            int _anzahlVerarbeiteteMitarbeiter = 0;
            AALStrukMitarbeiterLABasen _mitarbeiterLABasen = null;
            AALStrukMitarbeiterOffeneVorschuesse _mitarbeiterOffeneVorschuesse = null;
            AALStrukQSTNachAustritt _qstNachAustrittBerechnung = null;
            try
            {
                if (pStructLohnlaufStart.LohndatenKopf != null)
                {
                    // The shared lists of wage types, insurances, insurance details and periods
                    // are replaced by empty lists at the start of each run, so nothing from a
                    // previous run is reused.
                    MListLohnarten = new List<AMAMOLOLohnart>();
                    MListVersicherungen = new List<AMAMOLOVersicherung>();
                    MListVersicherungenDetail = new List<AMAMOLOVersicherungDetail>();
                    MListAbrechnungsPeriode = new List<AMAMOLOAbrechnungsPeriode>();
                    using (AOMandantLohnContextCore _contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_contextMandantLohn);
                        // A null ListMitarbeiter throws here and is caught by the handler below.
                        foreach (var _itemMitarbeiter in pStructLohnlaufStart.ListMitarbeiter)
                        {
                            _anzahlVerarbeiteteMitarbeiter = _anzahlVerarbeiteteMitarbeiter + 1;
                            // The running count of processed employees is reported, not a
                            // percentage; a null worker is allowed.
                            pBackgroundWorker?.ReportProgress(_anzahlVerarbeiteteMitarbeiter);
                            _mitarbeiterLABasen = null;
                            // After-exit bases and after-exit withholding-tax settings are looked
                            // up only for runs of type LohnzahlungNachAustritt. Each lookup takes
                            // the first entry with the employee's ID and gives null when none
                            // matches. The variables are reset on each pass, so nothing carries
                            // over from the previous employee.
                            if (pStructLohnlaufStart.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && pStructLohnlaufStart.ListMitarbeiterLABasenDetail != null
                                && pStructLohnlaufStart.ListMitarbeiterLABasenDetail.Count > 0)
                            {
                                _mitarbeiterLABasen = pStructLohnlaufStart.ListMitarbeiterLABasenDetail.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == _itemMitarbeiter.AMAMIMitarbeiterID).FirstOrDefault();
                            }
                            _qstNachAustrittBerechnung = null;
                            if (pStructLohnlaufStart.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && pStructLohnlaufStart.ListQSTNachAustrittBerechnungTyp != null
                                && pStructLohnlaufStart.ListQSTNachAustrittBerechnungTyp.Count > 0)
                            {
                                _qstNachAustrittBerechnung = pStructLohnlaufStart.ListQSTNachAustrittBerechnungTyp.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == _itemMitarbeiter.AMAMIMitarbeiterID).FirstOrDefault();
                            }
                            _mitarbeiterOffeneVorschuesse = null;
                            // Open advances are looked up for every run type.
                            if (pStructLohnlaufStart.ListMitarbeiterOffeneVorschuss != null && pStructLohnlaufStart.ListMitarbeiterOffeneVorschuss.Count > 0)
                            {
                                _mitarbeiterOffeneVorschuesse = pStructLohnlaufStart.ListMitarbeiterOffeneVorschuss
                                    .Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == _itemMitarbeiter.AMAMIMitarbeiterID).FirstOrDefault();
                            }
                            // The structure bundles the per-employee picks with run-wide values:
                            // header, new-run flag, exchange rates, and the withholding-tax day
                            // and correction lists.
                            AALGlobalLohn.StructLohnabrechnungErstellen _struct = new AALGlobalLohn.StructLohnabrechnungErstellen();
                            _struct.LohndatenKopf = pStructLohnlaufStart.LohndatenKopf;
                            _struct.LohnlaufNeu = pStructLohnlaufStart.LohnlaufNeu;
                            _struct.Mitarbeiter = _itemMitarbeiter;
                            _struct.MitarbeiterLABasen = _mitarbeiterLABasen;
                            _struct.MitarbeiterOffeneVorschuss = _mitarbeiterOffeneVorschuesse;
                            _struct.ListFremdwaehrungsKurs = pStructLohnlaufStart.ListFremdwaehrungsKurs;
                            _struct.ListQSTMitarbeiterAnzahlTage = pStructLohnlaufStart.ListQSTMitarbeiterAnzahlTage;
                            _struct.ListQSTKorrektur = pStructLohnlaufStart.ListQSTKorrektur;
                            _struct.QSTNachAustrittBerechnungTyp = _qstNachAustrittBerechnung;
                            LohndatenMitarbeiterErstellen(_contextMandantLohn, _struct);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }
        }
    }
}
