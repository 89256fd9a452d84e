/*
 * Validates a batch of imported pre-entry payroll transactions one by one and returns a result
 * whose output list holds a clone of each transaction, carrying the message that decided its
 * outcome. Once the import is confirmed to target the application LOHN, each transaction runs
 * through a fixed chain of checks: mode, personnel number, year, an entry/exit lookup for the
 * first day of the period, wage type, and locked input fields. The first failing check attaches
 * its message and skips the rest. A transaction that passes is compared with an existing pre-entry
 * record, which can yield warnings; if there is none, a missing base quantity or rate is filled
 * from the employee's payroll-run entry or from the client-wide pre-entry. The input transactions
 * are changed in place and handed back as the input part of the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Holds no instance state; the two static lists below are shared by every call of the
    /// validation and are reset or reloaded at the start of each import.
    /// </summary>
    public static class AOLOValidierungVorerfassung
    {

        #region --- Membervariablen ---

        /// <summary>
        /// Cache of wage types already looked up during the current validation, keyed in practice
        /// by year and wage type number, so repeated transactions with the same wage type hit the
        /// database only once; it is cleared at the start of every call.
        /// </summary>
        public static List<AMAMOLOLohnart> MListValiderungLohnart = new();
        /// <summary>
        /// Wage types allowed in pre-entry for the global calendar year; reloaded at the start of
        /// each import that passes the application check, and used only as a membership test by
        /// wage type number.
        /// </summary>
        public static List<AMAMOLOLohnart> MListInVorerfassungErlaubteLohnart = new();

        #endregion

        #region --- VorerfassungImportValidierung ---

        /// <summary>
        /// Validiert die Vorerfassung-Daten.
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pStructVorerfassungValidierung"></param>
        /// <param name="pBackgroundWorker"></param>
        /// <returns></returns>
        public static AALGlobalLohn.StructVorerfassungValidierung VorerfassungImportValidierung(AOMandantLohnContextCore pContextMandantLohn, AALGlobalLohn.StructVorerfassungValidierung pStructVorerfassungValidierung, BackgroundWorker pBackgroundWorker)
        {
            // Initialisieren
            AALGlobalLohn.StructVorerfassungValidierung _return = new();
            // The output part collects one clone per outcome: rejected transactions, warnings and
            // transactions that passed. It starts out with no transaction list, so each add site
            // below creates the list on first use.
            _return.AALStrukVorerfassungValidierungOUT = new();
            // Placeholder for the input part; it is replaced by the caller's import object just
            // before returning, so the caller gets back its own transactions with the in-place
            // changes.
            _return.AALStrukVorerfassungImportIN = new AALStrukVorerfassungImport();
            // True means the current transaction (or, before the loop, the whole import) has
            // failed a check; every later check is guarded by it, so only the first failure's
            // message survives.
            bool _sichernOK = false;
            // Set when a comparison with an existing pre-entry record has already added warning
            // entries, so the same transaction is not also added as a plain OK entry at the end of
            // the loop.
            bool _bereitsWarnungVorhanden = false;
            AALValidierungsMeldung _findeValidierungsMeldung = null;
            // One shared, empty parameter object is passed to every message lookup below; the
            // message code alone selects the text.
            AALValidierungsMeldungParameter _parameter = new();
            // Carries the employee found by the personnel number check into the entry/exit check
            // and into the key of the pre-entry lookup. It is not reset per transaction, only
            // overwritten when the personnel number lookup runs.
            AMAMOLOMitarbeiter _mOLOMitarbeiter = new();

            try
            {
                #region --- Alte Validierungsdaten löschen ---

                // Clearing here keeps a previous import's wage types from leaking into this run;
                // the list object itself is kept, because later code adds to it without recreating
                // it.
                if (MListValiderungLohnart != null)
                {
                    MListValiderungLohnart.Clear();
                }

                #endregion

                // With no input import, nothing is validated and the result is returned with an
                // empty output part and a null input part.
                if (pStructVorerfassungValidierung.AALStrukVorerfassungImportIN != null)
                {
                    if (pStructVorerfassungValidierung.AALStrukVorerfassungImportIN.AbaParameter != null)
                    {
                        // A missing parameter block skips this check entirely. A value other than
                        // LOHN marks the whole import as failed, so the allowed wage types are not
                        // loaded and the transaction loop is never entered.
                        if (pStructVorerfassungValidierung.AALStrukVorerfassungImportIN.AbaParameter.Application != "LOHN")
                        {
                            _return.AALStrukVorerfassungValidierungOUT.Error.Error = true;
                            _return.AALStrukVorerfassungValidierungOUT.Error.Message = "Im Tag 'Application' befinden sich nicht der Wert 'LOHN'.";
                            _sichernOK = true;
                        }
                    }

                    #region --ERRORS in den Infoproperty

                    // Loaded from the global calendar year, not the transaction year; the year
                    // check below rejects any transaction whose year differs, so the two always
                    // match for transactions that reach the wage type check.
                    if (!_sichernOK)
                    {
                        #region --- Initialisieren und Listen laden ---

                        // Lohnart um die in der Vorerfassung eingegebene Lohnart zu erstellen
                        MListInVorerfassungErlaubteLohnart = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAllFuerVorerfassungErlaubt(pContextMandantLohn, AALGlobal.GLLOKalenderJahr));

                        #endregion
                    }

                    #region --- Transaction durchsehen ---

                    // An empty or missing transaction list leaves the counters unset, because the
                    // counting at the end of this block only runs after the loop.
                    if (!_sichernOK && pStructVorerfassungValidierung.AALStrukVorerfassungImportIN.AbaListTransaction != null && pStructVorerfassungValidierung.AALStrukVorerfassungImportIN.AbaListTransaction.Count > 0)
                    {
                        #region --- Transaction durchsehen  ---

                        foreach (AALStrukVorerfassungImportTransaction _strukTransaction in pStructVorerfassungValidierung.AALStrukVorerfassungImportIN.AbaListTransaction)
                        {
                            // Both flags are per transaction; resetting them here keeps one
                            // rejected or warned transaction from affecting the next.
                            _sichernOK = false;
                            _bereitsWarnungVorhanden = false;

                            #region --- Mode setzen ---

                            // Only the exact uppercase modes INSERT, UPDATE and SAVE are accepted;
                            // any other value, including null, rejects the transaction with
                            // message 40000.
                            if (_strukTransaction.Mode != "INSERT" && _strukTransaction.Mode != "UPDATE" && _strukTransaction.Mode != "SAVE")
                            {
                                _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40000);
                                _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                _findeValidierungsMeldung = null;
                                _sichernOK = true;
                            }

                            #endregion

                            #region --- Zahlenfelder füllen und Testen ob in Ordnung ---

                            #region --- Personalnr prüfen ---

                            if (!_sichernOK)
                            {
                                // A null or zero personnel number is rejected with 40010 before
                                // any database access, and the displayed name is set to the
                                // unknown text.
                                if (_strukTransaction.Personalnummer == null || _strukTransaction.Personalnummer == 0)
                                {
                                    _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40010);
                                    _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                    _findeValidierungsMeldung = null;
                                    _sichernOK = true;
                                    _strukTransaction.MitarbeiterName = AOResource.TXT_Unbekannt;
                                }
                                else
                                {
                                    // Mit einem einfachen SelectOne prüfen ob Personalnummer in Datenbank.
                                    AMAMOLOMitarbeiter _suchMitarbeiter = new AMAMOLOMitarbeiter();
                                    _suchMitarbeiter.AMAMIPersonalnummer = _strukTransaction.Personalnummer ?? default;
                                    // A null result means the number does not exist in the client
                                    // database. Message 40020 gets the number formatted into its
                                    // placeholder, and the transaction's employee reference is
                                    // cleared.
                                    _mOLOMitarbeiter = AMADBLOMitarbeiter.SelectOneEinfach(pContextMandantLohn, _suchMitarbeiter);
                                    if (_mOLOMitarbeiter == null)  // in der Clientdatenbank wurde keinen Mitarbeiter gefunden
                                    {
                                        _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40020);
                                        _findeValidierungsMeldung.ValidierungsMeldung = string.Format(_findeValidierungsMeldung.ValidierungsMeldung, (_strukTransaction.Personalnummer ?? default).ToString());
                                        _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                        _findeValidierungsMeldung = null;
                                        _sichernOK = true;
                                        _strukTransaction.MitarbeiterName = AOResource.TXT_Unbekannt;
                                        _strukTransaction.Mitarbeiter = null;
                                    }
                                    else
                                    {
                                        // The display name is built as surname, a space, then
                                        // first name, and the full employee record is attached to
                                        // the transaction for later use.
                                        _strukTransaction.MitarbeiterName = _mOLOMitarbeiter.AMAMIName + " " + _mOLOMitarbeiter.AMAMIVorname;
                                        _strukTransaction.Mitarbeiter = _mOLOMitarbeiter;
                                    }
                                }
                            }

                            #endregion

                            #region --- Jahr prüfen ---

                            if (!_sichernOK)
                            {
                                // A transaction is accepted only for the global calendar year; a
                                // null year differs from it as well and is rejected with 40050.
                                if (_strukTransaction.Jahr != AALGlobal.GLLOKalenderJahr)
                                {
                                    _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40050);
                                    _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                    _findeValidierungsMeldung = null;
                                    _sichernOK = true;
                                }
                            }

                            #endregion

                            #region --- Mitarbeiter Ein- Austritt prüfen ---

                            if (!_sichernOK && _mOLOMitarbeiter != null)
                            {
                                // The period is used as the month of the first day of that month;
                                // for example, period 3 gives the first day of the third month of
                                // the transaction year. A period outside 1 to 12 makes the
                                // constructor throw, which the outer catch logs and rethrows.
                                DateTime _isDatum = new DateTime(_strukTransaction.Jahr ?? default, _strukTransaction.Periode ?? default, 1);
                                // Only the employee ID is copied into a fresh object for the
                                // lookup, and a null context is passed. A null result for that
                                // date rejects the transaction with 40060.
                                if (GalneLor.Utilities.AOLOTools.GetMitarbeiterEinAustritt(null, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = _mOLOMitarbeiter.AMAMIMitarbeiterID }, _isDatum) == null)
                                {
                                    _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40060);
                                    _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                    _findeValidierungsMeldung = null;
                                    _sichernOK = true;
                                }
                            }

                            #endregion

                            #region --- Lohnart prüfen ---

                            if (!_sichernOK)
                            {
                                // A null or zero wage type number is rejected with 40030, and the
                                // display name is again set to the unknown text, replacing the
                                // name set by the personnel check.
                                if (_strukTransaction.LohnartNr == null || _strukTransaction.LohnartNr == 0)
                                {
                                    _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40030);
                                    _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                    _findeValidierungsMeldung = null;
                                    _sichernOK = true;
                                    _strukTransaction.MitarbeiterName = AOResource.TXT_Unbekannt;
                                }
                                else
                                {
                                    AMAMOLOLohnart _findeLohnart = null;
                                    int _jahr = _strukTransaction.Jahr ?? default;
                                    int _lohnart = _strukTransaction.LohnartNr ?? default;

                                    // zuerst die verwendeten Lohnarten aus _mListValiderungLohnart probieren
                                    if (MListValiderungLohnart != null && MListValiderungLohnart.Count > 0)
                                         _findeLohnart = MListValiderungLohnart.Where(w => w.AMAKJJahr == _jahr && w.AMALALohnartNr == _lohnart).FirstOrDefault();

                                    // nichts gefunden versuchen wir es in der Datenbank
                                    if (_findeLohnart == null)
                                    {
                                        // On a cache miss the wage type is read from the database
                                        // for the transaction's year and number, and only a found
                                        // record is cached; a not-found number is queried again
                                        // for each transaction that uses it.
                                        _findeLohnart = AMADBLOLohnart.SelectOneNEU(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = _jahr, AMALALohnartNr = _lohnart});
                                        if (_findeLohnart != null)
                                            MListValiderungLohnart.Add(_findeLohnart);
                                    }

                                    // ist die Lohnaert nicht in der Datanbank sind die Eingaben falsch gemacht worden
                                    if (_findeLohnart == null)
                                    {
                                        // Message 40040 gets the wage type number and the year
                                        // formatted into its placeholders, in that order, and the
                                        // transaction's wage type reference is cleared.
                                        _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40040);
                                        _findeValidierungsMeldung.ValidierungsMeldung = string.Format(_findeValidierungsMeldung.ValidierungsMeldung, _lohnart, _jahr);
                                        _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                        _findeValidierungsMeldung = null;
                                        _sichernOK = true;
                                        _strukTransaction.Lohnart = null;
                                    }
                                    else // die Lohnart wurde gefunden
                                    {
                                        // The found wage type is attached even if the allowed-list
                                        // check below rejects the transaction, so rejected entries
                                        // still show which wage type was meant.
                                        _strukTransaction.Lohnart = _findeLohnart;

                                        // ist die gefundene Lohnart in der Liste der gültigen
                                        if (MListInVorerfassungErlaubteLohnart != null && MListInVorerfassungErlaubteLohnart.Count > 0 && MListInVorerfassungErlaubteLohnart.Where(w => w.AMALALohnartNr == _findeLohnart.AMALALohnartNr).FirstOrDefault() == null)
                                        {
                                            // This only triggers when the allowed list has
                                            // entries; if it is empty, every existing wage type
                                            // passes this check. The comparison uses the wage type
                                            // number only.
                                            _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40070);
                                            _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                            _findeValidierungsMeldung = null;
                                            _sichernOK = true;
                                        }

                                        // wenn Lohnart ok ist dann kann auch geprüft werden ob die Ansatz oder Anteilsfelder erfasst werden dürfen
                                        if (!_sichernOK)
                                        {
                                            // The helper returns flags saying which input fields
                                            // are locked for this wage type; a null result means
                                            // no lock check is done and the transaction passes.
                                            AALStrukLohnartzeile _strukLohnartManuell = AOUTools.EingabeGesperrt(_findeLohnart);

                                            if (_strukLohnartManuell != null)
                                            {
                                                // A positive base quantity on a wage type with a
                                                // locked base quantity is rejected with 40100. A
                                                // zero or null quantity never trips this check, even
                                                // when the field is locked.
                                                if (_strukTransaction.MengeBasis > 0 && _strukLohnartManuell.IsBasisMengeGesperrt)
                                                {
                                                    _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40100);
                                                    _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                                    _findeValidierungsMeldung = null;
                                                    _sichernOK = true;
                                                }
                                                if (!_sichernOK)
                                                {
                                                    // The rate check runs only if the base quantity
                                                    // check passed, so a transaction that breaks both
                                                    // locks reports only 40100; a positive rate on a
                                                    // locked rate field gives 40110.
                                                    if (_strukTransaction.Ansatz > 0 && _strukLohnartManuell.IsAnsatzGesperrt)
                                                    {
                                                        _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40110);
                                                        _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                                        _findeValidierungsMeldung = null;
                                                        _sichernOK = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            // Rejected transactions go to the output as a clone carrying the
                            // failure message and skip all value lookups below.
                            if (_sichernOK)
                            {
                                if (_return.AALStrukVorerfassungValidierungOUT.AbaListTransaction == null)
                                    _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction = new List<AALStrukVorerfassungImportTransaction>();
                                _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction.Add(_strukTransaction.Clone<AALStrukVorerfassungImportTransaction>());
                            }

                            // Sind die Prüf in Ordnung, gibt es gestzte Daten von vorher, Wert ermitteln
                            if (!_sichernOK)
                            {
                                // Key for the existing pre-entry record: year, period, employee ID
                                // and wage type number. The employee comes from the personnel
                                // check, which is guaranteed to have found one when no check
                                // failed.
                                AMAMOLOVorerfassungLA _dOLOVorerfassungLA = new AMAMOLOVorerfassungLA();
                                _dOLOVorerfassungLA.AMAKJJahr = _strukTransaction.Jahr ?? default;
                                _dOLOVorerfassungLA.AMAAPPeriodeID = _strukTransaction.Periode ?? default;
                                _dOLOVorerfassungLA.AMAMIMitarbeiterID = _mOLOMitarbeiter.AMAMIMitarbeiterID;
                                _dOLOVorerfassungLA.AMALALohnartNr = _strukTransaction.LohnartNr ?? default;

                                // Every key part must be positive, otherwise no lookup or value
                                // filling happens, and the transaction falls through to be
                                // reported as OK with its own values.
                                if (_dOLOVorerfassungLA.AMAKJJahr > 0 && _dOLOVorerfassungLA.AMAAPPeriodeID > 0 &&
                                    _dOLOVorerfassungLA.AMAMIMitarbeiterID > 0 && _dOLOVorerfassungLA.AMALALohnartNr > 0)
                                {
                                    #region --- AMADBLOVorerfassungLA prüfen ---

                                    // An existing pre-entry for the same key means the import
                                    // would overlap it; only then are warnings possible, and no
                                    // values are filled from it.
                                    AMAMOLOVorerfassungLA _imArchiv = AMADBLOVorerfassungLA.SelectOne(pContextMandantLohn, _dOLOVorerfassungLA);

                                    if (_imArchiv != null)
                                    {
                                        // The clone is taken before the base quantity warning is
                                        // written onto the original, so the rate warning below is
                                        // attached to an untouched copy and does not replace the
                                        // 40080 message.
                                        AALStrukVorerfassungImportTransaction _strukTransaktionClone = _strukTransaction.Clone<AALStrukVorerfassungImportTransaction>();
                                        // Both the imported and the stored base quantity must be
                                        // positive to warn with 40080. The message is written onto
                                        // the input transaction itself as well as onto the output
                                        // clone.
                                        if (_strukTransaction.MengeBasis > 0 && _imArchiv.AMAVLMengeBasis > 0)
                                        {
                                            _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40080);
                                            _strukTransaction.ValidierungsMeldung = _findeValidierungsMeldung;
                                            _findeValidierungsMeldung = null;
                                            _bereitsWarnungVorhanden = true;

                                            if (_return.AALStrukVorerfassungValidierungOUT.AbaListTransaction == null)
                                                _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction = new List<AALStrukVorerfassungImportTransaction>();
                                            _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction.Add(_strukTransaction.Clone<AALStrukVorerfassungImportTransaction>());
                                        }

                                        // Independent of the base quantity warning, so a
                                        // transaction that overlaps in both values produces two
                                        // output entries, one with 40080 and one with 40090, and
                                        // both are counted separately at the end.
                                        if (_strukTransaktionClone.Ansatz > 0 && _imArchiv.AMAVLAnsatz > 0)
                                        {
                                            _findeValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(_parameter, 40090);
                                            _strukTransaktionClone.ValidierungsMeldung = _findeValidierungsMeldung;
                                            _findeValidierungsMeldung = null;
                                            _bereitsWarnungVorhanden = true;

                                            if (_return.AALStrukVorerfassungValidierungOUT.AbaListTransaction == null)
                                                _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction = new List<AALStrukVorerfassungImportTransaction>();
                                            _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction.Add(_strukTransaktionClone.Clone<AALStrukVorerfassungImportTransaction>());

                                        }
                                    }
                                    else
                                    {
                                        // No pre-entry exists for this key, so values are taken
                                        // from the employee's payroll-run entry for the same wage
                                        // type, year and period, if there is one.
                                        int _lJahr = _strukTransaction.Jahr ?? default;
                                        int _lPeriode = _strukTransaction.Periode ?? default;
                                        int _lAttribut = _strukTransaction.LohnartNr ?? default;

                                        // Lohnlaufdaten prüfen aus mitarbeiterlohnart
                                        AMAMOLOMitarbeiterLA _imLohnlauf = AMADBLOMitarbeiterLA.SelectOneIncludeVorerfassung(
                                             pContextMandantLohn
                                            ,_mOLOMitarbeiter
                                            ,_lAttribut
                                            ,_lJahr
                                            ,_lPeriode
                                        );

                                        // A found value replaces the transaction's value only if
                                        // the found value is positive and the transaction's value
                                        // is null or zero; for example, an imported rate of 0 with
                                        // a stored rate of 25.5 becomes 25.5, while an imported
                                        // rate of 10 stays 10.
                                        if (_imLohnlauf != null)
                                        {
                                            // Wurde im Lohnlauf ein Wert gefunden wird er übernommen, sofern die Transaktion keinen Wert hat
                                            if (_imLohnlauf.AMAMLMengeBasis != null)
                                            {
                                                if (_imLohnlauf.AMAMLMengeBasis > 0)
                                                {
                                                    if (_strukTransaction.MengeBasis == null || _strukTransaction.MengeBasis == 0)
                                                        _strukTransaction.MengeBasis = _imLohnlauf.AMAMLMengeBasis;
                                                }
                                            }
                                            if (_imLohnlauf.AMAMLAnsatz != null)
                                            {
                                                if (_imLohnlauf.AMAMLAnsatz > 0)
                                                {
                                                    if (_strukTransaction.Ansatz == null || _strukTransaction.Ansatz == 0)
                                                        _strukTransaction.Ansatz = _imLohnlauf.AMAMLAnsatz;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            int _mandantLJahr = _strukTransaction.Jahr ?? default;
                                            int _mandantLPeriode = _strukTransaction.Periode ?? default;
                                            int _mandantLAttribut = _strukTransaction.LohnartNr ?? default;

                                            // This client-wide fallback is used only when the
                                            // employee has no payroll-run entry. It uses the same
                                            // fill rule: a positive stored value fills an empty or
                                            // zero transaction value.
                                            AMAMOLOMandantVorerfassungLA _mandanteLohnlauf = AMADBLOMandantVorerfassungLA.SelectOneNurAktivInclude(pContextMandantLohn, _mandantLJahr, _mandantLAttribut, _mandantLPeriode);

                                            if (_mandanteLohnlauf != null)
                                            {
                                                // Wurde im MandantenLohnlauf ein Wert gefunden wird er übernommen, sofern die Transaktion keinen Wert hat
                                                if (_mandanteLohnlauf.AMAULMengeBasis != null)
                                                {
                                                    if (_mandanteLohnlauf.AMAULMengeBasis > 0)
                                                    {
                                                        if (_strukTransaction.MengeBasis == null || _strukTransaction.MengeBasis == 0)
                                                            _strukTransaction.MengeBasis = _mandanteLohnlauf.AMAULMengeBasis;
                                                    }
                                                }
                                                if (_mandanteLohnlauf.AMAULAnsatz != null)
                                                {
                                                    if (_mandanteLohnlauf.AMAULAnsatz > 0)
                                                    {
                                                        if (_strukTransaction.Ansatz == null || _strukTransaction.Ansatz == 0)
                                                            _strukTransaction.Ansatz = _mandanteLohnlauf.AMAULAnsatz;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                }
                            }

                            // Warnmeldung die Werte Ansatz und Menge Basis
                            if (!_sichernOK && !_bereitsWarnungVorhanden)
                            {
                                // Level 5 is the type counted as OK at the end. This assumes the
                                // transaction arrives with a message object already attached,
                                // because only failing checks and warnings assign a new one.
                                _strukTransaction.ValidierungsMeldung.FehlerLevel = new AALFehlerLevel(5);

                                // The base quantity is shown with group separators and up to five
                                // decimals, so 1234.5 appears as 1,234.5 under a culture that uses
                                // comma grouping. This assignment replaces any text already in the
                                // message.
                                if (_strukTransaction.MengeBasis != null && _strukTransaction.MengeBasis > 0)
                                    _strukTransaction.ValidierungsMeldung.ValidierungsMeldung = AOResource.TXT_Menge_Basis + ": " + _strukTransaction.MengeBasis.GetValueOrDefault().ToString("###,###,###,###,###,###,##0.#####;");

                                // The rate either starts the message or is appended after a comma.
                                // For example, base quantity 8 and rate 25.5 give the base
                                // quantity label, 8, a comma, then the rate label and 25.5.
                                if (_strukTransaction.Ansatz != null && _strukTransaction.Ansatz > 0)
                                {
                                    if (String.IsNullOrEmpty(_strukTransaction.ValidierungsMeldung.ValidierungsMeldung))
                                        _strukTransaction.ValidierungsMeldung.ValidierungsMeldung = AOResource.TXT_Ansatz + ": " + _strukTransaction.Ansatz.GetValueOrDefault().ToString("###,###,###,###,###,###,##0.#####;");
                                    else
                                        _strukTransaction.ValidierungsMeldung.ValidierungsMeldung = _strukTransaction.ValidierungsMeldung.ValidierungsMeldung + ", " + AOResource.TXT_Ansatz + ": " + _strukTransaction.Ansatz.GetValueOrDefault().ToString("###,###,###,###,###,###,##0.#####;");
                                }

                                // Every transaction reaches exactly one of the add sites
                                // (rejected, warned or OK), so after a non-empty loop the list
                                // exists when the counters below read it.
                                if (_return.AALStrukVorerfassungValidierungOUT.AbaListTransaction == null)
                                    _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction = new List<AALStrukVorerfassungImportTransaction>();
                                _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction.Add(_strukTransaction.Clone<AALStrukVorerfassungImportTransaction>());
                            }

                            #endregion
                        }

                        // Counts are per output entry, not per transaction, so a transaction with
                        // both overlap warnings adds two to the warning or error count, depending
                        // on the types its messages carry. Types 5, 2 and 3 are counted as OK,
                        // warning and error.
                        _return.AALStrukVorerfassungValidierungOUT.ValidierungAnzahlOKRecords = _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction.Where(w => w.ValidierungsMeldung.FehlerLevel.FehlerTyp == 5).Count();
                        _return.AALStrukVorerfassungValidierungOUT.ValidierungAnzahlWarnungRecords = _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction.Where(w => w.ValidierungsMeldung.FehlerLevel.FehlerTyp == 2).Count();
                        _return.AALStrukVorerfassungValidierungOUT.ValidierungAnzahlFehlerRecords = _return.AALStrukVorerfassungValidierungOUT.AbaListTransaction.Where(w => w.ValidierungsMeldung.FehlerLevel.FehlerTyp == 3).Count();

                        #endregion
                    }

                    #endregion

                    #endregion

                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged; the exception is then passed on to the
                // caller, so no partial result is returned.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }

            // The caller's import object is returned as the input part, including the names,
            // employee and wage type references, messages and filled values set on its
            // transactions above.
            _return.AALStrukVorerfassungImportIN = pStructVorerfassungValidierung.AALStrukVorerfassungImportIN;
            return _return;
        }

        #endregion

    }
}
