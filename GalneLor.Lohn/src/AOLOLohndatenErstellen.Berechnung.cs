/*
 * Computes the AHV contribution for one employee in one payroll run. It picks the employee's
 * insurance entry of kind 1, loads the matching insurance, and takes the sum of the current
 * AHV/ALV-liable wage lines of types 10 and 30 as the period's base. A liability status from
 * GetAHVPflichtigkeit decides how that base splits into a liable amount and a non-liable
 * remainder. The split uses cumulated bases and already-charged wage, taken from
 * GetAHVBasenKumuliert or, for run type 20, from the supplied after-exit bases list. The liable
 * amount times the employee and employer rates gives one deduction line, and up to three base
 * records (current base, liable amount, non-liable remainder) are written, each only when
 * non-zero. Everything is returned in one AALStrukLohndatenBerechnung, and exceptions are logged
 * rather than rethrown.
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

/// <summary>
/// AOLOLohndatenErstellen
/// </summary>
public static partial class AOLOLohndatenErstellen
{

    #region Private Methoden

    #region Private Methoden --> AHV/ALV

    /// <summary>
    /// LohndatenAHVBeitragBerechnen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pLohndatenKopf"></param>
    /// <param name="pLohndatenMitarbeiter"></param>
    /// <param name="pListLohndatenMitarbeiterVersicherung"></param>
    /// <param name="pListLohdatenLA"></param>
    /// <param name="pListMitarbeiterLohndatenBasenNachAustritt"></param>
    /// <param name="pEintritt">Eintritt in Monat</param>
    /// <param name="pAustritt">Austritt in Monat</param>
    private static AALStrukLohndatenBerechnung LohndatenAHVBeitragBerechnen(
        AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOLohndatenKopf pLohndatenKopf,
        AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter,
        List<AMAMOLOLohndatenMitarbeiterVersicherung>? pListLohndatenMitarbeiterVersicherung,
        List<AMAMOLOLohndatenLA> pListLohdatenLA,
        List<AMAMOLOLohndatenBasenNachAustritt> pListMitarbeiterLohndatenBasenNachAustritt,
        DateTime? pEintritt,
        DateTime? pAustritt
        )
    {
        // Both lists collect results that are copied into the returned struct at the end. They
        // stay empty when no AHV insurance entry or insurance record is found.
        List<AMAMOLOLohndatenLA> _listLohndatenLA = new List<AMAMOLOLohndatenLA>();
        List<AMAMOLOLohndatenBasen> _listLohndatenBasen = new List<AMAMOLOLohndatenBasen>();
        // This struct is created up front and returned on every path, including after an
        // exception, so callers always receive a non-null struct.
        AALStrukLohndatenBerechnung _strukLohndatenBerechnungAHV = new AALStrukLohndatenBerechnung();
        AMAMOLOLohndatenLA _lohndatenLA = null;
        AMAMOLOLohndatenBasen _lohndatenBasenMonatslohnAHV = null;
        AMAMOLOLohndatenBasen _lohndatenBasenStundenLohnAHV = null;
        AMAMOLOLohndatenBasen _lohndatenBasenAHV = null;
        AMAMOLOLohndatenMitarbeiterVersicherung? _lohndatenMitarbeiterVersicherungAHV = null;
        AALStrukAHVALVPflichtig? _strukAHVALVPflichtigkeit = null;
        AALStrukSumBetragBasenAHV _strukSumBetragBasenAHV = new AALStrukSumBetragBasenAHV();
        // _sumAHVAlv is the liable amount for this period and _sumAHVAlvTJ is the part of the
        // current base that is not liable. The switch below fills both, and both feed the base
        // records.
        decimal _sumAHVAlv = 0.0M;
        decimal _sumAHVAlvTJ = 0.0M;
        // This stays 0 unless GetAHVBasenKumuliert or CalcAHVFreibetrag sets it.
        decimal _freibetrag = 0.0M;

        try
        {
            // AHV holen
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null && pListLohndatenMitarbeiterVersicherung != null)
            {
                // Only the first entry with insurance kind 1 is used, and any further matches are
                // ignored. If nothing matches, or the context, employee or list is null, the
                // method returns a struct whose lists are empty.
                _lohndatenMitarbeiterVersicherungAHV = pListLohndatenMitarbeiterVersicherung
                    .Where(w => w.AMALVVersicherungsArt == 1)
                    .FirstOrDefault();
            }

            if (_lohndatenMitarbeiterVersicherungAHV != null)
            {
                // The insurance is looked up by the year and ID stored on the employee's entry,
                // not by the run's year. A null result skips all calculation, the same as a
                // missing entry.
                AMAMOLOVersicherung _ahvALVVersicherung = GetVersicherung(pContextMandantLohn, _lohndatenMitarbeiterVersicherungAHV.AMAVEJahr, _lohndatenMitarbeiterVersicherungAHV.AMAVEVersicherungID);

                if (_ahvALVVersicherung != null)
                {
                    // AHV/ALV Pflichtigkeit
                    _strukAHVALVPflichtigkeit =
                        GetAHVPflichtigkeit(pLohndatenKopf.AMALKLohnlaufTyp.GetValueOrDefault(),
                                             pLohndatenKopf.AMAKJJahr,
                                             pLohndatenKopf.AMAAPPeriodeID,
                                             pLohndatenMitarbeiter.AMALMArtDerLohnzahlung.GetValueOrDefault(),
                                             pLohndatenMitarbeiter.AMALMGeburtsdatum,
                                             pLohndatenMitarbeiter.AMALMGeschlecht,
                                             pLohndatenMitarbeiter.AMALMAHVSonderfall,
                                             pLohndatenMitarbeiter.AMALMALVSonderfall,
                                             _ahvALVVersicherung,
                                             pAustritt,
                                             true
                                             );

                    // GetAHVPflichtigkeit is called a second time with both special-case flags
                    // forced to false, and that result is what callers see in AHVALVPflichtig. The
                    // first result, which honours the employee's AHV and ALV special cases, drives
                    // the switch below.
                    _strukLohndatenBerechnungAHV.AHVALVPflichtig =
                        GetAHVPflichtigkeit(pLohndatenKopf.AMALKLohnlaufTyp.GetValueOrDefault(),
                                             pLohndatenKopf.AMAKJJahr,
                                             pLohndatenKopf.AMAAPPeriodeID,
                                             pLohndatenMitarbeiter.AMALMArtDerLohnzahlung.GetValueOrDefault(),
                                             pLohndatenMitarbeiter.AMALMGeburtsdatum,
                                             pLohndatenMitarbeiter.AMALMGeschlecht,
                                             false,
                                             false,
                                             _ahvALVVersicherung,
                                             pAustritt,
                                             true
                                             );

                    // The rates are percentages and are divided by 100 when the contribution
                    // amounts are computed further down.
                    decimal _ansatzAHVArbeitnehmer = Convert.ToDecimal(_ahvALVVersicherung.AMAVEAHVBeitragAN);
                    decimal _ansatzAHVArbeitgeber = Convert.ToDecimal(_ahvALVVersicherung.AMAVEAHVBeitragAG);
                    // The current-period base counts only lines whose Lohnart is set, is of type
                    // 10 or 30 and is flagged AHV/ALV-liable. Example: lines of 4000 (type 10,
                    // liable), 500 (type 30, liable) and 200 (type 10, not liable) give 4500.
                    decimal _betragBasisAHV = Convert.ToDecimal(pListLohdatenLA
                        .Where(x => x.Lohnart != null && (x.Lohnart.AMALALohnartTyp == 10 || x.Lohnart.AMALALohnartTyp == 30) && x.Lohnart.AMALAAHVALVPflichtig == true)
                        .Sum(s => s.AMALLBetrag));
                    // These hold the cumulated base and the already-charged liable wage from
                    // earlier periods. Both stay 0 when their source has no data.
                    decimal _betragBasisAHVKumuliert = 0.0M;
                    decimal _betragLohnAHV = 0.0M;

                    // The status decides how the base splits into a liable part (_sumAHVAlv) and a
                    // non-liable part (_sumAHVAlvTJ). In the four named cases the two parts add up
                    // to _betragBasisAHV; the default case sets both to 0.
                    switch (_strukAHVALVPflichtigkeit.AHVALVPlichtigkeit)
                    {
                        case AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AbzugVoll:
                            // Monat

                            if (pLohndatenKopf.AMALKLohnlaufTyp == 20) // Nachzahlung Monat
                            {
                                // Run type 20 takes the cumulated figures from the after-exit
                                // list, matched on the AHV Lohnart number and the insurance ID. A
                                // null list or no match leaves both figures at 0.
                                AMAMOLOLohndatenBasenNachAustritt? _basenNachAustritt = pListMitarbeiterLohndatenBasenNachAustritt?
                                    .Where(w => w.AMALALohnartNr == _ahvALVVersicherung.AMAVEAHVLANr && w.AMAVEVersicherungID == _ahvALVVersicherung.AMAVEVersicherungID)
                                    .FirstOrDefault();

                                _betragBasisAHVKumuliert = (_basenNachAustritt?.AMALNBetragBasisRelevant).GetValueOrDefault();
                                _betragLohnAHV = (_basenNachAustritt?.AMALNBetragLohnRelevant).GetValueOrDefault();
                            }
                            else
                            {
                                // For every other run type, the cumulated base, the
                                // already-charged wage and the allowance for earlier periods are
                                // fetched from GetAHVBasenKumuliert.
                                AMAMOLOLohnart? lohnartAHVNr = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, _ahvALVVersicherung.AMAVEAHVLANr.GetValueOrDefault());

                                _strukSumBetragBasenAHV = GetAHVBasenKumuliert(pContextMandantLohn,
                                    pLohndatenMitarbeiter.AMALMArtDerLohnzahlung.GetValueOrDefault(),
                                    pLohndatenMitarbeiter.AMALMAHVFreibetragVerzicht.GetValueOrDefault(),
                                    _strukAHVALVPflichtigkeit,
                                    pLohndatenKopf.AMAKJJahr,
                                    pLohndatenKopf.AMAAPPeriodeID,
                                    pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                    pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault(),
                                    _ahvALVVersicherung,
                                    lohnartAHVNr,
                                    pEintritt,
                                    pAustritt,
                                    true
                                    );
                                _betragBasisAHVKumuliert = _strukSumBetragBasenAHV.BetragBasisAHV;
                                _betragLohnAHV = _strukSumBetragBasenAHV.BetragLohnAHV;
                                _freibetrag = _strukSumBetragBasenAHV.FreibetragAHV;
                                _ = _strukSumBetragBasenAHV.VersicherungsTage;
                            }

                            // Darin ist der Freibetrag enthalten
                            _betragBasisAHVKumuliert = _betragBasisAHVKumuliert + _betragBasisAHV;
                            // The liable amount is the cumulated base including this period minus
                            // what was already charged, so earlier differences are settled in this
                            // run. Example: earlier base 8000, earlier charged 8000 and current
                            // base 4500 give 12500 - 8000 = 4500.
                            _sumAHVAlv = _betragBasisAHVKumuliert - _betragLohnAHV;

                            // Whatever part of the current base the liable amount does not cover
                            // becomes the non-liable remainder. It can be negative: a base of 4500
                            // with a liable amount of 5000 gives -500.
                            _sumAHVAlvTJ = _betragBasisAHV - _sumAHVAlv;

                            break;

                        // The whole current base is treated as non-liable. No cumulation is read
                        // and no contribution arises.
                        case AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AbzugTeil:
                            // Stunden
                            _sumAHVAlvTJ = _betragBasisAHV;
                            _sumAHVAlv = 0;
                            break;

                        // In the year of AHVALVRenteAbDatum the cumulated figures are obtained as
                        // in AbzugVoll. In any other year CalcAHVFreibetrag sets an allowance
                        // first. The allowance is then applied below, with a month-based split for
                        // payment kind 30 in the start year.
                        case AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AbzugTeilAbRente:
                            // Monat
                            if (pLohndatenKopf.AMAKJJahr == _strukAHVALVPflichtigkeit.AHVALVRenteAbDatum.GetValueOrDefault().Year)
                            {
                                // A missing AHVALVRenteAbDatum becomes year 1 through
                                // GetValueOrDefault and so takes the else branch.
                                AMAMOLOLohnart? lohnartAHVNr = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, _ahvALVVersicherung.AMAVEAHVLANr.GetValueOrDefault());
                                DateTime? _eintritt = pEintritt;
                                DateTime? _austritt = pAustritt;

                                if (pLohndatenKopf.AMALKLohnlaufTyp == 20) // Nachzahlung Monat
                                {
                                    // With no list, both cumulated figures stay 0. _freibetrag is
                                    // not set on this path, so no allowance is subtracted below.
                                    if (pListMitarbeiterLohndatenBasenNachAustritt != null)
                                    {
                                        AMAMOLOLohndatenBasenNachAustritt? basenNachAustritt = pListMitarbeiterLohndatenBasenNachAustritt?
                                            .Where(w => w.AMALALohnartNr == _ahvALVVersicherung.AMAVEAHVLANr && w.AMAVEVersicherungID == _ahvALVVersicherung.AMAVEVersicherungID)
                                            .FirstOrDefault();

                                        _betragBasisAHVKumuliert = (basenNachAustritt?.AMALNBetragBasisRelevant).GetValueOrDefault();
                                        _betragLohnAHV = (basenNachAustritt?.AMALNBetragLohnRelevant).GetValueOrDefault();
                                    }

                                }
                                else
                                {
                                    // On this path, GetAHVBasenKumuliert also supplies the
                                    // allowance that is subtracted below.
                                    _strukSumBetragBasenAHV = GetAHVBasenKumuliert(pContextMandantLohn,
                                        pLohndatenMitarbeiter.AMALMArtDerLohnzahlung.GetValueOrDefault(),
                                        pLohndatenMitarbeiter.AMALMAHVFreibetragVerzicht.GetValueOrDefault(),
                                        _strukAHVALVPflichtigkeit,
                                        pLohndatenKopf.AMAKJJahr,
                                        pLohndatenKopf.AMAAPPeriodeID,
                                        pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                        pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault(),
                                        _ahvALVVersicherung,
                                        lohnartAHVNr,
                                        _eintritt,
                                        _austritt,
                                        true
                                        );

                                    _betragBasisAHVKumuliert = _strukSumBetragBasenAHV.BetragBasisAHV;
                                    _betragLohnAHV = _strukSumBetragBasenAHV.BetragLohnAHV;
                                    _freibetrag = _strukSumBetragBasenAHV.FreibetragAHV;
                                    _ = _strukSumBetragBasenAHV.VersicherungsTage;
                                }

                                // Darin ist der Freibetrag enthalten
                                _betragBasisAHVKumuliert = _betragBasisAHVKumuliert + _betragBasisAHV;
                            }
                            else
                            {
                                // This branch handles years other than the year of
                                // AHVALVRenteAbDatum.
                                DateTime? _eintritt = pEintritt;
                                DateTime? _austritt = pAustritt;

                                // The allowance is derived from the insurance's yearly allowance,
                                // the payment kind, the waiver flag, the entry and exit dates and
                                // the period, with decimal.Zero as one argument. It stays in force
                                // for run type 20 and is replaced by GetAHVBasenKumuliert's
                                // allowance for other run types.
                                _freibetrag = CalcAHVFreibetrag(pContextMandantLohn, pLohndatenMitarbeiter.AMALMArtDerLohnzahlung.GetValueOrDefault(), pLohndatenMitarbeiter.AMALMAHVFreibetragVerzicht.GetValueOrDefault(), _eintritt, _austritt, pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID, decimal.Zero, _ahvALVVersicherung.AMAVEAHVFreiBetragProJahr.GetValueOrDefault());
                                AMAMOLOLohnart? lohnartAHVNr = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, _ahvALVVersicherung.AMAVEAHVLANr.GetValueOrDefault());

                                if (pLohndatenKopf.AMALKLohnlaufTyp == 20) // Nachzahlung Monat
                                {
                                    // This is the same after-exit lookup as above. A null list
                                    // leaves the cumulated figures at 0 but keeps the allowance
                                    // from CalcAHVFreibetrag.
                                    if (pListMitarbeiterLohndatenBasenNachAustritt != null)
                                    {
                                        AMAMOLOLohndatenBasenNachAustritt? basenNachAustritt = pListMitarbeiterLohndatenBasenNachAustritt?
                                            .Where(w => w.AMALALohnartNr == _ahvALVVersicherung.AMAVEAHVLANr && w.AMAVEVersicherungID == _ahvALVVersicherung.AMAVEVersicherungID)
                                            .FirstOrDefault();

                                        _betragBasisAHVKumuliert = (basenNachAustritt?.AMALNBetragBasisRelevant).GetValueOrDefault();
                                        _betragLohnAHV = (basenNachAustritt?.AMALNBetragLohnRelevant).GetValueOrDefault();
                                    }

                                }
                                else
                                {
                                    _strukSumBetragBasenAHV = GetAHVBasenKumuliert(pContextMandantLohn,
                                        pLohndatenMitarbeiter.AMALMArtDerLohnzahlung.GetValueOrDefault(),
                                        pLohndatenMitarbeiter.AMALMAHVFreibetragVerzicht.GetValueOrDefault(),
                                        _strukAHVALVPflichtigkeit,
                                        pLohndatenKopf.AMAKJJahr,
                                        pLohndatenKopf.AMAAPPeriodeID,
                                        pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                        pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault(),
                                        _ahvALVVersicherung,
                                        lohnartAHVNr,
                                        _eintritt,
                                        _austritt,
                                        true
                                        );

                                    _betragBasisAHVKumuliert = _strukSumBetragBasenAHV.BetragBasisAHV;
                                    _betragLohnAHV = _strukSumBetragBasenAHV.BetragLohnAHV;
                                    _freibetrag = _strukSumBetragBasenAHV.FreibetragAHV;
                                    _ = _strukSumBetragBasenAHV.VersicherungsTage;
                                }

                                // Darin ist der Freibetrag enthalten
                                _betragBasisAHVKumuliert = _betragBasisAHVKumuliert + _betragBasisAHV;
                            }

                            // BetragBasisAHV richtg zuweisen
                            if (pLohndatenMitarbeiter.AMALMArtDerLohnzahlung == 30 && _strukAHVALVPflichtigkeit.AHVALVPlichtigkeit == AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AbzugTeilAbRente)
                            {
                                // Wenn Stundenlöhner dann wird nicht der ganze Monat berechnet
                                if (pLohndatenKopf.AMAKJJahr == _strukAHVALVPflichtigkeit.AHVALVRenteAbDatum.GetValueOrDefault().Year)
                                {
                                    // Only a start month after January splits the year. Months
                                    // before it count as fully liable, and the allowance is
                                    // weighed only against the part from that month on.
                                    if (_strukAHVALVPflichtigkeit.AHVALVRenteAbDatum.GetValueOrDefault().Month > 1)
                                    {
                                        // Months before the start are counted from January or from
                                        // the entry month. Example: entry in March and a start in
                                        // August give 8 - 3 = 5 months.
                                        int _monatVon = 1;
                                        if (pEintritt.HasValue)
                                        {
                                            _monatVon = pEintritt.Value.Month;
                                        }
                                        int _anzahlMonate = _strukAHVALVPflichtigkeit.AHVALVRenteAbDatum.GetValueOrDefault().Month - _monatVon;
                                        // The cumulated base is spread evenly over twelve months
                                        // whatever the entry month. Example: 24000 / 12 * 5 =
                                        // 10000 before the start, leaving 14000 from the start on.
                                        decimal _betragVorRente = _betragBasisAHVKumuliert / 12 * _anzahlMonate;
                                        decimal _betragAbRente = _betragBasisAHVKumuliert - _betragVorRente;

                                        // The allowance is deducted only when the later part
                                        // exceeds it. Example: with an allowance of 5000, 10000 +
                                        // 14000 - 5000 = 19000, less the already-charged wage.
                                        if (_betragAbRente > _freibetrag)
                                        {
                                            _sumAHVAlv = _betragVorRente + _betragAbRente - _freibetrag - _betragLohnAHV;
                                        }
                                        else
                                        {
                                            // If the later part does not exceed the allowance, it
                                            // is dropped entirely. Example: a later part of 4000
                                            // against an allowance of 5000 leaves only 10000, less
                                            // the already-charged wage, as liable.
                                            _sumAHVAlv = _betragVorRente - _betragLohnAHV;
                                        }
                                    }
                                    else
                                    {
                                        // This three-way rule applies when the start is in
                                        // January. A negative cumulated base passes through
                                        // without the allowance, and a base above the allowance is
                                        // reduced by it. Otherwise the liable amount is the
                                        // negated already-charged wage: charged 3000, cumulated
                                        // 4000 and allowance 5000 give -3000.
                                        if (_betragBasisAHVKumuliert < 0)
                                        {
                                            _sumAHVAlv = _betragBasisAHVKumuliert - _betragLohnAHV;
                                        }
                                        else if (_betragBasisAHVKumuliert > _freibetrag)
                                        {
                                            _sumAHVAlv = _betragBasisAHVKumuliert - _freibetrag - _betragLohnAHV;
                                        }
                                        else
                                        {
                                            _sumAHVAlv = (_betragLohnAHV * -1);
                                        }
                                    }
                                }
                                else
                                {
                                    // Years other than the start year use the same three-way rule
                                    // for payment kind 30.
                                    if (_betragBasisAHVKumuliert < 0)
                                    {
                                        _sumAHVAlv = _betragBasisAHVKumuliert - _betragLohnAHV;
                                    }
                                    else if (_betragBasisAHVKumuliert > _freibetrag)
                                    {
                                        _sumAHVAlv = _betragBasisAHVKumuliert - _freibetrag - _betragLohnAHV;
                                    }
                                    else
                                    {
                                        _sumAHVAlv = (_betragLohnAHV * -1);
                                    }
                                }

                            }
                            else
                            {
                                // All other payment kinds use the same three-way rule, whatever
                                // the year. Example: cumulated 12000, allowance 5000 and charged
                                // 6000 give 12000 - 5000 - 6000 = 1000.
                                if (_betragBasisAHVKumuliert < 0)
                                {
                                    _sumAHVAlv = _betragBasisAHVKumuliert - _betragLohnAHV;
                                }
                                else if (_betragBasisAHVKumuliert > _freibetrag)
                                {
                                    _sumAHVAlv = _betragBasisAHVKumuliert - _freibetrag - _betragLohnAHV;
                                }
                                else
                                {
                                    _sumAHVAlv = (_betragLohnAHV * -1);
                                }
                            }

                            // This takes the same complement as in AbzugVoll, so the two parts
                            // again add up to the current base.
                            _sumAHVAlvTJ = _betragBasisAHV - _sumAHVAlv;
                            break;

                        // As with AbzugTeil, the whole current base goes to the remainder and
                        // nothing is liable.
                        case AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AbzugNichtPflichtig:
                            _sumAHVAlvTJ = _betragBasisAHV;
                            _sumAHVAlv = 0;
                            break;

                        // Any other status yields neither a liable amount nor a remainder. Then
                        // only the current-base record can be written, and the wage line is
                        // dropped.
                        default:
                            _sumAHVAlv = 0;
                            _sumAHVAlvTJ = 0;
                            break;
                    }

                    // Each contribution is the rate as a percent of the liable amount, rounded by
                    // AOUTools.Rundung, and a negative liable amount yields negative
                    // contributions. Example: 4500 at a rate of 5.3 gives 238.5 before rounding.
                    decimal _betragAHVArbeitnehmer = AOUTools.Rundung(_sumAHVAlv / 100 * _ansatzAHVArbeitnehmer);
                    decimal _betragAHVArbeitgeber = AOUTools.Rundung(_sumAHVAlv / 100 * _ansatzAHVArbeitgeber);

                    // Lohnzeile
                    _lohndatenLA = new AMAMOLOLohndatenLA();
                    // The wage line takes its run keys from the header and the insurance's AHV
                    // Lohnart number. Its type is copied only when that Lohnart exists.
                    _lohndatenLA.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                    _lohndatenLA.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                    _lohndatenLA.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                    _lohndatenLA.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                    _lohndatenLA.AMALALohnartNr = _ahvALVVersicherung.AMAVEAHVLANr.GetValueOrDefault();
                    _lohndatenLA.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                    _lohndatenLA.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenLA.AMAKJJahr, _lohndatenLA.AMALALohnartNr);

                    if (_lohndatenLA.Lohnart != null)
                    {
                        _lohndatenLA.AMALALohnartTyp = _lohndatenLA.Lohnart.AMALALohnartTyp;
                    }

                    _lohndatenLA.AMALLMengeBasis = _sumAHVAlv;
                    _lohndatenLA.AMALLAnsatz = _ansatzAHVArbeitnehmer;
                    // The employee share is stored negated as a deduction, while the employer
                    // share stays positive.
                    _lohndatenLA.AMALLBetrag = _betragAHVArbeitnehmer * (-1);
                    _lohndatenLA.AMALLAnsatzAG = _ansatzAHVArbeitgeber;
                    _lohndatenLA.AMALLBetragAG = _betragAHVArbeitgeber;

                    // The line is returned only if at least one of basis, employee amount or
                    // employer amount is non-zero.
                    if (_lohndatenLA.AMALLMengeBasis != 0 || _lohndatenLA.AMALLBetrag != 0 || _lohndatenLA.AMALLBetragAG != 0)
                    {
                        _listLohndatenLA.Add(_lohndatenLA);
                    }

                    // Berechnungsbasen
                    _lohndatenBasenAHV = new AMAMOLOLohndatenBasen();
                    // The first base record holds the current-period base under the Lohnart's
                    // basis number. Without a Lohnart, that number keeps its default.
                    _lohndatenBasenAHV.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                    _lohndatenBasenAHV.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                    _lohndatenBasenAHV.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                    _lohndatenBasenAHV.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                    if (_lohndatenLA.Lohnart != null)
                    {
                        _lohndatenBasenAHV.AMALALohnartNr = _lohndatenLA.Lohnart.AMALABerechnungsBasisLANr.GetValueOrDefault();
                    }

                    _lohndatenBasenAHV.AMAVEVersicherungID = _ahvALVVersicherung.AMAVEVersicherungID;
                    _lohndatenBasenAHV.AMAVEDVersicherungDetailID = null;
                    _lohndatenBasenAHV.AMALBUVGVersicherungsumfang = null;  // Nur bei UVG
                    _lohndatenBasenAHV.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                    // The Lohnart is looked up again for the record's own number, not the AHV
                    // line's number.
                    _lohndatenBasenAHV.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenAHV.AMAKJJahr, _lohndatenBasenAHV.AMALALohnartNr);
                    _lohndatenBasenAHV.Versicherung = _ahvALVVersicherung;
                    _lohndatenBasenAHV.VersicherungDetail = null;
                    _lohndatenBasenAHV.AMALBBetrag = _betragBasisAHV;

                    if (_betragBasisAHV != 0)
                    {
                        _listLohndatenBasen.Add(_lohndatenBasenAHV);
                    }

                    // The second record holds the liable amount under the Lohnart's wage number
                    // and is returned only when that amount is non-zero.
                    _lohndatenBasenMonatslohnAHV = new AMAMOLOLohndatenBasen();
                    _lohndatenBasenMonatslohnAHV.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                    _lohndatenBasenMonatslohnAHV.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                    _lohndatenBasenMonatslohnAHV.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                    _lohndatenBasenMonatslohnAHV.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                    if (_lohndatenLA.Lohnart != null)
                    {
                        _lohndatenBasenMonatslohnAHV.AMALALohnartNr = _lohndatenLA.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();
                    }

                    _lohndatenBasenMonatslohnAHV.AMAVEVersicherungID = _ahvALVVersicherung.AMAVEVersicherungID;
                    _lohndatenBasenMonatslohnAHV.AMAVEDVersicherungDetailID = null;
                    _lohndatenBasenMonatslohnAHV.AMALBUVGVersicherungsumfang = null;  // Nur bei UVG
                    _lohndatenBasenMonatslohnAHV.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                    _lohndatenBasenMonatslohnAHV.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenMonatslohnAHV.AMAKJJahr, _lohndatenBasenMonatslohnAHV.AMALALohnartNr);
                    _lohndatenBasenMonatslohnAHV.Versicherung = _ahvALVVersicherung;
                    _lohndatenBasenMonatslohnAHV.VersicherungDetail = null;
                    _lohndatenBasenMonatslohnAHV.AMALBBetrag = _sumAHVAlv;

                    if (_sumAHVAlv != 0)
                    {
                        _listLohndatenBasen.Add(_lohndatenBasenMonatslohnAHV);
                    }

                    // AHVLohn is set even when it is zero, unlike the base records, which are
                    // skipped at zero.
                    _strukLohndatenBerechnungAHV.LohndatenBerechnungLohnBasis.AHVLohn = _sumAHVAlv;

                    // The third record holds the non-liable remainder under the Lohnart's
                    // non-liable number and is returned only when that remainder is non-zero.
                    _lohndatenBasenStundenLohnAHV = new AMAMOLOLohndatenBasen();
                    _lohndatenBasenStundenLohnAHV.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                    _lohndatenBasenStundenLohnAHV.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                    _lohndatenBasenStundenLohnAHV.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                    _lohndatenBasenStundenLohnAHV.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;
                    if (_lohndatenLA.Lohnart != null)
                    {
                        _lohndatenBasenStundenLohnAHV.AMALALohnartNr = _lohndatenLA.Lohnart.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault();
                    }

                    _lohndatenBasenStundenLohnAHV.AMAVEVersicherungID = _ahvALVVersicherung.AMAVEVersicherungID;
                    _lohndatenBasenStundenLohnAHV.AMAVEDVersicherungDetailID = null;
                    _lohndatenBasenStundenLohnAHV.AMALBUVGVersicherungsumfang = null;  // Nur bei UVG
                    _lohndatenBasenStundenLohnAHV.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                    _lohndatenBasenStundenLohnAHV.Lohnart = GetLohnart(pContextMandantLohn, _lohndatenBasenStundenLohnAHV.AMAKJJahr, _lohndatenBasenStundenLohnAHV.AMALALohnartNr);
                    _lohndatenBasenStundenLohnAHV.Versicherung = _ahvALVVersicherung;
                    _lohndatenBasenStundenLohnAHV.VersicherungDetail = null;
                    _lohndatenBasenStundenLohnAHV.AMALBBetrag = _sumAHVAlvTJ;

                    if (_sumAHVAlvTJ != 0)
                    {
                        _listLohndatenBasen.Add(_lohndatenBasenStundenLohnAHV);
                    }

                }
            }

            // Rückgabe
            if (_listLohndatenLA != null)
            {
                // The results are copied into new lists. When no insurance entry or record was
                // found, these lists are empty.
                _strukLohndatenBerechnungAHV.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(_listLohndatenLA);
            }

            if (_listLohndatenBasen != null)
            {
                _strukLohndatenBerechnungAHV.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(_listLohndatenBasen);
            }
        }
        catch (Exception ex)
        {
            // The error is logged and not rethrown. The lists are assigned only above, so after a
            // failure this call does not set them, though AHVALVPflichtig may already be set.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

        return _strukLohndatenBerechnungAHV;
    }
    #endregion

    #endregion

}
