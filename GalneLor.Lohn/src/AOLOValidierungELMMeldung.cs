/*
 * Builds the list of validation messages for a payroll run from four checks, each tied to one or
 * more message codes. The checks cover earlier monthly transmitter jobs of the calendar year, QST
 * cantons carried through the earlier periods, employee entry and exit dates, and QST result
 * records. The work happens in one static method that opens a single mandant database context,
 * loads the cancel settings once, and runs the sections in a fixed order. A code is checked only
 * when AOLOTools.CheckValidierungCancel returns false for it. Each finding becomes one instance of
 * the class, wrapping the message that AOLOTools.GetLohnlaufValidierungsMeldungen builds from a
 * parameter object and that code. The filtered transmitter job list from the first section is
 * reused by the canton check, so that section has to run first.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;

namespace GalneLor.Lohn
{
    /// <summary>
    /// One result entry of the ELM validation; the static method returns a list of these, one per
    /// finding, in the order the sections produce them.
    /// </summary>
    public class AOLOValidierungELMMeldung
    {
        #region ===== Propertys =====
        /// <summary>
        /// The message built for one finding by AOLOTools.GetLohnlaufValidierungsMeldungen; the
        /// validation method sets it right after constructing the instance.
        /// </summary>
        public AALValidierungsMeldung Meldung { get; set; }
        #endregion  ===== Propertys =====

        #region ===== Konstruktor =====
        /// <summary>
        /// Leaves Meldung empty; callers in this file fill it immediately after construction.
        /// </summary>
        public  AOLOValidierungELMMeldung()
        {
            Meldung = null;
        }  
        #endregion  ===== Konstruktor =====

        #region ===== ELM Meldung Validierung =====
        /// <summary>
        /// Runs every check in sequence and returns the collected messages; the list is empty when
        /// processing is skipped or no check finds anything. The worker receives a "Max" report
        /// with the item count before each reporting section, followed by per-item counter reports.
        /// </summary>
        public static List<AOLOValidierungELMMeldung> LohnlaufELMMeldungValidierung(AALGlobalLohn.StructLohndatenELMMeldungValidierung pStructLohndatenELMMeldungValidierung, BackgroundWorker pWorkerELMMeldungValidierung)
        {
            List<AOLOValidierungELMMeldung> _listValidierungELMMeldung = new List<AOLOValidierungELMMeldung>();
            List<AMAMOLOTransmitterJobKopf> _listTransmitterJobKopf = null;
            // Shared parameter variable; every finding replaces it with a fresh object, so fields
            // set for one message never carry over into the next.
            AALValidierungsMeldungParameter _objValidierungsMeldungParameter = new AALValidierungsMeldungParameter();
            AALValidierungsMeldung _objLohnlaufValidierungsMeldung = null;
            // Cancel settings; stays empty when processing is skipped, which does not matter
            // because no check runs in that case.
            List<AMAMOLOValidierungCancel> _listValidierungCancel = new List<AMAMOLOValidierungCancel>();
            // Set when there is no period or the period ID is 1; in both cases the method returns
            // an empty list without touching the database.
            bool _istSkipVerarbeitung = false;
            try
            {
                # region  == prüfen, ob die Verarbeitung übersprungen werden soll (keine Periode oder erste Periode) ==
                if (pStructLohndatenELMMeldungValidierung.Abrechnungsperiode == null)
                { _istSkipVerarbeitung = true; }
                if (!_istSkipVerarbeitung)
                {
                    // Only checked once the period is known to be non-null. The transmitter and
                    // QST checks look only at periods below the current ID, so ID 1 leaves them
                    // nothing earlier to inspect.
                    if (pStructLohndatenELMMeldungValidierung.Abrechnungsperiode.AMAAPPeriodeID == 1)
                    { _istSkipVerarbeitung = true; }
                }
                # endregion  == prüfen, ob die Verarbeitung übersprungen werden soll (keine Periode oder erste Periode) ==

                if (!_istSkipVerarbeitung)
                {
                    // One context serves all four sections and is disposed when the using block
                    // ends, including when an exception leaves it.
                    using (AOMandantLohnContextCore pMandantContextLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(pMandantContextLohn);

                        # region  == Validierung Cancel Einstellungen laden ==
                        // Loaded once and consulted before each message code, so a cancelled code
                        // suppresses every message of that kind for the whole run.
                        _listValidierungCancel = AOLOTools.GetListValidierungCancel(pMandantContextLohn);
                        # endregion  == Validierung Cancel Einstellungen laden ==

                        # region  == TransmitterJobKopf ==
                        // Loads every transmitter job head of the calendar year; the filter below
                        // narrows them down.
                        List<AMAMOLOTransmitterJobKopf> _listAlleTransmitterJobKopf = new List<AMAMOLOTransmitterJobKopf>(AMADBLOTransmitterJobKopf.SelectAll(pMandantContextLohn,pStructLohndatenELMMeldungValidierung.Kalenderjahr));
                        if (_listAlleTransmitterJobKopf != null && _listAlleTransmitterJobKopf.Count > 0)
                        {
                            # region  == auswertbare TransmitterJobKopf ermitteln ==
                            // Keeps only real (non-test) monthly or replacement-monthly reports
                            // from periods before the current one, in ascending period order.
                            // Because AMATKPeriodeID is nullable, the lifted comparison is false
                            // for heads without a period, so those are dropped. This list stays
                            // null when the year has no heads at all, which the QST canton check
                            // later treats as nothing transmitted.
                            _listTransmitterJobKopf = new List<AMAMOLOTransmitterJobKopf>(_listAlleTransmitterJobKopf.Where(o => (o.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung || o.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.MonatsmeldungErsatz) && o.AMATKTestMeldung == false && o.AMATKPeriodeID < pStructLohndatenELMMeldungValidierung.Abrechnungsperiode.AMAAPPeriodeID).OrderBy(o => o.AMATKPeriodeID));
                            # endregion  == auswertbare TransmitterJobKopf ermitteln ==

                            # region  == TransmitterJobKopf verarbeiten ==
                            // Counts processed heads for the progress reports, whether or not they
                            // produced messages.
                            int _itemZaehler = 0;
                            if (_listTransmitterJobKopf != null && _listTransmitterJobKopf.Count > 0)
                            {
                                // Announces the number of heads as the progress maximum, tagged
                                // with the state string "Max".
                                pWorkerELMMeldungValidierung.ReportProgress(_listTransmitterJobKopf.Count, "Max");

                                # region  == TransmitterJobKopf durchlaufen ==
                                foreach (AMAMOLOTransmitterJobKopf _itemTransmitterJobKopf in _listTransmitterJobKopf)
                                {
                                    // Institutions are loaded per head. A head without
                                    // institutions produces no message here but still advances the
                                    // progress counter.
                                    List<AMAMOLOTransmitterJobInstitution> _listTransmitterJobInstitution = new List<AMAMOLOTransmitterJobInstitution>(AMADBLOTransmitterJobInstitution.SelectAll(pMandantContextLohn, _itemTransmitterJobKopf));
                                    if (_listTransmitterJobInstitution != null && _listTransmitterJobInstitution.Count > 0)
                                    {
                                        # region  == TransmitterJobInstitution durchlaufen ==
                                        foreach (AMAMOLOTransmitterJobInstitution _itemTransmitterJobInstitution in _listTransmitterJobInstitution)
                                        {
                                            # region  == AHV ==
                                            // Insurance type 1 covers the two AHV checks. The
                                            // status comparisons use distinct values, so one
                                            // institution produces at most one AHV message.
                                            if (_itemTransmitterJobInstitution.AMATIVersicherungsArt == 1)
                                            {
                                                # region  == AHV POSTONLINE ==
                                                // A get-status of 0 or 40 yields code 31000,
                                                // provided that code is not cancelled.
                                                if (_itemTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == 0 || _itemTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == 40)
                                                {
                                                    if(!AOLOTools.CheckValidierungCancel(_listValidierungCancel,31000))
                                                    {
                                                        // The parameters carry only year and period name. A
                                                        // fresh object ensures no canton from an earlier QST
                                                        // message is attached.
                                                        _objValidierungsMeldungParameter = new AALValidierungsMeldungParameter();
                                                        _objValidierungsMeldungParameter.Kalenderjahr = _itemTransmitterJobKopf.AMAKJJahr.ToString();
                                                        // The nullable period ID passes through
                                                        // GetValueOrDefault; the filter above has already
                                                        // excluded null periods.
                                                        _objValidierungsMeldungParameter.Monat = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_itemTransmitterJobKopf.AMATKPeriodeID.GetValueOrDefault());
                                                        AOLOValidierungELMMeldung _objValidierungELMMeldung = new AOLOValidierungELMMeldung();
                                                        // The message text comes from the code plus the
                                                        // parameters. The temporaries are cleared after the
                                                        // add, but the list keeps its own reference.
                                                        _objLohnlaufValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_objValidierungsMeldungParameter, 31000);
                                                        _objValidierungELMMeldung.Meldung = _objLohnlaufValidierungsMeldung;
                                                        _listValidierungELMMeldung.Add(_objValidierungELMMeldung);
                                                        _objLohnlaufValidierungsMeldung = null;
                                                        _objValidierungELMMeldung = null;
                                                    }
                                                }
                                                # endregion  == AHV POSTONLINE ==

                                                # region  == AHV ELMMELDUNG ==
                                                // A get-status of 10 is checked further against the
                                                // result status. Any of the result values 0, 60, 40,
                                                // 20 or 90 yields code 32000.
                                                if (_itemTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == 10)
                                                {
                                                    if(_itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 0 || _itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 60 || _itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 40 || _itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 20 || _itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 90)
                                                    {
                                                        if(!AOLOTools.CheckValidierungCancel(_listValidierungCancel,32000))
                                                        {
                                                            _objValidierungsMeldungParameter = new AALValidierungsMeldungParameter();
                                                            _objValidierungsMeldungParameter.Kalenderjahr = _itemTransmitterJobKopf.AMAKJJahr.ToString();
                                                            _objValidierungsMeldungParameter.Monat = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_itemTransmitterJobKopf.AMATKPeriodeID.GetValueOrDefault());
                                                            AOLOValidierungELMMeldung _objValidierungELMMeldung = new AOLOValidierungELMMeldung();
                                                            _objLohnlaufValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_objValidierungsMeldungParameter, 32000);
                                                            _objValidierungELMMeldung.Meldung = _objLohnlaufValidierungsMeldung;
                                                            _listValidierungELMMeldung.Add(_objValidierungELMMeldung);
                                                            _objLohnlaufValidierungsMeldung = null;
                                                            _objValidierungELMMeldung = null;
                                                        }
                                                    }
                                                }
                                                # endregion  == AHV ELMMELDUNG ==
                                            }
                                            # endregion  == AHV ==

                                            # region  == QST ==
                                            // Insurance type 9 repeats the AHV pattern with codes
                                            // 31010 and 32010. It also passes the institution's
                                            // canton, so each QST message names the canton
                                            // concerned.
                                            if (_itemTransmitterJobInstitution.AMATIVersicherungsArt == 9)
                                            {
                                                # region  == QST POSTONLINE ==
                                                if (_itemTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == 0 || _itemTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == 40)
                                                {
                                                    if(!AOLOTools.CheckValidierungCancel(_listValidierungCancel,31010))
                                                    {
                                                        _objValidierungsMeldungParameter = new AALValidierungsMeldungParameter();
                                                        _objValidierungsMeldungParameter.Kalenderjahr = _itemTransmitterJobKopf.AMAKJJahr.ToString();
                                                        _objValidierungsMeldungParameter.Monat = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_itemTransmitterJobKopf.AMATKPeriodeID.GetValueOrDefault());
                                                        // The canton is the only extra parameter compared
                                                        // with the AHV branch.
                                                        _objValidierungsMeldungParameter.KantonCD = _itemTransmitterJobInstitution.AMATIKanton;
                                                        AOLOValidierungELMMeldung _objValidierungELMMeldung = new AOLOValidierungELMMeldung();
                                                        _objLohnlaufValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_objValidierungsMeldungParameter, 31010);
                                                        _objValidierungELMMeldung.Meldung = _objLohnlaufValidierungsMeldung;
                                                        _listValidierungELMMeldung.Add(_objValidierungELMMeldung);
                                                        _objLohnlaufValidierungsMeldung = null;
                                                        _objValidierungELMMeldung = null;
                                                    }
                                                }
                                                # endregion  == QST POSTONLINE ==

                                                # region  == QST ELMMELDUNG ==
                                                // As for AHV: get-status 10 combined with one of the
                                                // listed result statuses yields 32010 for this
                                                // canton.
                                                if (_itemTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == 10)
                                                {
                                                    if(_itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 0 || _itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 60 || _itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 40 || _itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 20 || _itemTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 90)
                                                    {
                                                        if(!AOLOTools.CheckValidierungCancel(_listValidierungCancel,32010))
                                                        {
                                                            _objValidierungsMeldungParameter = new AALValidierungsMeldungParameter();
                                                            _objValidierungsMeldungParameter.Kalenderjahr = _itemTransmitterJobKopf.AMAKJJahr.ToString();
                                                            _objValidierungsMeldungParameter.Monat = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_itemTransmitterJobKopf.AMATKPeriodeID.GetValueOrDefault());
                                                            _objValidierungsMeldungParameter.KantonCD = _itemTransmitterJobInstitution.AMATIKanton;
                                                            AOLOValidierungELMMeldung _objValidierungELMMeldung = new AOLOValidierungELMMeldung();
                                                            _objLohnlaufValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_objValidierungsMeldungParameter, 32010);
                                                            _objValidierungELMMeldung.Meldung = _objLohnlaufValidierungsMeldung;
                                                            _listValidierungELMMeldung.Add(_objValidierungELMMeldung);
                                                            _objLohnlaufValidierungsMeldung = null;
                                                            _objValidierungELMMeldung = null;
                                                        }
                                                    }
                                                }
                                                # endregion  == QST ELMMELDUNG ==
                                            }
                                            # endregion  == QST ==
                                        }
                                        # endregion  == TransmitterJobInstitution durchlaufen ==
                                    }

                                    // Advanced once per head after all of its institutions are
                                    // handled. The per-head report carries the head's year and
                                    // period so the caller can show which period is being checked.
                                    _itemZaehler += 1;
                                    if (pWorkerELMMeldungValidierung != null)
                                    {
                                        AMAMOLOAbrechnungsPeriode _objAbrechnungsPeriode = new AMAMOLOAbrechnungsPeriode();
                                        _objAbrechnungsPeriode.AMAKJJahr = _itemTransmitterJobKopf.AMAKJJahr;
                                        // A null period would report as 0 here, but the filter has
                                        // already removed such heads.
                                        _objAbrechnungsPeriode.AMAAPPeriodeID = _itemTransmitterJobKopf.AMATKPeriodeID.GetValueOrDefault();
                                        pWorkerELMMeldungValidierung.ReportProgress(_itemZaehler, _objAbrechnungsPeriode);
                                    }
                                }
                                # endregion  == TransmitterJobKopf durchlaufen ==
                            }
                            # endregion  == TransmitterJobKopf verarbeiten ==
                        }
                        # endregion  == TransmitterJobKopf ==

                        #region == Pers/Erfassung ==
                        // Reset for each canton-period entry below; it ends up true only when no
                        // matching transmission is found.
                        bool _istFehlermeldung = false;
                        // Last closed period: a current period ID of 7 gives 6, so the check
                        // covers periods up to and including 6.
                        int _aktuellePeriodeID = pStructLohndatenELMMeldungValidierung.Abrechnungsperiode.AMAAPPeriodeID - 1;
                        // Code 30020 checks, for every earlier period, that each QST canton with
                        // payroll data was transmitted.
                        if (!AOLOTools.CheckValidierungCancel(_listValidierungCancel, 30020))
                        {
                            // Payroll entries grouped by QST canton and period, for the calendar
                            // year up to the last closed period.
                            List<AALStrukMonatQSTKanton> _listMonatQSTKanton = AMADBLOLohndatenMitarbeiter.SelectAlleLohnabrechnungGroupByQSTKanton(pMandantContextLohn,pStructLohndatenELMMeldungValidierung.Kalenderjahr, _aktuellePeriodeID);
                            if (_listMonatQSTKanton != null && _listMonatQSTKanton.Count > 0)
                            {
                                # region  == Vorperioden zusammenstellen == 
                                List<AALStrukMonatQSTKanton> _listAlleMonatQSTKanton = new List<AALStrukMonatQSTKanton>();
                                // Fills gaps so that every period from the first returned entry's
                                // period up to the last closed period has a canton list. Example:
                                // entries for canton A in period 3 and canton B in period 5, with
                                // a last period of 6. The result is A@3, A@4, B@5, A@5, B@6 and
                                // A@6, which is six entries.
                                for (int i = _listMonatQSTKanton[0].PeriodeID; i <= _aktuellePeriodeID; i++)
                                {
                                    // The starting period takes its entries exactly as returned,
                                    // with no carry-over.
                                    if (i == _listMonatQSTKanton[0].PeriodeID)
                                    {
                                        List<AALStrukMonatQSTKanton> _listMonatQSTKantonAktuellerMonat = new List<AALStrukMonatQSTKanton>(_listMonatQSTKanton.Where(w => w.PeriodeID == i));
                                        _listAlleMonatQSTKanton.AddRange(_listMonatQSTKantonAktuellerMonat);
                                    }
                                    else
                                    {
                                        List<AALStrukMonatQSTKanton> _listMonatQSTKantonAktuellerMonat = new List<AALStrukMonatQSTKanton>(_listMonatQSTKanton.Where(w => w.PeriodeID == i));
                                        // Reads from the list being built, so cantons carried into
                                        // period i-1 are carried further into i.
                                        List<AALStrukMonatQSTKanton> _listMonatQSTKantonLetzterMonat = new List<AALStrukMonatQSTKanton>(_listAlleMonatQSTKanton.Where(w => w.PeriodeID == i - 1));

                                        // A period without its own entries copies every canton of
                                        // the previous period.
                                        if (_listMonatQSTKantonAktuellerMonat == null || _listMonatQSTKantonAktuellerMonat.Count == 0)
                                        {
                                            # region  == für alle QSTKantone eines Monats echsen == 
                                            foreach (AALStrukMonatQSTKanton _itemMonatQSTKanton in _listMonatQSTKantonLetzterMonat)
                                            {
                                                // Carried entries copy only year, period and canton;
                                                // no other fields of the source entry are set.
                                                AALStrukMonatQSTKanton _objMonatQSTKanton = new AALStrukMonatQSTKanton();
                                                _objMonatQSTKanton.Lohnjahr = _itemMonatQSTKanton.Lohnjahr;
                                                _objMonatQSTKanton.PeriodeID = i;
                                                _objMonatQSTKanton.QSTKanton = _itemMonatQSTKanton.QSTKanton;
                                                _listAlleMonatQSTKanton.Add(_objMonatQSTKanton);
                                            }
                                            # endregion  == für alle QSTKantone eines Monats Lohndaten echsen ==
                                        }
                                        else
                                        {
                                            // A period with its own entries keeps them, then adds
                                            // any canton from the previous period it does not
                                            // already list. Cantons therefore never drop out once
                                            // they appear.
                                            _listAlleMonatQSTKanton.AddRange(_listMonatQSTKantonAktuellerMonat);

                                            # region  == für alle QSTKantone eines Monats Lohndaten echsen, Vorperioden ZSTKantone in aktuelle Periode übernehmen, wenn hier nicht vorhanden ==
                                            // ToList materializes the filter before the loop adds
                                            // to the list.
                                            foreach (AALStrukMonatQSTKanton _itemMonatQSTKanton in _listMonatQSTKantonLetzterMonat.Where(x => !_listMonatQSTKantonAktuellerMonat.Any(z => z.QSTKanton == x.QSTKanton)).ToList())
                                            {
                                                AALStrukMonatQSTKanton _objMonatQSTKanton = new AALStrukMonatQSTKanton();
                                                _objMonatQSTKanton.Lohnjahr = _itemMonatQSTKanton.Lohnjahr;
                                                _objMonatQSTKanton.PeriodeID = i;
                                                _objMonatQSTKanton.QSTKanton = _itemMonatQSTKanton.QSTKanton;
                                                _listAlleMonatQSTKanton.Add(_objMonatQSTKanton);
                                            }
                                            # endregion  == für alle QSTKantone eines Monats  Lohndaten echsen, Vorperioden QSTKantone in aktuelle Periode übernehmen, wenn hier nicht vorhanden ==

                                        }
                                    }
                                }
                                # endregion  == Vorperioden zusammenstellen == 

                                // Progress maximum is the size of the gap-filled list, followed by
                                // a reset of the counter to 0.
                                pWorkerELMMeldungValidierung.ReportProgress(_listAlleMonatQSTKanton.Count, "Max");

                                int _itemZaehler = 0;
                                pWorkerELMMeldungValidierung.ReportProgress(_itemZaehler, null);
                                foreach (AALStrukMonatQSTKanton _itemMonatQSTKanton in _listAlleMonatQSTKanton)
                                {
                                    _istFehlermeldung = false;
                                    # region  == TransmitterJobKopf prüfen ==
                                    // With no remaining transmitter heads, every canton-period
                                    // entry becomes a finding.
                                    if (_listTransmitterJobKopf != null && _listTransmitterJobKopf.Count > 0)
                                    {
                                        // Matches heads on both the payroll year and the period of
                                        // the entry.
                                        List<AMAMOLOTransmitterJobKopf> _listTransmitterJobKopfQST = new List<AMAMOLOTransmitterJobKopf>(_listTransmitterJobKopf.Where(w => w.AMAKJJahr == _itemMonatQSTKanton.Lohnjahr && w.AMATKPeriodeID == _itemMonatQSTKanton.PeriodeID));
                                        if (_listTransmitterJobKopfQST != null && _listTransmitterJobKopfQST.Count > 0)
                                        {
                                            foreach (AMAMOLOTransmitterJobKopf _itemTransmitterJobKopf in _listTransmitterJobKopfQST)
                                            {
                                                // Uses the head's own ListJobInstitution, not the
                                                // per-head list loaded earlier, and ignores
                                                // insurance type. Any institution with the same
                                                // canton counts as transmitted.
                                                if (_itemTransmitterJobKopf.ListJobInstitution.Where(w => w.AMATIKanton == _itemMonatQSTKanton.QSTKanton).Count() > 0)
                                                {
                                                    // One matching head is enough; the break stops later
                                                    // heads from setting the flag back.
                                                    _istFehlermeldung = false;
                                                    break;
                                                }

                                                // Set only for a head lacking the canton. The loop
                                                // moves on, so the result is true only when none of
                                                // the period's heads lists the canton.
                                                _istFehlermeldung = true;
                                            }
                                        }
                                        else
                                        {
                                            // Heads exist for the year, but none for this period.
                                            _istFehlermeldung = true;
                                        }
                                    }
                                    else
                                    {
                                        _istFehlermeldung = true;
                                    }
                                    # endregion  == TransmitterJobKopf prüfen ==

                                    if (_istFehlermeldung)
                                    {
                                        _objValidierungsMeldungParameter= new AALValidierungsMeldungParameter();
                                        _objValidierungsMeldungParameter.Kalenderjahr = _itemMonatQSTKanton.Lohnjahr.ToString();
                                        _objValidierungsMeldungParameter.Monat = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_itemMonatQSTKanton.PeriodeID);
                                        _objValidierungsMeldungParameter.KantonCD = _itemMonatQSTKanton.QSTKanton;

                                        AOLOValidierungELMMeldung _objValidierungELMMeldung = new AOLOValidierungELMMeldung();
                                        // The 30020 message names year, period and canton of the
                                        // untransmitted entry.
                                        _objLohnlaufValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_objValidierungsMeldungParameter, 30020);
                                        _objValidierungELMMeldung.Meldung = _objLohnlaufValidierungsMeldung;
                                        _listValidierungELMMeldung.Add(_objValidierungELMMeldung);
                                        _objLohnlaufValidierungsMeldung = null;
                                        _objValidierungELMMeldung = null;
                                    }

                                    // Advanced for every entry, findings or not, and reported with
                                    // that entry's year and period.
                                    _itemZaehler += 1;
                                    if (pWorkerELMMeldungValidierung != null)
                                    {
                                        AMAMOLOAbrechnungsPeriode _objAbrechnungsPeriode = new AMAMOLOAbrechnungsPeriode();
                                        _objAbrechnungsPeriode.AMAKJJahr = _itemMonatQSTKanton.Lohnjahr;
                                        _objAbrechnungsPeriode.AMAAPPeriodeID = _itemMonatQSTKanton.PeriodeID;
                                        pWorkerELMMeldungValidierung.ReportProgress(_itemZaehler, _objAbrechnungsPeriode);
                                    }
                                }
                            }
                        }
                        #endregion == Pers/Erfassung ==

                        #region == Pers/Erfassung ==
                        // Code 30010 reports employees whose entry or exit falls earlier in the
                        // calendar year than the start of the current period.
                        if (!AOLOTools.CheckValidierungCancel(_listValidierungCancel, 30010))
                        {
                            // Entry and exit records are loaded by SelectAllELMAHV without a year
                            // filter; the date checks below restrict them.
                            List<AMAMOLOMitarbeiterEinAustritt> _listMitarbeiterEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAllELMAHV(pMandantContextLohn));
                            if (_listMitarbeiterEinAustritt != null && _listMitarbeiterEinAustritt.Count > 0)
                            {
                                int _itemZaehler = 0;
                                List<AMAMOLOMitarbeiterEinAustritt> _listMitarbeiterEinAustrittMelden = new List<AMAMOLOMitarbeiterEinAustritt>();
                                foreach (AMAMOLOMitarbeiterEinAustritt _itemMitarbeiterEinAustritt in _listMitarbeiterEinAustritt)
                                {
                                    // A record qualifies by entry date before the period start
                                    // within the calendar year. The lifted comparison is false for
                                    // a missing entry date, so .Value below is only reached when a
                                    // date exists. The continue stops a record from being added a
                                    // second time through its exit date.
                                    if ((_itemMitarbeiterEinAustritt.AMAAEDatumEintritt < pStructLohndatenELMMeldungValidierung.Abrechnungsperiode.AMAAPDatumVon))
                                    {
                                        // An entry before the period start but in an earlier year
                                        // does not qualify here; the exit date is tested next.
                                        if (_itemMitarbeiterEinAustritt.AMAAEDatumEintritt.Value.Year == pStructLohndatenELMMeldungValidierung.Kalenderjahr)
                                        {
                                            _listMitarbeiterEinAustrittMelden.Add(_itemMitarbeiterEinAustritt);
                                            continue;
                                        }
                                    }

                                    // Otherwise an exit date before the period start in the same
                                    // calendar year qualifies. Records with neither qualifying
                                    // date are ignored.
                                    if (_itemMitarbeiterEinAustritt.AMAAEDatumAustritt.HasValue)
                                    {
                                        if ((_itemMitarbeiterEinAustritt.AMAAEDatumAustritt < pStructLohndatenELMMeldungValidierung.Abrechnungsperiode.AMAAPDatumVon))
                                        {
                                            if (_itemMitarbeiterEinAustritt.AMAAEDatumAustritt.Value.Year == pStructLohndatenELMMeldungValidierung.Kalenderjahr)
                                            {
                                                _listMitarbeiterEinAustrittMelden.Add(_itemMitarbeiterEinAustritt);
                                            }
                                        }
                                    }
                                }

                                // Progress is announced only when something qualifies. Unlike the
                                // QST check, it reports no period per item.
                                if (_listMitarbeiterEinAustrittMelden.Count > 0)
                                {
                                    pWorkerELMMeldungValidierung.ReportProgress(_listMitarbeiterEinAustrittMelden.Count, "Max");
                                    pWorkerELMMeldungValidierung.ReportProgress(_itemZaehler, null);

                                    foreach (AMAMOLOMitarbeiterEinAustritt _itemMitarbeiterEinAustritt in _listMitarbeiterEinAustrittMelden)
                                    {
                                        _objValidierungsMeldungParameter = new AALValidierungsMeldungParameter();
                                        // Without a linked employee, all three name fields fall
                                        // back to the resource text TXT_Unbekannt, so the message
                                        // can still be built.
                                        if (_itemMitarbeiterEinAustritt.Mitarbeiter != null)
                                        {
                                            _objValidierungsMeldungParameter.Personalnummer = _itemMitarbeiterEinAustritt.Mitarbeiter.AMAMIPersonalnummer.ToString();
                                            _objValidierungsMeldungParameter.Name = _itemMitarbeiterEinAustritt.Mitarbeiter.AMAMIName;
                                            _objValidierungsMeldungParameter.Vorname = _itemMitarbeiterEinAustritt.Mitarbeiter.AMAMIVorname;
                                        }
                                        else
                                        {
                                            _objValidierungsMeldungParameter.Personalnummer = AOResource.TXT_Unbekannt;
                                            _objValidierungsMeldungParameter.Name = AOResource.TXT_Unbekannt;
                                            _objValidierungsMeldungParameter.Vorname = AOResource.TXT_Unbekannt;
                                        }

                                        AOLOValidierungELMMeldung _objValidierungELMMeldung = new AOLOValidierungELMMeldung();
                                        _objLohnlaufValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_objValidierungsMeldungParameter, 30010);
                                        _objValidierungELMMeldung.Meldung = _objLohnlaufValidierungsMeldung;
                                        _listValidierungELMMeldung.Add(_objValidierungELMMeldung);
                                        _objLohnlaufValidierungsMeldung = null;
                                        _objValidierungELMMeldung = null;

                                        // Counts reported messages; the report carries no period
                                        // because the items are employees.
                                        _itemZaehler += 1;

                                        if (pWorkerELMMeldungValidierung != null)
                                        {
                                            pWorkerELMMeldungValidierung.ReportProgress(_itemZaehler, null);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion == Pers/Erfassung ==

                        #region == Abmeldung/QST ==
                        // Code 32020 produces one message per distinct year, month and canton
                        // found among the QST result person records.
                        if (!AOLOTools.CheckValidierungCancel(_listValidierungCancel, 32020))
                        {
                            // Same previous-period rule as above, e.g. 7 gives 6.
                            int _aktuellePeriode = pStructLohndatenELMMeldungValidierung.Abrechnungsperiode.AMAAPPeriodeID - 1;
                            // Filtered by the period's own year, AMAKJJahr, not by the
                            // Kalenderjahr field used in the other sections.
                            List<AMAMOLOTransmitterJobInstQSTResultPers> _listMitarbeiter = AMADBLOTransmitterJobInstQSTResultPers.SelectAll(pMandantContextLohn, pStructLohndatenELMMeldungValidierung.Abrechnungsperiode.AMAKJJahr, _aktuellePeriode);
                            if (_listMitarbeiter != null && _listMitarbeiter.Count > 0)
                            {
                                // Grouping on the anonymous key collapses several persons with the
                                // same year, month and canton into one message. Only the key is
                                // used; this section sends no progress reports.
                                foreach (var _itemResultMitarbeiter in _listMitarbeiter.GroupBy(g=>new { g.AMATRPAktuellesJahr, g.AMATRPAktuellerMonat, g.AMATRPQSTKanton}).Select(s=>s.Key))
                                {
                                    _objValidierungsMeldungParameter = new AALValidierungsMeldungParameter();
                                    _objValidierungsMeldungParameter.Kalenderjahr = _itemResultMitarbeiter.AMATRPAktuellesJahr.ToString();
                                    _objValidierungsMeldungParameter.Monat = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_itemResultMitarbeiter.AMATRPAktuellerMonat.GetValueOrDefault());
                                    _objValidierungsMeldungParameter.KantonCD = _itemResultMitarbeiter.AMATRPQSTKanton;
                                    AOLOValidierungELMMeldung _objValidierungELMMeldung = new AOLOValidierungELMMeldung();
                                    _objLohnlaufValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_objValidierungsMeldungParameter, 32020);
                                    _objValidierungELMMeldung.Meldung = _objLohnlaufValidierungsMeldung;
                                    _listValidierungELMMeldung.Add(_objValidierungELMMeldung);
                                    _objLohnlaufValidierungsMeldung = null;
                                    _objValidierungELMMeldung = null;
                                }         
                            }
                        }
                        #endregion == Abmeldung/QST ==
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the innermost exception's text at error level, then throws the caught
                // exception on to the caller. No partial message list is returned in that case.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }


            // Messages appear in section order: transmitter status, canton coverage, entry/exit,
            // QST results.
            return _listValidierungELMMeldung;
        } 
        #endregion  ===== ELM Meldung Validierung =====
    }
}
