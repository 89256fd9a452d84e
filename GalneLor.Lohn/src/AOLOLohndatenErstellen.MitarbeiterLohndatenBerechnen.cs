/*
 * Builds one employee's payroll for a run as a fixed chain of steps. First it sets the calculation
 * window from the entry and exit dates, the run type and the header year, and gathers the working
 * list of wage lines. Each later step receives that same growing list, and what it returns is
 * appended to it, so every step sees the lines added before it and the order of the calls matters.
 * At the end it adds total lines, copies memo texts, works out payouts, inserts every result list
 * and updates the employee record.
 */
#pragma warning disable CA1416

using System;
using System.Collections.Generic;
using GalneLor.Utilities;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using static GalneLor.Global.AALGlobalLohn;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Computes and stores one employee's payroll for the header's run and returns the computed
        /// lines, bases, insurance ceilings and payouts. It has two modes. If the caller passes no
        /// wage lines, the lines are collected from the database. If the caller does pass lines, as
        /// in a correction or second pass, those lines are used instead. Any exception is logged
        /// and rethrown, and the changes not yet saved are discarded. What was saved before the
        /// failure (the deleted QST corrections, the rows saved with the payouts) stays saved.
        /// </summary>
        public static AALStrukLohndatenBerechnung MitarbeiterLohndatenBerechnen(AOMandantLohnContextCore pContextMandantLohn, StructLohnabrechnungBerechnen pStructLohnabrechnungBerechnen)
        {
            // True when the caller passed its own wage lines. In that mode the FAK allowance, the
            // advance line and the advance balance update are skipped. The flag is also passed to
            // the UVGZ, KTG, BVG, QST and QST correction steps.
            bool _allesOderBestimmteLuL = false;
            // Mitarbeiter-Ein/Austritt berechnen
            DateTime? _lohnberechnungBis = null;
            // Together with the line above, this holds the calculation window. It starts from the
            // employee's entry and exit dates and is then clipped to a year. The same two values
            // go to the AHV, ALV, UVG, UVGZ, KTG, BVG and QST steps.
            DateTime? _lohnberechnungAb = null;
            // The object that is returned. If the header or the employee record is missing, it
            // goes back without any of its lists set by this method.
            AALStrukLohndatenBerechnung _structLohndatenBerechnung = new AALStrukLohndatenBerechnung();
            List<AMAMOLOLohndatenMitarbeiterVersicherung> _listMitarbeiterVersicherung = new List<AMAMOLOLohndatenMitarbeiterVersicherung>();
            List<AMAMOLOLohndatenLA> _listMitarbeiterLohndatenLA = new List<AMAMOLOLohndatenLA>();
            // Only filled in correction mode. It holds the caller's lines whose wage type is
            // SonstigeZulagen with calculation type 7, taken before those lines are filtered out.
            // The amounts of the generated benefit-in-kind lines are later compared against them.
            List<AMAMOLOLohndatenLA> _listMitarbeiterLohndatenLA_EingefuegteLohnarten = new List<AMAMOLOLohndatenLA>();
            List<AMAMOLOLohndatenQST> _listMitarbeiterLohndatenQST = new List<AMAMOLOLohndatenQST>();
            List<AMAMOLOLohndatenBasen> _listLohndatenBasen = new List<AMAMOLOLohndatenBasen>();
            // Stays null unless the run type is LohnzahlungNachAustritt. It is passed as is,
            // possibly null, to the AHV, ALV, UVG, UVGZ, KTG and QST steps.
            List<AMAMOLOLohndatenBasenNachAustritt> _listLohndatenBasenNachAustritt = null;
            List<AMAMOLOLohndatenVersicherungHL> _listLohndatenVersicherungHL = new List<AMAMOLOLohndatenVersicherungHL>();
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> _listLohndatenMitarbeiterAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
            // The combined payout list that is inserted: open advances first, then the regular
            // payouts. The returned struct gets only the regular payouts, not this combined list.
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> _listLohndatenMitarbeiterAuszahlungGesamt = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> _listLohndatenMitarbeiterAuszahlungVorschuesse = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
            // The three total lines are built one after another. Each one is added to the working
            // list before the next is computed, so total 2 sees total 1, and total 3 sees totals 1
            // and 2.
            AMAMOLOLohndatenLA _totalzeile1 = null;
            AMAMOLOLohndatenLA _totalzeile2 = null;
            AMAMOLOLohndatenLA _totalzeile3 = null;
            List<AMAMOLOLohndatenLA> _listFAKZulageLA = null;
            AMAMOLOLohndatenLA _vorschussLA = null;
            List<AMAMOLOLohndatenLA> _listGeldwerteLeistung = null;
            List<AMAMOLOLohndatenLA> _listFAKBeitragANundAG = null;
            AALStrukLohndatenBerechnung _structAHVBeitragBerechnen = null;
            // The AHV wage taken from the AHV step's result. Its only other reader is the FAK
            // contribution step, which therefore has to run after the AHV step.
            decimal? _ahvLohn = null;
            // Collects the AHV, ALV, ALVZ and UVG wages copied from the step results as those
            // steps run.
            AALStrukLohndatenBerechnungLohnBasis _structLohndatenBerechnungLohnBasis = new AALStrukLohndatenBerechnungLohnBasis();
            AALStrukLohndatenBerechnung _structALVBeitragBerechnen = null;
            AALStrukLohndatenBerechnung _structUVGNBUVAbzugBerechnen = null;
            AALStrukLohndatenBerechnung _structUVGZAbzugBerechnen = null;
            AALStrukLohndatenBerechnung _structKTGAbzugBerechnen = null;
            AALStrukLohndatenBerechnung _structBVGBeitragBerechnen = null;
            AALStrukLohndatenBerechnung _structQSTBeitragBerechnen = null;
            AALStrukLohndatenBerechnung _structQSTKorrekturBerechnen = null;
            try
            {
                // Both the header and the employee record are required. If either is null, nothing
                // is computed or written and the empty result object is returned.
                if (pStructLohnabrechnungBerechnen.LohndatenKopf != null && pStructLohnabrechnungBerechnen.LohndatenMitarbeiter != null)
                {
                    // When the call origin is 1, the four shared static lists imported from
                    // AALGlobalLohn are replaced with empty ones. This stops entries kept from an
                    // earlier call from being reused. Other call origins keep whatever those lists
                    // already hold.
                    if (pStructLohnabrechnungBerechnen.AufrufAus == 1)
                    {
                        // globale Listen zurücksetzen
                        MListLohnarten = new List<AMAMOLOLohnart>();
                        MListVersicherungen = new List<AMAMOLOVersicherung>();
                        MListVersicherungenDetail = new List<AMAMOLOVersicherungDetail>();
                        MListAbrechnungsPeriode = new List<AMAMOLOAbrechnungsPeriode>();
                    }
                    // Picks the mode. A null line list means the lines are gathered from the
                    // database. Any other list, even an empty one, puts the method in correction
                    // mode.
                    if (pStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenLA == null)
                    {
                        _allesOderBestimmteLuL = false;
                    }
                    else
                    {
                        _allesOderBestimmteLuL = true;
                    }
                    // Eintritt und Austritt-Definieren
                    if (pStructLohnabrechnungBerechnen.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt) // nach Austritt
                    {
                        // Only after-exit runs load the employee's stored bases from after the
                        // exit. Other runs leave this list null.
                        _listLohndatenBasenNachAustritt = new List<AMAMOLOLohndatenBasenNachAustritt>(AMADBLOLohndatenBasenNachAustritt.SelectAll(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter));
                    }
                    // Eintritt und Austritt-Definieren
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Mitarbeiter: {pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMAMIMitarbeiterID.ToString()}   ==>  Start Mitarbeiter Ein/Austritt", false);
                    if (pStructLohnabrechnungBerechnen.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt) // nach Austritt
                    {
                        // After-exit run: the window runs from entry to exit. If the entry falls
                        // in an earlier year than the exit, it moves to January 1 of the exit
                        // year. Example: entry 2018-03-01 and exit 2023-06-30 give a window from
                        // 2023-01-01 to 2023-06-30. Here the header year plays no part.
                        _lohnberechnungAb = pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMALMEintritt;
                        _lohnberechnungBis = pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMALMAustritt;
                        // prüfen ob Eintritt im gleichen Jahr wie Austritt (z.B. wie BVG-Abzüge)
                        int _austrittJahr = new DateTimeOffset(_lohnberechnungBis.GetValueOrDefault()).Year;
                        if (_lohnberechnungAb.GetValueOrDefault().Year < _austrittJahr)
                        {
                            _lohnberechnungAb = new DateTime(_austrittJahr, 1, 1);
                        }
                    }
                    else
                    {
                        // Normal run: the window is clipped to the header year. Example with
                        // header year 2023: entry 2015-08-01 and no exit give 2023-01-01 to
                        // 2023-12-31. Entry 2023-04-15 and exit 2024-02-29 give 2023-04-15 to
                        // 2023-12-31. A missing entry counts as year 1, so the start becomes
                        // January 1 of the header year.
                        _lohnberechnungAb = pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMALMEintritt;
                        _lohnberechnungBis = pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMALMAustritt;
                        if (_lohnberechnungAb.GetValueOrDefault().Year < pStructLohnabrechnungBerechnen.LohndatenKopf.AMAKJJahr)
                        {
                            _lohnberechnungAb = new DateTime(pStructLohnabrechnungBerechnen.LohndatenKopf.AMAKJJahr, 1, 1);
                        }
                        if (_lohnberechnungBis != null)
                        {
                            if (new DateTimeOffset(_lohnberechnungBis.GetValueOrDefault()).Year > pStructLohnabrechnungBerechnen.LohndatenKopf.AMAKJJahr)
                            {
                                _lohnberechnungBis = new DateTime(pStructLohnabrechnungBerechnen.LohndatenKopf.AMAKJJahr, 12, 31);
                            }
                        }
                        else
                        {
                            _lohnberechnungBis = new DateTime(pStructLohnabrechnungBerechnen.LohndatenKopf.AMAKJJahr, 12, 31);
                        }
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter Ein/Austritt", false);
                    // Mitarbeiter-Ein/Austritt berechnen
                    // Mitarbeiter-Lohnarten nachführen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohnarten zusammenfügen Ein/Austritt", false);
                    if (_allesOderBestimmteLuL == false)
                    {
                        // Gathers the lines for the header and the employee from the database. The
                        // steps below add to the list that is returned here.
                        _listMitarbeiterLohndatenLA = MitarbeiterLohnartenZusammenSuchen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter);
                    }
                    else
                    {
                        // Only the list object is copied; the line objects are shared with the
                        // caller. Field changes made to them later, such as new amounts, are
                        // therefore visible through the caller's list as well.
                        List<AMAMOLOLohndatenLA> _listTemp = new List<AMAMOLOLohndatenLA>(pStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenLA);
                        // alle Einmalzulagen finden, welche zu Total 5 oder 6 gehören für zweiten Durchgang hinzufügen
                        _listMitarbeiterLohndatenLA_EingefuegteLohnarten = new List<AMAMOLOLohndatenLA>(pStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenLA.Where(w => w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen && w.Lohnart.AMALABerechnungsTyp == 7));
                        _listMitarbeiterLohndatenLA = EingefuegteLohnartenEntfernen(_listTemp);
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohnarten zusammenfügen Ein/Austritt", false);
                    // Mitarbeiter-Lohnarten nachführen
                    // nur einmalige QST-Korrekturen löschen, welche nachher automatisch wieder generiert werden
                    // nur beim ersten Lauf (nachher auch nichtmehr Nötig)
                    if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == true)
                    {
                        if (pStructLohnabrechnungBerechnen.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt) // nach Austritt
                        {
                            // The QST corrections are deleted only when QST is active for the
                            // client, the run is an after-exit run and the employee's entitlement
                            // type is 10. The flag is not checked, so this also happens in
                            // correction mode. The deletion is saved at once, apart from the
                            // inserts further down.
                            if (pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 10) // alle im Lohnlauf berechnen
                            {
                                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start automatisch eingefügte QST-Korrekturen löschen", false);
                                AMADBLOQSTKorrektur.Loeschen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter);
                                pContextMandantLohn.SaveChanges();
                                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende automatisch eingefügte QST-Korrekturen löschen", false);
                            }
                        }
                    }
                    // Mitarbeiter-Versicherungen lesen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Versicherungen lesen", false);
                    // The employee's insurances are read once. The same list goes to the FAK
                    // allowance, AHV, ALV, FAK contribution, UVG, UVGZ, KTG and BVG steps.
                    _listMitarbeiterVersicherung = new List<AMAMOLOLohndatenMitarbeiterVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAll(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter));
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Versicherungen lesen", false);
                    // Mitarbeiter-FAK Zulage berechnen
                    if (_allesOderBestimmteLuL == false)
                    {
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-FAK", false);
                        // Only in collecting mode. The returned allowance lines are appended
                        // before the predefined variables and the hourly wage are worked out, so
                        // those steps see them.
                        _listFAKZulageLA = LohndatenFAKZulageErmittelnNEU(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.Mitarbeiter, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterVersicherung, _listMitarbeiterLohndatenLA);
                        if (_listFAKZulageLA != null && _listFAKZulageLA.Count > 0)
                        {
                            _listMitarbeiterLohndatenLA.AddRange(_listFAKZulageLA);
                        }
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-FAK", false);
                    }
                    // Mitarbeiter-Vordefiniert Programmvariablen berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Vordefiniert Programmvariablen", false);
                    // This call returns nothing. Any effect it has comes through the objects
                    // passed to it, including the working list.
                    LohndatenVordefinierteVariable(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.Mitarbeiter, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Vordefiniert Programmvariablen", false);
                    // Mitarbeiter-Stundenlohn
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Stundenlohn", false);
                    // Runs in both modes. A null or empty result adds nothing.
                    var _listStundenlohnLA = LohndatenStundenlohn(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.Mitarbeiter, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA);
                    if (_listStundenlohnLA != null && _listStundenlohnLA.Count > 0)
                    {
                        _listMitarbeiterLohndatenLA.AddRange(_listStundenlohnLA);
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Stundenlohn", false);
                    // Mitarbeiter-Vorschuss berechnen
                    if (_allesOderBestimmteLuL == false)
                    {
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Vorschuss", false);
                        // Only in collecting mode. The caller's open advances give at most one
                        // line, which is added when it is not null.
                        _vorschussLA = LohndatenVorschussErmitteln(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.Mitarbeiter, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, pStructLohnabrechnungBerechnen.MitarbeiterOffeneVorschuss);
                        if (_vorschussLA != null)
                        {
                            _listMitarbeiterLohndatenLA.Add(_vorschussLA);
                        }
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Vorschuss", false);
                    }
                    // Mitarbeiter-Geldwerte Leistung berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Geldwerte Leistung", false);
                    // In collecting mode the returned lines are simply appended. In correction
                    // mode their amounts may first be replaced, as shown below.
                    _listGeldwerteLeistung = LohndatenGeldwerteLeistungen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA);
                    if (_listGeldwerteLeistung != null && _listGeldwerteLeistung.Count > 0)
                    {
                        if (_allesOderBestimmteLuL == false)
                        {
                            _listMitarbeiterLohndatenLA.AddRange(_listGeldwerteLeistung);
                        }
                        else
                        {
                            if (_listMitarbeiterLohndatenLA_EingefuegteLohnarten != null && _listMitarbeiterLohndatenLA_EingefuegteLohnarten.Count > 0)
                            {
                                // falls bereits in berechneter Lohnart enthalten, die bereits bestehenden zuerst entfernen
                                foreach (var _item in _listGeldwerteLeistung)
                                {
                                    // In correction mode each generated line is matched with the
                                    // first kept SonstigeZulagen line that has the same wage type
                                    // number. Only a match is compared against the old lines, and
                                    // only when an old list was passed and is not empty.
                                    AMAMOLOLohndatenLA? _findLA = _listMitarbeiterLohndatenLA_EingefuegteLohnarten.Where(w => w.AMALALohnartNr == _item.AMALALohnartNr).FirstOrDefault();
                                    if (_findLA != null)
                                    {
                                        if (pStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenLAALT != null)
                                        {
                                            if (pStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenLAALT.Count > 0)
                                            {
                                                // The old lines taken are those whose
                                                // payout-relevant wage type number equals the
                                                // matched number. Their summed amount is compared
                                                // with the matched amount by absolute value, and
                                                // nulls count as 0. Example: old sum -150 and
                                                // matched 200 differ, so the generated line takes
                                                // 200. Old sum -200 and matched 200 are equal, so it
                                                // keeps its own amount.
                                                if (Math.Abs(pStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenLAALT.Where(w => w.Lohnart.AMALAAuszahlungsrelevantLANr == _findLA.AMALALohnartNr).Sum(s => s.AMALLBetrag).GetValueOrDefault()) != Math.Abs(_findLA.AMALLBetrag.GetValueOrDefault()))
                                                {
                                                    _item.AMALLBetrag = _findLA.AMALLBetrag;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The generated lines are appended whether or not their amount was
                            // replaced.
                            _listMitarbeiterLohndatenLA.AddRange(_listGeldwerteLeistung);
                        }
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Geldwerte Leistung", false);
                    // Mitarbeiter-13. Monatslohn berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-13. Monatslohn", false);
                    // Runs in both modes and sees every line gathered so far, including the FAK,
                    // hourly wage, advance and benefit-in-kind lines.
                    var _listMitarbeiterLGLALohndaten13Monatslohn = Lohndaten13Monatslohn(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.Mitarbeiter, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA);
                    if (_listMitarbeiterLGLALohndaten13Monatslohn != null && _listMitarbeiterLGLALohndaten13Monatslohn.Count > 0)
                    {
                        _listMitarbeiterLohndatenLA.AddRange(_listMitarbeiterLGLALohndaten13Monatslohn);
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-13. Monatslohn", false);
                    // Mitarbeiter-AHV berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-AHV", false);
                    // The first of the insurance steps. It returns lines, bases and, when present,
                    // the AHV/ALV obligation that is written back to the employee later. Its AHV
                    // wage is copied into the wage basis and into _ahvLohn.
                    _structAHVBeitragBerechnen = LohndatenAHVBeitragBerechnen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterVersicherung, _listMitarbeiterLohndatenLA, _listLohndatenBasenNachAustritt, _lohnberechnungAb, _lohnberechnungBis);
                    _structLohndatenBerechnungLohnBasis.AHVLohn = _structAHVBeitragBerechnen.LohndatenBerechnungLohnBasis.AHVLohn;
                    _ahvLohn = _structAHVBeitragBerechnen.LohndatenBerechnungLohnBasis.AHVLohn;
                    if (_structAHVBeitragBerechnen != null && _structAHVBeitragBerechnen.ListLohndatenLA != null && _structAHVBeitragBerechnen.ListLohndatenLA.Count > 0)
                    {
                        _listMitarbeiterLohndatenLA.AddRange(_structAHVBeitragBerechnen.ListLohndatenLA);
                    }
                    if (_structAHVBeitragBerechnen != null && _structAHVBeitragBerechnen.ListLohndatenBasen != null && _structAHVBeitragBerechnen.ListLohndatenBasen.Count > 0)
                    {
                        _listLohndatenBasen.AddRange(_structAHVBeitragBerechnen.ListLohndatenBasen);
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-AHV", false);
                    // Mitarbeiter-ALV/ALVZ berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-ALV/ALVZ", false);
                    // Runs after the AHV step, so the working list it receives already holds the
                    // AHV lines. Besides lines and bases it returns insurance ceilings, and its
                    // ALV and ALVZ wages go into the wage basis.
                    _structALVBeitragBerechnen = LohndatenALVBeitragBerechnen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterVersicherung, _listMitarbeiterLohndatenLA, _listLohndatenBasenNachAustritt, _lohnberechnungAb, _lohnberechnungBis);
                    _structLohndatenBerechnungLohnBasis.ALVLohn = _structALVBeitragBerechnen.LohndatenBerechnungLohnBasis.ALVLohn;
                    _structLohndatenBerechnungLohnBasis.ALVZLohn = _structALVBeitragBerechnen.LohndatenBerechnungLohnBasis.ALVZLohn;
                    if (_structALVBeitragBerechnen != null && _structALVBeitragBerechnen.ListLohndatenLA != null && _structALVBeitragBerechnen.ListLohndatenLA.Count > 0)
                    {
                        _listMitarbeiterLohndatenLA.AddRange(_structALVBeitragBerechnen.ListLohndatenLA);
                    }
                    if (_structALVBeitragBerechnen != null && _structALVBeitragBerechnen.ListLohndatenBasen != null && _structALVBeitragBerechnen.ListLohndatenBasen.Count > 0)
                    {
                        _listLohndatenBasen.AddRange(_structALVBeitragBerechnen.ListLohndatenBasen);
                    }
                    if (_structALVBeitragBerechnen != null && _structALVBeitragBerechnen.ListLohndatenVersicherungHL != null && _structALVBeitragBerechnen.ListLohndatenVersicherungHL.Count > 0)
                    {
                        _listLohndatenVersicherungHL.AddRange(_structALVBeitragBerechnen.ListLohndatenVersicherungHL);
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-ALV/ALVZ", false);
                    // Mitarbeiter-FAK Arbeitnehmer-Beitrag berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-FAK-Arbeitnehmer-Beitrag", false);
                    // Needs _ahvLohn, which the AHV step sets, so it must stay after that step.
                    // Its lines are appended like those of the other steps.
                    _listFAKBeitragANundAG = LohndatenFAKBeitragANundAGErmitteln(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.Mitarbeiter, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterVersicherung, _listMitarbeiterLohndatenLA, _ahvLohn);
                    if (_listFAKBeitragANundAG != null && _listFAKBeitragANundAG.Count > 0)
                    {
                        _listMitarbeiterLohndatenLA.AddRange(_listFAKBeitragANundAG);
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-FAK-Arbeitnehmer-Beitrag", false);
                    // Mitarbeiter-UVG-NBU-Abzug berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-UVG", false);
                    // Adds lines, bases and ceilings. Its UVG wage goes into the wage basis.
                    _structUVGNBUVAbzugBerechnen = LohndatenUVGNBUVAbzugBerechnen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterVersicherung, _listMitarbeiterLohndatenLA, _listLohndatenBasenNachAustritt, _lohnberechnungAb, _lohnberechnungBis);
                    _structLohndatenBerechnungLohnBasis.UVGLohn = _structUVGNBUVAbzugBerechnen.LohndatenBerechnungLohnBasis.UVGLohn;
                    if (_structUVGNBUVAbzugBerechnen != null && _structUVGNBUVAbzugBerechnen.ListLohndatenLA != null && _structUVGNBUVAbzugBerechnen.ListLohndatenLA.Count > 0)
                    {
                        _listMitarbeiterLohndatenLA.AddRange(_structUVGNBUVAbzugBerechnen.ListLohndatenLA);
                    }
                    if (_structUVGNBUVAbzugBerechnen != null && _structUVGNBUVAbzugBerechnen.ListLohndatenBasen != null && _structUVGNBUVAbzugBerechnen.ListLohndatenBasen.Count > 0)
                    {
                        _listLohndatenBasen.AddRange(_structUVGNBUVAbzugBerechnen.ListLohndatenBasen);
                    }
                    if (_structUVGNBUVAbzugBerechnen != null && _structUVGNBUVAbzugBerechnen.ListLohndatenVersicherungHL != null && _structUVGNBUVAbzugBerechnen.ListLohndatenVersicherungHL.Count > 0)
                    {
                        _listLohndatenVersicherungHL.AddRange(_structUVGNBUVAbzugBerechnen.ListLohndatenVersicherungHL);
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-UVG", false);
                    // Mitarbeiter-UVGZ-Zusatzversicherungsabzug berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-UVGZ", false);
                    // Gets the mode flag on top of the usual arguments. Its lines, bases and
                    // ceilings are appended in that order of lists.
                    _structUVGZAbzugBerechnen = LohndatenUVGZAbzugBerechnen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterVersicherung, _listMitarbeiterLohndatenLA, _listLohndatenBasenNachAustritt, _lohnberechnungAb, _lohnberechnungBis, _allesOderBestimmteLuL);
                    if (_structUVGZAbzugBerechnen != null && _structUVGZAbzugBerechnen.ListLohndatenLA != null && _structUVGZAbzugBerechnen.ListLohndatenLA.Count > 0)
                    {
                        _listMitarbeiterLohndatenLA.AddRange(_structUVGZAbzugBerechnen.ListLohndatenLA);
                    }
                    if (_structUVGZAbzugBerechnen != null && _structUVGZAbzugBerechnen.ListLohndatenBasen != null && _structUVGZAbzugBerechnen.ListLohndatenBasen.Count > 0)
                    {
                        _listLohndatenBasen.AddRange(_structUVGZAbzugBerechnen.ListLohndatenBasen);
                    }
                    if (_structUVGZAbzugBerechnen != null && _structUVGZAbzugBerechnen.ListLohndatenVersicherungHL != null && _structUVGZAbzugBerechnen.ListLohndatenVersicherungHL.Count > 0)
                    {
                        _listLohndatenVersicherungHL.AddRange(_structUVGZAbzugBerechnen.ListLohndatenVersicherungHL);
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-UVGZ", false);
                    // Mitarbeiter-KTG-Abzug berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-KTG", false);
                    // Same pattern as UVGZ: the flag is passed in, and the lines, bases and
                    // ceilings are appended.
                    _structKTGAbzugBerechnen = LohndatenKTGAbzugBerechnen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterVersicherung, _listMitarbeiterLohndatenLA, _listLohndatenBasenNachAustritt, _lohnberechnungAb, _lohnberechnungBis, _allesOderBestimmteLuL);
                    if (_structKTGAbzugBerechnen != null && _structKTGAbzugBerechnen.ListLohndatenLA != null && _structKTGAbzugBerechnen.ListLohndatenLA.Count > 0)
                    {
                        _listMitarbeiterLohndatenLA.AddRange(_structKTGAbzugBerechnen.ListLohndatenLA);
                    }
                    if (_structKTGAbzugBerechnen != null && _structKTGAbzugBerechnen.ListLohndatenBasen != null && _structKTGAbzugBerechnen.ListLohndatenBasen.Count > 0)
                    {
                        _listLohndatenBasen.AddRange(_structKTGAbzugBerechnen.ListLohndatenBasen);
                    }
                    if (_structKTGAbzugBerechnen != null && _structKTGAbzugBerechnen.ListLohndatenVersicherungHL != null && _structKTGAbzugBerechnen.ListLohndatenVersicherungHL.Count > 0)
                    {
                        _listLohndatenVersicherungHL.AddRange(_structKTGAbzugBerechnen.ListLohndatenVersicherungHL);
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-KTG", false);
                    // Mitarbeiter-BVG-Abzug berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-BVG", false);
                    // Skipped when the employee is marked as not subject to BVG. In that case no
                    // BVG lines or bases are added. This step does not get the bases from after
                    // the exit.
                    if (pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMALMNichtBVGUnterstellt == false)
                    {
                        _structBVGBeitragBerechnen = LohndatenBVGBeitragBerechnen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterVersicherung, _listMitarbeiterLohndatenLA, _lohnberechnungAb, _lohnberechnungBis, _allesOderBestimmteLuL);
                        if (_structBVGBeitragBerechnen != null && _structBVGBeitragBerechnen.ListLohndatenLA != null && _structBVGBeitragBerechnen.ListLohndatenLA.Count > 0)
                        {
                            _listMitarbeiterLohndatenLA.AddRange(_structBVGBeitragBerechnen.ListLohndatenLA);
                        }
                        if (_structBVGBeitragBerechnen != null && _structBVGBeitragBerechnen.ListLohndatenBasen != null && _structBVGBeitragBerechnen.ListLohndatenBasen.Count > 0)
                        {
                            _listLohndatenBasen.AddRange(_structBVGBeitragBerechnen.ListLohndatenBasen);
                        }
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-BVG", false);
                    // Mitarbeiter-QST-Abzug berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-QST-Abzug", false);
                    if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == true)
                    {
                        // The method is chosen by the global calendar year
                        // AALGlobal.GLLOKalenderJahr, not by the header year. Up to 2020 the older
                        // method takes separate arguments. Later years use the newer one through
                        // an input object.
                        if (AALGlobal.GLLOKalenderJahr <= 2020)
                        {
                            _structQSTBeitragBerechnen = LohndatenQSTBeitragBerechnen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, pStructLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage, _listMitarbeiterLohndatenLA, _listLohndatenBasenNachAustritt, _lohnberechnungAb, _lohnberechnungBis, _allesOderBestimmteLuL);
                        }
                        else
                        {
                            AALStrukINQSTBetragBerechnung _StructInQstBetragBerechnung = new AALStrukINQSTBetragBerechnung();
                            _StructInQstBetragBerechnung.LohndatenKopf = pStructLohnabrechnungBerechnen.LohndatenKopf;
                            _StructInQstBetragBerechnung.LohndatenMitarbeiter = pStructLohnabrechnungBerechnen.LohndatenMitarbeiter;
                            _StructInQstBetragBerechnung.ListQSTMitarbeiterAnzahlTage = pStructLohnabrechnungBerechnen.ListQSTMitarbeiterAnzahlTage;
                            // The working list itself is handed over, not a copy. The new method
                            // also gets the caller's QST corrections and the mode flag, which goes
                            // in as Korrektur.
                            _StructInQstBetragBerechnung.ListLohdatenLA = _listMitarbeiterLohndatenLA;
                            _StructInQstBetragBerechnung.ListMitarbeiterLohndatenBasenNachAustritt = _listLohndatenBasenNachAustritt;
                            _StructInQstBetragBerechnung.ListQSTKorrektur = pStructLohnabrechnungBerechnen.ListQSTKorrektur;
                            _StructInQstBetragBerechnung.Eintritt = _lohnberechnungAb;
                            _StructInQstBetragBerechnung.Austritt = _lohnberechnungBis;
                            _StructInQstBetragBerechnung.Korrektur = _allesOderBestimmteLuL;
                            _structQSTBeitragBerechnen = LohndatenQSTBeitragBerechnenNeu(pContextMandantLohn, _StructInQstBetragBerechnung);

                        }
                        // Only the QST step fills the QST record list that is inserted later. Its
                        // lines and bases are appended the same way as in the other steps.
                        if (_structQSTBeitragBerechnen != null && _structQSTBeitragBerechnen.ListLohndatenLA != null && _structQSTBeitragBerechnen.ListLohndatenLA.Count > 0)
                        {
                            _listMitarbeiterLohndatenLA.AddRange(_structQSTBeitragBerechnen.ListLohndatenLA);
                        }
                        if (_structQSTBeitragBerechnen != null && _structQSTBeitragBerechnen.ListLohndatenBasen != null && _structQSTBeitragBerechnen.ListLohndatenBasen.Count > 0)
                        {
                            _listLohndatenBasen.AddRange(_structQSTBeitragBerechnen.ListLohndatenBasen);
                        }
                        if (_structQSTBeitragBerechnen != null && _structQSTBeitragBerechnen.ListLohndatenQST != null && _structQSTBeitragBerechnen.ListLohndatenQST.Count > 0)
                        {
                            _listMitarbeiterLohndatenQST.AddRange(_structQSTBeitragBerechnen.ListLohndatenQST);
                        }
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-QST-Abzug", false);
                    // Mitarbeiter-QST-Abzug berechnen
                    // Mitarbeiter-QST-Korrektur berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-QST-Korrektur", false);
                    if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == true)
                    {
                        // Runs only when QST is active and the caller passed at least one QST
                        // correction. It sees the working list with the QST lines already added.
                        if (pStructLohnabrechnungBerechnen.ListQSTKorrektur != null && pStructLohnabrechnungBerechnen.ListQSTKorrektur.Count > 0)
                        {
                            _structQSTKorrekturBerechnen = LohndatenQSTKorrekturBerechnen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA, pStructLohnabrechnungBerechnen.ListQSTKorrektur, _allesOderBestimmteLuL);
                            if (_structQSTKorrekturBerechnen != null && _structQSTKorrekturBerechnen.ListLohndatenLA != null && _structQSTKorrekturBerechnen.ListLohndatenLA.Count > 0)
                            {
                                _listMitarbeiterLohndatenLA.AddRange(_structQSTKorrekturBerechnen.ListLohndatenLA);
                            }
                            if (_structQSTKorrekturBerechnen != null && _structQSTKorrekturBerechnen.ListLohndatenBasen != null && _structQSTKorrekturBerechnen.ListLohndatenBasen.Count > 0)
                            {
                                _listLohndatenBasen.AddRange(_structQSTKorrekturBerechnen.ListLohndatenBasen);
                            }
                        }
                    }
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-QST-Korrektur", false);
                    // Mitarbeiter Lohnbasis berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter Globale-Lohnbasis", false);
                    // This call returns nothing and works on the working list and the bases list
                    // it is given. It comes after every step that adds bases and before the total
                    // lines.
                    LohndatenGlobaleLohnbasis(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.Mitarbeiter, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA, _listLohndatenBasen);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter Globale-Lohnbasis", false);
                    // Mitarbeiter Totalzeilen berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Totalzeilen", false);
                    _totalzeile1 = LohndatenTotalzeileEinfuegen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA, 1);
                    if (_totalzeile1 != null)
                    {
                        _listMitarbeiterLohndatenLA.Add(_totalzeile1);
                    }
                    _totalzeile2 = LohndatenTotalzeileEinfuegen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA, 2);
                    if (_totalzeile2 != null)
                    {
                        _listMitarbeiterLohndatenLA.Add(_totalzeile2);
                    }
                    _totalzeile3 = LohndatenTotalzeileEinfuegen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA, 3);
                    if (_totalzeile3 != null)
                    {
                        _listMitarbeiterLohndatenLA.Add(_totalzeile3);
                    }
                    // Replaces the working list with the list that comes back. Everything from
                    // here on uses that returned list.
                    _listMitarbeiterLohndatenLA = LohndatenTotalzeilenBerechnen(_listMitarbeiterLohndatenLA);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Totalzeilen", false);
                    // Mitarbeiter-Auszahlungen berechnen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Lohnzeilen-Memo-Texte-übernehmen", false);
                    // Takes memo texts from the caller's old lines. In collecting mode that old
                    // list may be null, and it is passed on as is. The returned list replaces the
                    // working list again.
                    _listMitarbeiterLohndatenLA = LohndatenzeileMemoTextKopieren(_listMitarbeiterLohndatenLA, pStructLohnabrechnungBerechnen.ListMitarbeiterLohndatenLAALT);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Lohnzeilen-Memo-Texte-übernehmen", false);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohndaten Auszahlungen berechnen", false);
                    // Works from the final working list, with totals and memo texts included, and
                    // uses the caller's foreign exchange rates.
                    _listLohndatenMitarbeiterAuszahlung = LohndatenAuszahlungenBerechnen(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listMitarbeiterLohndatenLA, 3, pStructLohnabrechnungBerechnen.ListFremdwaehrungsKurs);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohndaten Auszahlungen berechnen", false);
                    // offene Vorschüsse als Lohndatenauszahlung einfügen und Gesamtliste erstellen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohndaten Auszahlungen Vorschuss erstellen", false);
                    // Runs in both modes, using the open advances the caller passed.
                    _listLohndatenMitarbeiterAuszahlungVorschuesse = LohndatenAuszahlungenOffeneVorschuss(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenKopf, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, pStructLohnabrechnungBerechnen.MitarbeiterOffeneVorschuss);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohndaten Auszahlungen Vorschuss erstellen", false);
                    if (_listLohndatenMitarbeiterAuszahlungGesamt == null)
                    {
                        _listLohndatenMitarbeiterAuszahlungGesamt = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
                    }
                    if (_listLohndatenMitarbeiterAuszahlungVorschuesse != null)
                    {
                        _listLohndatenMitarbeiterAuszahlungGesamt.AddRange(_listLohndatenMitarbeiterAuszahlungVorschuesse);
                    }
                    if (_listLohndatenMitarbeiterAuszahlung != null)
                    {
                        _listLohndatenMitarbeiterAuszahlungGesamt.AddRange(_listLohndatenMitarbeiterAuszahlung);
                    }
                    // Mitarbeiter-Lohndaten Lohnartengeführte Felder in Datenbank einfügen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohndaten LA in Datenbank einfügen", false);
                    // The result lists are written in this order: lines, bases, ceilings, QST
                    // records, then the combined payouts. Only the payout insert also gets the
                    // employee record.
                    LohndatenLAInsert(pContextMandantLohn, _listMitarbeiterLohndatenLA);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohndaten LA in Datenbank einfügen", false);
                    // Mitarbeiter-Lohndaten Basenfelder in Datenbank einfügen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohndaten Basen in Datenbank einfügen", false);
                    LohndatenBasenInsert(pContextMandantLohn, _listLohndatenBasen);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohndaten Basen in Datenbank einfügen", false);
                    // Mitarbeiter-Lohndaten Versicherungshöchstlöhne in Datenbank einfügen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohndaten Versicherungs Höchstlöhne in Datenbank einfügen", false);
                    LohndatenVersicherungHLInsert(pContextMandantLohn, _listLohndatenVersicherungHL);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohndaten Versicherungs Höchstlöhne in Datenbank einfügen", false);
                    // Mitarbeiter-Lohndaten QST-Ausgleich Lohnartengeführte Felder in Datenbank einfügen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohndaten QST-Ausgleich in Datenbank einfügen", false);
                    LohndatenMitarbeiterQSTInsert(pContextMandantLohn, _listMitarbeiterLohndatenQST);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohndaten QST-Ausgleich in Datenbank einfügen", false);
                    // Mitarbeiter Auszahlung in Datenbank einfügen
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohndaten Auszahlungen (Normale und Vorschüsse) in Datenbank einfügen", false);
                    LohndatenMitarbeiterAuszahlungInsert(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, _listLohndatenMitarbeiterAuszahlungGesamt);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohndaten Auszahlungen (Normale und Vorschüsse) in Datenbank einfügen", false);
                    // Mitarbeiter Lohndaten nachführen
                    Boolean _usedAMALMitarbeiter = false;
                    // AHV-Pflichtigkeit ab 2024 in Mitarbeiterfeld nachführen -> macht das System dann nicht mehr automatisch => neuer Bool 02.01.2024
                    if (pStructLohnabrechnungBerechnen.LohndatenKopf != null && pStructLohnabrechnungBerechnen.LohndatenKopf.AMAKJJahr >= 2024)
                    {
                        // From header year 2024 on, the AHV/ALV obligation from the AHV step is
                        // stored on the employee record as an int. This is done only when the step
                        // returned a result that carries it.
                        if (_structAHVBeitragBerechnen != null && _structAHVBeitragBerechnen.AHVALVPflichtig != null)
                        {
                            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohndaten AHV-Pflichtigkeit nachführen", false);
                            pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMALMAHVPflichtigkeit = (Int32)_structAHVBeitragBerechnen.AHVALVPflichtig.AHVALVPlichtigkeit;
                            _usedAMALMitarbeiter = true;
                            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohndaten AHV-Pflichtigkeit nachführen", false);
                        }
                    }
                    // Vorschuss nachführen //Muss Nachlauf sein, wenn alles andere bereits eingelesen bzw gespeichert
                    if (_allesOderBestimmteLuL == false)
                    {
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Start Mitarbeiter-Lohndaten Vorschuss-Saldo nachführen", false);
                        if (pStructLohnabrechnungBerechnen.LohndatenKopf.Periode != null)
                        {
                            // Only in collecting mode, and only when the header has a period. The
                            // balance is read as of the period's end date, after the inserts
                            // above. A missing end date becomes DateTime.MinValue.
                            pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMALMVorschussSaldo = AMADBLOMitarbeiterVorschuss.SaldoPerDatumNurVerarbeitete(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter.AMAMIMitarbeiterID, pStructLohnabrechnungBerechnen.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault());
                            _usedAMALMitarbeiter = true;
                        }
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, $"Ende Mitarbeiter-Lohndaten Vorschuss-Saldo nachführen", false);
                    }
                    if (_usedAMALMitarbeiter == true)
                    {
                        // Both field changes are written with this one Update call, which runs
                        // only if at least one of them was made.
                        AMADBLOLohndatenMitarbeiter.Update(pContextMandantLohn, pStructLohnabrechnungBerechnen.LohndatenMitarbeiter, false);
                    }
                    // Anzeigefelder der Mitarbeiter-Lohndaten nachführen
                    // Lohndatenmitarbeiter Auszahlung
                    if (_listMitarbeiterLohndatenLA != null)
                    {
                        // Each returned list is a new list over the same objects that were passed
                        // to the inserts. The returned payouts exclude the open advances, which
                        // are only in the combined list that was inserted.
                        _structLohndatenBerechnung.ListLohndatenLA = new List<AMAMOLOLohndatenLA>(_listMitarbeiterLohndatenLA);
                    }
                    if (_listLohndatenBasen != null)
                    {
                        _structLohndatenBerechnung.ListLohndatenBasen = new List<AMAMOLOLohndatenBasen>(_listLohndatenBasen);
                    }
                    if (_listLohndatenVersicherungHL != null)
                    {
                        _structLohndatenBerechnung.ListLohndatenVersicherungHL = new List<AMAMOLOLohndatenVersicherungHL>(_listLohndatenVersicherungHL);
                    }
                    if (_listLohndatenMitarbeiterAuszahlung != null)
                    {
                        _structLohndatenBerechnung.ListLohndatenMitarbeiterAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(_listLohndatenMitarbeiterAuszahlung);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and passed on to the caller, which then skips its save.
                // What this calculation added to the context and not yet saved is discarded, so a
                // context the caller saves later (the run's, for the next employee) does not write
                // it.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
                // ChangeTracker.Clear stops tracking every entity in the context, not just those
                // this method added. Objects the caller loaded through this context have to be
                // reattached or reloaded before changes to them are tracked again.
                pContextMandantLohn.ChangeTracker.Clear();
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
            // Returns the filled result, or the empty object when the header or the employee
            // record was missing.
            return _structLohndatenBerechnung;
        }
    }
}
