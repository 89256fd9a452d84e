/*
 * Reads, totals and writes the per-employee pay-item rows (AMAMOLOLohndatenLA) of a client's
 * payroll database through an Entity Framework Core context that each public static method takes
 * as its first argument. Rows are keyed by year, period, run number, employee and pay-item number.
 * Reads use AsNoTracking, and most totals filter that key over an inclusive period range and turn
 * a null sum into zero. The richest reader, the employee overload of SelectAll, enriches each row
 * for display with translated names, tax codes and child, advance and tax-correction detail lists
 * fetched through sibling data classes. Writes go through AOMandantRepositoryCore after history
 * fields are stamped and navigation properties are cleared, and caught failures are logged and
 * rethrown.
 */
using GalneLor.Global;
using GalneLor.Model;
using AOSAP = GalneLor.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// The class has only static methods and no fields, so calls share nothing but the context
    /// passed in. The context's lifetime and any pending changes stay with the caller and with
    /// AOMandantRepositoryCore.
    /// </summary>
    public class AMADBLOLohndatenLA
    {
        #region CheckExist ===============================================

        /// <summary>
        /// Ist Lohndaten Lohnart
        /// already erfasst?
        /// </summary>
        /// <param name="pLohndatenKopf"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pLohnartNr"></param>
        /// <returns></returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, int pMitarbeiterID, int pLohnartNr)
        {
            // Zero means "not found". Otherwise the method returns the employee ID of a matching
            // row, which equals pMitarbeiterID and is positive whenever the guard below lets a
            // query run.
            int _ret = 0;

            try
            {
                // A null context, header or run record, or an employee or pay-item number of zero
                // or less, skips the query and returns 0. Callers see that the same way as "no row
                // exists".
                if (pContextMandantLohn != null && pLohndatenKopf != null && pLohndatenMitarbeiter != null && pMitarbeiterID > 0 && pLohnartNr > 0)
                {
                    // The payment kind stored on the employee's run record chooses between two
                    // searches. The value 30 is compared as it stands and is not interpreted here.
                    if (pLohndatenMitarbeiter.AMALMArtDerLohnzahlung != 30)
                    {
                        // Looks for a non-zero amount of this pay item for this employee in the
                        // header's year and period, but only in other runs and only among rows
                        // whose run record has the same entry/exit ID. Example: for run 2 of
                        // period 5 it checks runs 1, 3 and so on of period 5, never run 2 itself.
                        // FirstOrDefault yields 0 when nothing matches.
                        _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.LohndatenMitarbeiter)
                                                                  .AsNoTracking()
                                                                  .Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenKopf.AMAKJJahr
                                                                                      && whereKlausel.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID
                                                                                      && whereKlausel.AMALKLaufNr != pLohndatenKopf.AMALKLaufNr
                                                                                      && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                      && whereKlausel.AMALALohnartNr == pLohnartNr
                                                                                      && whereKlausel.AMALLBetrag != decimal.Zero
                                                                                      && whereKlausel.LohndatenMitarbeiter.AMALMEinAustrittID == pLohndatenMitarbeiter.AMALMEinAustrittID)
                                                                  .Select(s => s.AMAMIMitarbeiterID)
                                                                  .FirstOrDefault();
                    }
                    else
                    {
                        // For payment kind 30 both the run filter and the entry/exit filter are
                        // dropped. A non-zero row in the current run of the same period therefore
                        // also counts as existing, and so does a row under any other entry/exit
                        // ID.
                        _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.LohndatenMitarbeiter)
                                                                  .AsNoTracking()
                                                                  .Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenKopf.AMAKJJahr
                                                                                      && whereKlausel.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID
                                                                                      && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                      && whereKlausel.AMALALohnartNr == pLohnartNr
                                                                                      && whereKlausel.AMALLBetrag != decimal.Zero)
                                                                  .Select(s => s.AMAMIMitarbeiterID)
                                                                  .FirstOrDefault();
                    }
                }
                // Reached with 0 when the guard failed or nothing matched, and with the employee
                // ID when a row was found.
                return _ret;
            }
            catch (Exception ex)
            {
                // Logs the innermost exception's text at error level and then rethrows it. A
                // database failure therefore reaches the caller instead of looking like a 0
                // result.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Ist Lohndaten Lohnart
        /// already erfasst?
        /// </summary>
        /// <param name="pJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pJahr)
        {
            // Same convention as the other overload: 0 for nothing found or a failed guard,
            // otherwise the employee ID.
            int _ret = 0;

            try
            {
                // Both the employee ID and the year must be positive, otherwise 0 is returned
                // without a query.
                if (pContextMandantLohn != null && pMitarbeiterID > 0 && pJahr > 0)
                {
                    // Existence over a whole year: any row of this employee in year pJahr yields
                    // the employee ID. This includes zero amounts and rows in any period, run or
                    // entry/exit ID.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID)
                                                                 .AsNoTracking()
                                                                 .Select(s => s.AMAMIMitarbeiterID)
                                                                 .FirstOrDefault();
                }
                return _ret;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region SelectOne ================================================

        /// <summary>
        /// Lohndaten Lohnart
        /// lesen
        /// </summary>
        /// <param name="pLohndatenLA"></param>
        /// <returns></returns>
        public static AMAMOLOLohndatenLA SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA)
        {
            try
            {
                // A null context returns null without querying. When the context is set,
                // pLohndatenLA supplies the five key values and must not be null.
                if (pContextMandantLohn != null)
                {
                    // AOMandantRepositoryCore generisch
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Filters on the full key (year, period, run, employee, pay item),
                    // materialises the matches and returns the first one. With a unique key that
                    // is the single stored row; no match falls through to the null return below.
                    // Update calls this to recover creator fields that the passed object lacks.
                    foreach (AMAMOLOLohndatenLA _oneLA in mandantRepository.Select<AMAMOLOLohndatenLA>(one => one.AMAKJJahr == pLohndatenLA.AMAKJJahr
                                                                                                           && one.AMAAPPeriodeID == pLohndatenLA.AMAAPPeriodeID
                                                                                                           && one.AMALKLaufNr == pLohndatenLA.AMALKLaufNr
                                                                                                           && one.AMAMIMitarbeiterID == pLohndatenLA.AMAMIMitarbeiterID
                                                                                                           && one.AMALALohnartNr == pLohndatenLA.AMALALohnartNr).ToList<AMAMOLOLohndatenLA>())
                    {
                        // Before the row is returned, its signed display amount is computed by
                        // AALGlobalLohn.LohnartBerechnenVorzeichen from the row's pay-item
                        // definition and its stored amount.
                        _oneLA.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(_oneLA.Lohnart, _oneLA.AMALLBetrag); // R-Display-Wert wird benötigt
                        return _oneLA;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // Failures are logged with the innermost exception text and rethrown, so a caller
                // never gets null because of an error.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        #endregion

        #region SelectAll ================================================

        /// <summary>
        /// Lohndaten Lohnart
        /// lesen
        /// <summary>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenLA> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts as an empty collection, so a null context or an absent table yields an empty
            // result rather than null.
            var _valsLA = new ObservableCollection<AMAMOLOLohndatenLA>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The existence check lets this run against a database where the table is
                    // absent. In that case the empty collection from above is returned and no
                    // query is sent.
                    if (mandantRepository.TableExist<AMAMOLOLohndatenLA>())
                    {
                        // AOMandantRepositoryCore generisch
                        _valsLA = new ObservableCollection<AMAMOLOLohndatenLA>(pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking().ToList<AMAMOLOLohndatenLA>());
                    }
                }
                return _valsLA;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Lohndaten Lohnart
        /// lesen
        /// <summary>
        /// <param name="pLohndatenKopf"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenLA> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            // Starts empty, so any failed precondition below returns an empty collection, not
            // null.
            var _valsLA = new ObservableCollection<AMAMOLOLohndatenLA>();
            try
            {
                // The header's year, period and run number must all be positive. A null context or
                // header also returns the empty collection.
                if (pContextMandantLohn != null && pLohndatenKopf != null && pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0 && pLohndatenKopf.AMALKLaufNr > 0)
                {
                    // Loads every employee's rows of this run with their pay-item definition and
                    // run record, then sorts them in memory by the pay-item number read from the
                    // included Lohnart. The sort therefore depends on that navigation being
                    // loaded. OrderBy is stable, so rows of different employees with the same
                    // pay-item number stay in database order next to each other.
                    foreach (AMAMOLOLohndatenLA oneLA in pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking().Include(l => l.Lohnart)
                                                                                                               .Include(m => m.LohndatenMitarbeiter)
                                                                                                               .Where(whereClause => whereClause.AMAKJJahr == pLohndatenKopf.AMAKJJahr
                                                                                                                                  && whereClause.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID
                                                                                                                                  && whereClause.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr).ToList().OrderBy<AMAMOLOLohndatenLA, int>(orderBy => orderBy.Lohnart.AMALALohnartNr))
                    {
                        _valsLA.Add(oneLA);
                    }
                }
                return _valsLA;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Lohndaten Lohnart
        /// lesen (NEU 31.01.2018 mit Lohnartensprache)
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenLA> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter,
                                                                         bool pInklQSTCodeInBezeichnung, bool pLABezeichnungInMitarbeitersprache, // Abruf Bruttolohn Monatsliste
                                                                         bool pAufrufAusDruckLohnabrechnung)
        {
            // Holds the result plus working lists. The detail lists are rebuilt for each pay-item
            // row and attached to that row, which is why they are reset between rows.
            var _valsLA = new ObservableCollection<AMAMOLOLohndatenLA>();
            // Holds the employee's children. Before the loop, AMADBLOMitarbeiterKind.SelectAll
            // fills this list once from a stub employee carrying only the ID, and it is reused for
            // every child-allowance row.
            List<AMAMOLOMitarbeiterKind> _valsMitarbeiterKindAll = null;
            List<AMAMOLOLohndatenLAKind> _valsLohndatenLAKindAll = null;

            List<AMAMOLohndatenLADetail> _valsLohndatenLADetailAll = null;
            List<AMAMOLohndatenLADetailQSTKorrktur> _valsLohndatenLADetailQSTKorrekturAll = null;

            List<AMAMOLOLohndatenLAVorschuss> _valsLohndatenLAVorschussAll = null;
            List<AMAMOLOQSTKorrektur> _valsQSTKorrekturAll = null;

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    // The employee-run key must be complete, with year, period, run and employee
                    // all positive. Otherwise the empty collection is returned.
                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // Mitarbeiterkind alle gleichzeitig abrufen.
                        _valsMitarbeiterKindAll = new List<AMAMOLOMitarbeiterKind>(AMADBLOMitarbeiterKind.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID }, null));
                        // Loads this employee's rows of the run with the pay-item definition, its
                        // language texts and the run record, then sorts them in memory by pay-item
                        // number. With AsNoTracking, the name changes and detail lists added below
                        // stay on these objects only and are not written back through the context.
                        foreach (AMAMOLOLohndatenLA oneLA in pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking().Include(l => l.Lohnart.LohnartSprache)
                                                                                                                  .Include(m => m.LohndatenMitarbeiter)
                                                                                                                  .Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                                                                                     && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                                                                                     && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                                                                                                                                     && whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID).ToList().OrderBy<AMAMOLOLohndatenLA, int>(orderBy => orderBy.Lohnart.AMALALohnartNr))
                        {
                            // Clears the detail list left over from the previous row, so that
                            // row's child or advance details cannot be attached to this one.
                            _valsLohndatenLADetailAll = null;
                            // Rows without a loaded pay-item definition skip all enrichment and
                            // get no display amount, but they are still added to the result
                            // further down.
                            if (oneLA.Lohnart != null)
                            {
                                // Sprache
                                if (pLABezeichnungInMitarbeitersprache && oneLA.Lohnart.LohnartSprache != null && oneLA.Lohnart.LohnartSprache.Count > 0)
                                {
                                    // Picks the translation whose language code equals the
                                    // language code on the run record. With no match the default
                                    // name stays unchanged.
                                    AMAMOLOLohnartSprache _oneLohnartSpracheMitarbeiter = oneLA.Lohnart.LohnartSprache.Where(w => w.AMASPCode == pLohndatenMitarbeiter.AMALMSprachCode).FirstOrDefault();
                                    if (_oneLohnartSpracheMitarbeiter != null)
                                    {
                                        oneLA.Lohnart.AMALABezeichnung = _oneLohnartSpracheMitarbeiter.AMALSBezeichnung;
                                    }
                                }

                                // A tax-code suffix is considered only when
                                // pInklQSTCodeInBezeichnung is set, and only for deduction items
                                // of the automatic insurance/withholding calculation type.
                                if (pInklQSTCodeInBezeichnung && oneLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege && oneLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST)
                                {
                                    // Sub-type 8 is the only automatic sub-type that gets a
                                    // suffix. The value is compared as it stands.
                                    if (oneLA.Lohnart.AMALABerechnungsAutoGenSubTyp == 8)
                                    {
                                        // A null withholding-tax ID on the run record skips the
                                        // suffix, and so does an ID of zero or less.
                                        if (oneLA.LohndatenMitarbeiter.AMAMQQSTID != null)
                                        {
                                            if (oneLA.LohndatenMitarbeiter.AMAMQQSTID > 0)
                                            {
                                                // QSTCode für Bezeichnung hinzufügen.
                                                AMAMOLOLohndatenQST _lohndatenQSTNormalOderNachzahlung = AMADBLOLohndatenQST.SelectOneNormalOderNachzahlung(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter
                                                {
                                                    AMAKJJahr = oneLA.LohndatenMitarbeiter.AMAKJJahr,
                                                    AMAAPPeriodeID = oneLA.LohndatenMitarbeiter.AMAAPPeriodeID,
                                                    AMALKLaufNr = oneLA.LohndatenMitarbeiter.AMALKLaufNr,
                                                    AMAMIMitarbeiterID = oneLA.LohndatenMitarbeiter.AMAMIMitarbeiterID
                                                });
                                                // Two lookups per qualifying row: the run's tax line
                                                // (normal or back-payment), fetched from a stub
                                                // carrying only the run key, and the employee's tax
                                                // record for the run's tax ID. The tax line is
                                                // fetched before the tax record is checked, so it is
                                                // loaded even when no suffix follows.
                                                AMAMOLOMitarbeiterQST _mitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterQST
                                                {
                                                    AMAMIMitarbeiterID = oneLA.LohndatenMitarbeiter.AMAMIMitarbeiterID,
                                                    AMAMQQSTID = (int)oneLA.LohndatenMitarbeiter.AMAMQQSTID
                                                });
                                                // Without an employee tax record for that tax ID the
                                                // name stays unchanged.
                                                if (_mitarbeiterQST != null)
                                                {
                                                    // The employee tax record must have procedure value
                                                    // 1, rate-determination type 1 and a non-empty tax
                                                    // code. Any other combination leaves the name
                                                    // unchanged.
                                                    if (_mitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1 && _mitarbeiterQST.AMAMQSTSatzErmittlungsTyp == 1 && string.IsNullOrEmpty(_mitarbeiterQST.AMAMQSTCode) == false)
                                                    {
                                                        // When called for payslip printing, a client-wide
                                                        // setting decides how strictly the suffix is
                                                        // applied. All other callers use the strict rule in
                                                        // the else branch.
                                                        if (pAufrufAusDruckLohnabrechnung)
                                                        {
                                                            // With the client-wide detail-output setting on, the
                                                            // printed payslip uses the same strict rule as
                                                            // non-print callers.
                                                            if (AALGlobal.GLMandantLohn.AMAMLQSTDetailAusgabeAktiv == true) // falls "QST-Details zugewiesen? anstatt normalem QSTCode ausgeben.
                                                            {
                                                                // Strict rule: the tax line must exist and have
                                                                // calculation model 10, or model 20 together with
                                                                // row type 30. Example: model 20 with row type 10
                                                                // gives no suffix, and so does a missing tax line.
                                                                // The && pairs bind before ||, so each side carries
                                                                // its own null check.
                                                                if (_lohndatenQSTNormalOderNachzahlung != null && _lohndatenQSTNormalOderNachzahlung.AMALAQSTBerechnungsModellTyp == 10 || (_lohndatenQSTNormalOderNachzahlung != null && _lohndatenQSTNormalOderNachzahlung.AMALAQSTBerechnungsModellTyp == 20 && _lohndatenQSTNormalOderNachzahlung.AMALAZeilenTyp == 30))
                                                                {
                                                                    oneLA.Lohnart.AMALABezeichnung = oneLA.Lohnart.AMALABezeichnung + " " + _mitarbeiterQST.AMAMQSTCode; // 10 = stundenweise , 30 = Korr.Basisstunden-Eingabe
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Printing with detail output off: the tax code is
                                                                // appended without looking at the tax line, which
                                                                // may even be null here. The result is the item
                                                                // name, a space, then the code.
                                                                oneLA.Lohnart.AMALABezeichnung = oneLA.Lohnart.AMALABezeichnung + " " + _mitarbeiterQST.AMAMQSTCode;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Non-print callers use the same model/row-type rule
                                                            // as printing with detail output on. A row that
                                                            // fails it keeps its plain name.
                                                            if (_lohndatenQSTNormalOderNachzahlung != null && _lohndatenQSTNormalOderNachzahlung.AMALAQSTBerechnungsModellTyp == 10 || (_lohndatenQSTNormalOderNachzahlung != null && _lohndatenQSTNormalOderNachzahlung.AMALAQSTBerechnungsModellTyp == 20 && _lohndatenQSTNormalOderNachzahlung.AMALAZeilenTyp == 30))
                                                            {
                                                                oneLA.Lohnart.AMALABezeichnung = oneLA.Lohnart.AMALABezeichnung + " " + _mitarbeiterQST.AMAMQSTCode; // 10 = stundenweise , 30 = Korr.Basisstunden-Eingabe
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Child-allowance items get a detail list only when they are
                                // flagged for per-child detail. Other allowance items stay without
                                // details here.
                                if (oneLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FAKZulage)
                                {
                                    if (oneLA.Lohnart.AMALAFAKMitKindDetail == true)
                                    {
                                        // Loads the child-amount rows already stored for this
                                        // pay-item row into a new list, because placeholders are
                                        // appended to it below.
                                        _valsLohndatenLAKindAll = new List<AMAMOLOLohndatenLAKind>(AMADBLOLohndatenLAKind.SelectAll(pContextMandantLohn, oneLA));

                                        // Placeholders and the detail list are built only when the
                                        // employee has children on file. With none, the stored
                                        // child rows of this item are not turned into details
                                        // either.
                                        if (_valsMitarbeiterKindAll != null && _valsMitarbeiterKindAll.Count > 0)
                                        {
                                            foreach (AMAMOLOMitarbeiterKind _mitarbeiterKind in _valsMitarbeiterKindAll)
                                            {
                                                // Adds a zero-amount placeholder for each child that
                                                // has no stored row, matched by child ID, so every
                                                // child appears once. Example: children A, B and C
                                                // with a stored row only for B give B's stored row
                                                // plus zero rows for A and C.
                                                if (_valsLohndatenLAKindAll.FindIndex(f => f.AMAMKKindID == _mitarbeiterKind.AMAMKKindID) < 0)
                                                {
                                                    // Each placeholder copies the run key from the
                                                    // employee-run record and links back to the run
                                                    // record, this pay-item row and the child. Its label
                                                    // is first name, a space and last name, trimmed, so
                                                    // an empty first name leaves only the last name.
                                                    _valsLohndatenLAKindAll.Add(new AMAMOLOLohndatenLAKind
                                                    {
                                                        AMAKJJahr = pLohndatenMitarbeiter.AMAKJJahr,
                                                        AMAAPPeriodeID = pLohndatenMitarbeiter.AMAAPPeriodeID,
                                                        AMALKLaufNr = pLohndatenMitarbeiter.AMALKLaufNr,
                                                        AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                                        AMALALohnartNr = oneLA.AMALALohnartNr,
                                                        AMAMKKindID = _mitarbeiterKind.AMAMKKindID,
                                                        AMALKBetrag = decimal.Zero,
                                                        Kind = _mitarbeiterKind,
                                                        LohndatenMitarbeiter = pLohndatenMitarbeiter,
                                                        LohndatenLA = oneLA,
                                                        DisplayText = (_mitarbeiterKind.AMAMKVorname + " " + _mitarbeiterKind.AMAMKName).Trim()
                                                    });
                                                }
                                            }

                                            // Sorts all child rows, stored and placeholder, by the
                                            // child's first name and wraps each in a detail of
                                            // type 1 that carries its amount, its label and the
                                            // child row itself. The sort reads Kind on every
                                            // entry.
                                            foreach (AMAMOLOLohndatenLAKind _oneLohndatenLAKind in new ObservableCollection<AMAMOLOLohndatenLAKind>(_valsLohndatenLAKindAll.ToList().OrderBy(o => o.Kind.AMAMKVorname)))
                                            {
                                                AMAMOLohndatenLADetail _oneLADetail = new AMAMOLohndatenLADetail
                                                {
                                                    DetailTyp = 1,
                                                    Betrag = _oneLohndatenLAKind.AMALKBetrag,
                                                    Bezeichnung = _oneLohndatenLAKind.DisplayText,
                                                    DetailObjekt = _oneLohndatenLAKind
                                                };
                                                // The detail list is created on the first entry.
                                                // Here at least one entry always follows, because
                                                // every child on file appears once.
                                                if (_valsLohndatenLADetailAll == null)
                                                {
                                                    _valsLohndatenLADetailAll = new List<AMAMOLohndatenLADetail>();
                                                }
                                                _valsLohndatenLADetailAll.Add(_oneLADetail);
                                            }
                                            if (_valsLohndatenLADetailAll != null)
                                            {
                                                // Attaches the child details to the row's
                                                // ListLADetail as a fresh collection.
                                                oneLA.ListLADetail = new ObservableCollection<AMAMOLohndatenLADetail>(_valsLohndatenLADetailAll);
                                            }
                                        }
                                    }
                                }

                                // Advance items turn their stored advance rows into details. An
                                // item with no advance rows keeps no detail list.
                                if (oneLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Vorschuss) // Vorschuss
                                {
                                    // AMADBLOLohndatenLAVorschuss.SelectAll loads the advance rows
                                    // that belong to this pay-item row.
                                    _valsLohndatenLAVorschussAll = new List<AMAMOLOLohndatenLAVorschuss>(AMADBLOLohndatenLAVorschuss.SelectAll(pContextMandantLohn, oneLA));
                                    if (_valsLohndatenLAVorschussAll != null && _valsLohndatenLAVorschussAll.Count > 0)
                                    {
                                        // Orders newest first by the advance's payout/repayment
                                        // date, read through the Vorschuss navigation of each row.
                                        ObservableCollection<AMAMOLOLohndatenLAVorschuss> _valsLohndatenLAVorschuss = new ObservableCollection<AMAMOLOLohndatenLAVorschuss>(_valsLohndatenLAVorschussAll.ToList().OrderByDescending(o => o.Vorschuss.AMAMVAusRueckZahlungdatum));
                                        // Starts a fresh list for this row's advance details.
                                        _valsLohndatenLADetailAll = null;
                                        foreach (AMAMOLOLohndatenLAVorschuss _oneLohndatenLAVorschuss in _valsLohndatenLAVorschuss)
                                        {
                                            // Each advance row becomes one detail of type 2
                                            // carrying its amount, its label and the advance row
                                            // itself.
                                            AMAMOLohndatenLADetail _oneLADetail = new AMAMOLohndatenLADetail
                                            {
                                                DetailTyp = 2,
                                                Betrag = _oneLohndatenLAVorschuss.AMALVBetrag,
                                                Bezeichnung = _oneLohndatenLAVorschuss.DisplayText,
                                                DetailObjekt = _oneLohndatenLAVorschuss
                                            };
                                            if (_valsLohndatenLADetailAll == null)
                                            {
                                                _valsLohndatenLADetailAll = new List<AMAMOLohndatenLADetail>();
                                            }
                                            _valsLohndatenLADetailAll.Add(_oneLADetail);
                                        }
                                        if (_valsLohndatenLADetailAll != null)
                                        {
                                            // Sets the row's ListLADetail to the advance details,
                                            // in the date order built above.
                                            oneLA.ListLADetail = new ObservableCollection<AMAMOLohndatenLADetail>(_valsLohndatenLADetailAll);
                                        }
                                    }
                                }

                                //==========================================================================================================================
                                // QST Korrektur als Zusatzinformation ergänzen.
                                //==========================================================================================================================
                                if (oneLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege && oneLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.QSTKorrektur)
                                {
                                    // Tax corrections are loaded for the whole employee run, not
                                    // for the single pay-item row. Every correction item in the
                                    // same run therefore receives the same correction list.
                                    _valsQSTKorrekturAll = new List<AMAMOLOQSTKorrektur>(AMADBLOQSTKorrektur.SelectAllEinerLohnabrechnung(pContextMandantLohn, pLohndatenMitarbeiter));
                                    if (_valsQSTKorrekturAll != null && _valsQSTKorrekturAll.Count > 0)
                                    {
                                        // Orders the most recent correction first: by correction
                                        // year descending, then by period descending. Example:
                                        // year Y period 2 comes before year Y-1 period 11, which
                                        // comes before year Y-1 period 3.
                                        ObservableCollection<AMAMOLOQSTKorrektur> _valsQSTKorrektur = new ObservableCollection<AMAMOLOQSTKorrektur>(_valsQSTKorrekturAll.ToList().OrderByDescending(o => o.AMAQKKorrekturJahr).ThenByDescending(o => o.AMAQKKorrekturPeriodeID));
                                        // Reset for each row, because the list is declared outside
                                        // the loop and would otherwise keep entries from an
                                        // earlier correction item.
                                        _valsLohndatenLADetailQSTKorrekturAll = null;
                                        foreach (AMAMOLOQSTKorrektur _oneQSTKorrektur in _valsQSTKorrektur)
                                        {
                                            // QST-Alt
                                            AMAMOLohndatenLADetailQSTKorrktur _oneLADetail = new AMAMOLohndatenLADetailQSTKorrktur
                                            {
                                                DetailTyp = 3,
                                                MonatJahr = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_oneQSTKorrektur.AMAQKKorrekturPeriodeID.GetValueOrDefault()) + " " + _oneQSTKorrektur.AMAQKKorrekturJahr.ToString(),
                                                Bezeichnung = AOSAP.Resources.AOResource.TXT_Abgerechnet,
                                                QSTCode = _oneQSTKorrektur.AMAQKQSTCodeAlt,
                                                QSTSteuersatz = _oneQSTKorrektur.AMAQKQSTSteuersatzAlt,
                                                QSTSBLohn = _oneQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt == null ? _oneQSTKorrektur.AMAQKQSTLohnAlt : _oneQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt,
                                                QSTLohn = _oneQSTKorrektur.AMAQKQSTLohnAlt,
                                                QSTBetrag = _oneQSTKorrektur.AMAQKQSTBetragAlt,
                                                QSTBetragDifferenz = null,
                                                QSTKorrektur = _oneQSTKorrektur
                                            };
                                            // Each correction yields two consecutive type-3 detail
                                            // rows. The first holds the old, billed values and is
                                            // labelled with the period name and year; the second
                                            // holds the new, corrected values. Example: two
                                            // corrections give four rows in the order old1, new1,
                                            // old2, new2.
                                            if (_valsLohndatenLADetailQSTKorrekturAll == null)
                                            {
                                                _valsLohndatenLADetailQSTKorrekturAll = new List<AMAMOLohndatenLADetailQSTKorrktur>();
                                            }
                                            _valsLohndatenLADetailQSTKorrekturAll.Add(_oneLADetail);

                                            // QST-Neu
                                            AMAMOLohndatenLADetailQSTKorrktur _oneLADetailNeu = new AMAMOLohndatenLADetailQSTKorrktur
                                            {
                                                DetailTyp = 3,
                                                MonatJahr = "",
                                                Bezeichnung = AOSAP.Resources.AOResource.TXT_Korrektur,
                                                QSTCode = _oneQSTKorrektur.AMAQKQSTCodeNeu,
                                                QSTSteuersatz = _oneQSTKorrektur.AMAQKQSTSteuersatzNeu,
                                                QSTSBLohn = _oneQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu == null ? _oneQSTKorrektur.AMAQKQSTLohnNeu : _oneQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu,
                                                QSTLohn = _oneQSTKorrektur.AMAQKQSTLohnNeu,
                                                QSTBetrag = _oneQSTKorrektur.AMAQKQSTBetragNeu,
                                                QSTBetragDifferenz = _oneQSTKorrektur.AMAQKQSTBetragDifferenz,
                                                QSTKorrektur = _oneQSTKorrektur
                                            };
                                            // In the new-values row the period label is empty and
                                            // the difference amount is filled, while the
                                            // old-values row has none. In both rows the
                                            // rate-determining income falls back to the tax wage
                                            // when it is null.
                                            if (_valsLohndatenLADetailQSTKorrekturAll == null)
                                            {
                                                _valsLohndatenLADetailQSTKorrekturAll = new List<AMAMOLohndatenLADetailQSTKorrktur>();
                                            }
                                            _valsLohndatenLADetailQSTKorrekturAll.Add(_oneLADetailNeu);
                                        }
                                        if (_valsLohndatenLADetailQSTKorrekturAll != null)
                                        {
                                            // The correction rows go to ListLADetailQSTKorrektur,
                                            // which is separate from ListLADetail, so a row could
                                            // carry both lists.
                                            oneLA.ListLADetailQSTKorrektur = new ObservableCollection<AMAMOLohndatenLADetailQSTKorrktur>(_valsLohndatenLADetailQSTKorrekturAll);
                                        }
                                    }
                                }

                                // The display amount is set last, after any name change, and only
                                // for rows that have a pay-item definition.
                                oneLA.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(oneLA.Lohnart, oneLA.AMALLBetrag); // R-Display-Wert wird benötigt
                            }

                            // Every loaded row is added in pay-item order, whether or not it was
                            // enriched.
                            _valsLA.Add(oneLA);
                        }
                    }
                }
                // A null context or run record, or an incomplete run key, returns the empty
                // collection.
                return _valsLA;
            }
            catch (Exception ex)
            {
                // Logs the innermost exception text and rethrows. An error in any of the helper
                // lookups aborts the whole list rather than skipping one row.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Returns one employee run's stored pay-item rows without related data, sorted in memory
        /// by the row's own pay-item number. Null arguments or an incomplete key give an empty
        /// list.
        /// </summary>
        public static List<AMAMOLOLohndatenLA> SelectAllLohndatenUebersicht(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            List<AMAMOLOLohndatenLA> _valsLA = new List<AMAMOLOLohndatenLA>();

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // Unlike the enriching overload, nothing is included, and names, detail
                        // lists and display amounts are not set, so consumers see only stored
                        // values. Since the sort uses the row's own number, it does not need the
                        // definition to be loaded.
                        _valsLA = new List<AMAMOLOLohndatenLA>(pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                                                                                       && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                                                                                       && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                                                                                                                                       && whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID).ToList().OrderBy<AMAMOLOLohndatenLA, int>(orderBy => orderBy.AMALALohnartNr));
                    }
                }
                return _valsLA;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        #endregion

        #region Lohnkonto ================================================

        /// <summary>
        /// Lohndaten Lohnkonto
        /// für Rekapitulationsseite
        /// <summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pListLohnart"></param>
        /// <returns></returns>
        public static List<AALStrukLohndatenLA> SelectLohnkonto(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, List<AMAMOLOLohnart> pListLohnart, AALStrukRepSelektionLohnartenRekap pStrukRepSelektionLohnartenRekap)
        {
            // Result entries: one per pay item, period and tax code, carrying the definition and a
            // summed amount.
            List<AALStrukLohndatenLA> _valsLohndatenLA = new List<AALStrukLohndatenLA>();
            List<AMAMOLOLohndatenLA> _valsLA = null;
            try
            {
                // Needs a selection object with a positive calendar year. Otherwise an empty list
                // is returned without querying.
                if (pContextMandantLohn != null && pStrukRepSelektionLohnartenRekap != null && pStrukRepSelektionLohnartenRekap.Kalenderjahr > 0)
                {
                    // Employee ID 0 selects all employees of the client. Any other value restricts
                    // the query to that one employee.
                    if (pMitarbeiterID == 0)
                    {
                        // Alle Mitarbeiter inklusive AusgeschiedeneMitarbeiter
                        if (pStrukRepSelektionLohnartenRekap.NurBestimmteLohnabrechnungen == false)
                        {
                            // Filters only on the year and the inclusive period range. Null and
                            // zero amounts are left out in the database.
                            _valsLA = pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking()
                                                                            .Where(whereClause => whereClause.AMAKJJahr == pStrukRepSelektionLohnartenRekap.Kalenderjahr
                                                                                               && whereClause.AMAAPPeriodeID >= pStrukRepSelektionLohnartenRekap.PeriodeIDVon
                                                                                               && whereClause.AMAAPPeriodeID <= pStrukRepSelektionLohnartenRekap.PeriodeIDBis
                                                                                               && whereClause.AMALLBetrag != null
                                                                                               && whereClause.AMALLBetrag != decimal.Zero).ToList();
                        }
                        else
                        {
                            // Restricting to certain payslips adds an inclusive settlement-date
                            // range read from the employee-run record, which is why that record is
                            // included.
                            _valsLA = pContextMandantLohn.AMAMOLOLohndatenLA.Include(x => x.LohndatenMitarbeiter).AsNoTracking()
                                                                            .Where(whereClause => whereClause.AMAKJJahr == pStrukRepSelektionLohnartenRekap.Kalenderjahr
                                                                                               && whereClause.AMAAPPeriodeID >= pStrukRepSelektionLohnartenRekap.PeriodeIDVon
                                                                                               && whereClause.AMAAPPeriodeID <= pStrukRepSelektionLohnartenRekap.PeriodeIDBis
                                                                                               && whereClause.LohndatenMitarbeiter.AMALMAbrechnungsdatum >= pStrukRepSelektionLohnartenRekap.AbrechungsdatumVon
                                                                                               && whereClause.LohndatenMitarbeiter.AMALMAbrechnungsdatum <= pStrukRepSelektionLohnartenRekap.AbrechungsdatumBis
                                                                                               && whereClause.AMALLBetrag != null
                                                                                               && whereClause.AMALLBetrag != decimal.Zero).ToList();
                        }
                    }
                    else
                    {
                        // Single employee: the same year, period and non-zero-amount filter. The
                        // settlement-date selection is not applied on this path, even when the
                        // selection asks for it.
                        _valsLA = pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking()
                                                                  .Where(whereClause => whereClause.AMAKJJahr == pStrukRepSelektionLohnartenRekap.Kalenderjahr
                                                                                     && whereClause.AMAAPPeriodeID >= pStrukRepSelektionLohnartenRekap.PeriodeIDVon
                                                                                     && whereClause.AMAAPPeriodeID <= pStrukRepSelektionLohnartenRekap.PeriodeIDBis
                                                                                     && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                     && whereClause.AMALLBetrag != null
                                                                                     && whereClause.AMALLBetrag != decimal.Zero).ToList();
                    }

                    // Group by / liefert : Lohart, PeriodeID, QSTCode
                    _valsLA = _valsLA.OrderBy(orderBy => orderBy.AMALALohnartNr)
                                     .GroupBy(g => new { g.AMALALohnartNr, g.AMAAPPeriodeID, g.AMALAQSTCode })
                                     .Select(s => new AMAMOLOLohndatenLA
                                     {
                                         AMALALohnartNr = s.Key.AMALALohnartNr,
                                         AMAAPPeriodeID = s.Key.AMAAPPeriodeID,
                                         AMALAQSTCode = s.Key.AMALAQSTCode,
                                         AMALLBetrag = s.Sum(y => y.AMALLBetrag) // Addiert alle duplizierten Zeilen
                                     }).ToList();

                    // By this point the rows have been merged in memory into one entry per
                    // pay-item number, period and tax code, with their amounts summed. Example:
                    // pay item 1000 in period 3 with code A from two employees, 100 and 50,
                    // becomes one entry of 150. The sort runs before the grouping, so entries come
                    // out by ascending pay-item number.
                    List<AMAMOLOLohnart> _list = null;
                    // Pay-item definitions come from the caller's list when one is given.
                    // Otherwise every definition of the selected year is loaded once for all
                    // lookups.
                    if (pListLohnart == null)
                    {
                        _list = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAllIncludeNoTracking(pContextMandantLohn, pStrukRepSelektionLohnartenRekap.Kalenderjahr));
                    }
                    else
                    {
                        _list = new List<AMAMOLOLohnart>(pListLohnart);
                    }
                    // Merged entries carry only the key fields and the total. Entries with a
                    // pay-item number of zero or less are dropped.
                    foreach (var g in _valsLA)
                    {
                        if (g.AMALALohnartNr > 0)
                        {
                            AMAMOLOLohnart _oneLA = null;
                            if (_list != null)
                            {
                                // Matches by pay-item number alone, without comparing the year of
                                // the definition.
                                _oneLA = _list.Find(f => f.AMALALohnartNr == g.AMALALohnartNr);
                            }
                            // A matching definition is attached as is, together with the period,
                            // tax code and summed total.
                            if (_oneLA != null)
                            {
                                _valsLohndatenLA.Add(new AALStrukLohndatenLA
                                {
                                    Lohnart = _oneLA,
                                    PeriodeID = g.AMAAPPeriodeID,
                                    QSTCode = g.AMALAQSTCode,
                                    TotalBetrag = g.AMALLBetrag
                                });
                            }
                            else
                            {
                                // With no matching definition, a stub carrying only the year and
                                // number is used, so the total is still reported.
                                _valsLohndatenLA.Add(new AALStrukLohndatenLA
                                {
                                    Lohnart = new AMAMOLOLohnart { AMAKJJahr = pStrukRepSelektionLohnartenRekap.Kalenderjahr, AMALALohnartNr = g.AMALALohnartNr },
                                    PeriodeID = g.AMAAPPeriodeID,
                                    QSTCode = g.AMALAQSTCode,
                                    TotalBetrag = g.AMALLBetrag
                                });
                            }
                        }
                    }
                }
                // A null context or an invalid selection returns the empty list.
                return _valsLohndatenLA;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        #endregion

        #region SelectAusbezahlteStundenLektionen ========================

        /// <summary>
        /// Lohndaten Lohnart
        /// Summe ausbezahlte Stunden / Lektionen.
        /// Ermitteln der Mitarbeiter, falls er während dem Zeitraum ausgeschieden wird, der Saldo trotzdem geliefert.
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static List<AALStrukStundenLektionen> SelectAusbezahlteStundenLektionen(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID)
        {
            // Gets one entry per period that has paid hours or lessons. Each entry can carry both
            // totals.
            List<AALStrukStundenLektionen> _ret = new List<AALStrukStundenLektionen>();
            // Rows whose pay-item definition has working-time code F1 are summed as hours, and
            // code F2 as lessons.
            string _statistikCodeF1 = "F1";
            string _statistikCodeF2 = "F2";

            try
            {
                // A null context, or a year or employee ID of zero or less, gives an empty list.
                if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiterID > 0)
                {
                    // Groups the F1 rows by period in the database and sums their base quantity.
                    // The whole year is covered, with no run or entry/exit filter.
                    var _valsLA = pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking().Include(l => l.Lohnart)
                                                                        .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                           && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                           && whereClause.Lohnart.AMALAStatistikArbeitszeit == _statistikCodeF1)
                                                                        .GroupBy(g => new { g.AMAAPPeriodeID })
                                                                        .Select(s => new { s.Key.AMAAPPeriodeID, TotalStunden = s.Sum(y => y.AMALLMengeBasis) });
                    // Runs the grouped query and walks its per-period totals.
                    foreach (var _oneVals in _valsLA.ToList())
                    {
                        // Period 0 is skipped, and so are totals that are null, zero or negative.
                        if (_oneVals.AMAAPPeriodeID != 0)
                        {
                            if (_oneVals.TotalStunden != null && _oneVals.TotalStunden > 0)
                            {
                                _ret.Add(new AALStrukStundenLektionen
                                {
                                    PeriodeID = _oneVals.AMAAPPeriodeID,
                                    TotalStunden = _oneVals.TotalStunden
                                });
                            }
                        }
                    }

                    // Same grouped query for F2. Its totals are merged into the hour entries by
                    // period.
                    var _valsLA2 = pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking().Include(l => l.Lohnart)
                                                                         .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                            && whereClause.Lohnart.AMALAStatistikArbeitszeit == _statistikCodeF2)
                                                                         .GroupBy(g => new { g.AMAAPPeriodeID })
                                                                         .Select(s => new { s.Key.AMAAPPeriodeID, TotalLektionen = s.Sum(y => y.AMALLMengeBasis) });
                    foreach (var _oneVals in _valsLA2.ToList())
                    {
                        if (_oneVals.AMAAPPeriodeID != 0)
                        {
                            if (_oneVals.TotalLektionen != null && _oneVals.TotalLektionen > 0)
                            {
                                // Looks up whether the hours pass already created an entry for
                                // this period.
                                int _indexSL = _ret.FindIndex(f => f.PeriodeID == _oneVals.AMAAPPeriodeID);
                                // A period with no hours entry gets a new entry holding only
                                // lessons. Example: period 3 with 40 hours and 12 lessons gives
                                // one entry, while period 4 with only 6 lessons gives an entry
                                // without hours.
                                if (_indexSL < 0)
                                {
                                    _ret.Add(new AALStrukStundenLektionen
                                    {
                                        PeriodeID = _oneVals.AMAAPPeriodeID,
                                        TotalLektionen = Convert.ToInt32(_oneVals.TotalLektionen)
                                    });
                                }
                                else
                                {
                                    // Lessons are stored as a whole number. Convert.ToInt32 rounds
                                    // a decimal to the nearest integer with ties to even, so 12.5
                                    // becomes 12 and 12.6 becomes 13.
                                    _ret[_indexSL].TotalLektionen = Convert.ToInt32(_oneVals.TotalLektionen);
                                }
                            }
                        }
                    }
                }
                return _ret;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        #endregion

        #region Benötigte Felder in Berechnungen

        /// <summary>
        /// Lohndaten Lohnart
        /// Summe einer Lohnart einer Lohnabrechnung.
        /// Ermitteln der Mitarbeiter, falls er während dem Zeitraum ausgeschieden wird, der Saldo trotzdem geliefert.
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pEinAustrittID"></param>
        /// <param name="pLohnartNr"></param>
        /// <returns></returns>
        public static decimal Sum(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, int pEinAustrittID, int pLohnartNr)
        {
            // Nullable, because a database SUM over no rows comes back as null. GetValueOrDefault
            // then turns it into 0.
            decimal? _ret = decimal.Zero;

            try
            {
                // Only the context and a positive employee ID are checked. The year, periods,
                // entry/exit ID and pay-item number are used as given.
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Totals one pay item for one employee over an inclusive period range of one
                    // year, across all runs, counting only run records with the given entry/exit
                    // ID. Example: periods 1 to 3 with amounts 1000, 1000 and 500 give 2500.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.LohndatenMitarbeiter)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                                  && whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.AMALALohnartNr == pLohnartNr).Sum(s => s.AMALLBetrag);
                }
                // Returns 0 when nothing matched or when the guard skipped the query.
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Lohndaten Lohnart
        /// Summe Basis 13.Monatslohn
        /// Für Lö.SP-Abgrenzungen
        public static decimal SumBasis13Monatslohn(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLaufNr, int pMitarbeiterID, int pEinAustrittID)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Totals all items flagged as subject to the 13th salary that come before the
                    // current run. Periods from pVonPeriodeID up to pBisPeriodeID minus one count
                    // in full; in pBisPeriodeID only runs below pLaufNr count. Example: from 1, to
                    // 6, run 2 takes every run of periods 1 to 5 plus run 1 of period 6.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.LohndatenMitarbeiter).Include(i => i.Lohnart)
                                                                 .AsNoTracking()
                                                                 .Where(whereClause => whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                                    && whereClause.AMAKJJahr == pJahr
                                                                                    && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                    && (whereClause.AMAAPPeriodeID < pBisPeriodeID || (whereClause.AMAAPPeriodeID == pBisPeriodeID && whereClause.AMALKLaufNr < pLaufNr))
                                                                                    && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                    && whereClause.Lohnart.AMALA13MonatslohnPflichtig == true).Sum(s => s.AMALLBetrag);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Lohndaten Lohnart
        /// neue Berechnung mit Total Monatslöhne ohne Abgrenzungen, 13.ML 
        /// Totale gemäss Auswertung, ohne 13.ML
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pEinAustrittID"></param>
        /// <param name="pLohnartNr"></param>
        /// <returns></returns>
        public static decimal SumNeu(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, int pEinAustrittID, int pLohnartNr, bool pInklAuszahlungenNachAustritt)
        {
            // Keeps separate totals for normal runs and for after-exit runs, which are added
            // together at the end.
            decimal? _ret = decimal.Zero;
            decimal? _retLaufendeLohnart = decimal.Zero;
            decimal? _retPartirend = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Counts only normal runs, judged by the run type on the run header reached
                    // through the employee-run record. The filter is the inclusive period range
                    // and one entry/exit ID.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(x => x.LohndatenMitarbeiter.LohndatenKopf)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                                  && whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.AMALALohnartNr == pLohnartNr
                                                                                  && whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal).Sum(s => s.AMALLBetrag);

                    // Auszahlungen danach: zählen als Basis && LohndatenKopf AMALKLohnlaufTyp = 20
                    if (pInklAuszahlungenNachAustritt == true)
                    {
                        // After-exit payments are taken from the whole year, ignoring
                        // pVonPeriodeID and pBisPeriodeID. Only the entry/exit ID, employee, pay
                        // item and the after-exit run type filter them.
                        _retPartirend = pContextMandantLohn.AMAMOLOLohndatenLA.Include(x => x.LohndatenMitarbeiter.LohndatenKopf)
                                                                              .AsNoTracking()
                                                                              .Where(whereClause => whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                                                 && whereClause.AMAKJJahr == pJahr
                                                                                                 && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                                 && whereClause.AMALALohnartNr == pLohnartNr
                                                                                                 && whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt).Sum(s => s.AMALLBetrag);
                    }
                }

                // Example: 5000 from normal runs plus 300 after exit gives 5300. With the flag off
                // the second part stays 0. A null context or an employee ID of zero or less also
                // reaches this line and returns 0.
                _retLaufendeLohnart = _ret.GetValueOrDefault() + _retPartirend.GetValueOrDefault();
                return _retLaufendeLohnart.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Lohndaten Lohnart
        /// Steuerbetrag
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pQSTKantonCD"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pLohnartNr"></param>
        /// <returns></returns>
        public static decimal SumQST(AOMandantLohnContextCore pContextMandantLohn, string pQSTKantonCD, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, int pLohnartNr)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Totals one pay item across all runs in the range, limited to run records
                    // whose employee tax record has the given canton code. No entry/exit filter
                    // applies.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.LohndatenMitarbeiter)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD
                                                                                  && whereClause.AMALALohnartNr == pLohnartNr).Sum(s => s.AMALLBetrag);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Lohndaten Lohnart
        /// Steuerbetrag / Steuerbasis / QST falls nicht in die Anycomp mitgemacht wird
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pLohnartNr"></param>
        /// <returns></returns>
        public static decimal SumQSTBetrag(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, int pLohnartNr)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Same total as SumQST without the canton condition: every run of the employee
                    // in the range counts, whatever the entry/exit ID.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.LohndatenMitarbeiter)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.AMALALohnartNr == pLohnartNr).Sum(s => s.AMALLBetrag);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Lohndaten Lohnart
        /// Steuerbetrag / Steuerbasis / QST falls nicht in die Anycomp mitgemacht wird
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pLohnartNr"></param>
        /// <returns></returns>
        public static decimal SumQSTBetragOhneInclude(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, int pLohnartNr, List<AMAMOLOLohndatenLA> pListLohndatenLA = null)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // With no list given, the database is queried. Otherwise the same filter runs
                    // in memory over the caller's list, so a caller already holding the employee's
                    // rows avoids another query.
                    if (pListLohndatenLA == null)
                    {
                        _ret = pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking()
                                                                   .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                      && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                      && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                      && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                      && whereClause.AMALALohnartNr == pLohnartNr).Sum(s => s.AMALLBetrag);
                    }
                    else
                    {
                        // In memory, Sum over nullable decimals skips nulls and gives 0 when
                        // nothing matches. This path reads no navigation properties.
                        _ret = pListLohndatenLA.Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                  && whereClause.AMALALohnartNr == pLohnartNr).Sum(s => s.AMALLBetrag);
                    }
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Lohndaten Lohnart
        /// Steuerausscheidung Auslandtage
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pLohnartNr"></param>
        /// <returns></returns>
        public static decimal SumQSTAuscheidungAuslandtage(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, int pLohnartNr)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Sums the foreign-days exclusion field instead of the amount. The filter on
                    // year, range, employee and pay item is the same as in SumQSTBetrag.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.LohndatenMitarbeiter)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.AMALALohnartNr == pLohnartNr).Sum(s => s.AMALLQSTLohnAusscheidungAuslandtage);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Summe QST-Arbeitsstunden im Zeitraum
        /// aus Lohndaten
        /// AMAMOLOLohndatenLA
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static decimal SumAnzahlStunden(AOMandantLohnContextCore pContextMandantLohn, string pQSTKantonCD, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Sums base quantities, not amounts, for run records with the given canton
                    // code. Only gross-pay items of the quantity-times-rate type with quantity
                    // sub-type 2 that are subject to withholding tax count.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.LohndatenMitarbeiter).Include(i => i.Lohnart)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD
                                                                                  && whereClause.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn
                                                                                  && whereClause.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz
                                                                                  && whereClause.Lohnart.AMALABerechnungsMengeAnsatzSubTyp == 2
                                                                                  && whereClause.Lohnart.AMALAQSTPflichtig == true).Sum(s => s.AMALLMengeBasis);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Kumulierter Steuerbetrag einer bestimmten Lohnart
        /// Steuerbetrag
        /// Für Ausgleichsberechnung ganzer Betrag anstatt C01 / C05 / C06 / C07 / C08 ... Einzelbeträge
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pQSTKantonCD"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pQSTCode"></param>
        /// <returns></returns>
        public static decimal SumQSTAbzugKum(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, string pQSTKantonCD, string pQSTCode)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Sums all withholding-tax deductions of sub-type 8 whose calculation type is
                    // 6 or 12, for run records whose tax record has both the given tax code and
                    // the given canton. This gives one total across those items instead of
                    // per-item totals.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.Lohnart)
                                                               .Include(i => i.LohndatenMitarbeiter.MitarbeiterQST)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTCode == pQSTCode
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD
                                                                                  && whereClause.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                                                                  && (whereClause.Lohnart.AMALABerechnungsTyp == 6 || whereClause.Lohnart.AMALABerechnungsTyp == 12) // 6 Brutto / 12 Brutt+Steuerausscheidung
                                                                                  && whereClause.Lohnart.AMALABerechnungsAutoGenSubTyp == 8).Sum(s => s.AMALLBetrag);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Kumulierter Steuerbetrag einer bestimmten Lohnart
        /// Steuerbetrag
        /// bei einem aktuellen Lohnaufwand.
        /// Dort können Mitarbeiter bezahlt werden, welche keine Steuern bezahlen müssen.
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pPeriodeID"></param>
        /// <param name="pLaufNr"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static decimal SumQSTAbzugKum(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pLaufNr, int pMitarbeiterID)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Tax already deducted earlier in the same period: only runs numbered below
                    // pLaufNr count. Example: run 3 sums runs 1 and 2, and run 1 gives 0.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.Lohnart)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID == pPeriodeID
                                                                                  && whereClause.AMALKLaufNr < pLaufNr
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                                                                  && whereClause.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST
                                                                                  && whereClause.Lohnart.AMALABerechnungsAutoGenSubTyp == 8).Sum(s => s.AMALLBetrag);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Kumulierter Steuerbetrag einer bestimmten Lohnart
        /// Steuerbetrag
        /// Total QST-Korrektur-Betrag
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pEinAustrittID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static decimal SumQSTKorrekturKum(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pEinAustrittID, int pMitarbeiterID)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Totals tax-correction deductions of sub-type 8 over the range for one
                    // entry/exit ID.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.LohndatenMitarbeiter).Include(i => i.Lohnart)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                                                                  && whereClause.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.QSTKorrektur
                                                                                  && whereClause.Lohnart.AMALABerechnungsAutoGenSubTyp == 8).Sum(s => s.AMALLBetrag);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Summe LohnausweisZifferBetrag
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pLohnausweisZiffer"></param>
        /// <returns></returns>
        public static decimal SumLohnausweis(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, string pLohnausweisZiffer, List<AMAMOLOLohndatenLA> pListLohndatenLA = null)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // With no list given, the database sums every item assigned to the given
                    // wage-certificate code in the range.
                    if (pListLohndatenLA == null)
                    {
                        _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.Lohnart)
                                                                   .AsNoTracking()
                                                                   .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                      && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                      && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                      && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                      && whereClause.Lohnart.AMALALohnAusweis == pLohnausweisZiffer).Sum(s => s.AMALLBetrag);
                    }
                    else
                    {
                        // The in-memory filter reads Lohnart on every item, so a list passed in
                        // must carry that navigation. The five-argument SelectAll further down
                        // includes it.
                        _ret = pListLohndatenLA.Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                  && whereClause.Lohnart.AMALALohnAusweis == pLohnausweisZiffer).Sum(s => s.AMALLBetrag);
                    }
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Kumulierter KTG-Abzug
        /// im gewünschten Zeitraum
        /// <summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pListLohndatenLA"></param>
        /// <returns></returns>
        public static decimal SumKTGAbzug(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, List<AMAMOLOLohndatenLA> pListLohndatenLA = null)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    if (pListLohndatenLA == null)
                    {
                        // Sums deductions of the automatic insurance/withholding type with
                        // sub-type 6. The database path and the list path use the same filter.
                        _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.Lohnart)
                                                                   .AsNoTracking()
                                                                   .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                      && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                      && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                      && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                      && whereClause.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                                                                      && whereClause.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST
                                                                                      && whereClause.Lohnart.AMALABerechnungsAutoGenSubTyp == 6).Sum(s => s.AMALLBetrag);
                    }
                    else
                    {
                        // The list path reads Lohnart on each item, so the rows passed in need
                        // their definition loaded.
                        _ret = pListLohndatenLA.Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                  && whereClause.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                                                  && whereClause.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST
                                                                  && whereClause.Lohnart.AMALABerechnungsAutoGenSubTyp == 6).Sum(s => s.AMALLBetrag);
                    }
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region Benötigte Daten als QST-Beträge = Satzermittlungstyp = 3 ==== Steuerdetails pro Kunde ================================

        /// <summary>
        /// Summe Steuerbetrag-QST-Detail-Beträge
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pQSTKantonCD"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pQSTDetailCode"></param>
        /// <returns></returns>
        public static decimal SumQSTDetail(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pQSTKantonCD, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, string pQSTDetailCode)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Totals items whose pay-item definition carries the given tax-detail code,
                    // for run records with the given canton.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(i => i.Lohnart).Include(i => i.LohndatenMitarbeiter)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD
                                                                                  && whereClause.Lohnart.AMALAQSTDetail == pQSTDetailCode).Sum(s => s.AMALLBetrag);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region ALL - Liste ALLE Lohndaten pro Mitarbeiter =========================

        /// <summary>
        /// Liste ALLE Lohndaten pro Mitarbeiter
        /// K-QST-Tabelle
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static List<AMAMOLOLohndatenLA> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            List<AMAMOLOLohndatenLA> _valsLA = new List<AMAMOLOLohndatenLA>();
            try
            {
                // A null context returns the empty list. Unlike the sum methods, the employee ID
                // is not checked for being positive.
                if (pContextMandantLohn != null)
                {
                    // Loads one employee's rows over the inclusive range with their definition and
                    // run record, in database order. Because both navigations are loaded, the list
                    // fits the in-memory paths of the sum methods above.
                    _valsLA = pContextMandantLohn.AMAMOLOLohndatenLA.Include(l => l.Lohnart).Include(i => i.LohndatenMitarbeiter)
                                                                        .AsNoTracking()
                                                                        .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                           && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                           && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                           && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).ToList();
                }
                return _valsLA;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Liste ALLE Lohndaten einer
        /// Lohnart pro Mitarbeiter
        /// für den Zeitraum
        /// <summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pLohnartNr"></param>
        /// <param name="pEinAustrittID"></param>
        /// <returns></returns>
        public static List<AMAMOLOLohndatenLA> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, int pLohnartNr, int pEinAustrittID)
        {
            List<AMAMOLOLohndatenLA> _valsLA = new List<AMAMOLOLohndatenLA>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    // Adds the entry/exit ID of the run record and the pay-item number to the same
                    // filter. Both navigations are loaded here too.
                    _valsLA = pContextMandantLohn.AMAMOLOLohndatenLA.Include(l => l.Lohnart).Include(i => i.LohndatenMitarbeiter)
                                                        .AsNoTracking()
                                                        .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                           && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                           && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                           && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                           && whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                           && whereClause.AMALALohnartNr == pLohnartNr).ToList();
                }
                return _valsLA;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        #endregion

        #region Benötigte Daten als Anzahl-Stunden/Arbeitszeit ==================================================================

        /// <summary>
        /// Summe Anzahl-Stunden /
        /// Summe Arbeitsstunden
        /// <summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pEinAustrittID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pStatistikCode"></param>
        /// <returns></returns>
        public static decimal SumStatistikNEU(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pEinAustrittID, int pMitarbeiterID, string pStatistikCode, bool pJahrStatistik, List<AMAMOLOLohndatenLA> pListLohndatenLA = null)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    if (pListLohndatenLA == null)
                    {
                        // pJahrStatistik chooses which definition field is matched against
                        // pStatistikCode: the yearly statistics code when true, the October
                        // statistics code when false. Amounts are summed, not quantities.
                        if (pJahrStatistik)
                        {
                            _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(x => x.LohndatenMitarbeiter).Include(l => l.Lohnart).AsNoTracking()
                                                                          .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                             && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                             && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                             && whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                                             && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                             && whereClause.Lohnart.AMALAStatistikJahr == pStatistikCode).Sum(s => s.AMALLBetrag);
                        }
                        else
                        {
                            _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(x => x.LohndatenMitarbeiter).Include(l => l.Lohnart).AsNoTracking()
                                                                        .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                           && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                           && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                           && whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                                           && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                           && whereClause.Lohnart.AMALAStatistikOktober == pStatistikCode).Sum(s => s.AMALLBetrag);
                        }
                    }
                    else
                    {
                        // The list path applies the same filters and reads both
                        // LohndatenMitarbeiter and Lohnart on each item, so both must be loaded.
                        if (pJahrStatistik)
                        {
                            _ret = pListLohndatenLA.Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                      && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                      && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                      && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                      && whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                      && whereClause.Lohnart.AMALAStatistikJahr == pStatistikCode).Sum(s => s.AMALLBetrag);
                        }
                        else
                        {
                            _ret = pListLohndatenLA.Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                      && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                      && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                      && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                      && whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                      && whereClause.Lohnart.AMALAStatistikOktober == pStatistikCode).Sum(s => s.AMALLBetrag);
                        }
                    }
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Summe Anzahl-Stunden /
        /// Summe Arbeitsstunden
        /// Arbeitszeit-Code = F1
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pEinAustrittID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pStatistikCode"></param>
        /// <returns></returns>
        public static decimal SumStatistikArbeitszeit(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pEinAustrittID, int pMitarbeiterID, string pStatistikCode)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Sums base quantities of items whose working-time statistics code matches,
                    // such as F1 or F2 as used by SelectAusbezahlteStundenLektionen, for one
                    // entry/exit ID.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(l => l.Lohnart).Include(i => i.LohndatenMitarbeiter)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.LohndatenMitarbeiter.AMALMEinAustrittID == pEinAustrittID
                                                                                  && whereClause.Lohnart.AMALAStatistikArbeitszeit == pStatistikCode).Sum(s => s.AMALLMengeBasis);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Summe FAK / KTG-Eingabe im Zeitraum
        /// AMAMOLohnart
        /// AMALAFAKMitKindDetail = false
        /// AMALABerechnungsTyp = FAK/KTG 
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        public static decimal SumFAKWiederkehrend(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            decimal? _ret = decimal.Zero;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Counts only child-allowance items without per-child detail; items with child
                    // detail are left out.
                    _ret = pContextMandantLohn.AMAMOLOLohndatenLA.Include(l => l.Lohnart)
                                                               .AsNoTracking()
                                                               .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                  && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                  && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                  && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                  && whereClause.Lohnart.AMALAFAKMitKindDetail == false
                                                                                  && whereClause.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FAKZulage).Sum(s => s.AMALLBetrag);
                }
                return _ret.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region Liste Lohnartenbezeichnungen pro Lohnausweiszifferbetrag ===============

        /// <summary>
        /// Liest die Lohnartenbezeichnungen pro Lohnausweiszifferbetrag
        /// Summe LohnausweisZifferBetrag
        /// <summary>
        /// <param name="pJahr"></param>
        /// <param name="pVonPeriodeID"></param>
        /// <param name="pBisPeriodeID"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pLohnausweisZiffer"></param>
        /// <returns></returns>
        public static string GetListLohnartenBezeichnung(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, string pLohnausweisZiffer, string pSpracheCode)
        {
            // Starts empty, so a null context or an employee ID of zero or less returns an empty
            // string.
            string _ret = string.Empty;
            List<string> _list = new List<string>();

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Groups the rows in memory by pay-item number, so each item's name appears
                    // once however many periods or runs it has. Names come out in the order in
                    // which each number first occurs in the query result.
                    var _valsLA = pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking().Include(x => x.Lohnart)
                                                                        .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                                                                           && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                                           && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                                           && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                           && whereClause.Lohnart.AMALALohnAusweis == pLohnausweisZiffer).ToList().GroupBy(g => new { g.AMALALohnartNr });

                    foreach (var g in _valsLA)
                    {
                        // Looks up one definition per distinct pay-item number for the same year.
                        // The name comes from that definition, not from the row's included
                        // Lohnart.
                        AMAMOLOLohnart _oneLA = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pJahr, AMALALohnartNr = g.Key.AMALALohnartNr });
                        // A translation is used only when the definition has translations, a
                        // language code is given and a translation for that code exists. Every
                        // other case falls back to the default name.
                        if (_oneLA.LohnartSprache != null && _oneLA.LohnartSprache.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(pSpracheCode))
                            {
                                int _index = _oneLA.LohnartSprache.FindIndex(f => f.AMASPCode == pSpracheCode);
                                if (_index < 0)
                                {
                                    _list.Add(_oneLA.AMALABezeichnung);
                                }
                                else
                                {
                                    _list.Add(_oneLA.LohnartSprache[_index].AMALSBezeichnung);
                                }
                            }
                            else
                            {
                                _list.Add(_oneLA.AMALABezeichnung);
                            }
                        }
                        else
                        {
                            _list.Add(_oneLA.AMALABezeichnung);
                        }
                    }

                    // Joins the names with a comma and a space. Example: names Salary and Bonus
                    // give "Salary, Bonus". An empty name while the result is still empty leaves
                    // no trace, because the next name takes the first slot.
                    foreach (string s in _list)
                    {
                        if (string.IsNullOrEmpty(_ret))
                        {
                            _ret = s;
                        }
                        else
                        {
                            _ret = _ret + ", " + s;
                        }
                    }
                }
                return _ret;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region Update ===================================================

        /// <summary>
        /// Lohndaten Lohnart
        /// ändern
        /// <param name="pLohndatenLA"></param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA, bool pAufrufAusMigrationDB = false)
        {
            // A null context or row does nothing. No exception is raised for these cases.
            if (pContextMandantLohn != null && pLohndatenLA != null)
            {
                try
                {
                    // AOMandantRepositoryCore generisch
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // A key part of zero or less skips the update silently.
                    if (pLohndatenLA.AMAKJJahr > 0 && pLohndatenLA.AMAAPPeriodeID > 0 && pLohndatenLA.AMALKLaufNr > 0 && pLohndatenLA.AMAMIMitarbeiterID > 0 && pLohndatenLA.AMALALohnartNr > 0)
                    {
                        // Rows coming back from the frontend may lack creator fields. The stored
                        // row is reread by key and its creator and creation date are copied over,
                        // so the update keeps them.
                        if (string.IsNullOrEmpty(pLohndatenLA.AHIErsteller))
                        {
                            // Verschollene System-Felder im Frontend ergänzen
                            AMAMOLOLohndatenLA _oneLohndatenLA = SelectOne(pContextMandantLohn, pLohndatenLA);
                            if (_oneLohndatenLA != null)
                            {
                                pLohndatenLA.AHIErsteller = _oneLohndatenLA.AHIErsteller;
                                pLohndatenLA.AHIErstellDatum = _oneLohndatenLA.AHIErstellDatum;
                                _oneLohndatenLA = null;
                            }
                        }

                        // Migration calls keep whatever change fields the row already carries.
                        // Other calls stamp the changer and change date from
                        // ADBHistorie.SetHistorieForUpdate.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie _systemHistory;
                            _systemHistory = ADBHistorie.SetHistorieForUpdate();

                            if (_systemHistory != null)
                            {
                                pLohndatenLA.AHIAenderer = _systemHistory.AHIAenderer;
                                pLohndatenLA.AHIAenderungsDatum = _systemHistory.AHIAenderungsDatum;
                                _systemHistory = null;
                            }
                        }

                        // These assignments change the caller's object: after Update returns, its
                        // Lohnart, LohndatenMitarbeiter and ListLADetail are null.
                        pLohndatenLA.Lohnart = null; // Darf nicht mitgegeben werden.
                        pLohndatenLA.LohndatenMitarbeiter = null; // Darf nicht mitgegeben werden.
                        pLohndatenLA.ListLADetail = null; // Darf nicht mitgegeben werden.

                        // The repository writes the row with the values the object carries now,
                        // including the restored creator and stamped change fields.
                        mandantRepository.Update<AMAMOLOLohndatenLA>(pLohndatenLA);
                    }
                }
                catch (Exception ex)
                {
                    // Logs the innermost exception text and rethrows. A failed reread or write
                    // therefore never passes silently.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        #endregion

        #region Insert ===================================================

        /// <summary>
        /// Lohndaten Lohnart
        /// einfügen
        /// <param name="pLohndatenLA"></param>
        public static AMAMOLOLohndatenLA Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA)
        {
            // Stays null when the arguments are null or a key part is not positive. In that case
            // nothing is written.
            AMAMOLOLohndatenLA _ret = null;

            if (pContextMandantLohn != null && pLohndatenLA != null)
            {
                if (pLohndatenLA.AMAKJJahr > 0 && pLohndatenLA.AMAAPPeriodeID > 0 && pLohndatenLA.AMALKLaufNr > 0 && pLohndatenLA.AMAMIMitarbeiterID > 0 && pLohndatenLA.AMALALohnartNr > 0)
                {
                    try
                    {
                        // AOMandantRepositoryCore generisch
                        AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                        ADBHistorie _systemHistory;
                        // All four history fields are taken from one insert-history object, so
                        // creator and changer start out the same.
                        _systemHistory = ADBHistorie.SetHistorieForInsert();

                        pLohndatenLA.AHIErsteller = _systemHistory.AHIErsteller;
                        pLohndatenLA.AHIErstellDatum = _systemHistory.AHIErstellDatum;
                        pLohndatenLA.AHIAenderer = _systemHistory.AHIAenderer;
                        pLohndatenLA.AHIAenderungsDatum = _systemHistory.AHIAenderungsDatum;
                        _systemHistory = null;

                        pLohndatenLA.Lohnart = null; // Darf nicht mitgegeben werden.
                        pLohndatenLA.LohndatenMitarbeiter = null; // Darf nicht mitgegeben werden.
                        pLohndatenLA.ListLADetail = null; // Darf nicht mitgegeben werden.

                        // Returns whatever the repository's insert returns. The caller's object
                        // has already lost its navigations at this point.
                        _ret = mandantRepository.Insert<AMAMOLOLohndatenLA>(pLohndatenLA);
                    }
                    catch (Exception ex)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                        throw ex;
                    }
                }
            }
            return _ret;
        }

        /// <summary>
        /// Lohndaten Lohnart
        /// einfügen
        /// <param name="pListLohndatenLA"></param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenLA> pListLohndatenLA, bool pSetHistorieFelder = true)
        {
            try
            {
                AOMandantRepositoryCore mandantRepository;

                // A null or empty list does nothing.
                if (pContextMandantLohn != null && pListLohndatenLA != null && pListLohndatenLA.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        // One history object serves the whole list, so every row gets the same
                        // creator, changer and timestamps.
                        ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOLohndatenLA item in pListLohndatenLA)
                        {
                            item.Lohnart = null; // Darf nicht mitgegeben werden.
                            item.LohndatenMitarbeiter = null; // Darf nicht mitgegeben werden.
                            item.ListLADetail = null; // Darf nicht mitgegeben werden.
                            item.AHIErsteller = _historie.AHIErsteller;
                            item.AHIErstellDatum = _historie.AHIErstellDatum;
                            item.AHIAenderer = _historie.AHIAenderer;
                            item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                        }
                        _historie = null;
                    }
                    else
                    {
                        // Without history stamping the rows keep their own history fields. The
                        // navigations are still cleared.
                        foreach (AMAMOLOLohndatenLA item in pListLohndatenLA)
                        {
                            item.Lohnart = null; // Darf nicht mitgegeben werden.
                            item.LohndatenMitarbeiter = null; // Darf nicht mitgegeben werden.
                            item.ListLADetail = null; // Darf nicht mitgegeben werden.
                        }
                    }

                    // No per-row key check is made here, unlike in Insert.
                    mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // With the table absent, nothing is inserted and no error is raised.
                    if (mandantRepository.TableExist<AMAMOLOLohndatenLA>())
                    {
                        mandantRepository.InsertList<AMAMOLOLohndatenLA>(pListLohndatenLA);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region Insert oder Update =======================================

        /// <summary>
        /// Lohndaten Lohnart
        /// einfügen oder ändern
        /// wird ohne History gemacht
        /// <param name="pLohndatenLA"></param>
        /// <param name="pNeuModus"></param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA, bool pNeuModus)
        {
            // A null context does nothing. pNeuModus picks Insert or Update; Insert's return value
            // is dropped, and Update runs with its migration flag at the default false.
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pLohndatenLA);
                }
                else
                {
                    AMADBLOLohndatenLA.Update(pContextMandantLohn, pLohndatenLA);
                }
            }
        }

        #endregion

        #region Mitarbeiter löschen  =====================================

        /// <summary>
        /// Dropdown Mitarbeiter 
        /// löschen
        /// <param name="pLohndatenMitarbeiter"></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    // AOMandantRepositoryCore generisch
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The run key must be complete. Otherwise nothing is deleted.
                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // Deletes every pay-item row of this employee in this run in one call,
                        // whatever the pay-item number.
                        mandantRepository.DeleteWhere<AMAMOLOLohndatenLA>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                              && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                              && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                                                                              && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Deletes each listed row one by one through the repository after clearing its
        /// navigations. When the context is set, the list is iterated directly and must not be
        /// null.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenLA> pListLohndatenLA)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // AOMandantRepositoryCore generisch
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Loop innerhalb der Liste
                    foreach (AMAMOLOLohndatenLA one in pListLohndatenLA)
                    {
                        one.Lohnart = null; // Darf nicht mitgegeben werden.
                        one.LohndatenMitarbeiter = null; // Darf nicht mitgegeben werden.
                        one.ListLADetail = null; // Darf nicht mitgegeben werden.
                        mandantRepository.Delete<AMAMOLOLohndatenLA>(one);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region Löschen ==================================================

        /// <summary>
        /// Lohndaten Lohnart
        /// löschen - einzeln
        /// wichtig: Include(x => x.LohndatenMitarbeiter) fehlt bewusst, weil mit Server amLOLohndatenLA gelöscht wird.
        /// <param name="pLohndatenLA"></param>
        /// <returns></returns>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA)
        {
            // The result keeps Count null, Flag false and an empty message on every path that
            // returns, because nothing below changes it.
            AALStrukTest _ret = new AALStrukTest { Count = null, Flag = false, Message = string.Empty };

            try
            {
                if (pContextMandantLohn != null)
                {
                    // AOMandantRepositoryCore generisch
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Requires a complete key. When the context is set, the row object must not be
                    // null.
                    if (pLohndatenLA.AMAKJJahr > 0 && pLohndatenLA.AMAAPPeriodeID > 0 && pLohndatenLA.AMALKLaufNr > 0 && pLohndatenLA.AMAMIMitarbeiterID > 0 && pLohndatenLA.AMALALohnartNr > 0)
                    {
                        pLohndatenLA.Lohnart = null; // Darf nicht mitgegeben werden.
                        pLohndatenLA.LohndatenMitarbeiter = null; // Darf nicht mitgegeben werden.
                        pLohndatenLA.ListLADetail = null; // Darf nicht mitgegeben werden.

                        mandantRepository.Delete<AMAMOLOLohndatenLA>(pLohndatenLA);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the innermost exception text and rethrows, so a failed delete is not
                // reported through the returned object.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
            return _ret;
        }

        #endregion
    }
}
