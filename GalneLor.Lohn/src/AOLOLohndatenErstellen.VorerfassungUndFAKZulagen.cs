/*
 * Builds the wage lines of one employee's payroll run from standing wage types merged with
 * pre-entered values, and calculates family allowance (FAK) lines for the employee's children. The
 * allowance calculation first checks an exemption flag and whether any child's child or training
 * allowance window contains the period end. It then loads the FAK insurance, the workplace and the
 * canton-specific rate, and picks an amount and a wage type for each child by age or by child
 * count. Children paid under the same wage type are gathered into one line with one detail per
 * child, and duplicate payouts are zeroed. If the insurance asks for it, each child amount is
 * prorated over the employed days of a 30-day month. The merge and the counting helpers log errors
 * and return what they have, while the allowance calculation logs and rethrows.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;


namespace GalneLor.Lohn
{
    /// <summary>
    /// Erstellen / Kalkulieren der Lohndaten eines Mitarbeiter
    /// </summary>
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Mitarbeiter LA und Lohndaten Vorerfasst koppeln
        /// </summary>
        /// <param name="pLohndatenKopf"></param>
        /// <param name="pListMitarbeiterLA"></param>
        /// <param name="pListMitarbeiterVorerfassungLA"></param>
        /// <returns></returns>
        static List<AMAMOLOLohndatenLA> MergeLohnartMitarbeiterVorerfassung(AMAMOLOLohndatenKopf pLohndatenKopf, List<AMAMOLOMitarbeiterLA>? pListMitarbeiterLA, List<AMAMOLOVorerfassungLA>? pListMitarbeiterVorerfassungLA)
        {
            // Result list; it is returned even when an exception stops the merge partway, holding
            // the lines built up to that point.
            List<AMAMOLOLohndatenLA> _listLohnArt = new List<AMAMOLOLohndatenLA>();

            try
            {
                // Pre-entered lines are merged only inside this branch, so a null standing list
                // yields an empty result and pListMitarbeiterVorerfassungLA is ignored entirely.
                if (pListMitarbeiterLA != null)
                {
                    // Each standing entry becomes one wage line stamped with the header's year,
                    // period and run number, so all lines belong to the same payroll run.
                    foreach (AMAMOLOMitarbeiterLA _item in pListMitarbeiterLA)
                    {
                        AMAMOLOLohndatenLA _itemLohndatenLA = new AMAMOLOLohndatenLA();

                        _itemLohndatenLA.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                        _itemLohndatenLA.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                        _itemLohndatenLA.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        _itemLohndatenLA.AMAMIMitarbeiterID = _item.AMAMIMitarbeiterID;
                        _itemLohndatenLA.AMALALohnartNr = _item.AMALALohnartNr;
                        // A standing entry without a loaded Lohnart keeps the default wage type kind.
                        _itemLohndatenLA.AMALALohnartTyp = _item.Lohnart?.AMALALohnartTyp ?? _itemLohndatenLA.AMALALohnartTyp;

                        // Quantity, rate and amount are copied as they are; nothing is computed in
                        // this method.
                        _itemLohndatenLA.AMALLMengeBasis = _item.AMAMLMengeBasis;
                        _itemLohndatenLA.AMALLAnsatz = _item.AMAMLAnsatz;
                        _itemLohndatenLA.AMALLBetrag = _item.AMAMLBetrag;

                        _itemLohndatenLA.Lohnart = _item.Lohnart;

                        if (_itemLohndatenLA.Lohnart != null)
                        {
                            _itemLohndatenLA.AMALALohnartTyp = _itemLohndatenLA.Lohnart.AMALALohnartTyp;
                        }

                        _listLohnArt.Add(_itemLohndatenLA);

                        _itemLohndatenLA = null;
                    }

                    // Vorerfassung einbinden
                    foreach (AMAMOLOVorerfassungLA _item in pListMitarbeiterVorerfassungLA ?? new List<AMAMOLOVorerfassungLA>())
                    {
                        // Matching is by wage type number only, against the whole list so far,
                        // including lines added by earlier pre-entered items. With duplicate
                        // numbers in the standing list only the first match is updated, and a
                        // repeated pre-entered number overwrites the values set by its
                        // predecessor. A null pre-entry list is looped as an empty one.
                        int _index = _listLohnArt.FindIndex(x => x.AMALALohnartNr == _item.AMALALohnartNr);

                        // No line with this number exists yet, so the pre-entered item is appended
                        // as a new line and also carries its memo text.
                        if (_index < 0)
                        {
                            // Lohnart eintragen
                            AMAMOLOLohndatenLA _itemLohndatenLA = new AMAMOLOLohndatenLA();

                            _itemLohndatenLA.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            _itemLohndatenLA.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            _itemLohndatenLA.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                            _itemLohndatenLA.AMAMIMitarbeiterID = _item.AMAMIMitarbeiterID;
                            _itemLohndatenLA.AMALALohnartNr = _item.AMALALohnartNr;
                            _itemLohndatenLA.AMALALohnartTyp = _item.Lohnart?.AMALALohnartTyp ?? _itemLohndatenLA.AMALALohnartTyp;

                            _itemLohndatenLA.AMALLMengeBasis = _item.AMAVLMengeBasis;
                            _itemLohndatenLA.AMALLAnsatz = _item.AMAVLAnsatz;
                            _itemLohndatenLA.AMALLBetrag = _item.AMAVLBetrag;
                            _itemLohndatenLA.AMALLMemoText = _item.AMAVLMemoText;

                            _itemLohndatenLA.Lohnart = _item.Lohnart;

                            if (_itemLohndatenLA.Lohnart != null)
                            {
                                _itemLohndatenLA.AMALALohnartTyp = _itemLohndatenLA.Lohnart.AMALALohnartTyp;
                            }

                            _listLohnArt.Add(_itemLohndatenLA);

                            _itemLohndatenLA = null;
                        }
                        else
                        {
                            // An existing line keeps its wage type number, Lohnart object and
                            // kind; only quantity, rate, amount and memo are replaced, so
                            // pre-entered values win over standing ones. Example: a standing
                            // amount of 500 and a pre-entered amount of 650 for the same number
                            // give one line with 650.
                            _listLohnArt[_index].AMALLMengeBasis = _item.AMAVLMengeBasis;
                            _listLohnArt[_index].AMALLAnsatz = _item.AMAVLAnsatz;
                            _listLohnArt[_index].AMALLBetrag = _item.AMAVLBetrag;
                            _listLohnArt[_index].AMALLMemoText = _item.AMAVLMemoText;
                        }
                    }
                }
            }
            catch (Exception _err)
            {
                // Errors are logged and not rethrown, so the method returns whatever lines were
                // built before the failure.
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(), false, "");
            }

            return _listLohnArt;
        }


        /// <summary>
        /// FAK-Zulage ermittelt/kalkulieren NEU
        /// Version 1.3.x
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenKopf"></param> 
        /// <param name="pMitarbeiter"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <param name="pListLohndatenMitarbeiterVersicherung"></param>
        /// <param name="pListLohdatenLA"></param>
        /// <returns></returns>
        static List<AMAMOLOLohndatenLA> LohndatenFAKZulageErmittelnNEU(
            AOMandantLohnContextCore pContextMandantLohn
           ,AMAMOLOLohndatenKopf pLohndatenKopf
           ,AMAMOLOMitarbeiter pMitarbeiter
           ,AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter
           ,List<AMAMOLOLohndatenMitarbeiterVersicherung> pListLohndatenMitarbeiterVersicherung
           ,List<AMAMOLOLohndatenLA> pListLohdatenLA)
        {
            // _abort stops all allowance work for the employee. _abortCalc marks missing fund,
            // workplace or rate data; the child loop still runs, but every child in mode 1 or 2 is
            // skipped. _abortKind skips only the current child.
            bool _abort = false;
            bool _abortCalc = false;
            bool _abortKind = false;
            // Set per child; it is reset at the start of each child in the loop.
            bool _FAKErmittelnDoppelt = false;

            List<AMAMOLOLohndatenLA> _listLohndatenLA = new List<AMAMOLOLohndatenLA>();
            // Holds one line per wage type number; children paid under the same number are
            // gathered as details of that single line.
            List<AMAMOLOLohndatenLA> _listResult = new List<AMAMOLOLohndatenLA>();
            AMAMOLOLohndatenLA? _fakLohnZeile = null;
            AMAMOLOLohndatenMitarbeiterVersicherung? _lohndatenMitarbeiterVersicherung = null;
            AMAMOLOVersicherung? _versicherung = null;
            AMAMOLOVersicherungFAKAnsatz? _versicherungFAKAnsatz = null;
            AMAMOLOMandantArbeitsstaette? _arbeitsstaette = null;
            decimal? _betrag = decimal.Zero;
            int? _lohnArtNr = 0;
            int _anzahl = 0;
            int? _alter = null;
            DateTime? _start = null;
            DateTime? _ende = null;
            bool _kindBefreitAnspruch = false;

            try
            {
                // The employee's payroll-year records for the header's year are loaded only when
                // the list is null or empty. The loaded list is stored back on pMitarbeiter, so
                // later calls reuse it.
                if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr == null
                    || pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 0)
                {
                    pMitarbeiter.AMAMOListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pLohndatenKopf.AMAKJJahr)); ;
                }

                // The exemption flag is read only when exactly one year record exists; with none
                // or several, the employee counts as not exempt.
                if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 1)
                {
                    _kindBefreitAnspruch = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJFAKBefreitePerson;
                }

                // An exempt employee gets no allowance lines. Because _versicherung then stays
                // null, the pro-rata step is skipped as well and the result is empty.
                if (_kindBefreitAnspruch)
                {
                    _abort = true;
                }

                if (!_abort
                    && pMitarbeiter.AMAMOListKinder != null
                    && pMitarbeiter.AMAMOListKinder.Count > 0
                    )
                {
                    // Both counts test the period end date against each child's windows. They only
                    // decide whether to continue; the amounts below use the loop's own counters.
                    int _anzKindZulagen = GetAnzahlKinderZulagen(pLohndatenKopf, pMitarbeiter.AMAMOListKinder);

                    _anzahl = GetAnzahlKinderAusbildungsZulagen(pLohndatenKopf, pMitarbeiter.AMAMOListKinder);

                    // Example: two children whose allowance windows both ended before the period
                    // end give counts of 0 and 0, so nothing is calculated.
                    if (_anzKindZulagen == 0 && _anzahl == 0)
                    {
                        _abort = true;
                    }

                    if (!_abort)
                    {
                        // The lookups follow in a fixed order, each only if the previous one
                        // succeeded: the employee's FAK insurance, its insurance record for the
                        // year, the workplace, and finally the FAK rate for the year, fund and the
                        // workplace's canton.
                        if (pListLohndatenMitarbeiterVersicherung == null
                            || (pListLohndatenMitarbeiterVersicherung != null && pListLohndatenMitarbeiterVersicherung.Count == 0))
                        {
                            _abortCalc = true;
                        }

                        // Kasse?
                        if (!_abortCalc)
                        {
                            // If several insurance entries are of type FAK, only the first one is
                            // used.
                            _lohndatenMitarbeiterVersicherung = pListLohndatenMitarbeiterVersicherung.Where(w => w.AMALVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK).FirstOrDefault();

                            if (_lohndatenMitarbeiterVersicherung == null)
                            {
                                _abortCalc = true;
                            }
                        }

                        if (!_abortCalc)
                        {
                            // The insurance record is kept in _versicherung because its pro-rata
                            // flag is read after the child loop.
                            _versicherung = GetVersicherung(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, _lohndatenMitarbeiterVersicherung!.AMAVEVersicherungID);

                            if (_versicherung == null)
                            {
                                _abortCalc = true;
                            }
                        }

                        if (!_abortCalc)
                        {
                            // By default the workplace comes from the employee master. For
                            // employees liable to withholding tax it is replaced below by the
                            // workplace stored in their withholding-tax data.
                            int? _AMAMLArbeitsstaetteID = pMitarbeiter.AMAMIArbeitsstaetteID;

                            // Arbeitsstätte
                            // Falls Mitarbeiter QST-Plichtig ist die Arbeitstätte aus der QST holen, da die ARST im Mitarbeiter falsch ist
                            // Warum ?? muss der QST berechnet werden - und die ARST ist dafür nötig

                            if (pMitarbeiter.AMAMIQSTPlichtig == true)
                            {
                                // QSt-Daten laden ??
                                // Abrechnungsperiode?
                                if (pLohndatenMitarbeiter.MitarbeiterQST == null)
                                {
                                    // Withholding-tax data are loaded only when not yet present
                                    // and are then cached on pLohndatenMitarbeiter. Loading needs
                                    // the billing period for the header's year and period ID.
                                    AMAMOLOAbrechnungsPeriode? _periode = GetAbrechnungsPeriode(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, pLohndatenKopf.AMAAPPeriodeID);

                                    if (_periode != null)
                                    {
                                        pLohndatenMitarbeiter.MitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, _periode, pLohndatenMitarbeiter.AMAMIMitarbeiterID, false);
                                    }
                                }

                                _AMAMLArbeitsstaetteID = pLohndatenMitarbeiter.MitarbeiterQST!.AMAMQArbeitsstaetteID;
                            }

                            // Arbeitsstätte von Mitarbeiter
                            _arbeitsstaette = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, new AMAMOLOMandantArbeitsstaette() { AMAASArbeitsstaetteID = _AMAMLArbeitsstaetteID!.Value });

                            // A workplace ID that matches no record stops the calculation, because
                            // the workplace's canton is needed to select the rate.
                            if (_arbeitsstaette == null)
                            {
                                _abortCalc = true;
                            }
                        }


                        if (!_abortCalc)
                        {
                            // FAK-Ansatz
                            _versicherungFAKAnsatz = AMADBLOVersicherungFAKAnsatz.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungFAKAnsatz() { AMAKJJahr = pLohndatenKopf.AMAKJJahr, AMAVEVersicherungID = _lohndatenMitarbeiterVersicherung.AMAVEVersicherungID, AMAFAKantonCD = _arbeitsstaette.AMAASKantonCD });

                            // The rate record is keyed by year, fund and canton. Without a record
                            // for this combination, no child gets an allowance.
                            if (_versicherungFAKAnsatz == null)
                            {
                                _abortCalc = true;
                            }
                        }
                    }

                    // This repeats the first test only, so the loop runs even when _abortCalc is
                    // set; children in mode 1 or 2 then end with _abortKind set.
                    if (!_abort)
                    {
                        // These counters serve the count-based rate and grow only for children
                        // that reach that branch. The order of pMitarbeiter.AMAMOListKinder
                        // therefore decides which children get tier 1 and which get tier 2.
                        int _anzFAKZulage = 0;        // Anzahl Zulage
                        int _anzFAKAusbildung = 0;   // Anzahl Ausbildungszulagen

                        // Schleife alle Kinder
                        foreach (AMAMOLOMitarbeiterKind _mitarbeiterkind in pMitarbeiter.AMAMOListKinder)
                        {
                            // Per-child values are reset so that nothing carries over from the
                            // previous child. A null wage type number later on means no allowance
                            // for this child.
                            _betrag = null;
                            _lohnArtNr = null;
                            _abortKind = false;
                            _FAKErmittelnDoppelt = false;
                            _alter = null;
                            _start = null;
                            _ende = null;

                            // Children with a processing lock are skipped entirely, with no line
                            // and no detail.
                            if (_mitarbeiterkind.AMAMKVerarbeitungssperre == false)
                            {
                                // Any mode other than 1 or 2 falls to the else branch below and
                                // produces no line.
                                if (_mitarbeiterkind.AMAMKZulageModus == 1
                                    || _mitarbeiterkind.AMAMKZulageModus == 2)       // 1 automatisch 2 Vorgabe
                                {
                                    if (!_abortCalc)
                                    {
                                        // Sind im FNK logisch Daten vorhanden
                                        if (_lohndatenMitarbeiterVersicherung != null && pLohndatenKopf.Periode != null)
                                        {
                                            // Age is taken at the period end date. A missing birth
                                            // date or period end falls back to DateTime's default
                                            // value.
                                            _alter = AOUCalculateDate.GetAlter(_mitarbeiterkind.AMAMKGeburtsdatum.GetValueOrDefault(), pLohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault());

                                            // Wenn Periodenende im Zeitraum für Kinderzulagen
                                            if (AOUCalculateDate.Between(pLohndatenKopf.Periode.AMAAPDatumBis, _mitarbeiterkind.AMAMKKinderZulagenStart!, _mitarbeiterkind.AMAMKKinderZulagenEnde!))
                                            {
                                                // The window bounds are stored on the child detail,
                                                // so the line records which allowance period
                                                // applied.
                                                _start = _mitarbeiterkind.AMAMKKinderZulagenStart!;
                                                _ende = _mitarbeiterkind.AMAMKKinderZulagenEnde!;

                                                // Kinderzulage
                                                if (_versicherungFAKAnsatz!.AMAVEFKinderZulageAnsatzArt == 1) // 1=Altersbezogen 2=Anzahl Kinder
                                                {
                                                    // Age-based rate: tier 2 applies only when it is
                                                    // active and the child has reached its minimum age;
                                                    // otherwise tier 1 applies. Example: with tier 2
                                                    // from age 12, a child aged 12 at the period end
                                                    // gets the tier 2 amount and wage type, and a child
                                                    // aged 11 gets tier 1.
                                                    if (_versicherungFAKAnsatz!.AMAVEFKinderZulage2Aktiv == true
                                                        && _alter >= _versicherungFAKAnsatz!.AMAVEFKinderZulage2AlterVon)
                                                    {
                                                        _betrag = _versicherungFAKAnsatz!.AMAVEFKinderZulage2Betrag;
                                                        _lohnArtNr = _versicherungFAKAnsatz!.AMAVEFKinderZulage2LANr;
                                                    }
                                                    else
                                                    {
                                                        _betrag = _versicherungFAKAnsatz!.AMAVEFKinderZulage1Betrag;
                                                        _lohnArtNr = _versicherungFAKAnsatz!.AMAVEFKinderZulage1LANr;
                                                    }
                                                }
                                                else
                                                {
                                                    // Count-based rate: the children counted up to
                                                    // AMAVEFKinderZulage1AnzahlBis get tier 1, and every
                                                    // later one gets tier 2. Example: with a limit of 2,
                                                    // the third child reaching this branch gets tier 2.
                                                    _anzFAKZulage++;

                                                    if (_anzFAKZulage <= _versicherungFAKAnsatz!.AMAVEFKinderZulage1AnzahlBis)
                                                    {
                                                        _betrag = _versicherungFAKAnsatz!.AMAVEFKinderZulage1Betrag;
                                                        _lohnArtNr = _versicherungFAKAnsatz!.AMAVEFKinderZulage1LANr;
                                                    }
                                                    else
                                                    {
                                                        _betrag = _versicherungFAKAnsatz!.AMAVEFKinderZulage2Betrag;
                                                        _lohnArtNr = _versicherungFAKAnsatz!.AMAVEFKinderZulage2LANr;
                                                    }
                                                }

                                                // Mode 2 replaces only the amount with the child's
                                                // preset value; the wage type number still comes
                                                // from the rate table.
                                                if (_mitarbeiterkind.AMAMKZulageModus == 2)
                                                {
                                                    _betrag = _mitarbeiterkind.AMAMKZulageWert;
                                                }
                                            }
                                            // Ausbildungszulage
                                            else if (AOUCalculateDate.Between(pLohndatenKopf.Periode.AMAAPDatumBis, _mitarbeiterkind.AMAMKAusbildungsZulagenStart!, _mitarbeiterkind.AMAMKAusbildungsZulagenEnde!))
                                            {
                                                // This is reached only when the period end lies
                                                // outside the child allowance window, so a child in
                                                // both windows gets the child allowance only.
                                                _start = _mitarbeiterkind.AMAMKAusbildungsZulagenStart!;
                                                _ende = _mitarbeiterkind.AMAMKAusbildungsZulagenEnde!;

                                                // Ausbildungszulage
                                                if (_versicherungFAKAnsatz!.AMAVEFAusbildungsZulageAnsatzArt == 1)
                                                {
                                                    // Same age-based tier choice as for the child
                                                    // allowance, using the training allowance fields.
                                                    if (_versicherungFAKAnsatz!.AMAVEFAusbildungsZulage2Aktiv == true
                                                        && _alter >= _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage2AlterVon)
                                                    {
                                                        _betrag = _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage2Betrag;
                                                        _lohnArtNr = _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage2LANr;
                                                    }
                                                    else
                                                    {
                                                        _betrag = _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage1Betrag;
                                                        _lohnArtNr = _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage1LANr;
                                                    }
                                                }
                                                else
                                                {
                                                    // Training children are counted apart from child
                                                    // allowances, so AMAVEFAusbildungsZulage1AnzahlBis
                                                    // limits training children alone.
                                                    _anzFAKAusbildung++;

                                                    if (_anzFAKAusbildung <= _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage1AnzahlBis)
                                                    {
                                                        _betrag = _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage1Betrag;
                                                        _lohnArtNr = _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage1LANr;
                                                    }
                                                    else
                                                    {
                                                        _betrag = _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage2Betrag;
                                                        _lohnArtNr = _versicherungFAKAnsatz!.AMAVEFAusbildungsZulage2LANr;
                                                    }
                                                }

                                                // The preset training amount is governed by its own
                                                // mode field, while the gate above uses
                                                // AMAMKZulageModus.
                                                if (_mitarbeiterkind.AMAMKZulageModusAusbildung == 2)
                                                {
                                                    _betrag = _mitarbeiterkind.AMAMKZulageWertAusbildung;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Once the calculation is aborted, no child in mode 1 or 2
                                        // gets a line.
                                        _abortKind = true;
                                    }
                                }
                                else
                                {
                                    _betrag = decimal.Zero;
                                    _abortKind = true;
                                }

                                if (!_abortKind)
                                {
                                    // No line is written when no wage type number was set, for
                                    // example when neither window contains the period end or the
                                    // header has no period. The same holds when the rate table
                                    // gives wage type number 0.
                                    if (!_lohnArtNr.HasValue)
                                    {
                                        _abortKind = true;
                                    }
                                    else
                                    {
                                        if (_lohnArtNr == 0)
                                        {
                                            _abortKind = true;
                                        }
                                    }
                                }


                                if (!_abortKind)
                                {
                                    // In a normal run, an existing line with this wage type number
                                    // as counted by CheckExist marks the allowance as already
                                    // paid; every other run type always does. Such lines are still
                                    // written, but with amount zero.
                                    if (pLohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                    {
                                        int _anzLohnart = AMADBLOLohndatenLA.CheckExist(pContextMandantLohn, pLohndatenKopf, pLohndatenMitarbeiter, pMitarbeiter.AMAMIMitarbeiterID, _lohnArtNr!.Value);

                                        if (_anzLohnart > 0)
                                        {
                                            _FAKErmittelnDoppelt = true;
                                        }
                                    }
                                    else
                                    {
                                        _FAKErmittelnDoppelt = true;
                                    }
                                }


                                if (!_abortKind)
                                {
                                    // The new line's run fields come from pLohndatenKopf and its
                                    // employee ID from pMitarbeiter; it also links back to
                                    // pLohndatenMitarbeiter.
                                    _fakLohnZeile = new AMAMOLOLohndatenLA();

                                    _fakLohnZeile.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                                    _fakLohnZeile.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                                    _fakLohnZeile.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                                    _fakLohnZeile.AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID;
                                    _fakLohnZeile.AMALALohnartNr = _lohnArtNr!.Value;
                                    _fakLohnZeile.LohndatenMitarbeiter = pLohndatenMitarbeiter;
                                    // The wage type is loaded for the line's year. When found, its
                                    // kind is copied; otherwise the line keeps the default kind.
                                    _fakLohnZeile.Lohnart = GetLohnart(pContextMandantLohn, _fakLohnZeile.AMAKJJahr, _lohnArtNr.Value);

                                    if (_fakLohnZeile.Lohnart != null)
                                    {
                                        _fakLohnZeile.AMALALohnartTyp = _fakLohnZeile.Lohnart.AMALALohnartTyp;
                                    }

                                    _fakLohnZeile.AMALLMengeBasis = null; // Kein Text, Kein Mengenwert hinterlegen
                                    _fakLohnZeile.AMALLAnsatz = null;

                                    // A duplicate payout keeps the line and its child detail but
                                    // sets the amount to zero, so the child still appears in the
                                    // details.
                                    if (_FAKErmittelnDoppelt)
                                    {
                                        _fakLohnZeile.AMALLBetrag = decimal.Zero; // Betrag Null setzen
                                    }
                                    else
                                    {
                                        _fakLohnZeile.AMALLBetrag = _betrag;           // Berechneter Kinder/Ausbildungszulagen Betrag einsetzen
                                    }

                                    // Each child adds one detail recording the child ID, the
                                    // amount and the window that applied. DetailTyp is set to 1
                                    // and DetailObjekt holds this child record; the pro-rata step
                                    // below casts every DetailObjekt to this child type.
                                    AMAMOLOLohndatenLAKind _lohndatenKind = new AMAMOLOLohndatenLAKind();

                                    _lohndatenKind.AMAKJJahr = _fakLohnZeile.AMAKJJahr;
                                    _lohndatenKind.AMAAPPeriodeID = _fakLohnZeile.AMAAPPeriodeID;
                                    _lohndatenKind.AMALKLaufNr = _fakLohnZeile.AMALKLaufNr;
                                    _lohndatenKind.AMAMIMitarbeiterID = _fakLohnZeile.AMAMIMitarbeiterID;
                                    _lohndatenKind.AMALALohnartNr = _fakLohnZeile.AMALALohnartNr;
                                    _lohndatenKind.AMAMKKindID = _mitarbeiterkind.AMAMKKindID;

                                    _lohndatenKind.AMALKBetrag = _fakLohnZeile.AMALLBetrag;
                                    _lohndatenKind.AMALKZulagenStart = _start;
                                    _lohndatenKind.AMALKZulagenEnde = _ende;

                                    AMAMOLohndatenLADetail _lohdatenLADetail = new AMAMOLohndatenLADetail();

                                    _lohdatenLADetail.DetailTyp = 1;
                                    _lohdatenLADetail.DetailObjekt = _lohndatenKind;

                                    if (_FAKErmittelnDoppelt)
                                    {
                                        _lohdatenLADetail.Betrag = decimal.Zero;
                                    }
                                    else
                                    {
                                        _lohdatenLADetail.Betrag = _lohndatenKind.AMALKBetrag;
                                    }

                                    _lohdatenLADetail.Bezeichnung = String.Empty;


                                    if (_fakLohnZeile.ListLADetail == null)
                                    {
                                        _fakLohnZeile.ListLADetail = new System.Collections.ObjectModel.ObservableCollection<AMAMOLohndatenLADetail>();
                                    }

                                    // Lines are merged by wage type number. The first child with a
                                    // number adds the line, and each further child adds its detail
                                    // to that line and its amount to the line total. Example: two
                                    // children with 200 each under the same number give one line
                                    // of 400 with two details.
                                    int _index = _listResult.FindIndex(x => x.AMALALohnartNr == _fakLohnZeile.AMALALohnartNr);

                                    if (_index < 0)
                                    {
                                        _fakLohnZeile.ListLADetail.Add(_lohdatenLADetail);

                                        _listResult.Add(_fakLohnZeile);
                                    }
                                    else
                                    {
                                        _listResult[_index].ListLADetail!.Add(_lohdatenLADetail);

                                        // If the new line's amount is null, the total becomes null
                                        // as well, since nullable decimal addition yields null.
                                        _listResult[_index].AMALLBetrag = _listResult[_index].AMALLBetrag.GetValueOrDefault() + _fakLohnZeile.AMALLBetrag;
                                    }
                                }
                            }
                        }
                    }
                }

                // Kinderzulagen berechnen
                if (_listResult != null
                    && _versicherung != null)
                {
                    // Proration runs only when the FAK insurance has this flag set. _versicherung
                    // is null whenever the lookups stopped before loading it, and then the full
                    // amounts are kept.
                    if (_versicherung.AMAVEFAKZulageProRataBerechnen == true)
                    {
                        decimal _summeKZ = decimal.Zero;

                        // Each line's amount is rebuilt from its details, so the line total equals
                        // the sum of the prorated child amounts.
                        for (int j = 0; j < _listResult.Count; j++)
                        {
                            if (_listResult[j].ListLADetail != null)
                            {
                                _summeKZ = decimal.Zero;

                                for (int i = 0; i < _listResult[j].ListLADetail!.Count; i++)
                                {

                                    AMAMOLOLohndatenLAKind _itemKind = new AMAMOLOLohndatenLAKind();

                                    _itemKind = (AMAMOLOLohndatenLAKind)_listResult[j].ListLADetail![i].DetailObjekt!;


                                    decimal? _betragKind = _itemKind.AMALKBetrag;

                                    // Each child amount is prorated and rounded separately before
                                    // summing, so the line total is a sum of rounded child
                                    // amounts.
                                    decimal _FAKErmitteltProRata = CalcFAKProRata(pContextMandantLohn, pLohndatenKopf, pLohndatenMitarbeiter, pMitarbeiter, _betragKind.GetValueOrDefault(), true);

                                    // The child record and its detail are both updated, so they
                                    // agree with the new line amount.
                                    _itemKind.AMALKBetrag = _FAKErmitteltProRata;

                                    _listResult[j].ListLADetail![i].DetailObjekt = _itemKind;
                                    _listResult[j].ListLADetail![i].Betrag = _FAKErmitteltProRata;

                                    _summeKZ += _FAKErmitteltProRata;
                                }

                                _listResult[j].AMALLBetrag = _summeKZ;
                            }
                        }
                    }
                }
            }
            catch (Exception _err)
            {
                // Failures are logged and passed on, so no allowance goes missing without an
                // error for the caller.
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(),false,"");
                throw;
            }

            return _listResult;
        }

        /// <summary>
        /// Counts children whose child allowance window contains the period end date. Without a
        /// header or period it returns 0; on error it logs and returns the count reached so far.
        /// </summary>
        static int GetAnzahlKinderZulagen(AMAMOLOLohndatenKopf pLohndatenKopf, List<AMAMOLOMitarbeiterKind> pListMitarbeiterKind)
        {
            int _anzahlKind = 0;

            try
            {
                if (pLohndatenKopf != null && pLohndatenKopf.Periode != null)
                {
                    foreach (var _kind in pListMitarbeiterKind)
                    {
                        // FNK aktiv
                        if (AOUCalculateDate.Between(pLohndatenKopf.Periode.AMAAPDatumBis, _kind.AMAMKKinderZulagenStart!, _kind.AMAMKKinderZulagenEnde!))
                        {
                            _anzahlKind++;
                        }
                    }
                }
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(),false,"");
            }

            return _anzahlKind;
        }

        /// <summary>
        /// Same count as GetAnzahlKinderZulagen, but for the training allowance window.
        /// </summary>
        static int GetAnzahlKinderAusbildungsZulagen(AMAMOLOLohndatenKopf pLohndatenKopf, List<AMAMOLOMitarbeiterKind> pListMitarbeiterKind)
        {
            int _anzahlKind = 0;

            try
            {
                if (pLohndatenKopf != null && pLohndatenKopf.Periode != null)
                {
                    foreach (var _kind in pListMitarbeiterKind)
                    {
                        // FAK aktiv
                        if (AOUCalculateDate.Between(pLohndatenKopf.Periode.AMAAPDatumBis, _kind.AMAMKAusbildungsZulagenStart!, _kind.AMAMKAusbildungsZulagenEnde!))
                        {
                            _anzahlKind++;
                        }
                    }
                }
            }
            catch (Exception _err)
            {
                AALGlobalLog.Write(TraceLevel.Error, _err.GetBaseException().ToString(),false,"");
            }

            return _anzahlKind;
        }

        /// <summary>
        /// Scales an allowance to the days the employee was employed within the period, on a 30-day
        /// month, and rounds the result when pRunden is set.
        /// </summary>
        static decimal CalcFAKProRata(
            AOMandantLohnContextCore pContextMandantLohn
           ,AMAMOLOLohndatenKopf pLohndatenKopf
           ,AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter
           ,AMAMOLOMitarbeiter pMitarbeiter
           ,decimal pBetrag
           ,bool pRunden)
        {
            decimal _AMAFBetrag = pBetrag;
            AMAMOLOMitarbeiterEinAustritt? _einAustritt = null;

            DateTime _datum;
            int _ersterTag = 0;
            int _letzterTag = 0;

            // A zero amount, a missing header or a missing employee skips proration; the amount is
            // then only rounded.
            if (pLohndatenKopf != null
                && pMitarbeiter != null
                && pBetrag != decimal.Zero
                )
            {
                // The entry/exit record is looked up by employee ID and the entry/exit ID of the
                // payroll data, using 0 when that ID is null. Without a record the full amount is
                // kept.
                _einAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault() });

                if (_einAustritt != null)
                {
                    // The counted span starts at the later of the entry date and the period start.
                    if (_einAustritt.AMAAEDatumEintritt.GetValueOrDefault() > pLohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault())
                    {
                        _datum = _einAustritt.AMAAEDatumEintritt.GetValueOrDefault();
                    }
                    else
                    {
                        _datum = pLohndatenKopf.Periode.AMAAPDatumVon.GetValueOrDefault();
                    }

                    int _monatErsterTag = _datum.Month;

                    _ersterTag = _datum.Day;

                    // Day numbers are passed through SetDayTo30 together with their month before
                    // the days are counted, matching the 30-day wage month used below.
                    _ersterTag = AOUCalculateDate.SetDayTo30(_monatErsterTag, _ersterTag);


                    // The span ends at the exit date when it lies before the period end, otherwise
                    // at the period end.
                    if (_einAustritt.AMAAEDatumAustritt != null
                        && _einAustritt.AMAAEDatumAustritt! < pLohndatenKopf.Periode.AMAAPDatumBis)
                    {
                        _datum = _einAustritt.AMAAEDatumAustritt!.Value;
                    }
                    else
                    {
                        _datum = pLohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault();
                    }

                    int _monatLetzterTag = _datum.Month;

                    _letzterTag = _datum.Day;

                    _letzterTag = AOUCalculateDate.SetDayTo30(_monatLetzterTag, _letzterTag);

                    // Days are counted including both ends. Example: if the adjusted first and
                    // last days are 16 and 30, an amount of 300 becomes (30 - 16 + 1) * (300 / 30)
                    // = 15 * 10 = 150. The division comes first, so the result can carry many
                    // decimal places until it is rounded.
                    _AMAFBetrag = (_letzterTag - _ersterTag + 1) * (pBetrag / 30);               // Lohnmonat 30 Tage
                }
            }

            if (pRunden)
            {
                // Rounding is applied even when proration was skipped, so an unprorated amount is
                // rounded too.
                _AMAFBetrag = AOUTools.Rundung(_AMAFBetrag);
            }

            return _AMAFBetrag;
        }
    }
}
