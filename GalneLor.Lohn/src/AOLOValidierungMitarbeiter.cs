/*
 * Runs the plausibility checks before a payroll run and turns each finding into a validation
 * message identified by a numeric code. LohnlaufMitarbeiterValidierungListe resets the static
 * caches and loads the employees and the suppressed codes in bulk. It then hands each employee to
 * LohnlaufMitarbeiterValidierung, which opens its own context and calls the private checks in a
 * fixed order: insurances, wage types, payout, entry and exit, master data, withholding tax,
 * earlier payslips and open tasks. The insurance check fans out into separate AHV/ALV, UVG, UVGZ,
 * KTG, BVG and FAK checks, all of which fill and read the shared static caches.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    #region public static class AOLOValidierungMitarbeiter
    /// <summary>
    /// Static helper that checks one or more employees before a payroll run and returns warnings.
    /// It keeps no instance state: the static lists below are lookup caches shared by every call
    /// and by every thread that calls in, so two runs at once on different threads would clear and
    /// fill the same lists.
    /// </summary>
    public static class AOLOValidierungMitarbeiter
    {
        #region Variables
        /// <summary>
        /// Validation codes the client has switched off, loaded once per batch run.
        /// CheckValidierungCancel is asked against this list before a suppressible warning is
        /// added, so an empty list means every such warning is reported.
        /// </summary>
        public static List<AMAMOLOValidierungCancel>? MListValidierungCancel = new List<AMAMOLOValidierungCancel>();

        /// <summary>
        /// Cache of insurance records keyed by year and insurance ID, filled lazily by the
        /// per-insurance checks so that employees sharing an insurer cause only one database read.
        /// It is reset only at the start of LohnlaufMitarbeiterValidierungListe; single-employee
        /// calls reuse whatever an earlier batch left in it.
        /// </summary>
        public static List<AMAMOLOVersicherung>? MListValiderungVersicherung = new List<AMAMOLOVersicherung>();
        /// <summary>
        /// Cache of insurance detail rows keyed by year, insurance ID and detail ID. It follows the
        /// same lifetime as the insurance cache above.
        /// </summary>
        public static List<AMAMOLOVersicherungDetail>? MListValiderungVersicherungDetail = new List<AMAMOLOVersicherungDetail>();
        /// <summary>
        /// Cache of family allowance rate rows keyed by year, insurance ID and canton of the
        /// workplace. An empty canton code is a key like any other, so a lookup with no resolved
        /// canton is cached and reused as well.
        /// </summary>
        public static List<AMAMOLOVersicherungFAKAnsatz>? MListValiderungVersicherungFAKAnsatz = new List<AMAMOLOVersicherungFAKAnsatz>();
        /// <summary>
        /// Remembers per year and canton whether withholding tax tariffs exist, so
        /// AAPDBQuellensteuerTarife.CheckExist runs at most once per pair within a batch. Negative
        /// results are stored too, with ValidierungOK left at its default.
        /// </summary>
        public static List<AOLOValiderungMitarbeiterQSTKanton>? MListValiderungMitarbeiterQSTKanton = new List<AOLOValiderungMitarbeiterQSTKanton>();

        /// <summary>
        /// Cache of wage types looked up by the family allowance checks, always keyed with the
        /// global calendar year rather than the year being validated.
        /// </summary>
        public static List<AMAMOLOLohnart>? MListValiderungLohnart = new List<AMAMOLOLohnart>();
        #endregion

        #region LohnlaufMitarbeiterValidierung(StructMitarbeiterValidierungEin)
        /// <summary>
        /// Validiert ob bei einem Mitarbeiter die Angaben korrekt oder unvollständig sind.
        /// </summary>
        /// <param name="pStructMitarbeiterValidierungEin">LohnlaufMitarbeiterValidierung: Struktur für die Mitarbeiter-Validierung.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        public static List<AALValidierungsMeldung> LohnlaufMitarbeiterValidierung(AALGlobalLohn.StructLohndatenMitarbeiterValidierungEin pStructMitarbeiterValidierungEin)
        {
            // Starts as an empty object, but it is replaced before any check runs. It is only read
            // inside the branch where the input employee is not null.
            AMAMOLOMitarbeiter _mitarbeiter = new AMAMOLOMitarbeiter();
            // Holds the result of the sub-check that ran last. Its contents are copied into the
            // total list right after each call, so only the total list carries anything once the
            // method returns.
            List<AALValidierungsMeldung>? _listValidierungsMeldungen = null;
            // Collects the messages of all sub-checks in call order. It is returned on every path
            // that does not throw, so both a null employee and an employee with no findings give
            // an empty, non-null list.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            // A null employee yields an empty list rather than an exception.
            if (pStructMitarbeiterValidierungEin.Mitarbeiter != null)
            {
                // Any exception, whether from loading or cloning the employee or from any
                // sub-check, ends the validation of this employee. Messages gathered before the
                // failure are dropped, because the total list is returned only after the try block
                // completes.
                try
                {
                    // One context is shared by all sub-checks of this employee. In batch mode this
                    // opens a second connection next to the caller's context, once per employee.
                    using (AOMandantLohnContextCore _contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // Ensures the connection is open before the first query. Every sub-check
                        // below that needs the database runs its queries on this one context, so
                        // the open state carries through the whole sequence.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_contextMandantLohn);
                        // When MitarbeiterVonDBNeuLesen is set the employee is re-read with its
                        // related data. Otherwise a deep clone is validated, so a check that fills
                        // lists on the employee, such as the FAK check loading payroll years, does
                        // not change the caller's object.
                        if (pStructMitarbeiterValidierungEin.MitarbeiterVonDBNeuLesen == true)
                        {
                            // SelectOneNeu receives the passed employee and the context, and the
                            // object it returns is what every check below reads. The passed object
                            // is not used again after this point.
                            _mitarbeiter = AMADBLOMitarbeiter.SelectOneNeu(_contextMandantLohn, pStructMitarbeiterValidierungEin.Mitarbeiter);
                        }
                        else
                        {
                            // DeepClone is generic on the employee type, so the clone has the same
                            // type and is handed to the same checks as a re-read employee would
                            // be.
                            _mitarbeiter = pStructMitarbeiterValidierungEin.Mitarbeiter.DeepClone<AMAMOLOMitarbeiter>();
                        }

                        // The same temporary list is reused for each sub-check. A null result is
                        // skipped, and the messages are appended in this fixed order, which is the
                        // order the user sees them.
                        _listValidierungsMeldungen = null;
                        // A missing EinAustrittID becomes 0. What a lookup with ID 0 finds depends
                        // on the data layer.
                        _listValidierungsMeldungen = ValidierungMitarbeiterVersicherung(_contextMandantLohn, _mitarbeiter, pStructMitarbeiterValidierungEin.EinAustrittID.GetValueOrDefault(0), pStructMitarbeiterValidierungEin.LohnlaufTyp, pStructMitarbeiterValidierungEin.Abrechnungsperiode);
                        // Each sub-check gets the same context and the same employee object, so
                        // the FAK check's write-back of payroll years is visible to the checks
                        // that run after it.
                        if (_listValidierungsMeldungen is object)
                        {
                            _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                        }

                        _listValidierungsMeldungen = null;
                        // The wage type check takes its year from the struct's Kalenderjahr, while
                        // the insurance and withholding tax checks derive their year from the run
                        // type, the exit date or the global calendar year. A caller that sets
                        // Kalenderjahr to a year other than the period's year therefore gets wage
                        // type and payslip checks for a different year than the insurance checks.
                        _listValidierungsMeldungen = ValidierungLohnarten(_contextMandantLohn, pStructMitarbeiterValidierungEin.Kalenderjahr, pStructMitarbeiterValidierungEin.Abrechnungsperiode, _mitarbeiter, pStructMitarbeiterValidierungEin.LohnlaufTyp, pStructMitarbeiterValidierungEin.InklusivMitarbeiterLohndaten);
                        if (_listValidierungsMeldungen is object)
                        {
                            _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                        }

                        _listValidierungsMeldungen = null;
                        // The payout check reads only the payout entries already loaded on the
                        // employee. The context is passed but not queried by it, so an employee
                        // whose payout list was not loaded is reported as having no payout
                        // entries.
                        _listValidierungsMeldungen = ValidierungAuzahlungsangaben(_contextMandantLohn, _mitarbeiter);
                        if (_listValidierungsMeldungen is object)
                        {
                            _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                        }

                        _listValidierungsMeldungen = null;
                        // The entry and exit check looks up the record for the same EinAustrittID
                        // as the insurance check above. For an exit payroll, the dates reported
                        // here therefore belong to the same employment period that was used to
                        // pick the insurance year.
                        _listValidierungsMeldungen = ValidierungMitarbeiterEinAustritt(_contextMandantLohn, _mitarbeiter, pStructMitarbeiterValidierungEin.EinAustrittID.GetValueOrDefault(0), pStructMitarbeiterValidierungEin.Abrechnungsperiode);
                        if (_listValidierungsMeldungen is object)
                        {
                            _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                        }

                        _listValidierungsMeldungen = null;
                        // Receives the whole input struct because it needs the settlement date,
                        // the open advances and the run type, which the other checks do not.
                        _listValidierungsMeldungen = ValidierungMitarbeiter(_contextMandantLohn, _mitarbeiter, pStructMitarbeiterValidierungEin);
                        if (_listValidierungsMeldungen is object)
                        {
                            _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                        }

                        _listValidierungsMeldungen = null;
                        // The withholding tax check is gated internally by the client's
                        // withholding tax switch and the employee's liability flag. For a client
                        // without withholding tax, or for an employee who is not liable, it
                        // returns an empty list without any query.
                        _listValidierungsMeldungen = ValidierungMitarbeiterQST(_contextMandantLohn, _mitarbeiter, pStructMitarbeiterValidierungEin.EinAustrittID.GetValueOrDefault(0), pStructMitarbeiterValidierungEin.LohnlaufTyp, pStructMitarbeiterValidierungEin.Abrechnungsperiode);
                        if (_listValidierungsMeldungen is object)
                        {
                            _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                        }

                        _listValidierungsMeldungen = null;
                        // Unlike the other calls, this one passes EinAustrittID as a nullable
                        // value. ValidierungLohnabrechnung turns a missing ID into 0 itself when
                        // it builds its payslip filters.
                        _listValidierungsMeldungen = ValidierungLohnabrechnung(_contextMandantLohn, pStructMitarbeiterValidierungEin.Kalenderjahr, pStructMitarbeiterValidierungEin.Abrechnungsperiode, pStructMitarbeiterValidierungEin.EinAustrittID, pStructMitarbeiterValidierungEin.LohnlaufNr, _mitarbeiter);
                        if (_listValidierungsMeldungen is object)
                        {
                            _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                        }

                        _listValidierungsMeldungen = null;
                        // Open tasks come from the employee's loaded task list only; this check
                        // takes no context.
                        _listValidierungsMeldungen = ValidierungOffeneAufgaben(pStructMitarbeiterValidierungEin.Kalenderjahr, pStructMitarbeiterValidierungEin.Abrechnungsperiode, _mitarbeiter);
                        if (_listValidierungsMeldungen is object)
                        {
                            _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                        }
                    }
                }
                catch (Exception _exception)
                {
                    // Logs the innermost exception, then rethrows. Using throw with the variable
                    // resets the stack trace to this method, so the trace in the log is the only
                    // full record of where the error began.
                    AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                    throw _exception;
                }
            }

            // Reached only when no exception occurred. For a null employee it returns the empty
            // list created at the start.
            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region LohnlaufMitarbeiterValidierungListe(StructMitarbeiterValidierungMehrere,BackgroundWorker?)
        /// <summary>
        /// Validiert ob bei einen oder mehreren Mitarbeiter die Angaben korrekt oder unvollständig sind.
        /// </summary>
        /// <param name="pStructMitarbeiterValidierungMehrere">LohnlaufMitarbeiterValidierung: Struktur für die Mitarbeiter in der Validierung.</param>
        /// <param name="pWorkerMitarbeiterValidierung">BackgroundWorker: Progressanzeige</param>
        /// <returns>List(Of AOLOMitarbeiterMeldung): Liste der gefundenen Validierungsfehler für mehrere Mitarbeiter</returns>
        public static List<AOLOMitarbeiterMeldung> LohnlaufMitarbeiterValidierungListe(AALGlobalLohn.StructLohndatenMitarbeiterValidierungMehrere pStructMitarbeiterValidierungMehrere, BackgroundWorker? pWorkerMitarbeiterValidierung)
        {
            // Count of employees processed so far. It is passed to ReportProgress as the progress
            // value, which is an absolute count, not a percentage.
            int _z = 0;

            // Declared before the using statement but assigned in it, so it is still disposed when
            // the using block ends.
            AOMandantLohnContextCore _contextMandantLohn;
            // The flat result list: one entry per message, each paired with its employee. An
            // employee without findings adds nothing here and shows up only through the progress
            // callback.
            List<AOLOMitarbeiterMeldung>? _listMitarbeiterValidierung = new List<AOLOMitarbeiterMeldung>();
            // Receives each employee's message list. It is replaced on every iteration by the list
            // that the single-employee method returns.
            List<AALValidierungsMeldung> _listValidierungsMeldungen = new List<AALValidierungsMeldung>();

            // The employee object that is actually validated and attached to the messages. It is
            // either the bulk-loaded row, a fallback reload or a clone of the input.
            AMAMOLOMitarbeiter? _mitarbeiterNeu = null;
            // The open advances of the current employee. It stays null when the input struct
            // carries none for this person.
            AALStrukMitarbeiterOffeneVorschuesse? _mitarbeiterOffeneVorschuss = null;

            // Resets all static caches at the start of each batch so that data from an earlier
            // run, such as changed insurance setup, is not reused.
            MListValidierungCancel = new List<AMAMOLOValidierungCancel>();

            MListValiderungVersicherung = new List<AMAMOLOVersicherung>();
            MListValiderungVersicherungDetail = new List<AMAMOLOVersicherungDetail>();
            MListValiderungVersicherungFAKAnsatz = new List<AMAMOLOVersicherungFAKAnsatz>();
            MListValiderungMitarbeiterQSTKanton = new List<AOLOValiderungMitarbeiterQSTKanton>();
            MListValiderungLohnart = new List<AMAMOLOLohnart>();


            // This context serves only the bulk employee query, the suppression list and the
            // per-employee fallback reads. None of the checks run on it, because each
            // single-employee call opens its own context.
            using (_contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Opens the connection before the bulk query, which is the first database access
                // of the batch.
                AOMandantLohnContextCore.CheckDbConnectionOpen(_contextMandantLohn);

                // The IDs of all requested employees, used to load them in one query instead of
                // one query per employee.
                List<int> _mitarbeiterIDListe = pStructMitarbeiterValidierungMehrere.ListMitarbeiter.Select(p => p.AMAMIMitarbeiterID).ToList();
                // SelectAllValidierung is called regardless of MitarbeiterVonDBNeuLesen, so in
                // batch mode database data always takes precedence over the objects passed in when
                // a matching row exists.
                List<AMAMOLOMitarbeiter>? _listDBMitarbeiter = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllValidierung(_contextMandantLohn, _mitarbeiterIDListe));

                // Suppressed validation codes are read once per batch. The single-employee entry
                // point never loads them, so it uses whatever this method loaded last.
                MListValidierungCancel = AOLOTools.GetListValidierungCancel(_contextMandantLohn);

                // Reset before the loop, so the first employee of this batch is always reported as
                // progress 1.
                _z = 0;
                // Iterates the caller's list in its given order, so the messages in the result
                // appear grouped by employee in that same order. An employee listed twice, for
                // example once per entry and exit period, is validated twice and can produce the
                // same messages twice.
                foreach (AMAMOLOMitarbeiter _mitarbeiter in pStructMitarbeiterValidierungMehrere.ListMitarbeiter)
                {
                    // Clearing here has no effect on later results, because the variable is
                    // reassigned from the single-employee call below.
                    _listValidierungsMeldungen.Clear();
                    // Cleared for each employee, so a match from the previous iteration can never
                    // be used when this employee is missing from the bulk result.
                    _mitarbeiterNeu = null;

                    #region Mitarbeiter-Daten vorbereiten
                    // When the bulk query returns no rows at all, every employee takes the
                    // fallback below.
                    if (_listDBMitarbeiter is object && _listDBMitarbeiter.Count > 0)
                    {
                        // Linear search per employee, so a batch costs O(n²) in the number of
                        // employees; this is acceptable for typical payroll sizes.
                        _mitarbeiterNeu = _listDBMitarbeiter.Where(w => w.AMAMIMitarbeiterID == _mitarbeiter.AMAMIMitarbeiterID).FirstOrDefault();
                    }

                    // This fallback is reached only when the bulk query did not return this
                    // employee.
                    if (_mitarbeiterNeu is null)
                    {
                        // The fallback honours MitarbeiterVonDBNeuLesen. With true the employee is
                        // read on its own with SelectOneValidierung; otherwise the passed object
                        // is cloned.
                        if (pStructMitarbeiterValidierungMehrere.MitarbeiterVonDBNeuLesen == true)
                        {
                            // SelectOneValidierung receives the context and the passed employee
                            // and is the same loader family as the bulk SelectAllValidierung
                            // above, not the SelectOneNeu used by the single-employee entry point.
                            _mitarbeiterNeu = AMADBLOMitarbeiter.SelectOneValidierung(_contextMandantLohn, _mitarbeiter);
                        }
                        else
                        {
                            // A clone, so the later EinAustrittID assignment does not touch the
                            // caller's list entry.
                            _mitarbeiterNeu = _mitarbeiter.DeepClone<AMAMOLOMitarbeiter>();
                        }
                    }

                    // The entry and exit context comes from the input list, not from the database
                    // row, because the same employee may appear once per entry and exit period.
                    _mitarbeiterNeu.EinAustrittID = _mitarbeiter.EinAustrittID;

                    _mitarbeiterOffeneVorschuss = null;
                    // A null list and an empty list both leave the advance value null, which
                    // ValidierungMitarbeiter treats as no advances to check.
                    if (pStructMitarbeiterValidierungMehrere.ListMitarbeiterOffeneVorschuss != null && pStructMitarbeiterValidierungMehrere.ListMitarbeiterOffeneVorschuss.Count > 0)
                    {
                        // Picks the open advances for this employee. If none are found the value
                        // stays null and the advance check is skipped.
                        _mitarbeiterOffeneVorschuss = pStructMitarbeiterValidierungMehrere.ListMitarbeiterOffeneVorschuss.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == _mitarbeiterNeu.AMAMIMitarbeiterID).FirstOrDefault();
                    }
                    #endregion

                    // MitarbeiterVonDBNeuLesen is forced to false because the employee has already
                    // been loaded or cloned above, which avoids a second read per employee.
                    _listValidierungsMeldungen = LohnlaufMitarbeiterValidierung(new AALGlobalLohn.StructLohndatenMitarbeiterValidierungEin() { MitarbeiterVonDBNeuLesen = false, Kalenderjahr = pStructMitarbeiterValidierungMehrere.Kalenderjahr, Abrechnungsperiode = pStructMitarbeiterValidierungMehrere.Abrechnungsperiode, Abrechnungsdatum = pStructMitarbeiterValidierungMehrere.Abrechnungsdatum, EinAustrittID = _mitarbeiter.EinAustrittID, LohnlaufTyp = pStructMitarbeiterValidierungMehrere.LohnlaufTyp, LohnlaufNr = pStructMitarbeiterValidierungMehrere.LohnlaufNr, Mitarbeiter = _mitarbeiterNeu, MitarbeiterOffeneVorschuss = _mitarbeiterOffeneVorschuss, InklusivMitarbeiterLohndaten = pStructMitarbeiterValidierungMehrere.InklusivMitarbeiterLohndaten });
                    // The single-employee call never returns null on its non-throwing paths, so
                    // this test only guards the loop below.
                    if (_listValidierungsMeldungen is object)
                    {
                        foreach (AALValidierungsMeldung _itemValidierung in _listValidierungsMeldungen)
                        {
                            // Each message gets its own wrapper, so one AALValidierungsMeldung
                            // object is never shared between two result entries.
                            AOLOMitarbeiterMeldung _mitarbeiterMeldung = new AOLOMitarbeiterMeldung();
                            _mitarbeiterMeldung.Meldung = _itemValidierung;
                            // Every message is tagged with the same employee instance so the UI
                            // can group messages by person.
                            _mitarbeiterMeldung.Mitarbeiter = _mitarbeiterNeu;

                            _listMitarbeiterValidierung.Add(_mitarbeiterMeldung);
                        }
                    }
                    // Counts every employee that reached this point, whether or not it produced
                    // messages. With three employees in the list, the values reported are 1, 2 and
                    // 3.
                    _z++;

                    // Without a BackgroundWorker the batch runs without progress reports. When a
                    // worker is given, its WorkerReportsProgress must be enabled, because
                    // ReportProgress throws InvalidOperationException otherwise.
                    if (pWorkerMitarbeiterValidierung is object)
                    {
                        // Progress is reported after each employee, including those with no
                        // messages. The user state is the validated employee, not the input
                        // object.
                        pWorkerMitarbeiterValidierung.ReportProgress(_z, _mitarbeiterNeu);
                    }
                }

                // Returned inside the using block; the context is still disposed before the caller
                // receives the list.
                return _listMitarbeiterValidierung;
            }
        }
        #endregion

        #region ValidierungMitarbeiterEinAustritt(MAMOLOMandantBase, AMAMOLOMitarbeiter, Integer, AMAMOLOAbrechnungsperiode)
        /// <summary>
        /// Validiert EinAustritt des Mitarbeiters
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext?: Datenbankverbindung</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <param name="pEinAustrittID">Integer: EinAustrittID des Mitarbeiter für die Validierung.</param>
        /// <param name="pAbrechungsperiode">AMAMOLOAbrechnungsperiode: Abrechnungsperiode der Lohnabrechnung.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiterEinAustritt(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, int pEinAustrittID, AMAMOLOAbrechnungsPeriode pAbrechungsperiode)
        {
            // Loaded once and read by both the entry date check and the exit date check below.
            AMAMOLOMitarbeiterEinAustritt? _mitarbeiterEinAustritt = null;

            AALValidierungsMeldung? _validierungsInfo = null;
            // Returned on every non-throwing path. Codes 10120 and 10130 are the only ones this
            // method can add, each at most once.
            List<AALValidierungsMeldung> _listValidierungsInfos = new List<AALValidierungsMeldung>();

            // A null period or employee yields no messages rather than an exception.
            if (pMitarbeiter is object && pAbrechungsperiode is object)
            {
                try
                {
                    // If no entry and exit record matches the ID, neither date is checked.
                    _mitarbeiterEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pEinAustrittID });

                    // A record that exists but has neither date set passes this test and then
                    // produces no message, because the entry date check reads a null date and the
                    // exit date check requires a value.
                    if (_mitarbeiterEinAustritt is object)
                    {
                        #region Eintrittsdatum
                        // Code 10120: the entry date falls inside the settlement period. This is
                        // informational and only raised when the code is not suppressed.
                        if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10120) == false)
                        {
                            // The bounds behaviour of AOUCalculateDate.Between at DatumVon and
                            // DatumBis is defined there. A null entry date is passed through as
                            // is.
                            if (AOUCalculateDate.Between(_mitarbeiterEinAustritt.AMAAEDatumEintritt, pAbrechungsperiode.AMAAPDatumVon, pAbrechungsperiode.AMAAPDatumBis))
                            {
                                // The message is built from a fresh, empty parameter object
                                // because its text needs only the date, which is filled in on the
                                // next line.
                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10120);
                                // The message template takes the date as its first placeholder,
                                // formatted as dd.MM.yyyy. For example, an entry on 1 March 2024
                                // reads 01.03.2024.
                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _mitarbeiterEinAustritt.AMAAEDatumEintritt.GetValueOrDefault().ToString("dd.MM.yyyy"));

                                _listValidierungsInfos.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                        }
                        #endregion

                        #region Austrittsdatum
                        // Suppression is checked per code, so a client can switch off the exit
                        // date notice and still see the entry date notice.
                        if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10130) == false)
                        {
                            // The exit date is optional. Without one, code 10130 is never raised.
                            if (_mitarbeiterEinAustritt.AMAAEDatumAustritt.HasValue)
                            {
                                // Example: with a period from 01.06.2024 to 30.06.2024, an exit on
                                // 15.06.2024 gives code 10130 with 15.06.2024 in the text, while
                                // an exit on 15.07.2024 gives nothing.
                                if (AOUCalculateDate.Between(_mitarbeiterEinAustritt.AMAAEDatumAustritt, pAbrechungsperiode.AMAAPDatumVon, pAbrechungsperiode.AMAAPDatumBis))
                                {
                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10130);
                                    // GetValueOrDefault never falls back to DateTime.MinValue
                                    // here, because HasValue was checked above.
                                    _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _mitarbeiterEinAustritt.AMAAEDatumAustritt.GetValueOrDefault().ToString("dd.MM.yyyy"));

                                    _listValidierungsInfos.Add(_validierungsInfo);
                                    _validierungsInfo = null;
                                }
                            }
                        }
                        #endregion
                    }
                }
                catch (Exception _exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                    throw _exception;
                }
            }

            return _listValidierungsInfos;
        }
        #endregion

        #region ValidierungMitarbeiter(AOMandantLohnContextCore, AMAMOLOMitarbeiter, StructMitarbeiterValidierungEin)
        /// <summary>
        /// Validiert Mitarbeiter 
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <param name="pStructMitarbeiterValidierungEin">LohnlaufMitarbeiterValidierung: Struktur für die Mitarbeiter-Validierung.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, AALGlobalLohn.StructLohndatenMitarbeiterValidierungEin pStructMitarbeiterValidierungEin)
        {
            // The employee's AHV insurance assignment for the special case check. Only the first
            // AHV assignment in the loaded list is considered.
            AMAMOLOMitarbeiterVersicherung? _mitarbeiterVersicherungAHVALV;

            AALValidierungsMeldung? _validierungsInfo = null;
            // Collects codes 11000, 11010, 11020 and 11030 in that order. Each can appear at most
            // once, because the two 11010 texts are alternatives.
            List<AALValidierungsMeldung> _listValidierungsInfos = new List<AALValidierungsMeldung>();

            if (pMitarbeiter is object)
            {
                try
                {
                    #region Offene Vorschüsse 
                    // Code 11000 applies only if at least one open advance is selected for
                    // settlement and no wage type number for advances is set; 0 counts as not set.
                    if (pStructMitarbeiterValidierungEin.MitarbeiterOffeneVorschuss is object && pStructMitarbeiterValidierungEin.MitarbeiterOffeneVorschuss.ListAALStrukMitarbeiterOffeneVorschuesseDetail is object && pStructMitarbeiterValidierungEin.MitarbeiterOffeneVorschuss.ListAALStrukMitarbeiterOffeneVorschuesseDetail.Count > 0)
                    {
                        // Only advances the user has marked as selected count. Example: three open
                        // advances with none selected give no message, even when no advance wage
                        // type number is configured.
                        if (pStructMitarbeiterValidierungEin.MitarbeiterOffeneVorschuss.ListAALStrukMitarbeiterOffeneVorschuesseDetail.Where(w => w.Selektiert == true).Count() > 0)
                        {
                            if (pMitarbeiter.AMAMIVorschussLANr == null || pMitarbeiter.AMAMIVorschussLANr == 0)
                            {
                                // The template is used as is, because code 11000 takes no
                                // placeholder values.
                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 11000);
                                _listValidierungsInfos.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                        }
                    }
                    #endregion

                    #region Staatsangehörigkeit
                    // The residence permit checks apply to every nationality code other than "CH",
                    // including a null code.
                    if (pMitarbeiter.AMAMIStaatsangehoerigkeitCD != "CH")
                    {
                        // Both the permit end date and the settlement date must be present,
                        // otherwise the comparison is skipped.
                        if (pMitarbeiter.AMAMIAufenthaltBis is object && pStructMitarbeiterValidierungEin.Abrechnungsdatum is object)
                        {
                            // The suppression test sits inside the date checks, so when 11010 is
                            // switched off no date is formatted and no comparison is made.
                            if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 11010) == false)
                            {
                                // string.Format with an empty argument array returns the formatted
                                // date unchanged, unless the text contains braces.
                                string _datumAufenthaltsBis = string.Format(pMitarbeiter.AMAMIAufenthaltBis.GetValueOrDefault().ToString("dd.MM.yyyy"), Array.Empty<object>());

                                // An expired permit uses the Abgelaufen text. A permit ending
                                // within two months after the settlement date uses
                                // Nicht_Abgelaufen. Both share code 11010. Example: settlement
                                // date 31.01.2024 gives a limit of 31.03.2024, so a permit until
                                // 15.03.2024 triggers the second text.
                                if (pMitarbeiter.AMAMIAufenthaltBis < pStructMitarbeiterValidierungEin.Abrechnungsdatum)
                                {
                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 11010);
                                    // The resource text replaces the template text of code 11010.
                                    // The expired case and the soon-expiring case therefore share
                                    // the code but show different wording, each with the date as
                                    // its only placeholder.
                                    _validierungsInfo.ValidierungsMeldung = string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_11010_Abgelaufen, _datumAufenthaltsBis);
                                    _listValidierungsInfos.Add(_validierungsInfo);
                                    _validierungsInfo = null;
                                }
                                else if (pMitarbeiter.AMAMIAufenthaltBis <= pStructMitarbeiterValidierungEin.Abrechnungsdatum.GetValueOrDefault().AddMonths(2))
                                {
                                    // AddMonths keeps the day where it can and otherwise uses the
                                    // last day of the month. Example: a settlement date of
                                    // 31.12.2024 plus two months gives 28.02.2025, so a permit
                                    // ending 28.02.2025 is reported and one ending 01.03.2025 is
                                    // not.
                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 11010);
                                    _validierungsInfo.ValidierungsMeldung = string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_11010_Nicht_Abgelaufen, _datumAufenthaltsBis);
                                    _listValidierungsInfos.Add(_validierungsInfo);
                                    _validierungsInfo = null;
                                }
                            }
                        }
                    }
                    #endregion

                    #region Verarbeitungssperre
                    // A processing lock always produces code 11020. It is not tied to a
                    // suppression check.
                    if (pMitarbeiter.AMAMIVerarbeitungssperre == true)
                    {
                        // The message carries no placeholder, so the text only states that a
                        // processing lock is set.
                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 11020);
                        _listValidierungsInfos.Add(_validierungsInfo);
                        _validierungsInfo = null;
                    }
                    #endregion

                    #region AHV Sonderfall
                    // This check runs only from 2024 on, and only when no special AHV case is
                    // flagged and the employee has an AHV insurance.
                    if (pMitarbeiter.AMAMIAHVSonderfall == false)
                    {
                        // The period and a non-empty insurance list must both be present. A
                        // missing period, a year before 2024 or no loaded insurances skip the
                        // check without a message.
                        if (pStructMitarbeiterValidierungEin.Abrechnungsperiode is object && pStructMitarbeiterValidierungEin.Abrechnungsperiode.AMAKJJahr >= 2024 && pMitarbeiter.AMAMOListVersicherung is object && pMitarbeiter.AMAMOListVersicherung.Count > 0)
                        {
                            // The assignment's insurance type is compared with the AHV enum value
                            // cast to int. An employee with only other insurance types never
                            // reaches the 11030 check.
                            _mitarbeiterVersicherungAHVALV = pMitarbeiter.AMAMOListVersicherung.Where(w => w.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV).FirstOrDefault();

                            if (_mitarbeiterVersicherungAHVALV is object)
                            {
                                AMAMOLOVersicherung? _versicherung = null;
                                if (MListValiderungVersicherung is object && MListValiderungVersicherung.Count > 0)
                                {
                                    // Cache lookup by year; the database fallback below uses
                                    // JahrMonatID as the year key instead.
                                    _versicherung = MListValiderungVersicherung.Where(w => w.AMAKJJahr == pStructMitarbeiterValidierungEin.Abrechnungsperiode.AMAKJJahr && w.AMAVEVersicherungID == _mitarbeiterVersicherungAHVALV.AMAVEVersicherungID).FirstOrDefault();
                                }

                                if (_versicherung is null)
                                {
                                    // A record loaded here is not added to the cache, unlike in
                                    // the per-insurance checks.
                                    _versicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = pStructMitarbeiterValidierungEin.Abrechnungsperiode.JahrMonatID, AMAVEVersicherungID = _mitarbeiterVersicherungAHVALV.AMAVEVersicherungID });
                                }

                                // If the insurance is found neither in the cache nor in the
                                // database, the check ends without a message.
                                if (_versicherung is object)
                                {
                                    // Stays null when the entry and exit record is missing or has
                                    // no exit date, and is passed on unchanged to
                                    // GetAHVPflichtigkeit.
                                    DateTime? _datumEinAustritt = default;
                                    // The exit date feeds the contribution obligation. A record
                                    // missing for the given ID leaves it null.
                                    AMAMOLOMitarbeiterEinAustritt? _mitarbeiterEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pStructMitarbeiterValidierungEin.EinAustrittID.GetValueOrDefault(0) });
                                    if (_mitarbeiterEinAustritt is object)
                                    {
                                        _datumEinAustritt = _mitarbeiterEinAustritt.AMAAEDatumAustritt;
                                    }

                                    // Code 11030: see AALEnumAHVALVPflichtig.AHV_ALV.
                                    if (AOLOLohndatenErstellen.GetAHVPflichtigkeit(pStructMitarbeiterValidierungEin.LohnlaufTyp, pStructMitarbeiterValidierungEin.Abrechnungsperiode.AMAKJJahr, pStructMitarbeiterValidierungEin.Abrechnungsperiode.AMAAPPeriodeID, pMitarbeiter.AMAMIArtDerLohnzahlung.GetValueOrDefault(0), pMitarbeiter.AMAMIGeburtsdatum, pMitarbeiter.AMAMIGeschlecht, false, false, _versicherung, _datumEinAustritt, true).AHVALVPlichtigkeit == AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.AHV_ALV && AMADBLOLohndatenMitarbeiter.CountRetner(pContextMandantLohn, pStructMitarbeiterValidierungEin.Abrechnungsperiode.AMAKJJahr, pMitarbeiter.AMAMIMitarbeiterID) == 0)
                                    {
                                        // Code 11030 needs both conditions. The obligation
                                        // computed by GetAHVPflichtigkeit from run type, year,
                                        // period, payment type, birth date and sex must be
                                        // AHV_ALV, and AMADBLOLohndatenMitarbeiter.CountRetner
                                        // must return 0 for this employee and year. The two false
                                        // arguments and the final true are passed as fixed values.
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 11030);
                                        _listValidierungsInfos.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception _exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                    throw _exception;
                }
            }

            return _listValidierungsInfos;
        }
        #endregion

        #region ValidierungMitarbeiterVersicherung(AOMandantLohnContextCore, AMAMOLOMitarbeiter, AMAMOLOAbrechnungsPeriode)
        /// <summary>
        /// Validiert Sozialversicherungsdaten des Mitarbeiters
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <param name="pEinAustrittID">integer: EinAustrittNummer des Mitarbeiters für die Validierung.</param>
        /// <param name="pLohnlaufTyp">integer: Lohnlaufstyp für die Validierung.</param>
        /// <param name="pAbrechungsperiode">AMAMOLOAbrechnungsperiode: Abrechnungsperiode der Lohnabrechnung.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiterVersicherung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, int pEinAustrittID, int pLohnlaufTyp, AMAMOLOAbrechnungsPeriode pAbrechungsperiode)
        {
            // Collects the messages of up to six insurance checks in the fixed order AHV/ALV, UVG,
            // UVGZ, KTG, BVG and FAK. The BVG check is the only one that can be left out.
            List<AALValidierungsMeldung>? _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();
            List<AALValidierungsMeldung>? _listValidierungsMeldungen = null;

            // The employee's insurance assignments for the validated year. It starts empty, so an
            // exit payroll whose exit record cannot be found runs the checks against no
            // assignments.
            List<AMAMOLOMitarbeiterVersicherung>? _listMitarbeiterVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();
            // Stays 0 when an exit payroll has no usable exit record. All year-keyed lookups below
            // then use year 0.
            int _kalenderjahr = 0;

            // A null context or a null employee returns an empty list without running any of the
            // insurance checks.
            if (pContextMandantLohn is object && pMitarbeiter is object)
            {
                try
                {
                    // For an exit payroll the year comes from the exit date and insurances are
                    // re-read for that year. If the exit ID is 0 or no record exists, the year
                    // stays 0 and the list stays empty.
                    if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                    {
                        // An EinAustrittID of 0 or below never reaches the database here.
                        if (pEinAustrittID > 0)
                        {
                            AMAMOLOMitarbeiterEinAustritt? _einaustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pEinAustrittID });
                            if (_einaustritt is object)
                            {
                                // A missing exit date becomes DateTime.MinValue, so the year used
                                // is 1.
                                _kalenderjahr = _einaustritt.AMAAEDatumAustritt.GetValueOrDefault().Year;
                                // For an exit payroll the assignments come from the database for
                                // the exit year. The list already loaded on the employee object is
                                // not used in this branch.
                                _listMitarbeiterVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(AMADBLOMitarbeiterVersicherung.SelectAll(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, _kalenderjahr));
                            }
                        }
                    }
                    else
                    {
                        // For other run types the global calendar year applies and the employee's
                        // loaded insurances are used.
                        _kalenderjahr = AALGlobal.GLLOKalenderJahr;
                        // A new list is built from the loaded one, so the employee's own list is
                        // not affected by anything done to this one. If the employee's list is
                        // null, the List constructor throws ArgumentNullException, which is logged
                        // and rethrown.
                        _listMitarbeiterVersicherung = new List<AMAMOLOMitarbeiterVersicherung>(pMitarbeiter.AMAMOListVersicherung);
                    }

                    AALValidierungsMeldungParameter _validierungsParameter = new AALValidierungsMeldungParameter();
                    // This parameter object is not passed to any of the sub-checks below, which
                    // each build their own.
                    _validierungsParameter.Kalenderjahr = _kalenderjahr.ToString();

                    // All insurances of the year are loaded once and shared by the sub-checks,
                    // which avoids a CheckExist query in each one when the list is not empty.
                    List<AMAMOLOVersicherung>? _listVersicherung = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAll(pContextMandantLohn, _kalenderjahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Alle));

                    _listValidierungsMeldungen = null;
                    // Each insurance check gets the same year, the same assignment list and the
                    // same year list. Only UVG and FAK also need the employee, and UVG also needs
                    // the entry ID and the period for its payslip comparison.
                    _listValidierungsMeldungen = ValidierungMitarbeiterVersicherungAHVALV(pContextMandantLohn, _kalenderjahr, _listMitarbeiterVersicherung, _listVersicherung);
                    if (_listValidierungsMeldungen is object)
                    {
                        _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                    }

                    _listValidierungsMeldungen = null;
                    // The UVG check is the only insurance check that looks at earlier payslips,
                    // which is why the period and EinAustrittID are passed on to it.
                    _listValidierungsMeldungen = ValidierungMitarbeiterVersicherungUVG(pContextMandantLohn, _kalenderjahr, _listMitarbeiterVersicherung, pMitarbeiter, pEinAustrittID, pAbrechungsperiode, _listVersicherung);
                    if (_listValidierungsMeldungen is object)
                    {
                        _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                    }

                    _listValidierungsMeldungen = null;
                    _listValidierungsMeldungen = ValidierungMitarbeiterVersicherungUVGZ(pContextMandantLohn, _kalenderjahr, _listMitarbeiterVersicherung, _listVersicherung);
                    if (_listValidierungsMeldungen is object)
                    {
                        _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                    }

                    _listValidierungsMeldungen = null;
                    _listValidierungsMeldungen = ValidierungMitarbeiterVersicherungKTG(pContextMandantLohn, _kalenderjahr, _listMitarbeiterVersicherung, _listVersicherung);
                    if (_listValidierungsMeldungen is object)
                    {
                        _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                    }

                    // Employees flagged as not subject to the occupational pension (BVG) skip that
                    // check completely.
                    if (pMitarbeiter.AMAMINichtBVGUnterstellt == false)
                    {
                        _listValidierungsMeldungen = null;
                        _listValidierungsMeldungen = ValidierungMitarbeiterVersicherungBVG(pContextMandantLohn, _kalenderjahr, _listMitarbeiterVersicherung, _listVersicherung);
                        if (_listValidierungsMeldungen is object)
                        {
                            _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                        }
                    }

                    // The withholding tax record is needed here only to find the workplace for the
                    // family allowance canton.
                    AMAMOLOMitarbeiterQST? _mitarbeiterQSTDaten = GalneLor.Utilities.AOLOTools.GetMitarbetQSTAngaben(pContextMandantLohn, pAbrechungsperiode.AMAKJJahr, pAbrechungsperiode.AMAAPPeriodeID, pMitarbeiter.AMAMIMitarbeiterID, pLohnlaufTyp);

                    _listValidierungsMeldungen = null;
                    // The FAK check derives the canton of its rate row from this withholding tax
                    // record when one exists. A withholding tax record with a different workplace
                    // therefore changes which rate row is checked.
                    _listValidierungsMeldungen = ValidierungMitarbeiterVersicherungFAK(pContextMandantLohn, _kalenderjahr, _listMitarbeiterVersicherung, pMitarbeiter, _mitarbeiterQSTDaten, _listVersicherung);
                    if (_listValidierungsMeldungen is object)
                    {
                        _listValidierungsMeldungenGesamt.AddRange(_listValidierungsMeldungen);
                    }
                }
                catch (Exception _exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                    throw _exception;
                }
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungMitarbeiterVersicherungAHVALV(AOMandantLohnContextCore, Integer, List(Of AMAMOLOMitarbeiterVersicherung)?, List(Of AMAMOLOVersicherung)?)
        /// <summary>
        /// Validiert ob bei der AHV/ALV-Versicherung beim Mitarbeiter die notwendigen Angaben korrekt vorhanden sind.
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pKalenderjahr">integer: Kalenderjahr der validierten Daten.</param>
        /// <param name="pListMitarbeiterVersicherung">List(Of AMAMOLOMitarbeiterVersicherung): Aktiven Versicherungen des Mitarbeiters pro Kalenderjahr zum validieren.</param>
        /// <param name="pListVersicherung">List(Of AMAMOLOVersicherung): Aktiven Versicherungen pro Kalenderjahr zum validieren.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiterVersicherungAHVALV(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, List<AMAMOLOMitarbeiterVersicherung>? pListMitarbeiterVersicherung, List<AMAMOLOVersicherung>? pListVersicherung)
        {
            // Gathers codes 10001, 10010, 10011 and 10012. An employee with two AHV assignments
            // can receive each wage type code once per assignment.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;

            try
            {
                // A null assignment list yields no messages, even when the client has an AHV
                // insurance.
                if (pListMitarbeiterVersicherung is object)
                {
                    AALValidierungsMeldungParameter _validierungsParameter = new AALValidierungsMeldungParameter();
                    _validierungsParameter.Kalenderjahr = pKalenderjahr.ToString();

                    // The number of client AHV insurances for the year. Only whether it is above 0
                    // matters.
                    int _versicherungVorhanden = 0;
                    // An empty year list falls back to a database existence check. So "no AHV
                    // insurance defined for the year" is the only case that skips this check.
                    if (pListVersicherung is not null && pListVersicherung.Count > 0)
                    {
                        // The year filter keeps the count correct if the passed list holds
                        // insurances of other years as well.
                        _versicherungVorhanden = pListVersicherung.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV).Count();
                    }
                    else
                    {
                        // The result of CheckExist is treated as a count, so any positive value
                        // enables the checks below.
                        _versicherungVorhanden = AMADBLOVersicherung.CheckExist(pContextMandantLohn, pKalenderjahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV);
                    }

                    if (_versicherungVorhanden > 0)
                    {
                        // Code 10001: the client has an AHV insurance for the year but the
                        // employee has none.
                        if (pListMitarbeiterVersicherung.Exists(x => x.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV) == false)
                        {
                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10001);
                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                            _validierungsInfo = null;
                        }
                        else
                        {
                            // FindAll returns the matching assignments in list order, and each is
                            // checked on its own.
                            foreach (AMAMOLOMitarbeiterVersicherung _itemMitarbeiterVersicherung in pListMitarbeiterVersicherung.FindAll(f => f.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV))
                            {
                                AMAMOLOVersicherung? _versicherung = null;
                                if (MListValiderungVersicherung is object && MListValiderungVersicherung.Count > 0)
                                {
                                    // The cache is keyed by the employee insurance's own year,
                                    // which can differ from pKalenderjahr.
                                    _versicherung = MListValiderungVersicherung.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID).FirstOrDefault();
                                }

                                // A cache miss goes to the database with SelectOneEinfach. A found
                                // record is cached for every later employee of the batch, while a
                                // record that does not exist is queried again each time.
                                if (_versicherung is null)
                                {
                                    _versicherung = AMADBLOVersicherung.SelectOneEinfach(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID });
                                    if (_versicherung is object)
                                    {
                                        MListValiderungVersicherung.Add(_versicherung);
                                    }
                                }

                                // An assignment whose insurance cannot be found is skipped without
                                // a message.
                                if (_versicherung is object)
                                {
                                    // The parameter object is reused across iterations, so each
                                    // message carries the insurer of the current iteration.
                                    _validierungsParameter.VersichererNr = _versicherung.AMAVEVersichererNr.ToString();
                                    // The parameter values are set before any of the three codes
                                    // is built, so 10010, 10011 and 10012 for the same insurer all
                                    // show the same number and name.
                                    _validierungsParameter.VersichererName = _versicherung.AMAVEName;

                                    // For wage type numbers, null and 0 both mean "not
                                    // configured": 10010 for AHV, 10011 for ALV, and 10012 for the
                                    // additional ALV, which is checked only when that contribution
                                    // is active.
                                    if (_versicherung.AMAVEAHVLANr is null || _versicherung.AMAVEAHVLANr == 0)
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10010);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }

                                    if (_versicherung.AMAVEALVLANr is null || _versicherung.AMAVEALVLANr == 0)
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10011);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }

                                    // Example: AMAVEALVZLANr set to 0 with AMAVEALVZBeitragAktiv
                                    // true gives 10012, while the same number with the
                                    // contribution inactive gives nothing.
                                    if (_versicherung.AMAVEALVZLANr is null || _versicherung.AMAVEALVZLANr == 0)
                                    {
                                        if (_versicherung.AMAVEALVZBeitragAktiv == true)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10012);
                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception _exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                throw _exception;
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungMitarbeiterVersicherungUVG(AOMandantLohnContextCore, Integer, List(Of AMAMOLOMitarbeiterVersicherung)?, AMAMOLOMitarbeiter, Integer, AMAMOLOAbrechnungsPeriode, List(Of AMAMOLOVersicherung)?)
        /// <summary>
        /// Validiert ob bei der UVG-Versicherung beim Mitarbeiter die notwendigen Angaben korrekt vorhanden sind.
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pKalenderjahr">Integer: Kalenderjahr der validierten Daten.</param>
        /// <param name="pListMitarbeiterVersicherung">List(Of AMAMOLOMitarbeiterVersicherung): Aktiven Versicherungsdaten des Mitarbeiters pro Kalenderjahr zum validieren.</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <param name="pEinAustrittID">Integer: EinAustrittNummer des Mitarbeiters für die Validierung.</param>
        /// <param name="pAbrechungsperiode">AMAMOLOAbrechnungsPeriode: Abrechnungsperiode der Lohnabrechnung.</param>
        /// <param name="pListVersicherung">List(Of AMAMOLOVersicherung): Aktiven Versicherungen pro Kalenderjahr zum validieren.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiterVersicherungUVG(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, List<AMAMOLOMitarbeiterVersicherung>? pListMitarbeiterVersicherung, AMAMOLOMitarbeiter pMitarbeiter, int pEinAustrittID, AMAMOLOAbrechnungsPeriode pAbrechungsperiode, List<AMAMOLOVersicherung>? pListVersicherung)
        {
            // Gathers codes 10002, 10013, 10022, 10160 and 10170. The first three are produced per
            // assignment, the last two at most once each, after the loop.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;

            try
            {
                // A null assignment list yields no messages, including no payslip comparison.
                if (pListMitarbeiterVersicherung is object)
                {
                    AALValidierungsMeldungParameter _validierungsParameter = new AALValidierungsMeldungParameter();
                    _validierungsParameter.Kalenderjahr = pKalenderjahr.ToString();

                    int _versicherungVorhanden = 0;
                    if (pListVersicherung is not null && pListVersicherung.Count > 0)
                    {
                        _versicherungVorhanden = pListVersicherung.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG).Count();
                    }
                    else
                    {
                        _versicherungVorhanden = AMADBLOVersicherung.CheckExist(pContextMandantLohn, pKalenderjahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG);
                    }

                    if (_versicherungVorhanden > 0)
                    {
                        // Code 10002: the client has an accident insurance (UVG) but the employee
                        // is not assigned to it.
                        if (pListMitarbeiterVersicherung.Exists(x => x.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG) == false)
                        {
                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10002);
                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                            _validierungsInfo = null;
                        }
                        else
                        {
                            // Kept in a variable because the payslip comparison after the loop
                            // needs the first UVG assignment again.
                            List<AMAMOLOMitarbeiterVersicherung>? _listMitarbeiterVersicherungUVG = pListMitarbeiterVersicherung.FindAll(f => f.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG);

                            foreach (AMAMOLOMitarbeiterVersicherung _itemMitarbeiterVersicherung in _listMitarbeiterVersicherungUVG)
                            {
                                AMAMOLOVersicherung? _versicherung = null;
                                if (MListValiderungVersicherung is object && MListValiderungVersicherung.Count > 0)
                                {
                                    _versicherung = MListValiderungVersicherung.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID).FirstOrDefault();
                                }

                                if (_versicherung is null)
                                {
                                    _versicherung = AMADBLOVersicherung.SelectOneEinfach(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID });
                                    if (_versicherung is object)
                                    {
                                        MListValiderungVersicherung.Add(_versicherung);
                                    }
                                }

                                // The detail row is cached separately from the insurer and keyed
                                // by year, insurance ID and detail ID. Two employees on different
                                // details of the same insurer therefore share one insurer entry
                                // but produce two detail entries.
                                AMAMOLOVersicherungDetail? _versicherungDetails = null;
                                if (MListValiderungVersicherungDetail is object && MListValiderungVersicherungDetail.Count > 0)
                                {
                                    _versicherungDetails = MListValiderungVersicherungDetail.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID && w.AMAVEDVersicherungDetailID == _itemMitarbeiterVersicherung.AMAVEDVersicherungDetailID).FirstOrDefault();
                                }

                                if (_versicherungDetails is null)
                                {
                                    // As with the insurer, only a found detail row is added to the
                                    // cache, so a missing detail is queried again for every
                                    // assignment that points to it.
                                    _versicherungDetails = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID, AMAVEDVersicherungDetailID = _itemMitarbeiterVersicherung.AMAVEDVersicherungDetailID });
                                    if (_versicherungDetails is object)
                                    {
                                        MListValiderungVersicherungDetail.Add(_versicherungDetails);
                                    }
                                }

                                // Both the insurer and the detail row must be found. Otherwise
                                // this row is skipped silently.
                                if (_versicherung is object && _versicherungDetails is object)
                                {
                                    _validierungsParameter.VersichererNr = _versicherung.AMAVEVersichererNr.ToString();
                                    _validierungsParameter.VersichererName = _versicherung.AMAVEName;
                                    // UVG messages show the detail's operating part in
                                    // AMAVEDUVGBetriebsteil, whereas the supplementary, KTG and
                                    // BVG checks show the detail code.
                                    _validierungsParameter.VersichererDetail = _versicherungDetails.AMAVEDUVGBetriebsteil;

                                    // Code 10013: the detail row has no wage type number, with
                                    // null and 0 both counting as missing.
                                    if (_versicherungDetails.AMAVEDLANr is null || _versicherungDetails.AMAVEDLANr == 0)
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10013);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }

                                    // Mitarbeiter mit Versicherungsumfang, die auf dem Versicherungsausweis nicht aufgeführt 
                                    // sind, haben im System 0 im UVGNBAnsatzAN/AG.
                                    if (pMitarbeiter is object)
                                    {
                                        // Code 10022: the coverage is BUV or NBUV, but both
                                        // non-occupational rates are 0.00, which the comment above
                                        // describes as coverage missing from the policy.
                                        if (pMitarbeiter.AMAMIUVGVersicherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.NurBUVVersichert || pMitarbeiter.AMAMIUVGVersicherungsumfang == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.BUVNBUVmitNBUVAbzug)
                                        {
                                            // Only the two listed coverage kinds are checked, so
                                            // any other coverage value never gives 10022. Example:
                                            // coverage NurBUVVersichert with both rates 0 gives
                                            // 10022, while an employee rate of 0 together with an
                                            // employer rate above 0 gives nothing.
                                            if (_versicherungDetails.AMAVEDUVGNBUVAnsatzAN == 0.00 && _versicherungDetails.AMAVEDUVGNBUVAnsatzAG == 0.00)
                                            {
                                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10022);
                                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            }
                                        }
                                    }
                                }
                            }

                            // This compares the UVG setup with the newest payslip in the same
                            // period for the same entry and exit context.
                            if (pAbrechungsperiode is object && pMitarbeiter is object)
                            {
                                // The lookup uses pKalenderjahr together with the period ID and
                                // the entry ID, so for an exit payroll the payslip is searched in
                                // the exit year.
                                AMAMOLOLohndatenMitarbeiter? _lastLohndatenMitarbeiter = AMADBLOLohndatenMitarbeiter.SelectNeusteLohnabrechnungInPeriod(pContextMandantLohn, pKalenderjahr, pAbrechungsperiode.AMAAPPeriodeID, pMitarbeiter.AMAMIMitarbeiterID, pEinAustrittID);

                                // Without an earlier payslip in this period there is nothing to
                                // compare, and neither 10160 nor 10170 is raised.
                                if (_lastLohndatenMitarbeiter is object)
                                {
                                    // Code 10160: the coverage changed since that payslip. The
                                    // message shows the old and new coverage values.
                                    if (_lastLohndatenMitarbeiter.AMALMUVGVersicherungsumfang != pMitarbeiter.AMAMIUVGVersicherungsumfang)
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10160);
                                        // The two coverage values appear as their stored integers,
                                        // not as names. The parameter object still carries the
                                        // insurer of the last assignment handled in the loop
                                        // above.
                                        _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _lastLohndatenMitarbeiter.AMALMUVGVersicherungsumfang, pMitarbeiter.AMAMIUVGVersicherungsumfang);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                    else
                                    {
                                        // Only when the coverage is unchanged is the insurance or
                                        // detail compared (code 10170), and only the first UVG
                                        // assignment is compared.
                                        if (_listMitarbeiterVersicherungUVG is object && _listMitarbeiterVersicherungUVG.Count > 0)
                                        {
                                            AMAMOLOMitarbeiterVersicherung? _itemMitarbeiterVersicherung = _listMitarbeiterVersicherungUVG.FirstOrDefault();
                                            if (_itemMitarbeiterVersicherung is object)
                                            {
                                                // All insurance rows stored with that payslip are
                                                // read, and the first UVG row among them is the one
                                                // compared.
                                                List<AMAMOLOLohndatenMitarbeiterVersicherung>? _listLohndatenMitarbeiterVersicherung = new List<AMAMOLOLohndatenMitarbeiterVersicherung>(AMADBLOLohndatenMitarbeiterVersicherung.SelectAll(pContextMandantLohn, _lastLohndatenMitarbeiter));
                                                AMAMOLOLohndatenMitarbeiterVersicherung? _lohndatenMitarbeiterVersicherung = _listLohndatenMitarbeiterVersicherung.FindAll(f => f.AMALVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG).FirstOrDefault();

                                                if (_lohndatenMitarbeiterVersicherung is object)
                                                {
                                                    // A change of either the insurance or the detail
                                                    // counts. Example: an assignment on insurance 7,
                                                    // detail 2, against a payslip row on insurance 7,
                                                    // detail 3, gives 10170.
                                                    if (_itemMitarbeiterVersicherung.AMAVEVersicherungID != _lohndatenMitarbeiterVersicherung.AMAVEVersicherungID || _itemMitarbeiterVersicherung.AMAVEDVersicherungDetailID != _lohndatenMitarbeiterVersicherung.AMAVEDVersicherungDetailID)
                                                    {
                                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10170);
                                                        // Code 10170 uses the same placeholders as 10160,
                                                        // the old and new coverage values.
                                                        _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _lastLohndatenMitarbeiter.AMALMUVGVersicherungsumfang, pMitarbeiter.AMAMIUVGVersicherungsumfang);
                                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                        _validierungsInfo = null;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception _exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                throw _exception;
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungMitarbeiterVersicherungUVGZ(AOMandantLohnContextCore, Integer, List(Of AMAMOLOMitarbeiterVersicherung)?, List(Of AMAMOLOVersicherung)?)
        /// <summary>
        /// Validiert ob bei der UVGZ-Versicherung beim Mitarbeiter die notwendigen Angaben korrekt vorhanden sind.
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pKalenderjahr">Integer: Kalenderjahr der validierten Daten.</param>
        /// <param name="pListMitarbeiterVersicherung">List(Of AMAMOLOMitarbeiterVersicherung): Aktiven Versicherungen des Mitarbeiters pro Kalenderjahr zum validieren.</param>
        /// <param name="pListVersicherung">List(Of AMAMOLOVersicherung): Aktiven Versicherungen pro Kalenderjahr zum validieren.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiterVersicherungUVGZ(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, List<AMAMOLOMitarbeiterVersicherung>? pListMitarbeiterVersicherung, List<AMAMOLOVersicherung>? pListVersicherung)
        {
            // Follows the UVG steps without the coverage and payslip comparisons, so it can give
            // only 10003 or 10014.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;

            try
            {
                if (pListMitarbeiterVersicherung is object)
                {
                    AALValidierungsMeldungParameter _validierungsParameter = new AALValidierungsMeldungParameter();
                    _validierungsParameter.Kalenderjahr = pKalenderjahr.ToString();

                    int _versicherungVorhanden = 0;
                    if (pListVersicherung is not null && pListVersicherung.Count > 0)
                    {
                        // UVG_Z is a separate insurance type, so a client with only a basic UVG
                        // insurance never triggers this check.
                        _versicherungVorhanden = pListVersicherung.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG_Z).Count();
                    }
                    else
                    {
                        _versicherungVorhanden = AMADBLOVersicherung.CheckExist(pContextMandantLohn, pKalenderjahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG_Z);
                    }

                    if (_versicherungVorhanden > 0)
                    {
                        // Code 10003: the client has a supplementary accident insurance but the
                        // employee is not assigned to it.
                        if (pListMitarbeiterVersicherung.Exists(x => x.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG_Z) == false)
                        {
                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10003);
                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                            _validierungsInfo = null;
                        }
                        else
                        {
                            List<AMAMOLOMitarbeiterVersicherung>? _listMitarbeiterVersicherungUVGZ = pListMitarbeiterVersicherung.FindAll(f => f.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG_Z);

                            // Each supplementary assignment is resolved through the shared insurer
                            // and detail caches, the same lists that the UVG, KTG and BVG checks
                            // fill.
                            foreach (AMAMOLOMitarbeiterVersicherung _itemMitarbeiterVersicherung in _listMitarbeiterVersicherungUVGZ)
                            {
                                AMAMOLOVersicherung? _versicherung = null;
                                if (MListValiderungVersicherung is object && MListValiderungVersicherung.Count > 0)
                                {
                                    _versicherung = MListValiderungVersicherung.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID).FirstOrDefault();
                                }

                                if (_versicherung is null)
                                {
                                    _versicherung = AMADBLOVersicherung.SelectOneEinfach(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID });
                                    if (_versicherung is object)
                                    {
                                        MListValiderungVersicherung.Add(_versicherung);
                                    }
                                }

                                AMAMOLOVersicherungDetail? _versicherungDetails = null;
                                if (MListValiderungVersicherungDetail is object && MListValiderungVersicherungDetail.Count > 0)
                                {
                                    _versicherungDetails = MListValiderungVersicherungDetail.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID && w.AMAVEDVersicherungDetailID == _itemMitarbeiterVersicherung.AMAVEDVersicherungDetailID).FirstOrDefault();
                                }

                                if (_versicherungDetails is null)
                                {
                                    _versicherungDetails = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID, AMAVEDVersicherungDetailID = _itemMitarbeiterVersicherung.AMAVEDVersicherungDetailID });
                                    if (_versicherungDetails is object)
                                    {
                                        MListValiderungVersicherungDetail.Add(_versicherungDetails);
                                    }
                                }

                                // Both records must exist for 10014 to be raised. A missing
                                // insurer or detail row is not reported.
                                if (_versicherung is object && _versicherungDetails is object)
                                {
                                    _validierungsParameter.VersichererNr = _versicherung.AMAVEVersichererNr.ToString();
                                    _validierungsParameter.VersichererName = _versicherung.AMAVEName;
                                    // The detail is shown by its code here, unlike the operating
                                    // part used in the UVG messages.
                                    _validierungsParameter.VersichererDetail = _versicherungDetails.AMAVEDCode;

                                    // Code 10014: detail row of the supplementary accident
                                    // insurance without a wage type number.
                                    if (_versicherungDetails.AMAVEDLANr is null || _versicherungDetails.AMAVEDLANr == 0)
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10014);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception _exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                throw _exception;
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungMitarbeiterVersicherungKTG(AOMandantLohnContextCore, Integer, List(Of AMAMOLOMitarbeiterVersicherung)?, List(Of AMAMOLOVersicherung)?)
        /// <summary>
        /// Validiert ob bei der KTG-Versicherung beim Mitarbeiter die notwendigen Angaben korrekt vorhanden sind.
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pKalenderjahr">Integer: Kalenderjahr der validierten Daten.</param>
        /// <param name="pListMitarbeiterVersicherung">List(Of AMAMOLOMitarbeiterVersicherung): Aktiven Versicherungen des Mitarbeiters pro Kalenderjahr zum validieren.</param>
        /// <param name="pListVersicherung">List(Of AMAMOLOVersicherung): Aktiven Versicherungen pro Kalenderjahr zum validieren.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiterVersicherungKTG(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, List<AMAMOLOMitarbeiterVersicherung>? pListMitarbeiterVersicherung, List<AMAMOLOVersicherung>? pListVersicherung)
        {
            // Follows the same steps as the supplementary accident check, for the KTG insurance
            // type, and raises 10007 or 10015.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;
            try
            {
                if (pListMitarbeiterVersicherung is object)
                {
                    AALValidierungsMeldungParameter _validierungsParameter = new AALValidierungsMeldungParameter();
                    _validierungsParameter.Kalenderjahr = pKalenderjahr.ToString();

                    int _versicherungVorhanden = 0;
                    if (pListVersicherung is not null && pListVersicherung.Count > 0)
                    {
                        // The count comes from the year list when that list has rows, so
                        // CheckExist below is queried only when no insurance at all is loaded for
                        // the year.
                        _versicherungVorhanden = pListVersicherung.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG).Count();
                    }
                    else
                    {
                        _versicherungVorhanden = AMADBLOVersicherung.CheckExist(pContextMandantLohn, pKalenderjahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG);
                    }

                    if (_versicherungVorhanden > 0)
                    {
                        // Code 10007: the client has a daily sickness allowance insurance (KTG)
                        // but the employee is not assigned to it.
                        if (pListMitarbeiterVersicherung.Exists(x => x.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG) == false)
                        {
                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10007);
                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                            _validierungsInfo = null;
                        }
                        else
                        {
                            List<AMAMOLOMitarbeiterVersicherung>? _listMitarbeiterVersicherungKTG = pListMitarbeiterVersicherung.FindAll(f => f.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG);

                            if (_listMitarbeiterVersicherungKTG is object)
                            {
                                // Two KTG assignments on the same detail produce 10015 twice, once
                                // per assignment, because nothing removes duplicates.
                                foreach (AMAMOLOMitarbeiterVersicherung _itemMitarbeiterVersicherung in _listMitarbeiterVersicherungKTG)
                                {
                                    AMAMOLOVersicherung? _versicherung = null;
                                    if (MListValiderungVersicherung is object && MListValiderungVersicherung.Count > 0)
                                    {
                                        _versicherung = MListValiderungVersicherung.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID).FirstOrDefault();
                                    }

                                    if (_versicherung is null)
                                    {
                                        _versicherung = AMADBLOVersicherung.SelectOneEinfach(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID });
                                        if (_versicherung is object)
                                        {
                                            MListValiderungVersicherung.Add(_versicherung);
                                        }
                                    }

                                    AMAMOLOVersicherungDetail? _versicherungDetails = null;
                                    if (MListValiderungVersicherungDetail is object && MListValiderungVersicherungDetail.Count > 0)
                                    {
                                        _versicherungDetails = MListValiderungVersicherungDetail.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID && w.AMAVEDVersicherungDetailID == _itemMitarbeiterVersicherung.AMAVEDVersicherungDetailID).FirstOrDefault();
                                    }

                                    if (_versicherungDetails is null)
                                    {
                                        _versicherungDetails = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID, AMAVEDVersicherungDetailID = _itemMitarbeiterVersicherung.AMAVEDVersicherungDetailID });
                                        if (_versicherungDetails is object)
                                        {
                                            MListValiderungVersicherungDetail.Add(_versicherungDetails);
                                        }
                                    }

                                    // A missing insurer or detail row skips this assignment
                                    // without a message.
                                    if (_versicherung is object && _versicherungDetails is object)
                                    {
                                        _validierungsParameter.VersichererNr = _versicherung.AMAVEVersichererNr.ToString();
                                        _validierungsParameter.VersichererName = _versicherung.AMAVEName;
                                        _validierungsParameter.VersichererDetail = _versicherungDetails.AMAVEDCode;

                                        // Code 10015: KTG detail row without a wage type number.
                                        if (_versicherungDetails.AMAVEDLANr is null || _versicherungDetails.AMAVEDLANr == 0)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10015);
                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception _exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                throw _exception;
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungMitarbeiterVersicherungBVG(AOMandantLohnContextCore, Integer, List(Of AMAMOLOMitarbeiterVersicherung)?, List(Of AMAMOLOVersicherung)?)
        /// <summary>
        /// Validiert ob bei der BVG-Versicherung beim Mitarbeiter die notwendigen Angaben korrekt vorhanden sind.
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pKalenderjahr">Integer: Kalenderjahr der validierten Daten.</param>
        /// <param name="pListMitarbeiterVersicherung">List(Of AMAMOLOMitarbeiterVersicherung): Aktiven Versicherungen des Mitarbeiters pro Kalenderjahr zum validieren.</param>
        /// <param name="pListVersicherung">List(Of AMAMOLOVersicherung): Aktiven Versicherungen pro Kalenderjahr zum validieren.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiterVersicherungBVG(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, List<AMAMOLOMitarbeiterVersicherung>? pListMitarbeiterVersicherung, List<AMAMOLOVersicherung>? pListVersicherung)
        {
            // Checks the occupational pension assignments in the same way and raises 10004 or
            // 10016. The caller runs it only for employees subject to BVG.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;
            try
            {
                if (pListMitarbeiterVersicherung is object)
                {
                    AALValidierungsMeldungParameter _validierungsParameter = new AALValidierungsMeldungParameter();
                    _validierungsParameter.Kalenderjahr = pKalenderjahr.ToString();

                    int _versicherungVorhanden = 0;
                    if (pListVersicherung is not null && pListVersicherung.Count > 0)
                    {
                        _versicherungVorhanden = pListVersicherung.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG).Count();
                    }
                    else
                    {
                        _versicherungVorhanden = AMADBLOVersicherung.CheckExist(pContextMandantLohn, pKalenderjahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG);
                    }

                    if (_versicherungVorhanden > 0)
                    {
                        // Code 10004: the client has a BVG insurance but the employee is not
                        // assigned to it.
                        if (pListMitarbeiterVersicherung.Exists(x => x.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG) == false)
                        {
                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10004);
                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                            _validierungsInfo = null;
                        }
                        else
                        {
                            // Every BVG assignment is checked on its own, and each one missing a
                            // wage type number produces its own 10016.
                            List<AMAMOLOMitarbeiterVersicherung>? _listMitarbeiterVersicherungBVG = pListMitarbeiterVersicherung.FindAll(f => f.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG);

                            if (_listMitarbeiterVersicherungBVG is object)
                            {
                                foreach (AMAMOLOMitarbeiterVersicherung _itemMitarbeiterVersicherung in _listMitarbeiterVersicherungBVG)
                                {
                                    AMAMOLOVersicherung? _versicherung = null;
                                    if (MListValiderungVersicherung is object && MListValiderungVersicherung.Count > 0)
                                    {
                                        _versicherung = MListValiderungVersicherung.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID).FirstOrDefault();
                                    }

                                    if (_versicherung is null)
                                    {
                                        _versicherung = AMADBLOVersicherung.SelectOneEinfach(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID });
                                        if (_versicherung is object)
                                        {
                                            MListValiderungVersicherung.Add(_versicherung);
                                        }
                                    }

                                    AMAMOLOVersicherungDetail? _versicherungDetails = null;
                                    if (MListValiderungVersicherungDetail is object && MListValiderungVersicherungDetail.Count > 0)
                                    {
                                        _versicherungDetails = MListValiderungVersicherungDetail.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID && w.AMAVEDVersicherungDetailID == _itemMitarbeiterVersicherung.AMAVEDVersicherungDetailID).FirstOrDefault();
                                    }

                                    if (_versicherungDetails is null)
                                    {
                                        _versicherungDetails = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID, AMAVEDVersicherungDetailID = _itemMitarbeiterVersicherung.AMAVEDVersicherungDetailID });
                                        if (_versicherungDetails is object)
                                        {
                                            MListValiderungVersicherungDetail.Add(_versicherungDetails);
                                        }
                                    }

                                    if (_versicherung is object && _versicherungDetails is object)
                                    {
                                        // The insurer number is turned into text with ToString, so
                                        // the message shows it without any formatting.
                                        _validierungsParameter.VersichererNr = _versicherung.AMAVEVersichererNr.ToString();
                                        _validierungsParameter.VersichererName = _versicherung.AMAVEName;
                                        _validierungsParameter.VersichererDetail = _versicherungDetails.AMAVEDCode;

                                        // Code 10016: BVG detail row without a wage type number.
                                        if (_versicherungDetails.AMAVEDLANr is null || _versicherungDetails.AMAVEDLANr == 0)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10016);
                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception _exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                throw _exception;
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungMitarbeiterVersicherungFAK(AOMandantLohnContextCore, Integer, List(Of AMAMOLOMitarbeiterVersicherung)?, AMAMOLOMitarbeiter, AMAMOLOMitarbeiterQST?, List(Of AMAMOLOVersicherung)?)
        /// <summary>
        /// Validiert ob bei der FAK-Versicherung beim Mitarbeiter die notwendigen Angaben korrekt vorhanden sind.
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pKalenderjahr">Integer: Kalenderjahr der validierten Daten.</param>
        /// <param name="pListMitarbeiterVersicherung">List(Of AMAMOLOMitarbeiterVersicherung): Aktiven Versicherungen des Mitarbeiters pro Kalenderjahr zum validieren.</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <param name="pMitarbeiterQST">AMAMOLOMitarbeiterQST?: Aktiven QST des Mitarbeiters pro Kalenderjahr zum validieren.</param>
        /// <param name="pListVersicherung">List(Of AMAMOLOVersicherung): Aktiven Versicherungen pro Kalenderjahr zum validieren.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiterVersicherungFAK(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, List<AMAMOLOMitarbeiterVersicherung>? pListMitarbeiterVersicherung, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOMitarbeiterQST? pMitarbeiterQST, List<AMAMOLOVersicherung>? pListVersicherung)
        {
            // Gathers codes 10005, 10006, 10017 to 10021, 10023 and 10024. Per FAK assignment, it
            // yields either 10006 alone or the wage type checks.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;
            // Worked out once, before the loop, from the workplace. Every FAK assignment of the
            // employee is therefore checked against the same canton.
            string _arbeitsOrtKandonCD = string.Empty;

            try
            {
                // If the payroll year list is null or empty, it is loaded here and written back
                // onto the employee object. This changes the object the caller passed in.
                if (pListMitarbeiterVersicherung is not null && pMitarbeiter is object)
                {
                    // An existing non-empty list is kept as loaded, even if it holds rows of other
                    // years.
                    if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr == null || (pMitarbeiter.AMAMOListMitarbeiterLohnjahr is object && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 0))
                    {
                        // In batch mode the object here is already a clone of the employee
                        // attached to the messages, so the rows loaded here do not appear on that
                        // attached object.
                        pMitarbeiter.AMAMOListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pKalenderjahr));
                    }

                    // The check runs only when exactly one payroll year row exists and the person
                    // is not exempt from family allowances. With zero or several rows nothing is
                    // checked.
                    if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr is object && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 1 && pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJFAKBefreitePerson == false)
                    {
                        // One parameter object per call. Its fields are overwritten as the loop
                        // moves from one insurance and wage type to the next, and fields that are
                        // not overwritten keep their last value.
                        AALValidierungsMeldungParameter _validierungsParameter = new AALValidierungsMeldungParameter();
                        _validierungsParameter.Kalenderjahr = pKalenderjahr.ToString();

                        int _versicherungVorhanden = 0;
                        if (pListVersicherung is not null && pListVersicherung.Count > 0)
                        {
                            _versicherungVorhanden = pListVersicherung.Where(w => w.AMAKJJahr == pKalenderjahr && w.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK).Count();
                        }
                        else
                        {
                            _versicherungVorhanden = AMADBLOVersicherung.CheckExist(pContextMandantLohn, pKalenderjahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK);
                        }

                        if (_versicherungVorhanden > 0)
                        {
                            // Code 10005: the client has a family allowance fund (FAK) but the
                            // employee is not assigned to it.
                            if (pListMitarbeiterVersicherung.Exists(x => x.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK) == false)
                            {
                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10005);
                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                            else
                            {
                                // All FAK assignments are checked, each against the rate row for
                                // the single canton computed below.
                                List<AMAMOLOMitarbeiterVersicherung>? _listMitarbeiterVersicherungFAK = pListMitarbeiterVersicherung.FindAll(f => f.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK);

                                int _mitarbeiterArbeitsstaetteID = 0;
                                // The workplace from the withholding tax record takes precedence.
                                // The employee's own workplace is used only when there is no such
                                // record.
                                if (pMitarbeiterQST is null)
                                {
                                    // 0 when no workplace is set, and SelectOne below then
                                    // searches for workplace 0.
                                    _mitarbeiterArbeitsstaetteID = pMitarbeiter.AMAMIArbeitsstaetteID.GetValueOrDefault(0);
                                }
                                else
                                {
                                    _mitarbeiterArbeitsstaetteID = pMitarbeiterQST.AMAMQArbeitsstaetteID.GetValueOrDefault(0);
                                }

                                // Both the workplace and its postcode object must be present. A
                                // workplace with its own canton code but no postcode object still
                                // leaves the canton empty.
                                AMAMOLOMandantArbeitsstaette? _arbeitsstaette = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, new AMAMOLOMandantArbeitsstaette() { AMAASArbeitsstaetteID = _mitarbeiterArbeitsstaetteID });
                                // The canton is the workplace's own canton code, falling back to
                                // the postcode's canton. If there is no workplace or no postcode,
                                // the canton stays empty for every lookup.
                                if (_arbeitsstaette is object && _arbeitsstaette.ASYMOPlz is object)
                                {
                                    if (string.IsNullOrEmpty(_arbeitsstaette.AMAASKantonCD) == false)
                                    {
                                        _arbeitsOrtKandonCD = _arbeitsstaette.AMAASKantonCD;
                                    }
                                    else
                                    {
                                        // Example: a workplace without a canton code whose
                                        // postcode is mapped to canton BE gives BE as the canton.
                                        _arbeitsOrtKandonCD = _arbeitsstaette.ASYMOPlz.ASYPZKantonCD;
                                    }
                                }

                                foreach (AMAMOLOMitarbeiterVersicherung _itemMitarbeiterVersicherung in _listMitarbeiterVersicherungFAK)
                                {
                                    AMAMOLOVersicherung? _versicherung = null;
                                    if (MListValiderungVersicherung is object && MListValiderungVersicherung.Count > 0)
                                    {
                                        _versicherung = MListValiderungVersicherung.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID).FirstOrDefault();
                                    }

                                    if (_versicherung is null)
                                    {
                                        _versicherung = AMADBLOVersicherung.SelectOneEinfach(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID });
                                        if (_versicherung is object)
                                        {
                                            MListValiderungVersicherung.Add(_versicherung);
                                        }
                                    }

                                    AMAMOLOVersicherungFAKAnsatz? _versicherungFAKAnsatz = null;
                                    if (MListValiderungVersicherungFAKAnsatz is object && MListValiderungVersicherungFAKAnsatz.Count > 0)
                                    {
                                        // The canton is part of the key, so the same insurance for
                                        // workplaces in different cantons is cached and checked
                                        // separately.
                                        _versicherungFAKAnsatz = MListValiderungVersicherungFAKAnsatz.Where(w => w.AMAKJJahr == _itemMitarbeiterVersicherung.AMAKJJahr && w.AMAVEVersicherungID == _itemMitarbeiterVersicherung.AMAVEVersicherungID && w.AMAFAKantonCD == _arbeitsOrtKandonCD).FirstOrDefault();
                                    }

                                    if (_versicherungFAKAnsatz is null)
                                    {
                                        // A missing rate row is not cached. Every employee with
                                        // this insurance and canton queries again and receives
                                        // 10006 again.
                                        _versicherungFAKAnsatz = AMADBLOVersicherungFAKAnsatz.SelectOneEinfach(pContextMandantLohn, new AMAMOLOVersicherungFAKAnsatz() { AMAKJJahr = _itemMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = _itemMitarbeiterVersicherung.AMAVEVersicherungID, AMAFAKantonCD = _arbeitsOrtKandonCD });
                                        if (_versicherungFAKAnsatz is object)
                                        {
                                            MListValiderungVersicherungFAKAnsatz.Add(_versicherungFAKAnsatz);
                                        }
                                    }

                                    // Code 10006: no rate row exists for this canton. This branch
                                    // reads the insurance without a null check.
                                    if (_versicherungFAKAnsatz is null)
                                    {
                                        _validierungsParameter.VersichererNr = _versicherung.AMAVEVersichererNr.ToString();
                                        _validierungsParameter.VersichererName = _versicherung.AMAVEName;
                                        _validierungsParameter.VersichererDetail = _arbeitsOrtKandonCD;

                                        // The detail shown is the canton code that was searched,
                                        // which is an empty string when no workplace canton could
                                        // be found.
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10006);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                    else if (_versicherung is object && _versicherungFAKAnsatz is object)
                                    {
                                        _validierungsParameter.VersichererNr = _versicherung.AMAVEVersichererNr.ToString();
                                        _validierungsParameter.VersichererName = _versicherung.AMAVEName;
                                        // The canton shown comes from the rate row that was found.
                                        _validierungsParameter.VersichererDetail = _versicherungFAKAnsatz.AMAFAKantonCD;

                                        // The employee contribution wage type (code 10021) is
                                        // required only when an employee contribution is active or
                                        // the employer rate is above 0.
                                        if (_versicherungFAKAnsatz.AMAVEFBeitragANAktiv == true || _versicherungFAKAnsatz.AMAVEFBeitragAG > 0)
                                        {
                                            // Code 10021 uses the shared parameter values set just
                                            // above, so it names the insurer and the canton of
                                            // this rate row.
                                            if (_versicherungFAKAnsatz.AMAVEFBeitragANLANr is null || _versicherungFAKAnsatz.AMAVEFBeitragANLANr == 0)
                                            {
                                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10021);
                                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                _validierungsInfo = null;
                                            }
                                        }

                                        // Child allowance 1 is always required, whereas the second
                                        // allowances are required only when their active flag is
                                        // set. Code 10017 is raised when its wage type number is
                                        // null or 0.
                                        if (_versicherungFAKAnsatz.AMAVEFKinderZulage1LANr is null || _versicherungFAKAnsatz.AMAVEFKinderZulage1LANr == 0)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10017);
                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                        }
                                        else
                                        {
                                            AMAMOLOLohnart? _lohnartKind1 = null;
                                            if (MListValiderungLohnart is object && MListValiderungLohnart.Count > 0)
                                            {
                                                // The else branch is reached only with a non-zero
                                                // number, so GetValueOrDefault returns the stored
                                                // number.
                                                _lohnartKind1 = MListValiderungLohnart.Where(w => w.AMAKJJahr == AALGlobal.GLLOKalenderJahr && w.AMALALohnartNr == _versicherungFAKAnsatz.AMAVEFKinderZulage1LANr.GetValueOrDefault()).FirstOrDefault();
                                            }

                                            if (_lohnartKind1 is null)
                                            {
                                                // SelectOneNEU looks up the wage type in the global
                                                // calendar year, not in the year of the assignment.
                                                _lohnartKind1 = AMADBLOLohnart.SelectOneNEU(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMALALohnartNr = _versicherungFAKAnsatz.AMAVEFKinderZulage1LANr.GetValueOrDefault() });
                                                if (_lohnartKind1 is object)
                                                {
                                                    MListValiderungLohnart.Add(_lohnartKind1);
                                                }
                                            }

                                            if (_lohnartKind1 is object)
                                            {
                                                // Code 10023: the child allowance wage type must be
                                                // marked for child detail. A wage type that cannot
                                                // be found is not reported.
                                                if (_lohnartKind1.AMALAFAKMitKindDetail != true)
                                                {
                                                    // LohnartNr and LohnartBezeichnung stay set on the
                                                    // shared parameter object, so later messages of this
                                                    // call built from it also carry this wage type.
                                                    _validierungsParameter.LohnartNr = _lohnartKind1.AMALALohnartNr.ToString();
                                                    _validierungsParameter.LohnartBezeichnung = _lohnartKind1.AMALABezeichnung.ToString();

                                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10023);
                                                    _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                    _validierungsInfo = null;
                                                }
                                            }
                                        }

                                        // Allowance 2 is examined only when its active flag is
                                        // true. With any other value nothing about it is reported.
                                        if (_versicherungFAKAnsatz.AMAVEFKinderZulage2Aktiv == true)
                                        {
                                            // Code 10018: allowance 2 is active but has no wage
                                            // type number.
                                            if (_versicherungFAKAnsatz.AMAVEFKinderZulage2LANr is null || _versicherungFAKAnsatz.AMAVEFKinderZulage2LANr == 0)
                                            {
                                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10018);
                                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                _validierungsInfo = null;
                                            }
                                            else
                                            {
                                                // When allowance 2 uses the same wage type as
                                                // allowance 1, it was already checked above and is
                                                // skipped to avoid a duplicate message.
                                                if (_versicherungFAKAnsatz.AMAVEFKinderZulage1LANr != _versicherungFAKAnsatz.AMAVEFKinderZulage2LANr)
                                                {
                                                    // Example: child allowances 1 and 2 both on wage
                                                    // type 4100 skip this block, so 4100 is checked, and
                                                    // reported, at most once.
                                                    AMAMOLOLohnart? _lohnartKind2 = null;
                                                    if (MListValiderungLohnart is object && MListValiderungLohnart.Count > 0)
                                                    {
                                                        _lohnartKind2 = MListValiderungLohnart.Where(w => w.AMAKJJahr == AALGlobal.GLLOKalenderJahr && w.AMALALohnartNr == _versicherungFAKAnsatz.AMAVEFKinderZulage2LANr.GetValueOrDefault()).FirstOrDefault();
                                                    }

                                                    if (_lohnartKind2 is null)
                                                    {
                                                        _lohnartKind2 = AMADBLOLohnart.SelectOneNEU(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMALALohnartNr = _versicherungFAKAnsatz.AMAVEFKinderZulage2LANr.GetValueOrDefault() });
                                                        if (_lohnartKind2 is object)
                                                        {
                                                            MListValiderungLohnart.Add(_lohnartKind2);
                                                        }
                                                    }

                                                    if (_lohnartKind2 is object)
                                                    {
                                                        // Only an explicit true on AMALAFAKMitKindDetail
                                                        // passes. A false or unset mark gives 10023.
                                                        if (_lohnartKind2.AMALAFAKMitKindDetail != true)
                                                        {
                                                            _validierungsParameter.LohnartNr = _lohnartKind2.AMALALohnartNr.ToString();
                                                            _validierungsParameter.LohnartBezeichnung = _lohnartKind2.AMALABezeichnung.ToString();

                                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10023);
                                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                            _validierungsInfo = null;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Education allowance 1 is required in the same way as
                                        // child allowance 1. Code 10019 is raised when its number
                                        // is null or 0, and 10024 takes the place of 10023 when
                                        // its wage type lacks the child detail mark.
                                        if (_versicherungFAKAnsatz.AMAVEFAusbildungsZulage1LANr is null || _versicherungFAKAnsatz.AMAVEFAusbildungsZulage1LANr == 0)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10019);
                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                        }
                                        else
                                        {
                                            AMAMOLOLohnart? _lohnartAusbildung1 = null;
                                            if (MListValiderungLohnart is object && MListValiderungLohnart.Count > 0)
                                            {
                                                _lohnartAusbildung1 = MListValiderungLohnart.Where(w => w.AMAKJJahr == AALGlobal.GLLOKalenderJahr && w.AMALALohnartNr == _versicherungFAKAnsatz.AMAVEFAusbildungsZulage1LANr.GetValueOrDefault()).FirstOrDefault();
                                            }

                                            if (_lohnartAusbildung1 is null)
                                            {
                                                _lohnartAusbildung1 = AMADBLOLohnart.SelectOneNEU(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMALALohnartNr = _versicherungFAKAnsatz.AMAVEFAusbildungsZulage1LANr.GetValueOrDefault() });
                                                if (_lohnartAusbildung1 is object)
                                                {
                                                    MListValiderungLohnart.Add(_lohnartAusbildung1);
                                                }
                                            }

                                            if (_lohnartAusbildung1 is object)
                                            {
                                                if (_lohnartAusbildung1.AMALAFAKMitKindDetail != true)
                                                {
                                                    _validierungsParameter.LohnartNr = _lohnartAusbildung1.AMALALohnartNr.ToString();
                                                    _validierungsParameter.LohnartBezeichnung = _lohnartAusbildung1.AMALABezeichnung.ToString();

                                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10024);
                                                    _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                    _validierungsInfo = null;
                                                }
                                            }
                                        }

                                        // Code 10020: education allowance 2 is active but has no
                                        // wage type number.
                                        if (_versicherungFAKAnsatz.AMAVEFAusbildungsZulage2Aktiv == true)
                                        {
                                            if (_versicherungFAKAnsatz.AMAVEFAusbildungsZulage2LANr is null || _versicherungFAKAnsatz.AMAVEFAusbildungsZulage2LANr == 0)
                                            {
                                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10020);
                                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                _validierungsInfo = null;
                                            }
                                            else
                                            {
                                                // The same de-duplication applies to education
                                                // allowance 2, code 10024.
                                                if (_versicherungFAKAnsatz.AMAVEFAusbildungsZulage1LANr != _versicherungFAKAnsatz.AMAVEFAusbildungsZulage2LANr)
                                                {
                                                    AMAMOLOLohnart? _lohnartAusbildung2 = null;
                                                    if (MListValiderungLohnart is object && MListValiderungLohnart.Count > 0)
                                                    {
                                                        _lohnartAusbildung2 = MListValiderungLohnart.Where(w => w.AMAKJJahr == AALGlobal.GLLOKalenderJahr && w.AMALALohnartNr == _versicherungFAKAnsatz.AMAVEFAusbildungsZulage2LANr.GetValueOrDefault()).FirstOrDefault();
                                                    }

                                                    if (_lohnartAusbildung2 is null)
                                                    {
                                                        _lohnartAusbildung2 = AMADBLOLohnart.SelectOneNEU(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMALALohnartNr = _versicherungFAKAnsatz.AMAVEFAusbildungsZulage2LANr.GetValueOrDefault() });
                                                        if (_lohnartAusbildung2 is object)
                                                        {
                                                            MListValiderungLohnart.Add(_lohnartAusbildung2);
                                                        }
                                                    }

                                                    if (_lohnartAusbildung2 is object)
                                                    {
                                                        if (_lohnartAusbildung2.AMALAFAKMitKindDetail != true)
                                                        {
                                                            _validierungsParameter.LohnartNr = _lohnartAusbildung2.AMALALohnartNr.ToString();
                                                            _validierungsParameter.LohnartBezeichnung = _lohnartAusbildung2.AMALABezeichnung.ToString();

                                                            // Uses 10024 like education allowance 1, so a
                                                            // message does not show which of the two education
                                                            // allowances it refers to, apart from the wage type
                                                            // in the parameters.
                                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10024);
                                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                            _validierungsInfo = null;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception _exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                throw _exception;
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungMitarbeiterQST(AOMandantLohnContextCore, AMAMOLOMitarbeiter, Integer, Integer, AMAMOLOAbrechnungsperiode)
        /// <summary>
        /// Validiert Quellensteuer-Daten des Mitarbeiters
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <param name="pEinAustrittID">integer: EinAustrittNummer des Mitarbeiters für die Validierung.</param>
        /// <param name="pLohnlaufTyp">integer: Lohnlaufstyp für die Validierung.</param>
        /// <param name="pAbrechnungsperiode">AMAMOLOAbrechnungsperiode: Abrechnungsperiode der Lohnabrechnung.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungMitarbeiterQST(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, int pEinAustrittID, int pLohnlaufTyp, AMAMOLOAbrechnungsPeriode pAbrechnungsperiode)
        {
            // Gathers the withholding tax codes: first 10320, then either 10306 alone or the
            // further checks from 10322 down to the child checks.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;

            // Starts empty and is not read by the checks below.
            List<AMAMOLOMitarbeiterVersicherung>? _listMitarbeiterVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();
            // Set when the record predates the entry, and then it keeps every later check of this
            // method from running for this employee.
            bool _austrittDatumMonatAbweichung = false;
            int _kalenderjahr = 0;

            // True only when a procedure for the canton and year exists and is active. It is read
            // together with _qstGemeinde to guard the canton-dependent checks.
            bool _abrechnungsverfahrenAktiv = false;
            // The municipality resolved from the record's municipality number through the system
            // database. It stays null when the number is missing or unknown.
            ASYMOStrukGemeinde? _qstGemeinde = null;

            AMAMOLOMitarbeiterEinAustritt? _einaustritt = null;

            try
            {
                // This applies only when withholding tax is active for the client and the employee
                // is subject to it. Otherwise no withholding tax messages are produced.
                if (pContextMandantLohn is not null && pMitarbeiter is not null && AALGlobal.GLMandantLohn.AMAMLQSTAktiv == true && pMitarbeiter.AMAMIQSTPlichtig == true)
                {
                    // Loaded for every run type, because the entry date comparison, the exit month
                    // check and the exit payroll year all read it.
                    _einaustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID, AMAAEEinAustrittID = pEinAustrittID });

                    if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt)
                    {
                        if (_einaustritt is object)
                        {
                            // For an exit payroll without an exit record, the year stays 0. It is
                            // used below as the key for the canton rate lookup.
                            _kalenderjahr = _einaustritt.AMAAEDatumAustritt.GetValueOrDefault().Year;
                        }
                    }
                    else
                    {
                        // Other run types use the global calendar year, not the period's year.
                        _kalenderjahr = AALGlobal.GLLOKalenderJahr;
                    }

                    AALValidierungsMeldungParameter _validierungsParameter = new AALValidierungsMeldungParameter();
                    _validierungsParameter.Kalenderjahr = _kalenderjahr.ToString();

                    #region Vorerfasste Lohnarten - QST-Code A bzw. Satztyp = Gem. Tarif (QST)
                    // From 2021 on, code 10320 lists withholding-tax wage types missing any of the
                    // three calculation wage type numbers, joined as "n1, n2".
                    if (AALGlobal.GLLOKalenderJahr >= 2021)
                    {
                        // Reads the withholding tax wage types of the global calendar year. The
                        // list does not depend on the employee, so each employee in a batch
                        // repeats the query and can receive the same 10320 message.
                        List<AMAMOLOLohnart>? _lohnartQstNichtSetup = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAllQST(pContextMandantLohn, AALGlobal.GLLOKalenderJahr));
                        if (_lohnartQstNichtSetup is object && _lohnartQstNichtSetup.Count > 0)
                        {
                            string _lohnartenNrNichtSetup = string.Empty;

                            foreach (AMAMOLOLohnart _lohnartenNichtSetup in _lohnartQstNichtSetup)
                            {
                                // Only null counts as missing here, so a stored 0 is treated as
                                // configured.
                                if (_lohnartenNichtSetup.AMALABerechnungsQSTSatzEinkommenLANr is null || _lohnartenNichtSetup.AMALABerechnungsQSTSBPeriodischLANr is null || _lohnartenNichtSetup.AMALABerechnungsQSTSBAperiodischLANr is null)
                                {
                                    if (string.IsNullOrEmpty(_lohnartenNrNichtSetup))
                                    {
                                        _lohnartenNrNichtSetup = _lohnartenNichtSetup.AMALALohnartNr.ToString();
                                    }
                                    else
                                    {
                                        // Example: wage types 5000 and 5010 lacking a number give
                                        // "5000, 5010" as the message argument.
                                        _lohnartenNrNichtSetup = _lohnartenNrNichtSetup + ", " + _lohnartenNichtSetup.AMALALohnartNr.ToString();
                                    }
                                }
                            }

                            if (string.IsNullOrEmpty(_lohnartenNrNichtSetup) == false)
                            {
                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10320);
                                // The joined numbers are the message's only placeholder value.
                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _lohnartenNrNichtSetup.Trim());
                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                        }
                    }
                    #endregion

                    // Stays 0 unless the normal payroll comparison below finds the record older
                    // than the entry.
                    int _quellenSteuerVorhanden = 0;

                    AMAMOLOMitarbeiterQST? _mitarbeiterQST = null;
                    // A normal payroll reads the record of the period. Other run types pass true;
                    // what this flag selects is decided inside SelectOne.
                    if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                    {
                        _mitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, pAbrechnungsperiode, pMitarbeiter.AMAMIMitarbeiterID, false);
                    }
                    else
                    {
                        // For every run type other than Normal the same lookup is called with
                        // true, including exit payrolls.
                        _mitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, pAbrechnungsperiode, pMitarbeiter.AMAMIMitarbeiterID, true);
                    }

                    // Code 10306: subject to withholding tax but no record exists. The remaining
                    // checks need the record and are skipped.
                    if (_mitarbeiterQST is null)
                    {
                        #region Mitarbeiter ist QST-Plichtig aber hat keine Quellensteuerdaten im System hinterlegt.
                        // The message carries only the year parameters, and no other withholding
                        // tax check runs in this case.
                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10306);
                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                        _validierungsInfo = null;
                        #endregion
                    }
                    else
                    {
                        #region Quellensteuer ist vor Eintritt gültig.
                        // Beginn der Gültigkeit Quellensteuerdaten liegt nach dem Eintrittsdatum.
                        if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                        {
                            // Normal payroll only: if the record's year and period are before the
                            // entry year and month, it belongs to an earlier employment. Example:
                            // entry 03.2024 with a record for 2023 or for period 1 of 2024 gives
                            // 10306 and skips all later checks. Without an entry/exit record
                            // this comparison is skipped.
                            if (_einaustritt?.AMAAEDatumEintritt.GetValueOrDefault().Year > _mitarbeiterQST.AMAMQJJahr)
                            {
                                // The values 1 (earlier year) and 2 (same year, earlier period)
                                // only record which case applied, and both lead to the same
                                // message.
                                _quellenSteuerVorhanden = 1;
                            }
                            else if (_einaustritt?.AMAAEDatumEintritt.GetValueOrDefault().Year == _mitarbeiterQST.AMAMQJJahr)
                            {
                                if (_einaustritt?.AMAAEDatumEintritt.GetValueOrDefault().Month > _mitarbeiterQST.AMAMQPeriodeID)
                                {
                                    _quellenSteuerVorhanden = 2;
                                }
                            }
                        }

                        if (_quellenSteuerVorhanden > 0)
                        {
                            #region Warnung: Keine Quellensteuer-Daten
                            // The same code as a missing record, so the user sees one message for
                            // both cases.
                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10306);
                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                            _validierungsInfo = null;
                            _austrittDatumMonatAbweichung = true;
                            #endregion
                        }
                        #endregion

                        // Every remaining check is nested in this branch, so the order of the
                        // regions below is also the order of their messages.
                        if (_austrittDatumMonatAbweichung == false)
                        {
                            #region Quellensteuer ist neuer als Austrittsabrechnung.
                            if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                // A record from an earlier year that marks a declaration category
                                // other than a plain yes and a specific exit reason, with nothing
                                // recorded in the current year, gives 10322, 10323 or 10324
                                // depending on the exit reason. The year is passed into the
                                // message.
                                if (_mitarbeiterQST.AMAMQJJahr < pAbrechnungsperiode.AMAKJJahr)
                                {
                                    if (_mitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt && _mitarbeiterQST.AMAMQSTAustrittsGrund != (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.AustrittUnternehmen)
                                    {
                                        // Both counts must be 0: no withholding tax record in the
                                        // period's year and no payslip subject to withholding tax
                                        // in that year. Any such record or payslip in the current
                                        // year silences these codes.
                                        if (AMADBLOMitarbeiterQST.Count(pContextMandantLohn, pAbrechnungsperiode.AMAKJJahr, pMitarbeiter.AMAMIMitarbeiterID) == 0 && AMADBLOLohndatenMitarbeiter.CountAlleQSTPflichtig(pContextMandantLohn, pAbrechnungsperiode.AMAKJJahr, pMitarbeiter.AMAMIMitarbeiterID) == 0)
                                        {
                                            // TemporaereAnstellung gives 10322, Kantonswechsel
                                            // gives 10323, and every other exit reason except
                                            // AustrittUnternehmen gives 10324.
                                            if (_mitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.TemporaereAnstellung)
                                            {
                                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10322);
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _mitarbeiterQST.AMAMQJJahr.ToString());
                                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                _validierungsInfo = null;
                                            }
                                            else if (_mitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.Kantonswechsel)
                                            {
                                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10323);
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _mitarbeiterQST.AMAMQJJahr.ToString());
                                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                _validierungsInfo = null;
                                            }
                                            else
                                            {
                                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10324);
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _mitarbeiterQST.AMAMQJJahr.ToString());
                                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                _validierungsInfo = null;
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Warnung: Austritt gleich tiefer oder gleich grosser Jahr/Monat - QST-Satz Aktuell/Quartal/Ersatzrate
                            // Code 10317 can be switched off as a whole, and the lookup below then
                            // never runs.
                            if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10317) == false)
                            {
                                if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                {
                                    if (_einaustritt is object && pAbrechnungsperiode is object)
                                    {
                                        if (_einaustritt.AMAAEDatumAustritt is not null)
                                        {
                                            // Code 10317 applies only in the exit month. It is
                                            // satisfied if the next record is a declaration with
                                            // the Code_Ja exit reason.
                                            if (_einaustritt.AMAAEDatumAustritt.GetValueOrDefault().Year == pAbrechnungsperiode.AMAKJJahr && _einaustritt.AMAAEDatumAustritt.GetValueOrDefault().Month == pAbrechnungsperiode.AMAAPPeriodeID)
                                            {
                                                #region QST-Daten Normallohn + Austrittsjahr Im Austrittsmonet Mitarbeiter einen aktiven QST-Datensatz
                                                // When the current record already carries the
                                                // Austritt category, nothing more is needed in the
                                                // exit month and no further record is read.
                                                if (_mitarbeiterQST.AMAMQSTDeklarationsKategorie != (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt)
                                                {
                                                    // SelectOneNaechsterEintrag is given the period and
                                                    // the employee, and the record it returns decides
                                                    // whether the exit month is covered.
                                                    AMAMOLOMitarbeiterQST? _mitarbeiterQSTAustrittMonat = AMADBLOMitarbeiterQST.SelectOneNaechsterEintrag(pContextMandantLohn, pAbrechnungsperiode, pMitarbeiter.AMAMIMitarbeiterID);
                                                    if (_mitarbeiterQSTAustrittMonat is object)
                                                    {
                                                        // The record must satisfy both conditions, category
                                                        // Austritt and reason AustrittUnternehmen. Any other
                                                        // combination gives 10317.
                                                        if (_mitarbeiterQSTAustrittMonat.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt && _mitarbeiterQSTAustrittMonat.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.AustrittUnternehmen)
                                                        {
                                                            // Alles OK
                                                        }
                                                        else
                                                        {
                                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10317);
                                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                            _validierungsInfo = null;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Having no such record at all also counts as an
                                                        // uncovered exit month and gives 10317.
                                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10317);
                                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                        _validierungsInfo = null;
                                                    }
                                                }
                                                #endregion
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Quellensteuer-Kanton
                            // A missing or 0 municipality number gives code 10300, and the
                            // canton-dependent checks further down see _qstGemeinde as null.
                            if (_mitarbeiterQST.AMAMQSTGemeindeNr is not null && _mitarbeiterQST.AMAMQSTGemeindeNr != 0)
                            {
                                #region 
                                // The system context is opened and disposed just for the lookups
                                // in this block. The municipality read here stays in the outer
                                // variable afterwards.
                                using (AOSystemContextCore _contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                                {
                                    AOSystemContextCore.CheckDbConnectionOpen(_contextSystem);
                                    // Uses the system database, not the client database, because
                                    // the municipality to canton mapping lives there.
                                    _qstGemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(_contextSystem, new ASYMOStrukGemeinde() { GemeindeNr = _mitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault() });

                                    // When the municipality is found, the client's procedure is
                                    // looked up by _kalenderjahr and the municipality's canton.
                                    // That year can be 0 for an exit payroll without an exit
                                    // record.
                                    if (_qstGemeinde is object)
                                    {
                                        // Tabelle AMAMOLOMandantQST mit einem QST-Verfahren pro Kalenderjahr/Kanton
                                        AMAMOLOMandantQST? _mandantLohnQST = AMADBLOMandantQST.SelectOne(pContextMandantLohn, new AMAMOLOMandantQST() { AMAKJJahr = _kalenderjahr, AMAMQQSTKantonCD = _qstGemeinde.KantonCD });
                                        if (_mandantLohnQST is null)
                                        {
                                            // Code 10305: no procedure is defined for this canton
                                            // and year. Code 10318: a procedure exists but is
                                            // inactive. Only an active one sets
                                            // _abrechnungsverfahrenAktiv.
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10305);
                                            // The canton code is the only placeholder in 10305, as
                                            // it is in 10318 and 10325.
                                            _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _qstGemeinde.KantonCD);
                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                        }
                                        else
                                        {
                                            // A procedure that exists but is inactive leaves
                                            // _abrechnungsverfahrenAktiv false, and 10325 is not
                                            // checked.
                                            if (_mandantLohnQST.AMAMQStatusAktiv == false)
                                            {
                                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10318);
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _qstGemeinde.KantonCD);
                                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                _validierungsInfo = null;
                                            }
                                            else
                                            {
                                                _abrechnungsverfahrenAktiv = true;

                                                #region Quellensteuer 
                                                // Code 10325 is checked only for the code procedure
                                                // with rates taken automatically from the tariff
                                                // table.
                                                if (_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                                                {
                                                    if (_mitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle)
                                                    {
                                                        // Code 10325: rate by code under this procedure
                                                        // requires a manual entry wage type for the canton.
                                                        if (_mandantLohnQST.AMAMQManuelleErfassungLANr is null)
                                                        {
                                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10325);
                                                            _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _qstGemeinde.KantonCD);
                                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                            _validierungsInfo = null;
                                                        }
                                                    }
                                                }
                                                #endregion
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Code 10314: the municipality number is not found in the
                                        // system data.
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10314);
                                        // The number is shown as stored. GetValueOrDefault cannot
                                        // fall back here, because null and 0 were excluded above.
                                        _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _mitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault());
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                // Code 10300: no municipality number, or a number of 0.
                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10300);
                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                            #endregion

                            #region Code erfasst?
                            if (_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            {
                                // Example: a code of three spaces trims to an empty string and
                                // gives 10301, just like a null code.
                                if (_mitarbeiterQST.AMAMQSTCode is null || string.IsNullOrEmpty(_mitarbeiterQST.AMAMQSTCode.Trim()))
                                {
                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10301);
                                    _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                    _validierungsInfo = null;
                                }
                            }
                            #endregion

                            #region Tarifgruppe; Prüfung ob Code = "D" oder "O"
                            if (_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            {
                                // AMAMQSTTarifgruppe-Feature wird nicht mehr supportet. Kanton Bern: 2021 wird "D" und 2022 "O" durch Kt. BE aktiv eingeführt.
                                if (pAbrechnungsperiode.AMAKJJahr >= 2021 && string.IsNullOrEmpty(_mitarbeiterQST.AMAMQSTarifgruppe.Trim()) == false)
                                {
                                    // The period's year decides here, while 10320 uses the global
                                    // calendar year. Example: tariff group " O " in 2022 trims to
                                    // O and gives 10319 with O as the argument.
                                    if (_mitarbeiterQST.AMAMQSTarifgruppe.Trim() == "D" || _mitarbeiterQST.AMAMQSTarifgruppe.Trim() == "O")
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10319);
                                        _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _mitarbeiterQST.AMAMQSTarifgruppe.Trim());
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                }
                            }
                            #endregion

                            #region Tarifgruppe; Prüfung ob Code = "F"
                            if (_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            {
                                // AMAMQSTTarifgruppe-Feature wird nicht mehr supportet. Neuer Artikel 25a.
                                if (pAbrechnungsperiode.AMAKJJahr >= 2024 && string.IsNullOrEmpty(_mitarbeiterQST.AMAMQSTarifgruppe.Trim()) == false && _mitarbeiterQST.AMAMQSTarifgruppe.Trim() == "F")
                                {
                                    // The same "F" tariff group gives 10326 for a normal payroll
                                    // and 10327 for every other run type, both only from 2024 on.
                                    if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10326);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                    else
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10327);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                }
                            }
                            #endregion

                            #region QST-Besonderheiten-Code
                            // Two conditions are needed: the code procedure, and code 10321 not
                            // being suppressed.
                            if (_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode && AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10321) == false)
                            {
                                // Special codes and empty codes skip the konfession comparison.
                                if (_mitarbeiterQST.AMAMQSTSpeziellQSTCode == false && _mitarbeiterQST.AMAMQSTCode is object && string.IsNullOrEmpty(_mitarbeiterQST.AMAMQSTCode.Trim()) == false)
                                {
                                    // The konfession check only runs for 3-character codes. The
                                    // third character is the konfession flag of the code, compared
                                    // against the flag derived from the canton and the person's
                                    // konfession.
                                    if (_mitarbeiterQST.AMAMQSTCode.Length == 3)
                                    {
                                        // Example: code "A1Y" gives "Y" as the code's konfession
                                        // flag. Codes of any other length are not compared.
                                        string _codeKonfession = _mitarbeiterQST.AMAMQSTCode.Substring(2, 1);

                                        // With ||, an active procedure implies a municipality was
                                        // found, so _qstGemeinde is not null inside this block.
                                        if (_abrechnungsverfahrenAktiv == true || _qstGemeinde is not null)
                                        {
                                            // SetQSTKonfession works out the flag expected for
                                            // this year, canton and konfession value. A missing
                                            // konfession is passed as 0.
                                            string _konfession = AOUTools.SetQSTKonfession(pAbrechnungsperiode.AMAKJJahr, _qstGemeinde.KantonCD, _mitarbeiterQST.AMAMQSTKonfession.GetValueOrDefault());
                                            // The konfession value as text from the converter,
                                            // shown in the message next to the flags.
                                            string _konfessionQStmini = Convert.ToString(new AOLOKonfessionCodeToStringConverter().Convert(_mitarbeiterQST.AMAMQSTKonfession, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture));

                                            // Starts as the canton code and is replaced by the
                                            // localized name from ASYDBKantone, which is queried
                                            // without a context and in the user's configured
                                            // language.
                                            string _kanton = _qstGemeinde.KantonCD;
                                            // The canton's display name in the user's language is
                                            // used in the message when it is found, otherwise the
                                            // canton code.
                                            ASYMOKantone? _kanton2 = ASYDBKantone.SelectOneFromListOrDB(null, new ASYMOKantone() { ASYKAKantonCode = _qstGemeinde.KantonCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                            if (_kanton2 is object)
                                            {
                                                _kanton = _kanton2.ASYKABezeichnung;
                                            }

                                            // Code 10321 is raised only for a clear mismatch, "N"
                                            // against "Y" or "Y" against "N". Any other derived
                                            // value is never reported.
                                            if (_konfession == "N")
                                            {
                                                if (_codeKonfession == "Y")
                                                {
                                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10321);
                                                    // The four placeholders are the code's flag, the
                                                    // canton name, the konfession text and the expected
                                                    // flag, in that order.
                                                    _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _codeKonfession, _kanton, _konfessionQStmini, _konfession);
                                                    _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                    _validierungsInfo = null;
                                                }
                                            }
                                            else if (_konfession == "Y")
                                            {
                                                // Mirrors the branch above with the flags swapped,
                                                // using the same code and placeholders.
                                                if (_codeKonfession == "N")
                                                {
                                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10321);
                                                    _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _codeKonfession, _kanton, _konfessionQStmini, _konfession);
                                                    _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                    _validierungsInfo = null;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Mit Lohndaten synchronisieren: Betrifft alle Lohnsätze die EK-Eintrag Beträge enthält.
                            // Code 10315: an hourly paid employee must use this procedure with
                            // rate by code.
                            if (pMitarbeiter.AMAMIArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn)
                            {
                                // The whole pair must match. For example, the code procedure with
                                // any rate type other than AutomatischGemaessTarifTabelle still
                                // gives 10315, and employees not paid by the hour are never
                                // checked.
                                if ((_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode && _mitarbeiterQST.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle) == false)
                                {
                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10315);
                                    _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                    _validierungsInfo = null;
                                }
                            }
                            #endregion

                            #region QST-Tarif ist auf dem Kanton aktiv oder inaktiv
                            if (_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            {
                                // Cached per year and canton. CheckExist is reached only when
                                // there is no cached entry; code 10311 means no tariffs exist.
                                if (_abrechnungsverfahrenAktiv || _qstGemeinde is not null)
                                {
                                    // Whether an entry for this year and canton was found in the
                                    // cache.
                                    bool _qstValidierungVorhanden = false;
                                    // Whether tariffs exist, taken either from the cache or from
                                    // CheckExist.
                                    bool _qstValidierungOK = false;

                                    if (MListValiderungMitarbeiterQSTKanton is not null && MListValiderungMitarbeiterQSTKanton.Count > 0)
                                    {
                                        // The key uses _kalenderjahr, which for an exit payroll is
                                        // the exit year, so one batch can hold entries for several
                                        // years of the same canton.
                                        AOLOValiderungMitarbeiterQSTKanton? _qstValidierung = MListValiderungMitarbeiterQSTKanton.Where(w => w.Kalenderjahr == _kalenderjahr && w.KantonCD == _qstGemeinde.KantonCD).FirstOrDefault();
                                        if (_qstValidierung is object)
                                        {
                                            _qstValidierungVorhanden = true;
                                            if (_qstValidierung.ValidierungOK == true)
                                            {
                                                _qstValidierungOK = true;
                                            }
                                        }
                                    }

                                    if (_qstValidierungVorhanden == false)
                                    {
                                        // CheckExist receives only the year and the canton, and no
                                        // context.
                                        _qstValidierungOK = AAPDBQuellensteuerTarife.CheckExist(_kalenderjahr, _qstGemeinde.KantonCD);
                                        AOLOValiderungMitarbeiterQSTKanton? _qstValidierung = new AOLOValiderungMitarbeiterQSTKanton();
                                        _qstValidierung.Kalenderjahr = _kalenderjahr;
                                        _qstValidierung.KantonCD = _qstGemeinde.KantonCD;
                                        if (_qstValidierungOK == true)
                                        {
                                            _qstValidierung.ValidierungOK = true;
                                        }

                                        // Stored whatever the result, so a canton without tariffs
                                        // is reported for every later employee straight from the
                                        // cache, without another CheckExist call.
                                        MListValiderungMitarbeiterQSTKanton.Add(_qstValidierung);
                                    }

                                    if (_qstValidierungOK == false)
                                    {
                                        // KantonCD stays set on the shared parameter object, so
                                        // the master data and child messages that follow also
                                        // carry it.
                                        _validierungsParameter.KantonCD = _qstGemeinde.KantonCD;
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10311);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                }
                            }
                            #endregion


                            #region QST-Daten und Mitarbeiter Kontrolle - Keine Direktionsrecht und nicht Aktiv
                            // The comparisons with the employee master data (10307, 10308, 10309,
                            // 10310) apply unless the category is a plain yes without the Code_Ja
                            // exit reason, and never when the category is Nein.
                            if ((_mitarbeiterQST.AMAMQSTDeklarationsKategorie != (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt || _mitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.AustrittUnternehmen) && _mitarbeiterQST.AMAMQSTDeklarationsKategorie != (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.NichtDefiniert)
                            {
                                // Code 10307: the civil status on the record differs from the
                                // employee's master data. It can be suppressed.
                                if (_mitarbeiterQST.AMAMQSTZivilstand != pMitarbeiter.AMAMIZivilstand)
                                {
                                    if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10307) == false)
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10307);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                }

                                // Code 10308: the workplace IDs differ. Two unset IDs compare as
                                // equal and give nothing.
                                if (_mitarbeiterQST.AMAMQArbeitsstaetteID != pMitarbeiter.AMAMIArbeitsstaetteID)
                                {
                                    if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10308) == false)
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10308);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                }

                                // Code 10309: the employment level must match exactly, so any
                                // difference at all is reported.
                                if (_mitarbeiterQST.AMAMQBeschaeftigungsGrad != pMitarbeiter.AMAMIBeschaeftigungsGrad)
                                {
                                    if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10309) == false)
                                    {
                                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10309);
                                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                        _validierungsInfo = null;
                                    }
                                }

                                // Residence statuses other than the two handled below are not
                                // compared at all.
                                if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10310) == false)
                                {
                                    // A foreign person is compared by postcode order number. The
                                    // person's own data is compared by country, postcode and town.
                                    if (_mitarbeiterQST.AMAMQSTWohnsitzStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTWohnsitz.ImAuslandWochenaufenthalter)
                                    {
                                        if (_mitarbeiterQST.AMAMQSTWohnsitzOrdnungsNrPlz != pMitarbeiter.AMAMIOrdnungsNrPlz)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10310);
                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                        }
                                    }
                                    else if (_mitarbeiterQST.AMAMQSTWohnsitzStatus == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTWohnsitz.WohnsitzSchweiz)
                                    {
                                        // A difference in any one of country, postcode or town
                                        // gives 10310. Example: the same postcode and town with a
                                        // different country code is enough.
                                        if (_mitarbeiterQST.AMAMQSTWohnsitzLandCD != pMitarbeiter.AMAMILandCD || _mitarbeiterQST.AMAMQSTWohnsitzPlz != pMitarbeiter.AMAMIPlz || _mitarbeiterQST.AMAMQSTWohnsitzOrt != pMitarbeiter.AMAMIOrt)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10310);
                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Kinder
                            // The withholding tax children of this record, used both for the date
                            // checks and for the count comparison.
                            List<AMAMOLOMitarbeiterQSTKind>? _listMitarbeiterQSTKind = new List<AMAMOLOMitarbeiterQSTKind>(AMADBLOMitarbeiterQSTKind.SelectAll(pContextMandantLohn, _mitarbeiterQST));
                            // Set once any child is missing an entitlement date, and it then keeps
                            // the count comparison that follows from running.
                            bool _kindFKErledigt = false;

                            if (_listMitarbeiterQSTKind is object && _listMitarbeiterQSTKind.Count > 0)
                            {
                                foreach (AMAMOLOMitarbeiterQSTKind _itemMitarbeiterQSTKind in _listMitarbeiterQSTKind)
                                {
                                    // Children flagged to ignore are skipped. A missing
                                    // entitlement start gives 10302 and a missing end gives 10303,
                                    // naming the child from the master data, then the linked
                                    // child, else "???".
                                    if (_itemMitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtIgnorieren == false)
                                    {
                                        AMAMOLOMitarbeiterKind? _mitarbeiterKind = null;
                                        if (pMitarbeiter.AMAMOListKinder is not null && pMitarbeiter.AMAMOListKinder.Count > 0)
                                        {
                                            // Matched by child ID. A row without a child ID is
                                            // looked up as 0.
                                            _mitarbeiterKind = pMitarbeiter.AMAMOListKinder.Where(w => w.AMAMKKindID == _itemMitarbeiterQSTKind.AMAMKKindID.GetValueOrDefault()).FirstOrDefault();
                                        }

                                        // A child missing both dates gives two messages, 10302 and
                                        // then 10303.
                                        if (_itemMitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon is null)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10302);
                                            if (_mitarbeiterKind is object)
                                            {
                                                // The name is first name, then last name, separated
                                                // by one space.
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _mitarbeiterKind.AMAMKVorname + " " + _mitarbeiterKind.AMAMKName);
                                            }
                                            else if (_itemMitarbeiterQSTKind.Kind is not null)
                                            {
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _itemMitarbeiterQSTKind.Kind.AMAMKVorname + " " + _itemMitarbeiterQSTKind.Kind.AMAMKName);
                                            }
                                            else
                                            {
                                                // When neither the master data nor the linked child
                                                // is available, the placeholder shows three question
                                                // marks.
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, "???");
                                            }

                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                            _kindFKErledigt = true;
                                        }

                                        if (_itemMitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis is null)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10303);
                                            if (_mitarbeiterKind is object)
                                            {
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _mitarbeiterKind.AMAMKVorname + " " + _mitarbeiterKind.AMAMKName);
                                            }
                                            else if (_itemMitarbeiterQSTKind.Kind is not null)
                                            {
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _itemMitarbeiterQSTKind.Kind.AMAMKVorname + " " + _itemMitarbeiterQSTKind.Kind.AMAMKName);
                                            }
                                            else
                                            {
                                                _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, "???");
                                            }

                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                            _kindFKErledigt = true;
                                        }
                                    }
                                }
                            }

                            // The child count comparison runs only for a normal payroll and only
                            // when no child entitlement date was missing above.
                            if (_kindFKErledigt == false && pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal)
                            {
                                // 1. QST-Kind vorhanden > 0 = Validierung-Alter Code?
                                // 2. QST-Kind oder QST-Kind gültig per Abrechnungsperiode?
                                int _anzKindA = 0;
                                int _anzKindB = 0;

                                // The count comparison needs the code procedure and a regular
                                // code, because the child count is read from the code itself.
                                if (_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                                {
                                    if (_mitarbeiterQST.AMAMQSTSpeziellQSTCode == false && _mitarbeiterQST.AMAMQSTCode is not null && string.IsNullOrEmpty(_mitarbeiterQST.AMAMQSTCode.Trim()) == false)
                                    {
                                        // The second character of the code is the declared number
                                        // of children. A non-digit character makes Convert.ToInt32
                                        // throw, which is rethrown to the caller.
                                        _anzKindB = Convert.ToInt32(_mitarbeiterQST.AMAMQSTCode.Substring(1, 1));

                                        // Without child rows the counted number is 0, so any code
                                        // that declares children gives 10304.
                                        if (_listMitarbeiterQSTKind is null || _listMitarbeiterQSTKind.Count == 0)
                                        {
                                            _anzKindA = 0;
                                        }
                                        else
                                        {
                                            // Without a period no child is counted.
                                            if (pAbrechnungsperiode is object)
                                            {
                                                foreach (AMAMOLOMitarbeiterQSTKind _itemMitarbeiterQSTKind in _listMitarbeiterQSTKind)
                                                {
                                                    if (_itemMitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtIgnorieren == false)
                                                    {
                                                        // A child counts when its entitlement covers the
                                                        // first day of the period. Example: entitled 01.01
                                                        // to 31.12 with period start 01.06 counts 1. A null
                                                        // bound fails the comparison, so that child is not
                                                        // counted.
                                                        if (_itemMitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon <= pAbrechnungsperiode.AMAAPDatumVon && _itemMitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis >= pAbrechnungsperiode.AMAAPDatumVon)
                                                        {
                                                            _anzKindA = _anzKindA + 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Code 10304: the placeholders are the counted children
                                        // and the children from the code, in that order.
                                        if (_anzKindA != _anzKindB)
                                        {
                                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10304);
                                            // Example: code "B2N" with one child entitled on the
                                            // period start gives the arguments 1 and 2.
                                            _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _anzKindA.ToString(), _anzKindB.ToString());
                                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                            _validierungsInfo = null;
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Besonderheitencode 4 = Registrierung der Kinder bei LN-Lohnart
                            if (_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                            {
                                // Code 10313 can be switched off on its own. The child query below
                                // runs only when it is active and the code is not a special code.
                                if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10313) == false)
                                {
                                    if (_mitarbeiterQST.AMAMQSTSpeziellQSTCode == false)
                                    {
                                        // SelectAll receives both the employee and the record. A
                                        // child whose MitarbeiterQSTKind is null has no
                                        // withholding tax child row.
                                        List<AMAMOLOMitarbeiterKind>? _listMitarbeiterKind = new List<AMAMOLOMitarbeiterKind>(AMADBLOMitarbeiterKind.SelectAll(pContextMandantLohn, pMitarbeiter, _mitarbeiterQST));
                                        if (_listMitarbeiterKind is object && _listMitarbeiterKind.Count > 0)
                                        {
                                            foreach (AMAMOLOMitarbeiterKind _itemMitarbeiterKind in _listMitarbeiterKind)
                                            {
                                                // Code 10313: a child of the employee has no
                                                // withholding tax child row.
                                                if (_itemMitarbeiterKind.MitarbeiterQSTKind is null)
                                                {
                                                    _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10313);
                                                    if (_itemMitarbeiterKind is object)
                                                    {
                                                        // Here the last name comes first, and the record's
                                                        // code is the second placeholder.
                                                        _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, _itemMitarbeiterKind.AMAMKName + " " + _itemMitarbeiterKind.AMAMKVorname, _mitarbeiterQST.AMAMQSTCode);
                                                    }
                                                    else
                                                    {
                                                        _validierungsInfo.ValidierungsMeldung = string.Format(_validierungsInfo.ValidierungsMeldung, "???");
                                                    }
                                                    _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                                    _validierungsInfo = null;
                                                    _kindFKErledigt = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception _exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                throw _exception;
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungLohnarten(AOMandantLohnContextCore, Integer, AMAMOLOAbrechnungsperiode, AMAMOLOMitarbeiter, Integer, Boolean?)
        /// <summary>
        /// Validiert Lohnarten des Mitarbeiters
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pJahr">Integer: Jahr der Lohnabrechnung.</param>
        /// <param name="pAbrechungsPeriode">AMAMOLOAbrechnungsperiode: Abrechnungsperiode der Lohnabrechnung.</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <param name="pLohnlaufTyp">Integer: Normallohn/Austrittlohn/Sonderlohn.</param>
        /// <param name="pInklMitarbeiterLohndaten">Boolean?: Austrittlohn - True = inkl. Mitarbeiterlohndaten</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungLohnarten(AOMandantLohnContextCore pContextMandantLohn, int pJahr, AMAMOLOAbrechnungsPeriode pAbrechungsPeriode, AMAMOLOMitarbeiter pMitarbeiter, int pLohnlaufTyp, bool? pInklMitarbeiterLohndaten)
        {
            // Can add only one message, either 10100 or 10101.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;

            // True for run types that use recurring wage types, and set to false below for every
            // other run type.
            bool _ausstattZeilenLohnart = true;
            // Becomes true as soon as one recurring wage type falls into the period. The loop
            // still visits the remaining rows.
            bool _zeilenLohnartInPeriode = false;

            // Set when at least one pre-entered wage type exists for this year, period and
            // employee.
            bool _hatVorerfassteLohnarten = false;

            if (pMitarbeiter is object)
            {
                try
                {
                    AALValidierungsMeldungParameter _validierungsParameter = new AALValidierungsMeldungParameter();
                    _validierungsParameter.Kalenderjahr = pJahr.ToString();

                    // Recurring wage types count only for a normal payroll, or for an exit payroll
                    // that includes the employee's payroll data. Other run types must rely on
                    // pre-entered wage types alone.
                    if (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal || (pLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt && pInklMitarbeiterLohndaten == true))
                    {
                        if (pMitarbeiter.AMAMOListMitarbeiterLA is not null && pMitarbeiter.AMAMOListMitarbeiterLA.Count > 0)
                        {
                            foreach (AMAMOLOMitarbeiterLA _itemMitarbeiterLA in pMitarbeiter.AMAMOListMitarbeiterLA)
                            {
                                // Rows without a loaded Lohnart are ignored, so they count neither
                                // for nor against the period.
                                if (_itemMitarbeiterLA.Lohnart is not null)
                                {
                                    if (pAbrechungsPeriode is object)
                                    {
                                        // Whether a wage type belongs to the period is decided by
                                        // IsLohnartInAbrechnungsperiode from the wage type and the
                                        // period ID.
                                        if (AALGlobalLohn.IsLohnartInAbrechnungsperiode(_itemMitarbeiterLA.Lohnart, pAbrechungsPeriode.AMAAPPeriodeID) == true)
                                        {
                                            _zeilenLohnartInPeriode = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For an exit payroll, pInklMitarbeiterLohndaten must be exactly true.
                        // Null counts as false and leads here.
                        _ausstattZeilenLohnart = false;
                    }

                    // Vorerfasste Lohnart per aktueller Abrechnungsperiode
                    if (AMADBLOVorerfassungLA.Count(pContextMandantLohn, pJahr, pAbrechungsPeriode.AMAAPPeriodeID, pMitarbeiter.AMAMIMitarbeiterID) > 0)
                    {
                        _hatVorerfassteLohnarten = true;
                    }

                    // Example: a normal payroll whose recurring wage types all belong to other
                    // periods, with no pre-entered wage type, gives 10100. An exit payroll without
                    // InklusivMitarbeiterLohndaten and with nothing pre-entered gives 10101.
                    if (_ausstattZeilenLohnart == true)
                    {
                        // Code 10100: neither a recurring wage type is active in this period nor a
                        // pre-entered one exists. Code 10101 covers the same case for runs without
                        // recurring wage types.
                        if (_zeilenLohnartInPeriode == false && _hatVorerfassteLohnarten == false)
                        {
                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10100);
                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                            _validierungsInfo = null;
                        }
                    }
                    else
                    {
                        if (_hatVorerfassteLohnarten == false)
                        {
                            _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(_validierungsParameter, 10101);
                            _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                            _validierungsInfo = null;
                        }
                    }
                }
                catch (Exception _exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                    throw _exception;
                }
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungOffeneAufgaben(Integer, AMAMOLOAbrechnungsperiode, AMAMOLOMitarbeiter)
        /// <summary>
        /// Validiert offene Aufgaben des Mitarbeiters
        /// </summary>
        /// <param name="pJahr">Integer: Jahr der Lohnabrechnung.</param>
        /// <param name="pAbrechungsPeriode">AMAMOLOAbrechnungsperiode: Abrechnungsperiode der Lohnabrechnung.</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungOffeneAufgaben(int pJahr, AMAMOLOAbrechnungsPeriode pAbrechungsPeriode, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Turns each matching open task into its own message, so the result can hold any
            // number of entries.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;

            if (pMitarbeiter is object)
            {
                try
                {
                    // Tasks are not read from the database here, so a null list means no task
                    // messages.
                    if (pMitarbeiter.AMAMOListAufgaben is not null)
                    {
                        // Open tasks of type Aufgabe, assigned to this employee and due by the end
                        // of the period. Tasks due later do not warn yet.
                        List<AMAMOLOAufgabe>? _listOffeneAufgabenMitarbeiter = pMitarbeiter.AMAMOListAufgaben.Where(w => w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID && w.AMAAUFaelligAm <= pAbrechungsPeriode.AMAAPDatumBis && w.AMAAUAufgabeErledigt == false && w.AMAAUAufgabeZuordnungsTyp == (int)AMAMOLOAufgabe.AMAMOEnumAufgabeZuordnungsTyp.Mitarbeiter && w.AMAAUAufgabeTyp == (int)AMAMOLOAufgabe.AMAMOEnumAufgabeTyp.Lohnverarbeitung).ToList();

                        if (_listOffeneAufgabenMitarbeiter is object)
                        {
                            // Each task yields exactly one message, in the order of the employee's
                            // task list.
                            foreach (AMAMOLOAufgabe _offenerMitarbeiter in _listOffeneAufgabenMitarbeiter)
                            {
                                AMAMOLOAufgabe _aufgabe = _offenerMitarbeiter.Clone<AMAMOLOAufgabe>();
                                // The clone drops its employee reference, so the message does not
                                // hold the whole employee object graph.
                                _aufgabe.Mitarbeiter = null;

                                // Built directly rather than from a code: level 4, with the task's
                                // activity as the text.
                                _validierungsInfo = new AALValidierungsMeldung(null, 4, _offenerMitarbeiter.AMAAUAktivitaet, false, string.Empty, string.Empty, false, _aufgabe);
                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                        }
                    }
                }
                catch (Exception _exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                    throw _exception;
                }
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungAuzahlungsangaben(AOMandantLohnContextCore, AMAMOLOMitarbeiter)
        /// <summary>
        /// Validiert Auszahlungsangaben des Mitarbeiters
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungAuzahlungsangaben(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Gives at most one message, either 10200 or 10201.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;

            if (pMitarbeiter is object)
            {
                try
                {
                    if (pMitarbeiter is not null)
                    {
                        // No payout entries gives code 10200, which can be suppressed. Entries
                        // present but no active percentage split gives 10201, which cannot be
                        // suppressed.
                        if (pMitarbeiter.AMAMOListAuszahlung is null || pMitarbeiter.AMAMOListAuszahlung.Count == 0)
                        {
                            // Code 10200 can be switched off with the suppression list that the
                            // last batch loaded.
                            if (AOLOTools.CheckValidierungCancel(MListValidierungCancel, 10200) == false)
                            {
                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10200);
                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                        }
                        else
                        {
                            // Example: an active entry in a mode other than Prozent together with
                            // an inactive percentage entry gives 10201, since the percentage entry
                            // must also be active.
                            if (pMitarbeiter.AMAMOListAuszahlung.Where(w => w.AMAMAVerteilmodus == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumVerteilmodus.Prozent && w.AMAMAStatusAktiv == true).Count() == 0)
                            {
                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10201);
                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                        }
                    }
                }
                catch (Exception _exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                    throw _exception;
                }
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion

        #region ValidierungLohnabrechnung(AOMandantLohnContextCore, Integer, AMAMOLOAbrechnungsperiode, Integer?, Integer, AMAMOLOMitarbeiter)
        /// <summary>
        /// Validiert Lohnabrechnungen des Mitarbeiters.
        /// </summary>
        /// <param name="pContextMandantLohn">EF.DbContext: Datenbankverbindung</param>
        /// <param name="pJahr">Integer: Jahr der Lohnabrechnung.</param>
        /// <param name="pAbrechnungsPeriode">AMAMOLOAbrechnungsperiode: Abrechnungsperiode der Lohnabrechnung.</param>
        /// <param name="pEinAustrittID">Integer?: EinAustrittID des Mitarbeiters.</param>
        /// <param name="pLohnlaufNr">Integer: Lohnlauf Nr der Lohnabrechnung.</param>
        /// <param name="pMitarbeiter">AMAMOLOMitarbeiter: Aktiver Mitarbeiter für die Validierung.</param>
        /// <returns>List(Of AALValidierungsMeldung): Liste der gefundenen Validierungsfehler</returns>
        private static List<AALValidierungsMeldung> ValidierungLohnabrechnung(AOMandantLohnContextCore pContextMandantLohn, int pJahr, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, int? pEinAustrittID, int pLohnlaufNr, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Adds up to five messages: 10110, 10111, one of 10140 or 10150, and one of 10180 or
            // 10181.
            List<AALValidierungsMeldung> _listValidierungsMeldungenGesamt = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _validierungsInfo = null;

            try
            {
                // A year of 0 or a missing period skips all payslip checks.
                if (pJahr > 0 && pAbrechnungsPeriode is object && pMitarbeiter is object)
                {
                    // One filter object carries year, period, employee, entry ID and run number
                    // and is handed to four count queries. Each query decides for itself which of
                    // these fields it uses.
                    AMAMOLOLohndatenMitarbeiter? _lohndatenMitarbeiterSelectionOne = new AMAMOLOLohndatenMitarbeiter();
                    _lohndatenMitarbeiterSelectionOne.AMAKJJahr = pJahr;
                    _lohndatenMitarbeiterSelectionOne.AMAAPPeriodeID = pAbrechnungsPeriode.AMAAPPeriodeID;
                    _lohndatenMitarbeiterSelectionOne.AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID;
                    // A missing EinAustrittID is filtered as 0.
                    _lohndatenMitarbeiterSelectionOne.AMALMEinAustrittID = pEinAustrittID.GetValueOrDefault(0);
                    _lohndatenMitarbeiterSelectionOne.AMALKLaufNr = pLohnlaufNr;

                    // Nicht aussage-/beschlussfähige Lohnabrechnungen in gleicher Periode vorhanden
                    if (AMADBLOLohndatenMitarbeiter.CountNochNichtKontrollierteLohnabrechnungen(pContextMandantLohn, _lohndatenMitarbeiterSelectionOne) > 0)
                    {
                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10110);
                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                        _validierungsInfo = null;
                    }

                    // Lohnabrechnung mit Lohnlaufnummer gleich, höhere Periode, Stornierung in gleicher Periode
                    if (AMADBLOLohndatenMitarbeiter.CountLohnabrechnungGleichenPeriode(pContextMandantLohn, _lohndatenMitarbeiterSelectionOne) > 0)
                    {
                        // 10110 and 10111 are independent of each other, so both can be raised for
                        // the same employee.
                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10111);
                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                        _validierungsInfo = null;
                    }

                    // Abrechnungen in der höheren Periode vorhanden.
                    if (AMADBLOLohndatenMitarbeiter.CountLohnabrechnungHoeherenPeriode(pContextMandantLohn, _lohndatenMitarbeiterSelectionOne) > 0)
                    {
                        // A payslip in a later period (10140) takes precedence. The back-payment
                        // check (10150) runs only when there is none.
                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10140);
                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                        _validierungsInfo = null;
                    }
                    else if (AMADBLOLohndatenMitarbeiter.CountLohnabrechnungNachzahlungHoeherenPeriode(pContextMandantLohn, _lohndatenMitarbeiterSelectionOne) > 0)
                    {
                        _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10150);
                        _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                        _validierungsInfo = null;
                    }

                    // Art der Lohnzahlung - Stundenlohn
                    AMAMOLOLohndatenMitarbeiter? _lohndatenMitarbeiterSearchStundenlohn = new AMAMOLOLohndatenMitarbeiter();
                    // A second filter without period or run number, so the hourly payslip count
                    // covers the whole year for this entry ID.
                    _lohndatenMitarbeiterSearchStundenlohn.AMAKJJahr = pJahr;
                    _lohndatenMitarbeiterSearchStundenlohn.AMALMArtDerLohnzahlung = (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn;
                    _lohndatenMitarbeiterSearchStundenlohn.AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID;
                    _lohndatenMitarbeiterSearchStundenlohn.AMALMEinAustrittID = pEinAustrittID.GetValueOrDefault(0);

                    // The count is nullable, and a null result leaves both hourly wage codes
                    // unreported.
                    int? _stundenlohnCount = AMADBLOLohndatenMitarbeiter.CountLohnabrechnungenMitArtDerLohnzahlung(pContextMandantLohn, _lohndatenMitarbeiterSearchStundenlohn);
                    // A null count skips the check. Code 10181: the employee is hourly paid but
                    // has no hourly payslips. Code 10180: there are hourly payslips but the
                    // employee is no longer hourly paid.
                    if (_stundenlohnCount.HasValue)
                    {
                        // Example: an hourly employee with 0 hourly payslips gives 10181, and a
                        // monthly employee with 3 gives 10180. An hourly employee with 3, or a
                        // non-hourly one with 0, gives nothing.
                        if (_stundenlohnCount == 0)
                        {
                            if (pMitarbeiter.AMAMIArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn)
                            {
                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10181);
                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                        }
                        else
                        {
                            if (pMitarbeiter.AMAMIArtDerLohnzahlung != (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn)
                            {
                                _validierungsInfo = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 10180);
                                _listValidierungsMeldungenGesamt.Add(_validierungsInfo);
                                _validierungsInfo = null;
                            }
                        }
                    }
                }
            }
            catch (Exception _exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, _exception.GetBaseException().ToString(), true, "");
                throw _exception;
            }

            return _listValidierungsMeldungenGesamt;
        }
        #endregion
    }
    #endregion
}
